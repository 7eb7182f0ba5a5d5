/*
 * Presents audio output choices for analog, HDMI, SPDIF and USB, and turns each group of check
 * boxes and radio buttons into an AudioZone.AudioOutputType and back. The constructor first
 * chooses which controls appear, based on the current model's features and the USB devices in the
 * current sign's presentation. The properties then read and write the controls directly and keep
 * no state of their own. The getters give different results depending on the visibility the
 * constructor chose. All per-port USB properties share one pair of HID radio buttons. The load
 * handler can disable passthrough and force PCM, which overrides values written before it runs.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for AudioOutput.xaml
    /// </summary>
    public partial class AudioOutput : UserControl
    {
        public AudioOutput()
        {
            // InitializeComponent creates the named controls, so every visibility assignment below
            // must come after it or it would hit null fields.
            InitializeComponent();

            //Analog visibility
            bool multiAnalog = FenmeTecModelMgr.CurrentModelSupportsFeature(FenmeTecModel.ModelFeature.ThreeOnBoardAnalogChannels);
            // Exactly one of the two analog layouts is visible: the single check box, or the grid
            // of per-channel options. The analog getters test cbAnalog.Visibility, so this choice
            // decides which read path they use.
            cbAnalog.Visibility = multiAnalog ? Visibility.Collapsed : Visibility.Visible;
            grAnalogOptions.Visibility = multiAnalog ? Visibility.Visible : Visibility.Collapsed;

            //SPDIF visibility
            Visibility visSPDIF = FenmeTecModelMgr.CurrentModelSupportsFeature(FenmeTecModel.ModelFeature.SPDIF) ? Visibility.Visible : Visibility.Collapsed;
            // The SPDIF check box and both of its format radio buttons share one visibility, so on
            // models without SPDIF the whole group is hidden together.
            cbSPDIF.Visibility = visSPDIF;
            rbSPDIFPassthrough.Visibility = visSPDIF;
            rbSPDIFPCM.Visibility = visSPDIF;

            //USB visibility
            cbUSB.Visibility = Visibility.Collapsed;
            // The single USB check box and its two radio buttons are collapsed unconditionally.
            // USBOutput still reads their checked state, because its getter does not test
            // visibility.
            rbUSBStereo.Visibility = Visibility.Collapsed;
            rbUSBSurround.Visibility = Visibility.Collapsed;

            // When no sign is current, the port check boxes and the HID controls keep whatever
            // visibility the XAML gives them.
            if (Sign.CurrentSign != null)
            {
                // This is computed from the whole device dictionary before the loop and drives
                // only the shared HID label and radio buttons, not the individual ports.
                bool usbVisibility = BrightAuthorUtils.GetUSBVisibility(Sign.CurrentSign.USBDevicesInPresentation);
                foreach (var element in Sign.CurrentSign.USBDevicesInPresentation)
                {
                    // Each recognised key maps to one port check box, and the value is looked up
                    // again by that same key. Keys must match exactly, such as "USB A". Any other
                    // key falls to default and changes nothing.
                    switch (element.Key)
                    {
                        case "USB A":
                            cbUSBA.Visibility = Sign.CurrentSign.USBDevicesInPresentation["USB A"].Visibility;
                            break;
                        case "USB B":
                            cbUSBB.Visibility = Sign.CurrentSign.USBDevicesInPresentation["USB B"].Visibility;
                            break;
                        case "USB C":
                            cbUSBC.Visibility = Sign.CurrentSign.USBDevicesInPresentation["USB C"].Visibility;
                            break;
                        case "USB D":
                            cbUSBD.Visibility = Sign.CurrentSign.USBDevicesInPresentation["USB D"].Visibility;
                            break;
                        case "USB Type_A":
                            cbUSBTypeA.Visibility = Sign.CurrentSign.USBDevicesInPresentation["USB Type_A"].Visibility;
                            break;
                        case "USB Type_C":
                            cbUSBTypeC.Visibility = Sign.CurrentSign.USBDevicesInPresentation["USB Type_C"].Visibility;
                            break;
                        case "USB 700_1":
                            cbUSB700_1.Visibility = Sign.CurrentSign.USBDevicesInPresentation["USB 700_1"].Visibility;
                            break;
                        case "USB 700_2":
                            cbUSB700_2.Visibility = Sign.CurrentSign.USBDevicesInPresentation["USB 700_2"].Visibility;
                            break;
                        case "USB 700_3":
                            cbUSB700_3.Visibility = Sign.CurrentSign.USBDevicesInPresentation["USB 700_3"].Visibility;
                            break;
                        case "USB 700_4":
                            cbUSB700_4.Visibility = Sign.CurrentSign.USBDevicesInPresentation["USB 700_4"].Visibility;
                            break;
                        case "USB 700_5":
                            cbUSB700_5.Visibility = Sign.CurrentSign.USBDevicesInPresentation["USB 700_5"].Visibility;
                            break;
                        case "USB 700_6":
                            cbUSB700_6.Visibility = Sign.CurrentSign.USBDevicesInPresentation["USB 700_6"].Visibility;
                            break;
                        case "USB 700_7":
                            cbUSB700_7.Visibility = Sign.CurrentSign.USBDevicesInPresentation["USB 700_7"].Visibility;
                            break;
                        default:
                            break;
                    }
                }
                //Updated visibility to new device setting
                tbUSBHID.Visibility = usbVisibility ? Visibility.Visible : Visibility.Collapsed;
                // The stereo and surround HID radio buttons are shown or hidden along with their
                // label, as one setting that covers every port.
                rbUSBSurroundHID.Visibility = usbVisibility ? Visibility.Visible : Visibility.Collapsed;
                rbUSBStereoHID.Visibility = usbVisibility ? Visibility.Visible : Visibility.Collapsed;
            }
        }

        /// <summary>
        /// In single-box mode this reports PCM or None. Otherwise it reads channel 0 of the
        /// multi-analog group. For example, with stereo unchecked and the multichannel selector at
        /// index 0, it returns Multichannel. At index 2 it returns None, while Analog3Output
        /// returns Multichannel.
        /// </summary>
        public AudioZone.AudioOutputType AnalogOutput
        {
            get
            {
                if (cbAnalog.Visibility == Visibility.Visible)
                {
                    if (cbAnalog.IsChecked == true)
                    {
                        return AudioZone.AudioOutputType.PCM;
                    }
                    else
                    {
                        return AudioZone.AudioOutputType.None;
                    }
                }
                else
                {
                    return GetAnalogOutput(0, cbAnalogAudio1);
                }
            }
            set
            {
                if (cbAnalog.Visibility == Visibility.Visible)
                {
                    // Any value except PCM unchecks the box, including Multichannel or
                    // PassThrough, so those values read back as None.
                    cbAnalog.IsChecked = value == AudioZone.AudioOutputType.PCM;
                }
                else
                {
                    SetAnalogOutput(0, cbAnalogAudio1, value);
                }
            }
        }

        /// <summary>
        /// Returns None while the single analog box is visible, so Analog2Output and Analog3Output
        /// always read None on models without the three-channel layout. In stereo mode each channel
        /// follows its own check box. In multichannel mode only the channel whose index equals the
        /// selector's SelectedIndex reports Multichannel.
        /// </summary>
        private AudioZone.AudioOutputType GetAnalogOutput(int index, CheckBox cbAnalogAudio)
        {
            if (cbAnalog.Visibility == Visibility.Visible)
            {
                return AudioZone.AudioOutputType.None;
            }

            // Any state other than stereo being checked is treated as multichannel mode.
            if (rbAnalogStereo.IsChecked == true)
            {
                return cbAnalogAudio.IsChecked == true ? AudioZone.AudioOutputType.PCM : AudioZone.AudioOutputType.None;
            }
            else
            {
                return cbAnalogMultichannel.SelectedIndex == index ? AudioZone.AudioOutputType.Multichannel : AudioZone.AudioOutputType.None;
            }
        }

        /// <summary>
        /// Does not test visibility. For PCM or None, only the channel's check box changes and the
        /// mode radio buttons stay as they are. Multichannel switches the mode and moves the
        /// selector, so the last write wins. For example, setting AnalogOutput then Analog2Output
        /// to Multichannel leaves SelectedIndex at 1, and AnalogOutput then reads None.
        /// </summary>
        private void SetAnalogOutput(int index, CheckBox cbAnalogAudio, AudioZone.AudioOutputType audioOutputType)
        {
            cbAnalogAudio.IsChecked = audioOutputType == AudioZone.AudioOutputType.PCM;

            if (audioOutputType == AudioZone.AudioOutputType.Multichannel)
            {
                rbAnalogMultichannel.IsChecked = true;
                cbAnalogMultichannel.SelectedIndex = index;
            }
        }

        public AudioZone.AudioOutputType Analog2Output
        {
            get
            {
                // Channel index 1 pairs with the second channel's check box and the selector's
                // second entry.
                return GetAnalogOutput(1, cbAnalogAudio2);
            }
            set
            {
                SetAnalogOutput(1, cbAnalogAudio2, value);
            }
        }

        public AudioZone.AudioOutputType Analog3Output
        {
            get
            {
                // Channel index 2 pairs with the third channel's check box and the selector's
                // third entry.
                return GetAnalogOutput(2, cbAnalogAudio3);
            }
            set
            {
                SetAnalogOutput(2, cbAnalogAudio3, value);
            }
        }

        /// <summary>
        /// An unchecked box gives None whatever the radio buttons show. A checked box gives
        /// PassThrough only when the passthrough radio is checked and PCM otherwise.
        /// </summary>
        private AudioZone.AudioOutputType GetOutput(CheckBox cb, RadioButton rbPassthrough)
        {
            if (cb.IsChecked == true)
            {
                return rbPassthrough.IsChecked == true ? AudioZone.AudioOutputType.PassThrough : AudioZone.AudioOutputType.PCM;
            }
            else
            {
                return AudioZone.AudioOutputType.None;
            }
        }

        private void SetOutput(AudioZone.AudioOutputType value, CheckBox cb, RadioButton rbPassthrough, RadioButton rbPCM)
        {
            // None only unchecks the box, so the previous format choice survives and returns if
            // the box is checked again.
            if (value == AudioZone.AudioOutputType.None)
            {
                cb.IsChecked = false;
            }
            else
            {
                cb.IsChecked = true;
                if (value == AudioZone.AudioOutputType.PassThrough)
                {
                    rbPassthrough.IsChecked = true;
                }
                else
                {
                    // Every non-None value other than PassThrough lands here, so Multichannel is
                    // stored as PCM and reads back as PCM.
                    rbPCM.IsChecked = true;
                }
            }
        }

        public AudioZone.AudioOutputType HDMIOutput
        {
            get
            {
                // HDMI has no visibility test anywhere in this control, so it always reports its
                // checked state.
                return GetOutput(cbHDMI, rbHDMIPassthrough);
            }
            set
            {
                SetOutput(value, cbHDMI, rbHDMIPassthrough, rbHDMIPCM);
            }
        }

        public AudioZone.AudioOutputType SPDIFOutput
        {
            get
            {
                // The getter does not test visibility, so a hidden SPDIF box still reports
                // whatever state it holds.
                return GetOutput(cbSPDIF, rbSPDIFPassthrough);
            }
            set
            {
                SetOutput(value, cbSPDIF, rbSPDIFPassthrough, rbSPDIFPCM);
            }
        }

        public AudioZone.AudioOutputType USBOutput
        {
            get
            {
                if (cbUSB.IsChecked == true)
                {
                    // Surround maps to Multichannel, and anything else, including neither radio
                    // checked, maps to PCM.
                    return (rbUSBSurround.IsChecked == true) ? AudioZone.AudioOutputType.Multichannel : AudioZone.AudioOutputType.PCM;
                }
                else
                {
                    return AudioZone.AudioOutputType.None;
                }
            }
            set
            {
                if (value == AudioZone.AudioOutputType.None)
                {
                    cbUSB.IsChecked = false;
                }
                else
                {
                    cbUSB.IsChecked = true;
                    if (value == AudioZone.AudioOutputType.Multichannel)
                    {
                        rbUSBSurround.IsChecked = true;
                    }
                    else
                    {
                        rbUSBStereo.IsChecked = true;
                    }
                }
            }
        }

        private AudioZone.AudioOutputType GetUSBOutput(CheckBox cbUSB, RadioButton rbUSBSurround)
        {
            // Unlike USBOutput, a port also needs its check box visible, so a port hidden by the
            // constructor reports None even when checked. The parameters shadow the fields of the
            // same name, so this reads whichever controls the caller passes.
            if (cbUSB.IsChecked == true && cbUSB.Visibility == Visibility.Visible)
            {
                return (rbUSBSurround.IsChecked == true) ? AudioZone.AudioOutputType.Multichannel : AudioZone.AudioOutputType.PCM;
            }
            else
            {
                return AudioZone.AudioOutputType.None;
            }
        }

        private void SetUSBOutput(AudioZone.AudioOutputType value, CheckBox cbUSB, RadioButton rbUSBSurround, RadioButton rbUSBStereo)
        {
            // Writes regardless of visibility, so a hidden port can be checked here yet still read
            // back as None.
            if (value == AudioZone.AudioOutputType.None)
            {
                cbUSB.IsChecked = false;
            }
            else
            {
                cbUSB.IsChecked = true;
                if (value == AudioZone.AudioOutputType.Multichannel)
                {
                    rbUSBSurround.IsChecked = true;
                }
                else
                {
                    rbUSBStereo.IsChecked = true;
                }
            }
        }

        public AudioZone.AudioOutputType USBOutputA
        {
            get
            {
                // Every port property passes the same HID radio pair. Setting USBOutputA to
                // Multichannel and then USBOutputB to PCM leaves both ports reading PCM if both
                // are checked and visible.
                return GetUSBOutput(cbUSBA, rbUSBSurroundHID);
            }
            set
            {
                SetUSBOutput(value, cbUSBA, rbUSBSurroundHID, rbUSBStereoHID);
            }
        }

        public AudioZone.AudioOutputType USBOutputB
        {
            get
            {
                return GetUSBOutput(cbUSBB, rbUSBSurroundHID);
            }
            set
            {
                SetUSBOutput(value, cbUSBB, rbUSBSurroundHID, rbUSBStereoHID);
            }
        }

        public AudioZone.AudioOutputType USBOutputC
        {
            get
            {
                return GetUSBOutput(cbUSBC, rbUSBSurroundHID);
            }
            set
            {
                SetUSBOutput(value, cbUSBC, rbUSBSurroundHID, rbUSBStereoHID);
            }
        }

        public AudioZone.AudioOutputType USBOutputD
        {
            get
            {
                return GetUSBOutput(cbUSBD, rbUSBSurroundHID);
            }
            set
            {
                SetUSBOutput(value, cbUSBD, rbUSBSurroundHID, rbUSBStereoHID);
            }
        }

        public AudioZone.AudioOutputType USBOutputTypeA
        {
            get
            {
                return GetUSBOutput(cbUSBTypeA, rbUSBSurroundHID);
            }
            set
            {
                SetUSBOutput(value, cbUSBTypeA, rbUSBSurroundHID, rbUSBStereoHID);
            }
        }

        public AudioZone.AudioOutputType USBOutputTypeC
        {
            get
            {
                return GetUSBOutput(cbUSBTypeC, rbUSBSurroundHID);
            }
            set
            {
                SetUSBOutput(value, cbUSBTypeC, rbUSBSurroundHID, rbUSBStereoHID);
            }
        }

        public AudioZone.AudioOutputType USBOutput700_1
        {
            get
            {
                // The 700-series ports follow the same rules as the lettered ports, including
                // sharing the HID radio pair.
                return GetUSBOutput(cbUSB700_1, rbUSBSurroundHID);
            }
            set
            {
                SetUSBOutput(value, cbUSB700_1, rbUSBSurroundHID, rbUSBStereoHID);
            }
        }

        public AudioZone.AudioOutputType USBOutput700_2
        {
            get
            {
                return GetUSBOutput(cbUSB700_2, rbUSBSurroundHID);
            }
            set
            {
                SetUSBOutput(value, cbUSB700_2, rbUSBSurroundHID, rbUSBStereoHID);
            }
        }

        public AudioZone.AudioOutputType USBOutput700_3
        {
            get
            {
                return GetUSBOutput(cbUSB700_3, rbUSBSurroundHID);
            }
            set
            {
                SetUSBOutput(value, cbUSB700_3, rbUSBSurroundHID, rbUSBStereoHID);
            }
        }

        public AudioZone.AudioOutputType USBOutput700_4
        {
            get
            {
                return GetUSBOutput(cbUSB700_4, rbUSBSurroundHID);
            }
            set
            {
                SetUSBOutput(value, cbUSB700_4, rbUSBSurroundHID, rbUSBStereoHID);
            }
        }

        public AudioZone.AudioOutputType USBOutput700_5
        {
            get
            {
                return GetUSBOutput(cbUSB700_5, rbUSBSurroundHID);
            }
            set
            {
                SetUSBOutput(value, cbUSB700_5, rbUSBSurroundHID, rbUSBStereoHID);
            }
        }

        public AudioZone.AudioOutputType USBOutput700_6
        {
            get
            {
                return GetUSBOutput(cbUSB700_6, rbUSBSurroundHID);
            }
            set
            {
                SetUSBOutput(value, cbUSB700_6, rbUSBSurroundHID, rbUSBStereoHID);
            }
        }

        public AudioZone.AudioOutputType USBOutput700_7
        {
            get
            {
                // Last of the per-port properties. Adding a port needs a matching case in the
                // constructor switch, or its check box keeps its XAML visibility.
                return GetUSBOutput(cbUSB700_7, rbUSBSurroundHID);
            }
            set
            {
                SetUSBOutput(value, cbUSB700_7, rbUSBSurroundHID, rbUSBStereoHID);
            }
        }
        /// <summary>
        /// The configuration comes from the current sign when there is one and from user
        /// preferences otherwise, so the initial FixedAudio is always overwritten. Passthrough
        /// stays selectable only for FixedAudio or MixedAudioPCMCompressed. Any other configuration
        /// disables it and checks PCM, so a checked HDMI or SPDIF box then reads PCM rather than
        /// PassThrough.
        /// </summary>
        private void setPassthroughRBEnabled(RadioButton rbPassthrough, RadioButton rbPCM)
        {
            Sign.AudioConfigurationSelection selectedAudioConfiguration = Sign.AudioConfigurationSelection.FixedAudio;
            if (Sign.CurrentSign != null)
            {
                selectedAudioConfiguration = Sign.CurrentSign.AudioConfiguration;
            }
            else
            {
                selectedAudioConfiguration = UserPreferences.AudioConfiguration;
            }
            if (selectedAudioConfiguration == Sign.AudioConfigurationSelection.FixedAudio ||
                selectedAudioConfiguration == Sign.AudioConfigurationSelection.MixedAudioPCMCompressed)
            {
                rbPassthrough.IsEnabled = true;
            }
            else
            {
                rbPassthrough.IsEnabled = false;
                rbPCM.IsChecked = true;
            }
        }

        /// <summary>
        /// If output properties were set before the control loaded, this can replace a stored
        /// PassThrough with PCM. Both HDMI and SPDIF are adjusted, even when the SPDIF group is
        /// hidden.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            setPassthroughRBEnabled(rbHDMIPassthrough, rbHDMIPCM);
            setPassthroughRBEnabled(rbSPDIFPassthrough, rbSPDIFPCM);
        }
    }
}
