/*
 * Edits a command that sends a CEC text string, with an option to substitute the source address.
 * UpdateUIFromFenmeTecCmd loads the text box and checkbox from a stored command's parameters.
 * PopulateFenmeTecCmd builds a fresh FenmeTecCmd from them and replaces the caller's reference.
 * Values travel as strings, so the checkbox round-trips through the text "true" or "false".
 */
using System;
using System.Windows.Controls;

namespace BrightAuthor
{
    public partial class BrightControlSendString : UserControl
    {
        public BrightControlSendString()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Copies only the first command of fenmeTecCmd. Parameters other than the two handled
        /// names keep their name and validation rule but get no value. It always returns an empty
        /// string, so this form never blocks a save.
        /// </summary>
        public String PopulateFenmeTecCmd(ref FenmeTecCmd fenmeTecCmd)
        {
            FenmeTecCmd newFenmeTecCmd = new FenmeTecCmd { Name = fenmeTecCmd.Name, DataEntered = true };
            newFenmeTecCmd.CustomUI = true;
            newFenmeTecCmd.Label = fenmeTecCmd.Label;

            BSCommand newCommand = new BSCommand();
            BSCommand command = fenmeTecCmd.Commands[0];
            newCommand.Name = command.Name;

            foreach (var item in command.Parameters)
            {
                var parameter = item.Value;
                BSParameter newParameter = new BSParameter();
                newParameter.ParameterName = parameter.ParameterName;
                newParameter.ValidationRule = parameter.ValidationRule;

                switch (parameter.ParameterName)
                {
                    case "cecAsciiString":
                        newParameter.ParameterValue.SetValue(txtCecCommand.Text);
                        break;
                    case "cecSubstituteSourceAddress":
                        // The checkbox is stored as the text "true" or "false", which is the form
                        // UpdateUIFromFenmeTecCmd reads back.
                        newParameter.ParameterValue.SetValue(GetParameterValue(cbSubstituteSourceAddress));
                        break;
                }

                newCommand.Parameters.Add(newParameter.ParameterName, newParameter);
            }

            newFenmeTecCmd.Commands.Add(newCommand);
            // Assigning through ref swaps the caller's command for the rebuilt one rather than
            // editing the original in place.
            fenmeTecCmd = newFenmeTecCmd;
            return String.Empty;
        }

        public void UpdateUIFromFenmeTecCmd(FenmeTecCmd fenmeTecCmd)
        {
            foreach (var command in fenmeTecCmd.Commands)
            {
                foreach (var item in command.Parameters)
                {
                    var name = item.Key;
                    var value = item.Value.ParameterValue.GetValue();

                    switch (name)
                    {
                        case "cecAsciiString":
                            txtCecCommand.Text = value;
                            break;
                        case "cecSubstituteSourceAddress":
                            // Any value other than "true", including an empty one, leaves the box
                            // unchecked.
                            switch (value)
                            {
                                case "true":
                                    cbSubstituteSourceAddress.IsChecked = true;
                                    break;
                                case "false":
                                default:
                                    cbSubstituteSourceAddress.IsChecked = false;
                                    break;
                            }
                            break;
                    }
                }
            }
        }

        private String GetParameterValue(CheckBox cb)
        {
            if (cb.IsChecked.Value)
            {
                return "true";
            }

            return "false";
        }
    }
}
