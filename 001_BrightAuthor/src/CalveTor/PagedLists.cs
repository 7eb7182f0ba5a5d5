// Data contracts of the network service's SOAP API that the client files name (one page of a list; NextMarker asks for the next page while IsTruncated).
namespace BrightAuthor.CalveTor {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    [DataContract(Name="PagedGroupList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PagedGroupList : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<Group> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        [DataMember]
        public List<Group> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
        [DataMember]
        public int MatchingItemCount { get { return this.MatchingItemCountField; } set { this.MatchingItemCountField = value; this.RaisePropertyChanged("MatchingItemCount"); } }
        [DataMember]
        public string NextMarker { get { return this.NextMarkerField; } set { this.NextMarkerField = value; this.RaisePropertyChanged("NextMarker"); } }
        [DataMember]
        public int PageSize { get { return this.PageSizeField; } set { this.PageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
        [DataMember]
        public string SortExpression { get { return this.SortExpressionField; } set { this.SortExpressionField = value; this.RaisePropertyChanged("SortExpression"); } }
        [DataMember]
        public int TotalItemCount { get { return this.TotalItemCountField; } set { this.TotalItemCountField = value; this.RaisePropertyChanged("TotalItemCount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="PagedPresentationList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PagedPresentationList : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<Presentation> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        [DataMember]
        public List<Presentation> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
        [DataMember]
        public int MatchingItemCount { get { return this.MatchingItemCountField; } set { this.MatchingItemCountField = value; this.RaisePropertyChanged("MatchingItemCount"); } }
        [DataMember]
        public string NextMarker { get { return this.NextMarkerField; } set { this.NextMarkerField = value; this.RaisePropertyChanged("NextMarker"); } }
        [DataMember]
        public int PageSize { get { return this.PageSizeField; } set { this.PageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
        [DataMember]
        public string SortExpression { get { return this.SortExpressionField; } set { this.SortExpressionField = value; this.RaisePropertyChanged("SortExpression"); } }
        [DataMember]
        public int TotalItemCount { get { return this.TotalItemCountField; } set { this.TotalItemCountField = value; this.RaisePropertyChanged("TotalItemCount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="PagedDynamicPlaylistList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PagedDynamicPlaylistList : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<DynamicPlaylist> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        [DataMember]
        public List<DynamicPlaylist> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
        [DataMember]
        public int MatchingItemCount { get { return this.MatchingItemCountField; } set { this.MatchingItemCountField = value; this.RaisePropertyChanged("MatchingItemCount"); } }
        [DataMember]
        public string NextMarker { get { return this.NextMarkerField; } set { this.NextMarkerField = value; this.RaisePropertyChanged("NextMarker"); } }
        [DataMember]
        public int PageSize { get { return this.PageSizeField; } set { this.PageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
        [DataMember]
        public string SortExpression { get { return this.SortExpressionField; } set { this.SortExpressionField = value; this.RaisePropertyChanged("SortExpression"); } }
        [DataMember]
        public int TotalItemCount { get { return this.TotalItemCountField; } set { this.TotalItemCountField = value; this.RaisePropertyChanged("TotalItemCount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="PagedAudioDynamicPlaylistList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PagedAudioDynamicPlaylistList : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<DynamicPlaylist> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        [DataMember]
        public List<DynamicPlaylist> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
        [DataMember]
        public int MatchingItemCount { get { return this.MatchingItemCountField; } set { this.MatchingItemCountField = value; this.RaisePropertyChanged("MatchingItemCount"); } }
        [DataMember]
        public string NextMarker { get { return this.NextMarkerField; } set { this.NextMarkerField = value; this.RaisePropertyChanged("NextMarker"); } }
        [DataMember]
        public int PageSize { get { return this.PageSizeField; } set { this.PageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
        [DataMember]
        public string SortExpression { get { return this.SortExpressionField; } set { this.SortExpressionField = value; this.RaisePropertyChanged("SortExpression"); } }
        [DataMember]
        public int TotalItemCount { get { return this.TotalItemCountField; } set { this.TotalItemCountField = value; this.RaisePropertyChanged("TotalItemCount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="PagedImageVideoDynamicPlaylistList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PagedImageVideoDynamicPlaylistList : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<DynamicPlaylist> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        [DataMember]
        public List<DynamicPlaylist> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
        [DataMember]
        public int MatchingItemCount { get { return this.MatchingItemCountField; } set { this.MatchingItemCountField = value; this.RaisePropertyChanged("MatchingItemCount"); } }
        [DataMember]
        public string NextMarker { get { return this.NextMarkerField; } set { this.NextMarkerField = value; this.RaisePropertyChanged("NextMarker"); } }
        [DataMember]
        public int PageSize { get { return this.PageSizeField; } set { this.PageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
        [DataMember]
        public string SortExpression { get { return this.SortExpressionField; } set { this.SortExpressionField = value; this.RaisePropertyChanged("SortExpression"); } }
        [DataMember]
        public int TotalItemCount { get { return this.TotalItemCountField; } set { this.TotalItemCountField = value; this.RaisePropertyChanged("TotalItemCount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="PagedTaggedPlaylistList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PagedTaggedPlaylistList : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<TaggedPlaylist> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        [DataMember]
        public List<TaggedPlaylist> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
        [DataMember]
        public int MatchingItemCount { get { return this.MatchingItemCountField; } set { this.MatchingItemCountField = value; this.RaisePropertyChanged("MatchingItemCount"); } }
        [DataMember]
        public string NextMarker { get { return this.NextMarkerField; } set { this.NextMarkerField = value; this.RaisePropertyChanged("NextMarker"); } }
        [DataMember]
        public int PageSize { get { return this.PageSizeField; } set { this.PageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
        [DataMember]
        public string SortExpression { get { return this.SortExpressionField; } set { this.SortExpressionField = value; this.RaisePropertyChanged("SortExpression"); } }
        [DataMember]
        public int TotalItemCount { get { return this.TotalItemCountField; } set { this.TotalItemCountField = value; this.RaisePropertyChanged("TotalItemCount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="PagedLiveTextFeedList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PagedLiveTextFeedList : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<LiveTextFeed> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        [DataMember]
        public List<LiveTextFeed> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
        [DataMember]
        public int MatchingItemCount { get { return this.MatchingItemCountField; } set { this.MatchingItemCountField = value; this.RaisePropertyChanged("MatchingItemCount"); } }
        [DataMember]
        public string NextMarker { get { return this.NextMarkerField; } set { this.NextMarkerField = value; this.RaisePropertyChanged("NextMarker"); } }
        [DataMember]
        public int PageSize { get { return this.PageSizeField; } set { this.PageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
        [DataMember]
        public string SortExpression { get { return this.SortExpressionField; } set { this.SortExpressionField = value; this.RaisePropertyChanged("SortExpression"); } }
        [DataMember]
        public int TotalItemCount { get { return this.TotalItemCountField; } set { this.TotalItemCountField = value; this.RaisePropertyChanged("TotalItemCount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="PagedLiveMediaFeedList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PagedLiveMediaFeedList : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<LiveMediaFeed> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        [DataMember]
        public List<LiveMediaFeed> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
        [DataMember]
        public int MatchingItemCount { get { return this.MatchingItemCountField; } set { this.MatchingItemCountField = value; this.RaisePropertyChanged("MatchingItemCount"); } }
        [DataMember]
        public string NextMarker { get { return this.NextMarkerField; } set { this.NextMarkerField = value; this.RaisePropertyChanged("NextMarker"); } }
        [DataMember]
        public int PageSize { get { return this.PageSizeField; } set { this.PageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
        [DataMember]
        public string SortExpression { get { return this.SortExpressionField; } set { this.SortExpressionField = value; this.RaisePropertyChanged("SortExpression"); } }
        [DataMember]
        public int TotalItemCount { get { return this.TotalItemCountField; } set { this.TotalItemCountField = value; this.RaisePropertyChanged("TotalItemCount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="PagedWebPageList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PagedWebPageList : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<WebPage> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        [DataMember]
        public List<WebPage> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
        [DataMember]
        public int MatchingItemCount { get { return this.MatchingItemCountField; } set { this.MatchingItemCountField = value; this.RaisePropertyChanged("MatchingItemCount"); } }
        [DataMember]
        public string NextMarker { get { return this.NextMarkerField; } set { this.NextMarkerField = value; this.RaisePropertyChanged("NextMarker"); } }
        [DataMember]
        public int PageSize { get { return this.PageSizeField; } set { this.PageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
        [DataMember]
        public string SortExpression { get { return this.SortExpressionField; } set { this.SortExpressionField = value; this.RaisePropertyChanged("SortExpression"); } }
        [DataMember]
        public int TotalItemCount { get { return this.TotalItemCountField; } set { this.TotalItemCountField = value; this.RaisePropertyChanged("TotalItemCount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="PagedContentList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PagedContentList : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<Content> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        [DataMember]
        public List<Content> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
        [DataMember]
        public int MatchingItemCount { get { return this.MatchingItemCountField; } set { this.MatchingItemCountField = value; this.RaisePropertyChanged("MatchingItemCount"); } }
        [DataMember]
        public string NextMarker { get { return this.NextMarkerField; } set { this.NextMarkerField = value; this.RaisePropertyChanged("NextMarker"); } }
        [DataMember]
        public int PageSize { get { return this.PageSizeField; } set { this.PageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
        [DataMember]
        public string SortExpression { get { return this.SortExpressionField; } set { this.SortExpressionField = value; this.RaisePropertyChanged("SortExpression"); } }
        [DataMember]
        public int TotalItemCount { get { return this.TotalItemCountField; } set { this.TotalItemCountField = value; this.RaisePropertyChanged("TotalItemCount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="PagedLibraryItemList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PagedLibraryItemList : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<LibraryItem> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        [DataMember]
        public List<LibraryItem> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
        [DataMember]
        public int MatchingItemCount { get { return this.MatchingItemCountField; } set { this.MatchingItemCountField = value; this.RaisePropertyChanged("MatchingItemCount"); } }
        [DataMember]
        public string NextMarker { get { return this.NextMarkerField; } set { this.NextMarkerField = value; this.RaisePropertyChanged("NextMarker"); } }
        [DataMember]
        public int PageSize { get { return this.PageSizeField; } set { this.PageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
        [DataMember]
        public string SortExpression { get { return this.SortExpressionField; } set { this.SortExpressionField = value; this.RaisePropertyChanged("SortExpression"); } }
        [DataMember]
        public int TotalItemCount { get { return this.TotalItemCountField; } set { this.TotalItemCountField = value; this.RaisePropertyChanged("TotalItemCount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="PagedDeviceList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PagedDeviceList : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<Device> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        [DataMember]
        public List<Device> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
        [DataMember]
        public int MatchingItemCount { get { return this.MatchingItemCountField; } set { this.MatchingItemCountField = value; this.RaisePropertyChanged("MatchingItemCount"); } }
        [DataMember]
        public string NextMarker { get { return this.NextMarkerField; } set { this.NextMarkerField = value; this.RaisePropertyChanged("NextMarker"); } }
        [DataMember]
        public int PageSize { get { return this.PageSizeField; } set { this.PageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
        [DataMember]
        public string SortExpression { get { return this.SortExpressionField; } set { this.SortExpressionField = value; this.RaisePropertyChanged("SortExpression"); } }
        [DataMember]
        public int TotalItemCount { get { return this.TotalItemCountField; } set { this.TotalItemCountField = value; this.RaisePropertyChanged("TotalItemCount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="PagedDeviceInfoList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PagedDeviceInfoList : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<DeviceInfo1> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        [DataMember]
        public List<DeviceInfo1> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
        [DataMember]
        public int MatchingItemCount { get { return this.MatchingItemCountField; } set { this.MatchingItemCountField = value; this.RaisePropertyChanged("MatchingItemCount"); } }
        [DataMember]
        public string NextMarker { get { return this.NextMarkerField; } set { this.NextMarkerField = value; this.RaisePropertyChanged("NextMarker"); } }
        [DataMember]
        public int PageSize { get { return this.PageSizeField; } set { this.PageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
        [DataMember]
        public string SortExpression { get { return this.SortExpressionField; } set { this.SortExpressionField = value; this.RaisePropertyChanged("SortExpression"); } }
        [DataMember]
        public int TotalItemCount { get { return this.TotalItemCountField; } set { this.TotalItemCountField = value; this.RaisePropertyChanged("TotalItemCount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="PagedDeviceErrorList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PagedDeviceErrorList : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<DeviceError> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        [DataMember]
        public List<DeviceError> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
        [DataMember]
        public int MatchingItemCount { get { return this.MatchingItemCountField; } set { this.MatchingItemCountField = value; this.RaisePropertyChanged("MatchingItemCount"); } }
        [DataMember]
        public string NextMarker { get { return this.NextMarkerField; } set { this.NextMarkerField = value; this.RaisePropertyChanged("NextMarker"); } }
        [DataMember]
        public int PageSize { get { return this.PageSizeField; } set { this.PageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
        [DataMember]
        public string SortExpression { get { return this.SortExpressionField; } set { this.SortExpressionField = value; this.RaisePropertyChanged("SortExpression"); } }
        [DataMember]
        public int TotalItemCount { get { return this.TotalItemCountField; } set { this.TotalItemCountField = value; this.RaisePropertyChanged("TotalItemCount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="PagedDeviceDownloadList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PagedDeviceDownloadList : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<DeviceDownload> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        [DataMember]
        public List<DeviceDownload> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
        [DataMember]
        public int MatchingItemCount { get { return this.MatchingItemCountField; } set { this.MatchingItemCountField = value; this.RaisePropertyChanged("MatchingItemCount"); } }
        [DataMember]
        public string NextMarker { get { return this.NextMarkerField; } set { this.NextMarkerField = value; this.RaisePropertyChanged("NextMarker"); } }
        [DataMember]
        public int PageSize { get { return this.PageSizeField; } set { this.PageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
        [DataMember]
        public string SortExpression { get { return this.SortExpressionField; } set { this.SortExpressionField = value; this.RaisePropertyChanged("SortExpression"); } }
        [DataMember]
        public int TotalItemCount { get { return this.TotalItemCountField; } set { this.TotalItemCountField = value; this.RaisePropertyChanged("TotalItemCount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="PagedDeviceLogReportList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PagedDeviceLogReportList : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<DeviceLogReport> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        [DataMember]
        public List<DeviceLogReport> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
        [DataMember]
        public int MatchingItemCount { get { return this.MatchingItemCountField; } set { this.MatchingItemCountField = value; this.RaisePropertyChanged("MatchingItemCount"); } }
        [DataMember]
        public string NextMarker { get { return this.NextMarkerField; } set { this.NextMarkerField = value; this.RaisePropertyChanged("NextMarker"); } }
        [DataMember]
        public int PageSize { get { return this.PageSizeField; } set { this.PageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
        [DataMember]
        public string SortExpression { get { return this.SortExpressionField; } set { this.SortExpressionField = value; this.RaisePropertyChanged("SortExpression"); } }
        [DataMember]
        public int TotalItemCount { get { return this.TotalItemCountField; } set { this.TotalItemCountField = value; this.RaisePropertyChanged("TotalItemCount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="PagedDeviceScreenShotList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PagedDeviceScreenShotList : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<DeviceScreenShot> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        [DataMember]
        public List<DeviceScreenShot> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
        [DataMember]
        public int MatchingItemCount { get { return this.MatchingItemCountField; } set { this.MatchingItemCountField = value; this.RaisePropertyChanged("MatchingItemCount"); } }
        [DataMember]
        public string NextMarker { get { return this.NextMarkerField; } set { this.NextMarkerField = value; this.RaisePropertyChanged("NextMarker"); } }
        [DataMember]
        public int PageSize { get { return this.PageSizeField; } set { this.PageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
        [DataMember]
        public string SortExpression { get { return this.SortExpressionField; } set { this.SortExpressionField = value; this.RaisePropertyChanged("SortExpression"); } }
        [DataMember]
        public int TotalItemCount { get { return this.TotalItemCountField; } set { this.TotalItemCountField = value; this.RaisePropertyChanged("TotalItemCount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="PagedDeviceSetupPackageList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PagedDeviceSetupPackageList : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<DeviceSetupPackage> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        [DataMember]
        public List<DeviceSetupPackage> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
        [DataMember]
        public int MatchingItemCount { get { return this.MatchingItemCountField; } set { this.MatchingItemCountField = value; this.RaisePropertyChanged("MatchingItemCount"); } }
        [DataMember]
        public string NextMarker { get { return this.NextMarkerField; } set { this.NextMarkerField = value; this.RaisePropertyChanged("NextMarker"); } }
        [DataMember]
        public int PageSize { get { return this.PageSizeField; } set { this.PageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
        [DataMember]
        public string SortExpression { get { return this.SortExpressionField; } set { this.SortExpressionField = value; this.RaisePropertyChanged("SortExpression"); } }
        [DataMember]
        public int TotalItemCount { get { return this.TotalItemCountField; } set { this.TotalItemCountField = value; this.RaisePropertyChanged("TotalItemCount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="PagedDeviceWebPageList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PagedDeviceWebPageList : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<DeviceWebPage> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        [DataMember]
        public List<DeviceWebPage> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
        [DataMember]
        public int MatchingItemCount { get { return this.MatchingItemCountField; } set { this.MatchingItemCountField = value; this.RaisePropertyChanged("MatchingItemCount"); } }
        [DataMember]
        public string NextMarker { get { return this.NextMarkerField; } set { this.NextMarkerField = value; this.RaisePropertyChanged("NextMarker"); } }
        [DataMember]
        public int PageSize { get { return this.PageSizeField; } set { this.PageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
        [DataMember]
        public string SortExpression { get { return this.SortExpressionField; } set { this.SortExpressionField = value; this.RaisePropertyChanged("SortExpression"); } }
        [DataMember]
        public int TotalItemCount { get { return this.TotalItemCountField; } set { this.TotalItemCountField = value; this.RaisePropertyChanged("TotalItemCount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="PagedBrightWallList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PagedBrightWallList : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<BrightWall> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        [DataMember]
        public List<BrightWall> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
        [DataMember]
        public int MatchingItemCount { get { return this.MatchingItemCountField; } set { this.MatchingItemCountField = value; this.RaisePropertyChanged("MatchingItemCount"); } }
        [DataMember]
        public string NextMarker { get { return this.NextMarkerField; } set { this.NextMarkerField = value; this.RaisePropertyChanged("NextMarker"); } }
        [DataMember]
        public int PageSize { get { return this.PageSizeField; } set { this.PageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
        [DataMember]
        public string SortExpression { get { return this.SortExpressionField; } set { this.SortExpressionField = value; this.RaisePropertyChanged("SortExpression"); } }
        [DataMember]
        public int TotalItemCount { get { return this.TotalItemCountField; } set { this.TotalItemCountField = value; this.RaisePropertyChanged("TotalItemCount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="PagedBrightWallGroupList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PagedBrightWallGroupList : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<BrightWallGroup> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        [DataMember]
        public List<BrightWallGroup> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
        [DataMember]
        public int MatchingItemCount { get { return this.MatchingItemCountField; } set { this.MatchingItemCountField = value; this.RaisePropertyChanged("MatchingItemCount"); } }
        [DataMember]
        public string NextMarker { get { return this.NextMarkerField; } set { this.NextMarkerField = value; this.RaisePropertyChanged("NextMarker"); } }
        [DataMember]
        public int PageSize { get { return this.PageSizeField; } set { this.PageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
        [DataMember]
        public string SortExpression { get { return this.SortExpressionField; } set { this.SortExpressionField = value; this.RaisePropertyChanged("SortExpression"); } }
        [DataMember]
        public int TotalItemCount { get { return this.TotalItemCountField; } set { this.TotalItemCountField = value; this.RaisePropertyChanged("TotalItemCount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="PagedBrightWallConfigurationList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PagedBrightWallConfigurationList : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<BrightWallConfiguration> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        [DataMember]
        public List<BrightWallConfiguration> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
        [DataMember]
        public int MatchingItemCount { get { return this.MatchingItemCountField; } set { this.MatchingItemCountField = value; this.RaisePropertyChanged("MatchingItemCount"); } }
        [DataMember]
        public string NextMarker { get { return this.NextMarkerField; } set { this.NextMarkerField = value; this.RaisePropertyChanged("NextMarker"); } }
        [DataMember]
        public int PageSize { get { return this.PageSizeField; } set { this.PageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
        [DataMember]
        public string SortExpression { get { return this.SortExpressionField; } set { this.SortExpressionField = value; this.RaisePropertyChanged("SortExpression"); } }
        [DataMember]
        public int TotalItemCount { get { return this.TotalItemCountField; } set { this.TotalItemCountField = value; this.RaisePropertyChanged("TotalItemCount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="PagedBrightWallPresentationList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PagedBrightWallPresentationList : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<BrightWallPresentation> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        [DataMember]
        public List<BrightWallPresentation> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
        [DataMember]
        public int MatchingItemCount { get { return this.MatchingItemCountField; } set { this.MatchingItemCountField = value; this.RaisePropertyChanged("MatchingItemCount"); } }
        [DataMember]
        public string NextMarker { get { return this.NextMarkerField; } set { this.NextMarkerField = value; this.RaisePropertyChanged("NextMarker"); } }
        [DataMember]
        public int PageSize { get { return this.PageSizeField; } set { this.PageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
        [DataMember]
        public string SortExpression { get { return this.SortExpressionField; } set { this.SortExpressionField = value; this.RaisePropertyChanged("SortExpression"); } }
        [DataMember]
        public int TotalItemCount { get { return this.TotalItemCountField; } set { this.TotalItemCountField = value; this.RaisePropertyChanged("TotalItemCount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="PagedScheduledPresentationList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PagedScheduledPresentationList : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<ScheduledPresentation> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        [DataMember]
        public List<ScheduledPresentation> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
        [DataMember]
        public int MatchingItemCount { get { return this.MatchingItemCountField; } set { this.MatchingItemCountField = value; this.RaisePropertyChanged("MatchingItemCount"); } }
        [DataMember]
        public string NextMarker { get { return this.NextMarkerField; } set { this.NextMarkerField = value; this.RaisePropertyChanged("NextMarker"); } }
        [DataMember]
        public int PageSize { get { return this.PageSizeField; } set { this.PageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
        [DataMember]
        public string SortExpression { get { return this.SortExpressionField; } set { this.SortExpressionField = value; this.RaisePropertyChanged("SortExpression"); } }
        [DataMember]
        public int TotalItemCount { get { return this.TotalItemCountField; } set { this.TotalItemCountField = value; this.RaisePropertyChanged("TotalItemCount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="PagedRoleList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PagedRoleList : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<Role> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        [DataMember]
        public List<Role> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
        [DataMember]
        public int MatchingItemCount { get { return this.MatchingItemCountField; } set { this.MatchingItemCountField = value; this.RaisePropertyChanged("MatchingItemCount"); } }
        [DataMember]
        public string NextMarker { get { return this.NextMarkerField; } set { this.NextMarkerField = value; this.RaisePropertyChanged("NextMarker"); } }
        [DataMember]
        public int PageSize { get { return this.PageSizeField; } set { this.PageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
        [DataMember]
        public string SortExpression { get { return this.SortExpressionField; } set { this.SortExpressionField = value; this.RaisePropertyChanged("SortExpression"); } }
        [DataMember]
        public int TotalItemCount { get { return this.TotalItemCountField; } set { this.TotalItemCountField = value; this.RaisePropertyChanged("TotalItemCount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="PagedTaggedGroupList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PagedTaggedGroupList : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<TaggedGroup> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        [DataMember]
        public List<TaggedGroup> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
        [DataMember]
        public int MatchingItemCount { get { return this.MatchingItemCountField; } set { this.MatchingItemCountField = value; this.RaisePropertyChanged("MatchingItemCount"); } }
        [DataMember]
        public string NextMarker { get { return this.NextMarkerField; } set { this.NextMarkerField = value; this.RaisePropertyChanged("NextMarker"); } }
        [DataMember]
        public int PageSize { get { return this.PageSizeField; } set { this.PageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
        [DataMember]
        public string SortExpression { get { return this.SortExpressionField; } set { this.SortExpressionField = value; this.RaisePropertyChanged("SortExpression"); } }
        [DataMember]
        public int TotalItemCount { get { return this.TotalItemCountField; } set { this.TotalItemCountField = value; this.RaisePropertyChanged("TotalItemCount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="PagedAutorunPluginList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PagedAutorunPluginList : object, IExtensibleDataObject, INotifyPropertyChanged {
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<AutorunPlugin> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        [DataMember]
        public List<AutorunPlugin> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
        [DataMember]
        public int MatchingItemCount { get { return this.MatchingItemCountField; } set { this.MatchingItemCountField = value; this.RaisePropertyChanged("MatchingItemCount"); } }
        [DataMember]
        public string NextMarker { get { return this.NextMarkerField; } set { this.NextMarkerField = value; this.RaisePropertyChanged("NextMarker"); } }
        [DataMember]
        public int PageSize { get { return this.PageSizeField; } set { this.PageSizeField = value; this.RaisePropertyChanged("PageSize"); } }
        [DataMember]
        public string SortExpression { get { return this.SortExpressionField; } set { this.SortExpressionField = value; this.RaisePropertyChanged("SortExpression"); } }
        [DataMember]
        public int TotalItemCount { get { return this.TotalItemCountField; } set { this.TotalItemCountField = value; this.RaisePropertyChanged("TotalItemCount"); } }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

}
