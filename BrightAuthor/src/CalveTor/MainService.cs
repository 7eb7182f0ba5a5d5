namespace BrightAuthor.CalveTor {
    using System;
    
    
    [System.CodeDom.Compiler.GeneratedCodeAttribute("System.ServiceModel", "4.0.0.0")]
    [System.ServiceModel.ServiceContractAttribute(Namespace="https://api.displaycloud.example/2022/06/SOAP/", ConfigurationName="CalveTor.MainService")]
    public interface MainService {
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckLiveTextFeedUsage", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckLiveTextFeedUsageResponse")]
        bool CheckLiveTextFeedUsage(int liveTextFeedId);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckLiveTextFeedUsageByName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckLiveTextFeedUsageByNameResponse")]
        bool CheckLiveTextFeedUsageByName(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateLiveTextFeed", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateLiveTextFeedResponse")]
        BrightAuthor.CalveTor.LiveTextFeed CreateLiveTextFeed(BrightAuthor.CalveTor.LiveTextFeed entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CloneLiveTextFeed", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CloneLiveTextFeedResponse")]
        BrightAuthor.CalveTor.LiveTextFeed CloneLiveTextFeed(string feedUrl);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateLiveTextFeed", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateLiveTextFeedResponse")]
        bool UpdateLiveTextFeed(BrightAuthor.CalveTor.LiveTextFeed entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/RenameLiveTextFeed", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/RenameLiveTextFeedResponse")]
        bool RenameLiveTextFeed(int liveTextFeedId, string newName);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/SetLiveTextFeedPermissions", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/SetLiveTextFeedPermissionsResponse")]
        bool SetLiveTextFeedPermissions(int liveTextFeedId, System.Collections.Generic.List<BrightAuthor.CalveTor.Permission> entities);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteLiveTextFeeds", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteLiveTextFeedsResponse")]
        bool DeleteLiveTextFeeds(System.Collections.Generic.List<int> liveTextFeedIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetLiveMediaFeeds", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetLiveMediaFeedsResponse")]
        BrightAuthor.CalveTor.PagedLiveMediaFeedList GetLiveMediaFeeds(string filter, string sort, string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedLiveMediaFeeds", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedLiveMediaFeedsResponse")]
        System.Collections.Generic.List<BrightAuthor.CalveTor.LiveMediaFeed> GetSpecifiedLiveMediaFeeds(System.Collections.Generic.List<int> liveMediaFeedIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetLiveMediaFeedById", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetLiveMediaFeedByIdResponse")]
        BrightAuthor.CalveTor.LiveMediaFeed GetLiveMediaFeedById(int liveMediaFeedId, bool loadContent);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetLiveMediaFeedByName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetLiveMediaFeedByNameResponse")]
        BrightAuthor.CalveTor.LiveMediaFeed GetLiveMediaFeedByName(string name, bool loadContent);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckLiveMediaFeedName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckLiveMediaFeedNameResponse")]
        bool CheckLiveMediaFeedName(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateLiveMediaFeed", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateLiveMediaFeedResponse")]
        BrightAuthor.CalveTor.LiveMediaFeed CreateLiveMediaFeed(BrightAuthor.CalveTor.LiveMediaFeed entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateLiveMediaFeed", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateLiveMediaFeedResponse")]
        bool UpdateLiveMediaFeed(BrightAuthor.CalveTor.LiveMediaFeed entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/RenameLiveMediaFeed", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/RenameLiveMediaFeedResponse")]
        bool RenameLiveMediaFeed(int liveMediaFeedId, string newName);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/SetLiveMediaFeedPermissions", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/SetLiveMediaFeedPermissionsResponse")]
        bool SetLiveMediaFeedPermissions(int liveMediaFeedId, System.Collections.Generic.List<BrightAuthor.CalveTor.Permission> entities);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteLiveMediaFeeds", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteLiveMediaFeedsResponse")]
        bool DeleteLiveMediaFeeds(System.Collections.Generic.List<int> liveMediaFeedIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetWebPages", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetWebPagesResponse")]
        BrightAuthor.CalveTor.PagedWebPageList GetWebPages(string filter, string sort, string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedWebPages", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedWebPagesResponse")]
        System.Collections.Generic.List<BrightAuthor.CalveTor.WebPage> GetSpecifiedWebPages(System.Collections.Generic.List<int> webPageIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetWebPageById", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetWebPageByIdResponse")]
        BrightAuthor.CalveTor.WebPage GetWebPageById(int webPageId, bool loadAssets);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetWebPageByName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetWebPageByNameResponse")]
        BrightAuthor.CalveTor.WebPage GetWebPageByName(string name, bool loadAssets);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckWebPageName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckWebPageNameResponse")]
        bool CheckWebPageName(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckWebPageUsage", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckWebPageUsageResponse")]
        bool CheckWebPageUsage(int webPageId);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckWebPageUsageByName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckWebPageUsageByNameResponse")]
        bool CheckWebPageUsageByName(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/RenameWebPage", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/RenameWebPageResponse")]
        bool RenameWebPage(int webPageId, string newName);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/SetWebPagePermissions", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/SetWebPagePermissionsResponse")]
        bool SetWebPagePermissions(int webPageId, System.Collections.Generic.List<BrightAuthor.CalveTor.Permission> entities);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteWebPages", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteWebPagesResponse")]
        bool DeleteWebPages(System.Collections.Generic.List<int> webPageIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDeviceWebPages", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDeviceWebPagesResponse")]
        BrightAuthor.CalveTor.PagedDeviceWebPageList GetDeviceWebPages(string filter, string sort, string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedDeviceWebPages", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedDeviceWebPagesResponse")]
        System.Collections.Generic.List<BrightAuthor.CalveTor.DeviceWebPage> GetSpecifiedDeviceWebPages(System.Collections.Generic.List<int> webPageIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDeviceWebPageById", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDeviceWebPageByIdResponse")]
        BrightAuthor.CalveTor.DeviceWebPage GetDeviceWebPageById(int webPageId, bool loadAssets);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDeviceWebPageByName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDeviceWebPageByNameResponse")]
        BrightAuthor.CalveTor.DeviceWebPage GetDeviceWebPageByName(string name, bool loadAssets);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckDeviceWebPageName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckDeviceWebPageNameResponse")]
        bool CheckDeviceWebPageName(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckDeviceWebPageUsage", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckDeviceWebPageUsageResponse")]
        bool CheckDeviceWebPageUsage(int webPageId);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckDeviceWebPageUsageByName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckDeviceWebPageUsageByNameResponse")]
        bool CheckDeviceWebPageUsageByName(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/RenameDeviceWebPage", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/RenameDeviceWebPageResponse")]
        bool RenameDeviceWebPage(int webPageId, string newName);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteDeviceWebPages", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteDeviceWebPagesResponse")]
        bool DeleteDeviceWebPages(System.Collections.Generic.List<int> webPageIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetGroups", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetGroupsResponse")]
        BrightAuthor.CalveTor.PagedGroupList GetGroups(string filter, string sort, string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedGroups", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedGroupsResponse")]
        System.Collections.Generic.List<BrightAuthor.CalveTor.Group> GetSpecifiedGroups(System.Collections.Generic.List<int> groupIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetGroupById", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetGroupByIdResponse")]
        BrightAuthor.CalveTor.Group GetGroupById(int groupId, bool loadDevices);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetGroupByName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetGroupByNameResponse")]
        BrightAuthor.CalveTor.Group GetGroupByName(string name, bool loadDevices);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateGroup", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateGroupResponse")]
        BrightAuthor.CalveTor.Group CreateGroup(BrightAuthor.CalveTor.Group entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateGroup", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateGroupResponse")]
        bool UpdateGroup(BrightAuthor.CalveTor.Group entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateGroupsFirmware", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateGroupsFirmwareResponse")]
        bool UpdateGroupsFirmware(System.Collections.Generic.List<int> groupIds, string hd920_970Firmware, string hd922_972Firmware, string hdx10Firmware, string hdx20Firmware, string hdx22Firmware, string hdx23Firmware, string xdx30Firmware, string xdx32Firmware, string xdx33Firmware, string xtx43Firmware, string xdx34_xtx44Firmware, string hdx4_hsx4_lsx4Firmware, [System.ServiceModel.MessageParameterAttribute(Name="_x0034_kx42Firmware")] string _4kx42Firmware, string hsx23Firmware, string hox23Firmware, string lsx22Firmware, string lsx23Firmware, string xcx55Firmware, string xtx45_xdx35_hdx25_ls4x5_hs1x5Firmware);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteGroup", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteGroupResponse")]
        bool DeleteGroup(int groupId, int reassignmentGroupId);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/SetGroupPermissions", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/SetGroupPermissionsResponse")]
        bool SetGroupPermissions(int groupId, System.Collections.Generic.List<BrightAuthor.CalveTor.Permission> permissions);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetTaggedGroups", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetTaggedGroupsResponse")]
        BrightAuthor.CalveTor.PagedTaggedGroupList GetTaggedGroups(string filter, string sort, string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedTaggedGroups", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedTaggedGroupsResponse")]
        System.Collections.Generic.List<BrightAuthor.CalveTor.TaggedGroup> GetSpecifiedTaggedGroups(System.Collections.Generic.List<int> taggedGroupIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetTaggedGroupById", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetTaggedGroupByIdResponse")]
        BrightAuthor.CalveTor.TaggedGroup GetTaggedGroupById(int taggedGroupId, bool loadDevices);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetTaggedGroupByName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetTaggedGroupByNameResponse")]
        BrightAuthor.CalveTor.TaggedGroup GetTaggedGroupByName(string name, bool loadDevices);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateTaggedGroup", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateTaggedGroupResponse")]
        BrightAuthor.CalveTor.TaggedGroup CreateTaggedGroup(BrightAuthor.CalveTor.TaggedGroup entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateTaggedGroup", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateTaggedGroupResponse")]
        bool UpdateTaggedGroup(BrightAuthor.CalveTor.TaggedGroup entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/SetTaggedGroupPermissions", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/SetTaggedGroupPermissionsResponse")]
        bool SetTaggedGroupPermissions(int taggedGroupId, System.Collections.Generic.List<BrightAuthor.CalveTor.Permission> permissions);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteTaggedGroup", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteTaggedGroupResponse")]
        bool DeleteTaggedGroup(int taggedGroupId);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetAllBrightWallGroups", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetAllBrightWallGroupsResponse")]
        BrightAuthor.CalveTor.PagedBrightWallGroupList GetAllBrightWallGroups(string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetBrightWallGroups", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetBrightWallGroupsResponse")]
        BrightAuthor.CalveTor.PagedBrightWallGroupList GetBrightWallGroups(int configurationId, string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedBrightWallGroups", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedBrightWallGroupsResponse")]
        System.Collections.Generic.List<BrightAuthor.CalveTor.BrightWallGroup> GetSpecifiedBrightWallGroups(System.Collections.Generic.List<int> groupIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/FindBrightWallGroups", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/FindBrightWallGroupsResponse")]
        BrightAuthor.CalveTor.PagedBrightWallGroupList FindBrightWallGroups(string namePattern, string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetBrightWallGroupById", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetBrightWallGroupByIdResponse")]
        BrightAuthor.CalveTor.BrightWallGroup GetBrightWallGroupById(int groupId, bool loadBrightWalls);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetBrightWallGroupByName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetBrightWallGroupByNameResponse")]
        BrightAuthor.CalveTor.BrightWallGroup GetBrightWallGroupByName(string name, bool loadBrightWalls);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateBrightWallGroup", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateBrightWallGroupResponse")]
        BrightAuthor.CalveTor.BrightWallGroup CreateBrightWallGroup(BrightAuthor.CalveTor.BrightWallGroup entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateBrightWallGroup", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateBrightWallGroupResponse")]
        bool UpdateBrightWallGroup(BrightAuthor.CalveTor.BrightWallGroup entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateBrightWallGroupsFirmware", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateBrightWallGroupsFirmwareResponse")]
        bool UpdateBrightWallGroupsFirmware(System.Collections.Generic.List<int> groupIds, string hd920_970Firmware, string hd922_972Firmware, string hdx10Firmware, string hdx20Firmware, string hdx22Firmware, string hdx23Firmware, string xdx30Firmware, string xdx32Firmware, string xdx33Firmware, string xtx43Firmware, string xdx34_xtx44Firmware, string hdx4_hsx4_lsx4Firmware, [System.ServiceModel.MessageParameterAttribute(Name="_x0034_kx42Firmware")] string _4kx42Firmware, string hsx23Firmware, string hox23Firmware, string lsx22Firmware, string lsx23Firmware, string xcx55Firmware, string xtx45_xdx35_hdx25_ls4x5_hs1x5Firmware);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteBrightWallGroup", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteBrightWallGroupResponse")]
        bool DeleteBrightWallGroup(int groupId, int reassignmentGroupId);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetBrightWalls", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetBrightWallsResponse")]
        BrightAuthor.CalveTor.PagedBrightWallList GetBrightWalls(int configurationId, string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedBrightWalls", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedBrightWallsResponse")]
        System.Collections.Generic.List<BrightAuthor.CalveTor.BrightWall> GetSpecifiedBrightWalls(System.Collections.Generic.List<int> brightWallIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/FindBrightWalls", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/FindBrightWallsResponse")]
        BrightAuthor.CalveTor.PagedBrightWallList FindBrightWalls(string namePattern, string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetBrightWallById", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetBrightWallByIdResponse")]
        BrightAuthor.CalveTor.BrightWall GetBrightWallById(int brightWallId, bool loadScreens);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetBrightWallByName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetBrightWallByNameResponse")]
        BrightAuthor.CalveTor.BrightWall GetBrightWallByName(string name, bool loadScreens);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckBrightWallName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckBrightWallNameResponse")]
        bool CheckBrightWallName(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateBrightWall", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateBrightWallResponse")]
        BrightAuthor.CalveTor.BrightWall CreateBrightWall(BrightAuthor.CalveTor.BrightWall entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateBrightWall", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateBrightWallResponse")]
        bool UpdateBrightWall(BrightAuthor.CalveTor.BrightWall entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/ReassignBrightWalls", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/ReassignBrightWallsResponse")]
        bool ReassignBrightWalls(System.Collections.Generic.List<int> brightWallIds, int newGroupId);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteBrightWall", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteBrightWallResponse")]
        bool DeleteBrightWall(int brightWallId, int reassignmentGroupId);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDevices", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDevicesResponse")]
        BrightAuthor.CalveTor.PagedDeviceList GetDevices(string filter, string sort, string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedDevices", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedDevicesResponse")]
        System.Collections.Generic.List<BrightAuthor.CalveTor.Device> GetSpecifiedDevices(System.Collections.Generic.List<int> deviceIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDeviceById", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDeviceByIdResponse")]
        BrightAuthor.CalveTor.Device GetDeviceById(int deviceId);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDeviceBySerial", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDeviceBySerialResponse")]
        BrightAuthor.CalveTor.Device GetDeviceBySerial(string serial);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDeviceErrors", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDeviceErrorsResponse")]
        BrightAuthor.CalveTor.PagedDeviceErrorList GetDeviceErrors(int deviceId, string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDeviceDownloads", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDeviceDownloadsResponse")]
        BrightAuthor.CalveTor.PagedDeviceDownloadList GetDeviceDownloads(int deviceId, string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDeviceScreenShots", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDeviceScreenShotsResponse")]
        BrightAuthor.CalveTor.PagedDeviceScreenShotList GetDeviceScreenShots(int deviceId, string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDeviceLogReports", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDeviceLogReportsResponse")]
        BrightAuthor.CalveTor.PagedDeviceLogReportList GetDeviceLogReports(int deviceId, BrightAuthor.CalveTor.DeviceLogType logType, string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDevicesRegions", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDevicesRegionsResponse")]
        System.Collections.Generic.List<BrightAuthor.CalveTor.DevicesRegion> GetDevicesRegions(string locationPath, string filter);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateDevice", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateDeviceResponse")]
        bool UpdateDevice(BrightAuthor.CalveTor.Device entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/RenameDevice", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/RenameDeviceResponse")]
        bool RenameDevice(int deviceId, string newName, string newDescription);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateDeviceNetworkSettings", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateDeviceNetworkSettingsResponse")]
        bool UpdateDeviceNetworkSettings(int deviceId, BrightAuthor.CalveTor.DeviceNetworkSettings settings);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateDeviceRemoteSnapshotSettings", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateDeviceRemoteSnapshotSettingsResponse")]
        bool UpdateDeviceRemoteSnapshotSettings(int deviceId, BrightAuthor.CalveTor.RemoteSnapshotSettings settings);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateDeviceLogsSettings", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateDeviceLogsSettingsResponse")]
        bool UpdateDeviceLogsSettings(int deviceId, BrightAuthor.CalveTor.DeviceLogsSettings settings);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/ReassignDevices", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/ReassignDevicesResponse")]
        bool ReassignDevices(System.Collections.Generic.List<int> deviceIds, int newGroupId, System.Nullable<int> newBrightWallId, System.Nullable<byte> newBrightWallScreenNumber);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateDeviceBeacon", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateDeviceBeaconResponse")]
        BrightAuthor.CalveTor.DeviceBeacon CreateDeviceBeacon(int deviceId, BrightAuthor.CalveTor.DeviceBeacon entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateDeviceBeacons", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateDeviceBeaconsResponse")]
        bool UpdateDeviceBeacons(int deviceId, System.Collections.Generic.List<BrightAuthor.CalveTor.DeviceBeacon> entities);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteDeviceBeacons", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteDeviceBeaconsResponse")]
        bool DeleteDeviceBeacons(System.Collections.Generic.List<int> beaconIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/ForceDevicesReboot", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/ForceDevicesRebootResponse")]
        bool ForceDevicesReboot(System.Collections.Generic.List<int> deviceIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CancelDevicesReboot", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CancelDevicesRebootResponse")]
        bool CancelDevicesReboot(System.Collections.Generic.List<int> deviceIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/ForceDevicesRecovery", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/ForceDevicesRecoveryResponse")]
        bool ForceDevicesRecovery(System.Collections.Generic.List<int> deviceIds, bool reformat);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CancelDevicesRecovery", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CancelDevicesRecoveryResponse")]
        bool CancelDevicesRecovery(System.Collections.Generic.List<int> deviceIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/ForceDevicesLogsUpload", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/ForceDevicesLogsUploadResponse")]
        bool ForceDevicesLogsUpload(System.Collections.Generic.List<int> deviceIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CancelDevicesLogsUpload", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CancelDevicesLogsUploadResponse")]
        bool CancelDevicesLogsUpload(System.Collections.Generic.List<int> deviceIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteDevices", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteDevicesResponse")]
        bool DeleteDevices(System.Collections.Generic.List<int> deviceIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/OverwriteDeviceTags", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/OverwriteDeviceTagsResponse")]
        bool OverwriteDeviceTags(System.Collections.Generic.List<int> deviceIds, System.Collections.Generic.Dictionary<string, string> tags);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/SetDevicePermissions", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/SetDevicePermissionsResponse")]
        bool SetDevicePermissions(int deviceId, System.Collections.Generic.List<BrightAuthor.CalveTor.Permission> permissions);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetProvisions", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetProvisionsResponse")]
        BrightAuthor.CalveTor.PagedDeviceInfoList GetProvisions(int pageIndex, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetProvisionById", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetProvisionByIdResponse")]
        BrightAuthor.CalveTor.DeviceInfo1 GetProvisionById(string provisionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateProvision", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateProvisionResponse")]
        BrightAuthor.CalveTor.DeviceInfo1 CreateProvision(BrightAuthor.CalveTor.DeviceInfo1 entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateProvision", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateProvisionResponse")]
        bool UpdateProvision(BrightAuthor.CalveTor.DeviceInfo1 entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteProvision", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteProvisionResponse")]
        bool DeleteProvision(string provisionId);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDeviceSetupPackages", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDeviceSetupPackagesResponse")]
        BrightAuthor.CalveTor.PagedDeviceSetupPackageList GetDeviceSetupPackages(int pageIndex, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDeviceSetupPackageById", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDeviceSetupPackageByIdResponse")]
        BrightAuthor.CalveTor.DeviceSetupPackage GetDeviceSetupPackageById(string packageId);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/LoadDeviceSetupPackageById", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/LoadDeviceSetupPackageByIdResponse")]
        byte[] LoadDeviceSetupPackageById(string packageId);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GenerateDeviceRegistrationToken", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GenerateDeviceRegistrationTokenResponse")]
        BrightAuthor.CalveTor.TokenInfo GenerateDeviceRegistrationToken();
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GenerateDeviceSetupPackage", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GenerateDeviceSetupPackageResponse")]
        byte[] GenerateDeviceSetupPackage(BrightAuthor.CalveTor.DeviceSetupPackage settings);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateDeviceSetupPackage", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateDeviceSetupPackageResponse")]
        BrightAuthor.CalveTor.DeviceSetupPackage CreateDeviceSetupPackage(BrightAuthor.CalveTor.DeviceSetupPackage entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateDeviceSetupPackage", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateDeviceSetupPackageResponse")]
        bool UpdateDeviceSetupPackage(BrightAuthor.CalveTor.DeviceSetupPackage entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteDeviceSetupPackage", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteDeviceSetupPackageResponse")]
        bool DeleteDeviceSetupPackage(string packageId);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetBusinessOperations", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetBusinessOperationsResponse")]
        BrightAuthor.CalveTor.BussinesOperation GetBusinessOperations(string rootUid);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/Authenticate", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/AuthenticateResponse")]
        BrightAuthor.CalveTor.User Authenticate();
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetMyInfo", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetMyInfoResponse")]
        BrightAuthor.CalveTor.Person GetMyInfo();
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateMyInfo", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateMyInfoResponse")]
        bool UpdateMyInfo(BrightAuthor.CalveTor.Person entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetMyNetworks", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetMyNetworksResponse")]
        System.Collections.Generic.List<BrightAuthor.CalveTor.Network> GetMyNetworks();
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateNetwork", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateNetworkResponse")]
        BrightAuthor.CalveTor.Network CreateNetwork(BrightAuthor.CalveTor.Network entity, string key);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetMyNetwork", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetMyNetworkResponse")]
        BrightAuthor.CalveTor.Network GetMyNetwork();
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetMyNetworkSettings", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetMyNetworkSettingsResponse")]
        BrightAuthor.CalveTor.NetworkSettings GetMyNetworkSettings();
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateMyNetworkSettings", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateMyNetworkSettingsResponse")]
        bool UpdateMyNetworkSettings(BrightAuthor.CalveTor.NetworkSettings settings);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetMyUsers", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetMyUsersResponse")]
        System.Collections.Generic.List<BrightAuthor.CalveTor.User> GetMyUsers();
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetMyUserProfileSettings", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetMyUserProfileSettingsResponse")]
        System.Collections.Generic.Dictionary<string, string> GetMyUserProfileSettings();
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetMyUserProfilePropertyValue", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetMyUserProfilePropertyValueResponse")]
        string GetMyUserProfilePropertyValue(string key);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/SetMyUserProfilePropertyValue", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/SetMyUserProfilePropertyValueResponse")]
        bool SetMyUserProfilePropertyValue(string key, string value);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteMyUserProfileProperty", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteMyUserProfilePropertyResponse")]
        bool DeleteMyUserProfileProperty(string key);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetMyUserNotificationSettings", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetMyUserNotificationSettingsResponse")]
        BrightAuthor.CalveTor.UserNotificationSettings GetMyUserNotificationSettings();
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateMyUserNotificationSettings", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateMyUserNotificationSettingsResponse")]
        bool UpdateMyUserNotificationSettings(BrightAuthor.CalveTor.UserNotificationSettings settings);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetMyProfileSettings", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetMyProfileSettingsResponse")]
        System.Collections.Generic.Dictionary<string, string> GetMyProfileSettings();
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetMyProfilePropertyValue", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetMyProfilePropertyValueResponse")]
        string GetMyProfilePropertyValue(string key);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/SetMyProfilePropertyValue", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/SetMyProfilePropertyValueResponse")]
        bool SetMyProfilePropertyValue(string key, string value);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteMyProfileProperty", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteMyProfilePropertyResponse")]
        bool DeleteMyProfileProperty(string key);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/ActivateSubscriptionKey", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/ActivateSubscriptionKeyResponse")]
        System.Collections.Generic.List<BrightAuthor.CalveTor.DeviceSubscription> ActivateSubscriptionKey(string key);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetUsers", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetUsersResponse")]
        BrightAuthor.CalveTor.PagedUserList GetUsers(string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedUsers", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedUsersResponse")]
        System.Collections.Generic.List<BrightAuthor.CalveTor.User> GetSpecifiedUsers(System.Collections.Generic.List<int> userIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/FindUsers", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/FindUsersResponse")]
        BrightAuthor.CalveTor.PagedUserList FindUsers(string loginPattern, string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetUserById", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetUserByIdResponse")]
        BrightAuthor.CalveTor.User GetUserById(int userId);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetUserByLogin", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetUserByLoginResponse")]
        BrightAuthor.CalveTor.User GetUserByLogin(string login);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateUser", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateUserResponse")]
        BrightAuthor.CalveTor.User CreateUser(BrightAuthor.CalveTor.User user);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/ReassignUsers", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/ReassignUsersResponse")]
        bool ReassignUsers(System.Collections.Generic.List<int> userIds, System.Nullable<int> roleId);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateUser", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateUserResponse")]
        bool UpdateUser(BrightAuthor.CalveTor.User entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/ChangePassword", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/ChangePasswordResponse")]
        bool ChangePassword(string newPassword);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/DisableUsers", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/DisableUsersResponse")]
        bool DisableUsers(System.Collections.Generic.List<int> userIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/EnableUsers", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/EnableUsersResponse")]
        bool EnableUsers(System.Collections.Generic.List<int> userIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteUsers", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteUsersResponse")]
        bool DeleteUsers(System.Collections.Generic.List<int> userIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/SetUserPermissions", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/SetUserPermissionsResponse")]
        bool SetUserPermissions(int userId, System.Collections.Generic.List<BrightAuthor.CalveTor.Permission> permissions);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetRoles", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetRolesResponse")]
        BrightAuthor.CalveTor.PagedRoleList GetRoles(string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedRoles", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedRolesResponse")]
        System.Collections.Generic.List<BrightAuthor.CalveTor.Role> GetSpecifiedRoles(System.Collections.Generic.List<int> roleIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetRoleById", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetRoleByIdResponse")]
        BrightAuthor.CalveTor.Role GetRoleById(int roleId, bool loadUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetRoleByName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetRoleByNameResponse")]
        BrightAuthor.CalveTor.Role GetRoleByName(string name, bool loadUsers);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckRoleName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckRoleNameResponse")]
        bool CheckRoleName(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateRole", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateRoleResponse")]
        BrightAuthor.CalveTor.Role CreateRole(BrightAuthor.CalveTor.Role entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateRole", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateRoleResponse")]
        bool UpdateRole(BrightAuthor.CalveTor.Role entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteRoles", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteRolesResponse")]
        bool DeleteRoles(System.Collections.Generic.List<int> roleIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/SetRolePermissions", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/SetRolePermissionsResponse")]
        bool SetRolePermissions(int roleId, System.Collections.Generic.List<BrightAuthor.CalveTor.Permission> permissions);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetContent", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetContentResponse")]
        BrightAuthor.CalveTor.PagedLibraryItemList GetContent(string filter, string sort, string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedContent", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedContentResponse")]
        System.Collections.Generic.List<BrightAuthor.CalveTor.LibraryItem> GetSpecifiedContent(System.Collections.Generic.List<int> contentIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetContentById", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetContentByIdResponse")]
        BrightAuthor.CalveTor.LibraryItem GetContentById(int contentId);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateContentFolder", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateContentFolderResponse")]
        BrightAuthor.CalveTor.ContentFolder CreateContentFolder(BrightAuthor.CalveTor.ContentFolder entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/MoveContent", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/MoveContentResponse")]
        bool MoveContent(System.Collections.Generic.List<int> contentIds, string newVirtualPath);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/OverwriteContentTags", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/OverwriteContentTagsResponse")]
        bool OverwriteContentTags(System.Collections.Generic.List<int> contentIds, System.Collections.Generic.Dictionary<string, string> tags);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/SetContentPermissions", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/SetContentPermissionsResponse")]
        bool SetContentPermissions(int contentId, System.Collections.Generic.List<BrightAuthor.CalveTor.Permission> entities);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckContentUsage", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckContentUsageResponse")]
        bool CheckContentUsage(int contentId);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteContent", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteContentResponse")]
        bool DeleteContent(System.Collections.Generic.List<int> contentIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetAutorunPlugins", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetAutorunPluginsResponse")]
        BrightAuthor.CalveTor.PagedAutorunPluginList GetAutorunPlugins(string filter, string sort, string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedAutorunPlugins", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedAutorunPluginsResponse")]
        System.Collections.Generic.List<BrightAuthor.CalveTor.AutorunPlugin> GetSpecifiedAutorunPlugins(System.Collections.Generic.List<int> autopluginIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetAutorunPluginById", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetAutorunPluginByIdResponse")]
        BrightAuthor.CalveTor.AutorunPlugin GetAutorunPluginById(int autopluginId);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateAutorunPlugin", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateAutorunPluginResponse")]
        BrightAuthor.CalveTor.AutorunPlugin CreateAutorunPlugin(BrightAuthor.CalveTor.AutorunPlugin entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateAutorunPlugin", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateAutorunPluginResponse")]
        bool UpdateAutorunPlugin(BrightAuthor.CalveTor.AutorunPlugin entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteAutorunPlugins", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteAutorunPluginsResponse")]
        bool DeleteAutorunPlugins(System.Collections.Generic.List<int> autorunPluginIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetPresentations", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetPresentationsResponse")]
        BrightAuthor.CalveTor.PagedPresentationList GetPresentations(string filter, string sort, string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedPresentations", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedPresentationsResponse")]
        System.Collections.Generic.List<BrightAuthor.CalveTor.Presentation> GetSpecifiedPresentations(System.Collections.Generic.List<int> presentationIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetPresentationById", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetPresentationByIdResponse")]
        BrightAuthor.CalveTor.Presentation GetPresentationById(int presentationId, bool loadContent);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetPresentationByName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetPresentationByNameResponse")]
        BrightAuthor.CalveTor.Presentation GetPresentationByName(string name, bool loadContent);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckPresentationName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckPresentationNameResponse")]
        bool CheckPresentationName(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckPresentationUsage", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckPresentationUsageResponse")]
        bool CheckPresentationUsage(int presentationId);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSupportedVideoModes", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSupportedVideoModesResponse")]
        System.Collections.Generic.List<BrightAuthor.CalveTor.VideoMode> GetSupportedVideoModes(BrightAuthor.CalveTor.DeviceModel deviceModel, BrightAuthor.CalveTor.ConnectorType connectorType);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CreatePresentation", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CreatePresentationResponse")]
        BrightAuthor.CalveTor.Presentation CreatePresentation(BrightAuthor.CalveTor.Presentation entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdatePresentation", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdatePresentationResponse")]
        bool UpdatePresentation(BrightAuthor.CalveTor.Presentation entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdatePresentationZone", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdatePresentationZoneResponse")]
        bool UpdatePresentationZone(int presentationId, BrightAuthor.CalveTor.PresentationZone entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/SetPresentationPermissions", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/SetPresentationPermissionsResponse")]
        bool SetPresentationPermissions(int presentationId, System.Collections.Generic.List<BrightAuthor.CalveTor.Permission> entities);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/DeletePresentations", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/DeletePresentationsResponse")]
        bool DeletePresentations(System.Collections.Generic.List<int> presentationIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetAllBrightWallPresentations", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetAllBrightWallPresentationsResponse")]
        BrightAuthor.CalveTor.PagedBrightWallPresentationList GetAllBrightWallPresentations(string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetBrightWallPresentations", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetBrightWallPresentationsResponse")]
        BrightAuthor.CalveTor.PagedBrightWallPresentationList GetBrightWallPresentations(int configurationId, string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedBrightWallPresentations", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedBrightWallPresentationsResponse")]
        System.Collections.Generic.List<BrightAuthor.CalveTor.BrightWallPresentation> GetSpecifiedBrightWallPresentations(System.Collections.Generic.List<int> brightWallPresentationIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/FindBrightWallPresentations", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/FindBrightWallPresentationsResponse")]
        BrightAuthor.CalveTor.PagedBrightWallPresentationList FindBrightWallPresentations(string namePattern, string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetBrightWallPresentationById", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetBrightWallPresentationByIdResponse")]
        BrightAuthor.CalveTor.BrightWallPresentation GetBrightWallPresentationById(int brightWallPresentationId, bool loadScreens);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetBrightWallPresentationByName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetBrightWallPresentationByNameResponse")]
        BrightAuthor.CalveTor.BrightWallPresentation GetBrightWallPresentationByName(string name, bool loadScreens);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckBrightWallPresentationName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckBrightWallPresentationNameResponse")]
        bool CheckBrightWallPresentationName(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckBrightWallPresentationUsage", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckBrightWallPresentationUsageResponse")]
        bool CheckBrightWallPresentationUsage(int brightWallPresentationId);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckBrightWallPresentationUsageByName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckBrightWallPresentationUsageByNameResponse")]
        bool CheckBrightWallPresentationUsageByName(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateBrightWallPresentation", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateBrightWallPresentationResponse")]
        BrightAuthor.CalveTor.BrightWallPresentation CreateBrightWallPresentation(BrightAuthor.CalveTor.BrightWallPresentation entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateBrightWallPresentation", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateBrightWallPresentationResponse")]
        bool UpdateBrightWallPresentation(BrightAuthor.CalveTor.BrightWallPresentation entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteBrightWallPresentations", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteBrightWallPresentationsResponse")]
        bool DeleteBrightWallPresentations(System.Collections.Generic.List<int> brightWallPresentationIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetBrightWallConfigurations", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetBrightWallConfigurationsResponse")]
        BrightAuthor.CalveTor.PagedBrightWallConfigurationList GetBrightWallConfigurations(string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetBrightWallConfigurationById", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetBrightWallConfigurationByIdResponse")]
        BrightAuthor.CalveTor.BrightWallConfiguration GetBrightWallConfigurationById(int configurationId);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetBrightWallConfigurationByName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetBrightWallConfigurationByNameResponse")]
        BrightAuthor.CalveTor.BrightWallConfiguration GetBrightWallConfigurationByName(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckBrightWallConfigurationName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckBrightWallConfigurationNameResponse")]
        bool CheckBrightWallConfigurationName(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckBrightWallConfigurationUsage", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckBrightWallConfigurationUsageResponse")]
        bool CheckBrightWallConfigurationUsage(int configurationId);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckBrightWallConfigurationUsageByName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckBrightWallConfigurationUsageByNameResponse")]
        bool CheckBrightWallConfigurationUsageByName(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateBrightWallConfiguration", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateBrightWallConfigurationResponse")]
        BrightAuthor.CalveTor.BrightWallConfiguration CreateBrightWallConfiguration(BrightAuthor.CalveTor.BrightWallConfiguration entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateBrightWallConfiguration", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateBrightWallConfigurationResponse")]
        bool UpdateBrightWallConfiguration(BrightAuthor.CalveTor.BrightWallConfiguration entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteBrightWallConfigurations", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteBrightWallConfigurationsResponse")]
        bool DeleteBrightWallConfigurations(System.Collections.Generic.List<int> configurationIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetGroupSchedule", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetGroupScheduleResponse")]
        BrightAuthor.CalveTor.PagedScheduledPresentationList GetGroupSchedule(int groupId, string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/AddScheduledPresentation", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/AddScheduledPresentationResponse")]
        BrightAuthor.CalveTor.ScheduledPresentation AddScheduledPresentation(int groupId, BrightAuthor.CalveTor.ScheduledPresentation entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/RemoveScheduledPresentation", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/RemoveScheduledPresentationResponse")]
        bool RemoveScheduledPresentation(BrightAuthor.CalveTor.ScheduledPresentation entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateScheduledPresentation", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateScheduledPresentationResponse")]
        bool UpdateScheduledPresentation(BrightAuthor.CalveTor.ScheduledPresentation entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/OverwriteSchedule", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/OverwriteScheduleResponse")]
        bool OverwriteSchedule(int groupId, System.Collections.Generic.List<BrightAuthor.CalveTor.ScheduledPresentation> entities);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDynamicPlaylists", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDynamicPlaylistsResponse")]
        BrightAuthor.CalveTor.PagedDynamicPlaylistList GetDynamicPlaylists(string filter, string sort, string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedDynamicPlaylists", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedDynamicPlaylistsResponse")]
        System.Collections.Generic.List<BrightAuthor.CalveTor.DynamicPlaylist> GetSpecifiedDynamicPlaylists(System.Collections.Generic.List<int> dynamicPlaylistIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDynamicPlaylistById", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDynamicPlaylistByIdResponse")]
        BrightAuthor.CalveTor.DynamicPlaylist GetDynamicPlaylistById(int dynamicPlaylistId, bool loadContent);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDynamicPlaylistByName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetDynamicPlaylistByNameResponse")]
        BrightAuthor.CalveTor.DynamicPlaylist GetDynamicPlaylistByName(string name, bool loadContent);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckDynamicPlaylistName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckDynamicPlaylistNameResponse")]
        bool CheckDynamicPlaylistName(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckDynamicPlaylistUsage", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckDynamicPlaylistUsageResponse")]
        bool CheckDynamicPlaylistUsage(int dynamicPlaylistId);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckDynamicPlaylistUsageByName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckDynamicPlaylistUsageByNameResponse")]
        bool CheckDynamicPlaylistUsageByName(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateDynamicPlaylist", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateDynamicPlaylistResponse")]
        BrightAuthor.CalveTor.DynamicPlaylist CreateDynamicPlaylist(BrightAuthor.CalveTor.DynamicPlaylist entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateDynamicPlaylist", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateDynamicPlaylistResponse")]
        bool UpdateDynamicPlaylist(BrightAuthor.CalveTor.DynamicPlaylist entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/RenameDynamicPlaylist", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/RenameDynamicPlaylistResponse")]
        bool RenameDynamicPlaylist(int dynamicPlaylistId, string newName);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/SetDynamicPlaylistPermissions", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/SetDynamicPlaylistPermissionsResponse")]
        bool SetDynamicPlaylistPermissions(int dynamicPlaylistId, System.Collections.Generic.List<BrightAuthor.CalveTor.Permission> entities);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteDynamicPlaylists", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteDynamicPlaylistsResponse")]
        bool DeleteDynamicPlaylists(System.Collections.Generic.List<int> dynamicPlaylistIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/FindTagNames", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/FindTagNamesResponse")]
        System.Collections.Generic.List<string> FindTagNames(string pattern);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/FindTagValues", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/FindTagValuesResponse")]
        System.Collections.Generic.List<string> FindTagValues(string pattern);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetTaggedPlaylists", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetTaggedPlaylistsResponse")]
        BrightAuthor.CalveTor.PagedTaggedPlaylistList GetTaggedPlaylists(string filter, string sort, string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedTaggedPlaylists", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedTaggedPlaylistsResponse")]
        System.Collections.Generic.List<BrightAuthor.CalveTor.TaggedPlaylist> GetSpecifiedTaggedPlaylists(System.Collections.Generic.List<int> TaggedPlaylistIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetTaggedPlaylistById", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetTaggedPlaylistByIdResponse")]
        BrightAuthor.CalveTor.TaggedPlaylist GetTaggedPlaylistById(int TaggedPlaylistId, bool loadContent);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetTaggedPlaylistByName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetTaggedPlaylistByNameResponse")]
        BrightAuthor.CalveTor.TaggedPlaylist GetTaggedPlaylistByName(string name, bool loadContent);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckTaggedPlaylistName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckTaggedPlaylistNameResponse")]
        bool CheckTaggedPlaylistName(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckTaggedPlaylistUsage", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckTaggedPlaylistUsageResponse")]
        bool CheckTaggedPlaylistUsage(int TaggedPlaylistId);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckTaggedPlaylistUsageByName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckTaggedPlaylistUsageByNameResponse")]
        bool CheckTaggedPlaylistUsageByName(string name);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateTaggedPlaylist", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CreateTaggedPlaylistResponse")]
        BrightAuthor.CalveTor.TaggedPlaylist CreateTaggedPlaylist(BrightAuthor.CalveTor.TaggedPlaylist entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/ApproveTaggedPlaylists", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/ApproveTaggedPlaylistsResponse")]
        bool ApproveTaggedPlaylists(System.Collections.Generic.List<int> taggedPlaylistIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateTaggedPlaylist", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateTaggedPlaylistResponse")]
        bool UpdateTaggedPlaylist(BrightAuthor.CalveTor.TaggedPlaylist entity);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateTaggedPlaylistRule", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/UpdateTaggedPlaylistRuleResponse")]
        bool UpdateTaggedPlaylistRule(int taggedPlaylistId, string rule);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/RenameTaggedPlaylist", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/RenameTaggedPlaylistResponse")]
        bool RenameTaggedPlaylist(int taggedPlaylistId, string newName);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/SetTaggedPlaylistPermissions", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/SetTaggedPlaylistPermissionsResponse")]
        bool SetTaggedPlaylistPermissions(int taggedPlaylistId, System.Collections.Generic.List<BrightAuthor.CalveTor.Permission> entities);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteTaggedPlaylists", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/DeleteTaggedPlaylistsResponse")]
        bool DeleteTaggedPlaylists(System.Collections.Generic.List<int> taggedPlaylistIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetLiveTextFeeds", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetLiveTextFeedsResponse")]
        BrightAuthor.CalveTor.PagedLiveTextFeedList GetLiveTextFeeds(string filter, string sort, string marker, int pageSize);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedLiveTextFeeds", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetSpecifiedLiveTextFeedsResponse")]
        System.Collections.Generic.List<BrightAuthor.CalveTor.LiveTextFeed> GetSpecifiedLiveTextFeeds(System.Collections.Generic.List<int> liveTextFeedIds);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetLiveTextFeedById", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetLiveTextFeedByIdResponse")]
        BrightAuthor.CalveTor.LiveTextFeed GetLiveTextFeedById(int liveTextFeedId, bool loadContent);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/GetLiveTextFeedByName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/GetLiveTextFeedByNameResponse")]
        BrightAuthor.CalveTor.LiveTextFeed GetLiveTextFeedByName(string name, bool loadContent);
        
        [System.ServiceModel.OperationContractAttribute(Action="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckLiveTextFeedName", ReplyAction="https://api.displaycloud.example/2022/06/SOAP/MainService/CheckLiveTextFeedNameResponse")]
        bool CheckLiveTextFeedName(string name);
    }
}
