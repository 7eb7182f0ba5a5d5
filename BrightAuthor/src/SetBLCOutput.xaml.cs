/*
 * A WPF panel that edits a lighting-controller output command. UpdateUIFromFenmeTecCmd copies each
 * parameter of a FenmeTecCmd into combo boxes, check boxes and text boxes, and PopulateFenmeTecCmd
 * builds a new FenmeTecCmd from those controls. The controller index comes from the usage passed
 * at load time and is kept in _controllerIndex until save, so loading must come first or the saved
 * index stays 0. The chosen effect, from load or from the effect combo box, decides which groups
 * of settings are visible, and the transition mode decides whether the off-time row is visible.
 * Combo box items carry the saved parameter text in their Tag.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    public partial class SetBLCOutput : UserControl
    {
        /// <summary>
        /// Set only from the usage argument of UpdateUIFromFenmeTecCmd and written out as text for
        /// the controllerIndex parameter on save; the controllerIndex value stored in the command
        /// itself is never read back.
        /// </summary>
        private int _controllerIndex;

        /// <summary>
        /// Which of the three BLC400 controllers the panel sets (controller index 0 to 2).
        /// </summary>
        public enum SetBLCOutputUsage
        {
            /// <summary>
            /// UpdateUIFromFenmeTecCmd casts the member straight to int, so reordering or inserting
            /// members would change which controller index gets saved.
            /// </summary>
            BLC400Usage0,
            BLC400Usage1,
            BLC400Usage2
        }

        public SetBLCOutput()
        {
            // InitializeComponent can raise the SelectionChanged handlers before the named
            // controls are assigned, which is why those handlers check for null controls.
            InitializeComponent();
        }

        /// <summary>
        /// Walks every parameter of every command and sets the matching control; unknown keys,
        /// including controllerIndex, are skipped, and a control whose key is absent keeps its
        /// current state. Empty text in a text field falls back to a default for that field.
        /// Visibilities are set once at the end from the last effect seen; with no effect
        /// parameter, effect stays empty and the intensity layout is shown.
        /// </summary>
        public void UpdateUIFromFenmeTecCmd(SetBLCOutputUsage usage, FenmeTecCmd fenmeTecCmd)
        {
            // An empty command returns early, leaving the controls, the visibilities and
            // _controllerIndex as they were.
            if (fenmeTecCmd.Commands.Count == 0)
            {
                return;
            }

            // One selection variable is shared by every combo box case, and each case resets it to
            // 0 before mapping its own value.
            int comboSelectedIndex = 0;
            string effect = string.Empty;

            _controllerIndex = (int)usage;

            foreach (BSCommand command in fenmeTecCmd.Commands)
            {
                foreach (KeyValuePair<string, BSParameter> kvp in command.Parameters)
                {
                    string key = kvp.Key;
                    string parameterValue = kvp.Value.ParameterValue.GetValue();

                    switch (key)
                    {
                        case "effect":
                            comboSelectedIndex = 0;
                            // Finds the position of the item whose Tag equals the stored text,
                            // falling back to the first item when none matches; for example, if
                            // the third item's Tag is breathe, a stored breathe selects index 2.
                            int index = 0;
                            foreach (ComboBoxItem item in cbEffects.Items)
                            {
                                if ((string)item.Tag == parameterValue)
                                {
                                    comboSelectedIndex = index;
                                    break;
                                }

                                index++;
                            }

                            cbEffects.SelectedIndex = comboSelectedIndex;
                            // Setting SelectedIndex raises cbEffects_SelectionChanged only when
                            // the index actually changes, so the effect is remembered and
                            // UpdateVisibilities is called explicitly after the loop.
                            effect = parameterValue;
                            break;
                        case "channels":
                            // for some reason Version 1 data can have a channels value of empty - probably an error somewhere so check for that
                            if (parameterValue == string.Empty)
                            {
                                parameterValue = "15";
                            }

                            // The value is a bit mask with 1 for A, 2 for B, 4 for C and 8 for D.
                            // For example, 5 checks A and C, and the fallback of 15 checks all
                            // four.
                            int channels = Convert.ToInt16(parameterValue);

                            cbA.IsChecked = ((channels & 1) == 1);
                            cbB.IsChecked = ((channels & 2) == 2);
                            cbC.IsChecked = ((channels & 4) == 4);
                            cbD.IsChecked = ((channels & 8) == 8);
                            break;
                        case "time":
                            // The defaults for empty text are: time 0, intensity 100, minimum
                            // intensity 0, maximum intensity 100, on time 500 and off time 50.
                            if (parameterValue == string.Empty)
                            {
                                txtBoxTime.Text = "0";
                            }
                            else
                            {
                                txtBoxTime.Text = parameterValue;
                            }
                            break;
                        case "intensity":
                            if (parameterValue == string.Empty)
                            {
                                txtBoxIntensity.Text = "100";
                            }
                            else
                            {
                                txtBoxIntensity.Text = parameterValue;
                            }
                            break;
                        case "blinkRate":
                            comboSelectedIndex = 0;
                            // The stored rate is mapped to a fixed position: fast 0, medium 1,
                            // slow 2, and any other text 0. Saving writes back the selected item's
                            // Tag, so each item's Tag must equal the text mapped to its position
                            // here for the value to survive a round trip.
                            switch (parameterValue)
                            {
                                case "medium":
                                    comboSelectedIndex = 1;
                                    break;
                                case "slow":
                                    comboSelectedIndex = 2;
                                    break;
                                case "fast":
                                    comboSelectedIndex = 0;
                                    break;
                                default:
                                    comboSelectedIndex = 0;
                                    break;
                            }

                            cbBlinkRate.SelectedIndex = comboSelectedIndex;
                            break;
                        case "minimumIntensity":
                            if (parameterValue == string.Empty)
                            {
                                txtBoxMinimumIntensity.Text = "0";
                            }
                            else
                            {
                                txtBoxMinimumIntensity.Text = parameterValue;
                            }
                            break;
                        case "maximumIntensity":
                            if (parameterValue == string.Empty)
                            {
                                txtBoxMaximumIntensity.Text = "100";
                            }
                            else
                            {
                                txtBoxMaximumIntensity.Text = parameterValue;
                            }
                            break;
                        case "lightOnTime":
                            if (parameterValue == string.Empty)
                            {
                                txtBoxOnTime.Text = "500";
                            }
                            else
                            {
                                txtBoxOnTime.Text = parameterValue;
                            }
                            break;
                        case "lightOffTime":
                            if (parameterValue == string.Empty)
                            {
                                txtBoxOffTime.Text = "50";
                            }
                            else
                            {
                                txtBoxOffTime.Text = parameterValue;
                            }
                            break;
                        case "transitionMode":
                            comboSelectedIndex = 0;
                            // The mapping is hard 0, smoothOff 1, smoothFull 2, smoothOverlap 3,
                            // and anything else 0. Changing the index raises
                            // cbTransitionMode_SelectionChanged, which updates the off-time row.
                            switch (parameterValue)
                            {
                                case "smoothOff":
                                    comboSelectedIndex = 1;
                                    break;
                                case "smoothFull":
                                    comboSelectedIndex = 2;
                                    break;
                                case "smoothOverlap":
                                    comboSelectedIndex = 3;
                                    break;
                                case "hard":
                                    comboSelectedIndex = 0;
                                    break;
                                default:
                                    comboSelectedIndex = 0;
                                    break;
                            }

                            cbTransitionMode.SelectedIndex = comboSelectedIndex;
                            break;
                        case "playbackMode":
                            comboSelectedIndex = 0;
                            // The mapping is loop 0, backAndForth 1, playOnce 2, random 3, and
                            // anything else 0, so the combo items must stay in that order with
                            // matching Tags.
                            switch (parameterValue)
                            {
                                case "backAndForth":
                                    comboSelectedIndex = 1;
                                    break;
                                case "playOnce":
                                    comboSelectedIndex = 2;
                                    break;
                                case "random":
                                    comboSelectedIndex = 3;
                                    break;
                                case "loop":
                                    comboSelectedIndex = 0;
                                    break;
                                default:
                                    comboSelectedIndex = 0;
                                    break;
                            }

                            cbPlaybackMode.SelectedIndex = comboSelectedIndex;
                            break;
                    }
                }
            }

            // This covers the case where the effect index did not change and so no
            // SelectionChanged event fired.
            UpdateVisibilities(effect);
        }

        /// <summary>
        /// Chooses the visible groups for an effect. Breathe shows the breathe and time groups,
        /// blink only the blink group, strobe only the time group, and marquee only the marquee
        /// group. Intensity, empty or any other text shows the intensity and time groups.
        /// </summary>
        private void UpdateVisibilities(string effect)
        {
            // can be called from within InitializeComponent() - if so, return
            if (spIntensity == null)
            {
                return;
            }
            switch (effect)
            {
                case "breathe":
                    SetVisibilities(false, false, true, true, false);
                    break;

                case "blink":
                    SetVisibilities(false, true, false, false, false);
                    break;

                case "strobe":
                    SetVisibilities(false, false, false, true, false);
                    break;

                case "marquee":
                    SetVisibilities(false, false, false, false, true);
                    break;

                case "intensity":
                default:
                    SetVisibilities(true, false, false, true, false);
                    break;
            }
        }

        /// <summary>
        /// Hidden groups are Collapsed rather than Hidden, so they take no layout space and the
        /// visible groups close up.
        /// </summary>
        private void SetVisibilities(bool showIntensitySP, bool showBlinkSP, bool showBreathe, bool showTime, bool showMarquee)
        {
            spIntensity.Visibility = showIntensitySP ? Visibility.Visible : Visibility.Collapsed;
            spBlink.Visibility = showBlinkSP ? Visibility.Visible : Visibility.Collapsed;
            spBreathe.Visibility = showBreathe ? Visibility.Visible : Visibility.Collapsed;
            spTime.Visibility = showTime ? Visibility.Visible : Visibility.Collapsed;
            spMarquee.Visibility = showMarquee ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// An index of -1 means nothing is selected and leaves the visibilities unchanged;
        /// otherwise the item's Tag is passed as the effect text that UpdateVisibilities matches.
        /// </summary>
        private void cbEffects_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int index = cbEffects.SelectedIndex;
            if (index >= 0)
            {
                ComboBoxItem item = (ComboBoxItem)cbEffects.Items[index];
                UpdateVisibilities((string)item.Tag);
            }
        }

        /// <summary>
        /// Builds a fresh command with the same name, label, commands, parameter names and
        /// validation rules as the input, and sets CustomUI and DataEntered to true. Known
        /// parameters are filled from the controls; for any other parameter no value is copied from
        /// the input. The first parse, validation or range message is returned, and the ref
        /// argument stays unchanged. On success the ref argument is replaced and an empty string is
        /// returned.
        /// </summary>
        public string PopulateFenmeTecCmd(ref FenmeTecCmd fenmeTecCmd)
        {
            string btsMessage = string.Empty;
            ComboBoxItem item = null;


            FenmeTecCmd updatedFenmeTecCmd = new FenmeTecCmd();
            updatedFenmeTecCmd.Name = fenmeTecCmd.Name;
            updatedFenmeTecCmd.CustomUI = true;
            updatedFenmeTecCmd.Label = fenmeTecCmd.Label;
            updatedFenmeTecCmd.DataEntered = true;

            // These flags record that each intensity parameter was present and passed validation,
            // so the range check after the loop runs only for the fields the command actually has.
            bool minimumIntensityEntered = false;
            bool maximumIntensityEntered = false;
            foreach (BSCommand cmd in fenmeTecCmd.Commands)
            {
                BSCommand updatedCommand = new BSCommand();
                string commandName = cmd.Name;
                updatedCommand.Name = commandName;
                foreach (KeyValuePair<string, BSParameter> kvp in cmd.Parameters)
                {
                    BSParameter parameter = kvp.Value;

                    // copy over everthing
                    BSParameter updatedParameter = new BSParameter();
                    updatedParameter.ParameterName = parameter.ParameterName;
                    updatedParameter.ValidationRule = parameter.ValidationRule;

                    // special handling required for the following parameters
                    switch (parameter.ParameterName)
                    {
                        case "controllerIndex":
                            // The index comes from the usage given at load time, not from the
                            // stored parameter, so the same command data can be retargeted to
                            // another controller.
                            string valueText = _controllerIndex.ToString();
                            updatedParameter.ParameterValue.SetTextValue(valueText);
                            break;
                        case "effect":
                            // The saved effect is the selected item's Tag, the same text that
                            // UpdateUIFromFenmeTecCmd matches when loading.
                            item = (ComboBoxItem)cbEffects.Items[cbEffects.SelectedIndex];
                            updatedParameter.ParameterValue.SetTextValue((string)item.Tag);
                            break;
                        case "channels":
                            // Rebuilds the mask that was read at load: A adds 1, B adds 2, C adds
                            // 4 and D adds 8, so checking A and D gives 9.
                            int channels = 0;
                            if ((bool)cbA.IsChecked)
                            {
                                channels++;
                            }
                            if ((bool)cbB.IsChecked)
                            {
                                channels += 2;
                            }
                            if ((bool)cbC.IsChecked)
                            {
                                channels += 4;
                            }
                            if ((bool)cbD.IsChecked)
                            {
                                channels += 8;
                            }

                            updatedParameter.ParameterValue.SetTextValue(channels.ToString());
                            break;
                        case "time":
                            // Returning the first message ends the build at once, before the ref
                            // argument is assigned, so the caller keeps its original command.
                            btsMessage = SetTextParameter(updatedParameter, txtBoxTime);
                            if (btsMessage != string.Empty)
                            {
                                return btsMessage;
                            }
                            break;
                        case "intensity":
                            btsMessage = SetTextParameter(updatedParameter, txtBoxIntensity);
                            if (btsMessage != string.Empty)
                            {
                                return btsMessage;
                            }
                            break;
                        case "blinkRate":
                            item = (ComboBoxItem)cbBlinkRate.Items[cbBlinkRate.SelectedIndex];
                            updatedParameter.ParameterValue.SetTextValue((string)item.Tag);
                            break;
                        case "minimumIntensity":
                            btsMessage = SetTextParameter(updatedParameter, txtBoxMinimumIntensity);
                            if (btsMessage != string.Empty)
                            {
                                return btsMessage;
                            }
                            // Reached only when validation succeeded, because a failure has
                            // already returned.
                            minimumIntensityEntered = true;
                            break;
                        case "maximumIntensity":
                            btsMessage = SetTextParameter(updatedParameter, txtBoxMaximumIntensity);
                            if (btsMessage != string.Empty)
                            {
                                return btsMessage;
                            }
                            maximumIntensityEntered = true;
                            break;
                        case "lightOnTime":
                            btsMessage = SetTextParameter(updatedParameter, txtBoxOnTime);
                            if (btsMessage != string.Empty)
                            {
                                return btsMessage;
                            }
                            break;
                        case "lightOffTime":
                            btsMessage = SetTextParameter(updatedParameter, txtBoxOffTime);
                            if (btsMessage != string.Empty)
                            {
                                return btsMessage;
                            }
                            break;
                        case "transitionMode":
                            item = (ComboBoxItem)cbTransitionMode.Items[cbTransitionMode.SelectedIndex];
                            updatedParameter.ParameterValue.SetTextValue((string)item.Tag);
                            break;
                        case "playbackMode":
                            item = (ComboBoxItem)cbPlaybackMode.Items[cbPlaybackMode.SelectedIndex];
                            updatedParameter.ParameterValue.SetTextValue((string)item.Tag);
                            break;
                    }

                    updatedCommand.Parameters.Add(updatedParameter.ParameterName, updatedParameter);
                }

                updatedFenmeTecCmd.Commands.Add(updatedCommand);
            }

            // verify maximimum Intensity >= minimumIntensity
            if (maximumIntensityEntered == true)
            {
                // Runs only after every parameter has passed validation. A scratch BSParameter
                // receives the text so that IsTextOnlyParameter can show it is a plain value
                // before the text box text is converted to an int. For example, a maximum of 120
                // returns the MaximumIntensityValue message, and a maximum of 80 with a minimum of
                // 90 returns the MaximumMinimumIntensity message.
                BSParameter updatedParameter = new BSParameter();
                btsMessage = SetTextParameter(updatedParameter, txtBoxMaximumIntensity);
                string valueText;
                if (updatedParameter.ParameterValue.IsTextOnlyParameter(out valueText))
                {
                    int maximumIntensity = System.Convert.ToInt32(txtBoxMaximumIntensity.Text);
                    if (maximumIntensity > 100)
                    {
                        btsMessage = "Maximum intensity must be less than or equal to 100.";
                        // The caller receives the localized resource text, not the English text in
                        // btsMessage.
                        return BrightAuthorUtils.GetLocalizedString("MaximumIntensityValue");
                    }
                    if (minimumIntensityEntered == true)
                    {
                        updatedParameter = new BSParameter();
                        btsMessage = SetTextParameter(updatedParameter, txtBoxMinimumIntensity);
                        if (updatedParameter.ParameterValue.IsTextOnlyParameter(out valueText))
                        {
                            int minimumIntensity = System.Convert.ToInt32(txtBoxMinimumIntensity.Text);
                            // Equal values pass: a minimum of 50 with a maximum of 50 is accepted.
                            if (minimumIntensity > maximumIntensity)
                            {
                                btsMessage = "Maximum intensity must be greater than or equal to minimum intensity.";
                                return BrightAuthorUtils.GetLocalizedString("MaximumMinimumIntensity");
                            }
                        }
                    }
                }
            }

            // Only reached when every check has passed, so the caller's command is replaced only
            // on success.
            fenmeTecCmd = updatedFenmeTecCmd;

            return string.Empty;
        }

        /// <summary>
        /// Stores the text box contents in the parameter and then validates them. A SetValue
        /// message is returned without running Validate, so an empty result means both steps
        /// succeeded.
        /// </summary>
        private string SetTextParameter(BSParameter setBLCOutputParameter, System.Windows.Controls.TextBox txtBox)
        {
            string returnValue = string.Empty;
            returnValue = setBLCOutputParameter.ParameterValue.SetValue(txtBox.Text);
            if (returnValue != string.Empty)
            {
                return returnValue;
            }

            // validate returns an empty string on success, a failure message on failure
            returnValue = setBLCOutputParameter.Validate();

            return returnValue;
        }

        private void cbTransitionMode_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // this is called from InitializeComponent, so it's possible for this to be called
            // before the page is completely initialized - dont' do anything in this case
            if (cbTransitionMode == null)
            {
                return;
            }

            // make sure an item has been selected
            if (cbTransitionMode.SelectedIndex >= 0)
            {
                // The Tag of the selected item holds the transition-mode text, the same values
                // that UpdateUIFromFenmeTecCmd maps.
                string transitionMode = (string)((ComboBoxItem)cbTransitionMode.Items[cbTransitionMode.SelectedIndex]).Tag;
                SetMarqueeOffTimeVisibility(transitionMode);
            }
        }

        /// <summary>
        /// Shows the off-time row for hard and smoothOff and collapses it for smoothFull,
        /// smoothOverlap or any other text.
        /// </summary>
        private void SetMarqueeOffTimeVisibility(string transitionMode)
        {
            if (transitionMode == "hard" || transitionMode == "smoothOff")
            {
                spTimeOff.Visibility = Visibility.Visible;
            }
            else
            {
                spTimeOff.Visibility = Visibility.Collapsed;
            }
        }
    }
}
