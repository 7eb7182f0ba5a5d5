namespace BrightAuthor.ALROVIKServices {
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public class Device {
        
        private int accountIdField;
        
        private int deviceIdField;
        
        private string unitNameField;
        
        private int targetGroupIdField;
        
        private int reportedGroupIdField;
        
        private string iPAddressField;
        
        private string labelField;
        
        private System.Nullable<System.DateTime> lastConnectTimeField;
        
        private System.Nullable<System.DateTime> lastHeartbeatTimeField;
        
        private int syncListIdField;
        
        private int cardSizeInMBField;
        
        private int cardRealizedSizeInMBField;
        
        private string targetTimeZoneField;
        
        private string reportedTimeZoneField;
        
        private string unitDescriptionField;
        
        private string unitNamingMethodField;
        
        private int timeBetweenNetConnectsField;
        
        private bool contentDownloadsRestrictedField;
        
        private int contentDownloadRangeStartField;
        
        private int contentDownloadRangeLengthField;
        
        private int timeBetweenHeartbeatsField;
        
        private bool heartbeatsRestrictedField;
        
        private int heartbeatsRangeStartField;
        
        private int heartbeatsRangeLengthField;
        
        private string proxyField;
        
        private bool useWirelessField;
        
        private string sSIDField;
        
        private string passphraseField;
        
        private string timeServerField;
        
        private string broadcastField;
        
        private string firmwareVersionField;
        
        private string autorunVersionField;
        
        private string customAutorunVersionField;
        
        private string modelField;
        
        private string familyField;
        
        private System.Nullable<System.DateTime> lastReportedErrorField;
        
        private System.Nullable<System.DateTime> lastReportedDownloadField;
        
        private System.Nullable<System.DateTime> lastSyncSpecProcessedField;
        
        private System.Nullable<System.DateTime> syncSpecDownloadStartedField;
        
        private System.Nullable<System.DateTime> syncSpecDownloadCompletedField;
        
        private bool playbackLoggingEnabledField;
        
        private bool eventLoggingEnabledField;
        
        private bool diagnosticLoggingEnabledField;

        private bool stateLoggingEnabledField;

        private bool uploadLogFilesAtBootField;
        
        private bool uploadLogFilesAtSpecificTimeField;
        
        private int uploadLogFilesTimeField;
        
        private string networkConnectionPriorityWiredField;
        
        private bool useDhcpField;
        
        private string staticIpAddressField;
        
        private string subnetMaskField;
        
        private string gatewayField;
        
        private string dNS1Field;
        
        private string dNS2Field;
        
        private string dNS3Field;
        
        private string rateLimitModeOutsideWindowField;
        
        private int rateLimitRateOutsideWindowField;
        
        private string rateLimitModeInWindowField;
        
        private int rateLimitRateInWindowField;
        
        private string rateLimitModeInitialDownloadsField;
        
        private int rateLimitRateInitialDownloadsField;
        
        private bool contentXfersEnabledWiredField;
        
        private bool textFeedsXfersEnabledWiredField;
        
        private bool healthXfersEnabledWiredField;
        
        private bool mediaFeedsXfersEnabledWiredField;

        private bool logUploadsXfersEnabledWiredField;
        
        private string networkConnectionPriorityWirelessField;
        
        private bool useDhcp_2Field;
        
        private string staticIpAddress_2Field;
        
        private string subnetMask_2Field;
        
        private string gateway_2Field;
        
        private string dNS1_2Field;
        
        private string dNS2_2Field;
        
        private string dNS3_2Field;
        
        private string rateLimitModeOutsideWindow_2Field;
        
        private int rateLimitRateOutsideWindow_2Field;
        
        private string rateLimitModeInWindow_2Field;
        
        private int rateLimitRateInWindow_2Field;
        
        private string rateLimitModeInitialDownloads_2Field;
        
        private int rateLimitRateInitialDownloads_2Field;
        
        private bool contentXfersEnabledWirelessField;
        
        private bool textFeedsXfersEnabledWirelessField;
        
        private bool healthXfersEnabledWirelessField;
        
        private bool mediaFeedsXfersEnabledWirelessField;
        
        private bool logUploadsXfersEnabledWirelessField;
        
        private string userNotesField;
        
        private bool isDeletedField;

        public int AccountId {
            get {
                return this.accountIdField;
            }
            set {
                this.accountIdField = value;
            }
        }

        public int DeviceId {
            get {
                return this.deviceIdField;
            }
            set {
                this.deviceIdField = value;
            }
        }
        
        public string UnitName {
            get {
                return this.unitNameField;
            }
            set {
                this.unitNameField = value;
            }
        }

        public int TargetGroupId {
            get {
                return this.targetGroupIdField;
            }
            set {
                this.targetGroupIdField = value;
            }
        }

        public int ReportedGroupId {
            get {
                return this.reportedGroupIdField;
            }
            set {
                this.reportedGroupIdField = value;
            }
        }

        public string IPAddress {
            get {
                return this.iPAddressField;
            }
            set {
                this.iPAddressField = value;
            }
        }

        public string Label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> LastConnectTime {
            get {
                return this.lastConnectTimeField;
            }
            set {
                this.lastConnectTimeField = value;
            }
        }

        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> LastHeartbeatTime {
            get {
                return this.lastHeartbeatTimeField;
            }
            set {
                this.lastHeartbeatTimeField = value;
            }
        }

        public int SyncListId {
            get {
                return this.syncListIdField;
            }
            set {
                this.syncListIdField = value;
            }
        }

        public int CardSizeInMB {
            get {
                return this.cardSizeInMBField;
            }
            set {
                this.cardSizeInMBField = value;
            }
        }

        public int CardRealizedSizeInMB {
            get {
                return this.cardRealizedSizeInMBField;
            }
            set {
                this.cardRealizedSizeInMBField = value;
            }
        }

        public string TargetTimeZone {
            get {
                return this.targetTimeZoneField;
            }
            set {
                this.targetTimeZoneField = value;
            }
        }

        public string ReportedTimeZone {
            get {
                return this.reportedTimeZoneField;
            }
            set {
                this.reportedTimeZoneField = value;
            }
        }

        public string UnitDescription {
            get {
                return this.unitDescriptionField;
            }
            set {
                this.unitDescriptionField = value;
            }
        }

        public string UnitNamingMethod {
            get {
                return this.unitNamingMethodField;
            }
            set {
                this.unitNamingMethodField = value;
            }
        }

        public int TimeBetweenNetConnects {
            get {
                return this.timeBetweenNetConnectsField;
            }
            set {
                this.timeBetweenNetConnectsField = value;
            }
        }

        public bool ContentDownloadsRestricted {
            get {
                return this.contentDownloadsRestrictedField;
            }
            set {
                this.contentDownloadsRestrictedField = value;
            }
        }

        public int ContentDownloadRangeStart {
            get {
                return this.contentDownloadRangeStartField;
            }
            set {
                this.contentDownloadRangeStartField = value;
            }
        }

        public int ContentDownloadRangeLength {
            get {
                return this.contentDownloadRangeLengthField;
            }
            set {
                this.contentDownloadRangeLengthField = value;
            }
        }

        public int TimeBetweenHeartbeats {
            get {
                return this.timeBetweenHeartbeatsField;
            }
            set {
                this.timeBetweenHeartbeatsField = value;
            }
        }

        public bool HeartbeatsRestricted {
            get {
                return this.heartbeatsRestrictedField;
            }
            set {
                this.heartbeatsRestrictedField = value;
            }
        }

        public int HeartbeatsRangeStart {
            get {
                return this.heartbeatsRangeStartField;
            }
            set {
                this.heartbeatsRangeStartField = value;
            }
        }

        public int HeartbeatsRangeLength {
            get {
                return this.heartbeatsRangeLengthField;
            }
            set {
                this.heartbeatsRangeLengthField = value;
            }
        }

        public string Proxy {
            get {
                return this.proxyField;
            }
            set {
                this.proxyField = value;
            }
        }

        public bool UseWireless {
            get {
                return this.useWirelessField;
            }
            set {
                this.useWirelessField = value;
            }
        }

        public string SSID {
            get {
                return this.sSIDField;
            }
            set {
                this.sSIDField = value;
            }
        }

        public string Passphrase {
            get {
                return this.passphraseField;
            }
            set {
                this.passphraseField = value;
            }
        }

        public string TimeServer {
            get {
                return this.timeServerField;
            }
            set {
                this.timeServerField = value;
            }
        }

        public string Broadcast {
            get {
                return this.broadcastField;
            }
            set {
                this.broadcastField = value;
            }
        }

        public string FirmwareVersion {
            get {
                return this.firmwareVersionField;
            }
            set {
                this.firmwareVersionField = value;
            }
        }

        public string AutorunVersion {
            get {
                return this.autorunVersionField;
            }
            set {
                this.autorunVersionField = value;
            }
        }

        public string CustomAutorunVersion {
            get {
                return this.customAutorunVersionField;
            }
            set {
                this.customAutorunVersionField = value;
            }
        }

        public string Model {
            get {
                return this.modelField;
            }
            set {
                this.modelField = value;
            }
        }

        public string Family {
            get {
                return this.familyField;
            }
            set {
                this.familyField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> LastReportedError {
            get {
                return this.lastReportedErrorField;
            }
            set {
                this.lastReportedErrorField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> LastReportedDownload {
            get {
                return this.lastReportedDownloadField;
            }
            set {
                this.lastReportedDownloadField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> LastSyncSpecProcessed {
            get {
                return this.lastSyncSpecProcessedField;
            }
            set {
                this.lastSyncSpecProcessedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> SyncSpecDownloadStarted {
            get {
                return this.syncSpecDownloadStartedField;
            }
            set {
                this.syncSpecDownloadStartedField = value;
            }
        }
        
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> SyncSpecDownloadCompleted {
            get {
                return this.syncSpecDownloadCompletedField;
            }
            set {
                this.syncSpecDownloadCompletedField = value;
            }
        }

        public bool PlaybackLoggingEnabled {
            get {
                return this.playbackLoggingEnabledField;
            }
            set {
                this.playbackLoggingEnabledField = value;
            }
        }

        public bool EventLoggingEnabled {
            get {
                return this.eventLoggingEnabledField;
            }
            set {
                this.eventLoggingEnabledField = value;
            }
        }

        public bool DiagnosticLoggingEnabled {
            get {
                return this.diagnosticLoggingEnabledField;
            }
            set {
                this.diagnosticLoggingEnabledField = value;
            }
        }

        public bool StateLoggingEnabled {
            get {
                return this.stateLoggingEnabledField;
            }
            set {
                this.stateLoggingEnabledField = value;
            }
        }

        public bool UploadLogFilesAtBoot {
            get {
                return this.uploadLogFilesAtBootField;
            }
            set {
                this.uploadLogFilesAtBootField = value;
            }
        }

        public bool UploadLogFilesAtSpecificTime {
            get {
                return this.uploadLogFilesAtSpecificTimeField;
            }
            set {
                this.uploadLogFilesAtSpecificTimeField = value;
            }
        }

        public int UploadLogFilesTime {
            get {
                return this.uploadLogFilesTimeField;
            }
            set {
                this.uploadLogFilesTimeField = value;
            }
        }

        public string NetworkConnectionPriorityWired {
            get {
                return this.networkConnectionPriorityWiredField;
            }
            set {
                this.networkConnectionPriorityWiredField = value;
            }
        }

        public bool UseDhcp {
            get {
                return this.useDhcpField;
            }
            set {
                this.useDhcpField = value;
            }
        }

        public string StaticIpAddress {
            get {
                return this.staticIpAddressField;
            }
            set {
                this.staticIpAddressField = value;
            }
        }

        public string SubnetMask {
            get {
                return this.subnetMaskField;
            }
            set {
                this.subnetMaskField = value;
            }
        }

        public string Gateway {
            get {
                return this.gatewayField;
            }
            set {
                this.gatewayField = value;
            }
        }

        public string DNS1 {
            get {
                return this.dNS1Field;
            }
            set {
                this.dNS1Field = value;
            }
        }

        public string DNS2 {
            get {
                return this.dNS2Field;
            }
            set {
                this.dNS2Field = value;
            }
        }

        public string DNS3 {
            get {
                return this.dNS3Field;
            }
            set {
                this.dNS3Field = value;
            }
        }

        public string RateLimitModeOutsideWindow {
            get {
                return this.rateLimitModeOutsideWindowField;
            }
            set {
                this.rateLimitModeOutsideWindowField = value;
            }
        }

        public int RateLimitRateOutsideWindow {
            get {
                return this.rateLimitRateOutsideWindowField;
            }
            set {
                this.rateLimitRateOutsideWindowField = value;
            }
        }

        public string RateLimitModeInWindow {
            get {
                return this.rateLimitModeInWindowField;
            }
            set {
                this.rateLimitModeInWindowField = value;
            }
        }

        public int RateLimitRateInWindow {
            get {
                return this.rateLimitRateInWindowField;
            }
            set {
                this.rateLimitRateInWindowField = value;
            }
        }

        public string RateLimitModeInitialDownloads {
            get {
                return this.rateLimitModeInitialDownloadsField;
            }
            set {
                this.rateLimitModeInitialDownloadsField = value;
            }
        }

        public int RateLimitRateInitialDownloads {
            get {
                return this.rateLimitRateInitialDownloadsField;
            }
            set {
                this.rateLimitRateInitialDownloadsField = value;
            }
        }

        public bool ContentXfersEnabledWired {
            get {
                return this.contentXfersEnabledWiredField;
            }
            set {
                this.contentXfersEnabledWiredField = value;
            }
        }

        public bool TextFeedsXfersEnabledWired {
            get {
                return this.textFeedsXfersEnabledWiredField;
            }
            set {
                this.textFeedsXfersEnabledWiredField = value;
            }
        }

        public bool HealthXfersEnabledWired {
            get {
                return this.healthXfersEnabledWiredField;
            }
            set {
                this.healthXfersEnabledWiredField = value;
            }
        }

        public bool MediaFeedsXfersEnabledWired {
            get {
                return this.mediaFeedsXfersEnabledWiredField;
            }
            set {
                this.mediaFeedsXfersEnabledWiredField = value;
            }
        }

        public bool LogUploadsXfersEnabledWired {
            get {
                return this.logUploadsXfersEnabledWiredField;
            }
            set {
                this.logUploadsXfersEnabledWiredField = value;
            }
        }

        public string NetworkConnectionPriorityWireless {
            get {
                return this.networkConnectionPriorityWirelessField;
            }
            set {
                this.networkConnectionPriorityWirelessField = value;
            }
        }

        public bool UseDhcp_2 {
            get {
                return this.useDhcp_2Field;
            }
            set {
                this.useDhcp_2Field = value;
            }
        }

        public string StaticIpAddress_2 {
            get {
                return this.staticIpAddress_2Field;
            }
            set {
                this.staticIpAddress_2Field = value;
            }
        }

        public string SubnetMask_2 {
            get {
                return this.subnetMask_2Field;
            }
            set {
                this.subnetMask_2Field = value;
            }
        }

        public string Gateway_2 {
            get {
                return this.gateway_2Field;
            }
            set {
                this.gateway_2Field = value;
            }
        }

        public string DNS1_2 {
            get {
                return this.dNS1_2Field;
            }
            set {
                this.dNS1_2Field = value;
            }
        }

        public string DNS2_2 {
            get {
                return this.dNS2_2Field;
            }
            set {
                this.dNS2_2Field = value;
            }
        }

        public string DNS3_2 {
            get {
                return this.dNS3_2Field;
            }
            set {
                this.dNS3_2Field = value;
            }
        }

        public string RateLimitModeOutsideWindow_2 {
            get {
                return this.rateLimitModeOutsideWindow_2Field;
            }
            set {
                this.rateLimitModeOutsideWindow_2Field = value;
            }
        }

        public int RateLimitRateOutsideWindow_2 {
            get {
                return this.rateLimitRateOutsideWindow_2Field;
            }
            set {
                this.rateLimitRateOutsideWindow_2Field = value;
            }
        }

        public string RateLimitModeInWindow_2 {
            get {
                return this.rateLimitModeInWindow_2Field;
            }
            set {
                this.rateLimitModeInWindow_2Field = value;
            }
        }

        public int RateLimitRateInWindow_2 {
            get {
                return this.rateLimitRateInWindow_2Field;
            }
            set {
                this.rateLimitRateInWindow_2Field = value;
            }
        }

        public string RateLimitModeInitialDownloads_2 {
            get {
                return this.rateLimitModeInitialDownloads_2Field;
            }
            set {
                this.rateLimitModeInitialDownloads_2Field = value;
            }
        }

        public int RateLimitRateInitialDownloads_2 {
            get {
                return this.rateLimitRateInitialDownloads_2Field;
            }
            set {
                this.rateLimitRateInitialDownloads_2Field = value;
            }
        }

        public bool ContentXfersEnabledWireless {
            get {
                return this.contentXfersEnabledWirelessField;
            }
            set {
                this.contentXfersEnabledWirelessField = value;
            }
        }

        public bool TextFeedsXfersEnabledWireless {
            get {
                return this.textFeedsXfersEnabledWirelessField;
            }
            set {
                this.textFeedsXfersEnabledWirelessField = value;
            }
        }

        public bool HealthXfersEnabledWireless {
            get {
                return this.healthXfersEnabledWirelessField;
            }
            set {
                this.healthXfersEnabledWirelessField = value;
            }
        }

        public bool MediaFeedsXfersEnabledWireless {
            get {
                return this.mediaFeedsXfersEnabledWirelessField;
            }
            set {
                this.mediaFeedsXfersEnabledWirelessField = value;
            }
        }

        public bool LogUploadsXfersEnabledWireless {
            get {
                return this.logUploadsXfersEnabledWirelessField;
            }
            set {
                this.logUploadsXfersEnabledWirelessField = value;
            }
        }

        public string UserNotes {
            get {
                return this.userNotesField;
            }
            set {
                this.userNotesField = value;
            }
        }

        public bool IsDeleted {
            get {
                return this.isDeletedField;
            }
            set {
                this.isDeletedField = value;
            }
        }
    }
}
