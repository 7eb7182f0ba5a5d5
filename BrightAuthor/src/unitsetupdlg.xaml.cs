/*
 * Backs a WPF dialog that collects a player's setup options, checks them, and writes a setup
 * folder. The folder gets a setup.xml or current-sync.xml file, template scripts, and certificate,
 * scan and splash files. The constructor fills the controls and many private fields from
 * UserPreferences. The advanced network, firmware and beacon sub-dialogs edit those fields and
 * copy results back only when they return OK. btnCreateSetupFiles_Click validates the input, picks
 * the folder and writes the files through WriteSyncSpec or WriteLocalConfigXML, then saves the
 * fields back to UserPreferences. It may then start a background thread that copies or downloads
 * firmware files while a modal progress window shows their progress. Passphrases are stored as
 * "A"-prefixed AES strings, whose key and IV come from a per-string salt combined with the static
 * shared_secret.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Data;
using System.Xml;
using System.Xml.XPath;
using Microsoft.Win32;
using System.Threading;
using Newtonsoft.Json;
using System.Diagnostics;
using System.Configuration;
using BrightAuthor.ALROVIKServices;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Security.Cryptography;
using System.Text;
using System.Globalization;
using System.Text.RegularExpressions;
using Group = BrightAuthor.ALROVIKServices.Group;
using BrightWallGroup = BrightAuthor.CalveTor.BrightWallGroup;
using BrightWallInfo = BrightAuthor.CalveTor.BrightWallInfo;
using BrightWallConfiguration = BrightAuthor.CalveTor.BrightWallConfiguration;
using DraveTec;
namespace BrightAuthor
{
    public partial class UnitSetupDlg : System.Windows.Window
    {
        /// <summary>
        /// Holds a zone tag asked for through TimeZone, even before the timezone list has items.
        /// SetCurrentTimezone reads it to select the matching entry once the data arrives. An empty
        /// value means there is nothing to select.
        /// </summary>
        private string _timeZone                             = "";
        /// <summary>
        /// Written to the setup file only when _specifyHostname is true. Both are reset after each
        /// successful Create, so the next unit starts without a host name unless the advanced
        /// dialog supplies one again.
        /// </summary>
        private string _hostName                             = string.Empty;
        private bool _specifyHostname                        = false;
        private bool _useProxy                               = false;
        private string _proxyAddress                         = "";
        private string _proxyPort                            = "";
        /// <summary>
        /// * allows an empty name, so an empty name is rejected separately when the naming method
        /// is "unit name only".
        /// </summary>
        private const string REGEX_UNIT_NAME                 = @"^[\w\s#&(),'.""\/-]*$";
        /// <summary>
        /// Uses the same character set as the unit name pattern, plus @ and ?. The * lets an empty
        /// description pass, and an empty description is never rejected.
        /// </summary>
        private const string REGEX_UNIT_DESCRIPTION          = @"^[\w\s#&(),'.""\/@\?-]*$";

        /// <summary>
        /// Wired addressing starts on DHCP. The static address, mask, gateway and DNS fields reach
        /// the setup file only when DHCP is off, as WriteNetworkSpecificEntries decides.
        /// </summary>
        private bool _useDHCPWired                           = true;
        private string _staticIPAddressWired                 = "";
        private string _subnetMaskWired                      = "";
        private string _gatewayWired                         = "";
        private string _dns1Wired                            = "";
        private string _dns2Wired                            = "";
        private string _dns3Wired                            = "";

        /// <summary>
        /// Rate limit modes and rates for the wired link. They pass unchanged from preferences to
        /// the advanced dialog and back, and are written as the rateLimit* elements of whichever
        /// key set the wired link gets.
        /// </summary>
        private string _rateLimitModeOutsideWindowWired      = string.Empty;
        private int _rateLimitRateOutsideWindowWired         = 0;
        private string _rateLimitModeInWindowWired           = string.Empty;
        private int _rateLimitRateInWindowWired              = 0;
        private string _rateLimitModeInitialDownloadsWired   = string.Empty;
        private int _rateLimitRateInitialDownloadsWired      = 0;

        /// <summary>
        /// The kinds of traffic that may use the wired link. They default to true, and Create
        /// forces all five back to true when wireless is off.
        /// </summary>
        private bool _contentDataTypeEnabledWired            = true;
        private bool _textFeedsDataTypeEnabledWired          = true;
        private bool _healthDataTypeEnabledWired             = true;
        private bool _mediaFeedsDataTypeEnabledWired         = true;
        private bool _logUploadsDataTypeEnabledWired         = true;

        /// <summary>
        /// WPA Enterprise settings for the wired link. The PEAP passphrase is held here decrypted
        /// and is encrypted only when written or saved. The EAP certificate passphrase is held,
        /// written and saved exactly as entered.
        /// </summary>
        private bool _enableWPAEnterpriseAuthenticationWired = false;
        private WPAEnterpriseType _wpaEnterpriseVariantWired = WPAEnterpriseType.WPAEnterpriseEapTls;
        private WPAEapTlsCertType _eapCertificateWired       = WPAEapTlsCertType.WPAEapTlsPKCS;
        private string _eapCertificateFilePathWired          = "";
        private string _eapCertifictaePassphraseWired        = "";
        private string _eapPemOrDerKeyFilePathWired          = "";
        private string _peapUsernameWired                    = "";
        private string _peapPassphraseWired                  = "";
        private string _caCertificateFilePathWired           = "";

        /// <summary>
        /// The wireless copy of the WPA Enterprise fields. CopyWPAEnterpriseCertificateFile and
        /// WriteNetworkSpecificEntries read either this set or the wired set, chosen by their
        /// isWired or argument choice.
        /// </summary>
        private bool _enableWPAEnterpriseAuthenticationWireless = false;
        private WPAEnterpriseType _wpaEnterpriseVariantWireless = WPAEnterpriseType.WPAEnterpriseEapTls;
        private WPAEapTlsCertType _eapCertificateWireless       = WPAEapTlsCertType.WPAEapTlsPKCS;
        private string _eapCertificateFilePathWireless          = "";
        private string _eapCertifictaePassphraseWireless        = "";
        private string _eapPemOrDerKeyFilePathWireless          = "";
        private string _peapUsernameWireless                    = "";
        private string _peapPassphraseWireless                  = "";
        private string _caCertificateFilePathWireless           = "";

        /// <summary>
        /// Wireless addressing, loaded from preferences and saved back only when wireless is in use
        /// at Create.
        /// </summary>
        private bool _useDHCPWireless                        = true;
        private string _staticIPAddressWireless              = "";
        private string _subnetMaskWireless                   = "";
        private string _gatewayWireless                      = "";
        private string _dns1Wireless                         = "";
        private string _dns2Wireless                         = "";
        private string _dns3Wireless                         = "";

        /// <summary>
        /// Wireless rate limits. Like the other wireless fields, they are saved only when
        /// UseWireless is true at Create, so they keep their earlier stored values otherwise.
        /// </summary>
        private string _rateLimitModeOutsideWindowWireless      = string.Empty;
        private int _rateLimitRateOutsideWindowWireless         = 0;
        private string _rateLimitModeInWindowWireless           = string.Empty;
        private int _rateLimitRateInWindowWireless              = 0;
        private string _rateLimitModeInitialDownloadsWireless   = string.Empty;
        private int _rateLimitRateInitialDownloadsWireless      = 0;

        /// <summary>
        /// Wireless data type flags. They are written to the setup file and saved only when
        /// wireless is on.
        /// </summary>
        private bool _contentDataTypeEnabledWireless         = true;
        private bool _textFeedsDataTypeEnabledWireless       = true;
        private bool _healthDataTypeEnabledWireless          = true;
        private bool _mediaFeedsDataTypeEnabledWireless      = true;
        private bool _logUploadsDataTypeEnabledWireless      = true;

        /// <summary>
        /// Start and end are clock positions handed to the advanced dialog. The two strings are
        /// what the setup file and preferences receive, as minutes after midnight and a length in
        /// minutes. An empty start string is written as unrestricted.
        /// </summary>
        private int _contentDownloadRangeStart  = -1;
        private int _contentDownloadRangeEnd    = 1;
        private string _contentDownloadStartOfRange = string.Empty;
        private string _contentDownloadRangeLength = string.Empty;
        private bool _contentDownloadsRestricted = false;

        /// <summary>
        /// A separate copy of the content window for Simple networking mode. Editing one mode's
        /// window in the advanced dialog leaves the other mode's copy as it was for this session.
        /// </summary>
        private int _contentDownloadRangeStartSimple  = -1;
        private int _contentDownloadRangeEndSimple    = 1;
        private string _contentDownloadStartOfRangeSimple = string.Empty;
        private string _contentDownloadRangeLengthSimple = string.Empty;
        private bool _contentDownloadsRestrictedSimple = false;

        /// <summary>
        /// The heartbeat window, read back from the advanced dialog only in rbBNM mode. An empty
        /// _uploadHealthStartOfRange is written as heartbeatsRestricted "no".
        /// </summary>
        private int _uploadHealthRangeStart     = -1;
        private int _uploadHealthRangeEnd       = -1;
        private string _uploadHealthStartOfRange = string.Empty;
        private string _uploadHealthRangeLength = string.Empty;
        private bool _heartbeatsRestricted      = false;

        /// <summary>
        /// Backing field for SSID. The txtBoxSSID binding reads and validates it, and that
        /// validation is forced on Create when wireless is on.
        /// </summary>
        private string _ssid                    = "";
        /// <summary>
        /// Set only from the advanced dialog in rbBNM mode. When it is true, Create locates the
        /// scheduled presentations before writing anything, and publishes them into the setup
        /// folder after the sync spec.
        /// </summary>
        private bool _alrovikCopyContent            = false;
        /// <summary>
        /// The snapshot values are held as text because their text boxes bind to these properties.
        /// The interval is in minutes, and Convert.ToInt16 turns it into seconds when a setup file
        /// is written.
        /// </summary>
        private bool _remoteSnapshotDisplayPortrait = false;
        private string _remoteSnapshotInterval = string.Empty;
        private string _remoteSnapshotMaxImages = string.Empty;
        private string _remoteSnapshotJpegQualityLevel = string.Empty;
        /// <summary>
        /// The folder written to when the dialog is opened for an embedded setup (_setupForALROVIK
        /// or _setupForStandalone). In those modes no folder browser is shown.
        /// </summary>
        private string _setupForPublishFolder   = string.Empty;
        /// <summary>
        /// Shared by ProcessSalt for both encryption and decryption. It must stay identical between
        /// the run that stored a passphrase and the run that reads it back.
        /// </summary>
        private static byte[] shared_secret = new byte[64];
        /// <summary>
        /// The folder used by the current Create. Every copy helper and writer combines its file
        /// names with it, so it must be assigned before any of them run.
        /// </summary>
        private string _setupFolder             = "";
        /// <summary>
        /// Record how the dialog was opened. They fix the usable modes in the constructor and
        /// decide the script names, the folder choice, whether firmware is published, and whether
        /// the dialog closes after Create.
        /// </summary>
        private bool _setupForLWS               = false;
        private bool _setupForALROVIK               = false;
        private bool _setupForStandalone        = false;
        private bool _setupForStandaloneToAlrovik   = false;
        /// <summary>
        /// Maps a presentation name, without extension, to the full .bpf path the user located.
        /// FindALROVIKContent fills it, and CopyALROVIKContent hands it to the publisher.
        /// </summary>
        private Dictionary<string, string> _presentationPaths = new Dictionary<string, string>();
        /// <summary>
        /// The group that the cached paths were found for. A different GroupName makes
        /// FindALROVIKContent clear the cache and ask again.
        /// </summary>
        private string _alrovikContentGroup         = "";
        /// <summary>
        /// Persistent beacons, written into both setup formats through WritePersistentBeaconXml.
        /// The constructor creates a new, separate set for each dialog.
        /// </summary>
        private BeaconSet _beaconSet            = null;
        /// <summary>
        /// AARRGGBB hex text. SetIdleColor parses characters 2–7 of it, so any value assigned
        /// through IdleScreenColor must have at least 8 hex digits.
        /// </summary>
        private string _idleScreenColor         = string.Empty;
        /// <summary>
        /// Bound to cbBrightWallGroups. It is filled in place rather than replaced, so the ComboBox
        /// keeps showing this same collection.
        /// </summary>
        private ObservableCollection<BrightWallGroup> _brightWallGroupList = new ObservableCollection<BrightWallGroup>();
        /// <summary>
        /// Becomes true only after a successful group fetch, so rbBrightWallGroup_Checked contacts
        /// the service at most once per dialog once it has succeeded.
        /// </summary>
        private bool _brightWallGroupsFetched   = false;
        /// <summary>
        /// Bound to cbBrightWalls. PopulateBrightWallsComboBox refills it in place whenever the
        /// selected wall group changes.
        /// </summary>
        private ObservableCollection<BrightWallInfo> _brightWalls = new ObservableCollection<BrightWallInfo>();

        /// <summary>
        /// Supplies the account name and credentials that are written into the server block of the
        /// rbBNM sync spec.
        /// </summary>
        private Account _account;
        /// <summary>
        /// The main window instance. Create writes the chosen folder into its local storage box,
        /// and copies its Sign to Sign.CurrentSign at the end.
        /// </summary>
        private Window1 _mainWindow;
        /// <summary>
        /// Used by GetScheduledPresentations to fetch all groups with the stored credentials.
        /// </summary>
        private NetworkMgr _networkMgr;

        /// <summary>
        /// Display copy of _beaconSet.Beacons for lvBeacons. UpdateBeaconDisplayList rebuilds it
        /// after every add, edit or delete.
        /// </summary>
        private ObservableCollection<Beacon> _beacons = new ObservableCollection<Beacon>();

        /// <summary>
        /// Read-only views of the per-model firmware choices. The fields behind them are replaced
        /// whole when the firmware dialog returns OK, so a caller holding an older object keeps the
        /// old settings.
        /// </summary>
        public PublishFirmware PumaPublishFirmware {get {return _pumaPublishFirmware;}}
        public PublishFirmware PaganiPublishFirmware {get {return _paganiPublishFirmware;}}
        public PublishFirmware PanteraPublishFirmware {get {return _panteraPublishFirmware;}}
        public PublishFirmware ImpalaPublishFirmware {get {return _impalaPublishFirmware;}}
        public PublishFirmware MalibuPublishFirmware {get {return _malibuPublishFirmware;}}
        public PublishFirmware PantherPublishFirmware {get {return _pantherPublishFirmware;}}
        public PublishFirmware CheetahPublishFirmware {get {return _cheetahPublishFirmware;}}
        public PublishFirmware TigerPublishFirmware {get {return _tigerPublishFirmware;}}
        public PublishFirmware BobcatPublishFirmware {get {return _bobcatPublishFirmware;}}
        public PublishFirmware LynxPublishFirmware {get {return _lynxPublishFirmware;}}
        public PublishFirmware CobraPublishFirmware {get {return _cobraPublishFirmware;}}
        public PublishFirmware RaptorPublishFirmware {get {return _raptorPublishFirmware;}}

        /// <summary>
        /// Each model starts with source "none", so PublishFirmwareUpdate queues nothing until the
        /// firmware dialog changes it. The four target names are the options
        /// GetFirmwareUpdateTargetFileName picks from, according to _firmwareUpdateType.
        /// </summary>
        private PublishFirmware _pumaPublishFirmware = new PublishFirmware
        {
            FirmwareUpdateSource = "none",
            FirmwareUpdateStandardTargetFileName = "puma-update.bsfw",
            FirmwareUpdateDifferentTargetFileName = "puma-update_different.bsfw",
            FirmwareUpdateNewerTargetFileName = "puma-update_newer.bsfw",
            FirmwareUpdateSaveTargetFileName = "puma-update_save.bsfw"
        };

        private PublishFirmware _paganiPublishFirmware = new PublishFirmware
        {
            FirmwareUpdateSource = "none",
            FirmwareUpdateStandardTargetFileName = "pagani-update.bsfw",
            FirmwareUpdateDifferentTargetFileName = "pagani-update_different.bsfw",
            FirmwareUpdateNewerTargetFileName = "pagani-update_newer.bsfw",
            FirmwareUpdateSaveTargetFileName = "pagani-update_save.bsfw"
        };

        private PublishFirmware _panteraPublishFirmware = new PublishFirmware
        {
            FirmwareUpdateSource = "none",
            FirmwareUpdateStandardTargetFileName = "pantera-update.bsfw",
            FirmwareUpdateDifferentTargetFileName = "pantera-update_different.bsfw",
            FirmwareUpdateNewerTargetFileName = "pantera-update_newer.bsfw",
            FirmwareUpdateSaveTargetFileName = "pantera-update_save.bsfw"
        };

        private PublishFirmware _impalaPublishFirmware = new PublishFirmware
        {
            FirmwareUpdateSource = "none",
            FirmwareUpdateStandardTargetFileName = "impala-update.bsfw",
            FirmwareUpdateDifferentTargetFileName = "impala-update_different.bsfw",
            FirmwareUpdateNewerTargetFileName = "impala-update_newer.bsfw",
            FirmwareUpdateSaveTargetFileName = "impala-update_save.bsfw"
        };

        private PublishFirmware _malibuPublishFirmware = new PublishFirmware
        {
            FirmwareUpdateSource = "none",
            FirmwareUpdateStandardTargetFileName = "malibu-update.bsfw",
            FirmwareUpdateDifferentTargetFileName = "malibu-update_different.bsfw",
            FirmwareUpdateNewerTargetFileName = "malibu-update_newer.bsfw",
            FirmwareUpdateSaveTargetFileName = "malibu-update_save.bsfw"
        };

        private PublishFirmware _pantherPublishFirmware = new PublishFirmware
        {
            FirmwareUpdateSource = "none",
            FirmwareUpdateStandardTargetFileName = "panther-update.bsfw",
            FirmwareUpdateDifferentTargetFileName = "panther-update_different.bsfw",
            FirmwareUpdateNewerTargetFileName = "panther-update_newer.bsfw",
            FirmwareUpdateSaveTargetFileName = "panther-update_save.bsfw"
        };

        private PublishFirmware _cheetahPublishFirmware = new PublishFirmware
        {
            FirmwareUpdateSource = "none",
            FirmwareUpdateStandardTargetFileName = "cheetah-update.bsfw",
            FirmwareUpdateDifferentTargetFileName = "cheetah-update_different.bsfw",
            FirmwareUpdateNewerTargetFileName = "cheetah-update_newer.bsfw",
            FirmwareUpdateSaveTargetFileName = "cheetah-update_save.bsfw"
        };

        private PublishFirmware _tigerPublishFirmware = new PublishFirmware
        {
            FirmwareUpdateSource = "none",
            FirmwareUpdateStandardTargetFileName = "tiger-update.bsfw",
            FirmwareUpdateDifferentTargetFileName = "tiger-update_different.bsfw",
            FirmwareUpdateNewerTargetFileName = "tiger-update_newer.bsfw",
            FirmwareUpdateSaveTargetFileName = "tiger-update_save.bsfw"
        };

        private PublishFirmware _bobcatPublishFirmware = new PublishFirmware
        {
            FirmwareUpdateSource = "none",
            FirmwareUpdateStandardTargetFileName = "bobcat-update.bsfw",
            FirmwareUpdateDifferentTargetFileName = "bobcat-update_different.bsfw",
            FirmwareUpdateNewerTargetFileName = "bobcat-update_newer.bsfw",
            FirmwareUpdateSaveTargetFileName = "bobcat-update_save.bsfw"
        };

        private PublishFirmware _lynxPublishFirmware = new PublishFirmware
        {
            FirmwareUpdateSource = "none",
            FirmwareUpdateStandardTargetFileName = "lynx-update.bsfw",
            FirmwareUpdateDifferentTargetFileName = "lynx-update_different.bsfw",
            FirmwareUpdateNewerTargetFileName = "lynx-update_newer.bsfw",
            FirmwareUpdateSaveTargetFileName = "lynx-update_save.bsfw"
        };

        private PublishFirmware _cobraPublishFirmware = new PublishFirmware
        {
            FirmwareUpdateSource = "none",
            FirmwareUpdateStandardTargetFileName = "cobra-update.bsfw",
            FirmwareUpdateDifferentTargetFileName = "cobra-update_different.bsfw",
            FirmwareUpdateNewerTargetFileName = "cobra-update_newer.bsfw",
            FirmwareUpdateSaveTargetFileName = "cobra-update_save.bsfw"
        };

        /// <summary>
        /// Declared last, but queued first in btnCreateSetupFiles_Click. Transfer order follows the
        /// calls there, not the order of these declarations.
        /// </summary>
        private PublishFirmware _raptorPublishFirmware = new PublishFirmware
        {
            FirmwareUpdateSource = "none",
            FirmwareUpdateStandardTargetFileName = "raptor-update.bsfw",
            FirmwareUpdateDifferentTargetFileName = "raptor-update_different.bsfw",
            FirmwareUpdateNewerTargetFileName = "raptor-update_newer.bsfw",
            FirmwareUpdateSaveTargetFileName = "raptor-update_save.bsfw"
        };

        /// <summary>
        /// A single update type shared by all models. It decides which of each model's four target
        /// file names a queued transfer is written under.
        /// </summary>
        private PublishFirmware.FirmwareUpdateType _firmwareUpdateType = PublishFirmware.FirmwareUpdateType.Standard;

        /// <summary>
        /// The hosts for the proxy bypass list. They are serialised to JSON in the setup file only
        /// when a proxy is used, and the advanced dialog may hand back a different collection.
        /// </summary>
        private ObservableCollection<NetworkHost> _networkHosts = new ObservableCollection<NetworkHost>();

        /// <summary>
        /// The two priority slots hold "Wired" or "Wireless", and each value doubles as the
        /// localization key for its label. Only slot 0 decides the priority numbers written to the
        /// setup file.
        /// </summary>
        private string _networkConnectionPriority0 = "Wired";
        private string _networkConnectionPriority1 = "Wired";

        /// <summary>
        /// These progress fields are static, so only one firmware publish can be in progress at a
        /// time.
        /// </summary>
        private static PublishProgress _publishProgress = null;
        /// <summary>
        /// The path or URL of the file being transferred. The worker sets it, and the UI-thread
        /// delegates read it for the progress text, showing only its file-name part.
        /// </summary>
        private static string _publishFileName = string.Empty;

        /// <summary>
        /// Parameterless delegate types, used only to post closures to this dialog's dispatcher.
        /// </summary>
        public delegate void MyDelegateType();
        public delegate void InitializeProgressDeleteType();

        /// <summary>
        /// Four parallel lists: entry i in each describes one transfer (operation, source, target
        /// folder, target name). PublishFirmwareUpdate always adds to all four together, and the
        /// worker indexes them by the same i.
        /// </summary>
        private List<string> _firmwareUpdateOperation = new List<string>();
        private List<string> _firmwareUpdatePaths = new List<string>();
        private List<string> _firmwareUpdateTargetFolder = new List<string>();
        private List<string> _firmwareUpdateTargetFileName = new List<string>();

        /// <summary>
        /// Progress state shared between threads. _progressNumFiles and
        /// _progressPercentageOfFileUploaded are set on the worker thread before a post, and the
        /// other changes happen inside posted delegates on the UI thread.
        /// </summary>
        private static int _progressCounter = 0;
        private static int _progressPercentageOfFileUploaded = 0;
        private static int _progressNumFiles = 0;

        /// <summary>
        /// The worker thread cannot touch the progress window directly, so completion is posted to
        /// the dialog's dispatcher.
        /// </summary>
        private void SignalCompletion()
        {
            // The closure is queued rather than run here. BeginInvoke returns at once, so the
            // worker thread can end before the UI thread processes it.
            MyDelegateType d = delegate()
            {
                _publishProgress.SignalCompletion();
            };

            // Normal priority is the same priority as the progress posts. The dispatcher runs
            // same-priority items in the order they were queued, so completion is processed after
            // the last progress update.
            this.Dispatcher.BeginInvoke(d, System.Windows.Threading.DispatcherPriority.Normal, new object[0]);
        }

        /// <summary>
        /// ShowDialog blocks until the worker thread calls SignalCompletion. Cancel is hidden
        /// because the worker thread has no way to stop. The thread is a background thread, so it
        /// does not keep the process alive if the app exits.
        /// </summary>
        private void PublishFirmwareUpdates()
        {
            // A new progress window is created for each publish run, and the static field is
            // pointed at it before the worker starts posting.
            _publishProgress = new PublishProgress();
            // Owner keeps the progress window above this dialog and ties the two windows together.
            _publishProgress.Owner = this;
            _publishProgress.cancelButton.Visibility = Visibility.Hidden;

            // The thread is started before ShowDialog. The transfers then run while the modal loop
            // pumps the dispatcher that receives their posts.
            Thread publishFirmwareUpdateFilesThread = new Thread(PublishFirmwareUpdateFilesThread);
            publishFirmwareUpdateFilesThread.IsBackground = true;
            publishFirmwareUpdateFilesThread.Start();

            _publishProgress.ShowDialog();
        }

        /// <summary>
        /// Runs on the UI thread. The counter starts at −1 because UpdateProgress increments it
        /// before each file, so the first file shows as 0. The bar's Maximum is 100 units per file:
        /// 3 files give 300.
        /// </summary>
        private void InitializeProgress()
        {
            InitializeProgressDeleteType d = delegate()
            {
                _progressCounter = -1;
                _progressPercentageOfFileUploaded = 0;

                // With 12 queued models, for example, Maximum becomes 1200.
                _publishProgress.Maximum = _progressNumFiles * 100;
            };

            // Posted before any UpdateProgress call from the worker, so the bar is sized and the
            // counter reset before the first file's post runs.
            this.Dispatcher.BeginInvoke(d, System.Windows.Threading.DispatcherPriority.Normal, new object[0]);
        }

        /// <summary>
        /// Called at the start of each file. It moves the bar to a whole-file boundary and resets
        /// that file's partial percentage.
        /// </summary>
        private void UpdateProgress()
        {
            MyDelegateType d = delegate()
            {
                _progressPercentageOfFileUploaded = 0;
                _progressCounter++;

                _publishProgress.UpdateText(System.IO.Path.GetFileName(_publishFileName));
                // For the third of 3 files the counter becomes 2, so the bar jumps to 200 of 300
                // before that file's partial progress is added.
                _publishProgress.Value = _progressCounter * 100;
            };

            this.Dispatcher.BeginInvoke(d, System.Windows.Threading.DispatcherPriority.Normal, new object[0]);
        }

        /// <summary>
        /// Value is the completed files × 100 plus the current file's percentage. For example,
        /// halfway through the second of 3 files gives 100 + 50 = 150 out of 300.
        /// </summary>
        private void UpdateProgressFraction()
        {
            // The field is static and stays null until the first publish run creates a window.
            // Without this guard, a progress report before that would dereference null.
            if (_publishProgress == null)
                return;

            MyDelegateType d = delegate()
            {
                _publishProgress.UpdateText(System.IO.Path.GetFileName(_publishFileName));
                _publishProgress.Value = (_progressCounter * 100) + _progressPercentageOfFileUploaded;
            };

            this.Dispatcher.BeginInvoke(d, System.Windows.Threading.DispatcherPriority.Normal, new object[0]);
        }

        /// <summary>
        /// Turns a chunk count into 0–100 for the current file, for example chunk 3 of 4 → 75. A
        /// chunk count of 0 is ignored so there is no division.
        /// </summary>
        public void UpdateProgressPercentage(int chunkNumber, int numChunks)
        {
            if (numChunks > 0)
            {
                // Both operands are cast to double so the fraction survives. Integer division
                // would give 0 for every chunk before the last one. The final cast truncates, so
                // chunk 2 of 3 gives 66, not 67.
                _progressPercentageOfFileUploaded = (int)((double)chunkNumber / (double)numChunks * 100.0);
                UpdateProgressFraction();
            }
        }

        /// <summary>
        /// Converts bytes copied into a percentage, then reports it as that many chunks out of 100.
        /// </summary>
        private void UpdateXCopyProgress(double bytesTransferred, double totalBytes)
        {
            // For example, 10 MB copied of a 40 MB file gives 25. That is then reported as chunk
            // 25 of 100, which UpdateProgressPercentage turns back into 25.
            double progressPercentage = ((double)bytesTransferred / (double)totalBytes) * 100;
            UpdateProgressPercentage((int)progressPercentage, 100);
        }

        /// <summary>
        /// Runs on a worker thread. Each entry is either copied from a local path ("copy") or
        /// downloaded from a URL (any other operation) into the setup folder.
        /// </summary>
        private void PublishFirmwareUpdateFilesThread()
        {
            // The count is captured once for the bar size. The loop below re-reads Count on each
            // pass, but nothing adds to the lists while the thread runs.
            _progressNumFiles = _firmwareUpdateOperation.Count;
            // Queued before the first UpdateProgress, at the same priority, so the bar setup
            // reaches the UI thread first.
            InitializeProgress();

            for (int i = 0; i < _firmwareUpdateOperation.Count; i++)
            {
                // Assigned before UpdateProgress so the posted delegate can show this file. The
                // delegate reads the static field when it runs, not when it is posted.
                _publishFileName = _firmwareUpdatePaths[i];
                UpdateProgress();

                // Any operation string other than "copy" is treated as a download.
                // PublishFirmwareUpdate only ever adds "copy" or "download".
                if (_firmwareUpdateOperation[i] == "copy")
                {
                    // XCopy reports its byte progress through UpdateXCopyProgress, so a copy moves
                    // the bar within the current file's 100-unit slice.
                    XCopy.CopyFile(_firmwareUpdatePaths[i], System.IO.Path.Combine(_firmwareUpdateTargetFolder[i], _firmwareUpdateTargetFileName[i]), UpdateXCopyProgress);
                }
                else
                {
                    // The local target is built the same way as for a copy: the queued target
                    // folder combined with the model's chosen target file name.
                    string localFilePath = System.IO.Path.Combine(_firmwareUpdateTargetFolder[i], _firmwareUpdateTargetFileName[i]);

                    HTTPGet httpGetFile = new HTTPGet();
                    httpGetFile.RequestToFile(_firmwareUpdatePaths[i], localFilePath);
                }
            }

            // Posted only after the loop has processed every queued entry.
            SignalCompletion();
        }

        /// <summary>
        /// Converts a start and end clock time into minutes after midnight and a length in minutes.
        /// A window that crosses midnight wraps: 22:00–02:00 gives start 1320 and length 120 − 1320
        /// + 1440 = 240.
        /// </summary>
        private void GetDownloadRange(int startHour, int startMinute, int endHour, int endMinute, ref string startOfRange, ref string rangeLength)
        {
            int rangeStart = (startHour * 60) + startMinute;
            int length = (endHour * 60) + endMinute - rangeStart;
            // Equal start and end times give length 0, not a full day. For example, 08:00 to 08:00
            // gives start 480 and length 0.
            if (length < 0)
                length += (24 * 60);

            // Returned as strings because the setup file and the preferences both hold the range
            // as text.
            startOfRange = rangeStart.ToString();
            rangeLength = length.ToString();
        }

        /// <summary>
        /// Fills the dialog from the saved preferences and locks the unit configuration choice to
        /// match how it was opened: LWS, ALROVIK or standalone embedded, or a free choice.
        /// </summary>
        public UnitSetupDlg(Account account, ObservableCollection<Group> groupList, bool setupForLWS, bool setupForALROVIK, bool setupForStandalone, bool setupForStandaloneToAlrovik, string setupForPublishFolder)
        {
            // setupForLWS is tested first below, then setupForALROVIK, then setupForStandalone, so
            // if more than one is true the first one wins.
            _account = account;
            _setupForLWS = setupForLWS;
            _setupForALROVIK = setupForALROVIK;
            _setupForStandalone = setupForStandalone;
            _setupForStandaloneToAlrovik = setupForStandaloneToAlrovik;
            // Used as the output folder only when the dialog is opened for an embedded ALROVIK or
            // standalone setup.
            _setupForPublishFolder = setupForPublishFolder;

            // Both are process-wide instances, fetched once and kept for the dialog's lifetime.
            _mainWindow = Window1.GetInstance();
            _networkMgr = NetworkMgr.GetInstance();

            // Controls exist only after InitializeComponent, so every control-backed property is
            // set after this line.
            this.InitializeComponent();

            // groupList can be null when the user is not signed in. The ComboBox then has no
            // items, and GroupName reads back as an empty string.
            cbGroups.ItemsSource = groupList;
            cbBrightWallGroups.ItemsSource = _brightWallGroupList;
            cbBrightWalls.ItemsSource = _brightWalls;

            // The same provider feeds cbTimezones through XPath, so its DataChanged event signals
            // when the timezone items are ready to be selected.
            XmlDataProvider timezoneProvider = ((XmlDataProvider)Application.Current.TryFindResource("xmlTimezoneData"));
            timezoneProvider.DataChanged += new EventHandler(Timezone_DataChanged);
            // The timezone list can load after the constructor. Timezone_DataChanged selects the
            // stored zone once the items arrive.
            timezoneProvider.InitialLoad();

            // Checks exactly one of the two naming radio buttons, so the getter can read
            // rbUnitNameOnly alone.
            UnitNamingMethod = UserPreferences.NetworkingUnitNamingMethod;

            // Stored in _timeZone even if the list is not loaded yet, so the later DataChanged
            // event can still select it.
            TimeZone = UserPreferences.NetworkingTimeZone;
            TimeServer = UserPreferences.TimeServer;

            // Each setter also shows the localized label for its slot in its text block.
            NetworkConnectionPriority0 = UserPreferences.NetworkConnectionPriority0;
            NetworkConnectionPriority1 = UserPreferences.NetworkConnectionPriority1;

            // The UseWireless setter enables or disables the wireless controls straight away,
            // without relying on Checked events.
            UseWireless = UserPreferences.NetworkingUseWireless;

            SSID = UserPreferences.SSID;
            // Stored passphrases are in the "A" format and are decrypted for the dialog, then
            // encrypted again when saved.
            Passphrase = DecryptStringFromObfuscatedPassphrase(UserPreferences.Passphrase);

            // These private fields hold the advanced network settings for the whole session. They
            // change only through btnAdvancedNetworkSetup_Click, and are saved back to preferences
            // only after a successful Create.
            _useDHCPWired                           = UserPreferences.UseDHCPWired;
            _staticIPAddressWired                   = UserPreferences.StaticIPAddressWired;
            _subnetMaskWired                        = UserPreferences.SubnetMaskWired;
            _gatewayWired                           = UserPreferences.GatewayWired;
            _dns1Wired                              = UserPreferences.DNS1Wired;
            _dns2Wired                              = UserPreferences.DNS2Wired;
            _dns3Wired                              = UserPreferences.DNS3Wired;

            _rateLimitModeOutsideWindowWired        = UserPreferences.RateLimitModeOutsideWindowWired;
            _rateLimitRateOutsideWindowWired        = UserPreferences.RateLimitRateOutsideWindowWired;
            _rateLimitModeInWindowWired             = UserPreferences.RateLimitModeInWindowWired;
            _rateLimitRateInWindowWired             = UserPreferences.RateLimitRateInWindowWired;
            _rateLimitModeInitialDownloadsWired     = UserPreferences.RateLimitModeInitialDownloadsWired;
            _rateLimitRateInitialDownloadsWired     = UserPreferences.RateLimitRateInitialDownloadsWired;

            _contentDataTypeEnabledWired            = UserPreferences.ContentDataTypeEnabledWired;
            _textFeedsDataTypeEnabledWired          = UserPreferences.TextFeedsDataTypeEnabledWired;
            _healthDataTypeEnabledWired             = UserPreferences.HealthDataTypeEnabledWired;
            _mediaFeedsDataTypeEnabledWired         = UserPreferences.MediaFeedsDataTypeEnabledWired;
            _logUploadsDataTypeEnabledWired         = UserPreferences.LogUploadsDataTypeEnabledWired;

            _enableWPAEnterpriseAuthenticationWired = UserPreferences.EnableWPAEnterpriseAuthenticationWired;
            _wpaEnterpriseVariantWired              = UserPreferences.WPAEnterpriseVariantWired;
            _eapCertificateWired                    = UserPreferences.EapCertificateWired;
            _eapCertificateFilePathWired            = UserPreferences.EapCertificateFilePathWired;
            // The EAP certificate passphrase is read back as stored, with no decryption step,
            // unlike the PEAP passphrase two lines below.
            _eapCertifictaePassphraseWired          = UserPreferences.EapCertificatePassphraseWired;
            _eapPemOrDerKeyFilePathWired            = UserPreferences.EapPemOrDerKeyFilePathWired;
            _peapUsernameWired                      = UserPreferences.PeapUsernameWired;
            // PEAP passphrases are decrypted into the fields here, and encrypted again through
            // EncryptedPeapPassphraseWired and EncryptedPeapPassphraseWireless whenever they are
            // written or saved.
            _peapPassphraseWired                    = DecryptStringFromObfuscatedPassphrase(UserPreferences.PeapPassphraseWired);
            _caCertificateFilePathWired             = UserPreferences.CaCertificateFilePathWired;

            _enableWPAEnterpriseAuthenticationWireless = UserPreferences.EnableWPAEnterpriseAuthenticationWireless;
            _wpaEnterpriseVariantWireless              = UserPreferences.WPAEnterpriseVariantWireless;
            _eapCertificateWireless                    = UserPreferences.EapCertificateWireless;
            _eapCertificateFilePathWireless            = UserPreferences.EapCertificateFilePathWireless;
            _eapCertifictaePassphraseWireless          = UserPreferences.EapCertificatePassphraseWireless;
            _eapPemOrDerKeyFilePathWireless            = UserPreferences.EapPemOrDerKeyFilePathWireless;
            _peapUsernameWireless                      = UserPreferences.PeapUsernameWireless;
            _peapPassphraseWireless                    = DecryptStringFromObfuscatedPassphrase(UserPreferences.PeapPassphraseWireless);
            _caCertificateFilePathWireless             = UserPreferences.CaCertificateFilePathWireless;

            _useDHCPWireless                        = UserPreferences.UseDHCPWireless;
            _staticIPAddressWireless                = UserPreferences.StaticIPAddressWireless;
            _subnetMaskWireless                     = UserPreferences.SubnetMaskWireless;
            _gatewayWireless                        = UserPreferences.GatewayWireless;
            _dns1Wireless                           = UserPreferences.DNS1Wireless;
            _dns2Wireless                           = UserPreferences.DNS2Wireless;
            _dns3Wireless                           = UserPreferences.DNS3Wireless;

            _rateLimitModeOutsideWindowWireless     = UserPreferences.RateLimitModeOutsideWindowWireless;
            _rateLimitRateOutsideWindowWireless     = UserPreferences.RateLimitRateOutsideWindowWireless;
            _rateLimitModeInWindowWireless          = UserPreferences.RateLimitModeInWindowWireless;
            _rateLimitRateInWindowWireless          = UserPreferences.RateLimitRateInWindowWireless;
            _rateLimitModeInitialDownloadsWireless  = UserPreferences.RateLimitModeInitialDownloadsWireless;
            _rateLimitRateInitialDownloadsWireless  = UserPreferences.RateLimitRateInitialDownloadsWireless;

            _contentDataTypeEnabledWireless         = UserPreferences.ContentDataTypeEnabledWireless;
            _textFeedsDataTypeEnabledWireless       = UserPreferences.TextFeedsDataTypeEnabledWireless;
            _healthDataTypeEnabledWireless          = UserPreferences.HealthDataTypeEnabledWireless;
            _mediaFeedsDataTypeEnabledWireless      = UserPreferences.MediaFeedsDataTypeEnabledWireless;
            _logUploadsDataTypeEnabledWireless      = UserPreferences.LogUploadsDataTypeEnabledWireless;

            // A new set is created for each dialog, so beacons shown in the list are only the ones
            // added during this session.
            _beaconSet = new BeaconSet();
            lvBeacons.ItemsSource = _beacons;
            // The headers come from localized strings, so they can be set only after
            // InitializeComponent has built the grid.
            InitializeBeaconColumnHeaders();

            // Set after cbGroups has its ItemsSource, because the setter searches the ComboBox
            // items for the name.
            GroupName = UserPreferences.BNMSetupGroup;

            // Both modes' frequency boxes start from the same saved interval, and both restricted
            // flags start from the same saved flag.
            TimeBetweenNetConnects = UserPreferences.NetworkingTimeBetweenNetConnects;
            TimeBetweenNetConnectsSimple = UserPreferences.NetworkingTimeBetweenNetConnects;
            ContentDownloadsRestricted = UserPreferences.NetworkingContentDownloadsRestricted;
            ContentDownloadsRestrictedSimple = UserPreferences.NetworkingContentDownloadsRestricted;
            TimeBetweenHeartbeats = UserPreferences.TimeBetweenHeartbeats;
            HeartbeatsRestricted = UserPreferences.HeartbeatsRestricted;
            SimpleNetworkingURL = UserPreferences.SimpleNetworkingURL;
            
            // Stored preferences keep a start and length in minutes. The end is rebuilt and
            // wrapped past midnight: start 1320 with length 240 gives 1560 − 1440 = 120, which is
            // 02:00. Both strings must be numeric or Convert throws.
            if(UserPreferences.NetworkingContentDownloadRangeStart != "" &&
                UserPreferences.NetworkingContentDownloadRangeLength != "")
            {
                int iStart = System.Convert.ToInt32(UserPreferences.NetworkingContentDownloadRangeStart);
                int iRangeLength = System.Convert.ToInt32(UserPreferences.NetworkingContentDownloadRangeLength);
                int iEnd = iStart + iRangeLength;
                // Using >= maps an end of exactly 1440 to 0, midnight, instead of leaving a value
                // one past the last minute of the day.
                if(iEnd >= (24 * 60))
                    iEnd -= (24 * 60);

                // The ALROVIK and Simple networking ranges start from the same saved preference. They
                // only diverge if the advanced dialog is used for one mode.
                ContentDownloadRangeStart = iStart;
                ContentDownloadRangeEnd = iEnd;

                ContentDownloadRangeStartSimple = iStart;
                ContentDownloadRangeEndSimple = iEnd;
                // what the setup file and the preferences are written from
                _contentDownloadStartOfRange = _contentDownloadStartOfRangeSimple = UserPreferences.NetworkingContentDownloadRangeStart;
                _contentDownloadRangeLength = _contentDownloadRangeLengthSimple = UserPreferences.NetworkingContentDownloadRangeLength;
            }

            // Same wrap rule as the content range, applied to the health (heartbeat) window.
            if (UserPreferences.HeartbeatsRangeStart != string.Empty && UserPreferences.HeartbeatsRangeLength != string.Empty)
            {

                int iStart = System.Convert.ToInt32(UserPreferences.HeartbeatsRangeStart);
                int iRangeLength = System.Convert.ToInt32(UserPreferences.HeartbeatsRangeLength);
                int iEnd = iStart + iRangeLength;
                // Here too, >= maps exactly 1440 to 0. For example, start 1380 with length 60
                // gives 1440, which becomes 0.
                if (iEnd >= (24 * 60))
                    iEnd -= (24 * 60);

                UploadHealthRangeStart = iStart;
                UploadHealthRangeEnd = iEnd;
                // The strings are kept so the heartbeat window is written and saved unchanged if
                // the advanced dialog is never opened.
                _uploadHealthStartOfRange = UserPreferences.HeartbeatsRangeStart;
                _uploadHealthRangeLength = UserPreferences.HeartbeatsRangeLength;
            }

            // Only these boxes bind to this window, so only they get it as DataContext.
            txtBoxSSID.DataContext = this;
            // The snapshot text boxes bind to the RemoteSnapshot* properties through this
            // DataContext. ValueIsValid depends on those bindings existing.
            txtBoxRemoteSnapshotInterval.DataContext = this;
            txtBoxRemoteSnapshotMaxImages.DataContext = this;
            txtBoxRemoteJpegQualityLevel.DataContext = this;
            cbRemoteSnapshotsLandscape.DataContext = this;

            UseProxy = UserPreferences.UseProxy;
            ProxyPort = UserPreferences.ProxyPort;
            ProxyAddress = UserPreferences.ProxyAddress;

            if (setupForLWS)
            {
                // Embedded setups hide the firmware option, because firmware is published only by
                // a stand-alone run of this dialog.
                tbFirmware.Visibility = Visibility.Hidden;
                btnSpecifyFirmwareUpdate.Visibility = Visibility.Hidden;

                // Opening for LWS forces local file networking mode with the server on. The other
                // modes and the enable box are disabled, so neither can change.
                rbStandalone.IsEnabled = false;
                rbBNM.IsEnabled = false;
                rbSimple.IsEnabled = false;
                rbLWS.IsChecked = true;
                cbEnableLWS.IsChecked = true;
                cbEnableLWS.IsEnabled = false;

                // The button label changes because a successful run in this mode closes the
                // dialog, rather than leaving it open for more setups.
                btnCreateSetupFiles.Content = "OK";
            }
            else
            {
                if (setupForALROVIK)
                {
                    tbFirmware.Visibility = Visibility.Hidden;
                    btnSpecifyFirmwareUpdate.Visibility = Visibility.Hidden;

                    rbStandalone.IsEnabled = false;
                    // rbBNM is checked and the other modes are disabled, so the choice is fixed
                    // unless the permission checks below move it to standalone.
                    rbBNM.IsChecked = true;
                    rbSimple.IsEnabled = false;
                    rbLWS.IsEnabled = false;
                    btnCreateSetupFiles.Content = "OK";
                    // Here the LWS box takes the saved value and stays editable, unlike in the LWS
                    // embedding above.
                    cbEnableLWS.IsChecked = UserPreferences.SetupEnableLWS;
                }
                else if(setupForStandalone)
                {
                    tbFirmware.Visibility = Visibility.Hidden;
                    btnSpecifyFirmwareUpdate.Visibility = Visibility.Hidden;

                    // Standalone is checked and every other mode is disabled for this embedded
                    // setup.
                    rbStandalone.IsChecked = true;
                    rbBNM.IsEnabled = false;
                    rbSimple.IsEnabled = false;
                    rbLWS.IsEnabled = false;
                    btnCreateSetupFiles.Content = "OK";
                    cbEnableLWS.IsChecked = UserPreferences.SetupEnableLWS;
                }
                else
                {
                    // The free-choice path restores the last saved mode, subject to the sign-in
                    // and permission checks that follow.
                    string unitConfiguration = UserPreferences.SetupUnitConfiguration;

                    // A saved ALROVIK configuration without group data (not signed in) falls back to
                    // standalone after a warning.
                    if (unitConfiguration == "bnm" && groupList == null)
                    {
                        MessageBox.Show(BrightAuthorUtils.GetLocalizedString("SetupUnitALROVIK"), BrightAuthorUtils.GetLocalizedString("NotSignedInALROVIK"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        unitConfiguration = "standalone";
                    }

                    // rbBNM stays usable only when the user has the Setup permission bit and a
                    // group list is present.
                    if ((NetworkMgr.UserALROVIKPermissions & ALROVIKPermissions.Setup) == ALROVIKPermissions.Setup && groupList != null)
                    {
                        rbBNM.IsEnabled = true;
                    }
                    else
                    {
                        rbBNM.IsEnabled = false;
                    }

                    cbEnableLWS.IsChecked = UserPreferences.SetupEnableLWS;
                    cbEnableLWSUpdateNotifications.IsChecked = UserPreferences.EnableLWSUpdateNotifications;

                    if (unitConfiguration == "bnm")
                    {
                        rbBNM.IsChecked = true;
                    }
                    else if (unitConfiguration == "simpleNetworking")
                    {
                        rbSimple.IsChecked = true;
                    }
                    else if (unitConfiguration == "lws")
                    {
                        // LWS mode implies the local web server is on, so the enable box is
                        // checked together with the radio.
                        rbLWS.IsChecked = true;
                        cbEnableLWS.IsChecked = true;
                    }
                    else
                    {
                        // Any other saved value, including "standalone" or an unknown string,
                        // selects standalone.
                        rbStandalone.IsChecked = true;
                    }
                }
            }

            // Cleared first, then later filled from the local server defaults.
            txtBoxLWSUserName.Text = string.Empty;
            txtBoxLWSPassword.Password = string.Empty;

            // DWS enablement is loaded after the mode is chosen and does not depend on it.
            cbEnableDWS.IsChecked = UserPreferences.DWSEnabled;

            // These checks run after the mode is picked and can still override it. A mode that is
            // hidden by preferences or lacks permission falls back to standalone.
            if (!UserPreferences.EnableALROVIK)
            {
                // The rbBNM radio is hidden, not just disabled, and a checked rbBNM is moved to
                // standalone.
                rbBNM.Visibility = Visibility.Hidden;
                if (rbBNM.IsChecked == true)
                {
                    rbBNM.IsChecked = false;
                    rbStandalone.IsChecked = true;
                }
            }

            // This also runs for embedded setups, so an rbBNM setup without the Setup permission
            // switches to standalone.
            if (rbBNM.IsChecked == true && (NetworkMgr.UserALROVIKPermissions & ALROVIKPermissions.Setup) != ALROVIKPermissions.Setup)
            {
                rbStandalone.IsChecked = true;
            }

            if (!UserPreferences.EnableLWS)
            {
                // The same pattern applies to local file networking: the radio is hidden, and its
                // choice is moved to standalone.
                rbLWS.Visibility = Visibility.Hidden;
                if (rbLWS.IsChecked == true)
                {
                    rbStandalone.IsChecked = true;
                }
            }

            if (!UserPreferences.EnableSimpleFileNetworking)
            {
                // Simple networking follows the same rule when its preference is off.
                rbSimple.Visibility = Visibility.Hidden;
                if (rbSimple.IsChecked == true)
                {
                    rbStandalone.IsChecked = true;
                }
            }

            // The server defaults fill the boxes cleared earlier. If the boxes differ from these
            // defaults at Create, the user is asked whether to save the dialog's values as new
            // defaults.
            txtBoxLWSUserName.Text = LocalFenmeTecMgr.LWSUserName;
            txtBoxLWSPassword.Password = LocalFenmeTecMgr.LWSPassword;

            // The DWS and Simple networking passwords are loaded here as stored, and saved back as
            // typed. There is no encryption step for them in this file.
            DWSPassword = UserPreferences.DWSPassword;

            SFNUserName = UserPreferences.SFNUserName;
            SFNPassword = UserPreferences.SFNPassword;
            SFNEnableBasicAuthentication = UserPreferences.SFNEnableBasicAuthentication;

            PlaybackLoggingEnabled = UserPreferences.PlaybackLoggingEnabled;
            EventLoggingEnabled = UserPreferences.EventLoggingEnabled;
            StateLoggingEnabled = UserPreferences.StateLoggingEnabled;
            DiagnosticLoggingEnabled = UserPreferences.DiagnosticLoggingEnabled;
            VariableLoggingEnabled = UserPreferences.VariableLoggingEnabled;
            UploadLogFilesAtBoot = UserPreferences.UploadLogFilesAtBoot;
            UploadLogFilesAtSpecificTime = UserPreferences.UploadLogFilesAtSpecificTime;
            // Splits the stored minutes into the hour and minute boxes, for example 870 gives 14
            // and 30.
            UploadLogFilesTime = UserPreferences.UploadLogFilesTime;
            UploadLogFilesSimpleNetworkingHandler = UserPreferences.UploadLogFilesSimpleNetworkingHandler;

            // The diagnostics settings are not loaded from preferences. Each dialog starts with
            // diagnostics off and all three tests on, and only the advanced dialog changes them.
            NetworkDiagnosticsEnabled = false;
            TestEthernetEnabled = true;
            TestWirelessEnabled = true;
            TestInternetEnabled = true;

            // Setting IdleScreenColor also paints the colour box, which is why the saved value
            // must have at least 8 hex digits.
            IdleScreenColor = UserPreferences.IdleScreenColor;

            EnableRemoteSnapshot = UserPreferences.EnableRemoteSnapshot;
            RemoteSnapshotInterval = UserPreferences.RemoteSnapshotInterval;
            RemoteSnapshotMaxImages = UserPreferences.RemoteSnapshotMaxImages;
            RemoteSnapshotJpegQualityLevel = UserPreferences.RemoteSnapshotJpegQualityLevel;
            RemoteSnapshotDisplayPortrait = UserPreferences.RemoteSnapshotDisplayPortrait;
            RemoteSnapshotFilesSimpleNetworkingHandler = UserPreferences.RemoteSnapshotFilesSimpleNetworkingHandler;

            // Setting UseCustomSplashScreen checks one splash radio and unchecks the other.
            UseCustomSplashScreen = UserPreferences.UseCustomSplashScreen;
            CustomSplashScreenFilePath = UserPreferences.CustomSplashScreenFilePath;

            // The ALROVIK hosts come first, from their flags, then the user's own bypass hosts, all
            // marked to bypass the proxy.
            NetworkHosts.Clear();
            if (UserPreferences.BypassProxyFenmeTecNetwork)
            {
                // Each flag adds one host entry built from an app-setting key name and a label,
                // marked to bypass the proxy.
                NetworkHost alrovikHandlerHost = AdvancedNetworkSetupDlg.AddBSNetworkHost("HandlersBaseAddress", "FenmeTec Network", true);
                _networkHosts.Add(alrovikHandlerHost);
            }

            if (UserPreferences.BypassProxyFenmeTecNetworkFeeds)
            {
                NetworkHost alrovikFeedsHost = AdvancedNetworkSetupDlg.AddBSNetworkHost("FWManifestFilesBaseAddress", "FenmeTec Network Feeds", true);
                _networkHosts.Add(alrovikFeedsHost);
            }

            List<string> bypassProxyHosts = UserPreferences.BypassProxyHosts;
            // Each saved name becomes an entry whose label and host name are the same, flagged as
            // manually added and set to bypass the proxy.
            foreach (string hostToBypassProxy in bypassProxyHosts)
            {
                NetworkHosts.Add(new NetworkHost() { Label = hostToBypassProxy, HostName = hostToBypassProxy, BypassProxy = true, ManuallyAdded = true });
            }
        }

        /// <summary>
        /// Simple networking credentials are read straight from the controls. The password is
        /// written into current-sync.xml and saved to preferences as typed.
        /// </summary>
        private string SFNUserName
        {
            get
            {
                return txtBoxSFNUserName.Text;
            }

            set
            {
                txtBoxSFNUserName.Text = value;
            }
        }

        private string SFNPassword
        {
            get
            {
                return txtBoxSFNPassword.Password;
            }

            set
            {
                txtBoxSFNPassword.Password = value;
            }
        }

        /// <summary>
        /// Holds "True" or "False" as text. The setter accepts any casing.
        /// </summary>
        private string SFNEnableBasicAuthentication
        {
            get
            {
                return cbEnableBasicAuthentication.IsChecked.Value.ToString();
            }

            set
            {
                
                cbEnableBasicAuthentication.IsChecked = (value.ToString().ToLower() == "true");
            }
        }

        /// <summary>
        /// Read-only. Both the name and the description are checked against their regex patterns at
        /// Create, and written unchanged into either setup format.
        /// </summary>
        private string UnitName
        {
            get
            {
                return txtBoxUnitName.Text;
            }
        }

        private string UnitDescription
        {
            get
            {
                return txtBoxUnitDescription.Text;
            }
        }


        /// <summary>
        /// Any value other than "unitNameOnly" selects appending the unit ID.
        /// </summary>
        public string UnitNamingMethod
        {
            get
            {
                // Reading rbUnitNameOnly alone is enough, because the setter keeps the two radio
                // buttons opposite.
                if(rbUnitNameOnly.IsChecked.Value)
                    return "unitNameOnly";
                else
                    return "appendUnitIDToUnitName";
            }
            set
            {
                rbUnitNameOnly.IsChecked = (value == "unitNameOnly");
                rbAppendUnitID.IsChecked = (value != "unitNameOnly");
            }
        }
        public bool UseWireless
        {
            get
            {
                return cbEnableWireless.IsChecked.Value;
            }

            // The UI only needs updating here because Checked events are not guaranteed to run
            // during construction.
            set
            {
                cbEnableWireless.IsChecked = value;
                if (value)
                    UpdateWirelessUIElements(false);
                else
                    UpdateWirelessUIElements(true);
            }
        }

        public string SSID
        {
            get
            {
                // A plain field, so the txtBoxSSID binding can read it and run its validation
                // rules.
                return _ssid;
            }
            set
            {
                _ssid = value;
            }
        }

        /// <summary>
        /// Reads whichever box is showing. The show/hide handlers copy the text between the two
        /// boxes.
        /// </summary>
        public string Passphrase
        {
            get
            {
                if(cbShowWifiPassword.IsChecked.Value)
                    return txtBoxPassphrase.Text;
                else
                    return passwordBoxPassphrase.Password;
            }

            set
            {
                // The setter fills only the password box. Checking the show box later copies the
                // text into txtBoxPassphrase through cbShowWifiPassword_Checked.
                passwordBoxPassphrase.Password = value;
            }
        }

        /// <summary>
        /// Computed on every read, so WriteSyncSpec or WriteLocalConfigXML and the preference save
        /// each encrypt separately.
        /// </summary>
        private string EncryptedPeapPassphraseWireless
        {
            get { return EncryptPassphrase(_peapPassphraseWireless); }
        }
        private string EncryptedPeapPassphraseWired
        {
            get { return EncryptPassphrase(_peapPassphraseWired); }
        }
        /// <summary>
        /// Goes through Passphrase, so it encrypts whichever Wi-Fi box is showing at the time of
        /// the read.
        /// </summary>
        private string EncryptedPassphrase
        {
            get { return EncryptPassphrase(Passphrase); }
        }

        /// <summary>
        /// With nothing selected, the first zone is returned.
        /// </summary>
        public string TimeZone
        {
            get
            {
                // The items are XmlElements from the timezone XML, and each one's tag attribute is
                // the value stored in preferences and in the setup file.
                int iSelectedTimeZone = cbTimezones.SelectedIndex;
                if(iSelectedTimeZone < 0)
                    iSelectedTimeZone = 0;
                return ((XmlElement)cbTimezones.Items[iSelectedTimeZone]).GetAttribute("tag");
            }

            // An empty value is ignored. A value set before the items load is kept in _timeZone
            // and applied by SetCurrentTimezone later.
            set
            {
                if (value != "")
                {
                    _timeZone = value;
                    // With no items yet, the selection is deferred to Timezone_DataChanged, which
                    // reads _timeZone.
                    if(cbTimezones.Items.Count > 0)
                        SetCurrentTimezone();
                }
            }
        }

        /// <summary>
        /// A child's position under the timezones root equals its index in the ComboBox, because
        /// the items come from the same nodes through XPath=*.
        /// </summary>
        private void SetCurrentTimezone()
        {
            // With nothing stored, the ComboBox keeps whatever selection it already has.
            if (_timeZone == "")
                return;

            XmlDataProvider xmlTimezoneProvider = (XmlDataProvider)Application.Current.TryFindResource("xmlTimezoneData");
            // The provider's data is walked as a sequence of nodes, and only the element named
            // timezones is searched.
            var xElementRoot = System.Linq.Queryable.AsQueryable((System.Collections.IEnumerable)xmlTimezoneProvider.Data);

            foreach (XmlNode node in xElementRoot)
            {
                if (node.Name == "timezones")
                {
                    int nTimezoneElements = node.ChildNodes.Count;
                    for (int i = 0; i < nTimezoneElements; i++)
                    {
                        // Every child must be an element, because the cast throws on a comment or
                        // text node.
                        if(((XmlElement)node.ChildNodes[i]).GetAttribute("tag") == _timeZone)
                        {
                            cbTimezones.SelectedIndex = i;
                            // break leaves only the inner loop, so the first child with a matching
                            // tag is selected.
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Fires when the provider finishes loading, which may be after the constructor has already
        /// set TimeZone.
        /// </summary>
        private void Timezone_DataChanged(object sender, EventArgs  e)
        {
            SetCurrentTimezone();
        }

        public string TimeServer
        {
            get
            {
                // Written as-is into both setup formats, and saved to preferences after Create.
                return txtBoxTimeServer.Text;
            }
            set
            {
                txtBoxTimeServer.Text = value;
            }
        }

        /// <summary>
        /// Set only from the advanced dialog, and cleared after each successful Create.
        /// </summary>
        public bool SpecifyHostname
        {
            get
            {
                return _specifyHostname;
            }
            set
            {
                _specifyHostname = value;
            }
        }

        public string Hostname
        {
            get
            {
                return _hostName;
            }
            set
            {
                _hostName = value;
            }
        }

        public bool UseProxy
        {
            get
            {
                return _useProxy;
            }
            set
            {
                _useProxy = value;
            }
        }

        public string ProxyAddress
        {
            get
            {
                return _proxyAddress;
            }
            set
            {
                _proxyAddress = value;
            }
        }

        private string GetProxyAddress()
        {
            if (_proxyAddress != string.Empty && !_proxyAddress.StartsWith("http://"))
                _proxyAddress = "http://" + _proxyAddress;

            return _proxyAddress;
        }

        public string ProxyPort
        {
            get
            {
                return _proxyPort;
            }
            set
            {
                _proxyPort = value;
            }
        }

        /// <summary>
        /// The collection object itself is handed to the advanced dialog, which may edit it in
        /// place or hand back a different collection on OK.
        /// </summary>
        public ObservableCollection<NetworkHost> NetworkHosts
        {
            get
            {
                return _networkHosts;
            }

            set
            {
                _networkHosts = value;
            }
        }

        /// <summary>
        /// The setter uses the value both as the stored slot value and as the localization key for
        /// its label.
        /// </summary>
        public string NetworkConnectionPriority0
        {
            get
            {
                return _networkConnectionPriority0;
            }

            set
            {
                _networkConnectionPriority0 = value;
                tbNetworkConnectionPriority0.Text = BrightAuthorUtils.GetLocalizedString(value);
            }
        }

        public string NetworkConnectionPriority1
        {
            get
            {
                return _networkConnectionPriority1;
            }

            set
            {
                _networkConnectionPriority1 = value;
                tbNetworkConnectionPriority1.Text = BrightAuthorUtils.GetLocalizedString(value);
            }
        }

        private bool DWSEnabled
        {
            get
            {
                return cbEnableDWS.IsChecked.Value;
            }
            set
            {
                cbEnableDWS.IsChecked = value;
            }
        }

        /// <summary>
        /// Saved to preferences as typed. It reaches the setup file only in encrypted form, through
        /// EncryptedDWSPassphrase.
        /// </summary>
        private string DWSPassword
        {
            get
            {
                return txtBoxDWSPassword.Password;
            }

            set
            {
                txtBoxDWSPassword.Password = value;
            }
        }

        private string EncryptedDWSPassphrase
        {
            get
            {
                return EncryptPassphrase(DWSPassword);
            }
        }

        /// <summary>
        /// "content" when this unit is a local file networking server, "status" when only the web
        /// server is on, otherwise "none".
        /// </summary>
        private string LWSConfig
        {
            get
            {
                if (rbLWS.IsChecked.Value)
                    return "content";

                // This is tested after LWS mode, so LWS mode gives "content" whatever the enable
                // box shows.
                if (!EnableLWS)
                    return "none";

                return "status";
            }
        }

        /// <summary>
        /// Changing this box raises cbEnableLWS_Checked, which can move LWS mode to standalone when
        /// the box is unchecked.
        /// </summary>
        private bool EnableLWS
        {
            get
            {
                return cbEnableLWS.IsChecked.Value;
            }
            set
            {
                cbEnableLWS.IsChecked = value;
            }
        }

        /// <summary>
        /// Read straight from the controls. The value is written as plain text into both setup
        /// formats, and compared with the server defaults after Create.
        /// </summary>
        private string LWSUserName
        {
            get { return txtBoxLWSUserName.Text; }
        }

        private string LWSPassword
        {
            get { return txtBoxLWSPassword.Password; }
        }

        private bool EnableLWSUpdateNotifications
        {
            get
            {
                return cbEnableLWSUpdateNotifications.IsChecked.Value;
            }
            set
            {
                cbEnableLWSUpdateNotifications.IsChecked = value;
            }
        }

        /// <summary>
        /// Each logging flag is written as yes or no. Through UpdateLoggingElements and
        /// ReadWriteFileSystemRequired, the flags also decide which upload options are enabled and
        /// whether a writable file system is needed.
        /// </summary>
        private bool PlaybackLoggingEnabled
        {
            get
            {
                return cbEnablePlaybackLogging.IsChecked.Value;
            }
            set
            {
                cbEnablePlaybackLogging.IsChecked = value;
            }
        }

        private bool EventLoggingEnabled
        {
            get
            {
                return cbEnableEventLogging.IsChecked.Value;
            }
            set
            {
                cbEnableEventLogging.IsChecked = value;
            }
        }

        private bool StateLoggingEnabled
        {
            get
            {
                return cbEnableStateLogging.IsChecked.Value;
            }
            set
            {
                cbEnableStateLogging.IsChecked = value;
            }
        }

        private bool DiagnosticLoggingEnabled
        {
            get
            {
                return cbEnableDiagnosticLogging.IsChecked.Value;
            }
            set
            {
                cbEnableDiagnosticLogging.IsChecked = value;
            }
        }

        private bool VariableLoggingEnabled
        {
            get
            {
                return cbEnableVariableLogging.IsChecked.Value;
            }
            set
            {
                cbEnableVariableLogging.IsChecked = value;
            }
        }

        private bool UploadLogFilesAtBoot
        {
            get
            {
                return cbUploadOnBoot.IsChecked.Value;
            }
            set
            {
                cbUploadOnBoot.IsChecked = value;
            }
        }

        private bool UploadLogFilesAtSpecificTime
        {
            get
            {
                return cbUploadAtSpecificTime.IsChecked.Value;
            }
            set
            {
                cbUploadAtSpecificTime.IsChecked = value;
            }
        }

        /// <summary>
        /// Stored as minutes after midnight, for example 14:30 → 14 × 60 + 30 = 870.
        /// </summary>
        private int UploadLogFilesTime
        {
            get
            {
                // GetIntFromRangeCB reads each box's Tag, not its displayed text.
                int hour = GetIntFromRangeCB(cbLogUploadTimeHour);
                int minute = GetIntFromRangeCB(cbLogUploadTimeMinute);
                return (hour * 60) + minute;
            }
            set
            {
                // 870 splits into hour 14, minute 30. A minute that is not 0, 15, 30 or 45 matches
                // no item, and the minute box keeps its previous selection.
                int hour = value / 60;
                int minute = (value % 60);

                SetRangeCBFromInt(cbLogUploadTimeHour, hour);
                SetRangeCBFromInt(cbLogUploadTimeMinute, minute);
            }
        }

        /// <summary>
        /// A relative URL used only in Simple networking mode. Create refuses to continue if it is
        /// empty while logging and an upload option are on.
        /// </summary>
        private string UploadLogFilesSimpleNetworkingHandler
        {
            get
            {
                return txtBoxSimpleNetworkingHandler.Text;
            }
            set
            {
                txtBoxSimpleNetworkingHandler.Text = value;
            }
        }



        /// <summary>
        /// cbEnableRemoteSnapshot_IsEnabledChanged unchecks this box when it is disabled, so the
        /// getter reads false while it is disabled.
        /// </summary>
        public bool EnableRemoteSnapshot
        {
            get
            {
                return cbEnableRemoteSnapshot.IsChecked.Value;
            }
            set
            {
                cbEnableRemoteSnapshot.IsChecked = value;
            }
        }

        /// <summary>
        /// Minutes as text. It is converted to seconds when a setup file is written, for example
        /// "15" becomes 900.
        /// </summary>
        public string RemoteSnapshotInterval
        {
            get
            {
                return _remoteSnapshotInterval;
            }

            set
            {
                _remoteSnapshotInterval = value;
            }
        }

        public string RemoteSnapshotMaxImages
        {
            get
            {
                return _remoteSnapshotMaxImages;
            }

            set
            {
                _remoteSnapshotMaxImages = value;
            }
        }

        public string RemoteSnapshotJpegQualityLevel
        {
            get
            {
                return _remoteSnapshotJpegQualityLevel;
            }

            set
            {
                _remoteSnapshotJpegQualityLevel = value;
            }
        }

        public bool RemoteSnapshotDisplayPortrait
        {
            get
            {
                return _remoteSnapshotDisplayPortrait;
            }

            set
            {
                _remoteSnapshotDisplayPortrait = value;
            }
        }

        /// <summary>
        /// Written as the uploadsnapshots handler, but only in Simple networking's sync spec.
        /// </summary>
        private string RemoteSnapshotFilesSimpleNetworkingHandler
        {
            get
            {
                return txtBoxSimpleNetworkingRemoteSnapshotHandler.Text;
            }
            set
            {
                txtBoxSimpleNetworkingRemoteSnapshotHandler.Text = value;
            }
        }
        /// <summary>
        /// Lets the caller read the folder after the dialog closes. It stays empty until a Create
        /// has chosen a folder.
        /// </summary>
        public string SetupFolder
        {
            get
            {
                return _setupFolder;
            }
        }

        /// <summary>
        /// Read from the app settings on each access. In rbBNM mode it is written as the base and
        /// as the prefix of the getfile URL.
        /// </summary>
        private string ServerURL
        {
            get { return System.Configuration.ConfigurationManager.AppSettings["HandlersBaseAddress"]; }
        }

        /// <summary>
        /// Reads and writes whichever list the group type radio points to. The setter falls back to
        /// the first item when no name matches.
        /// </summary>
        public string GroupName
        {
            get
            {
                // Picks the BrightWall group list when that radio is checked, and the plain group
                // list otherwise.
                if(BrightWallGroupSelected)
                {
                    int iSelectedGroup = cbBrightWallGroups.SelectedIndex;
                    if(iSelectedGroup < 0)
                        return "";
                    return ((BrightWallGroup)cbBrightWallGroups.Items[iSelectedGroup]).Name;
                }
                else
                {
                    int iSelectedGroup = cbGroups.SelectedIndex;
                    if(iSelectedGroup < 0)
                        return "";
                    return ((Group)cbGroups.Items[iSelectedGroup]).Name;
                }
            }
            set
            {
                // index is counted in step with the foreach, so it ends up as the position of the
                // matching item.
                int index = 0;
                if(BrightWallGroupSelected)
                {
                    foreach (var group in cbBrightWallGroups.Items)
                    {
                        if(((BrightWallGroup)group).Name == value)
                        {
                            cbBrightWallGroups.SelectedIndex = index;
                            return;
                        }

                        index++;
                    }
                    // With no name match, the first BrightWall group is selected.
                    cbBrightWallGroups.SelectedIndex = 0;
                }
                else
                {
                    foreach (var group in cbGroups.Items)
                    {
                        if(((Group)group).Name == value)
                        {
                            cbGroups.SelectedIndex = index;
                            return;
                        }

                        index++;
                    }
                    // With no name match, the first group is selected, so an unknown saved group
                    // falls back to the top of the list.
                    cbGroups.SelectedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Returns −1 when no group is selected. It always reads the plain group list, even when a
        /// BrightWall group is chosen.
        /// </summary>
        public int GroupID
        {
            get
            {
                int iSelectedGroup = cbGroups.SelectedIndex;
                if(iSelectedGroup < 0)
                    return -1;
                return ((Group)cbGroups.Items[iSelectedGroup]).Id;
            }
        }

        public string TimeBetweenNetConnects
        {
            get
            {
                // The interval is the selected item's Tag string, as GetCBValue reads it.
                return GetCBValue(cbNetConnectFrequency);
            }
            set
            {
                SetCBValue(cbNetConnectFrequency, value);
            }
        }

        public bool ContentDownloadsRestricted
        {
            get
            {
                return _contentDownloadsRestricted;
            }
            set
            {
                _contentDownloadsRestricted = value;
            }
        }

        /// <summary>
        /// Clock positions handed to the advanced dialog. The setup file uses the string fields
        /// instead.
        /// </summary>
        public int ContentDownloadRangeStart
        {
            get
            {
                return _contentDownloadRangeStart;
            }
            set
            {
                _contentDownloadRangeStart = value;
            }
        }

        public int ContentDownloadRangeEnd
        {
            get
            {
                return _contentDownloadRangeEnd;
            }
            set
            {
                _contentDownloadRangeEnd = value;
            }
        }

        /// <summary>
        /// Simple networking has its own frequency box, but both boxes save to the same preference
        /// key, so whichever mode is saved last sets the value for both.
        /// </summary>
        public string TimeBetweenNetConnectsSimple
        {
            get
            {
                return GetCBValue(cbNetConnectFrequencySimple);
            }
            set
            {
                SetCBValue(cbNetConnectFrequencySimple, value);
            }
        }

        public bool ContentDownloadsRestrictedSimple
        {
            get
            {
                return _contentDownloadsRestrictedSimple;
            }
            set
            {
                _contentDownloadsRestrictedSimple = value;
            }
        }

        public int ContentDownloadRangeStartSimple
        {
            get
            {
                return _contentDownloadRangeStartSimple;
            }
            set
            {
                _contentDownloadRangeStartSimple = value;
            }
        }

        public int ContentDownloadRangeEndSimple
        {
            get
            {
                return _contentDownloadRangeEndSimple;
            }
            set
            {
                _contentDownloadRangeEndSimple = value;
            }
        }


        /// <summary>
        /// Written into both sync spec variants, including Simple networking's.
        /// </summary>
        public string TimeBetweenHeartbeats
        {
            get
            {
                return GetCBValue(cbUpdateHealthFrequency);
            }
            set
            {
                SetCBValue(cbUpdateHealthFrequency, value);
            }
        }

        public bool HeartbeatsRestricted
        {
            get
            {
                return _heartbeatsRestricted;
            }
            set
            {
                _heartbeatsRestricted = value;
            }
        }

        public int UploadHealthRangeStart
        {
            get
            {
                return _uploadHealthRangeStart;
            }
            set
            {
                _uploadHealthRangeStart = value;
            }
        }

         public int UploadHealthRangeEnd
        {
            get
            {
                return _uploadHealthRangeEnd;
            }
            set
            {
                _uploadHealthRangeEnd = value;
            }
        }

        /// <summary>
        /// The Tag holds a seconds value as a string, for example "900" for every 15 minutes. With
        /// no selection, the first item's value is returned.
        /// </summary>
        private string GetCBValue(ComboBox cb)
        {
            int iSelectedItem = cb.SelectedIndex;
            if(iSelectedItem < 0)
                iSelectedItem = 0;
            return (string)((ComboBoxItem)cb.Items[iSelectedItem]).Tag;
        }

        /// <summary>
        /// A value matching no Tag selects the first item, so an unknown stored interval falls back
        /// to every 5 minutes.
        /// </summary>
        private void SetCBValue(ComboBox cb, string value)
        {
            // iSelectedItem stays 0 unless some item's Tag matches the value.
            int iSelectedItem = 0;
            int i = 0;

            foreach(var item in cb.Items)
            {
                if((string)((ComboBoxItem)item).Tag == value)
                {
                    iSelectedItem = i;
                    break;
                }
                i++;
            }

            cb.SelectedIndex = iSelectedItem;
        }

        /// <summary>
        /// Reads the selected item's Tag as an int. It relies on a selection existing. The XAML
        /// starts both time boxes at index 0, and a SelectedIndex of −1 would throw here.
        /// </summary>
        private int GetIntFromRangeCB(ComboBox cb)
        {
            int iSelectedItem = cb.SelectedIndex;
            return System.Convert.ToInt32((string)((ComboBoxItem)cb.Items[iSelectedItem]).Tag);
        }

        /// <summary>
        /// Leaves the selection unchanged when no Tag equals the value.
        /// </summary>
        private void SetRangeCBFromInt(ComboBox cb, int val)
        {
            // Tags are compared as strings, so the value 5 matches only the Tag "5", not "05".
            string sVal = val.ToString();

            int i = 0;

            foreach(var item in cb.Items)
            {
                if((string)((ComboBoxItem)item).Tag == sVal)
                {
                    cb.SelectedIndex = i;
                    return;
                }
                i++;
            }
        }

        public string SimpleNetworkingURL
        {
            get
            {
                return txtBoxSimpleNetworkingURL.Text;
            }
            set
            {
                txtBoxSimpleNetworkingURL.Text = value;
            }
        }

        /// <summary>
        /// Reads only the custom radio. The setter keeps the pair opposite.
        /// </summary>
        private bool UseCustomSplashScreen
        {
            get
            {
                return rbCustomSplashScreen.IsChecked.Value;
            }
            set
            {
                rbStandardSplashScreen.IsChecked = !value;
                rbCustomSplashScreen.IsChecked = value;
            }
        }

        private string CustomSplashScreenFilePath
        {
            get
            {
                return txtBoxCustomSplashScreen.Text;
            }
            set
            {
                txtBoxCustomSplashScreen.Text = value;
            }
        }

        /// <summary>
        /// These are neither loaded from nor saved to preferences. They last only for the dialog,
        /// and reach the file through WriteNetworkDiagnosticsEntries.
        /// </summary>
        private bool NetworkDiagnosticsEnabled { get; set; }
        private bool TestEthernetEnabled { get; set; }
        private bool TestWirelessEnabled { get; set; }
        private bool TestInternetEnabled { get; set; }

        /// <summary>
        /// Validates every input first, then writes the setup files, then saves the preferences.
        /// Preferences are saved only after the files were written without an exception.
        /// </summary>
        private void btnCreateSetupFiles_Click(object sender, RoutedEventArgs e)
        {
            // The checks run in order and stop at the first failure. The dialog stays open and
            // nothing is written.
            if (!Regex.IsMatch(UnitName, REGEX_UNIT_NAME))
            {
                MessageBox.Show(
                    BrightAuthorUtils.GetLocalizedString("InvalidUnitName"),
                    "BrightAuthor",
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                return;
            }
            
            if (!Regex.IsMatch(UnitDescription, REGEX_UNIT_DESCRIPTION))
            {
                MessageBox.Show(
                    BrightAuthorUtils.GetLocalizedString("InvalidUnitDescription"),
                    "BrightAuthor",
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                return;
            }
            
            // An empty name is allowed only when the unit ID will be appended to it.
            if ((UnitName == string.Empty) && (UnitNamingMethod == "unitNameOnly"))
            {
                // Focus goes to the name box so the user can type a name straight away.
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("SetupSpecifyUnitName"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                txtBoxUnitName.Focus();
                return;
            }

            // A BrightWall group needs a wall chosen, or the unit would be written with no wall
            // name.
            if (rbBNM.IsChecked.Value && BrightWallGroupSelected && "" == BrightWallName)
            {
                // Focus goes to the add button, which is how a wall is created when none exists.
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("SetupSpecifyBrightWallName"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                btnAddBrightWall.Focus();
                return;
            }

            if (UseWireless)
            {
                // Pushes the text into the bound property so its validation rules run before
                // anything is written.
                if (!ValueIsValid(txtBoxSSID))
                    return;
            }
            else
            {
                // If wireless is disabled, all download types should be enabled for wired connections
                _contentDataTypeEnabledWired = true;
                // With wireless off, the wired link is the only path, so every data type is
                // re-enabled on it even if the advanced dialog turned some off.
                _textFeedsDataTypeEnabledWired = true;
                _healthDataTypeEnabledWired = true;
                _mediaFeedsDataTypeEnabledWired = true;
                _logUploadsDataTypeEnabledWired = true;
            }

            // The three snapshot boxes are validated only when snapshots are on.
            if (cbEnableRemoteSnapshot.IsChecked.Value)
            {
                if (!ValueIsValid(txtBoxRemoteSnapshotInterval))
                    return;
                if (!ValueIsValid(txtBoxRemoteSnapshotMaxImages))
                    return;
                if (!ValueIsValid(txtBoxRemoteJpegQualityLevel))
                    return;
            }

            // FindALROVIKContent runs before any file is written, so cancelling its prompts leaves
            // the folder untouched.
            if (rbBNM.IsChecked.Value)
            {
                // Only asks for presentation files when content copying was turned on in the
                // advanced dialog.
                if (_alrovikCopyContent && !FindALROVIKContent())
                {
                    return;
                }
            }

            if (rbSimple.IsChecked.Value)
            {
                // A Simple networking unit uploads logs to a relative handler URL, so an upload
                // setting with logging on needs one.
                if (this.PlaybackLoggingEnabled || this.EventLoggingEnabled || this.StateLoggingEnabled)
                {
                    if (this.UploadLogFilesAtBoot || this.UploadLogFilesAtSpecificTime)
                    {
                        if (this.UploadLogFilesSimpleNetworkingHandler == string.Empty)
                        {
                            MessageBox.Show(
                                BrightAuthorUtils.GetLocalizedString("RelativeURLRequired"), 
                                BrightAuthorUtils.GetLocalizedString("LogHandler"), 
                                MessageBoxButton.OK, 
                                MessageBoxImage.Hand);
                            return;
                        }
                    }
                }
            }

            // A custom splash needs a source file. The check runs before the folder browser opens.
            if (this.UseCustomSplashScreen && this.CustomSplashScreenFilePath == string.Empty)
            {
                MessageBox.Show(
                    BrightAuthorUtils.GetLocalizedString("CustomSplashScreenFileRequired"),
                    "BrightAuthor",
                    MessageBoxButton.OK,
                    MessageBoxImage.Hand);
                return;
            }

            System.Windows.Forms.FolderBrowserDialog dlg = null;
            // Embedded setups (for ALROVIK or standalone) write to the publish folder they were given,
            // so no folder is asked for. dlg stays null then, and the || below never reaches
            // dlg.ShowDialog.
            if ((!_setupForALROVIK) && (!_setupForStandalone))
            {
                dlg = new System.Windows.Forms.FolderBrowserDialog();
                dlg.ShowNewFolderButton = true;
                dlg.Description = BrightAuthorUtils.GetLocalizedString("SelectFolderSetup"); 
                // The browser starts at the last local storage folder, or at the last setup folder
                // if that folder still exists.
                dlg.SelectedPath = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.PresentationsLocalStorage);
                if ( (UserPreferences.NetworkingTargetSetupFolder != "") && Directory.Exists(UserPreferences.NetworkingTargetSetupFolder) )
                    dlg.SelectedPath = UserPreferences.NetworkingTargetSetupFolder;
            }
                
            if ((_setupForALROVIK) || (_setupForStandalone) || (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK))
            {
                // Embedded modes write into the publish folder that was given to the constructor.
                if( (_setupForALROVIK) || (_setupForStandalone) )
                {
                    _setupFolder = _setupForPublishFolder;
                }
                else
                {
                    // Stops if the chosen drive's file system cannot support what the chosen
                    // options write.
                    if (!BrightAuthorUtils.CheckFileSystem(dlg.SelectedPath, this.ReadWriteFileSystemRequired(), this))
                        return;
                    _setupFolder = dlg.SelectedPath;

                    // Remembers the choice for the next browse, and shows it in the main window's
                    // local storage box.
                    BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.PresentationsLocalStorage, this._setupFolder);
                    _mainWindow.txtBoxLocalStorageTarget.Text = this._setupFolder;
                }

                // Any exception from here to the end of this block resets the cursor, shows a
                // failure message and returns before the shared preferences are saved. Files
                // already written stay in the folder.
                try
                {
                    System.Windows.Input.Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;

                    // The dump folder is created in every mode. CreateDirectory does nothing if
                    // the folder already exists.
                    string diagnosticDirectory = System.IO.Path.Combine(_setupFolder, "fenmetec-dumps");
                    System.IO.Directory.CreateDirectory(diagnosticDirectory);

                    string setupPath;
                    // These paths are built up front, but the folders are created only in the
                    // network modes.
                    string poolDirectory = System.IO.Path.Combine(_setupFolder, "pool");
                    string feedCacheDirectory = System.IO.Path.Combine(_setupFolder, "feed_cache");
                    string feedPoolDirectory = System.IO.Path.Combine(_setupFolder, "feedPool");

                    // Local modes write setup.xml. A current-sync.xml left by an earlier network
                    // setup in the same folder is deleted here.
                    if (rbLWS.IsChecked.Value || rbStandalone.IsChecked.Value)
                    {
                        setupPath = System.IO.Path.Combine(_setupFolder, "setup.xml");

                        // No pools for local setup
                        System.IO.File.Delete(System.IO.Path.Combine(_setupFolder, "current-sync.xml"));
                    }
                    else
                    {
                        // Network modes write current-sync.xml and need the pool and feed folders
                        // created.
                        setupPath = System.IO.Path.Combine(_setupFolder, "current-sync.xml");
                        System.IO.Directory.CreateDirectory(poolDirectory);
                        System.IO.Directory.CreateDirectory(feedCacheDirectory);
                        System.IO.Directory.CreateDirectory(feedPoolDirectory);
                    }

                    if (rbBNM.IsChecked.Value)
                    {
                        // copy in the autorun.brs
                        Uri uri = null;
                        // _setupForStandaloneToAlrovik changes only which template script is
                        // copied.
                        if (_setupForStandaloneToAlrovik)
                        {
                            uri = new Uri("templates/standaloneToAlrovikSetup.brs", UriKind.Relative);
                        }
                        else
                        {
                            uri = new Uri("templates/setup.brs", UriKind.Relative);
                        }
                        // Templates are read from the application's base directory, so they must
                        // sit next to the executable.
                        string setupPathAutorun = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, uri.ToString());
                        string autorunDest = System.IO.Path.Combine(_setupFolder, "autorun.brs");
                        // Inside an embedded publish the script is named setup.brs instead of
                        // autorun.brs.
                        if (_setupForALROVIK || _setupForStandalone)
                        {
                            autorunDest = System.IO.Path.Combine(_setupFolder, "setup.brs");
                        }
                        // Overwrite is allowed, so a script from an earlier run in the same folder
                        // is replaced.
                        System.IO.File.Copy(setupPathAutorun, autorunDest, true);

                        // The common files, RF scan data and splash screen are copied before the
                        // sync spec is written. WriteSyncSpec then copies the certificate files as
                        // it writes.
                        CopySetupCommonFiles();
                        this.CopyRFChannelScanData();
                        this.CopyCustomSplashScreen();

                        // The writer creates or overwrites current-sync.xml, and WriteSyncSpec
                        // closes it when it is done.
                        XmlTextWriter syncWriter = new XmlTextWriter(setupPath, System.Text.Encoding.UTF8);
                        // The ALROVIK spec uses the account credentials and the ALROVIK handler base from
                        // app settings, and never allows unsafe authentication.
                        WriteSyncSpec(true, syncWriter, GroupName, _account.Name, _account.BSUserName,
                            _account.BSPassword, "false", ServerURL, _contentDownloadStartOfRange,
                            _contentDownloadRangeLength, _uploadHealthStartOfRange, _uploadHealthRangeLength);
                        // Content is published after the sync spec, so a publishing failure still
                        // leaves current-sync.xml written but skips every preference save that
                        // follows.
                        if (_alrovikCopyContent)
                            CopyALROVIKContent(_setupFolder);

                        // These mode-specific preferences are saved inside the try block, after
                        // this branch's files were written.
                        UserPreferences.BNMSetupGroup = GroupName;
                        UserPreferences.NetworkingTimeZone = TimeZone;

                        UserPreferences.NetworkingTimeBetweenNetConnects = TimeBetweenNetConnects;
                        UserPreferences.NetworkingContentDownloadsRestricted = ContentDownloadsRestricted;
                        // The range strings are saved, not the clock positions. The constructor
                        // rebuilds the positions from these strings next time.
                        UserPreferences.NetworkingContentDownloadRangeStart = _contentDownloadStartOfRange;
                        UserPreferences.NetworkingContentDownloadRangeLength = _contentDownloadRangeLength;

                        UserPreferences.TimeBetweenHeartbeats = TimeBetweenHeartbeats;
                        UserPreferences.HeartbeatsRestricted = HeartbeatsRestricted;
                        UserPreferences.HeartbeatsRangeStart = _uploadHealthStartOfRange;
                        UserPreferences.HeartbeatsRangeLength = _uploadHealthRangeLength;

                        UserPreferences.EnableRemoteSnapshot = EnableRemoteSnapshot;
                        UserPreferences.RemoteSnapshotInterval = RemoteSnapshotInterval;
                        UserPreferences.RemoteSnapshotMaxImages = RemoteSnapshotMaxImages;
                        UserPreferences.RemoteSnapshotJpegQualityLevel = RemoteSnapshotJpegQualityLevel;
                        UserPreferences.RemoteSnapshotDisplayPortrait = RemoteSnapshotDisplayPortrait;
                    }
                    else if (rbSimple.IsChecked.Value)
                    {
                        // copy in the autorun.brs
                        Uri uri = new Uri("templates/autorun-setup-simple-networking.brs", UriKind.Relative);
                        string setupPathAutorun = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, uri.ToString());
                        string autorunDest = System.IO.Path.Combine(_setupFolder, "autorun.brs");
                        // Simple mode always writes its script as autorun.brs.
                        System.IO.File.Copy(setupPathAutorun, autorunDest, true);

                        CopySetupCommonFiles();
                        this.CopyRFChannelScanData();
                        this.CopyCustomSplashScreen();

                        XmlTextWriter syncWriter = new XmlTextWriter(setupPath, System.Text.Encoding.UTF8);
                        // The Simple spec uses the fixed group "Simple Networking", the
                        // placeholder account "ACCOUNT" and the entered server URL. Heartbeat
                        // range values are passed even though this mode never sets them.
                        WriteSyncSpec(false, syncWriter, "Simple Networking", "ACCOUNT", SFNUserName,
                            SFNPassword, SFNEnableBasicAuthentication, SimpleNetworkingURL, _contentDownloadStartOfRangeSimple,
                            _contentDownloadRangeLengthSimple, _uploadHealthStartOfRange, _uploadHealthRangeLength);

                        UserPreferences.SimpleNetworkingURL = SimpleNetworkingURL;
                        UserPreferences.NetworkingTimeZone = TimeZone;
                        // The Simple frequency and range go to the same preference keys that the
                        // rbBNM branch uses.
                        UserPreferences.NetworkingTimeBetweenNetConnects = TimeBetweenNetConnectsSimple;
                        UserPreferences.NetworkingContentDownloadsRestricted = ContentDownloadsRestrictedSimple;
                        UserPreferences.NetworkingContentDownloadRangeStart = _contentDownloadStartOfRangeSimple;
                        UserPreferences.NetworkingContentDownloadRangeLength = _contentDownloadRangeLengthSimple;

                        UserPreferences.SimpleNetworkingURL = SimpleNetworkingURL;
                        UserPreferences.SFNUserName = SFNUserName;
                        UserPreferences.SFNPassword = SFNPassword;
                        UserPreferences.SFNEnableBasicAuthentication = SFNEnableBasicAuthentication;
                        UserPreferences.EnableRemoteSnapshot = EnableRemoteSnapshot;
                        UserPreferences.RemoteSnapshotInterval = RemoteSnapshotInterval;
                        UserPreferences.RemoteSnapshotMaxImages = RemoteSnapshotMaxImages;
                        UserPreferences.RemoteSnapshotJpegQualityLevel = RemoteSnapshotJpegQualityLevel;
                        UserPreferences.RemoteSnapshotDisplayPortrait = RemoteSnapshotDisplayPortrait;
                        UserPreferences.RemoteSnapshotFilesSimpleNetworkingHandler = RemoteSnapshotFilesSimpleNetworkingHandler;
                    }
                    else if (rbLWS.IsChecked.Value || rbStandalone.IsChecked.Value)
                    {
                        // copy in the autorun.brs
                        Uri uri = new Uri("templates/localSetup.brs", UriKind.Relative);
                        string setupPathAutorun = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, uri.ToString());
                        string autorunDest = System.IO.Path.Combine(_setupFolder, "autorun.brs");

                        if (_setupForLWS)
                        {
                            autorunDest = System.IO.Path.Combine(_setupFolder, "setup.brs");
                        }
                        else
                        {
                            // A standalone-run local setup also publishes the current presentation
                            // into the folder. An embedded LWS setup only writes setup.brs.
                            LocalPublisher localPublisher = LocalPublisher.GetInstance();
                            localPublisher.PublishForLocalSetup(_setupFolder);
                        }

                        // Copied after the optional local publish, with overwrite allowed.
                        System.IO.File.Copy(setupPathAutorun, autorunDest, true);

                        CopySetupCommonFiles();
                        this.CopyRFChannelScanData();
                        this.CopyCustomSplashScreen();

                        XmlTextWriter syncWriter = new XmlTextWriter(setupPath, System.Text.Encoding.UTF8);
                        // The flag decides whether a device password may be written into
                        // setup.xml.
                        WriteLocalConfigXML(syncWriter, rbStandalone.IsChecked.Value);

                        UserPreferences.NetworkingTimeZone = TimeZone;

                        // In the local modes, snapshot preferences are saved only when the local
                        // web server is on.
                        if (EnableLWS)
                        {
                            UserPreferences.EnableRemoteSnapshot = EnableRemoteSnapshot;
                            UserPreferences.RemoteSnapshotInterval = RemoteSnapshotInterval;
                            UserPreferences.RemoteSnapshotMaxImages = RemoteSnapshotMaxImages;
                            UserPreferences.RemoteSnapshotJpegQualityLevel = RemoteSnapshotJpegQualityLevel;
                            UserPreferences.RemoteSnapshotDisplayPortrait = RemoteSnapshotDisplayPortrait;
                        }
                    }
                }
                catch(Exception ex)
                {
                    // The full exception goes to the trace log, and the user sees only a generic
                    // failure message.
                    Trace.WriteLine("Error running setup");
                    Trace.WriteLine("Exception is: " + ex.ToString());
                    // The cursor is reset before the message box, so the box does not show a wait
                    // cursor.
                    System.Windows.Input.Mouse.OverrideCursor = null;
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("FailureSetupFiles"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }

                System.Windows.Input.Mouse.OverrideCursor = null;

                // The host name is cleared after each run, so it must be entered again through
                // Advanced Network Setup for the next unit.
                SpecifyHostname = false;
                // The naming and network settings below are saved in every mode once the write
                // step has succeeded.
                Hostname = string.Empty;

                // The naming method is saved, so the radio buttons come back the same way next
                // time.
                UserPreferences.NetworkingUnitNamingMethod = UnitNamingMethod;
                UserPreferences.UseDHCPWired                        = _useDHCPWired;
                UserPreferences.StaticIPAddressWired                = _staticIPAddressWired;
                UserPreferences.SubnetMaskWired                     = _subnetMaskWired;
                UserPreferences.GatewayWired                        = _gatewayWired;
                UserPreferences.DNS1Wired                           = _dns1Wired;
                UserPreferences.DNS2Wired                           = _dns2Wired;
                UserPreferences.DNS3Wired                           = _dns3Wired;

                UserPreferences.NetworkConnectionPriority0          = NetworkConnectionPriority0;
                UserPreferences.NetworkConnectionPriority1          = NetworkConnectionPriority1;

                UserPreferences.ContentDataTypeEnabledWired        = _contentDataTypeEnabledWired;
                UserPreferences.TextFeedsDataTypeEnabledWired      = _textFeedsDataTypeEnabledWired;
                UserPreferences.HealthDataTypeEnabledWired         = _healthDataTypeEnabledWired;
                UserPreferences.MediaFeedsDataTypeEnabledWired     = _mediaFeedsDataTypeEnabledWired;
                UserPreferences.LogUploadsDataTypeEnabledWired     = _logUploadsDataTypeEnabledWired;

                UserPreferences.RateLimitModeOutsideWindowWired    = _rateLimitModeOutsideWindowWired;
                UserPreferences.RateLimitRateOutsideWindowWired    = _rateLimitRateOutsideWindowWired;
                UserPreferences.RateLimitModeInWindowWired         = _rateLimitModeInWindowWired;
                UserPreferences.RateLimitRateInWindowWired         = _rateLimitRateInWindowWired;
                UserPreferences.RateLimitModeInitialDownloadsWired = _rateLimitModeInitialDownloadsWired;
                UserPreferences.RateLimitRateInitialDownloadsWired = _rateLimitRateInitialDownloadsWired;

                UserPreferences.EnableWPAEnterpriseAuthenticationWired = _enableWPAEnterpriseAuthenticationWired;
                UserPreferences.WPAEnterpriseVariantWired              = _wpaEnterpriseVariantWired;
                UserPreferences.EapCertificateWired                    = _eapCertificateWired;
                UserPreferences.EapCertificateFilePathWired            = _eapCertificateFilePathWired;
                UserPreferences.EapCertificatePassphraseWired          = _eapCertifictaePassphraseWired;
                UserPreferences.EapPemOrDerKeyFilePathWired            = _eapPemOrDerKeyFilePathWired;
                UserPreferences.PeapUsernameWired                      = _peapUsernameWired;
                // The PEAP passphrase is encrypted with a fresh salt on each save. The constructor
                // decrypts it again on the next open.
                UserPreferences.PeapPassphraseWired                    = EncryptedPeapPassphraseWired;
                UserPreferences.CaCertificateFilePathWired             = _caCertificateFilePathWired;

                // copy the wireless values just set to the "prev" values
                if (UseWireless)
                {
                    // Skipped when wireless is off, so the previous wireless settings stay in
                    // preferences.
                    UserPreferences.EapCertificateFilePathWireless          = _eapCertificateFilePathWireless;
                    UserPreferences.EapCertificatePassphraseWireless        = _eapCertifictaePassphraseWireless;
                    UserPreferences.EapPemOrDerKeyFilePathWireless          = _eapPemOrDerKeyFilePathWireless;
                    UserPreferences.EnableWPAEnterpriseAuthenticationWireless = _enableWPAEnterpriseAuthenticationWireless;
                    UserPreferences.WPAEnterpriseVariantWireless            = _wpaEnterpriseVariantWireless;
                    UserPreferences.EapCertificateWireless                  = _eapCertificateWireless;
                    UserPreferences.PeapUsernameWireless                    = _peapUsernameWireless;
                    UserPreferences.PeapPassphraseWireless                  = EncryptedPeapPassphraseWireless;
                    UserPreferences.CaCertificateFilePathWireless           = _caCertificateFilePathWireless;

                    UserPreferences.UseDHCPWireless                         = _useDHCPWireless;
                    UserPreferences.StaticIPAddressWireless                 = _staticIPAddressWireless;
                    UserPreferences.SubnetMaskWireless                      = _subnetMaskWireless;
                    UserPreferences.GatewayWireless                         = _gatewayWireless;
                    UserPreferences.DNS1Wireless                            = _dns1Wireless;
                    UserPreferences.DNS2Wireless                            = _dns2Wireless;
                    UserPreferences.DNS3Wireless                            = _dns3Wireless;

                    UserPreferences.ContentDataTypeEnabledWireless          = _contentDataTypeEnabledWireless;
                    UserPreferences.TextFeedsDataTypeEnabledWireless        = _textFeedsDataTypeEnabledWireless;
                    UserPreferences.HealthDataTypeEnabledWireless           = _healthDataTypeEnabledWireless;
                    UserPreferences.MediaFeedsDataTypeEnabledWireless       = _mediaFeedsDataTypeEnabledWireless;
                    UserPreferences.LogUploadsDataTypeEnabledWireless       = _logUploadsDataTypeEnabledWireless;

                    UserPreferences.RateLimitModeOutsideWindowWireless      = _rateLimitModeOutsideWindowWireless;
                    UserPreferences.RateLimitRateOutsideWindowWireless      = _rateLimitRateOutsideWindowWireless;
                    UserPreferences.RateLimitModeInWindowWireless           = _rateLimitModeInWindowWireless;
                    UserPreferences.RateLimitRateInWindowWireless           = _rateLimitRateInWindowWireless;
                    UserPreferences.RateLimitModeInitialDownloadsWireless   = _rateLimitModeInitialDownloadsWireless;
                    UserPreferences.RateLimitRateInitialDownloadsWireless   = _rateLimitRateInitialDownloadsWireless;
                }

                UserPreferences.UseProxy = UseProxy;
                UserPreferences.ProxyAddress = ProxyAddress;
                UserPreferences.ProxyPort = ProxyPort;

                bool bypassProxyFenmeTecNetwork = false;
                bool bypassProxyFenmeTecNetworkFeeds = false;
                var bypassProxyHosts = new List<string>();
                // SetBypassProxyValues fills the two flags and the host list from NetworkHosts.
                // They are saved to the same three preferences the constructor read.
                AdvancedNetworkSetupDlg.SetBypassProxyValues(NetworkHosts, out bypassProxyFenmeTecNetwork,
                    out bypassProxyFenmeTecNetworkFeeds, out bypassProxyHosts);
                UserPreferences.BypassProxyFenmeTecNetwork = bypassProxyFenmeTecNetwork;
                UserPreferences.BypassProxyFenmeTecNetworkFeeds = bypassProxyFenmeTecNetworkFeeds;
                UserPreferences.BypassProxyHosts = bypassProxyHosts;

                UserPreferences.NetworkingUseWireless = UseWireless;
                UserPreferences.SSID = SSID;
                // The Wi-Fi passphrase is saved encrypted, and the constructor decrypts it on the
                // next open.
                UserPreferences.Passphrase = EncryptedPassphrase;
                UserPreferences.TimeServer = TimeServer;

                UserPreferences.SetupEnableLWS = EnableLWS;
                UserPreferences.EnableLWSUpdateNotifications = EnableLWSUpdateNotifications;
                // The saved mode string is the one the constructor reads back to restore the radio
                // selection.
                if (rbBNM.IsChecked.Value)
                {
                    UserPreferences.SetupUnitConfiguration = "bnm";
                }
                else if (rbSimple.IsChecked.Value)
                {
                    UserPreferences.SetupUnitConfiguration = "simpleNetworking";
                }
                else if (rbLWS.IsChecked.Value)
                {
                    UserPreferences.SetupUnitConfiguration = "lws";
                }
                else
                {
                    UserPreferences.SetupUnitConfiguration = "standalone";
                }

                UserPreferences.PlaybackLoggingEnabled = this.PlaybackLoggingEnabled;
                UserPreferences.EventLoggingEnabled = this.EventLoggingEnabled;
                UserPreferences.StateLoggingEnabled = this.StateLoggingEnabled;
                UserPreferences.DiagnosticLoggingEnabled = this.DiagnosticLoggingEnabled;
                UserPreferences.VariableLoggingEnabled = this.VariableLoggingEnabled;
                UserPreferences.UploadLogFilesAtBoot = this.UploadLogFilesAtBoot;
                UserPreferences.UploadLogFilesAtSpecificTime = this.UploadLogFilesAtSpecificTime;
                UserPreferences.UploadLogFilesTime = this.UploadLogFilesTime;
                UserPreferences.UploadLogFilesSimpleNetworkingHandler = this.UploadLogFilesSimpleNetworkingHandler;

                UserPreferences.DWSEnabled = DWSEnabled;
                // The DWS password is saved as typed.
                UserPreferences.DWSPassword = DWSPassword;

                UserPreferences.IdleScreenColor = IdleScreenColor;

                UserPreferences.UseCustomSplashScreen = UseCustomSplashScreen;
                UserPreferences.CustomSplashScreenFilePath = CustomSplashScreenFilePath;

                // Firmware is only published for a stand-alone setup run. Embedded LWS, ALROVIK or
                // standalone setups hide the firmware button and skip this.
                if (!_setupForLWS && !_setupForALROVIK && !_setupForStandalone)
                {
                    // Cleared first so a second Create press does not repeat the previous run's
                    // transfers.
                    _firmwareUpdateOperation.Clear();
                    _firmwareUpdatePaths.Clear();
                    _firmwareUpdateTargetFolder.Clear();
                    _firmwareUpdateTargetFileName.Clear();

                    // This order decides the order files are transferred and shown in the progress
                    // window.
                    PublishFirmwareUpdate(_raptorPublishFirmware, _setupFolder);
                    PublishFirmwareUpdate(_cobraPublishFirmware, _setupFolder);
                    PublishFirmwareUpdate(_paganiPublishFirmware, _setupFolder);
                    PublishFirmwareUpdate(_panteraPublishFirmware, _setupFolder);
                    PublishFirmwareUpdate(_impalaPublishFirmware, _setupFolder);
                    PublishFirmwareUpdate(_malibuPublishFirmware, _setupFolder);
                    PublishFirmwareUpdate(_pantherPublishFirmware, _setupFolder);
                    PublishFirmwareUpdate(_pumaPublishFirmware, _setupFolder);
                    PublishFirmwareUpdate(_cheetahPublishFirmware, _setupFolder);
                    PublishFirmwareUpdate(_tigerPublishFirmware, _setupFolder);
                    PublishFirmwareUpdate(_bobcatPublishFirmware, _setupFolder);
                    PublishFirmwareUpdate(_lynxPublishFirmware, _setupFolder);

                    // The worker thread and progress window are started only if at least one model
                    // queued a file.
                    if (_firmwareUpdateOperation.Count > 0)
                    {
                        PublishFirmwareUpdates();
                    }
                }

                // The LWS credentials in the dialog are saved as defaults only if the user agrees.
                if (LWSUserName != LocalFenmeTecMgr.LWSUserName || LWSPassword != LocalFenmeTecMgr.LWSPassword)
                {
                    MessageBoxResult displayResult = MessageBox.Show(
                        BrightAuthorUtils.GetLocalizedString("SaveModifiedLocalWebServerDefaults"),
                        "BrightAuthor",
                        MessageBoxButton.YesNo,
                        MessageBoxImage.Question);
                    if (displayResult == MessageBoxResult.Yes)
                    {
                        LocalFenmeTecMgr.LWSUserName = LWSUserName;
                        LocalFenmeTecMgr.LWSPassword = LWSPassword;
                    }
                }

                // Embedded setups close the dialog with a result. A stand-alone run stays open,
                // with Cancel relabelled Close, so more setups can be made.
                if ((rbLWS.IsChecked.Value && _setupForLWS) || (_setupForALROVIK || _setupForStandalone))
                {
                    // Setting DialogResult closes the modal dialog and returns true to the code
                    // that opened it.
                    this.DialogResult = true;
                }
                else
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("SetupFilesCreated"), BrightAuthorUtils.GetLocalizedString("SetupComplete"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    // After a stand-alone run, the Cancel button is relabelled so it reads as
                    // closing the dialog.
                    cancelButton.Content = BrightAuthorUtils.GetLocalizedString("Close");
                }
            }

            // Reached after a completed Create, and also when the folder browser is cancelled. The
            // early returns above skip it.
            Sign.CurrentSign = _mainWindow.Sign;
        }

        /// <summary>
        /// These three shared templates are copied in every mode and overwrite earlier copies.
        /// </summary>
        private void CopySetupCommonFiles()
        {
            // The relative Uri is turned back into text and combined with the application's base
            // directory to find each template.
            Uri uri = new Uri("templates/setupCommon.brs", UriKind.Relative);
            string path = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, uri.ToString());
            string path2 = System.IO.Path.Combine(_setupFolder, "setupCommon.brs");
            System.IO.File.Copy(path, path2, true);

            uri = new Uri("templates/setupNetworkDiagnostics.brs", UriKind.Relative);
            path = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, uri.ToString());
            path2 = System.IO.Path.Combine(_setupFolder, "setupNetworkDiagnostics.brs");
            System.IO.File.Copy(path, path2, true);

            uri = new Uri("templates/featureMinRevs.xml", UriKind.Relative);
            path = System.IO.Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, uri.ToString());
            path2 = System.IO.Path.Combine(_setupFolder, "featureMinRevs.xml");
            System.IO.File.Copy(path, path2, true);
        }

        /// <summary>
        /// Any previous scan file is removed first, so clearing the box also removes it from the
        /// setup folder.
        /// </summary>
        private void CopyRFChannelScanData()
        {
            // Whatever the source file is called, the copy always lands under this fixed name.
            string scannedChannelsXmlFileName = "ScannedChannelsForSetup.xml";

            string path = System.IO.Path.Combine(_setupFolder, scannedChannelsXmlFileName);
            if (System.IO.File.Exists(path))
            {
                System.IO.File.Delete(path);
            }

            if (this.txtBoxRFChannelScanFile.Text != string.Empty)
            {
                path = System.IO.Path.Combine(_setupFolder, scannedChannelsXmlFileName);
                // File.Copy throws if the path typed in the box does not exist, which ends Create
                // in its catch block.
                System.IO.File.Copy(this.txtBoxRFChannelScanFile.Text, path, true);
            }
        }

        /// <summary>
        /// An old custom splash file is left in place when the standard splash is chosen.
        /// </summary>
        private void CopyCustomSplashScreen()
        {
            if (this.UseCustomSplashScreen)
            {
                // The copy is given no extension. The browse filter allows BMP, JPEG or PNG
                // sources.
                string customSplashScreenFileName = "customSplashScreen";

                string path = System.IO.Path.Combine(_setupFolder, customSplashScreenFileName);
                if (System.IO.File.Exists(path))
                {
                    System.IO.File.Delete(path);
                }

                // Create has already refused an empty path when the custom splash is chosen.
                if (this.txtBoxCustomSplashScreen.Text != string.Empty)
                {
                    path = System.IO.Path.Combine(_setupFolder, customSplashScreenFileName);
                    System.IO.File.Copy(this.txtBoxCustomSplashScreen.Text, path, true);
                }
            }
        }

        /// <summary>
        /// Copies one interface's EAP certificate, key and CA files into the setup folder under
        /// fixed names with nameSuffix added. Old copies are deleted first, so a cleared path
        /// leaves no stale file. Nothing is copied unless WPA Enterprise is on for that interface.
        /// </summary>
        private void CopyWPAEnterpriseCertificateFile(bool isWired, string nameSuffix)
        {
            string certName = "";
            string keyName = "";

            // In the wired branch, the file names depend only on the certificate type and
            // nameSuffix. With wireless on, wired files get "_2", for example
            // PKCSCertificateFile_2.p12.
            if (isWired && _enableWPAEnterpriseAuthenticationWired)
            {
                if (_wpaEnterpriseVariantWired == WPAEnterpriseType.WPAEnterpriseEapTls)
                {
                    string path = "";

                    // Only one file is copied for PKCS, under a .p12 name.
                    if (_eapCertificateWired == WPAEapTlsCertType.WPAEapTlsPKCS)
                    {
                        certName = "PKCSCertificateFile" + nameSuffix + ".p12";
                        path = System.IO.Path.Combine(_setupFolder, certName);

                        if (System.IO.File.Exists(path))
                        {
                            System.IO.File.Delete(path);
                        }

                        if (_eapCertificateFilePathWired != string.Empty)
                        {
                            path = System.IO.Path.Combine(_setupFolder, certName);
                            System.IO.File.Copy(_eapCertificateFilePathWired, path, true);
                        }
                    }
                    else if (_eapCertificateWired == WPAEapTlsCertType.WPAEapTlsPEMorDER)
                    {
                        certName = "PEMCertificateFile" + nameSuffix + ".pem";
                        keyName = "PEMCertificateKey" + nameSuffix + ".key";

                        path = System.IO.Path.Combine(_setupFolder, certName);
                        if (System.IO.File.Exists(path))
                        {
                            System.IO.File.Delete(path);
                        }

                        path = System.IO.Path.Combine(_setupFolder, keyName);
                        if (System.IO.File.Exists(path))
                        {
                            System.IO.File.Delete(path);
                        }

                        if (_eapCertificateFilePathWired != string.Empty)
                        {
                            path = System.IO.Path.Combine(_setupFolder, certName);
                            System.IO.File.Copy(_eapCertificateFilePathWired, path, true);
                        }

                        if (_eapPemOrDerKeyFilePathWired != string.Empty)
                        {
                            path = System.IO.Path.Combine(_setupFolder, keyName);
                            System.IO.File.Copy(_eapPemOrDerKeyFilePathWired, path, true);
                        }
                    }
                }

                // The CA file applies to any enterprise variant, not only EAP-TLS.
                if (_caCertificateFilePathWired != string.Empty)
                {
                    string caPath = "";

                    certName = "CACertificateFile" + nameSuffix + ".ca";
                    caPath = System.IO.Path.Combine(_setupFolder, certName);
                    if (System.IO.File.Exists(caPath))
                    {
                        System.IO.File.Delete(caPath);
                    }

                    if (_caCertificateFilePathWired != string.Empty)
                    {
                        caPath = System.IO.Path.Combine(_setupFolder, certName);
                        System.IO.File.Copy(_caCertificateFilePathWired, caPath, true);
                    }
                }
            }


            // The wireless branch mirrors the wired one. isWired selects exactly one of the two
            // branches, so each call handles one interface's files.
            if (!isWired && _enableWPAEnterpriseAuthenticationWireless)
            {
                if (_wpaEnterpriseVariantWireless == WPAEnterpriseType.WPAEnterpriseEapTls)
                {
                    string path = "";

                    if (_eapCertificateWireless == WPAEapTlsCertType.WPAEapTlsPKCS)
                    {
                        certName = "PKCSCertificateFile" + nameSuffix + ".p12";
                        path = System.IO.Path.Combine(_setupFolder, certName);

                        if (System.IO.File.Exists(path))
                        {
                            System.IO.File.Delete(path);
                        }

                        if (_eapCertificateFilePathWireless != string.Empty)
                        {
                            path = System.IO.Path.Combine(_setupFolder, certName);
                            System.IO.File.Copy(_eapCertificateFilePathWireless, path, true);
                        }

                    }
                    else if (_eapCertificateWireless == WPAEapTlsCertType.WPAEapTlsPEMorDER)
                    {
                        certName = "PEMCertificateFile" + nameSuffix + ".pem";
                        keyName = "PEMCertificateKey" + nameSuffix + ".key";

                        path = System.IO.Path.Combine(_setupFolder, certName);
                        if (System.IO.File.Exists(path))
                        {
                            System.IO.File.Delete(path);
                        }

                        // Here the certificate is copied before the old key is removed. The names
                        // differ, so the order has no effect.
                        if (_eapCertificateFilePathWireless != string.Empty)
                        {
                            path = System.IO.Path.Combine(_setupFolder, certName);
                            System.IO.File.Copy(_eapCertificateFilePathWireless, path, true);
                        }

                        path = System.IO.Path.Combine(_setupFolder, keyName);
                        if (System.IO.File.Exists(path))
                        {
                            System.IO.File.Delete(path);
                        }

                        if (_eapPemOrDerKeyFilePathWireless != string.Empty)
                        {
                            path = System.IO.Path.Combine(_setupFolder, keyName);
                            System.IO.File.Copy(_eapPemOrDerKeyFilePathWireless, path, true);
                        }
                    }
                }

                if (_caCertificateFilePathWireless != string.Empty)
                {
                    string caPath = "";

                    certName = "CACertificateFile" + nameSuffix + ".ca";
                    caPath = System.IO.Path.Combine(_setupFolder, certName);
                    if (System.IO.File.Exists(caPath))
                    {
                        System.IO.File.Delete(caPath);
                    }

                    if (_caCertificateFilePathWireless != string.Empty)
                    {
                        caPath = System.IO.Path.Combine(_setupFolder, certName);
                        System.IO.File.Copy(_caCertificateFilePathWireless, caPath, true);
                    }
                }
            }
        }

        /// <summary>
        /// Queues one model's firmware update. "specific" copies a chosen file and shows a message
        /// and skips it if no file was chosen. "production", "beta" and "compatible" download from
        /// the matching URL. "none" or any other source queues nothing.
        /// </summary>
        private void PublishFirmwareUpdate(PublishFirmware publishFirmware, string targetFolder)
        {
            // A missing file shows a message for that model only. The remaining models are still
            // queued by the later calls.
            if (publishFirmware.FirmwareUpdateSource == "specific")
            {
                if (publishFirmware.FirmwareUpdateSourceFilePath == string.Empty)
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("FirmwareUpdateSelected"), BrightAuthorUtils.GetLocalizedString("UpdateFile"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }

                _firmwareUpdateOperation.Add("copy");
                _firmwareUpdatePaths.Add(publishFirmware.FirmwareUpdateSourceFilePath);
                _firmwareUpdateTargetFolder.Add(targetFolder);
                // The target file name depends on the update type chosen in the firmware dialog
                // (always, different, newer or save), not on the source.
                _firmwareUpdateTargetFileName.Add(publishFirmware.GetFirmwareUpdateTargetFileName(_firmwareUpdateType));
            }
            else if ((publishFirmware.FirmwareUpdateSource == "production") || (publishFirmware.FirmwareUpdateSource == "beta") || (publishFirmware.FirmwareUpdateSource == "compatible"))
            {
                string firmwareUpdateURL = string.Empty;

                // The enclosing condition limits this switch to three values, so default is
                // reached only for "compatible".
                switch (publishFirmware.FirmwareUpdateSource)
                {
                    case "production":
                        firmwareUpdateURL = publishFirmware.ProductionReleaseURL;
                        break;
                    case "beta":
                        firmwareUpdateURL = publishFirmware.BetaReleaseURL;
                        break;
                    default:
                        firmwareUpdateURL = publishFirmware.CompatibleReleaseURL;
                        break;
                }

                // A download records the chosen release URL as its path, and the worker fetches it
                // into the same target folder and name scheme.
                _firmwareUpdateOperation.Add("download");
                _firmwareUpdatePaths.Add(firmwareUpdateURL);
                _firmwareUpdateTargetFolder.Add(targetFolder);
                _firmwareUpdateTargetFileName.Add(publishFirmware.GetFirmwareUpdateTargetFileName(_firmwareUpdateType));
            }
        }

        /// <summary>
        /// Writes setup.xml for the standalone and local file networking modes. These have no
        /// server, so there is no server or files section, and log upload is always written as off.
        /// </summary>
        private void WriteLocalConfigXML(XmlTextWriter writer, bool standaloneSetup)
        {
            // The output is indented, and the root's name attribute is the fixed text "local"
            // instead of a group name.
            writer.Formatting = System.Xml.Formatting.Indented;
            writer.WriteStartDocument();
            writer.WriteStartElement("sync");
            writer.WriteAttributeString("version", "1.0");
            writer.WriteAttributeString("name", "local");

            writer.WriteStartElement("meta");
            writer.WriteStartElement("client");

            // An empty zone leaves out the timezone element entirely.
            if (this.TimeZone != "")
                writer.WriteElementString("timezone", this.TimeZone);

            writer.WriteElementString("unitName", UnitName);
            writer.WriteElementString("unitNamingMethod", UnitNamingMethod);
            writer.WriteElementString("unitDescription", UnitDescription);

            // The host name element is written only when a host name was specified.
            if (this.SpecifyHostname)
            {
                writer.WriteElementString("specifyHostname", "yes");
                writer.WriteElementString("hostname", this.Hostname);
            }
            else
            {
                writer.WriteElementString("specifyHostname", "no");
            }

            if (this.UseProxy)
            {
                writer.WriteElementString("useProxy", "yes");
                writer.WriteElementString("proxy", GetProxyAddress() + ":" + this.ProxyPort + "/");

                // NetworkHosts is serialised to a JSON array and stored as element text. The
                // writer escapes any markup characters in it.
                string networkHostsJson = Newtonsoft.Json.Linq.JArray.FromObject(NetworkHosts).ToString();
                writer.WriteElementString("networkHosts", networkHostsJson);
            }
            else
            {
                writer.WriteElementString("useProxy", "no");
            }

            if (UseWireless)
            {
                writer.WriteElementString("useWireless", "yes");
                writer.WriteElementString("ssid", this.SSID);
                // The passphrase is encrypted with a new salt on each write.
                writer.WriteElementString("passphrase", this.EncryptedPassphrase);
            }
            else
            {
                writer.WriteElementString("useWireless", "no");
            }

            writer.WriteElementString("timeServer", this.TimeServer);

            // When wireless is on, its settings take the unsuffixed keys and wired gets the "_2"
            // keys. Without wireless, wired takes the unsuffixed keys. Certificate files are
            // copied with the same suffix so their names match the keys.
            if (UseWireless)
            {
                WriteNetworkSpecificEntries(writer, "", _useDHCPWireless, _staticIPAddressWireless, _enableWPAEnterpriseAuthenticationWireless, 
                    _wpaEnterpriseVariantWireless, _eapCertificateWireless, _eapCertificateFilePathWireless, _eapCertifictaePassphraseWireless,
                    _eapPemOrDerKeyFilePathWireless, _peapUsernameWireless, EncryptedPeapPassphraseWireless, _caCertificateFilePathWireless,
                    _subnetMaskWireless, _gatewayWireless, _dns1Wireless, _dns2Wireless, _dns3Wireless, _rateLimitModeOutsideWindowWireless,
                    _rateLimitRateOutsideWindowWireless, _rateLimitModeInWindowWireless, _rateLimitRateInWindowWireless,
                    _rateLimitModeInitialDownloadsWireless, _rateLimitRateInitialDownloadsWireless);
                
                // Certificate files are copied while the XML is being written, so this method
                // needs _setupFolder set and can throw on a bad source path.
                CopyWPAEnterpriseCertificateFile(false, "");

                WriteNetworkSpecificEntries(writer, "_2", _useDHCPWired, _staticIPAddressWired, _enableWPAEnterpriseAuthenticationWired,
                    _wpaEnterpriseVariantWired, _eapCertificateWired, _eapCertificateFilePathWired, _eapCertifictaePassphraseWired,
                    _eapPemOrDerKeyFilePathWired, _peapUsernameWired, EncryptedPeapPassphraseWired, _caCertificateFilePathWired,
                    _subnetMaskWired, _gatewayWired, _dns1Wired, _dns2Wired, _dns3Wired, _rateLimitModeOutsideWindowWired,
                    _rateLimitRateOutsideWindowWired, _rateLimitModeInWindowWired, _rateLimitRateInWindowWired,
                    _rateLimitModeInitialDownloadsWired, _rateLimitRateInitialDownloadsWired);

                CopyWPAEnterpriseCertificateFile(true, "_2");
            }
            else
            {
                WriteNetworkSpecificEntries(writer, "", _useDHCPWired, _staticIPAddressWired, _enableWPAEnterpriseAuthenticationWired,
                    _wpaEnterpriseVariantWired, _eapCertificateWired, _eapCertificateFilePathWired, _eapCertifictaePassphraseWired,
                    _eapPemOrDerKeyFilePathWired, _peapUsernameWired, EncryptedPeapPassphraseWired, _caCertificateFilePathWired,
                    _subnetMaskWired, _gatewayWired, _dns1Wired, _dns2Wired, _dns3Wired, _rateLimitModeOutsideWindowWired,
                    _rateLimitRateOutsideWindowWired, _rateLimitModeInWindowWired, _rateLimitRateInWindowWired,
                    _rateLimitModeInitialDownloadsWired, _rateLimitRateInitialDownloadsWired);

                CopyWPAEnterpriseCertificateFile(true, "");
            }

            // Wired is written as priority 0 unless Wireless was moved to the first slot, and then
            // the two swap.
            string networkConnectionPriorityWired = "0";
            string networkConnectionPriorityWireless = "1";
            if (NetworkConnectionPriority0 == "Wireless")
            {
                networkConnectionPriorityWired = "1";
                networkConnectionPriorityWireless = "0";
            }
            writer.WriteElementString("networkConnectionPriorityWired", networkConnectionPriorityWired);
            writer.WriteElementString("networkConnectionPriorityWireless", networkConnectionPriorityWireless);

            // bool.ToString writes "True" or "False" here, while the logging flags further down
            // use "yes" and "no".
            writer.WriteElementString("contentDataTypeEnabledWired", _contentDataTypeEnabledWired.ToString());
            writer.WriteElementString("textFeedsDataTypeEnabledWired", _textFeedsDataTypeEnabledWired.ToString());
            writer.WriteElementString("healthDataTypeEnabledWired", _healthDataTypeEnabledWired.ToString());
            writer.WriteElementString("mediaFeedsDataTypeEnabledWired", _mediaFeedsDataTypeEnabledWired.ToString());
            writer.WriteElementString("logUploadsDataTypeEnabledWired", _logUploadsDataTypeEnabledWired.ToString());

            // The wireless data type entries appear only when wireless is on.
            if (UseWireless)
            {
                writer.WriteElementString("contentDataTypeEnabledWireless", _contentDataTypeEnabledWireless.ToString());
                writer.WriteElementString("textFeedsDataTypeEnabledWireless", _textFeedsDataTypeEnabledWireless.ToString());
                writer.WriteElementString("healthDataTypeEnabledWireless", _healthDataTypeEnabledWireless.ToString());
                writer.WriteElementString("mediaFeedsDataTypeEnabledWireless", _mediaFeedsDataTypeEnabledWireless.ToString());
                writer.WriteElementString("logUploadsDataTypeEnabledWireless", _logUploadsDataTypeEnabledWireless.ToString());
            }

            // The web server settings are written in both local modes. LWSConfig gives "none" when
            // the server is off.
            writer.WriteElementString("lwsConfig", LWSConfig);
            writer.WriteElementString("lwsUserName", LWSUserName);
            writer.WriteElementString("lwsPassword", LWSPassword);
            // Update notifications are only reported when the local web server is on in some form.
            writer.WriteElementString("lwsEnableUpdateNotifications", (LWSConfig == "content" || LWSConfig == "status") ? (EnableLWSUpdateNotifications ? "yes" : "no") : "no");

            writer.WriteElementString("playbackLoggingEnabled", PlaybackLoggingEnabled ? "yes" : "no");
            writer.WriteElementString("eventLoggingEnabled", EventLoggingEnabled ? "yes" : "no");
            writer.WriteElementString("stateLoggingEnabled", StateLoggingEnabled ? "yes" : "no");
            writer.WriteElementString("diagnosticLoggingEnabled", DiagnosticLoggingEnabled ? "yes" : "no");
            writer.WriteElementString("variableLoggingEnabled", VariableLoggingEnabled ? "yes" : "no");
            writer.WriteElementString("uploadLogFilesAtBoot", "no");
            writer.WriteElementString("uploadLogFilesAtSpecificTime", "no");
            writer.WriteElementString("uploadLogFilesTime", "0");

            writer.WriteElementString("dwsEnabled", DWSEnabled ? "yes" : "no");
            // EncryptPassphrase returns an empty string for an empty password, so no password
            // gives an empty element.
            writer.WriteElementString("dwsPassword", EncryptedDWSPassphrase);

            string devicePassword = txtBoxDevicePassword.Password;
            // Only a standalone unit gets a device password, and only when one was entered.
            if (standaloneSetup && devicePassword != string.Empty)
            {
                string encryptedDevicePassword = EncryptPassphrase(devicePassword);
                // usbUpdatePassword is encrypted with its own fresh salt.
                writer.WriteElementString("usbUpdatePassword", encryptedDevicePassword);
            }

            writer.WriteElementString("deviceScreenShotsEnabled", EnableRemoteSnapshot ? "yes" : "no");
            // The interval is entered in minutes and written in seconds, for example 15 → 900.
            // When snapshots are off, fixed values (900 s, 1 image, quality 50) are written
            // instead.
            writer.WriteElementString("deviceScreenShotsInterval", EnableRemoteSnapshot ? (Convert.ToInt16(RemoteSnapshotInterval) * 60).ToString() : "15");
            writer.WriteElementString("deviceScreenShotsCountLimit", EnableRemoteSnapshot ? RemoteSnapshotMaxImages : "1");
            writer.WriteElementString("deviceScreenShotsQuality", EnableRemoteSnapshot ? RemoteSnapshotJpegQualityLevel : "50");
            // Portrait is written from the field even when snapshots are off.
            writer.WriteElementString("deviceScreenShotsDisplayPortrait", RemoteSnapshotDisplayPortrait.ToString());

            // The beacon set writes its own elements inside client.
            _beaconSet.WritePersistentBeaconXml(writer);
            writer.WriteElementString("idleScreenColor", IdleScreenColor);

            WriteNetworkDiagnosticsEntries(writer);

            // System.Convert.ToString of a bool gives "True" or "False".
            writer.WriteElementString("useCustomSplashScreen", System.Convert.ToString(this.UseCustomSplashScreen));

            writer.WriteEndElement(); // client

            writer.WriteEndElement(); // meta


            writer.WriteEndElement(); // sync
            writer.WriteEndDocument();
            // Close flushes and releases the file, so callers must not use the writer afterwards.
            writer.Close(); 
        }

        /// <summary>
        /// Writes current-sync.xml for network modes. bnmNetworking selects the ALROVIK handler paths
        /// or the placeholders used by Simple file networking. password is written exactly as
        /// passed.
        /// </summary>
        private void WriteSyncSpec(bool bnmNetworking, XmlTextWriter writer, string groupName, string accountName, string user, string password, string enableUnsafeAuthentication,
                        string serverURL, string startOfContentDownloadRange, string contentDownloadRangeLength, string startOfHeartbeatRange, string heartbeatRangeLength)
        {
            // groupName is used both as the sync name attribute here and as the server group
            // element below.
            writer.Formatting = System.Xml.Formatting.Indented;
            writer.WriteStartDocument();
            writer.WriteStartElement("sync");
            writer.WriteAttributeString("version", "1.0");
            writer.WriteAttributeString("name", groupName);

            writer.WriteStartElement("meta");
            writer.WriteStartElement("client");
            // base is the handler address in rbBNM mode, or the Simple networking URL the user
            // typed.
            writer.WriteElementString("base", serverURL);

            if (bnmNetworking)
            {
                // Handler paths are relative to the base element, except getfile, which is written
                // as a full URL.
                string nextPath =  "/bs/checkforcontent.ashx";
                writer.WriteElementString("next", nextPath);

                string eventPath = "/bs/events.ashx";
                writer.WriteElementString("event", eventPath);

                string errorPath = "/bs/error.ashx";
                writer.WriteElementString("error", errorPath);

                string deviceErrorPath = "/bs/deviceerror.ashx";
                writer.WriteElementString("deviceerror", deviceErrorPath);

                string deviceDownloadPath = "/bs/devicedownload.ashx";
                writer.WriteElementString("devicedownload", deviceDownloadPath);

                string deviceDownloadProgressPath = "/bs/devicedownloadprogress.ashx";
                writer.WriteElementString("devicedownloadprogress", deviceDownloadProgressPath);

                string trafficDownloadPath = "/bs/trafficdownload.ashx";
                writer.WriteElementString("trafficdownload", trafficDownloadPath);

                string uploadUsagePath = "/bs/uploadusage.ashx";
                writer.WriteElementString("uploadusage", uploadUsagePath);

                string nowPlayingPath = "/bs/nowplaying.ashx";
                writer.WriteElementString("nowplaying", nowPlayingPath);

                string getFilePath = serverURL + "/bs/getfile.ashx";
                writer.WriteElementString("getfile", getFilePath);

                string recoveryHandler = "/recovery/recovery.ashx";
                writer.WriteElementString("recovery_handler", recoveryHandler);

                string recoverySetup = "/recovery/recovery_runsetup_ba.brs";
                writer.WriteElementString("recovery_setup", recoverySetup);

                string uploadLogsPath = "/bs/uploadlogs.ashx";
                writer.WriteElementString("uploadlogs", uploadLogsPath);

                string batteryChargerPath = "/bs/batteryCharger.ashx";
                writer.WriteElementString("batteryCharger", batteryChargerPath);

                string heartbeatPath = "/bs/heartbeat.ashx";
                writer.WriteElementString("heartbeat", heartbeatPath);
            }
            else
            {
                // Simple networking polls a current-sync.xml file relative to the base URL.
                string nextPath = "/current-sync.xml";
                writer.WriteElementString("next", nextPath);

                // Simple file networking has no handlers for these, so placeholder values are
                // written. Only logs and snapshots go to the handlers the user entered.
                writer.WriteElementString("event", "EVENT");
                writer.WriteElementString("error", "ERROR");
                writer.WriteElementString("deviceerror", "DEVICEERROR");
                writer.WriteElementString("uploadusage", "UPLOADUSAGE");
                writer.WriteElementString("nowplaying", "NOWPLAYING");
                writer.WriteElementString("getfile", "GETFILE");
                // Logs and snapshots go to the relative handlers typed in the dialog.
                writer.WriteElementString("uploadlogs", UploadLogFilesSimpleNetworkingHandler);
                writer.WriteElementString("uploadsnapshots", RemoteSnapshotFilesSimpleNetworkingHandler);
            }

            if( TimeZone != "" )
                writer.WriteElementString("timezone", this.TimeZone);

            writer.WriteElementString("unitName", UnitName);
            writer.WriteElementString("unitNamingMethod", UnitNamingMethod);
            writer.WriteElementString("unitDescription", UnitDescription);
            // Each mode reads its own frequency box.
            writer.WriteElementString("timeBetweenNetConnects", bnmNetworking ? TimeBetweenNetConnects : TimeBetweenNetConnectsSimple);

            // Restriction is inferred from a non-empty start string, not from the Restricted flag.
            // Both are set together in the advanced dialog handler.
            if(startOfContentDownloadRange != "")
            {
                writer.WriteElementString("contentDownloadsRestricted", "yes");
                writer.WriteElementString("contentDownloadRangeStart", startOfContentDownloadRange);
                writer.WriteElementString("contentDownloadRangeLength", contentDownloadRangeLength);
            }
            else
                writer.WriteElementString("contentDownloadsRestricted", "no");

            // The heartbeat frequency and range are written in both modes.
            writer.WriteElementString("timeBetweenHeartbeats", TimeBetweenHeartbeats);
            if (startOfHeartbeatRange != string.Empty)
            {
                writer.WriteElementString("heartbeatsRestricted", "yes");
                writer.WriteElementString("heartbeatsRangeStart", startOfHeartbeatRange);
                writer.WriteElementString("heartbeatsRangeLength", heartbeatRangeLength);
            }
            else
                writer.WriteElementString("heartbeatsRestricted", "no");


            if (this.SpecifyHostname)
            {
                writer.WriteElementString("specifyHostname", "yes");
                writer.WriteElementString("hostname", this.Hostname);
            }
            else
            {
                writer.WriteElementString("specifyHostname", "no");
            }

            if(this.UseProxy)
            {
                writer.WriteElementString("useProxy", "yes");
                writer.WriteElementString("proxy", GetProxyAddress() + ":" + this.ProxyPort + "/");

                string networkHostsJson = Newtonsoft.Json.Linq.JArray.FromObject(NetworkHosts).ToString();
                writer.WriteElementString("networkHosts", networkHostsJson);
            }
            else
            {
                writer.WriteElementString("useProxy", "no");
            }

            if(UseWireless)
            {
                writer.WriteElementString("useWireless", "yes");
                writer.WriteElementString("ssid", this.SSID);
                writer.WriteElementString("passphrase", this.EncryptedPassphrase);
            }
            else
            {
                writer.WriteElementString("useWireless", "no");
            }

            writer.WriteElementString("timeServer", this.TimeServer);

            if (UseWireless)
            {
                // This uses the same suffix rule as WriteLocalConfigXML: wireless gets the plain
                // keys and wired gets "_2" when wireless is on.
                WriteNetworkSpecificEntries(writer, "", _useDHCPWireless, _staticIPAddressWireless, _enableWPAEnterpriseAuthenticationWireless,
                    _wpaEnterpriseVariantWireless, _eapCertificateWireless, _eapCertificateFilePathWireless, _eapCertifictaePassphraseWireless, 
                    _eapPemOrDerKeyFilePathWireless, _peapUsernameWireless, EncryptedPeapPassphraseWireless, _caCertificateFilePathWireless, _subnetMaskWireless, 
                    _gatewayWireless, _dns1Wireless, _dns2Wireless, _dns3Wireless, _rateLimitModeOutsideWindowWireless, 
                    _rateLimitRateOutsideWindowWireless, _rateLimitModeInWindowWireless, _rateLimitRateInWindowWireless, 
                    _rateLimitModeInitialDownloadsWireless, _rateLimitRateInitialDownloadsWireless);
                
                CopyWPAEnterpriseCertificateFile(false, "");

                WriteNetworkSpecificEntries(writer, "_2", _useDHCPWired, _staticIPAddressWired, _enableWPAEnterpriseAuthenticationWired,
                    _wpaEnterpriseVariantWired, _eapCertificateWired, _eapCertificateFilePathWired, _eapCertifictaePassphraseWired, 
                    _eapPemOrDerKeyFilePathWired, _peapUsernameWired, EncryptedPeapPassphraseWired, _caCertificateFilePathWired, _subnetMaskWired, 
                    _gatewayWired, _dns1Wired, _dns2Wired, _dns3Wired, _rateLimitModeOutsideWindowWired, 
                    _rateLimitRateOutsideWindowWired, _rateLimitModeInWindowWired, _rateLimitRateInWindowWired, 
                    _rateLimitModeInitialDownloadsWired, _rateLimitRateInitialDownloadsWired);

                CopyWPAEnterpriseCertificateFile(true, "_2");
            }
            else
            {
                WriteNetworkSpecificEntries(writer, "", _useDHCPWired, _staticIPAddressWired, _enableWPAEnterpriseAuthenticationWired,
                    _wpaEnterpriseVariantWired, _eapCertificateWired, _eapCertificateFilePathWired, _eapCertifictaePassphraseWired, 
                    _eapPemOrDerKeyFilePathWired, _peapUsernameWired, EncryptedPeapPassphraseWired, _caCertificateFilePathWired, _subnetMaskWired, 
                    _gatewayWired, _dns1Wired, _dns2Wired, _dns3Wired, _rateLimitModeOutsideWindowWired, 
                    _rateLimitRateOutsideWindowWired, _rateLimitModeInWindowWired, _rateLimitRateInWindowWired, 
                    _rateLimitModeInitialDownloadsWired, _rateLimitRateInitialDownloadsWired);

                CopyWPAEnterpriseCertificateFile(true, "");
            }

            writer.WriteElementString("lwsConfig", LWSConfig);
            writer.WriteElementString("lwsUserName", LWSUserName);
            writer.WriteElementString("lwsPassword", LWSPassword);
            writer.WriteElementString("lwsEnableUpdateNotifications", (LWSConfig == "content" || LWSConfig == "status") ? (EnableLWSUpdateNotifications ? "yes" : "no") : "no");

            // Unlike the local file, the log upload settings here come from the dialog.
            writer.WriteElementString("playbackLoggingEnabled", PlaybackLoggingEnabled ? "yes" : "no");
            writer.WriteElementString("eventLoggingEnabled", EventLoggingEnabled ? "yes" : "no");
            writer.WriteElementString("stateLoggingEnabled", StateLoggingEnabled ? "yes" : "no");
            writer.WriteElementString("diagnosticLoggingEnabled", DiagnosticLoggingEnabled ? "yes" : "no");
            writer.WriteElementString("variableLoggingEnabled", VariableLoggingEnabled ? "yes" : "no");
            writer.WriteElementString("uploadLogFilesAtBoot", UploadLogFilesAtBoot ? "yes" : "no");
            writer.WriteElementString("uploadLogFilesAtSpecificTime", UploadLogFilesAtSpecificTime ? "yes" : "no");
            writer.WriteElementString("uploadLogFilesTime", UploadLogFilesTime.ToString());

            string networkConnectionPriorityWired = "0";
            string networkConnectionPriorityWireless = "1";
            if(NetworkConnectionPriority0 == "Wireless")
            {
                networkConnectionPriorityWired = "1";
                networkConnectionPriorityWireless = "0";
            }
            writer.WriteElementString("networkConnectionPriorityWired", networkConnectionPriorityWired);
            writer.WriteElementString("networkConnectionPriorityWireless", networkConnectionPriorityWireless);

            writer.WriteElementString("contentDataTypeEnabledWired", _contentDataTypeEnabledWired.ToString());
            writer.WriteElementString("textFeedsDataTypeEnabledWired", _textFeedsDataTypeEnabledWired.ToString());
            writer.WriteElementString("healthDataTypeEnabledWired", _healthDataTypeEnabledWired.ToString());
            writer.WriteElementString("mediaFeedsDataTypeEnabledWired", _mediaFeedsDataTypeEnabledWired.ToString());
            writer.WriteElementString("logUploadsDataTypeEnabledWired", _logUploadsDataTypeEnabledWired.ToString());

            if (UseWireless)
            {
                writer.WriteElementString("contentDataTypeEnabledWireless", _contentDataTypeEnabledWireless.ToString());
                writer.WriteElementString("textFeedsDataTypeEnabledWireless", _textFeedsDataTypeEnabledWireless.ToString());
                writer.WriteElementString("healthDataTypeEnabledWireless", _healthDataTypeEnabledWireless.ToString());
                writer.WriteElementString("mediaFeedsDataTypeEnabledWireless", _mediaFeedsDataTypeEnabledWireless.ToString());
                writer.WriteElementString("logUploadsDataTypeEnabledWireless", _logUploadsDataTypeEnabledWireless.ToString());
            }

            writer.WriteElementString("dwsEnabled", DWSEnabled ? "yes" : "no");
            writer.WriteElementString("dwsPassword", EncryptedDWSPassphrase);

            writer.WriteElementString("deviceScreenShotsEnabled", EnableRemoteSnapshot ? "yes" : "no");
            // The minutes entry is converted to seconds here whether or not snapshots are on.
            writer.WriteElementString("deviceScreenShotsInterval", (Convert.ToInt16(RemoteSnapshotInterval) * 60).ToString());
            // The count and quality are written from their text boxes whether or not snapshots are
            // on.
            writer.WriteElementString("deviceScreenShotsCountLimit", RemoteSnapshotMaxImages);
            writer.WriteElementString("deviceScreenShotsQuality", RemoteSnapshotJpegQualityLevel);
            writer.WriteElementString("deviceScreenShotsDisplayPortrait", RemoteSnapshotDisplayPortrait.ToString());

            _beaconSet.WritePersistentBeaconXml(writer);
            writer.WriteElementString("idleScreenColor", IdleScreenColor);

            WriteNetworkDiagnosticsEntries(writer);

            // BrightWall elements are always written, empty unless a BrightWall group is chosen.
            if (BrightWallGroupSelected)
            {
                writer.WriteElementString("BrightWallName", BrightWallName);
                writer.WriteElementString("BrightWallScreenNumber", BrightWallScreenNumber);
            }
            else
            {
                writer.WriteElementString("BrightWallName", string.Empty);
                writer.WriteElementString("BrightWallScreenNumber", string.Empty);
            }

            writer.WriteElementString("useCustomSplashScreen", System.Convert.ToString(this.UseCustomSplashScreen));

            writer.WriteEndElement();  // client

            writer.WriteStartElement("server");
            writer.WriteElementString("account", accountName);
            writer.WriteElementString("user", user);
            writer.WriteElementString("password", password);
            // This is the text "false" in rbBNM mode, and "True" or "False" from the basic
            // authentication checkbox in Simple mode.
            writer.WriteElementString("enableUnsafeAuthentication", enableUnsafeAuthentication);
            writer.WriteElementString("group", groupName);
            writer.WriteEndElement();   // server
            writer.WriteEndElement();		// meta

            // The files list is left empty.
            writer.WriteStartElement("files");

            writer.WriteEndElement();	// files
            writer.WriteEndElement(); // sync
            writer.WriteEndDocument();
            // Closing the writer flushes and releases current-sync.xml.
            writer.Close(); 
        }
 
        private void WriteNetworkDiagnosticsEntries(XmlTextWriter writer)
        {
            // The values are "True" or "False" from bool.ToString.
            writer.WriteElementString("networkDiagnosticsEnabled", this.NetworkDiagnosticsEnabled.ToString());
            writer.WriteElementString("testEthernetEnabled", this.TestEthernetEnabled.ToString());

            // The wireless test is reported off whenever wireless itself is off.
            bool testWireless = this.TestWirelessEnabled && this.UseWireless;
            writer.WriteElementString("testWirelessEnabled", testWireless.ToString());

            writer.WriteElementString("testInternetEnabled", this.TestInternetEnabled.ToString());
        }

        /// <summary>
        /// Writes one interface's settings with keySuffix added to every element name. Static
        /// addressing fields are written only when DHCP is off.
        /// </summary>
        private void WriteNetworkSpecificEntries(XmlTextWriter writer, string keySuffix, bool useDHCP, string staticIPAddress, 
            bool enableWPAEnterpriseAuthentication, WPAEnterpriseType wpaEnterpriseVariant, WPAEapTlsCertType eapCertificate, 
            string eapCertificateFilePath, string eapCertificatePassphrase, string eapPemOrDerKeyFilePath, string peapUsername, string peapPassphrase, string caCertificateFilePath,
            string subnetMask, string gateway, string dns1, string dns2, string dns3, string rateLimitModeOutsideWindow, int rateLimitRateOutsideWindow,
            string rateLimitModeInWindow, int rateLimitRateInWindow, string rateLimitModeInitialDownloads, int rateLimitRateInitialDownloads)
        {
            if (useDHCP)
            {
                writer.WriteElementString("useDHCP" + keySuffix, "yes");
            }
            else
            {
                writer.WriteElementString("useDHCP" + keySuffix, "no");
                writer.WriteElementString("staticIPAddress" + keySuffix, staticIPAddress);
                writer.WriteElementString("subnetMask" + keySuffix, subnetMask);
                writer.WriteElementString("gateway" + keySuffix, gateway);
                writer.WriteElementString("dns1" + keySuffix, dns1);
                writer.WriteElementString("dns2" + keySuffix, dns2);
                writer.WriteElementString("dns3" + keySuffix, dns3);
            }

            // The WPA values are written whether or not enterprise authentication is on. Enum
            // ToString gives the member name, for example WPAEnterpriseEapTls.
            writer.WriteElementString("enableWPAEnterpriseAuthentication" + keySuffix, enableWPAEnterpriseAuthentication.ToString());
            writer.WriteElementString("wpaEnterpriseVariant" + keySuffix, wpaEnterpriseVariant.ToString());
            writer.WriteElementString("eapCertificate" + keySuffix, eapCertificate.ToString());
            // The path written is the source path on this computer, not the fixed name used for
            // the copy in the setup folder.
            writer.WriteElementString("eapCertificateFilePath" + keySuffix, eapCertificateFilePath);
            writer.WriteElementString("eapCertificatePassphrase" + keySuffix, eapCertificatePassphrase);
            writer.WriteElementString("eapPemOrDerKeyFilePath" + keySuffix, eapPemOrDerKeyFilePath);
            writer.WriteElementString("peapUsername" + keySuffix, peapUsername);
            // peapPassphrase arrives already encrypted from the caller.
            writer.WriteElementString("peapPassphrase" + keySuffix, peapPassphrase);
            writer.WriteElementString("caCertificateFilePath" + keySuffix, caCertificateFilePath);



            // The modes are strings and are written unchanged. The rates are ints written as
            // decimal text.
            writer.WriteElementString("rateLimitModeOutsideWindow" + keySuffix, rateLimitModeOutsideWindow.ToString());
            writer.WriteElementString("rateLimitRateOutsideWindow" + keySuffix, rateLimitRateOutsideWindow.ToString());
            writer.WriteElementString("rateLimitModeInWindow" + keySuffix, rateLimitModeInWindow.ToString());
            writer.WriteElementString("rateLimitRateInWindow" + keySuffix, rateLimitRateInWindow.ToString());
            writer.WriteElementString("rateLimitModeInitialDownloads" + keySuffix, rateLimitModeInitialDownloads.ToString());
            writer.WriteElementString("rateLimitRateInitialDownloads" + keySuffix, rateLimitRateInitialDownloads.ToString());
        }

        /// <summary>
        /// Works only on text boxes with a Text binding. GetBindingExpression returns null
        /// otherwise.
        /// </summary>
        private bool ValueIsValid(TextBox tb)
        {
            // UpdateSource pushes the current text through the binding, so its validation rules
            // set the error state now rather than on focus loss.
            tb.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            if (System.Windows.Controls.Validation.GetHasError(tb))
            {
                // Focus moves to the failing box so the user can see and correct it.
                tb.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Runs for both check and uncheck. It fires during InitializeComponent before the LWS
        /// labels exist, hence the null check. Turning the server off while LWS mode is chosen
        /// drops the unit back to standalone.
        /// </summary>
        private void cbEnableLWS_Checked(object sender, RoutedEventArgs e)
        {
            if (this.lblLWSAuthentication != null)
            {
                bool isChecked = cbEnableLWS.IsChecked.Value;
                // All five LWS controls follow the box together.
                lblLWSAuthentication.IsEnabled = isChecked;
                lblLWSUserName.IsEnabled = isChecked;
                txtBoxLWSUserName.IsEnabled = isChecked;
                lblLWSPassword.IsEnabled = isChecked;
                txtBoxLWSPassword.IsEnabled = isChecked;
                if (!isChecked)
                {
                    if (rbLWS.IsChecked.Value)
                    {
                        // The radio is switched first, and the warning then tells the user why the
                        // mode changed.
                        rbStandalone.IsChecked = true;
                        MessageBox.Show(BrightAuthorUtils.GetLocalizedString("StandaloneSelected"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
            }
        }

        /// <summary>
        /// Asks the user where each scheduled presentation's .bpf file is. Results are cached per
        /// group: a second call for the same group with paths already found returns true without
        /// asking again. Cancelling any locate dialog clears all found paths and returns false.
        /// </summary>
        private bool FindALROVIKContent()
        {
            if (_presentationPaths.Count > 0 && _alrovikContentGroup == GroupName)
                return true;

            // The cache key is set before any lookup. Cancelling clears the paths but not the key,
            // so the next call asks again because Count is 0.
            _alrovikContentGroup = GroupName;
            _presentationPaths.Clear();

            // This calls the network service for the chosen group's schedules.
            List<ScheduledSyncList> scheduledSyncLists = GetScheduledPresentations();
            if (scheduledSyncLists.Count == 0)
            {
                // With nothing scheduled, only Yes continues, with an empty set. No or Cancel stop
                // the setup.
                MessageBoxResult noContentResult = MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ScheduleNoContent"), BrightAuthorUtils.GetLocalizedString("ScheduleContent"), MessageBoxButton.YesNoCancel, MessageBoxImage.Information);
                // Yes falls through with an empty list, so the loop below is skipped and true is
                // returned.
                if (noContentResult != MessageBoxResult.Yes)
                {
                    return false;
                }
            }
            List<string> presentationsToLocate = new List<string>();
            Dictionary<string, object> presentationNameMap = new Dictionary<string, object>();
            // A presentation used by several schedules is queued only once.
            foreach (ScheduledSyncList sl in scheduledSyncLists)
            {
                string presentationName = sl.Name;
                if (!presentationsToLocate.Contains(presentationName))
                {
                    presentationsToLocate.Add(presentationName);
                    // Names are tracked without extension. The map stops a linked presentation
                    // from being queued twice.
                    presentationNameMap.Add(presentationName, null); // key becomes name, value will eventually be the full path of the .bpf
                }
            }
            int remaining = presentationsToLocate.Count;
            while (remaining > 0)
            {
                // lastIndex counts how many other presentations are still queued behind the one
                // being asked about.
                int lastIndex = remaining - 1;
                // The head of the queue is always the one asked about.
                string presentationToQuery = presentationsToLocate[0];

                LocatePresentationDlg lpDlg = new LocatePresentationDlg(presentationToQuery, lastIndex);
                lpDlg.Owner = this;
                bool? result = lpDlg.ShowDialog();
                if (result == true)
                {
                    // The located file is stored under the queued name, which has no extension.
                    _presentationPaths[presentationToQuery] = lpDlg.SelectedFile;

                    // Find the linked presentations so we can add them to the list we're looking for
                    Dictionary<string, string> linkedPresentations = new Dictionary<string, string>();
                    // linkedPresentations is filled with file names as keys. Its values are not
                    // used here.
                    Publisher.GetLinkedPresentations(lpDlg.SelectedFile, linkedPresentations, false);
                    foreach (KeyValuePair<string, string> kvp in linkedPresentations)
                    {
                        string presName = kvp.Key;
                        // Linked names come with a 4-character extension such as ".bpf", which is
                        // stripped to match the queued names.
                        if (presName.Length > 4)
                        {
                            presName = presName.Substring(0, presName.Length - 4); // remove extension
                        }
                        if (!presentationNameMap.ContainsKey(presName))
                        {
                            presentationsToLocate.Add(presName);
                            presentationNameMap.Add(presName, null);
                            // Each newly found link adds one to the count of presentations still
                            // waiting.
                            lastIndex++;
                        }
                    }
                    // Zero means nothing else was queued and no new links were found, so every
                    // presentation is located.
                    if (lastIndex == 0) // We're done
                        return true;

                    // For example, with two scheduled presentations where the first links one
                    // more, remaining is 2 and lastIndex goes from 1 to 2. The answered head is
                    // then removed, leaving 2 queued.
                    presentationsToLocate.RemoveAt(0);
                    remaining = presentationsToLocate.Count;

                    // When the user says the rest are in the same folder, each queued name found
                    // there as name + ".bpf" is taken without asking. Only the ones not found
                    // remain for later prompts.
                    if (lpDlg.UseSameFolder)
                    {
                        // If given a folder, anywhere between 1 - n of the remaining
                        //  presentations could be in that folder. For any presentations
                        //  not in the folder, prompt the user separately.
                        string presentationFolder = lpDlg.SelectedDirectory;

                        // index scans from the new head. The do-while runs at least once, and
                        // remaining is above 0 here because lastIndex was not 0.
                        int index = 0;
                        do
                        {
                            // Queued names have no extension, so ".bpf" is added before checking
                            // the folder.
                            string presentationName = presentationsToLocate[index] + ".bpf";
                            string path = System.IO.Path.Combine(presentationFolder, presentationName);
                            if (File.Exists(path))
                            {
                                _presentationPaths[presentationsToLocate[index]] = path;
                                // Removing at index without advancing it is what moves to the next
                                // name. Index only advances past names that were not found.
                                presentationsToLocate.RemoveAt(index);
                                remaining = presentationsToLocate.Count;
                            }
                            else
                            {
                                index++;
                            }
                            // Once every queued name has been found in the folder, no more prompts
                            // are needed.
                            if (remaining == 0) // We're done
                                return true;
                        } while (index < remaining);
                    }
                }
                else
                {
                    // Clearing the paths makes the next Create ask again from the start.
                    _presentationPaths.Clear();
                    return false;
                }
            }
            // Reached only when nothing was queued, as after answering Yes to the empty-schedule
            // prompt.
            return true;
        }

        /// <summary>
        /// Returns the chosen group's scheduled lists that are still active as of 24 hours ago, so
        /// an event that ended within the last day is still included.
        /// </summary>
        private List<ScheduledSyncList> GetScheduledPresentations()
        {
            ScheduledSyncList[] scheduledSyncLists = null;
            // Every group is fetched, and the first one whose name matches GroupName is kept.
            foreach (Group group in _networkMgr.BNMService.GetAllGroups(_networkMgr.BNMCredentials))
            {
                if (group.Name == GroupName)
                {
                    scheduledSyncLists = group.ScheduledSyncLists;
                    break;
                }
            }
            // Local time one day back, which ScheduledSyncListIsActive compares event ends
            // against.
            DateTime bsLocalTimeMinus1 = DateTime.Now.AddDays(-1);
            List<ScheduledSyncList> includedScheduledSyncLists = new List<ScheduledSyncList>();

            // A BrightWall group is not among the groups and has no scheduled lists here.
            if (scheduledSyncLists == null)
                return includedScheduledSyncLists;
            foreach (ScheduledSyncList scheduledSyncList in scheduledSyncLists)
            {
                if (ScheduledSyncListIsActive(bsLocalTimeMinus1, scheduledSyncList))
                {
                    includedScheduledSyncLists.Add(scheduledSyncList);
                }
            }
            return includedScheduledSyncLists;
        }

        /// <summary>
        /// The wait cursor is cleared while the publisher runs and restored afterwards, because the
        /// caller's try block expects it still set.
        /// </summary>
        private void CopyALROVIKContent(string destinationFolder)
        {
            Mouse.OverrideCursor = null;
            ALROVIKPublisher alrovikPublisher = ALROVIKPublisher.GetInstance();
            // The publisher receives every located path and the setup folder.
            alrovikPublisher.PublishPresentationsToALROVIKSetup(_presentationPaths, destinationFolder);
            Mouse.OverrideCursor = Cursors.Wait;
        }

        /// <summary>
        /// A one-off event counts as active unless its end (midnight of EventDate + StartTime
        /// minutes + Duration minutes) is before the given time. A recurring one counts unless its
        /// end date is before that day.
        /// </summary>
        private bool ScheduledSyncListIsActive(DateTime bsLocalTime, ScheduledSyncList scheduledSyncList)
        {
            // Entries marked all-day-every-day are always kept.
            if (scheduledSyncList.AllDayEveryDay)
                return true;
            
            if (!scheduledSyncList.Recurrence)
            {
                // For example, a StartTime of 600 and a Duration of 120 on day D end at D 12:00.
                // The entry is dropped only if that is earlier than the reference time.
                DateTime eventStart = new DateTime(scheduledSyncList.EventDate.Year, scheduledSyncList.EventDate.Month, scheduledSyncList.EventDate.Day, 0, 0, 0, DateTimeKind.Local);
                eventStart = eventStart.AddMinutes(scheduledSyncList.StartTime);
                DateTime eventEnd = eventStart.AddMinutes(scheduledSyncList.Duration);
                if (eventEnd < bsLocalTime)
                    return false;
            }
            else
            {
                if (scheduledSyncList.RecurrenceGoesForever)
                    return true;
                // Only the reference's date is compared, with strictly less-than, so a recurrence
                // whose end date is that same day is kept.
                if (scheduledSyncList.RecurrenceEndDate < bsLocalTime.Date)
                    return false;
            }

            return true;
        }

        private void rbLWS_Checked(object sender, RoutedEventArgs e)
        {
            // Choosing LWS mode turns the server on. The upload controls are then refreshed,
            // because LWS mode offers no uploads.
            if (rbLWS.IsChecked.Value)
            {
                EnableLWS = true;
            }
            // UpdateLoggingElements ignores its arguments, so nulls are passed.
            UpdateLoggingElements(null, null);
        }

        /// <summary>
        /// wired == true means wireless is off. The priority list then shows Wired first for
        /// display, but the stored priority values are left unchanged.
        /// </summary>
        private void UpdateWirelessUIElements(bool wired)
        {
            this.lblSSID.IsEnabled = !wired;
            this.lblPassphrase.IsEnabled = !wired;
            this.txtBoxSSID.IsEnabled = !wired;
            this.passwordBoxPassphrase.IsEnabled = !wired;
            this.txtBoxPassphrase.IsEnabled = !wired;
            this.cbShowWifiPassword.IsEnabled = !wired;
            // The priority buttons are disabled too, so the order cannot change while wireless is
            // off.
            this.btnP0MoveNetworkConnectionDown.IsEnabled = !wired;
            this.btnP1MoveNetworkConnectionUp.IsEnabled = !wired;
            if (wired)
            {
                tbNetworkConnectionPriority0.Text = BrightAuthorUtils.GetLocalizedString("Wired");
                tbNetworkConnectionPriority1.Text = BrightAuthorUtils.GetLocalizedString("Wireless");
            }
        }

        /// <summary>
        /// Also fires during InitializeComponent before every control exists, hence the null guard.
        /// Upload options apply only to network modes with some logging on. The handler box applies
        /// only to Simple mode with an upload option checked.
        /// </summary>
        private void UpdateLoggingElements(object sender, RoutedEventArgs e)
        {
            if (cbEnablePlaybackLogging == null || cbUploadAtSpecificTime == null)
            {
                return;
            }

            // Any one of the five logging boxes counts as logging being on.
            bool loggingEnabled = cbEnablePlaybackLogging.IsChecked.Value || cbEnableEventLogging.IsChecked.Value || cbEnableStateLogging.IsChecked.Value
                || cbEnableDiagnosticLogging.IsChecked.Value || cbEnableVariableLogging.IsChecked.Value;

            bool uploadOptions = (rbSimple.IsChecked.Value || rbBNM.IsChecked.Value);

            // For example, Simple mode with playback logging on and upload at boot checked enables
            // the handler box. Turning all logging off disables the upload options and the box.
            this.lblUploadLogs.IsEnabled = loggingEnabled && uploadOptions;
            this.cbUploadOnBoot.IsEnabled = loggingEnabled && uploadOptions;
            this.cbUploadAtSpecificTime.IsEnabled = loggingEnabled && uploadOptions;
            this.lblLogUploadTime.IsEnabled = loggingEnabled && uploadOptions;
            this.cbLogUploadTimeHour.IsEnabled = loggingEnabled && uploadOptions &&
                this.cbUploadAtSpecificTime.IsChecked.Value;
            this.cbLogUploadTimeMinute.IsEnabled = loggingEnabled && uploadOptions &&
                this.cbUploadAtSpecificTime.IsChecked.Value;

            bool uploadFilesToHandler = (cbUploadOnBoot.IsChecked.Value || cbUploadAtSpecificTime.IsChecked.Value);

            // & here is the non-short-circuit AND. With bool operands it gives the same result as
            // &&.
            this.lblSimpleNetworkingHandler.IsEnabled = loggingEnabled & rbSimple.IsChecked.Value && uploadFilesToHandler;
            this.txtBoxSimpleNetworkingHandler.IsEnabled = loggingEnabled & rbSimple.IsChecked.Value && uploadFilesToHandler;
        }
        
        /// <summary>
        /// Produces "A" + 32 hex digits of salt + hex of the ciphertext. For example, a 16-byte
        /// salt and one 16-byte AES block give 1 + 32 + 32 = 65 characters. An empty input returns
        /// an empty string with no salt. Any exception while encrypting returns null, not an empty
        /// string.
        /// </summary>
        public static string EncryptPassphrase(string passphrase)
        {
            if (passphrase != string.Empty)
            {
                // generate 16 bytes of randomness -> salt
                byte[] salt = new byte[16];
                using (RandomNumberGenerator randomNumberGenerator = RandomNumberGenerator.Create())
                {
                    // A fresh random salt on every call means the same passphrase encrypts to a
                    // different string each time. Compare stored values by decrypting, not as
                    // strings.
                    randomNumberGenerator.GetBytes(salt); // 128 bits of randomness in the salt
                }

                // generate key and iv ONLY depending on salt
                byte[] Key = null;
                byte[] IV = null;
                // The salt used here is the one written into the output, which is all decryption
                // needs to rebuild the key and IV.
                ProcessSalt(salt, out Key, out IV);

                // encrypt password using key, iv
                string saltToWrite;
                string passwordToWrite;
                string obfuscatedPassword;
                try
                {
                    // BitConverter gives "0A-FF-..."; removing the dashes leaves two uppercase hex
                    // digits per byte. StringToByteArray reads that back.
                    saltToWrite = BitConverter.ToString(salt).Replace("-", string.Empty);
                    passwordToWrite = BitConverter.ToString(EncryptStringToBytes_AES(passphrase, Key, IV)).Replace("-", string.Empty);

                    obfuscatedPassword = "A" + saltToWrite + passwordToWrite;
                }
                catch
                {
                    // Callers receive null in this case.
                    obfuscatedPassword = null;
                }

                return obfuscatedPassword;
            }
            else
                return string.Empty;
        }

        /// <summary>
        /// Encrypts the UTF-8 text of plainText with AES (Rijndael, default CBC and PKCS7 padding).
        /// An empty or null input throws, which is why EncryptPassphrase screens out empty strings
        /// first.
        /// </summary>
        private static byte[] EncryptStringToBytes_AES(string plainText, byte[] Key, byte[] IV)
        {
            // Check arguments.
            if (plainText == null || plainText.Length <= 0)
                throw new ArgumentNullException("plainText");
            if (Key == null || Key.Length == 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length == 0)
                throw new ArgumentNullException("Key");

            MemoryStream msEncrypt = null;
            System.Security.Cryptography.CryptoStream csEncrypt = null;
            StreamWriter swEncrypt = null;
            // RijndaelManaged defaults to a 128-bit block, so with the 32-byte key from
            // ProcessSalt this is AES-256.
            System.Security.Cryptography.RijndaelManaged aesAlg = null;
            try
            {
                // Create an RijndaelManaged object
                // with the specified key and IV.
                aesAlg = new System.Security.Cryptography.RijndaelManaged();
                aesAlg.Key = Key;
                aesAlg.IV = IV;

                // Create an encryptor to perform the stream transform.
                System.Security.Cryptography.ICryptoTransform encryptor = aesAlg.CreateEncryptor(aesAlg.Key, aesAlg.IV);

                // Create the streams used for encryption.
                msEncrypt = new MemoryStream();
                csEncrypt = new System.Security.Cryptography.CryptoStream(msEncrypt, encryptor, System.Security.Cryptography.CryptoStreamMode.Write);
                // StreamWriter encodes as UTF-8 without a byte order mark by default, so the
                // plaintext bytes are plain UTF-8.
                swEncrypt = new StreamWriter(csEncrypt);

                //Write all data to the stream.
                swEncrypt.Write(plainText);
            }
            finally
            {
                // Clean things up.

                // Close the streams.
                if (swEncrypt != null)
                {
                    // Closing the writer first flushes it and lets the CryptoStream write the
                    // final padded block. Reading msEncrypt before this would lose the last block.
                    swEncrypt.Close();
                }
                if (csEncrypt != null)
                {
                    csEncrypt.Close();
                }
                if (msEncrypt != null)
                {
                    msEncrypt.Close();
                }

                // Clear the RijndaelManaged object.
                if (aesAlg != null)
                {
                    // Clear releases the algorithm's key material. The returned bytes come from
                    // msEncrypt, whose ToArray still works after Close.
                    aesAlg.Clear();
                }
            }

            // Return the encrypted bytes from the memory stream.
            return msEncrypt.ToArray();
        }

        /// <summary>
        /// The reverse of EncryptPassphrase. Anything shorter than 33 characters ("A" plus 32 salt
        /// digits) or not starting with "A" yields an empty string. This lets blank or old-style
        /// stored values load as an empty passphrase.
        /// </summary>
        public static string DecryptStringFromObfuscatedPassphrase(string obfuscatedPassphrase)
        {
            // only check the first character, to ensure we're using an A style password
            if (obfuscatedPassphrase.Length < 33)
                return string.Empty;

            if (obfuscatedPassphrase.Substring(0, 1) != "A")
                return string.Empty;

            // treat the first 32 bytes after "A" as the salt
            byte[] salt = StringToByteArray(obfuscatedPassphrase.Substring(1, 32));

            // generate key and iv ONLY depending on salt
            byte[] Key = null;
            byte[] IV  = null;
            // 32 hex digits give exactly the 16 bytes ProcessSalt requires. With exactly 33
            // characters the remainder is empty, and the decrypt step throws
            // ArgumentNullException.
            ProcessSalt(salt, out Key, out IV);

            // decrypt the remainder of the string using Key and IV
            string obfuscatedPassword = DecryptStringFromBytes_AES(StringToByteArray(obfuscatedPassphrase.Substring(33)), Key, IV);

            return obfuscatedPassword;
        }

        /// <summary>
        /// Returns the decrypted text. A wrong key or corrupt data makes the read throw a
        /// CryptographicException to the caller.
        /// </summary>
        private static string DecryptStringFromBytes_AES(byte[] cipherText, byte[] Key, byte[] IV)
        {
            // Check arguments.
            if (cipherText == null || cipherText.Length == 0)
                throw new ArgumentNullException("cipherText");
            if (Key == null || Key.Length == 0)
                throw new ArgumentNullException("Key");
            if (IV == null || IV.Length == 0)
                throw new ArgumentNullException("Key");

            // Declare the streams used
            // to decrypt to a string.
            System.IO.MemoryStream msDecrypt = null;
            System.Security.Cryptography.CryptoStream csDecrypt = null;
            System.IO.StreamReader srDecrypt = null;

            string plainText = null;

            // Declare the RijndaelManaged object
            // used to decrypt the data.
            System.Security.Cryptography.RijndaelManaged aesAlg = null;

            try
            {
                // Create an RijndaelManaged object
                // with the specified key and IV.
                aesAlg = new System.Security.Cryptography.RijndaelManaged();
                aesAlg.Key = Key;
                aesAlg.IV = IV;

                // Create a decrytor to perform the stream transform.
                System.Security.Cryptography.ICryptoTransform decryptor = aesAlg.CreateDecryptor(aesAlg.Key, aesAlg.IV);

                // Create the streams used for decryption.                
                msDecrypt = new MemoryStream(cipherText);
                // In read mode, bytes are decrypted as the reader pulls them, and the padding is
                // checked at the end of the stream.
                csDecrypt = new CryptoStream(msDecrypt, decryptor, CryptoStreamMode.Read);
                // StreamReader reads UTF-8 by default, matching the writer used for encryption.
                srDecrypt = new StreamReader(csDecrypt);

                // Read the decrypted bytes from the decrypting stream
                // and place them in a string.
                plainText = srDecrypt.ReadToEnd();
            }
            finally
            {
                // Clean things up.

                // Close the streams.
                if (srDecrypt != null)
                {
                    // Closing the reader also closes the streams under it, so the further Close
                    // calls have no extra effect.
                    srDecrypt.Close();
                }
                if (csDecrypt != null)
                {
                    csDecrypt.Close();
                }
                if (msDecrypt != null)
                {
                    msDecrypt.Close();
                }

                // Clear the RijndaelManaged object.
                if (aesAlg != null)
                {
                    aesAlg.Clear();
                }
            }

            return plainText;

        }

        /// <summary>
        /// Derives the AES key and IV from the salt alone. The 16 salt bytes are joined with the 64
        /// bytes of shared_secret into 80 bytes, and that block is hashed with SHA-384 to get 48
        /// bytes. Bytes 0–31 become the 256-bit key and bytes 32–47 the 16-byte IV. The same salt
        /// always gives the same key and IV, so decryption needs only the salt stored in the
        /// string.
        /// </summary>
        private static void ProcessSalt(byte[] salt, out byte[] key, out byte[] iv)
        {
            // This function always expects a 128 bit salt
            //  Make a 80 byte save out of shared secret, and the 16 byte salt
            //  SHA-384 it, and generate key and IV.  No modulo bias is possible in the IV
            //   since we're concatenating anyway.  And excess entropy is just discarded -- no modulo bias there.

            byte[] SaveToSHA = new byte[80]; // 80 byte, adapt shared secret from above.
            // Salt goes first, in bytes 0–15. The caller must pass exactly 16 bytes, or this loop
            // reads past the end.
            for (int i = 0; i < 16; i++)
            {
                SaveToSHA[i] = salt[i];
            }

            // The secret fills bytes 16–79. Any change to shared_secret or to this layout makes
            // every stored passphrase undecryptable.
            for (int i = 0; i < 64; i++)
            {
                SaveToSHA[i + 16] = shared_secret[i];
            }

            System.Security.Cryptography.SHA384Managed sha = new System.Security.Cryptography.SHA384Managed();
            sha.ComputeHash(SaveToSHA);

            // Hash holds the result of the last ComputeHash call.
            byte[] result = sha.Hash;

            // A 48-byte hash is split with no overlap: 32 bytes of key, then 16 bytes of IV.
            key = new byte[32];

            for (int i = 0; i < 32; i++)
            {
                key[i] = result[i];
            }

            iv = new byte[16];

            for (int i = 32; i < 48; i++)
            {
                iv[i - 32] = result[i];
            }

        }

        /// <summary>
        /// Turns pairs of hex digits into bytes, for example "0AFF" → { 0x0A, 0xFF }. The input is
        /// expected to have an even length.
        /// </summary>
        private static byte[] StringToByteArray(string hex) // added to deal with storing randomly generated salt as hex
        {
            int hexLen = hex.Length;
            byte[] ret = new byte[hexLen / 2];
            for (int i = 0; i < hexLen; i += 2)
            {
                // Convert.ToByte with base 16 accepts upper- or lower-case digits, and throws on
                // any other character.
                ret[i / 2] = Convert.ToByte(hex.Substring(i, 2), 16);
            }

            return ret;
        }

        /// <summary>
        /// Left and Top are computed from the window sizes only. The window is centred over an area
        /// of the main window's size, or pinned to 0 when it is wider or taller than the work area.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            Window parent = App.Current.MainWindow;

            if (this.ActualWidth <= parent.ActualWidth)
            {
                // For example, a parent 1200 wide and a dialog 800 wide give Left 200.
                this.Left = (parent.ActualWidth - this.ActualWidth) / 2;
            }
            else if (this.ActualWidth >= SystemParameters.WorkArea.Width)
            {
                this.Left = 0;
            }
            else
            {
                this.Left = (SystemParameters.WorkArea.Width - this.ActualWidth) / 2;
            }

            if (this.ActualHeight <= parent.ActualHeight)
            {
                // The vertical position follows the same three cases as the horizontal one.
                this.Top = (parent.ActualHeight - this.ActualHeight) / 2;
            }
            else if (this.ActualHeight >= SystemParameters.WorkArea.Height)
            {
                this.Top = 0;
            }
            else
            {
                this.Top = (SystemParameters.WorkArea.Height - this.ActualHeight) / 2;
            }
        }

        /// <summary>
        /// The firmware settings are replaced only on OK. " **" on the button marks that some model
        /// has a firmware source other than "none".
        /// </summary>
        private void btnSpecifyFirmwareUpdate_Click(object sender, RoutedEventArgs e)
        {
            // The firmware dialog receives the current objects and update type, and hands back its
            // own objects through properties.
            SpecifyFirmwareUpdateDlg dlg = new SpecifyFirmwareUpdateDlg(false, false, false, _firmwareUpdateType, _raptorPublishFirmware, _cobraPublishFirmware, 
                _pumaPublishFirmware, _paganiPublishFirmware, _panteraPublishFirmware, _impalaPublishFirmware, _malibuPublishFirmware, 
                _pantherPublishFirmware, _cheetahPublishFirmware, _tigerPublishFirmware, _bobcatPublishFirmware, _lynxPublishFirmware, null, null);
            dlg.Owner = this;
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                // On OK the update type and all twelve model objects are replaced together.
                _firmwareUpdateType = dlg.FirmwareUpdateType;

                _cobraPublishFirmware = dlg.CobraPublishFirmware;
                _raptorPublishFirmware = dlg.RaptorPublishFirmware;
                _pumaPublishFirmware = dlg.PumaPublishFirmware;
                _paganiPublishFirmware = dlg.PaganiPublishFirmware;
                _panteraPublishFirmware = dlg.PanteraPublishFirmware;
                _impalaPublishFirmware = dlg.ImpalaPublishFirmware;
                _malibuPublishFirmware = dlg.MalibuPublishFirmware;
                _pantherPublishFirmware = dlg.PantherPublishFirmware;
                _cheetahPublishFirmware = dlg.CheetahPublishFirmware;
                _tigerPublishFirmware = dlg.TigerPublishFirmware;
                _bobcatPublishFirmware = dlg.BobcatPublishFirmware;
                _lynxPublishFirmware = dlg.LynxPublishFirmware;

                string updateSelected = string.Empty;
                // The marker is recomputed on each OK, so setting every model back to "none"
                // removes it.
                if (_raptorPublishFirmware.FirmwareUpdateSource != "none" || _cobraPublishFirmware.FirmwareUpdateSource != "none" ||
                    _pumaPublishFirmware.FirmwareUpdateSource != "none" || _paganiPublishFirmware.FirmwareUpdateSource != "none" || 
                    _panteraPublishFirmware.FirmwareUpdateSource != "none" || _impalaPublishFirmware.FirmwareUpdateSource != "none" || 
                    _malibuPublishFirmware.FirmwareUpdateSource != "none" || _pantherPublishFirmware.FirmwareUpdateSource != "none" || 
                    _cheetahPublishFirmware.FirmwareUpdateSource != "none" || _tigerPublishFirmware.FirmwareUpdateSource != "none" || 
                    _bobcatPublishFirmware.FirmwareUpdateSource != "none" || _lynxPublishFirmware.FirmwareUpdateSource != "none")
                {
                    updateSelected = " **";
                }
                btnSpecifyFirmwareUpdate.Content = BrightAuthorUtils.GetLocalizedString("SpecifyFirmwareDlgSpecifyFWUpdate") + updateSelected;
            }
        }

        private void cbEnableWireless_Checked(object sender, RoutedEventArgs e)
        {
            // Checking the box enables the wireless controls and the priority buttons.
            UpdateWirelessUIElements(false);
        }

        private void cbEnableWireless_Unchecked(object sender, RoutedEventArgs e)
        {
            UpdateWirelessUIElements(true);
        }

        /// <summary>
        /// Both priority buttons swap the same two slots, since there are only two.
        /// </summary>
        private void btnP0MoveNetworkConnectionDown_Click(object sender, RoutedEventArgs e)
        {
            // Swapping through the setters also updates both labels.
            string tmpString = NetworkConnectionPriority0;
            NetworkConnectionPriority0 = NetworkConnectionPriority1;
            NetworkConnectionPriority1 = tmpString;
        }

        private void btnP1MoveNetworkConnectionUp_Click(object sender, RoutedEventArgs e)
        {
            string tmpString = NetworkConnectionPriority0;
            NetworkConnectionPriority0 = NetworkConnectionPriority1;
            NetworkConnectionPriority1 = tmpString;
        }

        /// <summary>
        /// Passes current settings into the advanced dialog and copies them back only on OK. Health
        /// restrictions apply only to ALROVIK mode, and content restrictions only to ALROVIK and Simple
        /// modes.
        /// </summary>
        private void btnAdvancedNetworkSetup_Click(object sender, RoutedEventArgs e)
        {
            // Every mode except standalone counts here, including local file networking.
            bool isUsingALROVIK = rbStandalone.IsChecked.Value ? false : true;
            bool supportsContentRestrictions = rbSimple.IsChecked.Value || rbBNM.IsChecked.Value;
            bool supportsHealthRestrictions = rbBNM.IsChecked.Value;
            AdvancedNetworkSetupDlg dlg = new AdvancedNetworkSetupDlg(true, supportsContentRestrictions, supportsHealthRestrictions, UseWireless, supportsContentRestrictions, true);
            dlg.Owner = this;

            if (!isUsingALROVIK)
            {
                // Standalone hides the health and log upload data types, and Simple hides health
                // only.
                dlg.SetHealthDataTypeVisibility(false);
                dlg.SetLogsDataTypeVisibility(false);
            }
            else if (rbSimple.IsChecked.Value)
            {
                dlg.SetHealthDataTypeVisibility(false);
            }

            dlg.ContentDataTypeEnabledWired = _contentDataTypeEnabledWired;
            dlg.TextFeedsDataTypeEnabledWired = _textFeedsDataTypeEnabledWired;
            dlg.HealthDataTypeEnabledWired = _healthDataTypeEnabledWired;
            dlg.MediaFeedsDataTypeEnabledWired = _mediaFeedsDataTypeEnabledWired;
            dlg.LogUploadsDataTypeEnabledWired = _logUploadsDataTypeEnabledWired;

            dlg.ContentDataTypeEnabledWireless = _contentDataTypeEnabledWireless;
            dlg.TextFeedsDataTypeEnabledWireless = _textFeedsDataTypeEnabledWireless;
            dlg.HealthDataTypeEnabledWireless = _healthDataTypeEnabledWireless;
            dlg.MediaFeedsDataTypeEnabledWireless = _mediaFeedsDataTypeEnabledWireless;
            dlg.LogUploadsDataTypeEnabledWireless = _logUploadsDataTypeEnabledWireless;
            // Called after the ten data type flags are set, and before the address and
            // authentication values.
            dlg.UpdateDataTypesEnabled();

            dlg.UseDHCPWired                          = _useDHCPWired;
            dlg.StaticIPAddressWired                  = _staticIPAddressWired;
            dlg.SubnetMaskWired                       = _subnetMaskWired;
            dlg.GatewayWired                          = _gatewayWired;
            dlg.DNS1Wired                             = _dns1Wired;
            dlg.DNS2Wired                             = _dns2Wired;
            dlg.DNS3Wired                             = _dns3Wired;

            dlg.EnableWPAEnterpriseAuthenticationWired = _enableWPAEnterpriseAuthenticationWired;
            dlg.WPAEnterpriseVariantWired              = _wpaEnterpriseVariantWired;
            dlg.EapCertificateWired                    = _eapCertificateWired;
            dlg.EapCertificateFilePathWired            = _eapCertificateFilePathWired;
            dlg.EapCertificatePassphraseWired          = _eapCertifictaePassphraseWired;
            dlg.EapPemOrDerKeyFilePathWired            = _eapPemOrDerKeyFilePathWired;
            dlg.PeapUsernameWired                      = _peapUsernameWired;
            dlg.PeapPassphraseWired                    = _peapPassphraseWired;
            dlg.CaCertificateFilePathWired             = _caCertificateFilePathWired;

            dlg.EnableWPAEnterpriseAuthenticationWireless = _enableWPAEnterpriseAuthenticationWireless;
            dlg.WPAEnterpriseVariantWireless              = _wpaEnterpriseVariantWireless;
            dlg.EapCertificateWireless                    = _eapCertificateWireless;
            dlg.EapCertificateFilePathWireless            = _eapCertificateFilePathWireless;
            dlg.EapCertificatePassphraseWireless          = _eapCertifictaePassphraseWireless;
            dlg.EapPemOrDerKeyFilePathWireless            = _eapPemOrDerKeyFilePathWireless;
            dlg.PeapUsernameWireless                      = _peapUsernameWireless;
            dlg.PeapPassphraseWireless                    = _peapPassphraseWireless;
            dlg.CaCertificateFilePathWireless             = _caCertificateFilePathWireless;

            dlg.UseDHCPWireless                       = _useDHCPWireless;
            dlg.StaticIPAddressWireless               = _staticIPAddressWireless;
            dlg.SubnetMaskWireless                    = _subnetMaskWireless;
            dlg.GatewayWireless                       = _gatewayWireless;
            dlg.DNS1Wireless                          = _dns1Wireless;
            dlg.DNS2Wireless                          = _dns2Wireless;
            dlg.DNS3Wireless                          = _dns3Wireless;

            dlg.RateLimitModeOutsideWindowWired       = _rateLimitModeOutsideWindowWired;
            dlg.RateLimitRateOutsideWindowWired       = _rateLimitRateOutsideWindowWired;
            dlg.RateLimitModeInWindowWired            = _rateLimitModeInWindowWired;
            dlg.RateLimitRateInWindowWired            = _rateLimitRateInWindowWired;
            dlg.RateLimitModeInitialDownloadsWired    = _rateLimitModeInitialDownloadsWired;
            dlg.RateLimitRateInitialDownloadsWired    = _rateLimitRateInitialDownloadsWired;

            dlg.RateLimitModeOutsideWindowWireless    = _rateLimitModeOutsideWindowWireless;
            dlg.RateLimitRateOutsideWindowWireless    = _rateLimitRateOutsideWindowWireless;
            dlg.RateLimitModeInWindowWireless         = _rateLimitModeInWindowWireless;
            dlg.RateLimitRateInWindowWireless         = _rateLimitRateInWindowWireless;
            dlg.RateLimitModeInitialDownloadsWireless = _rateLimitModeInitialDownloadsWireless;
            dlg.RateLimitRateInitialDownloadsWireless = _rateLimitRateInitialDownloadsWireless;

            // Each network mode passes its own range copy, and the local modes pass none.
            if (supportsContentRestrictions && rbBNM.IsChecked.Value)
            {
                dlg.ContentDownloadsRestricted = _contentDownloadsRestricted;
                dlg.ContentDownloadRangeStart = _contentDownloadRangeStart;
                dlg.ContentDownloadRangeEnd = _contentDownloadRangeEnd;
            }
            else if (rbSimple.IsChecked.Value)
            {
                dlg.ContentDownloadsRestricted = _contentDownloadsRestrictedSimple;
                dlg.ContentDownloadRangeStart = _contentDownloadRangeStartSimple;
                dlg.ContentDownloadRangeEnd = _contentDownloadRangeEndSimple;
            }

            // The health window is passed in every mode, though only rbBNM mode reads it back.
            dlg.HeartbeatsRestricted = _heartbeatsRestricted;
            dlg.UploadHealthRangeStart = _uploadHealthRangeStart;
            dlg.UploadHealthRangeEnd = _uploadHealthRangeEnd;
            dlg.SpecifyHostname = this.SpecifyHostname;
            dlg.Hostname = this.Hostname;
            dlg.UseProxy = this.UseProxy;
            dlg.ProxyAddress = this.ProxyAddress;
            dlg.ProxyPort = this.ProxyPort;
            dlg.NetworkHosts = NetworkHosts;
            dlg.NetworkDiagnosticsEnabled = NetworkDiagnosticsEnabled;
            dlg.TestEthernetEnabled = TestEthernetEnabled;
            // The wireless test shows as off whenever wireless itself is off.
            dlg.TestWirelessEnabled = TestWirelessEnabled && UseWireless;
            dlg.TestInternetEnabled = TestInternetEnabled;
            
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                _contentDataTypeEnabledWired = dlg.ContentDataTypeEnabledWired;
                _textFeedsDataTypeEnabledWired = dlg.TextFeedsDataTypeEnabledWired;
                _healthDataTypeEnabledWired = dlg.HealthDataTypeEnabledWired;
                _mediaFeedsDataTypeEnabledWired = dlg.MediaFeedsDataTypeEnabledWired;
                _logUploadsDataTypeEnabledWired = dlg.LogUploadsDataTypeEnabledWired;

                _contentDataTypeEnabledWireless = dlg.ContentDataTypeEnabledWireless;
                _textFeedsDataTypeEnabledWireless = dlg.TextFeedsDataTypeEnabledWireless;
                _healthDataTypeEnabledWireless = dlg.HealthDataTypeEnabledWireless;
                _mediaFeedsDataTypeEnabledWireless = dlg.MediaFeedsDataTypeEnabledWireless;
                _logUploadsDataTypeEnabledWireless = dlg.LogUploadsDataTypeEnabledWireless;

                _useDHCPWired                          = dlg.UseDHCPWired;
                _staticIPAddressWired                  = dlg.StaticIPAddressWired;
                _subnetMaskWired                       = dlg.SubnetMaskWired;
                _gatewayWired                          = dlg.GatewayWired;
                _dns1Wired                             = dlg.DNS1Wired;
                _dns2Wired                             = dlg.DNS2Wired;
                _dns3Wired                             = dlg.DNS3Wired;

                _enableWPAEnterpriseAuthenticationWired = dlg.EnableWPAEnterpriseAuthenticationWired;
                _wpaEnterpriseVariantWired              = dlg.WPAEnterpriseVariantWired;
                _eapCertificateWired                    = dlg.EapCertificateWired;
                _eapCertificateFilePathWired            = dlg.EapCertificateFilePathWired;
                _eapCertifictaePassphraseWired          = dlg.EapCertificatePassphraseWired;
                _eapPemOrDerKeyFilePathWired            = dlg.EapPemOrDerKeyFilePathWired;
                _peapUsernameWired                      = dlg.PeapUsernameWired;
                _peapPassphraseWired                    = dlg.PeapPassphraseWired;
                _caCertificateFilePathWired             = dlg.CaCertificateFilePathWired;

                _enableWPAEnterpriseAuthenticationWireless = dlg.EnableWPAEnterpriseAuthenticationWireless;
                _wpaEnterpriseVariantWireless              = dlg.WPAEnterpriseVariantWireless;
                _eapCertificateWireless                    = dlg.EapCertificateWireless;
                _eapCertificateFilePathWireless            = dlg.EapCertificateFilePathWireless;
                _eapCertifictaePassphraseWireless          = dlg.EapCertificatePassphraseWireless;
                _eapPemOrDerKeyFilePathWireless            = dlg.EapPemOrDerKeyFilePathWireless;
                _peapUsernameWireless                      = dlg.PeapUsernameWireless;
                _peapPassphraseWireless                    = dlg.PeapPassphraseWireless;
                _caCertificateFilePathWireless             = dlg.CaCertificateFilePathWireless;

                _useDHCPWireless                       = dlg.UseDHCPWireless;
                _staticIPAddressWireless               = dlg.StaticIPAddressWireless;
                _subnetMaskWireless                    = dlg.SubnetMaskWireless;
                _gatewayWireless                       = dlg.GatewayWireless;
                _dns1Wireless                          = dlg.DNS1Wireless;
                _dns2Wireless                          = dlg.DNS2Wireless;
                _dns3Wireless                          = dlg.DNS3Wireless;

                _rateLimitModeOutsideWindowWired       = dlg.RateLimitModeOutsideWindowWired;
                _rateLimitRateOutsideWindowWired       = dlg.RateLimitRateOutsideWindowWired;
                _rateLimitModeInWindowWired            = dlg.RateLimitModeInWindowWired;
                _rateLimitRateInWindowWired            = dlg.RateLimitRateInWindowWired;
                _rateLimitModeInitialDownloadsWired    = dlg.RateLimitModeInitialDownloadsWired;
                _rateLimitRateInitialDownloadsWired    = dlg.RateLimitRateInitialDownloadsWired;

                _rateLimitModeOutsideWindowWireless    = dlg.RateLimitModeOutsideWindowWireless;
                _rateLimitRateOutsideWindowWireless    = dlg.RateLimitRateOutsideWindowWireless;
                _rateLimitModeInWindowWireless         = dlg.RateLimitModeInWindowWireless;
                _rateLimitRateInWindowWireless         = dlg.RateLimitRateInWindowWireless;
                _rateLimitModeInitialDownloadsWireless = dlg.RateLimitModeInitialDownloadsWireless;
                _rateLimitRateInitialDownloadsWireless = dlg.RateLimitRateInitialDownloadsWireless;

                // Range strings are rebuilt on OK and left empty when unrestricted. WriteSyncSpec
                // treats an empty start as unrestricted.
                if (rbBNM.IsChecked.Value)
                {
                    _contentDownloadsRestricted = dlg.ContentDownloadsRestricted;
                    _contentDownloadRangeStart = dlg.ContentDownloadRangeStart;
                    _contentDownloadRangeEnd = dlg.ContentDownloadRangeEnd;
                    _contentDownloadStartOfRange = string.Empty;
                    _contentDownloadRangeLength = string.Empty;
                    if (_contentDownloadsRestricted)
                    {
                        // GetContentDownloadRange fills the two strings from the dialog's clock
                        // positions.
                        dlg.GetContentDownloadRange(ref _contentDownloadStartOfRange, ref _contentDownloadRangeLength);
                    }

                    _heartbeatsRestricted = dlg.HeartbeatsRestricted;
                    _uploadHealthRangeStart = dlg.UploadHealthRangeStart;
                    _uploadHealthRangeEnd = dlg.UploadHealthRangeEnd;
                    _uploadHealthStartOfRange = string.Empty;
                    _uploadHealthRangeLength = string.Empty;

                    if (_heartbeatsRestricted)
                    {
                        dlg.GetHealthUpdateRange(ref _uploadHealthStartOfRange, ref _uploadHealthRangeLength);
                    }

                    // Copy-content is read back only in rbBNM mode.
                    _alrovikCopyContent = dlg.ALROVIKCopyContent;
                }
                else if (rbSimple.IsChecked.Value)
                {
                    _contentDownloadsRestrictedSimple = dlg.ContentDownloadsRestricted;
                    _contentDownloadRangeStartSimple = dlg.ContentDownloadRangeStart;
                    _contentDownloadRangeEndSimple = dlg.ContentDownloadRangeEnd;
                    _contentDownloadStartOfRangeSimple = string.Empty;
                    _contentDownloadRangeLengthSimple = string.Empty;
                    if (_contentDownloadsRestrictedSimple)
                        dlg.GetContentDownloadRange(ref _contentDownloadStartOfRangeSimple, ref _contentDownloadRangeLengthSimple);
                }

                // These values apply in every mode.
                SpecifyHostname = dlg.SpecifyHostname;
                Hostname = dlg.Hostname;
                UseProxy = dlg.UseProxy;
                ProxyAddress = dlg.ProxyAddress;
                ProxyPort = dlg.ProxyPort;
                NetworkHosts = dlg.NetworkHosts;
                NetworkDiagnosticsEnabled = dlg.NetworkDiagnosticsEnabled;
                TestEthernetEnabled = dlg.TestEthernetEnabled;
                TestWirelessEnabled = dlg.TestWirelessEnabled;
                TestInternetEnabled = dlg.TestInternetEnabled;
            }
        }

        private void Window_ContentRendered(object sender, EventArgs e)
        {
            // Shown after the dialog first renders, and owned by it, so it appears above it.
            if (UserPreferences.DisplayMinimumFWVersionWarning)
            {
                MinimumCompatibleFWDlg dlg = new MinimumCompatibleFWDlg();
                dlg.Owner = this;
                bool? result = dlg.ShowDialog();
                if (result == true)
                {
                    // The preference changes only when the warning dialog returns OK.
                    UserPreferences.DisplayMinimumFWVersionWarning = dlg.AlwaysShowMessage;
                }
            }
        }

        private void btnBrowseForRFChannelScanFile_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            // XML files are offered first, with all files as the alternative.
            dlg.Filter = "RF Channel Scan Files (*.xml)|*.xml|All files (*.*)|*.*";
            dlg.InitialDirectory = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.RFChannelScan);
            if(dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The chosen folder is remembered for the next browse.
                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.RFChannelScan, Path.GetDirectoryName(dlg.FileName));
                this.txtBoxRFChannelScanFile.Text = dlg.FileName;
            }

        }

        /// <summary>
        /// Network modes, local file networking and any logging all write to the card, so each of
        /// them needs a writable file system.
        /// </summary>
        private bool ReadWriteFileSystemRequired()
        {
            // note that all downloads require the file system
            return (rbBNM.IsChecked.Value || rbSimple.IsChecked.Value || this.rbLWS.IsChecked.Value ||
                this.PlaybackLoggingEnabled || this.EventLoggingEnabled || this.StateLoggingEnabled || this.DiagnosticLoggingEnabled || this.VariableLoggingEnabled);
        }

        /// <summary>
        /// Expects 8 hex digits AARRGGBB. Alpha is skipped and always shown opaque, for example
        /// "FF336699" → R 0x33, G 0x66, B 0x99.
        /// </summary>
        private void SetIdleColor()
        {
            byte r, g, b;

            // Byte.Parse throws on non-hex characters, and Substring throws on a string shorter
            // than 8.
            r = Byte.Parse(_idleScreenColor.Substring(2, 2), NumberStyles.AllowHexSpecifier);
            g = Byte.Parse(_idleScreenColor.Substring(4, 2), NumberStyles.AllowHexSpecifier);
            b = Byte.Parse(_idleScreenColor.Substring(6, 2), NumberStyles.AllowHexSpecifier);

            System.Windows.Media.SolidColorBrush brush = new System.Windows.Media.SolidColorBrush();
            brush.Color = System.Windows.Media.Color.FromArgb(0xff, r, g, b);
            this.txtBoxIdleScreenColor.Background = brush;
        }

        public string IdleScreenColor
        {
            get
            {
                return _idleScreenColor;
            }
            set
            {
                _idleScreenColor = value;
                this.SetIdleColor();
            }
        }

        private void btnChooseIdleColor_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.ColorDialog dialog = new System.Windows.Forms.ColorDialog();

            // Hex parsing keeps the top bit, so "FF…" becomes a negative int that FromArgb takes
            // as full alpha.
            int argb = System.Int32.Parse(_idleScreenColor, System.Globalization.NumberStyles.AllowHexSpecifier);
            System.Drawing.Color c = System.Drawing.Color.FromArgb(argb);
            dialog.Color = c;
            // The custom colours are shared through preferences and saved back on OK.
            dialog.CustomColors = UserPreferences.CustomColors;
            if ((dialog.ShowDialog() == System.Windows.Forms.DialogResult.OK))
            {
                UserPreferences.CustomColors = dialog.CustomColors;

                int selectedArgb = dialog.Color.ToArgb();
                // A colour chosen in the dialog has alpha 255, so "X" gives the full 8 digits that
                // SetIdleColor expects.
                string argbInHex = selectedArgb.ToString("X");
                // Set directly here, and SetIdleColor is then called to repaint the box.
                _idleScreenColor = argbInHex;
                this.SetIdleColor();
            }
        }

        /// <summary>
        /// Disabling the snapshot box also unchecks it, so a hidden option is never written as on.
        /// </summary>
        private void cbEnableRemoteSnapshot_IsEnabledChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            if (!cbEnableRemoteSnapshot.IsEnabled)
            {
                cbEnableRemoteSnapshot.IsChecked = false;
            }
        }

        private bool BrightWallGroupSelected
        {
            get
            {
                return rbBrightWallGroup.IsChecked.Value;
            }
            set
            {
                rbBrightWallGroup.IsChecked = value;
            }
        }

        private string BrightWallName
        {
            get
            {
                int iSelectedBrightWall = cbBrightWalls.SelectedIndex;
                if (iSelectedBrightWall < 0)
                    return string.Empty;
                // Indexes _brightWalls directly. The ComboBox shows that same collection, so the
                // positions agree.
                return _brightWalls[iSelectedBrightWall].Name;
            }
        }

        private string BrightWallScreenNumber
        {
            get
            {
                int iSelectedScreenNumber = cbBrightWallScreenNumbers.SelectedIndex;
                if (iSelectedScreenNumber < 0)
                    return string.Empty;
                // Content is the 1-based screen number text.
                return (string)((ComboBoxItem)cbBrightWallScreenNumbers.Items[iSelectedScreenNumber]).Content;
            }
        }

        private void btnAddBrightWall_Click(object sender, RoutedEventArgs e)
        {
            AddBrightWallDlg dlg = new AddBrightWallDlg();
            dlg.Owner = this;
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                try
                {
                    string brightWallName = dlg.BrightWallName;
                    // A true result from CheckBrightWallName is treated as the name already
                    // existing, so nothing is created.
                    if (BSNAPIInterface.CheckBrightWallName(brightWallName))
                    {
                        MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("SetupBrightWallAlreadyExists"), brightWallName), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                        btnAddBrightWall.Focus();
                        return;
                    }

                    // With no group selected, nothing is created and no message is shown.
                    if (cbBrightWallGroups.SelectedIndex >= 0)
                    {
                        BrightWallGroup brightWallGroup =
                            (BrightWallGroup)cbBrightWallGroups.Items[cbBrightWallGroups.SelectedIndex];

                        BSNAPIInterface.CreateBrightWall(brightWallName, brightWallGroup.Id);
                        // The wall list is refreshed for the selected group, so the new wall
                        // appears.
                        PopulateBrightWallsComboBox();
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Exception in: btnAddBrightWall_Click");
                    Trace.WriteLine(ex.ToString());
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorAccessingBrightWalls"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                }
            }
        }

        /// <summary>
        /// Groups are fetched from the service once per dialog. A failed fetch leaves the flag
        /// false so the next check tries again.
        /// </summary>
        private void rbBrightWallGroup_Checked(object sender, RoutedEventArgs e)
        {
            if (_brightWallGroupsFetched)
            {
                return;
            }

            // A non-modal wait window owned by the main window. It is closed after the fetch
            // whether or not the fetch failed.
            PleaseWaitDlg dlg = new PleaseWaitDlg();
            dlg.Owner = _mainWindow;
            dlg.Show();
            try
            {
                // The result is copied into the bound collection one item at a time.
                ObservableCollection<BrightWallGroup> groups = new ObservableCollection<BrightWallGroup>(BSNAPIInterface.GetAllBrightWallGroups());
                _brightWallGroupList.Clear();
                foreach (BrightWallGroup group in groups)
                {
                    _brightWallGroupList.Add(group);
                }

                _brightWallGroupsFetched = true;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in: rbBrightWallGroup_Checked");
                Trace.WriteLine(ex.ToString());
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorAccessingBrightWalls"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            dlg.Close();
        }

        private void cbBrightWallGroups_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Each group change fetches the walls and screen numbers from the service again.
            PopulateBrightWallsComboBox();
        }

        /// <summary>
        /// The new walls are appended before the old ones are removed from the front, so the list
        /// ends up holding only the new group's walls.
        /// </summary>
        private void PopulateBrightWallsComboBox()
        {
            try
            {
                if (cbBrightWallGroups.SelectedIndex >= 0)
                {
                    // _brightWallGroupList is the ComboBox's source, so the selected index maps
                    // straight to the group.
                    BrightWallGroup brightWallGroup = _brightWallGroupList[cbBrightWallGroups.SelectedIndex];
                    int configurationId = brightWallGroup.Configuration.Id;

                    List<BrightWallInfo> brightWallInfoList = BSNAPIInterface.GetBrightWallGroup(brightWallGroup.Id, true).BrightWalls;

                    int numItemsToRemove = _brightWalls.Count;
                    foreach (BrightWallInfo brightWallInfo in brightWallInfoList)
                    {
                        _brightWalls.Add(brightWallInfo);
                    }

                    for (int i = 0; i < numItemsToRemove; i++)
                    {
                        _brightWalls.RemoveAt(0);
                    }

                    // Selects the first wall of the new list.
                    cbBrightWalls.SelectedIndex = 0;
                    this.PopulateScreenNumbersComboBox(configurationId);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in: PopulateBrightWallsComboBox");
                Trace.WriteLine(ex.ToString());
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorAccessingBrightWalls"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// One screen per wall cell: 2 rows × 3 columns gives "1".."6". The content is 1-based and
        /// the tag is 0-based.
        /// </summary>
        private void PopulateScreenNumbersComboBox(int configurationId)
        {
            BrightWallConfiguration configuration = BSNAPIInterface.GetBrightWallConfiguration(configurationId);
            // Items are added directly, not through an ItemsSource.
            cbBrightWallScreenNumbers.Items.Clear();
            int numScreens = configuration.RowsCount * configuration.ColumnsCount;
            for (int i = 0; i < numScreens; i++)
            {
                ComboBoxItem cbi = new ComboBoxItem();
                cbi.Content = (i + 1).ToString();
                cbi.Tag = i;
                cbBrightWallScreenNumbers.Items.Add(cbi);
            }
            cbBrightWallScreenNumbers.SelectedIndex = 0;
        }

        private void btnBrowseForSplashScreen_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            // Only BMP, JPEG and PNG files can be picked.
            dlg.Filter = "Image Files(*.bmp;*.jpg;*.png)|*.bmp;*.jpg;*.png";
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                this.txtBoxCustomSplashScreen.Text = dlg.FileName;
            }
        }

        private void cbShowWifiPassword_Checked(object sender, RoutedEventArgs e)
        {
            this.txtBoxPassphrase.Visibility = Visibility.Visible;
            this.passwordBoxPassphrase.Visibility = Visibility.Hidden;
            // The visible box gets the hidden box's text, so Passphrase reads the same value after
            // the switch.
            this.txtBoxPassphrase.Text = this.passwordBoxPassphrase.Password;
        }

        private void cbShowWifiPassword_Unchecked(object sender, RoutedEventArgs e)
        {
            this.txtBoxPassphrase.Visibility = Visibility.Hidden;
            this.passwordBoxPassphrase.Visibility = Visibility.Visible;
            // Copying back keeps the password box current when the text box is hidden again.
            this.passwordBoxPassphrase.Password = this.txtBoxPassphrase.Text;
        }

        /// <summary>
        /// Records each beacon's current name as OriginalName so an edit can tell whether the name
        /// changed.
        /// </summary>
        private void UpdateBeaconDisplayList()
        {
            // Rebuilt from scratch each time, so the list order follows the set's own order.
            _beacons.Clear();

            foreach (Beacon beacon in _beaconSet.Beacons.Values)
            {
                beacon.OriginalName = beacon.Name;
                _beacons.Add(beacon);
            }
        }

        private void InitializeBeaconColumnHeaders()
        {
            // Columns 1 and 2 get localized headers, and column 0 is left as it is.
            BeaconGridView.Columns[1].Header = BrightAuthorUtils.GetLocalizedString("BeaconName");
            BeaconGridView.Columns[2].Header = BrightAuthorUtils.GetLocalizedString("BeaconType");
        }

        /// <summary>
        /// At most two persistent beacons are allowed.
        /// </summary>
        private void btnAddBeacon_Click(object sender, RoutedEventArgs e)
        {
            if (_beaconSet.Beacons.Count < 2)
            {
                BeaconDlg beaconDlg = new BeaconDlg(new Beacon(), _beaconSet, true, true);
                beaconDlg.Owner = this;
                if (beaconDlg.ShowDialog().Value)
                {
                    // SetBeacon adds the new beacon to the set, and the list is rebuilt from the
                    // set.
                    _beaconSet.SetBeacon(beaconDlg.BeaconResult);
                    UpdateBeaconDisplayList();
                }
            }
            else
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("BeaconMaxTwoPersistent"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Warning);
            }
        }

        private void btnAddBeacon_MouseEnter(object sender, MouseEventArgs e)
        {
            // Swaps in the hover image from application resources. MouseLeave restores the normal
            // image.
            System.Windows.Controls.Image image = (System.Windows.Controls.Image)Application.Current.TryFindResource("btn_addNew_over");
            imgAddBeacon.Source = image.Source;
        }

        private void btnAddBeacon_MouseLeave(object sender, MouseEventArgs e)
        {
            System.Windows.Controls.Image image = (System.Windows.Controls.Image)Application.Current.TryFindResource("btn_addNew_normal");
            imgAddBeacon.Source = image.Source;
        }

        private void btnEditBeacon_Click(object sender, RoutedEventArgs e)
        {
            // The button's Tag carries the beacon of its row.
            Button btn = sender as Button;
            if (btn.Tag is Beacon)
            {
                Beacon beaconToEdit = btn.Tag as Beacon;

                // A clone is edited, so cancelling leaves the stored beacon unchanged.
                BeaconDlg beaconDlg = new BeaconDlg(beaconToEdit.Clone(), _beaconSet, false, true);
                beaconDlg.Owner = this;
                if (beaconDlg.ShowDialog().Value)
                {
                    // A renamed beacon is removed under its old name first, otherwise both names
                    // would stay in the set.
                    beaconToEdit = beaconDlg.BeaconResult;

                    // Rename the beacon if necessary
                    if (!string.Equals(beaconToEdit.OriginalName, beaconToEdit.Name, StringComparison.OrdinalIgnoreCase))
                    {
                        _beaconSet.RemoveBeacon(beaconToEdit.OriginalName);
                        beaconToEdit.OriginalName = beaconToEdit.Name;
                    }

                    _beaconSet.SetBeacon(beaconDlg.BeaconResult);

                    UpdateBeaconDisplayList();
                }
            }
        }

        private void btnDeleteBeacon_Click(object sender, RoutedEventArgs e)
        {
            // Delete is a Hyperlink, not a Button, so the sender is cast to Hyperlink.
            System.Windows.Documents.Hyperlink hyperlink = sender as System.Windows.Documents.Hyperlink;
            if (hyperlink.Tag is Beacon)
            {
                Beacon beaconToDelete = hyperlink.Tag as Beacon;

                // The beacon is removed under its current name, and the list is rebuilt.
                _beaconSet.RemoveBeacon(beaconToDelete.Name);

                UpdateBeaconDisplayList();
            }
        }
    }
}
