/*
 * Drives the video wall editing tab. It keeps the open wall, the screen being edited and the media
 * library lists as static state, and moves items between them by drag and drop. Creating or
 * opening a wall assigns the wall and a baseline copy, selects the first screen, filters the
 * library and rebinds the window's lists. Saving retakes the baseline, and the dirty check
 * compares the wall against it. Video files that share a root name and carry a _1 to _N suffix,
 * one per screen, form a split set: the library shows only the current screen's tile, and dropping
 * a tile from outside the screen also places the matching tiles on every other screen at the same
 * position. Initialize must run first, since most methods reach the window through the reference
 * it stores.
 */
using System;
using System.Linq;
using System.IO;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Input;
using System.Windows.Media.Imaging;
using System.Windows.Controls.Primitives;
using System.Diagnostics;
using System.Windows.Resources;
using System.Runtime.InteropServices;
using Path = System.IO.Path;


namespace BrightAuthor
{
    public class VideoWallEditor
    {
        /// <summary>
        /// Main window whose named controls the methods bind, show or hide. It is null until
        /// Initialize runs, and only DisplayHint and UpdateMediaDirectoryTextBoxes check for that.
        /// </summary>
        static Window1 _mainWindow = null;

        /// <summary>
        /// The wall being edited. It is null until a wall is created or opened, which is why the
        /// mouse, key and thumb handlers return early on null.
        /// </summary>
        static VideoWallPresentation _videoWallPresentation = null;
        static public VideoWallPresentation VideoWallPresentation
        {
            get { return _videoWallPresentation; }
        }

        /// <summary>
        /// Copy taken whenever a wall is created, opened or saved. VideoWallPresentationIsDirty
        /// compares the live wall against it, so any edit made after the copy counts as an unsaved
        /// change.
        /// </summary>
        static VideoWallPresentation _baseVideoWallPresentation = null;
        /// <summary>
        /// Screen whose items the playlist views show and that drops go into. SelectScreen sets it,
        /// and the drag, key and library filter code read it.
        /// </summary>
        static VideoWallScreen _currentScreen = null;
        static RecentFileList _recentFileList = null;

        static string _selectedMediaLibraryViewMode = "Thumbs";
        static string _selectedViewMode = "Thumbs";
        static string _mediaDirectory = "";

        /// <summary>
        /// Stays empty until a path is known; while it is empty, ExecuteSave falls back to Save As.
        /// </summary>
        static string _videoWallPresentationFilePath = String.Empty;
        static public string VideoWallPresentationFilePath
        {
            get { return _videoWallPresentationFilePath; }
        }
     
        /// <summary>
        /// Non-file items offered in the Other tab. Both Other list boxes bind to this one
        /// collection, so clearing and refilling it in UpdateFeaturesBasedOnModel updates both
        /// views without rebinding.
        /// </summary>
        private static ObservableCollection<PlaylistItem> _otherPlaylistItems = new ObservableCollection<PlaylistItem>();

        /// <summary>
        /// PlaylistCommon.GetMediaFiles fills this list from the media folder. Here it is only
        /// passed to that call, while the video list below feeds the split-set filter and the
        /// library views.
        /// </summary>
        private static ObservableCollection<PlaylistItem> _mediaLibraryAllMediaFileList = new ObservableCollection<PlaylistItem>();
        private static ObservableCollection<PlaylistItem> _mediaLibraryVideoFileList = new ObservableCollection<PlaylistItem>();
        /// <summary>
        /// Roots of complete split sets for the current screen's suffix. FindRootFileNames rebuilds
        /// it, and the library filter and Drop read it.
        /// </summary>
        private static List<string> _rootFileNames = new List<string>();
        /// <summary>
        /// The video list minus the other screens' tiles of each split set. Stretched walls show
        /// this list in the library, while other walls show the full video list.
        /// </summary>
        private static ObservableCollection<PlaylistItem> _adjustedMediaLibraryVideoFileList = new ObservableCollection<PlaylistItem>();
        
        /// <summary>
        /// Items dragged out of a screen. This collection is handed to PlaylistCommon.MouseMove and
        /// later removed from the source screen when a drop ends as a move.
        /// </summary>
        private static ObservableCollection<PlaylistItem> _playlistItemsToDelete = new ObservableCollection<PlaylistItem>();
        
        /// <summary>
        /// Screen the current drag started from. It is null when the drag came from the library,
        /// the Other tab or outside the program. Drop uses it to remove moved items and to skip
        /// placing split sets on the other screens.
        /// </summary>
        private static Playlist _dragSourcePlaylist = null;
        /// <summary>
        /// Insertion index that PlaylistCommon.DragOver writes through a ref parameter; Drop treats
        /// -1 as append.
        /// </summary>
        private static int _indexOfItemUnderMouseToDrop = -1;
        /// <summary>
        /// Insertion marker rectangles drawn during drag-over. DragLeave and Drop reset them
        /// through ref parameters.
        /// </summary>
        private static Rectangle _lastInsertionRectangle = null;
        private static Rectangle _lastInsertionRectanglePost = null;
        
        public static RecentFileList RecentFiles
        {
            get { return _recentFileList; }
        }

        /// <summary>
        /// Stores the main window, opens the recent file list and fills the Other tab with live
        /// video, video stream and RF input templates before any wall exists.
        /// UpdateFeaturesBasedOnModel later rebuilds that list for the open wall's model.
        /// </summary>
        public static void Initialize()
        {
            _mainWindow = Window1.GetInstance();

            _recentFileList = new RecentFileList("Software\\\\FenmeTec\\\\BrightAuthor", "v");

            LiveVideoPlaylistItem liveVideo = new LiveVideoPlaylistItem("100","0", false);
			VideoStreamPlaylistItem videoStream = new VideoStreamPlaylistItem(BrightAuthorUtils.GetLocalizedString("VideoStream"), new BSParameterValue(), "0");

			RFInputPlaylistItem rfIn = new RFInputPlaylistItem(BrightAuthorUtils.GetLocalizedString("RFIn"), new RFInFirstChannel(), RFInputPlaylistItem.RFStateRentryAction.RemainOnLastTuned, null, null, UserPreferences.Volume, "0", false);
			
            _otherPlaylistItems.Add(liveVideo);
			_otherPlaylistItems.Add(videoStream);
			_otherPlaylistItems.Add(rfIn);

            _mainWindow.lbOtherVideoWall.ItemsSource = _otherPlaylistItems;
			_mainWindow.lbOtherVideoWallThumbs.ItemsSource = _otherPlaylistItems;
        }

		public static void UpdateWindowTitle()
		{
			// Reads the wall and its configuration, so it can run only after
			// _videoWallPresentation is set. It is called after create, open and Save As.
			_mainWindow.Title = _videoWallPresentation.Name + " - " + _videoWallPresentation.VideoWallConfiguration.Name + " - " + _videoWallPresentation.VideoWallConfiguration.Model + " - BrightAuthor";
		}

		/// <summary>
		/// Rebuilds the Other items for the open wall. Video stream and live video are always
		/// added; RF input is added only for non-stretched walls whose model reports the RF tuner
		/// feature. For a stretched wall the model is never looked up.
		/// </summary>
		public static void UpdateFeaturesBasedOnModel()
		{
			_otherPlaylistItems.Clear();

			VideoStreamPlaylistItem videoStream = new VideoStreamPlaylistItem(BrightAuthorUtils.GetLocalizedString("VideoStream"), new BSParameterValue(), "0");

			_otherPlaylistItems.Add(videoStream);

			LiveVideoPlaylistItem liveVideo = new LiveVideoPlaylistItem("100","0", false);

			_otherPlaylistItems.Add(liveVideo);

			if (_videoWallPresentation.Type != VideoWallType.Stretched)
			{
				FenmeTecModel model = FenmeTecModelMgr.GetFenmeTecModel(_videoWallPresentation.VideoWallConfiguration.Model);

				if (model.FeatureIsSupported(FenmeTecModel.ModelFeature.RFTuner))
				{
					RFInputPlaylistItem rfIn = new RFInputPlaylistItem(BrightAuthorUtils.GetLocalizedString("RFIn"), new RFInFirstChannel(), RFInputPlaylistItem.RFStateRentryAction.RemainOnLastTuned, null, null, UserPreferences.Volume, "0", false);

					_otherPlaylistItems.Add(rfIn);
				}
			}
		}

