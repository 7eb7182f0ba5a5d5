/*
 * Builds the media lists for the file browsers and handles drag and drop of playlist items between
 * WPF list boxes. GetMediaFiles scans one directory into a shared list and optional per-type
 * lists. The mouse handlers protect a multi-selection until MouseMove starts a drag once the
 * pointer leaves the owner's drag box. DragOver picks the copy or move effect and highlights an
 * insertion rectangle. Drop then builds the items, inserts them at the index DragOver recorded,
 * and removes the moved originals. DragOver, Drop and DragLeave share the two caller-owned
 * rectangle references, which are passed by ref so each call can clear or replace the highlight.
 */
using System;
using System.IO;
using System.Collections;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Windows.Documents;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BrightAuthor
{
    /// <summary>
    /// Stateless helpers. All state lives in the caller's collections, in the rectangle references
    /// passed by ref, and in the parent window's drag box.
    /// </summary>
    public class PlaylistCommon
    {		

		/// <summary>
		/// Rebuilds every list from the immediate children of mediaDirectory. Only allMediaFileList
		/// is required; each other list is filled only when it is not null. Subdirectories are
		/// added before files, so folders appear first in every list.
		/// </summary>
		public static void GetMediaFiles(Window1 parent, string mediaDirectory, ObservableCollection<PlaylistItem> allMediaFileList, 
			ObservableCollection<PlaylistItem> videoFileList, ObservableCollection<PlaylistItem> imageFileList, 
			ObservableCollection<PlaylistItem> audioFileList, ObservableCollection<PlaylistItem> textFileList, ObservableCollection<PlaylistItem> backgroundImageFileList)
		{
			// The wait dialog is modeless, so the scan keeps running. Every exit path below must
			// close it.
			PleaseWaitDlg pleaseWaitDlg = new PleaseWaitDlg();
			pleaseWaitDlg.Owner = parent;
			pleaseWaitDlg.Title = BrightAuthorUtils.GetLocalizedString("AccessingThumbs");
			pleaseWaitDlg.lblRetrievingData.Content = BrightAuthorUtils.GetLocalizedString("RetrievingThumbs");
			pleaseWaitDlg.Show();
			
			// All lists are cleared up front, so a failed scan leaves them empty rather than
			// holding entries from a previous directory.
			allMediaFileList.Clear();
			if (videoFileList != null)
				videoFileList.Clear();
			if (imageFileList != null)
				imageFileList.Clear();
			if (audioFileList != null)
				audioFileList.Clear();
			if (textFileList != null)
				textFileList.Clear();
			if (backgroundImageFileList != null)
				backgroundImageFileList.Clear();
					
			string[] subDirectories = null;
			try
			{
				// On failure the lists stay cleared, the dialog is closed, and the method returns
				// without scanning files.
				subDirectories = Directory.GetDirectories(mediaDirectory);
			}
			catch(Exception ex)
			{
				pleaseWaitDlg.Close();

				System.Windows.MessageBox.Show("Unable to access directories at " + mediaDirectory, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);

				Trace.WriteLine("Exception in GetMediaFiles"); 
				Trace.WriteLine("Exception is: " + ex.ToString());
				return;
			}
			
			foreach (string subDirectoryPath in subDirectories)
			{
				string subDirectoryName = System.IO.Path.GetFileName(subDirectoryPath);

				// One DirectoryPlaylistItem instance is shared by every list, so folder navigation
				// is offered in each view regardless of media type.
				PlaylistItem playlistItem = new DirectoryPlaylistItem(subDirectoryPath, subDirectoryName);
				allMediaFileList.Add(playlistItem);
				if (videoFileList != null)
					videoFileList.Add(playlistItem);
				if (imageFileList != null)
					imageFileList.Add(playlistItem);
				if (backgroundImageFileList != null)
					backgroundImageFileList.Add(playlistItem);
				if (textFileList != null)
					textFileList.Add(playlistItem);
				if (audioFileList != null)
					audioFileList.Add(playlistItem);
			}

			string[] files = null;
			try
			{
				// If this fails, the directory entries already added stay in the lists while the
				// files are skipped.
				files = Directory.GetFiles(mediaDirectory);
			}
			catch(Exception ex)
			{
				pleaseWaitDlg.Close();

				System.Windows.MessageBox.Show("Unable to access files at " + mediaDirectory, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);

				Trace.WriteLine("Exception in GetMediaFiles"); 
				Trace.WriteLine("Exception is: " + ex.ToString());
				return;
			}

			foreach (string filePath in files)
			{	
				PlaylistItem playlistItem = null;				
				string fileName = new System.IO.FileInfo(filePath).Name;
				// Checks run in a fixed order: video, image, text, audio. A file matching none of
				// them is ignored.
				if (BrightAuthorUtils.IsVideoFile(filePath))
				{
					playlistItem = new VideoPlaylistItem(fileName, filePath, "", UserPreferences.VideoDisplayMode, true, true);
					allMediaFileList.Add(playlistItem);
					if (videoFileList != null)
						videoFileList.Add(playlistItem);
				}
				else if (BrightAuthorUtils.IsImageFile(filePath))
				{
					// An image goes into allMediaFileList and the image list as an
					// ImagePlaylistItem. The background list receives a separate
					// BackgroundImagePlaylistItem for the same path, so the two lists never share
					// that object.
					playlistItem = new ImagePlaylistItem(fileName, filePath, "", "", "", true);
					allMediaFileList.Add(playlistItem);
					if (imageFileList != null)
						imageFileList.Add(playlistItem);
					if (backgroundImageFileList != null)
					{
						playlistItem = new BackgroundImagePlaylistItem(fileName, filePath, true);
						backgroundImageFileList.Add(playlistItem);
					}
				}
				else if (BrightAuthorUtils.IsTextFile(filePath) && textFileList != null)
				{
					playlistItem = new TextPlaylistItem(fileName, filePath);
					textFileList.Add(playlistItem);
				}
				else if (BrightAuthorUtils.IsAudioFile(filePath))
				{
						playlistItem = new AudioPlaylistItem(fileName, filePath, "", true);
						allMediaFileList.Add(playlistItem);
						if (audioFileList != null)
							audioFileList.Add(playlistItem);
				}	
			}

			pleaseWaitDlg.Close();

		}		

		/// <summary>
		/// Runs before the ListBox handles the press. Setting e.Handled to true stops the ListBox's
		/// own selection handling, which keeps an existing multi-selection intact so MouseMove can
		/// drag it.
		/// </summary>
		public static void PreviewMouseDown(Window1 parent, object sender, MouseButtonEventArgs e)
		{		
			parent.lb_PreviewMouseDown(sender, e);

			// Called here for its side effect on the parent window, which MouseMove later reads
			// back as the drag box.
			parent.GetDragBoxFromMousePosition();

			bool doSelectionClear = false;
			
			ListBox listBox = (ListBox)sender;			
			// The hit test is walked up to the enclosing ListBoxItem. Null means the press landed
			// on empty list space.
			ListBoxItem listBoxItem = (ListBoxItem)(GetObjectDataFromPoint(listBox, e.GetPosition(listBox)));

			if (listBoxItem != null)
			{				
				// In these file and playlist views a folder entry is left unhandled, so normal
				// selection and the double-click navigation handler still see it.
				if (listBox.Name == "lbTPLContents" ||
					listBox.Name == "lbFileListThumbs" ||
					listBox.Name == "lbFileListDetails" ||
					listBox.Name == "lbVideoWallFileListDetails" ||
					listBox.Name == "lbVideoWallFileListThumbs" ||
					listBox.Name == "lbDynamicPlaylistFileListDetails" ||
					listBox.Name == "lbDynamicPlaylistFileListThumbs")
				{
					if (listBoxItem.Content is DirectoryPlaylistItem)
					{
						e.Handled = false;
						return;
					}
				}
				// A plain click on an already selected item is swallowed, so the rest of the
				// selection survives. Shift and Ctrl clicks pass through so they can still extend
				// or toggle the selection.
				if ((Keyboard.Modifiers & ModifierKeys.Shift) != ModifierKeys.Shift &&
					(Keyboard.Modifiers & ModifierKeys.Control) != ModifierKeys.Control &&
					listBoxItem.IsSelected)
				{
					doSelectionClear = true;
				}
			}
			else
			{
				// A click on empty space clears the selection, and the event is then marked
				// handled.
				listBox.UnselectAll();
				doSelectionClear = true;
			}

			e.Handled = doSelectionClear;
		}
		
		/// <summary>
		/// Returns the folder path when a folder entry is double-clicked in one of the listed file
		/// views. It returns an empty string in every other case, so callers can test for empty to
		/// decide whether to navigate.
		/// </summary>
		public static string lbFileListThumbs_MouseDoubleClick(object sender, MouseButtonEventArgs e)
		{
			ListBox listBox = (ListBox)sender;			
			ListBoxItem listBoxItem = (ListBoxItem)(GetObjectDataFromPoint(listBox, e.GetPosition(listBox)));

			if (listBoxItem != null)
			{
				if (listBox.Name == "lbFileListThumbs" ||
					listBox.Name == "lbFileListDetails" ||
					listBox.Name == "lbBackgroundImageFileThumbs" ||
					listBox.Name == "lbBackgroundImageFiles" ||
					listBox.Name == "lbVideoWallFileListDetails" ||
					listBox.Name == "lbVideoWallFileListThumbs" ||
					listBox.Name == "lbDynamicPlaylistFileListDetails" ||
					listBox.Name == "lbDynamicPlaylistFileListThumbs")
				{
					if (listBoxItem.Content is DirectoryPlaylistItem)
					{
						string directoryPath = (listBoxItem.Content as DirectoryPlaylistItem).DirectoryPath;
						return directoryPath;
					}
				}
			}

			return string.Empty;
		}

		/// <summary>
		/// Resolves a point in the list box to the ListBoxItem containing it. The visual tree is
		/// walked upward from the hit element and stops at the list box itself. Returns null when
		/// the point is over no item, which DragOver treats as past the end of the list.
		/// </summary>
		public static object GetObjectDataFromPoint(ListBox source, Point point)
		{
			UIElement element = source.InputHitTest(point) as UIElement;

			if (element != null)
			{
				if (element is ListBoxItem)
					return element;

				// A hit on an item's inner visual, such as a text block, is climbed parent by
				// parent until a ListBoxItem is found.
				while (element != source)
				{
					element = VisualTreeHelper.GetParent(element) as UIElement;
					if (element is ListBoxItem)
					{
						return element;
					}
				}
			}

			return null;
		}
	
		// if a media library, copy; if playlist, allow choice
		public static void MouseMove(Window1 parent, ObservableCollection<PlaylistItem> playlistItems, bool mediaLibraryListBox, ObservableCollection<PlaylistItem> playlistItemsToDelete, ListBox lb, MouseEventArgs e)
		{
			// A drag starts only while the left button is held and the pointer has left the
			// rectangle the parent window holds around the press position. This stops a small
			// jitter during a click from starting a drag.
			if (e.LeftButton == MouseButtonState.Pressed)
			{
				Rect dragBox = parent.GetDragBoxFromMousePosition();
	
				if (dragBox != Rect.Empty)
				{
					// drag if mouse has moved out of box drawn around initial selection
					if (!dragBox.Contains(e.GetPosition(lb).X, e.GetPosition(lb).Y))
					{			
						// With nothing selected there is nothing to drag, so the drag box is
						// cleared and the next press starts a new one.
						IList selectedItems = lb.SelectedItems;
						if (selectedItems.Count == 0)
						{
							parent.ClearDragBoxFromMousePosition();
							return;
						}
					
						List<int> itemIndices = new List<int>();
						ObservableCollection<PlaylistItem> sortedPlaylistItems = new ObservableCollection<PlaylistItem>();
						// The delete list is rebuilt on every drag start. For a media library
						// source it stays empty, so a later Drop has nothing to remove.
						playlistItemsToDelete.Clear();
						
						foreach (PlaylistItem playlistItem in selectedItems)
						{							
							// A selection containing any folder entry cancels the whole drag,
							// because folders cannot be placed in a playlist.
							if (playlistItem is DirectoryPlaylistItem)
							{
								parent.ClearDragBoxFromMousePosition();
								return;
							}

							// Selection order follows the user's clicks, so positions in
							// playlistItems are collected and then sorted. Example: selecting
							// positions 2 and then 0 gives indices [2, 0], which sort to [0, 2],
							// so the payload follows playlist order.
							int index = playlistItems.IndexOf(playlistItem);
							itemIndices.Add(index);	
							
							if (mediaLibraryListBox == false)
								playlistItemsToDelete.Add(playlistItem);
						}
					
						// Playlist items must be sorted in the order they appear, otherwise we can't tell what the item above is
						// For example: if 1, 2, and 3 were selected and then 3, 2, and 1 were dragged to the playlist, then
						// 1 appears in the playlist twice (once considering item 1 in the original playlist, and once considering
						// the item above item 3 in the original playlist).
					
						itemIndices.Sort();
	
						foreach (int index in itemIndices)
						{				
							sortedPlaylistItems.Add(playlistItems[index]);
						}
						
						// if I set the data being dragged to an ObservableCollection, I can
						// recreate an ObservableCollection in the drop. However, if I just
						// set it to a single playlistItem, in the drop I only need a playlistItem
						// rather than an ObservableCollection

					
						DataObject dataObject = new DataObject();
							// Keyed by the collection type, which is the first format DragOver
							// accepts and Case 2 of Drop reads back.
							dataObject.SetData(typeof(ObservableCollection<PlaylistItem>), sortedPlaylistItems);
	
						// The allowed effects limit what DragOver may offer. A library source
						// never permits Move, so dragging from it can never remove library
						// entries.
						if (mediaLibraryListBox)
						{
							// copy only
							DragDrop.DoDragDrop(lb, dataObject, DragDropEffects.Copy);
						}
						else
						{
							// allow choice of copy or move
							DragDrop.DoDragDrop(lb, dataObject, DragDropEffects.Copy | DragDropEffects.Move);
						}
					
					}
				}
			}
		}

   		// This Drag routine doesn't really do any drags.  It just ensures that the data dragging to this listbox is the right type of data, 
		// and it determines whether the mouse is over the top half or the bottom half of an item. It displays the
		// insertion location (above or below the item).  The Drop routine does the actual drop.
		public static void DragOver(ListBox lb, Playlist playlist, ref Rectangle lastInsertionRectangle, ref Rectangle lastInsertionRectanglePost,
									ref int indexOfItemUnderMouseToDrop, DragEventArgs e, string zoneType)
		{
			// Marking the event handled on every path prevents the default drag-over handling from
			// overriding the effect chosen here.
			e.Handled = true;
	
			// only these types are allowed to be dragged to the playlist list box
			if (e.Data.GetDataPresent(typeof(ObservableCollection<PlaylistItem>)) == false &&
				e.Data.GetDataPresent(DataFormats.FileDrop) == false &&
				e.Data.GetDataPresent(typeof(PlaylistItem)) == false)
			{
				e.Effects = DragDropEffects.None;
				return;
			}

			// Background image and clock zones accept a drop only while their playlist is empty,
			// which limits them to a single item.
			if (zoneType == "BackgroundImage" || zoneType == "Clock")
			{
				if (playlist.IsEmpty() == false)
				{
					e.Effects = DragDropEffects.None;
					return;
				}
			}

			// Mouse dragged from explorer carries either Copy and Move effects. The Move effects causes the
			// dragged item to be removed after the drop. So it's Copy only in that case.
			// Not from explorer? Copy if CTRL key is down, move otherwise, but only if the drag source allows it. 
				
			if (e.Data.GetDataPresent(DataFormats.FileDrop) == true)
			{
				// Effect precedence: a file drop is always Copy. Otherwise Ctrl gives Copy if the
				// source allows it, then Move if allowed, then Copy. Example: a library drag
				// allows Copy only, so without Ctrl the Move test fails and Copy is chosen. A
				// playlist drag without Ctrl gives Move.
				e.Effects = DragDropEffects.Copy;
			}
			else if ((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control &&
				(e.AllowedEffects & DragDropEffects.Copy) == DragDropEffects.Copy)
			{
				e.Effects = DragDropEffects.Copy;
			}
			else if ((e.AllowedEffects & DragDropEffects.Move) == DragDropEffects.Move)
			{
				e.Effects = DragDropEffects.Move;
			}
			else if ((e.AllowedEffects & DragDropEffects.Copy) == DragDropEffects.Copy)
			{		
				e.Effects = DragDropEffects.Copy;
			}
			else
			{
				e.Effects = DragDropEffects.None;
				return;
			}
						
			// between items
			if (lb == null)
				return;
				
			// Called with a null list box, only the effect is set; no insertion index or highlight
			// is updated.
			object dataObject = GetObjectDataFromPoint(lb, e.GetPosition(lb));
			if (dataObject == null)
			{
				// not directly under an item, so no insertion line requried
				indexOfItemUnderMouseToDrop = -1;

				// past the end of the listbox so highlight the insertion rectangle of the bottom element
				if (lb.Items.Count > 0)
				{
					// ContainerFromIndex may return null when the last item has no generated
					// container. No insertion rectangle is looked up in that case.
					ListBoxItem lastListBoxItem = (ListBoxItem)lb.ItemContainerGenerator.ContainerFromIndex(lb.Items.Count - 1);
					// Hovering past the last item highlights the "after" rectangle of the last
					// item and sets the index to -1. Drop passes that index to
					// InsertPlaylistItems.
					Rectangle r = (lastListBoxItem == null) ? null : FindInsertionRectangle(lastListBoxItem, "rectInsertionPost");

					if (r != null)
					{
						// Only one highlight is shown at a time, so the "before" rectangle is
						// erased before the "after" rectangle is lit.
						EraseInsertionRectangle(ref lastInsertionRectangle);

						// Refilling is skipped while the same rectangle is still highlighted,
						// which avoids allocating a brush on every drag-over event.
						if (lastInsertionRectanglePost != r)
						{
							r.Fill = new SolidColorBrush(Colors.Black);
							lastInsertionRectanglePost = r;
						}
					}
				}
			}
			else
			{
				// over an item. Tell the user whether we're before or after the item
				ListBoxItem listBoxItem = (ListBoxItem)dataObject;

				// This index is stored in the caller's variable and later passed to Drop. It
				// refers to the item the pointer is over, and the rectangle shown marks insertion
				// before it.
				indexOfItemUnderMouseToDrop = lb.ItemContainerGenerator.IndexFromContainer(listBoxItem);

				// highlight the insertion rectangle
				Rectangle rectInsertion = FindInsertionRectangle(listBoxItem, "rectInsertion");
				if (rectInsertion != null)
				{
					if (lastInsertionRectangle != rectInsertion)
					{
						EraseInsertionRectangle(ref lastInsertionRectanglePost);

						// The previously lit "before" rectangle is reset to the same light grey
						// that EraseInsertionRectangle uses.
						if (lastInsertionRectangle != null)
							lastInsertionRectangle.Fill = new SolidColorBrush(Color.FromArgb((byte)255, (byte)243, (byte)243, (byte)243)); 
				
						rectInsertion.Fill = new SolidColorBrush(Colors.Black);
						lastInsertionRectangle = rectInsertion;
					}
				}
			}
		}
		
		/// <summary>
		/// Resets a highlighted rectangle to the light grey background and nulls the reference. The
		/// reference comparisons in DragOver then fill the next rectangle again instead of assuming
		/// it is already lit.
		/// </summary>
		private static void EraseInsertionRectangle(ref Rectangle insertionRectangle)
		{
			if (insertionRectangle != null)
			{
				insertionRectangle.Fill = new SolidColorBrush(Color.FromArgb((byte)255, (byte)243, (byte)243, (byte)243)); 
				insertionRectangle = null;
			}
		}

		/// <summary>
		/// Depth-first, pre-order search of the visual tree for a Rectangle with the given name. It
		/// returns the first match, or null when none exists. Callers pass a ListBoxItem, so the
		/// search stays inside that item's template.
		/// </summary>
		static Rectangle FindInsertionRectangle(DependencyObject depObject, string rectName)
		{
			if (depObject is Rectangle)
			{
				Rectangle r = (Rectangle)depObject;
				if (r.Name == rectName)
					return r;
			}

   			int count = VisualTreeHelper.GetChildrenCount(depObject);
   
   			if (count == 0)
      			return null;
   
  			for (int i = 0; i < count; i++)
			{
			    DependencyObject child = VisualTreeHelper.GetChild(depObject, i);

				// The child is tested here, and the recursive call below tests it again as its own
				// root. The extra test only returns a direct child before its subtree is searched.
				if (child is Rectangle)
				{
					Rectangle r = (Rectangle)child;
					if (r.Name == rectName)
						return r;
				}

        		Rectangle rectangle = FindInsertionRectangle(child, rectName);
				if (rectangle != null)
				    return rectangle;
			}
			return null;
		}

		/// <summary>
		/// Callback that Drop invokes after an image is replaced by a reconciled alternative file,
		/// so the caller can refresh its media library view.
		/// </summary>
		public delegate void UpdateMediaLibraryDisplay();

		/// <summary>
		/// Completes a drop into destinationPlaylist. Returns false when the effect is neither Copy
		/// nor Move, when a conflict or invalid URL is reported, or when some dialogs are
		/// cancelled. Otherwise it returns true, even if no item ended up being inserted. Any path
		/// that does not return false erases both insertion highlights.
		/// </summary>
		public static bool Drop(Window1 parent, ContentEditor contentEditor, Zone zone, Playlist destinationPlaylist, ref Rectangle lastInsertionRectangle, ref Rectangle lastInsertionRectanglePost,
			Playlist dragSourcePlaylist, ObservableCollection<PlaylistItem> playlistItemsToDelete, int indexOfItemUnderMouseToDrop,
			DragEventArgs e, UpdateMediaLibraryDisplay updateMediaLibraryDisplay)
		{
			// Collects the items to insert from whichever of the three accepted payload types is
			// present. The insertion and removal at the end act only on this collection.
			ObservableCollection<PlaylistItem> playlistItemsToInsert = new ObservableCollection<PlaylistItem>();
			
			if ((e.Effects & DragDropEffects.Copy) == DragDropEffects.Copy ||
				(e.Effects & DragDropEffects.Move) == DragDropEffects.Move)
			{
				// The effect is recomputed here rather than trusted from DragOver. Only the final
				// value decides whether the source items are removed.
				e.Effects = DragDropEffects.Move;

				// Defaults to Move; Copy for files from Explorer, or when Ctrl is held and the drag
				// source allows it.
				// This mirrors DragOver, so the effect shown during the drag matches what the drop
				// does. The source items are removed further down only when the effect stays Move.
				if (e.Data.GetDataPresent(DataFormats.FileDrop) ||
					((Keyboard.Modifiers & ModifierKeys.Control) == ModifierKeys.Control &&
					(e.AllowedEffects & DragDropEffects.Copy) == DragDropEffects.Copy))
				{
					e.Effects = DragDropEffects.Copy;
				}

				// Case 1: Drop items from Windows Explorer
				if (e.Data.GetDataPresent(DataFormats.FileDrop))
				{
					// With no zone the drop target is taken to be a dynamic playlist.
					string zoneType = (zone == null) ? "DynamicPlaylist" : zone.ZoneType;
					// Files from outside the application have no source playlist, so clearing both
					// the delete list and the source playlist disables removal.
					playlistItemsToInsert = BrightAuthorUtils.GetPlaylistItemsFromFileDrop(zone, zoneType, e.Data, true);
					// files from outside come from no playlist
					playlistItemsToDelete.Clear();
					dragSourcePlaylist = null;
				}
				else if (e.Data.GetDataPresent(typeof(ObservableCollection<PlaylistItem>)))
				{
					// Case 2: Drop items from media library or reorder items already within playlist
					Random rand = PlaylistItem.UniqueIDRandom;
					// Case 2 keeps dragSourcePlaylist and playlistItemsToDelete as MouseMove
					// filled them. A Move within a playlist therefore inserts clones and then
					// deletes the originals.
					foreach (PlaylistItem sourcePlaylistItem in (ObservableCollection<PlaylistItem>)e.Data.GetData(typeof(ObservableCollection<PlaylistItem>)))
					{
						PlaylistItem playlistItem = (PlaylistItem)sourcePlaylistItem.CloneWithNewUniqueID();

						// The clone's ID is replaced again from the shared random source, so the
						// inserted item never keeps the ID of the item it was copied from.
						playlistItem.UniqueID = rand.Next();

						bool failed;
						string errorMessage;
						bool replacedWithReconciledItem;
						string fileBestAlternative;
						bool videoPlayerRequired;
						
						bool imageAllowed = true;
						if (zone != null)
						{
							// Without a zone images are always allowed. Inside a zone, images are
							// allowed only in "VideoOrImages" zones.
							imageAllowed = (zone.ZoneType == "VideoOrImages");
						}

						if (playlistItem is ImagePlaylistItem)
						{
							// A rejected image is skipped without stopping the rest of the drop. A
							// message appears only when the check reports failure, so some
							// rejections are silent.
							if (!BrightAuthorUtils.ImageLegal(((playlistItem as FilePlaylistItem).FilePath), out failed, out errorMessage, out replacedWithReconciledItem, out fileBestAlternative, imageAllowed, out videoPlayerRequired))
							{
								if (failed)
									System.Windows.MessageBox.Show(errorMessage, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
									
								continue;
							}

							if (replacedWithReconciledItem)
							{
								// When the check substitutes a different file, a fresh image item
								// is built for that path with the user's default slide settings.
								// The media library display is then refreshed because a new file
								// may now exist.
								playlistItem = new ImagePlaylistItem(System.IO.Path.GetFileName(fileBestAlternative), fileBestAlternative, UserPreferences.SlideDelayInterval, UserPreferences.SlideTransition, UserPreferences.TransitionDuration, true);						
								(playlistItem as ImagePlaylistItem).VideoPlayerRequired = videoPlayerRequired;
							
								if (updateMediaLibraryDisplay != null)
									updateMediaLibraryDisplay();
							}
							else
							{
								(playlistItem as ImagePlaylistItem).VideoPlayerRequired = videoPlayerRequired;
								// An empty slide delay marks an item whose timing was never set.
								// The user's defaults for delay, transition and duration are then
								// applied together.
								if (playlistItem.SlideDelayInterval == "")
								{
									playlistItem.SlideDelayInterval = UserPreferences.SlideDelayInterval;
									playlistItem.SlideTransition = UserPreferences.SlideTransition;
									(playlistItem as ImagePlaylistItem).TransitionDuration = UserPreferences.TransitionDuration;
								}
							}
						}
						else if (playlistItem is VideoPlaylistItem || playlistItem is AudioPlaylistItem)
						{
							// A failed media check skips only this item after showing its error. A
							// passing check that still reports failure shows a warning, and the
							// item is inserted anyway.
							if (!BrightAuthorUtils.MediaLegal(zone, (playlistItem as FilePlaylistItem).FilePath, out failed, out errorMessage, out replacedWithReconciledItem, out fileBestAlternative, false, out videoPlayerRequired)) 
							{
								System.Windows.MessageBox.Show(errorMessage, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
								continue;
							}

							if (failed)
								System.Windows.MessageBox.Show(errorMessage, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Exclamation);

							// An empty volume gets the user's default volume.
							if (playlistItem.Volume == "")
								playlistItem.Volume = UserPreferences.Volume;
						}

						playlistItemsToInsert.Add(playlistItem);
					}
				}
				else if (e.Data.GetDataPresent(typeof(PlaylistItem)))
				{
					// Case 3: Drop variable or widget from Variables tab

					PlaylistItem sourcePlaylistItem = (PlaylistItem)e.Data.GetData(typeof(PlaylistItem));
					PlaylistItem playlistItem = null;

					// Case 3: a single template item from the Variables tab. Each branch builds a
					// new item or asks the user for details, and clears the delete list and the
					// source playlist so the template is never removed from its source.
					if (sourcePlaylistItem is ClockPlaylistItem)
					{
						ClockPlaylistItem clockPlaylistItem = (ClockPlaylistItem)sourcePlaylistItem;
						ClockPlaylistItem newClockPlaylistItem = new ClockPlaylistItem();
						newClockPlaylistItem.DisplayTime = clockPlaylistItem.DisplayTime;
						// The zone is cast to ClockZone, which is null for any other zone type.
						// DragOver only lets a clock item in when the target playlist is empty.
						newClockPlaylistItem.Zone = (zone as ClockZone);
						playlistItemsToInsert.Add(newClockPlaylistItem);
						playlistItemsToDelete.Clear();
						dragSourcePlaylist = null;
					}
					else if (sourcePlaylistItem is MRSSDataFeedPlaylistItem)
					{
						// this will only work for data feed images
						RSSDataFeedDlg rssDataFeedDlg = new RSSDataFeedDlg(true, zone.ZoneType);
						rssDataFeedDlg.Owner = parent;

						bool? result = rssDataFeedDlg.ShowDialog();
						if (result == true)
						{
							string name = rssDataFeedDlg.LiveDataFeed.Name;
							
							bool hasLiveDynamicPlaylist = false;
							if (rssDataFeedDlg.LiveDataFeed.LiveDynamicPlaylist != null)
							{
								hasLiveDynamicPlaylist = true;
							}

							MRSSDataFeedPlaylistItem mRSSDataFeedPlaylistItem = (MRSSDataFeedPlaylistItem)sourcePlaylistItem;
							// The dialog result supplies both names. The last argument is true
							// only when the target zone is a background image zone.
							mRSSDataFeedPlaylistItem = new MRSSDataFeedPlaylistItem(name, name, hasLiveDynamicPlaylist, (zone.ZoneType == "BackgroundImage"));

							playlistItemsToInsert.Add(mRSSDataFeedPlaylistItem);
							playlistItemsToDelete.Clear();
							dragSourcePlaylist = null;
						}
						else
							return false;
					}
					else if (sourcePlaylistItem is RSSDataFeedPlaylistItem)
					{
						RSSDataFeedPlaylistItem rssDataFeedPlaylistItem = (RSSDataFeedPlaylistItem)sourcePlaylistItem;

						// sanity check not allowed by API
						// if there's no LiveDataFeedName (this is a sample playlistItem), request user choice
						if (String.IsNullOrEmpty(rssDataFeedPlaylistItem.LiveDataFeedName))
						{
							RSSDataFeedDlg rssDataFeedDlg = new RSSDataFeedDlg(false, zone.ZoneType);
							rssDataFeedDlg.Owner = parent;
							bool? result = rssDataFeedDlg.ShowDialog();
							if (result == true)
							{
								Widget tickerWidget = new Widget(UserPreferences.TickerForegroundTextColor, UserPreferences.TickerBackgroundTextColor, UserPreferences.TickerFont);
								rssDataFeedPlaylistItem = new RSSDataFeedPlaylistItem(rssDataFeedDlg.LiveDataFeed.Name);

					 			playlistItemsToInsert.Add(rssDataFeedPlaylistItem);
								playlistItemsToDelete.Clear();
								dragSourcePlaylist = null;

								Sign.CurrentSign.LiveDataFeedSet = rssDataFeedDlg.LiveDataFeedSet;
							}
						}
					} 				
					else if (sourcePlaylistItem is UserVariablePlaylistItem)
					{

						UserVariablePlaylistItem userVariablePlaylistItem = (UserVariablePlaylistItem)sourcePlaylistItem;
						// sanity check not allowed by API
						// if there's no UserVariableName (this is a sample playlistItem), request user choice
						if (String.IsNullOrEmpty(userVariablePlaylistItem.UserVariableName))
						{
							TickerSourceUserVariableDlg tickerSourceUserVariableDlg = new TickerSourceUserVariableDlg();
							tickerSourceUserVariableDlg.Owner = parent;

							bool? result = tickerSourceUserVariableDlg.ShowDialog();
							if (result == true)
							{
								userVariablePlaylistItem = new UserVariablePlaylistItem(tickerSourceUserVariableDlg.UserVariableName);

					 			playlistItemsToInsert.Add(userVariablePlaylistItem);
								playlistItemsToDelete.Clear();
								dragSourcePlaylist = null;
							}
						}
					}
					else if (sourcePlaylistItem is TwitterPlaylistItem)
					{
						TwitterPlaylistItem twitterPlaylistItem = (TwitterPlaylistItem)sourcePlaylistItem;

						// sanity check not allowed by API
						// if there's no UserName (this is a sample playlistItem), request user choice
						if (twitterPlaylistItem.UserName == "Twitter")
						{
							TwitterDlg tickerSourceTwitterDlg = new TwitterDlg();
							tickerSourceTwitterDlg.Owner = parent;
							bool? result = tickerSourceTwitterDlg.ShowDialog();
							if (result == true)
							{
								Widget tickerWidget = new Widget(UserPreferences.TickerForegroundTextColor, UserPreferences.TickerBackgroundTextColor, UserPreferences.TickerFont);

								twitterPlaylistItem = new TwitterPlaylistItem(tickerSourceTwitterDlg.UserName, tickerSourceTwitterDlg.AuthToken, tickerSourceTwitterDlg.EncryptedTwitterSecrets, tickerSourceTwitterDlg.UpdateInterval, tickerSourceTwitterDlg.RestrictNumberOfTweets, tickerSourceTwitterDlg.NumberOfTweetsToShow);

					 			playlistItemsToInsert.Add(twitterPlaylistItem);
								playlistItemsToDelete.Clear();
								dragSourcePlaylist = null;
							}
						}
					} 		
					else if (sourcePlaylistItem is TextPlaylistItem)
					{
						TextPlaylistItem textPlaylistItem = (TextPlaylistItem)sourcePlaylistItem;
						// The dragged object itself is inserted with a fresh ID; no copy is made.
						textPlaylistItem.UniqueID = PlaylistItem.UniqueIDRandom.Next();
						playlistItemsToInsert.Add(textPlaylistItem);
						playlistItemsToDelete.Clear();
						dragSourcePlaylist = null;
					}
					else if (sourcePlaylistItem is BackgroundImagePlaylistItem)
					{					
						BackgroundImagePlaylistItem backgroundPlaylistItem = (BackgroundImagePlaylistItem)sourcePlaylistItem;
						backgroundPlaylistItem.UniqueID = PlaylistItem.UniqueIDRandom.Next();

						bool failed;
						string errorMessage;
						bool replacedWithReconciledItem;
						string fileBestAlternative;
						bool videoPlayerRequired;
						
						// Background images are always checked with images allowed. A rejection
						// shows a message only when failed is set, and then nothing is inserted.
						if (!BrightAuthorUtils.ImageLegal(((backgroundPlaylistItem as FilePlaylistItem).FilePath), out failed, out errorMessage, out replacedWithReconciledItem, out fileBestAlternative, true, out videoPlayerRequired))
						{
							if (failed)
								System.Windows.MessageBox.Show(errorMessage, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
						}
						else
						{
							if (replacedWithReconciledItem)
							{
								// A substituted file gets a new item, and the editor's current
								// media directory is refreshed to pick up the file.
								backgroundPlaylistItem = new BackgroundImagePlaylistItem(System.IO.Path.GetFileName(fileBestAlternative), fileBestAlternative, true);						
								contentEditor.UpdateCurrentMediaDirectory();
							}

							// image is not media, so just add to media list
							playlistItemsToInsert.Add(backgroundPlaylistItem);
							playlistItemsToDelete.Clear();
							dragSourcePlaylist = null;
						}
					}
					else if (sourcePlaylistItem is LiveVideoPlaylistItem)
					{
						// only one live video allowed per layer, check other zones
						if (contentEditor != null && contentEditor.LiveVideoInOtherZone(zone))
						{
   							System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("LiveVideoExists"), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
							return false;
						}
						
						LiveVideoPlaylistItem liveVideoPlaylistItem = new LiveVideoPlaylistItem(UserPreferences.Volume, UserPreferences.LiveVideoTimeOnScreen, false);
						playlistItemsToInsert.Add(liveVideoPlaylistItem);
						playlistItemsToDelete.Clear();
						dragSourcePlaylist = null;
					}
					else if (sourcePlaylistItem is HTML5PlaylistItem)
					{
						// Since zones can only have a single html item, and since we enforce no mixed question mode (some with HWZ and others without),
						// The DnD is going act just line question zone editing.

						if (Sign.CurrentSign.HTMLSiteSet.HTMLSites.Count == 0)
						{
							MessageBoxResult messageBoxResult = System.Windows.MessageBox.Show(
								BrightAuthorUtils.GetLocalizedString("NoHtmlSitesDefined") + Environment.NewLine + 
								BrightAuthorUtils.GetLocalizedString("AddHTMLSiteNow"), 
								"BrightAuthor", System.Windows.MessageBoxButton.YesNoCancel, System.Windows.MessageBoxImage.Exclamation);
						
							if (messageBoxResult == MessageBoxResult.Yes)
							{
								HTMLSiteDlg htmlSiteDlg = new HTMLSiteDlg();
								htmlSiteDlg.Owner = parent;
								
								bool? htmlSiteResult = htmlSiteDlg.ShowDialog();
								if (htmlSiteResult == true)
								{
									HTMLSite htmlSite = htmlSiteDlg.HTMLSite;
									Sign.CurrentSign.HTMLSiteSet.AddHTMLSite(htmlSite);
								}
								else
									return false;
							}
							else
								return false;
						}

						HTML5ItemDlg stateDlg = new HTML5ItemDlg(Sign.CurrentSign.HTMLSiteSet, true, true);
						stateDlg.Owner = parent;
						
						// we always want to turn HWZ on for now.

						stateDlg.EnableExternalData = false;
						stateDlg.EnableCamera = false;
						stateDlg.EnableMouseEvents = true;
						stateDlg.DisplayCursor = false;
						stateDlg.HWZOn = true;
						stateDlg.EnableScrollBars = false;
						stateDlg.UseUserStylesheet = false;
						stateDlg.UserStylesheet = string.Empty;
						stateDlg.TimeOnScreen = "0";

						bool? result = stateDlg.ShowDialog();
						if (result == true)
						{
							string stateName = stateDlg.StateName;
							string HTMLSiteName = stateDlg.HTMLSiteName;

							HTML5PlaylistItem html5PlaylistItem = new HTML5PlaylistItem(stateName, HTMLSiteName, stateDlg.EnableExternalData, 
								stateDlg.EnableCamera, stateDlg.EnableMouseEvents, stateDlg.DisplayCursor, stateDlg.TimeOnScreen, stateDlg.HWZOn, 
								stateDlg.EnableScrollBars, stateDlg.UseUserStylesheet, stateDlg.UserStylesheet, stateDlg.CustomFonts);

							playlistItemsToInsert.Add(html5PlaylistItem);
							playlistItemsToDelete.Clear();
							dragSourcePlaylist = null;

							// When the confirmed item keeps HWZOn and the zone is a
							// "VideoOrImages" zone, the zone's ViewMode is set to 0.
							if (stateDlg.HWZOn == true && zone.ZoneType == "VideoOrImages")
							{
								(zone as VideoZone).ViewMode = 0;
							}
						}
						else
							return false;

					}
					else if (sourcePlaylistItem is RFInputPlaylistItem)
					{
						// only one ATSC state allowed per zone, check other zones
						if (contentEditor != null && contentEditor.RFItemInOtherZone(zone))
						{
   							System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ATSCExists"), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
							return false;
						}
						
						RFInputItemDlg rfInputStateDlg = new RFInputItemDlg(true, true);
						rfInputStateDlg.Owner = parent;
						rfInputStateDlg.RFInChannel = new RFInFirstChannel();
						rfInputStateDlg.RFStateReentryAction = RFInputPlaylistItem.RFStateRentryAction.RemainOnLastTuned;
						rfInputStateDlg.Volume = UserPreferences.Volume;
						rfInputStateDlg.TimeOnScreen = "0";
						rfInputStateDlg.Overscan = false;
						
						bool? result = rfInputStateDlg.ShowDialog();
						if (result == true)
						{
							RFInChannel rfInChannel = rfInputStateDlg.RFInChannel;
							RFInputPlaylistItem.RFStateRentryAction rfStateReentryAction = rfInputStateDlg.RFStateReentryAction;

							// The display name comes from the chosen channel's subtype: virtual
							// channel, channel name, or user variable. Any other channel type
							// keeps "RF In".
							string displayName = "RF In";
							if (rfInChannel is RFInVirtualChannel)
								displayName = (rfInChannel as RFInVirtualChannel).VirtualChannel;
							else if (rfInChannel is RFInChannelDescriptor)
								displayName = (rfInChannel as RFInChannelDescriptor).RFInputChannel.ChannelName;
							else if (rfInChannel is RFInUserVariable)
								displayName = (rfInChannel as RFInUserVariable).UserVariable;

							string volume = rfInputStateDlg.Volume;
							string timeOnScreen = rfInputStateDlg.TimeOnScreen;

							RFInputPlaylistItem rfInputPlaylistItem = new RFInputPlaylistItem(displayName, rfInChannel, rfStateReentryAction,
								rfInputStateDlg.ChannelUpEvent, rfInputStateDlg.ChannelDownEvent, volume, timeOnScreen, rfInputStateDlg.Overscan);

							playlistItemsToInsert.Add(rfInputPlaylistItem);
							playlistItemsToDelete.Clear();
							dragSourcePlaylist = null;
						}
						else
							return false;
						
					}
					
					else if (sourcePlaylistItem is StreamPlaylistItem && zone.ZoneType != "EnhancedAudio")
					{
						StreamPlaylistItem streamPlaylistItem = (StreamPlaylistItem)sourcePlaylistItem;

						// sanity check not allowed by API
						// if there's no Url (this is a sample playlistItem), request user choice
						if (streamPlaylistItem.Url.GetValue() == string.Empty)
						{
							StreamDlg streamDlg = new StreamDlg(true, (sourcePlaylistItem is MjpegPlaylistItem));
							streamDlg.Owner = parent;
							streamDlg.URL = string.Empty;

							if (sourcePlaylistItem is MjpegPlaylistItem)
							{
								streamDlg.StateName = BrightAuthorUtils.GetLocalizedString("MjpegStream");
								streamDlg.TimeOnScreen = UserPreferences.MjpegStreamTimeOnScreen;
								streamDlg.Rotation = UserPreferences.MjpegStreamRotation;
							}
							else if (sourcePlaylistItem is VideoStreamPlaylistItem)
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

							bool? result = streamDlg.ShowDialog();
							if (result == true)
							{
								string stateName = streamDlg.StateName;
								BSParameterValue url = new BSParameterValue();
								// SetValue returns an error message, and an empty string means the
								// URL was accepted. A rejected URL aborts the whole drop.
								string msg = url.SetValue(streamDlg.URL);
								if (msg != string.Empty)
								{
									System.Windows.MessageBox.Show(msg, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
									return false;
								}
								string timeOnScreen = streamDlg.TimeOnScreen;
								string rotation = streamDlg.Rotation;

								if (sourcePlaylistItem is MjpegPlaylistItem)
								{
									streamPlaylistItem = new MjpegPlaylistItem(stateName, url, timeOnScreen, rotation);
									// The confirmed values become the new defaults for the next
									// stream dropped.
									UserPreferences.MjpegStreamTimeOnScreen = timeOnScreen;
									UserPreferences.MjpegStreamRotation = rotation;
								}
								else if (sourcePlaylistItem is VideoStreamPlaylistItem)
								{
									streamPlaylistItem = new VideoStreamPlaylistItem(stateName, url, timeOnScreen);
									UserPreferences.VideoStreamTimeOnScreen = timeOnScreen;
								}
								else
								{
									streamPlaylistItem = new AudioStreamPlaylistItem(stateName, url, timeOnScreen);
									UserPreferences.VideoStreamTimeOnScreen = timeOnScreen;
								}
					 			playlistItemsToInsert.Add(streamPlaylistItem);
								playlistItemsToDelete.Clear();
								dragSourcePlaylist = null;
							}
							else
							{
								return false;
							}
						}
					} 
					else if (sourcePlaylistItem is SignChannelPlaylistItem)
					{
						SignChannelPlaylistItem signChannelPlaylistItem = new SignChannelPlaylistItem();			
						playlistItemsToInsert.Add(signChannelPlaylistItem);
						playlistItemsToDelete.Clear();
						dragSourcePlaylist = null;
					}
					else if (sourcePlaylistItem is LocalizedPlaylistItem && zone.ZoneType != "EnhancedAudio")
					{
						// The drop is rejected when parent.SignInToBNM returns false, before the
						// dialog opens. The item is added only when the dialog is confirmed.
						if (!parent.SignInToBNM())
							return false;
						
						LocalizedPlaylistDlg localizedPlaylistDlg = new LocalizedPlaylistDlg(false, string.Empty, null, null, zone.ZoneType);
						localizedPlaylistDlg.Owner = parent;

						bool? result = localizedPlaylistDlg.ShowDialog();
						if (result == true)
						{							
							LocalizedPlaylistItem localizedPlaylistItem = new LocalizedPlaylistItem(localizedPlaylistDlg.PlaylistName);
							localizedPlaylistItem.DefaultPlaylistDataFeedName = localizedPlaylistDlg.DefaultPlaylistDataFeedName;
							localizedPlaylistItem.DevicePlaylists = localizedPlaylistDlg.DevicePlaylists;

				 			playlistItemsToInsert.Add(localizedPlaylistItem);
							playlistItemsToDelete.Clear();
							dragSourcePlaylist = null;
						}
					}
				}
																
				// Nothing is changed, and no undo snapshot is taken, when every item was rejected
				// or skipped.
				if (playlistItemsToInsert.Count > 0)
				{							
					// The snapshot is taken before insertion and removal, so one undo reverts both
					// together.
					UndoMgr.SnapshotForUndo();
							
					// Insertion runs before removal, so indexOfItemUnderMouseToDrop still refers
					// to positions in the list that contains the original items.
					destinationPlaylist.InsertPlaylistItems(playlistItemsToInsert, indexOfItemUnderMouseToDrop);
		
					// Remove playlistItemsToDelete but not if dropped from explorer
					if (e.Effects == DragDropEffects.Move &&
						playlistItemsToDelete != null && dragSourcePlaylist != null)
					{
						dragSourcePlaylist.RemovePlaylistItems(playlistItemsToDelete);
					}
				}
					
				
				// Both highlights are cleared after a drop, including a drop that inserted
				// nothing.
				EraseInsertionRectangle(ref lastInsertionRectangle);
				EraseInsertionRectangle(ref lastInsertionRectanglePost);
				
				return true;
			}
			return false;
		}


		/// <summary>
		/// DragLeave also fires when the pointer crosses between child elements inside the list
		/// box. Highlights are erased only when the pointer is truly outside the list box bounds.
		/// </summary>
		public static void DragLeave(object sender, ref Rectangle lastInsertionRectangle, ref Rectangle lastInsertionRectanglePost)
		{
			ListBox listBox = (ListBox)sender;
						
			// need to do further check on coordinates. DragLeave comes from children elements.
			Point ptRelativeToTarget = BrightAuthorUtils.CorrectGetPosition(listBox);
	
			if (ptRelativeToTarget.X < 0 || ptRelativeToTarget.Y < 0 ||	
				ptRelativeToTarget.X > listBox.ActualWidth ||
				ptRelativeToTarget.Y > listBox.ActualHeight)
			{
				EraseInsertionRectangle(ref lastInsertionRectangle);
				EraseInsertionRectangle(ref lastInsertionRectanglePost);
			}
		}

		public static void LostFocus(object sender, Panel panel)
		{
			ListBox listBox = (ListBox)sender;

			// The selection is kept only when focus is lost while the panel is visible, the left
			// button is held, and the pointer is inside the list box. A drag started from this
			// list therefore keeps its selection. In every other case the selection is cleared.
			if (panel.IsVisible == true && Mouse.LeftButton == MouseButtonState.Pressed)
			{
				Point ptRelativeToTarget = BrightAuthorUtils.CorrectGetPosition(listBox);
		
				if (ptRelativeToTarget.X >= 0 && ptRelativeToTarget.Y >= 0 &&	
					ptRelativeToTarget.X < listBox.ActualWidth &&
					ptRelativeToTarget.Y < listBox.ActualHeight)
				{
					return;
				}
			}
			
			listBox.UnselectAll();
		}

    }
}
