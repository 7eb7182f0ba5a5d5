/*
 * Drives the content editing pane for one zone at a time: it tracks the current zone and its
 * playlist and, from the zone's type string, picks which library lists, tabs and "other" items the
 * window shows. Drag, drop, edit and command events are passed on to PlaylistCommon or to the
 * NonInteractive and Interactive views, which are built with this editor and receive the current
 * zone and playlist through SetPlaylist. All UI access goes through the static _mainWindow. The
 * ObservableCollection fields are bound as ItemsSource to its list boxes, so changing their
 * contents updates the window. Zone switches flow from the zone combo box's SelectionChanged into
 * SelectZone, which saves the outgoing zone's tab, swaps the zone and playlist, rebinds the lists
 * and restores the tab. Remote files are registered with the network service and RemoteFileMgr one
 * at a time, and BuildRemoteMediaFilesLists can rebuild the remote lists from that manager.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Shapes;
namespace BrightAuthor
{
	/// <summary>
	/// Holds the editing state that both playlist views share. SelectZone is the only place
	/// _currentZone changes, and SetPlaylist is the only place _currentPlaylist changes, so the
	/// rest of the class reads these fields as the active selection.
	/// </summary>
	public class ContentEditor
	{
		/// <summary>
		/// Static, so every ContentEditor instance and the static lbPlaylistItem_MouseMove handler
		/// share one window reference. The constructor assigns it, so that handler relies on an
		/// editor having been constructed first.
		/// </summary>
		private static Window1 _mainWindow;
		/// <summary>
		/// The two views below both hold the current playlist, and SetPlaylistVisibility decides
		/// which of their UI containers is shown.
		/// </summary>
		private NonInteractive _nonInteractive;
		private Interactive _interactive;
		/// <summary>
		/// Null until the first SelectZone call, which is why the zoom, pan, edit-zone and
		/// remote-tab methods check it before use.
		/// </summary>
		private Zone _currentZone;
		/// <summary>
		/// Assigned only in SetPlaylist. SwitchFrom... methods, SetPlaylistVisibility and the Tag
		/// branch of ZoneItems_MouseMove dereference it without a check, so they must run only
		/// after a zone has been selected.
		/// </summary>
		private ZonePlaylist _currentPlaylist;
		/// <summary>
		/// Non-null only between a mouse move over the playlist list itself and the next drop,
		/// where it tells PlaylistCommon.Drop that items come from this playlist rather than from a
		/// library.
		/// </summary>
		private Playlist _dragSourcePlaylist;

		public NonInteractive NonInteractive
		{
			get
			{
				return _nonInteractive;
			}
		}

		public Interactive Interactive
		{
			get
			{
				return _interactive;
			}
		}

		/// <summary>
		/// The window reference is fetched before the views are created so the static field is set
		/// when they start working. Because the field is static, a second editor overwrites it for
		/// every instance.
		/// </summary>
		public ContentEditor()
		{
			_mainWindow = Window1.GetInstance();
			_nonInteractive = new NonInteractive(this);
			_interactive = new Interactive(this);
		}

		public Zone CurrentZone
		{
			get
			{
				return _currentZone;
			}
		}

		public ZonePlaylist CurrentPlaylist
		{
			get
			{
				return _currentPlaylist;
			}
		}

		/// <summary>
		/// Requires a current zone. The name comes from GetDefaultPlaylistName, based on the
		/// window's current sign, and the zone's AddNewPlaylist produces the returned playlist.
		/// </summary>
		ZonePlaylist CreateNewPlaylist()
		{
			return _currentZone.AddNewPlaylist(GetDefaultPlaylistName());
		}

		/// <summary>
		/// Rebinds the header, radio buttons and both views to the given playlist. Callers pass a
		/// non-null playlist, since IsInteractive is read straight away.
		/// </summary>
		void SetPlaylist(ZonePlaylist newPlaylist)
		{
			_currentPlaylist = newPlaylist;

			// A binding on the playlist's Name property, not a copied string, so a rename made in
			// EditPlaylist_Click appears in the header without another call here.
			Binding bindingPlaylist = new Binding("Name");
			bindingPlaylist.Source = newPlaylist;

			_mainWindow.playlistName.SetBinding(TextBlock.TextProperty, bindingPlaylist);
			if (_currentPlaylist.IsInteractive == true)
			{
				_mainWindow.rbInteractivePlaylist.IsChecked = true;
			}
			else
			{
				_mainWindow.rbNonInteractivePlaylist.IsChecked = true;
			}
			
			// The interactive/non-interactive choice is offered only for the media and audio zone
			// types.
			if (_currentZone.ZoneType == "VideoOrImages" || _currentZone.ZoneType == "Images" || _currentZone.ZoneType == "VideoOnly" || _currentZone.ZoneType == "AudioOnly" || _currentZone.ZoneType == "EnhancedAudio")
			{
				_mainWindow.spPlaylistType.Visibility = Visibility.Visible;
			}
			else
			{
				_mainWindow.spPlaylistType.Visibility = Visibility.Collapsed;
			}

			// Both views receive the playlist, and SetPlaylistVisibility then shows exactly one of
			// them.
			_nonInteractive.SetPlaylist(_currentZone, _currentPlaylist);
			_interactive.SetPlaylist(_currentZone, _currentPlaylist);
			// Runs last because it reads _currentPlaylist.IsInteractive after both views have been
			// given the playlist.
			SetPlaylistVisibility();
		}

		/// <summary>
		/// Public so other code can ask for the same default name used when a zone gets its first
		/// playlist.
		/// </summary>
		public string GetDefaultPlaylistName()
		{
			return BrightAuthorUtils.GetDefaultPlaylistName(_mainWindow.Sign);
		}

		// LHS click
		public void lbFileListThumbs_PreviewMouseDown(Object sender, MouseButtonEventArgs e)
		{
			// Forwarded to PlaylistCommon together with the window, which presumably records where
			// the press began for later drag detection.
			PlaylistCommon.PreviewMouseDown(_mainWindow, sender, e);
		}

		// LHS double-click
		public string lbFileListThumbs_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			return PlaylistCommon.lbFileListThumbs_MouseDoubleClick(sender, e);
		}

		/// <summary>
		/// Works out which collection the drag is taken from before PlaylistCommon.MouseMove
		/// handles it. For example, dragging from lbFileListThumbs in an Images zone with the local
		/// tab selected: Tag is null, the header is not "remote", so mediaZoneItems is
		/// _mediaLibraryImageFileList, and insertShadowItem becomes true because the sender is one
		/// of the four library list boxes.
		/// </summary>
		public void ZoneItems_MouseMove(object sender, MouseEventArgs e)
		{
			ListBox	lbPlaylistItems = (ListBox)sender;
			// The source playlist is reset on every move and set only when dragging from the
			// playlist list itself, which is marked by a non-null Tag.
			_dragSourcePlaylist = null;
			ObservableCollection<PlaylistItem> mediaZoneItems = null;	
			if (lbPlaylistItems.Tag != null)
			{
				mediaZoneItems = _currentPlaylist.Items;
				_dragSourcePlaylist = _currentPlaylist;
			}
			else
			{
				if (_currentZone == null)
				{
					return;
				}

				// The selected tab's Header is cast straight to string, so every tab in that
				// control needs a plain text header for this cast to succeed.
				string selectedContentTab = (string)((TabItem)_mainWindow.tabControlContentTypes.SelectedItem).Header;

				// The tab is identified by its header text "remote". Audio zones have no remote
				// list, so mediaZoneItems stays null there.
				if (selectedContentTab != "remote")
				{
					if (_currentZone.ZoneType == "VideoOrImages")
					{
						mediaZoneItems = _mediaLibraryAllMediaFileList;
					}
					else if (_currentZone.ZoneType == "Images")
					{
						mediaZoneItems = _mediaLibraryImageFileList;
					}
					else if (_currentZone.ZoneType == "VideoOnly")
					{
						mediaZoneItems = _mediaLibraryVideoFileList;
					}
					else if (_currentZone.ZoneType == "AudioOnly" || _currentZone.ZoneType == "EnhancedAudio")
					{
						mediaZoneItems = _mediaLibraryAudioFileList;
					}
				}
				else
				{
					if (_currentZone.ZoneType == "VideoOrImages")
					{
						mediaZoneItems = _remoteMediaLibraryAllMediaFileList;
					}
					else if (_currentZone.ZoneType == "Images")
					{
						mediaZoneItems = _remoteMediaLibraryImageFileList;
					}
					else if (_currentZone.ZoneType == "VideoOnly")
					{
						mediaZoneItems = _remoteMediaLibraryVideoFileList;
					}
				}
			}

			bool insertShadowItem = false;
			// A shadow item is requested only when dragging from the local or remote library
			// lists.
			if (lbPlaylistItems == _mainWindow.lbFileListDetails ||
				lbPlaylistItems == _mainWindow.lbFileListThumbs ||
				lbPlaylistItems == _mainWindow.lbRemoteFileListDetails ||
				lbPlaylistItems == _mainWindow.lbRemoteFileListThumbs)
			{
				insertShadowItem = true;
			}
			// The non-interactive view's delete list is passed even when the drag comes from a
			// library, so PlaylistCommon sees one shared list for every source.
			PlaylistCommon.MouseMove(_mainWindow, mediaZoneItems, insertShadowItem ,_nonInteractive.PlaylistItemsToDelete, lbPlaylistItems, e);
		}
		/// <summary>
		/// The ref rectangles let PlaylistCommon update the caller's insertion markers in place.
		/// UpdateCurrentMediaDirectory is handed over as a delegate so the drop can trigger a
		/// library rescan and thumb refresh, and the Drop result is passed back unchanged.
		/// </summary>
		public bool ZoneItems_Drop(ref Rectangle lastInsertionRectangle, ref Rectangle lastInsertionRectanglePost,
							ObservableCollection<PlaylistItem> playlistItemsToDelete, int indexOfItemUnderMouseToDrop, DragEventArgs e)
		{
			bool bReturn = PlaylistCommon.Drop(_mainWindow, this, _currentZone, _currentPlaylist, ref lastInsertionRectangle, ref lastInsertionRectanglePost, _dragSourcePlaylist, playlistItemsToDelete, indexOfItemUnderMouseToDrop, e,
					new PlaylistCommon.UpdateMediaLibraryDisplay(this.UpdateCurrentMediaDirectory));

			// Cleared after every drop so a later library drag is not treated as a playlist move.
			_dragSourcePlaylist = null;
			return bReturn;
		}

		/// <summary>
		/// Does nothing when no playlist exists yet. The dialog is modal and owned by the main
		/// window, and it starts with the current name filled in.
		/// </summary>
		public void EditPlaylist_Click(object sender, RoutedEventArgs e) 
		{
			if (_currentPlaylist == null)
			{
				return;
			}

			EditPlaylistDlg playlistParamsDialog = new EditPlaylistDlg(_mainWindow.Sign); 
			playlistParamsDialog.Owner = _mainWindow; 
			playlistParamsDialog.PlaylistName = _currentPlaylist.Name;
			
			bool? result = playlistParamsDialog.ShowDialog(); 
			// An undo snapshot is taken only when the dialog is accepted and the name actually
			// differs.
			if (result == true && _currentPlaylist.Name != playlistParamsDialog.PlaylistName)
			{ 
				// The snapshot is taken before the rename so that undo returns the old name.
				UndoMgr.SnapshotForUndo();
				_currentPlaylist.Name = playlistParamsDialog.PlaylistName;
			}		
		}

		// keep a record of the content type selection tab for the different zone types
		int _lastSelectedVideoOrImagesTab = -1;
		/// <summary>
		/// AudioOnly and EnhancedAudio zones share _lastSelectedAudioTab, so moving between those
		/// two types keeps the same tab.
		/// </summary>
		int _lastSelectedVideoTab = -1;
		int _lastSelectedImagesTab = -1;
		int _lastSelectedAudioTab = -1;
		int _lastSelectedTickerTab = -1;
		int _lastSelectedClockTab = -1;

		/// <summary>
		/// This is the single route into SelectZone(Zone): SelectFirstZone, SelectZone(string) and
		/// ZoneTemplateCanvas_MouseLeftButtonDown all change the combo box selection and rely on
		/// this handler to do the switch.
		/// </summary>
		public void cbZoneSelection_SelectionChanged(object sender, SelectionChangedEventArgs e) 
		{
			var cb = sender as ComboBox;
			var zoneSelected = cb.SelectedItem as Zone;
			// A null or non-Zone selection, such as a cleared combo box, is ignored.
			if (zoneSelected == null)
				return;

			SelectZone(zoneSelected);
		}

		/// <summary>
		/// When no sign exists, the combo box keeps its previous ItemsSource and index 0 is still
		/// requested.
		/// </summary>
		public void SelectFirstZone()
		{
			if (_mainWindow.Sign != null)
			{
				_mainWindow.cbZoneSelection.ItemsSource = _mainWindow.Sign.ZoneList;
			}
			// Setting the index fires SelectionChanged, which runs SelectZone for the first zone.
			_mainWindow.cbZoneSelection.SelectedIndex = 0;
		}

		/// <summary>
		/// Maps a zone id to its position in the sign's ZoneList, for example id "C" in a list A,
		/// B, C stops the loop with the counter at 2, so index 2 is selected. Setting the index the
		/// combo box already holds raises no SelectionChanged, so re-selecting the current zone
		/// does not rerun SelectZone.
		/// </summary>
		public void SelectZone(string zoneId)
		{
			if (_mainWindow.Sign != null)
			{
				int zoneIndexCounter = 0;
				// An unknown id falls back to index 0, the first zone.
				int selectedZoneIndex = 0;
				foreach (Zone zone in _mainWindow.Sign.ZoneList)
				{
					if (zone.ZoneID == zoneId)
					{
						selectedZoneIndex = zoneIndexCounter;
						break;
					}
					zoneIndexCounter++;
				}
				_mainWindow.cbZoneSelection.SelectedIndex = selectedZoneIndex;
			}
		}

		/// <summary>
		/// Stores the zoom on the zone itself, so SelectZone can reapply it through
		/// SetZoomPanSettings when the user comes back. With no zone selected the value is dropped.
		/// </summary>
		public void UpdateZoneZoomSettings(double zoomValue)
		{
			if (_currentZone != null)
			{
				_currentZone.ZoomValue = zoomValue;
			}
		}

		/// <summary>
		/// Both offsets are written together so the zone never keeps a horizontal offset from one
		/// pan and a vertical offset from another.
		/// </summary>
		public void UpdateZonePanSettings(double horizontalOffset, double verticalOffset)
		{
			if (_currentZone != null)
			{
				_currentZone.HorizontalOffset = horizontalOffset;
				_currentZone.VerticalOffset = verticalOffset;
			}
		}

		/// <summary>
		/// Switches every part of the pane to the given zone. The steps run in order: save the
		/// outgoing tab, clear the interactive view, set the zone and its zoom and pan, set or
		/// create its playlist, rebind the library lists, then apply the tab visibility, other
		/// list, media directory and tab index for the new type, and finally refresh both views.
		/// </summary>
		void SelectZone(Zone zone)
		{
			// Starts empty, so on the first call, with no previous zone, nothing is saved and the
			// later branches see only the new zone's type.
			string zoneType = "";
			if (_currentZone != null)
			{
				// The outgoing zone's tab is saved before _currentZone is replaced, so returning
				// to a zone of the same type restores that tab.
				int lastSelectedTab = _mainWindow.tabControlContentTypes.SelectedIndex;
				zoneType = _currentZone.ZoneType;
				if (zoneType == "VideoOrImages")
				{
					_lastSelectedVideoOrImagesTab = lastSelectedTab;
				}
				else if (zoneType == "VideoOnly")
				{
					_lastSelectedVideoTab = lastSelectedTab;
				}
				else if (zoneType == "Images")
				{
					_lastSelectedImagesTab = lastSelectedTab;
				}
				else if (zoneType == "AudioOnly" || zoneType == "EnhancedAudio")
				{
					_lastSelectedAudioTab = lastSelectedTab;
				}
				else if (zoneType == "Ticker")
				{
					_lastSelectedTickerTab = lastSelectedTab;
				}
				else if (zoneType == "Clock")
				{
					_lastSelectedClockTab = lastSelectedTab;
				}
			}

			// The interactive view is cleared while the previous zone is still current, before the
			// new zone's playlist is shown.
			_interactive.Erase();

			_currentZone = zone;
			

			// apply the zone's pan and zoom settings
			_mainWindow.SetZoomPanSettings(_currentZone.ZoomValue, _currentZone.HorizontalOffset, _currentZone.VerticalOffset);
			// Setting the panel's DataContext lets bindings inside pnlContent follow the new zone
			// without being rebound one by one.
			_mainWindow.pnlContent.DataContext = _currentZone;
			_mainWindow.txtBlockZoneTypeLabel.Text = _currentZone.ZoneTypeLabel;
			
			
			// A zone without a playlist gets a new one, so _currentPlaylist is non-null once
			// SelectZone returns.
			if (_currentZone.Playlist == null)
			{
				ZonePlaylist zonePlaylist = CreateNewPlaylist();
				SetPlaylist(zonePlaylist); 
			}
			else
			{
				SetPlaylist(_currentZone.Playlist);
			}

			// Runs after _currentZone is set, because it picks the list by the new zone's type.
			UpdateFileListItemsSource();
			// Redraws the layout thumbnail with only this zone, which
			// ZoneTemplateCanvas_MouseLeftButtonDown later hit-tests.
			UpdateZoneTemplateCanvas(_currentZone);

			// Read again because the variable still holds the outgoing zone's type from the save
			// step.
			zoneType = _currentZone.ZoneType;
			if (zoneType == "VideoOrImages") 
			{
				UpdateTabVisibility(System.Windows.Visibility.Visible, 
									System.Windows.Visibility.Collapsed, 
									System.Windows.Visibility.Collapsed,
									System.Windows.Visibility.Collapsed,
									System.Windows.Visibility.Collapsed,
									System.Windows.Visibility.Visible,
									System.Windows.Visibility.Visible,
									System.Windows.Visibility.Visible);
				// The video zone types are cast to VideoZone; the Mosaic flag selects the reduced
				// item set without live video.
				if (((VideoZone)_currentZone).Mosaic)
				{
					SetOtherListSource(_mainWindow.lbOther, _mainWindow.lbOtherThumbs, _otherPlaylistItemsMosaicVideoOrImages);
				}
				else
				{
					SetOtherListSource(_mainWindow.lbOther, _mainWindow.lbOtherThumbs, _otherPlaylistItemsVideoOrImages);
				}
				// Each media type uses its own stored directory category, so going from a
				// VideoOrImages zone to a VideoOnly zone can change the directory and trigger a
				// rescan, while two zones of the same category skip it.
				UpdateMediaDirectory(BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Media));
				// -1 means no tab has been saved yet for this zone type, so the first tab is used.
				if (_lastSelectedVideoOrImagesTab == -1)
				{
					_mainWindow.tabControlContentTypes.SelectedIndex = 0;
				}
				else
				{
					_mainWindow.tabControlContentTypes.SelectedIndex = _lastSelectedVideoOrImagesTab;
				}
			}
			else if (zoneType == "VideoOnly") 
			{
				UpdateTabVisibility(System.Windows.Visibility.Visible, 
									System.Windows.Visibility.Collapsed, 
									System.Windows.Visibility.Collapsed,
									System.Windows.Visibility.Collapsed,
									System.Windows.Visibility.Collapsed,
									System.Windows.Visibility.Visible,
									System.Windows.Visibility.Visible,
									System.Windows.Visibility.Visible);
				
				if (((VideoZone)_currentZone).Mosaic)
				{
					SetOtherListSource(_mainWindow.lbOther, _mainWindow.lbOtherThumbs, _otherPlaylistItemsMosaicVideo);
				}
				else
				{
					SetOtherListSource(_mainWindow.lbOther, _mainWindow.lbOtherThumbs, _otherPlaylistItemsVideo);
				}
				// VideoOnly zones use the Video directory category and the video-only other lists,
				// with the same Mosaic switch as VideoOrImages.
				UpdateMediaDirectory(BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Video));
				if (_lastSelectedVideoTab == -1)
				{
					_mainWindow.tabControlContentTypes.SelectedIndex = 0;
				}
				else
				{
					_mainWindow.tabControlContentTypes.SelectedIndex = _lastSelectedVideoTab;
				}
			}
			else if (zoneType == "Images") 
			{
				UpdateTabVisibility(System.Windows.Visibility.Visible, 
									System.Windows.Visibility.Collapsed, 
									System.Windows.Visibility.Collapsed, 
									System.Windows.Visibility.Collapsed,
									System.Windows.Visibility.Collapsed,
									System.Windows.Visibility.Visible,
									System.Windows.Visibility.Visible,
									System.Windows.Visibility.Visible);
				SetOtherListSource(_mainWindow.lbOther, _mainWindow.lbOtherThumbs, _otherPlaylistItemsImages);
				// Image zones look up the Image directory category, the same one background zones
				// use.
				UpdateMediaDirectory(BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Image));
				if (_lastSelectedImagesTab == -1)
				{
					_mainWindow.tabControlContentTypes.SelectedIndex = 0;
				}
				else
				{
					_mainWindow.tabControlContentTypes.SelectedIndex = _lastSelectedImagesTab;
				}
			}
			else if (zoneType == "AudioOnly" || zoneType == "EnhancedAudio") 
			{
				UpdateTabVisibility(System.Windows.Visibility.Visible, 
									System.Windows.Visibility.Collapsed, 
									System.Windows.Visibility.Collapsed, 
									System.Windows.Visibility.Collapsed,
									System.Windows.Visibility.Collapsed,
									System.Windows.Visibility.Visible,
									System.Windows.Visibility.Visible,
									System.Windows.Visibility.Visible);

				// The directory is set before the other list here, while the media zones set the
				// other list first. Neither step reads the other's result.
				UpdateMediaDirectory(BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Audio));
				if (zoneType == "AudioOnly")
				{
					SetOtherListSource(_mainWindow.lbOther, _mainWindow.lbOtherThumbs, _otherPlaylistItemsAudio);
				}
				else
				{
					SetOtherListSource(_mainWindow.lbOther, _mainWindow.lbOtherThumbs, _otherPlaylistItemsEnhancedAudio);
				}

				if (_lastSelectedAudioTab == -1)
				{
					_mainWindow.tabControlContentTypes.SelectedIndex = 0;
				}
				else
				{
					_mainWindow.tabControlContentTypes.SelectedIndex = _lastSelectedAudioTab;
				}
			}
			else if (zoneType == "Ticker") 
			{
				System.Windows.Visibility remoteTabVisibility = System.Windows.Visibility.Collapsed;
				if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.Networking))
					remoteTabVisibility = System.Windows.Visibility.Visible;

				UpdateTabVisibility(System.Windows.Visibility.Collapsed, 
									remoteTabVisibility, 
									System.Windows.Visibility.Visible,
									System.Windows.Visibility.Collapsed,
									System.Windows.Visibility.Collapsed,
									System.Windows.Visibility.Collapsed,
									System.Windows.Visibility.Collapsed,
									System.Windows.Visibility.Collapsed);

				if (_lastSelectedTickerTab == -1)
				{
					// Ticker zones open on tab 1 by default, and clock zones on tab 3.
					_mainWindow.tabControlContentTypes.SelectedIndex = 1;
				}
				else
				{
					_mainWindow.tabControlContentTypes.SelectedIndex = _lastSelectedTickerTab;
				}
			}	
			else if (zoneType == "Clock") 
			{
				// Only the clock tab is shown, so the default index 3 in the block below points at
				// it.
				UpdateTabVisibility(System.Windows.Visibility.Collapsed,
									System.Windows.Visibility.Collapsed,
									System.Windows.Visibility.Collapsed,
									System.Windows.Visibility.Visible,
									System.Windows.Visibility.Collapsed,
									System.Windows.Visibility.Collapsed,
									System.Windows.Visibility.Collapsed,
									System.Windows.Visibility.Collapsed);

				if (_lastSelectedClockTab == -1)
				{
					_mainWindow.tabControlContentTypes.SelectedIndex = 3;
				}
				else
				{
					_mainWindow.tabControlContentTypes.SelectedIndex = _lastSelectedClockTab;
				}
			}
			else if (zoneType == "BackgroundImage") 
			{
				// Background zones show only the background image and other tabs, so the fixed
				// index 4 selects the background image tab.
				UpdateTabVisibility(System.Windows.Visibility.Collapsed, 
									System.Windows.Visibility.Collapsed, 
									System.Windows.Visibility.Collapsed,
									System.Windows.Visibility.Collapsed,
									System.Windows.Visibility.Visible,
									System.Windows.Visibility.Visible,
									System.Windows.Visibility.Collapsed,
									System.Windows.Visibility.Collapsed);
				SetOtherListSource(_mainWindow.lbOther, _mainWindow.lbOtherThumbs, _otherPlaylistItemsBackground);
				// Background zones always open tab 4, and their last selection is never saved.
				_mainWindow.tabControlContentTypes.SelectedIndex = 4;
				UpdateMediaDirectory(BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Image));
			}

			// Refreshed after the tab and list sources are set for the new zone.
			_nonInteractive.UpdateDisplayedPlaylistsViewMode();

			// Redisplays the interactive view that was erased at the start, now with the new
			// zone's playlist.
			_interactive.Display();
		}

		/// <summary>
		/// Ignored when no zone is selected. The zone edits its own parameters with the main window
		/// passed in.
		/// </summary>
		public void btnEditZone_Click(object sender, RoutedEventArgs e)
		{
			if (_currentZone != null)
			{
				_currentZone.EditZoneParameters(_mainWindow);
			}
		}

		/// <summary>
		/// The parameters follow the order files, RSS, text files, clock, background images, other,
		/// actions, remote, and every caller in SelectZone passes eight values in that order, so
		/// reordering them means changing every call.
		/// </summary>
		private void UpdateTabVisibility(Visibility tabItemFilesVisibility,
										 Visibility tabItemRSSVisibility,
										 Visibility tabItemTextFilesVisibility,
										 Visibility tabItemClockVisibility,
										 Visibility tabItemBackgroundImageFilesVisibility,
										 Visibility tabItemOtherVisibility,
										 Visibility tabItemActionsVisibility,
										 Visibility tabItemRemoteVisibility)
		{
			_mainWindow.tabItemFiles.Visibility = tabItemFilesVisibility;
			_mainWindow.tabItemRSS.Visibility = tabItemRSSVisibility;
			_mainWindow.tabItemTextFiles.Visibility = tabItemTextFilesVisibility;
			_mainWindow.tabItemClock.Visibility = tabItemClockVisibility;
			_mainWindow.tabItemBackgroundImageFiles.Visibility = tabItemBackgroundImageFilesVisibility;
			_mainWindow.tabItemOther.Visibility = tabItemOtherVisibility;
			_mainWindow.tabItemActions.Visibility = tabItemActionsVisibility;
			_mainWindow.tabItemRemote.Visibility = Visibility.Collapsed;
		}

		/// <summary>
		/// Returns early without a zone, leaving the remote tab as it is.
		/// </summary>
		public void UpdateRemoteTabVisibility(bool alrovikEnabled)
		{
			if (_currentZone == null)
				return;

			System.Windows.Visibility vis = alrovikEnabled ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
			String zoneType = _currentZone.ZoneType;
			switch (zoneType)
			{
				case "VideoOrImages":
				case "VideoOnly":
				case "Images":
					_mainWindow.tabItemRemote.Visibility = vis;
					break;

				case "Ticker":
				case "Clock":
				case "BackgroundImage":
				default:
					_mainWindow.tabItemRemote.Visibility = System.Windows.Visibility.Collapsed;
					break;
			}
			// disable remote presentations
			_mainWindow.tabItemRemote.Visibility = System.Windows.Visibility.Collapsed;
		}

		/// <summary>
		/// A one-element list is built because UpdateSignLayoutThumb takes a list of zones. Only
		/// the current zone is passed to it.
		/// </summary>
		void UpdateZoneTemplateCanvas(Zone currentZone)
		{
			List<Zone> zoneList = new List<Zone>();
			zoneList.Add(currentZone);

			_mainWindow.UpdateSignLayoutThumb(_mainWindow.ZoneTemplateCanvas, _mainWindow.ZoneTemplateRect, zoneList);
		}

		/// <summary>
		/// Clears and refills the user-defined event list, wrapping each UserDefinedEvent in an
		/// InteractiveEvent. A null argument leaves the list empty but still binds it, so both list
		/// boxes show nothing rather than stale entries.
		/// </summary>
		public void BuildUserDefinedEventList(ObservableCollection<UserDefinedEvent> userDefinedEventList)
		{
			_userDefinedInteractiveEventList.Clear();
			if (userDefinedEventList != null)
			{
				foreach (UserDefinedEvent userDefinedEvent in userDefinedEventList)
				{
					_userDefinedInteractiveEventList.Add(new InteractiveEvent(userDefinedEvent));
				}
			}

			_mainWindow.lbUserEventItems.ItemsSource = _userDefinedInteractiveEventList;
			_mainWindow.lbUserEventThumbs.ItemsSource = _userDefinedInteractiveEventList;
		}


		/// <summary>
		/// Rebuilds the whole event palette from scratch on each call, so calling it again after a
		/// model change drops events that are no longer supported. Every entry is wrapped in
		/// InteractiveEvent before it is added.
		/// </summary>
		public void BuildEventList()
		{
			_eventList.Clear();

			// Timeout, media-end and media-list-end are always listed first; the order of the adds
			// is the display order.
			_eventList.Add(new InteractiveEvent(TransitionEventMgr.GetSimpleUserEvent("timeout")));
			_eventList.Add(new InteractiveEvent(TransitionEventMgr.GetSimpleUserEvent("mediaEnd")));
			_eventList.Add(new InteractiveEvent(TransitionEventMgr.GetSimpleUserEvent("mediaListEnd")));

			// With BP900 support, eight entries are added: BP900 A to D, then BP200 A to D.
			if (FenmeTecModelMgr.CurrentFenmeTecModel != null)
			{
				if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.BP900))
				{
					var bp900PlayerA = new BPUserEvent(BPType.BP900, BPIndex.A);
					_eventList.Add(new InteractiveEvent(bp900PlayerA));

					var bp900PlayerB = new BPUserEvent(BPType.BP900, BPIndex.B);
					_eventList.Add(new InteractiveEvent(bp900PlayerB));

					var bp900PlayerC = new BPUserEvent(BPType.BP900, BPIndex.C);
					_eventList.Add(new InteractiveEvent(bp900PlayerC));

					var bp900PlayerD = new BPUserEvent(BPType.BP900, BPIndex.D);
					_eventList.Add(new InteractiveEvent(bp900PlayerD));

					var bp200PlayerA = new BPUserEvent(BPType.BP200, BPIndex.A);
					_eventList.Add(new InteractiveEvent(bp200PlayerA));

					var bp200PlayerB = new BPUserEvent(BPType.BP200, BPIndex.B);
					_eventList.Add(new InteractiveEvent(bp200PlayerB));

					var bp200PlayerC = new BPUserEvent(BPType.BP200, BPIndex.C);
					_eventList.Add(new InteractiveEvent(bp200PlayerC));

					var bp200PlayerD = new BPUserEvent(BPType.BP200, BPIndex.D);
					_eventList.Add(new InteractiveEvent(bp200PlayerD));
				}
			}

			if (FenmeTecModelMgr.CurrentFenmeTecModel != null)
			{
				// Either form of audio detection is enough to add both the connect and the
				// disconnect event, and the two always come as a pair.
				if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.ExternalAudioDetect) || FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.AudioDetect))
				{
					var auxConnectEvent = new AuxConnectUserEvent();
					_eventList.Add(new InteractiveEvent(auxConnectEvent));

					var auxDisconnectEvent = new AuxDisconnectUserEvent();
					_eventList.Add(new InteractiveEvent(auxDisconnectEvent));
				}
			}

			// This check uses NorvivexMgr rather than the model, so these two events do not depend
			// on a current model.
			if (NorvivexMgr.TripleUSBSupported)
			{
				// These events are added only when the lookup returns one.
				SimpleUserEvent quietEvent = TransitionEventMgr.GetSimpleUserEvent("quietUserEvent");
				if (quietEvent != null)
				{
					_eventList.Add(new InteractiveEvent(quietEvent));
				}

				SimpleUserEvent loudEvent = TransitionEventMgr.GetSimpleUserEvent("loudUserEvent");
				if (loudEvent != null)
				{
					_eventList.Add(new InteractiveEvent(loudEvent));
				}
			}

			// Hardware-gated events require both a sign and a current model.
			if (_mainWindow.Sign != null && FenmeTecModelMgr.CurrentFenmeTecModel != null)
			{
				if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.GPIO))
				{
					GPIOUserEvent gpioUserEvent = new GPIOUserEvent();
					_eventList.Add(new InteractiveEvent(gpioUserEvent));
				}

				if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.Networking))
				{
					_eventList.Add(new InteractiveEvent(TransitionEventMgr.GetSimpleUserEvent("synchronize")));
					_eventList.Add(new InteractiveEvent(new UDPEvent()));
				}
				if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.Serial))
				{
					_eventList.Add(new InteractiveEvent(TransitionEventMgr.GetSimpleUserEvent("serial")));
				}
				if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.USB))
				{
					_eventList.Add(new InteractiveEvent(new RectangularTouchUserEvent()));
					_eventList.Add(new InteractiveEvent(TransitionEventMgr.GetSimpleUserEvent("keyboard")));
					_eventList.Add(new InteractiveEvent(TransitionEventMgr.GetSimpleUserEvent("usb")));
				}
				// The remote event is offered when USB or dedicated IR is supported, so a model
				// with USB gets it after its touch, keyboard and usb entries.
				if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.USB) || FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.DedicatedIR))
				{
					_eventList.Add(new InteractiveEvent(TransitionEventMgr.GetSimpleUserEvent("remote")));
				}
			}
			// These events are offered regardless of model.
			_eventList.Add(new InteractiveEvent(TransitionEventMgr.GetSimpleUserEvent("zoneMessage")));
			_eventList.Add(new InteractiveEvent(TransitionEventMgr.GetSimpleUserEvent("internalSynchronize")));
			var audioTimeCodeEvent = new AudioTimeCodeUserEvent();
			_eventList.Add(new InteractiveEvent(audioTimeCodeEvent));
			var videoTimeCodeEvent = new VideoTimeCodeUserEvent();
			_eventList.Add(new InteractiveEvent(videoTimeCodeEvent));
			TimeClockEvent timeClockEvent = new TimeClockEvent();
			_eventList.Add(new InteractiveEvent(timeClockEvent));


			// GPS events need a sign, a model and USB support. The second null check repeats the
			// outer one.
			if ((_mainWindow.Sign != null) && (FenmeTecModelMgr.CurrentFenmeTecModel != null))
			{
				if (FenmeTecModelMgr.CurrentFenmeTecModel != null && FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.USB))
				{
					GPSUserEvent gpsEvent = new GPSUserEvent();
					_eventList.Add(new InteractiveEvent(gpsEvent));
				}
			}
			// The plugin message event is added with no model check, and success and fail are
			// added only when their lookups return an event.
			PluginMessageEvent pluginMessageEvent = new PluginMessageEvent();
			_eventList.Add(new InteractiveEvent(pluginMessageEvent));
			SimpleUserEvent successEvent = TransitionEventMgr.GetSimpleUserEvent("success");
			if (successEvent != null)
			{
				_eventList.Add(new InteractiveEvent(successEvent));
			}
			SimpleUserEvent failEvent = TransitionEventMgr.GetSimpleUserEvent("fail");
			if (failEvent != null)
			{
				_eventList.Add(new InteractiveEvent(failEvent));
			}

			// Both the detail and thumbnail list boxes share the same collection, so they always
			// list the same events.
			_mainWindow.lbEventItems.ItemsSource = _eventList;
			_mainWindow.lbEventThumbs.ItemsSource = _eventList;
		}

		/// <summary>
		/// Static, so it uses the shared static window. It starts a copy drag carrying the selected
		/// PlaylistItem under the PlaylistItem type key. DoDragDrop does not return until the drop
		/// finishes or is cancelled.
		/// </summary>
		public static void lbPlaylistItem_MouseMove(object sender, MouseEventArgs e)
		{
			var lb = sender as ListBox;

			if (e.LeftButton == MouseButtonState.Pressed)
			{
				Rect dragBox = _mainWindow.GetDragBoxFromMousePosition();
				// A drag starts only after the pointer leaves the drag box recorded on mouse down,
				// so a plain click does not start a drag.
				if (dragBox != Rect.Empty)
				{
					if (!dragBox.Contains(e.GetPosition(lb).X, e.GetPosition(lb).Y))
					{
						object selectedItem = lb.SelectedItem;
						// The drag box is cleared when nothing is selected, so the next move does
						// not retry the same gesture.
						if (selectedItem == null)
						{
							_mainWindow.ClearDragBoxFromMousePosition();
							return;
						}
						// The selected item is cast directly, so this handler suits only list
						// boxes whose items are PlaylistItem objects.
						PlaylistItem mpi = (PlaylistItem)selectedItem;
						DataObject data = new DataObject();
						data.SetData(typeof(PlaylistItem), mpi);

						// Initiate the drag-and-drop operation
						DragDrop.DoDragDrop(lb, data, DragDropEffects.Copy);  
					}
				}
			}
		}

		/// <summary>
		/// Only the first box is checked before use; the other two are assumed to exist whenever it
		/// does.
		/// </summary>
		private void UpdateMediaDirectoryTextBoxes()
		{
			// Update all media directory UIs
			if (_mainWindow != null && _mainWindow.txtBoxContentFolder != null)
			{
				// The path is shortened to 36 characters, and the same text is copied to all three
				// folder boxes.
				_mainWindow.txtBoxContentFolder.Text = BrightAuthorUtils.GetShortenedFileName(_mediaDirectory, 36);
				_mainWindow.txtBoxContentFolder2.Text = _mainWindow.txtBoxContentFolder.Text;
				_mainWindow.txtBoxContentFolder3.Text = _mainWindow.txtBoxContentFolder.Text;
			}
		}

		// This method is invoked after a snapshot has been taken for undo purposes.
		// Refresh the thumbs in all playlists to reflect media files that may have just been edited in-place.
		public void UpdateCurrentMediaDirectory()
		{ 
			// Building thumbs from the URI is turned off before the library is rescanned and every
			// zone's thumbs are regenerated.
			ThumbMgr.BuildImageThumbsFromURI = false;

			// GetMediaFiles is given the same collection objects that the list boxes are bound to.
			GetMediaFiles();
			
			// Force-regenerate the thumbs in all zones 
			foreach (Zone zone in _mainWindow.Sign.ZoneList)
			{
				ZonePlaylist zonePlaylist = zone.Playlist;
				if (zonePlaylist != null)
				{
					zonePlaylist.RegenerateThumbs();
				}
			}
		}
		
		// The folder the library lists, as its three folder boxes show it.
		public string MediaDirectory { get { return _mediaDirectory; } }

		/// <summary>
		/// Since _mediaDirectory starts empty, a first call with an empty string does nothing,
		/// while any other path updates the text boxes, rescans and rebinds in that order.
		/// </summary>
		public void UpdateMediaDirectory(string mediaDirectory)
		{
			
			// An unchanged directory skips the rescan and the rebinding of the lists.
			if(mediaDirectory != _mediaDirectory)
			{
				_mediaDirectory = mediaDirectory;
			
				UpdateMediaDirectoryTextBoxes();

				GetMediaFiles();
				UpdateFileListItemsSource();
			}
		}

		/// <summary>
		/// Passes all six local library collections so one scan of _mediaDirectory fills every type
		/// at once. The remote lists are not included.
		/// </summary>
		private void GetMediaFiles()
		{
			PlaylistCommon.GetMediaFiles(_mainWindow, _mediaDirectory, _mediaLibraryAllMediaFileList, _mediaLibraryVideoFileList, _mediaLibraryImageFileList,
					_mediaLibraryAudioFileList, _mediaLibraryTextFileList, _mediaLibraryBackgroundImageFileList);
		}
		
		/// <summary>
		/// The directory the local library was last scanned from. It starts empty and only
		/// UpdateMediaDirectory changes it.
		/// </summary>
		private	string							_mediaDirectory					= "";
		/// <summary>
		/// Local library lists, one per media kind. They are created once and stay the same
		/// objects, so bindings to them never need replacing.
		/// </summary>
		private ObservableCollection<PlaylistItem> _mediaLibraryAllMediaFileList		= new ObservableCollection<PlaylistItem>();
		private ObservableCollection<PlaylistItem> _mediaLibraryImageFileList			= new ObservableCollection<PlaylistItem>();
		private ObservableCollection<PlaylistItem> _mediaLibraryVideoFileList		= new ObservableCollection<PlaylistItem>();
		private ObservableCollection<PlaylistItem> _mediaLibraryAudioFileList			= new ObservableCollection<PlaylistItem>();
		private ObservableCollection<PlaylistItem> _mediaLibraryTextFileList			= new ObservableCollection<PlaylistItem>();
		private ObservableCollection<PlaylistItem> _mediaLibraryBackgroundImageFileList			= new ObservableCollection<PlaylistItem>();
		
		/// <summary>
		/// Remote lists exist only for all media, images and video. Remote audio goes only into the
		/// all-media list.
		/// </summary>
		private ObservableCollection<PlaylistItem> _remoteMediaLibraryAllMediaFileList = new ObservableCollection<PlaylistItem>();
		private ObservableCollection<PlaylistItem> _remoteMediaLibraryImageFileList = new ObservableCollection<PlaylistItem>();
		private ObservableCollection<PlaylistItem> _remoteMediaLibraryVideoFileList = new ObservableCollection<PlaylistItem>();

		/// <summary>
		/// Filled once by InitializeRSSList and InitializeClockList and then bound to their list
		/// boxes.
		/// </summary>
		private ObservableCollection<RSSFeedPlaylistItem> _rssFeedPlaylistItems	= new ObservableCollection<RSSFeedPlaylistItem>();	
	
		private ObservableCollection<ClockPlaylistItem> _clockPlaylistItems	= new ObservableCollection<ClockPlaylistItem>();	

		/// <summary>
		/// Rebuilt by BuildEventList and BuildUserDefinedEventList, each bound to a detail and a
		/// thumbnail list box.
		/// </summary>
		private ObservableCollection<PlaylistItem> _eventList						= new ObservableCollection<PlaylistItem>();
		private ObservableCollection<PlaylistItem> _userDefinedInteractiveEventList = new ObservableCollection<PlaylistItem>();
		

		/// <summary>
		/// The one collection both Other list boxes display. SetOtherListSource clears and refills
		/// it from one of the per-zone lists below.
		/// </summary>
		private ObservableCollection<PlaylistItem> _currentOtherPlaylistItems		= new ObservableCollection<PlaylistItem>();		

		/// <summary>
		/// Per-zone templates filled once by InitializeOtherList. Their identity is used in
		/// SetOtherListSource's reference comparisons to decide which model-gated items to add.
		/// </summary>
		private ObservableCollection<PlaylistItem> _otherPlaylistItemsVideoOrImages	= new ObservableCollection<PlaylistItem>();
		private ObservableCollection<PlaylistItem> _otherPlaylistItemsMosaicVideoOrImages = new ObservableCollection<PlaylistItem>();
		private ObservableCollection<PlaylistItem> _otherPlaylistItemsVideo			= new ObservableCollection<PlaylistItem>();
		private ObservableCollection<PlaylistItem> _otherPlaylistItemsMosaicVideo = new ObservableCollection<PlaylistItem>();
		private ObservableCollection<PlaylistItem> _otherPlaylistItemsImages			= new ObservableCollection<PlaylistItem>();
		private ObservableCollection<PlaylistItem> _otherPlaylistItemsAudio			= new ObservableCollection<PlaylistItem>();
		private ObservableCollection<PlaylistItem> _otherPlaylistItemsEnhancedAudio = new ObservableCollection<PlaylistItem>();
		private ObservableCollection<PlaylistItem> _otherPlaylistItemsBackground			= new ObservableCollection<PlaylistItem>();

		/// <summary>
		/// Returns the image list whatever the current zone type is, unlike GetCurrentMediaFiles.
		/// </summary>
		public ObservableCollection<PlaylistItem> GetCurrentImageFiles()
		{
			return _mediaLibraryImageFileList;
		}

		/// <summary>
		/// Uses the same zone-type to list mapping as UpdateFileListItemsSource, so the returned
		/// list is the one the local file list boxes currently show.
		/// </summary>
		public ObservableCollection<PlaylistItem> GetCurrentMediaFiles()
		{
			// Returns null when no zone is selected or the zone type has no media library, such as
			// ticker or clock.
			if (_currentZone != null)
			{
				if (_currentZone.ZoneType == "VideoOrImages")
				{
					return _mediaLibraryAllMediaFileList;
				}
				else if (_currentZone.ZoneType == "VideoOnly")
				{
					return _mediaLibraryVideoFileList;
				}
				else if (_currentZone.ZoneType == "Images")
				{
					return _mediaLibraryImageFileList;
				}
				else if (_currentZone.ZoneType == "AudioOnly" || _currentZone.ZoneType == "EnhancedAudio")
				{
					return _mediaLibraryAudioFileList;
				}
			}

			return null;
		}
		
		/// <summary>
		/// Binds the local and remote file list boxes for the current zone type. Audio zones rebind
		/// only the local boxes, so the remote boxes keep whatever source they had before.
		/// </summary>
		private void UpdateFileListItemsSource()
		{
			// Update the appropriate media list
			if (_currentZone != null)
			{
				if (_currentZone.ZoneType == "VideoOrImages")
				{
					_mainWindow.lbFileListDetails.ItemsSource = _mediaLibraryAllMediaFileList;  
					_mainWindow.lbFileListThumbs.ItemsSource = _mediaLibraryAllMediaFileList;

					_mainWindow.lbRemoteFileListDetails.ItemsSource = _remoteMediaLibraryAllMediaFileList;
					_mainWindow.lbRemoteFileListThumbs.ItemsSource = _remoteMediaLibraryAllMediaFileList;
				}
				else if (_currentZone.ZoneType == "VideoOnly")
				{
					_mainWindow.lbFileListDetails.ItemsSource = _mediaLibraryVideoFileList;  
					_mainWindow.lbFileListThumbs.ItemsSource = _mediaLibraryVideoFileList;

					_mainWindow.lbRemoteFileListDetails.ItemsSource = _remoteMediaLibraryVideoFileList;
					_mainWindow.lbRemoteFileListThumbs.ItemsSource = _remoteMediaLibraryVideoFileList;
				}
				else if (_currentZone.ZoneType == "Images")
				{
					_mainWindow.lbFileListDetails.ItemsSource = _mediaLibraryImageFileList;  
					_mainWindow.lbFileListThumbs.ItemsSource = _mediaLibraryImageFileList;

					_mainWindow.lbRemoteFileListDetails.ItemsSource = _remoteMediaLibraryImageFileList;
					_mainWindow.lbRemoteFileListThumbs.ItemsSource = _remoteMediaLibraryImageFileList;
				}
				else if (_currentZone.ZoneType == "AudioOnly" || _currentZone.ZoneType == "EnhancedAudio")
				{
					_mainWindow.lbFileListDetails.ItemsSource = _mediaLibraryAudioFileList;  
					_mainWindow.lbFileListThumbs.ItemsSource = _mediaLibraryAudioFileList;
				}
			}

			// Text and background lists are bound regardless of zone type.
			_mainWindow.lbTextFileThumbs.ItemsSource = _mediaLibraryTextFileList; 
			_mainWindow.lbTextFiles.ItemsSource = _mediaLibraryTextFileList; 

			_mainWindow.lbBackgroundImageFiles.ItemsSource = _mediaLibraryBackgroundImageFileList; 
			_mainWindow.lbBackgroundImageFileThumbs.ItemsSource = _mediaLibraryBackgroundImageFileList; 
		}

		/// <summary>
		/// Adds three entries: a data feed with no source, a named social feed item and a user
		/// variable item. The same collection feeds both list boxes.
		/// </summary>
		public void InitializeRSSList(ListBox lbRSSFeeds, ListBox lbRSSFeedsThumbs)
		{
			// Entries are appended without clearing, so a second call would list them twice.
			_rssFeedPlaylistItems.Add(new RSSDataFeedPlaylistItem(null));
			_rssFeedPlaylistItems.Add(new TwitterPlaylistItem("Twitter", String.Empty, String.Empty, "300", false, string.Empty));
			_rssFeedPlaylistItems.Add(new UserVariablePlaylistItem(null));

			lbRSSFeeds.ItemsSource = _rssFeedPlaylistItems;  
			lbRSSFeedsThumbs.ItemsSource = _rssFeedPlaylistItems;  
		}

		/// <summary>
		/// Like InitializeRSSList, this appends without clearing, so it is meant to run once.
		/// </summary>
		public void InitializeClockList(ListBox lbClocks, ListBox lbClocksThumbs)
		{
			// Two clock entries are offered: one showing the time and one showing the date.
			var clockTimeSegment = new ClockPlaylistItem();
			clockTimeSegment.DisplayTime = true;

			var clockDateSegment = new ClockPlaylistItem();
			clockDateSegment.DisplayTime = false;

			_clockPlaylistItems.Add(clockTimeSegment);
			_clockPlaylistItems.Add(clockDateSegment);

			lbClocks.ItemsSource = _clockPlaylistItems;
			lbClocksThumbs.ItemsSource = _clockPlaylistItems;
		}

		/// <summary>
		/// Creates one instance of each "other" item and distributes those instances into the
		/// per-zone template lists. It ends by showing the VideoOrImages list, before any zone is
		/// selected.
		/// </summary>
		public void InitializeOtherList(ListBox lbOther, ListBox lbOtherThumbs)
		{
			LiveVideoPlaylistItem		liveVideoInPlaylistItem			= new LiveVideoPlaylistItem("", "", false);
			SignChannelPlaylistItem		signChannelPlaylistItem			= new SignChannelPlaylistItem();
			MRSSDataFeedPlaylistItem	mrssDataFeedPlaylistItem		= new MRSSDataFeedPlaylistItem(BrightAuthorUtils.GetLocalizedString("FileNameMediaRSS"), null, false, false);
			MediaListPlaylistItem		allMediaPlaylistItem			= new MediaListPlaylistItem("allMedia", true);
			MediaListPlaylistItem		videoPlaylistItem				= new MediaListPlaylistItem("video", true);
			MediaListPlaylistItem		imagePlaylistItem				= new MediaListPlaylistItem("image", true);
			MediaListPlaylistItem		audioPlaylistItem				= new MediaListPlaylistItem("audio", true);
			EventHandlerPlaylistItem	eventHandlerPlaylistItem		= new EventHandlerPlaylistItem(BrightAuthorUtils.GetLocalizedString("EventHandler"), false);
			TemplatePlaylistItem		liveTextPlaylistItem			= new TemplatePlaylistItem(BrightAuthorUtils.GetLocalizedString("LiveText"));
			InteractiveMenuPlaylistItem interactiveMenuPlaylistItem		= new InteractiveMenuPlaylistItem(BrightAuthorUtils.GetLocalizedString("InteractiveMenu"));
			PlayFilePlaylistItem		videoPlayFilePlaylistItem		= new PlayFilePlaylistItem("video", BrightAuthorUtils.GetLocalizedString("VideoPlayFile"));
			PlayFilePlaylistItem		imagePlayFilePlaylistItem		= new PlayFilePlaylistItem("image", BrightAuthorUtils.GetLocalizedString("ImagePlayFile"));	
			PlayFilePlaylistItem		audioPlayFilePlaylistItem		= new PlayFilePlaylistItem("audio", BrightAuthorUtils.GetLocalizedString("AudioPlayFile"));
			SuperStatePlaylistItem		superStatePlaylistItem		= new SuperStatePlaylistItem(BrightAuthorUtils.GetLocalizedString("SuperState"));

			// otherPlaylistItemsVideoOrImages
			{
				// The same item instances are shared across several per-zone lists, so state set
				// on one is seen wherever it appears.
				_otherPlaylistItemsVideoOrImages.Add(liveVideoInPlaylistItem);
				_otherPlaylistItemsVideoOrImages.Add(signChannelPlaylistItem);
				_otherPlaylistItemsVideoOrImages.Add(mrssDataFeedPlaylistItem);
				_otherPlaylistItemsVideoOrImages.Add(allMediaPlaylistItem);
				_otherPlaylistItemsVideoOrImages.Add(videoPlaylistItem);
				_otherPlaylistItemsVideoOrImages.Add(imagePlaylistItem);
				_otherPlaylistItemsVideoOrImages.Add(audioPlaylistItem);
				_otherPlaylistItemsVideoOrImages.Add(eventHandlerPlaylistItem);
				_otherPlaylistItemsVideoOrImages.Add(liveTextPlaylistItem);
				_otherPlaylistItemsVideoOrImages.Add(interactiveMenuPlaylistItem);
				_otherPlaylistItemsVideoOrImages.Add(videoPlayFilePlaylistItem);
				_otherPlaylistItemsVideoOrImages.Add(imagePlayFilePlaylistItem);
				_otherPlaylistItemsVideoOrImages.Add(audioPlayFilePlaylistItem);
				_otherPlaylistItemsVideoOrImages.Add(superStatePlaylistItem);
			}

			// _otherPlaylistItemsMosaicVideoOrImages
			{
				_otherPlaylistItemsMosaicVideoOrImages.Add(signChannelPlaylistItem);
				_otherPlaylistItemsMosaicVideoOrImages.Add(mrssDataFeedPlaylistItem);
				_otherPlaylistItemsMosaicVideoOrImages.Add(allMediaPlaylistItem);
				_otherPlaylistItemsMosaicVideoOrImages.Add(videoPlaylistItem);
				_otherPlaylistItemsMosaicVideoOrImages.Add(imagePlaylistItem);
				_otherPlaylistItemsMosaicVideoOrImages.Add(audioPlaylistItem);
				_otherPlaylistItemsMosaicVideoOrImages.Add(eventHandlerPlaylistItem);
				_otherPlaylistItemsMosaicVideoOrImages.Add(liveTextPlaylistItem);
				_otherPlaylistItemsMosaicVideoOrImages.Add(interactiveMenuPlaylistItem);
				_otherPlaylistItemsMosaicVideoOrImages.Add(videoPlayFilePlaylistItem);
				_otherPlaylistItemsMosaicVideoOrImages.Add(imagePlayFilePlaylistItem);
				_otherPlaylistItemsMosaicVideoOrImages.Add(audioPlayFilePlaylistItem);
				_otherPlaylistItemsMosaicVideoOrImages.Add(superStatePlaylistItem);
			}

			// _otherPlaylistItemsVideo
			{
				// The video list keeps live video, the video media list, the event handler, the
				// video play-file item and the super state, leaving out image, audio and feed
				// items.
				_otherPlaylistItemsVideo.Add(liveVideoInPlaylistItem);
				_otherPlaylistItemsVideo.Add(videoPlaylistItem);
				_otherPlaylistItemsVideo.Add(eventHandlerPlaylistItem);
				_otherPlaylistItemsVideo.Add(videoPlayFilePlaylistItem);
				_otherPlaylistItemsVideo.Add(superStatePlaylistItem);

			}

			// _otherPlaylistItemsMosaicVideo
			{
				// The mosaic video list is the video list without live video, matching the mosaic
				// VideoOrImages list, which also drops it.
				_otherPlaylistItemsMosaicVideo.Add(videoPlaylistItem);
				_otherPlaylistItemsMosaicVideo.Add(eventHandlerPlaylistItem);
				_otherPlaylistItemsMosaicVideo.Add(videoPlayFilePlaylistItem);
				_otherPlaylistItemsMosaicVideo.Add(superStatePlaylistItem);
			}

			// _otherPlaylistItemsImages
			{
				_otherPlaylistItemsImages.Add(signChannelPlaylistItem);
				_otherPlaylistItemsImages.Add(mrssDataFeedPlaylistItem);
				_otherPlaylistItemsImages.Add(imagePlaylistItem);
				_otherPlaylistItemsImages.Add(liveTextPlaylistItem);
				_otherPlaylistItemsImages.Add(eventHandlerPlaylistItem);
				_otherPlaylistItemsImages.Add(imagePlayFilePlaylistItem);
				_otherPlaylistItemsImages.Add(superStatePlaylistItem);
			}

			// _otherPlaylistItemsAudio
			{
				_otherPlaylistItemsAudio.Add(mrssDataFeedPlaylistItem);
				_otherPlaylistItemsAudio.Add(audioPlaylistItem);
				_otherPlaylistItemsAudio.Add(eventHandlerPlaylistItem);
				_otherPlaylistItemsAudio.Add(audioPlayFilePlaylistItem);
				_otherPlaylistItemsAudio.Add(superStatePlaylistItem);
			}

			// _otherPlaylistItemsEnhancedAudio
			{
				// Enhanced audio differs from plain audio only by lacking the audio play-file
				// item.
				_otherPlaylistItemsEnhancedAudio.Add(mrssDataFeedPlaylistItem);
				_otherPlaylistItemsEnhancedAudio.Add(audioPlaylistItem);
				_otherPlaylistItemsEnhancedAudio.Add(eventHandlerPlaylistItem);
				_otherPlaylistItemsEnhancedAudio.Add(superStatePlaylistItem);
			}

			// _otherPlaylistItemsBackground
			{
				// Background zones offer only the media RSS feed, plus any model-gated items that
				// SetOtherListSource adds.
				_otherPlaylistItemsBackground.Add(mrssDataFeedPlaylistItem);
			}

			// setup current other list
			SetOtherListSource(lbOther, lbOtherThumbs, _otherPlaylistItemsVideoOrImages);
		}

		/// <summary>
		/// Builds the displayed Other list as: an optional HTML5 item, then the template's items,
		/// then the TripleUSB, XModem and local playlist items, then streaming and tuner items. For
		/// example, with HTML5 and VideoStreaming supported and _otherPlaylistItemsImages passed:
		/// HTML5 first, the seven image items, no VideoStream because Images is missing from that
		/// check, then one Mjpeg item, 9 entries when the three flags are off.
		/// </summary>
		private void SetOtherListSource(ListBox lbOther, ListBox lbOtherThumbs, ObservableCollection<PlaylistItem> otherPlaylistItems)
		{
			// The shared collection is rebuilt on every call, and model-dependent items are
			// created fresh each time. The per-zone source lists themselves are never modified
			// here.
			_currentOtherPlaylistItems.Clear();
			if (FenmeTecModelMgr.CurrentFenmeTecModel != null)
			{
				if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.HTML5))
				{
					// The HTML5 item is added before the zone's own items, so it heads the list
					// for the image-capable lists when the model supports HTML5.
					if ((otherPlaylistItems == _otherPlaylistItemsVideoOrImages) ||
						(otherPlaylistItems == _otherPlaylistItemsImages) ||
						(otherPlaylistItems == _otherPlaylistItemsMosaicVideoOrImages))
					{
						// A new HTML5 item is made on each call, so settings placed on the
						// previously shown one are not carried over.
						_currentOtherPlaylistItems.Add(new HTML5PlaylistItem("HTML5", string.Empty, false, false, true, false, "0", false, false, false, "", new ObservableCollection<string>()));
					}
				}
			}
			foreach (PlaylistItem playlistItem in otherPlaylistItems)
			{
				_currentOtherPlaylistItems.Add(playlistItem);
			}
			// The background list never receives the TripleUSB, XModem or local playlist entries.
			if (otherPlaylistItems != _otherPlaylistItemsBackground)
			{
				if (NorvivexMgr.TripleUSBSupported)
				{
					_currentOtherPlaylistItems.Add(new TripleUSBPlaylistItem());
				}

				if (NorvivexMgr.IsNorvivexBuild)
				{
                    _currentOtherPlaylistItems.Add(new XModemPlaylistItem("XModem", "XModem", "0", "2"));
				}

				// This is the same local playlist entry that UpdateOtherListContents adds or
				// removes later when the preference changes.
				if (UserPreferences.EnableALROVIK)
				{
					_currentOtherPlaylistItems.Add(new LocalizedPlaylistItem(BrightAuthorUtils.GetLocalizedString("LocalPlaylist")));
				}

			}

			// Each model feature adds its items only for the listed zone lists, which are compared
			// by reference. A new per-zone list must be added to these checks to receive the
			// items.
			if (FenmeTecModelMgr.CurrentFenmeTecModel != null)
			{
				if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.AudioIn))
				{
					if ((otherPlaylistItems == _otherPlaylistItemsVideoOrImages) ||
						(otherPlaylistItems == _otherPlaylistItemsAudio))
					{
						_currentOtherPlaylistItems.Add(new AudioInPlaylistItem());
					}

				}
				if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.VideoStreaming))
				{
					if ((otherPlaylistItems == _otherPlaylistItemsVideoOrImages) ||
						(otherPlaylistItems == _otherPlaylistItemsVideo) ||
						(otherPlaylistItems == _otherPlaylistItemsMosaicVideo) ||
						(otherPlaylistItems == _otherPlaylistItemsMosaicVideoOrImages))
					{
						VideoStreamPlaylistItem videoStreamPlaylistItem = new VideoStreamPlaylistItem(BrightAuthorUtils.GetLocalizedString("VideoStream"), new BSParameterValue(), "0");
						_currentOtherPlaylistItems.Add(videoStreamPlaylistItem);
					}
					// The Mjpeg check also includes the Images list, so image zones get an Mjpeg
					// stream but no VideoStream item.
					if ((otherPlaylistItems == _otherPlaylistItemsVideoOrImages) ||
						(otherPlaylistItems == _otherPlaylistItemsVideo) ||
						(otherPlaylistItems == _otherPlaylistItemsMosaicVideo) ||
						(otherPlaylistItems == _otherPlaylistItemsMosaicVideoOrImages) ||
						(otherPlaylistItems == _otherPlaylistItemsImages))
					{
						MjpegPlaylistItem mjpegPlaylistItem = new MjpegPlaylistItem(BrightAuthorUtils.GetLocalizedString("MjpegStream"), new BSParameterValue(), "0", "0");
						_currentOtherPlaylistItems.Add(mjpegPlaylistItem);
					}
				}

				if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.AudioStreaming))
				{
					// Audio streams go to the VideoOrImages, audio and enhanced audio lists; none
					// of the pure video or image lists receive one.
					if ((otherPlaylistItems == _otherPlaylistItemsVideoOrImages) ||
						(otherPlaylistItems == _otherPlaylistItemsAudio) ||
						(otherPlaylistItems == _otherPlaylistItemsEnhancedAudio))
					{
						AudioStreamPlaylistItem audioStreamPlaylistItem = new AudioStreamPlaylistItem(BrightAuthorUtils.GetLocalizedString("AudioStream"), new BSParameterValue(), "0");
						_currentOtherPlaylistItems.Add(audioStreamPlaylistItem);
					}
				}
				if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.RFTuner))
				{

					if ((otherPlaylistItems == _otherPlaylistItemsVideoOrImages) ||
						(otherPlaylistItems == _otherPlaylistItemsVideo) ||
						(otherPlaylistItems == _otherPlaylistItemsMosaicVideo) ||
						(otherPlaylistItems == _otherPlaylistItemsMosaicVideoOrImages))
					{
						RFInputChannel rfChannel = new RFInputChannel();
						// The tuner item starts on its first channel, uses the user's default
						// volume and keeps the last tuned channel on re-entry.
						RFInputPlaylistItem rfInputPlaylistItem = new RFInputPlaylistItem(BrightAuthorUtils.GetLocalizedString("RFIn"), new RFInFirstChannel(), RFInputPlaylistItem.RFStateRentryAction.RemainOnLastTuned, null, null, UserPreferences.Volume, "0", false);
						_currentOtherPlaylistItems.Add(rfInputPlaylistItem);

						RFScanPlaylistItem rfScanPlaylistItem = new RFScanPlaylistItem(BrightAuthorUtils.GetLocalizedString("TunerScan"), RFScanPlaylistItem.RFChannelMap.ATSC_QAM, RFScanPlaylistItem.RFModulationType.QAM64_QAM256, string.Empty, string.Empty);
						_currentOtherPlaylistItems.Add(rfScanPlaylistItem);
					}
				}
			}
			// Both views bind the same collection, so they always show identical entries.
			lbOther.ItemsSource = _currentOtherPlaylistItems;  
			lbOtherThumbs.ItemsSource = _currentOtherPlaylistItems;  
		}

		/// <summary>
		/// Brings the displayed Other list in line with the current EnableALROVIK preference
		/// without a full SetOtherListSource rebuild. An empty list is left alone even when the
		/// preference is on.
		/// </summary>
		public void UpdateOtherListContents()
		{
			const int UNDEFINED_INDEX = -1;
			if (_currentOtherPlaylistItems.Count > 0)
			{
				int indexOfRuleExistingHardware = UNDEFINED_INDEX;
				int indexOfInteractiveMenuOnHardware = UNDEFINED_INDEX;

				int counter = 0;
				// Only the position of the LocalizedPlaylistItem is recorded. With ALROVIK enabled,
				// the item is added once if absent; otherwise the recorded entries are removed.
				foreach (PlaylistItem currentOtherPlaylistItem in _currentOtherPlaylistItems)
				{
					if (currentOtherPlaylistItem is LocalizedPlaylistItem)
					{
						indexOfInteractiveMenuOnHardware = counter;
					}

					counter++;
				}
				if (UserPreferences.EnableALROVIK == true)
				{
					if (indexOfInteractiveMenuOnHardware == UNDEFINED_INDEX)
					{
						_currentOtherPlaylistItems.Add(new LocalizedPlaylistItem(BrightAuthorUtils.GetLocalizedString("LocalPlaylist")));
					}
				}
				else
				{
					if (indexOfRuleExistingHardware != UNDEFINED_INDEX)
					{
						_currentOtherPlaylistItems.RemoveAt(indexOfRuleExistingHardware);
					}

					if (indexOfInteractiveMenuOnHardware != UNDEFINED_INDEX)
					{
						// Removing the earlier entry shifts every later one down by one, so the
						// second index is corrected first. For example, a rule entry at 2 and a
						// menu entry at 5 means the menu entry sits at 4 after the first RemoveAt.
						if (indexOfInteractiveMenuOnHardware > indexOfRuleExistingHardware && indexOfRuleExistingHardware != UNDEFINED_INDEX)
						{
							indexOfInteractiveMenuOnHardware--;
						}

						_currentOtherPlaylistItems.RemoveAt(indexOfInteractiveMenuOnHardware);
					}
				}
			}
		}
		/// <summary>
		/// Remembers the last mode passed in. Any value other than "Thumbs", for example "Details"
		/// or an empty string, is treated as the details view.
		/// </summary>
		private string _selectedMediaLibraryViewMode = "Thumbs";
		/// <summary>
		/// Switches every library, feed, clock, other, event and remote list pair together, showing
		/// the thumbnail list or the detail list of each pair but never both.
		/// </summary>
		public void UpdateMediaLibraryViewMode(string selectedViewMode)
		{
			if (selectedViewMode == "Thumbs")
			{
				_mainWindow.lbFileListThumbs.Visibility = Visibility.Visible;
				_mainWindow.lbFileListDetails.Visibility = Visibility.Collapsed;

				_mainWindow.lbRSSFeedsThumbs.Visibility = Visibility.Visible;
				_mainWindow.lbRSSFeeds.Visibility = Visibility.Collapsed;

				_mainWindow.lbTextFileThumbs.Visibility = Visibility.Visible;
				_mainWindow.lbTextFiles.Visibility = Visibility.Collapsed;

				_mainWindow.lbClocksThumbs.Visibility = Visibility.Visible;
				_mainWindow.lbClocks.Visibility = Visibility.Collapsed;

				_mainWindow.lbBackgroundImageFileThumbs.Visibility = Visibility.Visible;
				_mainWindow.lbBackgroundImageFiles.Visibility = Visibility.Collapsed;

				_mainWindow.lbOtherThumbs.Visibility = Visibility.Visible;
				_mainWindow.lbOther.Visibility = Visibility.Collapsed;

				_mainWindow.lbEventThumbs.Visibility = Visibility.Visible;
				_mainWindow.lbEventItems.Visibility = Visibility.Collapsed;

				_mainWindow.lbRemoteFileListThumbs.Visibility = Visibility.Visible;
				_mainWindow.lbRemoteFileListDetails.Visibility = Visibility.Collapsed;

				_mainWindow.lbUserEventThumbs.Visibility = Visibility.Visible;
				_mainWindow.lbUserEventItems.Visibility = Visibility.Collapsed;
			}
			else
			{
				_mainWindow.lbFileListThumbs.Visibility = Visibility.Collapsed;
				_mainWindow.lbFileListDetails.Visibility = Visibility.Visible;
	
				_mainWindow.lbRSSFeedsThumbs.Visibility = Visibility.Collapsed;
				_mainWindow.lbRSSFeeds.Visibility = Visibility.Visible;
	
				_mainWindow.lbTextFileThumbs.Visibility = Visibility.Collapsed;
				_mainWindow.lbTextFiles.Visibility = Visibility.Visible;

				_mainWindow.lbClocksThumbs.Visibility = Visibility.Collapsed;
				_mainWindow.lbClocks.Visibility = Visibility.Visible;

				_mainWindow.lbBackgroundImageFileThumbs.Visibility = Visibility.Collapsed;
				_mainWindow.lbBackgroundImageFiles.Visibility = Visibility.Visible;

				_mainWindow.lbOtherThumbs.Visibility = Visibility.Collapsed;
				_mainWindow.lbOther.Visibility = Visibility.Visible;

				_mainWindow.lbEventThumbs.Visibility = Visibility.Collapsed;
				_mainWindow.lbEventItems.Visibility = Visibility.Visible;

				_mainWindow.lbRemoteFileListThumbs.Visibility = Visibility.Collapsed;
				_mainWindow.lbRemoteFileListDetails.Visibility = Visibility.Visible;

				_mainWindow.lbUserEventThumbs.Visibility = Visibility.Collapsed;
				_mainWindow.lbUserEventItems.Visibility = Visibility.Visible;
			}

			_selectedMediaLibraryViewMode = selectedViewMode;


		}

		/// <summary>
		/// Turns a click on the layout thumbnail into a zone selection. Setting the combo box's
		/// SelectedItem reaches SelectZone through cbZoneSelection_SelectionChanged, and a click
		/// outside every zone returns null and changes nothing.
		/// </summary>
		public void ZoneTemplateCanvas_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
		{
			IInputElement ie = (IInputElement)sender;
			Zone selectedZone = _mainWindow.GetSelectedZoneInSignLayoutThumb(e.GetPosition(ie).X, e.GetPosition(ie).Y);
			if (selectedZone != null)
			{
				_mainWindow.cbZoneSelection.SelectedItem = selectedZone;
			}
		}


		/// <summary>
		/// Redraws only the layout thumbnail; the lists and playlist views are left as they are.
		/// </summary>
		public void DisplayContentEditor()
		{
			if (_currentZone != null)
			{
				UpdateZoneTemplateCanvas(_currentZone);
			}
		}

		public void lb_LostFocus(object sender, RoutedEventArgs e)
		{
			// The content panel is passed along so PlaylistCommon can work relative to it when a
			// list loses focus.
			PlaylistCommon.LostFocus(sender, _mainWindow.pnlContent);
		}

		public void dragMediaHintLabel_Drop(object sender, DragEventArgs e)
		{
			_nonInteractive.dragMediaHintLabel_Drop(sender, e);
		}

		/// <summary>
		/// Handled by the non-interactive view's ZoneItems_DragOver, so dragging over the hint
		/// label behaves like dragging over the playlist itself.
		/// </summary>
		public void dragMediaHintLabel_DragOver(object sender, DragEventArgs e)
		{
			_nonInteractive.ZoneItems_DragOver(sender, e);
		}

		/// <summary>
		/// Both hint methods act only on the non-interactive view, which owns the hint.
		/// </summary>
		public void DisplayHint()
		{
			_nonInteractive.DisplayHint();
		}
		public void EraseHint()
		{
			_nonInteractive.EraseHint();
		}

		public void EditPlaylistItemCommand_CanExecute(object sender, CanExecuteRoutedEventArgs e)
		{
			// Enhanced audio zones never allow item editing. Otherwise the interactive view is
			// asked first, and the non-interactive view only if that fails.
			bool bCanExecute;

			// enhanced audio playlists can't be edited. they get their playlist content from the interactive audio node
			if (_currentZone is EnhancedAudioZone)
			{
				bCanExecute = false;
			}
			else
			{
				bCanExecute = _interactive.EditPlaylistItemCommand_CanExecute();

				if (!bCanExecute)
				{
					bCanExecute = _nonInteractive.EditPlaylistItemCommand_CanExecute();
				}
			}
			
			e.CanExecute = bCanExecute;
			
		}

		/// <summary>
		/// No enhanced audio check is made here, so this handler depends on CanExecute above having
		/// refused those zones.
		/// </summary>
		public void EditPlaylistItemCommand_Executed(object sender, ExecutedRoutedEventArgs e)
		{
			// The interactive view takes precedence when it can edit.
			if (_interactive.EditPlaylistItemCommand_CanExecute())
			{
				_interactive.EditPlaylistItemCommand_Executed();
			}
			else
			{
				_nonInteractive.EditPlaylistItemCommand_Executed();
			}
		}

		public void UpdateSelectedViewMode(string selectedViewMode)
		{
			_nonInteractive.UpdateSelectedViewMode(selectedViewMode);
		}

		public void EraseInteractive()
		{
			_interactive.Erase();
		}

		public void DisplayInteractive()
		{
		}

		/// <summary>
		/// Key presses on the interactive canvas go straight to the interactive view without any
		/// state held here.
		/// </summary>
		public void interactiveCanvas_KeyDown(object sender, KeyEventArgs e)
		{
			_interactive.interactiveCanvas_KeyDown(sender,e);
		}

		public void lbPlaylistItemInteractive_MouseMove(object sender, MouseEventArgs e)
		{
			_interactive.lbPlaylistItemInteractive_MouseMove(sender, e);
		}

		/// <summary>
		/// Converting loses the interactive structure, so a non-empty playlist needs confirmation.
		/// The undo snapshot comes before Erase and ConvertToNonInteractive so undo restores the
		/// interactive playlist.
		/// </summary>
		public void SwitchFromInteractiveToNonInteractivePlaylist(object sender, RoutedEventArgs e)
		{
			if (_currentPlaylist.IsInteractive == true)
			{
				var rbInteractivePlaylist = sender as RadioButton;
				// An empty playlist converts without asking. Cancelling restores the interactive
				// radio button, and the playlist is left unchanged.
				if (!_currentPlaylist.IsEmpty())
				{
					if (System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("SwitchFromInteractive"), BrightAuthorUtils.GetLocalizedString("ConfirmDelete"), MessageBoxButton.OKCancel, MessageBoxImage.Question, MessageBoxResult.Cancel, MessageBoxOptions.None) != MessageBoxResult.OK)
					{
						_mainWindow.rbInteractivePlaylist.IsChecked = true;
						return;
					}
				}
				UndoMgr.SnapshotForUndo();
				_interactive.Erase();
				_currentPlaylist.ConvertToNonInteractive();
				// no selection or open super state is left from the states
				_interactive.SetPlaylist(_currentZone, _currentPlaylist);
				SetPlaylistVisibility();
			}
		}

		/// <summary>
		/// Needs no confirmation, unlike the reverse switch. The hint is removed first because the
		/// non-interactive view it belongs to is about to be hidden.
		/// </summary>
		public void SwitchFromNonInteractiveToInteractivePlaylist(object sender, RoutedEventArgs e)
		{
			if (_currentPlaylist.IsInteractive == false)
			{
				EraseHint();
				// The snapshot is taken before conversion so the change can be undone.
				UndoMgr.SnapshotForUndo();
				_currentPlaylist.ConvertToInteractive();
				_interactive.InteractivePlaylist.Display();
				SetPlaylistVisibility();
			}
		}

		/// <summary>
		/// Shows exactly one of the two content containers, chosen from the playlist's
		/// IsInteractive flag.
		/// </summary>
		private void SetPlaylistVisibility()
		{
			StackPanel spNoninteractiveContents = _mainWindow.noninteractiveContents;
			Grid gridInteractiveContents = _mainWindow.interactiveContents;

			if (_currentPlaylist.IsInteractive == true)
			{
				spNoninteractiveContents.Visibility = Visibility.Collapsed;
				gridInteractiveContents.Visibility = Visibility.Visible;
			}
			else
			{
				spNoninteractiveContents.Visibility = Visibility.Visible;
				gridInteractiveContents.Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Both checks pass the window's current sign with the zone to RuleManager, which decides
		/// whether another zone already holds an RF or live video item.
		/// </summary>
		public bool RFItemInOtherZone(Zone zone)
		{
			bool rfItemInOtherZone = RuleManager.RFItemInOtherZone(_mainWindow.Sign, zone);	
			return rfItemInOtherZone;
		}

		public bool LiveVideoInOtherZone(Zone zone)
		{
			bool rfItemInOtherZone = RuleManager.LiveVideoInOtherZone(_mainWindow.Sign, zone);
			return rfItemInOtherZone;
		}

		// Remote files
		// remote file if it refers to a file that isn't a local file (sync'd content from ALROVIK)
		private bool RemoteFilePlaylistItemExists(ObservableCollection<PlaylistItem> playlistItems, FilePlaylistItem newFilePlaylistItem)
		{
			// Only non-local file items count, matched on FilePath.
			foreach (PlaylistItem playlistItem in playlistItems)
			{
				if (playlistItem is FilePlaylistItem)
				{
					var fpi = playlistItem as FilePlaylistItem;

					if (!fpi.FileIsLocal && (fpi.FilePath == newFilePlaylistItem.FilePath))
					{
						return true;
					}
				}
			}
			
			return false;
		}

		/// <summary>
		/// Signs in first when needed. When the dialog is accepted, a RemoteFile is built from its
		/// fields and goes through the private AddRemoteFile, which adds it to the lists, registers
		/// it and records it.
		/// </summary>
		public void AddRemoteFile()
		{
			NetworkMgr networkMgr = _mainWindow.NetworkMgr;
			// If sign-in is declined or fails, no dialog is shown.
			if (!networkMgr.SignedInToBNM)
			{
				if (!_mainWindow.NetworkMgr.SignInToBNM())
				{
					return;
				}
			}
			AddRemoteFileDlg addRemoteFileDialog = new AddRemoteFileDlg();
			addRemoteFileDialog.Owner = _mainWindow;

			bool? result = addRemoteFileDialog.ShowDialog();
			if (result == true)
			{
				// ContentId -1 marks the file as not yet registered; AddRemoteFile overwrites it
				// with the service's id.
				RemoteFile newRemoteFile = new RemoteFile()
				{
					URL = addRemoteFileDialog.URL,
					FileName = addRemoteFileDialog.FileName,
					Sha1 = addRemoteFileDialog.Sha1,
					FileLength = addRemoteFileDialog.FileLength,
					UserName = addRemoteFileDialog.UserName,
					Password = addRemoteFileDialog.Password,
					ContentId = -1
				};

				AddRemoteFile(newRemoteFile);
			}
		}


		/// <summary>
		/// The batch form of AddRemoteFile: the same sign-in step, then every file returned by the
		/// dialog goes through the private AddRemoteFile in the dialog's order.
		/// </summary>
		public void AddRemoteFiles()
		{
			NetworkMgr networkMgr = _mainWindow.NetworkMgr;
			if (!networkMgr.SignedInToBNM)
			{
				if (!_mainWindow.NetworkMgr.SignInToBNM())
				{
					return;
				}
			}
			AddRemoteFilesDlg addRemoteFilesDialog = new AddRemoteFilesDlg();
			addRemoteFilesDialog.Owner = _mainWindow;

			bool? result = addRemoteFilesDialog.ShowDialog();
			if (result == true)
			{
				foreach(RemoteFile remoteFile in addRemoteFilesDialog.RemoteFiles)
				{
					AddRemoteFile(remoteFile);
				}
			}
		}

		/// <summary>
		/// Classifies the file by its URL, adds a list item unless a remote item with the same path
		/// exists, then registers the file with the service and stores the returned content id. A
		/// URL matching none of the three types gets no list item but is still registered and
		/// recorded.
		/// </summary>
		private void AddRemoteFile(RemoteFile remoteFile)
		{
			NetworkMgr networkMgr = _mainWindow.NetworkMgr;
			int contentId;
			// add remote file to playlist item
			if (BrightAuthorUtils.IsImageFile(remoteFile.URL))
			{
				ImagePlaylistItem ipi = new ImagePlaylistItem(remoteFile.FileName, "", remoteFile.URL, false,
														UserPreferences.SlideDelayInterval, UserPreferences.SlideTransition, UserPreferences.TransitionDuration, 
														false, false);

				// Every remote item goes into the all-media list, so checking that list alone
				// detects duplicates of any type. The service registration below still runs for a
				// duplicate.
				if (!RemoteFilePlaylistItemExists(_remoteMediaLibraryAllMediaFileList,ipi))
				{
					_remoteMediaLibraryAllMediaFileList.Add(ipi);
					_remoteMediaLibraryImageFileList.Add(ipi);
				}
			}
			else if (BrightAuthorUtils.IsVideoFile(remoteFile.URL))
			{
				VideoPlaylistItem vpi = new VideoPlaylistItem(remoteFile.FileName, "", remoteFile.URL, false, UserPreferences.Volume, UserPreferences.VideoDisplayMode, true, false);
				if (!RemoteFilePlaylistItemExists(_remoteMediaLibraryAllMediaFileList,vpi))
				{
					_remoteMediaLibraryAllMediaFileList.Add(vpi);
					_remoteMediaLibraryVideoFileList.Add(vpi);
				}
			}
			else if (BrightAuthorUtils.IsAudioFile(remoteFile.URL))
			{
				// there isn't currently a remote audio file list in the UI so don't add the item to a list

				AudioPlaylistItem apl = new AudioPlaylistItem(remoteFile.FileName, remoteFile.URL, false, UserPreferences.Volume, false);
				if (!RemoteFilePlaylistItemExists(_remoteMediaLibraryAllMediaFileList,apl))
				{
					_remoteMediaLibraryAllMediaFileList.Add(apl);
				}
			}

			// The service returns the content id that replaces the -1 placeholder, and the manager
			// records the file with that id.
			contentId = networkMgr.BNMService.AddRemoteFile(networkMgr.BNMCredentials,
													remoteFile.URL,
													remoteFile.FileName,
													remoteFile.Sha1,
													remoteFile.FileLength,
													BrightAuthor.ALROVIKServices.ContentHashType.BESHA1,
													remoteFile.UserName,
													remoteFile.Password);


			remoteFile.ContentId = contentId;

			// The manager keeps one entry per URL, so a repeated URL replaces the existing entry.
			if (RemoteFileMgr.FindRemoteFile(remoteFile.URL) == null)
			{
				RemoteFileMgr.AddRemoteFile(remoteFile);
			}
			else
			{
				RemoteFileMgr.ReplaceRemoteFile(remoteFile);
			}
		}

		/// <summary>
		/// Recreates the remote list items from RemoteFileMgr's entries with the user's current
		/// defaults for delay, transition, volume and display mode. Audio goes only into the
		/// all-media list, matching AddRemoteFile.
		/// </summary>
		public void BuildRemoteMediaFilesLists()
		{
			// All three lists are cleared first, so the rebuild reflects only the manager's
			// current entries.
			_remoteMediaLibraryAllMediaFileList.Clear();
			_remoteMediaLibraryImageFileList.Clear();
			_remoteMediaLibraryVideoFileList.Clear();
			foreach( var remoteFileEntry in RemoteFileMgr.GetRemoteFileList())
			{
				RemoteFile remoteFile = remoteFileEntry.Value;

				// This rebuild classifies each file by its file name.
				if (BrightAuthorUtils.IsImageFile(remoteFile.FileName))
				{
					ImagePlaylistItem ipi = new ImagePlaylistItem(remoteFile.FileName, "", remoteFile.URL, false,
															UserPreferences.SlideDelayInterval, UserPreferences.SlideTransition, UserPreferences.TransitionDuration, 
															false, false);

					_remoteMediaLibraryAllMediaFileList.Add(ipi);
					_remoteMediaLibraryImageFileList.Add(ipi);
				}
				else if (BrightAuthorUtils.IsVideoFile(remoteFile.FileName))
				{
					VideoPlaylistItem vpi = new VideoPlaylistItem(remoteFile.FileName, "", remoteFile.URL, false, UserPreferences.Volume, UserPreferences.VideoDisplayMode, true, false);
	
					_remoteMediaLibraryAllMediaFileList.Add(vpi);
					_remoteMediaLibraryVideoFileList.Add(vpi);
				}
				else if (BrightAuthorUtils.IsAudioFile(remoteFile.FileName))
				{
					// there isn't currently a remote audio file list in the UI so don't add the item to a list

					AudioPlaylistItem apl = new AudioPlaylistItem(remoteFile.FileName, remoteFile.URL, false, UserPreferences.Volume, false);

					_remoteMediaLibraryAllMediaFileList.Add(apl);
				}
			}
		}
	}
}