		/// <summary>
		/// The wall properties the dialog chose become the defaults for future walls, when the user
		/// chose "This and future video walls".
		/// </summary>
		public static void SavePropertiesForFutureWalls(VideoWallPresentationPropertiesDlg videoWallPresentationPropertiesDlg)
		{
			// When the preference is off, the dialog's choices apply only to the wall just created
			// and the stored defaults stay as they were.
			if (!UserPreferences.SavePropertiesForAllFuture)
			{
				return;
			}
			UserPreferences.VideoWallType = videoWallPresentationPropertiesDlg.Type;
			UserPreferences.VideoWallShowLayoutScreens = videoWallPresentationPropertiesDlg.ShowLayoutScreens;
			UserPreferences.ViewMode = videoWallPresentationPropertiesDlg.ViewMode;
			UserPreferences.AnalogOutput = videoWallPresentationPropertiesDlg.AnalogOutput;
			UserPreferences.Analog2Output = videoWallPresentationPropertiesDlg.Analog2Output;
			UserPreferences.Analog3Output = videoWallPresentationPropertiesDlg.Analog3Output;
			UserPreferences.HDMIOutput = videoWallPresentationPropertiesDlg.HDMIOutput;
			UserPreferences.SPDIFOutput = videoWallPresentationPropertiesDlg.SPDIFOutput;
			UserPreferences.USBOutput = videoWallPresentationPropertiesDlg.USBOutput;
			UserPreferences.AudioMixMode = videoWallPresentationPropertiesDlg.AudioMixMode;
		}

		/// <summary>
		/// Shows the Other tab for every wall type. The type only affects which Other items
		/// UpdateFeaturesBasedOnModel adds.
		/// </summary>
		public static void UpdateFeaturesBasedOnType()
		{
			_mainWindow.tabItemVideoWallOther.Visibility = Visibility.Visible;
		}

        /// <summary>
        /// Any value other than "Thumbs" selects the detail lists. The library and the Other tab
        /// switch together, so both always follow one mode.
        /// </summary>
        public static void UpdateMediaLibraryViewMode(string selectedViewMode)
        {
            if (selectedViewMode == "Thumbs")
            {
                _mainWindow.lbVideoWallFileListThumbs.Visibility = Visibility.Visible;
                _mainWindow.lbVideoWallFileListDetails.Visibility = Visibility.Collapsed;

                _mainWindow.lbOtherVideoWallThumbs.Visibility = Visibility.Visible;
                _mainWindow.lbOtherVideoWall.Visibility = Visibility.Collapsed;
            }
            else
            {
                _mainWindow.lbVideoWallFileListThumbs.Visibility = Visibility.Collapsed;
                _mainWindow.lbVideoWallFileListDetails.Visibility = Visibility.Visible;

                _mainWindow.lbOtherVideoWallThumbs.Visibility = Visibility.Collapsed;
                _mainWindow.lbOtherVideoWall.Visibility = Visibility.Visible;
            }

            _selectedMediaLibraryViewMode = selectedViewMode;
        }

        /// <summary>
        /// Does nothing when the folder is unchanged. Otherwise it updates the folder text, rescans
        /// the folder (which also refilters split sets for the current screen) and rebinds the
        /// library to the list that matches the wall type.
        /// </summary>
        public static void UpdateMediaDirectory(string mediaDirectory)
        {
            if (_mediaDirectory != mediaDirectory)
            {
                _mediaDirectory = mediaDirectory;
                UpdateMediaDirectoryTextBoxes();

                GetMediaFiles();

                UpdateFileListItemsSource();
            }
        }

        /// <summary>
        /// Rescans the current folder without the change check in UpdateMediaDirectory, after
        /// turning off URI-based image thumbs.
        /// </summary>
        public static void UpdateCurrentMediaDirectory()
        {
            ThumbMgr.BuildImageThumbsFromURI = false;

            GetMediaFiles();

            // since we are toggling a global property (BuildImageThumbsFromURI) we need to regenerate the thumbs of all file items on all screens.
            foreach (VideoWallScreen screen in _videoWallPresentation.Screens)
            {
                foreach (PlaylistItem item in screen.Items)
                {
                    if (item is FilePlaylistItem)
                    {
                        (item as FilePlaylistItem).RegenerateThumb();
                    }
                }
            }
        }

        /// <summary>
        /// Guards against a missing window or text box, because this can run before Initialize has
        /// stored the window.
        /// </summary>
        private static void UpdateMediaDirectoryTextBoxes()
        {
            if (_mainWindow != null && _mainWindow.txtBoxVideoWallContentFolder != null)
            {
                _mainWindow.txtBoxVideoWallContentFolder.Text = BrightAuthorUtils.GetShortenedFileName(_mediaDirectory, 36); 
            }
        }

        /// <summary>
        /// Only the all-media and video lists are filled, since null is passed for the others.
        /// ScreenID is converted to an int and reduced by one: screen 2 gives index 1, which gives
        /// the suffix "_2" in the filter.
        /// </summary>
        private static void GetMediaFiles()
        {
            PlaylistCommon.GetMediaFiles(_mainWindow, _mediaDirectory, _mediaLibraryAllMediaFileList, _mediaLibraryVideoFileList, null, null, null, null);

            if (_currentScreen != null)
            {
                LookForChoppedVideosInMediaLibrary(Convert.ToInt32(_currentScreen.ScreenID) - 1);
            }
        }

