namespace BrightAuthor.CalveTor {
    using System.Runtime.Serialization;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="VideoOrImagesPresentationZone", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    public class VideoOrImagesPresentationZone : PresentationZone {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private AnalogOutputMode AnalogOutputField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private AnalogOutputMode AnalogOutput2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private AnalogOutputMode AnalogOutput3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private AudioMixingType AudioMixingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte AudioVolumeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private HDMIOutputMode HDMIOutputField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ImageMode ImageModeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private bool IsFrontField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private SPDIFOutputMode SPDIFOutputField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private USBOutputMode USBOutputField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte VideoVolumeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private ViewMode ViewModeField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AnalogOutputMode AnalogOutput {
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
        public AnalogOutputMode AnalogOutput2 {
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
        public AnalogOutputMode AnalogOutput3 {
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
        public AudioMixingType AudioMixing {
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
        public HDMIOutputMode HDMIOutput {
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
        public ImageMode ImageMode {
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
        public SPDIFOutputMode SPDIFOutput {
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
        public USBOutputMode USBOutput {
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
        public ViewMode ViewMode {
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
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.SerializableAttribute()]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.Runtime.Serialization.DataContractAttribute(Name="EnhancedAudioPresentationZone", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    public class EnhancedAudioPresentationZone : PresentationZone {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private AnalogOutputMode AnalogOutputField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private AnalogOutputMode AnalogOutput2Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private AnalogOutputMode AnalogOutput3Field;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private AudioMixingType AudioMixingField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte AudioVolumeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private byte FadeLengthField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private HDMIOutputMode HDMIOutputField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private SPDIFOutputMode SPDIFOutputField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private USBOutputMode USBOutputField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public AnalogOutputMode AnalogOutput {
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
        public AnalogOutputMode AnalogOutput2 {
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
        public AnalogOutputMode AnalogOutput3 {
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
        public AudioMixingType AudioMixing {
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
        public byte FadeLength {
            get {
                return this.FadeLengthField;
            }
            set {
                if ((this.FadeLengthField.Equals(value) != true)) {
                    this.FadeLengthField = value;
                    this.RaisePropertyChanged("FadeLength");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public HDMIOutputMode HDMIOutput {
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
        public SPDIFOutputMode SPDIFOutput {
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
        public USBOutputMode USBOutput {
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
}
