/*
 * Keeps the program's settings as one process-wide set of static properties, fills them with
 * factory defaults, lays two XML files over them, and saves them back as a single flat XML file.
 * InitializeUserPreferences assigns every default and then calls ReadUserPreferences. That method
 * runs ParseUserPreferences on the packaged template first and then on the user's file, so values
 * from the user's file win. Each parse ends with FixParameters, which upgrades values according to
 * the file's version number, using private fields that hold single-interface network settings
 * between parsing and upgrading. WriteUserPreferences saves version 4, and PublishResources turns
 * the localization dictionary into a sectioned text file.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Drawing;
using System.Diagnostics;
using System.Windows.Forms;
using System.Text;
using System.IO;

using DrawingColor = System.Drawing.Color;

namespace BrightAuthor
{
    /// <summary>
    /// Every member declared here is static, so the class is one shared store. A value assigned
    /// anywhere is the value the next save writes, and a load overwrites the properties in place
    /// rather than building a new object. Most element names in the saved file match the property
    /// names; the ones that differ are noted where they are read or written.
    /// </summary>
    public class UserPreferences
    {
        /// <summary>
        /// These four strings pass through unchanged. The reader stores the element text as it is
        /// and the writer saves the property as it is, with no format check on either side. An
        /// element that is present but empty sets the property to an empty string, while a missing
        /// element keeps the template or default value.
        /// </summary>
        public static string FenmeTecModel { get; set; }
        public static string VideoConnector { get; set; }
        public static string VideoMode { get; set; }
        public static string BackgroundScreenColor { get; set; }

        /// <summary>
        /// This is a public field, not a property, and it stays null until
        /// InitializeUserPreferences replaces it with an empty dictionary. WriteUserPreferences and
        /// PublishResources both enumerate its keys, so calling either one before initialization
        /// fails on the null. Parsing fills it from Localization elements, one entry per Language
        /// attribute.
        /// </summary>
        public static LocalizationResourcesDictionary LocalizationResourcesDictionary = null;

        /// <summary>
        /// Held as text with a default of "3". This class never converts it to a number, so a
        /// non-numeric value loads and saves without error.
        /// </summary>
        public static string NumberOfConnectionsMissedThatResultInRedStatus { get; set; }

        /// <summary>
        /// Backing array for GPIOConfiguration. Its length decides how many gpioN elements the
        /// writer emits, one per entry. The reader recognizes only gpio0 to gpio7.
        /// </summary>
        private static string[] _gpioConfiguration;
        /// <summary>
        /// The setter swaps in a whole new array. A replacement shorter than 8 makes
        /// SetGPIOConfiguration throw for the higher indexes during a later parse, which ends that
        /// parse. A longer one makes the writer emit gpioN elements with no matching reader branch,
        /// so they are skipped on reload.
        /// </summary>
        public static string[] GPIOConfiguration
        {
            get
            {
                return _gpioConfiguration;
            }

            set
            {
                _gpioConfiguration = value;
            }
        }

        /// <summary>
        /// Booleans in this class are saved with ConvertBoolToString and read with
        /// ConvertStringToBool. A missing element keeps the current value, but a present element
        /// holding anything other than "True" sets the value to false. For example, ForceResolution
        /// defaults to true, yet a ForceResolution element whose text is lower-case true loads it
        /// as false.
        /// </summary>
        public static bool ForceResolution { get; set; }
        public static bool DolbyVision { get; set; }
        public static bool FullResGraphicsEnabled { get; set; }

        public static bool TenBitColorEnabled { get; set; }

        /// <summary>
        /// Free-text display settings, copied to and from the file without checks. The defaults are
        /// "noOverscan" and "Landscape".
        /// </summary>
        public static string MonitorOverscan { get; set; }
        public static string MonitorOrientation { get; set; }
        /// <summary>
        /// Eight flags, one for each BP900 and BP200 letter from A to D, and each defaults to true.
        /// They use the usual boolean round trip and are saved and restored separately from the
        /// matching Configuration integers below.
        /// </summary>
        public static bool BP900AConfigureAutomatically { get; set; }
        public static bool BP900BConfigureAutomatically { get; set; }
        public static bool BP900CConfigureAutomatically { get; set; }
        public static bool BP900DConfigureAutomatically { get; set; }
        public static bool BP200AConfigureAutomatically { get; set; }
        public static bool BP200BConfigureAutomatically { get; set; }
        public static bool BP200CConfigureAutomatically { get; set; }
        public static bool BP200DConfigureAutomatically { get; set; }
        /// <summary>
        /// Integers that default to 0. They are written with int.ToString and read through
        /// GetIntFromString, so a blank or malformed element loads as 0 instead of stopping the
        /// parse. The Convert.ToInt32 fields elsewhere in this class behave differently and do stop
        /// it.
        /// </summary>
        public static int BP900AConfiguration { get; set; }
        public static int BP900BConfiguration { get; set; }
        public static int BP900CConfiguration { get; set; }
        public static int BP900DConfiguration { get; set; }
        public static int BP200AConfiguration { get; set; }
        public static int BP200BConfiguration { get; set; }
        public static int BP200CConfiguration { get; set; }
        public static int BP200DConfiguration { get; set; }
        /// <summary>
        /// Enum-typed settings are saved as the member name through ToString and read back with
        /// Enum.Parse. Enum.Parse matches names case-sensitively and also accepts a numeric string.
        /// Any other text throws and ends the parse at that element. CustomDeviceWebPage is a plain
        /// string that defaults to empty.
        /// </summary>
        public static Sign.DeviceWebPageDisplay DeviceWebPageDisplay { get; set; }
        public static string CustomDeviceWebPage { get; set; }
        /// <summary>
        /// The defaults are true and Front. GraphicsZOrder uses the same name-based round trip as
        /// DeviceWebPageDisplay.
        /// </summary>
        public static bool AlphabetizeVariableNames { get; set; }
        public static Sign.GraphicsZOrderPosition GraphicsZOrder { get; set; }
        /// <summary>
        /// AudioOutput and AudioMode are also inputs to FixParameters. For files of version 1 or 2,
        /// their text is turned into the per-connector output types declared below. A version 1
        /// file first has AudioOutput, AudioMode and AudioMapping reset to their defaults, so the
        /// outputs are derived from those defaults.
        /// </summary>
        public static string ViewMode { get; set; }
        public static string AudioOutput { get; set; }
        public static string AudioMode { get; set; }
        public static bool AudioAutoLevel { get; set; }
        public static string AudioMapping { get; set; }

        /// <summary>
        /// One output type per connector, each saved by enum name and read with Enum.Parse. The
        /// defaults are PCM for analog, HDMI and SPDIF, and None for every other connector.
        /// FixParameters starts from this same set when deriving outputs for files below version 3,
        /// so a derived set differs from the defaults only where UpdateAudioParameters changes it.
        /// </summary>
        public static AudioZone.AudioOutputType AnalogOutput { get; set; }
        public static AudioZone.AudioOutputType Analog2Output { get; set; }
        public static AudioZone.AudioOutputType Analog3Output { get; set; }
        public static AudioZone.AudioOutputType HDMIOutput { get; set; }
        public static AudioZone.AudioOutputType SPDIFOutput { get; set; }
        public static AudioZone.AudioOutputType USBOutput { get; set; }
        public static AudioZone.AudioOutputType USBOutputA { get; set; }
        public static AudioZone.AudioOutputType USBOutputB { get; set; }
        public static AudioZone.AudioOutputType USBOutputC { get; set; }
        public static AudioZone.AudioOutputType USBOutputD { get; set; }
        public static AudioZone.AudioOutputType USBOutputTypeA { get; set; }
        public static AudioZone.AudioOutputType USBOutputTypeC { get; set; }
        public static AudioZone.AudioOutputType USBOutput700_1 { get; set; }
        public static AudioZone.AudioOutputType USBOutput700_2 { get; set; }
        public static AudioZone.AudioOutputType USBOutput700_3 { get; set; }
        public static AudioZone.AudioOutputType USBOutput700_4 { get; set; }
        public static AudioZone.AudioOutputType USBOutput700_5 { get; set; }
        public static AudioZone.AudioOutputType USBOutput700_6 { get; set; }
        public static AudioZone.AudioOutputType USBOutput700_7 { get; set; }
        /// <summary>
        /// Defaults to Stereo. It is replaced by the derived mix mode in the same FixParameters
        /// step that sets the outputs.
        /// </summary>
        public static AudioZone.AudioMixMode AudioMixMode { get; set; }
        /// <summary>
        /// Text values kept verbatim. Numeric-looking defaults such as "100", "128" and "64" are
        /// strings here, and this class never parses them, so a non-numeric value loads without
        /// error.
        /// </summary>
        public static string Volume { get; set; }
        public static string LiveVideoInput { get; set; }
        public static string LiveVideoStandard { get; set; }
        public static string Brightness { get; set; }
        public static string Contrast { get; set; }
        public static string Saturation { get; set; }
        public static string Hue { get; set; }
        /// <summary>
        /// The same verbatim string handling covers the time on screen, the two initial volumes and
        /// the sample rate, whose defaults are "0", "100", "100" and "48000".
        /// </summary>
        public static string LiveVideoTimeOnScreen { get; set; }
        public static string InitialVideoVolume { get; set; }
        public static string InitialAudioVolume { get; set; }
        public static string AudioInSampleRate { get; set; }
        /// <summary>
        /// Saved and loaded under the element name DisplayMode, not VideoDisplayMode. The reader
        /// and writer use the same name, so changing only one side would lose the value on reload.
        /// The default is "2D".
        /// </summary>
        public static string VideoDisplayMode { get; set; }
        /// <summary>
        /// Defaults to MixedAudioPCMOnly and uses the enum-name round trip. An unrecognized name in
        /// the file ends the parse at that element.
        /// </summary>
        public static Sign.AudioConfigurationSelection AudioConfiguration { get; set; }

        /// <summary>
        /// Image and slide settings are copied verbatim. SlideDelayInterval and TransitionDuration
        /// stay as text, with defaults "6" and "1.0".
        /// </summary>
        public static string ImageMode { get; set; }
        public static string SlideTransition { get; set; }
        public static string SlideDelayInterval { get; set; }
        public static string TransitionDuration { get; set; }

        /// <summary>
        /// Ticker settings are stored as text and round-trip unchanged. The bitmap, stretch and
        /// safe-region fields default to empty strings, which stand for "not set".
        /// </summary>
        public static string TickerForegroundTextColor { get; set; }
        public static string TickerBackgroundTextColor { get; set; }
        public static string TickerFont { get; set; }
        public static string TickerNumberOfLines { get; set; }
        public static string TickerDisplayTime { get; set; }
        public static string TickerRotation { get; set; }
        public static string TickerAlignment { get; set; }
        public static string TickerTextAppearance { get; set; }
        /// <summary>
        /// The only integer among the ticker settings, default 10000. It is saved with int.ToString
        /// and read back with Convert.ToInt32.
        /// </summary>
        public static int TickerScrollSpeed { get; set; }
        public static string TickerBackgroundBitmapFile { get; set; }
        public static string TickerStretchBackgroundBitmap { get; set; }
        public static string TickerSafeTextRegionX { get; set; }
        public static string TickerSafeTextRegionY { get; set; }
        public static string TickerSafeTextRegionWidth { get; set; }
        public static string TickerSafeTextRegionHeight { get; set; }

        /// <summary>
        /// Live text colours, font and alignment are text. The size is an int that defaults to 0,
        /// and the background-specified flag defaults to false.
        /// </summary>
        public static string LiveTextForegroundTextColor { get; set; }
        public static string LiveTextBackgroundTextColor { get; set; }
        public static string LiveTextFont { get; set; }
        /// <summary>
        /// Read with int.TryParse after a reset to 0, so a bad value in the file cannot stop the
        /// parse.
        /// </summary>
        public static int LiveTextFontSize { get; set; }
        public static string LiveTextAlignment { get; set; }
        public static bool LiveTextBackgroundColorSpecified { get; set; }

        /// <summary>
        /// Clock strings behave like the ticker strings: verbatim text, empty defaults for the
        /// bitmap and safe-region fields, "time" for ClockDisplayTime and "0" for rotation.
        /// </summary>
        public static string ClockDisplayTime { get; set; }
        public static string ClockForegroundTextColor { get; set; }
        public static string ClockBackgroundTextColor { get; set; }
        public static string ClockFont { get; set; }
        public static string ClockBackgroundBitmapFile { get; set; }
        public static string ClockStretchBackgroundBitmap { get; set; }
        public static string ClockSafeTextRegionX { get; set; }
        public static string ClockSafeTextRegionY { get; set; }
        public static string ClockSafeTextRegionWidth { get; set; }
        public static string ClockSafeTextRegionHeight { get; set; }
        public static string ClockRotation { get; set; }
       
        /// <summary>
        /// Empty by default. The reader assigns only a non-empty value, so an empty element in a
        /// later file cannot clear a language set by an earlier one.
        /// </summary>
        public static string Language { get; set; }

        /// <summary>
        /// Video wall integers are read with Convert.ToInt32, so a blank element throws and aborts
        /// the parse. The two screen measurements also treat a stored 0 as a request for the
        /// default. The defaults give a 2 by 2 regular wall with bezels measured by percentage.
        /// </summary>
        public static int VideoWallNumRows { get; set; }
        public static int VideoWallNumColumns { get; set; }
        public static VideoWallType VideoWallType { get; set; }
        public static bool VideoWallShowLayoutScreens { get; set; }
        public static bool MeasureBezelByPercent { get; set; }
        public static int BezelWidthPercentage { get; set; }
        public static int BezelHeightPercentage { get; set; }
        public static int BezelWidthMeasurement { get; set; }
        public static int BezelHeightMeasurement { get; set; }
        public static int ScreenWidthMeasurement { get; set; }
        public static int ScreenHeightMeasurement { get; set; }
        /// <summary>
        /// Replaced, not merged, whenever a VideoWallPublishToLWSUnits element is parsed. It is
        /// written as one unitLabel child per entry. It must not be null when WriteUserPreferences
        /// runs, because the writer iterates it with foreach.
        /// </summary>
        public static List<string> VideoWallPublishToLWSUnits { get; set; }

        /// <summary>
        /// View-mode strings round-trip verbatim. The defaults are "List" or "Thumbs", and "Half"
        /// for PreviewMode.
        /// </summary>
        public static string MediaLibraryViewMode { get; set; }
        public static string PlaylistViewMode { get; set; }
        public static string DynamicPlaylistMediaLibraryViewMode { get; set; }
        public static string DynamicPlaylistViewMode { get; set; }
        public static string VideoWallMediaLibraryViewMode { get; set; }
        public static string VideoWallViewMode { get; set; }
        public static string NetworkLibraryViewMode { get; set; }
        public static string PreviewMode { get; set; }

        /// <summary>
        /// Backing array for CustomColors. The parser writes into it by position, so its length
        /// caps how many colours a file can supply.
        /// </summary>
        private static int[] _customColors;
        /// <summary>
        /// Returns the live array, not a copy, so a caller that edits an entry changes what the
        /// next save writes. Assigning a new array also changes which array the parser fills. With
        /// an array shorter than 16, a CustomColors element of 16 parts throws.
        /// </summary>
        public static int[] CustomColors
        {
            get { return _customColors; }
            set { _customColors = value; }
        }

        /// <summary>
        /// Empty by default and passed through verbatim.
        /// </summary>
        public static string RFChannelDataFilePath { get; set; }

        /// <summary>
        /// Sets the size of the serial configuration array. It also bounds the writer's loop and
        /// the port numbers a SerialPortConfiguration block may use.
        /// </summary>
        public const int NUM_SERIAL_PORTS = 8;
        /// <summary>
        /// Created with NUM_SERIAL_PORTS null slots when the type is initialized.
        /// InitializeUserPreferences fills every slot before any parse writes to slot 0.
        /// </summary>
        static SerialPortConfiguration[] serialPortConfigurations = new SerialPortConfiguration[NUM_SERIAL_PORTS];
        /// <summary>
        /// Getter only, so outside code cannot swap the array, but it can replace slots or change
        /// their objects. The parser replaces a slot with a new object for each
        /// SerialPortConfiguration block. A reference to a slot's object taken before a load
        /// therefore does not show the loaded values.
        /// </summary>
        public static SerialPortConfiguration[] SerialPortConfigurations
        {
            get
            {
                return serialPortConfigurations;
            }
        }

        /// <summary>
        /// UDP settings are strings. FixParameters replaces an empty destination or receiver port
        /// with "5000"; every other value, including a non-numeric one, is kept.
        /// </summary>
        public static string UDPDestinationAddressType { get; set; }
        public static string UDPDestinationAddress { get; set; }
        public static string UDPDestinationPort { get; set; }
        public static string UDPReceiverPort { get; set; }

        /// <summary>
        /// FlipCoordinates holds text such as "false", not a bool, so it is stored and read without
        /// ConvertStringToBool. TimeoutEventDefaultValue is also text, with default "6".
        /// </summary>
        public static string FlipCoordinates { get; set; }
        public static string TimeoutEventDefaultValue { get; set; }

        /// <summary>
        /// Default "auto", copied verbatim.
        /// </summary>
        public static string TouchCursorDisplayMode { get; set; }

        /// <summary>
        /// One visibility flag per event or input kind, each using the usual boolean round trip.
        /// Most default to true. The ones set false in InitializeUserPreferences are the
        /// user-defined events, the eight BP flags, audio time code, success, fail and the two aux
        /// flags.
        /// </summary>
        public static bool TBBUserDefinedEventsVisible { get; set; }
        public static bool TBBTimeoutVisible { get; set; }
        public static bool TBBMediaEndVisible { get; set; }
        public static bool TBBMediaListEndVisible { get; set; }
        public static bool TBBBP900AVisible { get; set; }
        public static bool TBBBP900BVisible { get; set; }
        public static bool TBBBP900CVisible { get; set; }
        public static bool TBBBP900DVisible { get; set; }
        public static bool TBBBP200AVisible { get; set; }
        public static bool TBBBP200BVisible { get; set; }
        public static bool TBBBP200CVisible { get; set; }
        public static bool TBBBP200DVisible { get; set; }

        public static bool TBBQuietVisible { get; set; }
        public static bool TBBLoudVisible { get; set; }
        public static bool TBBButton0Visible { get; set; }
        public static bool TBBButton1Visible { get; set; }
        public static bool TBBButton2Visible { get; set; }
        public static bool TBBButton3Visible { get; set; }
        public static bool TBBButton4Visible { get; set; }
        public static bool TBBButton5Visible { get; set; }
        public static bool TBBButton6Visible { get; set; }
        public static bool TBBButton7Visible { get; set; }
        public static bool TBBTouchVisible { get; set; }
        public static bool TBBSyncVisible { get; set; }
        public static bool TBBZoneMessageVisible { get; set; }
        public static bool TBBInternalSyncVisible { get; set; }
        public static bool TBBUDPVisible { get; set; }
        public static bool TBBSerialVisible { get; set; }
        public static bool TBBKeyboardVisible { get; set; }
        public static bool TBBRemoteVisible { get; set; }
        public static bool TBBUSBVisible { get; set; }
        public static bool TBBAudioTimeCodeVisible { get; set; }
        public static bool TBBVideoTimeCodeVisible { get; set; }
        public static bool TBBTimeClockVisible { get; set; }
        public static bool TBBGPSVisible { get; set; }
        public static bool TBBSuccessVisible { get; set; }
        public static bool TBBFailVisible { get; set; }
        public static bool TBBAuxConnectVisible { get; set; }
        public static bool TBBAuxDisconnectVisible { get; set; }
        public static bool TBBPluginMessageVisible { get; set; }

        // Setup preferences
        public static string SetupUnitConfiguration { get; set; }
        /// <summary>
        /// Setup strings, all text. SetupUnitConfiguration defaults to "standalone" and
        /// BNMSetupGroup to "Default". The connect interval default "300" stays a string.
        /// </summary>
        public static string BNMSetupGroup { get; set; }
        public static string SimpleNetworkingURL { get; set; }
        public static string NetworkingTimeZone { get; set; }
        public static string NetworkingTimeBetweenNetConnects { get; set; }
        /// <summary>
        /// The only boolean among the download-window settings. The range start and length stay
        /// strings and are empty by default.
        /// </summary>
        public static bool NetworkingContentDownloadsRestricted { get; set; }
        public static string NetworkingContentDownloadRangeStart { get; set; }
        public static string NetworkingContentDownloadRangeLength { get; set; }
        public static string NetworkingUnitNamingMethod { get; set; }
        /// <summary>
        /// SFN credential strings. SFNEnableBasicAuthentication is text with default "false", and
        /// it is read with ReadString rather than ConvertStringToBool.
        /// </summary>
        public static string SFNUserName { get; set; }
        public static string SFNPassword { get; set; }
        public static string SFNEnableBasicAuthentication { get; set; }
        /// <summary>
        /// Holds a value with a scheme by default. After each parse, FixParameters rewrites one
        /// specific bare host name to the prefixed form; any other value is kept.
        /// </summary>
        public static string TimeServer { get; set; }
        /// <summary>
        /// The defaults are false for SetupEnableLWS and true for update notifications.
        /// </summary>
        public static bool SetupEnableLWS { get; set; }
        public static bool EnableLWSUpdateNotifications { get; set; }

        /// <summary>
        /// NetworkingUseWireless also steers FixParameters. For files below version 3, it decides
        /// whether the single network setup goes to the wired or the wireless properties.
        /// </summary>
        public static bool NetworkingUseWireless { get; set; }
        public static string SSID { get; set; }
        public static string Passphrase { get; set; }
        /// <summary>
        /// Proxy settings. The address and port are strings and empty by default.
        /// </summary>
        public static bool UseProxy { get; set; }
        public static string ProxyAddress { get; set; }
        public static string ProxyPort { get; set; }

        /// <summary>
        /// The heartbeat interval defaults to "900" as text. The restriction flag and the window
        /// strings follow the same pattern as the content download window.
        /// </summary>
        public static string TimeBetweenHeartbeats { get; set; }
        public static bool HeartbeatsRestricted { get; set; }
        public static string HeartbeatsRangeStart { get; set; }
        public static string HeartbeatsRangeLength { get; set; }

        // configure network settings
        public static bool UseDHCPWired { get; set; }
        /// <summary>
        /// Wired address settings. The DHCP flag just above them is saved under the element name
        /// DHCPWired. The address strings default to empty.
        /// </summary>
        public static string StaticIPAddressWired { get; set; }
        public static string SubnetMaskWired { get; set; }
        public static string GatewayWired { get; set; }
        public static string DNS1Wired { get; set; }
        public static string DNS2Wired { get; set; }
        public static string DNS3Wired { get; set; }
        /// <summary>
        /// Rate-limit modes are lower-cased when read. The rates are integers read through
        /// GetRateLimit, so a malformed rate loads as 0. All wired modes default to "unlimited"
        /// with a rate of 0.
        /// </summary>
        public static string RateLimitModeOutsideWindowWired { get; set; }
        public static int RateLimitRateOutsideWindowWired { get; set; }
        public static string RateLimitModeInWindowWired { get; set; }
        public static int RateLimitRateInWindowWired { get; set; }
        public static string RateLimitModeInitialDownloadsWired { get; set; }
        public static int RateLimitRateInitialDownloadsWired { get; set; }
        /// <summary>
        /// Wired WPA Enterprise settings. The two enums use the name round trip through Enum.Parse;
        /// the paths and credentials are verbatim strings, empty by default.
        /// </summary>
        public static bool EnableWPAEnterpriseAuthenticationWired { get; set; }
        public static WPAEnterpriseType WPAEnterpriseVariantWired { get; set; }
        public static WPAEapTlsCertType EapCertificateWired { get; set; }
        public static string EapCertificateFilePathWired { get; set; }
        public static string EapCertificatePassphraseWired { get; set; }
        public static string EapPemOrDerKeyFilePathWired { get; set; }
        public static string PeapUsernameWired { get; set; }
        public static string PeapPassphraseWired { get; set; }
        public static string CaCertificateFilePathWired { get; set; }

        // configure network settings
        public static bool UseDHCPWireless { get; set; }
        /// <summary>
        /// Wireless counterparts of the wired address settings. Their DHCP flag is saved as
        /// DHCPWireless.
        /// </summary>
        public static string StaticIPAddressWireless { get; set; }
        /// <summary>
        /// Same structure and defaults as the wired WPA Enterprise group.
        /// </summary>
        public static bool EnableWPAEnterpriseAuthenticationWireless { get; set; }
        public static WPAEnterpriseType WPAEnterpriseVariantWireless { get; set; }
        public static WPAEapTlsCertType EapCertificateWireless { get; set; }
        public static string EapCertificateFilePathWireless { get; set; }
        public static string EapCertificatePassphraseWireless { get; set; }
        public static string EapPemOrDerKeyFilePathWireless { get; set; }
        public static string PeapUsernameWireless { get; set; }
        public static string PeapPassphraseWireless { get; set; }
        public static string CaCertificateFilePathWireless { get; set; }
        public static string SubnetMaskWireless { get; set; }
        public static string GatewayWireless { get; set; }
        public static string DNS1Wireless { get; set; }
        public static string DNS2Wireless { get; set; }
        public static string DNS3Wireless { get; set; }

        /// <summary>
        /// Wireless rate limits, lower-cased on read and parsed with GetRateLimit like the wired
        /// ones.
        /// </summary>
        public static string RateLimitModeOutsideWindowWireless { get; set; }
        public static int RateLimitRateOutsideWindowWireless { get; set; }
        public static string RateLimitModeInWindowWireless { get; set; }
        public static int RateLimitRateInWindowWireless { get; set; }
        public static string RateLimitModeInitialDownloadsWireless { get; set; }
        public static int RateLimitRateInitialDownloadsWireless { get; set; }

        // targeting preferences
        public static string NetworkingTargetSetupFolder { get; set; }
        /// <summary>
        /// Folder strings, empty by default. When a file supplies a non-empty ExportTargetFolder,
        /// the reader also passes it to SetDirectory.
        /// </summary>
        public static string ExportTargetFolder { get; set; }

        /// <summary>
        /// PublishTarget defaults to "folder". The writer saves the URL with its value, but writes
        /// the two folder elements with empty text; those folders reach SetDirectory only when a
        /// file supplies them non-empty.
        /// </summary>
        public static string PublishTarget { get; set; }
        public static string PublishLocalStorageTargetFolder { get; set; }
        public static string PublishSimpleNetworkingURL { get; set; }
        public static string PublishSimpleNetworkingTargetFolder { get; set; }
        /// <summary>
        /// BNM sign-in flags, both false by default, followed by the default group names, which are
        /// verbatim strings.
        /// </summary>
        public static bool BNMRememberCredentials { get; set; }
        public static bool BNMAutoSignIn { get; set; }
        public static string BNMDefaultPublishGroup { get; set; }
        public static string BNMDefaultPublishBrightWallGroup { get; set; }

        // advanced settings
        public static bool EnableSerialDebugging { get; set; }
        /// <summary>
        /// Logging and debugging flags. All default to false and use the usual boolean round trip.
        /// </summary>
        public static bool EnableSystemLogDebugging { get; set; }
        public static bool PlaybackLoggingEnabled { get; set; }
        public static bool EventLoggingEnabled { get; set; }
        public static bool StateLoggingEnabled { get; set; }
        public static bool DiagnosticLoggingEnabled { get; set; }
        public static bool VariableLoggingEnabled { get; set; }
        public static bool UploadLogFilesAtBoot { get; set; }
        public static bool UploadLogFilesAtSpecificTime { get; set; }
        /// <summary>
        /// Integer, default 0. It is read with int.TryParse, so a bad value becomes 0.
        /// </summary>
        public static int UploadLogFilesTime { get; set; }
        public static string UploadLogFilesSimpleNetworkingHandler { get; set; }
        /// <summary>
        /// Service flags. EnableALROVIK defaults to false and the other three to true.
        /// </summary>
        public static bool EnableALROVIK { get; set; }
        public static bool EnableLWS { get; set; }
        public static bool EnableBonjour { get; set; }
        public static bool EnableSimpleFileNetworking { get; set; }
        public static bool DWSEnabled { get; set; }
        /// <summary>
        /// Text value, empty by default, copied verbatim.
        /// </summary>
        public static string DWSPassword { get; set; }
        /// <summary>
        /// BA proxy settings. The remember-user-name flag is saved under
        /// BAProxyServerRememberUserName, which differs from its property name.
        /// </summary>
        public static bool UseBAProxyServer { get; set; }
        public static string BAProxyServerAddress { get; set; }
        public static string BAProxyServerPort { get; set; }
        public static bool BAProxyRememberUserName { get; set; }
        public static string BAProxyServerUserName { get; set; }
        public static string BAProxyServerDomain { get; set; }

        // preferences
        public static bool PublishOverwriteDontAskAgain { get; set; }
        /// <summary>
        /// Dialog and prompt preferences that use the usual boolean round trip.
        /// ShowImageFileResizeDialog, SavePropertiesForAllFuture, its video-wall counterpart and
        /// MediaListInactivityTimeoutIsGlobal default to true.
        /// </summary>
        public static bool PublishOverwriteDontCopy { get; set; }
        public static bool ShowImageFileResizeDialog { get; set; }
        public static bool ResizeImages { get; set; }
        /// <summary>
        /// The defaults are "auto" and "bottom".
        /// </summary>
        public static string TransitionDisplayMode { get; set; }
        public static string TransitionDisplayLabelLocation { get; set; }
        public static bool SavePropertiesDontAskAgain { get; set; }
        public static bool SavePropertiesForAllFuture { get; set; }
        public static bool SaveScheduleDontAskAgain { get; set; }
        /// <summary>
        /// The default is "LastFolderUsed".
        /// </summary>
        public static string ExecuteNewSignInitialFolder { get; set; }
        public static bool SavePropertiesDontAskAgainVideoWalls { get; set; }
        public static bool SavePropertiesForAllFutureVideoWalls { get; set; }
        /// <summary>
        /// Two on/off inactivity flags, each with its time held as text, both "30" by default.
        /// </summary>
        public static bool MediaListInactivityTimeoutIsGlobal { get; set; }
        public static bool InactivityTimeout { get; set; }
        public static string InactivityTime { get; set; }
        public static bool MediaListStateInactivityTimeout { get; set; }
        public static string MediaListStateInactivityTime { get; set; }
        /// <summary>
        /// Update intervals, on-screen times and rotation are text, with defaults "300", "300",
        /// "0", "0" and "0".
        /// </summary>
        public static string LiveTextRSSUpdateInterval { get; set; }
        public static bool AutoCreateMediaCounterVariables { get; set; }
        public static bool ResetVariablesOnPresentationStart { get; set; }
        public static string NetworkedVariablesUpdateInterval { get; set; }
        public static string VideoStreamTimeOnScreen { get; set; }

        public static string MjpegStreamTimeOnScreen { get; set; }
        public static string MjpegStreamRotation { get; set; }

        /// <summary>
        /// Default 4. It is read with Convert.ToInt32, so a blank value throws and ends the parse.
        /// </summary>
        public static int FadeLength { get; set; }

        /// <summary>
        /// Four warning flags that default to true. After a file found through GetPriorFileVersion
        /// is parsed, FixParameters sets DisplayMinimumFWVersionWarning back to true, overriding
        /// what that file stored.
        /// </summary>
        public static bool DisplayMinimumFWVersionWarning { get; set; }
        public static bool DisplayContentUpdatePasswordClearedWarning { get; set; }
        public static bool DisplayReadOnlyFileSystemRequiredWarning { get; set; }
        public static bool DisplayReadWriteFileSystemRequiredWarning { get; set; }
        /// <summary>
        /// The default order is "Wired" then "Wireless", saved verbatim.
        /// </summary>
        public static string NetworkConnectionPriority0 { get; set; }
        public static string NetworkConnectionPriority1 { get; set; }

        // Allowed networking feed types
        public static bool ContentDataTypeEnabledWired { get; set; }
        /// <summary>
        /// Feed-type switches for each interface, all true by default.
        /// </summary>
        public static bool TextFeedsDataTypeEnabledWired { get; set; }
        public static bool HealthDataTypeEnabledWired { get; set; }
        public static bool MediaFeedsDataTypeEnabledWired { get; set; }
        public static bool LogUploadsDataTypeEnabledWired { get; set; }

        public static bool ContentDataTypeEnabledWireless { get; set; }
        public static bool TextFeedsDataTypeEnabledWireless { get; set; }
        public static bool HealthDataTypeEnabledWireless { get; set; }
        public static bool MediaFeedsDataTypeEnabledWireless { get; set; }
        public static bool LogUploadsDataTypeEnabledWireless { get; set; }

        /// <summary>
        /// Text value whose default is the same text as BackgroundScreenColor's default.
        /// </summary>
        public static string IdleScreenColor { get; set; }

        /// <summary>
        /// Backups are off by default. The frequency and the file count are text, both "5".
        /// </summary>
        public static bool EnableBackups { get; set; }
        public static string BackupFrequency { get; set; }
        public static string BackupMaximumNumberOfFiles { get; set; }

        /// <summary>
        /// Storage limits. InitializeUserPreferences never assigns the MB fields, so they start at
        /// the int default of 0 or keep values from an earlier load. The percentage defaults are
        /// 45, 45, 10, 0 and 0, which add up to 100. All ten integers are read through
        /// GetIntFromString.
        /// </summary>
        public static bool LimitStorageSpace { get; set; }
        public static bool SpaceLimitedByAbsoluteSize { get; set; }
        public static int PublishedDataSizeLimitMB { get; set; }
        public static int DynamicDataSizeLimitMB { get; set; }
        public static int HTMLDataSizeLimitMB { get; set; }
        public static int HTMLLocalStorageSizeLimitMB { get; set; }
        public static int HTMLIndexedDBSizeLimitMB { get; set; }
        public static int PublishedDataSizeLimitPercentage { get; set; }
        public static int DynamicDataSizeLimitPercentage { get; set; }
        public static int HTMLDataSizeLimitPercentage { get; set; }
        public static int HTMLLocalStorageSizeLimitPercentage { get; set; }
        public static int HTMLIndexedDBSizeLimitPercentage { get; set; }

        /// <summary>
        /// Snapshot settings. The flag defaults to false, the numbers are held as text ("15", "5",
        /// "50"), portrait is false and the handler is empty.
        /// </summary>
        public static bool EnableRemoteSnapshot { get; set; }
        public static string RemoteSnapshotInterval { get; set; }
        public static string RemoteSnapshotMaxImages { get; set; }
        public static string RemoteSnapshotJpegQualityLevel { get; set; }
        public static bool RemoteSnapshotDisplayPortrait { get; set; }
        public static string RemoteSnapshotFilesSimpleNetworkingHandler { get; set; }
        /// <summary>
        /// In declaration order, these six flags default to false, true, false, true, false and
        /// false.
        /// </summary>
        public static bool DelayScheduleChangeUntilMediaEndEvent { get; set; }
        public static bool DisplayGroups { get; set; }
        public static bool DisplayBrightWallGroups { get; set; }
        public static bool DisplayPresentations { get; set; }
        public static bool DisplayBrightWallPresentations { get; set; }
        public static bool DisplayBrightWallConfigurations { get; set; }

        /// <summary>
        /// The splash-screen and proxy-bypass flags default to false, and the path defaults to
        /// empty.
        /// </summary>
        public static bool UseCustomSplashScreen { get; set; }
        public static string CustomSplashScreenFilePath { get; set; }
        public static bool BypassProxyFenmeTecNetwork { get; set; }
        public static bool BypassProxyFenmeTecNetworkFeeds { get; set; }

        private static List<string> _bypassProxyHosts;
        /// <summary>
        /// Initialization installs a new empty list. Each BypassProxyHost element then appends one
        /// entry, and the writer emits one element per entry in list order.
        /// </summary>
        public static List<string> BypassProxyHosts
        {
            get { return _bypassProxyHosts; }
            set { _bypassProxyHosts = value; }
        }
        /// <summary>
        /// Default false, using the usual boolean round trip.
        /// </summary>
        public static bool UseMosaicMode { get; set; }

        /// <summary>
        /// Sets every factory default and then loads the saved files over them. It must run before
        /// any other member is used: several collections and arrays are created only here, and the
        /// parser writes into them by index.
        /// </summary>
        public static void InitializeUserPreferences()
        {
            // Defaults are assigned in groups that follow the property declarations. The parse
            // that follows overwrites only properties whose elements appear in a file, so each
            // value here is what a missing element leaves behind.
            FenmeTecModel = "HD110";
            VideoConnector = "HDMI";
            VideoMode = "1920x1080x60p";
            BackgroundScreenColor = "FF000000";
            // ForceResolution is the only one of these four display flags that is on by default.
            ForceResolution = true;
            DolbyVision = false;
            FullResGraphicsEnabled = false;
            TenBitColorEnabled = false;
            MonitorOverscan = "noOverscan";
            MonitorOrientation = "Landscape";
            // Eight GPIO slots. The parser writes indexes 0-7 into this array, so its length must
            // not shrink below 8.
            _gpioConfiguration = new string[8];
            // Each slot starts as "input", so a file that lists only some gpioN elements leaves
            // the others as input.
            for (int i = 0; i < _gpioConfiguration.Length; i++)
            {
                _gpioConfiguration[i] = "input";
            }

            // Each BP unit starts with automatic configuration on and configuration number 0.
            BP900AConfigureAutomatically = true;
            BP900BConfigureAutomatically = true;
            BP900CConfigureAutomatically = true;
            BP900DConfigureAutomatically = true;
            BP200AConfigureAutomatically = true;
            BP200BConfigureAutomatically = true;
            BP200CConfigureAutomatically = true;
            BP200DConfigureAutomatically = true;

            BP900AConfiguration = 0;
            BP900BConfiguration = 0;
            BP900CConfiguration = 0;
            BP900DConfiguration = 0;
            BP200AConfiguration = 0;
            BP200BConfiguration = 0;
            BP200CConfiguration = 0;
            BP200DConfiguration = 0;

            // FixParameters restores these same three audio strings for version 1 files.
            ViewMode = "Letterboxed and Centered";
            AudioOutput = "Analog Audio";
            AudioMode = "Multichannel Surround";
            AudioMapping = "Audio-1";
            // This output set matches the starting set FixParameters uses when deriving outputs.
            // The two must be changed together to keep derived and factory values the same.
            AnalogOutput = AudioZone.AudioOutputType.PCM;
            Analog2Output = AudioZone.AudioOutputType.None;
            Analog3Output = AudioZone.AudioOutputType.None;
            HDMIOutput = AudioZone.AudioOutputType.PCM;
            SPDIFOutput = AudioZone.AudioOutputType.PCM;
            USBOutput = AudioZone.AudioOutputType.None;
            USBOutputA = AudioZone.AudioOutputType.None;
            USBOutputB = AudioZone.AudioOutputType.None;
            USBOutputC = AudioZone.AudioOutputType.None;
            USBOutputD = AudioZone.AudioOutputType.None;
            USBOutputTypeA = AudioZone.AudioOutputType.None;
            USBOutputTypeC = AudioZone.AudioOutputType.None;
            USBOutput700_1 = AudioZone.AudioOutputType.None;
            USBOutput700_2 = AudioZone.AudioOutputType.None;
            USBOutput700_3 = AudioZone.AudioOutputType.None;
            USBOutput700_4 = AudioZone.AudioOutputType.None;
            USBOutput700_5 = AudioZone.AudioOutputType.None;
            USBOutput700_6 = AudioZone.AudioOutputType.None;
            USBOutput700_7 = AudioZone.AudioOutputType.None;
            AudioMixMode = AudioZone.AudioMixMode.Stereo;

            // Volume and slide defaults are strings even where they look numeric.
            Volume = "100";
            ImageMode = "Center Image";
            SlideTransition = "No effect";
            SlideDelayInterval = "6";
            TransitionDuration = "1.0";
            // Ticker, live text and clock share the same two default colour texts.
            TickerForegroundTextColor = "FFA0A0A0";
            TickerBackgroundTextColor = "FF000000";
            TickerFont = "System";
            TickerNumberOfLines = "3";
            TickerDisplayTime = "5";
            TickerRotation = "0";
            TickerAlignment = "left";
            TickerTextAppearance = "0";
            // The integer default for the ticker scroll speed.
            TickerScrollSpeed = 10000;
            TickerBackgroundBitmapFile = "";
            TickerStretchBackgroundBitmap = "";
            TickerSafeTextRegionX = "";
            TickerSafeTextRegionY = "";
            TickerSafeTextRegionWidth = "";
            TickerSafeTextRegionHeight = "";
            LiveTextForegroundTextColor = "FFA0A0A0";
            LiveTextBackgroundTextColor = "FF000000";
            LiveTextFont = "System";
            // 0 is also the value the parser falls back to when a stored size cannot be parsed.
            LiveTextFontSize = 0;
            LiveTextAlignment = "left";
            LiveTextBackgroundColorSpecified = false;
            ClockDisplayTime = "time";
            ClockForegroundTextColor = "FFA0A0A0";
            ClockBackgroundTextColor = "FF000000";
            ClockFont = "System";
            ClockBackgroundBitmapFile = "";
            ClockStretchBackgroundBitmap = "";
            ClockSafeTextRegionX = "";
            ClockSafeTextRegionY = "";
            ClockSafeTextRegionWidth = "";
            ClockSafeTextRegionHeight = "";
            ClockRotation = "0";

            // Left empty until a Language element with text replaces it.
            Language = "";
            // A fresh dictionary is needed before parsing, because Localization elements are added
            // to it by key.
            LocalizationResourcesDictionary = new LocalizationResourcesDictionary();

            // The library and playlist panes start in "List" view, while the dynamic playlist and
            // video wall panes start in "Thumbs".
            MediaLibraryViewMode = "List";
            PlaylistViewMode = "List";
            DynamicPlaylistMediaLibraryViewMode = "Thumbs";
            DynamicPlaylistViewMode = "Thumbs";
            VideoWallMediaLibraryViewMode = "Thumbs";
            VideoWallViewMode = "Thumbs";
            NetworkLibraryViewMode = "List";
            PreviewMode = "Half";

            // A 2 by 2 regular wall with layout screens shown and both bezel percentages at 0.
            VideoWallNumRows = 2;
            VideoWallNumColumns = 2;
            VideoWallType = VideoWallType.Regular;
            VideoWallShowLayoutScreens = true;
            MeasureBezelByPercent = true;
            BezelWidthPercentage = 0;
            BezelHeightPercentage = 0;
            BezelWidthMeasurement = 0;
            BezelHeightMeasurement = 0;
            // The parser substitutes these same two numbers when a file stores 0 for either screen
            // measurement.
            ScreenWidthMeasurement = 402;
            ScreenHeightMeasurement = 375;

            // A new list on every initialization, so a list a caller held from an earlier load is
            // no longer the one that gets saved.
            VideoWallPublishToLWSUnits = new List<string>();
            RFChannelDataFilePath = string.Empty;

            // Every slot is filled before parsing, because the legacy BaudRate, DataBits, Parity
            // and StopBits elements change fields of slot 0 directly and would otherwise hit null.
            for (int i = 0; i < NUM_SERIAL_PORTS; i++)
            {
                // A separate object per slot, so changing one port does not affect another. The
                // defaults are 115200 baud, 8 data bits, parity N, 1 stop bit, ASCII protocol, CR
                // as the end of line in both directions and signals not inverted.
                serialPortConfigurations[i] = new SerialPortConfiguration() { BaudRate = "115200", DataBits = "8", Parity = "N", StopBits = "1", Protocol = "ASCII", SendEol = "CR", ReceiveEol = "CR", InvertSignals = false };
            }

            // The address type defaults to "IPAddress". Both ports default to "5000", the value
            // FixParameters substitutes for a blank port.
            UDPDestinationAddressType = "IPAddress";
            UDPDestinationAddress = "255.255.255.255";
            UDPDestinationPort = "5000";
            UDPReceiverPort = "5000";

            // Text values: FlipCoordinates holds the string "false", not a bool.
            FlipCoordinates = "false";
            TimeoutEventDefaultValue = "6";
            TouchCursorDisplayMode = "auto";
            // TBB defaults, matching the pattern described at the declarations.
            TBBUserDefinedEventsVisible = false;
            TBBTimeoutVisible = true;
            TBBMediaEndVisible = true;
            TBBMediaListEndVisible = true;
            TBBBP900AVisible = false;
            TBBBP900BVisible = false;
            TBBBP900CVisible = false;
            TBBBP900DVisible = false;
            TBBBP200AVisible = false;
            TBBBP200BVisible = false;
            TBBBP200CVisible = false;
            TBBBP200DVisible = false;
            TBBQuietVisible = true;
            TBBLoudVisible = true;
            TBBButton0Visible = true;
            TBBButton1Visible = true;
            TBBButton2Visible = true;
            TBBButton3Visible = true;
            TBBButton4Visible = true;
            TBBButton5Visible = true;
            TBBButton6Visible = true;
            TBBButton7Visible = true;
            TBBTouchVisible = true;
            TBBSyncVisible = true;
            TBBZoneMessageVisible = true;
            TBBInternalSyncVisible = true;
            TBBUDPVisible = true;
            TBBSerialVisible = true;
            TBBKeyboardVisible = true;
            TBBRemoteVisible = true;
            TBBUSBVisible = true;
            TBBAudioTimeCodeVisible = false;
            TBBVideoTimeCodeVisible = true;
            TBBTimeClockVisible = true;
            TBBGPSVisible = true;
            TBBSuccessVisible = false;
            TBBFailVisible = false;
            TBBAuxConnectVisible = false;
            TBBAuxDisconnectVisible = false;
            TBBPluginMessageVisible = true;

            // Live video defaults, all held as text.
            LiveVideoInput = "S-Video";
            LiveVideoStandard = "NTSC-M";
            Brightness = "128";
            Contrast = "64";
            Saturation = "64";
            Hue = "0";
            LiveVideoTimeOnScreen = "0";
            InitialVideoVolume = "100";
            InitialAudioVolume = "100";
            AudioInSampleRate = "48000";
            VideoDisplayMode = "2D";
            // AudioConfiguration starts at MixedAudioPCMOnly and automatic level control starts
            // off.
            AudioConfiguration = Sign.AudioConfigurationSelection.MixedAudioPCMOnly;
            AudioAutoLevel = false;

            NumberOfConnectionsMissedThatResultInRedStatus = "3";

            // setup preferences
            SetupUnitConfiguration = "standalone";
            // Network setup defaults. An empty string means the value is not set, and the connect
            // interval is "300".
            BNMSetupGroup = "Default";
            SimpleNetworkingURL = "";
            NetworkingTimeZone = "";
            NetworkingTimeBetweenNetConnects = "300";
            NetworkingContentDownloadsRestricted = false;
            NetworkingContentDownloadRangeStart = "";
            NetworkingContentDownloadRangeLength = "";
            NetworkingUnitNamingMethod = "";

            // Both target folders start empty.
            NetworkingTargetSetupFolder = "";
            ExportTargetFolder = "";

            // Publish Targets
            PublishTarget = "folder";
            // Publish folders and the URL start empty.
            PublishLocalStorageTargetFolder = "";
            PublishSimpleNetworkingURL = "";
            PublishSimpleNetworkingTargetFolder = "";

            // BNM credentials are not remembered and automatic sign-in is off.
            BNMRememberCredentials = false;
            BNMAutoSignIn = false;

            // Stored with a scheme. FixParameters adds the prefix when an older file held it
            // without one.
            TimeServer = "http://time.fenmetecnetwork.com";
            // The heartbeat interval is "900", with no restriction window.
            TimeBetweenHeartbeats = "900";
            HeartbeatsRestricted = false;
            HeartbeatsRangeStart = "";
            HeartbeatsRangeLength = "";

            // SetupEnableLWS starts off and its update notifications start on.
            SetupEnableLWS = false;
            EnableLWSUpdateNotifications = true;

            // No proxy, wired networking, and empty wireless credentials.
            UseProxy = false;
            ProxyAddress = "";
            ProxyPort = "";
            NetworkingUseWireless = false;
            SSID = "";
            Passphrase = "";
            BNMDefaultPublishGroup = "";
            BNMDefaultPublishBrightWallGroup = string.Empty;

            // EnableALROVIK starts off, while LWS, Bonjour, simple file networking and DWS start
            // on; DWSPassword is empty.
            EnableALROVIK = false;
            EnableLWS = true;
            EnableBonjour = true;
            EnableSimpleFileNetworking = true;
            DWSEnabled = true;
            DWSPassword = string.Empty;
            UseBAProxyServer = false;
            BAProxyServerAddress = "";
            BAProxyServerPort = "";
            BAProxyRememberUserName = false;
            BAProxyServerUserName = "";
            BAProxyServerDomain = "";

            // All logging and upload options start off; the upload time is 0 and the handler is
            // empty.
            EnableSerialDebugging = false;
            EnableSystemLogDebugging = false;
            PlaybackLoggingEnabled = false;
            EventLoggingEnabled = false;
            StateLoggingEnabled = false;
            DiagnosticLoggingEnabled = false;
            VariableLoggingEnabled = false;
            UploadLogFilesAtBoot = false;
            UploadLogFilesAtSpecificTime = false;
            UploadLogFilesTime = 0;
            UploadLogFilesSimpleNetworkingHandler = string.Empty;

            // Prompt preferences. Both "for all future" answers start true and the "don't ask
            // again" flags start false.
            PublishOverwriteDontAskAgain = false;
            PublishOverwriteDontCopy = false;
            ShowImageFileResizeDialog = true;
            ResizeImages = false;
            TransitionDisplayMode = "auto";
            TransitionDisplayLabelLocation = "bottom";
            SavePropertiesDontAskAgain = false;
            SavePropertiesForAllFuture = true;
            SaveScheduleDontAskAgain = false;
            ExecuteNewSignInitialFolder = "LastFolderUsed";
            SavePropertiesDontAskAgainVideoWalls = false;
            SavePropertiesForAllFutureVideoWalls = true;
            MediaListInactivityTimeoutIsGlobal = true;
            InactivityTimeout = false;
            InactivityTime = "30";
            MediaListStateInactivityTimeout = false;
            MediaListStateInactivityTime = "30";
            // Wired is tried before wireless by default.
            NetworkConnectionPriority0 = "Wired";
            NetworkConnectionPriority1 = "Wireless";

            // wired
            UseDHCPWired = true;
            // Wired addressing starts on DHCP with empty static fields.
            StaticIPAddressWired = string.Empty;
            SubnetMaskWired = string.Empty;
            GatewayWired = string.Empty;
            DNS1Wired = string.Empty;
            DNS2Wired = string.Empty;
            DNS3Wired = string.Empty;

            // Every wired feed type starts enabled.
            ContentDataTypeEnabledWired = true;
            TextFeedsDataTypeEnabledWired = true;
            HealthDataTypeEnabledWired = true;
            MediaFeedsDataTypeEnabledWired = true;
            LogUploadsDataTypeEnabledWired = true;

            // Wired rate limits start unlimited with rate 0 in all three windows.
            RateLimitModeOutsideWindowWired = "unlimited";
            RateLimitRateOutsideWindowWired = 0;
            RateLimitModeInWindowWired = "unlimited";
            RateLimitRateInWindowWired = 0;
            RateLimitModeInitialDownloadsWired = "unlimited";
            RateLimitRateInitialDownloadsWired = 0;

            EnableWPAEnterpriseAuthenticationWired = false;
            // WPA Enterprise defaults to the EAP-TLS variant with a PKCS certificate type, and all
            // its paths and credentials are empty.
            WPAEnterpriseVariantWired = WPAEnterpriseType.WPAEnterpriseEapTls;
            EapCertificateWired = WPAEapTlsCertType.WPAEapTlsPKCS;
            EapCertificateFilePathWired = "";
            EapCertificatePassphraseWired = "";
            EapPemOrDerKeyFilePathWired = "";
            PeapUsernameWired = "";
            PeapPassphraseWired = "";
            CaCertificateFilePathWired = "";

            // wireless

            EnableWPAEnterpriseAuthenticationWireless = false;
            // Wireless WPA Enterprise defaults are the same as the wired ones.
            WPAEnterpriseVariantWireless = WPAEnterpriseType.WPAEnterpriseEapTls;
            EapCertificateWireless = WPAEapTlsCertType.WPAEapTlsPKCS;
            EapCertificateFilePathWireless = "";
            EapCertificatePassphraseWireless = "";
            EapPemOrDerKeyFilePathWireless = "";
            PeapUsernameWireless = "";
            PeapPassphraseWireless = "";
            CaCertificateFilePathWireless = "";

            // Wireless addressing starts on DHCP with empty static fields.
            UseDHCPWireless = true;
            StaticIPAddressWireless = string.Empty;
            SubnetMaskWireless = string.Empty;
            GatewayWireless = string.Empty;
            DNS1Wireless = string.Empty;
            DNS2Wireless = string.Empty;
            DNS3Wireless = string.Empty;

            // The wireless outside-window mode defaults to "default", while wired uses
            // "unlimited".
            RateLimitModeOutsideWindowWireless = "default";
            // The remaining wireless windows match wired: "unlimited" with rate 0.
            RateLimitRateOutsideWindowWireless = 0;
            RateLimitModeInWindowWireless = "unlimited";
            RateLimitRateInWindowWireless = 0;
            RateLimitModeInitialDownloadsWireless = "unlimited";
            RateLimitRateInitialDownloadsWireless = 0;

            // Every wireless feed type starts enabled.
            ContentDataTypeEnabledWireless = true;
            TextFeedsDataTypeEnabledWireless = true;
            HealthDataTypeEnabledWireless = true;
            MediaFeedsDataTypeEnabledWireless = true;
            LogUploadsDataTypeEnabledWireless = true;
            // Interval and on-screen defaults are text: "300", "300", "0", "0", "0".
            LiveTextRSSUpdateInterval = "300";
            AutoCreateMediaCounterVariables = false;
            ResetVariablesOnPresentationStart = false;
            NetworkedVariablesUpdateInterval = "300";
            VideoStreamTimeOnScreen = "0";
            MjpegStreamTimeOnScreen = "0";
            MjpegStreamRotation = "0";

            // Integer fade length; the parser reads it with Convert.ToInt32.
            FadeLength = 4;
            // Sixteen entries. The CustomColors parser writes into this array by position and
            // cannot grow it.
            _customColors = new int[16]{6916092,15195440,16107657,1836924,3758726,12566463,7526079,7405793,6945974,241502,2296476,5130294,3102017,7324121,14993507,11730944};

            // All four warnings start enabled.
            DisplayMinimumFWVersionWarning = true;
            DisplayContentUpdatePasswordClearedWarning = true;
            DisplayReadOnlyFileSystemRequiredWarning = true;
            DisplayReadWriteFileSystemRequiredWarning = true;

            // SFN credentials start empty, and basic authentication is the text "false".
            SFNUserName = string.Empty;
            SFNPassword = string.Empty;
            SFNEnableBasicAuthentication = "false";

            // The device web page starts as Standard with no custom page.
            DeviceWebPageDisplay = Sign.DeviceWebPageDisplay.Standard;
            CustomDeviceWebPage = string.Empty;

            // Variable names start alphabetized, graphics start at the front, and the idle colour
            // text matches the background default.
            AlphabetizeVariableNames = true;
            GraphicsZOrder = Sign.GraphicsZOrderPosition.Front;
            IdleScreenColor = "FF000000";

            // Backups start off, with frequency and maximum count both "5".
            EnableBackups = false;
            BackupFrequency = "5";
            BackupMaximumNumberOfFiles = "5";

            // Storage limiting starts off and by percentage. Only the percentages are assigned
            // here; the MB fields are left as they were.
            LimitStorageSpace = false;
            SpaceLimitedByAbsoluteSize = false;
            PublishedDataSizeLimitPercentage = 45;
            DynamicDataSizeLimitPercentage = 45;
            HTMLDataSizeLimitPercentage = 10;
            HTMLLocalStorageSizeLimitPercentage = 0;
            HTMLIndexedDBSizeLimitPercentage = 0;

            // Schedule changes are not delayed; regular groups and presentations are shown, and
            // the BrightWall lists are hidden.
            DelayScheduleChangeUntilMediaEndEvent = false;
            DisplayGroups = true;
            DisplayBrightWallGroups = false;
            DisplayPresentations = true;
            DisplayBrightWallPresentations = false;
            DisplayBrightWallConfigurations = false;

            // Remote snapshots start off; the interval, count and quality are text.
            EnableRemoteSnapshot = false;
            RemoteSnapshotInterval = "15";
            RemoteSnapshotMaxImages = "5";
            RemoteSnapshotJpegQualityLevel = "50";
            RemoteSnapshotDisplayPortrait = false;
            RemoteSnapshotFilesSimpleNetworkingHandler = string.Empty;

            // The custom splash screen and the proxy bypasses start off.
            UseCustomSplashScreen = false;
            CustomSplashScreenFilePath = string.Empty;
            BypassProxyFenmeTecNetwork = false;
            BypassProxyFenmeTecNetworkFeeds = false;
            // Must be a new list before parsing, because BypassProxyHost elements are appended to
            // it.
            BypassProxyHosts = new List<string>();

            // The last default before the files are read; anything assigned after
            // ReadUserPreferences would override values loaded from the files.
            UseMosaicMode = false;

            // preferences - these need to go last
            ReadUserPreferences();
        }

        /// <summary>
        /// Writes every preference to UserPreferences.xml in the user's local app data folder,
        /// replacing the whole file. The version attribute must match the highest version
        /// FixParameters handles, or upgrade steps will run again on the next load.
        /// </summary>
        public static void WriteUserPreferences()
        {
            // get the prefs file path
            string preferencesPath = Path.Combine(Application.LocalUserAppDataPath, "UserPreferences.xml");


            // set up the xml file
            XmlTextWriter writer = new XmlTextWriter(preferencesPath, System.Text.Encoding.UTF8);
            // Indented output puts each element on its own line. The reader skips the whitespace
            // nodes this adds, because it acts only on Element nodes.
            writer.Formatting = Formatting.Indented;
            // Writes the XML declaration. Because Encoding.UTF8 is passed to the constructor, the
            // declaration names UTF-8 and the file begins with a byte order mark.
            writer.WriteStartDocument();

            // begin config
            writer.WriteStartElement("BrightAuthorUserPreferences");
            // Set this to the newest format. Readers treat anything below it as old data and apply
            // upgrades.
            writer.WriteAttributeString("version", "4");

            // begin preferences header
            writer.WriteStartElement("UserPreferences");

            // Elements are written flat inside UserPreferences in a fixed order. The reader
            // matches them by name, not position, so reordering these writes does not change how
            // the file loads. Only the Localization, VideoWallPublishToLWSUnits and serial blocks
            // have nested content.
            writer.WriteElementString("FenmeTecModel", FenmeTecModel);
            writer.WriteElementString("VideoConnector", VideoConnector);
            writer.WriteElementString("VideoMode", VideoMode);
            writer.WriteElementString("BackgroundScreenColor", BackgroundScreenColor);
            // Booleans go through ConvertBoolToString and come out as "True" or "False", the forms
            // ConvertStringToBool reads back.
            writer.WriteElementString("ForceResolution", ConvertBoolToString(ForceResolution));
            writer.WriteElementString("DolbyVision", ConvertBoolToString(DolbyVision));
            writer.WriteElementString("FullResGraphicsEnabled", ConvertBoolToString(FullResGraphicsEnabled));
            writer.WriteElementString("TenBitColorEnabled", ConvertBoolToString(TenBitColorEnabled));
            writer.WriteElementString("MonitorOverscan", MonitorOverscan);
            writer.WriteElementString("MonitorOrientation", MonitorOrientation);
            // Written verbatim; a null string here reaches WriteElementString unchanged.
            writer.WriteElementString("NumberOfConnectionsMissedThatResultInRedStatus", NumberOfConnectionsMissedThatResultInRedStatus);


            // With the default 8-slot array this writes gpio0 through gpio7, one element per slot,
            // in index order.
            for (int i = 0; i < _gpioConfiguration.Length; i++)
            {
                writer.WriteElementString("gpio" + i.ToString(), _gpioConfiguration[i]);
            }

            // The automatic flags come first, then the configuration integers, each under its own
            // property name.
            writer.WriteElementString("BP900AConfigureAutomatically", ConvertBoolToString(BP900AConfigureAutomatically));
            writer.WriteElementString("BP900BConfigureAutomatically", ConvertBoolToString(BP900BConfigureAutomatically));
            writer.WriteElementString("BP900CConfigureAutomatically", ConvertBoolToString(BP900CConfigureAutomatically));
            writer.WriteElementString("BP900DConfigureAutomatically", ConvertBoolToString(BP900DConfigureAutomatically));
            writer.WriteElementString("BP200AConfigureAutomatically", ConvertBoolToString(BP200AConfigureAutomatically));
            writer.WriteElementString("BP200BConfigureAutomatically", ConvertBoolToString(BP200BConfigureAutomatically));
            writer.WriteElementString("BP200CConfigureAutomatically", ConvertBoolToString(BP200CConfigureAutomatically));
            writer.WriteElementString("BP200DConfigureAutomatically", ConvertBoolToString(BP200DConfigureAutomatically));

            // Integers are written with int.ToString in the current culture. Non-negative values
            // produce plain digits, which GetIntFromString parses back.
            writer.WriteElementString("BP900AConfiguration", BP900AConfiguration.ToString());
            writer.WriteElementString("BP900BConfiguration", BP900BConfiguration.ToString());
            writer.WriteElementString("BP900CConfiguration", BP900CConfiguration.ToString());
            writer.WriteElementString("BP900DConfiguration", BP900DConfiguration.ToString());
            writer.WriteElementString("BP200AConfiguration", BP200AConfiguration.ToString());
            writer.WriteElementString("BP200BConfiguration", BP200BConfiguration.ToString());
            writer.WriteElementString("BP200CConfiguration", BP200CConfiguration.ToString());
            writer.WriteElementString("BP200DConfiguration", BP200DConfiguration.ToString());

            // The enum member name is written, so renaming a member makes files saved with the old
            // name fail in Enum.Parse on the next load.
            writer.WriteElementString("DeviceWebPageDisplay", DeviceWebPageDisplay.ToString());
            // A null value here or in the other .ToString() calls throws a NullReferenceException
            // and stops the save part way through.
            writer.WriteElementString("CustomDeviceWebPage", CustomDeviceWebPage.ToString());
            // The boolean round trip, then another enum name and a colour text.
            writer.WriteElementString("AlphabetizeVariableNames", ConvertBoolToString(AlphabetizeVariableNames));
            writer.WriteElementString("GraphicsZOrder", GraphicsZOrder.ToString());
            writer.WriteElementString("IdleScreenColor", IdleScreenColor.ToString());

            // Backup settings: one boolean and two strings.
            writer.WriteElementString("EnableBackups", ConvertBoolToString(EnableBackups));
            writer.WriteElementString("BackupFrequency", BackupFrequency.ToString());
            writer.WriteElementString("BackupMaximumNumberOfFiles", BackupMaximumNumberOfFiles.ToString());

            // Two booleans and ten integers. Each integer is read back through GetIntFromString,
            // so a value of 0 and an unreadable value look the same after reload.
            writer.WriteElementString("LimitStorageSpace", ConvertBoolToString(LimitStorageSpace));
            writer.WriteElementString("SpaceLimitedByAbsoluteSize", ConvertBoolToString(SpaceLimitedByAbsoluteSize));
            writer.WriteElementString("PublishedDataSizeLimitMB", PublishedDataSizeLimitMB.ToString());
            writer.WriteElementString("DynamicDataSizeLimitMB", DynamicDataSizeLimitMB.ToString());
            writer.WriteElementString("HTMLDataSizeLimitMB", HTMLDataSizeLimitMB.ToString());
            writer.WriteElementString("HTMLLocalStorageSizeLimitMB", HTMLLocalStorageSizeLimitMB.ToString());
            writer.WriteElementString("HTMLIndexedDBSizeLimitMB", HTMLIndexedDBSizeLimitMB.ToString());
            writer.WriteElementString("PublishedDataSizeLimitPercentage", PublishedDataSizeLimitPercentage.ToString());
            writer.WriteElementString("DynamicDataSizeLimitPercentage", DynamicDataSizeLimitPercentage.ToString());
            writer.WriteElementString("HTMLDataSizeLimitPercentage", HTMLDataSizeLimitPercentage.ToString());
            writer.WriteElementString("HTMLLocalStorageSizeLimitPercentage", HTMLLocalStorageSizeLimitPercentage.ToString());
            writer.WriteElementString("HTMLIndexedDBSizeLimitPercentage", HTMLIndexedDBSizeLimitPercentage.ToString());

            // Six visibility flags written with ConvertBoolToString.
            writer.WriteElementString("DelayScheduleChangeUntilMediaEndEvent", ConvertBoolToString(DelayScheduleChangeUntilMediaEndEvent));
            writer.WriteElementString("DisplayGroups", ConvertBoolToString(DisplayGroups));
            writer.WriteElementString("DisplayBrightWallGroups", ConvertBoolToString(DisplayBrightWallGroups));
            writer.WriteElementString("DisplayPresentations", ConvertBoolToString(DisplayPresentations));
            writer.WriteElementString("DisplayBrightWallPresentations", ConvertBoolToString(DisplayBrightWallPresentations));
            writer.WriteElementString("DisplayBrightWallConfigurations", ConvertBoolToString(DisplayBrightWallConfigurations));

            // The audio strings that FixParameters may reset or use for deriving outputs when an
            // older-format file is loaded.
            writer.WriteElementString("ViewMode", ViewMode);
            writer.WriteElementString("AudioOutput", AudioOutput);
            writer.WriteElementString("AudioMode", AudioMode);
            writer.WriteElementString("AudioAutoLevel", ConvertBoolToString(AudioAutoLevel));
            writer.WriteElementString("AudioMapping", AudioMapping);

            // Each connector's output type is saved as its enum member name, and the reader parses
            // the same name back with Enum.Parse.
            writer.WriteElementString("AnalogOutput", AnalogOutput.ToString());
            writer.WriteElementString("Analog2Output", Analog2Output.ToString());
            writer.WriteElementString("Analog3Output", Analog3Output.ToString());
            writer.WriteElementString("HDMIOutput", HDMIOutput.ToString());
            writer.WriteElementString("SPDIFOutput", SPDIFOutput.ToString());
            writer.WriteElementString("USBOutput", USBOutput.ToString());
            writer.WriteElementString("USBOutputA", USBOutputA.ToString());
            writer.WriteElementString("USBOutputB", USBOutputB.ToString());
            writer.WriteElementString("USBOutputC", USBOutputC.ToString());
            writer.WriteElementString("USBOutputD", USBOutputD.ToString());
            writer.WriteElementString("USBOutputTypeA", USBOutputTypeA.ToString());
            writer.WriteElementString("USBOutputTypeC", USBOutputTypeC.ToString());
            writer.WriteElementString("USBOutput700_1", USBOutput700_1.ToString());
            writer.WriteElementString("USBOutput700_2", USBOutput700_2.ToString());
            writer.WriteElementString("USBOutput700_3", USBOutput700_3.ToString());
            writer.WriteElementString("USBOutput700_4", USBOutput700_4.ToString());
            writer.WriteElementString("USBOutput700_5", USBOutput700_5.ToString());
            writer.WriteElementString("USBOutput700_6", USBOutput700_6.ToString());
            writer.WriteElementString("USBOutput700_7", USBOutput700_7.ToString());
            writer.WriteElementString("AudioMixMode", AudioMixMode.ToString());

            // Live video text values saved verbatim.
            writer.WriteElementString("Volume", Volume);
            writer.WriteElementString("LiveVideoInput", LiveVideoInput);
            writer.WriteElementString("LiveVideoStandard", LiveVideoStandard);
            writer.WriteElementString("Brightness", Brightness);
            writer.WriteElementString("Contrast", Contrast);
            writer.WriteElementString("Saturation", Saturation);
            writer.WriteElementString("Hue", Hue);
            writer.WriteElementString("LiveVideoTimeOnScreen", LiveVideoTimeOnScreen);

            // The two initial volumes and the sample rate, all as text.
            writer.WriteElementString("InitialVideoVolume", InitialVideoVolume);
            writer.WriteElementString("InitialAudioVolume", InitialAudioVolume);
            writer.WriteElementString("AudioInSampleRate", AudioInSampleRate);
            // VideoDisplayMode is saved under DisplayMode, the name the reader matches.
            writer.WriteElementString("DisplayMode", VideoDisplayMode);
            // The enum member name, parsed back with Enum.Parse.
            writer.WriteElementString("AudioConfiguration", AudioConfiguration.ToString());

            // Image and slide strings saved verbatim.
            writer.WriteElementString("ImageMode", ImageMode);
            writer.WriteElementString("SlideTransition", SlideTransition);
            writer.WriteElementString("SlideDelayInterval", SlideDelayInterval);
            writer.WriteElementString("TransitionDuration", TransitionDuration);

            // The ticker settings; all are strings except the scroll speed below.
            writer.WriteElementString("TickerForegroundTextColor", TickerForegroundTextColor);
            writer.WriteElementString("TickerBackgroundTextColor", TickerBackgroundTextColor);
            writer.WriteElementString("TickerFont", TickerFont);
            writer.WriteElementString("TickerNumberOfLines", TickerNumberOfLines);
            writer.WriteElementString("TickerDisplayTime", TickerDisplayTime);
            writer.WriteElementString("TickerRotation", TickerRotation);
            writer.WriteElementString("TickerAlignment", TickerAlignment);
            writer.WriteElementString("TickerTextAppearance", TickerTextAppearance);
            // Written as digits; the reader's Convert.ToInt32 turns them back into the integer.
            writer.WriteElementString("TickerScrollSpeed", TickerScrollSpeed.ToString());
            writer.WriteElementString("TickerBackgroundBitmapFile", TickerBackgroundBitmapFile);
            writer.WriteElementString("TickerStretchBackgroundBitmap", TickerStretchBackgroundBitmap);
            writer.WriteElementString("TickerSafeTextRegionX", TickerSafeTextRegionX);
            writer.WriteElementString("TickerSafeTextRegionY", TickerSafeTextRegionY);
            writer.WriteElementString("TickerSafeTextRegionWidth", TickerSafeTextRegionWidth);
            writer.WriteElementString("TickerSafeTextRegionHeight", TickerSafeTextRegionHeight);

            // Live text settings; the font size integer is written as digits.
            writer.WriteElementString("LiveTextForegroundTextColor", LiveTextForegroundTextColor);
            writer.WriteElementString("LiveTextBackgroundTextColor", LiveTextBackgroundTextColor);
            writer.WriteElementString("LiveTextFont", LiveTextFont);
            writer.WriteElementString("LiveTextFontSize", LiveTextFontSize.ToString());
            writer.WriteElementString("LiveTextAlignment", LiveTextAlignment);
            // The bool is written with bool.ToString, giving "True"/"False", the only forms
            // ConvertStringToBool accepts as true.
            writer.WriteElementString("LiveTextBackgroundColorSpecified", LiveTextBackgroundColorSpecified.ToString());

            // Clock settings written verbatim.
            writer.WriteElementString("ClockDisplayTime", ClockDisplayTime);
            writer.WriteElementString("ClockForegroundTextColor", ClockForegroundTextColor);
            writer.WriteElementString("ClockBackgroundTextColor", ClockBackgroundTextColor);
            writer.WriteElementString("ClockFont", ClockFont);
            writer.WriteElementString("ClockBackgroundBitmapFile", ClockBackgroundBitmapFile);
            writer.WriteElementString("ClockStretchBackgroundBitmap", ClockStretchBackgroundBitmap);
            writer.WriteElementString("ClockSafeTextRegionX", ClockSafeTextRegionX);
            writer.WriteElementString("ClockSafeTextRegionY", ClockSafeTextRegionY);
            writer.WriteElementString("ClockSafeTextRegionWidth", ClockSafeTextRegionWidth);
            writer.WriteElementString("ClockSafeTextRegionHeight", ClockSafeTextRegionHeight);
            writer.WriteElementString("ClockRotation", ClockRotation);

            // localization
            writer.WriteElementString("Language", Language);
            // One Localization element per language. The language key goes in an attribute so the
            // reader can rebuild the dictionary key.
            foreach (string languageKey in LocalizationResourcesDictionary.Keys)
            {
                // Each dictionary entry gets its own Localization element. Its content comes from
                // the entry's WriteToXml, and the reader hands the same element back to
                // LocalizationResources.ReadXml.
                writer.WriteStartElement("Localization");
                writer.WriteAttributeString("Language", languageKey);
                LocalizationResourcesDictionary[languageKey].WriteToXml(writer);
                writer.WriteEndElement();
            }

            // Pane view modes written verbatim.
            writer.WriteElementString("MediaLibraryViewMode", MediaLibraryViewMode);
            writer.WriteElementString("PlaylistViewMode", PlaylistViewMode);
            writer.WriteElementString("DynamicPlaylistMediaLibraryViewMode", DynamicPlaylistMediaLibraryViewMode);
            writer.WriteElementString("DynamicPlaylistViewMode", DynamicPlaylistViewMode);
            writer.WriteElementString("VideoWallMediaLibraryViewMode", VideoWallMediaLibraryViewMode);
            writer.WriteElementString("VideoWallViewMode", VideoWallViewMode);
            writer.WriteElementString("NetworkLibraryViewMode", NetworkLibraryViewMode);
            // Saved under "PreviewDisplayMode", the element name the reader expects.
            writer.WriteElementString("PreviewDisplayMode", PreviewMode);
            
            // Video wall rows, columns and type. The integers are later read with Convert.ToInt32,
            // so the digits written here are required.
            writer.WriteElementString("VideoWallNumRows", VideoWallNumRows.ToString());
            writer.WriteElementString("VideoWallNumColumns", VideoWallNumColumns.ToString());
            writer.WriteElementString("VideoWallType", VideoWallType.ToString());
            // Written as "True"/"False" through bool.ToString, which ConvertStringToBool reads
            // back as a bool.
            writer.WriteElementString("VideoWallShowLayoutScreens", VideoWallShowLayoutScreens.ToString());
            // MeasureBezelByPercent goes through ConvertBoolToString. That gives the same
            // "True"/"False" text as the direct ToString used just above.
            writer.WriteElementString("MeasureBezelByPercent", ConvertBoolToString(MeasureBezelByPercent));
            writer.WriteElementString("BezelWidthPercentage", BezelWidthPercentage.ToString());
            writer.WriteElementString("BezelHeightPercentage", BezelHeightPercentage.ToString());
            writer.WriteElementString("BezelWidthMeasurement", BezelWidthMeasurement.ToString());
            writer.WriteElementString("BezelHeightMeasurement", BezelHeightMeasurement.ToString());
            writer.WriteElementString("ScreenWidthMeasurement", ScreenWidthMeasurement.ToString());
            writer.WriteElementString("ScreenHeightMeasurement", ScreenHeightMeasurement.ToString());

            // Writes the publish-target list as a parent element with one unitLabel child per
            // entry.
            WriteVideoWallLWSUnitsToXml(writer);

            // write RF Channel Data File
            writer.WriteElementString("RFChannelDataFilePath", RFChannelDataFilePath);

            // serial port configuration
            SerialPortConfiguration[] spc = SerialPortConfigurations;
            // Each port writes its own index, so the reader can place the block in the right slot
            // of the array.
            for (int i = 0; i < NUM_SERIAL_PORTS; i++)
            {
                // Each slot writes its own block; a null slot would throw here.
                // InitializeUserPreferences fills every slot, and the parser replaces slots only
                // with the object ReadXml returns.
                spc[i].WriteToXml(writer, i);
            }

            // UDP strings written verbatim; a blank port written here becomes "5000" after the
            // next load through FixParameters.
            writer.WriteElementString("UDPDestinationAddressType", UDPDestinationAddressType);
            writer.WriteElementString("UDPDestinationAddress", UDPDestinationAddress);
            writer.WriteElementString("UDPDestinationPort", UDPDestinationPort);
            writer.WriteElementString("UDPReceiverPort", UDPReceiverPort);

            // FlipCoordinates is written as the string it holds, not through ConvertBoolToString.
            writer.WriteElementString("FlipCoordinates", FlipCoordinates);
            writer.WriteElementString("TimeoutEventDefaultValue", TimeoutEventDefaultValue);

            // Written verbatim.
            writer.WriteElementString("TouchCursorDisplayMode", TouchCursorDisplayMode);

            // Toolbar visibility flags. Every name matches its property except the GPS flag
            // further down.
            writer.WriteElementString("TBBUserDefinedEventsVisible", ConvertBoolToString(TBBUserDefinedEventsVisible));
            writer.WriteElementString("TBBTimeoutVisible", ConvertBoolToString(TBBTimeoutVisible));
            writer.WriteElementString("TBBMediaEndVisible", ConvertBoolToString(TBBMediaEndVisible));
            writer.WriteElementString("TBBMediaListEndVisible", ConvertBoolToString(TBBMediaListEndVisible));
            writer.WriteElementString("TBBBP900AVisible", ConvertBoolToString(TBBBP900AVisible));
            writer.WriteElementString("TBBBP900BVisible", ConvertBoolToString(TBBBP900BVisible));
            writer.WriteElementString("TBBBP900CVisible", ConvertBoolToString(TBBBP900CVisible));
            writer.WriteElementString("TBBBP900DVisible", ConvertBoolToString(TBBBP900DVisible));
            writer.WriteElementString("TBBBP200AVisible", ConvertBoolToString(TBBBP200AVisible));
            writer.WriteElementString("TBBBP200BVisible", ConvertBoolToString(TBBBP200BVisible));
            writer.WriteElementString("TBBBP200CVisible", ConvertBoolToString(TBBBP200CVisible));
            writer.WriteElementString("TBBBP200DVisible", ConvertBoolToString(TBBBP200DVisible));

            writer.WriteElementString("TBBQuietVisible", ConvertBoolToString(TBBQuietVisible));
            writer.WriteElementString("TBBLoudVisible", ConvertBoolToString(TBBLoudVisible));
            writer.WriteElementString("TBBButton0Visible", ConvertBoolToString(TBBButton0Visible));
            writer.WriteElementString("TBBButton1Visible", ConvertBoolToString(TBBButton1Visible));
            writer.WriteElementString("TBBButton2Visible", ConvertBoolToString(TBBButton2Visible));
            writer.WriteElementString("TBBButton3Visible", ConvertBoolToString(TBBButton3Visible));
            writer.WriteElementString("TBBButton4Visible", ConvertBoolToString(TBBButton4Visible));
            writer.WriteElementString("TBBButton5Visible", ConvertBoolToString(TBBButton5Visible));
            writer.WriteElementString("TBBButton6Visible", ConvertBoolToString(TBBButton6Visible));
            writer.WriteElementString("TBBButton7Visible", ConvertBoolToString(TBBButton7Visible));
            writer.WriteElementString("TBBTouchVisible", ConvertBoolToString(TBBTouchVisible));
            writer.WriteElementString("TBBSyncVisible", ConvertBoolToString(TBBSyncVisible));
            writer.WriteElementString("TBBZoneMessageVisible", ConvertBoolToString(TBBZoneMessageVisible));
            writer.WriteElementString("TBBInternalSyncVisible", ConvertBoolToString(TBBInternalSyncVisible));
            writer.WriteElementString("TBBUDPVisible", ConvertBoolToString(TBBUDPVisible));
            writer.WriteElementString("TBBSerialVisible", ConvertBoolToString(TBBSerialVisible));
            writer.WriteElementString("TBBKeyboardVisible", ConvertBoolToString(TBBKeyboardVisible));
            writer.WriteElementString("TBBRemoteVisible", ConvertBoolToString(TBBRemoteVisible));
            writer.WriteElementString("TBBUSBVisible", ConvertBoolToString(TBBUSBVisible));
            writer.WriteElementString("TBBAudioTimeCodeVisible", ConvertBoolToString(TBBAudioTimeCodeVisible));
            writer.WriteElementString("TBBVideoTimeCodeVisible", ConvertBoolToString(TBBVideoTimeCodeVisible));
            writer.WriteElementString("TBBTimeClockVisible", ConvertBoolToString(TBBTimeClockVisible));
            // TBBGPSVisible is saved as TBBGPSEventVisible, the element name the reader matches.
            writer.WriteElementString("TBBGPSEventVisible", ConvertBoolToString(TBBGPSVisible));
            writer.WriteElementString("TBBSuccessVisible", ConvertBoolToString(TBBSuccessVisible));
            writer.WriteElementString("TBBFailVisible", ConvertBoolToString(TBBFailVisible));
            writer.WriteElementString("TBBAuxConnectVisible", ConvertBoolToString(TBBAuxConnectVisible));
            writer.WriteElementString("TBBAuxDisconnectVisible", ConvertBoolToString(TBBAuxDisconnectVisible));
            writer.WriteElementString("TBBPluginMessageVisible", ConvertBoolToString(TBBPluginMessageVisible));

            // setup
            writer.WriteElementString("SetupUnitConfiguration", SetupUnitConfiguration);
            // Setup strings and the download-window flag, written verbatim.
            writer.WriteElementString("BNMSetupGroup", BNMSetupGroup);
            writer.WriteElementString("SimpleNetworkingURL", SimpleNetworkingURL);
            writer.WriteElementString("NetworkingTimeZone", NetworkingTimeZone);
            writer.WriteElementString("NetworkingTimeBetweenNetConnects", NetworkingTimeBetweenNetConnects);
            writer.WriteElementString("NetworkingContentDownloadsRestricted", ConvertBoolToString(NetworkingContentDownloadsRestricted));
            writer.WriteElementString("NetworkingContentDownloadRangeStart", NetworkingContentDownloadRangeStart);
            writer.WriteElementString("NetworkingContentDownloadRangeLength", NetworkingContentDownloadRangeLength);
            writer.WriteElementString("NetworkingUnitNamingMethod", NetworkingUnitNamingMethod);

            // The setup folder is saved with its value.
            writer.WriteElementString("NetworkingTargetSetupFolder", NetworkingTargetSetupFolder);

            // presentation export/targeting prefs
            writer.WriteElementString("ExportTargetFolder", "");

            // PublishTarget and the URL keep their values, while the two folder elements on either
            // side are written with empty text. Because the reader passes only non-empty folders
            // to SetDirectory, reloading this file does not change the remembered directories.
            writer.WriteElementString("PublishTarget", PublishTarget);
            writer.WriteElementString("PublishLocalStorageTargetFolder", "");
            writer.WriteElementString("PublishSimpleNetworkingURL", PublishSimpleNetworkingURL);
            writer.WriteElementString("PublishSimpleNetworkingTargetFolder", "");

            // BNM sign-in flags and default group names.
            writer.WriteElementString("BNMRememberCredentials", ConvertBoolToString(BNMRememberCredentials));
            writer.WriteElementString("BNMAutoSignIn", ConvertBoolToString(BNMAutoSignIn));
            writer.WriteElementString("BNMDefaultPublishGroup", BNMDefaultPublishGroup);
            writer.WriteElementString("BNMDefaultPublishBrightWallGroup", BNMDefaultPublishBrightWallGroup);

            // Heartbeat interval, restriction flag and window strings.
            writer.WriteElementString("TimeBetweenHeartbeats", TimeBetweenHeartbeats);
            writer.WriteElementString("HeartbeatsRestricted", ConvertBoolToString(HeartbeatsRestricted));
            writer.WriteElementString("HeartbeatsRangeStart", HeartbeatsRangeStart);
            writer.WriteElementString("HeartbeatsRangeLength", HeartbeatsRangeLength);

            // wired network
            writer.WriteElementString("DHCPWired", ConvertBoolToString(UseDHCPWired));
            // Wired address strings, following the DHCPWired flag.
            writer.WriteElementString("StaticIPAddressWired", StaticIPAddressWired);
            writer.WriteElementString("SubnetMaskWired", SubnetMaskWired);
            writer.WriteElementString("GatewayWired", GatewayWired);
            writer.WriteElementString("DNS1Wired", DNS1Wired);
            writer.WriteElementString("DNS2Wired", DNS2Wired);
            writer.WriteElementString("DNS3Wired", DNS3Wired);

            // Wired rate limits. Each mode is written as stored and lower-cased again on read;
            // each rate is written as digits.
            writer.WriteElementString("RateLimitModeOutsideWindowWired", RateLimitModeOutsideWindowWired);
            writer.WriteElementString("RateLimitRateOutsideWindowWired", RateLimitRateOutsideWindowWired.ToString());
            writer.WriteElementString("RateLimitModeInWindowWired", RateLimitModeInWindowWired);
            writer.WriteElementString("RateLimitRateInWindowWired", RateLimitRateInWindowWired.ToString());
            writer.WriteElementString("RateLimitModeInitialDownloadsWired", RateLimitModeInitialDownloadsWired);
            writer.WriteElementString("RateLimitRateInitialDownloadsWired", RateLimitRateInitialDownloadsWired.ToString());

            // Wired WPA Enterprise settings. The enums are written as member names and the rest
            // verbatim.
            writer.WriteElementString("EnableWPAEnterpriseAuthenticationWired", ConvertBoolToString(EnableWPAEnterpriseAuthenticationWired));
            writer.WriteElementString("WPAEnterpriseVariantWired", WPAEnterpriseVariantWired.ToString());
            writer.WriteElementString("EapCertificateWired", EapCertificateWired.ToString());
            writer.WriteElementString("EapCertificateFilePathWired", EapCertificateFilePathWired);
            writer.WriteElementString("EapCertificatePassphraseWired", EapCertificatePassphraseWired);
            writer.WriteElementString("EapPemOrDerKeyFilePathWired", EapPemOrDerKeyFilePathWired);
            writer.WriteElementString("PeapUsernameWired", PeapUsernameWired);
            writer.WriteElementString("PeapPassphraseWired", PeapPassphraseWired);
            writer.WriteElementString("CaCertificateFilePathWired", CaCertificateFilePathWired);

            // wireless network
            writer.WriteElementString("EnableWPAEnterpriseAuthenticationWireless", ConvertBoolToString(EnableWPAEnterpriseAuthenticationWireless));
            // Wireless WPA Enterprise settings, in the same order as wired.
            writer.WriteElementString("WPAEnterpriseVariantWireless", WPAEnterpriseVariantWireless.ToString());
            writer.WriteElementString("EapCertificateWireless", EapCertificateWireless.ToString());
            writer.WriteElementString("EapCertificateFilePathWireless", EapCertificateFilePathWireless);
            writer.WriteElementString("EapCertificatePassphraseWireless", EapCertificatePassphraseWireless);
            writer.WriteElementString("EapPemOrDerKeyFilePathWireless", EapPemOrDerKeyFilePathWireless);
            writer.WriteElementString("PeapUsernameWireless", PeapUsernameWireless);
            writer.WriteElementString("PeapPassphraseWireless", PeapPassphraseWireless);
            writer.WriteElementString("CaCertificateFilePathWireless", CaCertificateFilePathWireless);

            // Wireless DHCP flag under DHCPWireless, then the address strings.
            writer.WriteElementString("DHCPWireless", ConvertBoolToString(UseDHCPWireless));
            writer.WriteElementString("StaticIPAddressWireless", StaticIPAddressWireless);
            writer.WriteElementString("SubnetMaskWireless", SubnetMaskWireless);
            writer.WriteElementString("GatewayWireless", GatewayWireless);
            writer.WriteElementString("DNS1Wireless", DNS1Wireless);
            writer.WriteElementString("DNS2Wireless", DNS2Wireless);
            writer.WriteElementString("DNS3Wireless", DNS3Wireless);

            // Wireless rate limits, mirroring the wired block.
            writer.WriteElementString("RateLimitModeOutsideWindowWireless", RateLimitModeOutsideWindowWireless);
            writer.WriteElementString("RateLimitRateOutsideWindowWireless", RateLimitRateOutsideWindowWireless.ToString());
            writer.WriteElementString("RateLimitModeInWindowWireless", RateLimitModeInWindowWireless);
            writer.WriteElementString("RateLimitRateInWindowWireless", RateLimitRateInWindowWireless.ToString());
            writer.WriteElementString("RateLimitModeInitialDownloadsWireless", RateLimitModeInitialDownloadsWireless);
            writer.WriteElementString("RateLimitRateInitialDownloadsWireless", RateLimitRateInitialDownloadsWireless.ToString());

            // The time server is saved as held. FixParameters adds the scheme on the next load
            // only for the one bare host name it checks for.
            writer.WriteElementString("TimeServer", TimeServer);
            writer.WriteElementString("SetupEnableLWS", ConvertBoolToString(SetupEnableLWS));
            writer.WriteElementString("EnableLWSUpdateNotifications", ConvertBoolToString(EnableLWSUpdateNotifications));
            writer.WriteElementString("UseProxy", ConvertBoolToString(UseProxy));
            writer.WriteElementString("ProxyAddress", ProxyAddress);
            writer.WriteElementString("ProxyPort", ProxyPort);

            // Wireless selection and credentials, verbatim.
            writer.WriteElementString("NetworkingUseWireless", ConvertBoolToString(NetworkingUseWireless));
            writer.WriteElementString("SSID", SSID);
            writer.WriteElementString("Passphrase", Passphrase);

            // advanced
            writer.WriteElementString("EnableSerialDebugging", ConvertBoolToString(EnableSerialDebugging));
            // Debug and logging flags.
            writer.WriteElementString("EnableSystemLogDebugging", ConvertBoolToString(EnableSystemLogDebugging));
            writer.WriteElementString("PlaybackLoggingEnabled", ConvertBoolToString(PlaybackLoggingEnabled));
            writer.WriteElementString("EventLoggingEnabled", ConvertBoolToString(EventLoggingEnabled));
            writer.WriteElementString("StateLoggingEnabled", ConvertBoolToString(StateLoggingEnabled));
            writer.WriteElementString("DiagnosticLoggingEnabled", ConvertBoolToString(DiagnosticLoggingEnabled));
            writer.WriteElementString("VariableLoggingEnabled", ConvertBoolToString(VariableLoggingEnabled));

            // Log upload options. The time is an integer that the reader parses with int.TryParse.
            writer.WriteElementString("UploadLogFilesAtBoot", ConvertBoolToString(UploadLogFilesAtBoot));
            writer.WriteElementString("UploadLogFilesAtSpecificTime", ConvertBoolToString(UploadLogFilesAtSpecificTime));
            writer.WriteElementString("UploadLogFilesTime", UploadLogFilesTime.ToString());
            writer.WriteElementString("UploadLogFilesSimpleNetworkingHandler", UploadLogFilesSimpleNetworkingHandler);

            // Service flags.
            writer.WriteElementString("EnableALROVIK", ConvertBoolToString(EnableALROVIK));
            writer.WriteElementString("EnableLWS", ConvertBoolToString(EnableLWS));
            writer.WriteElementString("EnableBonjour", ConvertBoolToString(EnableBonjour));
            writer.WriteElementString("EnableSimpleFileNetworking", ConvertBoolToString(EnableSimpleFileNetworking));

            // BA proxy settings. The remember flag's element name is
            // BAProxyServerRememberUserName.
            writer.WriteElementString("UseBAProxyServer", ConvertBoolToString(UseBAProxyServer));
            writer.WriteElementString("BAProxyServerAddress", BAProxyServerAddress);
            writer.WriteElementString("BAProxyServerPort", BAProxyServerPort);
            writer.WriteElementString("BAProxyServerRememberUserName", ConvertBoolToString(BAProxyRememberUserName));
            writer.WriteElementString("BAProxyServerUserName", BAProxyServerUserName);
            writer.WriteElementString("BAProxyServerDomain", BAProxyServerDomain);
            
            // preferences
            writer.WriteElementString("PublishOverwriteDontAskAgain", ConvertBoolToString(PublishOverwriteDontAskAgain));
            // Prompt and dialog preferences, in the same order as their declarations.
            writer.WriteElementString("PublishOverwriteDontCopy", ConvertBoolToString(PublishOverwriteDontCopy));
            writer.WriteElementString("ShowImageFileResizeDialog", ConvertBoolToString(ShowImageFileResizeDialog));
            writer.WriteElementString("ResizeImages", ConvertBoolToString(ResizeImages));
            writer.WriteElementString("TransitionDisplayMode", TransitionDisplayMode);
            writer.WriteElementString("TransitionDisplayLabelLocation", TransitionDisplayLabelLocation);
            writer.WriteElementString("SavePropertiesDontAskAgain", ConvertBoolToString(SavePropertiesDontAskAgain));
            writer.WriteElementString("SavePropertiesForAllFuture", ConvertBoolToString(SavePropertiesForAllFuture));
            writer.WriteElementString("SaveScheduleDontAskAgain", ConvertBoolToString(SaveScheduleDontAskAgain));
            writer.WriteElementString("ExecuteNewSignInitialFolder", ExecuteNewSignInitialFolder);
            writer.WriteElementString("SavePropertiesDontAskAgainVideoWalls", ConvertBoolToString(SavePropertiesDontAskAgainVideoWalls));
            writer.WriteElementString("SavePropertiesForAllFutureVideoWalls", ConvertBoolToString(SavePropertiesForAllFutureVideoWalls));
            writer.WriteElementString("MediaListInactivityTimeoutIsGlobal", ConvertBoolToString(MediaListInactivityTimeoutIsGlobal));
            writer.WriteElementString("InactivityTimeout", ConvertBoolToString(InactivityTimeout));
            writer.WriteElementString("InactivityTime", InactivityTime);
            writer.WriteElementString("MediaListStateInactivityTimeout", ConvertBoolToString(MediaListStateInactivityTimeout));
            writer.WriteElementString("MediaListStateInactivityTime", MediaListStateInactivityTime);
            // DWS settings, followed by the intervals and on-screen times, all verbatim.
            writer.WriteElementString("DWSEnabled", ConvertBoolToString(DWSEnabled));
            writer.WriteElementString("DWSPassword", DWSPassword);
            writer.WriteElementString("LiveTextRSSUpdateInterval", LiveTextRSSUpdateInterval);
            writer.WriteElementString("AutoCreateMediaCounterVariables", ConvertBoolToString(AutoCreateMediaCounterVariables));
            writer.WriteElementString("ResetVariablesOnPresentationStart", ConvertBoolToString(ResetVariablesOnPresentationStart));
            writer.WriteElementString("NetworkedVariablesUpdateInterval", NetworkedVariablesUpdateInterval);
            writer.WriteElementString("VideoStreamTimeOnScreen", VideoStreamTimeOnScreen);
            writer.WriteElementString("MjpegStreamTimeOnScreen", MjpegStreamTimeOnScreen);
            writer.WriteElementString("MjpegStreamRotation", MjpegStreamRotation);

            // Written as digits; the reader uses Convert.ToInt32, so the value must stay numeric.
            writer.WriteElementString("FadeLength", FadeLength.ToString());

            // The four warning flags.
            writer.WriteElementString("DisplayMinimumFWVersionWarning", ConvertBoolToString(DisplayMinimumFWVersionWarning));
            writer.WriteElementString("DisplayContentUpdatePasswordClearedWarning", ConvertBoolToString(DisplayContentUpdatePasswordClearedWarning));
            writer.WriteElementString("DisplayReadOnlyFileSystemRequiredWarning", ConvertBoolToString(DisplayReadOnlyFileSystemRequiredWarning));
            writer.WriteElementString("DisplayReadWriteFileSystemRequiredWarning", ConvertBoolToString(DisplayReadWriteFileSystemRequiredWarning));

            // The two connection priority strings.
            writer.WriteElementString("NetworkConnectionPriority0", NetworkConnectionPriority0);
            writer.WriteElementString("NetworkConnectionPriority1", NetworkConnectionPriority1);

            // Wired feed-type switches, then the wireless ones below.
            writer.WriteElementString("ContentDataTypeEnabledWired", ConvertBoolToString(ContentDataTypeEnabledWired));
            writer.WriteElementString("TextFeedsDataTypeEnabledWired", ConvertBoolToString(TextFeedsDataTypeEnabledWired));
            writer.WriteElementString("HealthDataTypeEnabledWired", ConvertBoolToString(HealthDataTypeEnabledWired));
            writer.WriteElementString("MediaFeedsDataTypeEnabledWired", ConvertBoolToString(MediaFeedsDataTypeEnabledWired));
            writer.WriteElementString("LogUploadsDataTypeEnabledWired", ConvertBoolToString(LogUploadsDataTypeEnabledWired));

            writer.WriteElementString("ContentDataTypeEnabledWireless", ConvertBoolToString(ContentDataTypeEnabledWireless));
            writer.WriteElementString("TextFeedsDataTypeEnabledWireless", ConvertBoolToString(TextFeedsDataTypeEnabledWireless));
            writer.WriteElementString("HealthDataTypeEnabledWireless", ConvertBoolToString(HealthDataTypeEnabledWireless));
            writer.WriteElementString("MediaFeedsDataTypeEnabledWireless", ConvertBoolToString(MediaFeedsDataTypeEnabledWireless));
            writer.WriteElementString("LogUploadsDataTypeEnabledWireless", ConvertBoolToString(LogUploadsDataTypeEnabledWireless));

            // SFN credentials and the basic-authentication text.
            writer.WriteElementString("SFNUserName", SFNUserName);
            writer.WriteElementString("SFNPassword", SFNPassword);
            writer.WriteElementString("SFNEnableBasicAuthentication", SFNEnableBasicAuthentication);

            // Remote snapshot and splash-screen settings.
            writer.WriteElementString("EnableRemoteSnapshot", ConvertBoolToString(EnableRemoteSnapshot));
            writer.WriteElementString("RemoteSnapshotInterval", RemoteSnapshotInterval);
            writer.WriteElementString("RemoteSnapshotMaxImages", RemoteSnapshotMaxImages);
            writer.WriteElementString("RemoteSnapshotJpegQualityLevel", RemoteSnapshotJpegQualityLevel);
            writer.WriteElementString("RemoteSnapshotDisplayPortrait", ConvertBoolToString(RemoteSnapshotDisplayPortrait));
            writer.WriteElementString("RemoteSnapshotFilesSimpleNetworkingHandler", RemoteSnapshotFilesSimpleNetworkingHandler);
            writer.WriteElementString("UseCustomSplashScreen", ConvertBoolToString(UseCustomSplashScreen));
            writer.WriteElementString("CustomSplashScreenFilePath", CustomSplashScreenFilePath);

            // Colours are joined with "|". For example {1,2,3} is saved as "1|2|3". Index 0 is
            // read outside the loop, so an empty array would throw.
            string customColors = _customColors[0].ToString();
            // With the 16 default entries, this loop runs 15 times and adds 15 separators. The
            // reader's split then produces 16 parts, one for each slot of the 16-entry array.
            for (int i = 1; i < _customColors.Length; i++)
            {
                customColors = customColors + "|" + _customColors[i].ToString();
            }
            writer.WriteElementString("CustomColors", customColors);
            // Proxy-bypass flags, followed by the repeated host elements.
            writer.WriteElementString("BypassProxyFenmeTecNetwork", ConvertBoolToString(BypassProxyFenmeTecNetwork));
            writer.WriteElementString("BypassProxyFenmeTecNetworkFeeds", ConvertBoolToString(BypassProxyFenmeTecNetworkFeeds));

            // Each host is a separate repeated element. The reader appends them one at a time.
            foreach (string bypassHost in BypassProxyHosts)
            {
                writer.WriteElementString("BypassProxyHost", bypassHost);
            }
            // The last element inside UserPreferences.
            writer.WriteElementString("UseMosaicMode", ConvertBoolToString(UseMosaicMode));

            // Closes UserPreferences, then the root element, in reverse order of opening.
            writer.WriteEndElement(); // UserPreferences header
            writer.WriteEndElement(); // BA config
            writer.WriteEndDocument();
            // Close flushes the buffered output and releases the file, so the saved file is
            // complete only after this call returns.
            writer.Close();
        }

        /// <summary>
        /// Booleans are stored as bool.ToString: "True" or "False".
        /// </summary>
        public static string ConvertBoolToString(bool b)
        {
            // Returns "True" or "False" with a leading capital, the only forms ConvertStringToBool
            // accepts as true.
            return b.ToString();
        }

        /// <summary>
        /// Case-sensitive: only "True" gives true. "true", "1" or an empty or missing value gives
        /// false, so string settings stored as "false" must not be passed through here expecting a
        /// match.
        /// </summary>
        public static bool ConvertStringToBool(string s)
        {
            // Ordinal, case-sensitive comparison. For example, "True" gives true, while "TRUE", "
            // True" with a leading space, "yes" and "" all give false.
            if (s == "True")
                return true;
            else
                return false;
        }

        /// <summary>
        /// Writes resources.txt into the publish folder. Each [section] has one line per language:
        /// the key, then the quoted value, or for month and day names the values joined with "|".
        /// For example: en "Jan|Feb|...|Dec". The file is overwritten each time. On failure the
        /// error is traced and shown to the user, and the path is still returned even though the
        /// file may be missing or incomplete.
        /// </summary>
        public static string PublishResources(string publishFolder)
        {
            // The file name is fixed, so each publish to the same folder replaces the previous
            // resources.txt.
            string localizationResourcesPath = Path.Combine(publishFolder, "resources.txt");

            // Any exception inside this block is reported to the user instead of being thrown, so
            // callers always receive the path.
            try
            {
                // UTF8Encoding through Encoding.UTF8 writes a byte order mark at the start of the
                // file.
                using (StreamWriter outputFile = new StreamWriter(localizationResourcesPath, false, Encoding.UTF8))
                {
                    // [CLOCK_DATE_FORMAT]
                    outputFile.WriteLine("[CLOCK_DATE_FORMAT]");
                    // Each section loops over the same dictionary with no change in between, so
                    // the languages appear in the same order in every section.
                    foreach (string languageKey in LocalizationResourcesDictionary.Keys)
                    {
                        // The indexer lookup by the current key gives the entry to print.
                        LocalizationResources localizationResources = LocalizationResourcesDictionary[languageKey];
                        // The line uses the resource's own LanguageKey, not the dictionary key, so
                        // the two are expected to agree. A quote character inside a value is not
                        // escaped.
                        outputFile.WriteLine(localizationResources.LanguageKey + " \"" + localizationResources.DateFormat + "\"");
                    }
                    // A blank line separates sections; the last section has none after it.
                    outputFile.WriteLine("");

                    // [CLOCK_TIME_FORMAT]
                    outputFile.WriteLine("[CLOCK_TIME_FORMAT]");
                    // Same line format as the date section, using the time format.
                    foreach (string languageKey in LocalizationResourcesDictionary.Keys)
                    {
                        LocalizationResources localizationResources = LocalizationResourcesDictionary[languageKey];
                        // Example: an entry with LanguageKey "en" and TimeFormat "%H:%M" produces
                        // the line en "%H:%M".
                        outputFile.WriteLine(localizationResources.LanguageKey + " \"" + localizationResources.TimeFormat + "\"");
                    }
                    // Section separator.
                    outputFile.WriteLine("");

                    // [CLOCK_TIME_AM]
                    outputFile.WriteLine("[CLOCK_TIME_AM]");
                    // AM marker line for each language.
                    foreach (string languageKey in LocalizationResourcesDictionary.Keys)
                    {
                        LocalizationResources localizationResources = LocalizationResourcesDictionary[languageKey];
                        // The AM text is wrapped in double quotes after the key and a space.
                        outputFile.WriteLine(localizationResources.LanguageKey + " \"" + localizationResources.AMFormat + "\"");
                    }
                    // Section separator.
                    outputFile.WriteLine("");

                    // [CLOCK_TIME_PM]
                    outputFile.WriteLine("[CLOCK_TIME_PM]");
                    // PM marker line for each language.
                    foreach (string languageKey in LocalizationResourcesDictionary.Keys)
                    {
                        LocalizationResources localizationResources = LocalizationResourcesDictionary[languageKey];
                        // Same format as the AM line.
                        outputFile.WriteLine(localizationResources.LanguageKey + " \"" + localizationResources.PMFormat + "\"");
                    }
                    // Section separator.
                    outputFile.WriteLine("");

                    // [CLOCK_DATE_SHORT_MONTH]
                    outputFile.WriteLine("[CLOCK_DATE_SHORT_MONTH]");
                    // Short month names for each language, January first.
                    foreach (string languageKey in LocalizationResourcesDictionary.Keys)
                    {
                        LocalizationResources localizationResources = LocalizationResourcesDictionary[languageKey];
                        // The twelve names are joined with "|" inside one pair of quotes, so a
                        // name that contains "|" would add an extra field for whatever reads the
                        // file.
                        outputFile.WriteLine(localizationResources.LanguageKey + " \"" +
                            localizationResources.JanShort + "|" + 
                            localizationResources.FebShort + "|" + 
                            localizationResources.MarShort + "|" + 
                            localizationResources.AprShort + "|" + 
                            localizationResources.MayShort + "|" + 
                            localizationResources.JunShort + "|" + 
                            localizationResources.JulShort + "|" + 
                            localizationResources.AugShort + "|" +
                            localizationResources.SepShort + "|" +
                            localizationResources.OctShort + "|" +
                            localizationResources.NovShort + "|" +
                            localizationResources.DecShort + "\"");
                    }
                    // Section separator.
                    outputFile.WriteLine("");

                    // [CLOCK_DATE_LONG_MONTH]
                    outputFile.WriteLine("[CLOCK_DATE_LONG_MONTH]");
                    // Long month names, in the same January-to-December order.
                    foreach (string languageKey in LocalizationResourcesDictionary.Keys)
                    {
                        LocalizationResources localizationResources = LocalizationResourcesDictionary[languageKey];
                        // Twelve long names joined with "|", in the same layout as the short month
                        // line.
                        outputFile.WriteLine(localizationResources.LanguageKey + " \"" +
                            localizationResources.JanLong + "|" +
                            localizationResources.FebLong + "|" +
                            localizationResources.MarLong + "|" +
                            localizationResources.AprLong + "|" +
                            localizationResources.MayLong + "|" +
                            localizationResources.JunLong + "|" +
                            localizationResources.JulLong + "|" +
                            localizationResources.AugLong + "|" +
                            localizationResources.SepLong + "|" +
                            localizationResources.OctLong + "|" +
                            localizationResources.NovLong + "|" +
                            localizationResources.DecLong + "\"");
                    }
                    // Section separator.
                    outputFile.WriteLine("");

                    // [CLOCK_DATE_SHORT_DAY]
                    outputFile.WriteLine("[CLOCK_DATE_SHORT_DAY]");
                    // Short day names for each language.
                    foreach (string languageKey in LocalizationResourcesDictionary.Keys)
                    {
                        LocalizationResources localizationResources = LocalizationResourcesDictionary[languageKey];
                        // Seven names starting with Sunday, joined with "|".
                        outputFile.WriteLine(localizationResources.LanguageKey + " \"" +
                            localizationResources.SunShort + "|" +
                            localizationResources.MonShort + "|" +
                            localizationResources.TueShort + "|" +
                            localizationResources.WedShort + "|" +
                            localizationResources.ThuShort + "|" +
                            localizationResources.FriShort + "|" +
                            localizationResources.SatShort + "\"");
                    }
                    // Section separator.
                    outputFile.WriteLine("");

                    // [CLOCK_DATE_LONG_DAY]
                    outputFile.WriteLine("[CLOCK_DATE_LONG_DAY]");
                    // Long day names; this is the last section written.
                    foreach (string languageKey in LocalizationResourcesDictionary.Keys)
                    {
                        LocalizationResources localizationResources = LocalizationResourcesDictionary[languageKey];
                        // Seven long names starting with Sunday, in the same layout as the short
                        // day line.
                        outputFile.WriteLine(localizationResources.LanguageKey + " \"" +
                            localizationResources.SunLong + "|" +
                            localizationResources.MonLong + "|" +
                            localizationResources.TueLong + "|" +
                            localizationResources.WedLong + "|" +
                            localizationResources.ThuLong + "|" +
                            localizationResources.FriLong + "|" +
                            localizationResources.SatLong + "\"");
                    }
                }
            }
            catch (Exception e)
            {
                // The trace names the folder first and then the full exception text on a separate
                // line.
                Trace.WriteLine("Exception in UserPreferences.Publish writing resources.txt to " + publishFolder);
                // Writes the exception's full ToString text to the trace output.
                Trace.WriteLine(e.ToString());
                // A modal message box with the folder placed into the localized error text; the
                // method waits until the user closes it and then returns the path.
                System.Windows.MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("ErrorPublishingResources"), publishFolder), BrightAuthorUtils.GetLocalizedString("PublishError"), System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }

            // The same combined path whether or not the write succeeded.
            return localizationResourcesPath;
        }

        /// <summary>
        /// Holds the single-interface network settings from version 1-2 files until FixParameters
        /// places them. They keep their values across loads, so a later file without these elements
        /// reuses them.
        /// </summary>
        private static bool _networkingUseDHCP = true;
        /// <summary>
        /// These strings start as null, unlike the other network strings, which start as empty.
        /// </summary>
        private static string _staticIPAddress;
        private static string _subnetMask;
        private static string _gateway;
        private static string _dns1;
        private static string _dns2;
        private static string _dns3;

        /// <summary>
        /// The WPA defaults here match the WPA defaults of the public wired and wireless
        /// properties.
        /// </summary>
        private static bool _enableWPAEnterpriseAuthentication = false;
        private static WPAEnterpriseType _wpaEnterpriseVariant = WPAEnterpriseType.WPAEnterpriseEapTls;
        private static WPAEapTlsCertType _eapCertificate = WPAEapTlsCertType.WPAEapTlsPKCS;
        private static string _eapCertificateFilePath = "";
        private static string _eapCertificatePassphrase = "";
        private static string _eapPemOrDerKeyFilePath = "";
        private static string _peapUsername = "";
        private static string _peapPassphrase = "";
        private static string _caCertificateFilePath = "";

        /// <summary>
        /// These defaults match the wireless rate-limit defaults, so an old file missing these
        /// elements upgrades to the same values.
        /// </summary>
        private static string _rateLimitModeOutsideWindow = "default";
        /// <summary>
        /// Modes stored in lower case, as the reader produces them.
        /// </summary>
        private static string _rateLimitModeInWindow = "unlimited";
        private static string _rateLimitModeInitialDownloads = "unlimited";
        /// <summary>
        /// The rates start at 0 because no initializer is given.
        /// </summary>
        private static int _rateLimitRateOutsideWindow;
        private static int _rateLimitRateInWindow;
        private static int _rateLimitRateInitialDownloads;

        /// <summary>
        /// Reads one preferences file and assigns each recognized element to its property, then
        /// runs FixParameters with the file's version. Elements are matched by exact,
        /// case-sensitive local name. A name that appears twice is applied twice, so the later one
        /// wins. Unknown elements are skipped, but the reader then moves into their children and
        /// handles those as if they stood at the top level. This is how the children of the
        /// unmatched UserPreferences container are reached.
        /// </summary>
        private static void ParseUserPreferences(string userPreferencesPath)
        {
            // open preferences file
            FileStream preferencesFileStream = null;

            // Files without a version attribute on the root element are treated as version 1.
            // FixParameters uses this number to decide which upgrade steps to run.
            int namespaceVersion = 1;
            // These locals receive the values of a legacy "networking" element. They are read so
            // the reader moves past that element, but nothing is assigned from them afterwards.
            string _networkingNetConnect = "";
            // The out arguments for ReadNetworking need variables to receive them, so these locals
            // exist even though their values are not used later.
            string _networkingContentDownloadRestricted = "";
            string _networkingContentDownloadRangeStart = "";
            string _networkingContentDownloadRangeLength = "";
            // Holds the Language attribute of the Localization element currently being read.
            string localizationLanguage = string.Empty;
            
            // A single try covers the whole parse. An exception at any element stops the loop and
            // skips FixParameters, so upgrades for that file do not run.
            try
            {
                // Opened read-only. The stream is closed by hand both after a normal parse and in
                // the catch, because no using block wraps it.
                preferencesFileStream = new FileStream(userPreferencesPath, FileMode.Open, FileAccess.Read);
                
                // use the file to create a configuration reader
                System.Xml.XmlTextReader textReader = new System.Xml.XmlTextReader(preferencesFileStream);
                // A null resolver stops the reader from fetching external DTDs or entities that a
                // preferences file might name.
                textReader.XmlResolver = null;
                // The rest of the loop uses the XmlReader base type. LocalName ignores any
                // namespace prefix, so a prefixed element with a matching name is still handled.
                System.Xml.XmlReader reader = textReader;

                // read element nodes
                while (reader.Read())
                {
                    // don't process white space
                    if (reader.NodeType != XmlNodeType.Element)
                        continue;

                    // get element name
                    string nodeName = reader.LocalName;

                    // brightauthoruserpreferences header
                    if (nodeName == "BrightAuthorUserPreferences")
                    {
                        // A missing or non-numeric version attribute makes TryParse fail, and the
                        // version then falls back to 1, the oldest format, so every upgrade step
                        // runs.
                        if (int.TryParse(reader.GetAttribute("version"), out namespaceVersion) == false)
                        {
                            // Sets 1 explicitly, because a failed TryParse writes 0 to its out
                            // argument.
                            namespaceVersion = 1;
                        }
                    }
                    else if (nodeName == "FenmeTecModel")
                    {
                        // ReadString returns the element's text content and leaves the reader at
                        // the element's end, so the next loop Read moves on to the following
                        // element.
                        FenmeTecModel = reader.ReadString();
                    }
                    else if (nodeName == "VideoConnector")
                    {
                        VideoConnector = reader.ReadString();
                    }
                    else if (nodeName == "VideoMode")
                    {
                        VideoMode = reader.ReadString();
                    }
                    else if (nodeName == "BackgroundScreenColor")
                    {
                        BackgroundScreenColor = reader.ReadString();
                    }
                    else if (nodeName == "TimeZone")
                    {
                        // Legacy element. It is read only so the reader moves past its text; the
                        // value is dropped.
                        string timeZone = reader.ReadString();
                    }
                    else if (nodeName == "networking")
                    {
                        // Legacy "networking" block. It is consumed into the locals above and not
                        // applied to any property.
                        BrightAuthorUtils.ReadNetworking(reader, out _networkingNetConnect, out _networkingContentDownloadRestricted, out _networkingContentDownloadRangeStart, out _networkingContentDownloadRangeLength);
                    }
                    else if (nodeName == "ForceResolution")
                    {
                        // Every display flag uses ConvertStringToBool, so a blank element turns
                        // the flag off.
                        ForceResolution = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "DolbyVision")
                    {
                        DolbyVision = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "FullResGraphicsEnabled")
                    {
                        FullResGraphicsEnabled = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TenBitColorEnabled")
                    {
                        TenBitColorEnabled = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "MonitorOverscan")
                    {
                        MonitorOverscan = reader.ReadString();
                    }
                    else if (nodeName == "MonitorOrientation")
                    {
                        MonitorOrientation = reader.ReadString();
                    }
                    else if (nodeName == "NumberOfConnectionsMissedThatResultInRedStatus")
                    {
                        NumberOfConnectionsMissedThatResultInRedStatus = reader.ReadString();
                    }
                    else if (nodeName == "gpio0")
                    {
                        // Each gpioN element writes its fixed slot, so the order of gpio elements
                        // in the file does not matter.
                        SetGPIOConfiguration(0, reader.ReadString());
                    }
                    else if (nodeName == "gpio1")
                    {
                        SetGPIOConfiguration(1, reader.ReadString());
                    }
                    else if (nodeName == "gpio2")
                    {
                        SetGPIOConfiguration(2, reader.ReadString());
                    }
                    else if (nodeName == "gpio3")
                    {
                        SetGPIOConfiguration(3, reader.ReadString());
                    }
                    else if (nodeName == "gpio4")
                    {
                        SetGPIOConfiguration(4, reader.ReadString());
                    }
                    else if (nodeName == "gpio5")
                    {
                        SetGPIOConfiguration(5, reader.ReadString());
                    }
                    else if (nodeName == "gpio6")
                    {
                        SetGPIOConfiguration(6, reader.ReadString());
                    }
                    else if (nodeName == "gpio7")
                    {
                        SetGPIOConfiguration(7, reader.ReadString());
                    }
                    else if (nodeName == "BP900AConfigureAutomatically")
                    {
                        // The eight BP automatic-configuration flags, each assigned separately.
                        BP900AConfigureAutomatically = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "BP900BConfigureAutomatically")
                    {
                        BP900BConfigureAutomatically = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "BP900CConfigureAutomatically")
                    {
                        BP900CConfigureAutomatically = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "BP900DConfigureAutomatically")
                    {
                        BP900DConfigureAutomatically = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "BP200AConfigureAutomatically")
                    {
                        BP200AConfigureAutomatically = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "BP200BConfigureAutomatically")
                    {
                        BP200BConfigureAutomatically = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "BP200CConfigureAutomatically")
                    {
                        BP200CConfigureAutomatically = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "BP200DConfigureAutomatically")
                    {
                        BP200DConfigureAutomatically = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "BP900AConfiguration")
                    {
                        // GetIntFromString yields 0 for an empty or non-numeric value, so a bad
                        // entry resets the configuration to 0 instead of throwing.
                        BP900AConfiguration = GetIntFromString(reader);
                    }
                    else if (nodeName == "BP900BConfiguration")
                    {
                        BP900BConfiguration = GetIntFromString(reader);
                    }
                    else if (nodeName == "BP900CConfiguration")
                    {
                        BP900CConfiguration = GetIntFromString(reader);
                    }
                    else if (nodeName == "BP900DConfiguration")
                    {
                        BP900DConfiguration = GetIntFromString(reader);
                    }
                    else if (nodeName == "BP200AConfiguration")
                    {
                        BP200AConfiguration = GetIntFromString(reader);
                    }
                    else if (nodeName == "BP200BConfiguration")
                    {
                        BP200BConfiguration = GetIntFromString(reader);
                    }
                    else if (nodeName == "BP200CConfiguration")
                    {
                        BP200CConfiguration = GetIntFromString(reader);
                    }
                    else if (nodeName == "BP200DConfiguration")
                    {
                        BP200DConfiguration = GetIntFromString(reader);
                    }
                    else if (nodeName == "ViewMode")
                    {
                        // Audio strings are stored verbatim, and FixParameters may later reset or
                        // use them.
                        ViewMode = reader.ReadString();
                    }
                    else if (nodeName == "AudioOutput")
                    {
                        AudioOutput = reader.ReadString();
                    }
                    else if (nodeName == "AudioMode")
                    {
                        AudioMode = reader.ReadString();
                    }
                    else if (nodeName == "AudioAutoLevel")
                    {
                        AudioAutoLevel = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "AudioMapping")
                    {
                        AudioMapping = reader.ReadString();
                    }
                    else if (nodeName == "AnalogOutput")
                    {
                        // The element text is passed to Enum.Parse as read, without trimming or
                        // case changes.
                        string outputTypeString = reader.ReadString();
                        // Enum.Parse is case-sensitive and throws on an unknown name. That
                        // exception ends the whole parse in the catch below, so every later
                        // element in the file keeps its earlier value.
                        AnalogOutput = (AudioZone.AudioOutputType)Enum.Parse(typeof(AudioZone.AudioOutputType), outputTypeString);
                    }
                    else if (nodeName == "Analog2Output")
                    {
                        string outputTypeString = reader.ReadString();
                        // The remaining output connectors use the same pattern, so any one of them
                        // holding an unknown name stops the parse.
                        Analog2Output = (AudioZone.AudioOutputType)Enum.Parse(typeof(AudioZone.AudioOutputType), outputTypeString);
                    }
                    else if (nodeName == "Analog3Output")
                    {
                        string outputTypeString = reader.ReadString();
                        Analog3Output = (AudioZone.AudioOutputType)Enum.Parse(typeof(AudioZone.AudioOutputType), outputTypeString);
                    }
                    else if (nodeName == "HDMIOutput")
                    {
                        string outputTypeString = reader.ReadString();
                        HDMIOutput = (AudioZone.AudioOutputType)Enum.Parse(typeof(AudioZone.AudioOutputType), outputTypeString);
                    }
                    else if (nodeName == "SPDIFOutput")
                    {
                        string outputTypeString = reader.ReadString();
                        SPDIFOutput = (AudioZone.AudioOutputType)Enum.Parse(typeof(AudioZone.AudioOutputType), outputTypeString);
                    }
                    else if (nodeName == "USBOutput")
                    {
                        string outputTypeString = reader.ReadString();
                        USBOutput = (AudioZone.AudioOutputType)Enum.Parse(typeof(AudioZone.AudioOutputType), outputTypeString);
                    }
                    else if (nodeName == "USBOutputA")
                    {
                        string outputTypeString = reader.ReadString();
                        USBOutputA = (AudioZone.AudioOutputType)Enum.Parse(typeof(AudioZone.AudioOutputType), outputTypeString);
                    }
                    else if (nodeName == "USBOutputB")
                    {
                        string outputTypeString = reader.ReadString();
                        USBOutputB = (AudioZone.AudioOutputType)Enum.Parse(typeof(AudioZone.AudioOutputType), outputTypeString);
                    }
                    else if (nodeName == "USBOutputC")
                    {
                        string outputTypeString = reader.ReadString();
                        USBOutputC = (AudioZone.AudioOutputType)Enum.Parse(typeof(AudioZone.AudioOutputType), outputTypeString);
                    }
                    else if (nodeName == "USBOutputD")
                    {
                        string outputTypeString = reader.ReadString();
                        USBOutputD = (AudioZone.AudioOutputType)Enum.Parse(typeof(AudioZone.AudioOutputType), outputTypeString);
                    }
                    else if (nodeName == "USBOutputTypeA")
                    {
                        string outputTypeString = reader.ReadString();
                        USBOutputTypeA = (AudioZone.AudioOutputType)Enum.Parse(typeof(AudioZone.AudioOutputType), outputTypeString);
                    }
                    else if (nodeName == "USBOutputTypeC")
                    {
                        string outputTypeString = reader.ReadString();
                        USBOutputTypeC = (AudioZone.AudioOutputType)Enum.Parse(typeof(AudioZone.AudioOutputType), outputTypeString);
                    }
                    else if (nodeName == "USBOutput700_1")
                    {
                        string outputTypeString = reader.ReadString();
                        USBOutput700_1 = (AudioZone.AudioOutputType)Enum.Parse(typeof(AudioZone.AudioOutputType), outputTypeString);
                    }
                    else if (nodeName == "USBOutput700_2")
                    {
                        string outputTypeString = reader.ReadString();
                        USBOutput700_2 = (AudioZone.AudioOutputType)Enum.Parse(typeof(AudioZone.AudioOutputType), outputTypeString);
                    }
                    else if (nodeName == "USBOutput700_3")
                    {
                        string outputTypeString = reader.ReadString();
                        USBOutput700_3 = (AudioZone.AudioOutputType)Enum.Parse(typeof(AudioZone.AudioOutputType), outputTypeString);
                    }
                    else if (nodeName == "USBOutput700_4")
                    {
                        string outputTypeString = reader.ReadString();
                        USBOutput700_4 = (AudioZone.AudioOutputType)Enum.Parse(typeof(AudioZone.AudioOutputType), outputTypeString);
                    }
                    else if (nodeName == "USBOutput700_5")
                    {
                        string outputTypeString = reader.ReadString();
                        USBOutput700_5 = (AudioZone.AudioOutputType)Enum.Parse(typeof(AudioZone.AudioOutputType), outputTypeString);
                    }
                    else if (nodeName == "USBOutput700_6")
                    {
                        string outputTypeString = reader.ReadString();
                        USBOutput700_6 = (AudioZone.AudioOutputType)Enum.Parse(typeof(AudioZone.AudioOutputType), outputTypeString);
                    }
                    else if (nodeName == "USBOutput700_7")
                    {
                        string outputTypeString = reader.ReadString();
                        USBOutput700_7 = (AudioZone.AudioOutputType)Enum.Parse(typeof(AudioZone.AudioOutputType), outputTypeString);
                    }
                    else if (nodeName == "AudioMixMode")
                    {
                        string mixModeString = reader.ReadString();
                        // Mix mode uses the same name parse as the outputs.
                        AudioMixMode = (AudioZone.AudioMixMode)Enum.Parse(typeof(AudioZone.AudioMixMode), mixModeString);
                    }
                    else if (nodeName == "Volume")
                    {
                        // Live video values are stored as text with no range check, so a value
                        // such as "300" for Brightness is accepted.
                        Volume = reader.ReadString();
                    }
                    else if (nodeName == "LiveVideoInput")
                    {
                        LiveVideoInput = reader.ReadString();
                    }
                    else if (nodeName == "LiveVideoStandard")
                    {
                        LiveVideoStandard = reader.ReadString();
                    }
                    else if (nodeName == "Brightness")
                    {
                        Brightness = reader.ReadString();
                    }
                    else if (nodeName == "Contrast")
                    {
                        Contrast = reader.ReadString();
                    }
                    else if (nodeName == "Saturation")
                    {
                        Saturation = reader.ReadString();
                    }
                    else if (nodeName == "Hue")
                    {
                        Hue = reader.ReadString();
                    }
                    else if (nodeName == "LiveVideoVolume")
                    {
                        // Obsolete element. It is read and discarded so it is not treated as some
                        // other setting.
                        string ignored_LiveVideoVolume = reader.ReadString();
                    }
                    else if (nodeName == "LiveVideoTimeOnScreen")
                    {
                        // On-screen time and volumes are kept as text.
                        LiveVideoTimeOnScreen = reader.ReadString();
                    }
                    else if (nodeName == "InitialVideoVolume")
                    {
                        InitialVideoVolume = reader.ReadString();
                    }
                    else if (nodeName == "InitialAudioVolume")
                    {
                        InitialAudioVolume = reader.ReadString();
                    }
                    else if (nodeName == "AudioInSampleRate")
                    {
                        AudioInSampleRate = reader.ReadString();
                    }
                    else if (nodeName == "DisplayMode")
                    {
                        // The DisplayMode element fills VideoDisplayMode.
                        VideoDisplayMode = reader.ReadString();
                    }
                    else if (nodeName == "AudioConfiguration")
                    {
                        // An unknown configuration name throws from Enum.Parse and ends the parse.
                        AudioConfiguration = (Sign.AudioConfigurationSelection)Enum.Parse(typeof(Sign.AudioConfigurationSelection), reader.ReadString());
                    }
                    else if (nodeName == "ImageMode")
                    {
                        // Image and slide text values.
                        ImageMode = reader.ReadString();
                    }
                    else if (nodeName == "SlideTransition")
                    {
                        SlideTransition = reader.ReadString();
                    }
                    else if (nodeName == "SlideDelayInterval")
                    {
                        SlideDelayInterval = reader.ReadString();
                    }
                    else if (nodeName == "TransitionDuration")
                    {
                        TransitionDuration = reader.ReadString();
                    }
                    else if (nodeName == "TickerForegroundTextColor")
                    {
                        // Ticker colours and layout strings, stored verbatim.
                        TickerForegroundTextColor = reader.ReadString();
                    }
                    else if (nodeName == "TickerBackgroundTextColor")
                    {
                        TickerBackgroundTextColor = reader.ReadString();
                    }
                    else if (nodeName == "TickerFont")
                    {
                        TickerFont = reader.ReadString();
                    }
                    else if (nodeName == "TickerNumberOfLines")
                    {
                        TickerNumberOfLines = reader.ReadString();
                    }
                    else if (nodeName == "TickerDisplayTime")
                    {
                        TickerDisplayTime = reader.ReadString();
                    }
                    else if (nodeName == "TickerRotation")
                    {
                        TickerRotation = reader.ReadString();
                    }
                    else if (nodeName == "TickerAlignment")
                    {
                        TickerAlignment = reader.ReadString();
                    }
                    else if (nodeName == "TickerTextAppearance")
                    {
                        TickerTextAppearance = reader.ReadString();
                    }
                    else if (nodeName == "TickerScrollSpeed")
                    {
                        // Convert.ToInt32 throws on non-numeric text. An empty element here or in
                        // the video wall fields below ends the parse at that point.
                        TickerScrollSpeed = Convert.ToInt32(reader.ReadString());
                    }
                    else if (nodeName == "TickerBackgroundBitmapFile")
                    {
                        // Bitmap path and stretch flag are kept as text; an empty value means
                        // none.
                        TickerBackgroundBitmapFile = reader.ReadString();
                    }
                    else if (nodeName == "TickerStretchBackgroundBitmap")
                    {
                        TickerStretchBackgroundBitmap = reader.ReadString();
                    }
                    else if (nodeName == "TickerSafeTextRegionX")
                    {
                        // Safe-region coordinates stay as strings here; an empty value leaves the
                        // region unset.
                        TickerSafeTextRegionX = reader.ReadString();
                    }
                    else if (nodeName == "TickerSafeTextRegionY")
                    {
                        TickerSafeTextRegionY = reader.ReadString();
                    }
                    else if (nodeName == "TickerSafeTextRegionWidth")
                    {
                        TickerSafeTextRegionWidth = reader.ReadString();
                    }
                    else if (nodeName == "TickerSafeTextRegionHeight")
                    {
                        TickerSafeTextRegionHeight = reader.ReadString();
                    }
                    else if (nodeName == "LiveTextForegroundTextColor")
                    {
                        // Live text colours and font name.
                        LiveTextForegroundTextColor = reader.ReadString();
                    }
                    else if (nodeName == "LiveTextBackgroundTextColor")
                    {
                        LiveTextBackgroundTextColor = reader.ReadString();
                    }
                    else if (nodeName == "LiveTextFont")
                    {
                        LiveTextFont = reader.ReadString();
                    }
                    else if (nodeName == "LiveTextFontSize")
                    {
                        // Reset first so that an unparsable size leaves 0, the same value as the
                        // factory default, instead of keeping a value from an earlier file.
                        LiveTextFontSize = 0;
                        int textFontSize;
                        if (int.TryParse(reader.ReadString(), out textFontSize))
                        {
                            LiveTextFontSize = textFontSize;
                        }
                    }
                    else if (nodeName == "LiveTextAlignment")
                    {
                        // Alignment text and the background flag.
                        LiveTextAlignment = reader.ReadString();
                    }
                    else if (nodeName == "LiveTextBackgroundColorSpecified")
                    {
                        LiveTextBackgroundColorSpecified = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "ClockDisplayTime")
                    {
                        // Clock settings follow the ticker pattern.
                        ClockDisplayTime = reader.ReadString();
                    }
                    else if (nodeName == "ClockForegroundTextColor")
                    {
                        ClockForegroundTextColor = reader.ReadString();
                    }
                    else if (nodeName == "ClockBackgroundTextColor")
                    {
                        ClockBackgroundTextColor = reader.ReadString();
                    }
                    else if (nodeName == "ClockFont")
                    {
                        ClockFont = reader.ReadString();
                    }
                    else if (nodeName == "ClockBackgroundBitmapFile")
                    {
                        ClockBackgroundBitmapFile = reader.ReadString();
                    }
                    else if (nodeName == "ClockStretchBackgroundBitmap")
                    {
                        ClockStretchBackgroundBitmap = reader.ReadString();
                    }
                    else if (nodeName == "ClockSafeTextRegionX")
                    {
                        ClockSafeTextRegionX = reader.ReadString();
                    }
                    else if (nodeName == "ClockSafeTextRegionY")
                    {
                        ClockSafeTextRegionY = reader.ReadString();
                    }
                    else if (nodeName == "ClockSafeTextRegionWidth")
                    {
                        ClockSafeTextRegionWidth = reader.ReadString();
                    }
                    else if (nodeName == "ClockSafeTextRegionHeight")
                    {
                        ClockSafeTextRegionHeight = reader.ReadString();
                    }
                    else if (nodeName == "ClockRotation")
                    {
                        ClockRotation = reader.ReadString();
                    }
                    else if (nodeName == "Language")
                    {
                        // An empty Language element is ignored, so the value from the template or
                        // the default stays in place; the log text says English, but nothing here
                        // sets it.
                        string readLanguage = reader.ReadString();
                        if (readLanguage != string.Empty)
                        {
                            Language = readLanguage;
                        }
                        else
                        {
                            Trace.WriteLine("UserPreferences.cs - language key was empty - setting to English.");
                        }
                    }
                    else if (nodeName == "Localization")
                    {
                        // Each Localization element is keyed by its Language attribute. A later
                        // element with the same key replaces the earlier one, so user entries
                        // override template entries for the same language.
                        localizationLanguage = reader.GetAttribute("Language");
                        LocalizationResources localizationResources = new LocalizationResources();
                        // LocalizationResources.ReadXml takes over the reader for the contents of
                        // this element.
                        localizationResources.ReadXml(reader);
                        LocalizationResourcesDictionary[localizationLanguage] = localizationResources;
                    }
                    else if (nodeName == "MediaLibraryViewMode")
                    {
                        // Pane view modes.
                        MediaLibraryViewMode = reader.ReadString();
                    }
                    else if (nodeName == "PlaylistViewMode")
                    {
                        PlaylistViewMode = reader.ReadString();
                    }
                    else if (nodeName == "DynamicPlaylistMediaLibraryViewMode")
                    {
                        DynamicPlaylistMediaLibraryViewMode = reader.ReadString();
                    }
                    else if (nodeName == "DynamicPlaylistViewMode")
                    {
                        DynamicPlaylistViewMode = reader.ReadString();
                    }
                    else if (nodeName == "VideoWallMediaLibraryViewMode")
                    {
                        VideoWallMediaLibraryViewMode = reader.ReadString();
                    }
                    else if (nodeName == "VideoWallViewMode")
                    {
                        VideoWallViewMode = reader.ReadString();
                    }
                    else if (nodeName == "NetworkLibraryViewMode")
                    {
                        NetworkLibraryViewMode = reader.ReadString();
                    }
                    else if (nodeName == "PreviewDisplayMode")
                    {
                        // The stored element name is "PreviewDisplayMode", but it maps to
                        // PreviewMode; the writer uses the same name.
                        PreviewMode = reader.ReadString();
                    }
                    else if (nodeName == "VideoWallNumRows")
                    {
                        // Convert.ToInt32 accepts surrounding whitespace and a leading sign, so "
                        // -1 " loads as -1 with no range check.
                        VideoWallNumRows = Convert.ToInt32(reader.ReadString());
                    }
                    else if (nodeName == "VideoWallNumColumns")
                    {
                        VideoWallNumColumns = Convert.ToInt32(reader.ReadString());
                    }
                    else if (nodeName == "VideoWallType")
                    {
                        // The wall type uses the enum-name round trip.
                        VideoWallType = (VideoWallType)Enum.Parse(typeof(VideoWallType), reader.ReadString());
                    }
                    else if (nodeName == "VideoWallShowLayoutScreens")
                    {
                        // Both booleans use ConvertStringToBool.
                        VideoWallShowLayoutScreens  = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "MeasureBezelByPercent")
                    {
                        MeasureBezelByPercent = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "BezelWidthPercentage")
                    {
                        // Bezel values are not limited to a range; for example, a file holding 150
                        // loads a percentage of 150.
                        BezelWidthPercentage = Convert.ToInt32(reader.ReadString());
                    }
                    else if (nodeName == "BezelHeightPercentage")
                    {
                        BezelHeightPercentage = Convert.ToInt32(reader.ReadString());
                    }
                    else if (nodeName == "BezelWidthMeasurement")
                    {
                        BezelWidthMeasurement = Convert.ToInt32(reader.ReadString());
                    }
                    else if (nodeName == "BezelHeightMeasurement")
                    {
                        BezelHeightMeasurement = Convert.ToInt32(reader.ReadString());
                    }
                    else if (nodeName == "ScreenWidthMeasurement")
                    {
                        // Example: a stored "0" becomes 402 through the check below, while "10"
                        // stays 10.
                        ScreenWidthMeasurement = Convert.ToInt32(reader.ReadString());
                        // A saved width of 0 is replaced by the factory default of 402, so layout
                        // math never works with a zero screen size.
                        if (ScreenWidthMeasurement == 0)
                        {
                            ScreenWidthMeasurement = 402;
                        }
                    }
                    else if (nodeName == "ScreenHeightMeasurement")
                    {
                        // Example: a stored "0" becomes 375, and any non-zero value is kept.
                        ScreenHeightMeasurement = Convert.ToInt32(reader.ReadString());
                        // Same as for width: 0 becomes the factory default of 375.
                        if (ScreenHeightMeasurement == 0)
                        {
                            ScreenHeightMeasurement = 375;
                        }
                    }
                    else if (nodeName == "VideoWallPublishToLWSUnits")
                    {
                        // The helper reads child elements until it reaches a node that is neither
                        // an element nor whitespace. It replaces the list rather than merging, so
                        // the user's list overrides the template's list.
                        VideoWallPublishToLWSUnits = ReadVideoWallLWSUnitsFromXml(reader);
                    }
                    else if (nodeName == "RFChannelDataFilePath")
                    {
                        // Path text stored verbatim.
                        RFChannelDataFilePath = reader.ReadString();
                    }

                    // old style serial port config stuff - only used to upgrade from early BA versions
                    else if (nodeName == "BaudRate")
                    {
                        // Files from before per-port configuration stored a single set of serial
                        // settings; they apply to port 0 only.
                        serialPortConfigurations[0].BaudRate = reader.ReadString();
                    }
                    else if (nodeName == "DataBits")
                    {
                        // Data bits, parity and stop bits follow the same port 0 rule as BaudRate.
                        serialPortConfigurations[0].DataBits = reader.ReadString();
                    }
                    else if (nodeName == "Parity")
                    {
                        serialPortConfigurations[0].Parity = reader.ReadString();
                    }
                    else if (nodeName == "StopBits")
                    {
                        serialPortConfigurations[0].StopBits = reader.ReadString();
                    }
                    //new style
                    else if (nodeName == "SerialPortConfiguration")
                    {
                        // ReadXml reports which port the block describes. A port number outside
                        // 0..NUM_SERIAL_PORTS-1, including the initial -1, throws IndexOutOfRange
                        // and ends the parse.
                        int portNumber = -1;
                        // The returned object replaces the default object in that slot, so a value
                        // missing from the block does not fall back to the defaults set in
                        // InitializeUserPreferences.
                        SerialPortConfiguration serialPortConfiguration = SerialPortConfiguration.ReadXml(reader, out portNumber);
                        serialPortConfigurations[portNumber] = serialPortConfiguration;
                    }
                    else if (nodeName == "UDPDestinationAddressType")
                    {
                        // UDP strings. A blank port is replaced with "5000" later by
                        // FixParameters.
                        UDPDestinationAddressType = reader.ReadString();
                    }
                    else if (nodeName == "UDPDestinationAddress")
                    {
                        UDPDestinationAddress = reader.ReadString();
                    }
                    else if (nodeName == "UDPDestinationPort")
                    {
                        UDPDestinationPort = reader.ReadString();
                    }
                    else if (nodeName == "UDPReceiverPort")
                    {
                        UDPReceiverPort = reader.ReadString();
                    }
                    else if (nodeName == "TouchCursorDisplayMode")
                    {
                        // Touch cursor mode, flip text and timeout text are all stored verbatim.
                        TouchCursorDisplayMode = reader.ReadString();
                    }
                    else if (nodeName == "FlipCoordinates")
                    {
                        FlipCoordinates = reader.ReadString();
                    }
                    else if (nodeName == "TimeoutEventDefaultValue")
                    {
                        TimeoutEventDefaultValue = reader.ReadString();
                    }
                    else if (nodeName == "TBBUserDefinedEventsVisible")
                    {
                        // Each TBB flag reads through ConvertStringToBool, so anything other than
                        // "True" hides that item.
                        TBBUserDefinedEventsVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBTimeoutVisible")
                    {
                        TBBTimeoutVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBMediaEndVisible")
                    {
                        TBBMediaEndVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBMediaListEndVisible")
                    {
                        TBBMediaListEndVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBBP900Visible")
                    {
                        // Obsolete single-BP900 flag. It is read and ignored; the per-unit A-D
                        // flags below replace it.
                        string TBBBP900Visible = reader.ReadString();
                    }
                    else if (nodeName == "TBBBP900AVisible")
                    {
                        TBBBP900AVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBBP900BVisible")
                    {
                        TBBBP900BVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBBP900CVisible")
                    {
                        TBBBP900CVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBBP900DVisible")
                    {
                        TBBBP900DVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBBP200AVisible")
                    {
                        TBBBP200AVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBBP200BVisible")
                    {
                        TBBBP200BVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBBP200CVisible")
                    {
                        TBBBP200CVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBBP200DVisible")
                    {
                        TBBBP200DVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBQuietVisible")
                    {
                        TBBQuietVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBLoudVisible")
                    {
                        TBBLoudVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBButton0Visible")
                    {
                        TBBButton0Visible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBButton1Visible")
                    {
                        TBBButton1Visible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBButton2Visible")
                    {
                        TBBButton2Visible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBButton3Visible")
                    {
                        TBBButton3Visible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBButton4Visible")
                    {
                        TBBButton4Visible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBButton5Visible")
                    {
                        TBBButton5Visible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBButton6Visible")
                    {
                        TBBButton6Visible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBButton7Visible")
                    {
                        TBBButton7Visible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBTouchVisible")
                    {
                        TBBTouchVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBSyncVisible")
                    {
                        TBBSyncVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBZoneMessageVisible")
                    {
                        TBBZoneMessageVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBInternalSyncVisible")
                    {
                        TBBInternalSyncVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBUDPVisible")
                    {
                        TBBUDPVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBSerialVisible")
                    {
                        TBBSerialVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBKeyboardVisible")
                    {
                        TBBKeyboardVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBRemoteVisible")
                    {
                        TBBRemoteVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBUSBVisible")
                    {
                        TBBUSBVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBAudioTimeCodeVisible")
                    {
                        TBBAudioTimeCodeVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBVideoTimeCodeVisible")
                    {
                        TBBVideoTimeCodeVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBTimeClockVisible")
                    {
                        TBBTimeClockVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBGPSEventVisible")
                    {
                        // The element is "TBBGPSEventVisible" while the property is TBBGPSVisible;
                        // the writer uses the same element name.
                        TBBGPSVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBSuccessVisible")
                    {
                        TBBSuccessVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBFailVisible")
                    {
                        TBBFailVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBUSBBinaryEtapVisible")
                    {
                        // Obsolete flag. It is consumed but not kept.
                        bool TBBUSBBinaryEtapVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBAuxConnectVisible")
                    {
                        TBBAuxConnectVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBAuxDisconnectVisible")
                    {
                        TBBAuxDisconnectVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TBBPluginMessageVisible")
                    {
                        TBBPluginMessageVisible = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "SetupUnitConfiguration")
                    {
                        // Setup strings stored verbatim.
                        SetupUnitConfiguration = reader.ReadString();
                    }
                    else if (nodeName == "BNMSetupGroup")
                    {
                        BNMSetupGroup = reader.ReadString();
                    }
                    else if (nodeName == "SimpleNetworkingURL")
                    {
                        SimpleNetworkingURL = reader.ReadString();
                    }
                    else if (nodeName == "NetworkingTimeZone")
                    {
                        NetworkingTimeZone = reader.ReadString();
                    }
                    else if (nodeName == "NetworkingTimeBetweenNetConnects")
                    {
                        NetworkingTimeBetweenNetConnects = reader.ReadString();
                    }
                    else if (nodeName == "NetworkingContentDownloadsRestricted")
                    {
                        // The only boolean in the download-window group.
                        NetworkingContentDownloadsRestricted = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "NetworkingContentDownloadRangeStart")
                    {
                        NetworkingContentDownloadRangeStart = reader.ReadString();
                    }
                    else if (nodeName == "NetworkingContentDownloadRangeLength")
                    {
                        NetworkingContentDownloadRangeLength = reader.ReadString();
                    }
                    else if (nodeName == "TimeBetweenHeartbeats")
                    {
                        // Heartbeat interval and window strings.
                        TimeBetweenHeartbeats = reader.ReadString();
                    }
                    else if (nodeName == "HeartbeatsRestricted")
                    {
                        HeartbeatsRestricted = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "HeartbeatsRangeStart")
                    {
                        HeartbeatsRangeStart = reader.ReadString();
                    }
                    else if (nodeName == "HeartbeatsRangeLength")
                    {
                        HeartbeatsRangeLength = reader.ReadString();
                    }
                    else if (nodeName == "NetworkingUnitNamingMethod")
                    {
                        NetworkingUnitNamingMethod = reader.ReadString();
                    }
                    else if (nodeName == "NetworkingTargetSetupFolder")
                    {
                        NetworkingTargetSetupFolder = reader.ReadString();
                    }
                    else if (nodeName == "ExportTargetFolder")
                    {
                        // Stored even when empty, so an empty element clears a folder set by an
                        // earlier file.
                        ExportTargetFolder = reader.ReadString();
                        if (ExportTargetFolder != "")
                        {
                            // A non-empty folder from the file also becomes the remembered export
                            // directory. The writer always saves this element empty, so this
                            // applies mainly to template or older files.
                            BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.PresentationsExport, ExportTargetFolder);
                        }
                    }
                    else if (nodeName == "PublishTarget")
                    {
                        // Publish target text.
                        PublishTarget = reader.ReadString();
                    }
                    else if (nodeName == "PublishLocalStorageTargetFolder")
                    {
                        // Same clearing rule as the export folder: an empty element empties the
                        // property but leaves the remembered directory untouched.
                        PublishLocalStorageTargetFolder = reader.ReadString();
                        if (PublishLocalStorageTargetFolder != "")
                        {
                            // Same as export: a non-empty stored folder becomes the remembered
                            // local storage publish directory. The writer always saves it empty.
                            BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.PresentationsLocalStorage, PublishLocalStorageTargetFolder);
                        }
                    }
                    else if (nodeName == "PublishSimpleNetworkingURL")
                    {
                        PublishSimpleNetworkingURL = reader.ReadString();
                    }
                    else if (nodeName == "PublishSimpleNetworkingTargetFolder")
                    {
                        // An empty element empties the property and does not call SetDirectory.
                        PublishSimpleNetworkingTargetFolder = reader.ReadString();
                        if (PublishSimpleNetworkingTargetFolder != "")
                        {
                            // A non-empty stored folder becomes the remembered simple networking
                            // publish directory. The writer always saves it empty.
                            BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.PresentationsSFN, PublishSimpleNetworkingTargetFolder);
                        }
                    }
                    else if (nodeName == "BNMRememberCredentials")
                    {
                        // BNM sign-in flags.
                        BNMRememberCredentials = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "BNMAutoSignIn")
                    {
                        BNMAutoSignIn = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "NetworkingUseDHCP")
                    {
                        // Version 2 and older kept one shared network setup. These values are held
                        // in private fields until FixParameters copies them into either the wired
                        // or the wireless set.
                        _networkingUseDHCP = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "StaticIPAddress")
                    {
                        // Static IP for the single-interface setup, held until FixParameters runs.
                        _staticIPAddress = reader.ReadString();
                    }
                    else if (nodeName == "EnableWPAEnterpriseAuthentication")
                    {
                        _enableWPAEnterpriseAuthentication = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "WPAEnterpriseVariant")
                    {
                        // An unknown variant name throws and stops the parse before FixParameters
                        // can copy any of these fields.
                        _wpaEnterpriseVariant = (WPAEnterpriseType)Enum.Parse(typeof(WPAEnterpriseType), reader.ReadString());
                    }
                    else if (nodeName == "EapCertificate")
                    {
                        _eapCertificate = (WPAEapTlsCertType)Enum.Parse(typeof(WPAEapTlsCertType), reader.ReadString());
                    }
                    else if (nodeName == "EapCertificateFilePath")
                    {
                        _eapCertificateFilePath = reader.ReadString();
                    }
                    else if (nodeName == "EapCertificatePassphrase")
                    {
                        _eapCertificatePassphrase = reader.ReadString();
                    }
                    else if (nodeName == "EapPemOrDerKeyFilePath")
                    {
                        _eapPemOrDerKeyFilePath = reader.ReadString();
                    }
                    else if (nodeName == "PeapUsername")
                    {
                        _peapUsername = reader.ReadString();
                    }
                    else if (nodeName == "PeapPassphrase")
                    {
                        _peapPassphrase = reader.ReadString();
                    }
                    else if (nodeName == "CaCertificateFilePath")
                    {
                        _caCertificateFilePath = reader.ReadString();
                    }
                    else if (nodeName == "SubnetMask")
                    {
                        _subnetMask = reader.ReadString();
                    }
                    else if (nodeName == "Gateway")
                    {
                        _gateway = reader.ReadString();
                    }
                    else if (nodeName == "Broadcast")
                    {
                        // Obsolete broadcast address. It is read and dropped.
                        string broadcast = reader.ReadString();
                    }
                    else if (nodeName == "DNS1")
                    {
                        _dns1 = reader.ReadString();
                    }
                    else if (nodeName == "DNS2")
                    {
                        _dns2 = reader.ReadString();
                    }
                    else if (nodeName == "DNS3")
                    {
                        _dns3 = reader.ReadString();
                    }
                    else if (nodeName == "RateLimitModeOutsideWindow")
                    {
                        // Rate limit modes are lower-cased on read, so any capitalisation in older
                        // files compares equal to the lowercase defaults such as "unlimited".
                        _rateLimitModeOutsideWindow = reader.ReadString().ToLower();
                    }
                    else if (nodeName == "RateLimitRateOutsideWindow")
                    {
                        // An empty or non-numeric rate becomes 0.
                        _rateLimitRateOutsideWindow = GetRateLimit(reader);
                    }
                    else if (nodeName == "RateLimitModeInWindow")
                    {
                        _rateLimitModeInWindow = reader.ReadString().ToLower();
                    }
                    else if (nodeName == "RateLimitRateInWindow")
                    {
                        _rateLimitRateInWindow = GetRateLimit(reader);
                    }
                    else if (nodeName == "RateLimitModeInitialDownloads")
                    {
                        _rateLimitModeInitialDownloads = reader.ReadString().ToLower();
                    }
                    else if (nodeName == "RateLimitRateInitialDownloads")
                    {
                        _rateLimitRateInitialDownloads = GetRateLimit(reader);
                    }
                    else if (nodeName == "DHCPWired")
                    {
                        // The DHCPWired element fills UseDHCPWired, matching the writer's element
                        // name.
                        UseDHCPWired = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "StaticIPAddressWired")
                    {
                        StaticIPAddressWired = reader.ReadString();
                    }
                    else if (nodeName == "SubnetMaskWired")
                    {
                        SubnetMaskWired = reader.ReadString();
                    }
                    else if (nodeName == "GatewayWired")
                    {
                        GatewayWired = reader.ReadString();
                    }
                    else if (nodeName == "DNS1Wired")
                    {
                        DNS1Wired = reader.ReadString();
                    }
                    else if (nodeName == "DNS2Wired")
                    {
                        DNS2Wired = reader.ReadString();
                    }
                    else if (nodeName == "DNS3Wired")
                    {
                        DNS3Wired = reader.ReadString();
                    }
                    else if (nodeName == "RateLimitModeOutsideWindowWired")
                    {
                        // Lower-casing makes "Unlimited" and "UNLIMITED" both load as "unlimited".
                        RateLimitModeOutsideWindowWired = reader.ReadString().ToLower();
                    }
                    else if (nodeName == "RateLimitRateOutsideWindowWired")
                    {
                        RateLimitRateOutsideWindowWired = GetRateLimit(reader);
                    }
                    else if (nodeName == "RateLimitModeInWindowWired")
                    {
                        RateLimitModeInWindowWired = reader.ReadString().ToLower();
                    }
                    else if (nodeName == "RateLimitRateInWindowWired")
                    {
                        RateLimitRateInWindowWired = GetRateLimit(reader);
                    }
                    else if (nodeName == "RateLimitModeInitialDownloadsWired")
                    {
                        RateLimitModeInitialDownloadsWired = reader.ReadString().ToLower();
                    }
                    else if (nodeName == "RateLimitRateInitialDownloadsWired")
                    {
                        RateLimitRateInitialDownloadsWired = GetRateLimit(reader);
                    }
                    else if (nodeName == "EnableWPAEnterpriseAuthenticationWired")
                    {
                        EnableWPAEnterpriseAuthenticationWired = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "WPAEnterpriseVariantWired")
                    {
                        // The wired enums use the same name parse as the single-interface ones.
                        WPAEnterpriseVariantWired = (WPAEnterpriseType)Enum.Parse(typeof(WPAEnterpriseType), reader.ReadString());
                    }
                    else if (nodeName == "EapCertificateWired")
                    {
                        EapCertificateWired = (WPAEapTlsCertType)Enum.Parse(typeof(WPAEapTlsCertType), reader.ReadString());
                    }
                    else if (nodeName == "EapCertificateFilePathWired")
                    {
                        // Wired certificate paths and credentials are stored verbatim.
                        EapCertificateFilePathWired = reader.ReadString();
                    }
                    else if (nodeName == "EapCertificatePassphraseWired")
                    {
                        EapCertificatePassphraseWired = reader.ReadString();
                    }
                    else if (nodeName == "EapPemOrDerKeyFilePathWired")
                    {
                        EapPemOrDerKeyFilePathWired = reader.ReadString();
                    }
                    else if (nodeName == "PeapUsernameWired")
                    {
                        PeapUsernameWired = reader.ReadString();
                    }
                    else if (nodeName == "PeapPassphraseWired")
                    {
                        PeapPassphraseWired = reader.ReadString();
                    }
                    else if (nodeName == "CaCertificateFilePathWired")
                    {
                        CaCertificateFilePathWired = reader.ReadString();
                    }
                    else if (nodeName == "EnableWPAEnterpriseAuthenticationWireless")
                    {
                        // Wireless WPA settings, mirroring the wired branch.
                        EnableWPAEnterpriseAuthenticationWireless = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "WPAEnterpriseVariantWireless")
                    {
                        WPAEnterpriseVariantWireless = (WPAEnterpriseType)Enum.Parse(typeof(WPAEnterpriseType), reader.ReadString());
                    }
                    else if (nodeName == "EapCertificateWireless")
                    {
                        EapCertificateWireless = (WPAEapTlsCertType)Enum.Parse(typeof(WPAEapTlsCertType), reader.ReadString());
                    }
                    else if (nodeName == "EapCertificateFilePathWireless")
                    {
                        EapCertificateFilePathWireless = reader.ReadString();
                    }
                    else if (nodeName == "EapCertificatePassphraseWireless")
                    {
                        EapCertificatePassphraseWireless = reader.ReadString();
                    }
                    else if (nodeName == "EapPemOrDerKeyFilePathWireless")
                    {
                        EapPemOrDerKeyFilePathWireless = reader.ReadString();
                    }
                    else if (nodeName == "PeapUsernameWireless")
                    {
                        PeapUsernameWireless = reader.ReadString();
                    }
                    else if (nodeName == "PeapPassphraseWireless")
                    {
                        PeapPassphraseWireless = reader.ReadString();
                    }
                    else if (nodeName == "CaCertificateFilePathWireless")
                    {
                        CaCertificateFilePathWireless = reader.ReadString();
                    }
                    else if (nodeName == "DHCPWireless")
                    {
                        // The DHCPWireless element fills UseDHCPWireless.
                        UseDHCPWireless = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "StaticIPAddressWireless")
                    {
                        StaticIPAddressWireless = reader.ReadString();
                    }
                    else if (nodeName == "SubnetMaskWireless")
                    {
                        SubnetMaskWireless = reader.ReadString();
                    }
                    else if (nodeName == "GatewayWireless")
                    {
                        GatewayWireless = reader.ReadString();
                    }
                    else if (nodeName == "DNS1Wireless")
                    {
                        DNS1Wireless = reader.ReadString();
                    }
                    else if (nodeName == "DNS2Wireless")
                    {
                        DNS2Wireless = reader.ReadString();
                    }
                    else if (nodeName == "DNS3Wireless")
                    {
                        DNS3Wireless = reader.ReadString();
                    }
                    else if (nodeName == "RateLimitModeOutsideWindowWireless")
                    {
                        // Wireless modes are lower-cased like the wired ones.
                        RateLimitModeOutsideWindowWireless = reader.ReadString().ToLower();
                    }
                    else if (nodeName == "RateLimitRateOutsideWindowWireless")
                    {
                        RateLimitRateOutsideWindowWireless = GetRateLimit(reader);
                    }
                    else if (nodeName == "RateLimitModeInWindowWireless")
                    {
                        RateLimitModeInWindowWireless = reader.ReadString().ToLower();
                    }
                    else if (nodeName == "RateLimitRateInWindowWireless")
                    {
                        RateLimitRateInWindowWireless = GetRateLimit(reader);
                    }
                    else if (nodeName == "RateLimitModeInitialDownloadsWireless")
                    {
                        RateLimitModeInitialDownloadsWireless = reader.ReadString().ToLower();
                    }
                    else if (nodeName == "RateLimitRateInitialDownloadsWireless")
                    {
                        RateLimitRateInitialDownloadsWireless = GetRateLimit(reader);
                    }
                    else if (nodeName == "TimeServer")
                    {
                        // Stored as read; FixParameters later checks it for the bare host name.
                        TimeServer = reader.ReadString();
                    }
                    else if (nodeName == "UseProxy")
                    {
                        // Proxy flag and strings.
                        UseProxy = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "ProxyAddress")
                    {
                        ProxyAddress = reader.ReadString();
                    }
                    else if (nodeName == "ProxyPort")
                    {
                        ProxyPort = reader.ReadString();
                    }
                    else if (nodeName == "NetworkingUseWireless")
                    {
                        // This flag also decides where FixParameters sends a version 1 or 2
                        // network setup. Because that step runs after the loop, its position in
                        // the file does not matter.
                        NetworkingUseWireless = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "SSID")
                    {
                        SSID = reader.ReadString();
                    }
                    else if (nodeName == "Passphrase")
                    {
                        Passphrase = reader.ReadString();
                    }
                    else if (nodeName == "SetupEnableLWS")
                    {
                        // LWS flags.
                        SetupEnableLWS = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "EnableLWSUpdateNotifications")
                    {
                        EnableLWSUpdateNotifications = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "BNMDefaultPublishGroup")
                    {
                        // Default group names.
                        BNMDefaultPublishGroup = reader.ReadString();
                    }
                    else if (nodeName == "BNMDefaultPublishBrightWallGroup")
                    {
                        BNMDefaultPublishBrightWallGroup = reader.ReadString();
                    }
                    else if (nodeName == "EnableSerialDebugging")
                    {
                        // Logging flags.
                        EnableSerialDebugging = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "EnableSystemLogDebugging")
                    {
                        EnableSystemLogDebugging = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "PlaybackLoggingEnabled")
                    {
                        PlaybackLoggingEnabled = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "EventLoggingEnabled")
                    {
                        EventLoggingEnabled = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "StateLoggingEnabled")
                    {
                        StateLoggingEnabled = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "DiagnosticLoggingEnabled")
                    {
                        DiagnosticLoggingEnabled = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "VariableLoggingEnabled")
                    {
                        VariableLoggingEnabled = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "UploadLogFilesAtBoot")
                    {
                        UploadLogFilesAtBoot = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "UploadLogFilesAtSpecificTime")
                    {
                        UploadLogFilesAtSpecificTime = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "UploadLogFilesTime")
                    {
                        int uploadLogFilesTime = 0;
                        // A failed parse leaves 0 in the local, so a bad value gives a time of 0.
                        int.TryParse(reader.ReadString(), out uploadLogFilesTime);
                        UploadLogFilesTime = uploadLogFilesTime;
                    }
                    else if (nodeName == "UploadLogFilesSimpleFileNetworkingFolder")
                    {
                        // Obsolete folder setting, replaced by the handler element below. It is
                        // read and dropped.
                        string uploadLogFilesSimpleFileNetworkingFolder = reader.ReadString();
                    }
                    else if (nodeName == "UploadLogFilesSimpleNetworkingHandler")
                    {
                        // The handler name, stored verbatim.
                        UploadLogFilesSimpleNetworkingHandler = reader.ReadString();
                    }
                    else if (nodeName == "EnableALROVIK")
                    {
                        // Service flags.
                        EnableALROVIK = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "EnableLWS")
                    {
                        EnableLWS = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "EnableBonjour")
                    {
                        EnableBonjour = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "EnableSimpleFileNetworking")
                    {
                        EnableSimpleFileNetworking = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "UseBAProxyServer")
                    {
                        // BA proxy flag and strings. The remember flag's element name appears two
                        // branches below.
                        UseBAProxyServer = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "BAProxyServerAddress")
                    {
                        BAProxyServerAddress = reader.ReadString();
                    }
                    else if (nodeName == "BAProxyServerPort")
                    {
                        BAProxyServerPort = reader.ReadString();
                    }
                    else if (nodeName == "BAProxyServerUserName")
                    {
                        BAProxyServerUserName = reader.ReadString();
                    }
                    else if (nodeName == "BAProxyServerDomain")
                    {
                        BAProxyServerDomain = reader.ReadString();
                    }
                    else if (nodeName == "BAProxyServerRememberUserName")
                    {
                        BAProxyRememberUserName = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "PublishOverwriteDontAskAgain")
                    {
                        // Prompt and dialog preferences.
                        PublishOverwriteDontAskAgain = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "PublishOverwriteDontCopy")
                    {
                        PublishOverwriteDontCopy = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "ShowImageFileResizeDialog")
                    {
                        ShowImageFileResizeDialog = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "ResizeImages")
                    {
                        ResizeImages = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TransitionDisplayMode")
                    {
                        TransitionDisplayMode = reader.ReadString();
                    }
                    else if (nodeName == "TransitionDisplayLabelLocation")
                    {
                        TransitionDisplayLabelLocation = reader.ReadString();
                    }
                    else if (nodeName == "SavePropertiesDontAskAgain")
                    {
                        SavePropertiesDontAskAgain = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "SavePropertiesForAllFuture")
                    {
                        SavePropertiesForAllFuture = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "SaveScheduleDontAskAgain")
                    {
                        SaveScheduleDontAskAgain = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "ExecuteNewSignInitialFolder")
                    {
                        ExecuteNewSignInitialFolder = reader.ReadString();
                    }
                    else if (nodeName == "SavePropertiesDontAskAgainVideoWalls")
                    {
                        SavePropertiesDontAskAgainVideoWalls = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "SavePropertiesForAllFutureVideoWalls")
                    {
                        SavePropertiesForAllFutureVideoWalls = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "MediaListInactivityTimeoutIsGlobal")
                    {
                        // Inactivity flags and times.
                        MediaListInactivityTimeoutIsGlobal = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "InactivityTimeout")
                    {
                        InactivityTimeout = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "InactivityTime")
                    {
                        InactivityTime = reader.ReadString();
                    }
                    else if (nodeName == "MediaListStateInactivityTimeout")
                    {
                        MediaListStateInactivityTimeout = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "MediaListStateInactivityTime")
                    {
                        MediaListStateInactivityTime = reader.ReadString();
                    }
                    else if (nodeName == "DWSEnabled")
                    {
                        // DWS settings.
                        DWSEnabled = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "DWSPassword")
                    {
                        DWSPassword = reader.ReadString();
                    }
                    else if (nodeName == "LiveTextRSSUpdateInterval")
                    {
                        // Interval and stream strings.
                        LiveTextRSSUpdateInterval = reader.ReadString();
                    }
                    else if (nodeName == "AutoCreateMediaCounterVariables")
                    {
                        AutoCreateMediaCounterVariables = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "ResetVariablesOnPresentationStart")
                    {
                        ResetVariablesOnPresentationStart = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "NetworkedVariablesUpdateInterval")
                    {
                        NetworkedVariablesUpdateInterval = reader.ReadString();
                    }
                    else if (nodeName == "VideoStreamTimeOnScreen")
                    {
                        VideoStreamTimeOnScreen = reader.ReadString();
                    }
                    else if (nodeName == "MjpegStreamTimeOnScreen")
                    {
                        MjpegStreamTimeOnScreen = reader.ReadString();
                    }
                    else if (nodeName == "MjpegStreamRotation")
                    {
                        MjpegStreamRotation = reader.ReadString();
                    }
                    else if (nodeName == "FadeLength")
                    {
                        // Convert.ToInt32 throws on a blank or non-numeric value and ends the
                        // parse.
                        FadeLength = Convert.ToInt32(reader.ReadString());
                    }
                    else if (nodeName == "DisplayMinimumFWVersionWarning")
                    {
                        // Warning flags. FixParameters may force the first one back on after this
                        // assignment.
                        DisplayMinimumFWVersionWarning = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "DisplayContentUpdatePasswordClearedWarning")
                    {
                        DisplayContentUpdatePasswordClearedWarning = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "DisplayReadOnlyFileSystemRequiredWarning")
                    {
                        DisplayReadOnlyFileSystemRequiredWarning = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "DisplayReadWriteFileSystemRequiredWarning")
                    {
                        DisplayReadWriteFileSystemRequiredWarning = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "NetworkConnectionPriority0")
                    {
                        // Connection priority strings.
                        NetworkConnectionPriority0 = reader.ReadString();
                    }
                    else if (nodeName == "NetworkConnectionPriority1")
                    {
                        NetworkConnectionPriority1 = reader.ReadString();
                    }
                    else if (nodeName == "ContentDataTypeEnabledWired")
                    {
                        // Wired feed-type switches.
                        ContentDataTypeEnabledWired = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TextFeedsDataTypeEnabledWired")
                    {
                        TextFeedsDataTypeEnabledWired = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "HealthDataTypeEnabledWired")
                    {
                        HealthDataTypeEnabledWired = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "MediaFeedsDataTypeEnabledWired")
                    {
                        MediaFeedsDataTypeEnabledWired = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "LogUploadsDataTypeEnabledWired")
                    {
                        LogUploadsDataTypeEnabledWired = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "ContentDataTypeEnabledWireless")
                    {
                        // Wireless feed-type switches.
                        ContentDataTypeEnabledWireless = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "TextFeedsDataTypeEnabledWireless")
                    {
                        TextFeedsDataTypeEnabledWireless = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "HealthDataTypeEnabledWireless")
                    {
                        HealthDataTypeEnabledWireless = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "MediaFeedsDataTypeEnabledWireless")
                    {
                        MediaFeedsDataTypeEnabledWireless = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "LogUploadsDataTypeEnabledWireless")
                    {
                        LogUploadsDataTypeEnabledWireless = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "SFNUserName")
                    {
                        // SFN credentials.
                        SFNUserName = reader.ReadString();
                    }
                    else if (nodeName == "SFNPassword")
                    {
                        SFNPassword = reader.ReadString();
                    }
                    else if (nodeName == "SFNEnableBasicAuthentication")
                    {
                        // Kept as text, so any spelling of the value is stored as it appears.
                        SFNEnableBasicAuthentication = reader.ReadString();
                    }
                    else if (nodeName == "DeviceWebPageDisplay")
                    {
                        // Enum parse; an unknown name ends the parse here.
                        DeviceWebPageDisplay = (Sign.DeviceWebPageDisplay)Enum.Parse(typeof(Sign.DeviceWebPageDisplay), reader.ReadString());
                    }
                    else if (nodeName == "CustomDeviceWebPage")
                    {
                        // Custom page text.
                        CustomDeviceWebPage = reader.ReadString();
                    }
                    else if (nodeName == "AlphabetizeVariableNames")
                    {
                        AlphabetizeVariableNames = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "GraphicsZOrder")
                    {
                        // Z-order name parse, with the same failure rule as the other enums.
                        GraphicsZOrder = (Sign.GraphicsZOrderPosition)Enum.Parse(typeof(Sign.GraphicsZOrderPosition), reader.ReadString());
                    }
                    else if (nodeName == "IdleScreenColor")
                    {
                        // Idle colour text.
                        IdleScreenColor = reader.ReadString();
                    }
                    else if (nodeName == "EnableBackups")
                    {
                        // Backup flag and strings.
                        EnableBackups = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "BackupFrequency")
                    {
                        BackupFrequency = reader.ReadString();
                    }
                    else if (nodeName == "BackupMaximumNumberOfFiles")
                    {
                        BackupMaximumNumberOfFiles = reader.ReadString();
                    }
                    else if (nodeName == "DelayScheduleChangeUntilMediaEndEvent")
                    {
                        // Schedule and display flags.
                        DelayScheduleChangeUntilMediaEndEvent = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "DisplayGroups")
                    {
                        DisplayGroups = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "DisplayBrightWallGroups")
                    {
                        DisplayBrightWallGroups = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "DisplayPresentations")
                    {
                        DisplayPresentations = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "DisplayBrightWallPresentations")
                    {
                        DisplayBrightWallPresentations = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "DisplayBrightWallConfigurations")
                    {
                        DisplayBrightWallConfigurations = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "HTMLEnableAppCache")
                    {
                        // Obsolete HTML cache settings. They are consumed but not kept.
                        string HTMLEnableSocketServerDeprecated = reader.ReadString();
                    }
                    else if (nodeName == "HTMLAppCacheSize")
                    {
                        string HTMLAppCacheSize = reader.ReadString();
                    }
                    else if (nodeName == "LimitStorageSpace")
                    {
                        // Storage-limit flags.
                        LimitStorageSpace = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "SpaceLimitedByAbsoluteSize")
                    {
                        SpaceLimitedByAbsoluteSize = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "PublishedDataSizeLimitMB")
                    {
                        // Example: "100" loads as 100, while "" or "1.5" loads as 0 with no error.
                        PublishedDataSizeLimitMB = GetIntFromString(reader);
                    }
                    else if (nodeName == "DynamicDataSizeLimitMB")
                    {
                        DynamicDataSizeLimitMB = GetIntFromString(reader);
                    }
                    else if (nodeName == "HTMLDataSizeLimitMB")
                    {
                        HTMLDataSizeLimitMB = GetIntFromString(reader);
                    }
                    else if (nodeName == "HTMLLocalStorageSizeLimitMB")
                    {
                        HTMLLocalStorageSizeLimitMB = GetIntFromString(reader);
                    }
                    else if (nodeName == "HTMLIndexedDBSizeLimitMB")
                    {
                        HTMLIndexedDBSizeLimitMB = GetIntFromString(reader);
                    }
                    else if (nodeName == "PublishedDataSizeLimitPercentage")
                    {
                        // The percentages are not checked against each other, so they can add up
                        // to more than 100.
                        PublishedDataSizeLimitPercentage = GetIntFromString(reader);
                    }
                    else if (nodeName == "DynamicDataSizeLimitPercentage")
                    {
                        DynamicDataSizeLimitPercentage = GetIntFromString(reader);
                    }
                    else if (nodeName == "HTMLDataSizeLimitPercentage")
                    {
                        HTMLDataSizeLimitPercentage = GetIntFromString(reader);
                    }
                    else if (nodeName == "HTMLLocalStorageSizeLimitPercentage")
                    {
                        HTMLLocalStorageSizeLimitPercentage = GetIntFromString(reader);
                    }
                    else if (nodeName == "HTMLIndexedDBSizeLimitPercentage")
                    {
                        HTMLIndexedDBSizeLimitPercentage = GetIntFromString(reader);
                    }
                    else if (nodeName == "HTMLEnableLocalStorage")
                    {
                        // Obsolete HTML local storage settings. They are replaced by the
                        // size-limit fields above and are not kept.
                        bool HTMLEnableLocalStorage = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "HTMLLocalStorageSize")
                    {
                        string HTMLLocalStorageSize = reader.ReadString();
                    }
                    else if (nodeName == "EnableRemoteSnapshot")
                    {
                        // Snapshot settings, with the numbers kept as text.
                        EnableRemoteSnapshot = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "RemoteSnapshotInterval")
                    {
                        RemoteSnapshotInterval = reader.ReadString();
                    }
                    else if (nodeName == "RemoteSnapshotMaxImages")
                    {
                        RemoteSnapshotMaxImages = reader.ReadString();
                    }
                    else if (nodeName == "RemoteSnapshotJpegQualityLevel")
                    {
                        RemoteSnapshotJpegQualityLevel = reader.ReadString();
                    }
                    else if (nodeName == "RemoteSnapshotDisplayPortrait")
                    {
                        RemoteSnapshotDisplayPortrait = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "RemoteSnapshotFilesSimpleNetworkingHandler")
                    {
                        RemoteSnapshotFilesSimpleNetworkingHandler = reader.ReadString();
                    }
                    else if (nodeName == "UseCustomSplashScreen")
                    {
                        // Splash screen flag and path.
                        UseCustomSplashScreen = ConvertStringToBool(reader.ReadString());
                    }
                    else if (nodeName == "CustomSplashScreenFilePath")
                    {
                        CustomSplashScreenFilePath = reader.ReadString();
                    }
                    else if (nodeName == "CustomColors")
                    {
                        // Values are read in order into the existing 16-entry array. More than 16
                        // parts throws IndexOutOfRange, and a non-numeric part throws
                        // FormatException; either one ends the parse. Fewer parts leave the
                        // remaining entries at their earlier values.
                        string[] customColorStrings = reader.ReadString().Split('|');
                        // Position counter for the split parts.
                        int i = 0;
                        foreach (string customColorString in customColorStrings)
                        {
                            // Example: "5|7" writes slots 0 and 1 and leaves slots 2 to 15 as they
                            // were. An empty element splits into one empty part, which
                            // Convert.ToInt32 rejects.
                            _customColors[i] = Convert.ToInt32(customColorString);
                            i++;
                        }
                    } else if (nodeName == "BypassProxyFenmeTecNetwork")
                    {
                        // Proxy-bypass flags.
                        BypassProxyFenmeTecNetwork = ConvertStringToBool(reader.ReadString());
                    } else if (nodeName == "BypassProxyFenmeTecNetworkFeeds")
                    {
                        BypassProxyFenmeTecNetworkFeeds = ConvertStringToBool(reader.ReadString());
                    } else if (nodeName == "BypassProxyHost")
                    {
                        // Hosts are appended, not replaced. When both the template and the user
                        // file list hosts, the list holds both sets, and any duplicates stay.
                        BypassProxyHosts.Add(reader.ReadString());
                    } else if (nodeName == "UseMosaicMode")
                    {
                        // The last recognized element. Anything after it is either matched by an
                        // earlier branch or skipped.
                        UseMosaicMode = ConvertStringToBool(reader.ReadString());

                    }
                }

                // fix 'corrupted' preferences
                FixParameters(namespaceVersion);

                // close the file
                preferencesFileStream.Close();
            }
            catch (Exception e)
            {
                if (preferencesFileStream != null)
                    preferencesFileStream.Close();
                // Any failure, including a missing template, is reported through the trace
                // listener. Values parsed before the failure are kept.
                App.myTraceListener.Assert(false, e.ToString());
            }
        }

        /// <summary>
        /// Set only by ReadUserPreferences, and read by FixParameters after each parse.
        /// </summary>
        private static bool _compatibleVersionTransferred = false;

        /// <summary>
        /// Loads preferences in two layers: the packaged template first, then the user's own file,
        /// so any element missing from the user's file keeps the template value. Exceptions are
        /// reported through the trace listener and the load goes on; InitializeUserPreferences has
        /// already set the factory defaults, so a failed read leaves those or whatever was parsed
        /// before the failure.
        /// </summary>
        private static void ReadUserPreferences()
        {
            // Reset on every load so the minimum firmware warning is forced back on only when this
            // load actually came from a prior installation's file.
            _compatibleVersionTransferred = false;

            // Guards the path lookups and file checks. ParseUserPreferences catches its own
            // exceptions.
            try
            {
                // first read the defaults in the package
                Uri templateUri = new Uri("templates/UserPreferences.xml", UriKind.Relative);
                // The template is resolved against the application base directory, not the working
                // directory, so it is found however the program is launched.
                string preferencesPath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, templateUri.ToString());
                // Parse the template first. Its FixParameters call runs with the flag still false.
                ParseUserPreferences(preferencesPath);

                // then overwrite with anything in local storage
                preferencesPath = Path.Combine(Application.LocalUserAppDataPath, "UserPreferences.xml");

                // check if previous version is available
                if (!File.Exists(preferencesPath))
                {
                    // No file in the current local app data folder, so fall back to the file of an
                    // earlier installed version. The flag is set even when no prior file is found;
                    // FixParameters only runs after a parse, and any parse after this point sees
                    // the flag.
                    preferencesPath = BrightAuthorUtils.GetPriorFileVersion("UserPreferences.xml");
                    // Set before the second parse, so that parse's FixParameters call sees it.
                    _compatibleVersionTransferred = true;
                }

                // GetPriorFileVersion may return an empty string when there is nothing to upgrade
                // from, and the path is checked again because it may not exist.
                if (preferencesPath != "" && File.Exists(preferencesPath))
                {
                    // Second layer: only elements present in this file override the template
                    // values.
                    ParseUserPreferences(preferencesPath);
                }

            }
            catch (Exception e)
            {
                // Failures here do not stop initialization, so the program continues with whatever
                // values were set before the failure.
                App.myTraceListener.Assert(false, e.ToString());
            }
        }

        /// <summary>
        /// Brings values from older files up to the current format. Most steps depend on the file
        /// version, which is 4 for files written by WriteUserPreferences.
        /// </summary>
        private static void FixParameters(int versionNumber)
        {
            // display minimum FW warning
            if (_compatibleVersionTransferred)
            {
                // Example: when the user's file is missing and GetPriorFileVersion supplies one
                // with the warning turned off, the warning ends up on.
                DisplayMinimumFWVersionWarning = true;
            }

            // fix hard coded time server string
            if (TimeServer == "time.fenmetecnetwork.com")
            {
                // Only this exact text is rewritten; a different bare host name stays without a
                // scheme.
                TimeServer = "http://time.fenmetecnetwork.com";
            }

            // Version 1 files reset the audio strings to the factory values.
            if (versionNumber < 2)
            {
                // Example: a version 1 file storing different audio text still ends with these
                // three defaults.
                AudioOutput = "Analog Audio";
                AudioMode = "Multichannel Surround";
                AudioMapping = "Audio-1";
            }

            // An empty port becomes 5000, the factory default. A missing element leaves the
            // default untouched, so only an element that is present but blank needs this step.
            if (UDPDestinationPort == string.Empty)
            {
                // Example: a UDPDestinationPort element saved empty loads as "5000".
                UDPDestinationPort = "5000";
            }

            if (UDPReceiverPort == string.Empty)
            {
                // The same rule applies to the receiver port.
                UDPReceiverPort = "5000";
            }

            // Version 1-2 files had a single network setup. It is moved to wireless when
            // NetworkingUseWireless was set, otherwise to wired. The other interface keeps its
            // template or default values.
            if (versionNumber < 3)
            {
                // Chooses which interface receives the setup.
                if (NetworkingUseWireless)
                {
                    // Copies the WPA fields first; the other interface's WPA settings keep their
                    // current values.
                    EnableWPAEnterpriseAuthenticationWireless = _enableWPAEnterpriseAuthentication;
                    WPAEnterpriseVariantWireless = _wpaEnterpriseVariant;
                    EapCertificateWireless = _eapCertificate;
                    EapCertificateFilePathWireless = _eapCertificateFilePath;
                    EapCertificatePassphraseWireless = _eapCertificatePassphrase;
                    EapPemOrDerKeyFilePathWireless = _eapPemOrDerKeyFilePath;
                    PeapUsernameWireless = _peapUsername;
                    PeapPassphraseWireless = _peapPassphrase;
                    CaCertificateFilePathWireless = _caCertificateFilePath;

                    // The private fields begin as null for IP, mask, gateway and DNS. If the old
                    // file lacked those elements, the wired or wireless strings become null rather
                    // than empty.
                    UseDHCPWireless = _networkingUseDHCP;
                    // Address fields copied from the single-interface values.
                    StaticIPAddressWireless = _staticIPAddress;
                    SubnetMaskWireless = _subnetMask;
                    GatewayWireless = _gateway;
                    DNS1Wireless = _dns1;
                    DNS2Wireless = _dns2;
                    DNS3Wireless = _dns3;

                    // Rate limits are copied with their lower-case modes and their rates.
                    RateLimitModeOutsideWindowWireless = _rateLimitModeOutsideWindow;
                    RateLimitRateOutsideWindowWireless = _rateLimitRateOutsideWindow;
                    RateLimitModeInWindowWireless = _rateLimitModeInWindow;
                    RateLimitRateInWindowWireless = _rateLimitRateInWindow;
                    RateLimitModeInitialDownloadsWireless = _rateLimitModeInitialDownloads;
                    RateLimitRateInitialDownloadsWireless = _rateLimitRateInitialDownloads;
                }
                else
                {
                    // Copies the WPA fields into the wired properties.
                    EnableWPAEnterpriseAuthenticationWired = _enableWPAEnterpriseAuthentication;
                    WPAEnterpriseVariantWired = _wpaEnterpriseVariant;
                    EapCertificateWired = _eapCertificate;
                    EapCertificateFilePathWired = _eapCertificateFilePath;
                    EapCertificatePassphraseWired = _eapCertificatePassphrase;
                    EapPemOrDerKeyFilePathWired = _eapPemOrDerKeyFilePath;
                    PeapUsernameWired = _peapUsername;
                    PeapPassphraseWired = _peapPassphrase;
                    CaCertificateFilePathWired = _caCertificateFilePath;

                    // Wired DHCP and address fields taken from the single-interface values.
                    UseDHCPWired = _networkingUseDHCP;
                    StaticIPAddressWired = _staticIPAddress;
                    SubnetMaskWired = _subnetMask;
                    GatewayWired = _gateway;
                    DNS1Wired = _dns1;
                    DNS2Wired = _dns2;
                    DNS3Wired = _dns3;

                    // Wired rate limits copied from the single-interface values.
                    RateLimitModeOutsideWindowWired = _rateLimitModeOutsideWindow;
                    RateLimitRateOutsideWindowWired = _rateLimitRateOutsideWindow;
                    RateLimitModeInWindowWired = _rateLimitModeInWindow;
                    RateLimitRateInWindowWired = _rateLimitRateInWindow;
                    RateLimitModeInitialDownloadsWired = _rateLimitModeInitialDownloads;
                    RateLimitRateInitialDownloadsWired = _rateLimitRateInitialDownloads;
                }
                // This version 4 step is nested inside the version 3 block. Because the outer
                // condition is versionNumber < 3, the step runs only for versions 1-2; a version 3
                // file does not get its outputs derived from AudioOutput and AudioMode.
                if (versionNumber < 4)
                {
                    // Start from the factory output set so that UpdateAudioParameters only needs
                    // to change what the legacy AudioOutput and AudioMode strings require.
                    AudioZone.AudioOutputType analogOutput = AudioZone.AudioOutputType.PCM;
                    // These locals match the factory set in InitializeUserPreferences.
                    AudioZone.AudioOutputType analog2Output = AudioZone.AudioOutputType.None;
                    AudioZone.AudioOutputType analog3Output = AudioZone.AudioOutputType.None;
                    AudioZone.AudioOutputType hdmiOutput = AudioZone.AudioOutputType.PCM;
                    AudioZone.AudioOutputType spdifOutput = AudioZone.AudioOutputType.PCM;
                    AudioZone.AudioOutputType usbOutput = AudioZone.AudioOutputType.None;
                    AudioZone.AudioOutputType usbOutputA = AudioZone.AudioOutputType.None; ;
                    AudioZone.AudioOutputType usbOutputB = AudioZone.AudioOutputType.None;
                    AudioZone.AudioOutputType usbOutputC = AudioZone.AudioOutputType.None;
                    AudioZone.AudioOutputType usbOutputD = AudioZone.AudioOutputType.None;
                    AudioZone.AudioOutputType usbOutputTypeA = AudioZone.AudioOutputType.None;
                    AudioZone.AudioOutputType usbOutputTypeC = AudioZone.AudioOutputType.None;
                    AudioZone.AudioOutputType usbOutput700_1 = AudioZone.AudioOutputType.None;
                    AudioZone.AudioOutputType usbOutput700_2 = AudioZone.AudioOutputType.None;
                    AudioZone.AudioOutputType usbOutput700_3 = AudioZone.AudioOutputType.None;
                    AudioZone.AudioOutputType usbOutput700_4 = AudioZone.AudioOutputType.None;
                    AudioZone.AudioOutputType usbOutput700_5 = AudioZone.AudioOutputType.None;
                    AudioZone.AudioOutputType usbOutput700_6 = AudioZone.AudioOutputType.None;
                    AudioZone.AudioOutputType usbOutput700_7 = AudioZone.AudioOutputType.None;
                    AudioZone.AudioMixMode mixMode = AudioZone.AudioMixMode.Stereo;

                    // Derives the per-connector output types and mix mode from the legacy output
                    // and mode strings.
                    AudioZone.UpdateAudioParameters(
                        BrightAuthorUtils.GetAudioOutputEnum(AudioOutput), BrightAuthorUtils.GetAudioModeEnum(AudioMode),
                        ref analogOutput, ref analog2Output, ref analog3Output, ref hdmiOutput, ref spdifOutput, ref usbOutput,
                        ref usbOutputA, ref usbOutputB, ref usbOutputC, ref usbOutputD, ref usbOutputTypeA, ref usbOutputTypeC,
                        ref usbOutput700_1, ref usbOutput700_2, ref usbOutput700_3, ref usbOutput700_4, ref usbOutput700_5, ref usbOutput700_6, ref usbOutput700_7, ref mixMode);
                    // Copies the derived results for analog, HDMI, SPDIF and plain USB into the
                    // properties.
                    AnalogOutput = analogOutput;
                    Analog2Output = analog2Output;
                    Analog3Output = analog3Output;
                    HDMIOutput = hdmiOutput;
                    SPDIFOutput = spdifOutput;
                    USBOutput = usbOutput;
                    // Only the analog, HDMI, SPDIF and plain USB results are kept. The USB A-D,
                    // Type-A/C and 700 series outputs are forced to None whatever
                    // UpdateAudioParameters returned for them.
                    USBOutputA = AudioZone.AudioOutputType.None;
                    // Each of the remaining USB outputs is set to None as well.
                    USBOutputB = AudioZone.AudioOutputType.None;
                    USBOutputC = AudioZone.AudioOutputType.None;
                    USBOutputD = AudioZone.AudioOutputType.None;
                    USBOutputTypeA = AudioZone.AudioOutputType.None;
                    USBOutputTypeC = AudioZone.AudioOutputType.None;
                    USBOutput700_1 = AudioZone.AudioOutputType.None;
                    USBOutput700_2 = AudioZone.AudioOutputType.None;
                    USBOutput700_3 = AudioZone.AudioOutputType.None;
                    USBOutput700_4 = AudioZone.AudioOutputType.None;
                    USBOutput700_5 = AudioZone.AudioOutputType.None;
                    USBOutput700_6 = AudioZone.AudioOutputType.None;
                    USBOutput700_7 = AudioZone.AudioOutputType.None;
                    // The derived mix mode replaces the loaded one.
                    AudioMixMode = mixMode;
                }
            }
        }

        /// <summary>
        /// Returns 0 when the element text is empty or not an integer, so callers cannot tell a
        /// stored 0 from a bad value.
        /// </summary>
        public static int GetIntFromString(System.Xml.XmlReader reader)
        {
            // Consumes the element text, so the caller does not call ReadString itself.
            string text = reader.ReadString();

            // Initialized to 0, the value returned when parsing fails.
            int i = 0;
            // TryParse accepts surrounding whitespace and a leading sign; it fails on decimals and
            // on values outside the int range such as "2147483648".
            int.TryParse(text, out i);
            // The result is 0 on failure, otherwise the parsed number.
            return i;
        }

        /// <summary>
        /// No range check: an index outside 0-7 throws. The callers pass only constants 0-7.
        /// </summary>
        private static void SetGPIOConfiguration(int gpioIndex, string gpioSpec)
        {
            // Stores the text verbatim with no check of its content.
            _gpioConfiguration[gpioIndex] = gpioSpec;
        }

        /// <summary>
        /// Same rule as GetIntFromString: unparsable text gives 0.
        /// </summary>
        private static int GetRateLimit(XmlReader reader)
        {
            // Consumes the element's text.
            string rateLimitRateString = reader.ReadString();
            // Initialized to 0 for the failure case.
            int rateLimitRate = 0;
            // A negative rate such as "-5" parses and is returned, since no lower bound is
            // checked.
            int.TryParse(rateLimitRateString, out rateLimitRate);
            // Returns 0 for unparsable text, otherwise the parsed rate.
            return rateLimitRate;
        }

        /// <summary>
        /// WriteFullEndElement writes an explicit closing tag even when the list is empty, so the
        /// element never appears in self-closing form.
        /// </summary>
        private static void WriteVideoWallLWSUnitsToXml(XmlTextWriter writer)
        {
            // Opens the parent element.
            writer.WriteStartElement("VideoWallPublishToLWSUnits");
            // One child per label, in list order.
            foreach (string unitLabel in VideoWallPublishToLWSUnits)
            {
                // An empty label is written as an empty unitLabel element and read back as an
                // empty string.
                writer.WriteElementString("unitLabel", unitLabel);
            }
            // Closes the parent with an explicit end tag.
            writer.WriteFullEndElement();
        }

        /// <summary>
        /// Reads the child elements of VideoWallPublishToLWSUnits. The loop stops at the first node
        /// that is neither an element nor whitespace, normally the parent's end tag, or the text of
        /// a child that ReadString did not consume. With an empty list the first node read is the
        /// closing tag, so an empty list comes back.
        /// </summary>
        private static List<string> ReadVideoWallLWSUnitsFromXml(XmlReader reader)
        {
            // A new list on each call; the caller assigns it in place of the old one.
            var videoWallToLWSUnit = new List<string>();
            // Reading stops at the end of the document even without an end tag.
            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                // Child elements with other names are ignored.
                if (reader.LocalName == "unitLabel")
                {
                    // ReadString leaves the reader on the unitLabel end tag, and the next Read
                    // moves past it.
                    videoWallToLWSUnit.Add(reader.ReadString());
                }
            }
            // Returned to the caller, which stores it as VideoWallPublishToLWSUnits.
            return videoWallToLWSUnit;
        }
    }
}