        /// <summary>
        /// Stretched walls bind the library to the filtered list and other walls to the full video
        /// list. The thumbnail and detail list boxes always get the same source.
        /// </summary>
        private static void UpdateFileListItemsSource()
        {
            try
            {
                if (_videoWallPresentation.Type == VideoWallType.Stretched)
                {
                    _mainWindow.lbVideoWallFileListThumbs.ItemsSource = _adjustedMediaLibraryVideoFileList;
                    _mainWindow.lbVideoWallFileListDetails.ItemsSource = _adjustedMediaLibraryVideoFileList;
                }
                else
                {
                    _mainWindow.lbVideoWallFileListThumbs.ItemsSource = _mediaLibraryVideoFileList;
                    _mainWindow.lbVideoWallFileListDetails.ItemsSource = _mediaLibraryVideoFileList;
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// The mode is stored first so that DisplayHint sees it. In detail mode, the grid view
        /// comes from the window's resources, its first column header is localized, and the drag
        /// hint is erased because DisplayHint only shows it in thumbnail mode.
        /// </summary>
        public static void UpdateSelectedViewMode(string selectedViewMode)
        {
            _selectedViewMode = selectedViewMode;

            if (_selectedViewMode == "Thumbs")
            {
                _mainWindow.lbVideoWallItems.Visibility = Visibility.Visible;
                _mainWindow.lvVideoWallItems.Visibility = Visibility.Collapsed;
            }
            else
            {
                _mainWindow.lbVideoWallItems.Visibility = Visibility.Collapsed;

                string resourceName = "DynamicPlaylistGridView";

                _mainWindow.lvVideoWallItems.Visibility = Visibility.Visible;

                GridView gv = (GridView)_mainWindow.FindResource(resourceName);
                _mainWindow.lvVideoWallItems.View = gv;

                _mainWindow.lvVideoWallItems.Visibility = Visibility.Visible;

                gv.Columns[0].Header = BrightAuthorUtils.GetLocalizedString("Name");

                EraseHint();
            }
        }

        /// <summary>
        /// The hint appears only in thumbnail mode and only once the window is stored.
        /// ExecuteVideoWallAttributes shows it for a new wall, while ExecuteOpen erases it.
        /// </summary>
        public static void DisplayHint()
        {
            if (_mainWindow != null)
            {
                if (_selectedViewMode == "Thumbs")
                {
                    _mainWindow.videoWallDragMediaHint.Visibility = Visibility.Visible;
                    _mainWindow.videoWallDragMediaHintLabel.Visibility = Visibility.Visible;
                }
            }
        }

        /// <summary>
        /// Hides both parts of the hint. It runs after a drop, when switching to detail mode and
        /// when a wall is opened.
        /// </summary>
        public static void EraseHint()
        {
            _mainWindow.videoWallDragMediaHint.Visibility = Visibility.Collapsed;
            _mainWindow.videoWallDragMediaHintLabel.Visibility = Visibility.Collapsed;
        }

        /// <summary>
        /// The wall needs at least one screen, since SelectScreen(0) indexes Screens directly. For
        /// stretched walls the screen picker is hidden, and the picker and thumb handlers ignore
        /// screen changes.
        /// </summary>
        public static void SelectFirstScreen()
        {
            if (_videoWallPresentation != null)
            {
                if (_videoWallPresentation.Type == VideoWallType.Stretched)
                {
                    _mainWindow.cbVideoWallScreenSelection.Visibility = Visibility.Collapsed;
                }
                else
                {
                    _mainWindow.cbVideoWallScreenSelection.Visibility = Visibility.Visible;
                }

                _mainWindow.cbVideoWallScreenSelection.ItemsSource = _videoWallPresentation.Screens;
                SelectScreen(0);
                // the library's split sets are those of the first screen, of this wall and type
                LookForChoppedVideosInMediaLibrary(0);
                // Rebinds the library after the filter, so that it shows the list matching the
                // wall type.
                UpdateFileListItemsSource();
            }
        }

        public static void lbFileList_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            PlaylistCommon.PreviewMouseDown(_mainWindow, sender, e);
        }

        /// <summary>
        /// Chooses the collection the drag reads from according to which list box raised the event.
        /// Library drags use the same list the library box is bound to: the filtered list for
        /// stretched walls, the full video list otherwise.
        /// </summary>
        public static void VideoWallItems_MouseMove(object sender, MouseEventArgs e)
        {
            // the tab is shown before a wall is made or opened (and stays after a cancel)
            if (_videoWallPresentation == null) return;
            ObservableCollection<PlaylistItem> items = null;

            ListBox lb = (ListBox)sender;
            bool dragMediaLibrary = false;
            bool dragOther = false;

            // Reset on every move so that a source from an earlier drag never reaches Drop; only a
            // drag from the screen's own list sets it again below.
            _dragSourcePlaylist = null;
            
            if (lb == _mainWindow.lbVideoWallFileListThumbs || lb == _mainWindow.lbVideoWallFileListDetails)
            {
                dragMediaLibrary = true;
            }
			if (lb == _mainWindow.lbOtherVideoWallThumbs || lb == _mainWindow.lbOtherVideoWall)
			{
				dragOther = true;
			}

            if (dragMediaLibrary)
            {
                if (_videoWallPresentation.Type == VideoWallType.Stretched)
                {
                    items = _adjustedMediaLibraryVideoFileList;
                }
                else
                {
                    items = _mediaLibraryVideoFileList;
                }
            }
            else if (dragOther)
            {
                items = _otherPlaylistItems;
            }
            else
			{
                items = _currentScreen.Items;
                _dragSourcePlaylist = _currentScreen;
			}

            PlaylistCommon.MouseMove(_mainWindow, items, dragMediaLibrary, _playlistItemsToDelete, lb, e);
        }

		public static void lbOtherVideoWall_MouseMove(object sender, MouseEventArgs e)
		{
			ContentEditor.lbPlaylistItem_MouseMove(sender, e);
		}

        public static void lbVideoWallFileListThumbs_LostFocus(object sender, RoutedEventArgs e)
        {
            PlaylistCommon.LostFocus(sender, _mainWindow.pnlCreateVideoWall);
        }

        /// <summary>
        /// Delete removes every selected item from the current screen only; tiles of the same split
        /// set on other screens stay. The selection is copied first, because removing items from
        /// the bound list changes SelectedItems while it is being enumerated.
        /// </summary>
        public static void VideoWallItems_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (_videoWallPresentation == null) return;
            ListBox parent = (ListBox)sender;
            ObservableCollection<PlaylistItem> activePlaylistItems = _currentScreen.Items;

            if (BrightAuthorUtils.IsDeleteKey(e.Key) == true)
            {
                ObservableCollection<PlaylistItem> playlistItemsToDelete = new ObservableCollection<PlaylistItem>();

                foreach (PlaylistItem item in parent.SelectedItems)
                {
                    playlistItemsToDelete.Add(item);
                }

                foreach (PlaylistItem item in playlistItemsToDelete)
                {
                    activePlaylistItems.Remove(item);
                }

                e.Handled = true;
            }
        }

        public static void VideoWallItems_DragLeave(object sender, DragEventArgs e)
        {
            PlaylistCommon.DragLeave(sender, ref _lastInsertionRectangle, ref _lastInsertionRectanglePost);
        }

        public static void videoWallDragMediaHintLabel_Drop(object sender, System.Windows.DragEventArgs e)
        {
            VideoWallItems_Drop(sender, e);
        }

        public static void videoWallDragMediaHintLabel_DragOver(object sender, System.Windows.DragEventArgs e)
        {
            VideoWallItems_DragOver(sender, e);
        }

        /// <summary>
        /// The hint label also routes here, so sender may not be a ListBox. In that case lb stays
        /// null, and the current screen is still the drop target.
        /// </summary>
        public static void VideoWallItems_DragOver(object sender, DragEventArgs e)
        {
            ListBox lb = null;

            if (sender is ListBox)
            {
                lb = (ListBox)sender;
            }

            PlaylistCommon.DragOver(lb, _currentScreen, ref _lastInsertionRectangle, ref _lastInsertionRectanglePost, ref _indexOfItemUnderMouseToDrop, e, String.Empty);
        }

        public static void VideoWallItems_Drop(object sender, DragEventArgs e)
        {
            ExecuteVideoWallItems_Drop(e);
        }

        /// <summary>
        /// Drops always go into the current screen's items. The drag source is cleared after each
        /// drop so the next drag starts without one. The returned flag is true whenever the drop
        /// carried a copy or move effect, and in that case the hint is erased.
        /// </summary>
        private static void ExecuteVideoWallItems_Drop(DragEventArgs e)
        {
            try
            {
                ObservableCollection<PlaylistItem> activePlaylistItems = _currentScreen.Items;

                // The content editor, zone and non-interactive arguments are null here. Drop
                // therefore skips its other-zone checks for live video and RF input and passes a
                // null zone to the video check.
                bool haveHint = Drop(_mainWindow, null, null, null, activePlaylistItems, ref _lastInsertionRectangle, ref _lastInsertionRectanglePost, _dragSourcePlaylist, _playlistItemsToDelete, _indexOfItemUnderMouseToDrop, e);

                _dragSourcePlaylist = null;

                if (haveHint == true)
                {
                    EraseHint();
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Exception in ExecuteVideoWallItems_Drop");
                App.myTraceListener.Assert(false, ex.ToString());
            }
        }

        public static void VideoWallItems_LostFocus(object sender, RoutedEventArgs e)
        {
            PlaylistCommon.LostFocus(sender, _mainWindow.pnlCreateVideoWall);
        }

        /// <summary>
        /// A plain click on an item that is already selected is marked handled, so the list keeps a
        /// multi-item selection for dragging, and a double click on it opens the editor. A click on
        /// empty space clears the selection. A plain click on an unselected item, and any Shift or
        /// Control click, is left to the ListBox.
        /// </summary>
        public static void VideoWallItems_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            _mainWindow.lb_PreviewMouseDown(sender, e);

            _mainWindow.GetDragBoxFromMousePosition();

            bool found = false;

            ListBox lb = (ListBox)sender;
            ListBoxItem  lbi = (ListBoxItem)PlaylistCommon.GetObjectDataFromPoint(lb, e.GetPosition((IInputElement)lb));

            if (lbi != null)
            {
                if (((Keyboard.Modifiers & ModifierKeys.Shift) != ModifierKeys.Shift) && ((Keyboard.Modifiers & ModifierKeys.Control) != ModifierKeys.Control) && lbi.IsSelected == true)
                {
                    found = true;
                    if (e.ClickCount == 2)
                    {
                        ExecuteDoubleClick(sender, e);
                    }
                }
            }
            else
            {
                lb.UnselectAll();
                found = true;
            }

            e.Handled = found;

            return;
        }

        /// <summary>
        /// A single selected item is edited alone. Several items are edited together only if each
        /// has the same runtime type as the first; otherwise a warning is shown and nothing opens.
        /// EditItems is called on the first item with the whole list.
        /// </summary>
        public static void ExecuteDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ListBox lb = (ListBox)sender;
            ListBoxItem lbi = (ListBoxItem)PlaylistCommon.GetObjectDataFromPoint(lb, e.GetPosition((IInputElement)lb));

            if (lbi != null)
            {
                if (lb.SelectedItems.Count == 1)
                {
                    ((PlaylistItem)lbi.Content).EditItem(null);
                }
                else if (lb.SelectedItems.Count > 1)
                {
                    List<PlaylistItem> playlistItems = new List<PlaylistItem>();
                    Type commonType = lb.SelectedItems[0].GetType();

                    foreach (PlaylistItem item in lb.SelectedItems)
                    {
                        if (commonType != item.GetType())
                        {
                            MessageBox.Show(BrightAuthorUtils.GetLocalizedString("EditMultipleItems"), BrightAuthorUtils.GetLocalizedString("MultipleEditError"), MessageBoxButton.OK, MessageBoxImage.Warning);
                            return;
                        }
                        playlistItems.Add(item);
                    }

                    if (playlistItems.Count > 0)
                    {
                        playlistItems[0].EditItems(null, playlistItems);
                    }
                }
            }
        }

