/*
 * Handles the network tab of the main window and the commands that work with the network account:
 * presentations, groups, players, the media library, dynamic and tagged playlists, data feeds and
 * HTML sites. Every network call goes through the one instance that NetworkMgr.GetInstance
 * returns. Most handlers that reach the network call SignInToBNM first and stop when it returns
 * false; the delete handlers pass their selection on without signing in. Dynamic playlists are
 * built from picked files or read from a saved file, then uploaded together with the file's last
 * write time. Tagged playlist actions go to the single TaggedPlaylistEditor, which
 * GetTaggedPlaylistEditor starts on first use.
 */
using System.Collections;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// Window1's network members: the shared NetworkMgr, signing in, and the commands of dynamic and tagged playlists on the network.
    /// </summary>
    public partial class Window1
    {
        /// <summary>
        /// Shared by the save dialog of New and the open dialog of Open, so both list the same
        /// *.xml files.
        /// </summary>
        private const string DynamicPlaylistFilesFilter = "Dynamic playlist files (*.xml)|*.xml|All files (*.*)|*.*";

        /// <summary>
        /// Each access returns the shared instance from GetInstance, so the window keeps no
        /// reference of its own.
        /// </summary>
        public NetworkMgr NetworkMgr
        {
            get { return NetworkMgr.GetInstance(); }
        }

        /// <summary>
        /// Signs in to the network through the shared NetworkMgr; false when the user cancels.
        /// </summary>
        public bool SignInToBNM()
        {
            // The handlers in this window call this before each network job that needs an account.
            return NetworkMgr.SignInToBNM();
        }

        /// <summary>
        /// There is no editor for dynamic playlists: a new one is the media files chosen, saved under
        /// the name of its file, then uploaded to the network.
        /// </summary>
        private void NewDynamicPlaylistCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Sign-in comes before both file dialogs, so a cancelled sign-in asks for nothing.
            if (!SignInToBNM()) return;

            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            // Several media files can be picked, and no filter is set, so any file type is
            // offered.
            openFileDialog.Multiselect = true;
            if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog.Filter = DynamicPlaylistFilesFilter;
            // Cancelling the save dialog drops the picked media and writes nothing.
            if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            // The playlist is named after the save file without its extension; for example,
            // C:\lists\Lobby.xml gives "Lobby".
            DynamicPlaylist dynamicPlaylist = new DynamicPlaylist(Path.GetFileNameWithoutExtension(saveFileDialog.FileName));
            // The picked paths are wrapped as a file drop, so the same method that takes dropped
            // files builds the playlist items.
            foreach (PlaylistItem playlistItem in BrightAuthorUtils.GetPlaylistItemsFromFileDrop(null, "DynamicPlaylist", new DataObject(DataFormats.FileDrop, openFileDialog.FileNames), true))
            {
                dynamicPlaylist.AddPlaylistItem(playlistItem);
            }

            // The writer is disposed at the end of this block, so the file is flushed and closed
            // before its write time is read for the upload.
            using (XmlTextWriter writer = new XmlTextWriter(saveFileDialog.FileName, Encoding.UTF8))
            {
                writer.Formatting = Formatting.Indented;
                // The root element wraps the playlist's own XML; Open reads the same layout back
                // with ReadXml after moving to this root.
                writer.WriteStartElement("dynamicPlaylist");
                dynamicPlaylist.WriteToXml(writer);
                writer.WriteEndElement();
            }

            // The upload carries the file's last write time, which the save just above has set.
            DynamicPlaylistPublisher.GetInstance().UploadDynamicPlaylistToNetwork(dynamicPlaylist, File.GetLastWriteTime(saveFileDialog.FileName));
        }

        /// <summary>
        /// Opens a saved dynamic playlist and uploads it to the network.
        /// </summary>
        private void OpenDynamicPlaylistCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (!SignInToBNM()) return;

            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = DynamicPlaylistFilesFilter;
            if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            DynamicPlaylist dynamicPlaylist;
            using (XmlTextReader reader = new XmlTextReader(openFileDialog.FileName))
            {
                // MoveToContent skips the declaration and whitespace, so ReadXml starts on the
                // root element.
                reader.MoveToContent();
                dynamicPlaylist = DynamicPlaylist.ReadXml(reader, null);
            }
            // A null result stops before the upload. Exceptions from opening or reading the file
            // are not caught in this method.
            if (dynamicPlaylist == null) return;

            DynamicPlaylistPublisher.GetInstance().UploadDynamicPlaylistToNetwork(dynamicPlaylist, File.GetLastWriteTime(openFileDialog.FileName));
        }

        private void NewTaggedPlaylistCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Without sign-in the editor is neither started nor shown.
            if (SignInToBNM()) GetTaggedPlaylistEditor().btnNewTaggedPlaylist_Clicked();
        }

        private void OpenTaggedPlaylistCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (SignInToBNM()) GetTaggedPlaylistEditor().btnOpenTaggedPlaylist_Clicked();
        }

        /// <summary>
        /// The tagged playlist editor is bound to this window's tagged playlist area on first use;
        /// the area is shown.
        /// </summary>
        private TaggedPlaylistEditor GetTaggedPlaylistEditor()
        {
            TaggedPlaylistEditor taggedPlaylistEditor = TaggedPlaylistEditor.GetInstance();
            // Initialize and Display run only while the editor has no tagged playlist, so a
            // playlist being edited is not reset.
            if (taggedPlaylistEditor.TaggedPlaylist == null)
            {
                taggedPlaylistEditor.Initialize();
                taggedPlaylistEditor.Display();
            }
            // The tab is selected and the expander opened on every call, whether or not the editor
            // was just started.
            tabItemNetwork.IsSelected = true;
            taggedPlaylistExpander.IsExpanded = true;
            return taggedPlaylistEditor;
        }

        #region Network library

        /// <summary>
        /// Showing the tab signs in and fills its lists from the network.
        /// </summary>
        private void tabItemNetwork_Selected(object sender, RoutedEventArgs e)
        {
            // Selected also bubbles up from the tab's own lists.
            if (e.OriginalSource != sender || !SignInToBNM()) return;

            // If sign-in is cancelled, none of these six lists is filled. Otherwise each is filled
            // in turn from the network.
            NetworkMgr.DisplayPresentations();
            NetworkMgr.DisplayUnitsList();
            NetworkMgr.DisplayLibrary();
            NetworkMgr.DisplayDynamicPlaylist();
            NetworkMgr.DisplayDataFeed();
            NetworkMgr.DisplayHTMLSites();
        }

        private void presentationsExpander_Expanded(object sender, RoutedEventArgs e)
        {
            // Expanding without sign-in leaves the list as it was.
            if (SignInToBNM()) NetworkMgr.presentationsExpanded();
        }

        private void groupsExpander_Expanded(object sender, RoutedEventArgs e)
        {
            if (SignInToBNM()) NetworkMgr.groupsExpanded();
        }

        // the expander's state is kept, as the network lists read it when they are rebuilt
        private void brightWallGroupsExpander_Expanded(object sender, RoutedEventArgs e)
        {
            // The preference is set before sign-in, so it is stored as expanded even when sign-in
            // is cancelled.
            UserPreferences.DisplayBrightWallGroups = true;
            if (SignInToBNM()) NetworkMgr.brightWallGroupsExpanded();
        }

        private void brightWallGroupsExpander_Collapsed(object sender, RoutedEventArgs e)
        {
            // Collapsing only records the preference; no network call is made.
            UserPreferences.DisplayBrightWallGroups = false;
        }

        private void brightWallPresentationsExpander_Expanded(object sender, RoutedEventArgs e)
        {
            if (SignInToBNM()) NetworkMgr.brightWallPresentationsExpanded();
        }

        private void brightWallConfigurationsExpander_Expanded(object sender, RoutedEventArgs e)
        {
            if (SignInToBNM()) NetworkMgr.brightWallConfigurationsExpanded();
        }

        private void btnDeletePresentations_Click(object sender, RoutedEventArgs e)
        {
            // The selection is passed as it is, possibly empty, with no sign-in here.
            NetworkMgr.DeletePresentations(lvPresentations.SelectedItems);
        }

        private void btnAddGroup_Click(object sender, RoutedEventArgs e)
        {
            if (!SignInToBNM()) return;
            // The dialog is given NetworkMgr's current group list.
            AddGroupDlg dlg = new AddGroupDlg(NetworkMgr.GroupInfoList);
            dlg.Owner = this;
            // A group is added only when the dialog returns true.
            if (dlg.ShowDialog() == true) NetworkMgr.AddGroup(dlg.GroupName);
        }

        private void btnDeleteGroups_Click(object sender, RoutedEventArgs e)
        {
            NetworkMgr.DeleteGroups(lvGroups.SelectedItems);
        }

        private void btnEditUnit_Click(object sender, RoutedEventArgs e)
        {
            BAUnitInfo unitInfo = lvUnitsInGroup.SelectedItem as BAUnitInfo;
            if (unitInfo == null) return;
            // The second argument is passed as null.
            NetworkMgr.EditUnit(unitInfo, null);
            // the list shows the record's new name and settings
            lvUnitsInGroup.Items.Refresh();
        }

        private void btnUnitTags_Click(object sender, RoutedEventArgs e)
        {
            BAUnitInfo unitInfo = lvUnitsInGroup.SelectedItem as BAUnitInfo;
            // The tag dialog runs modally, and nothing is refreshed after it closes.
            if (unitInfo != null) new UnitTagsDlg(unitInfo) { Owner = this }.ShowDialog();
        }

        private void btnUnitSnapshots_Click(object sender, RoutedEventArgs e)
        {
            BAUnitInfo unitInfo = lvUnitsInGroup.SelectedItem as BAUnitInfo;
            if (unitInfo != null) NetworkMgr.ViewRemoteSnapshots(unitInfo);
        }

        private void btnDeleteUnits_Click(object sender, RoutedEventArgs e)
        {
            // Cast and ToList copy the selected items into a new list, so the list passed on is
            // independent of later selection changes.
            NetworkMgr.DeleteUnits(lvUnitsInGroup.SelectedItems.Cast<BAUnitInfo>().ToList());
        }

        /// <summary>
        /// The library shows the same items as thumbnails and as details; the selection is taken from
        /// the one where something is selected.
        /// </summary>
        private IList SelectedNetworkLibraryItems
        {
            // The details list is checked first: when it has a selection its items are used,
            // otherwise the thumbnail box's selection is used, which may be empty.
            get { return lvNetworkLibrary.SelectedItems.Count > 0 ? lvNetworkLibrary.SelectedItems : lbNetworkLibrary.SelectedItems; }
        }

        /// <summary>
        /// The thumbnails and the details list show the same items; a choice in one clears the
        /// other, so the buttons act on the last choice.
        /// </summary>
        private void NetworkLibrary_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Only an addition clears the other view. The UnselectAll below raises this handler
            // again for the other view with no added items, so it stops there. The ListBox cast
            // gives both branches one type, since a ListView is a ListBox.
            if (e.AddedItems.Count > 0) (sender == lvNetworkLibrary ? lbNetworkLibrary : (ListBox)lvNetworkLibrary).UnselectAll();
        }

        private void btnNetworkLibraryItemInfo_Click(object sender, RoutedEventArgs e)
        {
            // Only the first selected item is shown; with nothing selected no dialog opens.
            BSNAPIContentData contentData = SelectedNetworkLibraryItems.Cast<BSNAPIContentData>().FirstOrDefault();
            if (contentData != null) new LibraryItemInfoDlg(contentData) { Owner = this }.ShowDialog();
        }

        /// <summary>
        /// Edits the tags of the chosen item; the item is read again from the network after OK.
        /// </summary>
        private void btnNetworkLibraryItemEdit_Click(object sender, RoutedEventArgs e)
        {
            BSNAPIContentData contentData = SelectedNetworkLibraryItems.Cast<BSNAPIContentData>().FirstOrDefault();
            if (contentData != null && new LibraryItemEditDlg(contentData) { Owner = this }.ShowDialog() == true)
            {
                // After OK the item is read again by its content id.
                NetworkMgr.UpdateContentDataItem(contentData.Content.Id);
            }
        }

        private void btnDeleteNetworkLibraryItems_Click(object sender, RoutedEventArgs e)
        {
            // The combined selection of whichever view has one is passed on, and it may be empty.
            NetworkMgr.DeleteNetworkLibraryItems(SelectedNetworkLibraryItems);
        }

        private void btnDynamicPlaylistInfo_Click(object sender, RoutedEventArgs e)
        {
            // No selection, or an item of another type, opens nothing.
            ALROVIKServices.DynamicPlaylistInfo dynamicPlaylistInfo = lvDynamicPlaylist.SelectedItem as ALROVIKServices.DynamicPlaylistInfo;
            if (dynamicPlaylistInfo != null) new DynamicPlaylistInfoDlg(dynamicPlaylistInfo) { Owner = this }.ShowDialog();
        }

        private void btnDeleteDynamicPlaylists_Click(object sender, RoutedEventArgs e)
        {
            NetworkMgr.DeleteDynamicPlaylist(lvDynamicPlaylist.SelectedItems);
        }

        private void btnDownloadDataFeed_Click(object sender, RoutedEventArgs e)
        {
            ALROVIKServices.LiveTextFeed liveTextFeed = lvALROVIKDataFeeds.SelectedItem as ALROVIKServices.LiveTextFeed;
            // SelectedItem is the first selected feed, so only that one is downloaded when several
            // are selected.
            if (liveTextFeed != null) NetworkMgr.DownloadDataFeed(liveTextFeed);
        }

        private void btnDeleteDataFeeds_Click(object sender, RoutedEventArgs e)
        {
            // Every selected feed is passed, unlike download, which takes one.
            NetworkMgr.DeleteDataFeed(lvALROVIKDataFeeds.SelectedItems);
        }

        private void btnDeleteHTMLSites_Click(object sender, RoutedEventArgs e)
        {
            NetworkMgr.DeleteHTMLSite(lvHTMLSite.SelectedItems);
        }

        // the lists' column headers sort them through NetworkMgr
        private void lvPresentations_gvcLoaded(object sender, RoutedEventArgs e) { NetworkMgr.lvPresentations_gvcLoaded(sender, e); }
        private void lvPresentations_SortClick(object sender, RoutedEventArgs e) { NetworkMgr.lvPresentations_SortClick(sender, e); }
        private void lvGroups_gvcLoaded(object sender, RoutedEventArgs e) { NetworkMgr.lvGroups_gvcLoaded(sender, e); }
        private void lvGroups_SortClick(object sender, RoutedEventArgs e) { NetworkMgr.lvGroups_SortClick(sender, e); }
        private void lvNetworkLibrary_gvcLoaded(object sender, RoutedEventArgs e) { NetworkMgr.lvNetworkLibrary_gvcLoaded(sender, e); }
        private void lvNetworkLibrary_SortClick(object sender, RoutedEventArgs e) { NetworkMgr.lvNetworkLibrary_SortClick(sender, e); }
        private void lvDynamicPlaylist_gvcLoaded(object sender, RoutedEventArgs e) { NetworkMgr.lvDynamicPlaylist_gvcLoaded(sender, e); }
        private void lvDynamicPlaylist_SortClick(object sender, RoutedEventArgs e) { NetworkMgr.lvDynamicPlaylist_SortClick(sender, e); }
        /// <summary>
        /// The data feed and HTML site handlers pass only the sender to NetworkMgr.
        /// </summary>
        private void lvDataFeed_gvcLoaded(object sender, RoutedEventArgs e) { NetworkMgr.lvDataFeed_gvcLoaded(sender); }
        private void lvDataFeed_SortClick(object sender, RoutedEventArgs e) { NetworkMgr.lvDataFeed_SortClick(sender); }
        private void lvHTMLSite_gvcLoaded(object sender, RoutedEventArgs e) { NetworkMgr.lvHTMLSite_gvcLoaded(sender); }
        private void lvHTMLSite_SortClick(object sender, RoutedEventArgs e) { NetworkMgr.lvHTMLSite_SortClick(sender); }

        #endregion

        #region Tagged playlist area

        /// <summary>
        /// These forward to the shared editor without starting it or signing in.
        /// </summary>
        private void rbTaggedPlaylistAll_Checked(object sender, RoutedEventArgs e) { TaggedPlaylistEditor.GetInstance().rbTaggedPlaylistAll_Checked(); }
        private void rbTaggedPlaylistAny_Checked(object sender, RoutedEventArgs e) { TaggedPlaylistEditor.GetInstance().rbTaggedPlaylistAny_Checked(); }
        private void cbContentOrderTags_SelectionChanged(object sender, SelectionChangedEventArgs e) { TaggedPlaylistEditor.GetInstance().cbContentOrderTags_SelectionChanged(); }

        private void btnAddMediaRule_Click(object sender, RoutedEventArgs e)
        {
            // Adding a rule signs in and starts the editor if needed, so it also works before New
            // or Open.
            if (SignInToBNM()) GetTaggedPlaylistEditor().btnAddMediaRule_Click(sender, e);
        }

        private void btnAddMediaRule_MouseEnter(object sender, MouseEventArgs e)
        {
            // the editor knows this window once a tagged playlist is started
            if (TaggedPlaylistEditor.GetInstance().TaggedPlaylist != null) TaggedPlaylistEditor.GetInstance().btnAddMediaRule_MouseEnter(sender, e);
        }

        private void btnAddMediaRule_MouseLeave(object sender, MouseEventArgs e)
        {
            // Same guard as MouseEnter: the call is skipped while the editor has no tagged
            // playlist.
            if (TaggedPlaylistEditor.GetInstance().TaggedPlaylist != null) TaggedPlaylistEditor.GetInstance().btnAddMediaRule_MouseLeave(sender, e);
        }

        private void btnTPLUpdatePreview_Click(object sender, RoutedEventArgs e)
        {
            // Preview and save both need sign-in and start the editor if it has no playlist.
            if (SignInToBNM()) GetTaggedPlaylistEditor().TPLUpdatePreview();
        }

        private void btnSaveTaggedPlaylist_Click(object sender, RoutedEventArgs e)
        {
            if (SignInToBNM()) GetTaggedPlaylistEditor().ExecuteSave();
        }

        /// <summary>
        /// Approve goes straight to the editor, with no sign-in and no start.
        /// </summary>
        private void btnApproveChangesToTPL_Click(object sender, RoutedEventArgs e) { TaggedPlaylistEditor.GetInstance().btnApproveChangesToTPL_Clicked(); }

        // the rows of the rules list and the preview list exist only once the editor has started
        private void cbMediaRuleTagNames_Loaded(object sender, RoutedEventArgs e) { TaggedPlaylistEditor.GetInstance().cbMediaRuleTagNames_Loaded(sender, e); }
        /// <summary>
        /// Selection changes pass the sender and the event arguments to the editor unchanged.
        /// </summary>
        private void cbMediaRuleTagNames_SelectionChanged(object sender, SelectionChangedEventArgs e) { TaggedPlaylistEditor.GetInstance().cbMediaRuleTagNames_SelectionChanged(sender, e); }
        private void cbMediaRuleConditions_Loaded(object sender, RoutedEventArgs e) { TaggedPlaylistEditor.GetInstance().cbMediaRuleConditions_Loaded(sender, e); }
        private void cbMediaRuleConditions_SelectionChanged(object sender, SelectionChangedEventArgs e) { TaggedPlaylistEditor.GetInstance().cbMediaRuleConditions_SelectionChanged(sender, e); }
        private void spBooleanValue_Loaded(object sender, RoutedEventArgs e) { TaggedPlaylistEditor.GetInstance().spBooleanValue_Loaded(sender, e); }
        private void spSingleValue_Loaded(object sender, RoutedEventArgs e) { TaggedPlaylistEditor.GetInstance().spSingleValue_Loaded(sender, e); }
        private void spRangeValue_Loaded(object sender, RoutedEventArgs e) { TaggedPlaylistEditor.GetInstance().spRangeValue_Loaded(sender, e); }
        private void spLastDateValue_Loaded(object sender, RoutedEventArgs e) { TaggedPlaylistEditor.GetInstance().spLastDateValue_Loaded(sender, e); }
        private void spGPSValue_Loaded(object sender, RoutedEventArgs e) { TaggedPlaylistEditor.GetInstance().spGPSValue_Loaded(sender, e); }
        private void cbDateUnit_SelectionChanged(object sender, SelectionChangedEventArgs e) { TaggedPlaylistEditor.GetInstance().cbDateUnit_SelectionChanged(sender, e); }
        /// <summary>
        /// Only the editor is told about the change; the text box and event arguments are not
        /// passed on.
        /// </summary>
        private void txtBoxTagValue_TextChanged(object sender, TextChangedEventArgs e) { TaggedPlaylistEditor.GetInstance().txtBoxTagValue_TextChanged(); }
        private void btnDeleteMediaRule_Click(object sender, RoutedEventArgs e) { TaggedPlaylistEditor.GetInstance().btnDeleteMediaRule_Click(sender, e); }
        private void TPLContents_SelectionChanged(object sender, SelectionChangedEventArgs e) { TaggedPlaylistEditor.GetInstance().TPLContents_SelectionChanged(sender, e); }
        /// <summary>
        /// The preview items' drag and drop is handled by the editor, with the sender and the event
        /// arguments passed on unchanged.
        /// </summary>
        private void TPLItem_MouseMove(object sender, MouseEventArgs e) { TaggedPlaylistEditor.GetInstance().TPLItem_MouseMove(sender, e); }
        private void TPLItem_DragOver(object sender, DragEventArgs e) { TaggedPlaylistEditor.GetInstance().TPLItem_DragOver(sender, e); }
        private void TPLItem_Drop(object sender, DragEventArgs e) { TaggedPlaylistEditor.GetInstance().TPLItem_Drop(sender, e); }

        #endregion
    }
}
