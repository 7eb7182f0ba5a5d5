/*
 * Opens a modal dialog to edit one media state of an interactive playlist and writes the edited
 * values back only when the user confirms. The dialog is chosen by the runtime type of the state's
 * playlist item. Every branch follows the same order: seed the dialog from the state and its item,
 * show it, validate the new name with Sign.MediaStateNameValid and, in most branches, the command
 * lists with AreCmdsLegal, take an undo snapshot, then assign. Beyond the item itself, edits touch
 * shared state: InitialMediaState, outgoing and incoming transitions of this and other states, and
 * image buffer files. The generic branch can also swap the state's item for a fresh clone of
 * another library file, and then deletes an outgoing transition whose event the new media type
 * cannot raise.
 */
using System.Collections.Generic;
using System.Drawing.Design;
using System.Web;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Xml.Schema;
using System.Xml.Serialization;

namespace BrightAuthor
{
    public partial class InteractivePlaylist
    {
        /// <summary>
        /// Edits the given state in place; nothing is returned. Type tests run in order and the
        /// first match wins, so an item is handled by the earliest branch whose type it is or
        /// derives from. Any item type not named in the first six tests falls to the final generic
        /// branch. Any validation failure returns before UndoMgr.SnapshotForUndo and before any
        /// assignment, so a rejected edit leaves the state, its item and the undo history
        /// untouched.
        /// </summary>
        private void EditMediaState(MediaState mediaState)
        {
            // Read once up front; only the generic branch uses it. For an AudioInPlaylistItem it
            // is replaced with image files, and the generic file-swap path re-reads it.
            var mediaFiles = _contentEditor.GetCurrentMediaFiles();

            // Localized items keep FileName equal to the state name; both are set from
            // dlg.PlaylistName on confirm.
            if (mediaState.MediaPlaylistItem is LocalizedPlaylistItem)
            {
                var localizedPlaylistItem = mediaState.MediaPlaylistItem as LocalizedPlaylistItem;

                var dlg = new LocalizedPlaylistDlg(true,
                                                    localizedPlaylistItem.FileName,
                                                    localizedPlaylistItem.DefaultPlaylistDataFeedName,
                                                    localizedPlaylistItem.DevicePlaylists,
                                                    _contentEditor.CurrentZone.ZoneType);
                // Setting Owner keeps the modal dialog above the main window.
                dlg.Owner = _mainWindow;
                // The checkbox starts checked only when this state is the current initial state.
                dlg.InitialState = (mediaState == InitialMediaState);
                dlg.Notes = mediaState.Notes;
                dlg.FenmeTecEntryCmds = mediaState.FenmeTecEntryCmds;
                dlg.FenmeTecExitCmds = mediaState.FenmeTecExitCmds;

                // ShowDialog returns a nullable bool, and only an explicit true applies the edit;
                // false or null, as when the window is closed, leaves everything as it was.
                var result = dlg.ShowDialog();
                if (result == true)
                {
                    // The old name is passed with the new one so an unchanged name can be told
                    // apart from a rename; a false result abandons the whole edit.
                    if (!Sign.MediaStateNameValid(mediaState.Name, dlg.PlaylistName))
                        return;

                    // Entry and exit command lists are each checked; either one failing abandons
                    // the edit before the snapshot.
                    if (!AreCmdsLegal(dlg.FenmeTecEntryCmds))
                        return;

                    if (!AreCmdsLegal(dlg.FenmeTecExitCmds))
                        return;

                    // The snapshot must come after validation and before the first assignment, so
                    // that undo restores the pre-edit values and a rejected edit adds no undo
                    // step.
                    UndoMgr.SnapshotForUndo();

                    mediaState.Name = dlg.PlaylistName;
                    localizedPlaylistItem.FileName = dlg.PlaylistName;
                    localizedPlaylistItem.DefaultPlaylistDataFeedName = dlg.DefaultPlaylistDataFeedName;
                    localizedPlaylistItem.DevicePlaylists = dlg.DevicePlaylists;
                    // Checking the box makes this the initial state; unchecking it does not clear
                    // InitialMediaState, which keeps its previous value.
                    if (dlg.InitialState)
                        InitialMediaState = mediaState;
                    mediaState.Notes = dlg.Notes;
                    mediaState.FenmeTecEntryCmds = dlg.FenmeTecEntryCmds;
                    mediaState.FenmeTecExitCmds = dlg.FenmeTecExitCmds;
                    // Runs after every field is written so the redraw reflects the new name and
                    // values.
                    RefreshGraphics();
                }
            }
            else if (mediaState.MediaPlaylistItem is TemplatePlaylistItem)
            {
                // Template items carry the same name rule: FileName is set from dlg.StateName
                // along with the state name.
                var templatePlaylistItem = mediaState.MediaPlaylistItem as TemplatePlaylistItem;
                // The dialog receives the zone plus every template setting; BackgroundImageSize is
                // not passed in and is read back from the dialog alone.
                var dlg = new TemplateDlg(_contentEditor.CurrentZone,
                                          templatePlaylistItem.FileName,
                                          templatePlaylistItem.BackgroundImageFileName,
                                          templatePlaylistItem.BackgroundImageFilePath,
                                          templatePlaylistItem.MRSSLiveDataFeedNames,
                                          templatePlaylistItem.MRSSTitleTemplateItem,
                                          templatePlaylistItem.MRSSDescriptionTemplateItem,
                                          templatePlaylistItem.MRSSMediaTemplateItem,
                                          templatePlaylistItem.MRSSCustomFieldTemplateItems,
                                          templatePlaylistItem.TemplateItems);
                dlg.Owner = _mainWindow;
                // Same initial-state seeding as the other dialogs; confirming with the box checked
                // makes this state initial.
                dlg.InitialState = (mediaState == InitialMediaState);
                dlg.Notes = mediaState.Notes;
                dlg.FenmeTecEntryCmds = mediaState.FenmeTecEntryCmds;
                dlg.FenmeTecExitCmds = mediaState.FenmeTecExitCmds;

                var result = dlg.ShowDialog();
                if (result == true)
                {
                    // Name and both command lists are validated before any template field is
                    // touched.
                    if (!Sign.MediaStateNameValid(mediaState.Name, dlg.StateName))
                        return;

                    if (!AreCmdsLegal(dlg.FenmeTecEntryCmds))
                        return;

                    if (!AreCmdsLegal(dlg.FenmeTecExitCmds))
                        return;

                    UndoMgr.SnapshotForUndo();

                    mediaState.Name = dlg.StateName;
                    templatePlaylistItem.FileName = dlg.StateName;
                    if (dlg.InitialState)
                        InitialMediaState = mediaState;
                    templatePlaylistItem.BackgroundImageFileName = dlg.BackgroundImageFileName;
                    templatePlaylistItem.BackgroundImageFilePath = dlg.BackgroundImageFilePath;
                    // Taken only from the dialog, since it was never passed in.
                    templatePlaylistItem.BackgroundImageSize = dlg.BackgroundImageSize;
                    templatePlaylistItem.MRSSTitleTemplateItem = dlg.MRSSTitleTemplateItem;
                    templatePlaylistItem.MRSSDescriptionTemplateItem = dlg.MRSSDescriptionTemplateItem;
                    templatePlaylistItem.MRSSMediaTemplateItem = dlg.MRSSMediaTemplateItem;
                    templatePlaylistItem.MRSSCustomFieldTemplateItems = dlg.MRSSCustomTemplateItems;
                    // The feed names are kept only while at least one MRSS template slot is used.
                    // If the title, media and description items are all null and the custom list
                    // is empty, the existing list is cleared in place; otherwise it is replaced by
                    // the dialog's list. dlg.MRSSCustomTemplateItems must be non-null here,
                    // because its Count is read.
                    if (templatePlaylistItem.MRSSTitleTemplateItem == null &&
                       templatePlaylistItem.MRSSMediaTemplateItem == null &&
                       templatePlaylistItem.MRSSDescriptionTemplateItem == null &&
                       templatePlaylistItem.MRSSCustomFieldTemplateItems.Count == 0)
                        templatePlaylistItem.MRSSLiveDataFeedNames.Clear();
                    else
                        templatePlaylistItem.MRSSLiveDataFeedNames = dlg.MRSSLiveDataFeedNames;
                    // AllTemplateItems, not the TemplateItems passed in, becomes the item's list.
                    templatePlaylistItem.TemplateItems = dlg.AllTemplateItems;
                    mediaState.Notes = dlg.Notes;
                    mediaState.FenmeTecEntryCmds = dlg.FenmeTecEntryCmds;
                    mediaState.FenmeTecExitCmds = dlg.FenmeTecExitCmds;
                    RefreshGraphics();
                }
            }
            else if (mediaState.MediaPlaylistItem is PlayFilePlaylistItem)
            {
                var playFilePlaylistItem = mediaState.MediaPlaylistItem as PlayFilePlaylistItem;
                // The dialog gets the item itself as well as each of its settings, which are
                // seeded one by one below and copied back one by one on confirm.
                var dlg = new PlayFileDlg(playFilePlaylistItem.MediaType, playFilePlaylistItem);
                dlg.Owner = _mainWindow;
                // The name field is seeded from the item's FileName, while validation below
                // compares against mediaState.Name. Both the state and the item receive
                // dlg.StateName on confirm.
                dlg.StateName = playFilePlaylistItem.FileName;
                dlg.SlideTransition = playFilePlaylistItem.SlideTransition;
                dlg.SpecifyLocalFiles = playFilePlaylistItem.SpecifyLocalFiles;
                dlg.UseDefaultMedia = playFilePlaylistItem.UseDefaultMedia;
                dlg.DefaultMediaFilePath = playFilePlaylistItem.DefaultMediaFilePath;
                dlg.DefaultMediaFileName = playFilePlaylistItem.DefaultMediaFileName;
                dlg.UseUserVariable = playFilePlaylistItem.UseUserVariable;
                dlg.UserVariable = playFilePlaylistItem.UserVariable;
                dlg.LiveDataFeedName = playFilePlaylistItem.LiveDataFeedName;
                dlg.FilesTable = playFilePlaylistItem.FilesTable;
                dlg.Notes = mediaState.Notes;
                dlg.FenmeTecEntryCmds = mediaState.FenmeTecEntryCmds;
                dlg.FenmeTecExitCmds = mediaState.FenmeTecExitCmds;

                var result = dlg.ShowDialog();
                if (result == true)
                {
                    // Same validation chain as the other branches; the item's fields are written
                    // only after it passes.
                    if (!Sign.MediaStateNameValid(mediaState.Name, dlg.StateName))
                        return;

                    if (!AreCmdsLegal(dlg.FenmeTecEntryCmds))
                        return;

                    if (!AreCmdsLegal(dlg.FenmeTecExitCmds))
                        return;

                    // Snapshot before the item and state fields are overwritten.
                    UndoMgr.SnapshotForUndo();

                    mediaState.Name = dlg.StateName;
                    playFilePlaylistItem.FileName = dlg.StateName;
                    playFilePlaylistItem.SlideTransition = dlg.SlideTransition;
                    playFilePlaylistItem.SpecifyLocalFiles = dlg.SpecifyLocalFiles;
                    playFilePlaylistItem.UseDefaultMedia = dlg.UseDefaultMedia;
                    playFilePlaylistItem.DefaultMediaFilePath = dlg.DefaultMediaFilePath;
                    playFilePlaylistItem.DefaultMediaFileName = dlg.DefaultMediaFileName;
                    playFilePlaylistItem.UseUserVariable = dlg.UseUserVariable;
                    playFilePlaylistItem.UserVariable = dlg.UserVariable;
                    playFilePlaylistItem.LiveDataFeedName = dlg.LiveDataFeedName;
                    playFilePlaylistItem.FilesTable = dlg.FilesTable;
                    mediaState.Notes = dlg.Notes;
                    mediaState.FenmeTecEntryCmds = dlg.FenmeTecEntryCmds;
                    mediaState.FenmeTecExitCmds = dlg.FenmeTecExitCmds;
                }
            }
            else if (mediaState.MediaPlaylistItem is MediaListPlaylistItem)
            {
                var mediaListPlaylistItem = mediaState.MediaPlaylistItem as MediaListPlaylistItem;

                // The dialog is built with the zone, the list's media type and a fresh read of the
                // current media files.
                var dlg = new MediaListDlg(_contentEditor.CurrentZone, mediaListPlaylistItem.MediaType, _contentEditor.GetCurrentMediaFiles());
                // In an EnhancedAudio zone the option is hidden and forced on, so confirming
                // always saves AdvanceOnMediaEnd as true. For example, an item stored with false
                // reopens showing true and is saved as true. In any other zone the stored value
                // round-trips.
                if (_contentEditor.CurrentZone.ZoneType == "EnhancedAudio")
                {
                    dlg.UndisplayAdvanceOnMediaEnd();
                    dlg.AdvanceOnMediaEnd = true;
                }
                else
                {
                    dlg.AdvanceOnMediaEnd = mediaListPlaylistItem.AdvanceOnMediaEnd;
                }

                dlg.Owner = _mainWindow;
                // The list name field shows the state name; on confirm it becomes both the state
                // name and the item's FileName.
                dlg.MediaListName = mediaState.Name;
                dlg.InitialState = (mediaState == InitialMediaState);
                dlg.AdvanceOnImageTimeout = mediaListPlaylistItem.AdvanceOnImageTimeout;
                dlg.PlayFromBeginning = mediaListPlaylistItem.PlayFromBeginning;
                dlg.ImageTimeout = mediaListPlaylistItem.ImageTimeout;
                dlg.Support4KImages = mediaListPlaylistItem.Support4KImages;
                dlg.Shuffle = mediaListPlaylistItem.Shuffle;
                dlg.Transition = mediaListPlaylistItem.SlideTransition;
                dlg.TransitionDuration = mediaListPlaylistItem.TransitionDuration;
                dlg.SendZoneMessage = mediaListPlaylistItem.SendZoneMessage;
                dlg.InactivityTimeout = mediaListPlaylistItem.MediaListStateInactivityTimeout;
                dlg.InactivityTime = mediaListPlaylistItem.MediaListStateInactivityTime;
                dlg.NextNavigation = mediaListPlaylistItem.NextNavigation;
                dlg.PreviousNavigation = mediaListPlaylistItem.PreviousNavigation;
                // The file list, start index and item-transition commands round-trip through the
                // dialog along with the playback settings.
                dlg.Files = mediaListPlaylistItem.FilePlaylistItems;
                dlg.Notes = mediaState.Notes;
                dlg.FenmeTecEntryCmds = mediaState.FenmeTecEntryCmds;
                dlg.FenmeTecExitCmds = mediaState.FenmeTecExitCmds;
                dlg.PopulateFromMediaLibrary = mediaListPlaylistItem.PopulateFromMediaLibrary;
                dlg.LiveDataFeedName = mediaListPlaylistItem.LiveDataFeedName;
                dlg.StartIndex = mediaListPlaylistItem.StartIndex;
                dlg.FenmeTecCmdsTransitionNextItem = mediaListPlaylistItem.FenmeTecCmdsTransitionNextItem;
                dlg.FenmeTecCmdsTransitionPrevItem = mediaListPlaylistItem.FenmeTecCmdsTransitionPrevItem;

                var result = dlg.ShowDialog();
                if (result == true)
                {
                    // Only the entry and exit command lists are checked; the next and previous
                    // item-transition command lists are saved without an AreCmdsLegal check.
                    if (!Sign.MediaStateNameValid(mediaState.Name, dlg.MediaListName))
                        return;

                    if (!AreCmdsLegal(dlg.FenmeTecEntryCmds))
                        return;

                    if (!AreCmdsLegal(dlg.FenmeTecExitCmds))
                        return;

                    // The snapshot precedes every write, so one undo step restores all list
                    // settings at once.
                    UndoMgr.SnapshotForUndo();

                    mediaState.Name = dlg.MediaListName;
                    mediaListPlaylistItem.FileName = dlg.MediaListName;
                    if (dlg.InitialState)
                        InitialMediaState = mediaState;
                    mediaListPlaylistItem.AdvanceOnMediaEnd = dlg.AdvanceOnMediaEnd;
                    mediaListPlaylistItem.AdvanceOnImageTimeout = dlg.AdvanceOnImageTimeout;
                    mediaListPlaylistItem.PlayFromBeginning = dlg.PlayFromBeginning;
                    mediaListPlaylistItem.ImageTimeout = dlg.ImageTimeout;
                    mediaListPlaylistItem.Support4KImages = dlg.Support4KImages;
                    mediaListPlaylistItem.Shuffle = dlg.Shuffle;
                    mediaListPlaylistItem.SlideTransition = dlg.Transition;
                    mediaListPlaylistItem.TransitionDuration = dlg.TransitionDuration;
                    mediaListPlaylistItem.SendZoneMessage = dlg.SendZoneMessage;
                    mediaListPlaylistItem.MediaListStateInactivityTimeout = dlg.InactivityTimeout;
                    mediaListPlaylistItem.MediaListStateInactivityTime = dlg.InactivityTime;
                    mediaListPlaylistItem.NextNavigation = dlg.NextNavigation;
                    mediaListPlaylistItem.PreviousNavigation = dlg.PreviousNavigation;

                    // FilePlaylistItems is replaced by whatever list the dialog returns.
                    mediaListPlaylistItem.FilePlaylistItems = dlg.Files;
                    mediaListPlaylistItem.PopulateFromMediaLibrary = dlg.PopulateFromMediaLibrary;
                    mediaListPlaylistItem.LiveDataFeedName = dlg.LiveDataFeedName;
                    mediaListPlaylistItem.StartIndex = dlg.StartIndex;
                    mediaListPlaylistItem.FenmeTecCmdsTransitionNextItem = dlg.FenmeTecCmdsTransitionNextItem;
                    mediaListPlaylistItem.FenmeTecCmdsTransitionPrevItem = dlg.FenmeTecCmdsTransitionPrevItem;

                    mediaState.Notes = dlg.Notes;
                    mediaState.FenmeTecEntryCmds = dlg.FenmeTecEntryCmds;
                    mediaState.FenmeTecExitCmds = dlg.FenmeTecExitCmds;
                    RefreshGraphics();
                }
            }
            else if (mediaState.MediaPlaylistItem is TripleUSBPlaylistItem)
            {
                var tripleUSBPlaylistItem = mediaState.MediaPlaylistItem as TripleUSBPlaylistItem;
                // This dialog is given the state itself; only the product name and noise threshold
                // are seeded explicitly. The name and command list are read back from the dialog.
                var dlg = new TripleUSBStateDlg(mediaState);
                dlg.Owner = _mainWindow;
                dlg.NorvivexProductName = tripleUSBPlaylistItem.NorvivexProductName;
                dlg.NoiseThreshold = tripleUSBPlaylistItem.NoiseThreshold;

                var result = dlg.ShowDialog();
                if (result == true)
                {
                    if (!Sign.MediaStateNameValid(mediaState.Name, dlg.TripleUSBStateName))
                        return;

                    // This dialog exposes a single command list. It is validated, then stored as
                    // the entry commands; the exit commands are left as they were.
                    if (!AreCmdsLegal(dlg.FenmeTecCmds))
                        return;

                    UndoMgr.SnapshotForUndo();

                    mediaState.Name = dlg.TripleUSBStateName;
                    tripleUSBPlaylistItem.NorvivexProductName = dlg.NorvivexProductName;
                    tripleUSBPlaylistItem.NoiseThreshold = dlg.NoiseThreshold;

                    // The item keeps its FileName here; only the state name changes.
                    mediaState.FenmeTecEntryCmds = dlg.FenmeTecCmds;
                }
            }
            else if (mediaState.MediaPlaylistItem is InteractiveMenuPlaylistItem)
            {
                var interactiveMenuPlaylistItem = mediaState.MediaPlaylistItem as InteractiveMenuPlaylistItem;

                // The menu dialog gets the zone, the whole playlist and the current name and
                // background image.
                var dlg = new InteractiveMenuDlg(_contentEditor.CurrentZone,
                                                _playlist,
                                                interactiveMenuPlaylistItem.FileName,
                                                interactiveMenuPlaylistItem.BackgroundImageFileName,
                                                interactiveMenuPlaylistItem.BackgroundImageFilePath);

                dlg.Owner = _mainWindow;
                dlg.NavigateToLastSelectedOnEntry = interactiveMenuPlaylistItem.NavigateToLastSelectedOnEntry;
                dlg.UpNavigationEvent = interactiveMenuPlaylistItem.UpNavigationEvent;
                dlg.DownNavigationEvent = interactiveMenuPlaylistItem.DownNavigationEvent;
                dlg.LeftNavigationEvent = interactiveMenuPlaylistItem.LeftNavigationEvent;
                dlg.RightNavigationEvent = interactiveMenuPlaylistItem.RightNavigationEvent;
                dlg.EnterNavigationEvent = interactiveMenuPlaylistItem.EnterNavigationEvent;
                dlg.BackNavigationEvent = interactiveMenuPlaylistItem.BackNavigationEvent;
                dlg.NextClipNavigationEvent = interactiveMenuPlaylistItem.NextClipNavigationEvent;
                dlg.PreviousClipNavigationEvent = interactiveMenuPlaylistItem.PreviousClipNavigationEvent;
                dlg.Notes = mediaState.Notes;
                // On this dialog the entry and exit lists are named EntryCmds and ExitCmds; they
                // map to the state's command lists in both directions.
                dlg.EntryCmds = mediaState.FenmeTecEntryCmds;
                dlg.ExitCmds = mediaState.FenmeTecExitCmds;
                dlg.InteractiveMenuItems = interactiveMenuPlaylistItem.InteractiveMenuItems;
                dlg.InitialState = (mediaState == InitialMediaState);
                var result = dlg.ShowDialog();
                if (result == true)
                {
                    // In this branch only the name is validated before the snapshot.
                    if (!Sign.MediaStateNameValid(mediaState.Name, dlg.StateName))
                        return;

                    UndoMgr.SnapshotForUndo();
                    // Called only on the confirmed path, after the snapshot and before the
                    // background image fields are copied back. RemoveImageBufferOrphanedFiles runs
                    // later, once the menu items are final.
                    dlg.FinalizeImageBufferUsage();
                    mediaState.Name = dlg.StateName;
                    interactiveMenuPlaylistItem.FileName = dlg.StateName;
                    interactiveMenuPlaylistItem.BackgroundImageFileName = dlg.BackgroundImageFileName;
                    interactiveMenuPlaylistItem.BackgroundImageFilePath = dlg.BackgroundImageFilePath;
                    interactiveMenuPlaylistItem.NavigateToLastSelectedOnEntry = dlg.NavigateToLastSelectedOnEntry;
                    interactiveMenuPlaylistItem.UpNavigationEvent = dlg.UpNavigationEvent;
                    interactiveMenuPlaylistItem.DownNavigationEvent = dlg.DownNavigationEvent;
                    interactiveMenuPlaylistItem.LeftNavigationEvent = dlg.LeftNavigationEvent;
                    interactiveMenuPlaylistItem.RightNavigationEvent = dlg.RightNavigationEvent;
                    interactiveMenuPlaylistItem.EnterNavigationEvent = dlg.EnterNavigationEvent;
                    interactiveMenuPlaylistItem.BackNavigationEvent = dlg.BackNavigationEvent;
                    interactiveMenuPlaylistItem.NextClipNavigationEvent = dlg.NextClipNavigationEvent;
                    interactiveMenuPlaylistItem.PreviousClipNavigationEvent = dlg.PreviousClipNavigationEvent;
                    mediaState.Notes = dlg.Notes;
                    mediaState.FenmeTecEntryCmds = dlg.EntryCmds;
                    mediaState.FenmeTecExitCmds = dlg.ExitCmds;
                    // The menu items are stored before the transitions are rebuilt, because the
                    // loop below reads them from the item.
                    interactiveMenuPlaylistItem.InteractiveMenuItems = dlg.InteractiveMenuItems;
                    if (dlg.InitialState)
                        InitialMediaState = mediaState;
                    // First redraw with the new properties; a second one follows once the menu
                    // transitions have been rebuilt.
                    RefreshGraphics();

                    // Menu-enter transitions are derived from the menu items, so every existing
                    // one is removed and they are recreated from the edited list. They are
                    // gathered first and deleted in a second loop so that TransitionsOut is not
                    // being enumerated while ExecuteDeleteTransition works on its items.
                    List<Transition> deleteTransitions = new List<BrightAuthor.Transition>();
                    foreach (var transitionOut in mediaState.TransitionsOut)
                    {
                        if (transitionOut.BSEvent is InteractiveMenuEnterEvent)
                        {
                            deleteTransitions.Add(transitionOut);
                        }
                    }

                    foreach (var deleteTransition in deleteTransitions)
                    {
                        ExecuteDeleteTransition(deleteTransition);
                    }

                    // One enter transition is created per item whose TargetType is "mediaState".
                    // For example, a menu of three items, two of which target media states, ends
                    // with two new enter transitions; the third item gets none.
                    foreach (var interactiveMenuItem in interactiveMenuPlaylistItem.InteractiveMenuItems)
                    {
                        if (interactiveMenuItem.TargetType == "mediaState")
                        {
                            InteractiveMenuEnterEvent menuSelectionEvent = new InteractiveMenuEnterEvent();
                            string synch;
                            string imageTransition;
                            // Fills synch and imageTransition from the target and source states,
                            // and both are passed straight into the new Transition.
                            GetTransitionDisplayValues(interactiveMenuItem.TargetMediaState, mediaState, out synch, out imageTransition);
                            Transition newTransition = new Transition(mediaState, menuSelectionEvent, interactiveMenuItem.TargetMediaState, null, synch, imageTransition);
                            // The transition points at the item's fixed target, not at whatever
                            // state was shown before.
                            newTransition.TargetMediaStateIsPreviousState = false;
                            // Both ends are linked: outgoing on this state and incoming on the
                            // target, so either state can find the transition.
                            mediaState.AddTransitionOut(newTransition);
                            interactiveMenuItem.TargetMediaState.AddTransitionIn(newTransition);
                            // Draws the new transition on the canvas.
                            DrawEvent(newTransition, true);
                        }
                    }

                    // Runs after FinalizeImageBufferUsage and after all menu items are stored.
                    Sign.RemoveImageBufferOrphanedFiles();

                    // Second redraw so the rebuilt transitions appear.
                    RefreshGraphics();
                }
            }
            else
            {
                // Audio-in states pick an image rather than media, so the dialog is offered image
                // files, and the lookup after confirm searches this same image list.
                if (mediaState.MediaPlaylistItem is AudioInPlaylistItem)
                {
                    mediaFiles = _contentEditor.GetCurrentImageFiles();
                }

                // The generic dialog receives every state in the playlist, the state being edited
                // and the file list chosen above.
                var dlg = new MediaStatePropertiesDlg(_playlist.AllMediaStates, mediaState, mediaFiles);

                dlg.Owner = _mainWindow;
                dlg.InitialState = (mediaState == InitialMediaState);
                // Only the types tested below get extra fields seeded. Any other item, a super
                // state included, shows just the common fields.
                if (mediaState.MediaPlaylistItem is ImagePlaylistItem)
                {
                    var imagePlaylistItem = (ImagePlaylistItem)mediaState.MediaPlaylistItem;
                    dlg.SlideTransition = imagePlaylistItem.SlideTransition;
                    dlg.TransitionDuration = imagePlaylistItem.TransitionDuration;
                }
                else if (mediaState.MediaPlaylistItem is VideoPlaylistItem)
                {
                    var videoPlaylistItem = (VideoPlaylistItem)mediaState.MediaPlaylistItem;
                    dlg.AutomaticallyLoopVideo = videoPlaylistItem.AutomaticallyLoop;
                    dlg.VideoDisplayMode = videoPlaylistItem.VideoDisplayMode;
                }
                else if (mediaState.MediaPlaylistItem is RFInputPlaylistItem)
                {
                    var rfInputPlaylistItem = (RFInputPlaylistItem)mediaState.MediaPlaylistItem;
                    dlg.RFInChannel = rfInputPlaylistItem.RFInChannel;
                    dlg.RFStateReentryAction = rfInputPlaylistItem.ReentryAction;
                    dlg.ChannelUpEvent = rfInputPlaylistItem.ChannelUpEvent;
                    dlg.ChannelDownEvent = rfInputPlaylistItem.ChannelDownEvent;
                    dlg.RFOverscan = rfInputPlaylistItem.Overscan;
                }
                else if (mediaState.MediaPlaylistItem is RFScanPlaylistItem)
                {
                    var rfScanPlaylistItem = (RFScanPlaylistItem)mediaState.MediaPlaylistItem;
                    dlg.ChannelMap = rfScanPlaylistItem.ChannelMap;
                    dlg.ModulationType = rfScanPlaylistItem.ModulationType;
                    dlg.FirstRFChannel = rfScanPlaylistItem.FirstRFChannel;
                    dlg.LastRFChannel = rfScanPlaylistItem.LastRFChannel;
                }
                else if (mediaState.MediaPlaylistItem is MRSSDataFeedPlaylistItem)
                {
                    var mrssPlaylistItem = (MRSSDataFeedPlaylistItem)mediaState.MediaPlaylistItem;
                    dlg.LiveDataFeedName = mrssPlaylistItem.LiveDataFeedName;
                }
                else if (mediaState.MediaPlaylistItem is HTML5PlaylistItem)
                {
                    var html5PlaylistItem = (HTML5PlaylistItem)mediaState.MediaPlaylistItem;
                    // Auto-update starts on only while the state name still equals the site name.
                    // For example, a state named "Promo" showing site "Promo" starts with it on,
                    // while the same site in a state renamed "Lobby" starts with it off.
                    dlg.AutoUpdateHTML5StateName = mediaState.Name == html5PlaylistItem.HTMLSiteName;
                    dlg.HTMLSiteName = html5PlaylistItem.HTMLSiteName;
                    dlg.EnableExternalData = html5PlaylistItem.EnableExternalData;
                    dlg.EnableCamera = html5PlaylistItem.EnableCamera;
                    dlg.EnableMouseEvents = html5PlaylistItem.EnableMouseEvents;
                    dlg.DisplayCursor = html5PlaylistItem.DisplayCursor;
                    dlg.HWZOn = html5PlaylistItem.HWZOn;
                    dlg.EnableScrollBars = html5PlaylistItem.EnableScrollBars;
                    dlg.UseUserStylesheet = html5PlaylistItem.UseUserStylesheet;
                    dlg.UserStylesheet = html5PlaylistItem.UserStylesheet;
                    dlg.CustomFonts = html5PlaylistItem.CustomFonts;
                }
                else if (mediaState.MediaPlaylistItem is StreamPlaylistItem)
                {
                    var streamPlaylistItem = (StreamPlaylistItem)mediaState.MediaPlaylistItem;
                    // The URL is read through GetValue and written back through SetValue on
                    // confirm.
                    dlg.StreamUrl = streamPlaylistItem.Url.GetValue();
                    // MJPEG items are reached through the stream branch and add a rotation setting
                    // on top of the URL.
                    if (streamPlaylistItem is MjpegPlaylistItem)
                    {
                        var mjpegPlaylistItem = (MjpegPlaylistItem)streamPlaylistItem;
                        dlg.Rotation = mjpegPlaylistItem.Rotation;
                    }
                }
                else if (mediaState.MediaPlaylistItem is EventHandlerPlaylistItem)
                {
                    var eventHandlerPlaylistItem = (EventHandlerPlaylistItem)mediaState.MediaPlaylistItem;
                    dlg.StopPlayback = eventHandlerPlaylistItem.StopPlayback;
                }
                else if (mediaState.MediaPlaylistItem is LiveVideoPlaylistItem)
                {
                    var liveVideoPlaylistItem = (LiveVideoPlaylistItem)mediaState.MediaPlaylistItem;
                    dlg.Overscan = liveVideoPlaylistItem.Overscan;
                }
                else if (mediaState.MediaPlaylistItem is XModemPlaylistItem)
                {
                    var xmodemPlaylistItem = (XModemPlaylistItem)mediaState.MediaPlaylistItem;
                    dlg.FilePath = xmodemPlaylistItem.FilePath;
                    dlg.SerialPort = xmodemPlaylistItem.SerialPort;
                    dlg.NumberOfRetries = xmodemPlaylistItem.NumberOfRetries;
                }

                var result = dlg.ShowDialog();

                // Unlike the other branches, RefreshGraphics below runs whether or not the user
                // confirmed.
                if (result == true)
                {
                    if (!Sign.MediaStateNameValid(mediaState.Name, dlg.MediaStateName))
                        return;

                    if (!AreCmdsLegal(dlg.FenmeTecEntryCmds))
                        return;

                    if (!AreCmdsLegal(dlg.FenmeTecExitCmds))
                        return;

                    // Snapshot before the name, notes, file and type-specific fields change.
                    UndoMgr.SnapshotForUndo();

                    // Called right after the snapshot, before any file or image change is applied.
                    dlg.FinalizeImageBufferUsage();
                    mediaState.Name = dlg.MediaStateName;
                    mediaState.Notes = dlg.Notes;

                    // The dialog's file choice is compared with the current one; nothing is looked
                    // up or deleted when it is unchanged.
                    string selectedFileName = dlg.MediaStateFileName;
                    if (mediaState.MediaPlaylistItem is AudioInPlaylistItem)
                    {
                        var audioInPlaylistItem = mediaState.MediaPlaylistItem as AudioInPlaylistItem;
                        // An empty selection clears both image fields. Otherwise the image list is
                        // searched for a FilePlaylistItem with that file name. The loop has no
                        // break, so the last match wins, and if nothing matches the old image is
                        // kept. Orphaned image buffer files are then removed.
                        if (selectedFileName != audioInPlaylistItem.ImageFileName)
                        {
                            if (selectedFileName == string.Empty)
                            {
                                audioInPlaylistItem.ImageFileName = string.Empty;
                                audioInPlaylistItem.ImageFilePath = string.Empty;
                            }
                            else
                            {
                                foreach (var item in mediaFiles)
                                {
                                    if (item is MediaPlaylistItem)
                                    {
                                        var mediaItem = (MediaPlaylistItem)item;
                                        if (mediaItem.FileName == selectedFileName && mediaItem is FilePlaylistItem)
                                        {
                                            var playlistItem = mediaItem as FilePlaylistItem;
                                            audioInPlaylistItem.ImageFileName = playlistItem.FileName;
                                            audioInPlaylistItem.ImageFilePath = playlistItem.FilePath;
                                        }
                                    }
                                }
                            }

                            Sign.RemoveImageBufferOrphanedFiles();
                        }
                    }
                    else
                    {
                        // A changed file replaces the state's item. The rename rule compares
                        // mediaState.FileName with the name just taken from the dialog. For
                        // example, if a state shows "intro.mp4" under that same name and the user
                        // picks "loop.mp4", the state is renamed "loop.mp4", unless a state of
                        // that name already exists. A state named "Welcome" keeps its name.
                        if (selectedFileName != mediaState.FileName)
                        {
                            bool updateStateName = (mediaState.FileName == mediaState.Name);
                            // The media file list is re-read before the search.
                            mediaFiles = _contentEditor.GetCurrentMediaFiles();
                            foreach (var item in mediaFiles)
                            {
                                if (item is MediaPlaylistItem)
                                {
                                    var mediaItem = (MediaPlaylistItem)item;
                                    if (mediaItem.FileName == selectedFileName)
                                    {
                                        // The state gets a clone with a new unique ID rather than
                                        // the library item itself, so later edits to this state do
                                        // not reach the library entry or other states. The
                                        // graphics binding is reset for the new item, and break
                                        // stops at the first file name match. If no file matches,
                                        // the old item stays, but the transition check below still
                                        // runs.
                                        mediaState.MediaPlaylistItem = (MediaPlaylistItem)mediaItem.CloneWithNewUniqueID();
                                        mediaState.SetMediaStateGraphicsBinding();
                                        if (updateStateName && !_playlist.MediaStateNameExists(selectedFileName))
                                            mediaState.Name = selectedFileName;
                                        break;
                                    }
                                }
                            }

                            // Runs after the item swap, whether or not a match was found.
                            Sign.RemoveImageBufferOrphanedFiles();

                            // Checks outgoing user-event transitions against the item's type as it
                            // is now. The mediaEnd event is kept only for video, audio, sign
                            // channel, MRSS feed and localized items. The audioTimeCodeEvent is
                            // kept only for audio outside an EnhancedAudio zone, and the
                            // videoTimeCodeEvent only for video. The first invalid transition is
                            // reported and deleted, then break ends the scan. At most one
                            // transition is removed per confirmed edit, and enumeration never
                            // continues after TransitionsOut has been changed.
                            foreach (var transitionOut in mediaState.TransitionsOut)
                            {
                                {
                                    if (transitionOut.BSEvent is UserEvent)
                                    {
                                        UserEvent userEvent = transitionOut.BSEvent as UserEvent;
                                        if (userEvent.UserEventName == "mediaEnd")
                                        {
                                            if (!(mediaState.MediaPlaylistItem is VideoPlaylistItem) && !(mediaState.MediaPlaylistItem is AudioPlaylistItem) && !(mediaState.MediaPlaylistItem is SignChannelPlaylistItem) && !(mediaState.MediaPlaylistItem is MRSSDataFeedPlaylistItem) && !(mediaState.MediaPlaylistItem is LocalizedPlaylistItem))
                                            {
                                                MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("MediaEndEventInvalid"), mediaState.Name), BrightAuthorUtils.GetLocalizedString("EventDeletion"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                                ExecuteDeleteTransition(transitionOut);
                                                break;
                                            }
                                        }
                                        else if (userEvent.UserEventName == "audioTimeCodeEvent")
                                        {
                                            if (!(mediaState.MediaPlaylistItem is AudioPlaylistItem))
                                            {
                                                MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("AudioTimeCodeEventInvalid"), mediaState.Name), BrightAuthorUtils.GetLocalizedString("EventDeletion"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                                ExecuteDeleteTransition(transitionOut);
                                                break;
                                            }
                                            else if (_contentEditor.CurrentZone.ZoneType == "EnhancedAudio")
                                            {
                                                // An audio state may keep this event unless the zone
                                                // is EnhancedAudio; there it is reported as an error
                                                // and the transition deleted.
                                                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("AudioTimeCodeZoneRestriction"), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                                                ExecuteDeleteTransition(transitionOut);
                                                break;
                                            }
                                        }
                                        else if (userEvent.UserEventName == "videoTimeCodeEvent")
                                        {
                                            if (!(mediaState.MediaPlaylistItem is VideoPlaylistItem))
                                            {
                                                MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("VideoTimeCodeEventInvalid"), mediaState.Name), BrightAuthorUtils.GetLocalizedString("EventDeletion"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                                                ExecuteDeleteTransition(transitionOut);
                                                break;
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // The dialog's type-specific values are written onto the item as it stands
                    // now, which may be the new clone. For example, a state switched from a video
                    // to an image file takes the dialog's slide transition and duration, not the
                    // video settings.
                    if (mediaState.MediaPlaylistItem is ImagePlaylistItem)
                    {
                        var imagePlaylistItem = (ImagePlaylistItem)mediaState.MediaPlaylistItem;
                        imagePlaylistItem.SlideTransition = dlg.SlideTransition;
                        imagePlaylistItem.TransitionDuration = dlg.TransitionDuration;
                    }
                    else if (mediaState.MediaPlaylistItem is VideoPlaylistItem)
                    {
                        var videoPlaylistItem = (VideoPlaylistItem)mediaState.MediaPlaylistItem;
                        videoPlaylistItem.AutomaticallyLoop = dlg.AutomaticallyLoopVideo;
                        videoPlaylistItem.VideoDisplayMode = dlg.VideoDisplayMode;
                    }
                    else if (mediaState.MediaPlaylistItem is RFScanPlaylistItem)
                    {
                        var rfScanPlaylistItem = (RFScanPlaylistItem)mediaState.MediaPlaylistItem;
                        rfScanPlaylistItem.ChannelMap = dlg.ChannelMap;
                        rfScanPlaylistItem.ModulationType = dlg.ModulationType;
                        rfScanPlaylistItem.FirstRFChannel = dlg.FirstRFChannel;
                        rfScanPlaylistItem.LastRFChannel = dlg.LastRFChannel;
                    }
                    else if (mediaState.MediaPlaylistItem is RFInputPlaylistItem)
                    {
                        var rfInputPlaylistItem = (RFInputPlaylistItem)mediaState.MediaPlaylistItem;
                        rfInputPlaylistItem.RFInChannel = dlg.RFInChannel;
                        rfInputPlaylistItem.ReentryAction = dlg.RFStateReentryAction;
                        rfInputPlaylistItem.ChannelUpEvent = dlg.ChannelUpEvent;
                        rfInputPlaylistItem.ChannelDownEvent = dlg.ChannelDownEvent;
                        rfInputPlaylistItem.Overscan = dlg.RFOverscan;
                    }
                    else if (mediaState.MediaPlaylistItem is MRSSDataFeedPlaylistItem)
                    {
                        var mrssDataFeedPlaylistItem = (MRSSDataFeedPlaylistItem)mediaState.MediaPlaylistItem;
                        mrssDataFeedPlaylistItem.LiveDataFeedName = dlg.LiveDataFeedName;
                    }
                    else if (mediaState.MediaPlaylistItem is HTML5PlaylistItem)
                    {
                        var html5PlaylistItem = (HTML5PlaylistItem)mediaState.MediaPlaylistItem;
                        html5PlaylistItem.HTMLSiteName = dlg.HTMLSiteName;
                        html5PlaylistItem.EnableExternalData = dlg.EnableExternalData;
                        html5PlaylistItem.EnableCamera = dlg.EnableCamera;
                        html5PlaylistItem.EnableMouseEvents = dlg.EnableMouseEvents;
                        html5PlaylistItem.DisplayCursor = dlg.DisplayCursor;
                        html5PlaylistItem.HWZOn = dlg.HWZOn;
                        html5PlaylistItem.EnableScrollBars = dlg.EnableScrollBars;
                        html5PlaylistItem.UseUserStylesheet = dlg.UseUserStylesheet;
                        html5PlaylistItem.UserStylesheet = dlg.UserStylesheet;
                        html5PlaylistItem.CustomFonts = dlg.CustomFonts;
                    }
                    else if (mediaState.MediaPlaylistItem is StreamPlaylistItem)
                    {
                        var streamPlaylistItem = (StreamPlaylistItem)mediaState.MediaPlaylistItem;
                        // Stored through SetValue, mirroring the GetValue used when seeding.
                        streamPlaylistItem.Url.SetValue(dlg.StreamUrl);
                        if (streamPlaylistItem is MjpegPlaylistItem)
                        {
                            var mjpegPlaylistItem = (MjpegPlaylistItem)streamPlaylistItem;
                            mjpegPlaylistItem.Rotation = dlg.Rotation;
                        }
                    }
                    else if (mediaState.MediaPlaylistItem is EventHandlerPlaylistItem)
                    {
                        var eventHandlerPlaylistItem = (EventHandlerPlaylistItem)mediaState.MediaPlaylistItem;
                        eventHandlerPlaylistItem.StopPlayback = dlg.StopPlayback;
                    }
                    else if (mediaState.MediaPlaylistItem is LiveVideoPlaylistItem)
                    {
                        var liveVideoPlaylistItem = (LiveVideoPlaylistItem)mediaState.MediaPlaylistItem;
                        liveVideoPlaylistItem.Overscan = dlg.Overscan;
                    }
                    else if (mediaState.MediaPlaylistItem is XModemPlaylistItem)
                    {
                        var xmodemPlaylistItem = (XModemPlaylistItem)mediaState.MediaPlaylistItem;
                        xmodemPlaylistItem.FilePath = dlg.FilePath;
                        xmodemPlaylistItem.SerialPort = dlg.SerialPort;
                        xmodemPlaylistItem.NumberOfRetries = dlg.NumberOfRetries;
                    }
                    else if (mediaState.MediaPlaylistItem is SuperStatePlaylistItem)
                    {
                        var superStatePlaylistItem = (SuperStatePlaylistItem)mediaState.MediaPlaylistItem;
                        // Super states are not seeded above; their item's FileName is only kept
                        // equal to the state name.
                        superStatePlaylistItem.FileName = mediaState.Name;
                    }

                    // Sets the initial state only when the box is checked and this state is not
                    // already initial; an unchecked box never clears it.
                    if ((dlg.InitialState) && (mediaState != InitialMediaState))
                        InitialMediaState = mediaState;

                    // The command lists are assigned last, after both passed AreCmdsLegal.
                    mediaState.FenmeTecEntryCmds = dlg.FenmeTecEntryCmds;
                    mediaState.FenmeTecExitCmds = dlg.FenmeTecExitCmds;
                }

                RefreshGraphics();
            }
        }

        /// <summary>
        /// Returns the image mode spec of the current zone. A VideoOrImagesZone is tested first,
        /// then an ImageZone; any other zone yields an empty string. The zone is read at call time,
        /// so the result follows whichever zone is current.
        /// </summary>
        private string GetImageMode()
        {
            var zone = _contentEditor.CurrentZone;
            if (zone is VideoOrImagesZone)
                return BrightAuthorUtils.GetImageModeSpec(((VideoOrImagesZone)zone).ImageMode);
            else if (zone is ImageZone)
                return BrightAuthorUtils.GetImageModeSpec(((ImageZone)zone).ImageMode);
            else
                return "";
        }
    }
}
