/*
 * Keeps the network-side state behind the main window's lists and carries out the BrightWall
 * actions started from them. One shared instance, reached through GetInstance, holds observable
 * collections that are cleared and refilled in place so their bound list views follow them, and
 * one SortData per list that records the sorted header and its arrow. Delete actions filter the
 * selection, ask for a Yes, call BSNAPIInterface and then rebuild the affected list through
 * DisplayUnitsList or DisplayPresentations. Downloads turn server BrightWall objects into local
 * VideoWallConfiguration and VideoWallPresentation objects. A presentation download also fills
 * _contentsToDownload before handing off to DownloadFilesFromALROVIK, while a configuration
 * download writes a .bwc file to a folder the user picks. BNMService and the shared credentials
 * must be set before the presentation and data-feed lists are built, because those methods call
 * the service with them directly.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Collections;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.ComponentModel;
using System.IO;

namespace BrightAuthor
{
    public partial class NetworkMgr
    {
        /// <summary>
        /// Taken once in the constructor. Every list view, expander and dialog owner used below is
        /// reached through this one window reference.
        /// </summary>
        private Window1 _mainWindow;
        /// <summary>
        /// Refilled in place by BuildPresentationsList and bound to lvPresentations, so the view
        /// keeps the same source object between refreshes.
        /// </summary>
        private ObservableCollection<BrightAuthor.ALROVIKServices.SyncListInfo> _syncListInfoList = new ObservableCollection<BrightAuthor.ALROVIKServices.SyncListInfo>();
        private ObservableCollection<BSNAPIContentData> _contentDataList = new ObservableCollection<BSNAPIContentData>();
        /// <summary>
        /// Handed out as the live collection through GroupInfoList, so callers see and change the
        /// same object.
        /// </summary>
        private ObservableCollection<BAGroupInfo> groupInfoList = new ObservableCollection<BAGroupInfo>();
        private ObservableCollection<BrightAuthor.ALROVIKServices.DynamicPlaylistInfo> _dynamicPlaylistInfoList = new ObservableCollection<BrightAuthor.ALROVIKServices.DynamicPlaylistInfo>();
        /// <summary>
        /// Cleared and refilled by DisplayDataFeed, then bound to lvALROVIKDataFeeds.
        /// </summary>
        private ObservableCollection<BrightAuthor.ALROVIKServices.LiveTextFeed> _dataFeedList = new ObservableCollection<BrightAuthor.ALROVIKServices.LiveTextFeed>();
        private ObservableCollection<BAHTMLSite> _htmlSites = new ObservableCollection<BAHTMLSite>();
        private ObservableCollection<BrightAuthor.CalveTor.TaggedPlaylist> _taggedPlaylists = new ObservableCollection<BrightAuthor.CalveTor.TaggedPlaylist>();
        private ObservableCollection<BABrightWallGroup> _brightWallGroupList = new ObservableCollection<BABrightWallGroup>();
        /// <summary>
        /// Exposed unchanged through ThumbsToCreate, so anything added or removed by a caller
        /// changes this list itself.
        /// </summary>
        private List<BSNAPIContentData> _thumbsToCreate = new List<BSNAPIContentData>();
        private Dictionary<string, ImageSource> _allThumbsFromDB = new Dictionary<string, ImageSource>();
        /// <summary>
        /// The three icon fields are looked up as application resources in the constructor. A
        /// missing resource leaves the field null, and a resource that is not an Image makes the
        /// cast throw.
        /// </summary>
        private Image _videoThumbnailImage;
        private Image _audioThumbnailImage;
        private Image _imageThumbnailImage;
        private int _accountID = -1;
        private bool _contentEncryptionEnabled;
        /// <summary>
        /// Each list has its own SortData holding the header currently sorted and the arrow adorner
        /// drawn on it. gvcLoaded fills one only while its SortColumn is still null, and
        /// lv_SortClick replaces both parts on each click.
        /// </summary>
        private SortData _currentPresentationsSortData = new SortData();
        private SortData _currentDataFeedsSortData = new SortData();
        private SortData _currentHTMLSitesSortData = new SortData();
        private SortData _currentTaggedPlaylistsSortData = new SortData();
        private SortData _currentDynamicPlaylistsSortData = new SortData();
        private SortData _currentLibrarySortData = new SortData();
        private SortData _currentBrightWallGroupsSortData = new SortData();
        private SortData _currentBrightWallPresentationsSortData = new SortData();
        private SortData _currentBrightWallConfigurationsSortData = new SortData();
        private SortData _currentGroupsSortData = new SortData();
        /// <summary>
        /// The sort-info dictionaries are keyed by the ListView instance, so two list views of the
        /// same kind keep separate sort state.
        /// </summary>
        private Dictionary<ListView, BrightScreensSortInfo> brightScreensSortInfoDictionary = new Dictionary<ListView, BrightScreensSortInfo>();
        private Dictionary<ListView, BrightWallScreensSortInfo> brightWallScreensSortInfoDictionary = new Dictionary<ListView, BrightWallScreensSortInfo>();
        private Dictionary<ListView, BrightWallsInGroupSortInfo> brightWallsInGroupSortInfoDictionary = new Dictionary<ListView, BrightWallsInGroupSortInfo>();
        private Dictionary<ListView, UnitsInGroupSortInfo> unitsInGroupSortInfoDictionary = new Dictionary<ListView, UnitsInGroupSortInfo>();
        private List<GroupExpanderData> _groupExpanderDataList = new List<GroupExpanderData>(); 
        private List<string> expandedGroupList = new List<string>();
        /// <summary>
        /// These progress fields are static, so they are shared by every NetworkMgr rather than
        /// held per instance.
        /// </summary>
        private static int _progressCounter;
        private static int _progressPercentageOfFileUploaded;
        private static int _progressNumFiles;
        /// <summary>
        /// Must be assigned before BuildPresentationsList or DisplayDataFeed run, since both call
        /// it without checking it first.
        /// </summary>
        public BrightAuthor.ALROVIKServices.BNMServices BNMService { get; set; }
        public bool SignedInToBNM { get; set; }
        /// <summary>
        /// Static, so the value is shared across the program. The constructor resets it to
        /// NoPermissions whenever a manager is created.
        /// </summary>
        public static ALROVIKPermissions UserALROVIKPermissions { get; set; }
        /// <summary>
        /// Returns the backing list itself, not a copy.
        /// </summary>
        public List<BSNAPIContentData> ThumbsToCreate
        {
            get { return _thumbsToCreate; }
        }
        public bool ContentEncryptionEnabled
        {
            get { return _contentEncryptionEnabled; }
            set { _contentEncryptionEnabled = value; }
        }
        /// <summary>
        /// Private, so GetInstance is the only way to obtain a manager.
        /// </summary>
        private NetworkMgr()
        {
            _mainWindow = Window1.GetInstance();
            // TryFindResource searches the application resources and returns null when the key is
            // absent, rather than throwing.
            _videoThumbnailImage = (Image)Application.Current.TryFindResource("icon_mediaLarge_video");
            _audioThumbnailImage = (Image)Application.Current.TryFindResource("icon_mediaLarge_audio");
            _imageThumbnailImage = (Image)Application.Current.TryFindResource("icon_mediaSmall_images");
            // A new manager starts with no permissions until they are set elsewhere.
            NetworkMgr.UserALROVIKPermissions = ALROVIKPermissions.NoPermissions;
        }
        /// <summary>
        /// The single instance is created on first request and shared afterwards.
        /// </summary>
        public static NetworkMgr GetInstance()
        {
            // The constructor runs only on the first call. It also resets UserALROVIKPermissions,
            // so permissions set before that first call are overwritten.
            if (_instance == null)
            { _instance = new NetworkMgr(); }
            return _instance;
        }
        /// <summary>
        /// Static access to the same shared credentials object that BNMCredentials reads from.
        /// </summary>
        public static BABNMCredentials BABNMCredentials
        {
            get { return NetworkMgr._bnmBACredentials; }
        }
        /// <summary>
        /// Reads the inner service credentials. If the shared credentials object is null, this
        /// throws NullReferenceException.
        /// </summary>
        public BrightAuthor.ALROVIKServices.BNMCredentials BNMCredentials
        {
            get { return NetworkMgr._bnmBACredentials.BNMCredentials; }
        }
        /// <summary>
        /// Deletes the selected BrightWall groups one at a time through the service after one
        /// confirmation, then refreshes the units list. Any exception, including a selected item
        /// that is not a BABrightWallGroup, lands in the catch below with a single error message.
        /// </summary>
        public void DeleteBrightWallGroup(IList selectedItems)
        {
            try
            {
                // Holds the service-side group objects, not the selected wrappers, because the
                // service call further down needs each group's Id.
                List<BrightAuthor.CalveTor.BrightWallGroup> deleteBrightWallGroupsList = new List<BrightAuthor.CalveTor.BrightWallGroup>();
                foreach (BABrightWallGroup baBrightWallGroup in selectedItems)
                {
                    // The built-in group is recognised by its exact name, compared
                    // case-sensitively. It is never queued for deletion, and each such selection
                    // shows its own message.
                    if (baBrightWallGroup.Name == "Unassigned")
                    {
                        MessageBox.Show(BrightAuthorUtils.GetLocalizedString("CantDeleteUnassigned"), BrightAuthorUtils.GetLocalizedString("Delete"),
                            MessageBoxButton.OK, MessageBoxImage.Stop);
                    }
                    else
                    {
                        deleteBrightWallGroupsList.Add(baBrightWallGroup.BrightWallGroup);
                    }
                }
                // When every selected group was the protected one, or the selection was empty, no
                // confirmation is shown and nothing is deleted.
                if (deleteBrightWallGroupsList.Count > 0)
                {
                    string strFiles = "";
                    // The question text depends on the count. Two or more use the fixed English
                    // words "these BrightWalls?", and one uses its own name, so a group named
                    // "Lobby" gives "Lobby?".
                    if (deleteBrightWallGroupsList.Count > 1)
                    { strFiles = "these BrightWalls?"; }
                    else
                    { strFiles = deleteBrightWallGroupsList[0].Name + "?"; }
                    // Only Yes goes ahead. No and Cancel both leave everything untouched.
                    if (MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("ConfirmDeleteFile"), strFiles), BrightAuthorUtils.GetLocalizedString("Delete"),
                        MessageBoxButton.YesNoCancel, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        //"Move all units to Unasigned group before deletion."
                        MessageBox.Show(BrightAuthorUtils.GetLocalizedString("AllUnitsMoved"));
                        // Deletion is by Id, one service call per group, in selection order.
                        foreach (BrightAuthor.CalveTor.BrightWallGroup brightWallGroup in deleteBrightWallGroupsList)
                        {
                            // A failed delete is reported and the loop moves on, so later items
                            // are still tried and each failure shows its own message.
                            if (!BSNAPIInterface.DeleteBrightWallGroup(brightWallGroup.Id))
                            {
                                Trace.WriteLine("DeleteBrightWallGroup: false returned from DeleteBrightWallGroup");
                                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorAccessingBrightWalls"), "BrightAuthor", System.Windows.MessageBoxButton.OK, MessageBoxImage.Stop);
                            }
                        }
                        if (deleteBrightWallGroupsList.Count > 0)
                        {
                            // Runs after all attempts, whether or not some of them failed, so the
                            // units list shows what the server now holds.
                            DisplayUnitsList();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // Groups deleted before an exception stay deleted. Only the remaining steps,
                // including the refresh, are skipped.
                Trace.WriteLine("Exception in: DeleteBrightWallGroup");
                Trace.WriteLine(e.ToString());
                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorAccessingBrightWalls"), "BrightAuthor", System.Windows.MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }
        /// <summary>
        /// Deletes the selected BrightWalls the same way DeleteBrightWallGroup deletes groups.
        /// Protection here depends on the wall's group name, not on the wall's own name.
        /// </summary>
        public void DeleteBrightWall(IList selectedItems)
        {
            try
            {
                List<BrightAuthor.CalveTor.BrightWall> deleteBrightWallList = new List<BrightAuthor.CalveTor.BrightWall>();
                foreach (BABrightWall baBrightWall in selectedItems)
                {
                    // A wall is protected when its group is the built-in unassigned group.
                    if (baBrightWall.BrightWallGroup.Name == "Unassigned")
                    {
                        MessageBox.Show(BrightAuthorUtils.GetLocalizedString("CantDeleteUnassigned"), BrightAuthorUtils.GetLocalizedString("Delete"),
                            MessageBoxButton.OK, MessageBoxImage.Stop);
                    }
                    else
                    {
                        // The inner service wall is queued, because its Id is what the service
                        // call below takes.
                        deleteBrightWallList.Add(baBrightWall.BrightWall);
                    }
                }
                if (deleteBrightWallList.Count > 0)
                {
                    string strFiles = "";
                    // As with groups, more than one wall gives the fixed English text, and a
                    // single wall named "Entrance" gives "Entrance?".
                    if (deleteBrightWallList.Count > 1)
                    { strFiles = "these BrightWalls?"; }
                    else
                    { strFiles = deleteBrightWallList[0].Name + "?"; }
                    if (MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("ConfirmDeleteFile"), strFiles), BrightAuthorUtils.GetLocalizedString("Delete"),
                        MessageBoxButton.YesNoCancel, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        //"Move all units to Unasigned group before deletion."
                        MessageBox.Show(BrightAuthorUtils.GetLocalizedString("AllUnitsMoved"));
                        foreach (BrightAuthor.CalveTor.BrightWall brightWall in deleteBrightWallList)
                        {
                            // Each wall is deleted by its Id in its own call. A false result is
                            // logged and reported, and then the loop continues with the next wall.
                            if (!BSNAPIInterface.DeleteBrightWall(brightWall.Id))
                            {
                                Trace.WriteLine("DeleteBrightWall: false returned from BSNAPIInterface.DeleteBrightWall");
                                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorAccessingBrightWalls"), "BrightAuthor", System.Windows.MessageBoxButton.OK, MessageBoxImage.Stop);
                            }
                        }
                        if (deleteBrightWallList.Count > 0)
                        {
                            // Refreshes the units list after the attempts, so the walls that were
                            // removed disappear from it.
                            DisplayUnitsList();
                        }
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in: DeleteBrightWall");
                Trace.WriteLine(e.ToString());
                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorAccessingBrightWalls"), "BrightAuthor", System.Windows.MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }
        /// <summary>
        /// Builds the local configuration with id 0. The PTP domain is turned into text, and the
        /// rest of the device settings are mapped by the service helpers.
        /// </summary>
        private VideoWallConfiguration VideoWallConfigurationFromBrightWallConfiguration(BrightAuthor.CalveTor.BrightWallConfiguration brightWallConfiguration)
        {
            // True only for the Percentage unit. Every other MeasureUnit value counts as not
            // percentage.
            bool usingPercentageUnits = (brightWallConfiguration.BezelUnits == BrightAuthor.CalveTor.MeasureUnit.Percentage);
            // Bezel sizes are carried over only in percentage units. With any other unit every
            // bezel becomes 0. Left and right share BezelWidth, and top and bottom share
            // BezelHeight.
            int leftBezelWidthInPercentOrPixels = (usingPercentageUnits ? brightWallConfiguration.BezelWidth : 0);
            int rightBezelWidthInPercentOrPixels = (usingPercentageUnits ? brightWallConfiguration.BezelWidth : 0);
            int topBezelHeightInPercentOrPixels = (usingPercentageUnits ? brightWallConfiguration.BezelHeight : 0);
            int bottomBezelHeightInPercentOrPixels = (usingPercentageUnits ? brightWallConfiguration.BezelHeight : 0);
            // The bezel arguments go in left, top, right, bottom order, which is not the order
            // they are declared in above. Each device setting is mapped by its own BSNAPIInterface
            // helper before the constructor gets it.
            VideoWallConfiguration videoWallConfiguration = new VideoWallConfiguration(0, brightWallConfiguration.Name, BSNAPIInterface.GetModelFromALROVIKDeviceModel(brightWallConfiguration.DeviceModel),
                                                                                       BSNAPIInterface.GetConnectorFromALROVIKVideoConnector(brightWallConfiguration.VideoConnector), BSNAPIInterface.GetVideoModeFromALROVIKVideoMode(brightWallConfiguration.VideoMode),
                                                                                       BSNAPIInterface.GetMonitorOrientationFromALROVIKScreenOrientation(brightWallConfiguration.ScreenOrientation), BSNAPIInterface.GetMonitorOverscanFromALROVIKScreenOverscan(brightWallConfiguration.ScreenOverscan),
                                                                                       Convert.ToString(brightWallConfiguration.PTPDomain), brightWallConfiguration.RowsCount, brightWallConfiguration.ColumnsCount, usingPercentageUnits,
                                                                                       leftBezelWidthInPercentOrPixels, topBezelHeightInPercentOrPixels, rightBezelWidthInPercentOrPixels, bottomBezelHeightInPercentOrPixels,
                                                                                       brightWallConfiguration.ScreenWidth, brightWallConfiguration.ScreenHeight);
            return videoWallConfiguration;
        }
        /// <summary>
        /// Rebuilds a server BrightWall presentation as a local VideoWallPresentation, queues the
        /// video assets it uses, and starts the file download. Any failure, including a screen
        /// index past the local screen list, ends in one failure message naming the presentation.
        /// </summary>
        public void DownloadBrightWallPresentation(BrightAuthor.CalveTor.BrightWallPresentation brightWallPresentation)
        {
            try
            {
                // Screens and their content come from this fresh server fetch, but the
                // configuration and audio settings below come from the argument passed in.
                BrightAuthor.CalveTor.BrightWallPresentation alrovikBrightWallPresentation = BSNAPIInterface.GetBrightWallPresentation(brightWallPresentation.Id, true);
                // The configuration from the argument drives the local screen layout, so its rows
                // and columns decide how many local screens the loop below can reach.
                BrightAuthor.CalveTor.BrightWallConfiguration brightWallConfiguration = brightWallPresentation.Configuration;
                VideoWallConfiguration videoWallConfiguration = VideoWallConfigurationFromBrightWallConfiguration(brightWallConfiguration);
                // The presentation type is Regular when IsRegular is true, and CloningVideoWall
                // otherwise. Only analog output 1, HDMI and SPDIF are mapped from the server. The
                // other audio outputs are fixed at None.
                VideoWallPresentation videoWallPresentation = new VideoWallPresentation(brightWallPresentation.Name, string.Empty, videoWallConfiguration, (brightWallPresentation.IsRegular ? VideoWallType.Regular : VideoWallType.CloningVideoWall),
                                                                                        true, BSNAPIInterface.GetViewModeFromALROVIKViewMode(brightWallPresentation.ViewMode), BSNAPIInterface.GetAudioOutputTypeFromALROVIKAnalogOutputMode(brightWallPresentation.AnalogOutput1),
                                                                                        AudioZone.AudioOutputType.None, AudioZone.AudioOutputType.None, BSNAPIInterface.GetHDMIAudioOutputTypeFromBSNHDMIOutputMode(brightWallPresentation.HDMIOutput),
                                                                                        BSNAPIInterface.GetSPDIFAudioOutputTypeFromBSNSPDIFOutputMode(brightWallPresentation.SPDIFOutput), AudioZone.AudioOutputType.None, BSNAPIInterface.GetAudioMixingTypeFromALROVIKAudioMixingType(brightWallPresentation.AudioMixing), true);
                // Advances once per server screen, so the first server screen fills local screen
                // 0, the second fills screen 1, and so on.
                int screenIndex = 0;
                List<int> assetIDList = new List<int>();
                foreach (BrightAuthor.CalveTor.BrightWallScreen brightWallScreen in alrovikBrightWallPresentation.Screens)
                {
                    // Server screens are matched to the local screens by position, so the local
                    // presentation needs at least as many screens as the fetched presentation
                    // returns.
                    VideoWallScreen videoWallScreen = videoWallPresentation.Screens[screenIndex];
                    // Four content kinds become playlist items: video, live video, video stream
                    // and radio input. Any other content type is passed over without an item or a
                    // message.
                    foreach (BrightAuthor.CalveTor.PresentationContent presentationContent in brightWallScreen.Content)
                    {
                        if (presentationContent is BrightAuthor.CalveTor.VideoContent)
                        {
                            BrightAuthor.CalveTor.VideoContent videoContent = (BrightAuthor.CalveTor.VideoContent)presentationContent;
                            string fileName = videoContent.Name;
                            string volume = videoContent.Volume.ToString();
                            // The item is built from the content's name and its volume as text,
                            // for example a volume of 80 gives "80". The other arguments are fixed
                            // values.
                            VideoPlaylistItem videoPlaylistItem = new VideoPlaylistItem(fileName, string.Empty, volume, "2D", true, false);
                            videoWallScreen.AddPlaylistItem(videoPlaylistItem);
                            // Collected so the library records for these files can be fetched in
                            // one request after all screens are walked.
                            int assetID = videoContent.ContentId;
                            // Only plain video content refers to library assets. Ids are
                            // de-duplicated so each asset is requested and downloaded once, even
                            // if it plays on several screens.
                            if (!assetIDList.Contains(assetID))
                            {
                                assetIDList.Add(assetID);
                            }
                        }
                        else if (presentationContent is BrightAuthor.CalveTor.LiveVideoContent)
                        {
                            BrightAuthor.CalveTor.LiveVideoContent liveVideoContent = (BrightAuthor.CalveTor.LiveVideoContent)presentationContent;
                            string volume = liveVideoContent.Volume.ToString();
                            // Durations are passed as whole or fractional seconds in text form,
                            // for example 90.5 seconds becomes "90.5".
                            string videoDurationInSeconds = liveVideoContent.PlaybackDuration.TotalSeconds.ToString();
                            LiveVideoPlaylistItem liveVideoPlaylistItem = new LiveVideoPlaylistItem(volume, videoDurationInSeconds, liveVideoContent.Overscan);
                            videoWallScreen.AddPlaylistItem(liveVideoPlaylistItem);
                        }
                        else if (presentationContent is BrightAuthor.CalveTor.VideoStreamContent)
                        {
                            BrightAuthor.CalveTor.VideoStreamContent videoStreamContent = (BrightAuthor.CalveTor.VideoStreamContent)presentationContent;
                            // The stream URL is stored as a plain text parameter value, not as a
                            // reference to another value.
                            BSParameterValue bsParameterValue = new BSParameterValue();
                            bsParameterValue.SetTextValue(videoStreamContent.URL);
                            // The stream's duration goes in as total seconds in text form, like
                            // live video, so two minutes becomes "120".
                            VideoStreamPlaylistItem videoStreamPlaylistItem = new VideoStreamPlaylistItem(videoStreamContent.Name, bsParameterValue, videoStreamContent.PlaybackDuration.TotalSeconds.ToString());
                            videoWallScreen.AddPlaylistItem(videoStreamPlaylistItem);
                        }
                        else if (presentationContent is BrightAuthor.CalveTor.RadioInputContent)
                        {
                            BrightAuthor.CalveTor.RadioInputContent alrovikRadioInputContent = (BrightAuthor.CalveTor.RadioInputContent)presentationContent;
                            RFInChannel rfInChannel = null;
                            // The radio channel's runtime type picks the local channel kind. A
                            // virtual channel also copies its channel value into the local
                            // channel.
                            if (alrovikRadioInputContent.Channel is BrightAuthor.CalveTor.FirstRadioChannel)
                            {
                                rfInChannel = new RFInFirstChannel();
                            }
                            else if (alrovikRadioInputContent.Channel is BrightAuthor.CalveTor.VirtualRadioChannel)
                            {
                                rfInChannel = new RFInVirtualChannel();
                                ((RFInVirtualChannel)rfInChannel).VirtualChannel = ((BrightAuthor.CalveTor.VirtualRadioChannel)alrovikRadioInputContent.Channel).Channel;
                            }
                            else
                            {
                                // Any channel that is neither first nor virtual is cast as a
                                // custom channel. An unexpected type throws here and ends in the
                                // failure message of the outer catch.
                                RFInChannelDescriptor rfInChannelDescriptor = new RFInChannelDescriptor();
                                rfInChannelDescriptor.RFInputChannel = new RFInputChannel();
                                rfInChannelDescriptor.RFInputChannel.ChannelName = ((BrightAuthor.CalveTor.CustomRadioChannel)alrovikRadioInputContent.Channel).Name;
                                rfInChannelDescriptor.RFInputChannel.VirtualChannel = ((BrightAuthor.CalveTor.CustomRadioChannel)alrovikRadioInputContent.Channel).VirtualChannel;
                                rfInChannel = rfInChannelDescriptor;
                            }
                            // A reentry action of 0 maps to do-not-reenter, and every other value
                            // maps to reenter.
                            RFInputPlaylistItem rfInputPlaylistItem = new RFInputPlaylistItem(alrovikRadioInputContent.Name, rfInChannel, (alrovikRadioInputContent.ReentryAction == 0 ? RFInputPlaylistItem.RFStateRentryAction.DO_NOT_REENTER : RFInputPlaylistItem.RFStateRentryAction.REENTER), null, null,
                                                                                              alrovikRadioInputContent.Volume.ToString(), alrovikRadioInputContent.PlaybackDuration.TotalSeconds.ToString(), alrovikRadioInputContent.Overscan);
                            videoWallScreen.AddPlaylistItem(rfInputPlaylistItem);
                        }
                    }
                    ++screenIndex;
                }
                // Asks the service for the library records of the de-duplicated ids in a single
                // call. A presentation with no plain video content sends an empty list.
                List<BrightAuthor.CalveTor.Content> alrovikContentInfo = BSNAPIInterface.GetSpecifiedContent(assetIDList);

                // Clearing first keeps files queued by an earlier download from being fetched
                // again with this presentation.
                _contentsToDownload.Clear();
                foreach (BrightAuthor.CalveTor.Content alrovikContent in alrovikContentInfo)
                {
                    // Each library record is copied into the shape the download code reads: the
                    // file name, the physical path as FilePath, the size as FileLength, and the
                    // last-modified date.
                    BrightAuthor.ALROVIKServices.Content serviceContent = new BrightAuthor.ALROVIKServices.Content();
                    serviceContent.FileName = alrovikContent.FileName;
                    serviceContent.FilePath = alrovikContent.PhysicalPath;
                    serviceContent.FileLength = alrovikContent.FileSize;
                    serviceContent.LastModifiedDate = alrovikContent.FileLastModifiedDate;
                    _contentsToDownload.Add(serviceContent);
                }
                // Starts the download of every queued file together with the rebuilt presentation.
                // The string passed first is handed on unchanged.
                DownloadFilesFromALROVIK("SelectMediaFilesFolder", videoWallPresentation);
            }
            catch (Exception e)
            {
                // The log line carries the presentation name. The user sees the localized failure
                // text with that same name filled in.
                Trace.WriteLine("Exception in DownloadBrightWallPresentation for presentation " + brightWallPresentation.Name);
                Trace.WriteLine(e.ToString());
                System.Windows.MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("FailureDownloadingPresentation"), brightWallPresentation.Name), "BrightAuthor", System.Windows.MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }
        /// <summary>
        /// Converts a server BrightWall configuration and saves it as a .bwc file in a folder the
        /// user chooses. Conversion and writing failures both end in the same failure message.
        /// </summary>
        public void DownloadBrightWallConfiguration(BrightAuthor.CalveTor.BrightWallConfiguration brightWallConfiguration)
        {
            try
            {
                // Converting before the dialog opens means a mapping error is reported without the
                // folder dialog ever appearing.
                VideoWallConfiguration videoWallConfiguration = VideoWallConfigurationFromBrightWallConfiguration(brightWallConfiguration);
                System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
                // The dialog opens at the downloads folder remembered from the last time.
                folderBrowserDialog.SelectedPath = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Downloads);
                folderBrowserDialog.ShowNewFolderButton = true;
                folderBrowserDialog.Description = BrightAuthorUtils.GetLocalizedString("BrightWallConfiguration");
                // Cancelling the dialog writes nothing and shows no message.
                if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string xmlFolder = folderBrowserDialog.SelectedPath;
                    // The chosen folder is remembered before the file is written, so it is kept
                    // even if writing fails.
                    BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Downloads, xmlFolder);
                    // The file is named after the configuration plus ".bwc", for example "Lobby"
                    // becomes "Lobby.bwc" in the chosen folder.
                    xmlFolder = System.IO.Path.Combine(xmlFolder, videoWallConfiguration.Name + ".bwc");
                    // A false result is turned into an exception so the shared catch shows the
                    // failure message.
                    if (!videoWallConfiguration.WriteToXml(xmlFolder))
                    {
                        throw new System.Exception("DownloadBrightWallConfiguration: failure writing video wall configuration file");
                    }
                    // Shown only after WriteToXml returned true.
                    System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("BrightWallConfigurationDownloadComplete"));
                }
            }
            catch (Exception e)
            {
                // The message reuses the presentation failure text, filled in with the
                // configuration name.
                Trace.WriteLine("Exception in DownloadBrightWallConfiguration for brightWallConfiguration " + brightWallConfiguration.Name);
                Trace.WriteLine(e.ToString());
                System.Windows.MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("FailureDownloadingPresentation"), brightWallConfiguration.Name), "BrightAuthor", System.Windows.MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }
        /// <summary>
        /// Deletes the unused configurations among those selected, using a single service call
        /// after one confirmation, then rebuilds the presentation lists.
        /// </summary>
        public void DeleteBrightWallConfigurations(IList selectedItems)
        {
            try
            {
                List<BrightAuthor.CalveTor.BrightWallConfiguration> deleteBrightWallConfigurationList = new List<BrightAuthor.CalveTor.BrightWallConfiguration>();
                // Selected items are cast straight to the service configuration type. Any other
                // item type throws and ends in the catch below.
                foreach (BrightAuthor.CalveTor.BrightWallConfiguration brightWallConfiguration in selectedItems)
                {
                    // A configuration still used by any group or presentation is skipped with a
                    // warning. Only unused ones reach the confirmation.
                    if (brightWallConfiguration.BrightWallGroups.Count == 0 && brightWallConfiguration.BrightWallPresentations.Count == 0)
                    {
                        deleteBrightWallConfigurationList.Add(brightWallConfiguration);
                    }
                    else
                    {
                        MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("CanNotDeleteActive"),brightWallConfiguration.Name), BrightAuthorUtils.GetLocalizedString("Delete"),
                        MessageBoxButton.OK, MessageBoxImage.Warning);
                    }
                }
                if (deleteBrightWallConfigurationList.Count > 0)
                {
                    string strFiles = "";
                    // Unlike the BrightWall deletes, the plural text is localized and includes the
                    // count, so three configurations fill the "TheseItems" text with "3".
                    if (deleteBrightWallConfigurationList.Count > 1)
                    { strFiles = string.Format(BrightAuthorUtils.GetLocalizedString("TheseItems"), deleteBrightWallConfigurationList.Count.ToString()); }
                    else
                    { strFiles = deleteBrightWallConfigurationList[0].Name + "?"; }
                    if (MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("ConfirmDeleteFile"), strFiles), BrightAuthorUtils.GetLocalizedString("Delete"),
                        MessageBoxButton.YesNoCancel, MessageBoxImage.Question) == MessageBoxResult.Yes)
                    {
                        // Only the ids are sent, collected in the same order as the confirmed
                        // list.
                        List<int> deleteBrightWallConfigurationIds = new List<int>();
                        foreach (BrightAuthor.CalveTor.BrightWallConfiguration brightWallConfiguration in deleteBrightWallConfigurationList)
                        {
                            deleteBrightWallConfigurationIds.Add(brightWallConfiguration.Id);
                        }
                        // All chosen configurations are deleted in one call. A failure is reported
                        // once, and the list is refreshed either way so it shows what the server
                        // now holds.
                        if (!BSNAPIInterface.DeleteBrightWallConfigurations(deleteBrightWallConfigurationIds))
                        {
                            MessageBox.Show(BrightAuthorUtils.GetLocalizedString("FailureDeletingFiles"), BrightAuthorUtils.GetLocalizedString("Delete"), System.Windows.MessageBoxButton.OK, MessageBoxImage.Stop);
                        }
                        // Rebuilds only the lists whose display preference is on, not only the
                        // configurations list.
                        DisplayPresentations();
                    }
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in: DeleteBrightWallConfigurations");
                Trace.WriteLine(e.ToString());
                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorAccessingBrightWalls"), "BrightAuthor", System.Windows.MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }
        /// <summary>
        /// Returns the live collection held by this manager.
        /// </summary>
        public ObservableCollection<BAGroupInfo> GroupInfoList
        {
            get { return groupInfoList; }
        }
        /// <summary>
        /// Fetches the active sync lists from the service and binds them to lvPresentations while a
        /// wait dialog is shown. The finally block closes the dialog even on failure, and the
        /// exception then reaches the caller.
        /// </summary>
        private void BuildPresentationsList()
        {
            PleaseWaitDlg pleaseWaitDlg = new PleaseWaitDlg
            {
                Owner = _mainWindow
            };
            pleaseWaitDlg.Show();
            try
            {
            // The service is given a moment one day before local now, together with the signed-in
            // credentials.
            BrightAuthor.ALROVIKServices.SyncListInfo[] syncListInfo = BNMService.GetActiveSyncLists(_bnmBACredentials.BNMCredentials, System.DateTime.Now.AddDays(-1));
            // Cleared only after the service call has returned, so a call that throws leaves the
            // previous entries in place.
            _syncListInfoList.Clear();
            foreach (BrightAuthor.ALROVIKServices.SyncListInfo syncList in syncListInfo)
            {
                _syncListInfoList.Add(syncList);
            }
            // The same collection object is reused, so the list view stays bound to it while it is
            // cleared and refilled.
            _mainWindow.lvPresentations.ItemsSource = _syncListInfoList;
            }
            finally
            {
                pleaseWaitDlg.Close();
            }
        }
        /// <summary>
        /// Fetches all BrightWall presentations and binds the returned Items straight to the list
        /// view. A new source object is set on every call.
        /// </summary>
        private void BuildBrightWallPresentationsList()
        {
            PleaseWaitDlg pleaseWaitDlg = new PleaseWaitDlg
            {
                Owner = _mainWindow
            };
            pleaseWaitDlg.Show();
            try
            {
            BrightAuthor.CalveTor.PagedBrightWallPresentationList alrovikPagedBrightWallPresentationList = BSNAPIInterface.GetAllBrightWallPresentations();
            _mainWindow.lvBrightWallPresentations.ItemsSource = alrovikPagedBrightWallPresentationList.Items;
            }
            finally
            {
                pleaseWaitDlg.Close();
            }
        }
        /// <summary>
        /// Same pattern as the presentations list, for BrightWall configurations. Exceptions reach
        /// the caller after the wait dialog is closed.
        /// </summary>
        private void BuildBrightWallConfigurationsList()
        {
            PleaseWaitDlg pleaseWaitDlg = new PleaseWaitDlg
            {
                Owner = _mainWindow
            };
            pleaseWaitDlg.Show();
            try
            {
            BrightAuthor.CalveTor.PagedBrightWallConfigurationList alrovikPagedBrightWallConfigurationList = BSNAPIInterface.GetBrightWallConfigurations();
            _mainWindow.lvBrightWallConfigurations.ItemsSource = alrovikPagedBrightWallConfigurationList.Items;
            }
            finally
            {
                pleaseWaitDlg.Close();
            }
        }
        /// <summary>
        /// Each expansion fetches the list again from the server. Exceptions are not caught in
        /// these three handlers, so they reach whoever raised the event.
        /// </summary>
        public void presentationsExpanded()
        {
            BuildPresentationsList();
        }
        public void brightWallPresentationsExpanded()
        {
            BuildBrightWallPresentationsList();
        }
        public void brightWallConfigurationsExpanded()
        {
            BuildBrightWallConfigurationsList();
        }
        /// <summary>
        /// Each of the three presentation lists is built only when its user preference is on, and
        /// its expander is opened or closed to match. An exception at any step skips the rest,
        /// including the resize, and shows one error message.
        /// </summary>
        public void DisplayPresentations()
        {
            try
            {
                if (UserPreferences.DisplayPresentations)
                {
                    BuildPresentationsList();
                    _mainWindow.presentationsExpander.IsExpanded = true;
                }
                else
                {
                    _mainWindow.presentationsExpander.IsExpanded = false;
                }
                if (UserPreferences.DisplayBrightWallPresentations)
                {
                    BuildBrightWallPresentationsList();
                    _mainWindow.brightWallPresentationsExpander.IsExpanded = true;
                }
                else
                {
                    _mainWindow.brightWallPresentationsExpander.IsExpanded = false;
                }
                if (UserPreferences.DisplayBrightWallConfigurations)
                {
                    BuildBrightWallConfigurationsList();
                    _mainWindow.brightWallConfigurationsExpander.IsExpanded = true;
                }
                else
                {
                    _mainWindow.brightWallConfigurationsExpander.IsExpanded = false;
                }
                // The panel is resized from the expander states just set, passed in the order
                // presentations, BrightWall presentations, BrightWall configurations.
                _mainWindow.ResizePresentationsPanelVertically(_mainWindow.presentationsExpander.IsExpanded, _mainWindow.brightWallPresentationsExpander.IsExpanded, _mainWindow.brightWallConfigurationsExpander.IsExpanded);
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in: DisplayPresentations");
                Trace.WriteLine(e.ToString());
                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorAccessingBrightWalls"), "BrightAuthor", System.Windows.MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }
        /// <summary>
        /// Runs each time a header loads, but only the first header to load for a list sets its
        /// default sort. That sort is descending on the given field.
        /// </summary>
        private void gvcLoaded(GridViewColumnHeader gvch, ListView lv, SortData sortData, string field)
        {
            // Once a sort column exists, later header loads leave the current sort as it is.
            if (sortData.SortColumn != null)
            { return; }
            ListSortDirection direction = ListSortDirection.Descending;
            sortData.SortColumn = gvch;
            sortData.SortAdorner = new SortAdorner(sortData.SortColumn, direction);
            // The arrow is drawn on the header's adorner layer, which is where lv_SortClick later
            // removes it.
            AdornerLayer.GetAdornerLayer(sortData.SortColumn).Add(sortData.SortAdorner);
            _ = (ListCollectionView)CollectionViewSource.GetDefaultView(lv.ItemsSource);
            // The field name becomes a sort description on the list's items, so "SyncListName"
            // sorts the presentations by that property.
            lv.Items.SortDescriptions.Add(new SortDescription(field, direction));
        }
        /// <summary>
        /// Moves the sort arrow to the clicked header and works out the new direction, but does not
        /// add the actual sort itself; each caller adds it for its own columns. The direction is
        /// ascending unless the same header is clicked while it is ascending. For example, clicks
        /// on Name give ascending, then descending, then ascending again, and a click on a
        /// different header after that starts at ascending.
        /// </summary>
        private ListSortDirection lv_SortClick(GridViewColumnHeader gvch, ListView lv, SortData sortData)
        {
            // Getting the rest of the information requires the sender.
            GridViewColumnHeader column = gvch;
            // If sorting a column, remove adorner from last sorted column.
            if (sortData.SortColumn != null)
            {
                // Remove arrow from last column sorted.
                AdornerLayer.GetAdornerLayer(sortData.SortColumn).Remove(sortData.SortAdorner);
                // Earlier sort descriptions are dropped so the new column is the only sort key.
                lv.Items.SortDescriptions.Clear();
            }
            // Default sort direction.
            ListSortDirection direction = ListSortDirection.Ascending;
            // First see if we are sorting on the same column again and reverse.
            if ((sortData.SortColumn == column) && (sortData.SortAdorner.Direction == direction))
            {
                direction = ListSortDirection.Descending;
            }
            // Set up sort for new.
            sortData.SortColumn = column;
            // The new adorner carries the chosen direction, and the next click reads it back
            // through SortAdorner.Direction.
            sortData.SortAdorner = new SortAdorner(sortData.SortColumn, direction);
            AdornerLayer.GetAdornerLayer(sortData.SortColumn).Add(sortData.SortAdorner);
            _ = (ListCollectionView)CollectionViewSource.GetDefaultView(lv.ItemsSource);
            return direction;
        }
        /// <summary>
        /// Presentations start sorted by SyncListName, descending.
        /// </summary>
        public void lvPresentations_gvcLoaded(object sender, RoutedEventArgs e)
        {
            gvcLoaded(sender as GridViewColumnHeader, _mainWindow.lvPresentations, _currentPresentationsSortData, "SyncListName");
        }
        public void lvPresentations_SortClick(object sender, RoutedEventArgs e)
        {
            // Getting the rest of the information requires the sender.
            GridViewColumnHeader column = sender as GridViewColumnHeader;
            ListSortDirection direction = lv_SortClick(column, _mainWindow.lvPresentations, _currentPresentationsSortData);
            // The default view is fetched here so the Date case below can give it a custom
            // comparer.
            ListCollectionView lcv = (ListCollectionView)CollectionViewSource.GetDefaultView(_mainWindow.lvPresentations.ItemsSource);
            // Date uses a custom comparer on the view, while the name columns use sort
            // descriptions. A tag not listed here leaves the list unsorted apart from the header
            // arrow.
            switch (column.Tag as string)
            {
                case "SyncListUnpublished":
                case "SyncListName":
                    {
                        // The header's Tag doubles as the property name to sort on, so a Tag has
                        // to match a property of the bound items.
                        _mainWindow.lvPresentations.Items.SortDescriptions.Add(new SortDescription(column.Tag as string, direction));
                        break;
                    }
                case "Date":
                    {
                        // Dates are ordered by SortByPresentationsDate in the chosen direction,
                        // not by a sort description.
                        lcv.CustomSort = new SortByPresentationsDate(direction);
                        break;
                    }
            }
        }
        /// <summary>
        /// Shows a wait dialog, clears the feed list, fetches the live text feeds with the shared
        /// credentials, refills the list and binds it to lvALROVIKDataFeeds. With no try or
        /// finally, an exception from the service call propagates before the dialog is closed.
        /// </summary>
        public void DisplayDataFeed()
        {
            PleaseWaitDlg pleaseWaitDlg = new PleaseWaitDlg
            {
                Owner = _mainWindow
            };
            pleaseWaitDlg.Show();
            _dataFeedList.Clear();
            BrightAuthor.ALROVIKServices.LiveTextFeed[] dataFeedInfo = BNMService.GetLiveTextFeeds(_bnmBACredentials.BNMCredentials);
            // A null reply from the service is treated as no feeds. The list was cleared
            // beforehand, so old feeds never stay on screen.
            if (dataFeedInfo != null)
            {
                foreach (BrightAuthor.ALROVIKServices.LiveTextFeed dataFeed in dataFeedInfo)
                {
                    _dataFeedList.Add(dataFeed);
                }
            }
            // The same collection object is bound on every call, so the view shows it as it is
            // refilled.
            _mainWindow.lvALROVIKDataFeeds.ItemsSource = _dataFeedList;
            pleaseWaitDlg.Close();
        }
    }
}
