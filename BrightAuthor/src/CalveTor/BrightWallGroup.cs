namespace BrightAuthor.CalveTor {
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BrightWallGroup", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [System.SerializableAttribute()]
    public partial class BrightWallGroup : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {

        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.DeviceAutorunInfo AutorunField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<BrightAuthor.CalveTor.BrightWallInfo> BrightWallsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ushort BrightWallsCountField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.BrightWallConfiguration ConfigurationField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CreationDateField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ushort DevicesCountField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<BrightAuthor.CalveTor.DeviceHealthStatus> DevicesHealthStatusField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ushort DynamicDataSizeLimitField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EnableSerialDebuggingField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EnableStorageSpaceLimitField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool EnableSystemLogDebuggingField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HD920_970FirmwareField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int HD920_970FirmwareIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HD922_972FirmwareField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int HD922_972FirmwareIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HDX20FirmwareField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int HDX20FirmwareIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HDX22FirmwareField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int HDX22FirmwareIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HDX23FirmwareField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int HDX23FirmwareIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HDX4_HSX4_LSX4FirmwareField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int HDX4_HSX4_LSX4FirmwareIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HOX23FirmwareField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int HOX23FirmwareIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string HSX23FirmwareField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int HSX23FirmwareIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ushort HtmlDataSizeLimitField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ushort HtmlLocalStorageSizeLimitField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LSX22FirmwareField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int LSX22FirmwareIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string LSX23FirmwareField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int LSX23FirmwareIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<BrightAuthor.CalveTor.Permission> PermissionsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<BrightAuthor.CalveTor.BrightWallPresentationInfo> PresentationsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ushort PublishedDataSizeLimitField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.StorageSpaceLimitUnit StorageSpaceLimitUnitsField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ushort WebDatabaseSizeLimitField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string XCX55FirmwareField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int XCX55FirmwareIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string XDX30FirmwareField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int XDX30FirmwareIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string XDX32FirmwareField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int XDX32FirmwareIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string XDX33FirmwareField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int XDX33FirmwareIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string XDX34_XTX44FirmwareField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int XDX34_XTX44FirmwareIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string XTX43FirmwareField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int XTX43FirmwareIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string XTX45_XDX35_HDX25_LS4X5_HS1X5FirmwareField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int XTX45_XDX35_HDX25_LS4X5_HS1X5FirmwareIdField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string _4KX42FirmwareField;

        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int _4KX42FirmwareIdField;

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
        public System.Collections.Generic.List<BrightAuthor.CalveTor.BrightWallInfo> BrightWalls {
            get {
                return this.BrightWallsField;
            }
            set {
                if ((object.ReferenceEquals(this.BrightWallsField, value) != true)) {
                    this.BrightWallsField = value;
                    this.RaisePropertyChanged("BrightWalls");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort BrightWallsCount {
            get {
                return this.BrightWallsCountField;
            }
            set {
                if ((this.BrightWallsCountField.Equals(value) != true)) {
                    this.BrightWallsCountField = value;
                    this.RaisePropertyChanged("BrightWallsCount");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.BrightWallConfiguration Configuration {
            get {
                return this.ConfigurationField;
            }
            set {
                if ((object.ReferenceEquals(this.ConfigurationField, value) != true)) {
                    this.ConfigurationField = value;
                    this.RaisePropertyChanged("Configuration");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime CreationDate {
            get {
                return this.CreationDateField;
            }
            set {
                if ((this.CreationDateField.Equals(value) != true)) {
                    this.CreationDateField = value;
                    this.RaisePropertyChanged("CreationDate");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort DevicesCount {
            get {
                return this.DevicesCountField;
            }
            set {
                if ((this.DevicesCountField.Equals(value) != true)) {
                    this.DevicesCountField = value;
                    this.RaisePropertyChanged("DevicesCount");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<BrightAuthor.CalveTor.DeviceHealthStatus> DevicesHealthStatus {
            get {
                return this.DevicesHealthStatusField;
            }
            set {
                if ((object.ReferenceEquals(this.DevicesHealthStatusField, value) != true)) {
                    this.DevicesHealthStatusField = value;
                    this.RaisePropertyChanged("DevicesHealthStatus");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort DynamicDataSizeLimit {
            get {
                return this.DynamicDataSizeLimitField;
            }
            set {
                if ((this.DynamicDataSizeLimitField.Equals(value) != true)) {
                    this.DynamicDataSizeLimitField = value;
                    this.RaisePropertyChanged("DynamicDataSizeLimit");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EnableSerialDebugging {
            get {
                return this.EnableSerialDebuggingField;
            }
            set {
                if ((this.EnableSerialDebuggingField.Equals(value) != true)) {
                    this.EnableSerialDebuggingField = value;
                    this.RaisePropertyChanged("EnableSerialDebugging");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EnableStorageSpaceLimit {
            get {
                return this.EnableStorageSpaceLimitField;
            }
            set {
                if ((this.EnableStorageSpaceLimitField.Equals(value) != true)) {
                    this.EnableStorageSpaceLimitField = value;
                    this.RaisePropertyChanged("EnableStorageSpaceLimit");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool EnableSystemLogDebugging {
            get {
                return this.EnableSystemLogDebuggingField;
            }
            set {
                if ((this.EnableSystemLogDebuggingField.Equals(value) != true)) {
                    this.EnableSystemLogDebuggingField = value;
                    this.RaisePropertyChanged("EnableSystemLogDebugging");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HD920_970Firmware {
            get {
                return this.HD920_970FirmwareField;
            }
            set {
                if ((object.ReferenceEquals(this.HD920_970FirmwareField, value) != true)) {
                    this.HD920_970FirmwareField = value;
                    this.RaisePropertyChanged("HD920_970Firmware");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int HD920_970FirmwareId {
            get {
                return this.HD920_970FirmwareIdField;
            }
            set {
                if ((this.HD920_970FirmwareIdField.Equals(value) != true)) {
                    this.HD920_970FirmwareIdField = value;
                    this.RaisePropertyChanged("HD920_970FirmwareId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HD922_972Firmware {
            get {
                return this.HD922_972FirmwareField;
            }
            set {
                if ((object.ReferenceEquals(this.HD922_972FirmwareField, value) != true)) {
                    this.HD922_972FirmwareField = value;
                    this.RaisePropertyChanged("HD922_972Firmware");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int HD922_972FirmwareId {
            get {
                return this.HD922_972FirmwareIdField;
            }
            set {
                if ((this.HD922_972FirmwareIdField.Equals(value) != true)) {
                    this.HD922_972FirmwareIdField = value;
                    this.RaisePropertyChanged("HD922_972FirmwareId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HDX20Firmware {
            get {
                return this.HDX20FirmwareField;
            }
            set {
                if ((object.ReferenceEquals(this.HDX20FirmwareField, value) != true)) {
                    this.HDX20FirmwareField = value;
                    this.RaisePropertyChanged("HDX20Firmware");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int HDX20FirmwareId {
            get {
                return this.HDX20FirmwareIdField;
            }
            set {
                if ((this.HDX20FirmwareIdField.Equals(value) != true)) {
                    this.HDX20FirmwareIdField = value;
                    this.RaisePropertyChanged("HDX20FirmwareId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HDX22Firmware {
            get {
                return this.HDX22FirmwareField;
            }
            set {
                if ((object.ReferenceEquals(this.HDX22FirmwareField, value) != true)) {
                    this.HDX22FirmwareField = value;
                    this.RaisePropertyChanged("HDX22Firmware");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int HDX22FirmwareId {
            get {
                return this.HDX22FirmwareIdField;
            }
            set {
                if ((this.HDX22FirmwareIdField.Equals(value) != true)) {
                    this.HDX22FirmwareIdField = value;
                    this.RaisePropertyChanged("HDX22FirmwareId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HDX23Firmware {
            get {
                return this.HDX23FirmwareField;
            }
            set {
                if ((object.ReferenceEquals(this.HDX23FirmwareField, value) != true)) {
                    this.HDX23FirmwareField = value;
                    this.RaisePropertyChanged("HDX23Firmware");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int HDX23FirmwareId {
            get {
                return this.HDX23FirmwareIdField;
            }
            set {
                if ((this.HDX23FirmwareIdField.Equals(value) != true)) {
                    this.HDX23FirmwareIdField = value;
                    this.RaisePropertyChanged("HDX23FirmwareId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HDX4_HSX4_LSX4Firmware {
            get {
                return this.HDX4_HSX4_LSX4FirmwareField;
            }
            set {
                if ((object.ReferenceEquals(this.HDX4_HSX4_LSX4FirmwareField, value) != true)) {
                    this.HDX4_HSX4_LSX4FirmwareField = value;
                    this.RaisePropertyChanged("HDX4_HSX4_LSX4Firmware");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int HDX4_HSX4_LSX4FirmwareId {
            get {
                return this.HDX4_HSX4_LSX4FirmwareIdField;
            }
            set {
                if ((this.HDX4_HSX4_LSX4FirmwareIdField.Equals(value) != true)) {
                    this.HDX4_HSX4_LSX4FirmwareIdField = value;
                    this.RaisePropertyChanged("HDX4_HSX4_LSX4FirmwareId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HOX23Firmware {
            get {
                return this.HOX23FirmwareField;
            }
            set {
                if ((object.ReferenceEquals(this.HOX23FirmwareField, value) != true)) {
                    this.HOX23FirmwareField = value;
                    this.RaisePropertyChanged("HOX23Firmware");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int HOX23FirmwareId {
            get {
                return this.HOX23FirmwareIdField;
            }
            set {
                if ((this.HOX23FirmwareIdField.Equals(value) != true)) {
                    this.HOX23FirmwareIdField = value;
                    this.RaisePropertyChanged("HOX23FirmwareId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string HSX23Firmware {
            get {
                return this.HSX23FirmwareField;
            }
            set {
                if ((object.ReferenceEquals(this.HSX23FirmwareField, value) != true)) {
                    this.HSX23FirmwareField = value;
                    this.RaisePropertyChanged("HSX23Firmware");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int HSX23FirmwareId {
            get {
                return this.HSX23FirmwareIdField;
            }
            set {
                if ((this.HSX23FirmwareIdField.Equals(value) != true)) {
                    this.HSX23FirmwareIdField = value;
                    this.RaisePropertyChanged("HSX23FirmwareId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort HtmlDataSizeLimit {
            get {
                return this.HtmlDataSizeLimitField;
            }
            set {
                if ((this.HtmlDataSizeLimitField.Equals(value) != true)) {
                    this.HtmlDataSizeLimitField = value;
                    this.RaisePropertyChanged("HtmlDataSizeLimit");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort HtmlLocalStorageSizeLimit {
            get {
                return this.HtmlLocalStorageSizeLimitField;
            }
            set {
                if ((this.HtmlLocalStorageSizeLimitField.Equals(value) != true)) {
                    this.HtmlLocalStorageSizeLimitField = value;
                    this.RaisePropertyChanged("HtmlLocalStorageSizeLimit");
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
        public string LSX22Firmware {
            get {
                return this.LSX22FirmwareField;
            }
            set {
                if ((object.ReferenceEquals(this.LSX22FirmwareField, value) != true)) {
                    this.LSX22FirmwareField = value;
                    this.RaisePropertyChanged("LSX22Firmware");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LSX22FirmwareId {
            get {
                return this.LSX22FirmwareIdField;
            }
            set {
                if ((this.LSX22FirmwareIdField.Equals(value) != true)) {
                    this.LSX22FirmwareIdField = value;
                    this.RaisePropertyChanged("LSX22FirmwareId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string LSX23Firmware {
            get {
                return this.LSX23FirmwareField;
            }
            set {
                if ((object.ReferenceEquals(this.LSX23FirmwareField, value) != true)) {
                    this.LSX23FirmwareField = value;
                    this.RaisePropertyChanged("LSX23Firmware");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int LSX23FirmwareId {
            get {
                return this.LSX23FirmwareIdField;
            }
            set {
                if ((this.LSX23FirmwareIdField.Equals(value) != true)) {
                    this.LSX23FirmwareIdField = value;
                    this.RaisePropertyChanged("LSX23FirmwareId");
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
        public System.Collections.Generic.List<BrightAuthor.CalveTor.BrightWallPresentationInfo> Presentations {
            get {
                return this.PresentationsField;
            }
            set {
                if ((object.ReferenceEquals(this.PresentationsField, value) != true)) {
                    this.PresentationsField = value;
                    this.RaisePropertyChanged("Presentations");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort PublishedDataSizeLimit {
            get {
                return this.PublishedDataSizeLimitField;
            }
            set {
                if ((this.PublishedDataSizeLimitField.Equals(value) != true)) {
                    this.PublishedDataSizeLimitField = value;
                    this.RaisePropertyChanged("PublishedDataSizeLimit");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.StorageSpaceLimitUnit StorageSpaceLimitUnits {
            get {
                return this.StorageSpaceLimitUnitsField;
            }
            set {
                if ((this.StorageSpaceLimitUnitsField.Equals(value) != true)) {
                    this.StorageSpaceLimitUnitsField = value;
                    this.RaisePropertyChanged("StorageSpaceLimitUnits");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort WebDatabaseSizeLimit {
            get {
                return this.WebDatabaseSizeLimitField;
            }
            set {
                if ((this.WebDatabaseSizeLimitField.Equals(value) != true)) {
                    this.WebDatabaseSizeLimitField = value;
                    this.RaisePropertyChanged("WebDatabaseSizeLimit");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string XCX55Firmware {
            get {
                return this.XCX55FirmwareField;
            }
            set {
                if ((object.ReferenceEquals(this.XCX55FirmwareField, value) != true)) {
                    this.XCX55FirmwareField = value;
                    this.RaisePropertyChanged("XCX55Firmware");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int XCX55FirmwareId {
            get {
                return this.XCX55FirmwareIdField;
            }
            set {
                if ((this.XCX55FirmwareIdField.Equals(value) != true)) {
                    this.XCX55FirmwareIdField = value;
                    this.RaisePropertyChanged("XCX55FirmwareId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string XDX30Firmware {
            get {
                return this.XDX30FirmwareField;
            }
            set {
                if ((object.ReferenceEquals(this.XDX30FirmwareField, value) != true)) {
                    this.XDX30FirmwareField = value;
                    this.RaisePropertyChanged("XDX30Firmware");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int XDX30FirmwareId {
            get {
                return this.XDX30FirmwareIdField;
            }
            set {
                if ((this.XDX30FirmwareIdField.Equals(value) != true)) {
                    this.XDX30FirmwareIdField = value;
                    this.RaisePropertyChanged("XDX30FirmwareId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string XDX32Firmware {
            get {
                return this.XDX32FirmwareField;
            }
            set {
                if ((object.ReferenceEquals(this.XDX32FirmwareField, value) != true)) {
                    this.XDX32FirmwareField = value;
                    this.RaisePropertyChanged("XDX32Firmware");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int XDX32FirmwareId {
            get {
                return this.XDX32FirmwareIdField;
            }
            set {
                if ((this.XDX32FirmwareIdField.Equals(value) != true)) {
                    this.XDX32FirmwareIdField = value;
                    this.RaisePropertyChanged("XDX32FirmwareId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string XDX33Firmware {
            get {
                return this.XDX33FirmwareField;
            }
            set {
                if ((object.ReferenceEquals(this.XDX33FirmwareField, value) != true)) {
                    this.XDX33FirmwareField = value;
                    this.RaisePropertyChanged("XDX33Firmware");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int XDX33FirmwareId {
            get {
                return this.XDX33FirmwareIdField;
            }
            set {
                if ((this.XDX33FirmwareIdField.Equals(value) != true)) {
                    this.XDX33FirmwareIdField = value;
                    this.RaisePropertyChanged("XDX33FirmwareId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string XDX34_XTX44Firmware {
            get {
                return this.XDX34_XTX44FirmwareField;
            }
            set {
                if ((object.ReferenceEquals(this.XDX34_XTX44FirmwareField, value) != true)) {
                    this.XDX34_XTX44FirmwareField = value;
                    this.RaisePropertyChanged("XDX34_XTX44Firmware");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int XDX34_XTX44FirmwareId {
            get {
                return this.XDX34_XTX44FirmwareIdField;
            }
            set {
                if ((this.XDX34_XTX44FirmwareIdField.Equals(value) != true)) {
                    this.XDX34_XTX44FirmwareIdField = value;
                    this.RaisePropertyChanged("XDX34_XTX44FirmwareId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string XTX43Firmware {
            get {
                return this.XTX43FirmwareField;
            }
            set {
                if ((object.ReferenceEquals(this.XTX43FirmwareField, value) != true)) {
                    this.XTX43FirmwareField = value;
                    this.RaisePropertyChanged("XTX43Firmware");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int XTX43FirmwareId {
            get {
                return this.XTX43FirmwareIdField;
            }
            set {
                if ((this.XTX43FirmwareIdField.Equals(value) != true)) {
                    this.XTX43FirmwareIdField = value;
                    this.RaisePropertyChanged("XTX43FirmwareId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public string XTX45_XDX35_HDX25_LS4X5_HS1X5Firmware {
            get {
                return this.XTX45_XDX35_HDX25_LS4X5_HS1X5FirmwareField;
            }
            set {
                if ((object.ReferenceEquals(this.XTX45_XDX35_HDX25_LS4X5_HS1X5FirmwareField, value) != true)) {
                    this.XTX45_XDX35_HDX25_LS4X5_HS1X5FirmwareField = value;
                    this.RaisePropertyChanged("XTX45_XDX35_HDX25_LS4X5_HS1X5Firmware");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute()]
        public int XTX45_XDX35_HDX25_LS4X5_HS1X5FirmwareId {
            get {
                return this.XTX45_XDX35_HDX25_LS4X5_HS1X5FirmwareIdField;
            }
            set {
                if ((this.XTX45_XDX35_HDX25_LS4X5_HS1X5FirmwareIdField.Equals(value) != true)) {
                    this.XTX45_XDX35_HDX25_LS4X5_HS1X5FirmwareIdField = value;
                    this.RaisePropertyChanged("XTX45_XDX35_HDX25_LS4X5_HS1X5FirmwareId");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name="4KX42Firmware")]
        public string _4KX42Firmware {
            get {
                return this._4KX42FirmwareField;
            }
            set {
                if ((object.ReferenceEquals(this._4KX42FirmwareField, value) != true)) {
                    this._4KX42FirmwareField = value;
                    this.RaisePropertyChanged("_4KX42Firmware");
                }
            }
        }

        [System.Runtime.Serialization.DataMemberAttribute(Name="4KX42FirmwareId")]
        public int _4KX42FirmwareId {
            get {
                return this._4KX42FirmwareIdField;
            }
            set {
                if ((this._4KX42FirmwareIdField.Equals(value) != true)) {
                    this._4KX42FirmwareIdField = value;
                    this.RaisePropertyChanged("_4KX42FirmwareId");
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
