/*
 * Holds one BrightWall presentation in memory: its configuration, its ordered list of
 * VideoWallScreen objects and the view and audio settings shared by every screen. It can be built
 * in two ways. With createScreens, the constructor lays out the configuration's grid of screens.
 * ReadVideoWallPresentationFile instead collects the elements of a .bvw, finds the .bwc it names,
 * builds the presentation without screens and then adds the screens it read. WriteToXml writes the
 * same elements back, first writing a .bwc when no configuration path is known, so every written
 * .bvw names a file. CreateScreenPresentation turns one screen into a Sign for its player.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// A BrightWall presentation (.bvw): the screens of a wall configuration (.bwc), each with its
    /// own video items, and the settings shared by every player of the wall. The .bvw names its
    /// configuration file; reading looks for that file where it was, then beside the .bvw.
    /// </summary>
    public class VideoWallPresentation
    {
        /// <summary>
        /// An empty name makes ReadVideoWallPresentationFile reject the file, so a written
        /// presentation needs one.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Can be empty until WriteToXml writes the configuration beside the .bvw and records the
        /// path here.
        /// </summary>
        public string VideoWallConfigurationFilePath { get; set; }

        public VideoWallConfiguration VideoWallConfiguration { get; set; }

        public string VideoWallConfigurationName
        {
            // Also names the .bwc that WriteToXml writes when no configuration path is set.
            get { return VideoWallConfiguration.Name; }
        }

        public VideoWallType Type { get; set; }
        public bool ShowLayoutScreens { get; set; }
        public string ViewMode { get; set; }

        public AudioZone.AudioOutputType AnalogOutput { get; set; }
        public AudioZone.AudioOutputType Analog2Output { get; set; }
        public AudioZone.AudioOutputType Analog3Output { get; set; }
        public AudioZone.AudioOutputType HDMIOutput { get; set; }
        public AudioZone.AudioOutputType SPDIFOutput { get; set; }
        public AudioZone.AudioOutputType USBOutput { get; set; }
        public AudioZone.AudioMixMode AudioMixMode { get; set; }

        /// <summary>
        /// When built by the constructor the screens are in row-major order. IsEqual and WriteToXml
        /// both depend on this order.
        /// </summary>
        private ObservableCollection<VideoWallScreen> _screens = new ObservableCollection<VideoWallScreen>();
        public ObservableCollection<VideoWallScreen> Screens
        {
            get { return _screens; }
        }

        /// <summary>
        /// With createScreens the configuration's rows x columns grid is laid out as evenly divided
        /// screens, numbered from 1 in row-major order; otherwise the screens are added by the caller.
        /// </summary>
        public VideoWallPresentation(string name, string configurationFilePath, VideoWallConfiguration configuration, VideoWallType type,
            bool showLayoutScreens, string viewMode, AudioZone.AudioOutputType analogOutput, AudioZone.AudioOutputType analog2Output,
            AudioZone.AudioOutputType analog3Output, AudioZone.AudioOutputType hdmiOutput, AudioZone.AudioOutputType spdifOutput,
            AudioZone.AudioOutputType usbOutput, AudioZone.AudioMixMode audioMixMode, bool createScreens)
        {
            Name = name;
            VideoWallConfigurationFilePath = configurationFilePath;
            VideoWallConfiguration = configuration;
            Type = type;
            ShowLayoutScreens = showLayoutScreens;
            ViewMode = viewMode;
            AnalogOutput = analogOutput;
            Analog2Output = analog2Output;
            Analog3Output = analog3Output;
            HDMIOutput = hdmiOutput;
            SPDIFOutput = spdifOutput;
            USBOutput = usbOutput;
            AudioMixMode = audioMixMode;

            if (createScreens)
            {
                // Integer division splits the picture evenly. For example, 1920x1080 over 3
                // columns and 2 rows gives 640x540 screens. With 1000 pixels over 3 columns each
                // screen is 333 wide and the last pixel is dropped.
                int screenWidth = configuration.VideoWidth / configuration.NumColumns;
                int screenHeight = configuration.VideoHeight / configuration.NumRows;
                int screenNumber = 1;

                for (int row = 0; row < configuration.NumRows; row++)
                {
                    for (int column = 0; column < configuration.NumColumns; column++)
                    {
                        // Each screen is passed screenWidth*column and screenHeight*row. In a 2x2
                        // grid of 640x540, screen 3 is row 1, column 0 and gets 0 and 540.
                        _screens.Add(new VideoWallScreen(string.Format(BrightAuthorUtils.GetLocalizedString("VideoWallScreen"), screenNumber.ToString()),
                            screenNumber.ToString(), row, column, screenWidth * column, screenHeight * row, screenWidth, screenHeight));
                        screenNumber++;
                    }
                }
            }
        }

        /// <summary>
        /// The screens and their items are copied; the configuration is shared, as it is replaced
        /// and never changed in place.
        /// </summary>
        public VideoWallPresentation Copy()
        {
            // createScreens is false so no grid is laid out; the copied screens are added below in
            // the same order.
            VideoWallPresentation copy = new VideoWallPresentation(Name, VideoWallConfigurationFilePath, VideoWallConfiguration, Type, ShowLayoutScreens, ViewMode,
                AnalogOutput, Analog2Output, Analog3Output, HDMIOutput, SPDIFOutput, USBOutput, AudioMixMode, false);

            foreach (VideoWallScreen screen in _screens)
            {
                copy.Screens.Add(screen.Copy());
            }

            return copy;
        }

        public bool IsEqual(VideoWallPresentation other)
        {
            if (other == null)
            {
                return false;
            }

            // All shared settings must match before any screen is compared.
            if (Name != other.Name || VideoWallConfigurationFilePath != other.VideoWallConfigurationFilePath || VideoWallConfiguration != other.VideoWallConfiguration
                || Type != other.Type || ShowLayoutScreens != other.ShowLayoutScreens || ViewMode != other.ViewMode
                || AnalogOutput != other.AnalogOutput || Analog2Output != other.Analog2Output || Analog3Output != other.Analog3Output
                || HDMIOutput != other.HDMIOutput || SPDIFOutput != other.SPDIFOutput || USBOutput != other.USBOutput || AudioMixMode != other.AudioMixMode)
            {
                return false;
            }

            // Screens are compared by position, so the same screens in another order are not
            // equal.
            if (_screens.Count != other.Screens.Count)
            {
                return false;
            }

            for (int i = 0; i < _screens.Count; i++)
            {
                if (!_screens[i].IsEqual(other.Screens[i]))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Adds to the caller's list for each item of each screen; the list is never cleared here.
        /// </summary>
        public void FindBrokenMediaLinks(List<object> brokenLinks)
        {
            foreach (VideoWallScreen screen in _screens)
            {
                foreach (PlaylistItem item in screen.Items)
                {
                    item.FindBrokenMediaLinks(brokenLinks);
                }
            }
        }

        /// <summary>
        /// What a screen's player plays when the wall is published: a presentation on the
        /// configuration's display with one full-screen video or images zone that plays the
        /// screen's items in the wall's view mode and to its audio outputs.
        /// </summary>
        public Sign CreateScreenPresentation(VideoWallScreen screen)
        {
            VideoWallConfiguration configuration = VideoWallConfiguration;
            Sign sign = new Sign(Name + " - " + screen.Name, configuration.Model, configuration.VideoMode, configuration.VideoConnector,
                configuration.MonitorOrientation, configuration.MonitorOverscan);

            AudioZone.AudioOutputSelection audioOutput;
            AudioZone.AudioModeSelection audioMode;
            AudioZone.AudioMappingSelection audioMapping;
            // Output, mode and mapping come from the user preferences, adjusted for the
            // configuration's model by Sign.GetAudioSettings, not from this presentation.
            Sign.GetAudioSettings(configuration.Model, UserPreferences.AudioOutput, UserPreferences.AudioMode, UserPreferences.AudioMapping,
                out audioOutput, out audioMode, out audioMapping);
            AudioZone.AudioOutputType none = AudioZone.AudioOutputType.None;

            // The zone spans the Sign from 0,0 to its full video width and height. The wall's view
            // mode name is converted by GetViewModeValue. The further audio outputs after USB are
            // all passed as None.
            VideoOrImagesZone zone = new VideoOrImagesZone(screen.Name, 0, 0, sign.VideoWidth, sign.VideoHeight, "VideoOrImages", "1",
                BrightAuthorUtils.GetViewModeValue(ViewMode), audioOutput, audioMode, audioMapping,
                AnalogOutput, Analog2Output, Analog3Output, HDMIOutput, SPDIFOutput, USBOutput,
                none, none, none, none, none, none, none, none, none, none, none, none, none,
                AudioMixMode, BrightAuthorUtils.GetImageModeValue(UserPreferences.ImageMode), UserPreferences.InitialVideoVolume,
                UserPreferences.InitialAudioVolume, "0", "100", UserPreferences.LiveVideoInput, UserPreferences.LiveVideoStandard,
                UserPreferences.Brightness, UserPreferences.Contrast, UserPreferences.Saturation, UserPreferences.Hue,
                true, false, MosaicDecoder.MaxContentResolution._NotApplicable);
            // A single playlist named after the screen receives the screen's items, inserted from
            // index 0.
            zone.AddNewPlaylist(screen.Name).InsertPlaylistItems(screen.Items, 0);
            sign.ZoneList.Add(zone);
            return sign;
        }

        /// <summary>
        /// Writes the .bvw. A presentation without a configuration file (one downloaded from the
        /// network) gets its configuration written beside it as &lt;configuration name&gt;.bwc.
        /// </summary>
        public bool WriteToXml(string filePath)
        {
            XmlTextWriter writer = null;

            try
            {
                // For example, writing D:\shows\Show.bvw with a configuration named Lobby produces
                // D:\shows\Lobby.bwc. GetFullPath makes a relative file path absolute so the
                // folder is never empty.
                if (string.IsNullOrEmpty(VideoWallConfigurationFilePath))
                {
                    string configurationFilePath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(filePath)), VideoWallConfigurationName + ".bwc");
                    if (!VideoWallConfiguration.WriteToXml(configurationFilePath))
                    {
                        // The .bvw is not written when its configuration could not be.
                        return false;
                    }
                    // Recorded before the .bvw is written so the file names it. The path stays set
                    // even if the write below then fails.
                    VideoWallConfigurationFilePath = configurationFilePath;
                }

                // Creates the file or overwrites an existing one.
                writer = new XmlTextWriter(filePath, System.Text.Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();

                writer.WriteStartElement("videoWallPresentation");
                // ReadVideoWallPresentationFile does not check this version attribute.
                writer.WriteAttributeString("version", "1.0");

                writer.WriteElementString("name", Name);
                writer.WriteElementString("videoWallConfigurationFilePath", VideoWallConfigurationFilePath);
                writer.WriteElementString("type", Type.ToString());
                writer.WriteElementString("showLayoutScreens", ShowLayoutScreens.ToString());
                writer.WriteElementString("viewMode", ViewMode);
                writer.WriteElementString("analogOutput", AnalogOutput.ToString());
                writer.WriteElementString("analog2Output", Analog2Output.ToString());
                writer.WriteElementString("analog3Output", Analog3Output.ToString());
                writer.WriteElementString("hdmiOutput", HDMIOutput.ToString());
                writer.WriteElementString("spdifOutput", SPDIFOutput.ToString());
                writer.WriteElementString("usbOutput", USBOutput.ToString());
                writer.WriteElementString("audioMixMode", AudioMixMode.ToString());

                // Each screen writes its own element, which the reader hands to
                // VideoWallScreen.ReadXml.
                foreach (VideoWallScreen screen in _screens)
                {
                    screen.WriteToXml(writer);
                }

                writer.WriteEndElement();
                writer.WriteEndDocument();
                writer.Close();
                // Cleared after closing so the catch block does not close the writer a second
                // time.
                writer = null;
            }
            catch (Exception e)
            {
                // Any failure, including a file that can't be created, is only traced, and the
                // method returns false.
                Trace.WriteLine("Exception in VideoWallPresentation's WriteToXml (" + filePath + ")");
                Trace.WriteLine(e.ToString());

                if (writer != null)
                {
                    writer.Close();
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns null when the file is not a readable presentation; throws
        /// Exception("MissingVideoWallFile") when its configuration file can't be found or read.
        /// </summary>
        public static VideoWallPresentation ReadVideoWallPresentationFile(string filePath)
        {
            string name = string.Empty;
            string configurationFilePath = string.Empty;
            string viewMode = string.Empty;
            VideoWallType type = VideoWallType.Regular;
            bool showLayoutScreens = true;
            // Defaults for elements the file lacks: PCM on the first analog output and on HDMI,
            // None on the rest, and Stereo mixing.
            AudioZone.AudioOutputType analogOutput = AudioZone.AudioOutputType.PCM;
            AudioZone.AudioOutputType analog2Output = AudioZone.AudioOutputType.None;
            AudioZone.AudioOutputType analog3Output = AudioZone.AudioOutputType.None;
            AudioZone.AudioOutputType hdmiOutput = AudioZone.AudioOutputType.PCM;
            AudioZone.AudioOutputType spdifOutput = AudioZone.AudioOutputType.None;
            AudioZone.AudioOutputType usbOutput = AudioZone.AudioOutputType.None;
            AudioZone.AudioMixMode audioMixMode = AudioZone.AudioMixMode.Stereo;
            List<VideoWallScreen> screens = new List<VideoWallScreen>();

            // Unlike WriteToXml this method catches nothing. A missing file, malformed XML or an
            // unknown enum or boolean text throws to the caller rather than returning null.
            using (FileStream fs = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                XmlTextReader reader = new XmlTextReader(fs);
                // With DTDs prohibited and no resolver, a file carrying a DTD throws instead of
                // having entities expanded or fetched.
                reader.DtdProcessing = DtdProcessing.Prohibit;
                reader.XmlResolver = null;

                while (reader.Read())
                {
                    // Every element is matched by its local name alone, whatever its depth.
                    if (reader.NodeType != XmlNodeType.Element)
                    {
                        continue;
                    }

                    switch (reader.LocalName)
                    {
                        case "name":
                            name = reader.ReadString();
                            break;
                        case "videoWallConfigurationFilePath":
                            configurationFilePath = reader.ReadString();
                            break;
                        case "type":
                            // Both "Stretched" and "CloningVideoWall" parse to the same value,
                            // since the enum makes them aliases.
                            type = (VideoWallType)Enum.Parse(typeof(VideoWallType), reader.ReadString());
                            break;
                        case "showLayoutScreens":
                            // Accepts "True" or "False" in any case, which is what bool.ToString
                            // writes; anything else throws FormatException.
                            showLayoutScreens = Convert.ToBoolean(reader.ReadString());
                            break;
                        case "viewMode":
                            viewMode = reader.ReadString();
                            break;
                        case "analogOutput":
                            analogOutput = (AudioZone.AudioOutputType)Enum.Parse(typeof(AudioZone.AudioOutputType), reader.ReadString());
                            break;
                        case "analog2Output":
                            analog2Output = (AudioZone.AudioOutputType)Enum.Parse(typeof(AudioZone.AudioOutputType), reader.ReadString());
                            break;
                        case "analog3Output":
                            analog3Output = (AudioZone.AudioOutputType)Enum.Parse(typeof(AudioZone.AudioOutputType), reader.ReadString());
                            break;
                        case "hdmiOutput":
                            hdmiOutput = (AudioZone.AudioOutputType)Enum.Parse(typeof(AudioZone.AudioOutputType), reader.ReadString());
                            break;
                        case "spdifOutput":
                            spdifOutput = (AudioZone.AudioOutputType)Enum.Parse(typeof(AudioZone.AudioOutputType), reader.ReadString());
                            break;
                        case "usbOutput":
                            usbOutput = (AudioZone.AudioOutputType)Enum.Parse(typeof(AudioZone.AudioOutputType), reader.ReadString());
                            break;
                        case "audioMixMode":
                            audioMixMode = (AudioZone.AudioMixMode)Enum.Parse(typeof(AudioZone.AudioMixMode), reader.ReadString());
                            break;
                        case "screen":
                            // A single screen that can't be read makes the whole file unreadable.
                            VideoWallScreen screen = VideoWallScreen.ReadXml(reader);
                            if (screen == null)
                            {
                                return null;
                            }
                            screens.Add(screen);
                            break;
                    }
                }
            }

            // A file with no name or no screens is not treated as a presentation.
            if (name == string.Empty || screens.Count == 0)
            {
                return null;
            }

            // An exported or copied wall carries its .bwc beside the .bvw.
            if (configurationFilePath == string.Empty || !File.Exists(configurationFilePath))
            {
                // For example, a stored C:\old\Lobby.bwc that no longer exists, read from
                // E:\copy\Show.bvw, becomes E:\copy\Lobby.bwc. An empty stored path resolves to
                // the folder itself, which fails File.Exists below.
                configurationFilePath = Path.Combine(Path.GetDirectoryName(Path.GetFullPath(filePath)), Path.GetFileName(configurationFilePath));
            }

            // A .bwc that exists but can't be read is treated the same as a missing one.
            VideoWallConfiguration configuration = File.Exists(configurationFilePath) ? VideoWallConfiguration.ReadVideoWallConfigurationFile(configurationFilePath) : null;
            if (configuration == null)
            {
                throw new Exception("MissingVideoWallFile");
            }

            // The resolved path is kept, so the next WriteToXml records where the configuration
            // was actually found.
            VideoWallPresentation presentation = new VideoWallPresentation(name, configurationFilePath, configuration, type, showLayoutScreens, viewMode,
                analogOutput, analog2Output, analog3Output, hdmiOutput, spdifOutput, usbOutput, audioMixMode, false);
            foreach (VideoWallScreen screen in screens)
            {
                presentation.Screens.Add(screen);
            }

            return presentation;
        }
    }
}
