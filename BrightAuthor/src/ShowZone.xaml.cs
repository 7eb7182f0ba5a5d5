/*
 * Lets the user pick one of the current sign's zones and writes its ID into a command's "zone"
 * parameter. The constructor fills cbZones from Sign.CurrentSign.ZoneList, so it runs before the
 * other two methods can find anything to select. UpdateUIFromFenmeTecCmd reads an existing command
 * into the combo box. PopulateFenmeTecCmd builds a fresh command from the selection and hands it
 * back through the ref argument.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for ShowZone.xaml
    /// </summary>
    public partial class ShowZone : UserControl
    {
        public ShowZone()
        {
            InitializeComponent();

			// populate the zone combo box
			foreach (Zone aZone in Sign.CurrentSign.ZoneList)
			{
				ComboBoxItem zoneCBI = new ComboBoxItem();
				zoneCBI.Content = aZone.ZoneID + ": " + aZone.Name;
				// The Tag keeps the bare zone ID. Lookups and output compare against it, never
				// against the "ID: Name" display text.
				zoneCBI.Tag = aZone.ZoneID;
				cbZones.Items.Add(zoneCBI);
			}
        }

		public void UpdateUIFromFenmeTecCmd(FenmeTecCmd fenmeTecCmd)
		{
			// do not allow command that have targets only

			if (fenmeTecCmd.Commands.Count == 0)
			{
				return;
			}

			foreach (BSCommand command in fenmeTecCmd.Commands)
			{
				foreach (KeyValuePair<string, BSParameter> pair in command.Parameters)
				{
					string paramName = pair.Key;
					string parameterValue = pair.Value.ParameterValue.GetValue();

					if (paramName == "zone")
					{
						// find the correct selcted index
						int selectedIndex = 0;
						int index = 0;
						foreach (ComboBoxItem comboPlugin in cbZones.Items)
						{
							if ((string)comboPlugin.Tag == parameterValue)
							{
								// If no item's tag matches, selectedIndex stays 0, so an unknown
								// zone ID shows the first zone.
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

		public string PopulateFenmeTecCmd(ref FenmeTecCmd fenmeTecCmd)
		{
			// A new command is assembled instead of editing the one passed in. Parameters other
			// than "zone" get only their name and validation rule copied; their values are not
			// carried over.
			FenmeTecCmd localFenmeTecCmd = new FenmeTecCmd() { Name = fenmeTecCmd.Name, DataEntered = true };
			localFenmeTecCmd.CustomUI = true;
			localFenmeTecCmd.Label = fenmeTecCmd.Label;

			// populate each command
			foreach (BSCommand command in fenmeTecCmd.Commands)
			{
				BSCommand localCommand = new BSCommand();
				string commandName = command.Name;
				localCommand.Name = commandName;

				// populate the parameters for each command
				foreach (KeyValuePair<string, BSParameter> pair in command.Parameters)
				{
					BSParameter bsParameter = pair.Value;

					BSParameter localBSParameter = new BSParameter();
					localBSParameter.ParameterName = bsParameter.ParameterName;
					localBSParameter.ValidationRule = bsParameter.ValidationRule;

					if (bsParameter.ParameterName == "zone")
					{
						ComboBoxItem zoneItem = (ComboBoxItem)cbZones.Items[cbZones.SelectedIndex];
						localBSParameter.ParameterValue.SetTextValue((string)zoneItem.Tag);
					}

					localCommand.Parameters.Add(localBSParameter.ParameterName, localBSParameter);
				}

				localFenmeTecCmd.Commands.Add(localCommand);
			}

			fenmeTecCmd = localFenmeTecCmd;
			// An empty string tells the caller no error occurred; the sibling controls return
			// message text here when input is rejected.
			return String.Empty;
		}
    }
}
