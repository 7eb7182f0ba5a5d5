/*
 * Edits an audio zone's volume, optional fade length, and output and mixing choices. The four
 * value properties are the DataContext of the text boxes. On OK, each box's binding is pushed to
 * its source and the dialog stops at the first validation error; otherwise it asks, unless told
 * not to, whether to keep the settings for future presentations. The constructor hides one set of
 * controls or another according to features of the current FenmeTecModel, and the remaining
 * members hold no state of their own but pass straight through to the audioSettings, audioOutput
 * and audioMixing child controls.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for EditAudioZoneDlg.xaml
    /// </summary>
    public partial class EditAudioZoneDlg : Window
    {
        /// <summary>
        /// The volumes are kept as strings with no checks in this class. Errors come only from the
        /// text boxes' binding validation, which ValueIsValid reads.
        /// </summary>
        private string _audioVolume;
        public string InitialAudioVolume
        {
            get
            {
                return _audioVolume;
            }
            set
            {
                _audioVolume = value;
            }
        }
        private string _minimumVolume;
        public string MinimumVolume
        {
            get
            {
                return _minimumVolume;
            }
            set
            {
                _minimumVolume = value;
            }
        }
        private string _maximumVolume;
        public string MaximumVolume
        {
            get
            {
                return _maximumVolume;
            }
            set
            {
                _maximumVolume = value;
            }
        }
        private int _fadeLength;
        public int FadeLength
        {
            get
            {
                return _fadeLength;
            }
            set
            {
                _fadeLength = value;
            }
        }

        /// <summary>
        /// displayFadeLength defaults to false, which hides the fade label and box.
        /// </summary>
        public EditAudioZoneDlg(bool displayFadeLength = false)
        {
            InitializeComponent();

            // Each value box binds against this dialog, so typed values land in the properties
            // above.
            txtBoxInitialAudioVolume.DataContext = this;
            txtBoxMinimumVolume.DataContext = this;
            txtBoxMaximumVolume.DataContext = this;
            txtBoxFade.DataContext = this;

            if (!displayFadeLength)
            {
                // Hidden keeps the controls' layout space, unlike Collapsed, which the mixing
                // controls use below.
                lblFadeLength.Visibility = Visibility.Hidden;
                txtBoxFade.Visibility = Visibility.Hidden;
            }

            // With no current model, no feature-based hiding happens, and both the audioSettings
            // and audioOutput groups keep their starting visibility.
            if (FenmeTecModelMgr.CurrentFenmeTecModel != null)
            {
                // Models with AudioOutputControl get the per-output controls and min/max volume,
                // and lose the audioSettings group.
                if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.AudioOutputControl))
                {
                    lblAudioSettings.Visibility = Visibility.Hidden;
                    audioSettings.Visibility = Visibility.Hidden;

                    // Mixing controls are collapsed for models with ThreeOnBoardAnalogChannels and
                    // visible otherwise.
                    Visibility mixingVisibility = FenmeTecModelMgr.CurrentModelSupportsFeature(FenmeTecModel.ModelFeature.ThreeOnBoardAnalogChannels) ? Visibility.Collapsed : Visibility.Visible;

                    lblAudioMixing.Visibility = mixingVisibility;
                    audioMixing.Visibility = mixingVisibility;

                    // The early return limits the hiding below to models without
                    // AudioOutputControl.
                    return;
                }

                // Models without AudioOutputControl keep audioSettings but lose the output, mixing
                // and min/max volume controls.
                lblAudioOutput.Visibility = Visibility.Hidden;
                audioOutput.Visibility = Visibility.Hidden;
                lblAudioMixing.Visibility = Visibility.Hidden;
                audioMixing.Visibility = Visibility.Hidden;
                lblMinimumVolume.Visibility = Visibility.Hidden;
                txtBoxMinimumVolume.Visibility = Visibility.Hidden;
                lblMaximumVolume.Visibility = Visibility.Hidden;
                txtBoxMaximumVolume.Visibility = Visibility.Hidden;
            }

        }

        /// <summary>
        /// UpdateSource pushes the box's current text to its bound property now, so its validation
        /// runs even if the binding would normally wait for focus to leave. On an error the box
        /// gets focus, so the user sees which value to fix.
        /// </summary>
        private bool ValueIsValid(TextBox tb)
        {
            BindingExpression be1 = tb.GetBindingExpression(TextBox.TextProperty);
            be1.UpdateSource();
            if (Validation.GetHasError(tb))
            {
                tb.Focus();
                return false;
            }
            return true;
        }

        /// <summary>
        /// Boxes are checked in the order initial, minimum, maximum, fade. The first failure
        /// returns with the dialog still open and nothing saved.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (!ValueIsValid(txtBoxInitialAudioVolume))
            {
                return;
            }

            if (!ValueIsValid(txtBoxMinimumVolume))
            {
                return;
            }

            if (!ValueIsValid(txtBoxMaximumVolume))
            {
                return;
            }

            if (!ValueIsValid(txtBoxFade))
            {
                return;
            }

            bool dismissDialog = false;
            // With the do-not-ask preference set, the dialog closes without asking.
            if (UserPreferences.SavePropertiesDontAskAgain == true)
            {
                dismissDialog = true;
            }
            else
            {
                // Otherwise the save-scope dialog opens preset with the last SaveAllFuture choice.
                // Cancelling it leaves this dialog open and both preferences unchanged.
                SavePropertiesDlg savePropertiesDlg = new SavePropertiesDlg(BrightAuthorUtils.GetLocalizedString("ThisAndFuturePresentations"), BrightAuthorUtils.GetLocalizedString("ThisPresentation"));
                savePropertiesDlg.SaveAllFuture = UserPreferences.SavePropertiesForAllFuture;
                bool? result = savePropertiesDlg.ShowDialog();
                if (result == true)
                {
                    // Only the preferences are recorded here; this method does nothing else with
                    // the chosen scope.
                    UserPreferences.SavePropertiesForAllFuture = savePropertiesDlg.SaveAllFuture;
                    UserPreferences.SavePropertiesDontAskAgain = savePropertiesDlg.DontAskAgain;
                    dismissDialog = true;
                }
            }

            if (dismissDialog)
            {
                DialogResult = true;
            }
        }

        /// <summary>
        /// All three values come from the audioSettings control's current state.
        /// </summary>
        public void GetAudioSettings(out AudioZone.AudioOutputSelection audioOutput, out AudioZone.AudioModeSelection audioMode, out AudioZone.AudioMappingSelection audioMapping)
        {
            audioSettings.GetAudioSettingsFromDlg(out audioOutput, out audioMode, out audioMapping);
        }

        /// <summary>
        /// Hands the three selections to the audioSettings control; nothing is stored in this
        /// dialog.
        /// </summary>
        public void SetAudioSettings(AudioZone.AudioOutputSelection audioOutput, AudioZone.AudioModeSelection audioMode, AudioZone.AudioMappingSelection audioMapping)
        {
            audioSettings.SetAudioCBVisibility(audioOutput, audioMode, audioMapping);
        }

        /// <summary>
        /// This and the following output properties read and write the audioOutput control
        /// directly. A value set before ShowDialog is what the control shows, and the value read
        /// afterwards is whatever the control holds at that moment.
        /// </summary>
        public AudioZone.AudioOutputType AnalogOutput
        {
            get { return audioOutput.AnalogOutput; }
            set { audioOutput.AnalogOutput = value; }
        }

        public AudioZone.AudioOutputType Analog2Output
        {
            get { return audioOutput.Analog2Output; }
            set { audioOutput.Analog2Output = value; }
        }

        public AudioZone.AudioOutputType Analog3Output
        {
            get { return audioOutput.Analog3Output; }
            set { audioOutput.Analog3Output = value; }
        }

        public AudioZone.AudioOutputType HDMIOutput
        {
            get { return audioOutput.HDMIOutput; }
            set { audioOutput.HDMIOutput = value; }
        }

        public AudioZone.AudioOutputType SPDIFOutput
        {
            get { return audioOutput.SPDIFOutput; }
            set { audioOutput.SPDIFOutput = value; }
        }

        public AudioZone.AudioOutputType USBOutput
        {
            get { return audioOutput.USBOutput; }
            set { audioOutput.USBOutput = value; }
        }

        public AudioZone.AudioOutputType USBOutputA
        {
            get { return audioOutput.USBOutputA; }
            set { audioOutput.USBOutputA = value; }
        }

        public AudioZone.AudioOutputType USBOutputB
        {
            get { return audioOutput.USBOutputB; }
            set { audioOutput.USBOutputB = value; }
        }

        public AudioZone.AudioOutputType USBOutputC
        {
            get { return audioOutput.USBOutputC; }
            set { audioOutput.USBOutputC = value; }
        }

        public AudioZone.AudioOutputType USBOutputD
        {
            get { return audioOutput.USBOutputD; }
            set { audioOutput.USBOutputD = value; }
        }

        public AudioZone.AudioOutputType USBOutputTypeA
        {
            get { return audioOutput.USBOutputTypeA; }
            set { audioOutput.USBOutputTypeA = value; }
        }

        public AudioZone.AudioOutputType USBOutputTypeC
        {
            get { return audioOutput.USBOutputTypeC; }
            set { audioOutput.USBOutputTypeC = value; }
        }

        public AudioZone.AudioOutputType USBOutput700_1
        {
            get { return audioOutput.USBOutput700_1; }
            set { audioOutput.USBOutput700_1 = value; }
        }

        public AudioZone.AudioOutputType USBOutput700_2
        {
            get { return audioOutput.USBOutput700_2; }
            set { audioOutput.USBOutput700_2 = value; }
        }

        public AudioZone.AudioOutputType USBOutput700_3
        {
            get { return audioOutput.USBOutput700_3; }
            set { audioOutput.USBOutput700_3 = value; }
        }


        public AudioZone.AudioOutputType USBOutput700_4
        {
            get { return audioOutput.USBOutput700_4; }
            set { audioOutput.USBOutput700_4 = value; }
        }

        public AudioZone.AudioOutputType USBOutput700_5
        {
            get { return audioOutput.USBOutput700_5; }
            set { audioOutput.USBOutput700_5 = value; }
        }

        public AudioZone.AudioOutputType USBOutput700_6
        {
            get { return audioOutput.USBOutput700_6; }
            set { audioOutput.USBOutput700_6 = value; }
        }

        public AudioZone.AudioOutputType USBOutput700_7
        {
            get { return audioOutput.USBOutput700_7; }
            set { audioOutput.USBOutput700_7 = value; }
        }

        /// <summary>
        /// Passes through to audioMixing, even when the constructor has collapsed or hidden that
        /// control.
        /// </summary>
        public AudioZone.AudioMixMode AudioMixMode
        {
            get { return audioMixing.AudioMixMode; }
            set { audioMixing.AudioMixMode = value; }
        }

    }

}
