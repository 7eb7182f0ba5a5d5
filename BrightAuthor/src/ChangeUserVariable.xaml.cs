/*
 * Picks which user variable a command acts on, from the variables of Sign.CurrentSign. The
 * constructor fills the combo box with one item per variable, and each item's Tag holds the
 * UserVariable. UpdateUIFromFenmeTecCmd selects the item matching a stored command's variableName,
 * and PopulateFenmeTecCmd rebuilds the command from the selection. The variable is written as its
 * name wrapped in "$$" markers, while the read side matches by name. The list is built once in the
 * constructor, so it reflects the sign current at that moment.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace BrightAuthor
{
    public partial class ChangeUserVariable : UserControl
    {
        public ChangeUserVariable()
        {
            this.InitializeComponent();

            foreach (KeyValuePair<String, UserVariable> pair in Sign.CurrentSign.UserVariableSet.UserVariables)
            {
                UserVariable userVariable = pair.Value;
                ComboBoxItem cbi = new ComboBoxItem();
                cbi.Content = userVariable.Name;
                cbi.Tag = userVariable;
                cbVariables.Items.Add(cbi);
            }
        }

        public void UpdateUIFromFenmeTecCmd(FenmeTecCmd fenmeTecCmd)
        {
            if (fenmeTecCmd.Commands.Count == 0)
                return;

            foreach (BSCommand command in fenmeTecCmd.Commands)
            {
                foreach (var item in command.Parameters)
                {
                    String parameterName = item.Key;
                    BSParameter parameter = item.Value;
                    String value = parameter.ParameterValue.GetValue();
                    
                    if (parameterName == "variableName")
                    {
                        // The match is by name and defaults to the first item. With variables "a",
                        // "b" and "c" and value "b", the loop stops at index 1, and an unknown
                        // name selects index 0.
                        int selectedIndex = 0;
                        int index = 0;

                        // When the first value item is a user-variable item, its UserVariable's
                        // name is compared instead of the raw GetValue text.
                        if (parameter.ParameterValue.BSParameterValueItems[0] is BSParameterValueItemUserVariable)
                            value = (parameter.ParameterValue.BSParameterValueItems[0] as BSParameterValueItemUserVariable).UserVariable.Name;
                        
                        foreach (ComboBoxItem cbi in cbVariables.Items)
                        {
                            if (((UserVariable)cbi.Tag).Name == value)
                            {
                                selectedIndex = index;
                                break;
                            }
                            index++;
                        }

                        cbVariables.SelectedIndex = selectedIndex;
                    }
                }
            }
        }
        
        /// <summary>
        /// Returns an empty string on success or an error message otherwise. On any error it
        /// returns before the ref assignment, so the caller's command is left as it was.
        /// </summary>
        public String PopulateFenmeTecCmd(ref FenmeTecCmd fenmeTecCmd)
        {
            FenmeTecCmd newFenmeTecCmd = new FenmeTecCmd { Name = fenmeTecCmd.Name, DataEntered = true };
            newFenmeTecCmd.CustomUI = true;
            newFenmeTecCmd.Label = fenmeTecCmd.Label;

            foreach (BSCommand command in fenmeTecCmd.Commands)
            {
                BSCommand newCommand = new BSCommand();
                String commandName = command.Name;
                newCommand.Name = commandName;

                foreach (var item in command.Parameters)
                {
                    BSParameter parameter = item.Value;
                    BSParameter newParameter = new BSParameter();
                    newParameter.ParameterName = parameter.ParameterName;
                    newParameter.ValidationRule = parameter.ValidationRule;

                    if (parameter.ParameterName == "variableName")
                    {
                        if (cbVariables.Items.Count > 0)
                        {
                            UserVariable uv = (UserVariable)((ComboBoxItem)cbVariables.Items[cbVariables.SelectedIndex]).Tag;
                            String errorMessage = String.Empty;
                            // For a variable named "score" the stored value is "$$score$$". Any
                            // message from SetValue aborts the save.
                            errorMessage = newParameter.ParameterValue.SetValue("$$" + uv.Name + "$$");

                            if (errorMessage != String.Empty)
                                return errorMessage;
                        }
                        else
                        {
                            // With no user variables defined there is nothing to pick, so the save
                            // stops with a localized prompt.
                            return BrightAuthorUtils.GetLocalizedString("AddUserVariable");
                        }
                    }

                    newCommand.Parameters.Add(newParameter.ParameterName, newParameter);
                }
                newFenmeTecCmd.Commands.Add(newCommand);
            }

            fenmeTecCmd = newFenmeTecCmd;
            return String.Empty;
        }
    }
}
