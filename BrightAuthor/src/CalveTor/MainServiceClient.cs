namespace BrightAuthor.CalveTor {
    using System;
    using System.Collections.Generic;


    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    public class MainServiceClient : System.ServiceModel.ClientBase<MainService>, MainService {
        
        public MainServiceClient() {
        }
        
        public MainServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public MainServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MainServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public MainServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        // CheckLiveTextFeedUsage
        public bool CheckLiveTextFeedUsage(int liveTextFeedId) {
            return base.Channel.CheckLiveTextFeedUsage(liveTextFeedId);
        }
        
        // CheckLiveTextFeedUsageByName
        public bool CheckLiveTextFeedUsageByName(string name) {
            return base.Channel.CheckLiveTextFeedUsageByName(name);
        }
        
        // CreateLiveTextFeed
        public LiveTextFeed CreateLiveTextFeed(LiveTextFeed entity) {
            return base.Channel.CreateLiveTextFeed(entity);
        }
        
        // CloneLiveTextFeed
        public LiveTextFeed CloneLiveTextFeed(string feedUrl) {
            return base.Channel.CloneLiveTextFeed(feedUrl);
        }
        
        // UpdateLiveTextFeed
        public bool UpdateLiveTextFeed(LiveTextFeed entity) {
            return base.Channel.UpdateLiveTextFeed(entity);
        }
        
        // RenameLiveTextFeed
        public bool RenameLiveTextFeed(int liveTextFeedId, string newName) {
            return base.Channel.RenameLiveTextFeed(liveTextFeedId, newName);
        }
        
        // SetLiveTextFeedPermissions
        public bool SetLiveTextFeedPermissions(int liveTextFeedId, System.Collections.Generic.List<Permission> entities) {
            return base.Channel.SetLiveTextFeedPermissions(liveTextFeedId, entities);
        }
        
        // DeleteLiveTextFeeds
        public bool DeleteLiveTextFeeds(System.Collections.Generic.List<int> liveTextFeedIds) {
            return base.Channel.DeleteLiveTextFeeds(liveTextFeedIds);
        }
        
        // GetLiveMediaFeeds
        public PagedLiveMediaFeedList GetLiveMediaFeeds(string filter, string sort, string marker, int pageSize) {
            return base.Channel.GetLiveMediaFeeds(filter, sort, marker, pageSize);
        }
        
        // GetSpecifiedLiveMediaFeeds
        public System.Collections.Generic.List<LiveMediaFeed> GetSpecifiedLiveMediaFeeds(System.Collections.Generic.List<int> liveMediaFeedIds) {
            return base.Channel.GetSpecifiedLiveMediaFeeds(liveMediaFeedIds);
        }
        
        // GetLiveMediaFeedById
        public LiveMediaFeed GetLiveMediaFeedById(int liveMediaFeedId, bool loadContent) {
            return base.Channel.GetLiveMediaFeedById(liveMediaFeedId, loadContent);
        }
        
        // GetLiveMediaFeedByName
        public LiveMediaFeed GetLiveMediaFeedByName(string name, bool loadContent) {
            return base.Channel.GetLiveMediaFeedByName(name, loadContent);
        }
        
        // CheckLiveMediaFeedName
        public bool CheckLiveMediaFeedName(string name) {
            return base.Channel.CheckLiveMediaFeedName(name);
        }
        
        // CreateLiveMediaFeed
        public LiveMediaFeed CreateLiveMediaFeed(LiveMediaFeed entity) {
            return base.Channel.CreateLiveMediaFeed(entity);
        }
        
        // UpdateLiveMediaFeed
        public bool UpdateLiveMediaFeed(LiveMediaFeed entity) {
            return base.Channel.UpdateLiveMediaFeed(entity);
        }
        
        // RenameLiveMediaFeed
        public bool RenameLiveMediaFeed(int liveMediaFeedId, string newName) {
            return base.Channel.RenameLiveMediaFeed(liveMediaFeedId, newName);
        }
        
        // SetLiveMediaFeedPermissions
        public bool SetLiveMediaFeedPermissions(int liveMediaFeedId, System.Collections.Generic.List<Permission> entities) {
            return base.Channel.SetLiveMediaFeedPermissions(liveMediaFeedId, entities);
        }
        
        // DeleteLiveMediaFeeds
        public bool DeleteLiveMediaFeeds(System.Collections.Generic.List<int> liveMediaFeedIds) {
            return base.Channel.DeleteLiveMediaFeeds(liveMediaFeedIds);
        }
        
        // GetWebPages
        public PagedWebPageList GetWebPages(string filter, string sort, string marker, int pageSize) {
            return base.Channel.GetWebPages(filter, sort, marker, pageSize);
        }
        
        // GetSpecifiedWebPages
        public System.Collections.Generic.List<WebPage> GetSpecifiedWebPages(System.Collections.Generic.List<int> webPageIds) {
            return base.Channel.GetSpecifiedWebPages(webPageIds);
        }
        
        // GetWebPageById
        public WebPage GetWebPageById(int webPageId, bool loadAssets) {
            return base.Channel.GetWebPageById(webPageId, loadAssets);
        }
        
        // GetWebPageByName
        public WebPage GetWebPageByName(string name, bool loadAssets) {
            return base.Channel.GetWebPageByName(name, loadAssets);
        }
        
        // CheckWebPageName
        public bool CheckWebPageName(string name) {
            return base.Channel.CheckWebPageName(name);
        }
        
        // CheckWebPageUsage
        public bool CheckWebPageUsage(int webPageId) {
            return base.Channel.CheckWebPageUsage(webPageId);
        }
        
        // CheckWebPageUsageByName
        public bool CheckWebPageUsageByName(string name) {
            return base.Channel.CheckWebPageUsageByName(name);
        }
        
        // RenameWebPage
        public bool RenameWebPage(int webPageId, string newName) {
            return base.Channel.RenameWebPage(webPageId, newName);
        }
        
        // SetWebPagePermissions
        public bool SetWebPagePermissions(int webPageId, System.Collections.Generic.List<Permission> entities) {
            return base.Channel.SetWebPagePermissions(webPageId, entities);
        }
        
        // DeleteWebPages
        public bool DeleteWebPages(System.Collections.Generic.List<int> webPageIds) {
            return base.Channel.DeleteWebPages(webPageIds);
        }
        
        // GetDeviceWebPages
        public PagedDeviceWebPageList GetDeviceWebPages(string filter, string sort, string marker, int pageSize) {
            return base.Channel.GetDeviceWebPages(filter, sort, marker, pageSize);
        }
        
        // GetSpecifiedDeviceWebPages
        public System.Collections.Generic.List<DeviceWebPage> GetSpecifiedDeviceWebPages(System.Collections.Generic.List<int> webPageIds) {
            return base.Channel.GetSpecifiedDeviceWebPages(webPageIds);
        }
        
        // GetDeviceWebPageById
        public DeviceWebPage GetDeviceWebPageById(int webPageId, bool loadAssets) {
            return base.Channel.GetDeviceWebPageById(webPageId, loadAssets);
        }
        
        // GetDeviceWebPageByName
        public DeviceWebPage GetDeviceWebPageByName(string name, bool loadAssets) {
            return base.Channel.GetDeviceWebPageByName(name, loadAssets);
        }
        
        // CheckDeviceWebPageName
        public bool CheckDeviceWebPageName(string name) {
            return base.Channel.CheckDeviceWebPageName(name);
        }
        
        // CheckDeviceWebPageUsage
        public bool CheckDeviceWebPageUsage(int webPageId) {
            return base.Channel.CheckDeviceWebPageUsage(webPageId);
        }
        
        // CheckDeviceWebPageUsageByName
        public bool CheckDeviceWebPageUsageByName(string name) {
            return base.Channel.CheckDeviceWebPageUsageByName(name);
        }
        
        // RenameDeviceWebPage
        public bool RenameDeviceWebPage(int webPageId, string newName) {
            return base.Channel.RenameDeviceWebPage(webPageId, newName);
        }
        
        // DeleteDeviceWebPages
        public bool DeleteDeviceWebPages(System.Collections.Generic.List<int> webPageIds) {
            return base.Channel.DeleteDeviceWebPages(webPageIds);
        }
        
        // GetGroups
        public PagedGroupList GetGroups(string filter, string sort, string marker, int pageSize) {
            return base.Channel.GetGroups(filter, sort, marker, pageSize);
        }
        
        // GetSpecifiedGroups
        public System.Collections.Generic.List<Group> GetSpecifiedGroups(System.Collections.Generic.List<int> groupIds) {
            return base.Channel.GetSpecifiedGroups(groupIds);
        }
        
        // GetGroupById
        public Group GetGroupById(int groupId, bool loadDevices) {
            return base.Channel.GetGroupById(groupId, loadDevices);
        }
        
        // GetGroupByName
        public Group GetGroupByName(string name, bool loadDevices) {
            return base.Channel.GetGroupByName(name, loadDevices);
        }
        
        // CreateGroup
        public Group CreateGroup(Group entity) {
            return base.Channel.CreateGroup(entity);
        }
        
        // UpdateGroup
        public bool UpdateGroup(Group entity) {
            return base.Channel.UpdateGroup(entity);
        }
        
        // UpdateGroupsFirmware
        public bool UpdateGroupsFirmware(System.Collections.Generic.List<int> groupIds, string hd920_970Firmware, string hd922_972Firmware, string hdx10Firmware, string hdx20Firmware, string hdx22Firmware, string hdx23Firmware, string xdx30Firmware, string xdx32Firmware, string xdx33Firmware, string xtx43Firmware, string xdx34_xtx44Firmware, string hdx4_hsx4_lsx4Firmware, string _4kx42Firmware, string hsx23Firmware, string hox23Firmware, string lsx22Firmware, string lsx23Firmware, string xcx55Firmware, string xtx45_xdx35_hdx25_ls4x5_hs1x5Firmware) {
            return base.Channel.UpdateGroupsFirmware(groupIds, hd920_970Firmware, hd922_972Firmware, hdx10Firmware, hdx20Firmware, hdx22Firmware, hdx23Firmware, xdx30Firmware, xdx32Firmware, xdx33Firmware, xtx43Firmware, xdx34_xtx44Firmware, hdx4_hsx4_lsx4Firmware, _4kx42Firmware, hsx23Firmware, hox23Firmware, lsx22Firmware, lsx23Firmware, xcx55Firmware, xtx45_xdx35_hdx25_ls4x5_hs1x5Firmware);
        }
        
        // DeleteGroup
        public bool DeleteGroup(int groupId, int reassignmentGroupId) {
            return base.Channel.DeleteGroup(groupId, reassignmentGroupId);
        }
        
        // SetGroupPermissions
        public bool SetGroupPermissions(int groupId, System.Collections.Generic.List<Permission> permissions) {
            return base.Channel.SetGroupPermissions(groupId, permissions);
        }
        
        // GetTaggedGroups
        public PagedTaggedGroupList GetTaggedGroups(string filter, string sort, string marker, int pageSize) {
            return base.Channel.GetTaggedGroups(filter, sort, marker, pageSize);
        }
        
        // GetSpecifiedTaggedGroups
        public System.Collections.Generic.List<TaggedGroup> GetSpecifiedTaggedGroups(System.Collections.Generic.List<int> taggedGroupIds) {
            return base.Channel.GetSpecifiedTaggedGroups(taggedGroupIds);
        }
        
        // GetTaggedGroupById
        public TaggedGroup GetTaggedGroupById(int taggedGroupId, bool loadDevices) {
            return base.Channel.GetTaggedGroupById(taggedGroupId, loadDevices);
        }
        
        // GetTaggedGroupByName
        public TaggedGroup GetTaggedGroupByName(string name, bool loadDevices) {
            return base.Channel.GetTaggedGroupByName(name, loadDevices);
        }
        
        // CreateTaggedGroup
        public TaggedGroup CreateTaggedGroup(TaggedGroup entity) {
            return base.Channel.CreateTaggedGroup(entity);
        }
        
        // UpdateTaggedGroup
        public bool UpdateTaggedGroup(TaggedGroup entity) {
            return base.Channel.UpdateTaggedGroup(entity);
        }
        
        // SetTaggedGroupPermissions
        public bool SetTaggedGroupPermissions(int taggedGroupId, System.Collections.Generic.List<Permission> permissions) {
            return base.Channel.SetTaggedGroupPermissions(taggedGroupId, permissions);
        }
        
        // DeleteTaggedGroup
        public bool DeleteTaggedGroup(int taggedGroupId) {
            return base.Channel.DeleteTaggedGroup(taggedGroupId);
        }
        
        // GetAllBrightWallGroups
        public PagedBrightWallGroupList GetAllBrightWallGroups(string marker, int pageSize) {
            return base.Channel.GetAllBrightWallGroups(marker, pageSize);
        }
        
        // GetBrightWallGroups
        public PagedBrightWallGroupList GetBrightWallGroups(int configurationId, string marker, int pageSize) {
            return base.Channel.GetBrightWallGroups(configurationId, marker, pageSize);
        }
        
        // GetSpecifiedBrightWallGroups
        public System.Collections.Generic.List<BrightWallGroup> GetSpecifiedBrightWallGroups(System.Collections.Generic.List<int> groupIds) {
            return base.Channel.GetSpecifiedBrightWallGroups(groupIds);
        }
        
        // FindBrightWallGroups
        public PagedBrightWallGroupList FindBrightWallGroups(string namePattern, string marker, int pageSize) {
            return base.Channel.FindBrightWallGroups(namePattern, marker, pageSize);
        }
        
        // GetBrightWallGroupById
        public BrightWallGroup GetBrightWallGroupById(int groupId, bool loadBrightWalls) {
            return base.Channel.GetBrightWallGroupById(groupId, loadBrightWalls);
        }
        
        // GetBrightWallGroupByName
        public BrightWallGroup GetBrightWallGroupByName(string name, bool loadBrightWalls) {
            return base.Channel.GetBrightWallGroupByName(name, loadBrightWalls);
        }
        
        // CreateBrightWallGroup
        public BrightWallGroup CreateBrightWallGroup(BrightWallGroup entity) {
            return base.Channel.CreateBrightWallGroup(entity);
        }
        
        // UpdateBrightWallGroup
        public bool UpdateBrightWallGroup(BrightWallGroup entity) {
            return base.Channel.UpdateBrightWallGroup(entity);
        }
        
        // UpdateBrightWallGroupsFirmware
        public bool UpdateBrightWallGroupsFirmware(System.Collections.Generic.List<int> groupIds, string hd920_970Firmware, string hd922_972Firmware, string hdx10Firmware, string hdx20Firmware, string hdx22Firmware, string hdx23Firmware, string xdx30Firmware, string xdx32Firmware, string xdx33Firmware, string xtx43Firmware, string xdx34_xtx44Firmware, string hdx4_hsx4_lsx4Firmware, string _4kx42Firmware, string hsx23Firmware, string hox23Firmware, string lsx22Firmware, string lsx23Firmware, string xcx55Firmware, string xtx45_xdx35_hdx25_ls4x5_hs1x5Firmware) {
            return base.Channel.UpdateBrightWallGroupsFirmware(groupIds, hd920_970Firmware, hd922_972Firmware, hdx10Firmware, hdx20Firmware, hdx22Firmware, hdx23Firmware, xdx30Firmware, xdx32Firmware, xdx33Firmware, xtx43Firmware, xdx34_xtx44Firmware, hdx4_hsx4_lsx4Firmware, _4kx42Firmware, hsx23Firmware, hox23Firmware, lsx22Firmware, lsx23Firmware, xcx55Firmware, xtx45_xdx35_hdx25_ls4x5_hs1x5Firmware);
        }
        
        // DeleteBrightWallGroup
        public bool DeleteBrightWallGroup(int groupId, int reassignmentGroupId) {
            return base.Channel.DeleteBrightWallGroup(groupId, reassignmentGroupId);
        }
        
        // GetBrightWalls
        public PagedBrightWallList GetBrightWalls(int configurationId, string marker, int pageSize) {
            return base.Channel.GetBrightWalls(configurationId, marker, pageSize);
        }
        
        // GetSpecifiedBrightWalls
        public System.Collections.Generic.List<BrightWall> GetSpecifiedBrightWalls(System.Collections.Generic.List<int> brightWallIds) {
            return base.Channel.GetSpecifiedBrightWalls(brightWallIds);
        }
        
        // FindBrightWalls
        public PagedBrightWallList FindBrightWalls(string namePattern, string marker, int pageSize) {
            return base.Channel.FindBrightWalls(namePattern, marker, pageSize);
        }
        
        // GetBrightWallById
        public BrightWall GetBrightWallById(int brightWallId, bool loadScreens) {
            return base.Channel.GetBrightWallById(brightWallId, loadScreens);
        }
        
        // GetBrightWallByName
        public BrightWall GetBrightWallByName(string name, bool loadScreens) {
            return base.Channel.GetBrightWallByName(name, loadScreens);
        }
        
        // CheckBrightWallName
        public bool CheckBrightWallName(string name) {
            return base.Channel.CheckBrightWallName(name);
        }
        
        // CreateBrightWall
        public BrightWall CreateBrightWall(BrightWall entity) {
            return base.Channel.CreateBrightWall(entity);
        }
        
        // UpdateBrightWall
        public bool UpdateBrightWall(BrightWall entity) {
            return base.Channel.UpdateBrightWall(entity);
        }
        
        // ReassignBrightWalls
        public bool ReassignBrightWalls(System.Collections.Generic.List<int> brightWallIds, int newGroupId) {
            return base.Channel.ReassignBrightWalls(brightWallIds, newGroupId);
        }
        
        // DeleteBrightWall
        public bool DeleteBrightWall(int brightWallId, int reassignmentGroupId) {
            return base.Channel.DeleteBrightWall(brightWallId, reassignmentGroupId);
        }
        
        // GetDevices
        public PagedDeviceList GetDevices(string filter, string sort, string marker, int pageSize) {
            return base.Channel.GetDevices(filter, sort, marker, pageSize);
        }
        
        // GetSpecifiedDevices
        public System.Collections.Generic.List<Device> GetSpecifiedDevices(System.Collections.Generic.List<int> deviceIds) {
            return base.Channel.GetSpecifiedDevices(deviceIds);
        }
        
        // GetDeviceById
        public Device GetDeviceById(int deviceId) {
            return base.Channel.GetDeviceById(deviceId);
        }
        
        // GetDeviceBySerial
        public Device GetDeviceBySerial(string serial) {
            return base.Channel.GetDeviceBySerial(serial);
        }
        
        // GetDeviceErrors
        public PagedDeviceErrorList GetDeviceErrors(int deviceId, string marker, int pageSize) {
            return base.Channel.GetDeviceErrors(deviceId, marker, pageSize);
        }
        
        // GetDeviceDownloads
        public PagedDeviceDownloadList GetDeviceDownloads(int deviceId, string marker, int pageSize) {
            return base.Channel.GetDeviceDownloads(deviceId, marker, pageSize);
        }
        
        // GetDeviceScreenShots
        public PagedDeviceScreenShotList GetDeviceScreenShots(int deviceId, string marker, int pageSize) {
            return base.Channel.GetDeviceScreenShots(deviceId, marker, pageSize);
        }
        
        // GetDeviceLogReports
        public PagedDeviceLogReportList GetDeviceLogReports(int deviceId, DeviceLogType logType, string marker, int pageSize) {
            return base.Channel.GetDeviceLogReports(deviceId, logType, marker, pageSize);
        }
        
        // GetDevicesRegions
        public System.Collections.Generic.List<DevicesRegion> GetDevicesRegions(string locationPath, string filter) {
            return base.Channel.GetDevicesRegions(locationPath, filter);
        }
        
        // UpdateDevice
        public bool UpdateDevice(Device entity) {
            return base.Channel.UpdateDevice(entity);
        }
        
        // RenameDevice
        public bool RenameDevice(int deviceId, string newName, string newDescription) {
            return base.Channel.RenameDevice(deviceId, newName, newDescription);
        }
        
        // UpdateDeviceNetworkSettings
        public bool UpdateDeviceNetworkSettings(int deviceId, DeviceNetworkSettings settings) {
            return base.Channel.UpdateDeviceNetworkSettings(deviceId, settings);
        }
        
        // UpdateDeviceRemoteSnapshotSettings
        public bool UpdateDeviceRemoteSnapshotSettings(int deviceId, RemoteSnapshotSettings settings) {
            return base.Channel.UpdateDeviceRemoteSnapshotSettings(deviceId, settings);
        }
        
        // UpdateDeviceLogsSettings
        public bool UpdateDeviceLogsSettings(int deviceId, DeviceLogsSettings settings) {
            return base.Channel.UpdateDeviceLogsSettings(deviceId, settings);
        }
        
        // ReassignDevices
        public bool ReassignDevices(System.Collections.Generic.List<int> deviceIds, int newGroupId, System.Nullable<int> newBrightWallId, System.Nullable<byte> newBrightWallScreenNumber) {
            return base.Channel.ReassignDevices(deviceIds, newGroupId, newBrightWallId, newBrightWallScreenNumber);
        }
        
        // CreateDeviceBeacon
        public DeviceBeacon CreateDeviceBeacon(int deviceId, DeviceBeacon entity) {
            return base.Channel.CreateDeviceBeacon(deviceId, entity);
        }
        
        // UpdateDeviceBeacons
        public bool UpdateDeviceBeacons(int deviceId, System.Collections.Generic.List<DeviceBeacon> entities) {
            return base.Channel.UpdateDeviceBeacons(deviceId, entities);
        }
        
        // DeleteDeviceBeacons
        public bool DeleteDeviceBeacons(System.Collections.Generic.List<int> beaconIds) {
            return base.Channel.DeleteDeviceBeacons(beaconIds);
        }
        
        // ForceDevicesReboot
        public bool ForceDevicesReboot(System.Collections.Generic.List<int> deviceIds) {
            return base.Channel.ForceDevicesReboot(deviceIds);
        }
        
        // CancelDevicesReboot
        public bool CancelDevicesReboot(System.Collections.Generic.List<int> deviceIds) {
            return base.Channel.CancelDevicesReboot(deviceIds);
        }
        
        // ForceDevicesRecovery
        public bool ForceDevicesRecovery(System.Collections.Generic.List<int> deviceIds, bool reformat) {
            return base.Channel.ForceDevicesRecovery(deviceIds, reformat);
        }
        
        // CancelDevicesRecovery
        public bool CancelDevicesRecovery(System.Collections.Generic.List<int> deviceIds) {
            return base.Channel.CancelDevicesRecovery(deviceIds);
        }
        
        // ForceDevicesLogsUpload
        public bool ForceDevicesLogsUpload(System.Collections.Generic.List<int> deviceIds) {
            return base.Channel.ForceDevicesLogsUpload(deviceIds);
        }
        
        // CancelDevicesLogsUpload
        public bool CancelDevicesLogsUpload(System.Collections.Generic.List<int> deviceIds) {
            return base.Channel.CancelDevicesLogsUpload(deviceIds);
        }
        
        // DeleteDevices
        public bool DeleteDevices(System.Collections.Generic.List<int> deviceIds) {
            return base.Channel.DeleteDevices(deviceIds);
        }
        
        // OverwriteDeviceTags
        public bool OverwriteDeviceTags(System.Collections.Generic.List<int> deviceIds, System.Collections.Generic.Dictionary<string, string> tags) {
            return base.Channel.OverwriteDeviceTags(deviceIds, tags);
        }
        
        // SetDevicePermissions
        public bool SetDevicePermissions(int deviceId, System.Collections.Generic.List<Permission> permissions) {
            return base.Channel.SetDevicePermissions(deviceId, permissions);
        }
        
        // GetProvisions
        public PagedDeviceInfoList GetProvisions(int pageIndex, int pageSize) {
            return base.Channel.GetProvisions(pageIndex, pageSize);
        }
        
        // GetProvisionById
        public DeviceInfo1 GetProvisionById(string provisionId) {
            return base.Channel.GetProvisionById(provisionId);
        }
        
        // CreateProvision
        public DeviceInfo1 CreateProvision(DeviceInfo1 entity) {
            return base.Channel.CreateProvision(entity);
        }
        
        // UpdateProvision
        public bool UpdateProvision(DeviceInfo1 entity) {
            return base.Channel.UpdateProvision(entity);
        }
        
        // DeleteProvision
        public bool DeleteProvision(string provisionId) {
            return base.Channel.DeleteProvision(provisionId);
        }
        
        // GetDeviceSetupPackages
        public PagedDeviceSetupPackageList GetDeviceSetupPackages(int pageIndex, int pageSize) {
            return base.Channel.GetDeviceSetupPackages(pageIndex, pageSize);
        }
        
        // GetDeviceSetupPackageById
        public DeviceSetupPackage GetDeviceSetupPackageById(string packageId) {
            return base.Channel.GetDeviceSetupPackageById(packageId);
        }
        
        // LoadDeviceSetupPackageById
        public byte[] LoadDeviceSetupPackageById(string packageId) {
            return base.Channel.LoadDeviceSetupPackageById(packageId);
        }
        
        // GenerateDeviceRegistrationToken
        public TokenInfo GenerateDeviceRegistrationToken() {
            return base.Channel.GenerateDeviceRegistrationToken();
        }
        
        // GenerateDeviceSetupPackage
        public byte[] GenerateDeviceSetupPackage(DeviceSetupPackage settings) {
            return base.Channel.GenerateDeviceSetupPackage(settings);
        }
        
        // CreateDeviceSetupPackage
        public DeviceSetupPackage CreateDeviceSetupPackage(DeviceSetupPackage entity) {
            return base.Channel.CreateDeviceSetupPackage(entity);
        }
        
        // UpdateDeviceSetupPackage
        public bool UpdateDeviceSetupPackage(DeviceSetupPackage entity) {
            return base.Channel.UpdateDeviceSetupPackage(entity);
        }
        
        // DeleteDeviceSetupPackage
        public bool DeleteDeviceSetupPackage(string packageId) {
            return base.Channel.DeleteDeviceSetupPackage(packageId);
        }
        
        // GetBusinessOperations
        public BrightAuthor.CalveTor.BussinesOperation GetBusinessOperations(string rootUid) {
            return base.Channel.GetBusinessOperations(rootUid);
        }
        
        // Authenticate
        public User Authenticate() {
            return base.Channel.Authenticate();
        }
        
        // GetMyInfo
        public Person GetMyInfo() {
            return base.Channel.GetMyInfo();
        }
        
        // UpdateMyInfo
        public bool UpdateMyInfo(Person entity) {
            return base.Channel.UpdateMyInfo(entity);
        }
        
        // GetMyNetworks
        public System.Collections.Generic.List<Network> GetMyNetworks() {
            return base.Channel.GetMyNetworks();
        }
        
        // CreateNetwork
        public Network CreateNetwork(Network entity, string key) {
            return base.Channel.CreateNetwork(entity, key);
        }
        
        // GetMyNetwork
        public Network GetMyNetwork() {
            return base.Channel.GetMyNetwork();
        }
        
        // GetMyNetworkSettings
        public NetworkSettings GetMyNetworkSettings() {
            return base.Channel.GetMyNetworkSettings();
        }
        
        // UpdateMyNetworkSettings
        public bool UpdateMyNetworkSettings(NetworkSettings settings) {
            return base.Channel.UpdateMyNetworkSettings(settings);
        }
        
        // GetMyUsers
        public System.Collections.Generic.List<User> GetMyUsers() {
            return base.Channel.GetMyUsers();
        }
        
        // GetMyUserProfileSettings
        public System.Collections.Generic.Dictionary<string, string> GetMyUserProfileSettings() {
            return base.Channel.GetMyUserProfileSettings();
        }
        
        // GetMyUserProfilePropertyValue
        public string GetMyUserProfilePropertyValue(string key) {
            return base.Channel.GetMyUserProfilePropertyValue(key);
        }
        
        // SetMyUserProfilePropertyValue
        public bool SetMyUserProfilePropertyValue(string key, string value) {
            return base.Channel.SetMyUserProfilePropertyValue(key, value);
        }
        
        // DeleteMyUserProfileProperty
        public bool DeleteMyUserProfileProperty(string key) {
            return base.Channel.DeleteMyUserProfileProperty(key);
        }
        
        // GetMyUserNotificationSettings
        public UserNotificationSettings GetMyUserNotificationSettings() {
            return base.Channel.GetMyUserNotificationSettings();
        }
        
        // UpdateMyUserNotificationSettings
        public bool UpdateMyUserNotificationSettings(UserNotificationSettings settings) {
            return base.Channel.UpdateMyUserNotificationSettings(settings);
        }
        
        // GetMyProfileSettings
        public System.Collections.Generic.Dictionary<string, string> GetMyProfileSettings() {
            return base.Channel.GetMyProfileSettings();
        }
        
        // GetMyProfilePropertyValue
        public string GetMyProfilePropertyValue(string key) {
            return base.Channel.GetMyProfilePropertyValue(key);
        }
        
        // SetMyProfilePropertyValue
        public bool SetMyProfilePropertyValue(string key, string value) {
            return base.Channel.SetMyProfilePropertyValue(key, value);
        }
        
        // DeleteMyProfileProperty
        public bool DeleteMyProfileProperty(string key) {
            return base.Channel.DeleteMyProfileProperty(key);
        }
        
        // ActivateSubscriptionKey
        public System.Collections.Generic.List<DeviceSubscription> ActivateSubscriptionKey(string key) {
            return base.Channel.ActivateSubscriptionKey(key);
        }
        
        // GetUsers
        public PagedUserList GetUsers(string marker, int pageSize) {
            return base.Channel.GetUsers(marker, pageSize);
        }
        
        // GetSpecifiedUsers
        public System.Collections.Generic.List<User> GetSpecifiedUsers(System.Collections.Generic.List<int> userIds) {
            return base.Channel.GetSpecifiedUsers(userIds);
        }
        
        // FindUsers
        public PagedUserList FindUsers(string loginPattern, string marker, int pageSize) {
            return base.Channel.FindUsers(loginPattern, marker, pageSize);
        }
        
        // GetUserById
        public User GetUserById(int userId) {
            return base.Channel.GetUserById(userId);
        }
        
        // GetUserByLogin
        public User GetUserByLogin(string login) {
            return base.Channel.GetUserByLogin(login);
        }
        
        // CreateUser
        public User CreateUser(User user) {
            return base.Channel.CreateUser(user);
        }
        
        // ReassignUsers
        public bool ReassignUsers(System.Collections.Generic.List<int> userIds, System.Nullable<int> roleId) {
            return base.Channel.ReassignUsers(userIds, roleId);
        }
        
        // UpdateUser
        public bool UpdateUser(User entity) {
            return base.Channel.UpdateUser(entity);
        }
        
        // ChangePassword
        public bool ChangePassword(string newPassword) {
            return base.Channel.ChangePassword(newPassword);
        }
        
        // DisableUsers
        public bool DisableUsers(System.Collections.Generic.List<int> userIds) {
            return base.Channel.DisableUsers(userIds);
        }
        
        // EnableUsers
        public bool EnableUsers(System.Collections.Generic.List<int> userIds) {
            return base.Channel.EnableUsers(userIds);
        }
        
        // DeleteUsers
        public bool DeleteUsers(System.Collections.Generic.List<int> userIds) {
            return base.Channel.DeleteUsers(userIds);
        }
        
        // SetUserPermissions
        public bool SetUserPermissions(int userId, System.Collections.Generic.List<Permission> permissions) {
            return base.Channel.SetUserPermissions(userId, permissions);
        }
        
        // GetRoles
        public PagedRoleList GetRoles(string marker, int pageSize) {
            return base.Channel.GetRoles(marker, pageSize);
        }
        
        // GetSpecifiedRoles
        public System.Collections.Generic.List<Role> GetSpecifiedRoles(System.Collections.Generic.List<int> roleIds) {
            return base.Channel.GetSpecifiedRoles(roleIds);
        }
        
        // GetRoleById
        public Role GetRoleById(int roleId, bool loadUsers) {
            return base.Channel.GetRoleById(roleId, loadUsers);
        }
        
        // GetRoleByName
        public Role GetRoleByName(string name, bool loadUsers) {
            return base.Channel.GetRoleByName(name, loadUsers);
        }
        
        // CheckRoleName
        public bool CheckRoleName(string name) {
            return base.Channel.CheckRoleName(name);
        }
        
        // CreateRole
        public Role CreateRole(Role entity) {
            return base.Channel.CreateRole(entity);
        }
        
        // UpdateRole
        public bool UpdateRole(Role entity) {
            return base.Channel.UpdateRole(entity);
        }
        
        // DeleteRoles
        public bool DeleteRoles(System.Collections.Generic.List<int> roleIds) {
            return base.Channel.DeleteRoles(roleIds);
        }
        
        // SetRolePermissions
        public bool SetRolePermissions(int roleId, System.Collections.Generic.List<Permission> permissions) {
            return base.Channel.SetRolePermissions(roleId, permissions);
        }
        
        // GetContent
        public PagedLibraryItemList GetContent(string filter, string sort, string marker, int pageSize) {
            return base.Channel.GetContent(filter, sort, marker, pageSize);
        }
        
        // GetSpecifiedContent
        public System.Collections.Generic.List<LibraryItem> GetSpecifiedContent(System.Collections.Generic.List<int> contentIds) {
            return base.Channel.GetSpecifiedContent(contentIds);
        }
        
        // GetContentById
        public LibraryItem GetContentById(int contentId) {
            return base.Channel.GetContentById(contentId);
        }
        
        // CreateContentFolder
        public ContentFolder CreateContentFolder(ContentFolder entity) {
            return base.Channel.CreateContentFolder(entity);
        }
        
        // MoveContent
        public bool MoveContent(System.Collections.Generic.List<int> contentIds, string newVirtualPath) {
            return base.Channel.MoveContent(contentIds, newVirtualPath);
        }
        
        // OverwriteContentTags
        public bool OverwriteContentTags(System.Collections.Generic.List<int> contentIds, System.Collections.Generic.Dictionary<string, string> tags) {
            return base.Channel.OverwriteContentTags(contentIds, tags);
        }
        
        // SetContentPermissions
        public bool SetContentPermissions(int contentId, System.Collections.Generic.List<Permission> entities) {
            return base.Channel.SetContentPermissions(contentId, entities);
        }
        
        // CheckContentUsage
        public bool CheckContentUsage(int contentId) {
            return base.Channel.CheckContentUsage(contentId);
        }
        
        // DeleteContent
        public bool DeleteContent(System.Collections.Generic.List<int> contentIds) {
            return base.Channel.DeleteContent(contentIds);
        }
        
        // GetAutorunPlugins
        public PagedAutorunPluginList GetAutorunPlugins(string filter, string sort, string marker, int pageSize) {
            return base.Channel.GetAutorunPlugins(filter, sort, marker, pageSize);
        }
        
        // GetSpecifiedAutorunPlugins
        public System.Collections.Generic.List<AutorunPlugin> GetSpecifiedAutorunPlugins(System.Collections.Generic.List<int> autopluginIds) {
            return base.Channel.GetSpecifiedAutorunPlugins(autopluginIds);
        }
        
        // GetAutorunPluginById
        public AutorunPlugin GetAutorunPluginById(int autopluginId) {
            return base.Channel.GetAutorunPluginById(autopluginId);
        }
        
        // CreateAutorunPlugin
        public AutorunPlugin CreateAutorunPlugin(AutorunPlugin entity) {
            return base.Channel.CreateAutorunPlugin(entity);
        }
        
        // UpdateAutorunPlugin
        public bool UpdateAutorunPlugin(AutorunPlugin entity) {
            return base.Channel.UpdateAutorunPlugin(entity);
        }
        
        // DeleteAutorunPlugins
        public bool DeleteAutorunPlugins(System.Collections.Generic.List<int> autorunPluginIds) {
            return base.Channel.DeleteAutorunPlugins(autorunPluginIds);
        }
        
        // GetPresentations
        public PagedPresentationList GetPresentations(string filter, string sort, string marker, int pageSize) {
            return base.Channel.GetPresentations(filter, sort, marker, pageSize);
        }
        
        // GetSpecifiedPresentations
        public System.Collections.Generic.List<Presentation> GetSpecifiedPresentations(System.Collections.Generic.List<int> presentationIds) {
            return base.Channel.GetSpecifiedPresentations(presentationIds);
        }
        
        // GetPresentationById
        public Presentation GetPresentationById(int presentationId, bool loadContent) {
            return base.Channel.GetPresentationById(presentationId, loadContent);
        }
        
        // GetPresentationByName
        public Presentation GetPresentationByName(string name, bool loadContent) {
            return base.Channel.GetPresentationByName(name, loadContent);
        }
        
        // CheckPresentationName
        public bool CheckPresentationName(string name) {
            return base.Channel.CheckPresentationName(name);
        }
        
        // CheckPresentationUsage
        public bool CheckPresentationUsage(int presentationId) {
            return base.Channel.CheckPresentationUsage(presentationId);
        }
        
        // GetSupportedVideoModes
        [System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Design", "CA1006:DoNotNestGenericTypesInMemberSignatures")]
        public System.Collections.Generic.List<VideoMode> GetSupportedVideoModes(DeviceModel deviceModel, ConnectorType connectorType) {
            return base.Channel.GetSupportedVideoModes(deviceModel, connectorType);
        }
        
        // CreatePresentation
        public Presentation CreatePresentation(Presentation entity) {
            return base.Channel.CreatePresentation(entity);
        }
        
        // UpdatePresentation
        public bool UpdatePresentation(Presentation entity) {
            return base.Channel.UpdatePresentation(entity);
        }
        
        // UpdatePresentationZone
        public bool UpdatePresentationZone(int presentationId, PresentationZone entity) {
            return base.Channel.UpdatePresentationZone(presentationId, entity);
        }
        
        // SetPresentationPermissions
        public bool SetPresentationPermissions(int presentationId, System.Collections.Generic.List<Permission> entities) {
            return base.Channel.SetPresentationPermissions(presentationId, entities);
        }
        
        // DeletePresentations
        public bool DeletePresentations(System.Collections.Generic.List<int> presentationIds) {
            return base.Channel.DeletePresentations(presentationIds);
        }
        
        // GetAllBrightWallPresentations
        public PagedBrightWallPresentationList GetAllBrightWallPresentations(string marker, int pageSize) {
            return base.Channel.GetAllBrightWallPresentations(marker, pageSize);
        }
        
        // GetBrightWallPresentations
        public PagedBrightWallPresentationList GetBrightWallPresentations(int configurationId, string marker, int pageSize) {
            return base.Channel.GetBrightWallPresentations(configurationId, marker, pageSize);
        }
        
        // GetSpecifiedBrightWallPresentations
        public System.Collections.Generic.List<BrightWallPresentation> GetSpecifiedBrightWallPresentations(System.Collections.Generic.List<int> brightWallPresentationIds) {
            return base.Channel.GetSpecifiedBrightWallPresentations(brightWallPresentationIds);
        }
        
        // FindBrightWallPresentations
        public PagedBrightWallPresentationList FindBrightWallPresentations(string namePattern, string marker, int pageSize) {
            return base.Channel.FindBrightWallPresentations(namePattern, marker, pageSize);
        }
        
        // GetBrightWallPresentationById
        public BrightWallPresentation GetBrightWallPresentationById(int brightWallPresentationId, bool loadScreens) {
            return base.Channel.GetBrightWallPresentationById(brightWallPresentationId, loadScreens);
        }
        
        // GetBrightWallPresentationByName
        public BrightWallPresentation GetBrightWallPresentationByName(string name, bool loadScreens) {
            return base.Channel.GetBrightWallPresentationByName(name, loadScreens);
        }
        
        // CheckBrightWallPresentationName
        public bool CheckBrightWallPresentationName(string name) {
            return base.Channel.CheckBrightWallPresentationName(name);
        }
        
        // CheckBrightWallPresentationUsage
        public bool CheckBrightWallPresentationUsage(int brightWallPresentationId) {
            return base.Channel.CheckBrightWallPresentationUsage(brightWallPresentationId);
        }
        
        // CheckBrightWallPresentationUsageByName
        public bool CheckBrightWallPresentationUsageByName(string name) {
            return base.Channel.CheckBrightWallPresentationUsageByName(name);
        }
        
        // CreateBrightWallPresentation
        public BrightWallPresentation CreateBrightWallPresentation(BrightWallPresentation entity) {
            return base.Channel.CreateBrightWallPresentation(entity);
        }
        
        // UpdateBrightWallPresentation
        public bool UpdateBrightWallPresentation(BrightWallPresentation entity) {
            return base.Channel.UpdateBrightWallPresentation(entity);
        }
        
        // DeleteBrightWallPresentations
        public bool DeleteBrightWallPresentations(System.Collections.Generic.List<int> brightWallPresentationIds) {
            return base.Channel.DeleteBrightWallPresentations(brightWallPresentationIds);
        }
        
        // GetBrightWallConfigurations
        public PagedBrightWallConfigurationList GetBrightWallConfigurations(string marker, int pageSize) {
            return base.Channel.GetBrightWallConfigurations(marker, pageSize);
        }
        
        // GetBrightWallConfigurationById
        public BrightWallConfiguration GetBrightWallConfigurationById(int configurationId) {
            return base.Channel.GetBrightWallConfigurationById(configurationId);
        }
        
        // GetBrightWallConfigurationByName
        public BrightWallConfiguration GetBrightWallConfigurationByName(string name) {
            return base.Channel.GetBrightWallConfigurationByName(name);
        }
        
        // CheckBrightWallConfigurationName
        public bool CheckBrightWallConfigurationName(string name) {
            return base.Channel.CheckBrightWallConfigurationName(name);
        }
        
        // CheckBrightWallConfigurationUsage
        public bool CheckBrightWallConfigurationUsage(int configurationId) {
            return base.Channel.CheckBrightWallConfigurationUsage(configurationId);
        }
        
        // CheckBrightWallConfigurationUsageByName
        public bool CheckBrightWallConfigurationUsageByName(string name) {
            return base.Channel.CheckBrightWallConfigurationUsageByName(name);
        }
        
        // CreateBrightWallConfiguration
        public BrightWallConfiguration CreateBrightWallConfiguration(BrightWallConfiguration entity) {
            return base.Channel.CreateBrightWallConfiguration(entity);
        }
        
        // UpdateBrightWallConfiguration
        public bool UpdateBrightWallConfiguration(BrightWallConfiguration entity) {
            return base.Channel.UpdateBrightWallConfiguration(entity);
        }
        
        // DeleteBrightWallConfigurations
        public bool DeleteBrightWallConfigurations(System.Collections.Generic.List<int> configurationIds) {
            return base.Channel.DeleteBrightWallConfigurations(configurationIds);
        }
        
        // GetGroupSchedule
        public PagedScheduledPresentationList GetGroupSchedule(int groupId, string marker, int pageSize) {
            return base.Channel.GetGroupSchedule(groupId, marker, pageSize);
        }
        
        // AddScheduledPresentation
        public ScheduledPresentation AddScheduledPresentation(int groupId, ScheduledPresentation entity) {
            return base.Channel.AddScheduledPresentation(groupId, entity);
        }
        
        // RemoveScheduledPresentation
        public bool RemoveScheduledPresentation(ScheduledPresentation entity) {
            return base.Channel.RemoveScheduledPresentation(entity);
        }
        
        // UpdateScheduledPresentation
        public bool UpdateScheduledPresentation(ScheduledPresentation entity) {
            return base.Channel.UpdateScheduledPresentation(entity);
        }
        
        // OverwriteSchedule
        public bool OverwriteSchedule(int groupId, System.Collections.Generic.List<ScheduledPresentation> entities) {
            return base.Channel.OverwriteSchedule(groupId, entities);
        }
        
        // GetDynamicPlaylists
        public PagedDynamicPlaylistList GetDynamicPlaylists(string filter, string sort, string marker, int pageSize) {
            return base.Channel.GetDynamicPlaylists(filter, sort, marker, pageSize);
        }
        
        // GetSpecifiedDynamicPlaylists
        public System.Collections.Generic.List<DynamicPlaylist> GetSpecifiedDynamicPlaylists(System.Collections.Generic.List<int> dynamicPlaylistIds) {
            return base.Channel.GetSpecifiedDynamicPlaylists(dynamicPlaylistIds);
        }
        
        // GetDynamicPlaylistById
        public DynamicPlaylist GetDynamicPlaylistById(int dynamicPlaylistId, bool loadContent) {
            return base.Channel.GetDynamicPlaylistById(dynamicPlaylistId, loadContent);
        }
        
        // GetDynamicPlaylistByName
        public DynamicPlaylist GetDynamicPlaylistByName(string name, bool loadContent) {
            return base.Channel.GetDynamicPlaylistByName(name, loadContent);
        }
        
        // CheckDynamicPlaylistName
        public bool CheckDynamicPlaylistName(string name) {
            return base.Channel.CheckDynamicPlaylistName(name);
        }
        
        // CheckDynamicPlaylistUsage
        public bool CheckDynamicPlaylistUsage(int dynamicPlaylistId) {
            return base.Channel.CheckDynamicPlaylistUsage(dynamicPlaylistId);
        }
        
        // CheckDynamicPlaylistUsageByName
        public bool CheckDynamicPlaylistUsageByName(string name) {
            return base.Channel.CheckDynamicPlaylistUsageByName(name);
        }
        
        // CreateDynamicPlaylist
        public DynamicPlaylist CreateDynamicPlaylist(DynamicPlaylist entity) {
            return base.Channel.CreateDynamicPlaylist(entity);
        }
        
        // UpdateDynamicPlaylist
        public bool UpdateDynamicPlaylist(DynamicPlaylist entity) {
            return base.Channel.UpdateDynamicPlaylist(entity);
        }
        
        // RenameDynamicPlaylist
        public bool RenameDynamicPlaylist(int dynamicPlaylistId, string newName) {
            return base.Channel.RenameDynamicPlaylist(dynamicPlaylistId, newName);
        }
        
        // SetDynamicPlaylistPermissions
        public bool SetDynamicPlaylistPermissions(int dynamicPlaylistId, System.Collections.Generic.List<Permission> entities) {
            return base.Channel.SetDynamicPlaylistPermissions(dynamicPlaylistId, entities);
        }
        
        // DeleteDynamicPlaylists
        public bool DeleteDynamicPlaylists(System.Collections.Generic.List<int> dynamicPlaylistIds) {
            return base.Channel.DeleteDynamicPlaylists(dynamicPlaylistIds);
        }
        
        // FindTagNames
        public System.Collections.Generic.List<string> FindTagNames(string pattern) {
            return base.Channel.FindTagNames(pattern);
        }
        
        // FindTagValues
        public System.Collections.Generic.List<string> FindTagValues(string pattern) {
            return base.Channel.FindTagValues(pattern);
        }
        
        // GetTaggedPlaylists
        public PagedTaggedPlaylistList GetTaggedPlaylists(string filter, string sort, string marker, int pageSize) {
            return base.Channel.GetTaggedPlaylists(filter, sort, marker, pageSize);
        }
        
        // GetSpecifiedTaggedPlaylists
        public System.Collections.Generic.List<TaggedPlaylist> GetSpecifiedTaggedPlaylists(System.Collections.Generic.List<int> TaggedPlaylistIds) {
            return base.Channel.GetSpecifiedTaggedPlaylists(TaggedPlaylistIds);
        }
        
        // GetTaggedPlaylistById
        public TaggedPlaylist GetTaggedPlaylistById(int TaggedPlaylistId, bool loadContent) {
            return base.Channel.GetTaggedPlaylistById(TaggedPlaylistId, loadContent);
        }
        
        // GetTaggedPlaylistByName
        public TaggedPlaylist GetTaggedPlaylistByName(string name, bool loadContent) {
            return base.Channel.GetTaggedPlaylistByName(name, loadContent);
        }
        
        // CheckTaggedPlaylistName
        public bool CheckTaggedPlaylistName(string name) {
            return base.Channel.CheckTaggedPlaylistName(name);
        }
        
        // CheckTaggedPlaylistUsage
        public bool CheckTaggedPlaylistUsage(int TaggedPlaylistId) {
            return base.Channel.CheckTaggedPlaylistUsage(TaggedPlaylistId);
        }
        
        // CheckTaggedPlaylistUsageByName
        public bool CheckTaggedPlaylistUsageByName(string name) {
            return base.Channel.CheckTaggedPlaylistUsageByName(name);
        }
        
        // CreateTaggedPlaylist
        public TaggedPlaylist CreateTaggedPlaylist(TaggedPlaylist entity) {
            return base.Channel.CreateTaggedPlaylist(entity);
        }
        
        // ApproveTaggedPlaylists
        public bool ApproveTaggedPlaylists(System.Collections.Generic.List<int> taggedPlaylistIds) {
            return base.Channel.ApproveTaggedPlaylists(taggedPlaylistIds);
        }
        
        // UpdateTaggedPlaylist
        public bool UpdateTaggedPlaylist(TaggedPlaylist entity) {
            return base.Channel.UpdateTaggedPlaylist(entity);
        }
        
        // UpdateTaggedPlaylistRule
        public bool UpdateTaggedPlaylistRule(int taggedPlaylistId, string rule) {
            return base.Channel.UpdateTaggedPlaylistRule(taggedPlaylistId, rule);
        }
        
        // RenameTaggedPlaylist
        public bool RenameTaggedPlaylist(int taggedPlaylistId, string newName) {
            return base.Channel.RenameTaggedPlaylist(taggedPlaylistId, newName);
        }
        
        // SetTaggedPlaylistPermissions
        public bool SetTaggedPlaylistPermissions(int taggedPlaylistId, System.Collections.Generic.List<Permission> entities) {
            return base.Channel.SetTaggedPlaylistPermissions(taggedPlaylistId, entities);
        }
        
        // DeleteTaggedPlaylists
        public bool DeleteTaggedPlaylists(System.Collections.Generic.List<int> taggedPlaylistIds) {
            return base.Channel.DeleteTaggedPlaylists(taggedPlaylistIds);
        }
        
        // GetLiveTextFeeds
        public PagedLiveTextFeedList GetLiveTextFeeds(string filter, string sort, string marker, int pageSize) {
            return base.Channel.GetLiveTextFeeds(filter, sort, marker, pageSize);
        }
        
        // GetSpecifiedLiveTextFeeds
        public System.Collections.Generic.List<LiveTextFeed> GetSpecifiedLiveTextFeeds(System.Collections.Generic.List<int> liveTextFeedIds) {
            return base.Channel.GetSpecifiedLiveTextFeeds(liveTextFeedIds);
        }
        
        // GetLiveTextFeedById
        public LiveTextFeed GetLiveTextFeedById(int liveTextFeedId, bool loadContent) {
            return base.Channel.GetLiveTextFeedById(liveTextFeedId, loadContent);
        }
        
        // GetLiveTextFeedByName
        public LiveTextFeed GetLiveTextFeedByName(string name, bool loadContent) {
            return base.Channel.GetLiveTextFeedByName(name, loadContent);
        }
        
        // CheckLiveTextFeedName
        public bool CheckLiveTextFeedName(string name) {
            return base.Channel.CheckLiveTextFeedName(name);
        }
    }
}
