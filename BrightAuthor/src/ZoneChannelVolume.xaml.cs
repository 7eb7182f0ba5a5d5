/*
 * Edits a command that sets the volume of a zone on a set of output channels. The constructor
 * lists the sign's zones as "Name - ID", tags each with its ID, and shows the caller's label.
 * UpdateUIFromFenmeTecCmd routes "zoneId", "channel" and "volume" to the zone combo, the channel
 * check boxes and the text box. The channel value is a bitmask. Each cbChannels item after the
 * first holds a StackPanel whose first child is a CheckBox, and the item's Tag is that channel's
 * numeric bit. PopulateFenmeTecCmd reverses all this into a new command, validating the volume.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for ZoneChannelVolume.xaml
    /// </summary>
    public partial class ZoneChannelVolume : UserControl
    {
        public ZoneChannelVolume(string label)
        {
            InitializeComponent();

			// populate the zone combo box
			foreach (Zone aZone in Sign.CurrentSign.ZoneList)
			{
				ComboBoxItem zoneCBI = new ComboBoxItem();
				zoneCBI.Content = aZone.Name + " - " + aZone.ZoneID;
				zoneCBI.Tag = aZone.ZoneID;
				cbZones.Items.Add(zoneCBI);
			}

			tbLabel.Text = label;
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

					switch (paramName)
					{
						case "zoneId":
							UpdateZoneIdUI(parameterValue);
							break;

						case "channel":
							SetChannelUI(parameterValue);
							break;

						case "volume":
							txtDataEntry.Text = parameterValue;
							break;
					}

				}
			}
		}

		/// <summary>
		/// The search is linear over the item tags; an unknown ID falls back to index 0. It is
		/// public, so callers can set the zone without a full command.
		/// </summary>
		public void UpdateZoneIdUI(string zoneId)
		{
			// find the correct selcted index
			int selectedIndex = 0;
			int index = 0;
			foreach (ComboBoxItem comboPlugin in cbZones.Items)
			{
				if ((string)comboPlugin.Tag == zoneId)
				{
					selectedIndex = index;
					break;
				}

				index++;
			}

			cbZones.SelectedIndex = selectedIndex;
		}

		public string PopulateFenmeTecCmd(ref FenmeTecCmd fenmeTecCmd)
		{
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
					// Copying the validation rule matters: Validate on the volume parameter below
					// checks against it.
					localBSParameter.ValidationRule = bsParameter.ValidationRule;

					switch (bsParameter.ParameterName)
					{
						case "zoneId":
							ComboBoxItem zoneItem = (ComboBoxItem)cbZones.Items[cbZones.SelectedIndex];
							localBSParameter.ParameterValue.SetTextValue((string)zoneItem.Tag);
							break;

						case "channel":
							string channelValue = GetChannelValue();
							localBSParameter.ParameterValue.SetTextValue(channelValue);
							break;

						case "volume":
							string result = string.Empty;
							// SetValue reports failure as non-empty text. Returning it here
							// abandons localFenmeTecCmd, so the caller's command is left as it
							// was.
							result = localBSParameter.ParameterValue.SetValue(txtDataEntry.Text);
							if (result != "")
							{
								return result;
							}
							result = localBSParameter.Validate();
							if (result != "")
							{
								return result;
							}
							break;

					}

					localCommand.Parameters.Add(localBSParameter.ParameterName, localBSParameter);
				}

				localFenmeTecCmd.Commands.Add(localCommand);
			}

			fenmeTecCmd = localFenmeTecCmd;
			return String.Empty;
		}

		/// <summary>
		/// Only sets boxes to checked and never clears them, so the result also depends on which
		/// boxes were already ticked. An empty value becomes 0 and touches nothing.
		/// </summary>
		private void SetChannelUI(string parameterValue)
		{
			int iVal = 0;
			if (parameterValue != string.Empty)
			{
				// Non-numeric text makes Convert.ToInt32 throw a FormatException.
				iVal = Convert.ToInt32(parameterValue);
			}

			// first item is not used - start loop at 1
			int num = cbChannels.Items.Count;
			for (int i = 1; i < num; i++)
			{
				ComboBoxItem cbItem = (System.Windows.Controls.ComboBoxItem)cbChannels.Items[i];
				if (cbItem.Content is System.Windows.Controls.StackPanel)
				{
					// Worked example: with iVal 5 (binary 101), the item tagged "4" gives 4 & 5 =
					// 4 and is checked, while the item tagged "2" gives 2 & 5 = 0 and is left
					// alone.
					if ((Convert.ToInt16((string)cbItem.Tag) & iVal) != 0)
					{
						UIElementCollection uiList = (cbItem.Content as System.Windows.Controls.StackPanel).Children;
						if(uiList[0] is System.Windows.Controls.CheckBox)
						{
							(uiList[0] as System.Windows.Controls.CheckBox).IsChecked = true;
						}
					}
				}
			}
		}
		
		/// <summary>
		/// Adds the tags of all checked boxes. For example, boxes tagged 1 and 4 give "5", which
		/// SetChannelUI decodes back to the same two boxes. The sum equals a bitwise OR only while
		/// every tag is a distinct bit.
		/// </summary>
		private string GetChannelValue()
		{
			int iVal = 0;

			// first item is not used - start loop at 1

			int num = cbChannels.Items.Count;
			for (int i = 1; i < num; i++)
			{
				ComboBoxItem cbItem = (ComboBoxItem)cbChannels.Items[i];
				if (cbItem.Content is System.Windows.Controls.StackPanel)
				{
					UIElementCollection uiList = (cbItem.Content as System.Windows.Controls.StackPanel).Children;
					if (uiList[0] is System.Windows.Controls.CheckBox)
					{
						// IsChecked.Value throws InvalidOperationException if a box is in the
						// indeterminate (null) state.
						if ((uiList[0] as System.Windows.Controls.CheckBox).IsChecked.Value)
						{
							int iAdd = Convert.ToInt16((string)cbItem.Tag);
							iVal += iAdd;
						}
					}
				}
			}

			return iVal.ToString();
		}
    }
}
