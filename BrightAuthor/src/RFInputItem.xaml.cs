/*
 * Edits the settings of an RF input playlist item: how the channel is picked (first channel, a
 * named channel from a loaded scan file, a virtual channel number or a user variable), the
 * re-entry action, volume and time-on-screen text, overscan, and the events that step the channel
 * up and down. The constructor builds the event choices from model features and the current sign,
 * then fills both event combo boxes in the same order: None, the sign's user-defined events, then
 * the built list. Callers load the item through the property setters, call Validate, and then read
 * the properties back; the getters build new objects from the control state each time. A scan file
 * load refills one shared channel collection that backs both channel combo boxes, and the
 * channel-up and channel-down setters record any UDP event they load for later label checks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using Microsoft.Win32;
using Forms = System.Windows.Forms;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for RFInputItem.xaml
    /// </summary>
    public partial class RFInputItem : UserControl
    {
        /// <summary>
        /// Backing field of Volume; txtBoxVolume uses this control as its DataContext, and
        /// TextBoxEntryValid pushes its text through the binding before checking for errors.
        /// </summary>
        private string _volume;
        private string _timeOnScreen;

        /// <summary>
        /// The single collection that is the ItemsSource of both cbChannelNames and
        /// cbVirtualChannels. It is cleared and refilled in place, never replaced, so both combo
        /// boxes follow each scan file load or clear without being rebound.
        /// </summary>
        private ObservableCollection<RFInputChannel> _rfInputChannels = new ObservableCollection<RFInputChannel>();
        /// <summary>
        /// Event templates offered for channel up and down. Each template is the Tag of one item in
        /// each event combo box, so both lists point at the same instance; GetNavigationEvent
        /// clones a template before setting parameters on it.
        /// </summary>
        List<UserEvent> _eventList = new List<UserEvent>();

        /// <summary>
        /// Validation rule flags of the SimpleUserEvent selected for each direction, written by
        /// NavigationEventChanged through a ref parameter; zero means ErrorsFound skips the
        /// parameter check for that direction.
        /// </summary>
        private int _channelUpNavigationValidationRules;
        private int _channelDownNavigationValidationRules;

        /// <summary>
        /// UDP event last loaded into each direction by SetNavigationEvent, or null if none was
        /// loaded; ValidateUDPEvent passes it with the current sign to
        /// GetUDPEventsLabelParameterDictionary.
        /// </summary>
        private UDPEvent _originalChannelUpEvent;
        private UDPEvent _originalChannelDownEvent;

        /// <summary>
        /// The event list is built first from model and sign data; the combo boxes are filled only
        /// after InitializeComponent has created them.
        /// </summary>
        public RFInputItem()
        {
            // Eight button-panel entries are added only when the current model supports that
            // feature, four of type BP900 and four of type BP200.
            if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.BP900))
            {
                BPUserEvent bpEvent900A = new BPUserEvent(BPType.BP900, BPIndex.A);
                _eventList.Add(bpEvent900A);

                BPUserEvent bpEvent900B = new BPUserEvent(BPType.BP900, BPIndex.B);
                _eventList.Add(bpEvent900B);

                BPUserEvent bpEvent900C = new BPUserEvent(BPType.BP900, BPIndex.C);
                _eventList.Add(bpEvent900C);

                BPUserEvent bpEvent900Flip = new BPUserEvent(BPType.BP900, BPIndex.C);
                _eventList.Add(bpEvent900Flip);

                BPUserEvent bpEvent200A = new BPUserEvent(BPType.BP200, BPIndex.A);
                _eventList.Add(bpEvent200A);

                BPUserEvent bpEvent200B = new BPUserEvent(BPType.BP200, BPIndex.B);
                _eventList.Add(bpEvent200B);

                BPUserEvent bpEvent200C = new BPUserEvent(BPType.BP200, BPIndex.C);
                _eventList.Add(bpEvent200C);

                BPUserEvent bpEvent200Flip = new BPUserEvent(BPType.BP200, BPIndex.C);
                _eventList.Add(bpEvent200Flip);
            }

            // A UDP event is offered on every model.
            UDPEvent udpEvent = new UDPEvent();
            _eventList.Add(udpEvent);

            // Stays 0 when there is no current sign, which also skips the GPIO combo box setup at
            // the end of the constructor.
            int numberOfGpioInputs = 0;
            Sign sign = Sign.CurrentSign;
            if (sign != null)
            {
                numberOfGpioInputs = sign.NumberOfGPIOInputs;
                // GPIO is offered only when the model supports it and the sign reports at least
                // one input.
                if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.GPIO) && numberOfGpioInputs > 0)
                {
                    GPIOUserEvent gpioEvent = new GPIOUserEvent();
                    _eventList.Add(gpioEvent);
                }
            }

            // Keyboard and remote events are offered only on models with USB support.
            if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.USB))
            {
                _eventList.Add(TransitionEventMgr.GetSimpleUserEvent("keyboard"));
                _eventList.Add(TransitionEventMgr.GetSimpleUserEvent("remote"));
            }

            _eventList.Add(TransitionEventMgr.GetSimpleUserEvent("zoneMessage"));

            // Every named control used below exists only after this call.
            InitializeComponent();

            txtBoxVolume.DataContext = this;
            txtBoxTimeOnScreen.DataContext = this;

            // Both combo boxes share one collection, so they always list the same channels in the
            // same order.
            cbChannelNames.ItemsSource = _rfInputChannels;
            cbVirtualChannels.ItemsSource = _rfInputChannels;

            UserVariableSet userVariables = new UserVariableSet();
            Dictionary<string, UserVariable> dict = new Dictionary<string, UserVariable>();
            // User variables are read only when the active item is a sign; otherwise the
            // dictionary stays empty and the user-variable option is disabled below.
            if (Window1.GetInstance().ActiveBAItem == BsDevice.Sign)
            {
                dict = Sign.CurrentSign.UserVariableSet.UserVariables;
            }

            if (dict.Count == 0)
            {
                // No user variables
                rbUserVariable.IsEnabled = false;
            }
            else
            {
                // Each item shows the variable name and keeps the variable in its Tag; the
                // RFInChannel getter and setter work with the displayed name.
                foreach (KeyValuePair<string, UserVariable> pair in dict)
                {
                    string varName = pair.Key;
                    UserVariable userVariable = pair.Value;

                    ComboBoxItem cbi = new ComboBoxItem();
                    cbi.Content = varName;
                    cbi.Tag = userVariable;
                    cbUserVariables.Items.Add(cbi);
                }
            }

            // The None item sits at index 0 with a null Tag. GetNavigationEvent returns null for
            // index 0 or less, and SetNavigationEvent selects index 0 for a null event, so this
            // item must stay first.
            ComboBoxItem cbiNone = new ComboBoxItem();
            cbiNone.Content = BrightAuthorUtils.GetLocalizedString("None");
            cbiNone.Tag = null;
            cbChannelUpEvent.Items.Add(cbiNone);

            // A separate item is made for the down list because a WPF element can have only one
            // logical parent, so one ComboBoxItem cannot sit in two combo boxes.
            ComboBoxItem cbiNoneDown = new ComboBoxItem();
            cbiNoneDown.Content = BrightAuthorUtils.GetLocalizedString("None");
            cbiNoneDown.Tag = null;
            cbChannelDownEvent.Items.Add(cbiNoneDown);

            if (Sign.CurrentSign != null)
            {
                // User-defined events follow None in the sign's order, in both lists, so both
                // lists keep matching positions.
                foreach (UserDefinedEvent udi in Sign.CurrentSign.UserDefinedEvents)
                {

                    ComboBoxItem cbi = new ComboBoxItem();
                    cbi.Content = udi.Name;
                    cbi.Tag = udi;
                    cbChannelUpEvent.Items.Add(cbi);

                    ComboBoxItem cbi2 = new ComboBoxItem();
                    cbi2.Content = udi.Name;
                    cbi2.Tag = udi;
                    cbChannelDownEvent.Items.Add(cbi2);
                }
            }

            // The built templates come last; both items for a template get the same localized
            // label and share the same instance as their Tag.
            foreach (UserEvent userEvent in _eventList)
            {
                ComboBoxItem cbi = new ComboBoxItem();
                cbi.Content = BrightAuthorUtils.GetLocalizedString(userEvent.ValueI18NResource);
                cbi.Tag = userEvent;
                cbChannelUpEvent.Items.Add(cbi);

                ComboBoxItem cbiDown = new ComboBoxItem();
                cbiDown.Content = BrightAuthorUtils.GetLocalizedString(userEvent.ValueI18NResource);
                cbiDown.Tag = userEvent;
                cbChannelDownEvent.Items.Add(cbiDown);
            }

            // Item i of each GPIO button combo box stands for entry i of the sign's GPIO
            // configuration; entries not configured as inputs are hidden.
            if (numberOfGpioInputs > 0)
            {
                string[] gpioInputs = Sign.CurrentSign.GPIOConfiguration;

                for (int i = 0; i < gpioInputs.Length; i++)
                {
                    Visibility gpioVisibility = GetGPIOVisibility(i, gpioInputs);

                    ComboBoxItem comboBoxItemUp = (ComboBoxItem)cbChannelUpGPIOButtonNumber.Items[i];
                    comboBoxItemUp.Visibility = gpioVisibility;

                    ComboBoxItem comboBoxItemDown = (ComboBoxItem)cbChannelDownGPIOButtonNumber.Items[i];
                    comboBoxItemDown.Visibility = gpioVisibility;
                }

                // The sign's first GPIO input is used directly as an index, so both directions
                // start on the same button.
                int firstInput = sign.FirstGPIOInput;
                cbChannelUpGPIOButtonNumber.SelectedIndex = firstInput;
                cbChannelDownGPIOButtonNumber.SelectedIndex = firstInput;
            }
        }
        /// <summary>
        /// Only the exact string "input" is visible; for a configuration of "input", "output",
        /// "input" the results are Visible, Collapsed, Visible.
        /// </summary>
        private Visibility GetGPIOVisibility(int gpioInput, string[] gpioConfiguration)
        {
            if (gpioConfiguration[gpioInput] != "input")
            {
                return Visibility.Collapsed;
            }
            else
            {
                return Visibility.Visible;
            }
        }

        /// <summary>
        /// Label and box are hidden together; ValidateTextBoxes checks only visible boxes, so a
        /// hidden volume is not validated.
        /// </summary>
        public void ShowVolume(bool showVolume)
        {
            lblVolume.Visibility = ((showVolume) ? Visibility.Visible : Visibility.Collapsed);
            txtBoxVolume.Visibility = ((showVolume) ? Visibility.Visible : Visibility.Collapsed);
        }

        /// <summary>
        /// Same pattern as ShowVolume; a hidden time box is skipped by ValidateTextBoxes.
        /// </summary>
        public void ShowTime(bool showTimeOnScreen)
        {
            lblTimeOnScreen.Visibility = ((showTimeOnScreen) ? Visibility.Visible : Visibility.Collapsed);
            txtBoxTimeOnScreen.Visibility = ((showTimeOnScreen) ? Visibility.Visible : Visibility.Collapsed);
        }

        /// <summary>
        /// Forces the binding to write the text to its source now, so its validation rules run
        /// before the check rather than on a later focus change; the box must have a binding on
        /// Text, since GetBindingExpression returns null otherwise. On error the box gets focus and
        /// false is returned.
        /// </summary>
        private bool TextBoxEntryValid(TextBox txtBox)
        {
            txtBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();

            if (Validation.GetHasError(txtBox))
            {
                txtBox.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks run in order and stop at the first failure: a virtual channel number must be
        /// entered when that option is checked, then the visible volume box, then the visible time
        /// box.
        /// </summary>
        public bool ValidateTextBoxes()
        {
            if ((rbVirtualChannel.IsChecked ?? false) && txtBoxVirtualChannel.Text == string.Empty)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("VirtualChannelRequired"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }

            if (txtBoxVolume.IsVisible)
            {
                if (!TextBoxEntryValid(txtBoxVolume))
                {
                    return false;
                }
            }

            if (txtBoxTimeOnScreen.IsVisible)
            {
                if (!TextBoxEntryValid(txtBoxTimeOnScreen))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Returns true when an error was found and already reported. The order is: parameter rules
        /// for up, then down, then the duplicate check, then UDP checks for up and down. Export
        /// value updates run only after both UDP checks pass, so a failure in the down event leaves
        /// the up event's corresponding events untouched.
        /// </summary>
        private bool ErrorsFound()
        {
            if (_channelUpNavigationValidationRules != 0)
            {
                if (EventDlg.EventErrorsFound(txtBoxChannelUpParameter, _channelUpNavigationValidationRules))
                {
                    return true;
                }
            }

            if (_channelDownNavigationValidationRules != 0)
            {
                if (EventDlg.EventErrorsFound(txtBoxChannelDownParameter, _channelDownNavigationValidationRules))
                {
                    return true;
                }
            }

            if (!NavigationEventsNotDuplicates())
            {
                MessageBox.Show("Events that trigger channel up / down cannot be the same.", BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
                return true;
            }

            // Each read builds a new event from the controls through GetNavigationEvent.
            BSEvent channelUpEvent = ChannelUpEvent;
            BSEvent channelDownEvent = ChannelDownEvent;

            // Set by ValidateUDPEvent when the user agrees to change the export setting shared by
            // a label.
            bool upExportValueUpdate = false;
            bool downExportValueUpdate = false;

            if (channelUpEvent is UDPEvent)
            {
                if (!ValidateUDPEvent(channelUpEvent as UDPEvent, _originalChannelUpEvent, txtBoxChannelUpUDPParameter, txtBoxChannelUpUDPLabel, ref upExportValueUpdate))
                {
                    // Message Box was already handled
                    return true;
                }
            }

            if (channelDownEvent is UDPEvent)
            {
                if (!ValidateUDPEvent(channelDownEvent as UDPEvent, _originalChannelDownEvent, txtBoxChannelDownUDPParameter, txtBoxChannelDownUDPLabel, ref downExportValueUpdate))
                {
                    // Message Box was already handled
                    return true;
                }
            }

            // Applied only here, after both directions passed validation.
            if (upExportValueUpdate)
            {
                BrightAuthorUtils.UpdateCorrespondingEventsExportValue(channelUpEvent as UDPEvent);
            }

            if (downExportValueUpdate)
            {
                BrightAuthorUtils.UpdateCorrespondingEventsExportValue(channelDownEvent as UDPEvent);
            }

            return false;
        }

        /// <summary>
        /// Returns true when the up and down selections differ, false when they would trigger the
        /// same thing. No selection, a None choice or different event types always count as
        /// different.
        /// </summary>
        private bool NavigationEventsNotDuplicates()
        {
            var tagChannelUpEvent = default(object);
            var tagChannelDownEvent = default(object);

            if (cbChannelUpEvent.SelectedIndex < 0 || cbChannelDownEvent.SelectedIndex < 0)
            {
                return true;
            }

            // Tags are read from the selected items, so both lists must keep matching contents for
            // the type comparison to mean the same event.
            var index = cbChannelUpEvent.SelectedIndex;
            tagChannelUpEvent = ((ComboBoxItem)cbChannelUpEvent.Items[index]).Tag;

            index = cbChannelDownEvent.SelectedIndex;
            tagChannelDownEvent = ((ComboBoxItem)cbChannelDownEvent.Items[index]).Tag;

            if (tagChannelUpEvent == null || tagChannelDownEvent == null)
            {
                return true;
            }

            if (tagChannelUpEvent.GetType() != tagChannelDownEvent.GetType())
            {
                return true;
            }

            // Same-type events are compared field by field in the branches below.
            if (tagChannelUpEvent is SimpleUserEvent)
            {
                SimpleUserEvent simpleUserEventUp = tagChannelUpEvent as SimpleUserEvent;
                SimpleUserEvent simpleuserEventDown = tagChannelDownEvent as SimpleUserEvent;
                if (simpleUserEventUp.UserEventName != simpleuserEventDown.UserEventName)
                {
                    return true;
                }

                // Same event name counts as different only when a parameter is required and the
                // two parameter texts differ; for example two keyboard events with parameters "a"
                // and "b" are different if a parameter is required, and duplicates if not.
                return simpleUserEventUp.ParameterRequired && txtBoxChannelUpParameter.Text != txtBoxChannelDownParameter.Text;
            }
            else if (tagChannelUpEvent is BPUserEvent)
            {
                BPUserEvent bpUserEventUp = tagChannelUpEvent as BPUserEvent;
                BPUserEvent bpUserEventDown = tagChannelDownEvent as BPUserEvent;
                // Button panels of different type or index are different; with both equal, the
                // selected button numbers decide.
                if (bpUserEventUp.BPType != bpUserEventDown.BPType)
                {
                    return true;
                }

                if (bpUserEventUp.BPIndex != bpUserEventDown.BPIndex)
                {
                    return true;
                }

                return (cbChannelUpBPButtonNumber.SelectedIndex != cbChannelDownBPButtonNumber.SelectedIndex);
            }
            else if (tagChannelUpEvent is UDPEvent)
            {
                // Two UDP events are duplicates when they share either the parameter or the label;
                // for example up "ch+"/"Up" and down "ch+"/"Down" returns false, while up
                // "ch+"/"Up" and down "ch-"/"Down" falls through to true.
                if (txtBoxChannelUpUDPParameter.Text == txtBoxChannelDownUDPParameter.Text)
                {
                    return false;
                }

                if (txtBoxChannelUpUDPLabel.Text == txtBoxChannelDownUDPLabel.Text)
                {
                    return false;
                }
            }
            else if (tagChannelUpEvent is GPIOUserEvent)
            {
                // Two GPIO events differ only by the selected button position.
                return (cbChannelUpGPIOButtonNumber.SelectedIndex != cbChannelDownGPIOButtonNumber.SelectedIndex);
            }

            // Tags that match none of the checks above count as different.
            return true;
        }

        /// <summary>
        /// Text boxes are checked first and stop validation before any event check. ErrorsFound can
        /// show dialogs and, once both UDP events pass, update export values elsewhere, so this has
        /// side effects beyond returning a result.
        /// </summary>
        public bool Validate()
        {
            if (!ValidateTextBoxes())
            {
                return false;
            }

            return (!ErrorsFound());
        }

        /// <summary>
        /// Builds a new channel descriptor from whichever radio button is checked. It returns null
        /// when no option is checked, or when the user-variable option has no selection; the
        /// channel-name option with no name left (the scan file cleared) gives the first channel.
        /// </summary>
        public RFInChannel RFInChannel
        {
            get
            {
                RFInChannel rfInChannel = null;

                // The checks run in this order and the first checked option wins.
                if (rbFirstChannel.IsChecked ?? false)
                {
                    RFInFirstChannel rfInFirstChannel = new RFInFirstChannel();
                    rfInChannel = rfInFirstChannel;
                }
                else if (rbChannelName.IsChecked ?? false)
                {
                    // If the channel-name option is checked while no name is selected, the first
                    // channel is returned, as an item read without a channel gets; the items
                    // cannot hold a null channel.
                    int index = cbChannelNames.SelectedIndex;
                    if (index < 0 || index >= cbChannelNames.Items.Count)
                    {
                        return new RFInFirstChannel();
                    }
                    RFInputChannel rfInputChannel = (RFInputChannel)cbChannelNames.Items[index];

                    RFInChannelDescriptor rfInChannelDescriptor = new RFInChannelDescriptor();
                    rfInChannelDescriptor.RFInputChannel = rfInputChannel;

                    rfInChannel = rfInChannelDescriptor;
                }
                else if (rbVirtualChannel.IsChecked ?? false)
                {
                    RFInVirtualChannel rfInVirtualChannel = new RFInVirtualChannel();
                    rfInVirtualChannel.VirtualChannel = txtBoxVirtualChannel.Text;
                    rfInChannel = rfInVirtualChannel;
                }
                else if (rbUserVariable.IsChecked ?? false)
                {
                    // With no selection or an empty list the getter returns null rather than a
                    // variable with no name.
                    if (cbUserVariables.SelectedIndex < 0 || cbUserVariables.Items.Count == 0)
                    {
                        return null;
                    }
                    int index = cbUserVariables.SelectedIndex;
                    // The variable name comes from the item's displayed Content, which the
                    // constructor set to the dictionary key.
                    string strName = (string)((ComboBoxItem)cbUserVariables.Items[index]).Content;

                    RFInUserVariable rfInUserVariable = new RFInUserVariable();
                    rfInUserVariable.UserVariable = strName;
                    rfInChannel = rfInUserVariable;
                }

                return rfInChannel;
            }

            set
            {
                // Each option checks its radio button and then restores the matching selection;
                // options of other types leave the radio buttons unchanged.
                if (value is RFInChannelDescriptor)
                {
                    rbChannelName.IsChecked = true;

                    RFInputChannel rfInputSpecifiedChannel = (value as RFInChannelDescriptor).RFInputChannel;

                    int index = 0;
                    int indexSelected = -1;
                    // The first channel whose ChannelName matches is selected.
                    foreach (RFInputChannel rfInputChannel in cbChannelNames.Items)
                    {
                        if (rfInputChannel.ChannelName == rfInputSpecifiedChannel.ChannelName)
                        {
                            indexSelected = index;
                            break;
                        }

                        index++;
                    }

                    // When the named channel is not in the loaded scan data, the virtual channel
                    // number stored with it is shown instead and the user is warned.
                    if (indexSelected >= 0)
                    {
                        cbChannelNames.SelectedIndex = indexSelected;
                    }
                    else
                    {
                        // fall back to virtual channel
                        rbVirtualChannel.IsChecked = true;

                        string virtualChannel = rfInputSpecifiedChannel.VirtualChannel;
                        txtBoxVirtualChannel.Text = virtualChannel;

                        MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("RFChannelNotFound"), rfInputSpecifiedChannel.ChannelName), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                else if (value is RFInVirtualChannel)
                {
                    rbVirtualChannel.IsChecked = true;

                    string virtualChannel = (value as RFInVirtualChannel).VirtualChannel;
                    txtBoxVirtualChannel.Text = virtualChannel;
                    // The virtual channel list is searched only when a scan file has filled it;
                    // for a match, cbVirtualChannels_SelectionChanged writes the same value back
                    // into the text box.
                    if (cbVirtualChannels.Items.Count > 0)
                    {
                        int index = 0;
                        int indexSelected = 0;
                        foreach (RFInputChannel rfInputChannel in cbVirtualChannels.Items)
                        {
                            if (rfInputChannel.VirtualChannel == virtualChannel)
                            {
                                indexSelected = index;
                                break;
                            }

                            index++;
                        }

                        cbVirtualChannels.SelectedIndex = indexSelected;
                    }
                }
                else if (value is RFInFirstChannel)
                {
                    rbFirstChannel.IsChecked = true;
                }
                else if (value is RFInUserVariable)
                {
                    rbUserVariable.IsChecked = true;

                    string strVariableName = (value as RFInUserVariable).UserVariable;
                    // An empty or null variable name leaves the user-variable selection as it was.
                    if (!string.IsNullOrEmpty(strVariableName))
                    {
                        int index = 0;
                        int indexSelected = 0;
                        foreach (ComboBoxItem cbi in cbUserVariables.Items)
                        {
                            if ((string)cbi.Content == strVariableName)
                            {
                                indexSelected = index;
                                break;
                            }

                            index++;
                        }

                        cbUserVariables.SelectedIndex = indexSelected;
                    }
                }

                // Enabled states depend on which radio button is now checked and on the channel
                // list, so they are refreshed after every kind of value.
                UpdateVirtualChannelUpdateIsEnabled();
                UpdateChannelNameUpdateIsEnabled();
            }
        }

        /// <summary>
        /// Any state other than rbRetune checked, including neither button checked, reads as
        /// RemainOnLastTuned.
        /// </summary>
        public RFInputPlaylistItem.RFStateRentryAction RFStateReentryAction
        {
            get
            {
                if (rbRetune.IsChecked ?? false)
                {
                    return RFInputPlaylistItem.RFStateRentryAction.Retune;
                }
                else
                {
                    return RFInputPlaylistItem.RFStateRentryAction.RemainOnLastTuned;
                }
            }

            set
            {
                if (value == RFInputPlaylistItem.RFStateRentryAction.Retune)
                {
                    rbRetune.IsChecked = true;
                }
                else
                {
                    rbRemain.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// Plain storage; the value is kept as text, and its checks come from the volume box's
        /// binding validation run in TextBoxEntryValid.
        /// </summary>
        public string Volume
        {
            get { return _volume; }
            set { _volume = value; }
        }

        public string TimeOnScreen
        {
            get { return _timeOnScreen; }
            set { _timeOnScreen = value; }
        }


        /// <summary>
        /// Reads and writes the check box directly, with no backing field.
        /// </summary>
        public bool Overscan
        {
            get { return cbOverscan.IsChecked.Value; }
            set { cbOverscan.IsChecked = value; }
        }


        private void cbChannelNames_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        /// <summary>
        /// Returns when the field is not yet set or no valid entry is selected; otherwise copies
        /// the chosen entry's virtual channel into txtBoxVirtualChannel, which is the text the
        /// RFInChannel getter reads.
        /// </summary>
        private void cbVirtualChannels_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbVirtualChannels == null)
            {
                return;
            }

            if (cbVirtualChannels.SelectedIndex < 0 || cbVirtualChannels.Items.Count <= cbVirtualChannels.SelectedIndex)
            {
                return;
            }

            RFInputChannel rfInputChannel = (RFInputChannel)cbVirtualChannels.Items[cbVirtualChannels.SelectedIndex];
            txtBoxVirtualChannel.Text = rfInputChannel.VirtualChannel;
        }

        /// <summary>
        /// The virtual channel list is usable only when that option is checked, a scan file path is
        /// shown and the file gave at least one channel.
        /// </summary>
        private void UpdateVirtualChannelUpdateIsEnabled()
        {
            cbVirtualChannels.IsEnabled =
                (rbVirtualChannel.IsChecked ?? false) &&
                txtBoxChannelDataFilePath.Text != string.Empty &&
                cbVirtualChannels.Items.Count > 0;
        }

        /// <summary>
        /// The null guard covers calls made before these named controls are assigned. The
        /// channel-name option itself is disabled when no channels are loaded, and its list is
        /// enabled only while the option is checked.
        /// </summary>
        private void UpdateChannelNameUpdateIsEnabled()
        {
            if (rbChannelName == null || cbChannelNames == null)
            {
                return;
            }

            rbChannelName.IsEnabled = (cbChannelNames.Items.Count > 0);
            cbChannelNames.IsEnabled = (rbChannelName.IsChecked ?? false) && cbChannelNames.Items.Count > 0;
        }

        private void rb_Checked(object sender, RoutedEventArgs e)
        {
            UpdateVirtualChannelUpdateIsEnabled();
            UpdateChannelNameUpdateIsEnabled();
        }

        /// <summary>
        /// The chosen folder is remembered even if the file then fails to load.
        /// </summary>
        private void btnBrowseForChannelDataFile_Click(object sender, RoutedEventArgs e)
        {
            Forms.OpenFileDialog dlg = new Forms.OpenFileDialog();
            dlg.Filter = "RF channel scan files (*.xml)|*.xml|All files (*.*)|*.*";
            dlg.InitialDirectory = BrightAuthorUtils.FindInitialDirectory(txtBoxChannelDataFilePath.Text, BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.RFChannelScan));

            Forms.DialogResult result = dlg.ShowDialog();

            if (result == Forms.DialogResult.OK)
            {
                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.RFChannelScan, Path.GetDirectoryName(dlg.FileName));

                // After a good load, a sign with no scan file path yet asks whether to use this
                // file, defaulting to No; a sign that already has one gets the new path without
                // asking.
                if (PerformRFChannelScanFileLoad(dlg.FileName))
                {
                    if (string.IsNullOrEmpty(Sign.CurrentSign.RFChannelDataFilePath))
                    {
                        MessageBoxResult resultMb = MessageBox.Show(BrightAuthorUtils.GetLocalizedString("UseRFChannelScanFile"), "BrightAuthor", System.Windows.MessageBoxButton.YesNo, MessageBoxImage.Question, MessageBoxResult.No);
                        if (resultMb == MessageBoxResult.Yes)
                        {
                            Sign.CurrentSign.RFChannelDataFilePath = dlg.FileName;
                        }
                    }
                    else
                    {
                        Sign.CurrentSign.RFChannelDataFilePath = dlg.FileName;
                    }
                }
            }
        }

        /// <summary>
        /// Loads the scan file recorded in user preferences. A missing file is reported and the
        /// preference cleared, so the message is not shown again on the next load.
        /// </summary>
        public void LoadRFChannelScanFile()
        {
            string rfChannelScanFilePath = UserPreferences.RFChannelDataFilePath;
            if (!string.IsNullOrEmpty(rfChannelScanFilePath))
            {
                if (!File.Exists(rfChannelScanFilePath))
                {
                    MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("RFChannelFileNotFound"), rfChannelScanFilePath), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    UserPreferences.RFChannelDataFilePath = string.Empty;
                }
                else
                {
                    PerformRFChannelScanFileLoad(rfChannelScanFilePath);
                }
            }
        }

        /// <summary>
        /// On a failed load nothing changes: the previous channels, path and preference stay. On
        /// success the channels are copied into the existing shared collection, the path is shown
        /// and saved as a preference, and the first channel is selected in each list.
        /// </summary>
        private bool PerformRFChannelScanFileLoad(string filePath)
        {
            if (!RFInputChannelData.LoadRFChannelScanFile(filePath))
            {
                return false;
            }

            ObservableCollection<RFInputChannel> rfInputChannels = RFInputChannelData.RFInputChannels;
            _rfInputChannels.Clear();

            foreach (RFInputChannel rfInputChannel in rfInputChannels)
            {
                _rfInputChannels.Add(rfInputChannel);
            }

            txtBoxChannelDataFilePath.Text = filePath;
            UserPreferences.RFChannelDataFilePath = filePath;

            // Enabled states are refreshed before selecting, because they depend on the new item
            // counts.
            UpdateVirtualChannelUpdateIsEnabled();
            UpdateChannelNameUpdateIsEnabled();

            if (cbVirtualChannels.Items.Count > 0)
            {
                cbVirtualChannels.SelectedIndex = 0;
            }

            if (cbChannelNames.Items.Count > 0)
            {
                cbChannelNames.SelectedIndex = 0;
            }

            return true;
        }

        /// <summary>
        /// Empties the shared channel list and the stored path; the sign's own scan file path is
        /// not changed here. With the channel-name option still checked, the RFInChannel getter
        /// then returns the first channel.
        /// </summary>
        private void btnClearChannelDataFile_Click(object sender, RoutedEventArgs e)
        {
            _rfInputChannels.Clear();

            txtBoxChannelDataFilePath.Text = String.Empty;
            UserPreferences.RFChannelDataFilePath = String.Empty;

            UpdateVirtualChannelUpdateIsEnabled();
            UpdateChannelNameUpdateIsEnabled();
        }

        /// <summary>
        /// Shows the parameter widget that fits the selected event type and writes the event's
        /// validation rules into the field passed by ref: a text box for simple events, a button
        /// list for button panels and GPIO, the UDP panel for UDP, and nothing for None or
        /// user-defined events.
        /// </summary>
        private void NavigationEventChanged(ComboBox cb, TextBlock tbParameter, TextBox txtBoxParameter, ComboBox cbBPButtonNumber, StackPanel stackPanel, ComboBox cbGPIOButtonNumber, ref int validationRules)
        {
            int index = cb.SelectedIndex;

            if (index >= 0)
            {
                ComboBoxItem cbi = (ComboBoxItem)cb.Items[index];
                object tag = cbi.Tag;
                // None and user-defined events take no parameter, so every parameter widget is
                // hidden and no rules apply.
                if (tag == null || tag is UserDefinedEvent)
                {
                    tbParameter.Visibility = Visibility.Collapsed;
                    txtBoxParameter.Visibility = Visibility.Collapsed;
                    cbBPButtonNumber.Visibility = Visibility.Collapsed;
                    cbGPIOButtonNumber.Visibility = Visibility.Collapsed;
                    validationRules = 0;
                    stackPanel.Visibility = Visibility.Collapsed;

                }
                else if (tag is BPUserEvent)
                {
                    tbParameter.Visibility = Visibility.Visible;
                    tbParameter.Text = BrightAuthorUtils.GetLocalizedString("SpecifyButtonNumber");
                    validationRules = 0;
                    cbBPButtonNumber.Visibility = Visibility.Visible;
                    cbGPIOButtonNumber.Visibility = Visibility.Collapsed;
                    txtBoxParameter.Visibility = Visibility.Collapsed;
                    txtBoxParameter.Text = string.Empty;
                    stackPanel.Visibility = Visibility.Collapsed;

                    // BP200 hides buttons 4 to 10 and any other type shows them, in both the up
                    // and down button lists whichever combo box changed.
                    if ((tag as BPUserEvent).BPType == BPType.BP200)
                    {
                        btnChannelUpBtn4.Visibility = Visibility.Collapsed;
                        btnChannelUpBtn5.Visibility = Visibility.Collapsed;
                        btnChannelUpBtn6.Visibility = Visibility.Collapsed;
                        btnChannelUpBtn7.Visibility = Visibility.Collapsed;
                        btnChannelUpBtn8.Visibility = Visibility.Collapsed;
                        btnChannelUpBtn9.Visibility = Visibility.Collapsed;
                        btnChannelUpBtn10.Visibility = Visibility.Collapsed;
                        btnChannelDownBtn4.Visibility = Visibility.Collapsed;
                        btnChannelDownBtn5.Visibility = Visibility.Collapsed;
                        btnChannelDownBtn6.Visibility = Visibility.Collapsed;
                        btnChannelDownBtn7.Visibility = Visibility.Collapsed;
                        btnChannelDownBtn8.Visibility = Visibility.Collapsed;
                        btnChannelDownBtn9.Visibility = Visibility.Collapsed;
                        btnChannelDownBtn10.Visibility = Visibility.Collapsed;
                    }
                    else
                    {
                        btnChannelUpBtn4.Visibility = Visibility.Visible;
                        btnChannelUpBtn5.Visibility = Visibility.Visible;
                        btnChannelUpBtn6.Visibility = Visibility.Visible;
                        btnChannelUpBtn7.Visibility = Visibility.Visible;
                        btnChannelUpBtn8.Visibility = Visibility.Visible;
                        btnChannelUpBtn9.Visibility = Visibility.Visible;
                        btnChannelUpBtn10.Visibility = Visibility.Visible;
                        btnChannelDownBtn4.Visibility = Visibility.Visible;
                        btnChannelDownBtn5.Visibility = Visibility.Visible;
                        btnChannelDownBtn6.Visibility = Visibility.Visible;
                        btnChannelDownBtn7.Visibility = Visibility.Visible;
                        btnChannelDownBtn8.Visibility = Visibility.Visible;
                        btnChannelDownBtn9.Visibility = Visibility.Visible;
                        btnChannelDownBtn10.Visibility = Visibility.Visible;
                    }
                }
                else if (tag is GPIOUserEvent)
                {
                    tbParameter.Visibility = Visibility.Visible;
                    tbParameter.Text = BrightAuthorUtils.GetLocalizedString("SpecifyButtonNumber");
                    validationRules = 0;
                    cbBPButtonNumber.Visibility = Visibility.Collapsed;
                    cbGPIOButtonNumber.Visibility = Visibility.Visible;
                    stackPanel.Visibility = Visibility.Collapsed;
                    txtBoxParameter.Visibility = Visibility.Collapsed;
                    txtBoxParameter.Text = string.Empty;
                }
                else if (tag is SimpleUserEvent)
                {
                    // The prompt and rules come from the selected event; the text box is emptied
                    // so an old parameter does not carry over to the new event.
                    SimpleUserEvent simpleUserEvent = tag as SimpleUserEvent;
                    tbParameter.Visibility = Visibility.Visible;
                    tbParameter.Text = simpleUserEvent.Prompt;
                    validationRules = simpleUserEvent.ValidationRules;
                    cbBPButtonNumber.Visibility = Visibility.Collapsed;
                    cbGPIOButtonNumber.Visibility = Visibility.Collapsed;
                    txtBoxParameter.Visibility = Visibility.Visible;
                    txtBoxParameter.Text = string.Empty;
                    stackPanel.Visibility = Visibility.Collapsed;
                }
                else if (tag is UDPEvent)
                {
                    tbParameter.Visibility = Visibility.Collapsed;
                    validationRules = 0;
                    cbBPButtonNumber.Visibility = Visibility.Collapsed;
                    cbGPIOButtonNumber.Visibility = Visibility.Collapsed;
                    txtBoxParameter.Visibility = Visibility.Collapsed;
                    txtBoxParameter.Text = string.Empty;
                    stackPanel.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Passes the channel-up controls and the channel-up rules field; the down handler below
        /// mirrors it.
        /// </summary>
        private void cbChannelUpEvent_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NavigationEventChanged(cbChannelUpEvent, tbChannelUpParameter, txtBoxChannelUpParameter, cbChannelUpBPButtonNumber,
                spChannelUpUDP, cbChannelUpGPIOButtonNumber, ref _channelUpNavigationValidationRules);
        }

        private void cbChannelDownEvent_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NavigationEventChanged(cbChannelDownEvent, tbChannelDownParameter, txtBoxChannelDownParameter, cbChannelDownBPButtonNumber,
                spChannelDownUDP, cbChannelDownGPIOButtonNumber, ref _channelDownNavigationValidationRules);
        }

        /// <summary>
        /// Returns null for index 0 (None) or no selection. Otherwise the selected template is
        /// cloned so the shared template in both lists is never changed, and the clone gets the
        /// values from this direction's controls.
        /// </summary>
        private BSEvent GetNavigationEvent(ComboBox cbEvent, TextBox txtBoxParameter, ComboBox cbBPButtonNumber, ComboBox cbGPIOButtonNumber,
            TextBox txtBoxUDPParameter, TextBox txtBoxUDPLabel, CheckBox cbUDPExport, bool channelUp)
        {
            int index = cbEvent.SelectedIndex;

            if (index <= 0)
            {
                return null;
            }

            ComboBoxItem cbi = (ComboBoxItem)cbEvent.Items[index];
            object tag = cbi.Tag;

            if (tag is SimpleUserEvent)
            {
                SimpleUserEvent simpleUserEvent = (SimpleUserEvent)((tag as SimpleUserEvent).Clone());
                simpleUserEvent.Parameter = txtBoxParameter.Text;
                return simpleUserEvent;
            }

            if (tag is BPUserEvent)
            {
                BPUserEvent bpUserEvent = (BPUserEvent)((tag as BPUserEvent).Clone());
                // The button number is the Tag string of the selected button item, so a button
                // must be selected when a button-panel event is read.
                bpUserEvent.ButtonNumber = (string)(cbBPButtonNumber.Items[cbBPButtonNumber.SelectedIndex] as ComboBoxItem).Tag;

                // Each read attaches a new press configuration to the event.
                InputControlConfiguration inputControlConfiguration = new InputControlPressConfiguration();
                bpUserEvent.BPConfiguration = inputControlConfiguration;

                return bpUserEvent;
            }

            if (tag is GPIOUserEvent)
            {
                GPIOUserEvent gpioUserEvent = (GPIOUserEvent)((tag as GPIOUserEvent).Clone());
                gpioUserEvent.ButtonNumber = (string)(cbGPIOButtonNumber.Items[cbGPIOButtonNumber.SelectedIndex] as ComboBoxItem).Tag;

                InputControlConfiguration inputControlConfiguration = new InputControlPressConfiguration();
                gpioUserEvent.InputConfiguration = inputControlConfiguration;

                return gpioUserEvent;
            }


            if (tag is UserDefinedEvent)
            {
                UserDefinedEvent userDefinedEvent = (UserDefinedEvent)((tag as UserDefinedEvent).Clone());
                return userDefinedEvent;
            }

            if (tag is UDPEvent)
            {
                UDPEvent udpEvent = (UDPEvent)((tag as UDPEvent).Clone());
                udpEvent.Parameter = txtBoxUDPParameter.Text;
                udpEvent.Label = txtBoxUDPLabel.Text;
                // The export flag comes from IsChecked.Value on this direction's UDP check box.
                udpEvent.Export = cbUDPExport.IsChecked.Value;

                return udpEvent;
            }

            return null;
        }

        /// <summary>
        /// Selects the list item whose event has the same Value as the given event, then restores
        /// the parameter controls for its type. A null event selects None and hides the parameter
        /// prompt and box.
        /// </summary>
        private void SetNavigationEvent(BSEvent bsEvent, ComboBox cbEvent, TextBlock tbParameter, TextBox txtBoxParameter,
            ComboBox cbBPButtonNumber, ComboBox cbGPIOButtonNumber, TextBox txtBoxUDPParameter, TextBox txtBoxUDPLabel, CheckBox cbUDPExport, bool channelUp)
        {
            if (bsEvent == null)
            {
                cbEvent.SelectedIndex = 0;
                tbParameter.Visibility = Visibility.Collapsed;
                txtBoxParameter.Visibility = Visibility.Collapsed;
                return;
            }

            int index = 0;
            // The None item has a null Tag but is still counted, so index stays aligned with item
            // positions.
            foreach (ComboBoxItem cbi in cbEvent.Items)
            {
                if (cbi.Tag != null)
                {
                    object tag = cbi.Tag;
                    if (tag is BSEvent)
                    {
                        if (bsEvent.Value == (tag as BSEvent).Value)
                        {
                            break;
                        }
                    }
                }
                index++;
            }

            cbEvent.SelectedIndex = index;

            // Parameters are written after the selection is set, so any clearing done by a
            // selection-change handler such as NavigationEventChanged does not wipe them.
            if (bsEvent is SimpleUserEvent)
            {
                SimpleUserEvent simpleUserEvent = bsEvent as SimpleUserEvent;
                tbParameter.Text = simpleUserEvent.Prompt;
                txtBoxParameter.Text = simpleUserEvent.Parameter;
            }
            else if (bsEvent is BPUserEvent)
            {
                BPUserEvent bpUserEvent = bsEvent as BPUserEvent;
                tbParameter.Text = BrightAuthorUtils.GetLocalizedString("SpecifyButtonNumber");

                index = 0;
                // Finds the button item whose Tag string equals the saved button number, the same
                // Tag that GetNavigationEvent reads back.
                foreach (ComboBoxItem cbi in cbBPButtonNumber.Items)
                {
                    if ((string)cbi.Tag == bpUserEvent.ButtonNumber)
                    {
                        break;
                    }
                    index++;
                }

                cbBPButtonNumber.SelectedIndex = index;

            }
            else if (bsEvent is UDPEvent)
            {
                UDPEvent udpEvent = bsEvent as UDPEvent;
                txtBoxUDPParameter.Text = udpEvent.Parameter;
                txtBoxUDPLabel.Text = udpEvent.Label;
                cbUDPExport.IsChecked = udpEvent.Export;

                // The loaded UDP event is kept per direction so ValidateUDPEvent can pass it to
                // the label lookup.
                if (channelUp)
                {
                    _originalChannelUpEvent = udpEvent;
                }
                else
                {
                    _originalChannelDownEvent = udpEvent;
                }
            }
            else if (bsEvent is GPIOUserEvent)
            {
                GPIOUserEvent gpioUserEvent = bsEvent as GPIOUserEvent;
                tbParameter.Text = BrightAuthorUtils.GetLocalizedString("SpecifyButtonNumber");

                index = 0;
                foreach (ComboBoxItem cbi in cbGPIOButtonNumber.Items)
                {
                    if ((string)cbi.Tag == gpioUserEvent.ButtonNumber)
                    {
                        break;
                    }
                    index++;
                }

                cbGPIOButtonNumber.SelectedIndex = index;
            }
        }

        /// <summary>
        /// Every read returns a new event built from the current channel-up controls; writing loads
        /// an event into those controls.
        /// </summary>
        public BSEvent ChannelUpEvent
        {
            get
            {
                return GetNavigationEvent(cbChannelUpEvent, txtBoxChannelUpParameter, cbChannelUpBPButtonNumber, cbChannelUpGPIOButtonNumber,
                    txtBoxChannelUpUDPParameter, txtBoxChannelUpUDPLabel, cbChannelUpUDP, true);
            }
            set
            {
                SetNavigationEvent(value, cbChannelUpEvent, tbChannelUpParameter, txtBoxChannelUpParameter, cbChannelUpBPButtonNumber,
                    cbChannelUpGPIOButtonNumber, txtBoxChannelUpUDPParameter, txtBoxChannelUpUDPLabel, cbChannelUpUDP, true);
            }
        }

        /// <summary>
        /// Same as ChannelUpEvent, using the channel-down controls and the channel-down stored UDP
        /// event.
        /// </summary>
        public BSEvent ChannelDownEvent
        {
            get
            {
                return GetNavigationEvent(cbChannelDownEvent, txtBoxChannelDownParameter, cbChannelDownBPButtonNumber, cbChannelDownGPIOButtonNumber,
                    txtBoxChannelDownUDPParameter, txtBoxChannelDownUDPLabel, cbChannelDownUDP, false);
            }
            set
            {
                SetNavigationEvent(value, cbChannelDownEvent, tbChannelDownParameter, txtBoxChannelDownParameter, cbChannelDownBPButtonNumber,
                    cbChannelDownGPIOButtonNumber, txtBoxChannelDownUDPParameter, txtBoxChannelDownUDPLabel, cbChannelDownUDP, false);
            }
        }


        /// <summary>
        /// Fills an empty label with the parameter when the parameter box loses focus; parameter
        /// "ch+" with an empty label gives label "ch+", while an existing label is kept.
        /// </summary>
        private void txtBoxChannelUpUDPParameter_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtBoxChannelUpUDPParameter.Text == string.Empty)
            {
                return;
            }

            if (txtBoxChannelUpUDPLabel.Text == string.Empty)
            {
                txtBoxChannelUpUDPLabel.Text = txtBoxChannelUpUDPParameter.Text;
            }
        }

        private void txtBoxChannelDownUDPParameter_LostFocus(object sender, RoutedEventArgs e)
        {
            if (txtBoxChannelDownUDPParameter.Text == string.Empty)
            {
                return;
            }

            if (txtBoxChannelDownUDPLabel.Text == string.Empty)
            {
                txtBoxChannelDownUDPLabel.Text = txtBoxChannelDownUDPParameter.Text;
            }
        }

        /// <summary>
        /// Returns false after showing a message when the UDP event is not acceptable. Parameter
        /// and label must not be empty. When the label is already in the map built for the current
        /// sign, it must map to the same parameter; for example with "Up" mapped to "ch+", label
        /// "Up" with parameter "ch-" is rejected, while "ch+" goes on to the export check.
        /// </summary>
        private bool ValidateUDPEvent(UDPEvent newUDPEvent, UDPEvent originalUDPEvent, 
            System.Windows.Controls.TextBox txtBoxUDPParameter, System.Windows.Controls.TextBox txtBoxUDPLabel, ref bool updateExport)
        {
            if (newUDPEvent.Parameter == string.Empty)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("UDPInputCantBeBlank"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
                txtBoxUDPParameter.Focus();
                return false;
            }

            if (newUDPEvent.Label == string.Empty)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("LabelCantBeBlank"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
                txtBoxUDPLabel.Focus();
                return false;
            }

            Dictionary<string, string> udpEventsLabelParameterDictionary = BrightAuthorUtils.GetUDPEventsLabelParameterDictionary(Sign.CurrentSign, originalUDPEvent, null);
            if (udpEventsLabelParameterDictionary.ContainsKey(newUDPEvent.Label))
            {
                if (udpEventsLabelParameterDictionary[newUDPEvent.Label] != newUDPEvent.Parameter)
                {
                    MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("UDPEventsLabelIsAlreadyUsed"), newUDPEvent.Label), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    txtBoxUDPLabel.Focus();
                    return false;
                }

                // Only the first stored event with the same label and a different export setting
                // is considered; confirming it sets updateExport, and cancelling fails validation.
                ObservableCollection<UDPEventData> udpEventsData = BrightAuthorUtils.GetUDPEventData(null);

                foreach (UDPEventData udpEventData in udpEventsData)
                {
                    if (udpEventData.Label == newUDPEvent.Label && udpEventData.Export != newUDPEvent.Export)
                    {
                        MessageBoxResult btnMoveSelected = MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("MultipleUDPEventsChangeExportWarning"), newUDPEvent.Label), BrightAuthorUtils.GetLocalizedString("Warning"), MessageBoxButton.OKCancel, MessageBoxImage.Warning);
                        if (btnMoveSelected == MessageBoxResult.Cancel)
                        {
                            return false;
                        }

                        updateExport = true;
                        break;
                    }
                }
            }

            return true;
        }
    }
}
