/*
 * Turns a drag-and-drop onto the interactive canvas into changes to the current playlist's media
 * states. Dragged playlist items and dropped files are checked by media type. Each one then swaps
 * the content of the state under the drop point, is appended to a media list state there, or
 * becomes a new state. A single dragged item of one of the listed special kinds usually opens a
 * settings dialog and then creates a state. A dragged interactive event instead adds a transition
 * to the state under the pointer. The shared InitialMediaState and AllDisplayedMediaStates are
 * updated along the way, and RefreshGraphics runs at the end unless a branch returns first.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Collections.ObjectModel;
using System.Windows.Threading;

namespace BrightAuthor
{
    public partial class InteractivePlaylist
    {
        /// <summary>
        /// Handles a drop event on the interactive canvas and returns nothing; all of its results
        /// are side effects on the playlist, the canvas and the undo manager. The drop location
        /// comes from BrightAuthorUtils.CorrectGetPosition on the canvas, not from the event
        /// arguments. That single point is used for every item in the drop. Any branch that
        /// cancels, or whose validation fails, returns early and skips the final RefreshGraphics
        /// call.
        /// </summary>
        public void ExecuteDrop(object sender, DragEventArgs e)
        {
            // Declared outside the branches so the shared tail can call FinalizeImageBufferUsage
            // on it after the undo snapshot. It is only assigned in the AudioInPlaylistItem branch
            // and stays null everywhere else.
            MediaStatePropertiesDlg msDlg = null;
            // Captured once, before any dialog opens. It is used to find the state under the
            // pointer for swaps, media-list appends and event targets, and as the position of
            // every new state. So if three files are dropped on empty space, all three new states
            // are created at this same point.
            Point mediaStatePosition = BrightAuthorUtils.CorrectGetPosition(_mainWindow.interactiveCanvas);

            // This branch handles multi-item drags: a collection of playlist items from inside the
            // application, or files from the shell. A single dragged PlaylistItem is handled by
            // the next branch instead.
            if (e.Data.GetDataPresent(typeof(ObservableCollection<PlaylistItem>)) || e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                ObservableCollection<PlaylistItem> playlistItems = null;

                // If both formats are present, the in-app collection wins and the file list is
                // ignored.
                if (e.Data.GetDataPresent(typeof(ObservableCollection<PlaylistItem>)))
                {
                    playlistItems = (ObservableCollection<PlaylistItem>)e.Data.GetData(typeof(ObservableCollection<PlaylistItem>));
                }
                else
                {
                    // Dropped files are turned into playlist items for the current zone and its
                    // zone type; the final false is passed on as it stands.
                    playlistItems = BrightAuthorUtils.GetPlaylistItemsFromFileDrop(_contentEditor.CurrentZone, _contentEditor.CurrentZone.ZoneType, e.Data, false);
                }

                // The append and new-state paths check this flag so they take at most one undo
                // snapshot per drop, which lets a multi-file drop be undone in one step. The swap
                // paths snapshot without checking it and then leave the loop.
                bool undoNeeded = false;

                // Items are processed in collection order, and a swap ends the loop early. So the
                // order decides which dropped item is used when the drop lands on a swappable
                // state.
                foreach (PlaylistItem playlistItem in playlistItems)
                {
                    // Entries that are not MediaPlaylistItem are skipped silently, with no message
                    // and no state.
                    if (playlistItem is MediaPlaylistItem)
                    {
                        // we do not want media states to reference the same media item playlist item, so clone here
                        MediaPlaylistItem newPlaylistItem = (MediaPlaylistItem)((MediaPlaylistItem)playlistItem).CloneWithNewUniqueID();

                        newPlaylistItem.UniqueID = PlaylistItem.UniqueIDRandom.Next(); // UniqueID is used to distinguish identical items

                        // first see if we want to swap media state or add new media state
                        bool mediaStateAdded = false;

                        // Video path: check legality for the current zone, apply the preferred
                        // volume, then try a swap with the state under the drop point. If no swap
                        // happens, control falls through to the append and new-state code below.
                        if (newPlaylistItem is VideoPlaylistItem)
                        {
                            bool mediaUnsupported;
                            string statusMessage;

                            // A false result means the file cannot be used at all. The error is
                            // shown and only this item is skipped with continue, so the rest of
                            // the drop still goes ahead.
                            if (!BrightAuthorUtils.VideoLegal(_contentEditor.CurrentZone, ((FilePlaylistItem)((VideoPlaylistItem)newPlaylistItem)).FilePath, out mediaUnsupported, out statusMessage))
                            {
                                MessageBox.Show(statusMessage, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                                continue;

                            }
                            // When VideoLegal passes but mediaUnsupported is set, only a warning
                            // is shown and the item is still added.
                            if (mediaUnsupported)
                            {
                                // media not supported by at least one device in the group / network
                                // notify the user, but continue
                                MessageBox.Show(statusMessage, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Warning);
                            }

                            ((VideoPlaylistItem)newPlaylistItem).Volume = UserPreferences.Volume;

                            // see if we're adding a new media item or swapping an existing one
                            MediaState oldMediaState = GetOverlappedMediaState(mediaStatePosition);

                            // Unlike the image path, a video swap never calls
                            // InformUserMediaSwapErrors, so it happens without a confirmation
                            // prompt whatever kind of state is under the pointer, as long as
                            // MediaStateIsSwappable agrees.
                            if (MediaStateIsSwappable(oldMediaState, newPlaylistItem))
                            {
                                // The snapshot is taken before any field of the old state changes,
                                // so undo restores the content from before the swap.
                                UndoMgr.SnapshotForUndo();
                                undoNeeded = true;

                                VideoPlaylistItem newFilePlaylistItem = (VideoPlaylistItem)newPlaylistItem;

                                // When the old content is already a video, the old item object is
                                // kept and only its thumbnail, file name and path are overwritten.
                                // Its other settings stay as they were, and the preference volume
                                // set on the clone above is not carried over.
                                if (oldMediaState.MediaPlaylistItem is VideoPlaylistItem)
                                {
                                    VideoPlaylistItem oldFilePlaylistItem = oldMediaState.MediaPlaylistItem as VideoPlaylistItem;

                                    oldFilePlaylistItem.Thumbnail = newFilePlaylistItem.Thumbnail;
                                    oldFilePlaylistItem.FileName = newFilePlaylistItem.FileName;
                                    oldFilePlaylistItem.FilePath = newFilePlaylistItem.FilePath;
                                }
                                else
                                {
                                    // Otherwise the whole playlist item of the state is replaced
                                    // by the clone, and the graphics binding is rebuilt because
                                    // the state's visuals depend on the item.
                                    oldMediaState.MediaPlaylistItem = newPlaylistItem;

                                    // set bindings after changing media state properties
                                    oldMediaState.SetMediaStateGraphicsBinding();
                                }

                                mediaStateAdded = true;
                                // The break ends the whole foreach, not just this item. For
                                // example, dropping three videos onto a swappable state swaps in
                                // the first one and ignores the other two.
                                break;
                            }
                        }
                        else if (newPlaylistItem is ImagePlaylistItem)
                        {
                            // Output values filled in by ImageLegal: whether a failure should be
                            // reported, the message, whether the file was re-encoded and where to,
                            // and whether the video player is required.
                            bool showError;
                            string showErrorMessage;
                            bool reencode;
                            string reencodedFilePath;
                            bool videoPlayerRequired;
                            // The zone type is compared as a plain string; only "VideoOrImages"
                            // counts as a video player zone for the image check.
                            bool isInVideoPlayerZone = (_contentEditor.CurrentZone.ZoneType == "VideoOrImages");
                            // A false result with showError false skips the item silently. With
                            // showError true the message is shown first, and then the item is
                            // skipped.
                            if (!BrightAuthorUtils.ImageLegal(((FilePlaylistItem)newPlaylistItem).FilePath, out showError, out showErrorMessage, out reencode, out reencodedFilePath, isInVideoPlayerZone, out videoPlayerRequired))
                            {
                                if (!showError)
                                {
                                    continue;
                                }

                                MessageBox.Show(showErrorMessage, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                                continue;
                            }

                            // When the image was re-encoded, the clone is thrown away and a fresh
                            // ImagePlaylistItem is built from the re-encoded path with the
                            // preferred slide delay, transition and duration. The
                            // VideoPlayerRequired value from ImageLegal is only applied in the
                            // else branch. The media directory is refreshed after the new item is
                            // created.
                            if (reencode)
                            {
                                newPlaylistItem = new ImagePlaylistItem(System.IO.Path.GetFileName(reencodedFilePath), reencodedFilePath, UserPreferences.SlideDelayInterval, UserPreferences.SlideTransition, UserPreferences.TransitionDuration, true);
                                _contentEditor.UpdateCurrentMediaDirectory();
                            }
                            else
                            {
                                ((ImagePlaylistItem)newPlaylistItem).VideoPlayerRequired = videoPlayerRequired;

                                ((ImagePlaylistItem)newPlaylistItem).SlideDelayInterval = UserPreferences.SlideDelayInterval;
                                ((ImagePlaylistItem)newPlaylistItem).SlideTransition = UserPreferences.SlideTransition;
                                ((ImagePlaylistItem)newPlaylistItem).TransitionDuration = UserPreferences.TransitionDuration;
                            }

                            // see if we're adding a new media item or swapping an existing one
                            MediaState oldMediaState = GetOverlappedMediaState(mediaStatePosition);

                            // Image swaps have two cases. Image onto image copies only the
                            // thumbnail, file name and path into the existing item, like the video
                            // path. Image onto any other swappable state asks the user first.
                            if (MediaStateIsSwappable(oldMediaState, newPlaylistItem))
                            {
                                // The snapshot is taken inside each case rather than before the
                                // test, so that a cancel in the other case leaves no undo entry.
                                if (oldMediaState.MediaPlaylistItem is ImagePlaylistItem)
                                {
                                    UndoMgr.SnapshotForUndo();
                                    undoNeeded = true;

                                    ImagePlaylistItem oldFilePlaylistItem = oldMediaState.MediaPlaylistItem as ImagePlaylistItem;
                                    ImagePlaylistItem newFilePlaylistItem = (ImagePlaylistItem)newPlaylistItem;

                                    oldFilePlaylistItem.Thumbnail = newFilePlaylistItem.Thumbnail;
                                    oldFilePlaylistItem.FileName = newFilePlaylistItem.FileName;
                                    oldFilePlaylistItem.FilePath = newFilePlaylistItem.FilePath;
                                }
                                else
                                {
                                    // A false answer returns from ExecuteDrop at once. Items from
                                    // the same drop that were already appended or added stay in
                                    // place, and RefreshGraphics is not called.
                                    if (!InformUserMediaSwapErrors(oldMediaState, newPlaylistItem))
                                    {
                                        // user canceled, bail out of entire drag
                                        return;
                                    }
                                    // The snapshot comes only after the user has accepted the
                                    // swap, so a cancelled swap never reaches the undo history.
                                    UndoMgr.SnapshotForUndo();
                                    undoNeeded = true;
                                    oldMediaState.MediaPlaylistItem = newPlaylistItem;

                                    // set bindings after changing media state properties
                                    oldMediaState.SetMediaStateGraphicsBinding();
                                }

                                // As in the video path, a successful swap ends the loop, so any
                                // remaining dropped items are not processed.
                                mediaStateAdded = true;
                                break;
                            }
                        }
                        else if (newPlaylistItem is AudioPlaylistItem)
                        {
                            // Audio items have no swap step; once validated they go straight to
                            // the media-list append or new-state code below.
                            bool showError;
                            string showErrorMessage;

                            // On failure the message is always shown and the showError flag is
                            // ignored. Only this item is skipped.
                            if (!BrightAuthorUtils.AudioLegal(((FilePlaylistItem)newPlaylistItem).FilePath, out showError, out showErrorMessage))
                            {
                                MessageBox.Show(showErrorMessage, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                                continue;
                            }

                            ((AudioPlaylistItem)newPlaylistItem).Volume = UserPreferences.Volume;
                        }

                        // see if media state was swapped
                        if (mediaStateAdded == false)
                        {
                            // Append path: every displayed state whose rectangle contains the drop
                            // point is checked. The loop does not break, so if two overlapping
                            // media list states of the matching type both contain the point, the
                            // same item object is added to both lists.
                            foreach (MediaState mediaState in AllDisplayedMediaStates)
                            {
                                Rect rect = mediaState.Rect;

                                // Rect.Contains counts points on the edge as inside, so a drop
                                // exactly on a shared border can match both neighbours.
                                if (rect.Contains(mediaStatePosition))
                                {
                                    if (mediaState.MediaPlaylistItem is MediaListPlaylistItem)
                                    {
                                        MediaListPlaylistItem mediaListPlaylistItem = mediaState.MediaPlaylistItem as MediaListPlaylistItem;

                                        // The media list's MediaType string must match the item's
                                        // class. For example, a list with MediaType "image"
                                        // accepts an ImagePlaylistItem but not a
                                        // VideoPlaylistItem, which then falls through to creating
                                        // a new state.
                                        if ((mediaListPlaylistItem.MediaType == "image" && newPlaylistItem is ImagePlaylistItem) ||
                                            (mediaListPlaylistItem.MediaType == "video" && newPlaylistItem is VideoPlaylistItem) ||
                                            (mediaListPlaylistItem.MediaType == "audio" && newPlaylistItem is AudioPlaylistItem))
                                        {
                                            // A snapshot is only taken if none has been taken yet
                                            // in this drop, so several files appended by one drop
                                            // are undone together.
                                            if (undoNeeded == false)
                                            {
                                                UndoMgr.SnapshotForUndo();
                                                undoNeeded = true;
                                            }

                                            // All three matching types were already cast to
                                            // FilePlaylistItem in their validation calls above, so
                                            // this as-cast gives a non-null value here.
                                            FilePlaylistItem fpl = newPlaylistItem as FilePlaylistItem;

                                            mediaListPlaylistItem.FilePlaylistItems.Add(fpl);
                                            mediaStateAdded = true;
                                        }
                                    }
                                }
                            }
                        }

                        // No swap and no append matched, so a new state is created at the drop
                        // point.
                        if (mediaStateAdded == false)
                        {
                            // new media
                            if (undoNeeded == false)
                            {
                                // As with appends, only the first change in the drop takes a
                                // snapshot.
                                UndoMgr.SnapshotForUndo();
                                undoNeeded = true;
                            }

                            // The state name is made unique from the item's file name, and the ID
                            // comes from GetNextMediaStateID over every state in the playlist, not
                            // just the displayed ones.
                            MediaState newMediaState = new MediaState(_playlist.GetUniqueMediaStateName(newPlaylistItem.FileName), newPlaylistItem, mediaStatePosition, GetNextMediaStateID(_playlist.AllMediaStates));
                            // Graphics are put on the canvas before the state joins
                            // AllDisplayedMediaStates. The Count test below therefore still sees
                            // the collection as it was before this state.
                            newMediaState.AddGraphicsToCanvas(_mainWindow.interactiveCanvas);

                            // Only the first state on an empty canvas becomes initial. For
                            // example, dropping two files on an empty canvas makes the first one
                            // initial, because the second sees a Count of 1.
                            if (AllDisplayedMediaStates.Count == 0)
                            {
                                InitialMediaState = newMediaState;
                                newMediaState.InitialState = true;
                            }

                            AllDisplayedMediaStates.Add(newMediaState);
                        }
                    }
                }
            }
            else if (e.Data.GetDataPresent(typeof(PlaylistItem)))
            {
                // A single dragged item. It is either one of the state kinds listed below, which
                // creates a state, or an interactive event, which adds a transition.
                PlaylistItem playlistItem = (PlaylistItem)e.Data.GetData(typeof(PlaylistItem));
                // the dialogs below may make the new state initial before the snapshot is taken
                MediaState initialMediaStateBeforeDrop = InitialMediaState;

                // Any item not in this list goes to the event branch. If it is not an
                // InteractiveEvent either, nothing changes, but RefreshGraphics still runs.
                if (playlistItem is AudioInPlaylistItem ||
                    playlistItem is LiveVideoPlaylistItem ||
                    playlistItem is SignChannelPlaylistItem ||
                    playlistItem is MRSSDataFeedPlaylistItem ||
                    playlistItem is LocalizedPlaylistItem ||
                    playlistItem is MediaListPlaylistItem ||
                    playlistItem is TripleUSBPlaylistItem ||
                    playlistItem is TemplatePlaylistItem ||
                    playlistItem is InteractiveMenuPlaylistItem ||
                    playlistItem is EventHandlerPlaylistItem ||
                    playlistItem is PlayFilePlaylistItem ||
                    playlistItem is StreamPlaylistItem ||
                    playlistItem is RFInputPlaylistItem ||
                    playlistItem is RFScanPlaylistItem ||
                    playlistItem is HTML5PlaylistItem ||
                    playlistItem is XModemPlaylistItem ||
                    playlistItem is SuperStatePlaylistItem)
                {
                    // Each kind's branch sets newPlaylistItem, newMediaState, or both. When
                    // newMediaState is still null after the branch, the shared tail builds the
                    // state from newPlaylistItem with a unique name.
                    MediaState newMediaState = null;
                    MediaPlaylistItem newPlaylistItem = null;

                    // When another zone already has live video, a warning is shown and the drop
                    // ends before anything is created.
                    if (playlistItem is LiveVideoPlaylistItem)
                    {
                        if (_contentEditor.LiveVideoInOtherZone(_contentEditor.CurrentZone))
                        {
                            MessageBox.Show(BrightAuthorUtils.GetLocalizedString("LiveVideoExists"), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }

                        // Only the item is built here; the shared tail builds the state and names
                        // it from the item's FileName.
                        newPlaylistItem = new LiveVideoPlaylistItem(UserPreferences.Volume, UserPreferences.LiveVideoTimeOnScreen, false);
                    }
                    else if (playlistItem is EventHandlerPlaylistItem)
                    {
                        // The state is built right away with a localized label, so the shared tail
                        // skips creating one.
                        newPlaylistItem = new EventHandlerPlaylistItem(BrightAuthorUtils.GetLocalizedString("EventHandler"), false);
                        newMediaState = new MediaState(_playlist.GetUniqueMediaStateName(newPlaylistItem.FileName), newPlaylistItem, mediaStatePosition, GetNextMediaStateID(_playlist.AllMediaStates));
                    }
                    else if (playlistItem is AudioInPlaylistItem)
                    {
                        // The state is built before the properties dialog so the dialog can edit
                        // it. It only joins the canvas in the shared tail, after the dialog is
                        // accepted.
                        newPlaylistItem = new AudioInPlaylistItem();
                        newMediaState = new MediaState(_playlist.GetUniqueMediaStateName(newPlaylistItem.FileName), newPlaylistItem, mediaStatePosition, GetNextMediaStateID(_playlist.AllMediaStates));

                        ObservableCollection<PlaylistItem> imageFiles = _contentEditor.GetCurrentImageFiles();

                        // The dialog gets every state in the playlist, the new state and the
                        // zone's current image files. The same image list is searched below to
                        // resolve the chosen image name.
                        msDlg = new MediaStatePropertiesDlg(_playlist.AllMediaStates, newMediaState, imageFiles);
                        msDlg.Owner = _mainWindow;
                        msDlg.InitialState = newMediaState == InitialMediaState;
                        var result = msDlg.ShowDialog();

                        if (result == true)
                        {
                            // The state's current generated name is passed as the old name. An
                            // invalid new name ends the drop before any snapshot, so nothing is
                            // recorded for undo.
                            if (!Sign.MediaStateNameValid(newMediaState.Name, msDlg.MediaStateName))
                            {
                                return;
                            }

                            // Entry and exit commands are each checked. Any illegal command list
                            // cancels the whole drop, and the state is discarded.
                            if (!AreCmdsLegal(msDlg.FenmeTecEntryCmds))
                            {
                                return;
                            }

                            if (!AreCmdsLegal(msDlg.FenmeTecExitCmds))
                            {
                                return;
                            }

                            newMediaState.Name = msDlg.MediaStateName;
                            newMediaState.Notes = msDlg.Notes;
                            String imageFileName = msDlg.MediaStateFileName;

                            if (newMediaState.MediaPlaylistItem is AudioInPlaylistItem)
                            {
                                AudioInPlaylistItem audioInPlaylistItem = newMediaState.MediaPlaylistItem as AudioInPlaylistItem;

                                // Nothing changes if the chosen image name matches the current
                                // one. An empty name clears both name and path. Otherwise the
                                // image files are searched by FileName.
                                if (imageFileName != audioInPlaylistItem.ImageFileName)
                                {
                                    if (imageFileName == String.Empty)
                                    {
                                        audioInPlaylistItem.ImageFileName = String.Empty;
                                        audioInPlaylistItem.ImageFilePath = String.Empty;
                                    }
                                    else
                                    {
                                        // The search does not stop at the first match, so if
                                        // several FilePlaylistItems share the name, the last one's
                                        // path wins. If none match, the item keeps its previous
                                        // image values.
                                        foreach (PlaylistItem playlistItemCur in imageFiles)
                                        {
                                            if (playlistItemCur is MediaPlaylistItem)
                                            {
                                                MediaPlaylistItem mediaPlaylistItem = (MediaPlaylistItem)playlistItemCur;

                                                if (mediaPlaylistItem.FileName == imageFileName && mediaPlaylistItem is FilePlaylistItem)
                                                {
                                                    FilePlaylistItem filePlaylistItem = mediaPlaylistItem as FilePlaylistItem;

                                                    audioInPlaylistItem.ImageFileName = filePlaylistItem.FileName;
                                                    audioInPlaylistItem.ImageFilePath = filePlaylistItem.FilePath;
                                                }
                                            }
                                        }

                                    }

                                }
                            }

                            // The dialog can make the new state initial here, before the snapshot.
                            // This is why the pre-drop initial state was saved: the tail swaps it
                            // back in around the snapshot.
                            if (msDlg.InitialState && newMediaState != InitialMediaState)
                            {
                                InitialMediaState = newMediaState;
                            }

                            newMediaState.FenmeTecEntryCmds = msDlg.FenmeTecEntryCmds;
                            newMediaState.FenmeTecExitCmds = msDlg.FenmeTecExitCmds;
                        }
                        else
                        {
                            return;
                        }
                    }
                    else if (playlistItem is PlayFilePlaylistItem)
                    {
                        // The media type comes from the dragged template item and is passed to
                        // both the dialog and the new item.
                        string mediaType = (playlistItem as PlayFilePlaylistItem).MediaType;

                        PlayFileDlg dlg = new PlayFileDlg(mediaType, playlistItem as PlayFilePlaylistItem);
                        dlg.Owner = _mainWindow;
                        // The default name is the title-cased media type plus " Play File", made
                        // unique. For example, "video" becomes "Video Play File" or a unique
                        // variant of it.
                        dlg.StateName = _playlist.GetUniqueMediaStateName(System.Globalization.CultureInfo.CurrentCulture.TextInfo.ToTitleCase(mediaType) + " Play File");
                        dlg.SlideTransition = UserPreferences.SlideTransition;

                        var result = dlg.ShowDialog();

                        if (result == true)
                        {
                            // The user's name is checked with an empty old name and then used as
                            // it is. It is not passed through GetUniqueMediaStateName again.
                            if (Sign.MediaStateNameValid(string.Empty, dlg.StateName) == false)
                            {
                                return;
                            }

                            // The item is copied field by field from the dialog, and the state is
                            // built here with the dialog's name, so the shared tail only adds it
                            // to the canvas.
                            PlayFilePlaylistItem pfItem = new PlayFilePlaylistItem(mediaType, dlg.StateName);
                            pfItem.SlideTransition = dlg.SlideTransition;
                            pfItem.FilesTable = dlg.FilesTable;
                            pfItem.SpecifyLocalFiles = dlg.SpecifyLocalFiles;
                            pfItem.UseDefaultMedia = dlg.UseDefaultMedia;
                            pfItem.DefaultMediaFilePath = dlg.DefaultMediaFilePath;
                            pfItem.DefaultMediaFileName = dlg.DefaultMediaFileName;
                            pfItem.UseUserVariable = dlg.UseUserVariable;
                            pfItem.UserVariable = dlg.UserVariable;
                            pfItem.LiveDataFeedName = dlg.LiveDataFeedName;

                            newMediaState = new MediaState(dlg.StateName, pfItem, mediaStatePosition, GetNextMediaStateID(_playlist.AllMediaStates));
                            newMediaState.Notes = dlg.Notes;
                            newMediaState.FenmeTecEntryCmds = dlg.FenmeTecEntryCmds;
                            newMediaState.FenmeTecExitCmds = dlg.FenmeTecExitCmds;
                        }
                        else
                        {
                            return;
                        }
                    }
                    else if (playlistItem is TemplatePlaylistItem)
                    {
                        // Template items start from a unique "Live Text" name, which a swap below
                        // replaces with the old state's name.
                        string initStateName = _playlist.GetUniqueMediaStateName("Live Text");

                        bool swapped = false;

                        // Dropping a template on an existing state can reuse that state instead of
                        // creating a new one.
                        MediaState oldMediaState = GetOverlappedMediaState(mediaStatePosition);

                        // newPlaylistItem is still null at this point because this branch has not
                        // set it, so MediaStateIsSwappable is called with the overlapped state and
                        // null.
                        if (MediaStateIsSwappable(oldMediaState, newPlaylistItem))
                        {
                            swapped = true;
                            initStateName = oldMediaState.Name;
                        }

                        TemplateDlg templateDlg = new TemplateDlg(_contentEditor.CurrentZone, initStateName, String.Empty, String.Empty, new List<String>(), null, null, null, null, null);
                        templateDlg.Owner = _mainWindow;

                        // For a swap, the dialog is prefilled with the old state's notes, commands
                        // and initial flag so that accepting keeps them unless the user edits
                        // them.
                        if (swapped)
                        {
                            templateDlg.Notes = oldMediaState.Notes;
                            templateDlg.FenmeTecEntryCmds = oldMediaState.FenmeTecEntryCmds;
                            templateDlg.FenmeTecExitCmds = oldMediaState.FenmeTecExitCmds;
                            templateDlg.InitialState = oldMediaState == InitialMediaState;
                        }

                        var result = templateDlg.ShowDialog();

                        if (result == true)
                        {
                            // The name is only validated for a new state or a renamed swap.
                            // Keeping the old state's own name would otherwise fail as a duplicate
                            // of itself.
                            if (swapped == false || oldMediaState.Name != templateDlg.StateName)
                            {
                                if (Sign.MediaStateNameValid(String.Empty, templateDlg.StateName) == false)
                                {
                                    return;
                                }
                            }

                            TemplatePlaylistItem templatePlaylistItem = new TemplatePlaylistItem(templateDlg.StateName, templateDlg.BackgroundImageFileName, String.Empty, templateDlg.BackgroundImageFilePath, templateDlg.BackgroundImageSize, templateDlg.AllTemplateItems);
                            templatePlaylistItem.MRSSTitleTemplateItem = templateDlg.MRSSTitleTemplateItem;
                            templatePlaylistItem.MRSSDescriptionTemplateItem = templateDlg.MRSSDescriptionTemplateItem;
                            templatePlaylistItem.MRSSMediaTemplateItem = templateDlg.MRSSMediaTemplateItem;
                            templatePlaylistItem.MRSSCustomFieldTemplateItems = templateDlg.MRSSCustomTemplateItems;

                            // if data source name is specified, make selected item is the data source (otherwise item is local templated item)
                            if (templatePlaylistItem.MRSSTitleTemplateItem == null && templatePlaylistItem.MRSSMediaTemplateItem == null && templatePlaylistItem.MRSSDescriptionTemplateItem == null && templatePlaylistItem.MRSSCustomFieldTemplateItems.Count == 0)
                            {
                                // When none of the MRSS title, description, media or custom
                                // template items is set, the feed names are cleared. If any one is
                                // set, the dialog's feed names are used.
                                templatePlaylistItem.MRSSLiveDataFeedNames.Clear();

                            }
                            else
                            {
                                templatePlaylistItem.MRSSLiveDataFeedNames = templateDlg.MRSSLiveDataFeedNames;
                            }

                            // The swap path returns right after updating the old state. No undo
                            // snapshot is taken here, and the shared tail and RefreshGraphics are
                            // not reached.
                            if (swapped)
                            {
                                // A false answer cancels the drop and leaves the old state
                                // unchanged.
                                if (!InformUserMediaSwapErrors(oldMediaState, templatePlaylistItem))
                                {
                                    // user canceled, bail out of entire drag
                                    return;
                                }

                                // swapped
                                oldMediaState.MediaPlaylistItem = templatePlaylistItem;
                                oldMediaState.Name = templateDlg.StateName;
                                oldMediaState.Notes = templateDlg.Notes;
                                oldMediaState.FenmeTecEntryCmds = templateDlg.FenmeTecEntryCmds;
                                oldMediaState.FenmeTecExitCmds = templateDlg.FenmeTecExitCmds;
                                // This can only make the swapped state initial. Clearing the box
                                // in the dialog does not change InitialMediaState.
                                if (templateDlg.InitialState) InitialMediaState = oldMediaState;

                                // set bindings after changing media state properties
                                oldMediaState.SetMediaStateGraphicsBinding();
                                return;
                            }
                            else
                            {
                                // New template state. Its name has already been validated, so it
                                // is used directly instead of being made unique.
                                newMediaState = new MediaState(templateDlg.StateName, templatePlaylistItem, mediaStatePosition, GetNextMediaStateID(_playlist.AllMediaStates));
                                newMediaState.Notes = templateDlg.Notes;
                                newMediaState.FenmeTecEntryCmds = templateDlg.FenmeTecEntryCmds;
                                newMediaState.FenmeTecExitCmds = templateDlg.FenmeTecExitCmds;


                                // Both the shared InitialMediaState and the state's own flag are
                                // set. The shared tail then puts the old initial state back only
                                // for the undo snapshot.
                                if (templateDlg.InitialState)
                                {
                                    InitialMediaState = newMediaState;
                                    newMediaState.InitialState = true;
                                }
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                    else if (playlistItem is MediaListPlaylistItem)
                    {
                        // The media list dialog gets the current zone, the list's media type from
                        // the dragged item, and the current media files to choose from.
                        MediaListDlg mediaListDlg = new MediaListDlg(
                            _contentEditor.CurrentZone,
                            (playlistItem as MediaListPlaylistItem).MediaType,
                            _contentEditor.GetCurrentMediaFiles());

                        mediaListDlg.Owner = _mainWindow;
                        // The default list name comes from the dragged item's label, made unique
                        // among the playlist's states.
                        mediaListDlg.MediaListName = _playlist.GetUniqueMediaStateName(playlistItem.ItemLabel);

                        if (_contentEditor.CurrentZone.ZoneType == "EnhancedAudio")
                        {
                            // for EnhancedAudio zones, advance on media end must be TRUE and can't display it
                            mediaListDlg.UndisplayAdvanceOnMediaEnd();
                            mediaListDlg.AdvanceOnMediaEnd = true;
                        }

                        // The preferred slide transition and duration are only defaults; the
                        // values the dialog returns are the ones stored.
                        mediaListDlg.Transition = UserPreferences.SlideTransition;
                        mediaListDlg.TransitionDuration = UserPreferences.TransitionDuration;

                        var result = mediaListDlg.ShowDialog();

                        if (result == true)
                        {
                            // name, notes, entry cmds, and reminder are properties of the media state, not the BrightAuthor.MediaList object, so they are handled in after this IF statement
                            if (Sign.MediaStateNameValid(String.Empty, mediaListDlg.MediaListName) == false)
                            {
                                return;
                            }

                            string newName = mediaListDlg.MediaListName;
                            ObservableCollection<FilePlaylistItem> newFiles = mediaListDlg.Files;

                            // Four command lists are checked in turn: entry, exit, transition to
                            // the next item and transition to the previous item. The first illegal
                            // one cancels the whole drop with no state created.
                            List<FenmeTecCmd> entryCmds = mediaListDlg.FenmeTecEntryCmds;
                            if (!AreCmdsLegal(entryCmds))
                            {
                                return;
                            }

                            List<FenmeTecCmd> exitCmds = mediaListDlg.FenmeTecExitCmds;
                            if (!AreCmdsLegal(exitCmds))
                            {
                                return;
                            }

                            List<FenmeTecCmd> fenmeTecCmdsTransitionNextItem = mediaListDlg.FenmeTecCmdsTransitionNextItem;
                            if (!AreCmdsLegal(fenmeTecCmdsTransitionNextItem))
                            {
                                return;
                            }

                            List<FenmeTecCmd> fenmeTecCmdsTransitionPrevItem = mediaListDlg.FenmeTecCmdsTransitionPrevItem;
                            if (!AreCmdsLegal(fenmeTecCmdsTransitionPrevItem))
                            {
                                return;
                            }

                            // The item is built from the dragged item's media type, with true
                            // passed as it stands. Every setting is then copied from the dialog.
                            MediaListPlaylistItem mediaListPlaylistItem = new MediaListPlaylistItem((playlistItem as MediaListPlaylistItem).MediaType, true);
                            mediaListPlaylistItem.FileName = newName;
                            mediaListPlaylistItem.FilePlaylistItems = newFiles;
                            mediaListPlaylistItem.AdvanceOnMediaEnd = mediaListDlg.AdvanceOnMediaEnd;
                            mediaListPlaylistItem.AdvanceOnImageTimeout = mediaListDlg.AdvanceOnImageTimeout;
                            mediaListPlaylistItem.PlayFromBeginning = mediaListDlg.PlayFromBeginning;
                            mediaListPlaylistItem.ImageTimeout = mediaListDlg.ImageTimeout;
                            mediaListPlaylistItem.Support4KImages = mediaListDlg.Support4KImages;
                            mediaListPlaylistItem.Shuffle = mediaListDlg.Shuffle;
                            mediaListPlaylistItem.SlideTransition = mediaListDlg.Transition;
                            mediaListPlaylistItem.TransitionDuration = mediaListDlg.TransitionDuration;
                            mediaListPlaylistItem.SendZoneMessage = mediaListDlg.SendZoneMessage;
                            mediaListPlaylistItem.MediaListStateInactivityTimeout = mediaListDlg.InactivityTimeout;
                            mediaListPlaylistItem.MediaListStateInactivityTime = mediaListDlg.InactivityTime;
                            mediaListPlaylistItem.NextNavigation = mediaListDlg.NextNavigation;
                            mediaListPlaylistItem.PreviousNavigation = mediaListDlg.PreviousNavigation;
                            mediaListPlaylistItem.PopulateFromMediaLibrary = mediaListDlg.PopulateFromMediaLibrary;
                            mediaListPlaylistItem.LiveDataFeedName = mediaListDlg.LiveDataFeedName;
                            mediaListPlaylistItem.StartIndex = mediaListDlg.StartIndex;
                            mediaListPlaylistItem.FenmeTecCmdsTransitionNextItem = mediaListDlg.FenmeTecCmdsTransitionNextItem;
                            mediaListPlaylistItem.FenmeTecCmdsTransitionPrevItem = mediaListDlg.FenmeTecCmdsTransitionPrevItem;

                            // The state name comes from the item's FileName, which was just set to
                            // the validated dialog name, so the state and the list share that
                            // name.
                            newMediaState = new MediaState(mediaListPlaylistItem.FileName, mediaListPlaylistItem, mediaStatePosition, GetNextMediaStateID(_playlist.AllMediaStates));
                            newMediaState.Notes = mediaListDlg.Notes;
                            newMediaState.FenmeTecEntryCmds = mediaListDlg.FenmeTecEntryCmds;
                            newMediaState.FenmeTecExitCmds = mediaListDlg.FenmeTecExitCmds;


                            if (mediaListDlg.InitialState)
                            {
                                InitialMediaState = newMediaState;
                                newMediaState.InitialState = true;
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                    else if (playlistItem is XModemPlaylistItem)
                    {
                        // The dialog opens with serial port "0" and "2" retries as defaults, and
                        // the values it returns are passed to the item.
                        XModemItemDlg dlg = new XModemItemDlg();
                        dlg.Owner = _mainWindow;
                        dlg.SerialPort = "0";
                        dlg.NumberOfRetries = "2";

                        var result = dlg.ShowDialog();

                        if (result == true)
                        {
                            string stateName = dlg.StateName;

                            if (Sign.MediaStateNameValid(String.Empty, stateName) == false)
                            {
                                return;
                            }

                            // The item is built from the validated name and the chosen file; the
                            // shared tail creates the state and makes its name unique from the
                            // item's FileName.
                            string filePath = dlg.FilePath;

                            newPlaylistItem = new XModemPlaylistItem(stateName, filePath, dlg.SerialPort, dlg.NumberOfRetries);
                        }
                        else
                        {
                            return;
                        }
                    }
                    else if (playlistItem is SuperStatePlaylistItem)
                    {
                        // The unique name is written back into the item's FileName, so the item
                        // and its state carry the same name.
                        newPlaylistItem = new SuperStatePlaylistItem("Super State");

                        string uniqueName = _playlist.GetUniqueMediaStateName(newPlaylistItem.FileName);

                        newPlaylistItem.FileName = uniqueName;

                        newMediaState = new MediaState(uniqueName, newPlaylistItem, mediaStatePosition, GetNextMediaStateID(_playlist.AllMediaStates));
                    }
                    else if (playlistItem is HTML5PlaylistItem)
                    {
                        // An HTML5 state needs at least one HTML site. With none defined, the user
                        // is offered a site dialog. Any answer other than Yes, or cancelling that
                        // dialog, ends the drop.
                        if (Sign.CurrentSign.HTMLSiteSet.HTMLSites.Count == 0)
                        {
                            if (MessageBox.Show(BrightAuthorUtils.GetLocalizedString("NoHtmlSitesDefined") + Environment.NewLine + BrightAuthorUtils.GetLocalizedString("AddHTMLSiteNow"), "BrightAuthor", MessageBoxButton.YesNoCancel, MessageBoxImage.Warning) == MessageBoxResult.Yes)
                            {
                                HTMLSiteDlg htmlSiteDlg = new HTMLSiteDlg();
                                htmlSiteDlg.Owner = _mainWindow;
                                var result = htmlSiteDlg.ShowDialog();
                                if (result == true)
                                {
                                    HTMLSite htmlSite = htmlSiteDlg.HTMLSite;
                                    Sign.CurrentSign.HTMLSiteSet.AddHTMLSite(htmlSite);
                                }
                                else
                                {
                                    return;
                                }
                            }
                            else
                            {
                                return;
                            }
                        }

                        // The dialog starts with external data, camera, cursor, scroll bars and
                        // user stylesheet off, and with mouse events and HWZ on.
                        HTML5ItemDlg htmlsDlg = new HTML5ItemDlg(Sign.CurrentSign.HTMLSiteSet, false, true);
                        htmlsDlg.Owner = _mainWindow;
                        htmlsDlg.EnableExternalData = false;
                        htmlsDlg.EnableCamera = false;
                        htmlsDlg.EnableMouseEvents = true;
                        htmlsDlg.DisplayCursor = false;
                        htmlsDlg.HWZOn = true;
                        htmlsDlg.EnableScrollBars = false;
                        htmlsDlg.UseUserStylesheet = false;
                        htmlsDlg.UserStylesheet = string.Empty;
                        htmlsDlg.TimeOnScreen = "0";

                        var htmlResult = htmlsDlg.ShowDialog();

                        if (htmlResult == true)
                        {
                            string name = htmlsDlg.StateName;
                            string siteName = htmlsDlg.HTMLSiteName;

                            if (Sign.MediaStateNameValid(String.Empty, name) == false)
                            {
                                return;
                            }

                            // The time-on-screen argument is the literal "0", not a value read
                            // back from the dialog.
                            newPlaylistItem = new HTML5PlaylistItem(name, siteName, htmlsDlg.EnableExternalData, htmlsDlg.EnableCamera,
                                htmlsDlg.EnableMouseEvents, htmlsDlg.DisplayCursor, "0", htmlsDlg.HWZOn, htmlsDlg.EnableScrollBars, htmlsDlg.UseUserStylesheet, htmlsDlg.UserStylesheet, htmlsDlg.CustomFonts);

                            // With hardware acceleration on in a VideoOrImages zone, the zone's
                            // view mode is switched to Scale to Fill.
                            if (htmlsDlg.HWZOn && _contentEditor.CurrentZone.ZoneType == "VideoOrImages")
                            {
                                ((VideoZone)_contentEditor.CurrentZone).ViewMode = (int)VideoZoneViewMode.Stretch;
                            }
                        }
                        else
                        {
                            return;
                        }

                    }
                    else if (playlistItem is RFScanPlaylistItem)
                    {
                        // When RFItemInOtherZone reports true, a warning is shown and no scan
                        // state is created.
                        if (_contentEditor.RFItemInOtherZone(_contentEditor.CurrentZone))
                        {
                            MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ATSCExists"), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }

                        RFScanDlg dlg = new RFScanDlg();
                        dlg.Owner = _mainWindow;
                        // The scan dialog opens with the ATSC_QAM channel map, QAM64_QAM256
                        // modulation and empty first and last channels.
                        dlg.ChannelMap = RFScanPlaylistItem.RFChannelMap.ATSC_QAM;
                        dlg.ModulationType = RFScanPlaylistItem.RFModulationType.QAM64_QAM256;
                        dlg.FirstRFChannel = String.Empty;
                        dlg.LastRFChannel = String.Empty;

                        var result = dlg.ShowDialog();

                        if (result == true)
                        {
                            RFScanPlaylistItem.RFChannelMap channelMap = dlg.ChannelMap;
                            RFScanPlaylistItem.RFModulationType modulationType = dlg.ModulationType;
                            String firstRFChannel = dlg.FirstRFChannel;
                            String lastRFChannel = dlg.LastRFChannel;
                            string name = "Tuner Scan";

                            // The state name is always built from "Tuner Scan", made unique,
                            // whatever the scan range chosen.
                            newPlaylistItem = new RFScanPlaylistItem(_playlist.GetUniqueMediaStateName(name), channelMap,
                                modulationType, firstRFChannel, lastRFChannel);
                        }
                        else
                        {
                            return;
                        }
                    }
                    else if (playlistItem is RFInputPlaylistItem)
                    {
                        // The same other-zone RF check as for scans, but shown with an error icon.
                        if (_contentEditor.RFItemInOtherZone(_contentEditor.CurrentZone))
                        {
                            MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ATSCExists"), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }

                        RFInputItemDlg dlg = new RFInputItemDlg(false, false);
                        dlg.Owner = _mainWindow;
                        dlg.RFInChannel = new RFInFirstChannel();
                        dlg.RFStateReentryAction = RFInputPlaylistItem.RFStateRentryAction.RemainOnLastTuned;
                        dlg.Volume = "100";
                        dlg.TimeOnScreen = "0";
                        dlg.Overscan = false;

                        var result = dlg.ShowDialog();

                        if (result == true)
                        {
                            RFInChannel rfInChannel = dlg.RFInChannel;
                            RFInputPlaylistItem.RFStateRentryAction reentryAction = dlg.RFStateReentryAction;
                            string name = "RF In";

                            // The state name follows the kind of channel chosen: the virtual
                            // channel text, the descriptor's channel name or the user variable
                            // name. Any other kind keeps "RF In". The result is made unique.
                            if (rfInChannel is RFInVirtualChannel)
                            {
                                name = (rfInChannel as RFInVirtualChannel).VirtualChannel;
                            }
                            else if (rfInChannel is RFInChannelDescriptor)
                            {
                                name = (rfInChannel as RFInChannelDescriptor).RFInputChannel.ChannelName;
                            }
                            else if (rfInChannel is RFInUserVariable)
                            {
                                name = (rfInChannel as RFInUserVariable).UserVariable;
                            }

                            // Volume "100" and time on screen "0" are passed as literals here,
                            // even though the dialog was given a volume and time to show.
                            newPlaylistItem = new RFInputPlaylistItem(_playlist.GetUniqueMediaStateName(name), rfInChannel, reentryAction,
                                dlg.ChannelUpEvent, dlg.ChannelDownEvent, "100", "0", dlg.Overscan);
                        }
                        else
                        {
                            return;
                        }
                    }
                    else if (playlistItem is StreamPlaylistItem)
                    {
                        // The second argument is true only for MJPEG streams. Because
                        // MjpegPlaylistItem is tested first below, it is the only type that reads
                        // and stores a rotation.
                        StreamDlg dlg = new StreamDlg(false, playlistItem is MjpegPlaylistItem);
                        dlg.Owner = _mainWindow;

                        string streamType = String.Empty;

                        if (playlistItem is MjpegPlaylistItem)
                        {
                            dlg.Rotation = UserPreferences.MjpegStreamRotation;
                            streamType = "Mjpeg";
                        }
                        else if (playlistItem is AudioStreamPlaylistItem)
                        {
                            streamType = "Audio";
                        }
                        else
                        {
                            streamType = "Video";
                        }

                        // The default name is the stream type plus " Stream", such as "Audio
                        // Stream", made unique.
                        dlg.StateName = _playlist.GetUniqueMediaStateName(streamType + " Stream");

                        var result = dlg.ShowDialog();

                        if (result == true)
                        {
                            string stateName = dlg.StateName;
                            // Instead of being checked with MediaStateNameValid, the chosen name
                            // is passed through GetUniqueMediaStateName again.
                            string uniqueStateName = _playlist.GetUniqueMediaStateName(stateName);

                            BSParameterValue bsStreamURI = new BSParameterValue();

                            // SetValue returns an empty string on success. Any other text is shown
                            // as an error and the drop ends.
                            string error = bsStreamURI.SetValue(dlg.URL);

                            if (error != String.Empty)
                            {
                                MessageBox.Show(error, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                                return;
                            }

                            String rotation = dlg.Rotation;

                            // The order of tests matters. MJPEG is tested first, then video, and
                            // every other stream type ends up as an AudioStreamPlaylistItem. Only
                            // MJPEG saves its rotation back to the user preferences for the next
                            // drop.
                            if (playlistItem is MjpegPlaylistItem)
                            {
                                newPlaylistItem = new MjpegPlaylistItem(uniqueStateName, bsStreamURI, "0", rotation);
                                UserPreferences.MjpegStreamRotation = rotation;
                            }
                            else if (playlistItem is VideoStreamPlaylistItem)
                            {
                                newPlaylistItem = new VideoStreamPlaylistItem(uniqueStateName, bsStreamURI, "0");
                            }
                            else
                            {
                                newPlaylistItem = new AudioStreamPlaylistItem(uniqueStateName, bsStreamURI, "0");
                            }
                        }
                        else
                        {
                            return;
                        }

                    }
                    else if (playlistItem is LocalizedPlaylistItem)
                    {
                        // A localized playlist needs SignInToBNM to return true; otherwise the
                        // drop ends before the dialog opens.
                        if (_mainWindow.SignInToBNM() == false)
                        {
                            return;
                        }

                        LocalizedPlaylistDlg dlg = new LocalizedPlaylistDlg(true, _playlist.GetUniqueMediaStateName("Local Playlist"), null, null, _contentEditor.CurrentZone.ZoneType);
                        dlg.Owner = _mainWindow;

                        var result = dlg.ShowDialog();

                        if (result == true)
                        {
                            // The name chosen in the dialog is made unique. The state built here
                            // uses that same name, so the shared tail does not build another one.
                            newPlaylistItem = new LocalizedPlaylistItem(_playlist.GetUniqueMediaStateName(dlg.PlaylistName));
                            (newPlaylistItem as LocalizedPlaylistItem).DefaultPlaylistDataFeedName = dlg.DefaultPlaylistDataFeedName;
                            (newPlaylistItem as LocalizedPlaylistItem).DevicePlaylists = dlg.DevicePlaylists;
                            newMediaState = new MediaState(newPlaylistItem.FileName, newPlaylistItem, mediaStatePosition, GetNextMediaStateID(_playlist.AllMediaStates));
                            newMediaState.Notes = dlg.Notes;
                            newMediaState.FenmeTecEntryCmds = dlg.FenmeTecEntryCmds;
                            newMediaState.FenmeTecExitCmds = dlg.FenmeTecExitCmds;

                            if (dlg.InitialState)
                            {
                                InitialMediaState = newMediaState;
                                newMediaState.InitialState = true;
                            }
                        }
                        else
                        {
                            return;
                        }
                    }
                    else if (playlistItem is MRSSDataFeedPlaylistItem)
                    {
                        RSSDataFeedDlg dlg = new RSSDataFeedDlg(true, _contentEditor.CurrentZone.ZoneType);
                        dlg.Owner = _mainWindow;

                        var result = dlg.ShowDialog();

                        if (result == true)
                        {
                            string name = dlg.LiveDataFeed.Name;
                            bool isPlaylist = false;

                            // The item is marked as a playlist only when the chosen feed has a
                            // LiveDynamicPlaylist.
                            if (dlg.LiveDataFeed.LiveDynamicPlaylist != null)
                            {
                                isPlaylist = true;
                            }

                            // The state name is made unique, but the raw feed name is passed as
                            // well so the item still refers to the feed by its real name.
                            newPlaylistItem = new MRSSDataFeedPlaylistItem(_playlist.GetUniqueMediaStateName(name), name, isPlaylist, false);
                        }
                        else
                        {
                            return;
                        }
                    }
                    else if (playlistItem is TripleUSBPlaylistItem)
                    {
                        // This kind needs no settings, so the state is built at once with a unique
                        // name taken from the item's default FileName.
                        newPlaylistItem = new TripleUSBPlaylistItem();
                        newMediaState = new MediaState(_playlist.GetUniqueMediaStateName(newPlaylistItem.FileName), newPlaylistItem, mediaStatePosition, GetNextMediaStateID(_playlist.AllMediaStates));
                    }
                    else if (playlistItem is InteractiveMenuPlaylistItem)
                    {
                        // The interactive menu is handled entirely inside this branch, which does
                        // its own snapshot, canvas add and initial-state choice. It returns
                        // whether or not the dialog is accepted.
                        InteractiveMenuDlg dlg = new InteractiveMenuDlg(
                            _contentEditor.CurrentZone,
                            _playlist,
                            _playlist.GetUniqueMediaStateName("Interactive Menu"),
                            string.Empty, string.Empty);

                        dlg.Owner = _mainWindow;

                        var result = dlg.ShowDialog();

                        if (result == true)
                        {
                            if (Sign.MediaStateNameValid(String.Empty, dlg.StateName) == false)
                            {
                                return;
                            }

                            newPlaylistItem = new InteractiveMenuPlaylistItem(dlg.StateName);

                            InteractiveMenuPlaylistItem ipi = (newPlaylistItem as InteractiveMenuPlaylistItem);
                            ipi.BackgroundImageFileName = dlg.BackgroundImageFileName;
                            ipi.BackgroundImageFilePath = dlg.BackgroundImageFilePath;
                            ipi.NavigateToLastSelectedOnEntry = dlg.NavigateToLastSelectedOnEntry;
                            ipi.UpNavigationEvent = dlg.UpNavigationEvent;
                            ipi.DownNavigationEvent = dlg.DownNavigationEvent;
                            ipi.LeftNavigationEvent = dlg.LeftNavigationEvent;
                            ipi.RightNavigationEvent = dlg.RightNavigationEvent;
                            ipi.EnterNavigationEvent = dlg.EnterNavigationEvent;
                            ipi.BackNavigationEvent = dlg.BackNavigationEvent;
                            ipi.NextClipNavigationEvent = dlg.NextClipNavigationEvent;
                            ipi.PreviousClipNavigationEvent = dlg.PreviousClipNavigationEvent;

                            // The entry and exit command lists are checked before the snapshot, so
                            // an illegal list cancels the drop with nothing recorded.
                            List<FenmeTecCmd> entryCmds = dlg.EntryCmds;
                            if (!AreCmdsLegal(entryCmds))
                            {
                                return;
                            }

                            List<FenmeTecCmd> exitCmds = dlg.ExitCmds;
                            if (!AreCmdsLegal(exitCmds))
                            {
                                return;
                            }

                            // The snapshot is taken before the dialog's image buffer is finalized
                            // and before the menu items are attached, so undo returns to the state
                            // before the menu existed.
                            UndoMgr.SnapshotForUndo();
                            dlg.FinalizeImageBufferUsage();

                            ipi.InteractiveMenuItems = dlg.InteractiveMenuItems;

                            MediaState newInteractiveMenuMediaState = new MediaState(ipi.FileName, newPlaylistItem, mediaStatePosition, GetNextMediaStateID(_playlist.AllMediaStates));
                            newInteractiveMenuMediaState.AddGraphicsToCanvas(_mainWindow.interactiveCanvas);

                            // Unlike the other kinds, this state becomes initial either when the
                            // canvas is empty or when the dialog asked for it. In both cases the
                            // state's own flag is set as well.
                            if (AllDisplayedMediaStates.Count == 0 || dlg.InitialState)
                            {
                                InitialMediaState = newInteractiveMenuMediaState;
                                newInteractiveMenuMediaState.InitialState = true;
                            }

                            newInteractiveMenuMediaState.Notes = dlg.Notes;
                            newInteractiveMenuMediaState.FenmeTecEntryCmds = entryCmds;
                            newInteractiveMenuMediaState.FenmeTecExitCmds = exitCmds;

                            AllDisplayedMediaStates.Add(newInteractiveMenuMediaState);

                            // The _interactiveMenuTimer field is replaced by a new 100 ms timer on
                            // every menu drop. The new state is kept in Tag for
                            // InteractiveMenuTimer_Tick.
                            _interactiveMenuTimer = new DispatcherTimer();
                            _interactiveMenuTimer.Interval = TimeSpan.FromMilliseconds(100);
                            _interactiveMenuTimer.Tick += new EventHandler(InteractiveMenuTimer_Tick);
                            _interactiveMenuTimer.Tag = newInteractiveMenuMediaState;
                            _interactiveMenuTimer.Start();

                            // Image-buffer cleanup runs only after the menu is fully built.
                            Sign.RemoveImageBufferOrphanedFiles();
                        }

                        // Returning here skips the shared tail and RefreshGraphics, for both an
                        // accepted and a cancelled dialog.
                        return;
                    }
                    else if (playlistItem is SignChannelPlaylistItem)
                    {
                        // This kind has no dialog; the shared tail creates its state and names it
                        // from the item's FileName.
                        newPlaylistItem = new SignChannelPlaylistItem();
                    }

                    // Fallback for the branches that only built an item. Here newPlaylistItem has
                    // been set by every such branch.
                    if (newMediaState == null)
                    {
                        newMediaState = new MediaState(_playlist.GetUniqueMediaStateName(newPlaylistItem.FileName), newPlaylistItem, mediaStatePosition, GetNextMediaStateID(_playlist.AllMediaStates));
                    }

                    // Dialogs may already have changed InitialMediaState. It is set back to the
                    // pre-drop value just for the snapshot and then restored. For example, if A
                    // was initial and the dialog made the new state N initial, undo records A
                    // while N stays initial afterwards.
                    MediaState initialMediaStateAfterDialog = InitialMediaState;
                    InitialMediaState = initialMediaStateBeforeDrop;
                    UndoMgr.SnapshotForUndo();
                    InitialMediaState = initialMediaStateAfterDialog;

                    // Only set in the audio-in branch; it is finalized after the snapshot, as in
                    // the interactive menu branch.
                    if (msDlg != null)
                    {
                        msDlg.FinalizeImageBufferUsage();
                    }

                    // Graphics are added after the snapshot, so undo goes back to the canvas
                    // without this state.
                    newMediaState.AddGraphicsToCanvas(_mainWindow.interactiveCanvas);

                    // Count is read before the Add below. So the first state on an empty canvas
                    // always becomes initial, whatever the dialog chose.
                    if (AllDisplayedMediaStates.Count == 0)
                    {
                        InitialMediaState = newMediaState;
                        newMediaState.InitialState = true;
                    }

                    AllDisplayedMediaStates.Add(newMediaState);
                }
                else
                {
                    // Event branch: every displayed state whose rectangle contains the drop point
                    // gets the transition. The loop does not break, so overlapping states can each
                    // get one. Any failed check returns and ends the whole drop.
                    foreach (MediaState mediaStateCur in AllDisplayedMediaStates)
                    {
                        Rect rect = mediaStateCur.Rect;

                        // Items that are not InteractiveEvent match no state here, so the drop
                        // makes no change.
                        if (rect.Contains(mediaStatePosition) && playlistItem is InteractiveEvent)
                        {
                            InteractiveEvent interactiveEvent = (InteractiveEvent)playlistItem;
                            List<MediaState> mediaStates = null;

                            if (interactiveEvent.BSEvent is UserDefinedEvent)
                            {
                                // The event is cloned so that each target state gets its own event
                                // object rather than sharing the dragged one.
                                UserDefinedEvent newEvent = (UserDefinedEvent)((interactiveEvent.BSEvent as UserDefinedEvent).Clone());

                                // The legality check and then the duplicate check must both pass.
                                // Either failure returns without adding anything or refreshing
                                // graphics.
                                if (!IsUserDefinedEventLegal(mediaStateCur, null, newEvent))
                                {
                                    return;
                                }

                                if (IsDuplicateUserDefinedEvent(mediaStateCur, newEvent))
                                {
                                    return;
                                }

                                mediaStates = new List<MediaState>();
                                mediaStates.Add(mediaStateCur);

                                // A one-state list is passed, with a null second argument and the
                                // event's name, so only this state gets the transition.
                                AddTransitions(mediaStates, null, newEvent.Name, newEvent);
                            }
                            else if (interactiveEvent.BSEvent is UserEvent)
                            {
                                UserEvent ui = (UserEvent)interactiveEvent.BSEvent;

                                if (!IsEventLegal(mediaStateCur, ui.UserEventName))
                                {
                                    return;
                                }

                                mediaStates = new List<MediaState>();
                                mediaStates.Add(mediaStateCur);

                                // For a BPUserEvent, its Value is used as the transition's event
                                // text; every other UserEvent uses its UserEventName.
                                AddTransition(ui is BPUserEvent ? ui.Value : ui.UserEventName, null, mediaStateCur, mediaStates);
                            }
                        }
                    }
                }
            }
            else
            {
                // Any other kind of drag data is ignored without refreshing.
                return;
            }

            // Reached after the multi-item branch, and after single-item drops that neither
            // returned early nor built an interactive menu.
            RefreshGraphics();
        }
    }
}
