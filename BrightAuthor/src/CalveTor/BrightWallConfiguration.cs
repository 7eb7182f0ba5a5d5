namespace BrightAuthor.CalveTor {
    using System.Runtime.Serialization;
    using System.ServiceModel;




    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BrightWallConfiguration", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [System.SerializableAttribute()]
    public class BrightWallConfiguration : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private short BezelHeightField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.MeasureUnit BezelUnitsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private short BezelWidthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<BrightAuthor.CalveTor.BrightWallGroupInfo> BrightWallGroupsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<BrightAuthor.CalveTor.BrightWallPresentationInfo> BrightWallPresentationsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte ColumnsCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime CreationDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.DeviceModel DeviceModelField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte PTPDomainField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte RowsCountField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private short ScreenHeightField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.ScreenOrientation ScreenOrientationField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.ScreenOverscan ScreenOverscanField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private short ScreenWidthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.ConnectorType VideoConnectorField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.VideoMode VideoModeField;
        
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
        public short BezelHeight {
            get {
                return this.BezelHeightField;
            }
            set {
                if ((this.BezelHeightField.Equals(value) != true)) {
                    this.BezelHeightField = value;
                    this.RaisePropertyChanged("BezelHeight");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.MeasureUnit BezelUnits {
            get {
                return this.BezelUnitsField;
            }
            set {
                if ((this.BezelUnitsField.Equals(value) != true)) {
                    this.BezelUnitsField = value;
                    this.RaisePropertyChanged("BezelUnits");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public short BezelWidth {
            get {
                return this.BezelWidthField;
            }
            set {
                if ((this.BezelWidthField.Equals(value) != true)) {
                    this.BezelWidthField = value;
                    this.RaisePropertyChanged("BezelWidth");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<BrightAuthor.CalveTor.BrightWallGroupInfo> BrightWallGroups {
            get {
                return this.BrightWallGroupsField;
            }
            set {
                if ((object.ReferenceEquals(this.BrightWallGroupsField, value) != true)) {
                    this.BrightWallGroupsField = value;
                    this.RaisePropertyChanged("BrightWallGroups");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<BrightAuthor.CalveTor.BrightWallPresentationInfo> BrightWallPresentations {
            get {
                return this.BrightWallPresentationsField;
            }
            set {
                if ((object.ReferenceEquals(this.BrightWallPresentationsField, value) != true)) {
                    this.BrightWallPresentationsField = value;
                    this.RaisePropertyChanged("BrightWallPresentations");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte ColumnsCount {
            get {
                return this.ColumnsCountField;
            }
            set {
                if ((this.ColumnsCountField.Equals(value) != true)) {
                    this.ColumnsCountField = value;
                    this.RaisePropertyChanged("ColumnsCount");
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
        public BrightAuthor.CalveTor.DeviceModel DeviceModel {
            get {
                return this.DeviceModelField;
            }
            set {
                if ((this.DeviceModelField.Equals(value) != true)) {
                    this.DeviceModelField = value;
                    this.RaisePropertyChanged("DeviceModel");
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
        public byte PTPDomain {
            get {
                return this.PTPDomainField;
            }
            set {
                if ((this.PTPDomainField.Equals(value) != true)) {
                    this.PTPDomainField = value;
                    this.RaisePropertyChanged("PTPDomain");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte RowsCount {
            get {
                return this.RowsCountField;
            }
            set {
                if ((this.RowsCountField.Equals(value) != true)) {
                    this.RowsCountField = value;
                    this.RaisePropertyChanged("RowsCount");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public short ScreenHeight {
            get {
                return this.ScreenHeightField;
            }
            set {
                if ((this.ScreenHeightField.Equals(value) != true)) {
                    this.ScreenHeightField = value;
                    this.RaisePropertyChanged("ScreenHeight");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.ScreenOrientation ScreenOrientation {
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
        public BrightAuthor.CalveTor.ScreenOverscan ScreenOverscan {
            get {
                return this.ScreenOverscanField;
            }
            set {
                if ((this.ScreenOverscanField.Equals(value) != true)) {
                    this.ScreenOverscanField = value;
                    this.RaisePropertyChanged("ScreenOverscan");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public short ScreenWidth {
            get {
                return this.ScreenWidthField;
            }
            set {
                if ((this.ScreenWidthField.Equals(value) != true)) {
                    this.ScreenWidthField = value;
                    this.RaisePropertyChanged("ScreenWidth");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.ConnectorType VideoConnector {
            get {
                return this.VideoConnectorField;
            }
            set {
                if ((this.VideoConnectorField.Equals(value) != true)) {
                    this.VideoConnectorField = value;
                    this.RaisePropertyChanged("VideoConnector");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.VideoMode VideoMode {
            get {
                return this.VideoModeField;
            }
            set {
                if ((this.VideoModeField.Equals(value) != true)) {
                    this.VideoModeField = value;
                    this.RaisePropertyChanged("VideoMode");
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
