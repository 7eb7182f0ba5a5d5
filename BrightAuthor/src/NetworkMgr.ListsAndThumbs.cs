/*
 * Fills and manages the network-side list views for data feeds, HTML sites, dynamic playlists,
 * library content, unit groups and wall groups. Each Display or Build method fetches records from
 * BNMService or BSNAPIInterface, wraps them in view-model objects in a shared collection field,
 * and assigns that collection as a list's ItemsSource; the Delete methods drop in-use items, ask
 * for confirmation, delete through the service and then call the matching Display method again.
 * The sort handlers share one pattern: the shared lv_SortClick helper returns the direction, and
 * the column's Tag string picks a comparer or a property sort. Library thumbnails are fetched
 * through the _thumbsToCreate queue, where each finished or failed download removes the head and
 * starts the next one. Decoded thumbnails are kept in _allThumbsFromDB by file name for later
 * builds.
 */
using BrightAuthor.ALROVIKServices;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace BrightAuthor
{
    public partial class NetworkMgr
    {
        #region Data Feed Methods

        /// <summary>
        /// Passes the header to the shared gvcLoaded helper together with the data feed list, its
        /// sort state and "Name" as the column key.
        /// </summary>
        public void lvDataFeed_gvcLoaded(object sender)
        {
            GridViewColumnHeader gvcHeading = sender as GridViewColumnHeader;
            gvcLoaded(gvcHeading, _mainWindow.lvALROVIKDataFeeds, _currentDataFeedsSortData, "Name");
        }

        /// <summary>
        /// The shared lv_SortClick helper works out the direction from the stored sort state; this
        /// method then applies a comparer or a property sort that depends on the header Tag. A Tag
        /// matching none of the three strings gets no sort applied here.
        /// </summary>
        public void lvDataFeed_SortClick(object sender)
        {
            GridViewColumnHeader headerClicked = sender as GridViewColumnHeader;
            ListSortDirection direction = lv_SortClick(headerClicked, _mainWindow.lvALROVIKDataFeeds, _currentDataFeedsSortData);
            ListCollectionView sortedData = (ListCollectionView)CollectionViewSource.GetDefaultView(_mainWindow.lvALROVIKDataFeeds.ItemsSource);

            // Setting CustomSort on the ListCollectionView clears any SortDescriptions on that
            // view, so a custom comparer replaces an earlier sort by name.
            if (headerClicked.Tag as string == "Used")
            {
                sortedData.CustomSort = new SortByUsed(direction);
            }
            else if (headerClicked.Tag as string == "Name")
            {
                // Name is the only column sorted through a plain property SortDescription; the
                // other columns need comparers to order their values.
                _mainWindow.lvALROVIKDataFeeds.Items.SortDescriptions.Add(new SortDescription(headerClicked.Tag as string, direction));
            }
            else if (headerClicked.Tag as string == "LastModifiedDate")
            {
                sortedData.CustomSort = new SortByDate(direction);
            }
        }

        /// <summary>
        /// Feeds with one or more presentations are counted as in use and get their own warning
        /// instead of being deleted. Only the remaining feeds go through a single confirmation and
        /// are then deleted one by one.
        /// </summary>
        public void DeleteDataFeed(IList selectedItems)
        {
            List<LiveTextFeed> selectedDataFeeds = new List<LiveTextFeed>();

            // The foreach casts every selected item to LiveTextFeed, so the list must hold only
            // LiveTextFeed objects or the cast throws.
            foreach (LiveTextFeed liveDataFeed in selectedItems)
            {
                if (liveDataFeed.Presentations.Length == 0)
                {
                    selectedDataFeeds.Add(liveDataFeed);
                }
                else
                {
                    MessageBox.Show(String.Format(BrightAuthorUtils.GetLocalizedString("CanNotDeleteActive"), liveDataFeed.Name),
                                    BrightAuthorUtils.GetLocalizedString("Delete"),
                                    MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }

            // When every selected feed is in use, nothing is confirmed or deleted and the list is
            // not refreshed.
            if (selectedDataFeeds.Count > 0)
            {
                string type = "";
                // For example, three deletable feeds insert "3" into the TheseItems text, while
                // one feed named Weather produces "Weather?" inside the ConfirmDeleteFile prompt.
                if (selectedDataFeeds.Count > 1)
                {
                    type = String.Format(BrightAuthorUtils.GetLocalizedString("TheseItems"), selectedDataFeeds.Count.ToString());
                }
                else
                {
                    type = selectedDataFeeds[0].Name + "?";
                }

                // Only Yes goes on to delete; No and Cancel both leave the feeds as they are.
                if (MessageBox.Show(String.Format(BrightAuthorUtils.GetLocalizedString("ConfirmDeleteFile"), type), BrightAuthorUtils.GetLocalizedString("Delete"), MessageBoxButton.YesNoCancel, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {

                    // Deletion stops at the first feed the service reports as failed, so the feeds
                    // after it are not attempted, although the list is still refreshed below.
                    foreach (LiveTextFeed liveDataFeed in selectedDataFeeds)
                    {
                        bool success = BNMService.DeleteLiveTextFeed(_bnmBACredentials.BNMCredentials, liveDataFeed.Id);

                        if (!success)
                        {
                            type = String.Format(BrightAuthorUtils.GetLocalizedString("FailureDeletingLiveDataFeed"), liveDataFeed.Name);
                            MessageBox.Show(type, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Warning);
                            break;
                        }
                    }

                    // Reloads the list from the server, so feeds that were deleted before a
                    // failure disappear and the rest stay.
                    DisplayDataFeed();
                }
            }
        }

        /// <summary>
        /// Asks for a save location, remembers its folder for next time, then downloads the feed's
        /// FilePath to that file and reports success or the server error.
        /// </summary>
        public void DownloadDataFeed(LiveTextFeed liveDataFeed)
	    {
		    var saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog.Filter = "Live Data Feed Files (*.xml)|*.xml|All files (*.*)|*.*";
		    saveFileDialog.FileName = liveDataFeed.Name;
		    saveFileDialog.InitialDirectory = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.LiveDataFeed);

		    if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
		    {
			    BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.LiveDataFeed, Path.GetDirectoryName(saveFileDialog.FileName));

			    string destinationFilePath = saveFileDialog.FileName;
			    string sourceFilePath = liveDataFeed.FilePath;

			    // HTTPGet writes the response to destinationFilePath; any status other than 200
			    // counts as a failure and is both traced and shown to the user.
			    var alrovikFile = new HTTPGet();
			    alrovikFile.RequestToFile(sourceFilePath, destinationFilePath);

				if (alrovikFile.StatusCode != 200)
				{
					Trace.WriteLine("DownloadDataFeed: Error downloading file " + sourceFilePath + ". Server response was " + alrovikFile.ErrorMessage);
					
					MessageBox.Show(String.Format(BrightAuthorUtils.GetLocalizedString("ErrorDownloadingFeed"), liveDataFeed.Name, alrovikFile.ErrorMessage), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
					return;
				}

				MessageBox.Show(BrightAuthorUtils.GetLocalizedString("FeedDownloadSuccess"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Information);
			}
	    }

        #endregion

        #region HTML Site Methods

        /// <summary>
        /// Shows a wait dialog while it rebuilds _htmlSites from the server's web pages and rebinds
        /// lvHTMLSite. A null result from GetWebPages leaves the list empty.
        /// </summary>
        public void DisplayHTMLSites()
        {
            PleaseWaitDlg pleaseWaitDlg = new PleaseWaitDlg();
            pleaseWaitDlg.Owner = _mainWindow;
            pleaseWaitDlg.Show();

            // The shared collection is emptied before the request, so the list shows nothing until
            // the new data is added.
            _htmlSites.Clear();
            WebPage[] webPages = BNMService.GetWebPages(_bnmBACredentials.BNMCredentials);

            if (webPages != null)
            {
                foreach (WebPage htmlSite in webPages)
                {
                    WebPage webPage = htmlSite;

                    BAHTMLSite bah = new BAHTMLSite();
                    bah.Id = webPage.Id;
                    // A site counts as used when its Presentations array is non-null and
                    // non-empty; DeleteHTMLSite relies on this flag to refuse deletion.
                    bah.Used = webPage.Presentations != null && webPage.Presentations.Length > 0;
                    bah.Name = webPage.Name;
                    bah.LastModifiedDate = webPage.LastModifiedDate;
                    // The list is always created, so a page with a null Presentations array ends
                    // up with an empty list rather than null.
                    bah.Presentations = new List<SyncListInfo>();

                    if (webPage.Presentations != null)
                    {
                        foreach (SyncListInfo sli in webPage.Presentations)
                        {
                            bah.Presentations.Add(sli);
                        }
                    }

                    _htmlSites.Add(bah);
                }
            }

            // The same collection object is assigned again each time; its contents were replaced
            // above.
            _mainWindow.lvHTMLSite.ItemsSource = _htmlSites;

            pleaseWaitDlg.Close();
        }

        public void lvHTMLSite_gvcLoaded(object sender)
        {
            GridViewColumnHeader gvcHeading = sender as GridViewColumnHeader;
            gvcLoaded(gvcHeading, _mainWindow.lvHTMLSite, _currentHTMLSitesSortData, "Name");
        }

        public void lvHTMLSite_SortClick(object sender)
        {
            GridViewColumnHeader headerClicked = sender as GridViewColumnHeader;
            ListSortDirection direction = lv_SortClick(headerClicked, _mainWindow.lvHTMLSite, _currentHTMLSitesSortData);
            ListCollectionView sortedData = (ListCollectionView)CollectionViewSource.GetDefaultView(_mainWindow.lvHTMLSite.ItemsSource);

            if (headerClicked.Tag as string == "Used")
            {
                sortedData.CustomSort = new SortByUsed(direction);
            }
            else if (headerClicked.Tag as string == "Name")
            {
                _mainWindow.lvHTMLSite.Items.SortDescriptions.Add(new SortDescription(headerClicked.Tag as string, direction));
            }
            else if (headerClicked.Tag as string == "LastModifiedDate")
            {
                sortedData.CustomSort = new SortByDate(direction);
            }
        }

        /// <summary>
        /// Works like DeleteDataFeed, except that it checks the precomputed Used flag and does not
        /// inspect the result of each delete call.
        /// </summary>
        public void DeleteHTMLSite(IList selectedItems)
        {
            List<BAHTMLSite> selectedHTMLSites = new List<BAHTMLSite>();

            foreach (BAHTMLSite htmlSite in selectedItems)
            {
                if (!htmlSite.Used)
                {
                    selectedHTMLSites.Add(htmlSite);
                }
                else
                {
                    MessageBox.Show(String.Format(BrightAuthorUtils.GetLocalizedString("CanNotDeleteActive"), htmlSite.Name), 
                                    BrightAuthorUtils.GetLocalizedString("Delete"), 
                                    MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }

            if (selectedHTMLSites.Count > 0)
            {
                string type = "";
                if (selectedHTMLSites.Count > 1)
                {
                    type = String.Format(BrightAuthorUtils.GetLocalizedString("TheseItems"), selectedHTMLSites.Count.ToString());
                }
                else
                {
                    type = selectedHTMLSites[0].Name + "?";
                }

                if (MessageBox.Show(String.Format(BrightAuthorUtils.GetLocalizedString("ConfirmDeleteFile"), type), BrightAuthorUtils.GetLocalizedString("Delete"), MessageBoxButton.YesNoCancel, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    foreach (BAHTMLSite htmlSite in selectedHTMLSites)
                    {
                        // Every confirmed site is sent to the service; the refresh that follows
                        // reloads the list whatever the outcome of each call.
                        BNMService.DeleteWebPage(_bnmBACredentials.BNMCredentials, htmlSite.Id);
                    }

                    DisplayHTMLSites();
                }
            }
        }

        #endregion

        #region Dynamic Playlist Methods

        /// <summary>
        /// Shows a wait dialog, loads dynamic playlists with all three boolean flags set to true,
        /// and wraps each one in a DynamicPlaylistInfo bound to lvDynamicPlaylist.
        /// </summary>
        public void DisplayDynamicPlaylist()
        {
            PleaseWaitDlg pleaseWaitDlg = new PleaseWaitDlg();
            pleaseWaitDlg.Owner = _mainWindow;
            pleaseWaitDlg.Show();

            ALROVIKServices.DynamicPlaylist[] dynamicPlaylists = BNMService.GetDynamicPlaylists2(_bnmBACredentials.BNMCredentials, true, true, true);

            _dynamicPlaylistInfoList.Clear();
            if (dynamicPlaylists != null)
            {
                foreach (ALROVIKServices.DynamicPlaylist dynamicPlaylist in dynamicPlaylists)
                {
                    DynamicPlaylistInfo dynamicPlaylistInfo = new DynamicPlaylistInfo();
                    dynamicPlaylistInfo.DynamicPlaylist = dynamicPlaylist;
                    // The used flag comes from SyncListsUsingContent being non-empty, so that
                    // array must be non-null for every playlist the service returns.
                    dynamicPlaylistInfo.DynamicPlaylistUsed = dynamicPlaylist.SyncListsUsingContent.Length > 0;
                    dynamicPlaylistInfo.SyncListsUsingContent = dynamicPlaylist.SyncListsUsingContent;
                    _dynamicPlaylistInfoList.Add(dynamicPlaylistInfo);
                }
            }

            _mainWindow.lvDynamicPlaylist.ItemsSource = _dynamicPlaylistInfoList;

            pleaseWaitDlg.Close();
        }

        /// <summary>
        /// Uses "DynamicPlaylist.Name" as the default key because the list items wrap the service
        /// object, so columns bind through a nested property path.
        /// </summary>
        public void lvDynamicPlaylist_gvcLoaded(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader gvcHeading = sender as GridViewColumnHeader;
            gvcLoaded(gvcHeading, _mainWindow.lvDynamicPlaylist, _currentDynamicPlaylistsSortData, "DynamicPlaylist.Name");
        }

        /// <summary>
        /// The Tags here are nested paths, so "DynamicPlaylist.Name" gets a property sort, while
        /// "Used" and "DynamicPlaylist.LastModifiedDate" get comparers.
        /// </summary>
        public void lvDynamicPlaylist_SortClick(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader headerClicked = sender as GridViewColumnHeader;
            ListSortDirection direction = lv_SortClick(headerClicked, _mainWindow.lvDynamicPlaylist, _currentDynamicPlaylistsSortData);
            ListCollectionView sortedData = (ListCollectionView)CollectionViewSource.GetDefaultView(_mainWindow.lvDynamicPlaylist.ItemsSource);

            if (headerClicked.Tag as string == "Used")
            {
                sortedData.CustomSort = new SortByUsed(direction);
            }
            else if (headerClicked.Tag as string == "DynamicPlaylist.Name")
            {
                _mainWindow.lvDynamicPlaylist.Items.SortDescriptions.Add(new SortDescription(headerClicked.Tag as string, direction));
            }
            else if (headerClicked.Tag as string == "DynamicPlaylist.LastModifiedDate")
            {
                sortedData.CustomSort = new SortByDate(direction);
            }
        }

        /// <summary>
        /// Works like the other Delete methods, using DynamicPlaylistUsed to decide which playlists
        /// may be deleted.
        /// </summary>
        public void DeleteDynamicPlaylist(IList selectedItems)
        {
            List<DynamicPlaylistInfo> selectedDynamicPlaylists = new List<DynamicPlaylistInfo>();

            foreach (DynamicPlaylistInfo dynamicPlaylist in selectedItems)
            {
                if (!dynamicPlaylist.DynamicPlaylistUsed)
                {
                    selectedDynamicPlaylists.Add(dynamicPlaylist);
                }
                else
                {
                    MessageBox.Show(String.Format(BrightAuthorUtils.GetLocalizedString("CanNotDeleteActive"), dynamicPlaylist.DynamicPlaylist.Name), 
                                    BrightAuthorUtils.GetLocalizedString("Delete"),
                                    MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }

            if (selectedDynamicPlaylists.Count > 0)
            {
                string type = "";
                if (selectedDynamicPlaylists.Count > 1)
                {
                    type = String.Format(BrightAuthorUtils.GetLocalizedString("TheseItems"), selectedDynamicPlaylists.Count.ToString());
                }
                else
                {
                    type = selectedDynamicPlaylists[0].DynamicPlaylist.Name + "?";
                }

                if (MessageBox.Show(String.Format(BrightAuthorUtils.GetLocalizedString("ConfirmDeleteFile"), type), BrightAuthorUtils.GetLocalizedString("Delete"), MessageBoxButton.YesNoCancel, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {

                    foreach (DynamicPlaylistInfo dynamicPlaylistInfo in selectedDynamicPlaylists)
                    {
                        // The whole service playlist object is passed, rather than an id, and the
                        // credentials come from the BNMCredentials member instead of
                        // _bnmBACredentials.
                        BNMService.DeleteDynamicPlaylist(BNMCredentials, dynamicPlaylistInfo.DynamicPlaylist);
                    }


                    DisplayDynamicPlaylist();
                }
            }
        }

        #endregion

        #region Content View Methods

        /// <summary>
        /// Turns server content records into library view items and skips any file that is not
        /// video, image or audio, so those files never appear in the list. Items left without a
        /// thumbnail are appended once to _thumbsToCreate for the download chain.
        /// </summary>
        public ObservableCollection<BSNAPIContentData> GetALROVIKContentThumbs(List<CalveTor.Content> contentList)
        {
            ObservableCollection<BSNAPIContentData> newContentDataList = new ObservableCollection<BSNAPIContentData>();

            foreach (CalveTor.Content alrovikAPIContent in contentList)
            {
                string name = alrovikAPIContent.FileName;
                if (!BrightAuthorUtils.IsVideoFile(name) && !BrightAuthorUtils.IsImageFile(name) && !BrightAuthorUtils.IsAudioFile(name))
                {
                    continue;
                }

                BSNAPIContentData contentData = BuildContentData(alrovikAPIContent);

                newContentDataList.Add(contentData);

                // A null thumbnail here means BuildContentData found no local or cached image and
                // the item has a thumb path to download. Items without a thumb path already got a
                // placeholder icon.
                if (contentData.Thumbnail == null)
                {
                    if (!_thumbsToCreate.Contains(contentData))
                    {
                        _thumbsToCreate.Add(contentData);
                    }
                }
            }

            return newContentDataList;
        }

        /// <summary>
        /// Finds a thumbnail by checking local files first and the decoded-thumb cache second,
        /// derives the usage flags and name lists, and builds the view item.
        /// </summary>
        private BSNAPIContentData BuildContentData(CalveTor.Content alrovikAPIContent)
        {
            ImageSource thumb = null;
            string name = alrovikAPIContent.FileName;
            long fileSize = alrovikAPIContent.FileSize;

            // The keys returned by ThumbMgr are treated as local file paths; a thumb is used only
            // when that file still exists and matches the server copy in both size and
            // modification time.
            foreach (KeyValuePair<string, ImageSource> kvp in ThumbMgr.GetThumbsForFile(name))
            {
                string key = kvp.Key;

                if (File.Exists(key))
                {
                    FileInfo fi = new FileInfo(key);

                    if (fi.Length == fileSize)
                    {
                        // The local write time is converted to UTC and compared with the server's
                        // date, with a 2000 ms tolerance. For example, a difference of 1400 ms
                        // accepts the thumb and ends the search, while 2500 ms rejects it and the
                        // loop tries the next candidate.
                        if (Math.Abs((alrovikAPIContent.FileLastModifiedDate - TimeZoneInfo.ConvertTimeToUtc(fi.LastWriteTime)).TotalMilliseconds) > 2000)
                        {
                            thumb = null;
                        }
                        else
                        {
                            thumb = kvp.Value;
                            break;
                        }
                    }
                }
            }

            // The name-keyed cache fills in only when no file-based match was found; SaveThumbData
            // adds to it after downloads.
            if (thumb == null && _allThumbsFromDB.ContainsKey(name))
            {
                thumb = _allThumbsFromDB[name];
            }

            // Being referenced by a presentation, a dynamic playlist or a live media feed marks
            // the file as used, but only presentation and playlist names are copied out below.
            bool fileUsed = alrovikAPIContent.Presentations.Count > 0 || alrovikAPIContent.DynamicPlaylists.Count > 0 || alrovikAPIContent.LiveMediaFeeds.Count > 0;
            bool tagsPresent = alrovikAPIContent.Tags.Count > 0;

            int index = 0;

            // Both arrays are sized from the collection counts and filled in order, so their
            // lengths match those counts exactly.
            string[] syncListsUsingContent = new string[alrovikAPIContent.Presentations.Count];

            foreach (CalveTor.PresentationInfo presentationInfo in alrovikAPIContent.Presentations)
            {
                syncListsUsingContent[index++] = presentationInfo.Name;
            }

            index = 0;
            string[] dynamicPlaylistsUsingContent = new string[alrovikAPIContent.DynamicPlaylists.Count];

            foreach (CalveTor.DynamicPlaylistInfo dynamicPlaylistInfo in alrovikAPIContent.DynamicPlaylists)
            {
                dynamicPlaylistsUsingContent[index++] = dynamicPlaylistInfo.Name;
            }

            // Real thumbnails are stretched Uniform; SetPlaceholderThumb switches this to None
            // when it puts in an icon.
            BSNAPIContentData contentData = new BSNAPIContentData()
            {
                Name = name,
                ItemLabel = name,
                Thumbnail = thumb,
                FileUsed = fileUsed,
                TagPresent = tagsPresent,
                SyncListsUsingContentField = syncListsUsingContent,
                DynamicPlaylistsUsingContentField = dynamicPlaylistsUsingContent,
                Content = alrovikAPIContent,
                ThumbnailStretchMode = "Uniform"
            };

            // A placeholder is set only when the item has no thumbnail and no server thumb path.
            // Items that do have a thumb path keep a null thumbnail, which queues them for
            // download in GetALROVIKContentThumbs.
            if (thumb == null)
            {
                if (alrovikAPIContent.ThumbPath == null || alrovikAPIContent.ThumbPath == string.Empty)
                {
                    SetPlaceholderThumb(contentData);
                }
            }

            return contentData;
        }

        /// <summary>
        /// Clears the content list and the thumbnail queue, reloads all content from
        /// BSNAPIInterface, binds the result to both the list view and the list box, and then
        /// starts the thumbnail chain with the first queued item.
        /// </summary>
        public void DisplayLibrary()
        {
            PleaseWaitDlg pleaseWaitDlg = new PleaseWaitDlg();
            pleaseWaitDlg.Owner = _mainWindow;
            pleaseWaitDlg.Show();

            _contentDataList.Clear();
            // The queue is emptied before rebuilding so that items from an earlier load are not
            // downloaded into objects that are no longer shown.
            _thumbsToCreate.Clear();

            List<CalveTor.Content> contentList = BSNAPIInterface.GetContent();
            // The field is replaced by a new collection, which is why both controls are bound
            // again on the next lines.
            _contentDataList = GetALROVIKContentThumbs(contentList);
            _mainWindow.lvNetworkLibrary.ItemsSource = _contentDataList;
            _mainWindow.lbNetworkLibrary.ItemsSource = _contentDataList;

            // Only the head is started here; each finished download pulls the next item itself
            // through SaveThumbData.
            if (_thumbsToCreate.Count > 0)
            {
                GetThumbData(_thumbsToCreate[0]);
            }

            pleaseWaitDlg.Close();
        }

        /// <summary>
        /// Refetches one content record and replaces the matching item in _contentDataList, found
        /// by Content.Id. Nothing changes when the server does not return exactly one record or the
        /// id is not in the list.
        /// </summary>
        public void UpdateContentDataItem(int contentId)
        {
            List<CalveTor.Content> contentList = BSNAPIInterface.GetSpecifiedContent(new List<int>() { contentId });

            if (contentList.Count == 1)
            {
                CalveTor.Content fullContent = contentList[0];
                BSNAPIContentData newContentData = BuildContentData(fullContent);

                int index = -1;
                int count = 0;

                // A linear scan that stops at the first match; for example, a match at the third
                // item leaves index set to 2.
                foreach (BSNAPIContentData contentData in _contentDataList)
                {
                    if (contentData.Content.Id == newContentData.Content.Id)
                    {
                        index = count;
                        break;
                    }

                    count++;
                }

                if (index >= 0)
                {
                    // Assigning through the index replaces the item in place, so bound views
                    // refresh that row. The new item is not added to _thumbsToCreate, so it shows
                    // only a thumbnail that is found locally or in the cache.
                    _contentDataList[index] = newContentData;
                }
            }
        }

        public void lvNetworkLibrary_gvcLoaded(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader gvcHeading = sender as GridViewColumnHeader;
            gvcLoaded(gvcHeading, _mainWindow.lvNetworkLibrary, _currentLibrarySortData, "Name");
        }

        /// <summary>
        /// Uses the same pattern as the other sort handlers, with extra comparers for the Type,
        /// Date and Size columns of the library.
        /// </summary>
        public void lvNetworkLibrary_SortClick(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader headerClicked = sender as GridViewColumnHeader;
            ListSortDirection direction = lv_SortClick(headerClicked, _mainWindow.lvNetworkLibrary, _currentLibrarySortData);
            ListCollectionView sortedData = (ListCollectionView)CollectionViewSource.GetDefaultView(_mainWindow.lvNetworkLibrary.ItemsSource);

            if (headerClicked.Tag as string == "Used")
            {
                sortedData.CustomSort = new SortByUsed(direction);
            }
            else if (headerClicked.Tag as string == "Name")
            {
                _mainWindow.lvNetworkLibrary.Items.SortDescriptions.Add(new SortDescription(headerClicked.Tag as string, direction));
            }
            else if (headerClicked.Tag as string == "Type")
            {
                sortedData.CustomSort = new SortByType(direction);
            }
            else if (headerClicked.Tag as string == "Date")
            {
                sortedData.CustomSort = new SortByDate(direction);
            }
            else if (headerClicked.Tag as string == "Size")
            {
                sortedData.CustomSort = new SortBySize(direction);
            }
        }
        #endregion

        #region Thumb Methods
        public void GetThumbData(BSNAPIContentData contentData)
        {
            // A null ThumbPath is not equal to string.Empty, so it takes the download path. In
            // that case new Uri throws inside DownloadThumbData, the exception is caught and
            // traced, and the item is passed on without data.
            if (contentData.Content.ThumbPath != string.Empty)
            {
                // Starts an asynchronous request; the chain continues from ResponseCallback or
                // from the catch in DownloadThumbData.
                DownloadThumbData(contentData);
            }
            else
            {
                // An item with an empty thumb path is dropped from the queue without a request,
                // and the next item is started by a recursive call.
                _thumbsToCreate.Remove(contentData);

                if (_thumbsToCreate.Count > 0)
                {
                    GetThumbData(_thumbsToCreate[0]);
                }
            }
        }


        /// <summary>
        /// Starts an asynchronous GET for the thumbnail URL and carries the item and the request to
        /// the callback in a RequestState. Failures while starting go straight to SaveThumbData
        /// with null so the queue still advances.
        /// </summary>
        private void DownloadThumbData(BSNAPIContentData contentData)
        {
            try
            {
                //Beginning to load content thumb
                var thumbPath = contentData.Content.ThumbPath;
                HttpWebRequest req = (HttpWebRequest)HttpWebRequest.Create(new Uri(thumbPath));
                RequestState rs = new RequestState();
                rs.ContentData = contentData;
                rs.WebRequest = req;

                // The callback runs when the response arrives, usually on a worker thread rather
                // than the UI thread.
                req.BeginGetResponse(new AsyncCallback(ResponseCallback), rs);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in DownloadThumbData - file " + contentData.Content.FileName);
                Trace.WriteLine(ex.ToString());
                SaveThumbData(null, contentData);
            }
        }

        /// <summary>
        /// Ends the request, reads the whole response body into a byte array and passes it on to
        /// SaveThumbData.
        /// </summary>
        void ResponseCallback(IAsyncResult asynchronousResult)
        {
            byte[] data = null;

            try
            {
                RequestState rs = (RequestState)asynchronousResult.AsyncState;
                BSNAPIContentData currentContentData = rs.ContentData;

                HttpWebRequest request = rs.WebRequest;
                HttpWebResponse webResponse = (HttpWebResponse)request.EndGetResponse(asynchronousResult);
                Stream resStream = webResponse.GetResponseStream();

                // The body is copied in 8192-byte chunks until Read returns 0, so responses of any
                // length are gathered in the MemoryStream.
                byte[] buf = new byte[8192];

                using (MemoryStream ms = new MemoryStream())
                {
                    int count = 0;

                    do
                    {
                        count = resStream.Read(buf, 0, buf.Length);

                        if (count != 0)
                        {
                            ms.Write(buf, 0, count);
                        }
                    } while (count > 0);

                    // The stream is rewound and copied into an array of exactly ms.Length bytes,
                    // so the decoder receives no trailing unused buffer space.
                    ms.Seek(0, SeekOrigin.Begin);
                    data = new byte[ms.Length];
                    count = ms.Read(data, 0, (int)ms.Length);
                }

                // SaveThumbData gets the data only when the whole response was read without
                // throwing. Any exception before this point is traced, and the item is then passed
                // on without data so that the rest of the queue still proceeds.
                SaveThumbData(data, currentContentData);
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in ResponseCallback");
                Trace.WriteLine(ex.ToString());
                SaveThumbData(null, ((RequestState)asynchronousResult.AsyncState).ContentData);
            }
        }

        /// <summary>
        /// Chooses the video, audio or image icon from the file name's type and switches to
        /// unstretched drawing so the icon keeps its natural size.
        /// </summary>
        private void SetPlaceholderThumb(BSNAPIContentData contentData)
        {
            if (BrightAuthorUtils.IsVideoFile(contentData.Name))
            {
                contentData.Thumbnail = _videoThumbnailImage.Source;
            }
            else if (BrightAuthorUtils.IsAudioFile(contentData.Name))
            {
                contentData.Thumbnail = _audioThumbnailImage.Source;
            }
            else if (BrightAuthorUtils.IsImageFile(contentData.Name))
            {
                contentData.Thumbnail = _imageThumbnailImage.Source;
            }

			contentData.ThumbnailStretchMode = "None";
		}

        /// <summary>
        /// Decodes the downloaded bytes as a JPEG into the item's thumbnail and caches it by name,
        /// then removes the item from the queue and starts the next. A null array or a failed
        /// decode leaves the thumbnail unchanged, but the queue still advances.
        /// </summary>
        private void SaveThumbData(byte[] thumbData, BSNAPIContentData contentData)
        {
            if (thumbData != null)
            {
                try
                {
                    // Only JPEG data decodes here; any other format throws, the exception is
                    // traced, and the item keeps a null thumbnail.
                    JpegBitmapDecoder decoder = new JpegBitmapDecoder(
                        new MemoryStream(thumbData),
                        BitmapCreateOptions.PreservePixelFormat,
                        BitmapCacheOption.Default);

                    BitmapSource bitmapSource = decoder.Frames[0];
                    // Freezing makes the bitmap usable from the UI thread even though this method
                    // is reached from the download callback's thread.
                    bitmapSource.Freeze();
                    contentData.Thumbnail = bitmapSource;

                    // The first thumbnail stored for a name is kept; later downloads under the
                    // same name update the item but not the cache.
                    if (!_allThumbsFromDB.ContainsKey(contentData.Name))
                    {
                        _allThumbsFromDB.Add(contentData.Name, contentData.Thumbnail);
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Exception in GetThumbDataExCompleted()");
                    Trace.WriteLine(ex.ToString());
                }
            }

            // Removal happens on every path, so an item never stays at the head and the recursive
            // GetThumbData calls move through the queue.
            _thumbsToCreate.Remove(contentData);

            if (_thumbsToCreate.Count > 0)
            {
                GetThumbData(_thumbsToCreate[0]);
            }
        }
        #endregion

        #region Group/Unit Methods
        /// <summary>
        /// Rebuilds groupInfoList from active group and unit status and binds it to lvGroups. Each
        /// group gets green, yellow and red unit counts plus a colour name for each count.
        /// </summary>
        private void BuildGroupsList()
        {
            if (BNMService == null)
            {
                return;
            }

            groupInfoList.Clear();
            // The cutoff passed to the service is the local time one day before now.
            DateTime earliestAllowedUnitAct = DateTime.Now;
            earliestAllowedUnitAct = earliestAllowedUnitAct.AddDays(-1);
            GroupInfo[] groupInfos = BNMService.GetActiveGroupUnitStatus(_bnmBACredentials.BNMCredentials, earliestAllowedUnitAct);

            DateTime st = BNMService.GetServerDateTime();

            foreach (GroupInfo groupInfo in groupInfos)
            {
                int greenCount = 0;
                int yellowCount = 0;
                int redCount = 0;

                BAGroupInfo baGroupInfo = new BAGroupInfo();
                baGroupInfo.GroupID = groupInfo.GroupID;
                baGroupInfo.GroupName = groupInfo.GroupName;
                baGroupInfo.DeviceCount = groupInfo.DeviceCount;
                baGroupInfo.ScheduledPresentations = groupInfo.ScheduledPresentations;
                ObservableCollection<BAUnitInfo> unitInfos = new ObservableCollection<BAUnitInfo>();

                foreach (ALROVIKServices.UnitInfo unitInfo in groupInfo.UnitList)
                {
                    // GetBAUnitInfoFromUnitInfo receives the server time and the three counters by
                    // reference, so the counts for the group build up over its units.
                    BAUnitInfo bau = GetBAUnitInfoFromUnitInfo(st, unitInfo, ref greenCount, ref yellowCount, ref redCount);
                    unitInfos.Add(bau);
                }

                baGroupInfo.UnitList = unitInfos;

                // Each indicator starts as White and takes its colour only when its count is above
                // zero. For example, counts of 3 green, 0 yellow and 1 red give Lime, White and
                // Red.
                baGroupInfo.RedStatus = "White";
                baGroupInfo.YellowStatus = "White";
                baGroupInfo.GreenStatus = "White";

                if (greenCount > 0)
                {
                    baGroupInfo.GreenStatus = "Lime";
                }

                if (yellowCount > 0)
                {
                    baGroupInfo.YellowStatus = "Yellow";
                }

                if (redCount > 0)
                {
                    baGroupInfo.RedStatus = "Red";
                }

                baGroupInfo.GreenUnitCount = greenCount;
                baGroupInfo.YellowUnitCount = yellowCount;
                baGroupInfo.RedUnitCount = redCount;

                groupInfoList.Add(baGroupInfo);
            }

            _mainWindow.lvGroups.ItemsSource = groupInfoList;
        }

        /// <summary>
        /// Rebuilds _brightWallGroupList from BSNAPIInterface, copying names, counts and
        /// configuration and collecting the names of scheduled presentations, then binds
        /// lvBrightWallGroups. It returns early when BNMService is null, even though the data comes
        /// from BSNAPIInterface.
        /// </summary>
        private void BuildBrightWallGroupsList()
        {
            if (BNMService == null)
            {
                return;
            }

            _brightWallGroupList.Clear();

            List<CalveTor.BrightWallGroup> brightWallGroups = BSNAPIInterface.GetAllBrightWallGroups();

            foreach (var brightWallGroup in brightWallGroups)
            {
                ObservableCollection<string> scheduledPresentations = new ObservableCollection<string>();

                foreach (CalveTor.BrightWallPresentationInfo presentationInfo in brightWallGroup.Presentations)
                {
                    scheduledPresentations.Add(presentationInfo.Name);
                }

                BABrightWallGroup babrightWallGroup = new BABrightWallGroup();

                babrightWallGroup.BrightWallGroup = brightWallGroup;
                babrightWallGroup.Name = brightWallGroup.Name;
                babrightWallGroup.Id = brightWallGroup.Id;
                // The walls themselves are not loaded here; only BrightWallsCount is copied.
                babrightWallGroup.BrightWalls = null;
                babrightWallGroup.BrightWallCount = brightWallGroup.BrightWallsCount;
                babrightWallGroup.Configuration = brightWallGroup.Configuration;
                babrightWallGroup.DeviceCount =  brightWallGroup.DevicesCount;
                babrightWallGroup.ScheduledBrightWallPresentations = scheduledPresentations;
                _brightWallGroupList.Add(babrightWallGroup);
            }

            _mainWindow.lvBrightWallGroups.ItemsSource = _brightWallGroupList;
        }

        /// <summary>
        /// Does nothing unless signed in. Otherwise it shows or hides each expander according to
        /// user preferences and builds the lists that are shown, then resizes the units panel to
        /// fit both expander states.
        /// </summary>
        public void DisplayUnitsList()
        {
            if (!SignedInToBNM)
            {
                return;
            }

            PleaseWaitDlg pleaseWaitDlg = new PleaseWaitDlg();
            pleaseWaitDlg.Owner = _mainWindow;
            pleaseWaitDlg.Show();

            try
            {
                // Expanding the groups expander here does not depend on its event; the list is
                // built directly after it is expanded.
                if (UserPreferences.DisplayGroups)
                {
                    _mainWindow.groupsExpander.IsExpanded = true;
                    BuildGroupsList();
                }
                else
                {
                    _mainWindow.groupsExpander.IsExpanded = false;
                }

                if (UserPreferences.DisplayBrightWallGroups)
                {
                    // Need to check IsExpanded because BuildBrightWallsGroups is triggered by a click event on the expander
                    if (!_mainWindow.brightWallGroupsExpander.IsExpanded)
                    {
                        _mainWindow.brightWallGroupsExpander.IsExpanded = true;
                    }
                    else
                    {
                        BuildBrightWallGroupsList();
                    }
                }
                else
                {
                    _mainWindow.brightWallGroupsExpander.IsExpanded = false;
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in: DisplayUnitsList");
                Trace.WriteLine(ex.ToString());
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorAccessingBrightWalls"), 
                                "BrightAuthor", 
                                MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            // Runs after the try block even when an exception was caught, so the panel layout and
            // the wait dialog are always dealt with.
            _mainWindow.ResizeUnitsPanelVertically(_mainWindow.groupsExpander.IsExpanded, _mainWindow.brightWallGroupsExpander.IsExpanded);

            pleaseWaitDlg.Close();
        }

        /// <summary>
        /// Both expander handlers rebuild from the server each time they run.
        /// </summary>
        public void groupsExpanded()
        {
            BuildGroupsList();
        }

        public void brightWallGroupsExpanded()
        {
            BuildBrightWallGroupsList();
        }
        #endregion

        #region Bright Wall Methods
        /// <summary>
        /// Loads one wall with its screens and binds one row per screen to the given list view. A
        /// screen with no device gets DeviceId -1, empty strings and null times, but keeps its
        /// screen number.
        /// </summary>
        public void BuildBrightWallScreenDevicesList(ListView lv, BABrightWall baBrightWall)
        {
            ObservableCollection<BABrightWallDeviceScreen> babwdsl = new ObservableCollection<BABrightWallDeviceScreen>();

            try
            {
                CalveTor.BrightWall brightWall = BSNAPIInterface.GetBrightWall(baBrightWall.BrightWall.Id, true);

                foreach (CalveTor.BrightWallScreen brightWallScreen in brightWall.Screens)
                {
                    int deviceId = -1;
                    string deviceName = string.Empty;
                    string deviceSerial = string.Empty;
                    bool concatUnitNameAndSerial = false;
                    string deviceDescription = string.Empty;
                    string presentationName = string.Empty;
                    string contentCheckPeriod = string.Empty;
                    DateTime? lastContentCheckTime = null;
                    DateTime? lastContentDownloadEndTime = null;
                    DateTime? lastHeartbeatTime = null;
                    DateTime? lastSyncSpecProcessedTime = null;
                    CalveTor.DeviceHealthStatus? deviceHealthStatus = null;

                    // Presentation is checked on its own because a device may have no
                    // presentation, which leaves the name empty.
                    if (brightWallScreen.Device != null)
                    {
                        deviceId = brightWallScreen.Device.Id;
                        deviceName = brightWallScreen.Device.Name;
                        deviceSerial = brightWallScreen.Device.Serial;
                        concatUnitNameAndSerial = brightWallScreen.Device.ConcatUnitNameAndSerial;
                        deviceDescription = brightWallScreen.Device.Description;

                        if (brightWallScreen.Device.Presentation != null)
                        {
                            presentationName = brightWallScreen.Device.Presentation.Name;
                        }

                        contentCheckPeriod = BSNAPIInterface.ContentCheckToStringConverter(brightWallScreen.Device.ContentCheckPeriod);
                        lastContentCheckTime = brightWallScreen.Device.LastContentCheckTime;
                        lastContentDownloadEndTime = brightWallScreen.Device.LastContentDownloadEndTime;
                        lastHeartbeatTime = brightWallScreen.Device.LastHeartbeatTime;
                        lastSyncSpecProcessedTime = brightWallScreen.Device.LastSyncSpecProcessedTime;
                        deviceHealthStatus = brightWallScreen.Device.HealthStatus;
                    }

                    BABrightWallDeviceScreen babwds = new BABrightWallDeviceScreen()
                    {
                        DeviceId = deviceId,
                        BrightWallGroup = baBrightWall.BrightWallGroup,
                        Name = deviceName,
                        Serial = deviceSerial,
                        ConcatUnitNameAndSerial = concatUnitNameAndSerial,
                        Description = deviceDescription,
                        Number = brightWallScreen.Number,
                        PresentationName = presentationName,
                        ContentCheckPeriod = contentCheckPeriod,
                        LastContentCheckTime = lastContentCheckTime,
                        LastContentDownloadEndTime = lastContentDownloadEndTime,
                        LastHeartbeatTime = lastHeartbeatTime,
                        LastSyncSpecProcessedTime = lastSyncSpecProcessedTime,
                        DeviceHealthStatus = deviceHealthStatus,
                        BrightWall = brightWall,
                        BrightWallScreen = brightWallScreen
                    };

                    babwdsl.Add(babwds);
                }
            }
            catch (Exception ex)
            {
                // Rows added before an exception are kept; lv is still bound below, so the user
                // may see a partial list after the error message.
                Trace.WriteLine("Exception in: BuildBrightWallScreenDevicesList");
                Trace.WriteLine(ex.ToString());
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorAccessingBrightWalls"),
                                "BrightAuthor",
                                MessageBoxButton.OK, MessageBoxImage.Hand);
            }

            lv.ItemsSource = babwdsl;
        }

        /// <summary>
        /// Only the load handler for the wall groups list is here; it passes "Name" as the default
        /// column key.
        /// </summary>
        public void lvBrightWallGroups_gvcLoaded(object sender, RoutedEventArgs e)
        {
            GridViewColumnHeader gvcHeading = sender as GridViewColumnHeader;
            gvcLoaded(gvcHeading, _mainWindow.lvBrightWallGroups, _currentBrightWallGroupsSortData, "Name");
        }
        #endregion
    }
}
