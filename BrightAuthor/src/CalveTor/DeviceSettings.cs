namespace BrightAuthor.CalveTor {
    using System.Runtime.Serialization;
    using System;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeviceSettings", Namespace="ALROVIK.WebServices.DTO.2016.06")]
    [System.SerializableAttribute()]
    public class DeviceSettings : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ConcatUnitNameAndSerialField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.DeviceConnectionsPeriod ContentCheckPeriodField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.TimeSpan> ContentDownloadsEndTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.TimeSpan> ContentDownloadsStartTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DescriptionField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DiagnosticWebServerPasswordField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EnableDiagnosticWebServerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EnableEthernetTestField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EnableInternetTestField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EnableLocalWebServerField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EnableLocalWebServerUpdateNotificationsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EnableNetworkDiagnosticsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EnableWirelessTestField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.TimeSpan> HealthReportingEndTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.DeviceConnectionsPeriod HealthReportingPeriodField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<System.TimeSpan> HealthReportingStartTimeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HostnameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LocalWebServerPasswordField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LocalWebServerUserNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.DeviceLogsSettings LogsSettingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.DeviceModel ModelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.DeviceNetworkSettings NetworkSettingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.RemoteSnapshotSettings RemoteSnapshotSettingsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ScreenColorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> TargetBrightWallIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<int> TargetBrightWallScreenNumberField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int TargetGroupIdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string TargetTimeZoneField;
        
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
        public string DiagnosticWebServerPassword {
            get {
                return this.DiagnosticWebServerPasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.DiagnosticWebServerPasswordField, value) != true)) {
                    this.DiagnosticWebServerPasswordField = value;
                    this.RaisePropertyChanged("DiagnosticWebServerPassword");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EnableDiagnosticWebServer {
            get {
                return this.EnableDiagnosticWebServerField;
            }
            set {
                if ((this.EnableDiagnosticWebServerField.Equals(value) != true)) {
                    this.EnableDiagnosticWebServerField = value;
                    this.RaisePropertyChanged("EnableDiagnosticWebServer");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EnableEthernetTest {
            get {
                return this.EnableEthernetTestField;
            }
            set {
                if ((this.EnableEthernetTestField.Equals(value) != true)) {
                    this.EnableEthernetTestField = value;
                    this.RaisePropertyChanged("EnableEthernetTest");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EnableInternetTest {
            get {
                return this.EnableInternetTestField;
            }
            set {
                if ((this.EnableInternetTestField.Equals(value) != true)) {
                    this.EnableInternetTestField = value;
                    this.RaisePropertyChanged("EnableInternetTest");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EnableLocalWebServer {
            get {
                return this.EnableLocalWebServerField;
            }
            set {
                if ((this.EnableLocalWebServerField.Equals(value) != true)) {
                    this.EnableLocalWebServerField = value;
                    this.RaisePropertyChanged("EnableLocalWebServer");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EnableLocalWebServerUpdateNotifications {
            get {
                return this.EnableLocalWebServerUpdateNotificationsField;
            }
            set {
                if ((this.EnableLocalWebServerUpdateNotificationsField.Equals(value) != true)) {
                    this.EnableLocalWebServerUpdateNotificationsField = value;
                    this.RaisePropertyChanged("EnableLocalWebServerUpdateNotifications");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EnableNetworkDiagnostics {
            get {
                return this.EnableNetworkDiagnosticsField;
            }
            set {
                if ((this.EnableNetworkDiagnosticsField.Equals(value) != true)) {
                    this.EnableNetworkDiagnosticsField = value;
                    this.RaisePropertyChanged("EnableNetworkDiagnostics");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EnableWirelessTest {
            get {
                return this.EnableWirelessTestField;
            }
            set {
                if ((this.EnableWirelessTestField.Equals(value) != true)) {
                    this.EnableWirelessTestField = value;
                    this.RaisePropertyChanged("EnableWirelessTest");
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
        public string Hostname {
            get {
                return this.HostnameField;
            }
            set {
                if ((object.ReferenceEquals(this.HostnameField, value) != true)) {
                    this.HostnameField = value;
                    this.RaisePropertyChanged("Hostname");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LocalWebServerPassword {
            get {
                return this.LocalWebServerPasswordField;
            }
            set {
                if ((object.ReferenceEquals(this.LocalWebServerPasswordField, value) != true)) {
                    this.LocalWebServerPasswordField = value;
                    this.RaisePropertyChanged("LocalWebServerPassword");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LocalWebServerUserName {
            get {
                return this.LocalWebServerUserNameField;
            }
            set {
                if ((object.ReferenceEquals(this.LocalWebServerUserNameField, value) != true)) {
                    this.LocalWebServerUserNameField = value;
                    this.RaisePropertyChanged("LocalWebServerUserName");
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
        public System.Nullable<int> TargetBrightWallId {
            get {
                return this.TargetBrightWallIdField;
            }
            set {
                if ((this.TargetBrightWallIdField.Equals(value) != true)) {
                    this.TargetBrightWallIdField = value;
                    this.RaisePropertyChanged("TargetBrightWallId");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<int> TargetBrightWallScreenNumber {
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
        public int TargetGroupId {
            get {
                return this.TargetGroupIdField;
            }
            set {
                if ((this.TargetGroupIdField.Equals(value) != true)) {
                    this.TargetGroupIdField = value;
                    this.RaisePropertyChanged("TargetGroupId");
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
        
        public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;
        
        protected void RaisePropertyChanged(string propertyName) {
            System.ComponentModel.PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if ((propertyChanged != null)) {
                propertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs(propertyName));
            }
        }
    }
}