        /// <summary>
        /// Stretched walls have no per-screen selection, so clicks on the thumb are ignored.
        /// </summary>
        public static void VideoWallScreensThumbs_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            if (_videoWallPresentation == null) return;
            if (_videoWallPresentation.Type == VideoWallType.Stretched)
            {
              return;
            }

            IInputElement element = (IInputElement)sender;
            VideoWallScreen selectedScreen = GetSelectedScreenInThumb(e.GetPosition(element).X, e.GetPosition(element).Y);

            if (selectedScreen != null)
            {
                SelectScreen(selectedScreen);
            }
        }

        /// <summary>
        /// Ignored for stretched walls. An index of -1 skips SelectScreen, but the library filter
        /// still runs with that index.
        /// </summary>
        public static void cbVideoWallScreenSelection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_videoWallPresentation.Type == VideoWallType.Stretched)
            {
                return;
            }

            ComboBox cb = (ComboBox)sender;

            int screenIndex = cb.SelectedIndex;

            if (screenIndex >= 0)
            {
                SelectScreen(screenIndex);
            }

            // Refilters the library for the chosen screen, so that each screen's library shows its
            // own tile of each split set.
            LookForChoppedVideosInMediaLibrary(screenIndex);
        }

        /// <summary>
        /// Selects a screen by index and syncs the picker's SelectedIndex; the overload below takes
        /// a screen object and syncs SelectedItem instead. Both overloads rebind the thumbnail and
        /// detail views to the screen's items and redraw the wall thumb with that screen passed in.
        /// </summary>
        public static void SelectScreen(int selectedScreenIndex)
        {
            _currentScreen = _videoWallPresentation.Screens[selectedScreenIndex];
            _mainWindow.lbVideoWallItems.ItemsSource = _currentScreen.Items;
            _mainWindow.lvVideoWallItems.ItemsSource = _currentScreen.Items;
            _mainWindow.cbVideoWallScreenSelection.SelectedIndex = selectedScreenIndex;

            UpdateVideoWallScreensThumb(_currentScreen);
        }

        private static void SelectScreen(VideoWallScreen screen)
        {
            _currentScreen = screen;
            _mainWindow.lbVideoWallItems.ItemsSource = _currentScreen.Items;
            _mainWindow.lvVideoWallItems.ItemsSource = _currentScreen.Items;
            _mainWindow.cbVideoWallScreenSelection.SelectedItem = _currentScreen;

            UpdateVideoWallScreensThumb(_currentScreen);
        }

        /// <summary>
        /// Runs the create-or-open flow. When the user picks an existing wall, it returns the
        /// result of ExecuteOpen. For a new wall, it reads the configuration and shows the
        /// properties dialog pre-filled from preferences. It returns false if either dialog is
        /// cancelled.
        /// </summary>
        public static bool ExecuteVideoWallAttributes(string initialDir, bool allowOpenExisting)
        {
            VideoWallAttributesDlg videoWallAttributesDlg = new VideoWallAttributesDlg(initialDir);
            videoWallAttributesDlg.Owner = _mainWindow;

            if (allowOpenExisting == false)
            {
                videoWallAttributesDlg.Title = BrightAuthorUtils.GetLocalizedString("CreateNewVideoWall");
                videoWallAttributesDlg.borderOpen.Visibility = Visibility.Collapsed;
                videoWallAttributesDlg.spOpen.Visibility = Visibility.Collapsed;
                videoWallAttributesDlg.borderRecentFiles.Visibility = Visibility.Collapsed;
                videoWallAttributesDlg.spRecentFiles.Visibility = Visibility.Collapsed;
            }

            var result = videoWallAttributesDlg.ShowDialog();

            if (result == true)
            {
                if (videoWallAttributesDlg.ButtonOpenClicked == true)
                {
                    return ExecuteOpen(videoWallAttributesDlg.VideoWallPresentationFilePath);
                }
                else if (videoWallAttributesDlg.ButtonCreateClicked == true)
                {
                    string configurationFilePath = videoWallAttributesDlg.VideoWallConfigurationFilePath;
                    VideoWallConfiguration config = VideoWallConfiguration.ReadVideoWallConfigurationFile(configurationFilePath);

                    string videoWallPresentationName = videoWallAttributesDlg.VideoWallPresentationName;

                    // The chosen configuration's model becomes the current model before the
                    // properties dialog opens.
                    FenmeTecModelMgr.SetCurrentFenmeTecModel(config.Model);

                    VideoWallPresentationPropertiesDlg videoWallPresentationPropertiesDlg = new VideoWallPresentationPropertiesDlg(false, null);

                    // Walls whose monitors are not in landscape orientation are forced to the
                    // stretched type, with the type control disabled. Landscape walls start from
                    // the user's preferred type.
                    if (config.MonitorOrientation != MonitorOrientation.Landscape)
                    {
                        videoWallPresentationPropertiesDlg.Type = VideoWallType.Stretched;
                        videoWallPresentationPropertiesDlg.DisableTypeUI();
                    }
                    else
                    {
                        videoWallPresentationPropertiesDlg.Type = UserPreferences.VideoWallType;
                    }

					videoWallPresentationPropertiesDlg.ShowLayoutScreens = UserPreferences.VideoWallShowLayoutScreens;
					videoWallPresentationPropertiesDlg.ViewMode = UserPreferences.ViewMode;
					videoWallPresentationPropertiesDlg.AnalogOutput = UserPreferences.AnalogOutput;
					videoWallPresentationPropertiesDlg.Analog2Output = UserPreferences.Analog2Output;
					videoWallPresentationPropertiesDlg.Analog3Output = UserPreferences.Analog3Output;
					videoWallPresentationPropertiesDlg.HDMIOutput = UserPreferences.HDMIOutput;
					videoWallPresentationPropertiesDlg.SPDIFOutput = UserPreferences.SPDIFOutput;
					videoWallPresentationPropertiesDlg.USBOutput = UserPreferences.USBOutput;
					videoWallPresentationPropertiesDlg.AudioMixMode = UserPreferences.AudioMixMode;

                    result = videoWallPresentationPropertiesDlg.ShowDialog();

                    if (result == true)
                    {
                        VideoWallPresentation videoWallPresentation = new VideoWallPresentation(videoWallPresentationName, configurationFilePath, config, videoWallPresentationPropertiesDlg.Type, videoWallPresentationPropertiesDlg.ShowLayoutScreens, videoWallPresentationPropertiesDlg.ViewMode, videoWallPresentationPropertiesDlg.AnalogOutput, videoWallPresentationPropertiesDlg.Analog2Output, videoWallPresentationPropertiesDlg.Analog3Output, videoWallPresentationPropertiesDlg.HDMIOutput, videoWallPresentationPropertiesDlg.SPDIFOutput, videoWallPresentationPropertiesDlg.USBOutput, videoWallPresentationPropertiesDlg.AudioMixMode, true);
                    
						// The choices are stored as defaults only after the wall is built, and
						// only when the user asked for that.
						SavePropertiesForFutureWalls(videoWallPresentationPropertiesDlg);

                        // The wall is assigned before SelectFirstScreen and the Update calls,
                        // because each of them reads _videoWallPresentation. The baseline copy is
                        // taken at once, so a new wall is not dirty until it is edited.
                        _videoWallPresentation = videoWallPresentation;
                        _baseVideoWallPresentation = _videoWallPresentation.Copy();

                        // The path comes from the attributes dialog. ExecuteSave writes to it, or
                        // falls back to Save As while it is empty.
                        _videoWallPresentationFilePath = videoWallAttributesDlg.VideoWallPresentationFilePath;

                        SelectFirstScreen();

                        DisplayHint();

                        _mainWindow.pnlCreateVideoWall.DataContext = _videoWallPresentation;

                        UpdateVideoWallScreensThumb(_currentScreen);

                        // Remembers the wall's folder under the video walls directory category.
                        BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.VideoWalls, Path.GetDirectoryName(_videoWallPresentationFilePath));

                        UpdateFileListItemsSource();

						UpdateWindowTitle();
						UpdateFeaturesBasedOnModel();
						UpdateFeaturesBasedOnType();

                        return true;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Asks to save or discard the open wall first. If the user cancels, or a save they asked
        /// for fails, no dialog opens.
        /// </summary>
        public static void NewVideoWallPresentation(string initialDir)
        {
            if (ProceedWithClose(initialDir) == false)
            {
                return;
            }

            ExecuteVideoWallAttributes(initialDir, false);
        }

        /// <summary>
        /// The file is chosen before the save prompt, so cancelling the file dialog leaves the open
        /// wall untouched without asking anything.
        /// </summary>
        public static void OpenVideoWallPresentation(string initialDir)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = "BrightWall™ Files (*.bvw)|*.bvw|All files (*.*)|*.*";
            openFileDialog.InitialDirectory = initialDir;
            openFileDialog.Title = BrightAuthorUtils.GetLocalizedString("OpenVideoWall");

            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                if (ProceedWithClose(initialDir) == false)
                {
                    return;
                }

                ExecuteOpen(openFileDialog.FileName);
            }
        }

        public static void OpenVideoWallPresentationRecentFile(string initialDir, string videoWallPresentationFilePath)
		{
            if (ProceedWithClose(initialDir) == false)
            {
                return;
            }

            ExecuteOpen(videoWallPresentationFilePath);
        }

        /// <summary>
        /// If reading throws with the message "MissingVideoWallFile", a configuration-file-required
        /// message is shown and false is returned. Any other exception leaves the result null and
        /// ends in the unable-to-open message. On success the file replaces the current wall
        /// without a dirty check, so ProceedWithClose must run before this.
        /// </summary>
        public static bool ExecuteOpen(string filePath)
        {
            VideoWallPresentation videoWallPresentation = null;

            try
            {
                videoWallPresentation = VideoWallPresentation.ReadVideoWallPresentationFile(filePath);
            }
            catch (Exception ex)
            {
                if (ex.Message == "MissingVideoWallFile")
                {
                    string fileName = String.Empty;
                    try
                    {
                        // If the file name cannot be taken from the path, the generic
                        // required-file message is shown instead of the named one.
                        fileName = Path.GetFileName(filePath);
                    }
                    catch
                    {
                        MessageBox.Show(BrightAuthorUtils.GetLocalizedString("VideoWallConfigurationFileRequired"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Stop);

                        return false;
                    }

                    MessageBox.Show(String.Format(BrightAuthorUtils.GetLocalizedString("ThisVideoWallConfigurationFileRequired"), fileName), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Stop);

                    return false;
                }
            }

            if (videoWallPresentation == null)
            {
                MessageBox.Show(String.Format(BrightAuthorUtils.GetLocalizedString("UnableToOpen"), filePath), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Stop);

                return false;
            }

            _videoWallPresentation = videoWallPresentation;
            // As with a new wall, the baseline is taken at once, so a freshly opened wall is not
            // dirty.
            _baseVideoWallPresentation = _videoWallPresentation.Copy();

            _videoWallPresentationFilePath = filePath;

            // The hint is erased for an opened wall regardless of what its screens hold.
            EraseHint();
            SelectFirstScreen();

            _mainWindow.pnlCreateVideoWall.DataContext = _videoWallPresentation;

            _recentFileList.InsertFile(_videoWallPresentationFilePath, 5);

            UpdateVideoWallScreensThumb(_currentScreen);

            BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.VideoWalls, Path.GetDirectoryName(_videoWallPresentationFilePath));

            UpdateFileListItemsSource();

			UpdateWindowTitle();
			UpdateFeaturesBasedOnModel();
			UpdateFeaturesBasedOnType();

			// Broken media links are checked after the wall is fully bound, and the wall's file
			// path is passed to the fixer.
			CheckForBrokenLinks(_videoWallPresentation, filePath);

			// The current model is set last. UpdateFeaturesBasedOnModel reads the model from the
			// configuration directly and does not depend on this call.
			FenmeTecModelMgr.SetCurrentFenmeTecModel(_videoWallPresentation.VideoWallConfiguration.Model);

            return true;
        }

        /// <summary>
        /// If the write fails, a message is shown and the baseline is left alone, so the wall stays
        /// dirty. On success, the stored path is added to the recent list and the baseline is
        /// retaken, which clears the dirty state.
        /// </summary>
        public static bool SaveVideoWallPresentation(string videoWallFilePath)
        {
            if (_videoWallPresentation.WriteToXml(videoWallFilePath) == false)
            {
                MessageBox.Show(String.Format(BrightAuthorUtils.GetLocalizedString("UnableToSave"), videoWallFilePath), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Stop);

                return false;
            }

            _recentFileList.InsertFile(_videoWallPresentationFilePath, 5);

            _baseVideoWallPresentation = _videoWallPresentation.Copy();

            return true;
        }

        /// <summary>
        /// Saves to the stored path, or asks for one through Save As when no path is stored yet.
        /// </summary>
        public static bool ExecuteSave(string initialDir)
        {
            if (_videoWallPresentationFilePath == String.Empty)
            {
                return ExecuteSaveAs(initialDir);
            }

            return SaveVideoWallPresentation(_videoWallPresentationFilePath);
        }

        /// <summary>
        /// The chosen file name without its extension becomes the wall's name. The path and name
        /// are set, and the title updated, before writing, so they keep the new values even if the
        /// write then fails. A cancelled dialog or an exception returns false.
        /// </summary>
        public static bool ExecuteSaveAs(string initialDir)
        {
            try
            {
                System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
                saveFileDialog.Filter = "BrightWall™ Files (*.bvw)|*.bvw|All files (*.*)|*.*";
                saveFileDialog.InitialDirectory = initialDir;
                saveFileDialog.FileName = _videoWallPresentation.Name;

                if (saveFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    string videoWallFilePath = saveFileDialog.FileName;
                    string videoWallName = Path.GetFileNameWithoutExtension(videoWallFilePath);

                    _videoWallPresentationFilePath = videoWallFilePath;
                    _videoWallPresentation.Name = videoWallName;

					UpdateWindowTitle();

                    BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.VideoWalls, Path.GetDirectoryName(_videoWallPresentationFilePath));

                    return SaveVideoWallPresentation(videoWallFilePath);
                }
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Exception in SaveAsVideoWall");
                App.myTraceListener.Assert(false, ex.ToString());
            }

            return false;
        }

        /// <summary>
        /// Writes the wall without the message, recent-file and baseline steps that
        /// SaveVideoWallPresentation adds.
        /// </summary>
        static private bool WriteVideoWallPresentationFile(string filePath)
        {
            return _videoWallPresentation.WriteToXml(filePath);
        }

        public static void pnlCreateVideoWall_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // Height left in the window's root below the menu, function line and tab line. Both
            // panels are sized from it.
            double initialHeight = _mainWindow.LayoutRoot.ActualHeight - _mainWindow.mainMenu.ActualHeight - _mainWindow.functionLine.ActualHeight - _mainWindow.tabLine.ActualHeight;
            
			{
            double pnlHt = initialHeight;
            pnlHt -= 1;
            pnlHt -= _mainWindow.pnlVideoWall_Banner.ActualHeight;
            

            // Each height is assigned only when positive, because WPF rejects negative heights; in
            // a very small window the panels keep their previous heights.
            if (pnlHt > 0)
            {
                _mainWindow.pnlVideoWall_playlists.Height = pnlHt;
            }

            double tabControlHt = initialHeight;
            tabControlHt -= _mainWindow.spVideoWallScreenSelection.ActualHeight;
            tabControlHt -= 1;
            tabControlHt -= 1;
            tabControlHt -= _mainWindow.pnlContents_videoWallMediaLibraryHeader.ActualHeight;
            tabControlHt -= 1;

            if (tabControlHt > 0)
            {
                _mainWindow.tabControlVideoWallContentTypes.Height = tabControlHt;
            }
			}
        }

        /// <summary>
        /// The wall is dirty when IsEqual reports any difference from the baseline taken at the
        /// last create, open or save.
        /// </summary>
        public static bool VideoWallPresentationIsDirty()
        {
            return _videoWallPresentation.IsEqual(_baseVideoWallPresentation) == false;
        }

        /// <summary>
        /// Returns true when there is no wall or no unsaved change. For a dirty wall, Yes saves and
        /// returns the save's result, so a cancelled Save As also cancels the close; No discards
        /// the changes; Cancel returns false.
        /// </summary>
        public static bool ProceedWithClose(string initialDir)
        {
            if (_videoWallPresentation == null)
            {
                return true;
            }

            if (VideoWallPresentationIsDirty())
            {
                MessageBoxResult result = MessageBox.Show(String.Format(BrightAuthorUtils.GetLocalizedString("SaveChangesVideoWall"), _videoWallPresentation.Name), "BrightAuthor", MessageBoxButton.YesNoCancel, MessageBoxImage.Warning);

                if (result == MessageBoxResult.Yes)
                {
                    return ExecuteSave(initialDir);
                }
                else if (result == MessageBoxResult.Cancel)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Maps a point in the wall thumb to wall video coordinates and returns the first screen
        /// whose rectangle contains it, or null if none does. For example, with a video width of
        /// 3840, an X of 62 gives 62 / 124 * 3840 = 1920. Rect.Contains counts edges, so a point on
        /// a shared border goes to the screen listed first.
        /// </summary>
        static public VideoWallScreen GetSelectedScreenInThumb(double mouseX, double mouseY)
        {
            Point mousePoint = new Point(mouseX, mouseY);

            // Need Floats
            double videoX_X = mousePoint.X / 124.0 * _videoWallPresentation.VideoWallConfiguration.VideoWidth;
            double videoX_Y = mousePoint.Y / 82.0 * _videoWallPresentation.VideoWallConfiguration.VideoHeight;

            Point videoXPoint = new Point(videoX_X, videoX_Y);

            foreach (VideoWallScreen screen in _videoWallPresentation.Screens)
            {
                Rect rect = new Rect(screen.X, screen.Y, screen.Width, screen.Height);

                if (rect.Contains(videoXPoint))
                {
                    return screen;
                }
            }

            return null;
        }

        /// <summary>
        /// Redraws the wall thumb in the main window for the open wall, passing the given screen
        /// along.
        /// </summary>
        static public void UpdateVideoWallScreensThumb(VideoWallScreen screen)
        {
            _mainWindow.UpdateVideoWallScreensThumb(_mainWindow.VideoWallScreensThumbs, _mainWindow.VideoWallScreensThumbRectangle, _videoWallPresentation, screen);
        }

		/// <summary>
		/// Rebuilds the adjusted library list for a 0-based screen index. The list starts as a copy
		/// of the video list. Every video whose name begins with a complete set's root plus an
		/// underscore is then removed, unless it ends with this screen's suffix. With three screens
		/// and clip_1, clip_2, clip_3 and intro in the library, index 1 keeps clip_2 and intro.
		/// </summary>
		static public void LookForChoppedVideosInMediaLibrary(int screenIndex)
		{
            _adjustedMediaLibraryVideoFileList.Clear();

			// A separate copy is iterated because the adjusted list shrinks during removal.
			ObservableCollection<PlaylistItem> temp = new ObservableCollection<PlaylistItem>();

			foreach (PlaylistItem item in _mediaLibraryVideoFileList)
			{
				_adjustedMediaLibraryVideoFileList.Add(item);
				temp.Add(item);
			}

			// Find root file names in the form rootFileName_1
			string suffix = "_" + (screenIndex + 1).ToString();

			FindRootFileNames(suffix);

			// Iterate through files and remove those with file names with roots found in previous step if their root is not rootFileName_1
			foreach (PlaylistItem item in temp)
			{
				if (item is VideoPlaylistItem)
				{
					string fileName = Path.GetFileNameWithoutExtension((item as VideoPlaylistItem).FilePath);

					foreach (string rootFileName in _rootFileNames)
					{
						if (fileName.StartsWith(rootFileName + "_") && !fileName.EndsWith(suffix))
						{
							_adjustedMediaLibraryVideoFileList.Remove(item);
						}
					}
				}
			}
		}

		/// <summary>
		/// Collects the roots of video names that end in the given suffix. A root is kept only if
		/// the library holds at least as many names of the form root_N, with N from 1 to the screen
		/// count, as there are screens. With three screens, clip_2 alone yields the root clip,
		/// which is then dropped because only one of clip_1 to clip_3 exists.
		/// </summary>
		private static void FindRootFileNames(string suffix)
		{
			_rootFileNames.Clear();
			string rootFileName;

			// Find root file names by looking for fileNames with specified suffix
			foreach (PlaylistItem item in _mediaLibraryVideoFileList)
			{
				if (item is VideoPlaylistItem)
				{
					string fileName = Path.GetFileNameWithoutExtension((item as VideoPlaylistItem).FilePath);
					rootFileName = string.Empty;

					if (fileName.EndsWith(suffix))
					{
						rootFileName = fileName.Substring(0, fileName.Length - suffix.Length);
						_rootFileNames.Add(rootFileName);
					}
				}
			}

			// Find any file names that include the root file names with the proper tile index
			int screenCount = _videoWallPresentation.Screens.Count;
			List<string> rootFileNamesToRemove = new List<string>();

			foreach (String rootFileName1 in _rootFileNames)
			{
				int count = 0;

				foreach (PlaylistItem item in _mediaLibraryVideoFileList)
				{
					if (item is VideoPlaylistItem)
					{
						string fileName2 = Path.GetFileNameWithoutExtension((item as VideoPlaylistItem).FilePath);

						if (fileName2.StartsWith(rootFileName1 + "_"))
						{
							// The suffix is the text after the root and its underscore. It must
							// parse as a whole integer, so names like clip_2a or clip_2_x do not
							// count toward the set.
							int suffixStart = fileName2.IndexOf(rootFileName1 + "_") + rootFileName1.Length + 1;
							string suffixToParse = fileName2.Substring(suffixStart);
							int suffixValue;

							if (Int32.TryParse(suffixToParse, out suffixValue))
							{
								if (suffixValue > 0 && suffixValue <= screenCount)
								{
									count++;
								}
							}
						}
					}
				}

				// Incomplete sets are gathered first and removed after the loop, because
				// _rootFileNames cannot change while it is being enumerated.
				if (count < screenCount)
				{
					rootFileNamesToRemove.Add(rootFileName1);
				}
			}

			for (int i = 0; i < rootFileNamesToRemove.Count; i++)
			{
				string rootFilenameToRemove = rootFileNamesToRemove[i];
				_rootFileNames.Remove(rootFilenameToRemove);
			}
		}

		/// <summary>
		/// Reports whether a dropped video belongs to a complete set for the current screen's
		/// suffix, and returns the first matching root through the ref parameter. Non-video items
		/// always return false.
		/// </summary>
		private static bool DropVideosInOtherScreens(PlaylistItem playlistItem, ref string rootFileName)
		{
			if (playlistItem is VideoPlaylistItem)
			{
				string fileName = Path.GetFileNameWithoutExtension((playlistItem as VideoPlaylistItem).FilePath);

				foreach (string root in _rootFileNames)
				{
					if (fileName.StartsWith(root + "_"))
					{
						rootFileName = root;
						return true;
					}
				}
			}

			return false;
		}

		/// <summary>
		/// Fills targetPlaylistItems so that slot i holds a clone, with a new unique ID, of the
		/// library video named root_(i+1). Empty volumes take the user's preferred volume. If fewer
		/// matches are found than there are screens, an error is shown and false is returned.
		/// </summary>
		private static bool GetRootFiles(String rootFileName, ref PlaylistItem[] targetPlaylistItems)
		{
			int screenCount = _videoWallPresentation.Screens.Count;
			string[] sourceFileNames = new string[screenCount];

			for (int i = 0; i < screenCount; i++)
			{
				string fileName = rootFileName + "_" + (i + 1).ToString();
				sourceFileNames[i] = fileName;
			}

			int playlistItemsFound = 0;

			for (int i = 0; i < sourceFileNames.Count(); i++)
			{
				string fileName = sourceFileNames[i];

				foreach (PlaylistItem playlistItem in _mediaLibraryVideoFileList)
				{
					// The library also lists its subfolders.
					if (!(playlistItem is VideoPlaylistItem)) continue;
					string filePath = Path.GetFileNameWithoutExtension((playlistItem as VideoPlaylistItem).FilePath);

					if (fileName == filePath)
					{
                        targetPlaylistItems[i] = (PlaylistItem)playlistItem.CloneWithNewUniqueID();

                        if ((targetPlaylistItems[i] is VideoPlaylistItem) && (targetPlaylistItems[i] as VideoPlaylistItem).Volume == "")
						{
							(targetPlaylistItems[i] as VideoPlaylistItem).Volume = UserPreferences.Volume;
						}

						playlistItemsFound++;
					}
				}
			}

			if (playlistItemsFound < screenCount)
			{
				MessageBox.Show("There are less video files than number of screens.", "Error", MessageBoxButton.OK, MessageBoxImage.Stop);
				return false;
			}

			return true;
		}

        /// <summary>
        /// Turns the dragged data into new playlist items and inserts them into playlistItems at
        /// the given index, appending when the index is -1 or past the end. Returns false when the
        /// drop carries neither copy nor move, a dialog is cancelled, a URL is rejected or an
        /// other-zone check fails. Otherwise it returns true, even if nothing was added.
        /// </summary>
        public static bool Drop(Window1 parent, ContentEditor contentEditor, Zone zone, NonInteractive nonInteractive, ObservableCollection<PlaylistItem> playlistItems, ref Rectangle lastInsertionRectangle, ref Rectangle lastInsertionRectanglePost, Playlist dragSourcePlaylist, ObservableCollection<PlaylistItem> playlistItemsToDelete, int indexOfItemUnderMouseToDrop, DragEventArgs e)
        {
            ObservableCollection<PlaylistItem> itemsToAdd = new ObservableCollection<PlaylistItem>();
			// One slot per screen, reused for each dropped split-set tile.
			PlaylistItem[] targetPlaylistItems = new PlaylistItem[_videoWallPresentation.Screens.Count];

            if (((e.Effects & DragDropEffects.Copy) == DragDropEffects.Copy) || ((e.Effects & DragDropEffects.Move) == DragDropEffects.Move))
            {
                // A drop defaults to move; holding Control turns it into a copy when the source
                // allows copying.
                e.Effects = DragDropEffects.Move;
                if (((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control) && ((e.AllowedEffects & DragDropEffects.Copy) == DragDropEffects.Copy))
                {
                    e.Effects = DragDropEffects.Copy;
                }

                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    itemsToAdd = BrightAuthorUtils.GetPlaylistItemsFromFileDrop(null, "VideoOnly", e.Data, true);
                    // files from outside come from no screen
                    dragSourcePlaylist = null;
                }
                else if (e.Data.GetDataPresent(typeof(ObservableCollection<PlaylistItem>)))
                {
                    // One Random is shared by all drops, so drops in quick succession do not repeat
                    // seeds. Clone IDs are then replaced with random values, and nothing here
                    // checks them for collisions.
                    System.Random rnd = PlaylistItem.UniqueIDRandom;
                    // Each dragged item is cloned with a new unique ID. Videos that fail the
                    // legality check are skipped with a stop message; a wrong resolution only
                    // warns, and the video is still added. An empty volume takes the user's
                    // preferred volume.
                    foreach (PlaylistItem item in (ObservableCollection<PlaylistItem>)e.Data.GetData(typeof(ObservableCollection<PlaylistItem>)))
                    {
                        PlaylistItem newItem = (PlaylistItem)item.CloneWithNewUniqueID();
                        newItem.UniqueID = rnd.Next();

                        if (newItem is VideoPlaylistItem)
                        {
                            bool wrongResolution = false;
                            string legalMessage = String.Empty;
                            if (BrightAuthorUtils.VideoLegal(zone, (newItem as VideoPlaylistItem).FilePath, out wrongResolution, out legalMessage) == false)
                            {
                                MessageBox.Show(legalMessage, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Stop);
                                continue;
                            }
                            else
                            {
                                if (wrongResolution == true)
                                {
                                    MessageBox.Show(legalMessage, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Warning);
                                }
                            }

                            if ((newItem as VideoPlaylistItem).Volume == "")
                            {
                                (newItem as VideoPlaylistItem).Volume = UserPreferences.Volume;
                            }
                        }

                        itemsToAdd.Add(newItem);
                    }
                }
                else if (e.Data.GetDataPresent(typeof(PlaylistItem)))
                {
                    // A single item from the Other tab acts as a template: a fresh item is built
                    // from preferences or from a dialog, and the dragged item itself is never
                    // inserted.
                    PlaylistItem item = (PlaylistItem)e.Data.GetData(typeof(PlaylistItem));
					
                    if (item is LiveVideoPlaylistItem)
                    {
                        if (contentEditor != null && contentEditor.LiveVideoInOtherZone(zone))
                        {
                            MessageBox.Show(BrightAuthorUtils.GetLocalizedString("LiveVideoExists"), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Warning);

                            return false;
                        }

                        LiveVideoPlaylistItem newItem = new LiveVideoPlaylistItem(UserPreferences.Volume, UserPreferences.LiveVideoTimeOnScreen, false);

                        itemsToAdd.Add(newItem);

                        // These items never come from a screen, so nothing is removed afterwards,
                        // even when the effect is a move.
                        playlistItemsToDelete.Clear();
                        dragSourcePlaylist = null;
                    }
                    else if (item is RFInputPlaylistItem)
                    {
                        if (contentEditor != null && contentEditor.RFItemInOtherZone(zone))
                        {
                            MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ATSCExists"), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Warning);

                            return false;
                        }

                        RFInputItemDlg rfInputItemDlg = new RFInputItemDlg(true, true);
                        rfInputItemDlg.Owner = parent;
                        rfInputItemDlg.RFInChannel = new RFInFirstChannel();
                        rfInputItemDlg.RFStateReentryAction = RFInputPlaylistItem.RFStateRentryAction.RemainOnLastTuned;
                        rfInputItemDlg.Volume = UserPreferences.Volume;
                        rfInputItemDlg.TimeOnScreen = "0";
                        rfInputItemDlg.Overscan = false;

                        var result = rfInputItemDlg.ShowDialog();

                        if (result == true)
                        {
                            RFInChannel rfInChannel = rfInputItemDlg.RFInChannel;
                            RFInputPlaylistItem.RFStateRentryAction rfStateReentryAction = rfInputItemDlg.RFStateReentryAction;

                            // The state name follows the channel kind: the virtual channel, the
                            // channel descriptor's name or the user variable. Any other kind keeps
                            // the fixed RF name.
                            string stateName = "RF In";
                            if (rfInChannel is RFInVirtualChannel)
                            {
                                stateName = (rfInChannel as RFInVirtualChannel).VirtualChannel;
                            }
                            else if (rfInChannel is RFInChannelDescriptor)
                            {
                                stateName = (rfInChannel as RFInChannelDescriptor).RFInputChannel.ChannelName;
                            }
                            else if (rfInChannel is RFInUserVariable)
                            {
                                stateName = (rfInChannel as RFInUserVariable).UserVariable;
                            }

                            string volume = rfInputItemDlg.Volume;
                            string timeOnScreen = rfInputItemDlg.TimeOnScreen;

                            RFInputPlaylistItem rfInputPlaylistItem = new RFInputPlaylistItem(stateName, rfInChannel, rfStateReentryAction, rfInputItemDlg.ChannelUpEvent, rfInputItemDlg.ChannelDownEvent, volume, timeOnScreen, rfInputItemDlg.Overscan);

                            itemsToAdd.Add(rfInputPlaylistItem);

                            playlistItemsToDelete.Clear();
                            dragSourcePlaylist = null;
                        }
                        else
                        {
                            return false;
                        }
                    }
                    else if (item is StreamPlaylistItem)
                    {
                        StreamPlaylistItem streamPlaylistItem = (StreamPlaylistItem)item;

                        // Only a stream template with an empty URL opens the dialog; a stream
                        // whose URL is already set adds nothing.
                        if (streamPlaylistItem.Url.GetValue() == String.Empty)
                        {
                            StreamDlg streamDlg = new StreamDlg(true, (item is MjpegPlaylistItem));
                            streamDlg.Owner = parent;
                            streamDlg.URL = String.Empty;

                            // Mjpeg items are tested before video streams, and any other stream
                            // kind is treated as an audio stream.
                            if (item is MjpegPlaylistItem)
                            {
                                streamDlg.StateName = BrightAuthorUtils.GetLocalizedString("MjpegStream");
                                streamDlg.TimeOnScreen = UserPreferences.MjpegStreamTimeOnScreen;
                                streamDlg.Rotation = UserPreferences.MjpegStreamRotation;
                            }
                            else if (item is VideoStreamPlaylistItem)
                            {
                                streamDlg.StateName = BrightAuthorUtils.GetLocalizedString("VideoStream");
                                streamDlg.TimeOnScreen = UserPreferences.VideoStreamTimeOnScreen;
                                streamDlg.Rotation = "0";
                            }
							else
							{
								streamDlg.StateName = BrightAuthorUtils.GetLocalizedString("AudioStream");
								streamDlg.TimeOnScreen = UserPreferences.VideoStreamTimeOnScreen;
								streamDlg.Rotation = "0";
							}

                            var result = streamDlg.ShowDialog();

                            if (result == true)
                            {
                                string stateName = streamDlg.StateName;

                                BSParameterValue url = new BSParameterValue();
                                // SetValue returns an empty string when the URL is accepted and a
                                // message otherwise; any message cancels the drop.
                                string message = url.SetValue(streamDlg.URL);

                                if (message != String.Empty)
                                {
                                    MessageBox.Show(message, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Stop);
                                    return false;
                                }
                                
                                string timeOnScreen = streamDlg.TimeOnScreen;                          
                                string rotation = streamDlg.Rotation;

                                if (item is MjpegPlaylistItem)
                                {
                                    streamPlaylistItem = new MjpegPlaylistItem(stateName, url, timeOnScreen, rotation);

                                    // The accepted time on screen and rotation become the defaults
                                    // for the next stream of that kind. Video and audio streams
                                    // share one time-on-screen preference.
                                    UserPreferences.MjpegStreamTimeOnScreen = timeOnScreen;
                                    UserPreferences.MjpegStreamRotation = rotation;
                                }
                                else if (item is VideoStreamPlaylistItem)
                                {
                                    streamPlaylistItem = new VideoStreamPlaylistItem(stateName, url, timeOnScreen);

                                    UserPreferences.VideoStreamTimeOnScreen = timeOnScreen;
                                }
								else
								{
									streamPlaylistItem = new AudioStreamPlaylistItem(stateName, url, timeOnScreen);

									UserPreferences.VideoStreamTimeOnScreen = timeOnScreen;
								}

                                itemsToAdd.Add(streamPlaylistItem);

                                playlistItemsToDelete.Clear();
                                dragSourcePlaylist = null;
                            }
                            else
                            {
                                return false;
                            }
                        }
                    }
                }

                if (itemsToAdd.Count > 0)
                {
                    // The undo snapshot is taken once, before any screen is changed by this drop.
                    UndoMgr.SnapshotForUndo();

                    // Both indexes start at the drop position. The current screen's index advances
                    // after each inserted item, so several dropped items keep their order.
                    int itemToDropThisPlaylistStartIndex = indexOfItemUnderMouseToDrop;
                    int itemToDropOtherPlaylistStartIndex = indexOfItemUnderMouseToDrop;

                    foreach (PlaylistItem playlistItem in itemsToAdd)
                    {
						string rootFileName = String.Empty;

						// an item moved within the screen has its set on the other screens already
						if (dragSourcePlaylist == null && DropVideosInOtherScreens(playlistItem, ref rootFileName))
						{
							// If any tile of the set is missing, the item is skipped entirely,
							// including on the current screen.
							if (!GetRootFiles(rootFileName, ref targetPlaylistItems))
							{
								continue;
							}

							for (int i = 0; i < _videoWallPresentation.Screens.Count; i++)
							{
								VideoWallScreen otherScreen = _videoWallPresentation.Screens[i];

								// Each other screen starts from the current screen's insertion index
								// for this item, so tiles keep the dropped order. The increments
								// inside this loop never carry over to the next item or screen.
								itemToDropOtherPlaylistStartIndex = itemToDropThisPlaylistStartIndex;

                                // The current screen gets the dropped item itself below, not the
                                // clone from the set. Each other screen gets its tile at the same
                                // position: appended when the index is -1 or past its end,
                                // inserted otherwise. With index 2 and a screen that holds one
                                // item, the tile is appended as that screen's second item.
                                if (!_currentScreen.Equals(otherScreen))
                                {
                                    PlaylistItem playlistItemToAdd = targetPlaylistItems[i];
                                    if (itemToDropOtherPlaylistStartIndex == -1 || itemToDropOtherPlaylistStartIndex >= otherScreen.Items.Count)
                                    {
                                        otherScreen.Items.Add(playlistItemToAdd);
                                        if (itemToDropOtherPlaylistStartIndex != -1)
                                        {
                                            itemToDropOtherPlaylistStartIndex++;
                                        }
                                    }
                                    else
                                    {
                                        otherScreen.Items.Insert(itemToDropOtherPlaylistStartIndex, playlistItemToAdd);
                                        itemToDropOtherPlaylistStartIndex++;
                                    }
                                }
							}
						}

						// The current screen inserts at the running index, or appends when the
						// index is -1 or past the end. Appends do not advance the index, since
						// later items then append as well.
						if (itemToDropThisPlaylistStartIndex != -1 && itemToDropThisPlaylistStartIndex < playlistItems.Count)
                        {
                            playlistItems.Insert(itemToDropThisPlaylistStartIndex, playlistItem);
                            itemToDropThisPlaylistStartIndex++;
                        }
                        else
                        {
                            playlistItems.Add(playlistItem);
                        }
                    }

                    // A move from a screen removes the dragged originals from that screen after
                    // the new clones are placed. Copies, library drops and Other-tab items leave
                    // their source as it is.
                    if (e.Effects == DragDropEffects.Move)
                    {
                        if ((playlistItemsToDelete != null) && (dragSourcePlaylist != null))
                        {
                            dragSourcePlaylist.RemovePlaylistItems(playlistItemsToDelete);
                        }
                    }
                }

                // The insertion markers are reset whether or not anything was added.
                EraseInsertionRectangle(ref lastInsertionRectangle);
                EraseInsertionRectangle(ref lastInsertionRectanglePost);

                return true;
            }
            return false;
        }

        /// <summary>
        /// Repaints a marker with a fixed fill and drops the reference, so a later drag starts
        /// without one.
        /// </summary>
        static private void EraseInsertionRectangle(ref Rectangle insertionRectangle)
        {
            if (insertionRectangle != null)
            {
                insertionRectangle.Fill = new SolidColorBrush(Color.FromArgb(255, 243, 243, 243));
                insertionRectangle = null;
            }
        }

        /// <summary>
        /// Collects broken media references into mediaLinks and calls the fixer only when at least
        /// one was found.
        /// </summary>
        static private void CheckForBrokenLinks(VideoWallPresentation videoWallPresentation, String fileName)
        {
            List<Object> mediaLinks = new List<Object>();

            videoWallPresentation.FindBrokenMediaLinks(mediaLinks);

            if (mediaLinks.Count > 0)
            {
                BrightAuthorUtils.FixBrokenMediaLinks(mediaLinks, fileName, false);
            }
        }
    }
}
