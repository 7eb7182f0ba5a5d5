/*
 * Exposes service operations as blocking calls. Each method packs its arguments, in parameter
 * order, into an object array and passes it with the operation name to
 * SoapHttpClientProtocol.Invoke. Invoke sends a document/literal wrapped request to Url, using the
 * credential settings managed in the constructor and the Url and UseDefaultCredentials overrides,
 * waits for the reply, and returns the reply values with the return value first. A SOAP fault or a
 * transport failure comes out as an exception from Invoke, never as false or -1, so callers must
 * handle both the return value and exceptions.
 */
namespace BrightAuthor.ALROVIKServices {

    /// <summary>
    /// The operations of the SOAP service that the network jobs call and that the other
    /// BNMServices files do not hold, in the form of those files' synchronous operations.
    /// </summary>
    public partial class BNMServices : System.Web.Services.Protocols.SoapHttpClientProtocol {

        /// <summary>
        /// Takes no arguments, so Invoke gets an empty array. It is the only operation here sent
        /// without a credentials object.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetServerDateTime", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public System.DateTime GetServerDateTime() {
            object[] results = this.Invoke("GetServerDateTime", new object[0]);
            return ((System.DateTime)(results[0]));
        }

        /// <summary>
        /// The group name travels as given, and the reply's int is returned unchanged; a non-int
        /// element 0 throws InvalidCastException.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddGroup", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int AddGroup(BNMCredentials bnmCredentials, string groupName) {
            object[] results = this.Invoke("AddGroup", new object[] {bnmCredentials, groupName});
            return ((int)(results[0]));
        }

        /// <summary>
        /// Invoke returns the reply array as object; a null element 0 casts to a null Group array
        /// without throwing.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetAllGroups", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Group[] GetAllGroups(BNMCredentials bnmCredentials) {
            object[] results = this.Invoke("GetAllGroups", new object[] {bnmCredentials});
            return ((Group[])(results[0]));
        }

        /// <summary>
        /// Sends the credentials and the numeric group id. The bool from element 0 is returned; a
        /// fault throws rather than giving false.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteGroupV2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteGroupV2(BNMCredentials bnmCredentials, int groupID) {
            object[] results = this.Invoke("DeleteGroupV2", new object[] {bnmCredentials, groupID});
            return ((bool)(results[0]));
        }

        /// <summary>
        /// The DateTime argument is serialized with the request as the second parameter; the reply
        /// is returned as a GroupInfo array, which may be null.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetActiveGroupUnitStatus", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public GroupInfo[] GetActiveGroupUnitStatus(BNMCredentials bnmCredentials, System.DateTime earliestAllowedUnitActivity) {
            object[] results = this.Invoke("GetActiveGroupUnitStatus", new object[] {bnmCredentials, earliestAllowedUnitActivity});
            return ((GroupInfo[])(results[0]));
        }

        /// <summary>
        /// Takes only credentials; the UnitInfo array comes back as received, and null is possible.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDevices", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UnitInfo[] GetDevices(BNMCredentials bnmCredentials) {
            object[] results = this.Invoke("GetDevices", new object[] {bnmCredentials});
            return ((UnitInfo[])(results[0]));
        }

        /// <summary>
        /// The group id selects what the service returns. The Device array is cast from element 0
        /// and may be null.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDeviceList", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public Device[] GetDeviceList(BNMCredentials bnmCredentials, int groupID) {
            object[] results = this.Invoke("GetDeviceList", new object[] {bnmCredentials, groupID});
            return ((Device[])(results[0]));
        }

        /// <summary>
        /// Sends both a device id and a group name, in that order. A single UnitInfo comes back,
        /// and a null element 0 gives null.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetUnitInfo", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public UnitInfo GetUnitInfo(BNMCredentials bnmCredentials, int deviceID, string groupName) {
            object[] results = this.Invoke("GetUnitInfo", new object[] {bnmCredentials, deviceID, groupName});
            return ((UnitInfo)(results[0]));
        }

        /// <summary>
        /// Returns the service's bool for the deletion; Invoke throws on a SOAP fault instead of
        /// returning false.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteDevice", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteDevice(BNMCredentials bnmCredentials, int deviceID) {
            object[] results = this.Invoke("DeleteDevice", new object[] {bnmCredentials, deviceID});
            return ((bool)(results[0]));
        }

        /// <summary>
        /// The four inputs go in order: credentials, device id, the sinceTime DateTime, then
        /// maxErrors. The DeviceErrorInfo array is returned as received.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDeviceErrors", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DeviceErrorInfo[] GetDeviceErrors(BNMCredentials bnmCredentials, int deviceID, System.DateTime sinceTime, int maxErrors) {
            object[] results = this.Invoke("GetDeviceErrors", new object[] {bnmCredentials, deviceID, sinceTime, maxErrors});
            return ((DeviceErrorInfo[])(results[0]));
        }

        /// <summary>
        /// Sends credentials, device id and maxItems. No check here limits the returned array's
        /// length.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetBatteryChargerStatusItems", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public BatteryChargerStatusItem[] GetBatteryChargerStatusItems(BNMCredentials bnmCredentials, int deviceID, int maxItems) {
            object[] results = this.Invoke("GetBatteryChargerStatusItems", new object[] {bnmCredentials, deviceID, maxItems});
            return ((BatteryChargerStatusItem[])(results[0]));
        }

        /// <summary>
        /// Only the five inputs go into the request array. The reply array holds the return value
        /// first and the out parameters after it in declared order. The IsNullable attributes let a
        /// null DateTime? be sent or received as a nil element, so the service can tell it apart
        /// from a real time.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDeviceDownloadProgressItems", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DeviceDownloadProgress[] GetDeviceDownloadProgressItems(BNMCredentials bnmCredentials, int deviceID, bool incremental, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> lastAccessTime, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] System.Nullable<System.DateTime> lastSyncSpecDownloadStart, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out System.Nullable<System.DateTime> currentSyncSpecDownloadStart, [System.Xml.Serialization.XmlElementAttribute(IsNullable=true)] out System.Nullable<System.DateTime> syncSpecDownloadCompleted, out bool includeCurrent) {
            object[] results = this.Invoke("GetDeviceDownloadProgressItems", new object[] {bnmCredentials, deviceID, incremental, lastAccessTime, lastSyncSpecDownloadStart});
            // Casting a null element to DateTime? yields a DateTime? with no value, so a nil time
            // reads as absent instead of throwing.
            currentSyncSpecDownloadStart = ((System.Nullable<System.DateTime>)(results[1]));
            syncSpecDownloadCompleted = ((System.Nullable<System.DateTime>)(results[2]));
            // Unlike the nullable times, includeCurrent is a plain bool, so a null element 3
            // throws NullReferenceException.
            includeCurrent = ((bool)(results[3]));
            // Cast last, after all out parameters are assigned as C# requires; a null element 0
            // gives a null array.
            return ((DeviceDownloadProgress[])(results[0]));
        }

        /// <summary>
        /// The id array is serialized in its given order. The int array in the reply is returned as
        /// received, and nothing here pairs its elements with the ids sent.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CheckSyncListDeletability", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int[] CheckSyncListDeletability(BNMCredentials bnmCredentials, int[] syncListIDs) {
            object[] results = this.Invoke("CheckSyncListDeletability", new object[] {bnmCredentials, syncListIDs});
            return ((int[])(results[0]));
        }

        /// <summary>
        /// Sends all ids in one request and returns a single bool for the whole batch.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteSyncLists", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteSyncLists(BNMCredentials bnmCredentials, int[] syncListIDs) {
            object[] results = this.Invoke("DeleteSyncLists", new object[] {bnmCredentials, syncListIDs});
            return ((bool)(results[0]));
        }

        /// <summary>
        /// Returns nothing, so success can only be seen as the absence of an exception from Invoke.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteFiles", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public void DeleteFiles(BNMCredentials bnmCredentials, int[] contentIDs) {
            this.Invoke("DeleteFiles", new object[] {bnmCredentials, contentIDs});
        }

        /// <summary>
        /// The eight values go in order, with fileLength as a long and hashType as the
        /// ContentHashType enum, which XmlSerializer writes by member name. The returned int is
        /// passed back unchanged.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/AddRemoteFile", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public int AddRemoteFile(BNMCredentials bnmCredentials, string url, string fileName, string sha1, long fileLength, ContentHashType hashType, string userName, string password) {
            object[] results = this.Invoke("AddRemoteFile", new object[] {bnmCredentials, url, fileName, sha1, fileLength, hashType, userName, password});
            return ((int)(results[0]));
        }

        /// <summary>
        /// Takes only credentials; the WebPage array is cast from element 0 and may be null.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetWebPages", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public WebPage[] GetWebPages(BNMCredentials bnmCredentials) {
            object[] results = this.Invoke("GetWebPages", new object[] {bnmCredentials});
            return ((WebPage[])(results[0]));
        }

        /// <summary>
        /// Identifies the page by its int id; the service's bool comes back as is.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteWebPage", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteWebPage(BNMCredentials bnmCredentials, int webPageID) {
            object[] results = this.Invoke("DeleteWebPage", new object[] {bnmCredentials, webPageID});
            return ((bool)(results[0]));
        }

        /// <summary>
        /// Lists feeds as a LiveTextFeed array, cast without a null check.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetLiveTextFeeds", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public LiveTextFeed[] GetLiveTextFeeds(BNMCredentials bnmCredentials) {
            object[] results = this.Invoke("GetLiveTextFeeds", new object[] {bnmCredentials});
            return ((LiveTextFeed[])(results[0]));
        }

        /// <summary>
        /// The name and the StringPair array go in that order. A null feedValues array is sent as
        /// given. The new LiveTextFeed object is returned.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CreateLiveTextFeed", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public LiveTextFeed CreateLiveTextFeed(BNMCredentials bnmCredentials, string name, StringPair[] feedValues) {
            object[] results = this.Invoke("CreateLiveTextFeed", new object[] {bnmCredentials, name, feedValues});
            return ((LiveTextFeed)(results[0]));
        }

        /// <summary>
        /// Sends only a feed address. The reply's LiveTextFeed, or null, is returned.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CloneLiveTextFeed", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public LiveTextFeed CloneLiveTextFeed(BNMCredentials bnmCredentials, string feedUrl) {
            object[] results = this.Invoke("CloneLiveTextFeed", new object[] {bnmCredentials, feedUrl});
            return ((LiveTextFeed)(results[0]));
        }

        /// <summary>
        /// Sends the id, then the name, then the pair array, and returns the service's bool.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateLiveTextFeed", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UpdateLiveTextFeed(BNMCredentials bnmCredentials, int liveTextFeedID, string name, StringPair[] feedValues) {
            object[] results = this.Invoke("UpdateLiveTextFeed", new object[] {bnmCredentials, liveTextFeedID, name, feedValues});
            return ((bool)(results[0]));
        }

        /// <summary>
        /// Deletes by id and returns the bool from element 0; a fault throws instead.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteLiveTextFeed", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteLiveTextFeed(BNMCredentials bnmCredentials, int liveTextFeedID) {
            object[] results = this.Invoke("DeleteLiveTextFeed", new object[] {bnmCredentials, liveTextFeedID});
            return ((bool)(results[0]));
        }

        /// <summary>
        /// The one-argument listing; the version below adds three switches for what each playlist
        /// includes.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDynamicPlaylists", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DynamicPlaylist[] GetDynamicPlaylists(BNMCredentials bnmCredentials) {
            object[] results = this.Invoke("GetDynamicPlaylists", new object[] {bnmCredentials});
            return ((DynamicPlaylist[])(results[0]));
        }

        /// <summary>
        /// The three bools go after credentials in the order includeContent,
        /// includeSyncListsUsingContent, includeFilePath. Swapping them would change what the
        /// service is asked for without any compile error.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetDynamicPlaylists2", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DynamicPlaylist[] GetDynamicPlaylists2(BNMCredentials bnmCredentials, bool includeContent, bool includeSyncListsUsingContent, bool includeFilePath) {
            object[] results = this.Invoke("GetDynamicPlaylists2", new object[] {bnmCredentials, includeContent, includeSyncListsUsingContent, includeFilePath});
            return ((DynamicPlaylist[])(results[0]));
        }

        /// <summary>
        /// Looks a playlist up by name and returns the single DynamicPlaylist, or null when element
        /// 0 is null.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/GetExistingDynamicPlaylist", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DynamicPlaylist GetExistingDynamicPlaylist(BNMCredentials bnmCredentials, string name) {
            object[] results = this.Invoke("GetExistingDynamicPlaylist", new object[] {bnmCredentials, name});
            return ((DynamicPlaylist)(results[0]));
        }

        /// <summary>
        /// Six values go in order, with the three bools between name and contents; the created
        /// DynamicPlaylist is cast from element 0.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/CreateDynamicPlaylist3", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public DynamicPlaylist CreateDynamicPlaylist3(BNMCredentials bnmCredentials, string name, bool encryptContent, bool supportsAudio, bool supportsVideo, DynamicPlaylistContent[] contents) {
            object[] results = this.Invoke("CreateDynamicPlaylist3", new object[] {bnmCredentials, name, encryptContent, supportsAudio, supportsVideo, contents});
            return ((DynamicPlaylist)(results[0]));
        }

        /// <summary>
        /// Identifies the playlist by id; the new name and the content array follow, and the
        /// service's bool comes back.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/UpdateDynamicPlaylist", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool UpdateDynamicPlaylist(BNMCredentials bnmCredentials, int dynamicPlaylistID, string name, DynamicPlaylistContent[] contents) {
            object[] results = this.Invoke("UpdateDynamicPlaylist", new object[] {bnmCredentials, dynamicPlaylistID, name, contents});
            return ((bool)(results[0]));
        }

        /// <summary>
        /// Sends the whole DynamicPlaylist object, serialized with its fields, rather than an id,
        /// and returns the bool from element 0.
        /// </summary>
        [System.Web.Services.Protocols.SoapDocumentMethodAttribute("http://tempuri.org/DeleteDynamicPlaylist", RequestNamespace="http://tempuri.org/", ResponseNamespace="http://tempuri.org/", Use=System.Web.Services.Description.SoapBindingUse.Literal, ParameterStyle=System.Web.Services.Protocols.SoapParameterStyle.Wrapped)]
        public bool DeleteDynamicPlaylist(BNMCredentials bnmCredentials, DynamicPlaylist dynamicPlaylist) {
            object[] results = this.Invoke("DeleteDynamicPlaylist", new object[] {bnmCredentials, dynamicPlaylist});
            return ((bool)(results[0]));
        }
    }
}
