/*
 * Edits the settings of a video-or-images zone in a WPF window. The constructor shows or hides
 * controls from its three flags and from the current FenmeTecModel's supported features. It also
 * makes this window the DataContext of the eight text boxes, so their bindings resolve against its
 * string properties. When OK is clicked, each box is validated in a fixed order, then the
 * save-properties preference is read or asked for, and only then is DialogResult set. Combo-box
 * properties translate between strings and item Tags, and the audio properties forward to child
 * audio controls without keeping any state here.
 */
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    public partial class EditVideoImagesZoneDlg : Window
    {
        #region properties
        /// <summary>
        /// Values are held as strings; whether the text is acceptable is decided by the text boxes'
        /// binding validation, which ValueIsValid reads, not by these fields or their setters.
        /// </summary>
        private string _videoVolume;
		private string _audioVolume;
		private string _minimumVolume;
		private string _maximumVolume;
        private string _brightness;
        private string _contrast;
        private string _saturation;
        private string _hue;
        #endregion
        /// <summary>
        /// showImageMode false collapses the image-mode label and combo, enableViewMode sets
        /// whether the view-mode combo can be used, and displayMaxContentResolution true shows the
        /// two resolution text blocks.
        /// </summary>
        public EditVideoImagesZoneDlg(bool showImageMode, bool enableViewMode, bool displayMaxContentResolution)
        {
            InitializeComponent();
            
            if (!showImageMode)
            {
                lblImageMode.Visibility = Visibility.Collapsed;
                cbImageMode.Visibility = Visibility.Collapsed;
            }

            cbViewMode.IsEnabled = enableViewMode;

            // Each text box gets this window as its own DataContext, so every binding resolves
            // against the window's properties rather than against an inherited context.
            txtBoxInitialVideoVolume.DataContext = this;
			txtBoxInitialAudioVolume.DataContext = this;
			txtBoxMinimumVolume.DataContext = this;
			txtBoxMaximumVolume.DataContext = this;
            txtBoxBrightness.DataContext = this;
            txtBoxContrast.DataContext = this;
            txtBoxSaturation.DataContext = this;
            txtBoxHue.DataContext = this;

            // With no current model, none of the feature-dependent changes below run, and the live
            // video group and all audio controls keep whatever visibility the XAML gives them.
            if (FenmeTecModelMgr.CurrentFenmeTecModel != null)
            {
                // The live video group is only ever made visible here, never hidden, so a model
                // without the feature leaves it at its XAML default.
                if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.LiveVideoModule))
                    gbLiveVideo.Visibility = Visibility.Visible;
               
				// When audio output control is supported, the audioSettings panel is hidden in
				// favour of audioOutput; otherwise the output, mixing and minimum/maximum volume
				// controls are all hidden instead.
				if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.AudioOutputControl))
				{
					lblAudioSettings.Visibility = Visibility.Collapsed;
					audioSettings.Visibility = Visibility.Collapsed;

					// For example, a model reporting both AudioOutputControl and
					// ThreeOnBoardAnalogChannels gets Collapsed here, so the mixing label and
					// control disappear together; without three analog channels they are shown.
					Visibility audioMixingVisibility = (FenmeTecModelMgr.CurrentModelSupportsFeature(FenmeTecModel.ModelFeature.ThreeOnBoardAnalogChannels) ? Visibility.Collapsed : Visibility.Visible);
					lblAudioMixing.Visibility = audioMixingVisibility;
					audioMixing.Visibility = audioMixingVisibility;
				
				}
				else
				{
					lblAudioOutput.Visibility = Visibility.Collapsed;
					audioOutput.Visibility = Visibility.Collapsed;

					lblAudioMixing.Visibility = Visibility.Collapsed;
					audioMixing.Visibility = Visibility.Collapsed;

					// Hiding these boxes does not exempt them from the OK checks, which still
					// validate txtBoxMinimumVolume and txtBoxMaximumVolume.
					lblMinimumVolume.Visibility = Visibility.Collapsed;
					txtBoxMinimumVolume.Visibility = Visibility.Collapsed;

					lblMaximumVolume.Visibility = Visibility.Collapsed;
					txtBoxMaximumVolume.Visibility = Visibility.Collapsed;
				}
			}

            if (displayMaxContentResolution)
            {
                tbLayoutZoneResolution.Visibility = Visibility.Visible;
                tbMaxContentResolution.Visibility = Visibility.Visible;
            }
		}
        #region assorted
        /// <summary>
        /// Has the same effect as passing enableViewMode false to the constructor, but can be
        /// called after the window exists.
        /// </summary>
        public void DisableViewMode()
        {
            this.cbViewMode.IsEnabled = false;
        }
		#endregion
        #region Validation
        /// <summary>
        /// Requires a binding on tb's Text, because GetBindingExpression returns null otherwise.
        /// UpdateSource pushes the current text to the source now, whatever the binding's update
        /// trigger is, so the error state read next reflects what is typed. On error the box takes
        /// focus so the user sees which field failed.
        /// </summary>
        private bool ValueIsValid(TextBox tb)
        {
            tb.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            if (Validation.GetHasError(tb))
            {
                tb.Focus();
                return false;
            }
            return true;
        }
        
        #endregion
        #region Events
        /// <summary>
        /// The boxes are checked in the order written, and the first failure returns at once. The
        /// window stays open, and the boxes after the failing one are not pushed to their sources
        /// on this click.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (!ValueIsValid(txtBoxInitialVideoVolume))
                return;
            if (!ValueIsValid(txtBoxInitialAudioVolume))
                return;
            if (!ValueIsValid(txtBoxMinimumVolume))
                return;
            if (!ValueIsValid(txtBoxMaximumVolume))
                return;
            if (!ValueIsValid(txtBoxBrightness))
                return;
            if (!ValueIsValid(txtBoxContrast))
                return;
            if (!ValueIsValid(txtBoxSaturation))
                return;
            if (!ValueIsValid(txtBoxHue))
                return;

            // If the don't-ask-again preference is set, saving proceeds with no prompt. Otherwise
            // SavePropertiesDlg is shown with two localized choices and starts from the stored
            // all-future choice. Only a true result stores both choices back into UserPreferences.
            bool proceedWithSave = false;
            if (UserPreferences.SavePropertiesDontAskAgain)
                proceedWithSave = true;
            else
            {
                SavePropertiesDlg dlg = new SavePropertiesDlg(BrightAuthorUtils.GetLocalizedString("ThisAndFuturePresentations"),
                    BrightAuthorUtils.GetLocalizedString("ThisPresentation"));
                dlg.SaveAllFuture = UserPreferences.SavePropertiesForAllFuture;
                // If the user cancels here, the preferences stay unchanged, DialogResult is not
                // set and this window stays open with the validated values already pushed.
                if (dlg.ShowDialog() == true)
                {
                    UserPreferences.SavePropertiesForAllFuture = dlg.SaveAllFuture;
                    UserPreferences.SavePropertiesDontAskAgain = dlg.DontAskAgain;
                    proceedWithSave = true;
                }
            }

            // Setting DialogResult to true closes the window and makes its ShowDialog return true.
            if (proceedWithSave)
                this.DialogResult = true;
        }
		#endregion

		#region exposed to client
		/// <summary>
		/// These setters only store the value and raise no change notification.
		/// </summary>
		public string InitialVideoVolume
        {
            get { return _videoVolume; }
            set { _videoVolume = value; }
        }

		public string InitialAudioVolume
		{
			get { return _audioVolume; }
			set { _audioVolume = value; }
		}

		public string MinimumVolume
		{
			get { return _minimumVolume; }
			set { _minimumVolume = value; }
		}

		public string MaximumVolume
		{
			get { return _maximumVolume; }
			set { _maximumVolume = value; }
		}

		public string Brightness
        {
            get { return _brightness; }
            set { _brightness = value; }
        }

        public string Contrast
        {
            get { return _contrast; }
            set { _contrast = value; }
        }

        public string Saturation
        {
            get { return _saturation; }
            set { _saturation = value; }
        }

        public string Hue
        {
            get { return _hue; }
            set { _hue = value; }
        }

        /// <summary>
        /// A SelectedIndex of -1 (nothing selected) is read as the first item, so the result is
        /// item 0's Tag. The cast requires every item to be a ComboBoxItem with a string or null
        /// Tag, and an empty combo box makes the indexer throw.
        /// </summary>
        private string GetCBValue(ComboBox cb)
        {
            int index = cb.SelectedIndex;
            if (index < 0)
                index = 0;

            ComboBoxItem cbi = (ComboBoxItem)cb.Items[index];
            return (string)cbi.Tag;
        }

        /// <summary>
        /// Scans for the first item whose Tag equals value by string equality, so with duplicate
        /// tags the first one wins. Any value not found falls back to index 0. For example, with
        /// tags "a", "b", "c", the value "c" selects index 2 and "x" selects index 0.
        /// </summary>
        private void SetCBValue(ComboBox cb, string value)
        {
            int selectedIndex = 0;
            int i = 0;
            foreach(ComboBoxItem cbi in cb.Items)
            {
                string cbValue = (string)cbi.Tag;
                if(cbValue == value)
                {
                    selectedIndex = i;
                    break;
                }
                i++;
            }
            cb.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// Round-trips through item Tags, so the value passed in and the value read back are Tag
        /// strings, not displayed labels.
        /// </summary>
        public string LiveVideoInput
        {
            set
            {
                SetCBValue(this.cbLiveVideoInput, value);
            }
            get
            {
                return GetCBValue(this.cbLiveVideoInput);
            }
        }

        /// <summary>
        /// Unlike the other combo-box properties, this goes through the combo box's Text rather
        /// than an item Tag, so the value is the visible label.
        /// </summary>
        public string LiveVideoStandard
        {
            set
            {
                this.cbLiveVideoStandard.Text = value;
            }
            get
            {
                return this.cbLiveVideoStandard.Text;
            }
        }

        public string ViewMode
        {
            set
            {
                SetCBValue(this.cbViewMode, value);
            }
            get
            {
                return GetCBValue(this.cbViewMode);
            }
        }

        /// <summary>
        /// The image-mode combo stays usable through this property even when showImageMode
        /// collapsed it, because collapsing only hides the control.
        /// </summary>
        public string ImageMode
        {
            set
            {
                SetCBValue(this.cbImageMode, value);
            }
            get
            {
                return GetCBValue(this.cbImageMode);
            }
        }

		/// <summary>
		/// Reads all three selections from the audioSettings control, which the constructor
		/// collapses when the model supports AudioOutputControl.
		/// </summary>
		public void GetAudioSettings(out AudioZone.AudioOutputSelection audioOutput, out AudioZone.AudioModeSelection audioMode,
			out AudioZone.AudioMappingSelection audioMapping)
		{
			this.audioSettings.GetAudioSettingsFromDlg(out audioOutput, out audioMode, out audioMapping);
		}

		/// <summary>
		/// Forwards the three selections to the audioSettings control's SetAudioCBVisibility.
		/// </summary>
		public void SetAudioSettings(AudioZone.AudioOutputSelection audioOutput, AudioZone.AudioModeSelection audioMode,
			AudioZone.AudioMappingSelection audioMapping)
		{
			this.audioSettings.SetAudioCBVisibility(audioOutput, audioMode, audioMapping);
		}

		/// <summary>
		/// This and the output properties below keep no copy here. Each read returns what the
		/// audioOutput control currently holds, even when the constructor has collapsed that
		/// control.
		/// </summary>
		public AudioZone.AudioOutputType AnalogOutput
		{
			set
			{
				this.audioOutput.AnalogOutput = value;
			}
			get
			{
				return this.audioOutput.AnalogOutput;
			}
		}

		public AudioZone.AudioOutputType Analog2Output
		{
			set
			{
				this.audioOutput.Analog2Output = value;
			}
			get
			{
				return this.audioOutput.Analog2Output;
			}
		}

		public AudioZone.AudioOutputType Analog3Output
		{
			set
			{
				this.audioOutput.Analog3Output = value;
			}
			get
			{
				return this.audioOutput.Analog3Output;
			}
		}

		public AudioZone.AudioOutputType HDMIOutput
		{
			set
			{
				this.audioOutput.HDMIOutput = value;
			}
			get
			{
				return this.audioOutput.HDMIOutput;
			}
		}

		public AudioZone.AudioOutputType SPDIFOutput
		{
			set
			{
				this.audioOutput.SPDIFOutput = value;
			}
			get
			{
				return this.audioOutput.SPDIFOutput;
			}
		}

		public AudioZone.AudioOutputType USBOutput
		{
			set
			{
				this.audioOutput.USBOutput = value;
			}
			get
			{
				return this.audioOutput.USBOutput;
			}
		}

		public AudioZone.AudioOutputType USBOutputA
		{
			set
			{
				this.audioOutput.USBOutputA = value;
			}
			get
			{
				return this.audioOutput.USBOutputA;
			}
		}

		public AudioZone.AudioOutputType USBOutputB
		{
			set
			{
				this.audioOutput.USBOutputB = value;
			}
			get
			{
				return this.audioOutput.USBOutputB;
			}
		}

		public AudioZone.AudioOutputType USBOutputC
		{
			set
			{
				this.audioOutput.USBOutputC = value;
			}
			get
			{
				return this.audioOutput.USBOutputC;
			}
		}

		public AudioZone.AudioOutputType USBOutputD
		{
			set
			{
				this.audioOutput.USBOutputD = value;
			}
			get
			{
				return this.audioOutput.USBOutputD;
			}
		}

		public AudioZone.AudioOutputType USBOutputTypeA
		{
			set
			{
				this.audioOutput.USBOutputTypeA = value;
			}
			get
			{
				return this.audioOutput.USBOutputTypeA;
			}
		}

		public AudioZone.AudioOutputType USBOutputTypeC
		{
			set
			{
				this.audioOutput.USBOutputTypeC = value;
			}
			get
			{
				return this.audioOutput.USBOutputTypeC;
			}
		}

		public AudioZone.AudioOutputType USBOutput700_1
		{
			set
			{
				this.audioOutput.USBOutput700_1 = value;
			}
			get
			{
				return this.audioOutput.USBOutput700_1;
			}
		}

		public AudioZone.AudioOutputType USBOutput700_2
		{
			set
			{
				this.audioOutput.USBOutput700_2 = value;
			}
			get
			{
				return this.audioOutput.USBOutput700_2;
			}
		}

		public AudioZone.AudioOutputType USBOutput700_3
		{
			set
			{
				this.audioOutput.USBOutput700_3 = value;
			}
			get
			{
				return this.audioOutput.USBOutput700_3;
			}
		}

		public AudioZone.AudioOutputType USBOutput700_4
		{
			set
			{
				this.audioOutput.USBOutput700_4 = value;
			}
			get
			{
				return this.audioOutput.USBOutput700_4;
			}
		}

		public AudioZone.AudioOutputType USBOutput700_5
		{
			set
			{
				this.audioOutput.USBOutput700_5 = value;
			}
			get
			{
				return this.audioOutput.USBOutput700_5;
			}
		}

		public AudioZone.AudioOutputType USBOutput700_6
		{
			set
			{
				this.audioOutput.USBOutput700_6 = value;
			}
			get
			{
				return this.audioOutput.USBOutput700_6;
			}
		}

		public AudioZone.AudioOutputType USBOutput700_7
		{
			set
			{
				this.audioOutput.USBOutput700_7 = value;
			}
			get
			{
				return this.audioOutput.USBOutput700_7;
			}
		}

		/// <summary>
		/// Forwards to the audioMixing control, which may be collapsed depending on the model's
		/// features.
		/// </summary>
		public AudioZone.AudioMixMode AudioMixMode
		{
			set
			{
				this.audioMixing.AudioMixMode = value;
			}
			get
			{
				return this.audioMixing.AudioMixMode;
			}
		}

		/// <summary>
		/// Write-only: maps each listed resolution to a label with its pixel size and clears the
		/// text for any other value. The constructor makes the text visible only when
		/// displayMaxContentResolution is true.
		/// </summary>
		public MosaicDecoder.MaxContentResolution MaxContentResolution
        {
            set
            {
                switch (value)
                {
                    case MosaicDecoder.MaxContentResolution._4K:
                        tbMaxContentResolution.Text = "4K (3840 x 2160)";
                        break;
                    case MosaicDecoder.MaxContentResolution._HD:
                        tbMaxContentResolution.Text = "HD (1920 x 1080)";
                        break;
                    case MosaicDecoder.MaxContentResolution._SD:
                        tbMaxContentResolution.Text = "SD (720 x 480)";
                        break;
                    case MosaicDecoder.MaxContentResolution._CIF:
                        tbMaxContentResolution.Text = "CIF (352 x 288)";
                        break;
                    case MosaicDecoder.MaxContentResolution._QCIF:
                        tbMaxContentResolution.Text = "QCIF (176 x 144)";
                        break;
                    default:
                        tbMaxContentResolution.Text = "";
                        break;
                }
            }
        }

		#endregion
	}
}
