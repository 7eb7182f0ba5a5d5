namespace BrightAuthor.CalveTor {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Device", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [System.SerializableAttribute()]
    public class Device : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.DeviceAutorunInfo AutorunField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<BrightAuthor.CalveTor.DeviceBeacon> BeaconsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CardFreeSizeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string CardSizeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ConcatUnitNameAndSerialField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.DeviceConnectionsPeriod ContentCheckPeriodField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.TimeSpan> ContentDownloadsEndTimeField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.TimeSpan> ContentDownloadsStartTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.DeviceSubscription CurrentSubscriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.DeviceLocation DeviceLocationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.DiagnosticWebServerSettings DiagnosticWebServerSettingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.DeviceFamily FamilyField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FirmwareVersionField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.TimeSpan> HealthReportingEndTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.DeviceConnectionsPeriod HealthReportingPeriodField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.TimeSpan> HealthReportingStartTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.DeviceHealthStatus HealthStatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastContentCheckTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastContentDownloadEndTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastContentDownloadStartTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastErrorTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastHeartbeatTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastModifiedDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime LastSyncSpecProcessedTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.LocalWebServerSettings LocalWebServerSettingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.DeviceLogsSettings LogsSettingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.DeviceModel ModelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.DeviceNetworkSettings NetworkSettingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<BrightAuthor.CalveTor.Permission> PermissionsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.PresentationInfo PresentationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.RemoteSnapshotSettings RemoteSnapshotSettingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.BrightWallInfo ReportedBrightWallField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<byte> ReportedBrightWallScreenNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.GroupInfo ReportedGroupField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ReportedTimeZoneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ScreenColorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SerialField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<BrightAuthor.CalveTor.TaggedGroupInfo> TaggedGroupsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.Dictionary<string, string> TagsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.BrightWallInfo TargetBrightWallField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<byte> TargetBrightWallScreenNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.GroupInfo TargetGroupField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TargetTimeZoneField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.TimeSpan UptimeField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.DeviceAutorunInfo Autorun {
            get {
                return this.AutorunField;
            }
            set {
                if ((object.ReferenceEquals(this.AutorunField, value) != true)) {
                    this.AutorunField = value;
                    this.RaisePropertyChanged("Autorun");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<BrightAuthor.CalveTor.DeviceBeacon> Beacons {
            get {
                return this.BeaconsField;
            }
            set {
                if ((object.ReferenceEquals(this.BeaconsField, value) != true)) {
                    this.BeaconsField = value;
                    this.RaisePropertyChanged("Beacons");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CardFreeSize {
            get {
                return this.CardFreeSizeField;
            }
            set {
                if ((object.ReferenceEquals(this.CardFreeSizeField, value) != true)) {
                    this.CardFreeSizeField = value;
                    this.RaisePropertyChanged("CardFreeSize");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string CardSize {
            get {
                return this.CardSizeField;
            }
            set {
                if ((object.ReferenceEquals(this.CardSizeField, value) != true)) {
                    this.CardSizeField = value;
                    this.RaisePropertyChanged("CardSize");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool ConcatUnitNameAndSerial {
            get {
                return this.ConcatUnitNameAndSerialField;
            }
            set {
                if ((this.ConcatUnitNameAndSerialField.Equals(value) != true)) {
                    this.ConcatUnitNameAndSerialField = value;
                    this.RaisePropertyChanged("ConcatUnitNameAndSerial");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.DeviceConnectionsPeriod ContentCheckPeriod {
            get {
                return this.ContentCheckPeriodField;
            }
            set {
                if ((this.ContentCheckPeriodField.Equals(value) != true)) {
                    this.ContentCheckPeriodField = value;
                    this.RaisePropertyChanged("ContentCheckPeriod");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.TimeSpan> ContentDownloadsEndTime {
            get {
                return this.ContentDownloadsEndTimeField;
            }
            set {
                if ((this.ContentDownloadsEndTimeField.Equals(value) != true)) {
                    this.ContentDownloadsEndTimeField = value;
                    this.RaisePropertyChanged("ContentDownloadsEndTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.TimeSpan> ContentDownloadsStartTime {
            get {
                return this.ContentDownloadsStartTimeField;
            }
            set {
                if ((this.ContentDownloadsStartTimeField.Equals(value) != true)) {
                    this.ContentDownloadsStartTimeField = value;
                    this.RaisePropertyChanged("ContentDownloadsStartTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.DeviceSubscription CurrentSubscription {
            get {
                return this.CurrentSubscriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.CurrentSubscriptionField, value) != true)) {
                    this.CurrentSubscriptionField = value;
                    this.RaisePropertyChanged("CurrentSubscription");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Description {
            get {
                return this.DescriptionField;
            }
            set {
                if ((object.ReferenceEquals(this.DescriptionField, value) != true)) {
                    this.DescriptionField = value;
                    this.RaisePropertyChanged("Description");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.DeviceLocation DeviceLocation {
            get {
                return this.DeviceLocationField;
            }
            set {
                if ((object.ReferenceEquals(this.DeviceLocationField, value) != true)) {
                    this.DeviceLocationField = value;
                    this.RaisePropertyChanged("DeviceLocation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.DiagnosticWebServerSettings DiagnosticWebServerSettings {
            get {
                return this.DiagnosticWebServerSettingsField;
            }
            set {
                if ((object.ReferenceEquals(this.DiagnosticWebServerSettingsField, value) != true)) {
                    this.DiagnosticWebServerSettingsField = value;
                    this.RaisePropertyChanged("DiagnosticWebServerSettings");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.DeviceFamily Family {
            get {
                return this.FamilyField;
            }
            set {
                if ((this.FamilyField.Equals(value) != true)) {
                    this.FamilyField = value;
                    this.RaisePropertyChanged("Family");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FirmwareVersion {
            get {
                return this.FirmwareVersionField;
            }
            set {
                if ((object.ReferenceEquals(this.FirmwareVersionField, value) != true)) {
                    this.FirmwareVersionField = value;
                    this.RaisePropertyChanged("FirmwareVersion");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.TimeSpan> HealthReportingEndTime {
            get {
                return this.HealthReportingEndTimeField;
            }
            set {
                if ((this.HealthReportingEndTimeField.Equals(value) != true)) {
                    this.HealthReportingEndTimeField = value;
                    this.RaisePropertyChanged("HealthReportingEndTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.DeviceConnectionsPeriod HealthReportingPeriod {
            get {
                return this.HealthReportingPeriodField;
            }
            set {
                if ((this.HealthReportingPeriodField.Equals(value) != true)) {
                    this.HealthReportingPeriodField = value;
                    this.RaisePropertyChanged("HealthReportingPeriod");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<System.TimeSpan> HealthReportingStartTime {
            get {
                return this.HealthReportingStartTimeField;
            }
            set {
                if ((this.HealthReportingStartTimeField.Equals(value) != true)) {
                    this.HealthReportingStartTimeField = value;
                    this.RaisePropertyChanged("HealthReportingStartTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.DeviceHealthStatus HealthStatus {
            get {
                return this.HealthStatusField;
            }
            set {
                if ((this.HealthStatusField.Equals(value) != true)) {
                    this.HealthStatusField = value;
                    this.RaisePropertyChanged("HealthStatus");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return this.IdField;
            }
            set {
                if ((this.IdField.Equals(value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastContentCheckTime {
            get {
                return this.LastContentCheckTimeField;
            }
            set {
                if ((this.LastContentCheckTimeField.Equals(value) != true)) {
                    this.LastContentCheckTimeField = value;
                    this.RaisePropertyChanged("LastContentCheckTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastContentDownloadEndTime {
            get {
                return this.LastContentDownloadEndTimeField;
            }
            set {
                if ((this.LastContentDownloadEndTimeField.Equals(value) != true)) {
                    this.LastContentDownloadEndTimeField = value;
                    this.RaisePropertyChanged("LastContentDownloadEndTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastContentDownloadStartTime {
            get {
                return this.LastContentDownloadStartTimeField;
            }
            set {
                if ((this.LastContentDownloadStartTimeField.Equals(value) != true)) {
                    this.LastContentDownloadStartTimeField = value;
                    this.RaisePropertyChanged("LastContentDownloadStartTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastErrorTime {
            get {
                return this.LastErrorTimeField;
            }
            set {
                if ((this.LastErrorTimeField.Equals(value) != true)) {
                    this.LastErrorTimeField = value;
                    this.RaisePropertyChanged("LastErrorTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastHeartbeatTime {
            get {
                return this.LastHeartbeatTimeField;
            }
            set {
                if ((this.LastHeartbeatTimeField.Equals(value) != true)) {
                    this.LastHeartbeatTimeField = value;
                    this.RaisePropertyChanged("LastHeartbeatTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastModifiedDate {
            get {
                return this.LastModifiedDateField;
            }
            set {
                if ((this.LastModifiedDateField.Equals(value) != true)) {
                    this.LastModifiedDateField = value;
                    this.RaisePropertyChanged("LastModifiedDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime LastSyncSpecProcessedTime {
            get {
                return this.LastSyncSpecProcessedTimeField;
            }
            set {
                if ((this.LastSyncSpecProcessedTimeField.Equals(value) != true)) {
                    this.LastSyncSpecProcessedTimeField = value;
                    this.RaisePropertyChanged("LastSyncSpecProcessedTime");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.LocalWebServerSettings LocalWebServerSettings {
            get {
                return this.LocalWebServerSettingsField;
            }
            set {
                if ((object.ReferenceEquals(this.LocalWebServerSettingsField, value) != true)) {
                    this.LocalWebServerSettingsField = value;
                    this.RaisePropertyChanged("LocalWebServerSettings");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.DeviceLogsSettings LogsSettings {
            get {
                return this.LogsSettingsField;
            }
            set {
                if ((object.ReferenceEquals(this.LogsSettingsField, value) != true)) {
                    this.LogsSettingsField = value;
                    this.RaisePropertyChanged("LogsSettings");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.DeviceModel Model {
            get {
                return this.ModelField;
            }
            set {
                if ((this.ModelField.Equals(value) != true)) {
                    this.ModelField = value;
                    this.RaisePropertyChanged("Model");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.DeviceNetworkSettings NetworkSettings {
            get {
                return this.NetworkSettingsField;
            }
            set {
                if ((object.ReferenceEquals(this.NetworkSettingsField, value) != true)) {
                    this.NetworkSettingsField = value;
                    this.RaisePropertyChanged("NetworkSettings");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<BrightAuthor.CalveTor.Permission> Permissions {
            get {
                return this.PermissionsField;
            }
            set {
                if ((object.ReferenceEquals(this.PermissionsField, value) != true)) {
                    this.PermissionsField = value;
                    this.RaisePropertyChanged("Permissions");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.PresentationInfo Presentation {
            get {
                return this.PresentationField;
            }
            set {
                if ((object.ReferenceEquals(this.PresentationField, value) != true)) {
                    this.PresentationField = value;
                    this.RaisePropertyChanged("Presentation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.RemoteSnapshotSettings RemoteSnapshotSettings {
            get {
                return this.RemoteSnapshotSettingsField;
            }
            set {
                if ((object.ReferenceEquals(this.RemoteSnapshotSettingsField, value) != true)) {
                    this.RemoteSnapshotSettingsField = value;
                    this.RaisePropertyChanged("RemoteSnapshotSettings");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.BrightWallInfo ReportedBrightWall {
            get {
                return this.ReportedBrightWallField;
            }
            set {
                if ((object.ReferenceEquals(this.ReportedBrightWallField, value) != true)) {
                    this.ReportedBrightWallField = value;
                    this.RaisePropertyChanged("ReportedBrightWall");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<byte> ReportedBrightWallScreenNumber {
            get {
                return this.ReportedBrightWallScreenNumberField;
            }
            set {
                if ((this.ReportedBrightWallScreenNumberField.Equals(value) != true)) {
                    this.ReportedBrightWallScreenNumberField = value;
                    this.RaisePropertyChanged("ReportedBrightWallScreenNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.GroupInfo ReportedGroup {
            get {
                return this.ReportedGroupField;
            }
            set {
                if ((object.ReferenceEquals(this.ReportedGroupField, value) != true)) {
                    this.ReportedGroupField = value;
                    this.RaisePropertyChanged("ReportedGroup");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ReportedTimeZone {
            get {
                return this.ReportedTimeZoneField;
            }
            set {
                if ((object.ReferenceEquals(this.ReportedTimeZoneField, value) != true)) {
                    this.ReportedTimeZoneField = value;
                    this.RaisePropertyChanged("ReportedTimeZone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string ScreenColor {
            get {
                return this.ScreenColorField;
            }
            set {
                if ((object.ReferenceEquals(this.ScreenColorField, value) != true)) {
                    this.ScreenColorField = value;
                    this.RaisePropertyChanged("ScreenColor");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Serial {
            get {
                return this.SerialField;
            }
            set {
                if ((object.ReferenceEquals(this.SerialField, value) != true)) {
                    this.SerialField = value;
                    this.RaisePropertyChanged("Serial");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<BrightAuthor.CalveTor.TaggedGroupInfo> TaggedGroups {
            get {
                return this.TaggedGroupsField;
            }
            set {
                if ((object.ReferenceEquals(this.TaggedGroupsField, value) != true)) {
                    this.TaggedGroupsField = value;
                    this.RaisePropertyChanged("TaggedGroups");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.Dictionary<string, string> Tags {
            get {
                return this.TagsField;
            }
            set {
                if ((object.ReferenceEquals(this.TagsField, value) != true)) {
                    this.TagsField = value;
                    this.RaisePropertyChanged("Tags");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.BrightWallInfo TargetBrightWall {
            get {
                return this.TargetBrightWallField;
            }
            set {
                if ((object.ReferenceEquals(this.TargetBrightWallField, value) != true)) {
                    this.TargetBrightWallField = value;
                    this.RaisePropertyChanged("TargetBrightWall");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<byte> TargetBrightWallScreenNumber {
            get {
                return this.TargetBrightWallScreenNumberField;
            }
            set {
                if ((this.TargetBrightWallScreenNumberField.Equals(value) != true)) {
                    this.TargetBrightWallScreenNumberField = value;
                    this.RaisePropertyChanged("TargetBrightWallScreenNumber");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.GroupInfo TargetGroup {
            get {
                return this.TargetGroupField;
            }
            set {
                if ((object.ReferenceEquals(this.TargetGroupField, value) != true)) {
                    this.TargetGroupField = value;
                    this.RaisePropertyChanged("TargetGroup");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string TargetTimeZone {
            get {
                return this.TargetTimeZoneField;
            }
            set {
                if ((object.ReferenceEquals(this.TargetTimeZoneField, value) != true)) {
                    this.TargetTimeZoneField = value;
                    this.RaisePropertyChanged("TargetTimeZone");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan Uptime {
            get {
                return this.UptimeField;
            }
            set {
                if ((this.UptimeField.Equals(value) != true)) {
                    this.UptimeField = value;
                    this.RaisePropertyChanged("Uptime");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PresentationContent", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BrightAuthor.CalveTor.ImageContent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BrightAuthor.CalveTor.BackgroundImageContent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BrightAuthor.CalveTor.VideoContent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BrightAuthor.CalveTor.VideoStreamContent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BrightAuthor.CalveTor.LiveVideoContent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BrightAuthor.CalveTor.RadioInputContent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BrightAuthor.CalveTor.AudioContent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BrightAuthor.CalveTor.DynamicMediaRssFeedContent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BrightAuthor.CalveTor.LiveMediaRssFeedContent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BrightAuthor.CalveTor.TaggedMediaRssFeedContent))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BrightAuthor.CalveTor.WebPageContent))]
    public class PresentationContent : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string StateNameField;
        
        [global::System.ComponentModel.BrowsableAttribute(false)]
        public System.Runtime.Serialization.ExtensionDataObject ExtensionData {
            get {
                return this.extensionDataField;
            }
            set {
                this.extensionDataField = value;
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int Id {
            get {
                return this.IdField;
            }
            set {
                if ((this.IdField.Equals(value) != true)) {
                    this.IdField = value;
                    this.RaisePropertyChanged("Id");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string Name {
            get {
                return this.NameField;
            }
            set {
                if ((object.ReferenceEquals(this.NameField, value) != true)) {
                    this.NameField = value;
                    this.RaisePropertyChanged("Name");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string StateName {
            get {
                return this.StateNameField;
            }
            set {
                if ((object.ReferenceEquals(this.StateNameField, value) != true)) {
                    this.StateNameField = value;
                    this.RaisePropertyChanged("StateName");
                }
            }
        }
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="ImageContent", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [System.SerializableAttribute()]
    public class ImageContent : BrightAuthor.CalveTor.PresentationContent {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ContentIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.TimeSpan DisplayDurationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.TransitionEffect TransitionField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ContentId {
            get {
                return this.ContentIdField;
            }
            set {
                if ((this.ContentIdField.Equals(value) != true)) {
                    this.ContentIdField = value;
                    this.RaisePropertyChanged("ContentId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan DisplayDuration {
            get {
                return this.DisplayDurationField;
            }
            set {
                if ((this.DisplayDurationField.Equals(value) != true)) {
                    this.DisplayDurationField = value;
                    this.RaisePropertyChanged("DisplayDuration");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.TransitionEffect Transition {
            get {
                return this.TransitionField;
            }
            set {
                if ((this.TransitionField.Equals(value) != true)) {
                    this.TransitionField = value;
                    this.RaisePropertyChanged("Transition");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BackgroundImageContent", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [System.SerializableAttribute()]
    public class BackgroundImageContent : BrightAuthor.CalveTor.PresentationContent {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ContentIdField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ContentId {
            get {
                return this.ContentIdField;
            }
            set {
                if ((this.ContentIdField.Equals(value) != true)) {
                    this.ContentIdField = value;
                    this.RaisePropertyChanged("ContentId");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VideoContent", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [System.SerializableAttribute()]
    public class VideoContent : BrightAuthor.CalveTor.PresentationContent {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int ContentIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte VolumeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public int ContentId {
            get {
                return this.ContentIdField;
            }
            set {
                if ((this.ContentIdField.Equals(value) != true)) {
                    this.ContentIdField = value;
                    this.RaisePropertyChanged("ContentId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte Volume {
            get {
                return this.VolumeField;
            }
            set {
                if ((this.VolumeField.Equals(value) != true)) {
                    this.VolumeField = value;
                    this.RaisePropertyChanged("Volume");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VideoStreamContent", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [System.SerializableAttribute()]
    public class VideoStreamContent : BrightAuthor.CalveTor.PresentationContent {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.TimeSpan PlaybackDurationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string URLField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan PlaybackDuration {
            get {
                return this.PlaybackDurationField;
            }
            set {
                if ((this.PlaybackDurationField.Equals(value) != true)) {
                    this.PlaybackDurationField = value;
                    this.RaisePropertyChanged("PlaybackDuration");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string URL {
            get {
                return this.URLField;
            }
            set {
                if ((object.ReferenceEquals(this.URLField, value) != true)) {
                    this.URLField = value;
                    this.RaisePropertyChanged("URL");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="LiveVideoContent", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [System.SerializableAttribute()]
    public class LiveVideoContent : BrightAuthor.CalveTor.PresentationContent {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool OverscanField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.TimeSpan PlaybackDurationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte VolumeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Overscan {
            get {
                return this.OverscanField;
            }
            set {
                if ((this.OverscanField.Equals(value) != true)) {
                    this.OverscanField = value;
                    this.RaisePropertyChanged("Overscan");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.TimeSpan PlaybackDuration {
            get {
                return this.PlaybackDurationField;
            }
            set {
                if ((this.PlaybackDurationField.Equals(value) != true)) {
                    this.PlaybackDurationField = value;
                    this.RaisePropertyChanged("PlaybackDuration");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte Volume {
            get {
                return this.VolumeField;
            }
            set {
                if ((this.VolumeField.Equals(value) != true)) {
                    this.VolumeField = value;
                    this.RaisePropertyChanged("Volume");
                }
            }
        }
    }
}
