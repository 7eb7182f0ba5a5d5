/*
 * Builds a fixed catalog of the commands a state or transition can run, once, on first use. It
 * serves the catalog three ways: as a menu of groups and standalone entries, as an index from
 * command name to menu entry, and as a flat list in menu order. Every public property and
 * IsCommandSupported call Build first, and Build fills all the static collections once.
 * IsCommandSupported then checks a command against the current model's features and the
 * state-entry exclusions. For editing, UpdateCommandParameters writes a label and a text box
 * tagged with the parameter name for each parameter into a panel. GetCommandSet or GetCommandSets
 * read those boxes back into a clone of the chosen template.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
	/// <summary>
	/// An entry of the commands menu: one command (FenmeTecCommandSet) or a group of them
	/// (FenmeTecCommandGroup) under one name.
	/// </summary>
	public class FenmeTecCommandMenuEntry
	{
		/// <summary>
		/// For a group, RequireGroup matches commands by this name; for a standalone entry it
		/// equals the command's own name.
		/// </summary>
		public string Name { get; set; }

		public string Label { get; set; }
	}

	public class FenmeTecCommandSet : FenmeTecCommandMenuEntry
	{
		/// <summary>
		/// The single template this standalone entry stands for.
		/// </summary>
		public FenmeTecCmd FenmeTecCmd { get; set; }
	}

	public class FenmeTecCommandGroup : FenmeTecCommandMenuEntry
	{
		/// <summary>
		/// Templates in the order Group received them; the same objects are also appended to the
		/// flat command list.
		/// </summary>
		private List<FenmeTecCmd> _fenmeTecCommandSets = new List<FenmeTecCmd>();

		public List<FenmeTecCmd> FenmeTecCommandSets
		{
			get { return _fenmeTecCommandSets; }
		}
	}

	/// <summary>
	/// The commands a state or transition can run, as templates the user picks from, and the
	/// editors of the parameters of the commands that have no panel of their own.
	/// </summary>
	public static class FenmeTecCmdMgr
	{
		/// <summary>
		/// Top-level menu entries in the order Build adds them. It stays null until the first
		/// Build, and being non-null is the sign that the catalog is built.
		/// </summary>
		private static List<FenmeTecCommandMenuEntry> _menuEntries;
		/// <summary>
		/// Command name to the entry that shows it: the group for a grouped command, the command's
		/// own entry for a standalone one. RequireGroup relies on every listed command having a key
		/// here.
		/// </summary>
		private static Dictionary<string, FenmeTecCommandMenuEntry> _menuEntriesFromFenmeTecCmd;
		private static List<FenmeTecCmd> _commandSetList;
		/// <summary>
		/// Command name to the model feature it needs; a command absent here passes the model check
		/// on any model.
		/// </summary>
		private static Dictionary<string, FenmeTecModel.ModelFeature> _requiredFeatures;
		/// <summary>
		/// Names of commands refused when IsCommandSupported is asked about state entry.
		/// </summary>
		private static HashSet<string> _notOnStateEntry;

		public static List<FenmeTecCommandMenuEntry> FenmeTecCommandMenuEntryList
		{
			get { Build(); return _menuEntries; }
		}

		/// <summary>
		/// The menu entry that holds each command, by command name.
		/// </summary>
		public static Dictionary<string, FenmeTecCommandMenuEntry> FenmeTecCommandMenuEntriesFromFenmeTecCmd
		{
			get { Build(); return _menuEntriesFromFenmeTecCmd; }
		}

		/// <summary>
		/// Every command template, in menu order.
		/// </summary>
		public static List<FenmeTecCmd> CommandSetList
		{
			get { Build(); return _commandSetList; }
		}

		/// <summary>
		/// The check on _menuEntries makes later calls return at once, so the catalog is built a
		/// single time and every accessor can call Build cheaply. All collections are created
		/// before any Group call because Group and RequireGroup write into them.
		/// </summary>
		private static void Build()
		{
			if (_menuEntries != null)
			{
				return;
			}
			_menuEntries = new List<FenmeTecCommandMenuEntry>();
			_menuEntriesFromFenmeTecCmd = new Dictionary<string, FenmeTecCommandMenuEntry>();
			_commandSetList = new List<FenmeTecCmd>();
			_requiredFeatures = new Dictionary<string, FenmeTecModel.ModelFeature>();
			_notOnStateEntry = new HashSet<string>();

			// Groups enter the menu, the index and the flat list in the order of these calls, so
			// this order is both the menu order and the order of CommandSetList. Variables, Zones,
			// Playback and Presentation get no required feature, so they pass the model check on
			// every model.
			Group("Variables", "Variables",
				Cmd("SetVariable", "Set Variable", true, "setVariable", "variableName", "variableValue"),
				Cmd("IncrementVariable", "Increment Variable", false, "incrementVariable", "variableName"),
				Cmd("DecrementVariable", "Decrement Variable", false, "decrementVariable", "variableName"),
				Cmd("ResetVariable", "Reset Variable", true, "resetVariable", "variableName"),
				Cmd("ResetVariables", "Reset All Variables", false, "resetVariables"));
			Group("Zones", "Zones",
				Cmd("ShowZone", "Show Zone", true, "showZone", "zone"),
				Cmd("HideZone", "Hide Zone", true, "hideZone", "zone"),
				Cmd("ResizeZone", "Resize Zone", true, "resizeZone", "zone", "x", "y", "width", "height"));
			Group("Playback", "Playback",
				Cmd("PauseVideo", "Pause Playback", false, "pauseVideoCommand"),
				Cmd("ResumeVideo", "Resume Playback", false, "resumeVideoCommand"));
			// Only these two are refused for state entry; they stay allowed when
			// IsCommandSupported is called with stateEntry false.
			_notOnStateEntry.Add("PauseVideo");
			_notOnStateEntry.Add("ResumeVideo");
			// Set Audio Outputs stands alone in the menu (its panel is given only outside a group);
			// its second command sets the zone's audio mode.
			FenmeTecCmd setAllAudioOutputs = Cmd("SetAllAudioOutputs", "Set Audio Outputs", true, "setAllAudioOutputs", "zoneId", "analog", "analog2", "analog3",
				"hdmi", "spdif", "usb", "usbA", "usbB", "usbC", "usbD", "usbTypeA", "usbTypeC", "usb700_1", "usb700_2", "usb700_3", "usb700_4", "usb700_5",
				"usb700_6", "usb700_7");
			// Cmd is used here only to build a BSCommand with empty parameters, and its null-named
			// wrapper is dropped. SetAllAudioOutputs ends up with two commands whose parameters
			// the panel lists together, with zoneId once per command.
			setAllAudioOutputs.Commands.Add(Cmd(null, null, true, "setAudioMode", "zoneId", "mode").Commands[0]);
			// Added by hand rather than through Group so it is a top-level entry of its own. The
			// index, flat list and required feature are then set here to match what Group and
			// RequireGroup do for grouped commands.
			FenmeTecCommandSet setAllAudioOutputsEntry = new FenmeTecCommandSet() { Name = setAllAudioOutputs.Name, Label = setAllAudioOutputs.Label, FenmeTecCmd = setAllAudioOutputs };
			_menuEntries.Add(setAllAudioOutputsEntry);
			_menuEntriesFromFenmeTecCmd[setAllAudioOutputs.Name] = setAllAudioOutputsEntry;
			_commandSetList.Add(setAllAudioOutputs);
			_requiredFeatures[setAllAudioOutputs.Name] = FenmeTecModel.ModelFeature.AudioOutputControl;
			Group("Audio", "Audio",
				Cmd("MuteAudioOutputs", "Mute Audio Outputs", true, "muteAudioOutputs", "analog", "hdmi", "spdif", "usb"),
				Cmd("UnmuteAudioOutputs", "Unmute Audio Outputs", true, "unmuteAudioOutputs", "analog", "hdmi", "spdif", "usb"),
				Cmd("SetConnectorVolume", "Set Connector Volume", true, "setConnectorVolume", "connector", "volume"),
				Cmd("IncrementConnectorVolume", "Increment Connector Volume", true, "incrementConnectorVolume", "connector", "volume"),
				Cmd("DecrementConnectorVolume", "Decrement Connector Volume", true, "decrementConnectorVolume", "connector", "volume"),
				Cmd("SetZoneVolume", "Set Zone Volume", true, "setZoneVolume", "zoneId", "volume"),
				Cmd("IncrementZoneVolume", "Increment Zone Volume", true, "incrementZoneVolume", "zoneId", "volume"),
				Cmd("DecrementZoneVolume", "Decrement Zone Volume", true, "decrementZoneVolume", "zoneId", "volume"),
				Cmd("SetZoneChannelVolume", "Set Zone Channel Volume", true, "setZoneChannelVolume", "zoneId", "channel", "volume"),
				Cmd("IncrementZoneChannelVolume", "Increment Zone Channel Volume", true, "incrementZoneChannelVolume", "zoneId", "channel", "volume"),
				Cmd("DecrementZoneChannelVolume", "Decrement Zone Channel Volume", true, "decrementZoneChannelVolume", "zoneId", "channel", "volume"));
			// Must follow its Group call: RequireGroup finds the group's commands through the
			// index entries that Group just wrote.
			RequireGroup("Audio", FenmeTecModel.ModelFeature.AudioOutputControl);
			Group("Serial", "Serial",
				Cmd("SerialSendStringCR", "Send String (CR)", true, "sendSerialStringCommand", "port", "serialString"),
				Cmd("SerialSendStringNoCR", "Send String (no CR)", true, "sendSerialBlockCommand", "port", "serialString"),
				Cmd("SerialSendByte", "Send Byte", false, "sendSerialByteCommand", "port", "byteValue"));
			RequireGroup("Serial", FenmeTecModel.ModelFeature.Serial);
			Group("Network", "Network",
				Cmd("SendUDP", "Send UDP", false, "sendUDPCommand", "udpString"),
				Cmd("SendPluginMessage", "Send Plugin Message", true, "sendPluginMessage", "pluginName", "message"),
				Cmd("Synchronize", "Synchronize", false, "synchronize", "synchronizeKeyword"),
				Cmd("InternalSynchronize", "Internal Synchronize", false, "internalSynchronize", "synchronizeKeyword"),
				Cmd("BeaconStart", "Start Beacon", true, "beaconStart", "beaconName"),
				Cmd("BeaconStop", "Stop Beacon", true, "beaconStop", "beaconName"));
			RequireGroup("Network", FenmeTecModel.ModelFeature.Networking);
			Group("GPIO", "GPIO",
				Cmd("GPIOOn", "GPIO On", false, "gpioOnCommand", "gpioNumber"),
				Cmd("GPIOOff", "GPIO Off", false, "gpioOffCommand", "gpioNumber"),
				Cmd("GPIOSetState", "Set GPIO State", false, "gpioSetStateCommand", "stateValue"));
			RequireGroup("GPIO", FenmeTecModel.ModelFeature.GPIO);
			// The three light controller entries share the device command name and parameter list
			// and differ only in their menu name and label.
			Group("Button panels", "Button Panels",
				Cmd("SetBPOutput", "Set Button Panel Output", false, "setBPOutput", "bp900A", "bp900B", "bp900C", "bp900D", "bp200A", "bp200B", "bp200C", "bp200D"),
				Cmd("BLC400A", "Light Controller A", true, "blc400Output", "controllerIndex", "channels", "effect", "intensity", "time", "blinkRate",
					"minimumIntensity", "maximumIntensity", "lightOnTime", "lightOffTime", "transitionMode", "playbackMode"),
				Cmd("BLC400B", "Light Controller B", true, "blc400Output", "controllerIndex", "channels", "effect", "intensity", "time", "blinkRate",
					"minimumIntensity", "maximumIntensity", "lightOnTime", "lightOffTime", "transitionMode", "playbackMode"),
				Cmd("BLC400C", "Light Controller C", true, "blc400Output", "controllerIndex", "channels", "effect", "intensity", "time", "blinkRate",
					"minimumIntensity", "maximumIntensity", "lightOnTime", "lightOffTime", "transitionMode", "playbackMode"));
			RequireGroup("Button panels", FenmeTecModel.ModelFeature.USB);
			Group("Presentation", "Presentation",
				Cmd("SwitchPresentation", "Switch Presentation", true, "switchPresentation", "presentationName", "useUserVariable"),
				Cmd("UpdateDataFeed", "Update Data Feed", true, "updateDataFeed", "liveDataFeed"),
				Cmd("BrightControlSendAsciiString", "Send CEC String", true, "cecSendString", "cecAsciiString", "cecSubstituteSourceAddress"),
				Cmd("Reboot", "Reboot", false, "reboot"));
		}

		/// <summary>
		/// Makes a template holding one BSCommand named commandName, with one parameter per name in
		/// the given order. With no names, as for resetVariables or reboot, the command has no
		/// parameters. name and label identify the template in the menu.
		/// </summary>
		private static FenmeTecCmd Cmd(string name, string label, bool customUI, string commandName, params string[] parameterNames)
		{
			BSCommand command = new BSCommand() { Name = commandName };
			foreach (string parameterName in parameterNames)
			{
				// A parameter starts as one empty text item, which the command panels read and fill.
				BSParameter parameter = new BSParameter() { ParameterName = parameterName };
				parameter.ParameterValue.BSParameterValueItems.Add(new BSParameterValueItemText());
				command.Parameters.Add(parameterName, parameter);
			}
			FenmeTecCmd fenmeTecCmd = new FenmeTecCmd() { Name = name, Label = label, CustomUI = customUI };
			fenmeTecCmd.Commands.Add(command);
			return fenmeTecCmd;
		}

		/// <summary>
		/// Wraps the templates in one group entry, points each command name at that group in the
		/// index and appends each template to the flat list, then adds the group to the menu. A
		/// name already in the index is reassigned to this group.
		/// </summary>
		private static void Group(string name, string label, params FenmeTecCmd[] fenmeTecCmds)
		{
			FenmeTecCommandGroup group = new FenmeTecCommandGroup() { Name = name, Label = label };
			foreach (FenmeTecCmd fenmeTecCmd in fenmeTecCmds)
			{
				group.FenmeTecCommandSets.Add(fenmeTecCmd);
				_menuEntriesFromFenmeTecCmd[fenmeTecCmd.Name] = group;
				_commandSetList.Add(fenmeTecCmd);
			}
			_menuEntries.Add(group);
		}

		/// <summary>
		/// Scans every template built so far and marks those whose indexed entry has the given
		/// name; for example, the Serial call marks the three serial commands. Matching is by entry
		/// name, so the standalone SetAllAudioOutputs is not marked by the Audio call and gets its
		/// feature directly in Build.
		/// </summary>
		private static void RequireGroup(string groupName, FenmeTecModel.ModelFeature feature)
		{
			foreach (FenmeTecCmd fenmeTecCmd in _commandSetList)
			{
				if (_menuEntriesFromFenmeTecCmd[fenmeTecCmd.Name].Name == groupName)
				{
					_requiredFeatures[fenmeTecCmd.Name] = feature;
				}
			}
		}

		/// <summary>
		/// Checks a command for use outside state entry, so PauseVideo and ResumeVideo pass here.
		/// </summary>
		public static bool IsCommandSupported(FenmeTecCmd fenmeTecCmd)
		{
			return IsCommandSupported(fenmeTecCmd, false);
		}

		/// <summary>
		/// The current model has what the command needs, and a command on the state's media is
		/// not run on entering the state.
		/// </summary>
		public static bool IsCommandSupported(FenmeTecCmd fenmeTecCmd, bool stateEntry)
		{
			// Needed because the lookup tables below are filled only by Build.
			Build();
			if (stateEntry && _notOnStateEntry.Contains(fenmeTecCmd.Name))
			{
				return false;
			}
			FenmeTecModel.ModelFeature feature;
			// A command with no required feature is allowed, and so is every command while no
			// model is current. Otherwise the current model must have the feature: SerialSendByte
			// on a model without Serial returns false.
			return !_requiredFeatures.TryGetValue(fenmeTecCmd.Name, out feature) || FenmeTecModelMgr.CurrentFenmeTecModel == null
				|| FenmeTecModelMgr.CurrentModelSupportsFeature(feature);
		}

		/// <summary>
		/// Clears the panel before filling it.
		/// </summary>
		public static void UpdateCommandParameters(StackPanel sp, FenmeTecCmd fenmeTecCmd)
		{
			UpdateCommandParameters(sp, fenmeTecCmd, true);
		}

		/// <summary>
		/// Puts a labelled text box in the panel for each parameter of the command, showing its
		/// value. clearPanel empties the panel first; otherwise its first child (a group's
		/// sub-command list) stays.
		/// </summary>
		public static void UpdateCommandParameters(StackPanel sp, FenmeTecCmd fenmeTecCmd, bool clearPanel)
		{
			// With clearPanel false only the first child is kept: children from index 1 on are
			// removed, and a panel with one or no children is left as it is.
			if (clearPanel)
			{
				sp.Children.Clear();
			}
			else if (sp.Children.Count > 1)
			{
				sp.Children.RemoveRange(1, sp.Children.Count - 1);
			}

			foreach (BSCommand command in fenmeTecCmd.Commands)
			{
				foreach (BSParameter parameter in command.Parameters.Values)
				{
					// Each parameter adds two children, a label then a box. The box's Tag holds
					// the parameter name, which is how GetCommandSet maps a box back to its
					// parameter.
					sp.Children.Add(new TextBlock() { Text = parameter.ParameterName + ":", VerticalAlignment = VerticalAlignment.Center, Margin = new Thickness(0, 0, 4, 0) });
					sp.Children.Add(new TextBox()
					{
						Tag = parameter.ParameterName,
						Text = parameter.ParameterValue != null ? parameter.ParameterValue.GetValue() : string.Empty,
						MinWidth = 80,
						Margin = new Thickness(0, 0, 10, 0)
					});
				}
			}
		}

		/// <summary>
		/// A copy of the command with the values typed in the panel's boxes; a non-empty return is
		/// the error of a value that cannot be taken.
		/// </summary>
		public static string GetCommandSet(StackPanel sp, FenmeTecCmd fenmeTecCmd, out FenmeTecCmd newFenmeTecCmd)
		{
			// Works on a clone so the template in the menu keeps its original values. DataEntered
			// is set before any box is read, so the clone is marked even when an error is
			// returned.
			newFenmeTecCmd = fenmeTecCmd.Clone();
			newFenmeTecCmd.DataEntered = true;
			foreach (UIElement element in sp.Children)
			{
				TextBox textBox = element as TextBox;
				// Labels, a kept first child and any box without a string Tag are passed over.
				if (textBox == null || !(textBox.Tag is string))
				{
					continue;
				}
				// A box's value is written to every command that has a parameter of that name. For
				// a name shared by two commands, such as zoneId in Set Audio Outputs, the later
				// box sets both.
				foreach (BSCommand command in newFenmeTecCmd.Commands)
				{
					BSParameter parameter;
					if (command.Parameters.TryGetValue((string)textBox.Tag, out parameter))
					{
						// The first value SetValue rejects ends the scan and its error is
						// returned; boxes after it are not applied to the clone.
						string error = parameter.ParameterValue.SetValue(textBox.Text);
						if (error != string.Empty)
						{
							return error;
						}
					}
				}
			}
			return string.Empty;
		}

		/// <summary>
		/// The command chosen in a row's "cbCommandNames" list, with the values of its
		/// "spCommandParameters" panel.
		/// </summary>
		public static string GetCommandSets(StackPanel sp, out FenmeTecCmd fenmeTecCmd)
		{
			fenmeTecCmd = null;
			// FindLogicalNode searches sp's logical tree by element name, so the row must contain
			// controls with exactly these names.
			ComboBox cbCommandNames = LogicalTreeHelper.FindLogicalNode(sp, "cbCommandNames") as ComboBox;
			StackPanel spCommandParameters = LogicalTreeHelper.FindLogicalNode(sp, "spCommandParameters") as StackPanel;
			if (cbCommandNames == null || cbCommandNames.SelectedIndex < 0 || spCommandParameters == null)
			{
				// The localized SelectCommand text is returned, with fenmeTecCmd left null, when
				// either control is missing or nothing is selected.
				return BrightAuthorUtils.GetLocalizedString("SelectCommand");
			}
			// The selected item must be a ComboBoxItem whose Tag is the template; any other item
			// type makes these casts throw.
			FenmeTecCmd template = (FenmeTecCmd)((ComboBoxItem)cbCommandNames.SelectedItem).Tag;
			return GetCommandSet(spCommandParameters, template, out fenmeTecCmd);
		}
	}
}
