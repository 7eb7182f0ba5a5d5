// Types of the SOAP service's description that the client files name.
namespace BrightAuthor.ALROVIKServices {

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class BNMCredentials {
        public string AccountName { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class SyncListInfo {
        public int SyncListID { get; set; }
        public string SyncListName { get; set; }
        public bool SyncListUnpublished { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> LastModifiedDate { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class GroupInfo {
        public int GroupID { get; set; }
        public string GroupName { get; set; }
        public int DeviceCount { get; set; }
        public ScheduledSyncList[] ScheduledPresentations { get; set; }
        public UnitInfo[] UnitList { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class UnitInfo {
        public int DeviceID { get; set; }
        public string UnitName { get; set; }
        public string Label { get; set; }
        public int TargetGroupID { get; set; }
        public string TargetGroupName { get; set; }
        public int ReportedGroupID { get; set; }
        public string ReportedGroupName { get; set; }
        public string IPAddress { get; set; }
        [System.Xml.Serialization.XmlElementAttribute]
        public System.DateTime LastConnectTime { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> LastHeartbeatTime { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> LastReportedError { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> LastReportedDownload { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> LastSyncSpecProcessed { get; set; }
        public string ActiveSyncList { get; set; }
        public int CardSizeInMB { get; set; }
        public string TargetTimeZone { get; set; }
        public string ReportedTimeZone { get; set; }
        public string UnitDescription { get; set; }
        public string UnitNamingMethod { get; set; }
        public int TimeBetweenNetConnects { get; set; }
        public bool ContentDownloadsRestricted { get; set; }
        public int ContentDownloadRangeStart { get; set; }
        public int ContentDownloadRangeLength { get; set; }
        public int TimeBetweenHeartbeats { get; set; }
        public bool HeartbeatsRestricted { get; set; }
        public int HeartbeatsRangeStart { get; set; }
        public int HeartbeatsRangeLength { get; set; }
        public string Proxy { get; set; }
        public bool UseWireless { get; set; }
        public string SSID { get; set; }
        public string Passphrase { get; set; }
        public string TimeServer { get; set; }
        public string Broadcast { get; set; }
        public string FirmwareVersion { get; set; }
        public string AutorunVersion { get; set; }
        public string CustomAutorunVersion { get; set; }
        public string Model { get; set; }
        public string Family { get; set; }
        public string SubscriptionTypeLabel { get; set; }
        public SuspensionStatus SuspensionStatus { get; set; }
        public bool PlaybackLoggingEnabled { get; set; }
        public bool EventLoggingEnabled { get; set; }
        public bool DiagnosticLoggingEnabled { get; set; }
        public bool VariableLoggingEnabled { get; set; }
        public bool StateLoggingEnabled { get; set; }
        public bool UploadLogFilesAtBoot { get; set; }
        public bool UploadLogFilesAtSpecificTime { get; set; }
        public int UploadLogFilesTime { get; set; }
        public bool DWSEnabled { get; set; }
        public string DWSPassword { get; set; }
        public string NetworkConnectionPriorityWired { get; set; }
        public bool UseDHCP { get; set; }
        public string StaticIPAddress { get; set; }
        public string SubnetMask { get; set; }
        public string Gateway { get; set; }
        public string DNS1 { get; set; }
        public string DNS2 { get; set; }
        public string DNS3 { get; set; }
        public string RateLimitModeOutsideWindow { get; set; }
        public int RateLimitRateOutsideWindow { get; set; }
        public string RateLimitModeInWindow { get; set; }
        public int RateLimitRateInWindow { get; set; }
        public string RateLimitModeInitialDownloads { get; set; }
        public int RateLimitRateInitialDownloads { get; set; }
        public bool ContentXfersEnabledWired { get; set; }
        public bool TextFeedsXfersEnabledWired { get; set; }
        public bool HealthXfersEnabledWired { get; set; }
        public bool MediaFeedsXfersEnabledWired { get; set; }
        public bool LogUploadsXfersEnabledWired { get; set; }
        public string NetworkConnectionPriorityWireless { get; set; }
        public bool UseDHCP_2 { get; set; }
        public string StaticIPAddress_2 { get; set; }
        public string SubnetMask_2 { get; set; }
        public string Gateway_2 { get; set; }
        public string DNS1_2 { get; set; }
        public string DNS2_2 { get; set; }
        public string DNS3_2 { get; set; }
        public string RateLimitModeOutsideWindow_2 { get; set; }
        public int RateLimitRateOutsideWindow_2 { get; set; }
        public string RateLimitModeInWindow_2 { get; set; }
        public int RateLimitRateInWindow_2 { get; set; }
        public string RateLimitModeInitialDownloads_2 { get; set; }
        public int RateLimitRateInitialDownloads_2 { get; set; }
        public bool ContentXfersEnabledWireless { get; set; }
        public bool TextFeedsXfersEnabledWireless { get; set; }
        public bool HealthXfersEnabledWireless { get; set; }
        public bool MediaFeedsXfersEnabledWireless { get; set; }
        public bool LogUploadsXfersEnabledWireless { get; set; }
        public bool RemoteSnapshotEnabled { get; set; }
        public int RemoteSnapshotInterval { get; set; }
        public int RemoteSnapshotCountLimit { get; set; }
        public int RemoteSnapshotQuality { get; set; }
        public bool RemoteSnapshotDisplayPortrait { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DynamicPlaylist {
        public int Id { get; set; }
        public string Name { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> LastModifiedDate { get; set; }
        public DynamicPlaylistContent[] Contents { get; set; }
        public string[] SyncListsUsingContent { get; set; }
        public bool SupportsAudio { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class WebPage {
        public int Id { get; set; }
        public string Name { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public long FileLength { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> LastModifiedDate { get; set; }
        public SyncListInfo[] Presentations { get; set; }
        public WebPageAsset[] Assets { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class Content {
        public int Id { get; set; }
        public string Name { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public long FileLength { get; set; }
        [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)]
        public System.Nullable<System.DateTime> LastModifiedDate { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class StringPair {
        public string Key { get; set; }
        public string Value { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class DeviceDownloadProgress {
        public int AccountId { get; set; }
        public int DeviceId { get; set; }
        public string FileName { get; set; }
        public string Hash { get; set; }
        public int Progress { get; set; }
        public string Status { get; set; }
        public System.DateTime Timestamp { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    public partial class WebPageAsset {
        public int Id { get; set; }
        public string FileName { get; set; }
        public string RelativePath { get; set; }
        public string FilePath { get; set; }
        public long FileLength { get; set; }
        public string SHA1 { get; set; }
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum ContentType {
        Unknown,
        Image,
        Video,
        Audio,
        Text,
        WebPage,
        DeviceWebPage,
        DynamicPlaylist,
        LiveTextFeed,
        Other,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum ContentLocation {
        Local,
        Remote,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum ContentHashType {
        SHA1,
        BESHA1,
    }

    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Xml", "4.8.9032.0")]
    [System.SerializableAttribute()]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace="http://tempuri.org/")]
    public enum SuspensionStatus {
        Active,
        PendingSuspension,
        Suspended,
    }

}

// The dialogs under DraveTec/ import the service types under this name as well.
namespace DraveTec.ALROVIKServices {
}
