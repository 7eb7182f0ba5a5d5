// Data contracts of the network service's SOAP API that the client files name (one page of a list; while IsTruncated, NextMarker asks for the next page).
namespace BrightAuthor.CalveTor {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    /// <summary>
    /// This is the generic base of every paged result type below. "{0}" in the contract name is
    /// filled with the contract name of T, for example PagedListOfGroup for Group items.
    /// [DataContract] is not inherited, so each subclass declares its own, and that Name is what
    /// names the message.
    /// </summary>
    [DataContract(Name="PagedListOf{0}", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public abstract class PagedList<T> : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// [NonSerialized] keeps extension data out of binary [Serializable] copies only.
        /// Data-contract reads and writes still carry it through IExtensibleDataObject.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// These are backing fields for the [DataMember] properties. The serializer reads and
        /// writes the properties, and with no Order set it puts them in alphabetical order, which
        /// this field list mirrors.
        /// </summary>
        private string FilterExpressionField;
        private bool IsTruncatedField;
        private List<T> ItemsField;
        private int MatchingItemCountField;
        private string NextMarkerField;
        private int PageSizeField;
        private string SortExpressionField;
        private int TotalItemCountField;

        /// <summary>
        /// Through IExtensibleDataObject, elements this contract does not know are stored here on
        /// read and written back on write. Extra fields sent by the service therefore survive a
        /// read, change and write of the same object.
        /// </summary>
        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        /// <summary>
        /// Each property name is also its element name in the message, so renaming one breaks the
        /// contract. Every setter raises PropertyChanged even when the new value equals the old
        /// one.
        /// </summary>
        [DataMember]
        public string FilterExpression { get { return this.FilterExpressionField; } set { this.FilterExpressionField = value; this.RaisePropertyChanged("FilterExpression"); } }
        [DataMember]
        public bool IsTruncated { get { return this.IsTruncatedField; } set { this.IsTruncatedField = value; this.RaisePropertyChanged("IsTruncated"); } }
        /// <summary>
        /// Items raises PropertyChanged only when the whole list is replaced; adding to or removing
        /// from the list raises nothing. Items is null when a message omits the element.
        /// </summary>
        [DataMember]
        public List<T> Items { get { return this.ItemsField; } set { this.ItemsField = value; this.RaisePropertyChanged("Items"); } }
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

        /// <summary>
        /// The handler is copied to a local before the null test, so a handler removed between the
        /// test and the call cannot leave a null delegate to invoke. With no subscribers nothing
        /// happens.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    /// <summary>
    /// Each subclass only fixes T and a contract name and adds no members of its own.
    /// </summary>
    [DataContract(Name="PagedGroupList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public class PagedGroupList : PagedList<Group> {
    }

    [DataContract(Name="PagedPresentationList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public class PagedPresentationList : PagedList<Presentation> {
    }

    /// <summary>
    /// These three lists all hold DynamicPlaylist items but have different contract names, so the
    /// serializer treats them as different types and will not read one as another.
    /// </summary>
    [DataContract(Name="PagedDynamicPlaylistList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public class PagedDynamicPlaylistList : PagedList<DynamicPlaylist> {
    }

    [DataContract(Name="PagedAudioDynamicPlaylistList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public class PagedAudioDynamicPlaylistList : PagedList<DynamicPlaylist> {
    }

    [DataContract(Name="PagedImageVideoDynamicPlaylistList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public class PagedImageVideoDynamicPlaylistList : PagedList<DynamicPlaylist> {
    }

    [DataContract(Name="PagedTaggedPlaylistList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public class PagedTaggedPlaylistList : PagedList<TaggedPlaylist> {
    }

    [DataContract(Name="PagedLiveTextFeedList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public class PagedLiveTextFeedList : PagedList<LiveTextFeed> {
    }

    [DataContract(Name="PagedLiveMediaFeedList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public class PagedLiveMediaFeedList : PagedList<LiveMediaFeed> {
    }

    [DataContract(Name="PagedWebPageList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public class PagedWebPageList : PagedList<WebPage> {
    }

    [DataContract(Name="PagedContentList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public class PagedContentList : PagedList<Content> {
    }

    [DataContract(Name="PagedLibraryItemList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public class PagedLibraryItemList : PagedList<LibraryItem> {
    }

    [DataContract(Name="PagedDeviceList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public class PagedDeviceList : PagedList<Device> {
    }

    /// <summary>
    /// The contract name does not follow the item type DeviceInfo1, because the wire name comes
    /// from the attribute, not from the C# names.
    /// </summary>
    [DataContract(Name="PagedDeviceInfoList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public class PagedDeviceInfoList : PagedList<DeviceInfo1> {
    }

    [DataContract(Name="PagedDeviceErrorList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public class PagedDeviceErrorList : PagedList<DeviceError> {
    }

    [DataContract(Name="PagedDeviceDownloadList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public class PagedDeviceDownloadList : PagedList<DeviceDownload> {
    }

    [DataContract(Name="PagedDeviceLogReportList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public class PagedDeviceLogReportList : PagedList<DeviceLogReport> {
    }

    [DataContract(Name="PagedDeviceScreenShotList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public class PagedDeviceScreenShotList : PagedList<DeviceScreenShot> {
    }

    [DataContract(Name="PagedDeviceSetupPackageList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public class PagedDeviceSetupPackageList : PagedList<DeviceSetupPackage> {
    }

    [DataContract(Name="PagedDeviceWebPageList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public class PagedDeviceWebPageList : PagedList<DeviceWebPage> {
    }

    [DataContract(Name="PagedBrightWallList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public class PagedBrightWallList : PagedList<BrightWall> {
    }

    [DataContract(Name="PagedBrightWallGroupList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public class PagedBrightWallGroupList : PagedList<BrightWallGroup> {
    }

    [DataContract(Name="PagedBrightWallConfigurationList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public class PagedBrightWallConfigurationList : PagedList<BrightWallConfiguration> {
    }

    [DataContract(Name="PagedBrightWallPresentationList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public class PagedBrightWallPresentationList : PagedList<BrightWallPresentation> {
    }

    [DataContract(Name="PagedScheduledPresentationList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public class PagedScheduledPresentationList : PagedList<ScheduledPresentation> {
    }

    [DataContract(Name="PagedRoleList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public class PagedRoleList : PagedList<Role> {
    }

    [DataContract(Name="PagedTaggedGroupList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public class PagedTaggedGroupList : PagedList<TaggedGroup> {
    }

    [DataContract(Name="PagedAutorunPluginList", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public class PagedAutorunPluginList : PagedList<AutorunPlugin> {
    }

}
