/*
 * Connects the window's live data feed commands and the network tab's feed rows to DataFeedEditor,
 * and imports and exports a presentation's user variables as XML files. Each editor call that
 * takes a folder gets the live data feed folder. New, open and add initialize the editor when it
 * has no feed, while save, save as, upload and key handling do nothing without one.
 * FixMissingLiveDataFeeds goes through an opened presentation's network feeds. For each feed whose
 * id the account lacks, it lets the user pick one of the same kind, and a cloned data feed is
 * added to the list so later picks can reuse it.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// Window1's commands for live data feeds and user variables.
    /// </summary>
    public partial class Window1
    {
        /// <summary>
        /// Computed on each access rather than stored.
        /// </summary>
        private static string LiveDataFeedDirectory
        {
            get { return BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.LiveDataFeed); }
        }

        private void NewLiveDataFeedCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // ShowDataFeedEditor runs first because it initializes the editor when it has no feed
            // yet; NewDataFeed then works on that editor.
            ShowDataFeedEditor();
            DataFeedEditor.NewDataFeed(LiveDataFeedDirectory);
        }

        private void OpenLiveDataFeedCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ShowDataFeedEditor();
            DataFeedEditor.OpenDataFeed(LiveDataFeedDirectory);
        }

        /// <summary>
        /// The feed editor's rows sit in the network tab's data feeds area.
        /// </summary>
        private void ShowDataFeedEditor()
        {
            // Initialize runs only when no feed is loaded, so a feed being edited is not reset
            // when the area is shown again.
            if (DataFeedEditor.DataFeed == null) DataFeedEditor.Initialize();
            // The feed rows are on the network tab, so the tab is brought forward. The cast below
            // expects the rows' list to sit in a panel placed directly inside an Expander, and
            // opens that expander.
            tabItemNetwork.IsSelected = true;
            ((Expander)((FrameworkElement)lvLiveDataFeedItems.Parent).Parent).IsExpanded = true;
        }

        private void btnAddDataFeedItem_Click(object sender, RoutedEventArgs e)
        {
            // Adding works with no feed open: the editor is initialized first so the new row has a
            // feed to go into.
            if (DataFeedEditor.DataFeed == null) DataFeedEditor.Initialize();
            DataFeedEditor.AddDataFeedItem();
        }

        private void btnSaveDataFeed_Click(object sender, RoutedEventArgs e)
        {
            // Save, save as, upload and key presses are ignored until a feed exists.
            if (DataFeedEditor.DataFeed != null) DataFeedEditor.ExecuteSave(LiveDataFeedDirectory);
        }

        private void btnSaveDataFeedAs_Click(object sender, RoutedEventArgs e)
        {
            if (DataFeedEditor.DataFeed != null) DataFeedEditor.ExecuteSaveAs(LiveDataFeedDirectory);
        }

        private void btnUploadDataFeed_Click(object sender, RoutedEventArgs e)
        {
            if (DataFeedEditor.DataFeed != null) DataFeedEditor.UploadToNetwork(LiveDataFeedDirectory);
        }

        private void lvLiveDataFeedItems_KeyDown(object sender, KeyEventArgs e)
        {
            if (DataFeedEditor.DataFeed != null) DataFeedEditor.KeyDown(e);
        }

        /// <summary>
        /// These row handlers pass the control that raised the event and call the editor with no
        /// check for a feed.
        /// </summary>
        private void btnMoveDataFeedItemUp_Click(object sender, RoutedEventArgs e) { DataFeedEditor.MoveDataFeedItemUp(sender); }
        private void btnMoveDataFeedItemUp_Loaded(object sender, RoutedEventArgs e) { DataFeedEditor.MoveDataFeedItemUp_Loaded(sender); }
        private void btnMoveDataFeedItemDown_Click(object sender, RoutedEventArgs e) { DataFeedEditor.MoveDataFeedItemDown(sender); }
        private void btnMoveDataFeedItemDown_Loaded(object sender, RoutedEventArgs e) { DataFeedEditor.MoveDataFeedItemDown_Loaded(sender); }
        private void hlDeleteDataFeedItem_Click(object sender, RoutedEventArgs e) { DataFeedEditor.DeleteDataFeedItem(sender); }

        /// <summary>
        /// While signed in to the network, asks for a replacement of each network feed of the opened
        /// presentation that the account no longer has (matched by id); a cancelled choice keeps it.
        /// </summary>
        private void FixMissingLiveDataFeeds(Sign sign)
        {
            // Without a current sign-in nothing is checked, and unlike the network commands the
            // user is not asked to sign in here.
            if (!NetworkMgr.GetInstance().SignedInToBNM) return;
            // Only feeds bound to one of the four network kinds are checked; a feed with none of
            // them is left as it is.
            List<LiveDataFeed> liveDataFeeds = new List<LiveDataFeed>(sign.LiveDataFeedSet.LiveDataFeeds.Values).FindAll(feed =>
                feed.LiveALROVIKDataFeed != null || feed.LiveALROVIKMediaFeed != null || feed.LiveDynamicPlaylist != null || feed.LiveALROVIKTaggedPlaylist != null);
            // Returning here skips reading the account's feed lists when there is nothing to
            // match.
            if (liveDataFeeds.Count == 0) return;

            List<LiveALROVIKFeed> dataFeeds, mediaFeeds;
            List<LiveDynamicPlaylistFeed> dynamicPlaylists;
            List<LiveTaggedPlaylistFeed> taggedPlaylists;
            // A single call fills all four lists that are matched against below.
            BrightAuthorUtils.GetALROVIKFeeds(this, out dataFeeds, out mediaFeeds, out dynamicPlaylists, out taggedPlaylists);

            foreach (LiveDataFeed liveDataFeed in liveDataFeeds)
            {
                // The first branch whose kind is both set and missing wins. For example, a feed
                // whose data feed id is missing is never checked for its media feed in this pass,
                // while a feed whose data feed is present goes on to the media feed test.
                if (liveDataFeed.LiveALROVIKDataFeed != null && !dataFeeds.Exists(feed => feed.Id == liveDataFeed.LiveALROVIKDataFeed.Id))
                {
                    DraveTec.FixMissingLiveDataFeedDlg dlg = new DraveTec.FixMissingLiveDataFeedDlg(liveDataFeed, dataFeeds) { Owner = this };
                    // Cancelling keeps the old reference and moves on to the next feed.
                    if (dlg.ShowDialog() != true) continue;
                    liveDataFeed.LiveALROVIKDataFeed = dlg.SelectedLiveALROVIKDataFeed;
                    // A clone made in the dialog is added to dataFeeds, so the dialogs for later
                    // missing feeds can offer it too.
                    if (dlg.SelectedLiveALROVIKDataFeedIsClone) dataFeeds.Add(dlg.SelectedLiveALROVIKDataFeed);
                }
                else if (liveDataFeed.LiveALROVIKMediaFeed != null && !mediaFeeds.Exists(feed => feed.Id == liveDataFeed.LiveALROVIKMediaFeed.Id))
                {
                    DraveTec.FixMissingLiveMediaFeedDlg dlg = new DraveTec.FixMissingLiveMediaFeedDlg(liveDataFeed, mediaFeeds) { Owner = this };
                    // The chosen media feed replaces the old one only on OK; nothing is added to
                    // mediaFeeds.
                    if (dlg.ShowDialog() == true) liveDataFeed.LiveALROVIKMediaFeed = dlg.SelectedLiveALROVIKMediaFeed;
                }
                else if (liveDataFeed.LiveDynamicPlaylist != null && !dynamicPlaylists.Exists(feed => feed.Id == liveDataFeed.LiveDynamicPlaylist.Id))
                {
                    // Playlists are offered by name and matched back by name; if two have the same
                    // name, Find returns the first.
                    string name = SelectLiveFeedName(liveDataFeed.LiveDynamicPlaylist.Name, dynamicPlaylists.ConvertAll(feed => feed.Name));
                    if (name != null) liveDataFeed.LiveDynamicPlaylist = dynamicPlaylists.Find(feed => feed.Name == name);
                }
                else if (liveDataFeed.LiveALROVIKTaggedPlaylist != null && !taggedPlaylists.Exists(feed => feed.Id == liveDataFeed.LiveALROVIKTaggedPlaylist.Id))
                {
                    string name = SelectLiveFeedName(liveDataFeed.LiveALROVIKTaggedPlaylist.Name, taggedPlaylists.ConvertAll(feed => feed.Name));
                    // A cancelled choice keeps the old playlist.
                    if (name == null) continue;
                    LiveTaggedPlaylistFeed taggedPlaylist = taggedPlaylists.Find(feed => feed.Name == name);
                    // The old playlist's tag matching is copied onto the account's playlist object
                    // before it is bound, so that object also changes inside taggedPlaylists.
                    taggedPlaylist.TagMatching = liveDataFeed.LiveALROVIKTaggedPlaylist.TagMatching;
                    liveDataFeed.LiveALROVIKTaggedPlaylist = taggedPlaylist;
                }
            }
        }

        /// <summary>
        /// The name of the network playlist chosen in place of a missing one; null when cancelled.
        /// </summary>
        private string SelectLiveFeedName(string missingName, List<string> names)
        {
            DraveTec.FixMissingLiveFeedDlg dlg = new DraveTec.FixMissingLiveFeedDlg(missingName, names) { Owner = this };
            // Any result other than true, including closing the window, gives null.
            return dlg.ShowDialog() == true ? dlg.SelectedLiveALROVIKFeedName : null;
        }

        /// <summary>
        /// Adds the user variables of a file that Export User Variables wrote; a variable the
        /// presentation already has keeps its own value.
        /// </summary>
        private void ImportUserVariablesCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Without an opened presentation the command does nothing, not even the file dialog.
            if (Sign.CurrentSign == null) return;

            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = "User variables (*.xml)|*.xml|All files (*.*)|*.*";
            if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            try
            {
                // Reading and merging share one try, so a file that fails to read is never merged.
                UserVariableSet userVariableSet = UserVariableSet.ReadFromFile(openFileDialog.FileName);
                Sign.CurrentSign.UserVariableSet.Merge(userVariableSet);
            }
            catch (System.Exception exception) when (exception is XmlException || exception is IOException || exception is System.UnauthorizedAccessException)
            {
                MessageBox.Show(exception.Message, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Writes the presentation's user variables to a file of their own.
        /// </summary>
        private void ExportUserVariablesCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (Sign.CurrentSign == null) return;

            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog.Filter = "User variables (*.xml)|*.xml";
            // DefaultExt adds .xml when the typed name has no extension.
            saveFileDialog.DefaultExt = "xml";
            if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            try
            {
                Sign.CurrentSign.UserVariableSet.WriteToFile(saveFileDialog.FileName);
            }
            catch (System.Exception exception) when (exception is IOException || exception is System.UnauthorizedAccessException)
            {
                MessageBox.Show(exception.Message, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
