using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;
using System.IO;
using Microsoft.Win32;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for FenmeTecCommands.xaml
    /// </summary>
    public partial class FenmeTecCommands : UserControl
    {
        /// <summary>
        /// Main window instance fetched once in the constructor; its Dispatcher runs the deferred
        /// move-button refresh and it owns the import dialog.
        /// </summary>
        private Window1 _mainWindow;
        #region Dependency Properties

        /// <summary>
        /// Static dependency property identifiers, shared by every instance of the control and
        /// assigned once by RegisterProperties. TitleProperty is registered under the name
        /// "TitleProperty", while the others use the bare property name.
        /// </summary>
        public static DependencyProperty TitleProperty;
        public static DependencyProperty HeaderFontWeightProperty;
        public static DependencyProperty ParameterWidthProperty;
        public static DependencyProperty ScrollViewerDefaultHeightProperty;
        public static DependencyProperty ScrollViewerDefaultWidthProperty;
        public static DependencyProperty DisplayTimecodeProperty;
        public static DependencyProperty StateEntryProperty;

        /// <summary>
        /// Static guard so DependencyProperty.Register runs only once per process. WPF throws when
        /// the same name is registered twice for the same owner type, so a second instance of this
        /// control would fail in its constructor without this flag.
        /// </summary>
        public static bool propertiesRegistered;

        #endregion

        /// <summary>
        /// Parameterless delegate type used by UpdateMoveIcons, because Dispatcher.BeginInvoke
        /// takes a Delegate and a bare lambda has no delegate type of its own.
        /// </summary>
        public delegate void MyDelegateType();

        /// <summary>
        /// The order of these steps matters. RegisterProperties must run before the StateEntry
        /// assignment, because SetValue needs a registered property. InitializeComponent must run
        /// before ItemsSource and the column headers are touched, because it creates lvCommands and
        /// CommandsGridView.
        /// </summary>
        public FenmeTecCommands()
        {
            _mainWindow = Window1.GetInstance();
            RegisterProperties();
            // StateEntry is passed to every IsCommandSupported call below, so it decides which
            // commands the add button and both menus offer; false is the starting filter.
            StateEntry = false;

            InitializeComponent();

            // Rows are generated from _fenmeTecCmds, so adding, removing or replacing entries in
            // it is how rows get added, removed or rebuilt.
            lvCommands.ItemsSource = _fenmeTecCmds;

            // Runs while all XAML columns are still present, before any DisplayTimeCode = false
            // removes the column at index 1; after that removal these indexes would point at
            // different columns.
            InitializeColumnHeaders();
        }

        /// <summary>
        /// Registers the seven dependency properties on first use; later calls do nothing because
        /// of propertiesRegistered.
        /// </summary>
        private void RegisterProperties()
        {
            // The check-then-set on a static flag assumes construction happens on one thread, as
            // WPF controls are created on their dispatcher thread.
            if (propertiesRegistered == false)
            {
                TitleProperty = DependencyProperty.Register("TitleProperty",
                    typeof(string), typeof(FenmeTecCommands));

                HeaderFontWeightProperty = DependencyProperty.Register("HeaderFontWeight",
                    typeof(FontWeight), typeof(FenmeTecCommands));

                ParameterWidthProperty = DependencyProperty.Register("ParameterWidth",
                    typeof(double), typeof(FenmeTecCommands));

                ScrollViewerDefaultHeightProperty = DependencyProperty.Register("ScrollViewerDefaultHeight",
                    typeof(double), typeof(FenmeTecCommands));

                ScrollViewerDefaultWidthProperty = DependencyProperty.Register("ScrollViewerDefaultWidth",
                    typeof(double), typeof(FenmeTecCommands));

                DisplayTimecodeProperty = DependencyProperty.Register("DisplayTimecode",
                    typeof(bool), typeof(FenmeTecCommands));

                StateEntryProperty = DependencyProperty.Register("StateEntry",
                    typeof(bool), typeof(FenmeTecCommands));

                propertiesRegistered = true;
            }
        }

        /// <summary>
        /// The setter stores the value and also writes it straight into the header TextBlock. A
        /// value that arrives through a binding, which calls SetValue without this setter, does not
        /// update the header until fenmeTecCommands_Loaded runs. That handler then replaces the
        /// header with the localized string looked up using Title as the key.
        /// </summary>
        public string Title
        {
            get
            {
                return (string)GetValue(TitleProperty);
            }
            set
            {
                SetValue(TitleProperty, value);
                tbCommandsHeader.Text = value;
            }
        }

        /// <summary>
        /// Plain CLR wrapper: get and set go directly through GetValue and SetValue, with no side
        /// effects in this class.
        /// </summary>
        public FontWeight HeaderFontWeight
        {
            get
            {
                return (FontWeight)GetValue(HeaderFontWeightProperty);
            }
            set
            {
                SetValue(HeaderFontWeightProperty, value);
            }
        }
        /// <summary>
        /// Plain CLR wrapper over ParameterWidthProperty; the value is stored only and nothing in
        /// this class reacts when it changes.
        /// </summary>
        public double ParameterWidth
        {
            get
            {
                return (double)GetValue(ParameterWidthProperty);
            }
            set
            {
                SetValue(ParameterWidthProperty, value);
            }
        }

        /// <summary>
        /// Plain CLR wrappers over the two scroll viewer size properties; like ParameterWidth, they
        /// only store values.
        /// </summary>
        public double ScrollViewerDefaultHeight
        {
            get
            {
                return (double)GetValue(ScrollViewerDefaultHeightProperty);
            }
            set
            {
                SetValue(ScrollViewerDefaultHeightProperty, value);
            }
        }

        public double ScrollViewerDefaultWidth
        {
            get
            {
                return (double)GetValue(ScrollViewerDefaultWidthProperty);
            }
            set
            {
                SetValue(ScrollViewerDefaultWidthProperty, value);
            }
        }

        /// <summary>
        /// A plain field rather than the registered DisplayTimecodeProperty, so bindings to that
        /// dependency property do not reach this value.
        /// </summary>
        private bool _displayTimeCode = false;
        /// <summary>
        /// Controls whether rows carry a timeout. GetCommandFromUI wraps results in
        /// TimedFenmeTecCmd only when this is true, and btnAddCommand_Click adds timed rows only
        /// when it is true.
        /// </summary>
        public bool DisplayTimeCode
        {
            get
            {
                return _displayTimeCode;
            }
            set
            {
                // Setting false removes the grid column then at index 1, which is the timeout
                // column after InitializeColumnHeaders. Setting true does not restore it. Assign
                // false at most once per instance, because each false assignment removes whatever
                // column is at index 1 at that moment, so a second one would remove the commands
                // column.
                if (value == false)
                {
                    GridView gv = CommandsGridView;
                    GridViewColumn gvc = gv.Columns[1];
                    gv.Columns.RemoveAt(1);
                }

                _displayTimeCode = value;
            }
        }

        /// <summary>
        /// Read on every IsCommandSupported call. The menus are filled in Loaded handlers, so
        /// changing it later does not refilter rows that have already loaded; only rows loaded
        /// afterwards and the add button see the new value.
        /// </summary>
        public bool StateEntry
        {
            get
            {
                return (bool)GetValue(StateEntryProperty);
            }
            set
            {
                SetValue(StateEntryProperty, value);
            }
        }



        /// <summary>
        /// Assumes the grid has at least four columns, with timeout at index 1, commands at 2 and
        /// parameters at 3. The header strings come from the localization table.
        /// </summary>
        private void InitializeColumnHeaders()
        {
            CommandsGridView.Columns[1].Header = BrightAuthorUtils.GetLocalizedString("CommandsTimeout");
            CommandsGridView.Columns[2].Header = BrightAuthorUtils.GetLocalizedString("CommandsCommands");
            CommandsGridView.Columns[3].Header = BrightAuthorUtils.GetLocalizedString("CommandsParameters");
        }

        /// <summary>
        /// Builds a command from one row's controls. The out value is always set on the normal
        /// paths, and a later error return leaves it holding the partly filled clone. It returns an
        /// empty string on success, or an error message from the timeout check or an editor. Steps:
        /// read the timeout box, take a clone of the chosen menu command, fill its parameters from
        /// the dedicated editor or the generic parameter panel, then validate the timeout and wrap
        /// the result in TimedFenmeTecCmd.
        /// </summary>
        string GetCommandFromUI(ListViewItem lvi, out FenmeTecCmd fenmeTecCmd)
        {
            TextBox txtBox = null;
            // Stays empty and txtBox stays null when the timeout box is absent or timeouts are
            // hidden. In that case the wrapping step at the end is skipped and a plain FenmeTecCmd
            // is returned, even for a row whose stored entry was timed.
            string timeout = string.Empty;

            // Only a time code host's rows are timed commands (the others' rows have no timeout),
            // and the timeout box is missing when the timeout column has been removed.
            FrameworkElement fe = BrightAuthorUtils.FindFrameworkElement(lvi, "TextBox", "txtBoxTimeout");
            if (fe != null && DisplayTimeCode)
            {
                txtBox = fe as TextBox;
                timeout = txtBox.Text;
            }

            // All three lookups search the row's visual tree by element type name and element
            // Name. cbSubCommands exists only for group entries, and is created dynamically by
            // CommandNameSelectionUpdated.
            ComboBox cbNames = BrightAuthorUtils.FindFrameworkElement(lvi, "ComboBox", "cbCommandNames") as ComboBox;
            ComboBox cbSubCommands = BrightAuthorUtils.FindFrameworkElement(lvi, "ComboBox", "cbSubCommands") as ComboBox;
            StackPanel sp = BrightAuthorUtils.FindFrameworkElement(lvi, "StackPanel", "spCommandParameters") as StackPanel;
            // Requires the name combo to have a selection, which cbCommandNames_Loaded sets once
            // it has added items. A SelectedIndex of -1 would make the Items lookup throw.
            int index = cbNames.SelectedIndex;
            ComboBoxItem cbi = (ComboBoxItem)cbNames.Items[index];
            // The item Tag is the menu entry stored by cbCommandNames_Loaded. A FenmeTecCommandSet
            // carries one command directly. Any other entry is a group, and the concrete command
            // is whichever member is selected in the sub-command combo.
            if (cbi.Tag is FenmeTecCommandSet)
            {
                FenmeTecCommandSet fenmeTecCommandSet = cbi.Tag as FenmeTecCommandSet;
                fenmeTecCmd = fenmeTecCommandSet.FenmeTecCmd.Clone();
            }
            else
            {
                // Group path: the sub-command combo must already be filled, which happens in
                // cbSubCommands_Loaded; its item Tags hold the member commands themselves.
                index = cbSubCommands.SelectedIndex;
                cbi = (ComboBoxItem)cbSubCommands.Items[index];
                fenmeTecCmd = (cbi.Tag as FenmeTecCmd).Clone();
            }

            // Chooses between dedicated editor controls and the generic parameter controls that
            // FenmeTecCmdMgr builds in the panel.
            if (IsCustomUI(fenmeTecCmd))
            {
                // Each case finds its editor by control type name and by the Name assigned when it
                // was built in SubCommandsSelectionUpdated, or in CommandNameSelectionUpdated for
                // SetAllAudioOutputs. If the editor is not found, the clone passes through with
                // its current values. PopulateFenmeTecCmd takes the command by ref, so an editor
                // may substitute a new object, and a non-empty string it returns stops the read.
                switch (fenmeTecCmd.Name)
                {
                    // The three BLC400 variants share one editor instance name; the variant only
                    // changes which usage mode SubCommandsSelectionUpdated passed when it built
                    // the editor.
                    case "BLC400A":
                    case "BLC400B":
                    case "BLC400C":
                        {
                            FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(lvi, "SetBLCOutput", "commandSetBLCOutput");
                            if (element != null)
                            {
                                string errString = (element as SetBLCOutput).PopulateFenmeTecCmd(ref fenmeTecCmd);
                                if (errString != string.Empty)
                                {
                                    return errString;
                                }
                            }
                        }
                        break;
                    // The audio output editor and the mute and unmute editors below return nothing
                    // here, so these commands never fail at this step.
                    case "SetAllAudioOutputs":
                        {
                            FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(lvi, "SetAudioOutput", "commandSetAudioOutput");
                            if (element != null)
                            {
                                (element as SetAudioOutput).PopulateFenmeTecCmd(ref fenmeTecCmd);
                            }
                        }
                        break;
                    // The element searched for is named "cecSendString", the same Name given to
                    // the BrightControlSendString editor in SubCommandsSelectionUpdated.
                    case "BrightControlSendAsciiString":
                        {
                            FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(lvi, "BrightControlSendString", "cecSendString");
                            if (element != null)
                            {
                                string errString = (element as BrightControlSendString).PopulateFenmeTecCmd(ref fenmeTecCmd);
                                if (errString != string.Empty)
                                {
                                    return errString;
                                }
                            }
                        }
                        break;
                    // Mute and unmute use the same MuteUnmute control type, so the element Name
                    // alone tells the two editors apart.
                    case "MuteAudioOutputs":
                        {
                            FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(lvi, "MuteUnmute", "muteAudioOutputs");
                            if (element != null)
                            {
                                (element as MuteUnmute).PopulateFenmeTecCmd(ref fenmeTecCmd);
                            }
                        }
                        break;
                    case "UnmuteAudioOutputs":
                        {
                            FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(lvi, "MuteUnmute", "unmuteAudioOutputs");
                            if (element != null)
                            {
                                (element as MuteUnmute).PopulateFenmeTecCmd(ref fenmeTecCmd);
                            }
                        }
                        break;
                    // The set, increment and decrement connector volume cases share the
                    // ConnectorVolume type and differ only in the element name searched for. The
                    // same pattern repeats for ZoneVolume and ZoneChannelVolume below.
                    case "SetConnectorVolume":
                        {
                            FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(lvi, "ConnectorVolume", "setConnectorVolume");
                            if (element != null)
                            {
                                string errString = (element as ConnectorVolume).PopulateFenmeTecCmd(ref fenmeTecCmd);
                                if (errString != string.Empty)
                                {
                                    return errString;
                                }
                            }
                        }
                        break;
                    case "IncrementConnectorVolume":
                        {
                            FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(lvi, "ConnectorVolume", "incrementConnectorVolume");
                            if (element != null)
                            {
                                string errString = (element as ConnectorVolume).PopulateFenmeTecCmd(ref fenmeTecCmd);
                                if (errString != string.Empty)
                                {
                                    return errString;
                                }
                            }
                        }
                        break;
                    case "DecrementConnectorVolume":
                        {
                            FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(lvi, "ConnectorVolume", "decrementConnectorVolume");
                            if (element != null)
                            {
                                string errString = (element as ConnectorVolume).PopulateFenmeTecCmd(ref fenmeTecCmd);
                                if (errString != string.Empty)
                                {
                                    return errString;
                                }
                            }
                        }
                        break;
                    // Zone volume editors; when built, SetDefaultZone may have filled the zone
                    // with the content editor's current zone, and that value is read back here
                    // with the rest of the editor's fields.
                    case "SetZoneVolume":
                        {
                            FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(lvi, "ZoneVolume", "setZoneVolume");
                            if (element != null)
                            {
                                string errString = (element as ZoneVolume).PopulateFenmeTecCmd(ref fenmeTecCmd);
                                if (errString != string.Empty)
                                {
                                    return errString;
                                }
                            }
                        }
                        break;
                    case "IncrementZoneVolume":
                        {
                            FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(lvi, "ZoneVolume", "incrementZoneVolume");
                            if (element != null)
                            {
                                string errString = (element as ZoneVolume).PopulateFenmeTecCmd(ref fenmeTecCmd);
                                if (errString != string.Empty)
                                {
                                    return errString;
                                }
                            }
                        }
                        break;
                    case "DecrementZoneVolume":
                        {
                            FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(lvi, "ZoneVolume", "decrementZoneVolume");
                            if (element != null)
                            {
                                string errString = (element as ZoneVolume).PopulateFenmeTecCmd(ref fenmeTecCmd);
                                if (errString != string.Empty)
                                {
                                    return errString;
                                }
                            }
                        }
                        break;
                    // Zone channel volume variants: same shape as the zone volume cases, with
                    // their own control type and names.
                    case "SetZoneChannelVolume":
                        {
                            FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(lvi, "ZoneChannelVolume", "setZoneChannelVolume");
                            if (element != null)
                            {
                                string errString = (element as ZoneChannelVolume).PopulateFenmeTecCmd(ref fenmeTecCmd);
                                if (errString != string.Empty)
                                {
                                    return errString;
                                }
                            }
                        }
                        break;
                    case "IncrementZoneChannelVolume":
                        {
                            FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(lvi, "ZoneChannelVolume", "incrementZoneChannelVolume");
                            if (element != null)
                            {
                                string errString = (element as ZoneChannelVolume).PopulateFenmeTecCmd(ref fenmeTecCmd);
                                if (errString != string.Empty)
                                {
                                    return errString;
                                }
                            }
                        }
                        break;
                    case "DecrementZoneChannelVolume":
                        {
                            FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(lvi, "ZoneChannelVolume", "decrementZoneChannelVolume");
                            if (element != null)
                            {
                                string errString = (element as ZoneChannelVolume).PopulateFenmeTecCmd(ref fenmeTecCmd);
                                if (errString != string.Empty)
                                {
                                    return errString;
                                }
                            }
                        }
                        break;
                    // The control type and the element name are both "SwitchPresentation" here;
                    // FindFrameworkElement is given both separately.
                    case "SwitchPresentation":
                        {
                            FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(lvi, "SwitchPresentation", "switchPresentation");
                            if (element != null)
                            {
                                string errString = (element as SwitchPresentation).PopulateFenmeTecCmd(ref fenmeTecCmd);
                                if (errString != string.Empty)
                                {
                                    return errString;
                                }
                            }
                        }
                        break;
                    // Plugin message editor, matched by the element name "sendPluginMessage" that
                    // SubCommandsSelectionUpdated gives it.
                    case "SendPluginMessage":
                        {
                            FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(lvi, "SendPluginMessage", "sendPluginMessage");
                            if (element != null)
                            {
                                string errString = (element as SendPluginMessage).PopulateFenmeTecCmd(ref fenmeTecCmd);
                                if (errString != string.Empty)
                                {
                                    return errString;
                                }
                            }
                        }
                        break;
                    // The carriage-return and no-carriage-return serial commands share the
                    // SerialSendAscii control; only the element names "sendSerialStringCommand"
                    // and "sendSerialBlockCommand" differ.
                    case "SerialSendStringCR":
                        {
                            FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(lvi, "SerialSendAscii", "sendSerialStringCommand");
                            if (element != null)
                            {
                                string errString = (element as SerialSendAscii).PopulateFenmeTecCmd(ref fenmeTecCmd);
                                if (errString != string.Empty)
                                {
                                    return errString;
                                }
                            }
                        }
                        break;
                    case "SerialSendStringNoCR":
                        {
                            FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(lvi, "SerialSendAscii", "sendSerialBlockCommand");
                            if (element != null)
                            {
                                string errString = (element as SerialSendAscii).PopulateFenmeTecCmd(ref fenmeTecCmd);
                                if (errString != string.Empty)
                                {
                                    return errString;
                                }
                            }
                        }
                        break;
                    // The zone layout editors (resize, hide, show) and the data feed editor each
                    // have a type of their own and are matched the same way.
                    case "ResizeZone":
                        {
                            FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(lvi, "ResizeZone", "resizeZone");
                            if (element != null)
                            {
                                string errString = (element as ResizeZone).PopulateFenmeTecCmd(ref fenmeTecCmd);
                                if (errString != string.Empty)
                                {
                                    return errString;
                                }
                            }
                        }
                        break;
                    case "HideZone":
                        {
                            FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(lvi, "HideZone", "hideZone");
                            if (element != null)
                            {
                                string errString = (element as HideZone).PopulateFenmeTecCmd(ref fenmeTecCmd);
                                if (errString != string.Empty)
                                {
                                    return errString;
                                }
                            }
                        }
                        break;
                    case "ShowZone":
                        {
                            FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(lvi, "ShowZone", "showZone");
                            if (element != null)
                            {
                                string errString = (element as ShowZone).PopulateFenmeTecCmd(ref fenmeTecCmd);
                                if (errString != string.Empty)
                                {
                                    return errString;
                                }
                            }
                        }
                        break;
                    case "UpdateDataFeed":
                        {
                            FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(lvi, "UpdateDataFeed", "updateDataFeed");
                            if (element != null)
                            {
                                string errString = (element as UpdateDataFeed).PopulateFenmeTecCmd(ref fenmeTecCmd);
                                if (errString != string.Empty)
                                {
                                    return errString;
                                }
                            }
                        }
                        break;
                    // Three variable commands share ChangeUserVariable. The element name is
                    // derived from the command name with the same mapping
                    // SubCommandsSelectionUpdated uses when it names the editor, and default
                    // stands for ResetVariable.
                    case "IncrementVariable":
                    case "DecrementVariable":
                    case "ResetVariable":
                        {
                            string lookFor = string.Empty;
                            switch (fenmeTecCmd.Name)
                            {
                                case "IncrementVariable":
                                    lookFor = "incrementVariable";
                                    break;
                                case "DecrementVariable":
                                    lookFor = "decrementVariable";
                                    break;
                                default:
                                    lookFor = "resetVariable";
                                    break;
                            }

                            FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(lvi, "ChangeUserVariable", lookFor);
                            if (element != null)
                            {
                                string errString = (element as ChangeUserVariable).PopulateFenmeTecCmd(ref fenmeTecCmd);
                                if (errString != string.Empty)
                                {
                                    return errString;
                                }
                            }
                        }
                        break;
                    // SetVariable has its own editor type, SetUserVariable. It and the increment
                    // and decrement variable commands count as custom UI even without the CustomUI
                    // flag.
                    case "SetVariable":
                        {
                            FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(lvi, "SetUserVariable", "setVariable");
                            if (element != null)
                            {
                                string errString = (element as SetUserVariable).PopulateFenmeTecCmd(ref fenmeTecCmd);
                                if (errString != string.Empty)
                                {
                                    return errString;
                                }
                            }
                        }
                        break;
                    // Start and stop share ControlBeacon; the element name chosen here must match
                    // the one set at build time, "beaconStart" or "beaconStop".
                    case "BeaconStart":
                    case "BeaconStop":
                        {
                            string lookFor;

                            if (fenmeTecCmd.Name == "BeaconStart")
                            {
                                lookFor = "beaconStart";
                            }
                            else
                            {
                                lookFor = "beaconStop";
                            }

                            FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(lvi, "ControlBeacon", lookFor);
                            if (element != null)
                            {
                                string errString = (element as ControlBeacon).PopulateFenmeTecCmd(ref fenmeTecCmd);
                                if (errString != string.Empty)
                                {
                                    return errString;
                                }
                            }
                        }
                        break;
                    // A custom-UI command with no case here keeps the clone's values unchanged and
                    // continues to the timeout step.
                    default:
                        break;
                }

            }
            else
            {
                FenmeTecCmd newFenmeTecCmd;
                // Generic path: GetCommandSet reads the parameter controls in the panel against
                // the template command and hands back a new command through newFenmeTecCmd, or an
                // error message.
                string errString = FenmeTecCmdMgr.GetCommandSet(sp, fenmeTecCmd, out newFenmeTecCmd);
                if (errString != string.Empty)
                {
                    return errString;
                }
                // Replaced only after success, so an error return leaves fenmeTecCmd pointing at
                // the clone rather than at newFenmeTecCmd.
                fenmeTecCmd = newFenmeTecCmd;
            }

            // txtBox is non-null only when a timeout box was found and DisplayTimeCode is true.
            if (txtBox != null)
            {
                if (txtBox.Text != string.Empty)
                {
                    int numValue = 0;
                    bool rc = int.TryParse(txtBox.Text, out numValue);
                    // An empty timeout is allowed and means no timeout. Otherwise the text must
                    // parse as an int of zero or more: "15" passes, while "-3", "1.5" and "abc"
                    // return the TimeoutMustBeNumber message.
                    if ((rc == false) || (numValue < 0))
                    {
                        return BrightAuthorUtils.GetLocalizedString("TimeoutMustBeNumber");
                    }
                }
                // The raw box text is stored rather than the parsed number, so the timeout is
                // whatever was typed, and may be empty.
                TimedFenmeTecCmd timedFenmeTecCmd = new TimedFenmeTecCmd(fenmeTecCmd, timeout);
                fenmeTecCmd = timedFenmeTecCmd;
            }

            return string.Empty;
        }

        /// <summary>
        /// Backing store bound as ItemsSource: entry i is row i. An entry reflects its row's
        /// controls only as of the last capture, move, insert or load, so it can lag behind what is
        /// on screen.
        /// </summary>
        ObservableCollection<FenmeTecCmd> _fenmeTecCmds = new ObservableCollection<FenmeTecCmd>();

        /// <summary>
        /// The getter returns one command per row. Rows with a generated container are read from
        /// their controls, and rows without one use the stored entry. An empty result means either
        /// that there are no rows or that some row failed to read, so call Validate first to tell
        /// these apart and show the error.
        /// </summary>
        public List<FenmeTecCmd> FenmeTecCmds
        {
            get
            {
                List<FenmeTecCmd> fenmeTecCmds = new List<FenmeTecCmd>();
                for (int i = 0; i < lvCommands.Items.Count; i++)
                {
                    // ContainerFromIndex returns null for rows whose container has not been
                    // generated, for example rows scrolled out of a virtualized list or before the
                    // first layout.
                    ListViewItem lvi = (ListViewItem)lvCommands.ItemContainerGenerator.ContainerFromIndex(i);
                    FenmeTecCmd fenmeTecCmd = null;
                    if (lvi == null)
                    {
                        fenmeTecCmds.Add(_fenmeTecCmds[i]);
                    }
                    else
                    {
                        // Reading a row does not write it back into _fenmeTecCmds; only
                        // CaptureCommandData and the move and insert handlers do that.
                        if ((GetCommandFromUI(lvi, out fenmeTecCmd) == string.Empty) && (fenmeTecCmd != null))
                        {
                            fenmeTecCmds.Add(fenmeTecCmd);
                        }
                        else
                        {
                            // One bad row discards everything already collected, so callers never
                            // get a partial list.
                            fenmeTecCmds.Clear();
                            return fenmeTecCmds;
                        }
                    }
                }

                return fenmeTecCmds;
            }
            set
            {
                // A null value is ignored and keeps the current rows. Otherwise every row is
                // rebuilt from the list, and the new rows fill their controls in their Loaded
                // handlers.
                if (value != null)
                {
                    _fenmeTecCmds.Clear();
                    foreach (FenmeTecCmd fenmeTecCmd in value)
                    {
                        AddFenmeTecCmd(fenmeTecCmd);
                    }
                }
            }
        }

        /// <summary>
        /// Returns only timed commands with a non-empty timeout, in row order. For example, rows
        /// with timeouts "5", "" and "10" give two entries, and rows holding plain FenmeTecCmd are
        /// skipped. As with FenmeTecCmds, an error in any generated row returns an empty list.
        /// </summary>
        public List<TimedFenmeTecCmd> TimedFenmeTecCmds
        {
            get
            {
                List<TimedFenmeTecCmd> fenmeTecCmds = new List<TimedFenmeTecCmd>();
                for (int i = 0; i < lvCommands.Items.Count; i++)
                {
                    ListViewItem lvi = (ListViewItem)lvCommands.ItemContainerGenerator.ContainerFromIndex(i);
                    if (lvi == null)
                    {
                        // For a row without a container, the stored entry counts only if it is a
                        // TimedFenmeTecCmd whose Timeout is non-empty.
                        if ((_fenmeTecCmds[i] is TimedFenmeTecCmd) &&
                            (!string.IsNullOrEmpty((_fenmeTecCmds[i] as TimedFenmeTecCmd).Timeout)))
                        {
                            fenmeTecCmds.Add(_fenmeTecCmds[i] as TimedFenmeTecCmd);
                        }
                    }
                    else
                    {
                        FenmeTecCmd fenmeTecCmd;
                        // When DisplayTimeCode is false, GetCommandFromUI never wraps, so
                        // generated rows add nothing here and only rows without containers can
                        // contribute.
                        if (GetCommandFromUI(lvi, out fenmeTecCmd) != string.Empty)
                        {
                            fenmeTecCmds.Clear();
                            return fenmeTecCmds;
                        }

                        if ((fenmeTecCmd != null) && (fenmeTecCmd is TimedFenmeTecCmd) &&
                            (!string.IsNullOrEmpty((fenmeTecCmd as TimedFenmeTecCmd).Timeout)))
                        {
                            fenmeTecCmds.Add(fenmeTecCmd as TimedFenmeTecCmd);
                        }
                    }
                }

                return fenmeTecCmds;
            }
            // Replaces all rows. Null is ignored, as in the FenmeTecCmds setter.
            set
            {
                if (value != null)
                {
                    _fenmeTecCmds.Clear();
                    // The foreach casts each item, so the list must hold only TimedFenmeTecCmd.
                    foreach (TimedFenmeTecCmd fenmeTecCmd in value)
                    {
                        AddFenmeTecCmd(fenmeTecCmd);
                    }
                }
            }
        }

        /// <summary>
        /// Reads every generated row and stops at the first error, showing it in a message box and
        /// returning false. It does not write anything back into _fenmeTecCmds.
        /// </summary>
        public bool Validate()
        {
            for (int i = 0; i < lvCommands.Items.Count; i++)
            {
                // Rows without a container have no controls to check, so they count as valid.
                ListViewItem lvi = (ListViewItem)lvCommands.ItemContainerGenerator.ContainerFromIndex(i);
                FenmeTecCmd fenmeTecCmd = null;
                if (lvi == null)
                {
                    // This isn't a complete line, so don't try to validate it.
                    fenmeTecCmd = _fenmeTecCmds[i];
                }
                else
                {
                    string errString = GetCommandFromUI(lvi, out fenmeTecCmd);
                    if (errString != string.Empty)
                    {
                        MessageBox.Show(errString, BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
                        return false;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Swaps the add button image for the hover image from the application resources;
        /// MouseLeave puts the normal image back.
        /// </summary>
        private void btnAddCommand_MouseEnter(object sender, MouseEventArgs e)
        {
            // Set image to other image
            Image overImg = (Image)App.Current.TryFindResource("btn_addNew_over");
            imgAddCommand.Source = overImg.Source;
        }

        private void btnAddCommand_MouseLeave(object sender, MouseEventArgs e)
        {
            // Set image to other image
            Image normalImg = (Image)App.Current.TryFindResource("btn_addNew_normal");
            imgAddCommand.Source = normalImg.Source;
        }

        /// <summary>
        /// The single point where the setters and the import add entries; each addition makes the
        /// ListView generate a row, whose Loaded handlers then build its controls.
        /// </summary>
        private void AddFenmeTecCmd(FenmeTecCmd fenmeTecCmd)
        {
            _fenmeTecCmds.Add(fenmeTecCmd);
        }

        /// <summary>
        /// Deletes the row that owns the clicked hyperlink. It walks up from the hyperlink's
        /// TextBlock to the ListViewItem and maps that container back to its collection index.
        /// </summary>
        private void btnDeleteCommand_Click(object sender, RoutedEventArgs e)
        {
            if (sender is Hyperlink)
            {
                // Delete command that corresponds to the delete hyperlink
                Hyperlink deleteHyperlink = sender as Hyperlink;

                if (deleteHyperlink.Parent is TextBlock)
                {
                    UIElement lviFE = BrightAuthorUtils.GetParentElementFromChildElement(deleteHyperlink.Parent as TextBlock, "ListViewItem");
                    if (lviFE != null)
                    {
                        // IndexFromContainer returns -1 if the container no longer belongs to this
                        // list, and the guard below then does nothing.
                        int index = lvCommands.ItemContainerGenerator.IndexFromContainer(lviFE);
                        if (index >= 0)
                        {
                            _fenmeTecCmds.RemoveAt(index);
                            UpdateMoveIcons(-1);
                            // Cleared so that the next focus change does not try to capture from a
                            // container that may have been removed. A different row that still
                            // holds uncaptured edits keeps them in its controls, where the getters
                            // still read them.
                            _lviWithFocus = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Adds a new row holding the first command supported under StateEntry, or nothing if no
        /// command is supported.
        /// </summary>
        private void btnAddCommand_Click(object sender, RoutedEventArgs e)
        {
            // Writes the focused row's edits into _fenmeTecCmds before the collection changes.
            CaptureCurrentCommandLine();

            // Find first supported command and add with no timeout
            FenmeTecCmd newFenmeTecCmd = null;
            // The search runs in menu order: a command-set entry contributes its single command,
            // and a group contributes its first supported member. The inner break only leaves the
            // group loop, so the check after it ends the outer loop.
            foreach (FenmeTecCommandMenuEntry fenmeTecCommandMenuEntry in FenmeTecCmdMgr.FenmeTecCommandMenuEntryList)
            {
                if (fenmeTecCommandMenuEntry is FenmeTecCommandSet)
                {
                    FenmeTecCmd fenmeTecCmdGroup = (fenmeTecCommandMenuEntry as FenmeTecCommandSet).FenmeTecCmd;
                    if (FenmeTecCmdMgr.IsCommandSupported(fenmeTecCmdGroup, StateEntry))
                    {
                        newFenmeTecCmd = fenmeTecCmdGroup;
                        break;
                    }
                }
                else
                {
                    foreach (FenmeTecCmd fenmeTecCmd in (fenmeTecCommandMenuEntry as FenmeTecCommandGroup).FenmeTecCommandSets)
                    {
                        if (FenmeTecCmdMgr.IsCommandSupported(fenmeTecCmd, StateEntry))
                        {
                            newFenmeTecCmd = fenmeTecCmd;
                            break;
                        }
                    }
                }

                if (newFenmeTecCmd != null)
                {
                    break;
                }
            }

            // If no command passes IsCommandSupported, the click does nothing and shows no
            // message.
            if (newFenmeTecCmd != null)
            {
                // With time codes shown, the new row is timed with an empty timeout, which
                // TimedFenmeTecCmds skips until a value is entered. The menu's template object is
                // stored directly, and GetCommandFromUI works on Clone() results when the row is
                // read later.
                if (DisplayTimeCode)
                {
                    TimedFenmeTecCmd timedFenmeTecCmd = new TimedFenmeTecCmd(newFenmeTecCmd, string.Empty);
                    _fenmeTecCmds.Add(timedFenmeTecCmd);
                }
                else
                {
                    _fenmeTecCmds.Add(newFenmeTecCmd);
                }
            }
        }

        /// <summary>
        /// Fills a row's command-name combo when it loads. Its Tag is expected to hold the row's
        /// command. The handler lists the menu entries supported under StateEntry and selects the
        /// entry that owns the row's command, or the first listed entry if none matches. It then
        /// builds the parameter area and hooks the handlers.
        /// </summary>
        private void cbCommandNames_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cbCommandName = sender as ComboBox;
            // Starts with no selection so that the index assigned after filling is a real change.
            cbCommandName.SelectedIndex = -1;
            string selectionName = string.Empty;

            // Without a command in Tag, the combo stays empty and no handlers are attached to it
            // or to the row.
            if (!(cbCommandName.Tag is FenmeTecCmd))
            {
                return;
            }

            FenmeTecCmd fenmeTecCmd = cbCommandName.Tag as FenmeTecCmd;
            // Maps the command name to the menu entry (a set, or the group containing it) whose
            // Name is matched against the entries listed below.
            if (FenmeTecCmdMgr.FenmeTecCommandMenuEntriesFromFenmeTecCmd.ContainsKey(fenmeTecCmd.Name))
            {
                selectionName = FenmeTecCmdMgr.FenmeTecCommandMenuEntriesFromFenmeTecCmd[fenmeTecCmd.Name].Name;
            }

            // index counts only the entries actually added, so selectIndex is a combo position
            // rather than a position in the full menu list. For example, with entries A
            // (unsupported), B and C, a match on C gives selectIndex 1.
            int index = 0;
            int selectIndex = 0;
            foreach (FenmeTecCommandMenuEntry fenmeTecCommandMenuEntry in FenmeTecCmdMgr.FenmeTecCommandMenuEntryList)
            {
                bool supported = false;
                // The tooltip starts empty for each entry. A command-set entry gets just its own
                // label, while a group gets the labels of its supported members joined by
                // newlines.
                string tooltip = string.Empty;
                if (fenmeTecCommandMenuEntry is FenmeTecCommandSet)
                {
                    if (FenmeTecCmdMgr.IsCommandSupported((fenmeTecCommandMenuEntry as FenmeTecCommandSet).FenmeTecCmd, StateEntry))
                    {
                        supported = true;
                        if (tooltip != string.Empty)
                        {
                            tooltip += "\n";
                        }
                        tooltip += fenmeTecCommandMenuEntry.Label;
                    }
                }
                else
                {
                    foreach (FenmeTecCmd fenmeTecCmd2 in (fenmeTecCommandMenuEntry as FenmeTecCommandGroup).FenmeTecCommandSets)
                    {
                        if (FenmeTecCmdMgr.IsCommandSupported(fenmeTecCmd2, StateEntry))
                        {
                            supported = true;
                            if (tooltip != string.Empty)
                            {
                                tooltip += "\n";
                            }
                            tooltip += fenmeTecCmd2.Label;
                        }
                    }
                }

                // Entries with no supported command are left out entirely; a group counts as
                // supported if any of its members is.
                if (supported)
                {
                    ComboBoxItem cbi = new ComboBoxItem();
                    cbi.Tag = fenmeTecCommandMenuEntry;
                    cbi.Content = fenmeTecCommandMenuEntry.Label;
                    cbi.ToolTip = tooltip;
                    cbCommandName.Items.Add(cbi);

                    if (fenmeTecCommandMenuEntry.Name == selectionName)
                    {
                        selectIndex = index;
                    }
                    index++;
                }
            }

            // Set before the SelectionChanged handler is attached, so this assignment does not
            // trigger it.
            cbCommandName.SelectedIndex = selectIndex;
            // Passes the row's own command rather than the menu's template, so the editors that
            // get built show the row's saved values.
            CommandNameSelectionUpdated(fenmeTecCmd, cbCommandName, selectIndex);
            // From here on, user changes go through cbCommandNames_SelectionChanged, which starts
            // from the menu's template command.
            cbCommandName.SelectionChanged += cbCommandNames_SelectionChanged;

            // GotFocus on the row drives the line capture in lvi_GotFocus; another subscription is
            // added each time this handler runs.
            UIElement parentElement = BrightAuthorUtils.GetParentElementFromChildElement(cbCommandName, "ListViewItem");
            if (parentElement != null)
            {
                (parentElement as ListViewItem).GotFocus += new RoutedEventHandler(lvi_GotFocus);
            }
        }

        /// <summary>
        /// Reacts to a user choosing another menu entry. A group starts from its first supported
        /// member, and a set starts from its template command, so the row's previous parameter
        /// values are not carried over.
        /// </summary>
        private void cbCommandNames_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            FenmeTecCmd selectedFenmeTecCmd = null;

            ComboBox cbCommandName = sender as ComboBox;
            int index = cbCommandName.SelectedIndex;
            if (index >= 0)
            {
                FenmeTecCommandMenuEntry bscme = (FenmeTecCommandMenuEntry)((ComboBoxItem)cbCommandName.Items[index]).Tag;
                // Index -1, which occurs while the selection is being cleared, is skipped by the
                // check above.
                if (bscme is FenmeTecCommandGroup)
                {
                    FenmeTecCommandGroup bscmeg = bscme as FenmeTecCommandGroup;
                    selectedFenmeTecCmd = GetFirstSupportedCommand(bscmeg.FenmeTecCommandSets);
                }
                else
                {
                    selectedFenmeTecCmd = ((FenmeTecCommandSet)bscme).FenmeTecCmd;
                }
                CommandNameSelectionUpdated(selectedFenmeTecCmd, cbCommandName, index);
            }
        }

        /// <summary>
        /// Rebuilds a row's parameter area for a newly selected menu entry. The panel is found by
        /// walking up to the ListViewItem and then searching down for spCommandParameters.
        /// </summary>
        private void CommandNameSelectionUpdated(FenmeTecCmd fenmeTecCmd, ComboBox cbCommandNames, int selectedIndex)
        {
            UIElement parentElement = BrightAuthorUtils.GetParentElementFromChildElement(cbCommandNames, "ListViewItem");
            if (parentElement != null)
            {
                FrameworkElement fe = BrightAuthorUtils.FindFrameworkElement(parentElement, "StackPanel", "spCommandParameters");
                if (fe != null)
                {
                    if (fe is StackPanel)
                    {
                        StackPanel sp = fe as StackPanel;
                        // Everything from the previous selection is removed first, so
                        // GetCommandFromUI never finds editors or a sub-command combo that
                        // belonged to an earlier choice.
                        sp.Children.Clear();
                        // selectedIndex must be a valid position in the combo's items; both
                        // callers pass the index they have just selected.
                        FenmeTecCommandMenuEntry bscme = (FenmeTecCommandMenuEntry)((ComboBoxItem)cbCommandNames.Items[selectedIndex]).Tag;
                        // Groups get a sub-command combo named cbSubCommands, the name
                        // GetCommandFromUI searches for. Of the custom-UI commands reached
                        // directly from a set entry, only SetAllAudioOutputs gets an editor here,
                        // while other editors are built for group members by
                        // SubCommandsSelectionUpdated.
                        if (bscme is FenmeTecCommandGroup)
                        {
                            ComboBox cbSubCommands = new ComboBox();
                            cbSubCommands.Name = "cbSubCommands";
                            cbSubCommands.IsDropDownOpen = false;
                            cbSubCommands.SelectedIndex = -1;
                            cbSubCommands.VerticalAlignment = VerticalAlignment.Center;
                            cbSubCommands.VerticalContentAlignment = VerticalAlignment.Top;
                            cbSubCommands.MinWidth = 115;
                            cbSubCommands.Margin = new Thickness(0, 0, 10, 0);
                            // Tag carries the command that cbSubCommands_Loaded will preselect and
                            // use to find its group.
                            cbSubCommands.Tag = fenmeTecCmd;
                            // Filling waits for Loaded, because the combo must be in the visual
                            // tree before its handlers can walk up to the row.
                            cbSubCommands.Loaded += new RoutedEventHandler(cbSubCommands_Loaded);

                            sp.Children.Add(cbSubCommands);
                        }
                        else if (IsCustomUI(fenmeTecCmd))
                        {
                            // The SetAllAudioOutputs editor is named commandSetAudioOutput, the
                            // name GetCommandFromUI searches for, and is added to the panel before
                            // it is filled from the command.
                            if (fenmeTecCmd.Name == "SetAllAudioOutputs")
                            {
                                SetAudioOutput setAudioOutput = new SetAudioOutput();
                                setAudioOutput.Name = "commandSetAudioOutput";
                                sp.Children.Add(setAudioOutput);

                                setAudioOutput.UpdateUIFromFenmeTecCmd(fenmeTecCmd);

                                // An empty zone id on the command is replaced in the editor by the
                                // content editor's current zone. Only the UI changes here, and the
                                // command picks the zone up when the row is read back.
                                string zoneId = fenmeTecCmd.GetZoneId();
                                if (zoneId == string.Empty)
                                {
                                    zoneId = Window1.GetInstance().ContentEditor.CurrentZone.ZoneID;
                                    setAudioOutput.UpdateZoneIdUI(zoneId);
                                }
                            }
                        }
                        else
                        {
                            // Generic parameter controls are built by FenmeTecCmdMgr; the third
                            // argument is true on this path and false on the sub-command path.
                            FenmeTecCmdMgr.UpdateCommandParameters(sp, fenmeTecCmd, true);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fills a sub-command combo when it loads: it lists the supported members of the group
        /// that owns the Tag command, selects that command or falls back to the first item, and
        /// builds its editor.
        /// </summary>
        private void cbSubCommands_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cbSubCommands = sender as ComboBox;
            // Cleared before filling, so that the index assigned afterwards counts as a change.
            cbSubCommands.SelectedIndex = -1;

            if (cbSubCommands.Tag is FenmeTecCmd)
            {
                FenmeTecCmd fenmeTecCmd = cbSubCommands.Tag as FenmeTecCmd;

                // If the command name has no menu entry, the combo stays empty and gets no
                // SelectionChanged handler.
                if (FenmeTecCmdMgr.FenmeTecCommandMenuEntriesFromFenmeTecCmd.ContainsKey(fenmeTecCmd.Name))
                {
                    FenmeTecCommandMenuEntry bscme = FenmeTecCmdMgr.FenmeTecCommandMenuEntriesFromFenmeTecCmd[fenmeTecCmd.Name];
                    cbSubCommands.SelectedIndex = -1;
                    cbSubCommands.Items.Clear();
                    int index = 0;
                    int selectIndex = 0;
                    // The mapped entry is treated as a group here; this combo is only created for
                    // group entries by CommandNameSelectionUpdated.
                    foreach (FenmeTecCmd fenmeTecCmd2 in (bscme as FenmeTecCommandGroup).FenmeTecCommandSets)
                    {
                        // Determine if this fenmeTecCmd is supported
                        if (FenmeTecCmdMgr.IsCommandSupported(fenmeTecCmd2, StateEntry))
                        {
                            ComboBoxItem cbi = new ComboBoxItem();
                            cbi.Tag = fenmeTecCmd2;
                            cbi.Content = fenmeTecCmd2.Label;
                            cbSubCommands.Items.Add(cbi);

                            if (fenmeTecCmd2.Name == fenmeTecCmd.Name)
                            {
                                selectIndex = index;
                            }
                            index++;
                        }
                    }

                    // As in the name combo, positions count only the listed members. If the Tag
                    // command is not listed, selectIndex stays 0 and the first supported member is
                    // selected, but the editor below is still built for the Tag command.
                    cbSubCommands.SelectedIndex = selectIndex;
                    SubCommandsSelectionUpdated(fenmeTecCmd, cbSubCommands, selectIndex);

                    // Attached after the initial selection, so that selection does not run the
                    // handler.
                    cbSubCommands.SelectionChanged += new SelectionChangedEventHandler(cbSubCommands_SelectionChanged);
                }
            }
        }

        /// <summary>
        /// Rebuilds the editor when the user picks another member; the member's template command
        /// from the item Tag is used, not the row's earlier values.
        /// </summary>
        private void cbSubCommands_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cbSubCommands = sender as ComboBox;
            // Selection is cleared to -1 while the combo is refilled, and that case is ignored.
            if (cbSubCommands.SelectedIndex < 0)
            {
                return;
            }

            int index = cbSubCommands.SelectedIndex;
            FenmeTecCmd fenmeTecCmd = (FenmeTecCmd)((ComboBoxItem)cbSubCommands.Items[index]).Tag;
            SubCommandsSelectionUpdated(fenmeTecCmd, cbSubCommands, index);
        }

        /// <summary>
        /// Builds the editor for a chosen group member. Both combos are retagged with the command
        /// first, so that a row which loads again reselects this member and finds its group.
        /// </summary>
        private void SubCommandsSelectionUpdated(FenmeTecCmd fenmeTecCmd, ComboBox cbSubCommands, int selectedIndex)
        {
            UIElement parentElement = BrightAuthorUtils.GetParentElementFromChildElement(cbSubCommands, "ListViewItem");
            if (parentElement != null)
            {
                FrameworkElement feNames = BrightAuthorUtils.FindFrameworkElement(parentElement, "ComboBox", "cbCommandNames");
                FrameworkElement feSP = BrightAuthorUtils.FindFrameworkElement(parentElement, "StackPanel", "spCommandParameters");

                if ((feNames == null) || (feSP == null))
                {
                    return;
                }
                // cbCommandNames_Loaded reads this Tag when the row loads again, and maps it
                // through FenmeTecCommandMenuEntriesFromFenmeTecCmd back to this group.
                feNames.Tag = fenmeTecCmd;
                cbSubCommands.Tag = fenmeTecCmd;

                StackPanel sp = (StackPanel)feSP;
                // Child 0 is the sub-command combo itself, so only what follows it is removed. For
                // example, a panel with 3 children loses the 2 at index 1; with only the combo
                // present, RemoveRange(1, 0) removes nothing.
                sp.Children.RemoveRange(1, sp.Children.Count - 1);

                // Each case names its editor exactly as GetCommandFromUI searches for it; renaming
                // one side alone leaves that editor's values unread.
                if (IsCustomUI(fenmeTecCmd))
                {
                    switch (fenmeTecCmd.Name)
                    {
                        // The three BLC400 commands build the same control under the same name;
                        // only the usage mode passed to UpdateUIFromFenmeTecCmd differs.
                        case "BLC400A":
                            {
                                SetBLCOutput setBLCOutput = new SetBLCOutput();
                                setBLCOutput.Name = "commandSetBLCOutput";
                                sp.Children.Add(setBLCOutput);

                                setBLCOutput.UpdateUIFromFenmeTecCmd(SetBLCOutput.SetBLCOutputUsage.BLC400Usage0, fenmeTecCmd);
                            }
                            break;
                        case "BLC400B":
                            {
                                SetBLCOutput setBLCOutput = new SetBLCOutput();
                                setBLCOutput.Name = "commandSetBLCOutput";
                                sp.Children.Add(setBLCOutput);

                                setBLCOutput.UpdateUIFromFenmeTecCmd(SetBLCOutput.SetBLCOutputUsage.BLC400Usage1, fenmeTecCmd);
                            }
                            break;
                        case "BLC400C":
                            {
                                SetBLCOutput setBLCOutput = new SetBLCOutput();
                                setBLCOutput.Name = "commandSetBLCOutput";
                                sp.Children.Add(setBLCOutput);

                                setBLCOutput.UpdateUIFromFenmeTecCmd(SetBLCOutput.SetBLCOutputUsage.BLC400Usage2, fenmeTecCmd);
                            }
                            break;
                        case "BrightControlSendAsciiString":
                            {
                                BrightControlSendString brightControlSendString = new BrightControlSendString();
                                brightControlSendString.Name = "cecSendString";
                                sp.Children.Add(brightControlSendString);

                                brightControlSendString.UpdateUIFromFenmeTecCmd(fenmeTecCmd);
                            }
                            break;
                        case "MuteAudioOutputs":
                            {
                                MuteUnmute muteAudioOutputs = new MuteUnmute();
                                muteAudioOutputs.Name = "muteAudioOutputs";
                                sp.Children.Add(muteAudioOutputs);

                                muteAudioOutputs.UpdateUIFromFenmeTecCmd(fenmeTecCmd);
                            }
                            break;
                        case "UnmuteAudioOutputs":
                            {
                                MuteUnmute unmuteAudioOutputs = new MuteUnmute();
                                unmuteAudioOutputs.Name = "unmuteAudioOutputs";
                                sp.Children.Add(unmuteAudioOutputs);

                                unmuteAudioOutputs.UpdateUIFromFenmeTecCmd(fenmeTecCmd);
                            }
                            break;
                        case "SetConnectorVolume":
                            {
                                // The set variants pass the text "(0 - 100)" to the editor
                                // constructor, while the increment and decrement variants pass an
                                // empty string.
                                ConnectorVolume setConnectorVolume = new ConnectorVolume("(0 - 100)");
                                setConnectorVolume.Name = "setConnectorVolume";
                                sp.Children.Add(setConnectorVolume);

                                setConnectorVolume.UpdateUIFromFenmeTecCmd(fenmeTecCmd);
                            }
                            break;
                        case "IncrementConnectorVolume":
                            {
                                ConnectorVolume incrementConnectorVolume = new ConnectorVolume(string.Empty);
                                incrementConnectorVolume.Name = "incrementConnectorVolume";
                                sp.Children.Add(incrementConnectorVolume);

                                incrementConnectorVolume.UpdateUIFromFenmeTecCmd(fenmeTecCmd);
                            }
                            break;
                        case "DecrementConnectorVolume":
                            {
                                ConnectorVolume decrementConnectorVolume = new ConnectorVolume(string.Empty);
                                decrementConnectorVolume.Name = "decrementConnectorVolume";
                                sp.Children.Add(decrementConnectorVolume);

                                decrementConnectorVolume.UpdateUIFromFenmeTecCmd(fenmeTecCmd);
                            }
                            break;
                        case "SetZoneVolume":
                            {
                                ZoneVolume setZoneVolume = new ZoneVolume("(0 - 100)");
                                setZoneVolume.Name = "setZoneVolume";
                                sp.Children.Add(setZoneVolume);

                                setZoneVolume.UpdateUIFromFenmeTecCmd(fenmeTecCmd);
                                // With a ZoneVolume argument, overload resolution picks the
                                // ZoneVolume overload of SetDefaultZone; the ZoneChannelVolume
                                // cases below go to the UserControl overload.
                                SetDefaultZone(setZoneVolume, fenmeTecCmd);
                            }
                            break;
                        case "IncrementZoneVolume":
                            {
                                ZoneVolume incrementZoneVolume = new ZoneVolume(string.Empty);
                                incrementZoneVolume.Name = "incrementZoneVolume";
                                sp.Children.Add(incrementZoneVolume);

                                incrementZoneVolume.UpdateUIFromFenmeTecCmd(fenmeTecCmd);
                                SetDefaultZone(incrementZoneVolume, fenmeTecCmd);
                            }
                            break;
                        case "DecrementZoneVolume":
                            {
                                ZoneVolume decrementZoneVolume = new ZoneVolume(string.Empty);
                                decrementZoneVolume.Name = "decrementZoneVolume";
                                sp.Children.Add(decrementZoneVolume);

                                decrementZoneVolume.UpdateUIFromFenmeTecCmd(fenmeTecCmd);
                                SetDefaultZone(decrementZoneVolume, fenmeTecCmd);
                            }
                            break;
                        case "SetZoneChannelVolume":
                            {
                                ZoneChannelVolume setZoneChannelVolume = new ZoneChannelVolume("(0 - 100)");
                                setZoneChannelVolume.Name = "setZoneChannelVolume";
                                sp.Children.Add(setZoneChannelVolume);

                                setZoneChannelVolume.UpdateUIFromFenmeTecCmd(fenmeTecCmd);
                                SetDefaultZone(setZoneChannelVolume, fenmeTecCmd);
                            }
                            break;
                        case "IncrementZoneChannelVolume":
                            {
                                ZoneChannelVolume incrementZoneChannelVolume = new ZoneChannelVolume(string.Empty);
                                incrementZoneChannelVolume.Name = "incrementZoneChannelVolume";
                                sp.Children.Add(incrementZoneChannelVolume);

                                incrementZoneChannelVolume.UpdateUIFromFenmeTecCmd(fenmeTecCmd);
                                SetDefaultZone(incrementZoneChannelVolume, fenmeTecCmd);
                            }
                            break;
                        case "DecrementZoneChannelVolume":
                            {
                                ZoneChannelVolume decrementZoneChannelVolume = new ZoneChannelVolume(string.Empty);
                                decrementZoneChannelVolume.Name = "decrementZoneChannelVolume";
                                sp.Children.Add(decrementZoneChannelVolume);

                                decrementZoneChannelVolume.UpdateUIFromFenmeTecCmd(fenmeTecCmd);
                                SetDefaultZone(decrementZoneChannelVolume, fenmeTecCmd);
                            }
                            break;
                        case "SwitchPresentation":
                            {
                                // The remaining editors follow one pattern: create, name, add to
                                // the panel, then fill from the command, in that order.
                                SwitchPresentation switchPresentation = new SwitchPresentation();
                                switchPresentation.Name = "switchPresentation";
                                sp.Children.Add(switchPresentation);

                                switchPresentation.UpdateUIFromFenmeTecCmd(fenmeTecCmd);
                            }
                            break;
                        case "SendPluginMessage":
                            {
                                SendPluginMessage sendPluginMessage = new SendPluginMessage();
                                sendPluginMessage.Name = "sendPluginMessage";
                                sp.Children.Add(sendPluginMessage);

                                sendPluginMessage.UpdateUIFromFenmeTecCmd(fenmeTecCmd);
                            }
                            break;
                        case "SerialSendStringCR":
                            {
                                SerialSendAscii sendSerialStringCommand = new SerialSendAscii();
                                sendSerialStringCommand.Name = "sendSerialStringCommand";
                                sp.Children.Add(sendSerialStringCommand);

                                sendSerialStringCommand.UpdateUIFromFenmeTecCmd(fenmeTecCmd);
                            }
                            break;
                        case "SerialSendStringNoCR":
                            {
                                SerialSendAscii sendSerialBlockCommand = new SerialSendAscii();
                                sendSerialBlockCommand.Name = "sendSerialBlockCommand";
                                sp.Children.Add(sendSerialBlockCommand);

                                sendSerialBlockCommand.UpdateUIFromFenmeTecCmd(fenmeTecCmd);
                            }
                            break;
                        case "ResizeZone":
                            {
                                ResizeZone resizeZone = new ResizeZone();
                                resizeZone.Name = "resizeZone";
                                sp.Children.Add(resizeZone);

                                resizeZone.UpdateUIFromFenmeTecCmd(fenmeTecCmd);
                            }
                            break;
                        case "HideZone":
                            {
                                HideZone hideZone = new HideZone();
                                hideZone.Name = "hideZone";
                                sp.Children.Add(hideZone);

                                hideZone.UpdateUIFromFenmeTecCmd(fenmeTecCmd);
                            }
                            break;
                        case "ShowZone":
                            {
                                ShowZone showZone = new ShowZone();
                                showZone.Name = "showZone";
                                sp.Children.Add(showZone);

                                showZone.UpdateUIFromFenmeTecCmd(fenmeTecCmd);
                            }
                            break;
                        case "UpdateDataFeed":
                            {
                                UpdateDataFeed updateDataFeed = new UpdateDataFeed();
                                updateDataFeed.Name = "updateDataFeed";
                                sp.Children.Add(updateDataFeed);

                                updateDataFeed.UpdateUIFromFenmeTecCmd(fenmeTecCmd);
                            }
                            break;
                        case "IncrementVariable":
                        case "DecrementVariable":
                        case "ResetVariable":
                            {
                                // The same name mapping as in GetCommandFromUI, where default
                                // stands for ResetVariable.
                                string lookFor = string.Empty;
                                switch(fenmeTecCmd.Name)
                                {
                                    case "IncrementVariable":
                                        lookFor = "incrementVariable";
                                        break;
                                    case "DecrementVariable":
                                        lookFor = "decrementVariable";
                                        break;
                                    default:
                                        lookFor = "resetVariable";
                                        break;
                                }

                                ChangeUserVariable changeUserVariable = new ChangeUserVariable();
                                changeUserVariable.Name = lookFor;
                                sp.Children.Add(changeUserVariable);

                                changeUserVariable.UpdateUIFromFenmeTecCmd(fenmeTecCmd);
                            }
                            break;
                        case "SetVariable":
                            {
                                SetUserVariable setUserVariable = new SetUserVariable();
                                setUserVariable.Name = "setVariable";
                                sp.Children.Add(setUserVariable);

                                setUserVariable.UpdateUIFromFenmeTecCmd(fenmeTecCmd);
                            }
                            break;
                        case "BeaconStart":
                        case "BeaconStop":
                            {
                                // The Name depends on whether the command starts or stops the
                                // beacon, mirroring the lookup in GetCommandFromUI.
                                ControlBeacon controlBeacon = new ControlBeacon();

                                if (fenmeTecCmd.Name == "BeaconStart")
                                {
                                    controlBeacon.Name = "beaconStart";
                                }
                                else
                                {
                                    controlBeacon.Name = "beaconStop";
                                }

                                sp.Children.Add(controlBeacon);

                                controlBeacon.UpdateUIFromFenmeTecCmd(fenmeTecCmd);
                            }
                            break;
                        // A custom-UI command with no case gets an empty area after the
                        // sub-command combo.
                        default:
                            break;
                    }
                }
                else
                {
                    // Generic parameter controls are appended after the sub-command combo, which
                    // stays at index 0.
                    FenmeTecCmdMgr.UpdateCommandParameters(sp, fenmeTecCmd, false);
                }
            }
        }

        /// <summary>
        /// Fills the zone field with the content editor's current zone only when the command has no
        /// zone id; a zone already on the command is left to UpdateUIFromFenmeTecCmd.
        /// </summary>
        private void SetDefaultZone(ZoneVolume zoneVolumeUserControl, FenmeTecCmd fenmeTecCmd)
        {
            string zoneId = fenmeTecCmd.GetZoneId();
            if (zoneId == string.Empty)
            {
                zoneId = Window1.GetInstance().ContentEditor.CurrentZone.ZoneID;
                zoneVolumeUserControl.UpdateZoneIdUI(zoneId);
            }
        }

        /// <summary>
        /// Same defaulting for either zone editor type; any other UserControl is left unchanged,
        /// although GetZoneId is still read and the current zone still looked up.
        /// </summary>
        private void SetDefaultZone(UserControl userControl, FenmeTecCmd fenmeTecCmd)
        {
            string zoneId = fenmeTecCmd.GetZoneId();
            if (zoneId == string.Empty)
            {
                zoneId = Window1.GetInstance().ContentEditor.CurrentZone.ZoneID;
                if (userControl is ZoneVolume)
                {
                    (userControl as ZoneVolume).UpdateZoneIdUI(zoneId);
                } 
                else if (userControl is ZoneChannelVolume)
                {
                    (userControl as ZoneChannelVolume).UpdateZoneIdUI(zoneId);
                }
            }
        }

        /// <summary>
        /// Returns the first member that passes IsCommandSupported, or the first member as a
        /// fallback. The list must not be empty, because index 0 is read when nothing matches.
        /// </summary>
        private FenmeTecCmd GetFirstSupportedCommand(List<FenmeTecCmd> fenmeTecCmds)
        {
            foreach (FenmeTecCmd fenmeTecCmd in fenmeTecCmds)
            {
                if (FenmeTecCmdMgr.IsCommandSupported(fenmeTecCmd, StateEntry))
                {
                    return fenmeTecCmd;
                }
            }

            return fenmeTecCmds[0];
        }

        /// <summary>
        /// Fills the timeout box from its Tag when it loads; a non-timed Tag leaves the text as it
        /// is.
        /// </summary>
        private void txtBoxTimeout_Loaded(object sender, RoutedEventArgs e)
        {
            if (sender is TextBox)
            {
                TextBox txtBox = sender as TextBox;

                // The Tag is kept current by UpdateTags after each line capture, so a reloaded box
                // shows the captured timeout.
                if (txtBox.Tag is TimedFenmeTecCmd)
                {
                    TimedFenmeTecCmd timedFenmeTecCmd = txtBox.Tag as TimedFenmeTecCmd;
                    txtBox.Text = timedFenmeTecCmd.Timeout;
                }
            }
        }

        /// <summary>
        /// Refreshes every generated row's move buttons and optionally focuses one row's timeout
        /// box, where -1 means focus nothing. The work is deferred to SystemIdle priority so it
        /// runs after the ListView has regenerated its containers for a collection change; run at
        /// once, new or moved rows might have no container or buttons yet.
        /// </summary>
        private void UpdateMoveIcons(int indexOfItemToSelect)
        {
            MyDelegateType dlgt = () =>
            {
                for (int i = 0; i < lvCommands.Items.Count; i++)
                {
                    ListViewItem lvi = (ListViewItem)lvCommands.ItemContainerGenerator.ContainerFromIndex(i);
                    if (lvi != null)
                    {
                        FrameworkElement feBtnMoveCommandUp = BrightAuthorUtils.FindFrameworkElement(lvi, "Button", "btnMoveCommandUp");
                        FrameworkElement feBtnMoveCommandDown = BrightAuthorUtils.FindFrameworkElement(lvi, "Button", "btnMoveCommandDown");
                        FrameworkElement feBtnInsertCommand = BrightAuthorUtils.FindFrameworkElement(lvi, "Button", "btnInsertCommand");
                        // return leaves the whole refresh, so rows after one whose buttons are not
                        // found yet keep their old states.
                        if ((feBtnMoveCommandUp == null) || (feBtnMoveCommandDown == null) || (feBtnInsertCommand == null))
                        {
                            return;
                        }
                        // Up is disabled on the first row and down on the last. For example, with
                        // 3 rows, row 0 cannot move up and row 2 cannot move down.
                        feBtnMoveCommandUp.IsEnabled = i != 0;
                        feBtnMoveCommandDown.IsEnabled = i != (lvCommands.Items.Count - 1);

                        // Focus and selection go to the row that just moved, so the user can keep
                        // editing it.
                        if (i == indexOfItemToSelect)
                        {
                            FrameworkElement fe = BrightAuthorUtils.FindFrameworkElement(lvi, "TextBox", "txtBoxTimeout");
                            if (fe != null)
                            {
                                TextBox txtBox = fe as TextBox;
                                txtBox.Focus();
                                txtBox.SelectAll();
                            }
                        }
                    }
                }
            };

            _mainWindow.Dispatcher.BeginInvoke(dlgt, System.Windows.Threading.DispatcherPriority.SystemIdle);
        }

        /// <summary>
        /// Finds the row that owns the clicked button and reads its current controls into a
        /// command. It returns the row index, or -1 when the row cannot be found.
        /// </summary>
        private int GetCommandToMove(object sender, out FenmeTecCmd fenmeTecCmd)
        {
            int index = -1;
            fenmeTecCmd = null;

            UIElement parentElement = BrightAuthorUtils.GetParentElementFromChildElement(sender as Button, "ListViewItem");
            if (parentElement != null)
            {
                index = lvCommands.ItemContainerGenerator.IndexFromContainer(parentElement);
                if (index >= 0)
                {
                    // The error message is discarded; callers only check whether the command is
                    // null.
                    GetCommandFromUI(parentElement as ListViewItem, out fenmeTecCmd);
                }
            }

            return index;
        }

        /// <summary>
        /// Moves a row up by removing it and reinserting the command read from its controls, so its
        /// uncaptured edits move with it. For example, index 2 is removed and reinserted at 1, and
        /// focus goes to row 1.
        /// </summary>
        private void btnMoveCommandUp_Click(object sender, RoutedEventArgs e)
        {
            if (lvCommands.Items.Count > 1)
            {
                FenmeTecCmd fenmeTecCmd = null;

                int index = GetCommandToMove(sender, out fenmeTecCmd);
                ListViewItem lvi = (ListViewItem)lvCommands.ItemContainerGenerator.ContainerFromIndex(index - 1);
                // Index 0 is excluded here, so the first row does not move.
                if ((index > 0) && (fenmeTecCmd != null))
                {
                    _fenmeTecCmds.RemoveAt(index);
                    _fenmeTecCmds.Insert(index - 1, fenmeTecCmd);
                    UpdateMoveIcons(index - 1);
                }
            }
        }

        /// <summary>
        /// Moves a row down using the same remove-and-reinsert approach as moving up.
        /// </summary>
        private void btnMoveCommandDown_Click(object sender, RoutedEventArgs e)
        {
            if (lvCommands.Items.Count > 1)
            {
                FenmeTecCmd fenmeTecCmd = null;

                int index = GetCommandToMove(sender, out fenmeTecCmd);
                if (index >= 0 && fenmeTecCmd != null)
                {
                    // The last row stops here. For example, with 3 rows, index 2 returns without
                    // changes.
                    if ((index + 1) >= lvCommands.Items.Count)
                    {
                        return;
                    }
                    _fenmeTecCmds.RemoveAt(index);
                    _fenmeTecCmds.Insert(index + 1, fenmeTecCmd);
                    UpdateMoveIcons(index + 1);
                }
            }
        }

        /// <summary>
        /// Duplicates a row. The command read from its controls is inserted at the row's own index,
        /// so the copy appears in its place and the stored entry moves down one position.
        /// </summary>
        private void btnInsertCommand_Click(object sender, RoutedEventArgs e)
        {
            FenmeTecCmd fenmeTecCmd = null;

            int index = GetCommandToMove(sender, out fenmeTecCmd);
            if (index >= 0 && fenmeTecCmd != null)
            {
                // The inserted object is the one built by GetCommandFromUI, separate from the
                // entry that moves down.
                _fenmeTecCmds.Insert(index, fenmeTecCmd);
            }
        }

        /// <summary>
        /// Each row's button Loaded queues a refresh; every queued refresh recomputes the states
        /// from the current row count, so extra ones give the same result.
        /// </summary>
        private void btnMoveCommandDown_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateMoveIcons(-1);
        }

        /// <summary>
        /// Same refresh when an insert button loads, for rows added by insertion or import.
        /// </summary>
        private void btnInsertCommand_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateMoveIcons(-1);
        }

        // It is important to perform line capture when the focus changes instead of when the control loses focus. The reason for
        // this is that some bscs need to be able to update information on the line in response to GotFocus and LostFocus events.
        // If a regular LostFocus handler is used to capture the data, it does not matter what the sequence of data is between the
        // bsc and the control. The data could either be captured before the bsc changes the information, resulting in captured
        // data being out of date, or after the bsc changes the information, resulting in data getting cleared out (this occurs
        // when the timecode changes from non-zero to zero, since the onTouchData bsc notification does not occur when
        // the textbox loses focus).

        private ListViewItem _lviWithFocus = null;
        /// <summary>
        /// GotFocus is a routed event that bubbles up from the row's controls, so it fires each
        /// time focus enters any control in the row. Capture runs only when focus arrives from a
        /// different row, and it captures the row being left, which _lviWithFocus still points to.
        /// </summary>
        private void lvi_GotFocus(object sender, RoutedEventArgs e)
        {
            ListViewItem lvi = sender as ListViewItem;

            // The first focus after load or after a delete has no previous row, so nothing is
            // captured.
            if ((_lviWithFocus != null) && (lvi != _lviWithFocus))
            {
                PerformLineCapture();
            }

            // Recorded after the capture, so PerformLineCapture still sees the row being left.
            _lviWithFocus = lvi;
        }

        /// <summary>
        /// Captures the row focused last, if there is one; used before adding a row.
        /// </summary>
        private void CaptureCurrentCommandLine()
        {
            if (_lviWithFocus != null)
            {
                PerformLineCapture();
            }
        }

        /// <summary>
        /// Writes the row in _lviWithFocus into the collection and pushes the new command into the
        /// row's Tags.
        /// </summary>
        private void PerformLineCapture()
        {
            // Returns -1 when that container no longer belongs to this list, for example after its
            // row was removed, and then nothing is captured.
            int index = lvCommands.ItemContainerGenerator.IndexFromContainer(_lviWithFocus);
            if (index >= 0)
            {
                FenmeTecCmd fenmeTecCmd = CaptureCommandData(index, _lviWithFocus);
                if (fenmeTecCmd != null)
                {
                    // Skipped when reading failed, so the row's Tags keep their older command.
                    UpdateTags(_lviWithFocus, fenmeTecCmd);
                }
            }
        }

        /// <summary>
        /// On an error, shows it and leaves the stored entry unchanged; otherwise replaces entry
        /// index with the command read from the row and returns that command.
        /// </summary>
        private FenmeTecCmd CaptureCommandData(int index, ListViewItem lvi)
        {
            FenmeTecCmd fenmeTecCmd = null;
            string errString = GetCommandFromUI(lvi, out fenmeTecCmd);
            if (errString != string.Empty)
            {
                MessageBox.Show(errString, BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else if (fenmeTecCmd != null)
            {
                // Assigning by index replaces the entry rather than inserting, so row positions
                // stay the same.
                _fenmeTecCmds[index] = fenmeTecCmd;
                return fenmeTecCmd;
            }

            return null;
        }

        /// <summary>
        /// Replaces a Tag only if it already holds a FenmeTecCmd, so elements whose Tag holds
        /// something else, or nothing, are left alone.
        /// </summary>
        private void ReplaceTag(DependencyObject depObject, FenmeTecCmd fenmeTecCmd)
        {
            if (depObject is FrameworkElement)
            {
                FrameworkElement fe = (FrameworkElement)depObject;
                // The `is` check also rejects a null Tag.
                if (fe.Tag is FenmeTecCmd)
                {
                    fe.Tag = fenmeTecCmd;
                }
            }
        }

        /// <summary>
        /// Depth-first walk over the visual tree under depObject, replacing command Tags on the
        /// element itself and on all its descendants.
        /// </summary>
        private void UpdateTags(DependencyObject depObject, FenmeTecCmd fenmeTecCmd)
        {
            ReplaceTag(depObject, fenmeTecCmd);

            // Leaf elements end the recursion here.
            int childrenCount = VisualTreeHelper.GetChildrenCount(depObject);
            if (childrenCount == 0)
            {
                return;
            }

            for (int childIndex = 0; childIndex < childrenCount; childIndex++)
            {
                DependencyObject childDepObject = VisualTreeHelper.GetChild(depObject, childIndex);
                UpdateTags(childDepObject, fenmeTecCmd);
            }
        }

        /// <summary>
        /// True when the command has its CustomUI flag set, or is one of three variable commands
        /// named below.
        /// </summary>
        bool IsCustomUI(FenmeTecCmd fenmeTecCmd)
        {
            if (fenmeTecCmd.CustomUI)
            {
                return true;
            }

            string cmdName = fenmeTecCmd.Name;
            // ResetVariable is not in this list, so it takes the editor paths only when its
            // CustomUI flag is set; without it, it falls to the generic parameter controls.
            if (cmdName == "SetVariable" || cmdName == "IncrementVariable" || cmdName == "DecrementVariable")
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns the event read from the last TimedFenmeTecCommands element in the file, or null
        /// when there is none or reading fails. The error is shown to the user here.
        /// </summary>
        VideoTimeCodeUserEvent ExecuteImportCommands(string xmlFileName)
        {
            // Stays null unless a TimedFenmeTecCommands element is read successfully.
            VideoTimeCodeUserEvent vtceReset = null;

            FileStream fs = null;
            try
            {
                // FileMode.Open throws if the file does not exist; that goes to the catch block,
                // which shows the error message.
                fs = new FileStream(xmlFileName, FileMode.Open);

                XmlTextReader xmlRdr = new XmlTextReader(fs);
                // No DTD is processed and no external resources are resolved while reading.
                xmlRdr.DtdProcessing = DtdProcessing.Ignore;
                xmlRdr.XmlResolver = null;

                while (xmlRdr.Read())
                {
                    // Every matching element is read, and each overwrites vtceReset, so the last
                    // one in the file wins. The version attribute is read but not used.
                    if (xmlRdr.NodeType == XmlNodeType.Element && xmlRdr.LocalName == "TimedFenmeTecCommands")
                    {
                        String version = xmlRdr.GetAttribute("version");
                        vtceReset = VideoTimeCodeUserEvent.ReadXml(xmlRdr);
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in ExecuteImportCommands");
                Trace.WriteLine("Exception is " + e.ToString());

                // Closed and set to null here, so the finally block does not close it a second
                // time.
                if (fs != null)
                {
                    fs.Close();
                    fs = null;
                }

                // After an error the method returns whatever vtceReset held when the exception was
                // thrown.
                MessageBox.Show("Error importing video time code events", "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
            }
            finally
            {
                if (fs != null)
                {
                    fs.Close();
                }
            }

            return vtceReset;
        }

        #region Event Handlers

        /// <summary>
        /// Runs the import dialog and, on OK, reads the chosen file and adds its commands.
        /// </summary>
        private void btnImportCommands_Click(object sender, RoutedEventArgs e)
        {
            ImportCommandsDlg importCommandsDlg = new ImportCommandsDlg();
            importCommandsDlg.Owner = _mainWindow;

            bool? rslt = importCommandsDlg.ShowDialog();
            // ShowDialog returns a nullable bool, and only an explicit true continues.
            if (rslt == true)
            {
                string inputFilePath = importCommandsDlg.FilePath;
                bool replaceExistingCommands = importCommandsDlg.ReplaceExistingCommands;

                VideoTimeCodeUserEvent resetEvent = ExecuteImportCommands(inputFilePath);
                // A failed or empty import leaves the rows untouched, even when replace was
                // chosen, because rows are cleared only after a successful read.
                if (resetEvent != null)
                {
                    // Delete all of the existing commands if the user has indicated that he wants to replace.
                    if (replaceExistingCommands)
                    {
                        // Rows are cleared, but _lviWithFocus is not reset; PerformLineCapture
                        // then finds index -1 for the old container and does nothing.
                        _fenmeTecCmds.Clear();
                    }

                    // Add in the imported events
                    foreach (TimedFenmeTecCmd fenmeTecCmd in resetEvent.TimedFenmeTecCmds)
                    {
                        // Imported commands are appended after any kept rows and stay
                        // TimedFenmeTecCmd objects whether or not timeouts are displayed.
                        AddFenmeTecCmd(fenmeTecCmd);
                    }
                }
            }
        }

        /// <summary>
        /// The import button uses the same hover and normal images as the add button.
        /// </summary>
        private void btnImportCommands_MouseEnter(object sender, MouseEventArgs e)
        {
            // Set image to other image
            Image importOverImg = (Image)App.Current.TryFindResource("btn_addNew_over");
            imgImportCommands.Source = importOverImg.Source;
        }

        private void btnImportCommands_MouseLeave(object sender, MouseEventArgs e)
        {
            // Set image to other image
            Image importNormalImg = (Image)App.Current.TryFindResource("btn_addNew_normal");
            imgImportCommands.Source = importNormalImg.Source;
        }

        /// <summary>
        /// Replaces the header text with the localized string whose key is Title, overwriting the
        /// raw value the Title setter wrote.
        /// </summary>
        private void fenmeTecCommands_Loaded(object sender, RoutedEventArgs e)
        {
            tbCommandsHeader.Text = BrightAuthorUtils.GetLocalizedString(this.Title);
        }

        #endregion // Event Handlers
    }
}
