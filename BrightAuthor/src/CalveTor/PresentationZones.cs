namespace BrightAuthor.CalveTor {
    using System.Runtime.Serialization;
    
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="PresentationZone", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [System.SerializableAttribute()]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BrightAuthor.CalveTor.ImagesPresentationZone))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BrightAuthor.CalveTor.BackgroundImagePresentationZone))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BrightAuthor.CalveTor.VideoPresentationZone))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BrightAuthor.CalveTor.VideoOrImagesPresentationZone))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BrightAuthor.CalveTor.AudioPresentationZone))]
    [System.Runtime.Serialization.KnownTypeAttribute(typeof(BrightAuthor.CalveTor.EnhancedAudioPresentationZone))]
    public class PresentationZone : object, System.Runtime.Serialization.IExtensibleDataObject, System.ComponentModel.INotifyPropertyChanged {
        
        [System.NonSerializedAttribute()]
        private System.Runtime.Serialization.ExtensionDataObject extensionDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<BrightAuthor.CalveTor.PresentationContent> ContentField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ushort HeightField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private int IdField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string NameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ushort WidthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ushort XField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ushort YField;
        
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
        public System.Collections.Generic.List<BrightAuthor.CalveTor.PresentationContent> Content {
            get {
                return this.ContentField;
            }
            set {
                if ((object.ReferenceEquals(this.ContentField, value) != true)) {
                    this.ContentField = value;
                    this.RaisePropertyChanged("Content");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort Height {
            get {
                return this.HeightField;
            }
            set {
                if ((this.HeightField.Equals(value) != true)) {
                    this.HeightField = value;
                    this.RaisePropertyChanged("Height");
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
        public ushort Width {
            get {
                return this.WidthField;
            }
            set {
                if ((this.WidthField.Equals(value) != true)) {
                    this.WidthField = value;
                    this.RaisePropertyChanged("Width");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort X {
            get {
                return this.XField;
            }
            set {
                if ((this.XField.Equals(value) != true)) {
                    this.XField = value;
                    this.RaisePropertyChanged("X");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public ushort Y {
            get {
                return this.YField;
            }
            set {
                if ((this.YField.Equals(value) != true)) {
                    this.YField = value;
                    this.RaisePropertyChanged("Y");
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
    [System.Runtime.Serialization.DataContractAttribute(Name="ImagesPresentationZone", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [System.SerializableAttribute()]
    public class ImagesPresentationZone : BrightAuthor.CalveTor.PresentationZone {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.ImageMode ImageModeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.ImageMode ImageMode {
            get {
                return this.ImageModeField;
            }
            set {
                if ((this.ImageModeField.Equals(value) != true)) {
                    this.ImageModeField = value;
                    this.RaisePropertyChanged("ImageMode");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="BackgroundImagePresentationZone", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [System.SerializableAttribute()]
    public class BackgroundImagePresentationZone : BrightAuthor.CalveTor.PresentationZone {
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="VideoPresentationZone", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [System.SerializableAttribute()]
    public class VideoPresentationZone : BrightAuthor.CalveTor.PresentationZone {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.AnalogOutputMode AnalogOutputField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.AnalogOutputMode AnalogOutput2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.AnalogOutputMode AnalogOutput3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.AudioMixingType AudioMixingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte AudioVolumeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.HDMIOutputMode HDMIOutputField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsFrontField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.SPDIFOutputMode SPDIFOutputField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.USBOutputMode USBOutputField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte VideoVolumeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.ViewMode ViewModeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.AnalogOutputMode AnalogOutput {
            get {
                return this.AnalogOutputField;
            }
            set {
                if ((this.AnalogOutputField.Equals(value) != true)) {
                    this.AnalogOutputField = value;
                    this.RaisePropertyChanged("AnalogOutput");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.AnalogOutputMode AnalogOutput2 {
            get {
                return this.AnalogOutput2Field;
            }
            set {
                if ((this.AnalogOutput2Field.Equals(value) != true)) {
                    this.AnalogOutput2Field = value;
                    this.RaisePropertyChanged("AnalogOutput2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.AnalogOutputMode AnalogOutput3 {
            get {
                return this.AnalogOutput3Field;
            }
            set {
                if ((this.AnalogOutput3Field.Equals(value) != true)) {
                    this.AnalogOutput3Field = value;
                    this.RaisePropertyChanged("AnalogOutput3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.AudioMixingType AudioMixing {
            get {
                return this.AudioMixingField;
            }
            set {
                if ((this.AudioMixingField.Equals(value) != true)) {
                    this.AudioMixingField = value;
                    this.RaisePropertyChanged("AudioMixing");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte AudioVolume {
            get {
                return this.AudioVolumeField;
            }
            set {
                if ((this.AudioVolumeField.Equals(value) != true)) {
                    this.AudioVolumeField = value;
                    this.RaisePropertyChanged("AudioVolume");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.HDMIOutputMode HDMIOutput {
            get {
                return this.HDMIOutputField;
            }
            set {
                if ((this.HDMIOutputField.Equals(value) != true)) {
                    this.HDMIOutputField = value;
                    this.RaisePropertyChanged("HDMIOutput");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public bool IsFront {
            get {
                return this.IsFrontField;
            }
            set {
                if ((this.IsFrontField.Equals(value) != true)) {
                    this.IsFrontField = value;
                    this.RaisePropertyChanged("IsFront");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.SPDIFOutputMode SPDIFOutput {
            get {
                return this.SPDIFOutputField;
            }
            set {
                if ((this.SPDIFOutputField.Equals(value) != true)) {
                    this.SPDIFOutputField = value;
                    this.RaisePropertyChanged("SPDIFOutput");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.USBOutputMode USBOutput {
            get {
                return this.USBOutputField;
            }
            set {
                if ((this.USBOutputField.Equals(value) != true)) {
                    this.USBOutputField = value;
                    this.RaisePropertyChanged("USBOutput");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte VideoVolume {
            get {
                return this.VideoVolumeField;
            }
            set {
                if ((this.VideoVolumeField.Equals(value) != true)) {
                    this.VideoVolumeField = value;
                    this.RaisePropertyChanged("VideoVolume");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.ViewMode ViewMode {
            get {
                return this.ViewModeField;
            }
            set {
                if ((this.ViewModeField.Equals(value) != true)) {
                    this.ViewModeField = value;
                    this.RaisePropertyChanged("ViewMode");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="AudioPresentationZone", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [System.SerializableAttribute()]
    public class AudioPresentationZone : BrightAuthor.CalveTor.PresentationZone {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.AnalogOutputMode AnalogOutputField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.AnalogOutputMode AnalogOutput2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.AnalogOutputMode AnalogOutput3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.AudioMixingType AudioMixingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte AudioVolumeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.HDMIOutputMode HDMIOutputField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.SPDIFOutputMode SPDIFOutputField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.USBOutputMode USBOutputField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.AnalogOutputMode AnalogOutput {
            get {
                return this.AnalogOutputField;
            }
            set {
                if ((this.AnalogOutputField.Equals(value) != true)) {
                    this.AnalogOutputField = value;
                    this.RaisePropertyChanged("AnalogOutput");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.AnalogOutputMode AnalogOutput2 {
            get {
                return this.AnalogOutput2Field;
            }
            set {
                if ((this.AnalogOutput2Field.Equals(value) != true)) {
                    this.AnalogOutput2Field = value;
                    this.RaisePropertyChanged("AnalogOutput2");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.AnalogOutputMode AnalogOutput3 {
            get {
                return this.AnalogOutput3Field;
            }
            set {
                if ((this.AnalogOutput3Field.Equals(value) != true)) {
                    this.AnalogOutput3Field = value;
                    this.RaisePropertyChanged("AnalogOutput3");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.AudioMixingType AudioMixing {
            get {
                return this.AudioMixingField;
            }
            set {
                if ((this.AudioMixingField.Equals(value) != true)) {
                    this.AudioMixingField = value;
                    this.RaisePropertyChanged("AudioMixing");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public byte AudioVolume {
            get {
                return this.AudioVolumeField;
            }
            set {
                if ((this.AudioVolumeField.Equals(value) != true)) {
                    this.AudioVolumeField = value;
                    this.RaisePropertyChanged("AudioVolume");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.HDMIOutputMode HDMIOutput {
            get {
                return this.HDMIOutputField;
            }
            set {
                if ((this.HDMIOutputField.Equals(value) != true)) {
                    this.HDMIOutputField = value;
                    this.RaisePropertyChanged("HDMIOutput");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.SPDIFOutputMode SPDIFOutput {
            get {
                return this.SPDIFOutputField;
            }
            set {
                if ((this.SPDIFOutputField.Equals(value) != true)) {
                    this.SPDIFOutputField = value;
                    this.RaisePropertyChanged("SPDIFOutput");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.USBOutputMode USBOutput {
            get {
                return this.USBOutputField;
            }
            set {
                if ((this.USBOutputField.Equals(value) != true)) {
                    this.USBOutputField = value;
                    this.RaisePropertyChanged("USBOutput");
                }
            }
        }
    }
    
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="CompletePresentation", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [System.SerializableAttribute()]
    public class CompletePresentation : BrightAuthor.CalveTor.Presentation {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.FileInfo AutoplayFileField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<BrightAuthor.CalveTor.FileInfo> FilesField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.FileInfo ResourcesFileField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.PresentationStatus StatusField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.FileInfo ThumbnailFileField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private BrightAuthor.CalveTor.FileInfo UserDefinedEventsFileField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.FileInfo AutoplayFile {
            get {
                return this.AutoplayFileField;
            }
            set {
                if ((object.ReferenceEquals(this.AutoplayFileField, value) != true)) {
                    this.AutoplayFileField = value;
                    this.RaisePropertyChanged("AutoplayFile");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<BrightAuthor.CalveTor.FileInfo> Files {
            get {
                return this.FilesField;
            }
            set {
                if ((object.ReferenceEquals(this.FilesField, value) != true)) {
                    this.FilesField = value;
                    this.RaisePropertyChanged("Files");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.FileInfo ResourcesFile {
            get {
                return this.ResourcesFileField;
            }
            set {
                if ((object.ReferenceEquals(this.ResourcesFileField, value) != true)) {
                    this.ResourcesFileField = value;
                    this.RaisePropertyChanged("ResourcesFile");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.PresentationStatus Status {
            get {
                return this.StatusField;
            }
            set {
                if ((this.StatusField.Equals(value) != true)) {
                    this.StatusField = value;
                    this.RaisePropertyChanged("Status");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.FileInfo ThumbnailFile {
            get {
                return this.ThumbnailFileField;
            }
            set {
                if ((object.ReferenceEquals(this.ThumbnailFileField, value) != true)) {
                    this.ThumbnailFileField = value;
                    this.RaisePropertyChanged("ThumbnailFile");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public BrightAuthor.CalveTor.FileInfo UserDefinedEventsFile {
            get {
                return this.UserDefinedEventsFileField;
            }
            set {
                if ((object.ReferenceEquals(this.UserDefinedEventsFileField, value) != true)) {
                    this.UserDefinedEventsFileField = value;
                    this.RaisePropertyChanged("UserDefinedEventsFile");
                }
            }
        }
    }
}
