/*
 * Picks a beacon by name for a command, from the beacons of Sign.CurrentSign. The constructor
 * lists them in cbBeacons. UpdateUIFromFenmeTecCmd selects the item whose name equals the stored
 * beaconName value, and PopulateFenmeTecCmd writes the selected name back into a rebuilt command.
 * The beacon travels as its plain name, so restoring the selection on load relies on the name
 * being the same as when it was saved.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace BrightAuthor
{
    public partial class ControlBeacon : UserControl
    {
        /// <summary>
        /// Lists the current sign's beacons; each item's Tag holds the Beacon for
        /// PopulateFenmeTecCmd.
        /// </summary>
        public ControlBeacon()
        {
            this.InitializeComponent();

            foreach (KeyValuePair<String, Beacon> pair in Sign.CurrentSign.BeaconSet.Beacons)
            {
                Beacon beacon = pair.Value;
                ComboBoxItem cbi = new ComboBoxItem();
                cbi.Content = beacon.Name;
                cbi.Tag = beacon;
                cbBeacons.Items.Add(cbi);
            }
        }

        public void UpdateUIFromFenmeTecCmd(FenmeTecCmd fenmeTecCmd)
        {
            // A FenmeTecCmd with no commands leaves the combo box as the constructor left it, with
            // no selection.
            if (fenmeTecCmd.Commands.Count == 0)
                return;

            foreach (BSCommand command in fenmeTecCmd.Commands)
            {
                foreach (var item in command.Parameters)
                {
                    String parameterName = item.Key;
                    String value = item.Value.ParameterValue.GetValue();
                    if (parameterName == "beaconName")
                    {
                        // selectedIndex starts at 0, so a stored name that no longer exists
                        // selects the first beacon instead. With beacons "Lobby" and "Door" and
                        // value "Gate", index 0 is chosen.
                        int selectedIndex = 0;
                        int index = 0;
                        foreach (ComboBoxItem cbi in cbBeacons.Items)
                        {
                            if (((Beacon)cbi.Tag).Name == value)
                            {
                                selectedIndex = index;
                                break;
                            }
                            index++;
                        }

                        cbBeacons.SelectedIndex = selectedIndex;
                    }
                }
            }
        }
        
        /// <summary>
        /// Rebuilds all commands from the form and swaps in the result; an error string stops the
        /// save and leaves fenmeTecCmd unchanged.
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

                // Only the beaconName parameter gets a value. Other parameters are recreated with
                // their name and validation rule and no value.
                foreach (var item in command.Parameters)
                {
                    BSParameter parameter = item.Value;
                    BSParameter newParameter = new BSParameter();
                    newParameter.ParameterName = parameter.ParameterName;
                    newParameter.ValidationRule = parameter.ValidationRule;

                    if (parameter.ParameterName == "beaconName")
                    {
                        // An empty beacon list ends the save with an error string before any value
                        // is written.
                        if (cbBeacons.Items.Count > 0)
                        {
                            Beacon beacon = (Beacon)((ComboBoxItem)cbBeacons.Items[cbBeacons.SelectedIndex]).Tag;
                            String errorMessage = String.Empty;
                            // A non-empty message from SetValue is passed back as the error.
                            errorMessage = newParameter.ParameterValue.SetValue(beacon.Name);

                            if (errorMessage != String.Empty)
                                return errorMessage;
                        }
                        else
                        {
                            return "FailBlog";
                        }                        
                    }

                    // Every parameter, set or not, is added under its name, so the rebuilt command
                    // keeps the original parameter list.
                    newCommand.Parameters.Add(newParameter.ParameterName, newParameter);
                }
                newFenmeTecCmd.Commands.Add(newCommand);
            }

            fenmeTecCmd = newFenmeTecCmd;
            return String.Empty;
        }
    }
}
