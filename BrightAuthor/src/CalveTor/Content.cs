namespace BrightAuthor.CalveTor {
    [System.Serializable]
    [System.Diagnostics.DebuggerStepThrough]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.Runtime.Serialization", "4.0.0.0")]
    [System.Runtime.Serialization.DataContractAttribute(Name="Content", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    public class Content : LibraryItem {
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<DynamicPlaylistInfo> DynamicPlaylistsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FileHashField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime FileLastModifiedDateField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string FileNameField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private long FileSizeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<LiveMediaFeedInfo> LiveMediaFeedsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private MediaType MediaTypeField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<Permission> PermissionsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string PhysicalPathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<PresentationInfo> PresentationsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ProbeDataField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.List<TaggedPlaylistInfo> TaggedPlaylistsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.Collections.Generic.Dictionary<string, string> TagsField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private string ThumbPathField;
        
        [System.Runtime.Serialization.OptionalFieldAttribute()]
        private System.DateTime UploadDateField;
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<DynamicPlaylistInfo> DynamicPlaylists {
            get {
                return this.DynamicPlaylistsField;
            }
            set {
                if ((object.ReferenceEquals(this.DynamicPlaylistsField, value) != true)) {
                    this.DynamicPlaylistsField = value;
                    this.RaisePropertyChanged("DynamicPlaylists");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileHash {
            get {
                return this.FileHashField;
            }
            set {
                if ((object.ReferenceEquals(this.FileHashField, value) != true)) {
                    this.FileHashField = value;
                    this.RaisePropertyChanged("FileHash");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime FileLastModifiedDate {
            get {
                return this.FileLastModifiedDateField;
            }
            set {
                if ((this.FileLastModifiedDateField.Equals(value) != true)) {
                    this.FileLastModifiedDateField = value;
                    this.RaisePropertyChanged("FileLastModifiedDate");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public string FileName {
            get {
                return this.FileNameField;
            }
            set {
                if ((object.ReferenceEquals(this.FileNameField, value) != true)) {
                    this.FileNameField = value;
                    this.RaisePropertyChanged("FileName");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public long FileSize {
            get {
                return this.FileSizeField;
            }
            set {
                if ((this.FileSizeField.Equals(value) != true)) {
                    this.FileSizeField = value;
                    this.RaisePropertyChanged("FileSize");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<LiveMediaFeedInfo> LiveMediaFeeds {
            get {
                return this.LiveMediaFeedsField;
            }
            set {
                if ((object.ReferenceEquals(this.LiveMediaFeedsField, value) != true)) {
                    this.LiveMediaFeedsField = value;
                    this.RaisePropertyChanged("LiveMediaFeeds");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public MediaType MediaType {
            get {
                return this.MediaTypeField;
            }
            set {
                if ((this.MediaTypeField.Equals(value) != true)) {
                    this.MediaTypeField = value;
                    this.RaisePropertyChanged("MediaType");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<Permission> Permissions {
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
        public string PhysicalPath {
            get {
                return this.PhysicalPathField;
            }
            set {
                if ((object.ReferenceEquals(this.PhysicalPathField, value) != true)) {
                    this.PhysicalPathField = value;
                    this.RaisePropertyChanged("PhysicalPath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<PresentationInfo> Presentations {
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
        public string ProbeData {
            get {
                return this.ProbeDataField;
            }
            set {
                if ((object.ReferenceEquals(this.ProbeDataField, value) != true)) {
                    this.ProbeDataField = value;
                    this.RaisePropertyChanged("ProbeData");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.Collections.Generic.List<TaggedPlaylistInfo> TaggedPlaylists {
            get {
                return this.TaggedPlaylistsField;
            }
            set {
                if ((object.ReferenceEquals(this.TaggedPlaylistsField, value) != true)) {
                    this.TaggedPlaylistsField = value;
                    this.RaisePropertyChanged("TaggedPlaylists");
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
        public string ThumbPath {
            get {
                return this.ThumbPathField;
            }
            set {
                if ((object.ReferenceEquals(this.ThumbPathField, value) != true)) {
                    this.ThumbPathField = value;
                    this.RaisePropertyChanged("ThumbPath");
                }
            }
        }
        
        [System.Runtime.Serialization.DataMemberAttribute()]
        public System.DateTime UploadDate {
            get {
                return this.UploadDateField;
            }
            set {
                if ((this.UploadDateField.Equals(value) != true)) {
                    this.UploadDateField = value;
                    this.RaisePropertyChanged("UploadDate");
                }
            }
        }
    }
}
