namespace BrightAuthor.CalveTor {
    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="RemoteSnapshotSettings", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    public class RemoteSnapshotSettings : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.TimeSpan CaptureIntervalField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte ImageQualityField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ScreenOrientation ScreenOrientationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ushort ScreenShotsCountLimitField;
        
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
        public System.TimeSpan CaptureInterval {
            get {
                return this.CaptureIntervalField;
            }
            set {
                if ((this.CaptureIntervalField.Equals(value) != true)) {
                    this.CaptureIntervalField = value;
                    this.RaisePropertyChanged("CaptureInterval");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool Enabled {
            get {
                return this.EnabledField;
            }
            set {
                if ((this.EnabledField.Equals(value) != true)) {
                    this.EnabledField = value;
                    this.RaisePropertyChanged("Enabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte ImageQuality {
            get {
                return this.ImageQualityField;
            }
            set {
                if ((this.ImageQualityField.Equals(value) != true)) {
                    this.ImageQualityField = value;
                    this.RaisePropertyChanged("ImageQuality");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ScreenOrientation ScreenOrientation {
            get {
                return this.ScreenOrientationField;
            }
            set {
                if ((this.ScreenOrientationField.Equals(value) != true)) {
                    this.ScreenOrientationField = value;
                    this.RaisePropertyChanged("ScreenOrientation");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort ScreenShotsCountLimit {
            get {
                return this.ScreenShotsCountLimitField;
            }
            set {
                if ((this.ScreenShotsCountLimitField.Equals(value) != true)) {
                    this.ScreenShotsCountLimitField = value;
                    this.RaisePropertyChanged("ScreenShotsCountLimit");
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

    [System.Serializable()]
    [System.Diagnostics.DebuggerStepThrough()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="DeviceWiredSettings", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    public class DeviceWiredSettings : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool ContentDownloadEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DNS1Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DNS2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DNS3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string DefaultGatewayField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool HealthReportingEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string IpAddressField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool LogsUploadEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool MediaFeedsDownloadEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<uint> RateLimitDuringInitialDownloadsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<uint> RateLimitInsideContentDownloadWindowField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Nullable<uint> RateLimitOutsideContentDownloadWindowField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string SubnetMaskField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool TextFeedsDownloadEnabledField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool UseDHCPField;

        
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
        public bool ContentDownloadEnabled {
            get {
                return this.ContentDownloadEnabledField;
            }
            set {
                if ((this.ContentDownloadEnabledField.Equals(value) != true)) {
                    this.ContentDownloadEnabledField = value;
                    this.RaisePropertyChanged("ContentDownloadEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DNS1 {
            get {
                return this.DNS1Field;
            }
            set {
                if ((object.ReferenceEquals(this.DNS1Field, value) != true)) {
                    this.DNS1Field = value;
                    this.RaisePropertyChanged("DNS1");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DNS2 {
            get {
                return this.DNS2Field;
            }
            set {
                if ((object.ReferenceEquals(this.DNS2Field, value) != true)) {
                    this.DNS2Field = value;
                    this.RaisePropertyChanged("DNS2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DNS3 {
            get {
                return this.DNS3Field;
            }
            set {
                if ((object.ReferenceEquals(this.DNS3Field, value) != true)) {
                    this.DNS3Field = value;
                    this.RaisePropertyChanged("DNS3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string DefaultGateway {
            get {
                return this.DefaultGatewayField;
            }
            set {
                if ((object.ReferenceEquals(this.DefaultGatewayField, value) != true)) {
                    this.DefaultGatewayField = value;
                    this.RaisePropertyChanged("DefaultGateway");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool HealthReportingEnabled {
            get {
                return this.HealthReportingEnabledField;
            }
            set {
                if ((this.HealthReportingEnabledField.Equals(value) != true)) {
                    this.HealthReportingEnabledField = value;
                    this.RaisePropertyChanged("HealthReportingEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string IpAddress {
            get {
                return this.IpAddressField;
            }
            set {
                if ((object.ReferenceEquals(this.IpAddressField, value) != true)) {
                    this.IpAddressField = value;
                    this.RaisePropertyChanged("IpAddress");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool LogsUploadEnabled {
            get {
                return this.LogsUploadEnabledField;
            }
            set {
                if ((this.LogsUploadEnabledField.Equals(value) != true)) {
                    this.LogsUploadEnabledField = value;
                    this.RaisePropertyChanged("LogsUploadEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool MediaFeedsDownloadEnabled {
            get {
                return this.MediaFeedsDownloadEnabledField;
            }
            set {
                if ((this.MediaFeedsDownloadEnabledField.Equals(value) != true)) {
                    this.MediaFeedsDownloadEnabledField = value;
                    this.RaisePropertyChanged("MediaFeedsDownloadEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<uint> RateLimitDuringInitialDownloads {
            get {
                return this.RateLimitDuringInitialDownloadsField;
            }
            set {
                if ((this.RateLimitDuringInitialDownloadsField.Equals(value) != true)) {
                    this.RateLimitDuringInitialDownloadsField = value;
                    this.RaisePropertyChanged("RateLimitDuringInitialDownloads");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<uint> RateLimitInsideContentDownloadWindow {
            get {
                return this.RateLimitInsideContentDownloadWindowField;
            }
            set {
                if ((this.RateLimitInsideContentDownloadWindowField.Equals(value) != true)) {
                    this.RateLimitInsideContentDownloadWindowField = value;
                    this.RaisePropertyChanged("RateLimitInsideContentDownloadWindow");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Nullable<uint> RateLimitOutsideContentDownloadWindow {
            get {
                return this.RateLimitOutsideContentDownloadWindowField;
            }
            set {
                if ((this.RateLimitOutsideContentDownloadWindowField.Equals(value) != true)) {
                    this.RateLimitOutsideContentDownloadWindowField = value;
                    this.RaisePropertyChanged("RateLimitOutsideContentDownloadWindow");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string SubnetMask {
            get {
                return this.SubnetMaskField;
            }
            set {
                if ((object.ReferenceEquals(this.SubnetMaskField, value) != true)) {
                    this.SubnetMaskField = value;
                    this.RaisePropertyChanged("SubnetMask");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool TextFeedsDownloadEnabled {
            get {
                return this.TextFeedsDownloadEnabledField;
            }
            set {
                if ((this.TextFeedsDownloadEnabledField.Equals(value) != true)) {
                    this.TextFeedsDownloadEnabledField = value;
                    this.RaisePropertyChanged("TextFeedsDownloadEnabled");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool UseDHCP {
            get {
                return this.UseDHCPField;
            }
            set {
                if ((this.UseDHCPField.Equals(value) != true)) {
                    this.UseDHCPField = value;
                    this.RaisePropertyChanged("UseDHCP");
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
