// Data contracts of the network service's SOAP API that the client files name (entities).
namespace BrightAuthor.CalveTor {
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Runtime.Serialization;

    [DataContract(Name="AudioContent", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class AudioContent : PresentationContent {
        /// <summary>
        /// AudioContent adds no extension data or event of its own. Its setters call the
        /// RaisePropertyChanged it inherits from PresentationContent, so listeners attach to the
        /// base type's PropertyChanged. On the wire the inherited members come first, then this
        /// type's own members sorted by name.
        /// </summary>
        private string FileNameField;
        /// <summary>
        /// ContentId is declared after FileName, but it is still serialized after it. FileName
        /// sorts before ContentId? No: ContentId sorts first (C before F), so the XML carries
        /// ContentId, then FileName, whatever the declaration order.
        /// </summary>
        private int ContentIdField;
        /// <summary>
        /// The DataMember attribute gives no Name, so the element takes the property's name.
        /// Renaming FileName in C# would therefore change the XML element and stop matching the
        /// service's contract.
        /// </summary>
        [DataMember]
        public string FileName { get { return this.FileNameField; } set { this.FileNameField = value; this.RaisePropertyChanged("FileName"); } }
        /// <summary>
        /// IsRequired is left at false. If a message lacks ContentId, deserialization still
        /// succeeds and the property keeps its default of 0, which cannot be told apart from a real
        /// id of 0.
        /// </summary>
        [DataMember]
        public int ContentId { get { return this.ContentIdField; } set { this.ContentIdField = value; this.RaisePropertyChanged("ContentId"); } }
    }

    [DataContract(Name="DynamicMediaRssFeedContent", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class DynamicMediaRssFeedContent : PresentationContent {
        /// <summary>
        /// The playlist is held only as a bare int id beside a display Name. Nothing in this class
        /// looks the id up or checks it, so any integer passes through, including 0 from an unset
        /// field.
        /// </summary>
        private int DynamicPlaylistIdField;
        private string NameField;
        /// <summary>
        /// The setter stores and notifies unconditionally. Assigning the same id twice raises
        /// PropertyChanged twice, and each raise makes a WPF binding re-read the value.
        /// </summary>
        [DataMember]
        public int DynamicPlaylistId { get { return this.DynamicPlaylistIdField; } set { this.DynamicPlaylistIdField = value; this.RaisePropertyChanged("DynamicPlaylistId"); } }
        /// <summary>
        /// Name and DynamicPlaylistId are independent members. Setting a new id leaves Name as it
        /// was, so the two stay consistent only if a caller updates both.
        /// </summary>
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }
    }

    [DataContract(Name="LiveMediaRssFeedContent", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class LiveMediaRssFeedContent : PresentationContent {
        /// <summary>
        /// The wire order is LiveMediaFeedId, then Name. Members of this type are sorted by ordinal
        /// name after any members of PresentationContent.
        /// </summary>
        private int LiveMediaFeedIdField;
        private string NameField;
        /// <summary>
        /// This member goes through a property setter during deserialization as well. The object is
        /// newly created at that point and has no subscribers, so the PropertyChanged raised then
        /// reaches no one.
        /// </summary>
        [DataMember]
        public int LiveMediaFeedId { get { return this.LiveMediaFeedIdField; } set { this.LiveMediaFeedIdField = value; this.RaisePropertyChanged("LiveMediaFeedId"); } }
        /// <summary>
        /// EmitDefaultValue keeps its default of true. A null Name is therefore written as an
        /// element marked nil rather than left out.
        /// </summary>
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }
    }

    [DataContract(Name="RadioInputContent", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class RadioInputContent : PresentationContent {
        /// <summary>
        /// Channel is declared as the base RadioChannel, but it can hold any of the subtypes listed
        /// by KnownType on RadioChannel. The serializer writes an xsi:type attribute naming the
        /// actual subtype and uses it to pick the class when reading.
        /// </summary>
        private RadioChannel ChannelField;
        /// <summary>
        /// A bool that is missing from a message stays false. A sender that omits the element and
        /// one that sends false look the same here.
        /// </summary>
        private bool OverscanField;
        /// <summary>
        /// TimeSpan travels as an xs:duration string. For example, 90 seconds is written as PT1M30S
        /// and parsed back to the same TimeSpan.
        /// </summary>
        private TimeSpan PlaybackDurationField;
        /// <summary>
        /// ReentryAction is a plain int rather than an enum. The serializer accepts and round-trips
        /// any integer without checking it against a set of named values.
        /// </summary>
        private int ReentryActionField;
        /// <summary>
        /// Volume is a byte, which bounds it to 0 through 255. An unchecked cast from int wraps, so
        /// (byte)300 stores 44 (300 minus 256), while a checked cast throws OverflowException.
        /// </summary>
        private byte VolumeField;
        /// <summary>
        /// Assigning a new channel object raises "Channel" here. Changing a member inside the
        /// existing channel raises only that channel's own PropertyChanged, which listeners on this
        /// content do not receive.
        /// </summary>
        [DataMember]
        public RadioChannel Channel { get { return this.ChannelField; } set { this.ChannelField = value; this.RaisePropertyChanged("Channel"); } }
        [DataMember]
        public bool Overscan { get { return this.OverscanField; } set { this.OverscanField = value; this.RaisePropertyChanged("Overscan"); } }
        /// <summary>
        /// PlaybackDuration is not nullable. When the element is absent the value is TimeSpan.Zero,
        /// which is indistinguishable from an explicit zero duration.
        /// </summary>
        [DataMember]
        public TimeSpan PlaybackDuration { get { return this.PlaybackDurationField; } set { this.PlaybackDurationField = value; this.RaisePropertyChanged("PlaybackDuration"); } }
        [DataMember]
        public int ReentryAction { get { return this.ReentryActionField; } set { this.ReentryActionField = value; this.RaisePropertyChanged("ReentryAction"); } }
        /// <summary>
        /// The setter does not clamp or compare. Each assignment raises "Volume", even when the
        /// value is the same.
        /// </summary>
        [DataMember]
        public byte Volume { get { return this.VolumeField; } set { this.VolumeField = value; this.RaisePropertyChanged("Volume"); } }
    }

    [DataContract(Name="RadioChannel", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [KnownType(typeof(FirstRadioChannel))]
    [KnownType(typeof(VirtualRadioChannel))]
    [KnownType(typeof(CustomRadioChannel))]
    [Serializable]
    public partial class RadioChannel : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// RadioChannel declares no data members of its own; its subtypes carry all the data.
        /// FirstRadioChannel carries none, so on the wire it differs from the base only by the type
        /// name. [NonSerialized] leaves this field out of formatter serialization, so unknown
        /// elements stored here survive a DataContractSerializer round trip but not a formatter
        /// one.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;

        /// <summary>
        /// Through IExtensibleDataObject, the serializer puts elements it does not recognise into
        /// ExtensionData and writes them back out on the next serialization. Data from a newer
        /// contract can therefore pass through this client intact. Browsable(false) hides the
        /// property from property grids.
        /// </summary>
        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }

        /// <summary>
        /// VirtualRadioChannel and CustomRadioChannel have no event of their own and share this
        /// one. A handler attached through a RadioChannel reference therefore also hears changes to
        /// subtype members such as "VirtualChannel".
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The method is protected so the subtypes can raise the event. C# lets a field-like event
        /// be invoked only from inside the class that declares it.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            // The delegate is copied into a local before the check. If another thread removes the
            // last handler between the null test and the call, the call uses the copy and cannot
            // throw NullReferenceException.
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            // When nothing has subscribed, the event field is null and the method returns without
            // doing anything.
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="FirstRadioChannel", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class FirstRadioChannel : RadioChannel {
    }

    [DataContract(Name="VirtualRadioChannel", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class VirtualRadioChannel : RadioChannel {
        /// <summary>
        /// This string Channel lives inside the channel object. It is a different member from
        /// RadioInputContent.Channel, which is typed RadioChannel and holds this object.
        /// </summary>
        private string ChannelField;
        /// <summary>
        /// The setter calls the RaisePropertyChanged inherited from RadioChannel, so subscribers to
        /// the base event receive the name "Channel".
        /// </summary>
        [DataMember]
        public string Channel { get { return this.ChannelField; } set { this.ChannelField = value; this.RaisePropertyChanged("Channel"); } }
    }

    [DataContract(Name="CustomRadioChannel", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class CustomRadioChannel : RadioChannel {
        /// <summary>
        /// The wire order is Name, then VirtualChannel. They come after the base type's members,
        /// and RadioChannel has none.
        /// </summary>
        private string NameField;
        private string VirtualChannelField;
        /// <summary>
        /// The name passed to RaisePropertyChanged is a string literal. A misspelling would still
        /// compile but would leave WPF bindings on Name showing stale text.
        /// </summary>
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }
        /// <summary>
        /// VirtualChannel is free text. No code in this class relates it to any
        /// VirtualRadioChannel's Channel value.
        /// </summary>
        [DataMember]
        public string VirtualChannel { get { return this.VirtualChannelField; } set { this.VirtualChannelField = value; this.RaisePropertyChanged("VirtualChannel"); } }
    }

    [DataContract(Name="TaggedMediaRssFeedContent", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class TaggedMediaRssFeedContent : PresentationContent {
        /// <summary>
        /// Sorting by ordinal name puts Name on the wire before TaggedPlaylistId (N before T), even
        /// though the id is declared first.
        /// </summary>
        private int TaggedPlaylistIdField;
        private string NameField;
        /// <summary>
        /// This holds only the playlist's id. The TaggedPlaylist object itself, with its Content
        /// and Rule, is not embedded in this content.
        /// </summary>
        [DataMember]
        public int TaggedPlaylistId { get { return this.TaggedPlaylistIdField; } set { this.TaggedPlaylistIdField = value; this.RaisePropertyChanged("TaggedPlaylistId"); } }
        /// <summary>
        /// Setting the id leaves Name unchanged, and setting Name leaves the id unchanged. Neither
        /// setter derives the other.
        /// </summary>
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }
    }

    [DataContract(Name="WebPageContent", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class WebPageContent : PresentationContent {
        /// <summary>
        /// As in TaggedMediaRssFeedContent, the serialized order is Name, then WebPageId, because
        /// members sort by name and not by declaration.
        /// </summary>
        private int WebPageIdField;
        private string NameField;
        /// <summary>
        /// WebPageId is an int that defaults to 0 when absent. The class holds the reference only
        /// and never loads the WebPage itself.
        /// </summary>
        [DataMember]
        public int WebPageId { get { return this.WebPageIdField; } set { this.WebPageIdField = value; this.RaisePropertyChanged("WebPageId"); } }
        /// <summary>
        /// Name is notified under its own literal, so a UI showing the page name refreshes when
        /// this setter runs and not when WebPageId changes.
        /// </summary>
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }
    }

    [DataContract(Name="AutorunPlugin", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class AutorunPlugin : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// AutorunPlugin is a standalone contract with its own extension data and event.
        /// [NonSerialized] keeps the ExtensionDataObject out of formatter serialization, which
        /// [Serializable] would otherwise apply to every field.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// The fields are declared as Id, Name, FileName, PhysicalPath. The serializer still writes
        /// FileName, Id, Name, PhysicalPath, because the DataMember attributes set no Order and
        /// members are sorted by ordinal name.
        /// </summary>
        private int IdField;
        private string NameField;
        private string FileNameField;
        /// <summary>
        /// PhysicalPath and FileName are separate strings. Neither setter checks that one matches
        /// the other or that the path exists.
        /// </summary>
        private string PhysicalPathField;

        /// <summary>
        /// Unknown elements read from a message are kept here and re-emitted on write. The property
        /// is excluded from designers by Browsable(false).
        /// </summary>
        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }
        [DataMember]
        public string FileName { get { return this.FileNameField; } set { this.FileNameField = value; this.RaisePropertyChanged("FileName"); } }
        /// <summary>
        /// Each setter raises PropertyChanged, including when the new path equals the old one.
        /// </summary>
        [DataMember]
        public string PhysicalPath { get { return this.PhysicalPathField; } set { this.PhysicalPathField = value; this.RaisePropertyChanged("PhysicalPath"); } }

        /// <summary>
        /// The event is raised from the setters only. Mutating an object that a property refers to
        /// raises nothing here.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This follows the same copy-then-invoke pattern as the other contracts, so detaching a
        /// handler concurrently cannot make the call throw.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="BrightWall", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class BrightWall : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// BrightWall is partial. Another part adds DevicesHealthStatus, whose setter calls the
        /// RaisePropertyChanged declared below. Because that member also carries DataMember, the
        /// merged contract's wire order is BrightWallGroupId, DevicesHealthStatus, Id, Name,
        /// Screens.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// The group is referenced only by its int id. A wall read without the element gets 0 here.
        /// </summary>
        private int BrightWallGroupIdField;
        private int IdField;
        private string NameField;
        /// <summary>
        /// Screens holds BrightWallScreen objects, each with its own Number, Device and Content.
        /// The list's position and the screen's Number are separate values.
        /// </summary>
        private List<BrightWallScreen> ScreensField;

        /// <summary>
        /// The extension data keeps elements from a newer contract, including any the other partial
        /// part does not declare, so they can be written back unchanged.
        /// </summary>
        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int BrightWallGroupId { get { return this.BrightWallGroupIdField; } set { this.BrightWallGroupIdField = value; this.RaisePropertyChanged("BrightWallGroupId"); } }
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }
        /// <summary>
        /// Only replacing the whole list raises "Screens". Adding or removing items on the existing
        /// List raises nothing, because List&lt;T&gt; does not notify. A message without Screens
        /// leaves the property null.
        /// </summary>
        [DataMember]
        public List<BrightWallScreen> Screens { get { return this.ScreensField; } set { this.ScreensField = value; this.RaisePropertyChanged("Screens"); } }

        /// <summary>
        /// Handlers of this event also receive "DevicesHealthStatus" from the other partial part,
        /// because both parts share this single declaration.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is the only raise method of the partial class. The property in the other file
        /// depends on it, so removing or renaming it breaks that part.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="BrightWallScreen", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class BrightWallScreen : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// BrightWallScreen appears inside both BrightWall.Screens and
        /// BrightWallPresentation.Screens. This extension data travels with each screen separately.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// Content is typed as the base PresentationContent. An entry of a derived class such as
        /// AudioContent or WebPageContent can be read only if the serializer knows that type, for
        /// example through a KnownType declared on the base.
        /// </summary>
        private List<PresentationContent> ContentField;
        /// <summary>
        /// The setter swaps the Device reference and raises "Device". Changes made to the Device
        /// object's own members are not reported through this screen.
        /// </summary>
        private Device DeviceField;
        /// <summary>
        /// Number is a byte, so screen numbers range from 0 to 255. Nothing here checks that
        /// numbers are unique or contiguous within a wall.
        /// </summary>
        private byte NumberField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public List<PresentationContent> Content { get { return this.ContentField; } set { this.ContentField = value; this.RaisePropertyChanged("Content"); } }
        /// <summary>
        /// Device can be null after deserializing a screen whose message omits the element.
        /// </summary>
        [DataMember]
        public Device Device { get { return this.DeviceField; } set { this.DeviceField = value; this.RaisePropertyChanged("Device"); } }
        [DataMember]
        public byte Number { get { return this.NumberField; } set { this.NumberField = value; this.RaisePropertyChanged("Number"); } }

        /// <summary>
        /// Each screen has its own event. A listener on the wall's PropertyChanged does not hear
        /// changes made to individual screens.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The method is protected but has no subclasses among these contracts; only this class's
        /// setters call it.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="BrightWallGroupInfo", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class BrightWallGroupInfo : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// BrightWallGroupInfo carries just an Id and a Name for a group. BrightWall refers to a
        /// group through the same int in BrightWallGroupId.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// Id defaults to 0 when missing from a message.
        /// </summary>
        private int IdField;
        private string NameField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        /// <summary>
        /// A null Name is written as a nil element and read back as null, not as an empty string.
        /// </summary>
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }

        /// <summary>
        /// The event fires once per setter call. Deserialization runs the setters too, but before
        /// any handler can be attached.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The subscriber list is copied into a local before invocation so that concurrent
        /// unsubscription cannot cause a null dereference.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="BrightWallInfo", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class BrightWallInfo : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// BrightWallInfo carries only the Id and Name of a wall. Screens and group membership are
        /// in BrightWall, which has a separate contract with the same Id and Name members.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// The Id here identifies the wall; nothing in this class fetches the full BrightWall for
        /// it.
        /// </summary>
        private int IdField;
        private string NameField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        /// <summary>
        /// Setting Name raises "Name" even when the string is equal to the current one.
        /// </summary>
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }

        /// <summary>
        /// A handler attached here receives this object as the sender and the property's name in
        /// the event arguments.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The method is protected with no derived type here, so only the two setters above reach
        /// it.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="BrightWallPresentation", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class BrightWallPresentation : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// BrightWallPresentation holds twelve data members, written in ordinal name order from
        /// AnalogOutput1 through ViewMode. Their declaration order already matches that sort.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// AnalogOutputMode, AudioMixingType, HDMIOutputMode, SPDIFOutputMode and ViewMode are
        /// enums and are written by member name. A value cast from an int with no named member
        /// fails serialization with a SerializationException.
        /// </summary>
        private AnalogOutputMode AnalogOutput1Field;
        private AudioMixingType AudioMixingField;
        /// <summary>
        /// Configuration is a single BrightWallConfiguration object. Replacing it raises
        /// "Configuration", but changes inside it are reported only by that object.
        /// </summary>
        private BrightWallConfiguration ConfigurationField;
        /// <summary>
        /// CreationDate is not nullable. A missing element leaves DateTime.MinValue, which a UI
        /// that formats the date directly would show as such.
        /// </summary>
        private DateTime CreationDateField;
        private HDMIOutputMode HDMIOutputField;
        private int IdField;
        /// <summary>
        /// IsRegular defaults to false when the element is absent, so a sender that omits it gets
        /// the same result as one that sends false.
        /// </summary>
        private bool IsRegularField;
        /// <summary>
        /// LastModifiedDate is written with its DateTimeKind. A Utc value carries a trailing Z, a
        /// Local value carries an offset, and an Unspecified value carries neither, so Kind affects
        /// how the receiver interprets it.
        /// </summary>
        private DateTime LastModifiedDateField;
        private string NameField;
        private SPDIFOutputMode SPDIFOutputField;
        /// <summary>
        /// These are the same BrightWallScreen type that BrightWall.Screens holds. Moving a screen
        /// object between the two lists changes neither Number nor Device.
        /// </summary>
        private List<BrightWallScreen> ScreensField;
        /// <summary>
        /// ViewMode is the last member on the wire because V sorts after S in SPDIFOutput and
        /// Screens.
        /// </summary>
        private ViewMode ViewModeField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public AnalogOutputMode AnalogOutput1 { get { return this.AnalogOutput1Field; } set { this.AnalogOutput1Field = value; this.RaisePropertyChanged("AnalogOutput1"); } }
        [DataMember]
        public AudioMixingType AudioMixing { get { return this.AudioMixingField; } set { this.AudioMixingField = value; this.RaisePropertyChanged("AudioMixing"); } }
        [DataMember]
        public BrightWallConfiguration Configuration { get { return this.ConfigurationField; } set { this.ConfigurationField = value; this.RaisePropertyChanged("Configuration"); } }
        [DataMember]
        public DateTime CreationDate { get { return this.CreationDateField; } set { this.CreationDateField = value; this.RaisePropertyChanged("CreationDate"); } }
        [DataMember]
        public HDMIOutputMode HDMIOutput { get { return this.HDMIOutputField; } set { this.HDMIOutputField = value; this.RaisePropertyChanged("HDMIOutput"); } }
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        [DataMember]
        public bool IsRegular { get { return this.IsRegularField; } set { this.IsRegularField = value; this.RaisePropertyChanged("IsRegular"); } }
        [DataMember]
        public DateTime LastModifiedDate { get { return this.LastModifiedDateField; } set { this.LastModifiedDateField = value; this.RaisePropertyChanged("LastModifiedDate"); } }
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }
        [DataMember]
        public SPDIFOutputMode SPDIFOutput { get { return this.SPDIFOutputField; } set { this.SPDIFOutputField = value; this.RaisePropertyChanged("SPDIFOutput"); } }
        [DataMember]
        public List<BrightWallScreen> Screens { get { return this.ScreensField; } set { this.ScreensField = value; this.RaisePropertyChanged("Screens"); } }
        /// <summary>
        /// Like the other enum members, ViewMode round-trips by name, so renaming an enum member on
        /// one side alone breaks the exchange.
        /// </summary>
        [DataMember]
        public ViewMode ViewMode { get { return this.ViewModeField; } set { this.ViewModeField = value; this.RaisePropertyChanged("ViewMode"); } }

        /// <summary>
        /// All twelve setters raise this event with their own property names, and none of them
        /// compares the old and new values.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copying the delegate before invoking it keeps the call from racing with a handler being
        /// removed on another thread.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="BrightWallPresentationInfo", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class BrightWallPresentationInfo : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// BrightWallPresentationInfo carries just the Id and Name of a BrightWallPresentation,
        /// without its screens or output settings.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// Id is 0 when the element is missing from a message.
        /// </summary>
        private int IdField;
        private string NameField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        /// <summary>
        /// Name raises its own notification. Nothing here ties this name to the Name of a loaded
        /// BrightWallPresentation with the same Id.
        /// </summary>
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }

        /// <summary>
        /// A subscriber is told which property changed by the literal string passed to
        /// RaisePropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is the standard copy-then-invoke raise, and it does nothing when there are no
        /// subscribers.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="BussinesOperation", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class BussinesOperation : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// The contract name is spelled exactly like the class. Changing the spelling on this side
        /// alone would stop it matching elements sent under that name.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// Name and UID are both strings. Any string value, including null, is accepted by their
        /// setters.
        /// </summary>
        private string NameField;
        /// <summary>
        /// Operations nests BussinesOperation objects inside each other, forming a tree serialized
        /// as nested elements. Reference tracking is not enabled here, so an object graph that
        /// loops back to an ancestor makes DataContractSerializer throw rather than recurse without
        /// end.
        /// </summary>
        private List<BussinesOperation> OperationsField;
        /// <summary>
        /// UID comes last on the wire, after Name and Operations, following ordinal name order.
        /// </summary>
        private string UIDField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }
        /// <summary>
        /// Replacing the child list raises "Operations" on this node only. Its parent does not hear
        /// about it, because the nodes do not subscribe to each other.
        /// </summary>
        [DataMember]
        public List<BussinesOperation> Operations { get { return this.OperationsField; } set { this.OperationsField = value; this.RaisePropertyChanged("Operations"); } }
        [DataMember]
        public string UID { get { return this.UIDField; } set { this.UIDField = value; this.RaisePropertyChanged("UID"); } }

        /// <summary>
        /// Each node has its own event, so a listener must attach to every node in the tree that it
        /// wants to observe.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is the usual raise method; a null event field means nothing is subscribed.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="ContentFolder", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class ContentFolder : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// ContentFolder pairs an Id and Name with a VirtualPath string. The wire order is Id,
        /// Name, VirtualPath.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private int IdField;
        private string NameField;
        /// <summary>
        /// VirtualPath is text, and nothing in this class splits, normalises or validates it.
        /// </summary>
        private string VirtualPathField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }
        /// <summary>
        /// Assigning VirtualPath raises only "VirtualPath". Name is not derived from the path and
        /// does not change with it.
        /// </summary>
        [DataMember]
        public string VirtualPath { get { return this.VirtualPathField; } set { this.VirtualPathField = value; this.RaisePropertyChanged("VirtualPath"); } }

        /// <summary>
        /// The event reports setter calls only; nothing else in the class changes state.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The local copy of the delegate protects the null check from a concurrent unsubscription.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="DeviceAutorunInfo", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class DeviceAutorunInfo : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// DeviceAutorunInfo holds a Name and a Version, both as strings.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string NameField;
        /// <summary>
        /// Version is text and not System.Version. If such values were ordered as strings, "10.0"
        /// would sort before "9.0".
        /// </summary>
        private string VersionField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }
        /// <summary>
        /// Setting Version raises "Version" even when the text is unchanged.
        /// </summary>
        [DataMember]
        public string Version { get { return this.VersionField; } set { this.VersionField = value; this.RaisePropertyChanged("Version"); } }

        /// <summary>
        /// The event carries the changed property's name as given to RaisePropertyChanged.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The method copies the handler before calling it, so a handler removed concurrently does
        /// not cause a null dereference.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="DeviceBeacon", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class DeviceBeacon : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// DeviceBeacon has a single data member, Name. Any other elements in a received beacon
        /// element are kept in ExtensionData.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string NameField;

        /// <summary>
        /// Elements this type does not declare are preserved in ExtensionData and written back on
        /// the next serialization.
        /// </summary>
        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        /// <summary>
        /// A null Name serializes as a nil element because EmitDefaultValue keeps its default.
        /// </summary>
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }

        /// <summary>
        /// With only one settable property, the event carries only "Name".
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is the usual null-safe raise through a local copy.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="DeviceInfo", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class DeviceInfo1 : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// The class is named DeviceInfo1, but its DataContract Name is DeviceInfo, so the XML uses
        /// DeviceInfo. Renaming the C# class does not affect the wire as long as the attribute's
        /// Name stays.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// Id, Name and Serial serialize in that order, which is also their ordinal sort order.
        /// </summary>
        private int IdField;
        private string NameField;
        /// <summary>
        /// Serial is a plain string. The class does not check its format or uniqueness.
        /// </summary>
        private string SerialField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }
        /// <summary>
        /// A missing Serial element leaves the property null, not an empty string.
        /// </summary>
        [DataMember]
        public string Serial { get { return this.SerialField; } set { this.SerialField = value; this.RaisePropertyChanged("Serial"); } }

        /// <summary>
        /// Each of the three setters raises this event with its own property name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The local copy makes the raise safe against a handler being removed between the check
        /// and the call.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="DeviceLocation", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class DeviceLocation : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// DeviceLocation holds coordinates as two doubles plus a LocationPath string.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// The setters accept any double, including NaN or values outside the usual latitude range
        /// of -90 to 90. Nothing here limits them.
        /// </summary>
        private double GPSLatitudeField;
        /// <summary>
        /// A location read without GPSLongitude gets 0.0, which is a valid longitude and so cannot
        /// be told apart from a missing value.
        /// </summary>
        private double GPSLongitudeField;
        /// <summary>
        /// LocationPath is kept separately from the coordinates and is not derived from them.
        /// </summary>
        private string LocationPathField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public double GPSLatitude { get { return this.GPSLatitudeField; } set { this.GPSLatitudeField = value; this.RaisePropertyChanged("GPSLatitude"); } }
        [DataMember]
        public double GPSLongitude { get { return this.GPSLongitudeField; } set { this.GPSLongitudeField = value; this.RaisePropertyChanged("GPSLongitude"); } }
        [DataMember]
        public string LocationPath { get { return this.LocationPathField; } set { this.LocationPathField = value; this.RaisePropertyChanged("LocationPath"); } }

        /// <summary>
        /// Changing latitude and then longitude raises two separate events. A listener may observe
        /// the pair in between, with only one of them updated.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The null-safe raise does nothing when no handler is attached.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="DeviceLogsSettings", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class DeviceLogsSettings : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// DeviceLogsSettings holds five log switches, an upload-at-boot flag and an optional
        /// upload time.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// Every log flag is false when its element is missing from a message.
        /// </summary>
        private bool EnableDiagnosticLogField;
        private bool EnableEventLogField;
        private bool EnablePlaybackLogField;
        private bool EnableStateLogField;
        private bool EnableVariableLogField;
        private bool UploadAtBootField;
        /// <summary>
        /// UploadTime is Nullable&lt;TimeSpan&gt;, so no time can be distinguished from midnight. A
        /// null value is written as a nil element, while TimeSpan.Zero is written as PT0S.
        /// </summary>
        private Nullable<TimeSpan> UploadTimeField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public bool EnableDiagnosticLog { get { return this.EnableDiagnosticLogField; } set { this.EnableDiagnosticLogField = value; this.RaisePropertyChanged("EnableDiagnosticLog"); } }
        [DataMember]
        public bool EnableEventLog { get { return this.EnableEventLogField; } set { this.EnableEventLogField = value; this.RaisePropertyChanged("EnableEventLog"); } }
        [DataMember]
        public bool EnablePlaybackLog { get { return this.EnablePlaybackLogField; } set { this.EnablePlaybackLogField = value; this.RaisePropertyChanged("EnablePlaybackLog"); } }
        [DataMember]
        public bool EnableStateLog { get { return this.EnableStateLogField; } set { this.EnableStateLogField = value; this.RaisePropertyChanged("EnableStateLog"); } }
        [DataMember]
        public bool EnableVariableLog { get { return this.EnableVariableLogField; } set { this.EnableVariableLogField = value; this.RaisePropertyChanged("EnableVariableLog"); } }
        [DataMember]
        public bool UploadAtBoot { get { return this.UploadAtBootField; } set { this.UploadAtBootField = value; this.RaisePropertyChanged("UploadAtBoot"); } }
        /// <summary>
        /// Assigning null raises "UploadTime" just like assigning a time.
        /// </summary>
        [DataMember]
        public Nullable<TimeSpan> UploadTime { get { return this.UploadTimeField; } set { this.UploadTimeField = value; this.RaisePropertyChanged("UploadTime"); } }

        /// <summary>
        /// The seven setters all raise this event, one call per assignment.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The local copy keeps the null check and the invocation consistent with each other.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="DeviceNetworkSettings", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class DeviceNetworkSettings : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// DeviceNetworkSettings groups proxy settings, a time server and separate wired and
        /// wireless settings, each with its own int priority.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// ProxyBypass is a List&lt;string&gt;. Adding entries to the existing list raises no
        /// notification; only assigning a new list raises "ProxyBypass".
        /// </summary>
        private List<string> ProxyBypassField;
        private string ProxyServerField;
        private string TimeServerField;
        /// <summary>
        /// Wired is typed DeviceWiredSettings, and Wireless uses DeviceWirelessSettings, which
        /// derives from it. The two members are separate objects.
        /// </summary>
        private DeviceWiredSettings WiredField;
        /// <summary>
        /// The connection priorities are plain ints. Nothing in this class compares them or keeps
        /// them distinct from each other.
        /// </summary>
        private int WiredConnectionPriorityField;
        private DeviceWirelessSettings WirelessField;
        /// <summary>
        /// The wire order ends Wired, WiredConnectionPriority, Wireless,
        /// WirelessConnectionPriority. In ordinal comparison "Wired" sorts before "Wireless"
        /// because d precedes l.
        /// </summary>
        private int WirelessConnectionPriorityField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public List<string> ProxyBypass { get { return this.ProxyBypassField; } set { this.ProxyBypassField = value; this.RaisePropertyChanged("ProxyBypass"); } }
        [DataMember]
        public string ProxyServer { get { return this.ProxyServerField; } set { this.ProxyServerField = value; this.RaisePropertyChanged("ProxyServer"); } }
        [DataMember]
        public string TimeServer { get { return this.TimeServerField; } set { this.TimeServerField = value; this.RaisePropertyChanged("TimeServer"); } }
        /// <summary>
        /// Replacing Wired raises "Wired" on this object only. Changes inside the wired settings
        /// are reported by that object.
        /// </summary>
        [DataMember]
        public DeviceWiredSettings Wired { get { return this.WiredField; } set { this.WiredField = value; this.RaisePropertyChanged("Wired"); } }
        [DataMember]
        public int WiredConnectionPriority { get { return this.WiredConnectionPriorityField; } set { this.WiredConnectionPriorityField = value; this.RaisePropertyChanged("WiredConnectionPriority"); } }
        [DataMember]
        public DeviceWirelessSettings Wireless { get { return this.WirelessField; } set { this.WirelessField = value; this.RaisePropertyChanged("Wireless"); } }
        [DataMember]
        public int WirelessConnectionPriority { get { return this.WirelessConnectionPriorityField; } set { this.WirelessConnectionPriorityField = value; this.RaisePropertyChanged("WirelessConnectionPriority"); } }

        /// <summary>
        /// The event covers all seven members and never reports changes inside Wired or Wireless.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The delegate is copied first, so a handler removed concurrently cannot cause a
        /// NullReferenceException.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="DeviceWirelessSettings", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class DeviceWirelessSettings : DeviceWiredSettings {
        /// <summary>
        /// DeviceWirelessSettings inherits every member of DeviceWiredSettings. On the wire those
        /// inherited members come first, followed by Enabled, Passphrase and SSID in that order.
        /// </summary>
        private bool EnabledField;
        /// <summary>
        /// These setters call the RaisePropertyChanged inherited from DeviceWiredSettings, so a
        /// handler attached on the base type also receives "Passphrase" and "SSID".
        /// </summary>
        private string PassphraseField;
        private string SSIDField;
        /// <summary>
        /// Enabled is false when it is absent from a message.
        /// </summary>
        [DataMember]
        public bool Enabled { get { return this.EnabledField; } set { this.EnabledField = value; this.RaisePropertyChanged("Enabled"); } }
        [DataMember]
        public string Passphrase { get { return this.PassphraseField; } set { this.PassphraseField = value; this.RaisePropertyChanged("Passphrase"); } }
        [DataMember]
        public string SSID { get { return this.SSIDField; } set { this.SSIDField = value; this.RaisePropertyChanged("SSID"); } }
    }

    [DataContract(Name="DeviceSetupPackage", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class DeviceSetupPackage : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// DeviceSetupPackage carries only an Id and a Name.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// Id defaults to 0 if the element is missing.
        /// </summary>
        private int IdField;
        private string NameField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        /// <summary>
        /// Setting Name raises "Name" unconditionally.
        /// </summary>
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }

        /// <summary>
        /// This event reports assignments to Id and Name only.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is the usual null-checked raise through a local copy.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="DeviceSubscription", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class DeviceSubscription : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// DeviceSubscription keeps three optional dates and a Status string. A date that is not
        /// set is null rather than DateTime.MinValue.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// Nullable&lt;DateTime&gt; is written as a nil element when it has no value, so the
        /// receiver can tell "not set" from any real date.
        /// </summary>
        private Nullable<DateTime> ActivationDateField;
        private Nullable<DateTime> ExpirationDateField;
        /// <summary>
        /// Status is free text and is not an enum, so values outside any expected set deserialize
        /// without error.
        /// </summary>
        private string StatusField;
        /// <summary>
        /// SuspensionDate sorts after Status on the wire because t precedes u at the second letter.
        /// </summary>
        private Nullable<DateTime> SuspensionDateField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public Nullable<DateTime> ActivationDate { get { return this.ActivationDateField; } set { this.ActivationDateField = value; this.RaisePropertyChanged("ActivationDate"); } }
        [DataMember]
        public Nullable<DateTime> ExpirationDate { get { return this.ExpirationDateField; } set { this.ExpirationDateField = value; this.RaisePropertyChanged("ExpirationDate"); } }
        [DataMember]
        public string Status { get { return this.StatusField; } set { this.StatusField = value; this.RaisePropertyChanged("Status"); } }
        [DataMember]
        public Nullable<DateTime> SuspensionDate { get { return this.SuspensionDateField; } set { this.SuspensionDateField = value; this.RaisePropertyChanged("SuspensionDate"); } }

        /// <summary>
        /// Each of the four setters raises this event once per assignment.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is the null-safe raise used across these contracts.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="DeviceWebPage", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class DeviceWebPage : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// DeviceWebPage declares Id, Name, FileName, but it is serialized as FileName, Id, Name,
        /// since the members are sorted by ordinal name.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private int IdField;
        private string NameField;
        /// <summary>
        /// FileName and Name are independent strings; setting one leaves the other unchanged.
        /// </summary>
        private string FileNameField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }
        [DataMember]
        public string FileName { get { return this.FileNameField; } set { this.FileNameField = value; this.RaisePropertyChanged("FileName"); } }

        /// <summary>
        /// A handler receives the exact literal passed by each setter: "Id", "Name" or "FileName".
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Copying the delegate to a local keeps the raise free of a race with unsubscription.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="DeviceScreenShot", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class DeviceScreenShot : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// DeviceScreenShot identifies an image by a file path and a thumbnail path, with two
        /// timestamps and the id of the device.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// DeviceId is a bare int reference to a device; no device object is embedded.
        /// </summary>
        private int DeviceIdField;
        private string FilePathField;
        private int IdField;
        /// <summary>
        /// LocalTimestamp and UTCTimestamp are separate values, and neither is computed from the
        /// other here. Each is written with its own DateTimeKind, so a Utc value ends in Z and an
        /// Unspecified one carries no zone.
        /// </summary>
        private DateTime LocalTimestampField;
        private string ThumbPathField;
        /// <summary>
        /// UTCTimestamp sorts last on the wire because U follows T in ThumbPath.
        /// </summary>
        private DateTime UTCTimestampField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int DeviceId { get { return this.DeviceIdField; } set { this.DeviceIdField = value; this.RaisePropertyChanged("DeviceId"); } }
        [DataMember]
        public string FilePath { get { return this.FilePathField; } set { this.FilePathField = value; this.RaisePropertyChanged("FilePath"); } }
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        [DataMember]
        public DateTime LocalTimestamp { get { return this.LocalTimestampField; } set { this.LocalTimestampField = value; this.RaisePropertyChanged("LocalTimestamp"); } }
        [DataMember]
        public string ThumbPath { get { return this.ThumbPathField; } set { this.ThumbPathField = value; this.RaisePropertyChanged("ThumbPath"); } }
        [DataMember]
        public DateTime UTCTimestamp { get { return this.UTCTimestampField; } set { this.UTCTimestampField = value; this.RaisePropertyChanged("UTCTimestamp"); } }

        /// <summary>
        /// Each of the six setters raises this event with its own property name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The method does nothing when no handler is attached.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="DeviceDownload", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class DeviceDownload : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// DeviceDownload records a file name and a timestamp against a device id.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private int DeviceIdField;
        private string FileNameField;
        /// <summary>
        /// Timestamp is not nullable, so a missing element yields DateTime.MinValue.
        /// </summary>
        private DateTime TimestampField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int DeviceId { get { return this.DeviceIdField; } set { this.DeviceIdField = value; this.RaisePropertyChanged("DeviceId"); } }
        [DataMember]
        public string FileName { get { return this.FileNameField; } set { this.FileNameField = value; this.RaisePropertyChanged("FileName"); } }
        /// <summary>
        /// Setting Timestamp raises "Timestamp" even if the value is the same.
        /// </summary>
        [DataMember]
        public DateTime Timestamp { get { return this.TimestampField; } set { this.TimestampField = value; this.RaisePropertyChanged("Timestamp"); } }

        /// <summary>
        /// The event reports assignments to the three members.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The local copy keeps the null check and the call consistent under concurrent
        /// unsubscription.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="DeviceError", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class DeviceError : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// DeviceError has the same shape as DeviceDownload but carries a Message string in place
        /// of a FileName.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private int DeviceIdField;
        /// <summary>
        /// Message is stored exactly as received; the class neither trims nor limits it.
        /// </summary>
        private string MessageField;
        private DateTime TimestampField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int DeviceId { get { return this.DeviceIdField; } set { this.DeviceIdField = value; this.RaisePropertyChanged("DeviceId"); } }
        [DataMember]
        public string Message { get { return this.MessageField; } set { this.MessageField = value; this.RaisePropertyChanged("Message"); } }
        /// <summary>
        /// A DateTime with Kind Unspecified is written without an offset, so the reader applies its
        /// own interpretation.
        /// </summary>
        [DataMember]
        public DateTime Timestamp { get { return this.TimestampField; } set { this.TimestampField = value; this.RaisePropertyChanged("Timestamp"); } }

        /// <summary>
        /// Change notification here is per property; no aggregate event marks a whole error as
        /// updated.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is the copy-then-invoke raise.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="DeviceLogReport", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class DeviceLogReport : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// DeviceLogReport refers to a device by id and to a report file by path, with a timestamp.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private int DeviceIdField;
        /// <summary>
        /// FilePath is an opaque string, and nothing here resolves or checks it.
        /// </summary>
        private string FilePathField;
        private DateTime TimestampField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int DeviceId { get { return this.DeviceIdField; } set { this.DeviceIdField = value; this.RaisePropertyChanged("DeviceId"); } }
        [DataMember]
        public string FilePath { get { return this.FilePathField; } set { this.FilePathField = value; this.RaisePropertyChanged("FilePath"); } }
        /// <summary>
        /// The wire order is DeviceId, FilePath, Timestamp, which matches the declaration order.
        /// </summary>
        [DataMember]
        public DateTime Timestamp { get { return this.TimestampField; } set { this.TimestampField = value; this.RaisePropertyChanged("Timestamp"); } }

        /// <summary>
        /// The event fires once for each setter call.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The raise is null-safe through a local copy of the delegate.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="DevicesRegion", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class DevicesRegion : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// DevicesRegion pairs a LocationPath with an int count of devices.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// DevicesCount is an int, so its range tops out at int.MaxValue. Nothing here keeps it
        /// non-negative.
        /// </summary>
        private int DevicesCountField;
        private string LocationPathField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int DevicesCount { get { return this.DevicesCountField; } set { this.DevicesCountField = value; this.RaisePropertyChanged("DevicesCount"); } }
        /// <summary>
        /// LocationPath uses the same string form as DeviceLocation.LocationPath, but this class
        /// does not compare or join the two.
        /// </summary>
        [DataMember]
        public string LocationPath { get { return this.LocationPathField; } set { this.LocationPathField = value; this.RaisePropertyChanged("LocationPath"); } }

        /// <summary>
        /// The event reports assignments to DevicesCount and LocationPath.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// With no subscribers, the event field is null and nothing is invoked.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="DiagnosticWebServerSettings", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class DiagnosticWebServerSettings : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// DiagnosticWebServerSettings holds an on/off flag and a password string.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// Enabled and Password are independent; turning Enabled off leaves Password as it was.
        /// </summary>
        private bool EnabledField;
        private string PasswordField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        /// <summary>
        /// Enabled is false when its element is missing.
        /// </summary>
        [DataMember]
        public bool Enabled { get { return this.EnabledField; } set { this.EnabledField = value; this.RaisePropertyChanged("Enabled"); } }
        [DataMember]
        public string Password { get { return this.PasswordField; } set { this.PasswordField = value; this.RaisePropertyChanged("Password"); } }

        /// <summary>
        /// Both setters raise this event with their own names.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is the usual raise through a local copy.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="DynamicPlaylist", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class DynamicPlaylist : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// DynamicPlaylist carries an Id, a Name and a LastModifiedDate. Its playlist entries are
        /// not part of this contract.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private int IdField;
        /// <summary>
        /// LastModifiedDate is not nullable, so an absent element reads as DateTime.MinValue.
        /// </summary>
        private DateTime LastModifiedDateField;
        private string NameField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        /// <summary>
        /// This Id is the value that DynamicMediaRssFeedContent.DynamicPlaylistId holds, but
        /// nothing here links the two objects.
        /// </summary>
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        [DataMember]
        public DateTime LastModifiedDate { get { return this.LastModifiedDateField; } set { this.LastModifiedDateField = value; this.RaisePropertyChanged("LastModifiedDate"); } }
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }

        /// <summary>
        /// The event reports assignments to the three members only.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The local copy guards the raise against concurrent unsubscription.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="DynamicPlaylistInfo", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class DynamicPlaylistInfo : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// DynamicPlaylistInfo is the Id and Name of a playlist without its LastModifiedDate.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// Id is 0 when the element is missing.
        /// </summary>
        private int IdField;
        private string NameField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        /// <summary>
        /// A null Name is written as nil.
        /// </summary>
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }

