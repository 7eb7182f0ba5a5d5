/*
 * Lets the user name a new zone, pick its type and, for a mosaic sign, pick the highest content
 * resolution it may play. The allowed types are set through EnableZoneTypes. When the window
 * loads, those enabled states and the sign decide the default type and which resolution buttons
 * appear, limited by what MosaicDecoderMgr reports for the sign's model and its existing video
 * zones. OK closes the dialog only after the name binding passes validation. The choices are
 * exposed through ZoneName, GetSelectedZoneType and MaxContentResolution.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for AddZoneDlg.xaml
    /// </summary>
    public partial class AddZoneDlg : System.Windows.Window
    {
        /// <summary>
        /// The sign whose model and zone list drive the clock check and the resolution choices.
        /// </summary>
        Sign _sign;
        public AddZoneDlg(Sign sign)
        {
            _sign = sign;
            InitializeComponent();
            // Bindings in the XAML resolve against this dialog's own properties.
            windowAddZoneDlg.DataContext = this;

            this.ZoneName = BrightAuthorUtils.GetLocalizedString("AddZoneNewZone");

            txtBoxZoneName.Focus();
        }

        public bool ClockIsSupported
        {
            // Recomputed on each read from the sign's current model.
            get { return FenmeTecModelMgr.GetFenmeTecModel(_sign.Model).FeatureIsSupported(FenmeTecModel.ModelFeature.Clock); }
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Force the binding update.
            txtBoxZoneName.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            // UpdateSource pushes the current text through its binding so that validation runs
            // now, whatever the binding's update trigger; GetHasError then reports the result.
            if (Validation.GetHasError(txtBoxZoneName))
            {
                txtBoxZoneName.Focus();
                return;
            }

            DialogResult = true;
        }

        private string _zoneName = "";
        public string ZoneName
        {
            get { return _zoneName; }
            set { _zoneName = value; }
        }

        /// <summary>
        /// Loaded reads the enabled states of both video buttons and rbImages, so calls made before
        /// the window loads shape the defaults chosen there.
        /// </summary>
        public void EnableZoneTypes(bool enableVideoOrImages,
            bool enableVideoOnly,
            bool enableImages,
            bool enableTicker,
            bool enableClock,
            bool enableBackgroundImage,
            bool enableEnhancedAudio,
            bool enableAudioOnly)
        {
            rbVideoOrImages.IsEnabled = enableVideoOrImages;
            rbVideoOnly.IsEnabled = enableVideoOnly;
            rbImages.IsEnabled = enableImages;
            rbTicker.IsEnabled = enableTicker;
            rbClock.IsEnabled = enableClock;
            rbBackgroundImage.IsEnabled = enableBackgroundImage;
            rbEnhancedAudio.IsEnabled = enableEnhancedAudio;
            rbAudioOnly.IsEnabled = enableAudioOnly;

            if (!enableImages) // if no image support then nothing left but audio
            {
                rbAudioOnly.IsChecked = true;
            }


            // The bitwise OR evaluates every flag and is true if any zone type is enabled; all
            // eight false leaves OK disabled.
            okButton.IsEnabled = enableVideoOrImages | enableVideoOnly | enableImages | enableTicker | enableClock | enableBackgroundImage | enableEnhancedAudio | enableAudioOnly;
        }

        /// <summary>
        /// Tests the buttons in a fixed order and returns the name of the first checked one; with
        /// none checked it falls through to AudioOnly, so the result is never empty.
        /// </summary>
        public string GetSelectedZoneType()
        {
            if (rbVideoOrImages.IsChecked == true)
            {
                return "VideoOrImages";
            }
            else if (rbVideoOnly.IsChecked == true)
            {
                return "VideoOnly";
            }
            else if (rbImages.IsChecked == true)
            {
                return "Images";
            }
            else if (rbTicker.IsChecked == true)
            {
                return "Ticker";
            }
            else if (rbClock.IsChecked == true)
            {
                return "Clock";
            }
            else if (rbBackgroundImage.IsChecked == true)
            {
                return "BackgroundImage";
            }
            else if (rbEnhancedAudio.IsChecked == true)
            {
                return "EnhancedAudio";
            }
            else
            {
                return "AudioOnly";
            }
        }

        private void rbVideo_Checked(object sender, RoutedEventArgs e)
        {
            // Checked can fire while InitializeComponent is still building the window, before
            // bMaxResolutions is assigned, hence the null check.
            if (bMaxResolutions != null)
            {
                bMaxResolutions.IsEnabled = true;
            }
        }

        private void rbNotVideo_Checked(object sender, RoutedEventArgs e)
        {
            if (bMaxResolutions != null)
            {
                bMaxResolutions.IsEnabled = false;
            }
        }

        public MosaicDecoder.MaxContentResolution MaxContentResolution
        {
            get
            {
                // Reads the first checked button from highest to lowest resolution, returning
                // _NotApplicable when none is checked.
                if (rb4K.IsChecked == true)
                {
                    return MosaicDecoder.MaxContentResolution._4K;
                }
                else if (rbHD.IsChecked == true)
                {
                    return MosaicDecoder.MaxContentResolution._HD;
                }
                else if (rbSD.IsChecked == true)
                {
                    return MosaicDecoder.MaxContentResolution._SD;
                }
                else if (rbCIF.IsChecked == true)
                {
                    return MosaicDecoder.MaxContentResolution._CIF;
                }
                else if (rbQCIF.IsChecked == true)
                {
                    return MosaicDecoder.MaxContentResolution._QCIF;
                }
                else
                {
                    return MosaicDecoder.MaxContentResolution._NotApplicable;
                }
            }

            set
            {
                // _QCIF and any other value, _NotApplicable included, check rbQCIF, so setting
                // _NotApplicable and reading it back gives _QCIF.
                switch (value)
                {
                    case MosaicDecoder.MaxContentResolution._4K:
                        rb4K.IsChecked = true;
                        break;
                    case MosaicDecoder.MaxContentResolution._HD:
                        rbHD.IsChecked = true;
                        break;
                    case MosaicDecoder.MaxContentResolution._SD:
                        rbSD.IsChecked = true;
                        break;
                    case MosaicDecoder.MaxContentResolution._CIF:
                        rbCIF.IsChecked = true;
                        break;
                    case MosaicDecoder.MaxContentResolution._QCIF:
                    default:
                        rbQCIF.IsChecked = true;
                        break;
                }
            }
        }

        private void windowAddZoneDlg_Loaded(object sender, RoutedEventArgs e)
        {
            // The resolution choice is shown only for a mosaic sign on which both video zone types
            // are enabled.
            bool hasVideoZone = (_sign.IsMosaic && rbVideoOrImages.IsEnabled && rbVideoOnly.IsEnabled);
            bMaxResolutions.Visibility = hasVideoZone ? Visibility.Visible : Visibility.Collapsed;
            // In that case the default type is VideoOrImages; otherwise it is Images when that
            // button is enabled. When neither is set, a button checked earlier, such as AudioOnly
            // from EnableZoneTypes, stays checked.
            rbVideoOrImages.IsChecked = hasVideoZone;
            rbImages.IsChecked = !hasVideoZone && rbImages.IsEnabled;

            if (_sign.IsMosaic)
            {
                // Only existing video zones are passed on, so the reported maximum depends on the
                // model and the sign's current video zones.
                List<VideoZone> videoZones = new List<VideoZone>();
                foreach (Zone zone in _sign.ZoneList)
                {
                    if (zone is VideoZone)
                    {
                        videoZones.Add(zone as VideoZone);
                    }
                }

                MosaicDecoder.MaxContentResolution maxResolution = MosaicDecoderMgr.GetMaxAvailableResolution(FenmeTecModelMgr.GetFenmeTecModel(_sign.Model), videoZones);
                // Shows the returned level and every lower one and checks the returned level, e.g.
                // _SD makes SD, CIF and QCIF visible with SD checked; _NotApplicable leaves the
                // buttons as the XAML declares them.
                switch (maxResolution)
                {
                    case MosaicDecoder.MaxContentResolution._NotApplicable:
                        break;
                    case MosaicDecoder.MaxContentResolution._4K:
                        rb4K.Visibility = Visibility.Visible;
                        rbHD.Visibility = Visibility.Visible;
                        rbSD.Visibility = Visibility.Visible;
                        rbCIF.Visibility = Visibility.Visible;
                        rbQCIF.Visibility = Visibility.Visible;

                        rb4K.IsChecked = true;
                        break;
                    case MosaicDecoder.MaxContentResolution._HD:
                        rbHD.Visibility = Visibility.Visible;
                        rbSD.Visibility = Visibility.Visible;
                        rbCIF.Visibility = Visibility.Visible;
                        rbQCIF.Visibility = Visibility.Visible;

                        rbHD.IsChecked = true;
                        break;
                    case MosaicDecoder.MaxContentResolution._SD:
                        rbSD.Visibility = Visibility.Visible;
                        rbCIF.Visibility = Visibility.Visible;
                        rbQCIF.Visibility = Visibility.Visible;

                        rbSD.IsChecked = true;
                        break;
                    case MosaicDecoder.MaxContentResolution._CIF:
                        rbCIF.Visibility = Visibility.Visible;
                        rbQCIF.Visibility = Visibility.Visible;

                        rbCIF.IsChecked = true;
                        break;
                    case MosaicDecoder.MaxContentResolution._QCIF:
                        rbQCIF.Visibility = Visibility.Visible;

                        rbQCIF.IsChecked = true;
                        break;
                }
            }
        }
    }
}
