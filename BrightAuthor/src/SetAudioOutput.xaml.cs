/*
 * A WPF user control that edits the audio-output settings of two device commands,
 * setAllAudioOutputs and setAudioMode, for one zone of the current sign. The constructor fills the
 * zone list from Sign.CurrentSign and shows or hides the analog, S/PDIF, mixing and per-port USB
 * controls based on the current model's features and the sign's USB devices.
 * UpdateUIFromFenmeTecCmd moves each parameter's string value into check boxes, radio buttons and
 * the zone combo box. PopulateFenmeTecCmd reads those same controls back into strings in a fresh
 * command that replaces the caller's. EnableAudioMixSelection runs on load and from the
 * buttonChangedValue handler, and enables the stereo/left/right choice only while a qualifying
 * output is selected.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;


namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for SetAudioOutput.xaml
    /// </summary>
    public partial class SetAudioOutput : UserControl
    {
        #region Public Methods
        /// <summary>
        /// Builds the zone list, sets control visibility for the current model and the sign's USB
        /// devices, and makes the radio-button groups unique to this instance. It reads
        /// Sign.CurrentSign and FenmeTecModelMgr once, so the visibility it sets reflects the sign
        /// and model current at construction time.
        /// </summary>
        public SetAudioOutput()
        {
            // Must run first: it creates cbZones and every other named control that the rest of
            // the constructor touches.
            this.InitializeComponent();

            // Each zone becomes one item, in ZoneList order. Item positions are what
            // UpdateZoneIdUI and the zoneId lookup in UpdateUIFromFenmeTecCmd select by.
            foreach (Zone zone in Sign.CurrentSign.ZoneList)
            {
                ComboBoxItem cbi = new ComboBoxItem();

                // Display text only, for example a zone named "Video" with ID "2" shows as "Video
                // - 2"; lookups never parse this text.
                string name_string = zone.Name + " - " +
                    zone.ZoneID;
                cbi.Content = name_string;
                // The Tag holds the zone ID. The zone lookups compare against it, and
                // PopulateFenmeTecCmd writes it out, casting it to string both times.
                cbi.Tag = zone.ZoneID;
                cbZones.Items.Add(cbi);
            }

            // Models with three on-board analog channels get the per-channel analog group; all
            // others get the single cbAnalog check box.
            bool hasOnBoardAnalog = FenmeTecModelMgr.CurrentModelSupportsFeature(FenmeTecModel.ModelFeature.ThreeOnBoardAnalogChannels);
            // cbAnalog's visibility also acts as the mode flag. UpdateUIFromFenmeTecCmd,
            // GetAnalogOutput and PopulateFenmeTecCmd all test whether it is Visible to decide
            // which analog controls carry the value.
            cbAnalog.Visibility = hasOnBoardAnalog ? Visibility.Collapsed : Visibility.Visible;
            grAnalogOptions.Visibility = hasOnBoardAnalog ? Visibility.Visible : Visibility.Collapsed;

            // The S/PDIF check box and both of its mode buttons are shown or hidden together, so
            // no stray mode choice appears without its check box.
            Visibility spdifVisbility = FenmeTecModelMgr.CurrentModelSupportsFeature(FenmeTecModel.ModelFeature.SPDIF) ? Visibility.Visible : Visibility.Collapsed;
            cbSPDIF.Visibility = spdifVisbility;
            rbSPDIFPassthrough.Visibility = spdifVisbility;
            rbSPDIFPCM.Visibility = spdifVisbility;

            // Uses the same feature test as hasOnBoardAnalog, so the mixing label and buttons are
            // hidden exactly when the per-channel analog group is shown.
            Visibility otherVisibility = FenmeTecModelMgr.CurrentModelSupportsFeature(FenmeTecModel.ModelFeature.ThreeOnBoardAnalogChannels) ? Visibility.Collapsed : Visibility.Visible;
            lblAudioMixing.Visibility = otherVisibility;
            rbStereo.Visibility = otherVisibility;
            rbLeft.Visibility = otherVisibility;
            rbRight.Visibility = otherVisibility;

            
            // The single-port USB controls are always collapsed here. UpdateUIFromFenmeTecCmd and
            // PopulateFenmeTecCmd still set and read cbUSB and its two buttons for the "usb"
            // parameter.
            cbUSB.Visibility = Visibility.Collapsed;
            rbUSBStereo.Visibility = Visibility.Collapsed;
            rbUSBSurround.Visibility = Visibility.Collapsed;

            // Computed from the whole USB device collection before the per-port loop; it decides
            // only whether the shared HID mode buttons appear.
            bool usbHIDVisible = BrightAuthorUtils.GetUSBVisibility(Sign.CurrentSign.USBDevicesInPresentation);

            // Each known device name copies its visibility onto the matching per-port check box.
            // Names outside this list are ignored, and a check box with no matching entry keeps
            // the visibility set in XAML.
            foreach (KeyValuePair<string, USBDeviceInPresentationProperties> entry in Sign.CurrentSign.USBDevicesInPresentation)
            {
                string name = entry.Key;
                USBDeviceInPresentationProperties USBDeviceInPresentationProperties = entry.Value;
                switch (name)
                {
                    case "USB A":
                        cbUSBA.Visibility = USBDeviceInPresentationProperties.Visibility;
                        break;
                    case "USB B":
                        cbUSBB.Visibility = USBDeviceInPresentationProperties.Visibility;
                        break;
                    case "USB C":
                        cbUSBC.Visibility = USBDeviceInPresentationProperties.Visibility;
                        break;
                    case "USB D":
                        cbUSBD.Visibility = USBDeviceInPresentationProperties.Visibility;
                        break;
                    case "USB Type_A":
                        cbUSBTypeA.Visibility = USBDeviceInPresentationProperties.Visibility;
                        break;
                    case "USB Type_C":
                        cbUSBTypeC.Visibility = USBDeviceInPresentationProperties.Visibility;
                        break;
                    case "USB 700_1":
                        cbUSB700_1.Visibility = USBDeviceInPresentationProperties.Visibility;
                        break;
                    case "USB 700_2":
                        cbUSB700_2.Visibility = USBDeviceInPresentationProperties.Visibility;
                        break;
                    case "USB 700_3":
                        cbUSB700_3.Visibility = USBDeviceInPresentationProperties.Visibility;
                        break;
                    case "USB 700_4":
                        cbUSB700_4.Visibility = USBDeviceInPresentationProperties.Visibility;
                        break;
                    case "USB 700_5":
                        cbUSB700_5.Visibility = USBDeviceInPresentationProperties.Visibility;
                        break;
                    case "USB 700_6":
                        cbUSB700_6.Visibility = USBDeviceInPresentationProperties.Visibility;
                        break;
                    case "USB 700_7":
                        cbUSB700_7.Visibility = USBDeviceInPresentationProperties.Visibility;
                        break;
                };
            }

            // These two buttons hold the single surround/stereo choice that applies to every
            // per-port USB check box, not just one port.
            rbUSBSurroundHID.Visibility = usbHIDVisible ? Visibility.Visible : Visibility.Collapsed;
            rbUSBStereoHID.Visibility = usbHIDVisible ? Visibility.Visible : Visibility.Collapsed;

            // generate unique IDs for user controls

            string timeTag = Guid.NewGuid().ToString("N"); 

            // WPF groups radio buttons by GroupName across the same visual root, so two instances
            // of this control in one window would otherwise uncheck each other's buttons. Each
            // instance appends its own new 32-hex-digit GUID string. Buttons that shared a group
            // name before still share it afterward, because they all get the same suffix.
            rbAnalogStereo.GroupName += timeTag;
            rbAnalogMultichannel.GroupName += timeTag;
            rbStereo.GroupName += timeTag;
            rbLeft.GroupName += timeTag;
            rbRight.GroupName += timeTag;
            rbHDMIPassthrough.GroupName += timeTag;
            rbHDMIPCM.GroupName += timeTag;
            rbSPDIFPassthrough.GroupName += timeTag;
            rbSPDIFPCM.GroupName += timeTag;
            rbUSBSurround.GroupName += timeTag;
            rbUSBStereo.GroupName += timeTag;
            rbUSBSurroundHID.GroupName += timeTag;
            rbUSBStereoHID.GroupName += timeTag;
        }

        /// <summary>
        /// Loads one on-board analog output, numbered analogIndex 0 to 2, into the per-channel
        /// controls. It is used only when cbAnalog is hidden.
        /// </summary>
        private void SetAnalogUI(BSParameter bsParameter, string parameterValue, CheckBox cbAnalogAudio, int analogIndex)
        {
            // A parameter with zero items or more than one item is skipped entirely, and the
            // controls keep their current state.
            if (bsParameter.ParameterValue.BSParameterValueItems.Count == 1)
            {
                switch (parameterValue)
                {
                    case "pcm":
                        rbAnalogStereo.IsChecked = true;
                        cbAnalogAudio.IsChecked = true;
                        break;
                    case "multichannel":
                        rbAnalogMultichannel.IsChecked = true;
                        // The combo box names which one of the three outputs carries multichannel.
                        // For example, "multichannel" arriving on analog3 selects index 2. The
                        // channel's own check box is left untouched in this case.
                        cbAnalogMultichannel.SelectedIndex = analogIndex;
                        break;
                    default:
                        // Any other value, such as "none", unchecks only this channel's box. The
                        // stereo/multichannel buttons and the combo box keep their state.
                        cbAnalogAudio.IsChecked = false;
                        break;
                }
            }
        }

        /// <summary>
        /// Walks every parameter of every command and sets the matching controls. Later parameters
        /// overwrite earlier ones where they share a control, so iteration order decides shared
        /// choices such as the HID mode buttons. Unknown command or parameter names change nothing.
        /// </summary>
        public void UpdateUIFromFenmeTecCmd(FenmeTecCmd fenmeTecCmd)
        {
            // A command with no sub-commands leaves every control at its constructor or XAML
            // default.
            if (fenmeTecCmd.Commands.Count == 0)
            {
                return;
            }

            foreach (BSCommand command in fenmeTecCmd.Commands)
            {
                foreach (KeyValuePair<string, BSParameter> entry in command.Parameters)
                {
                    string name = entry.Key;
                    BSParameter bsParameter = entry.Value;

                    // The value is read once per parameter, before the command name is checked,
                    // and every branch below works from this string.
                    string parameterValue = bsParameter.ParameterValue.GetValue();

                    switch (command.Name)
                    {
                        case "setAudioMode":
                            // Only the parameter value is examined here, whichever parameter it
                            // came from. Anything other than "left" or "right" selects stereo.
                            switch (parameterValue)
                            {
                                case "left":
                                    rbLeft.IsChecked = true;
                                    break;
                                case "right":
                                    rbRight.IsChecked = true;
                                    break;
                                default:
                                    rbStereo.IsChecked = true;
                                    break;
                            }
                            break;

                        case "setAllAudioOutputs":
                        # region setAllAudioOutputs
                            // Parameters of this command are told apart by their dictionary key,
                            // unlike PopulateFenmeTecCmd, which uses ParameterName.
                            switch (name)
                            {
                                case "zoneId":
                                    // Linear search of item Tags, falling back to the first zone
                                    // when nothing matches. For example, with IDs "1", "2", "3",
                                    // the value "2" gives index 1, and "9" gives index 0.
                                    int selectedIndex = 0;
                                    int index = 0;
                                    foreach (ComboBoxItem item in cbZones.Items)
                                    {
                                        if ((string)item.Tag == parameterValue)
                                        {
                                            selectedIndex = index;
                                            break;
                                        }
                                        index++;
                                    }

                                    cbZones.SelectedIndex = selectedIndex;
                                    break;

                                case "analog":
                                    // Visible means the model has the single analog check box. It
                                    // takes only pcm (checked) or anything else (unchecked), and
                                    // also requires exactly one value item.
                                    if (cbAnalog.Visibility == Visibility.Visible)
                                    {
                                        if (bsParameter.ParameterValue.BSParameterValueItems.Count == 1)
                                        {
                                            switch (parameterValue)
                                            {
                                                case "pcm":
                                                    cbAnalog.IsChecked = true;
                                                    break;
                                                default:
                                                    cbAnalog.IsChecked = false;
                                                    break;
                                            }
                                        }
                                    }
                                    else
                                    {
                                        // On three-channel models, "analog" is the first on-board
                                        // channel, so it uses channel index 0 and cbAnalogAudio1.
                                        SetAnalogUI(bsParameter, parameterValue, cbAnalogAudio1, 0);
                                    }
                                    break;

                                case "analog2":
                                    SetAnalogUI(bsParameter, parameterValue, cbAnalogAudio2, 1);
                                    break;

                                case "analog3":
                                    SetAnalogUI(bsParameter, parameterValue, cbAnalogAudio3, 2);
                                    break;

                                case "hdmi":
                                    // A recognised mode both selects its button and checks the
                                    // HDMI box. Any other value unchecks the box and leaves the
                                    // last chosen mode button as it was.
                                    switch (parameterValue)
                                    {
                                        case "passthrough":
                                            rbHDMIPassthrough.IsChecked = true;
                                            cbHDMI.IsChecked = true;
                                            break;
                                        case "pcm":
                                            rbHDMIPCM.IsChecked = true;
                                            cbHDMI.IsChecked = true;
                                            break;
                                        default:
                                            cbHDMI.IsChecked = false;
                                            break;
                                    }
                                    break;

                                case "spdif":
                                    switch (parameterValue)
                                    {
                                        case "passthrough":
                                            rbSPDIFPassthrough.IsChecked = true;
                                            cbSPDIF.IsChecked = true;
                                            break;
                                        case "pcm":
                                            rbSPDIFPCM.IsChecked = true;
                                            cbSPDIF.IsChecked = true;
                                            break;
                                        default:
                                            cbSPDIF.IsChecked = false;
                                            break;
                                    }
                                    break;

                                case "usb":
                                    // Same pattern as HDMI, except that "multichannel" maps to the
                                    // surround button.
                                    switch (parameterValue)
                                    {
                                        case "multichannel":
                                            rbUSBSurround.IsChecked = true;
                                            cbUSB.IsChecked = true;
                                            break;
                                        case "pcm":
                                            rbUSBStereo.IsChecked = true;
                                            cbUSB.IsChecked = true;
                                            break;
                                        default:
                                            cbUSB.IsChecked = false;
                                            break;
                                    }
                                    break;

                                case "usbA":
                                case "usbB":
                                case "usbC":
                                case "usbD":
                                case "usbTypeA":
                                case "usbTypeC":
                                case "usb700_1":
                                case "usb700_2":
                                case "usb700_3":
                                case "usb700_4":
                                case "usb700_5":
                                case "usb700_6":
                                case "usb700_7":
                                    // Every per-port parameter name reaches this block. The inner
                                    // switch maps each name to its check box, and the list here
                                    // matches the names in the outer cases.
                                    CheckBox checkBox;
                                    switch (name)
                                    {
                                        case "usbA":
                                            checkBox = cbUSBA;
                                            break;
                                        case "usbB":
                                            checkBox = cbUSBB;
                                            break;
                                        case "usbC":
                                            checkBox = cbUSBC;
                                            break;
                                        case "usbD":
                                            checkBox = cbUSBD;
                                            break;
                                        case "usbTypeA":
                                            checkBox = cbUSBTypeA;
                                            break;
                                        case "usbTypeC":
                                            checkBox = cbUSBTypeC;
                                            break;
                                        case "usb700_1":
                                            checkBox = cbUSB700_1;
                                            break;
                                        case "usb700_2":
                                            checkBox = cbUSB700_2;
                                            break;
                                        case "usb700_3":
                                            checkBox = cbUSB700_3;
                                            break;
                                        case "usb700_4":
                                            checkBox = cbUSB700_4;
                                            break;
                                        case "usb700_5":
                                            checkBox = cbUSB700_5;
                                            break;
                                        case "usb700_6":
                                            checkBox = cbUSB700_6;
                                            break;
                                        case "usb700_7":
                                            checkBox = cbUSB700_7;
                                            break;
                                        default:
                                            checkBox = null;
                                            break;
                                    }
                                    // The mode buttons are shared by all ports, so the last port
                                    // processed with "multichannel" or "pcm" decides the mode. For
                                    // example, usbA=pcm followed by usbB=multichannel leaves the
                                    // surround button checked with both boxes ticked.
                                    switch (parameterValue)
                                    {
                                        case "multichannel":
                                            rbUSBSurroundHID.IsChecked = true;
                                            checkBox.IsChecked = true;
                                            break;
                                        case "pcm":
                                            rbUSBStereoHID.IsChecked = true;
                                            checkBox.IsChecked = true;
                                            break;
                                        default:
                                            checkBox.IsChecked = false;
                                            break;
                                    }
                                    break;
                            }
                        #endregion  // END --- setAllAudioOutputs
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Converts the per-channel analog controls back to the value for channel index (0 to 2),
        /// mirroring SetAnalogUI.
        /// </summary>
        private string GetAnalogOutput(int index, CheckBox cbAnalogAudio)
        {
            // On single-check-box models the per-channel controls are hidden, so this returns
            // "none". In this mode only "analog" is written from cbAnalog, by PopulateFenmeTecCmd
            // itself.
            if (cbAnalog.Visibility == Visibility.Visible)
            {
                return "none";
            }

            // In stereo mode each channel is "pcm" or "none" by its own box. Otherwise only the
            // channel the combo box names is "multichannel". For example, with index 1 selected,
            // analog→none, analog2→multichannel, analog3→none.
            if (rbAnalogStereo.IsChecked.Value)
            {
                if (cbAnalogAudio.IsChecked.Value)
                {
                    return "pcm";
                }
                else
                {
                    return "none";
                }
            }
            else if (cbAnalogMultichannel.SelectedIndex == index)
            {
                return "multichannel";
            }

            return "none";
        }

        /// <summary>
        /// Builds a new command with the same structure as the given one but with every value taken
        /// from the controls, then swaps it into the caller's reference. The original command
        /// object is not modified.
        /// </summary>
        public void PopulateFenmeTecCmd(ref FenmeTecCmd fenmeTecCmd)
        {
            // Name and Label are copied. DataEntered and CustomUI are always set true on the
            // result, regardless of their values on the input.
            FenmeTecCmd copyFenmeTecCmd = new FenmeTecCmd();
            copyFenmeTecCmd.Name = fenmeTecCmd.Name;
            copyFenmeTecCmd.DataEntered = true;

            copyFenmeTecCmd.CustomUI = true;

            copyFenmeTecCmd.Label = fenmeTecCmd.Label;

            foreach (BSCommand command in fenmeTecCmd.Commands)
            {
                // Each sub-command keeps its name. Each parameter keeps its name and validation
                // rule, and only its value is rebuilt.
                BSCommand copyBSCommand = new BSCommand();

                string commandName = command.Name;
                copyBSCommand.Name = commandName;

                foreach (KeyValuePair<string, BSParameter> entry in command.Parameters)
                {
                    // Parameters whose command or name is not handled below keep this empty
                    // starting value when it is written.
                    string parameterValue = string.Empty;

                    BSParameter bsParameter = entry.Value;

                    BSParameter newBSParameter = new BSParameter();

                    newBSParameter.ParameterName = bsParameter.ParameterName;

                    // validation rule
                    newBSParameter.ValidationRule = bsParameter.ValidationRule;

                    // Only these two command names are handled. Parameters of any other command
                    // are all written with the starting value.
                    switch (commandName)
                    {
                        case "setAllAudioOutputs":
                        #region SetAllAudioOutputs
                            switch (bsParameter.ParameterName)
                            {
                                case "zoneId":
                                    // Writes the Tag of the selected zone item, the same ID that
                                    // the zone lookups compare against.
                                    parameterValue = (string)((ComboBoxItem)cbZones.Items[cbZones.SelectedIndex]).Tag;
                                    break;

                                case "analog":
                                    // Mirrors the "analog" case of UpdateUIFromFenmeTecCmd. It
                                    // uses the single check box when that is visible and channel
                                    // index 0 otherwise.
                                    if (cbAnalog.Visibility == Visibility.Visible)
                                    {
                                        if (cbAnalog.IsChecked.Value)
                                        {
                                            parameterValue = "pcm";
                                        }
                                        else
                                        {
                                            parameterValue = "none";
                                        }
                                    }
                                    else
                                    {
                                        parameterValue = GetAnalogOutput(0, cbAnalogAudio1);
                                    }
                                    break;

                                case "analog2":
                                    parameterValue = GetAnalogOutput(1, cbAnalogAudio2);
                                    break;

                                case "analog3":
                                    parameterValue = GetAnalogOutput(2, cbAnalogAudio3);
                                    break;

                                case "hdmi":
                                    // The mode buttons are consulted only when the output's box is
                                    // checked. An unchecked box always writes "none", whatever
                                    // mode button is selected.
                                    if (cbHDMI.IsChecked.Value)
                                    {
                                        if (rbHDMIPassthrough.IsChecked.Value)
                                        {
                                            parameterValue = "passthrough";
                                                }
                                        else
                                        {
                                            parameterValue = "pcm";
                                        }
                                    }
                                    else
                                    {
                                        parameterValue = "none";
                                    }
                                    break;

                                case "spdif":
                                    if (cbSPDIF.IsChecked.Value)
                                    {
                                        if (rbSPDIFPassthrough.IsChecked.Value)
                                        {
                                            parameterValue = "passthrough";
                                                }
                                        else
                                        {
                                            parameterValue = "pcm";
                                        }
                                    }
                                    else
                                    {
                                        parameterValue = "none";
                                    }
                                    break;

                                case "usb":
                                    // Reads the hidden single-port USB controls in the same way as
                                    // HDMI, with the surround button giving "multichannel".
                                    if (cbUSB.IsChecked.Value)
                                    {
                                        if (rbUSBSurround.IsChecked.Value)
                                        {
                                            parameterValue = "multichannel";
                                        }
                                        else
                                        {
                                            parameterValue = "pcm";
                                        }
                                    }
                                    else
                                    {
                                        parameterValue = "none";
                                    }
                                    break;

                                case "usbA":
                                case "usbB":
                                case "usbC":
                                case "usbD":
                                case "usbTypeA":
                                case "usbTypeC":
                                case "usb700_1":
                                case "usb700_2":
                                case "usb700_3":
                                case "usb700_4":
                                case "usb700_5":
                                case "usb700_6":
                                case "usb700_7":
                                    CheckBox checkBox;
                                    switch (bsParameter.ParameterName)
                                    {
                                        case "usbA":
                                            checkBox = cbUSBA;
                                            break;
                                        case "usbB":
                                            checkBox = cbUSBB;
                                            break;
                                        case "usbC":
                                            checkBox = cbUSBC;
                                            break;
                                        case "usbD":
                                            checkBox = cbUSBD;
                                            break;
                                        case "usbTypeA":
                                            checkBox = cbUSBTypeA;
                                            break;
                                        case "usbTypeC":
                                            checkBox = cbUSBTypeC;
                                            break;
                                        case "usb700_1":
                                            checkBox = cbUSB700_1;
                                            break;
                                        case "usb700_2":
                                            checkBox = cbUSB700_2;
                                            break;
                                        case "usb700_3":
                                            checkBox = cbUSB700_3;
                                            break;
                                        case "usb700_4":
                                            checkBox = cbUSB700_4;
                                            break;
                                        case "usb700_5":
                                            checkBox = cbUSB700_5;
                                            break;
                                        case "usb700_6":
                                            checkBox = cbUSB700_6;
                                            break;
                                        case "usb700_7":
                                            checkBox = cbUSB700_7;
                                            break;
                                        default:
                                            checkBox = null;
                                            break;
                                    }

                                    // Every checked port gets the same mode from the shared HID
                                    // buttons. For example, usbA and usbC checked with stereo
                                    // selected both write "pcm", and unchecked ports write "none".
                                    if (checkBox.IsChecked.Value)
                                    {
                                        if (rbUSBSurroundHID.IsChecked.Value)
                                        {
                                            parameterValue = "multichannel";
                                        }
                                        else
                                        {
                                            parameterValue = "pcm";
                                        }
                                    }
                                    else
                                    {
                                        parameterValue = "none";
                                    }
                                    break;
                            }
                        #endregion // END --- SetAllAudioOutputs
                            break;

                        case "setAudioMode":
                        #region setAudioMode
                            // Here parameters are told apart by name. The mode is written even
                            // when the mixing buttons are disabled, from whichever of them is
                            // checked, with stereo as the fallback.
                            switch (bsParameter.ParameterName)
                            {
                                case "zoneId":
                                    parameterValue = (string)((ComboBoxItem)cbZones.Items[cbZones.SelectedIndex]).Tag;
                                    break;

                                case "mode":
                                    if (rbLeft.IsChecked.Value)
                                    {
                                        parameterValue = "left";
                                    }
                                    else if (rbRight.IsChecked.Value)
                                    {
                                        parameterValue = "right";
                                    }
                                    else
                                    {
                                        parameterValue = "stereo";
                                    }
                                    break;
                            }
                        #endregion // END --- setAudioMode
                            break;
                    }

                    // The computed string becomes the new parameter's value, replacing whatever
                    // the source parameter held.
                    newBSParameter.ParameterValue.SetTextValue(parameterValue);

                    // Keyed by ParameterName. This is the same key PopulateFenmeTecCmd switched on
                    // above, and it need not equal the source dictionary's key.
                    copyBSCommand.Parameters.Add(newBSParameter.ParameterName, newBSParameter);

                }

                copyFenmeTecCmd.Commands.Add(copyBSCommand);

            }

            // The ref parameter lets the caller's variable point at the rebuilt command once every
            // sub-command has been copied.
            fenmeTecCmd = copyFenmeTecCmd;
        }

        /// <summary>
        /// Re-evaluates the mixing buttons after a button's value changes, so their enabled state
        /// follows the current output selection.
        /// </summary>
        private void buttonChangedValue(object sender, RoutedEventArgs e)
        {
            EnableAudioMixSelection();
        }

        /// <summary>
        /// Runs once the control is loaded, so the initial enabled state reflects values already
        /// set by UpdateUIFromFenmeTecCmd or XAML.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            EnableAudioMixSelection();
        }

        /// <summary>
        /// Enables stereo/left/right when any of these is true: cbAnalog is checked, HDMI is
        /// checked in PCM mode, or a visible S/PDIF box is checked in PCM mode. Otherwise it
        /// disables them. For example, HDMI in passthrough with the other outputs off disables all
        /// three.
        /// </summary>
        private void EnableAudioMixSelection()
        {
            bool hasMultichannelAudio = false;

            // The null checks let this run even if a change handler fires while
            // InitializeComponent is still creating controls and later-declared fields are still
            // null.
            if (cbAnalog != null)
            {
                // Only whether cbAnalog is checked counts here, not whether it is shown, so a
                // checked but collapsed cbAnalog still enables mixing.
                if (cbAnalog.IsChecked.Value)
                {
                    hasMultichannelAudio = true;
                }
            }

            if (cbHDMI != null)
            {
                if (cbHDMI.IsChecked.Value)
                {
                    if (rbHDMIPCM != null)
                    {
                        if (rbHDMIPCM.IsChecked.Value)
                        {
                            hasMultichannelAudio = true;
                        }
                    }
                }
            }

            if (cbSPDIF != null)
            {
                // IsVisible is false both for models without S/PDIF and before the control is
                // shown on screen, so S/PDIF counts only once it is actually displayed.
                if (cbSPDIF.IsVisible)
                {
                    if (cbSPDIF.IsChecked.Value)
                    {
                        if (rbSPDIFPCM != null)
                        {
                            if (rbSPDIFPCM.IsChecked.Value)
                            {
                                hasMultichannelAudio = true;
                            }
                        }
                    }
                }
            }

            if (rbStereo != null)
            {
                // Disabling changes only IsEnabled. The checked button stays checked and is still
                // what PopulateFenmeTecCmd writes as the mode.
                rbStereo.IsEnabled = hasMultichannelAudio;
            }

            if (rbLeft != null)
            {
                rbLeft.IsEnabled = hasMultichannelAudio;
            }

            if (rbRight != null)
            {
                rbRight.IsEnabled = hasMultichannelAudio;
            }
        }

        /// <summary>
        /// Selects the zone whose Tag equals zoneId, using the same search and first-item fallback
        /// as the zoneId case in UpdateUIFromFenmeTecCmd. For example, an unknown ID selects index
        /// 0.
        /// </summary>
        public void UpdateZoneIdUI(string zoneId)
        {
            int selectedIndex = 0;
            int index = 0;
            foreach (ComboBoxItem item in cbZones.Items)
            {
                if ((string)item.Tag == zoneId)
                {
                    selectedIndex = index;
                    break;
                }
                index++;
            }

            cbZones.SelectedIndex = selectedIndex;
        }
        #endregion // END --- Public Methods


    }
}
