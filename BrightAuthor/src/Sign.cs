/*
 * Holds a presentation's player model, screen, audio, GPIO and publish settings together with its
 * ordered zone list, and reads and writes all of it as one BrightAuthor XML element. Copy and
 * IsEqual give the deep copy and field-by-field comparison; other parts of the class hook into
 * copying, comparing and the meta XML through partial methods that do nothing when not
 * implemented. The static CurrentSign names the presentation being edited and keeps
 * FenmeTecModelMgr's current model in step; ReadXml swaps the field directly while zones load, and
 * the media state name checks and the image buffer orphan sweep both look at CurrentSign. The
 * image buffer pool is static and tracks decoded images by path with a running byte total.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// A presentation: the player it targets, the screen settings and its zones. The open
    /// presentation is Sign.CurrentSign; the image buffer pool belongs to it and is static too.
    /// </summary>
    public partial class Sign : INotifyPropertyChanged
    {
        /// <summary>
        /// The members of these three enums are written to the presentation file by name with
        /// ToString and read back with Enum.Parse, so renaming a member makes older files fail to
        /// open as invalid.
        /// </summary>
        public enum GraphicsZOrderPosition
        {
            Front,
            Middle,
            Back
        }

        public enum AudioConfigurationSelection
        {
            MixedAudioPCMOnly,
            MixedAudioPCMCompressed,
            FixedAudio
        }

        public enum DeviceWebPageDisplay
        {
            None,
            Standard,
            Custom
        }

        private string _name = "";
        private string _model = "";
        /// <summary>
        /// With this default and landscape orientation, VideoWidth is 1920 and VideoHeight is 1080.
        /// </summary>
        private string _videoMode = "1920x1080x60p";
        private MonitorOrientation _monitorOrientation = MonitorOrientation.Landscape;
        private string _monitorOverscan = "noOverscan";
        /// <summary>
        /// ZoneList hands out this same instance; only Copy replaces it, giving the copy its own
        /// collection of cloned zones.
        /// </summary>
        private ObservableCollection<Zone> _zoneList = new ObservableCollection<Zone>();

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// ReadXml assigns this field directly, not through CurrentSign, so loading a file does not
        /// switch the current model.
        /// </summary>
        private static Sign _currentSign;

        /// <summary>
        /// The presentation being edited; its player is the current model.
        /// </summary>
        public static Sign CurrentSign
        {
            get { return _currentSign; }
            set
            {
                _currentSign = value;
                // Setting null clears the current model as well.
                FenmeTecModelMgr.SetCurrentFenmeTecModel(value == null ? null : value.Model);
            }
        }

        public Sign()
        {
            // Every setting not passed to the other constructor keeps the value set here, and
            // ReadXml starts from these values for any meta element the file lacks.
            ConnectorType = "HDMI";
            BackgroundScreenColor = "FF000000";
            GraphicsZOrder = GraphicsZOrderPosition.Front;
            AudioConfiguration = AudioConfigurationSelection.MixedAudioPCMOnly;
            DeviceWebPageDisplaySelection = DeviceWebPageDisplay.Standard;
            CustomAutorun = "";
            CustomDeviceWebPage = "";
            RFChannelDataFilePath = "";
            RSSDownloadSpec = "";
            // Eight pins, all inputs: NumberOfGPIOInputs is 8 and FirstGPIOInput is 0 until
            // changed.
            GPIOConfiguration = new string[] { "input", "input", "input", "input", "input", "input", "input", "input" };
            AdditionalFilesToPublish = new List<string>();
            USBDevicesInPresentation = new Dictionary<string, USBDeviceInPresentationProperties>();
            MediaListInactivityTimeoutIsGlobal = true;
        }

        /// <summary>
        /// Chains to the default constructor, so its defaults are applied first and only these six
        /// values are then overwritten.
        /// </summary>
        public Sign(string name, string model, string videoMode, string connectorType,
            MonitorOrientation monitorOrientation, string monitorOverscan) : this()
        {
            _name = name;
            _model = model;
            _videoMode = videoMode;
            ConnectorType = connectorType;
            _monitorOrientation = monitorOrientation;
            _monitorOverscan = monitorOverscan;
        }

        #region Properties

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                // Name is the only property here that raises PropertyChanged; the other setters
                // notify no one.
                OnPropertyChanged("Name");
            }
        }

        public string Model
        {
            get { return _model; }
            set
            {
                _model = value;
                // A sign that is not the current one, such as a copy, changes the model without
                // touching the current model.
                if (this == _currentSign)
                    FenmeTecModelMgr.SetCurrentFenmeTecModel(value);
            }
        }

        /// <summary>
        /// Mode string as the player names it, "widthxheightxrate" with an optional suffix,
        /// e.g. "1920x1080x60p".
        /// </summary>
        public string VideoMode
        {
            get { return _videoMode; }
            set { _videoMode = value; }
        }

        public string ConnectorType { get; set; }

        public MonitorOrientation MonitorOrientation
        {
            get { return _monitorOrientation; }
            set { _monitorOrientation = value; }
        }

        /// <summary>
        /// "noOverscan", "overscanActionSafe" or "overscanTitleSafe".
        /// </summary>
        public string MonitorOverscan
        {
            get { return _monitorOverscan; }
            set { _monitorOverscan = value; }
        }

        /// <summary>
        /// Width of the layout in pixels: the mode's width, or its height when the monitor stands
        /// in portrait.
        /// </summary>
        public int VideoWidth
        {
            get
            {
                int width, height;
                // Worked example: "1920x1080x60p" in portrait gives VideoWidth 1080 and
                // VideoHeight 1920; a mode with no readable size gives 0 for both.
                GetVideoModeSize(_videoMode, out width, out height);
                return IsPortrait ? height : width;
            }
        }

        public int VideoHeight
        {
            get
            {
                int width, height;
                GetVideoModeSize(_videoMode, out width, out height);
                return IsPortrait ? width : height;
            }
        }

        private bool IsPortrait
        {
            // Every orientation other than Landscape swaps width and height.
            get { return _monitorOrientation != MonitorOrientation.Landscape; }
        }

        public ObservableCollection<Zone> ZoneList
        {
            get { return _zoneList; }
        }

        public bool IsMosaic { get; set; }
        public bool DolbyVision { get; set; }
        public bool ForceResolution { get; set; }
        public bool FullResGraphicsEnabled { get; set; }
        public bool TenBitColorEnabled { get; set; }
        public GraphicsZOrderPosition GraphicsZOrder { get; set; }
        public AudioConfigurationSelection AudioConfiguration { get; set; }
        public DeviceWebPageDisplay DeviceWebPageDisplaySelection { get; set; }

        /// <summary>
        /// Colour shown where no zone covers the screen, as hex "AARRGGBB".
        /// </summary>
        public string BackgroundScreenColor { get; set; }

        public string CustomAutorun { get; set; }
        public string CustomDeviceWebPage { get; set; }
        public string RFChannelDataFilePath { get; set; }
        public string RSSDownloadSpec { get; set; }
        public bool AutoCreateMediaCounterVariables { get; set; }
        public bool EnableEnhancedSynchronization { get; set; }
        public bool DeviceIsSyncMaster { get; set; }
        public bool MediaListInactivityTimeoutIsGlobal { get; set; }
        public List<string> AdditionalFilesToPublish { get; set; }
        public Dictionary<string, USBDeviceInPresentationProperties> USBDevicesInPresentation { get; set; }

        /// <summary>
        /// "input" or "output" for each GPIO pin in order.
        /// </summary>
        public string[] GPIOConfiguration { get; set; }

        public int NumberOfGPIOInputs
        {
            get
            {
                int count = 0;
                foreach (string gpio in GPIOConfiguration)
                {
                    // Only the exact string "input" counts; any other value counts as an output.
                    if (gpio == "input")
                        count++;
                }
                return count;
            }
        }

        /// <summary>
        /// Index of the first pin set as input, or -1 when none is.
        /// </summary>
        public int FirstGPIOInput
        {
            get { return Array.IndexOf(GPIOConfiguration, "input"); }
        }

        #endregion

        public void OnPropertyChanged(string propertyName)
        {
            // Reading the delegate once means the null check and the call use the same handler
            // list.
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        /// <summary>
        /// Reads width and height off a mode string; both are 0 when it has none.
        /// </summary>
        public static void GetVideoModeSize(string videoMode, out int width, out int height)
        {
            // Both outputs are zeroed first so each early return below leaves 0 and 0.
            width = 0;
            height = 0;
            if (String.IsNullOrEmpty(videoMode))
                return;

            // "1920x1080x60p" splits into "1920", "1080" and "60p"; a string without an x gives
            // one part and returns 0 and 0.
            string[] parts = videoMode.Split('x');
            if (parts.Length < 2)
                return;

            // A width that does not parse leaves width at 0.
            Int32.TryParse(parts[0], out width);
            string heightPart = parts[1];
            int end = 0;
            // Only the leading digits of the second part are used, so "720x480i" yields height
            // 480; a part starting with a non-digit gives an empty string, which does not parse,
            // and height stays 0.
            while (end < heightPart.Length && Char.IsDigit(heightPart[end]))
                end++;
            Int32.TryParse(heightPart.Substring(0, end), out height);
        }

        #region Zones

        /// <summary>
        /// The first zone that plays video, or null.
        /// </summary>
        public VideoZone GetExistingVideoZone()
        {
            // Zones are searched in list order, so the first video zone in the list wins.
            foreach (Zone zone in _zoneList)
            {
                if (zone is VideoZone)
                    return (VideoZone)zone;
            }
            return null;
        }

        /// <summary>
        /// A video zone other than the one given, or null.
        /// </summary>
        public VideoZone GetOtherVideoZone(VideoZone videoZone)
        {
            foreach (Zone zone in _zoneList)
            {
                // The test is by reference; passing null returns the first video zone.
                if (zone is VideoZone && zone != videoZone)
                    return (VideoZone)zone;
            }
            return null;
        }

        public BackgroundImageZone GetBackgroundImageZone()
        {
            foreach (Zone zone in _zoneList)
            {
                if (zone is BackgroundImageZone)
                    return (BackgroundImageZone)zone;
            }
            return null;
        }

        public Zone GetZoneByID(string zoneID)
        {
            foreach (Zone zone in _zoneList)
            {
                // Ordinal string comparison; the first zone with the ID is returned.
                if (zone.ZoneID == zoneID)
                    return zone;
            }
            return null;
        }

        /// <summary>
        /// The media files the sign plays, each once, by file name with its path; the names of
        /// its media counter variables.
        /// </summary>
        public Dictionary<string, string> GetUniqueMediaFiles()
        {
            Dictionary<string, string> mediaFiles = new Dictionary<string, string>();
            foreach (Zone zone in _zoneList)
            {
                // Zones without a playlist add nothing; each playlist adds its files to the shared
                // dictionary.
                if (zone.Playlist != null)
                    zone.Playlist.GetMediaFiles(mediaFiles);
            }
            return mediaFiles;
        }

        #endregion

        #region Copy/Equal

        /// <summary>
        /// A deep copy: zones and their playlists are cloned, so editing the copy leaves this
        /// sign as it is (undo keeps such copies).
        /// </summary>
        public Sign Copy()
        {
            // MemberwiseClone copies every field as is, so each collection or object the copy must
            // not share with this sign is replaced in the steps below.
            Sign sign = (Sign)MemberwiseClone();
            // Without this the copy would raise change events to the listeners of this sign.
            sign.PropertyChanged = null;
            sign.GPIOConfiguration = (string[])GPIOConfiguration.Clone();
            sign.AdditionalFilesToPublish = new List<string>(AdditionalFilesToPublish);
            sign.USBDevicesInPresentation = new Dictionary<string, USBDeviceInPresentationProperties>(USBDevicesInPresentation);
            // The collection is new but holds the same event objects, so adding, removing or
            // replacing events in the copy leaves this sign's list alone.
            sign.UserDefinedEvents = new ObservableCollection<UserDefinedEvent>(UserDefinedEvents);
            sign.BeaconSet = BeaconSet.Clone();
            sign.PresentationIdentifierSet = new PresentationIdentifierSet();
            // Each entry is rebuilt from its key, Name and Path, so the copy's identifiers are
            // separate objects.
            foreach (KeyValuePair<string, PresentationIdentifier> entry in PresentationIdentifierSet.PresentationIdentifiers)
                sign.PresentationIdentifierSet.PresentationIdentifiers.Add(entry.Key, new PresentationIdentifier { Name = entry.Value.Name, Path = entry.Value.Path });
            sign._zoneList = new ObservableCollection<Zone>();
            foreach (Zone zone in _zoneList)
            {
                // Zones are cloned one by one in the same order, which IsEqual relies on when it
                // compares by index.
                sign._zoneList.Add((Zone)zone.Clone());
            }
            // Runs after all shared state is copied, so an implementation sees the copy's own
            // collections.
            CopyPartialState(sign);
            return sign;
        }

        /// <summary>
        /// Lets other files of the class deep-copy the state they add.
        /// </summary>
        partial void CopyPartialState(Sign sign);

        public bool IsEqual(Sign sign)
        {
            // Comparing with null gives false rather than throwing.
            if (sign == null)
                return false;

            if (sign._name != _name || sign._model != _model || sign._videoMode != _videoMode ||
                sign.ConnectorType != ConnectorType || sign._monitorOrientation != _monitorOrientation ||
                sign._monitorOverscan != _monitorOverscan || sign.IsMosaic != IsMosaic ||
                sign.DolbyVision != DolbyVision || sign.ForceResolution != ForceResolution ||
                sign.FullResGraphicsEnabled != FullResGraphicsEnabled ||
                sign.TenBitColorEnabled != TenBitColorEnabled || sign.GraphicsZOrder != GraphicsZOrder ||
                sign.AudioConfiguration != AudioConfiguration ||
                sign.DeviceWebPageDisplaySelection != DeviceWebPageDisplaySelection ||
                sign.BackgroundScreenColor != BackgroundScreenColor || sign.CustomAutorun != CustomAutorun ||
                sign.CustomDeviceWebPage != CustomDeviceWebPage || sign.RFChannelDataFilePath != RFChannelDataFilePath ||
                sign.RSSDownloadSpec != RSSDownloadSpec ||
                sign.AutoCreateMediaCounterVariables != AutoCreateMediaCounterVariables ||
                sign.EnableEnhancedSynchronization != EnableEnhancedSynchronization ||
                sign.DeviceIsSyncMaster != DeviceIsSyncMaster ||
                sign.MediaListInactivityTimeoutIsGlobal != MediaListInactivityTimeoutIsGlobal)
            {
                return false;
            }

            // Lists are compared as joined strings, so the order of pins and of additional files
            // matters.
            if (String.Join(",", sign.GPIOConfiguration) != String.Join(",", GPIOConfiguration) ||
                String.Join("|", sign.AdditionalFilesToPublish) != String.Join("|", AdditionalFilesToPublish))
            {
                return false;
            }

            // Counts are checked first so the index-based loops below never read past the end of
            // the other sign's lists.
            if (sign._zoneList.Count != _zoneList.Count || sign.UserDefinedEvents.Count != UserDefinedEvents.Count || !sign.BeaconSet.IsEqual(BeaconSet) ||
                sign.PresentationIdentifierSet.PresentationIdentifiers.Count != PresentationIdentifierSet.PresentationIdentifiers.Count)
                return false;

            // Events are compared by position, so the same events in another order make the signs
            // unequal.
            for (int i = 0; i < UserDefinedEvents.Count; i++)
            {
                if (!UserDefinedEvents[i].IsEqual(sign.UserDefinedEvents[i]))
                    return false;
            }

            foreach (KeyValuePair<string, PresentationIdentifier> entry in PresentationIdentifierSet.PresentationIdentifiers)
            {
                PresentationIdentifier other;
                // Identifiers are matched by key and then by Path only; a missing key in the other
                // sign means unequal.
                if (!sign.PresentationIdentifierSet.PresentationIdentifiers.TryGetValue(entry.Key, out other) || other.Path != entry.Value.Path)
                    return false;
            }

            for (int i = 0; i < _zoneList.Count; i++)
            {
                if (!_zoneList[i].IsEqual(sign._zoneList[i]))
                    return false;
            }

            // Starts true so that, with no partial implementation, signs that passed every check
            // above are equal.
            bool isEqual = true;
            IsEqualPartial(sign, ref isEqual);
            return isEqual;
        }

        /// <summary>
        /// Lets other files of the class compare the state they add.
        /// </summary>
        partial void IsEqualPartial(Sign sign, ref bool isEqual);

        #endregion

        #region Audio

        /// <summary>
        /// Turns the audio preferences as the preferences file holds them ("Analog Audio",
        /// "Multichannel Surround", "Audio-1"...) into a zone's settings, keeping only what the
        /// model can do: USB audio falls back to analog without USB audio, and a mapping to the
        /// second or third analog output falls back to the first without three analog outputs.
        /// </summary>
        public static void GetAudioSettings(string model, string audioOutputPreference, string audioModePreference,
            string audioMappingPreference, out AudioZone.AudioOutputSelection audioOutput,
            out AudioZone.AudioModeSelection audioMode, out AudioZone.AudioMappingSelection audioMapping)
        {
            // These defaults stand whenever a preference string matches no case below, e.g.
            // "Analog Audio" gives AnalogAudio, MultichannelSurround and Audio1.
            audioOutput = AudioZone.AudioOutputSelection.AnalogAudio;
            audioMode = AudioZone.AudioModeSelection.MultichannelSurround;
            audioMapping = AudioZone.AudioMappingSelection.Audio1;

            switch (audioOutputPreference)
            {
                case "USB Audio":
                    audioOutput = AudioZone.AudioOutputSelection.USBAudio;
                    break;
                case "Digital Audio Stereo PCM":
                // Two preference strings map to the same selection here, and two more do below.
                case "HDMI Audio":
                    audioOutput = AudioZone.AudioOutputSelection.DigitalAudioStereoPCM;
                    break;
                case "Digital Audio Raw AC3":
                case "Raw Multichannel":
                    audioOutput = AudioZone.AudioOutputSelection.DigitalAudioRawAC3;
                    break;
                case "Onboard Analog HDMI Mirror Raw":
                    audioOutput = AudioZone.AudioOutputSelection.OnboardAnalogHDMIMirrowRaw;
                    break;
            }

            switch (audioModePreference)
            {
                case "Multichannel Mixed Down to Stereo":
                    audioMode = AudioZone.AudioModeSelection.MixedDownToStereo;
                    break;
                case "Mono Left Mixdown":
                    audioMode = AudioZone.AudioModeSelection.MonoLeftMixdown;
                    break;
                case "Mono Right Mixdown":
                    audioMode = AudioZone.AudioModeSelection.MonoRightMixdown;
                    break;
                case "No Audio":
                    audioMode = AudioZone.AudioModeSelection.NoAudio;
                    break;
            }

            switch (audioMappingPreference)
            {
                case "Audio-2":
                    audioMapping = AudioZone.AudioMappingSelection.Audio2;
                    break;
                case "Audio-3":
                    audioMapping = AudioZone.AudioMappingSelection.Audio3;
                    break;
                case "Audio-all":
                    audioMapping = AudioZone.AudioMappingSelection.AudioAll;
                    break;
            }

            FenmeTecModel fenmeTecModel = FenmeTecModelMgr.GetFenmeTecModel(model);
            // An unknown model leaves the settings as read from the preferences, with no model
            // limits applied.
            if (fenmeTecModel == null)
                return;

            if (audioOutput == AudioZone.AudioOutputSelection.USBAudio &&
                !fenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.USBAudio))
            {
                // Worked example: "USB Audio" on a model without the USBAudio feature ends up as
                // AnalogAudio.
                audioOutput = AudioZone.AudioOutputSelection.AnalogAudio;
            }

            // The test is anything other than Audio1, so "Audio-all" also falls back to Audio1 on
            // a model without three analog channels.
            if (audioMapping != AudioZone.AudioMappingSelection.Audio1 &&
                !fenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.ThreeOnBoardAnalogChannels))
            {
                audioMapping = AudioZone.AudioMappingSelection.Audio1;
            }
        }

        /// <summary>
        /// Ticker text appearance "3" (scrolling) needs a model that scrolls tickers; without one
        /// the ticker is animated ("0").
        /// </summary>
        public static string GetLegalTickerTextAppearance(string textAppearance)
        {
            // Checks the current model, not a model passed in; every value other than "3" is
            // returned unchanged.
            if (textAppearance == "3" && !FenmeTecModelMgr.CurrentModelSupportsFeature(FenmeTecModel.ModelFeature.ScrollingTicker))
                return "0";
            return textAppearance;
        }

        #endregion

        #region Presentation file

        /// <summary>
        /// Version of the presentation file this program writes.
        /// </summary>
        public const string PresentationFileVersion = "1";

        /// <summary>
        /// Writes the presentation (.bpf) to a file.
        /// </summary>
        public void WriteToFile(string filePath)
        {
            // The using block closes the writer and so the file even when writing throws.
            using (XmlTextWriter writer = new XmlTextWriter(filePath, Encoding.UTF8))
            {
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                // publish is false, so the saved file keeps full local paths.
                WriteToXml(writer, false);
                writer.WriteEndDocument();
            }
        }

        /// <summary>
        /// Writes the whole presentation as one BrightAuthor element: the sign's settings under
        /// meta, then each zone with its playlist. Published output leaves out what only the
        /// authoring tool uses, such as local paths.
        /// </summary>
        public void WriteToXml(XmlTextWriter writer, bool publish)
        {
            // The element name must match the check in ReadXml for the file to read back.
            writer.WriteStartElement("BrightAuthor");
            writer.WriteAttributeString("version", PresentationFileVersion);

            writer.WriteStartElement("meta");
            writer.WriteElementString("name", _name);
            writer.WriteElementString("model", _model);
            writer.WriteElementString("videoMode", _videoMode);
            writer.WriteElementString("connectorType", ConnectorType);
            writer.WriteElementString("monitorOrientation", _monitorOrientation.ToString());
            writer.WriteElementString("monitorOverscan", _monitorOverscan);
            writer.WriteElementString("isMosaic", IsMosaic.ToString());
            writer.WriteElementString("dolbyVision", DolbyVision.ToString());
            writer.WriteElementString("forceResolution", ForceResolution.ToString());
            writer.WriteElementString("fullResGraphicsEnabled", FullResGraphicsEnabled.ToString());
            writer.WriteElementString("tenBitColorEnabled", TenBitColorEnabled.ToString());
            writer.WriteElementString("graphicsZOrder", GraphicsZOrder.ToString());
            writer.WriteElementString("audioConfiguration", AudioConfiguration.ToString());
            writer.WriteElementString("deviceWebPageDisplay", DeviceWebPageDisplaySelection.ToString());
            writer.WriteElementString("backgroundScreenColor", BackgroundScreenColor);
            // When publishing only the file name is kept, e.g. a path ending in autorun.brs
            // becomes autorun.brs; an empty path stays empty.
            writer.WriteElementString("customAutorun", publish ? Path.GetFileName(CustomAutorun) : CustomAutorun);
            writer.WriteElementString("customDeviceWebPage", publish ? Path.GetFileName(CustomDeviceWebPage) : CustomDeviceWebPage);
            writer.WriteElementString("rfChannelDataFilePath", publish ? Path.GetFileName(RFChannelDataFilePath) : RFChannelDataFilePath);
            writer.WriteElementString("rssDownloadSpec", RSSDownloadSpec);
            writer.WriteElementString("autoCreateMediaCounterVariables", AutoCreateMediaCounterVariables.ToString());
            writer.WriteElementString("enableEnhancedSynchronization", EnableEnhancedSynchronization.ToString());
            writer.WriteElementString("deviceIsSyncMaster", DeviceIsSyncMaster.ToString());
            writer.WriteElementString("mediaListInactivityTimeoutIsGlobal", MediaListInactivityTimeoutIsGlobal.ToString());
            // Written comma-joined; ReadXml splits on commas, and an empty array writes an empty
            // string that reads back as an empty array.
            writer.WriteElementString("gpioConfiguration", String.Join(",", GPIOConfiguration));
            foreach (string additionalFile in AdditionalFilesToPublish)
            {
                // One element per file; ReadXml appends each occurrence, so the list keeps its
                // order.
                writer.WriteElementString("additionalFileToPublish", publish ? Path.GetFileName(additionalFile) : additionalFile);
            }
            foreach (KeyValuePair<string, USBDeviceInPresentationProperties> usbDevice in USBDevicesInPresentation)
            {
                writer.WriteStartElement("usbDevice");
                writer.WriteAttributeString("name", usbDevice.Key);
                writer.WriteAttributeString("audioOutputType", usbDevice.Value.AudioOutputType.ToString());
                // Null volumes are written as empty strings, and they read back as empty strings
                // rather than null.
                writer.WriteAttributeString("minVolume", usbDevice.Value.MinVolume ?? "");
                writer.WriteAttributeString("maxVolume", usbDevice.Value.MaxVolume ?? "");
                writer.WriteEndElement();
            }
            // Partial meta state is written before the mosaic decoders, all inside meta; ReadXml
            // hands any element it does not know to ReadPartialMetaXml.
            WritePartialMetaXml(writer, publish);
            // Mosaic decoders are written only for mosaic presentations, and ReadXml has no case
            // for them.
            if (IsMosaic)
            {
                WriteMosaicDecoders(writer);
            }
            writer.WriteEndElement(); // meta

            writer.WriteStartElement("zones");
            foreach (Zone zone in _zoneList)
            {
                // Each zone gets this sign as well as the publish flag for its own output.
                zone.WriteToXml(writer, publish, this);
            }
            writer.WriteEndElement(); // zones

            writer.WriteEndElement(); // BrightAuthor
        }

        /// <summary>
        /// Lets other files of the class write the sign state they add, inside meta.
        /// </summary>
        partial void WritePartialMetaXml(XmlTextWriter writer, bool publish);

        /// <summary>
        /// Lets other files of the class read an element of meta that they wrote.
        /// </summary>
        partial void ReadPartialMetaXml(XmlElement element);

        /// <summary>
        /// Builds a sign from the BrightAuthor element of a presentation file. Throws
        /// XmlException when the element is not one.
        /// </summary>
        public static Sign ReadXml(XmlElement root)
        {
            // A null root or a root with another name ends reading with XmlException, which
            // ReadFromFile reports as an invalid file.
            if (root == null || root.Name != "BrightAuthor")
                throw new XmlException("not a presentation file");

            Sign sign = new Sign();
            // The GPIO list is emptied so a file without gpioConfiguration yields no pins rather
            // than the constructor's eight inputs; every other missing element keeps its
            // constructor default.
            sign.GPIOConfiguration = new string[0];

            XmlElement meta = root["meta"];
            if (meta == null)
                throw new XmlException("presentation file without meta");

            // ReadFromFile preserves whitespace, so whitespace nodes arrive here too; the as-cast
            // skips them along with comments.
            foreach (XmlNode node in meta.ChildNodes)
            {
                XmlElement element = node as XmlElement;
                if (element == null)
                    continue;

                string value = element.InnerText;
                switch (element.Name)
                {
                    case "name": sign._name = value; break;
                    case "model": sign._model = value; break;
                    case "videoMode": sign._videoMode = value; break;
                    case "connectorType": sign.ConnectorType = value; break;
                    // Enum.Parse throws ArgumentException on an unknown name and Boolean.Parse
                    // throws FormatException on anything but true or false; ReadFromFile turns
                    // both into an invalid-file status.
                    case "monitorOrientation": sign._monitorOrientation = (MonitorOrientation)Enum.Parse(typeof(MonitorOrientation), value); break;
                    case "monitorOverscan": sign._monitorOverscan = value; break;
                    case "isMosaic": sign.IsMosaic = Boolean.Parse(value); break;
                    case "dolbyVision": sign.DolbyVision = Boolean.Parse(value); break;
                    case "forceResolution": sign.ForceResolution = Boolean.Parse(value); break;
                    case "fullResGraphicsEnabled": sign.FullResGraphicsEnabled = Boolean.Parse(value); break;
                    case "tenBitColorEnabled": sign.TenBitColorEnabled = Boolean.Parse(value); break;
                    case "graphicsZOrder": sign.GraphicsZOrder = (GraphicsZOrderPosition)Enum.Parse(typeof(GraphicsZOrderPosition), value); break;
                    case "audioConfiguration": sign.AudioConfiguration = (AudioConfigurationSelection)Enum.Parse(typeof(AudioConfigurationSelection), value); break;
                    case "deviceWebPageDisplay": sign.DeviceWebPageDisplaySelection = (DeviceWebPageDisplay)Enum.Parse(typeof(DeviceWebPageDisplay), value); break;
                    case "backgroundScreenColor": sign.BackgroundScreenColor = value; break;
                    case "customAutorun": sign.CustomAutorun = value; break;
                    case "customDeviceWebPage": sign.CustomDeviceWebPage = value; break;
                    case "rfChannelDataFilePath": sign.RFChannelDataFilePath = value; break;
                    case "rssDownloadSpec": sign.RSSDownloadSpec = value; break;
                    case "autoCreateMediaCounterVariables": sign.AutoCreateMediaCounterVariables = Boolean.Parse(value); break;
                    case "enableEnhancedSynchronization": sign.EnableEnhancedSynchronization = Boolean.Parse(value); break;
                    case "deviceIsSyncMaster": sign.DeviceIsSyncMaster = Boolean.Parse(value); break;
                    case "mediaListInactivityTimeoutIsGlobal": sign.MediaListInactivityTimeoutIsGlobal = Boolean.Parse(value); break;
                    // An empty value gives no pins; "input,output" gives two.
                    case "gpioConfiguration": sign.GPIOConfiguration = value == "" ? new string[0] : value.Split(','); break;
                    // Appends to the constructor's empty list, one entry per repeated element.
                    case "additionalFileToPublish": sign.AdditionalFilesToPublish.Add(value); break;
                    case "usbDevice":
                        // The indexer is used, so a device name that appears twice keeps its last
                        // entry instead of throwing.
                        sign.USBDevicesInPresentation[element.GetAttribute("name")] = new USBDeviceInPresentationProperties
                        {
                            AudioOutputType = (AudioZone.AudioOutputType)Enum.Parse(typeof(AudioZone.AudioOutputType), element.GetAttribute("audioOutputType")),
                            MinVolume = element.GetAttribute("minVolume"),
                            MaxVolume = element.GetAttribute("maxVolume")
                        };
                        break;
                    default:
                        // Elements no case names go to the partial reader and are dropped when
                        // none is implemented.
                        sign.ReadPartialMetaXml(element);
                        break;
                }
            }

            // The zones' items look up feeds and variables in the current sign, so the sign read
            // is current while they are read.
            XmlElement zones = root["zones"];
            // The previous sign is restored in finally, so a zone that fails to read still leaves
            // CurrentSign as it was.
            Sign currentSign = _currentSign;
            _currentSign = sign;
            try
            {
                if (zones != null)
                {
                    foreach (XmlNode node in zones.ChildNodes)
                    {
                        XmlElement element = node as XmlElement;
                        // Only zone elements are read, in order; a file without zones gives a sign
                        // with no zones.
                        if (element != null && element.Name == "zone")
                            sign._zoneList.Add(Zone.ReadXml(element, sign));
                    }
                }
            }
            finally
            {
                _currentSign = currentSign;
            }

            return sign;
        }

        /// <summary>
        /// Reads a presentation file. A file that is not there or not a presentation gives null
        /// and the reason in openStatus.
        /// </summary>
        public static Sign ReadFromFile(string filePath, out BrightAuthorUtils.PresentationOpenStatus openStatus)
        {
            // A missing file returns FileNotFound without opening anything.
            if (!File.Exists(filePath))
            {
                openStatus = BrightAuthorUtils.PresentationOpenStatus.FileNotFound;
                return null;
            }

            try
            {
                XmlDocument document = new XmlDocument() { PreserveWhitespace = true };
                // Reading stays inside the try so the parse errors ReadXml raises come back as
                // InvalidFile instead of escaping.
                document.Load(filePath);
                Sign sign = ReadXml(document.DocumentElement);
                openStatus = BrightAuthorUtils.PresentationOpenStatus.NoError;
                return sign;
            }
            catch (Exception exception) when (exception is XmlException || exception is FormatException ||
                exception is ArgumentException || exception is OverflowException)
            {
                openStatus = BrightAuthorUtils.PresentationOpenStatus.InvalidFile;
                return null;
            }
        }

        #endregion

        #region Media state names

        /// <summary>
        /// Whether a state may be named newName: a state keeps its own name, but no other state
        /// of the current sign may already have it, nor may it be blank. The user is told why
        /// when it may not.
        /// </summary>
        public static bool MediaStateNameValid(string currentName, string newName)
        {
            // A null error means the name is accepted and nothing is shown.
            string error = GetMediaStateNameError(currentName, newName);
            if (error == null)
                return true;

            ShowEntryError(error);
            return false;
        }

        /// <summary>
        /// Why newName may not name the state now named currentName, or null when it may.
        /// </summary>
        public static string GetMediaStateNameError(string currentName, string newName)
        {
            // Blankness is checked first, so a blank name is refused even when it equals the
            // current one.
            if (String.IsNullOrWhiteSpace(newName))
                return BrightAuthorUtils.GetLocalizedString("MediaStateNameNotBlank");

            // Keeping the same name is always allowed; without a current sign no duplicate check
            // is made.
            if (newName == currentName || CurrentSign == null)
                return null;

            foreach (Zone zone in CurrentSign.ZoneList)
            {
                // Every playlist of every zone is searched, interactive or not, and the first
                // match refuses the name.
                if (zone.Playlist != null && zone.Playlist.MediaStateNameExists(newName))
                    return String.Format("A state named {0} already exists.", newName);
            }

            return null;
        }

        private static void ShowEntryError(string message)
        {
            // Shown modally with an OK button, so validation blocks until the user dismisses it.
            System.Windows.MessageBox.Show(message, BrightAuthorUtils.GetLocalizedString("EntryError"),
                System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
        }

        #endregion

        #region Image buffer pool

        /// <summary>
        /// Static, so the pool is shared by every sign rather than belonging to one instance; keys
        /// are full file paths.
        /// </summary>
        private static Dictionary<string, ImageBufferItem> _imageBufferPool = new Dictionary<string, ImageBufferItem>();

        /// <summary>
        /// Bytes the player keeps for buffered images.
        /// </summary>
        public const int ImageBufferSpaceTotal = 64 * 1024 * 1024;

        /// <summary>
        /// Images kept decoded on the player, by full path.
        /// </summary>
        public static Dictionary<string, ImageBufferItem> ImageBufferPool
        {
            get { return _imageBufferPool; }
        }

        /// <summary>
        /// Kept in step with the pool by the add, remove and clear methods below; setting it
        /// elsewhere desynchronises the total from the entries.
        /// </summary>
        public static int ImageBufferSpaceUsed { get; set; }

        public static int GetImageBufferSpaceTotal()
        {
            return ImageBufferSpaceTotal;
        }

        public static int GetImageBufferSpaceUsed()
        {
            return ImageBufferSpaceUsed;
        }

        public static int GetImageBufferSpaceFree()
        {
            // Adding does not check space, so once the used total passes 67,108,864 bytes the free
            // space is negative.
            return GetImageBufferSpaceTotal() - GetImageBufferSpaceUsed();
        }

        public static bool IsInImageBufferPool(string filePath)
        {
            return _imageBufferPool.ContainsKey(filePath);
        }

        /// <summary>
        /// Adding a file already in the pool changes nothing, so its size is never counted twice.
        /// </summary>
        public static void AddImageBufferPoolItem(string filePath, string fileName, int fileSize)
        {
            // Adding the same path twice, say a 3 MB image, counts 3 MB once; the second call
            // keeps the first name and size.
            if (!_imageBufferPool.ContainsKey(filePath))
            {
                _imageBufferPool.Add(filePath, new ImageBufferItem { FileName = fileName, FileSize = fileSize });
                ImageBufferSpaceUsed += fileSize;
            }
        }

        public static void RemoveImageBufferPoolItem(string filePath)
        {
            ImageBufferItem imageBufferItem;
            // A path not in the pool changes nothing.
            if (_imageBufferPool.TryGetValue(filePath, out imageBufferItem))
            {
                // The size subtracted is the one stored when the file was added, not a fresh size.
                ImageBufferSpaceUsed -= imageBufferItem.FileSize;
                _imageBufferPool.Remove(filePath);
            }
        }

        public static void ClearImageBufferPool()
        {
            _imageBufferPool.Clear();
            // Resets the total together with the entries so used space returns to zero.
            ImageBufferSpaceUsed = 0;
        }

        /// <summary>
        /// Drops the pool entries of images that no item of the current sign uses any more.
        /// </summary>
        public static void RemoveImageBufferOrphanedFiles()
        {
            // Only the keys matter; the dictionary serves as a set of paths in use.
            Dictionary<string, object> imageFilesInUse = new Dictionary<string, object>();
            // With no current sign nothing counts as in use, so the sweep empties the pool.
            if (CurrentSign != null)
            {
                foreach (Zone zone in CurrentSign.ZoneList)
                {
                    if (zone.Playlist != null)
                        zone.Playlist.GetImageFiles(imageFilesInUse);
                }
            }

            // Orphans are collected first because removing from the dictionary while enumerating
            // its keys throws InvalidOperationException.
            List<string> orphanedFiles = new List<string>();
            foreach (string filePath in _imageBufferPool.Keys)
            {
                if (!imageFilesInUse.ContainsKey(filePath))
                    orphanedFiles.Add(filePath);
            }

            foreach (string filePath in orphanedFiles)
            {
                // Removing through RemoveImageBufferPoolItem lowers the used space by each
                // orphan's size.
                RemoveImageBufferPoolItem(filePath);
            }
        }

        #endregion
    }
}
