namespace BrightAuthor.CalveTor {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    public class ApplicationServiceClient : System.ServiceModel.ClientBase<ApplicationService>, ApplicationService {
        public ApplicationServiceClient() {
        }
        
        public ApplicationServiceClient(string endpointConfigurationName) : 
                base(endpointConfigurationName) {
        }
        
        public ApplicationServiceClient(string endpointConfigurationName, string remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ApplicationServiceClient(string endpointConfigurationName, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(endpointConfigurationName, remoteAddress) {
        }
        
        public ApplicationServiceClient(System.ServiceModel.Channels.Binding binding, System.ServiceModel.EndpointAddress remoteAddress) : 
                base(binding, remoteAddress) {
        }
        
        public System.Collections.Generic.List<Group> GetSpecifiedGroups(System.Collections.Generic.List<int> groupIds) {
            return base.Channel.GetSpecifiedGroups(groupIds);
        }
        
        public PagedGroupList FindGroups(string namePattern, string marker, int pageSize) {
            return base.Channel.FindGroups(namePattern, marker, pageSize);
        }
        
        public Group GetGroupById(int groupId, bool loadDevices) {
            return base.Channel.GetGroupById(groupId, loadDevices);
        }
        
        public Group GetGroupByName(string name, bool loadDevices) {
            return base.Channel.GetGroupByName(name, loadDevices);
        }
        
        public Group CreateGroup(Group entity) {
            return base.Channel.CreateGroup(entity);
        }
        
        public bool UpdateGroup(Group entity) {
            return base.Channel.UpdateGroup(entity);
        }
        
        public bool UpdateGroupsFirmware(System.Collections.Generic.List<int> groupIds, string hd9xxFirmware, string hdx10Firmware, string hdx20Firmware, string hdx22Firmware, string hdx23Firmware, string xdx30Firmware, string xdx32Firmware, string xdx33Firmware, string _4kx42Firmware) {
            return base.Channel.UpdateGroupsFirmware(groupIds, hd9xxFirmware, hdx10Firmware, hdx20Firmware, hdx22Firmware, hdx23Firmware, xdx30Firmware, xdx32Firmware, xdx33Firmware, _4kx42Firmware);
        }
        
        public bool DeleteGroup(int groupId, int reassignmentGroupId) {
            return base.Channel.DeleteGroup(groupId, reassignmentGroupId);
        }
        
        public PagedBrightWallGroupList GetAllBrightWallGroups(string marker, int pageSize) {
            return base.Channel.GetAllBrightWallGroups(marker, pageSize);
        }
        
        public PagedBrightWallGroupList GetBrightWallGroups(int configurationId, string marker, int pageSize) {
            return base.Channel.GetBrightWallGroups(configurationId, marker, pageSize);
        }
        
        public System.Collections.Generic.List<BrightWallGroup> GetSpecifiedBrightWallGroups(System.Collections.Generic.List<int> groupIds) {
            return base.Channel.GetSpecifiedBrightWallGroups(groupIds);
        }
        
        public PagedBrightWallGroupList FindBrightWallGroups(string namePattern, string marker, int pageSize) {
            return base.Channel.FindBrightWallGroups(namePattern, marker, pageSize);
        }
        
        public BrightWallGroup GetBrightWallGroupById(int groupId, bool loadBrightWalls) {
            return base.Channel.GetBrightWallGroupById(groupId, loadBrightWalls);
        }
        
        public BrightWallGroup GetBrightWallGroupByName(string name, bool loadBrightWalls) {
            return base.Channel.GetBrightWallGroupByName(name, loadBrightWalls);
        }
        
        public BrightWallGroup CreateBrightWallGroup(BrightWallGroup entity) {
            return base.Channel.CreateBrightWallGroup(entity);
        }
        
        public bool UpdateBrightWallGroup(BrightWallGroup entity) {
            return base.Channel.UpdateBrightWallGroup(entity);
        }
        
        public bool UpdateBrightWallGroupsFirmware(System.Collections.Generic.List<int> groupIds, string hdx20Firmware, string hdx22Firmware, string xdx30Firmware, string xdx32Firmware, string _4kx42Firmware) {
            return base.Channel.UpdateBrightWallGroupsFirmware(groupIds, hdx20Firmware, hdx22Firmware, xdx30Firmware, xdx32Firmware, _4kx42Firmware);
        }
        
        public bool DeleteBrightWallGroup(int groupId, int reassignmentGroupId) {
            return base.Channel.DeleteBrightWallGroup(groupId, reassignmentGroupId);
        }
        
        public PagedBrightWallList GetBrightWalls(int configurationId, string marker, int pageSize) {
            return base.Channel.GetBrightWalls(configurationId, marker, pageSize);
        }
        
        public System.Collections.Generic.List<BrightWall> GetSpecifiedBrightWalls(System.Collections.Generic.List<int> brightWallIds) {
            return base.Channel.GetSpecifiedBrightWalls(brightWallIds);
        }
        
        public PagedBrightWallList FindBrightWalls(string namePattern, string marker, int pageSize) {
            return base.Channel.FindBrightWalls(namePattern, marker, pageSize);
        }
        
        public BrightWall GetBrightWallById(int brightWallId, bool loadScreens) {
            return base.Channel.GetBrightWallById(brightWallId, loadScreens);
        }
        
        public BrightWall GetBrightWallByName(string name, bool loadScreens) {
            return base.Channel.GetBrightWallByName(name, loadScreens);
        }
        
        public bool CheckBrightWallName(string name) {
            return base.Channel.CheckBrightWallName(name);
        }
        
        public BrightWall CreateBrightWall(BrightWall entity) {
            return base.Channel.CreateBrightWall(entity);
        }
        
        public bool UpdateBrightWall(BrightWall entity) {
            return base.Channel.UpdateBrightWall(entity);
        }
        
        public bool ReassignBrightWalls(System.Collections.Generic.List<int> brightWallIds, int newGroupId) {
            return base.Channel.ReassignBrightWalls(brightWallIds, newGroupId);
        }
        
        public bool DeleteBrightWall(int brightWallId, int reassignmentGroupId) {
            return base.Channel.DeleteBrightWall(brightWallId, reassignmentGroupId);
        }
        
        public PagedDeviceList GetDevices(string filter, string sort, string marker, int pageSize) {
            return base.Channel.GetDevices(filter, sort, marker, pageSize);
        }
        
        public System.Collections.Generic.List<Device> GetSpecifiedDevices(System.Collections.Generic.List<int> deviceIds) {
            return base.Channel.GetSpecifiedDevices(deviceIds);
        }
        
        public Device GetDeviceById(int deviceId) {
            return base.Channel.GetDeviceById(deviceId);
        }
        
        public Device GetDeviceBySerial(string serial) {
            return base.Channel.GetDeviceBySerial(serial);
        }
        
        public PagedDeviceErrorList GetDeviceErrors(int deviceId, string marker, int pageSize) {
            return base.Channel.GetDeviceErrors(deviceId, marker, pageSize);
        }
        
        public PagedDeviceDownloadList GetDeviceDownloads(int deviceId, string marker, int pageSize) {
            return base.Channel.GetDeviceDownloads(deviceId, marker, pageSize);
        }
        
        public PagedDeviceScreenShotList GetDeviceScreenShots(int deviceId, string marker, int pageSize) {
            return base.Channel.GetDeviceScreenShots(deviceId, marker, pageSize);
        }
        
        public PagedDeviceLogReportList GetDeviceLogReports(int deviceId, DeviceLogType logType, string marker, int pageSize) {
            return base.Channel.GetDeviceLogReports(deviceId, logType, marker, pageSize);
        }
        
        public byte[] GenerateDeviceSetupPackage(DeviceSettings settings) {
            return base.Channel.GenerateDeviceSetupPackage(settings);
        }
        
        public bool UpdateDevice(Device entity) {
            return base.Channel.UpdateDevice(entity);
        }
        
        public bool RenameDevice(int deviceId, string newName, string newDescription) {
            return base.Channel.RenameDevice(deviceId, newName, newDescription);
        }
        
        public bool UpdateDeviceNetworkSettings(int deviceId, DeviceNetworkSettings settings) {
            return base.Channel.UpdateDeviceNetworkSettings(deviceId, settings);
        }
        
        public bool UpdateDeviceRemoteSnapshotSettings(int deviceId, RemoteSnapshotSettings settings) {
            return base.Channel.UpdateDeviceRemoteSnapshotSettings(deviceId, settings);
        }
        
        public bool UpdateDeviceLogsSettings(int deviceId, DeviceLogsSettings settings) {
            return base.Channel.UpdateDeviceLogsSettings(deviceId, settings);
        }
        
        public bool ReassignDevices(System.Collections.Generic.List<int> deviceIds, int newGroupId, System.Nullable<int> newBrightWallId, System.Nullable<byte> newBrightWallScreenNumber) {
            return base.Channel.ReassignDevices(deviceIds, newGroupId, newBrightWallId, newBrightWallScreenNumber);
        }
        
        public DeviceBeacon CreateDeviceBeacon(int deviceId, DeviceBeacon entity) {
            return base.Channel.CreateDeviceBeacon(deviceId, entity);
        }
        
        public bool UpdateDeviceBeacons(int deviceId, System.Collections.Generic.List<DeviceBeacon> entities) {
            return base.Channel.UpdateDeviceBeacons(deviceId, entities);
        }
        
        public bool DeleteDeviceBeacons(System.Collections.Generic.List<int> beaconIds) {
            return base.Channel.DeleteDeviceBeacons(beaconIds);
        }
        
        public bool ForceDevicesReboot(System.Collections.Generic.List<int> deviceIds) {
            return base.Channel.ForceDevicesReboot(deviceIds);
        }
        
        public bool CancelDevicesReboot(System.Collections.Generic.List<int> deviceIds) {
            return base.Channel.CancelDevicesReboot(deviceIds);
        }
        
        public bool ForceDevicesRecovery(System.Collections.Generic.List<int> deviceIds, bool reformat) {
            return base.Channel.ForceDevicesRecovery(deviceIds, reformat);
        }
        
        public bool CancelDevicesRecovery(System.Collections.Generic.List<int> deviceIds) {
            return base.Channel.CancelDevicesRecovery(deviceIds);
        }
        
        public bool ForceDevicesLogsUpload(System.Collections.Generic.List<int> deviceIds) {
            return base.Channel.ForceDevicesLogsUpload(deviceIds);
        }
        
        public bool CancelDevicesLogsUpload(System.Collections.Generic.List<int> deviceIds) {
            return base.Channel.CancelDevicesLogsUpload(deviceIds);
        }
        
        public bool DeleteDevices(System.Collections.Generic.List<int> deviceIds) {
            return base.Channel.DeleteDevices(deviceIds);
        }
        
        public bool OverwriteDeviceTags(System.Collections.Generic.List<int> deviceIds, System.Collections.Generic.Dictionary<string, string> tags) {
            return base.Channel.OverwriteDeviceTags(deviceIds, tags);
        }
        
        public User Authenticate() {
            return base.Channel.Authenticate();
        }
        
        public System.Collections.Generic.List<DeviceSubscription> ActivateSubscriptionKey(string key) {
            return base.Channel.ActivateSubscriptionKey(key);
        }
        
        public PagedUserList GetUsers(string marker, int pageSize) {
            return base.Channel.GetUsers(marker, pageSize);
        }
        
        public System.Collections.Generic.List<User> GetSpecifiedUsers(System.Collections.Generic.List<int> userIds) {
            return base.Channel.GetSpecifiedUsers(userIds);
        }
        
        public PagedUserList FindUsers(string namePattern, string marker, int pageSize) {
            return base.Channel.FindUsers(namePattern, marker, pageSize);
        }
        
        public User GetUserById(int userId) {
            return base.Channel.GetUserById(userId);
        }
        
        public User GetUserByLogin(string login) {
            return base.Channel.GetUserByLogin(login);
        }
        
        public UserNotificationSettings GetNotificationSettings() {
            return base.Channel.GetNotificationSettings();
        }
        
        public User CreateUser(User user) {
            return base.Channel.CreateUser(user);
        }
        
        public bool UpdateUser(User entity) {
            return base.Channel.UpdateUser(entity);
        }
        
        public bool ChangePassword(string newPassword) {
            return base.Channel.ChangePassword(newPassword);
        }
        
        public bool UpdateNotificationSettings(UserNotificationSettings settings) {
            return base.Channel.UpdateNotificationSettings(settings);
        }
        
        public bool DisableUsers(System.Collections.Generic.List<int> userIds) {
            return base.Channel.DisableUsers(userIds);
        }
        
        public bool EnableUsers(System.Collections.Generic.List<int> userIds) {
            return base.Channel.EnableUsers(userIds);
        }
        
        public bool DeleteUsers(System.Collections.Generic.List<int> userIds) {
            return base.Channel.DeleteUsers(userIds);
        }
        
        public PagedContentList GetContent(string filter, string sort, string marker, int pageSize) {
            return base.Channel.GetContent(filter, sort, marker, pageSize);
        }
        
        public System.Collections.Generic.List<ContentFolder> GetContentFolders(string virtualPath) {
            return base.Channel.GetContentFolders(virtualPath);
        }
        
        public System.Collections.Generic.List<Content> GetSpecifiedContent(System.Collections.Generic.List<int> contentIds) {
            return base.Channel.GetSpecifiedContent(contentIds);
        }
        
        public Content GetContentById(int contentId) {
            return base.Channel.GetContentById(contentId);
        }
        
        public ContentFolder CreateContentFolder(ContentFolder entity) {
            return base.Channel.CreateContentFolder(entity);
        }
        
        public bool MoveContent(System.Collections.Generic.List<int> contentIds, string newVirtualPath) {
            return base.Channel.MoveContent(contentIds, newVirtualPath);
        }
        
        public bool CheckContentUsage(int contentId) {
            return base.Channel.CheckContentUsage(contentId);
        }
        
        public bool DeleteContent(System.Collections.Generic.List<int> contentIds) {
            return base.Channel.DeleteContent(contentIds);
        }
        
        public bool OverwriteContentTags(System.Collections.Generic.List<int> contentIds, System.Collections.Generic.Dictionary<string, string> tags) {
            return base.Channel.OverwriteContentTags(contentIds, tags);
        }
        
        public PagedPresentationList GetPresentations(string marker, int pageSize) {
            return base.Channel.GetPresentations(marker, pageSize);
        }
        
        public System.Collections.Generic.List<Presentation> GetSpecifiedPresentations(System.Collections.Generic.List<int> presentationIds) {
            return base.Channel.GetSpecifiedPresentations(presentationIds);
        }
        
        public PagedPresentationList FindPresentations(string namePattern, string marker, int pageSize) {
            return base.Channel.FindPresentations(namePattern, marker, pageSize);
        }
        
        public Presentation GetPresentationById(int presentationId, bool loadContent) {
            return base.Channel.GetPresentationById(presentationId, loadContent);
        }
        
        public Presentation GetPresentationByName(string name, bool loadContent) {
            return base.Channel.GetPresentationByName(name, loadContent);
        }
        
        public bool CheckPresentationName(string name) {
            return base.Channel.CheckPresentationName(name);
        }
        
        public bool CheckPresentationUsage(int presentationId) {
            return base.Channel.CheckPresentationUsage(presentationId);
        }
        
        public System.Collections.Generic.List<VideoMode> GetSupportedVideoModes(DeviceModel deviceModel, ConnectorType connectorType) {
            return base.Channel.GetSupportedVideoModes(deviceModel, connectorType);
        }
        
        public Presentation CreatePresentation(Presentation entity) {
            return base.Channel.CreatePresentation(entity);
        }
        
        public bool UpdatePresentation(Presentation entity) {
            return base.Channel.UpdatePresentation(entity);
        }
        
        public bool UpdatePresentationZone(int presentationId, PresentationZone entity) {
            return base.Channel.UpdatePresentationZone(presentationId, entity);
        }
        
        public bool DeletePresentations(System.Collections.Generic.List<int> presentationIds) {
            return base.Channel.DeletePresentations(presentationIds);
        }
        
        public PagedBrightWallPresentationList GetAllBrightWallPresentations(string marker, int pageSize) {
            return base.Channel.GetAllBrightWallPresentations(marker, pageSize);
        }
        
        public PagedBrightWallPresentationList GetBrightWallPresentations(int configurationId, string marker, int pageSize) {
            return base.Channel.GetBrightWallPresentations(configurationId, marker, pageSize);
        }
        
        public System.Collections.Generic.List<BrightWallPresentation> GetSpecifiedBrightWallPresentations(System.Collections.Generic.List<int> brightWallPresentationIds) {
            return base.Channel.GetSpecifiedBrightWallPresentations(brightWallPresentationIds);
        }
        
        public PagedBrightWallPresentationList FindBrightWallPresentations(string namePattern, string marker, int pageSize) {
            return base.Channel.FindBrightWallPresentations(namePattern, marker, pageSize);
        }
        
        public BrightWallPresentation GetBrightWallPresentationById(int brightWallPresentationId, bool loadScreens) {
            return base.Channel.GetBrightWallPresentationById(brightWallPresentationId, loadScreens);
        }
        
        public BrightWallPresentation GetBrightWallPresentationByName(string name, bool loadScreens) {
            return base.Channel.GetBrightWallPresentationByName(name, loadScreens);
        }
        
        public bool CheckBrightWallPresentationName(string name) {
            return base.Channel.CheckBrightWallPresentationName(name);
        }
        
        public bool CheckBrightWallPresentationUsage(int brightWallPresentationId) {
            return base.Channel.CheckBrightWallPresentationUsage(brightWallPresentationId);
        }
        
        public bool CheckBrightWallPresentationUsageByName(string name) {
            return base.Channel.CheckBrightWallPresentationUsageByName(name);
        }
        
        public BrightWallPresentation CreateBrightWallPresentation(BrightWallPresentation entity) {
            return base.Channel.CreateBrightWallPresentation(entity);
        }
        
        public bool UpdateBrightWallPresentation(BrightWallPresentation entity) {
            return base.Channel.UpdateBrightWallPresentation(entity);
        }
        
        public bool DeleteBrightWallPresentations(System.Collections.Generic.List<int> brightWallPresentationIds) {
            return base.Channel.DeleteBrightWallPresentations(brightWallPresentationIds);
        }
        
        public PagedBrightWallConfigurationList GetBrightWallConfigurations(string marker, int pageSize) {
            return base.Channel.GetBrightWallConfigurations(marker, pageSize);
        }
        
        public BrightWallConfiguration GetBrightWallConfigurationById(int configurationId) {
            return base.Channel.GetBrightWallConfigurationById(configurationId);
        }
        
        public BrightWallConfiguration GetBrightWallConfigurationByName(string name) {
            return base.Channel.GetBrightWallConfigurationByName(name);
        }
        
        public bool CheckBrightWallConfigurationName(string name) {
            return base.Channel.CheckBrightWallConfigurationName(name);
        }
        
        public bool CheckBrightWallConfigurationUsage(int configurationId) {
            return base.Channel.CheckBrightWallConfigurationUsage(configurationId);
        }
        
        public bool CheckBrightWallConfigurationUsageByName(string name) {
            return base.Channel.CheckBrightWallConfigurationUsageByName(name);
        }
        
        public BrightWallConfiguration CreateBrightWallConfiguration(BrightWallConfiguration entity) {
            return base.Channel.CreateBrightWallConfiguration(entity);
        }
        
        public bool UpdateBrightWallConfiguration(BrightWallConfiguration entity) {
            return base.Channel.UpdateBrightWallConfiguration(entity);
        }
        
        public bool DeleteBrightWallConfigurations(System.Collections.Generic.List<int> configurationIds) {
            return base.Channel.DeleteBrightWallConfigurations(configurationIds);
        }
        
        public PagedScheduledPresentationList GetGroupSchedule(int groupId, string marker, int pageSize) {
            return base.Channel.GetGroupSchedule(groupId, marker, pageSize);
        }
        
        public ScheduledPresentation AddScheduledPresentation(int groupId, ScheduledPresentation entity) {
            return base.Channel.AddScheduledPresentation(groupId, entity);
        }
        
        public bool RemoveScheduledPresentation(ScheduledPresentation entity) {
            return base.Channel.RemoveScheduledPresentation(entity);
        }
        
        public bool UpdateScheduledPresentation(ScheduledPresentation entity) {
            return base.Channel.UpdateScheduledPresentation(entity);
        }
        
        public bool OverwriteSchedule(int groupId, System.Collections.Generic.List<ScheduledPresentation> entities) {
            return base.Channel.OverwriteSchedule(groupId, entities);
        }
        
        public PagedDynamicPlaylistList GetDynamicPlaylists(string marker, int pageSize) {
            return base.Channel.GetDynamicPlaylists(marker, pageSize);
        }
        
        public PagedImageVideoDynamicPlaylistList GetImageVideoDynamicPlaylists(string marker, int pageSize) {
            return base.Channel.GetImageVideoDynamicPlaylists(marker, pageSize);
        }
        
        public PagedAudioDynamicPlaylistList GetAudioDynamicPlaylists(string marker, int pageSize) {
            return base.Channel.GetAudioDynamicPlaylists(marker, pageSize);
        }
        
        public System.Collections.Generic.List<DynamicPlaylist> GetSpecifiedDynamicPlaylists(System.Collections.Generic.List<int> dynamicPlaylistIds) {
            return base.Channel.GetSpecifiedDynamicPlaylists(dynamicPlaylistIds);
        }
        
        public PagedDynamicPlaylistList FindDynamicPlaylists(string namePattern, string marker, int pageSize) {
            return base.Channel.FindDynamicPlaylists(namePattern, marker, pageSize);
        }
        
        public PagedImageVideoDynamicPlaylistList FindImageVideoDynamicPlaylists(string namePattern, string marker, int pageSize) {
            return base.Channel.FindImageVideoDynamicPlaylists(namePattern, marker, pageSize);
        }
        
        public PagedAudioDynamicPlaylistList FindAudioDynamicPlaylists(string namePattern, string marker, int pageSize) {
            return base.Channel.FindAudioDynamicPlaylists(namePattern, marker, pageSize);
        }
        
        public DynamicPlaylist GetDynamicPlaylistById(int dynamicPlaylistId, bool loadContent) {
            return base.Channel.GetDynamicPlaylistById(dynamicPlaylistId, loadContent);
        }
        
        public DynamicPlaylist GetDynamicPlaylistByName(string name, bool loadContent) {
            return base.Channel.GetDynamicPlaylistByName(name, loadContent);
        }
        
        public bool CheckDynamicPlaylistName(string name) {
            return base.Channel.CheckDynamicPlaylistName(name);
        }
        
        public bool CheckDynamicPlaylistUsage(int dynamicPlaylistId) {
            return base.Channel.CheckDynamicPlaylistUsage(dynamicPlaylistId);
        }
        
        public bool CheckDynamicPlaylistUsageByName(string name) {
            return base.Channel.CheckDynamicPlaylistUsageByName(name);
        }
        
        public DynamicPlaylist CreateDynamicPlaylist(DynamicPlaylist entity) {
            return base.Channel.CreateDynamicPlaylist(entity);
        }
        
        public bool UpdateDynamicPlaylist(DynamicPlaylist entity) {
            return base.Channel.UpdateDynamicPlaylist(entity);
        }
        
        public bool RenameDynamicPlaylist(int dynamicPlaylistId, string newName) {
            return base.Channel.RenameDynamicPlaylist(dynamicPlaylistId, newName);
        }
        
        public bool DeleteDynamicPlaylists(System.Collections.Generic.List<int> dynamicPlaylistIds) {
            return base.Channel.DeleteDynamicPlaylists(dynamicPlaylistIds);
        }
        
        public System.Collections.Generic.List<string> FindTagNames(string pattern) {
            return base.Channel.FindTagNames(pattern);
        }
        
        public System.Collections.Generic.List<string> FindTagValues(string pattern) {
            return base.Channel.FindTagValues(pattern);
        }
        
        public PagedTaggedPlaylistList GetTaggedPlaylists(string marker, int pageSize) {
            return base.Channel.GetTaggedPlaylists(marker, pageSize);
        }
        
        public System.Collections.Generic.List<TaggedPlaylist> GetSpecifiedTaggedPlaylists(System.Collections.Generic.List<int> TaggedPlaylistIds) {
            return base.Channel.GetSpecifiedTaggedPlaylists(TaggedPlaylistIds);
        }
        
        public PagedTaggedPlaylistList FindTaggedPlaylists(string namePattern, string marker, int pageSize) {
            return base.Channel.FindTaggedPlaylists(namePattern, marker, pageSize);
        }
        
        public TaggedPlaylist GetTaggedPlaylistById(int TaggedPlaylistId, bool loadContent) {
            return base.Channel.GetTaggedPlaylistById(TaggedPlaylistId, loadContent);
        }
        
        public TaggedPlaylist GetTaggedPlaylistByName(string name, bool loadContent) {
            return base.Channel.GetTaggedPlaylistByName(name, loadContent);
        }
        
        public bool CheckTaggedPlaylistName(string name) {
            return base.Channel.CheckTaggedPlaylistName(name);
        }
        
        public bool CheckTaggedPlaylistUsage(int TaggedPlaylistId) {
            return base.Channel.CheckTaggedPlaylistUsage(TaggedPlaylistId);
        }
        
        public bool CheckTaggedPlaylistUsageByName(string name) {
            return base.Channel.CheckTaggedPlaylistUsageByName(name);
        }
        
        public TaggedPlaylist CreateTaggedPlaylist(TaggedPlaylist entity) {
            return base.Channel.CreateTaggedPlaylist(entity);
        }
        
        public bool ApproveTaggedPlaylists(System.Collections.Generic.List<int> taggedPlaylistIds) {
            return base.Channel.ApproveTaggedPlaylists(taggedPlaylistIds);
        }
        
        public bool UpdateTaggedPlaylist(TaggedPlaylist entity) {
            return base.Channel.UpdateTaggedPlaylist(entity);
        }
        
        public bool UpdateTaggedPlaylistRule(int taggedPlaylistId, string rule) {
            return base.Channel.UpdateTaggedPlaylistRule(taggedPlaylistId, rule);
        }
        
        public bool RenameTaggedPlaylist(int taggedPlaylistId, string newName) {
            return base.Channel.RenameTaggedPlaylist(taggedPlaylistId, newName);
        }
        
        public bool DeleteTaggedPlaylists(System.Collections.Generic.List<int> taggedPlaylistIds) {
            return base.Channel.DeleteTaggedPlaylists(taggedPlaylistIds);
        }
        
        public PagedLiveTextFeedList GetLiveTextFeeds(string marker, int pageSize) {
            return base.Channel.GetLiveTextFeeds(marker, pageSize);
        }
        
        public System.Collections.Generic.List<LiveTextFeed> GetSpecifiedLiveTextFeeds(System.Collections.Generic.List<int> liveTextFeedIds) {
            return base.Channel.GetSpecifiedLiveTextFeeds(liveTextFeedIds);
        }
        
        public PagedLiveTextFeedList FindLiveTextFeeds(string namePattern, string marker, int pageSize) {
            return base.Channel.FindLiveTextFeeds(namePattern, marker, pageSize);
        }
        
        public LiveTextFeed GetLiveTextFeedById(int liveTextFeedId, bool loadContent) {
            return base.Channel.GetLiveTextFeedById(liveTextFeedId, loadContent);
        }
        
        public LiveTextFeed GetLiveTextFeedByName(string name, bool loadContent) {
            return base.Channel.GetLiveTextFeedByName(name, loadContent);
        }
        
        public bool CheckLiveTextFeedName(string name) {
            return base.Channel.CheckLiveTextFeedName(name);
        }
        
        public bool CheckLiveTextFeedUsage(int liveTextFeedId) {
            return base.Channel.CheckLiveTextFeedUsage(liveTextFeedId);
        }
        
        public bool CheckLiveTextFeedUsageByName(string name) {
            return base.Channel.CheckLiveTextFeedUsageByName(name);
        }
        
        public LiveTextFeed CreateLiveTextFeed(LiveTextFeed entity) {
            return base.Channel.CreateLiveTextFeed(entity);
        }
        
        public LiveTextFeed CloneLiveTextFeed(string feedUrl) {
            return base.Channel.CloneLiveTextFeed(feedUrl);
        }
        
        public bool UpdateLiveTextFeed(LiveTextFeed entity) {
            return base.Channel.UpdateLiveTextFeed(entity);
        }
        
        public bool RenameLiveTextFeed(int liveTextFeedId, string newName) {
            return base.Channel.RenameLiveTextFeed(liveTextFeedId, newName);
        }
        
        public bool DeleteLiveTextFeeds(System.Collections.Generic.List<int> liveTextFeedIds) {
            return base.Channel.DeleteLiveTextFeeds(liveTextFeedIds);
        }
        
        public PagedLiveMediaFeedList GetLiveMediaFeeds(string marker, int pageSize) {
            return base.Channel.GetLiveMediaFeeds(marker, pageSize);
        }
        
        public System.Collections.Generic.List<LiveMediaFeed> GetSpecifiedLiveMediaFeeds(System.Collections.Generic.List<int> liveMediaFeedIds) {
            return base.Channel.GetSpecifiedLiveMediaFeeds(liveMediaFeedIds);
        }
        
        public PagedLiveMediaFeedList FindLiveMediaFeeds(string namePattern, string marker, int pageSize) {
            return base.Channel.FindLiveMediaFeeds(namePattern, marker, pageSize);
        }
        
        public LiveMediaFeed GetLiveMediaFeedById(int liveMediaFeedId, bool loadContent) {
            return base.Channel.GetLiveMediaFeedById(liveMediaFeedId, loadContent);
        }
        
        public LiveMediaFeed GetLiveMediaFeedByName(string name, bool loadContent) {
            return base.Channel.GetLiveMediaFeedByName(name, loadContent);
        }
        
        public bool CheckLiveMediaFeedName(string name) {
            return base.Channel.CheckLiveMediaFeedName(name);
        }
        
        public LiveMediaFeed CreateLiveMediaFeed(LiveMediaFeed entity) {
            return base.Channel.CreateLiveMediaFeed(entity);
        }
        
        public bool UpdateLiveMediaFeed(LiveMediaFeed entity) {
            return base.Channel.UpdateLiveMediaFeed(entity);
        }
        
        public bool RenameLiveMediaFeed(int liveMediaFeedId, string newName) {
            return base.Channel.RenameLiveMediaFeed(liveMediaFeedId, newName);
        }
        
        public bool DeleteLiveMediaFeeds(System.Collections.Generic.List<int> liveMediaFeedIds) {
            return base.Channel.DeleteLiveMediaFeeds(liveMediaFeedIds);
        }
        
        public PagedWebPageList GetWebPages(string marker, int pageSize) {
            return base.Channel.GetWebPages(marker, pageSize);
        }
        
        public System.Collections.Generic.List<WebPage> GetSpecifiedWebPages(System.Collections.Generic.List<int> webPageIds) {
            return base.Channel.GetSpecifiedWebPages(webPageIds);
        }
        
        public PagedWebPageList FindWebPages(string namePattern, string marker, int pageSize) {
            return base.Channel.FindWebPages(namePattern, marker, pageSize);
        }
        
        public WebPage GetWebPageById(int webPageId, bool loadAssets) {
            return base.Channel.GetWebPageById(webPageId, loadAssets);
        }
        
        public WebPage GetWebPageByName(string name, bool loadContent) {
            return base.Channel.GetWebPageByName(name, loadContent);
        }
        
        public bool CheckWebPageName(string name) {
            return base.Channel.CheckWebPageName(name);
        }
        
        public bool CheckWebPageUsage(int webPageId) {
            return base.Channel.CheckWebPageUsage(webPageId);
        }
        
        public bool CheckWebPageUsageByName(string name) {
            return base.Channel.CheckWebPageUsageByName(name);
        }
        
        public bool RenameWebPage(int webPageId, string newName) {
            return base.Channel.RenameWebPage(webPageId, newName);
        }
        
        public bool DeleteWebPages(System.Collections.Generic.List<int> webPageIds) {
            return base.Channel.DeleteWebPages(webPageIds);
        }
        
        public PagedGroupList GetGroups(string marker, int pageSize) {
            return base.Channel.GetGroups(marker, pageSize);
        }
    }
}