        /// <summary>
        /// The event covers Id and Name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is the usual null-safe raise.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="FileInfo", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class FileInfo : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// Inside namespace BrightAuthor.CalveTor, an unqualified FileInfo resolves to this class
        /// ahead of any System.IO.FileInfo brought in by a using directive. Code in this namespace
        /// that means the file-system class has to qualify it.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// Hash is kept as a string. This class does not compute it or check it against any file.
        /// </summary>
        private string HashField;
        private string NameField;
        /// <summary>
        /// Size is a long, so it can hold values beyond the int range, such as 5,000,000,000.
        /// </summary>
        private long SizeField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string Hash { get { return this.HashField; } set { this.HashField = value; this.RaisePropertyChanged("Hash"); } }
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }
        /// <summary>
        /// Size defaults to 0 when missing, which reads the same as an empty file.
        /// </summary>
        [DataMember]
        public long Size { get { return this.SizeField; } set { this.SizeField = value; this.RaisePropertyChanged("Size"); } }

        /// <summary>
        /// The event fires for Hash, Name and Size assignments.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is the copy-then-invoke raise, which does nothing without subscribers.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="Group", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class Group : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// Group carries a Description, a device count, an Id and a Name. Inside this namespace, an
        /// unqualified Group refers to this class and not to System.Text.RegularExpressions.Group.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string DescriptionField;
        /// <summary>
        /// DevicesCount is a stored number as received. Nothing here counts devices to derive it.
        /// </summary>
        private int DevicesCountField;
        private int IdField;
        private string NameField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string Description { get { return this.DescriptionField; } set { this.DescriptionField = value; this.RaisePropertyChanged("Description"); } }
        /// <summary>
        /// Setting DevicesCount raises "DevicesCount" even when the number is unchanged.
        /// </summary>
        [DataMember]
        public int DevicesCount { get { return this.DevicesCountField; } set { this.DevicesCountField = value; this.RaisePropertyChanged("DevicesCount"); } }
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }

        /// <summary>
        /// The event reports assignments to the four members.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The raise is null-safe through a local copy.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="GroupInfo", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class GroupInfo : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// GroupInfo has only the Id and Name of a group, without Description or DevicesCount.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// Id is 0 when it is missing from a message.
        /// </summary>
        private int IdField;
        private string NameField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        /// <summary>
        /// Name raises its own change under the literal "Name".
        /// </summary>
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }

        /// <summary>
        /// A subscriber gets one event per setter call.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is the usual local-copy raise.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="LibraryItem", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [KnownType(typeof(Content))]
    [Serializable]
    public partial class LibraryItem : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// The KnownType attribute lets an element sent with xsi:type Content deserialize as the
        /// Content subclass. Without it, the serializer would reject that derived type where a
        /// LibraryItem is expected.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private int IdField;
        private DateTime LastModifiedDateField;
        private string NameField;
        /// <summary>
        /// Type is a ContentType enum written by member name. A value with no named member cannot
        /// be serialized.
        /// </summary>
        private ContentType TypeField;
        /// <summary>
        /// VirtualPath sorts last on the wire, after Type, because V follows T.
        /// </summary>
        private string VirtualPathField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        [DataMember]
        public DateTime LastModifiedDate { get { return this.LastModifiedDateField; } set { this.LastModifiedDateField = value; this.RaisePropertyChanged("LastModifiedDate"); } }
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }
        /// <summary>
        /// The property is named Type, which hides nothing here but means reflection and binding
        /// paths must use "Type" literally.
        /// </summary>
        [DataMember]
        public ContentType Type { get { return this.TypeField; } set { this.TypeField = value; this.RaisePropertyChanged("Type"); } }
        [DataMember]
        public string VirtualPath { get { return this.VirtualPathField; } set { this.VirtualPathField = value; this.RaisePropertyChanged("VirtualPath"); } }

        /// <summary>
        /// The event is inherited by Content, so subclass setters can report through it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The method is protected so a subclass such as Content can raise this event.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="LiveMediaFeed", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class LiveMediaFeed : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// LiveMediaFeed carries its items in Content together with an Id, Name, LastModifiedDate
        /// and a TTL.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// Content is a List&lt;LiveMediaFeedContent&gt;. Editing the list's items raises nothing
        /// here; only replacing the list raises "Content".
        /// </summary>
        private List<LiveMediaFeedContent> ContentField;
        private int IdField;
        private DateTime LastModifiedDateField;
        private string NameField;
        /// <summary>
        /// TTL is a TimeSpan written as xs:duration, so 15 minutes travels as PT15M.
        /// </summary>
        private TimeSpan TTLField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public List<LiveMediaFeedContent> Content { get { return this.ContentField; } set { this.ContentField = value; this.RaisePropertyChanged("Content"); } }
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        [DataMember]
        public DateTime LastModifiedDate { get { return this.LastModifiedDateField; } set { this.LastModifiedDateField = value; this.RaisePropertyChanged("LastModifiedDate"); } }
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }
        /// <summary>
        /// TTL is TimeSpan.Zero when the element is missing, the same as an explicit zero.
        /// </summary>
        [DataMember]
        public TimeSpan TTL { get { return this.TTLField; } set { this.TTLField = value; this.RaisePropertyChanged("TTL"); } }

        /// <summary>
        /// The event covers the five members but not changes inside the list's items.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is the usual null-safe raise.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="LiveMediaFeedContent", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class LiveMediaFeedContent : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// LiveMediaFeedContent is one item of a LiveMediaFeed: a content id, a title, a file name,
        /// a display duration and custom fields.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private int ContentIdField;
        /// <summary>
        /// CustomFields is a Dictionary&lt;string,string&gt;, serialized as a list of key and value
        /// element pairs. Lookups use the default comparer, which is case-sensitive, so "Price" and
        /// "price" are different keys.
        /// </summary>
        private Dictionary<string,string> CustomFieldsField;
        /// <summary>
        /// DisplayDuration is a TimeSpan written as a duration string, so 10 seconds travels as
        /// PT10S.
        /// </summary>
        private TimeSpan DisplayDurationField;
        private string FileNameField;
        private string TitleField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int ContentId { get { return this.ContentIdField; } set { this.ContentIdField = value; this.RaisePropertyChanged("ContentId"); } }
        /// <summary>
        /// Adding a key to the existing dictionary raises nothing; only assigning a new dictionary
        /// raises "CustomFields".
        /// </summary>
        [DataMember]
        public Dictionary<string,string> CustomFields { get { return this.CustomFieldsField; } set { this.CustomFieldsField = value; this.RaisePropertyChanged("CustomFields"); } }
        [DataMember]
        public TimeSpan DisplayDuration { get { return this.DisplayDurationField; } set { this.DisplayDurationField = value; this.RaisePropertyChanged("DisplayDuration"); } }
        [DataMember]
        public string FileName { get { return this.FileNameField; } set { this.FileNameField = value; this.RaisePropertyChanged("FileName"); } }
        [DataMember]
        public string Title { get { return this.TitleField; } set { this.TitleField = value; this.RaisePropertyChanged("Title"); } }

        /// <summary>
        /// The event reports the five members' assignments.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The delegate is copied before invocation, so a handler removed meanwhile does no harm.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="LiveMediaFeedInfo", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class LiveMediaFeedInfo : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// LiveMediaFeedInfo is a feed's Id and Name without its Content, TTL or dates.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// Id is 0 when it is missing from a message.
        /// </summary>
        private int IdField;
        private string NameField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        /// <summary>
        /// A null Name serializes as a nil element.
        /// </summary>
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }

        /// <summary>
        /// The event covers Id and Name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is the usual null-safe raise.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="LiveTextFeed", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class LiveTextFeed : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// LiveTextFeed carries an Id, LastModifiedDate and Name. No feed entries are part of this
        /// contract.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private int IdField;
        /// <summary>
        /// LastModifiedDate reads as DateTime.MinValue when absent.
        /// </summary>
        private DateTime LastModifiedDateField;
        private string NameField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        [DataMember]
        public DateTime LastModifiedDate { get { return this.LastModifiedDateField; } set { this.LastModifiedDateField = value; this.RaisePropertyChanged("LastModifiedDate"); } }
        /// <summary>
        /// Setting Name raises "Name" regardless of whether it changed.
        /// </summary>
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }

        /// <summary>
        /// The event fires for the three members.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The local copy keeps invocation safe from concurrent unsubscription.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="LocalWebServerSettings", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class LocalWebServerSettings : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// LocalWebServerSettings holds an enable flag and a user name and password as strings.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// Enabled is false when missing. The other two members keep their values whatever Enabled
        /// is.
        /// </summary>
        private bool EnabledField;
        private string PasswordField;
        private string UserNameField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public bool Enabled { get { return this.EnabledField; } set { this.EnabledField = value; this.RaisePropertyChanged("Enabled"); } }
        [DataMember]
        public string Password { get { return this.PasswordField; } set { this.PasswordField = value; this.RaisePropertyChanged("Password"); } }
        /// <summary>
        /// UserName sorts last on the wire, after Password, since U follows P.
        /// </summary>
        [DataMember]
        public string UserName { get { return this.UserNameField; } set { this.UserNameField = value; this.RaisePropertyChanged("UserName"); } }

        /// <summary>
        /// The event reports assignments to the three members.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is the copy-then-invoke raise.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="Network", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class Network : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// Network carries only an Id and a Name.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// Id defaults to 0 when absent.
        /// </summary>
        private int IdField;
        private string NameField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        /// <summary>
        /// A null Name is written as nil.
        /// </summary>
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }

        /// <summary>
        /// The event covers Id and Name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is the usual null-safe raise.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="NetworkSettings", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class NetworkSettings : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// NetworkSettings has a single Name member. Any other elements received for it go into
        /// ExtensionData.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private string NameField;

        /// <summary>
        /// Unknown elements are kept here and written back unchanged on the next serialization.
        /// </summary>
        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }

        /// <summary>
        /// Only "Name" is ever raised by this class.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The method is null-safe through a local copy.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="Permission", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class Permission : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// Permission pairs an OperationUID string with two flags, IsAllowed and IsFixed.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// Both flags default to false when missing, so an absent IsAllowed reads as not allowed.
        /// </summary>
        private bool IsAllowedField;
        private bool IsFixedField;
        private string OperationUIDField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public bool IsAllowed { get { return this.IsAllowedField; } set { this.IsAllowedField = value; this.RaisePropertyChanged("IsAllowed"); } }
        [DataMember]
        public bool IsFixed { get { return this.IsFixedField; } set { this.IsFixedField = value; this.RaisePropertyChanged("IsFixed"); } }
        /// <summary>
        /// OperationUID is a string that nothing here checks against any operation.
        /// </summary>
        [DataMember]
        public string OperationUID { get { return this.OperationUIDField; } set { this.OperationUIDField = value; this.RaisePropertyChanged("OperationUID"); } }

        /// <summary>
        /// Each flag raises its own name, so a UI bound to IsAllowed is not refreshed when IsFixed
        /// changes.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is the usual copy-then-invoke raise.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="Person", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class Person : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// Person serializes as Email, FirstName, Id, LastName, which is both the declaration order
        /// and the ordinal name order.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// Email is free text and is not checked for format.
        /// </summary>
        private string EmailField;
        private string FirstNameField;
        private int IdField;
        private string LastNameField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public string Email { get { return this.EmailField; } set { this.EmailField = value; this.RaisePropertyChanged("Email"); } }
        [DataMember]
        public string FirstName { get { return this.FirstNameField; } set { this.FirstNameField = value; this.RaisePropertyChanged("FirstName"); } }
        /// <summary>
        /// Id is 0 when the element is missing.
        /// </summary>
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        [DataMember]
        public string LastName { get { return this.LastNameField; } set { this.LastNameField = value; this.RaisePropertyChanged("LastName"); } }

        /// <summary>
        /// The event reports each of the four setters.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is the null-safe raise through a local copy.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="Presentation", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [KnownType(typeof(CompletePresentation))]
    [Serializable]
    public partial class Presentation : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// With the KnownType attribute, an element typed CompletePresentation can be read wherever
        /// a Presentation is expected, and its extra members are kept instead of being treated as
        /// unknown.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// CreationDate and LastModifiedDate are non-nullable DateTimes, each written with its
        /// Kind.
        /// </summary>
        private DateTime CreationDateField;
        private int IdField;
        private DateTime LastModifiedDateField;
        private string NameField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public DateTime CreationDate { get { return this.CreationDateField; } set { this.CreationDateField = value; this.RaisePropertyChanged("CreationDate"); } }
        /// <summary>
        /// Id is 0 when the element is absent.
        /// </summary>
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        [DataMember]
        public DateTime LastModifiedDate { get { return this.LastModifiedDateField; } set { this.LastModifiedDateField = value; this.RaisePropertyChanged("LastModifiedDate"); } }
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }

        /// <summary>
        /// The event is inherited by CompletePresentation, so subclass setters can report through
        /// it.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The method is protected so the CompletePresentation subclass can raise the shared event.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="PresentationInfo", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class PresentationInfo : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// PresentationInfo is the Id and Name of a presentation without its dates.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// Id defaults to 0 if missing.
        /// </summary>
        private int IdField;
        private string NameField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        /// <summary>
        /// Setting Name raises "Name" unconditionally.
        /// </summary>
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }

        /// <summary>
        /// The event covers Id and Name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is the usual null-safe raise.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="Role", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class Role : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// Role carries only an Id and a Name. No permissions are attached in this contract.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// Id is 0 when absent.
        /// </summary>
        private int IdField;
        private string NameField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        /// <summary>
        /// A null Name is written as nil.
        /// </summary>
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }

        /// <summary>
        /// The event reports assignments to Id and Name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The local copy keeps invocation safe from a concurrent unsubscription.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="ScheduledPresentation", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [KnownType(typeof(ScheduledBrightWallPresentation))]
    [Serializable]
    public partial class ScheduledPresentation : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// ScheduledPresentation serializes its eleven members in ordinal name order, from
        /// DaysOfWeek to StartTime. ScheduledBrightWallPresentation, allowed by KnownType, adds no
        /// members, so only the xsi:type name distinguishes it on the wire.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// System.DayOfWeek holds one day, Sunday (0) through Saturday (6), and is written by name,
        /// such as Monday. A cast value with no named member cannot be serialized.
        /// </summary>
        private DayOfWeek DaysOfWeekField;
        /// <summary>
        /// Duration and StartTime are TimeSpans. For example, a start of 8:30 is written as
        /// PT8H30M.
        /// </summary>
        private TimeSpan DurationField;
        /// <summary>
        /// EventDate is nullable, so a missing date is written as nil instead of DateTime.MinValue.
        /// </summary>
        private Nullable<DateTime> EventDateField;
        private int IdField;
        /// <summary>
        /// InterruptScheduling and IsRecurrent are independent flags. Nothing here enforces any
        /// combination of them with EventDate or the recurrence dates.
        /// </summary>
        private bool InterruptSchedulingField;
        private bool IsRecurrentField;
        private int PresentationIdField;
        /// <summary>
        /// PresentationName is stored alongside PresentationId. Setting one does not update the
        /// other.
        /// </summary>
        private string PresentationNameField;
        private Nullable<DateTime> RecurrenceEndDateField;
        /// <summary>
        /// RecurrenceStartDate sorts before StartTime on the wire because R precedes S.
        /// </summary>
        private Nullable<DateTime> RecurrenceStartDateField;
        private TimeSpan StartTimeField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public DayOfWeek DaysOfWeek { get { return this.DaysOfWeekField; } set { this.DaysOfWeekField = value; this.RaisePropertyChanged("DaysOfWeek"); } }
        [DataMember]
        public TimeSpan Duration { get { return this.DurationField; } set { this.DurationField = value; this.RaisePropertyChanged("Duration"); } }
        [DataMember]
        public Nullable<DateTime> EventDate { get { return this.EventDateField; } set { this.EventDateField = value; this.RaisePropertyChanged("EventDate"); } }
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        [DataMember]
        public bool InterruptScheduling { get { return this.InterruptSchedulingField; } set { this.InterruptSchedulingField = value; this.RaisePropertyChanged("InterruptScheduling"); } }
        [DataMember]
        public bool IsRecurrent { get { return this.IsRecurrentField; } set { this.IsRecurrentField = value; this.RaisePropertyChanged("IsRecurrent"); } }
        [DataMember]
        public int PresentationId { get { return this.PresentationIdField; } set { this.PresentationIdField = value; this.RaisePropertyChanged("PresentationId"); } }
        /// <summary>
        /// PresentationName raises its own notification and is not derived from PresentationId.
        /// </summary>
        [DataMember]
        public string PresentationName { get { return this.PresentationNameField; } set { this.PresentationNameField = value; this.RaisePropertyChanged("PresentationName"); } }
        [DataMember]
        public Nullable<DateTime> RecurrenceEndDate { get { return this.RecurrenceEndDateField; } set { this.RecurrenceEndDateField = value; this.RaisePropertyChanged("RecurrenceEndDate"); } }
        [DataMember]
        public Nullable<DateTime> RecurrenceStartDate { get { return this.RecurrenceStartDateField; } set { this.RecurrenceStartDateField = value; this.RaisePropertyChanged("RecurrenceStartDate"); } }
        [DataMember]
        public TimeSpan StartTime { get { return this.StartTimeField; } set { this.StartTimeField = value; this.RaisePropertyChanged("StartTime"); } }

        /// <summary>
        /// The event is inherited by ScheduledBrightWallPresentation and carries all eleven member
        /// names.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The method is protected so the derived scheduled type could raise the shared event.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="ScheduledBrightWallPresentation", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class ScheduledBrightWallPresentation : ScheduledPresentation {
    }

    [DataContract(Name="TaggedGroup", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class TaggedGroup : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// TaggedGroup carries only an Id and a Name.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// Id defaults to 0 when missing.
        /// </summary>
        private int IdField;
        private string NameField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        /// <summary>
        /// Setting Name raises "Name" even when unchanged.
        /// </summary>
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }

        /// <summary>
        /// The event covers Id and Name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is the usual null-safe raise.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="TaggedGroupInfo", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class TaggedGroupInfo : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// TaggedGroupInfo has the same two members as TaggedGroup under a separate contract name,
        /// so the two are not interchangeable on the wire.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// Id is 0 if absent.
        /// </summary>
        private int IdField;
        private string NameField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        /// <summary>
        /// A null Name is written as nil.
        /// </summary>
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }

        /// <summary>
        /// The event reports the two setters.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is the copy-then-invoke raise.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="TaggedPlaylist", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class TaggedPlaylist : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// TaggedPlaylist carries its entries in Content, along with text values
        /// ContentsVirtualPath, OrderTag and Rule, a TTL and a WaitingForApprove flag.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// Content is a List&lt;TaggedPlaylistContent&gt;. Changing items in the existing list
        /// raises nothing; assigning a new list raises "Content".
        /// </summary>
        private List<TaggedPlaylistContent> ContentField;
        private string ContentsVirtualPathField;
        private int IdField;
        private string NameField;
        /// <summary>
        /// OrderTag and Rule are plain strings. This class neither parses nor applies them.
        /// </summary>
        private string OrderTagField;
        private string RuleField;
        /// <summary>
        /// TTL is written as a duration string, so one hour travels as PT1H. A missing element
        /// gives TimeSpan.Zero.
        /// </summary>
        private TimeSpan TTLField;
        /// <summary>
        /// WaitingForApprove is false when absent.
        /// </summary>
        private bool WaitingForApproveField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public List<TaggedPlaylistContent> Content { get { return this.ContentField; } set { this.ContentField = value; this.RaisePropertyChanged("Content"); } }
        [DataMember]
        public string ContentsVirtualPath { get { return this.ContentsVirtualPathField; } set { this.ContentsVirtualPathField = value; this.RaisePropertyChanged("ContentsVirtualPath"); } }
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }
        [DataMember]
        public string OrderTag { get { return this.OrderTagField; } set { this.OrderTagField = value; this.RaisePropertyChanged("OrderTag"); } }
        [DataMember]
        public string Rule { get { return this.RuleField; } set { this.RuleField = value; this.RaisePropertyChanged("Rule"); } }
        [DataMember]
        public TimeSpan TTL { get { return this.TTLField; } set { this.TTLField = value; this.RaisePropertyChanged("TTL"); } }
        /// <summary>
        /// The wire order ends with TTL, then WaitingForApprove. In ordinal comparison the
        /// uppercase TTL sorts after Rule and before W.
        /// </summary>
        [DataMember]
        public bool WaitingForApprove { get { return this.WaitingForApproveField; } set { this.WaitingForApproveField = value; this.RaisePropertyChanged("WaitingForApprove"); } }

        /// <summary>
        /// The event covers the eight members but not changes inside list items.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is the usual null-safe raise.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="TaggedPlaylistContent", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class TaggedPlaylistContent : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// TaggedPlaylistContent is one entry of a TaggedPlaylist: a content id, a display duration
        /// and a file name.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private int ContentIdField;
        /// <summary>
        /// DisplayDuration is written as xs:duration, so 5 seconds travels as PT5S.
        /// </summary>
        private TimeSpan DisplayDurationField;
        private string FileNameField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int ContentId { get { return this.ContentIdField; } set { this.ContentIdField = value; this.RaisePropertyChanged("ContentId"); } }
        [DataMember]
        public TimeSpan DisplayDuration { get { return this.DisplayDurationField; } set { this.DisplayDurationField = value; this.RaisePropertyChanged("DisplayDuration"); } }
        /// <summary>
        /// FileName sorts last on the wire, after DisplayDuration.
        /// </summary>
        [DataMember]
        public string FileName { get { return this.FileNameField; } set { this.FileNameField = value; this.RaisePropertyChanged("FileName"); } }

        /// <summary>
        /// The event reports the three setters.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The local copy guards the raise against unsubscription between the check and the call.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="TaggedPlaylistInfo", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class TaggedPlaylistInfo : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// TaggedPlaylistInfo is a playlist's Id and Name without its content or rules.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// Id is 0 when the element is missing.
        /// </summary>
        private int IdField;
        private string NameField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        /// <summary>
        /// Name raises its own change.
        /// </summary>
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }

        /// <summary>
        /// The event covers Id and Name.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is the usual null-safe raise.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="TokenInfo", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class TokenInfo : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// TokenInfo pairs a Token string with its ExpirationDate.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        /// <summary>
        /// ExpirationDate is not nullable, so a missing element yields DateTime.MinValue. The date
        /// is written with its Kind, so a Utc value carries a trailing Z.
        /// </summary>
        private DateTime ExpirationDateField;
        private string TokenField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public DateTime ExpirationDate { get { return this.ExpirationDateField; } set { this.ExpirationDateField = value; this.RaisePropertyChanged("ExpirationDate"); } }
        /// <summary>
        /// Token is held as a plain string exactly as received.
        /// </summary>
        [DataMember]
        public string Token { get { return this.TokenField; } set { this.TokenField = value; this.RaisePropertyChanged("Token"); } }

        /// <summary>
        /// The event reports the two setters.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is the copy-then-invoke raise.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="User", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class User : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// User serializes as Id, Login, Name in ordinal order.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private int IdField;
        /// <summary>
        /// Login and Name are separate strings; setting one leaves the other unchanged.
        /// </summary>
        private string LoginField;
        private string NameField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        /// <summary>
        /// Id defaults to 0 when absent.
        /// </summary>
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        [DataMember]
        public string Login { get { return this.LoginField; } set { this.LoginField = value; this.RaisePropertyChanged("Login"); } }
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }

        /// <summary>
        /// The event covers the three members.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// The method is null-safe through a local copy.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

    [DataContract(Name="WebPage", Namespace="ALROVIK.WebServices.DTO.2022.06")]
    [Serializable]
    public partial class WebPage : object, IExtensibleDataObject, INotifyPropertyChanged {
        /// <summary>
        /// WebPage carries an Id, LastModifiedDate and Name. WebPageContent refers to a page by the
        /// same int id.
        /// </summary>
        [NonSerialized]
        private ExtensionDataObject extensionDataField;
        private int IdField;
        /// <summary>
        /// LastModifiedDate reads as DateTime.MinValue when missing.
        /// </summary>
        private DateTime LastModifiedDateField;
        private string NameField;

        [Browsable(false)]
        public ExtensionDataObject ExtensionData { get { return this.extensionDataField; } set { this.extensionDataField = value; } }
        [DataMember]
        public int Id { get { return this.IdField; } set { this.IdField = value; this.RaisePropertyChanged("Id"); } }
        [DataMember]
        public DateTime LastModifiedDate { get { return this.LastModifiedDateField; } set { this.LastModifiedDateField = value; this.RaisePropertyChanged("LastModifiedDate"); } }
        /// <summary>
        /// Setting Name raises "Name" unconditionally.
        /// </summary>
        [DataMember]
        public string Name { get { return this.NameField; } set { this.NameField = value; this.RaisePropertyChanged("Name"); } }

        /// <summary>
        /// The event reports assignments to the three members.
        /// </summary>
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// This is the same null-safe raise as the other contracts, and it does nothing when no
        /// handler is attached.
        /// </summary>
        protected void RaisePropertyChanged(string propertyName) {
            PropertyChangedEventHandler propertyChanged = this.PropertyChanged;
            if (propertyChanged != null) {
                propertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
    }

}
