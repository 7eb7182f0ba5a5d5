/*
 * Picks a zone for a command from the zones of Sign.CurrentSign. Each combo box item shows the
 * zone's ID and name and keeps the ID alone in its Tag. A zone with ID 2 named Video therefore
 * appears as "2: Video" but is stored as its ID. UpdateUIFromFenmeTecCmd selects the item whose ID
 * matches the stored zone value, and PopulateFenmeTecCmd writes the selected ID into a rebuilt
 * command.
 */
using System;
using System.Windows.Controls;

namespace BrightAuthor
{
    public partial class HideZone : UserControl
    {
        public HideZone()
        {
            this.InitializeComponent();

            foreach (Zone zone in Sign.CurrentSign.ZoneList)
            {
                ComboBoxItem cbi = new ComboBoxItem();
                cbi.Content = zone.ZoneID + ": " + zone.Name;
                cbi.Tag = zone.ZoneID;
                cbZones.Items.Add(cbi);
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
                    String value = item.Value.ParameterValue.GetValue();
                    if (parameterName == "zone")
                    {
                        // A stored ID that matches no item falls back to index 0, the first zone
                        // in the list.
                        int selectedIndex = 0;
                        int index = 0;
                        foreach (ComboBoxItem cbi in cbZones.Items)
                        {
                            // The comparison is on the ID, so renaming a zone still restores the
                            // selection.
                            if ((String)cbi.Tag == value)
                            {
                                selectedIndex = index;
                                break;
                            }
                            index++;
                        }

                        cbZones.SelectedIndex = selectedIndex;
                    }
                }
            }
        }
        
        /// <summary>
        /// Always returns an empty string. Unlike the beacon and variable pickers, a missing
        /// selection does not stop the save.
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

                    if (parameter.ParameterName == "zone")
                    {
                        // With no zones or nothing selected, SelectedIndex is -1
                        // and the value is left unset.
                        if (cbZones.SelectedIndex >= 0)
                        {
                            ComboBoxItem cbi = (ComboBoxItem)cbZones.Items[cbZones.SelectedIndex];
                            newParameter.ParameterValue.SetTextValue((String)cbi.Tag);
                        }
                    }

                    newCommand.Parameters.Add(newParameter.ParameterName, newParameter);
                }
                newFenmeTecCmd.Commands.Add(newCommand);
            }

            // The rebuilt command replaces the caller's through ref. Commands and parameters are
            // recreated, and only zone carries a value.
            fenmeTecCmd = newFenmeTecCmd;
            return String.Empty;
        }
    }
}
