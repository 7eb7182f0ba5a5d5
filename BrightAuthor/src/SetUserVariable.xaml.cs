/*
 * A WPF panel that edits a command which sets a user variable to a value. The constructor lists
 * every user variable of Sign.CurrentSign in a combo box, keeping each UserVariable object in its
 * item's Tag. UpdateUIFromFenmeTecCmd selects the stored variable and fills the value text box,
 * and PopulateFenmeTecCmd builds a new FenmeTecCmd from the selection and the text. The list is
 * filled only at construction, so Sign.CurrentSign must be set before the control is created.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    public partial class SetUserVariable : UserControl
    {
        public SetUserVariable()
        {
            InitializeComponent();

            // Items are added in the order the variable collection enumerates them, and loading
            // later matches on each item's UserVariable name.
            foreach (KeyValuePair<string, UserVariable> uv in Sign.CurrentSign.UserVariableSet.UserVariables)
            {
                UserVariable userVariable = uv.Value;
                ComboBoxItem item = new ComboBoxItem();
                item.Content = userVariable.Name;
                item.Tag = userVariable;
                cbVariables.Items.Add(item);
            }
        }

        /// <summary>
        /// Only the variableName and variableValue keys are handled, and any other key is skipped.
        /// An empty command returns at once and leaves the controls as they were.
        /// </summary>
        public void UpdateUIFromFenmeTecCmd(FenmeTecCmd fenmeTecCmd)
        {
            if (fenmeTecCmd.Commands.Count == 0)
            {
                return;
            }

            foreach (BSCommand command in fenmeTecCmd.Commands)
            {
                foreach (KeyValuePair<string, BSParameter> kvp in command.Parameters)
                {
                    string key = kvp.Key;
                    BSParameter parameter = kvp.Value;

                    string parameterValue = parameter.ParameterValue.GetValue();

                    switch (key)
                    {
                        case "variableName":
                            int comboSelectedIndex = 0;
                            int index = 0;
                            // The stored value may be a user-variable item instead of plain text;
                            // in that case the variable's own name is used for matching. If no
                            // name matches, index 0, the first listed variable, is selected.
                            if (parameter.ParameterValue.BSParameterValueItems[0] is BSParameterValueItemUserVariable)
                            {
                                parameterValue = ((BSParameterValueItemUserVariable)(parameter.ParameterValue.BSParameterValueItems[0])).UserVariable.Name;
                            }
                            foreach (ComboBoxItem item in cbVariables.Items)
                            {
                                UserVariable userVariable = (UserVariable)(item.Tag);
                                if (userVariable.Name == parameterValue)
                                {
                                    comboSelectedIndex = index;
                                    break;
                                }

                                index++;
                            }

                            cbVariables.SelectedIndex = comboSelectedIndex;
                            break;
                        case "variableValue":
                            txtVariableValue.Text = parameterValue;
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Returns the first SetValue message or, when no user variables exist, the localized
        /// AddUserVariable message, and leaves the ref argument unchanged in those cases. On
        /// success the ref argument is replaced by a new command whose name and label are copied,
        /// with CustomUI and DataEntered set to true; for any other parameter only the name and
        /// validation rule are copied.
        /// </summary>
        public string PopulateFenmeTecCmd(ref FenmeTecCmd fenmeTecCmd)
        {
            string message = string.Empty;
            FenmeTecCmd updatedFenmeTecCmd = new FenmeTecCmd();
            updatedFenmeTecCmd.Name = fenmeTecCmd.Name;
            updatedFenmeTecCmd.CustomUI = true;
            updatedFenmeTecCmd.Label = fenmeTecCmd.Label;
            updatedFenmeTecCmd.DataEntered = true;

            foreach (BSCommand cmd in fenmeTecCmd.Commands)
            {
                BSCommand updatedCommand = new BSCommand();
                string commandName = cmd.Name;
                updatedCommand.Name = commandName;
                foreach (KeyValuePair<string, BSParameter> kvp in cmd.Parameters)
                {
                    BSParameter parameter = kvp.Value;

                    // copy over everthing
                    BSParameter updatedParameter = new BSParameter();
                    updatedParameter.ParameterName = parameter.ParameterName;
                    updatedParameter.ValidationRule = parameter.ValidationRule;

                    // special handling required for the following parameters
                    switch (parameter.ParameterName)
                    {
                        case "variableName":
                            if (cbVariables.Items.Count > 0)
                            {
                                UserVariable userVariable = (UserVariable)((ComboBoxItem)cbVariables.Items[cbVariables.SelectedIndex]).Tag;
                                // The variable is saved by name between $$ markers, so a variable
                                // named Score is passed to SetValue as $$Score$$.
                                message = updatedParameter.ParameterValue.SetValue("$$" + userVariable.Name + "$$");
                                if (message != string.Empty)
                                {
                                    return message;
                                }
                            }
                            else
                            {
                                return BrightAuthorUtils.GetLocalizedString("AddUserVariable");
                            }
                            break;
                        case "variableValue":
                            // The value is stored as typed; only a message from SetValue can
                            // reject it, because Validate is not called here.
                            message = updatedParameter.ParameterValue.SetValue(txtVariableValue.Text);
                            if (message != string.Empty)
                            {
                                return message;
                            }
                            break;
                    }
                    updatedCommand.Parameters.Add(updatedParameter.ParameterName, updatedParameter);
                }
                updatedFenmeTecCmd.Commands.Add(updatedCommand);
            }

            fenmeTecCmd = updatedFenmeTecCmd;
            return string.Empty;
        }
    }
}
