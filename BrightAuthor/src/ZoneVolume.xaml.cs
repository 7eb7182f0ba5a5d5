/*
 * Edits a command that sets one zone's volume. The constructor lists the sign's zones as "Name -
 * ID", tags each with its ID, and shows the caller's label. UpdateUIFromFenmeTecCmd fills the zone
 * combo and volume text box from the "zoneId" and "volume" parameters. The instance
 * PopulateFenmeTecCmd builds a validated copy from the UI. The static overload writes given values
 * straight into an existing command without any control.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;


namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for ZoneVolume.xaml
    /// </summary>
    public partial class ZoneVolume : UserControl
    {
        public ZoneVolume(string label)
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

						case "volume":
							txtDataEntry.Text = parameterValue;
							break;
					}

				}
			}
		}

		/// <summary>
		/// Linear search over item tags; a zone ID with no match selects the first zone.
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

		/// <summary>
		/// Unlike the instance overload, this one changes the passed command in place and needs no
		/// control instance. Parameters other than zoneId and volume keep their current values.
		/// </summary>
		public static void PopulateFenmeTecCmd(FenmeTecCmd fenmeTecCmd, string zoneId, string volume)
		{
			fenmeTecCmd.DataEntered = true;
			fenmeTecCmd.CustomUI = true;
			fenmeTecCmd.Label = fenmeTecCmd.Label;

			foreach (BSCommand command in fenmeTecCmd.Commands)
			{
				foreach (KeyValuePair<string, BSParameter> pair in command.Parameters)
				{
					BSParameter bsParameter = pair.Value;
					switch (bsParameter.ParameterName)
					{
						case "zoneId":
							bsParameter.ParameterValue.SetTextValue(zoneId);
							break;

						case "volume":
							// Both values go in through SetTextValue and are never run through
							// Validate, so nothing here rejects an out-of-range volume.
							bsParameter.ParameterValue.SetTextValue(volume);
							break;

					}
				}
			}
		}

		/// <summary>
		/// Builds a fresh command from the UI and swaps it into the ref argument only when every
		/// parameter succeeds.
		/// </summary>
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
					localBSParameter.ValidationRule = bsParameter.ValidationRule;

					switch (bsParameter.ParameterName)
					{
						case "zoneId":
							// The zone ID comes from the item's Tag, set either by UpdateZoneIdUI
							// or by the user.
							ComboBoxItem zoneItem = (ComboBoxItem)cbZones.Items[cbZones.SelectedIndex];
							localBSParameter.ParameterValue.SetTextValue((string)zoneItem.Tag);
							break;

						case "volume":
							string result = string.Empty;
							// The volume text goes through SetValue, which may reject it, and then
							// Validate against the rule copied from the original parameter. The
							// first non-empty message is returned and the caller's command stays
							// untouched.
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
			// An empty string signals success.
			return String.Empty;
		}
    }
}
