/*
 * WPF panels that each edit one command. UpdateUIFromFenmeTecCmd sends every parameter of the
 * command through CommandPanel.Show and puts each value into its matching control.
 * PopulateFenmeTecCmd checks the inputs, then has CommandPanel.Populate build a replacement
 * command from the controls. An empty string means success and any other string is an error text
 * the panel passes back. Controls are matched to parameter names either by fixed names or by
 * FindName with a prefix, and zone and live data feed lists are filled from Sign.CurrentSign when
 * a panel is built.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;

namespace BrightAuthor
{
	/// <summary>
	/// Shared work of the command panels below: showing a command's parameter values and making a
	/// copy of the command with the values the panel holds.
	/// </summary>
	internal static class CommandPanel
	{
		public static void Show(FenmeTecCmd fenmeTecCmd, Action<string, string> showValue)
		{
			foreach (BSCommand command in fenmeTecCmd.Commands)
			{
				foreach (KeyValuePair<string, BSParameter> pair in command.Parameters)
				{
					showValue(pair.Key, pair.Value.ParameterValue.GetValue());
				}
			}
		}

		/// <summary>
		/// Replaces the command with a copy holding, for each parameter, the panel's value (null
		/// keeps it empty); a non-empty return is the error of a value that cannot be taken.
		/// </summary>
		public static string Populate(ref FenmeTecCmd fenmeTecCmd, Func<string, string> valueOf)
		{
			// The new command is built on its own and assigned to the ref only at the end. On an
			// error the caller keeps the command it passed in, unchanged.
			FenmeTecCmd localFenmeTecCmd = new FenmeTecCmd() { Name = fenmeTecCmd.Name, Label = fenmeTecCmd.Label, CustomUI = true, DataEntered = true };
			foreach (BSCommand command in fenmeTecCmd.Commands)
			{
				BSCommand localCommand = new BSCommand() { Name = command.Name };
				foreach (BSParameter parameter in command.Parameters.Values)
				{
					BSParameter localParameter = new BSParameter() { ParameterName = parameter.ParameterName, ValidationRule = parameter.ValidationRule };
					string value = valueOf(parameter.ParameterName);
					// When valueOf gives null, the parameter is still added with no value set, so
					// parameters a panel has no control for remain in the result.
					if (value != null)
					{
						string error = localParameter.ParameterValue.SetValue(value);
						if (error != string.Empty)
						{
							return error;
						}
					}
					localCommand.Parameters.Add(localParameter.ParameterName, localParameter);
				}
				localFenmeTecCmd.Commands.Add(localCommand);
			}
			fenmeTecCmd = localFenmeTecCmd;
			return string.Empty;
		}

		public static void Select(ComboBox comboBox, string tag)
		{
			// Selection starts at the first item, so an unmatched tag falls back to it. The loop
			// does not stop at a match, so if several items share the tag the last one wins.
			comboBox.SelectedIndex = 0;
			for (int i = 0; i < comboBox.Items.Count; i++)
			{
				if ((string)((ComboBoxItem)comboBox.Items[i]).Tag == tag)
				{
					comboBox.SelectedIndex = i;
				}
			}
		}

		public static string Selected(ComboBox comboBox)
		{
			// With nothing selected this gives an empty string rather than null, so Populate still
			// sets that value.
			return comboBox.SelectedIndex < 0 ? string.Empty : (string)((ComboBoxItem)comboBox.SelectedItem).Tag;
		}

		public static void AddZones(ComboBox comboBox)
		{
			foreach (Zone zone in Sign.CurrentSign.ZoneList)
			{
				// The item shows both name and ID, but its Tag keeps only the ID, which is the
				// value written to the command.
				comboBox.Items.Add(new ComboBoxItem() { Content = zone.Name + " - " + zone.ZoneID, Tag = zone.ZoneID });
			}
		}
	}

	/// <summary>
	/// Sets, or moves up or down by, the volume of an audio connector; rangeText tells the
	/// allowed values.
	/// </summary>
	public partial class ConnectorVolume : UserControl
	{
		public ConnectorVolume(string rangeText)
		{
			InitializeComponent();
			foreach (string connector in new[] { "analog", "analog2", "analog3", "hdmi", "spdif", "usb" })
			{
				cbConnector.Items.Add(new ComboBoxItem() { Content = connector, Tag = connector });
			}
			cbConnector.SelectedIndex = 0;
			tbRange.Text = rangeText;
		}

		public void UpdateUIFromFenmeTecCmd(FenmeTecCmd fenmeTecCmd)
		{
			CommandPanel.Show(fenmeTecCmd, (name, value) =>
			{
				if (name == "connector") CommandPanel.Select(cbConnector, value);
				else if (name == "volume") txtVolume.Text = value;
			});
		}

		public string PopulateFenmeTecCmd(ref FenmeTecCmd fenmeTecCmd)
		{
			int volume;
			// The volume must parse as a whole number from 0 to 100 inclusive. "100" passes, while
			// "101", "-1" or "ten" return the VolumeRange message before the command is touched.
			if (!int.TryParse(txtVolume.Text, out volume) || volume < 0 || volume > 100)
			{
				return BrightAuthorUtils.GetLocalizedString("VolumeRange");
			}
			return CommandPanel.Populate(ref fenmeTecCmd, name => name == "connector" ? CommandPanel.Selected(cbConnector) : name == "volume" ? txtVolume.Text : null);
		}
	}

	/// <summary>
	/// Mutes or unmutes the checked audio outputs.
	/// </summary>
	public partial class MuteUnmute : UserControl
	{
		public MuteUnmute()
		{
			InitializeComponent();
		}

		private CheckBox OutputCheckBox(string name)
		{
			return FindName("ck_" + name) as CheckBox;
		}

		public void UpdateUIFromFenmeTecCmd(FenmeTecCmd fenmeTecCmd)
		{
			CommandPanel.Show(fenmeTecCmd, (name, value) =>
			{
				CheckBox checkBox = OutputCheckBox(name);
				// Only the exact text "true" checks the box; any other value, "True" included,
				// unchecks it. A parameter named hdmi maps to the box ck_hdmi, and names with no
				// box are skipped.
				if (checkBox != null) checkBox.IsChecked = value == "true";
			});
		}

		public string PopulateFenmeTecCmd(ref FenmeTecCmd fenmeTecCmd)
		{
			return CommandPanel.Populate(ref fenmeTecCmd, name =>
			{
				CheckBox checkBox = OutputCheckBox(name);
				return checkBox == null ? null : (checkBox.IsChecked == true ? "true" : "false");
			});
		}
	}

	/// <summary>
	/// Moves and sizes a zone.
	/// </summary>
	public partial class ResizeZone : UserControl
	{
		public ResizeZone()
		{
			InitializeComponent();
			CommandPanel.AddZones(cbZones);
			cbZones.SelectedIndex = 0;
		}

		private TextBox Box(string name)
		{
			return FindName("txt_" + name) as TextBox;
		}

		public void UpdateUIFromFenmeTecCmd(FenmeTecCmd fenmeTecCmd)
		{
			CommandPanel.Show(fenmeTecCmd, (name, value) =>
			{
				if (name == "zone") CommandPanel.Select(cbZones, value);
				else if (Box(name) != null) Box(name).Text = value;
			});
		}

		public string PopulateFenmeTecCmd(ref FenmeTecCmd fenmeTecCmd)
		{
			// Each of x, y, width and height must be a whole number of 0 or more. The first box
			// that fails gets focus and the IntegerRequired message is returned.
			foreach (string name in new[] { "x", "y", "width", "height" })
			{
				int value;
				if (!int.TryParse(Box(name).Text, out value) || value < 0)
				{
					Box(name).Focus();
					return BrightAuthorUtils.GetLocalizedString("IntegerRequired");
				}
			}
			// The zone parameter takes the selected zone ID, and any other parameter with a txt_
			// box takes that box's text.
			return CommandPanel.Populate(ref fenmeTecCmd, name => name == "zone" ? CommandPanel.Selected(cbZones) : Box(name) != null ? Box(name).Text : null);
		}
	}

	/// <summary>
	/// Has a live data feed of the sign downloaded again.
	/// </summary>
	public partial class UpdateDataFeed : UserControl
	{
		public UpdateDataFeed()
		{
			InitializeComponent();
			foreach (string name in Sign.CurrentSign.LiveDataFeedSet.LiveDataFeeds.Keys)
			{
				cbLiveDataFeeds.Items.Add(new ComboBoxItem() { Content = name, Tag = name });
			}
			cbLiveDataFeeds.SelectedIndex = 0;
		}

		public void UpdateUIFromFenmeTecCmd(FenmeTecCmd fenmeTecCmd)
		{
			CommandPanel.Show(fenmeTecCmd, (name, value) =>
			{
				if (name == "liveDataFeed") CommandPanel.Select(cbLiveDataFeeds, value);
			});
		}

		public string PopulateFenmeTecCmd(ref FenmeTecCmd fenmeTecCmd)
		{
			// When no feed is selected, the NoLiveDataFeeds message is returned instead of a
			// command.
			if (cbLiveDataFeeds.SelectedIndex < 0)
			{
				return BrightAuthorUtils.GetLocalizedString("NoLiveDataFeeds");
			}
			return CommandPanel.Populate(ref fenmeTecCmd, name => name == "liveDataFeed" ? CommandPanel.Selected(cbLiveDataFeeds) : null);
		}
	}
}
