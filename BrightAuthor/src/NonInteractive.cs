/*
 * Connects the main window's playlist ListBox (thumbnail view) and ListView (detail view) to the
 * non-interactive playlist of the current zone. SetPlaylist must run first: it stores the zone and
 * playlist and binds both views to the playlist's Items. Drag handlers share the two
 * insertion-rectangle fields and the drop index with PlaylistCommon, which updates them by ref
 * while dragging; the drop step then hands them to the ContentEditor. The selected view mode
 * decides which of the two views is visible, and the edit commands read the selection from
 * whichever one is showing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Shapes;

namespace BrightAuthor
{
    public class NonInteractive
    {
        /// <summary>
        /// Taken from Window1.GetInstance() in the constructor; every view, hint and resource
        /// lookup goes through it.
        /// </summary>
        private Window1 _mainWindow;
        private ContentEditor _contentEditor;
        private Zone _currentZone;
        private ZonePlaylist _currentPlaylist;
        /// <summary>
        /// Insertion markers shown while dragging over the list; passed by ref to PlaylistCommon
        /// and ContentEditor so those calls can replace or clear them.
        /// </summary>
        private System.Windows.Shapes.Rectangle _lastInsertionRectangle;
        private System.Windows.Shapes.Rectangle _lastInsertionRectanglePost;
        private ObservableCollection<PlaylistItem> _playlistItemsToDelete = new ObservableCollection<PlaylistItem>();
        public ObservableCollection<PlaylistItem> PlaylistItemsToDelete
        {
            get { return _playlistItemsToDelete; }
        }

        /// <summary>
        /// Target index for a drop, kept at -1 until PlaylistCommon.DragOver sets it by ref;
        /// ZoneItems_Drop passes the last value on.
        /// </summary>
        private int indexOfItemUnderMouseToDrop = -1;
        /// <summary>
        /// "Thumbs" shows the ListBox and allows the drag hint; any other value shows the ListView.
        /// </summary>
        private string _selectedViewMode = "Thumbs";

        public NonInteractive(ContentEditor contentEditor)
        {
            _mainWindow = Window1.GetInstance();
            _contentEditor = contentEditor;

        }

        /// <summary>
        /// Both views get the same Items collection, so edits through either view show up in both,
        /// and each view's Tag holds the playlist itself.
        /// </summary>
        public void SetPlaylist(Zone zone, ZonePlaylist newPlaylist)
        {
            _currentZone = zone;
            _currentPlaylist = newPlaylist;
            _mainWindow.lbPlaylistItems.ItemsSource = newPlaylist.Items;
            _mainWindow.lvPlaylistItems.ItemsSource = newPlaylist.Items;
            _mainWindow.lbPlaylistItems.Tag = newPlaylist;
            _mainWindow.lvPlaylistItems.Tag = newPlaylist;
            UpdateDisplayedPlaylistViewMode();
        }

        /// <summary>
        /// Only ListBox senders are handled; in WPF a ListView derives from ListBox, so both views
        /// pass this check.
        /// </summary>
        public void ZoneItems_DragOver(object sender, DragEventArgs e)
        {
            if (sender is ListBox)
            {
                PlaylistCommon.DragOver(sender as ListBox, _currentPlaylist, ref _lastInsertionRectangle, ref _lastInsertionRectanglePost, ref indexOfItemUnderMouseToDrop, e, _contentEditor.CurrentZone.ZoneType);
            }
        }

        public void ZoneItems_DragLeave(object sender, DragEventArgs e)
        {
            PlaylistCommon.DragLeave(sender, ref _lastInsertionRectangle, ref _lastInsertionRectanglePost);
        }

        public void ZoneItems_Drop(object sender, DragEventArgs e)
        {
            ListBox lb = (ListBox)sender;

            ExecuteZoneItems_Drop(lb, e);
        }

        /// <summary>
        /// A true result from the ContentEditor hides the drag hint. Exceptions are traced and
        /// asserted here instead of escaping the drag-and-drop event.
        /// </summary>
        private void ExecuteZoneItems_Drop(ListBox lb, DragEventArgs e)
        {
            try
            {
                if (_contentEditor.ZoneItems_Drop(
                    ref _lastInsertionRectangle,
                    ref _lastInsertionRectanglePost,
                    _playlistItemsToDelete,
                    indexOfItemUnderMouseToDrop,
                    e))
                {
                    EraseHint();
                }
            }
            catch (Exception exception)
            {
                System.Diagnostics.Trace.WriteLine("Exception in ExecuteZoneItems_Drop");
                App.myTraceListener.Assert(false, exception.ToString());
            }
        }

        /// <summary>
        /// Setting e.Handled on this preview event keeps the ListBox from running its own click
        /// handling. A plain click (no Ctrl or Shift) on an item that is already selected is
        /// swallowed, so the current selection, which may hold several items, stays as it is, and a
        /// second click of a double click opens the editor. A click on empty space clears the
        /// selection. Any other click reaches the ListBox unchanged.
        /// </summary>
        public void ZoneItems_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            _mainWindow.lb_PreviewMouseDown(sender, e);

            _mainWindow.GetDragBoxFromMousePosition();

            bool shouldHandleMouse = false;

            ListBox lb = (ListBox)sender;

            ListBoxItem lbItem = (ListBoxItem)PlaylistCommon.GetObjectDataFromPoint(lb, e.GetPosition(lb));
            if (lbItem != null)
            {
                if ((((Keyboard.Modifiers & ModifierKeys.Control) != ModifierKeys.Control)
                    && ((Keyboard.Modifiers & ModifierKeys.Shift) != ModifierKeys.Shift))
                    && (lbItem.IsSelected))
                {
                    shouldHandleMouse = true;

                    if (e.ClickCount == 2)
                        ExecuteZoneItems_DoubleClick(sender, e);
                }
            }
            else
            {
                lb.UnselectAll();
                shouldHandleMouse = true;
            }

            e.Handled = shouldHandleMouse;
        }

        /// <summary>
        /// On a delete key, every selected item is copied into a new local collection, so removing
        /// items does not change the SelectedItems list while it is being read.
        /// </summary>
        public void ZoneItems_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            ListBox lb = (ListBox)sender;

            if (BrightAuthorUtils.IsDeleteKey(e.Key))
            {
                ObservableCollection<PlaylistItem> _playlistItemsToDelete = new ObservableCollection<PlaylistItem>();
                foreach (object item in lb.SelectedItems)
                    _playlistItemsToDelete.Add((PlaylistItem)item);

                // The undo snapshot is taken before the removal, so undoing restores the removed
                // items.
                UndoMgr.SnapshotForUndo();
                _currentPlaylist.RemovePlaylistItems(_playlistItemsToDelete);
                e.Handled = true;
            }
        }

		public void ZoneItems_DoubleClick(object sender, MouseButtonEventArgs e)
		{
            ExecuteZoneItems_DoubleClick(sender, e);
		}

        /// <summary>
        /// With exactly one selected item, the item under the mouse edits itself. With several,
        /// they are edited together only if CanExecuteEditPlaylistItems allows it; otherwise a
        /// warning explains why.
        /// </summary>
        private void ExecuteZoneItems_DoubleClick(object sender, MouseButtonEventArgs e)
        {
            ListBox lb = (ListBox)sender;

            ListBoxItem lbItem = (ListBoxItem)PlaylistCommon.GetObjectDataFromPoint(lb, e.GetPosition(lb));
            if (lbItem != null)
            {
                if (lb.SelectedItems.Count == 1)
                {
                    PlaylistItem playlistItem = (PlaylistItem)lbItem.Content;
                    playlistItem.EditItem(_currentZone);
                }
                else
                {
                    if (CanExecuteEditPlaylistItems())
                        ExecuteEditPlaylistItemCommand();
                    else
                        MessageBox.Show(BrightAuthorUtils.GetLocalizedString("EditMultipleItems"),
                                        BrightAuthorUtils.GetLocalizedString("MultipleEditError"),
                                        MessageBoxButton.OK, MessageBoxImage.Warning);
                }
            }
        }

        /// <summary>
        /// Repaints the marker with the fixed opaque fill and drops the reference, so the next drag
        /// starts with no marker. A null field makes this a no-op.
        /// </summary>
        private void EraseInsertionRectangle()
        {
            if (_lastInsertionRectangle != null)
            {
                _lastInsertionRectangle.Fill = new SolidColorBrush(Color.FromArgb(255, 243, 243, 243));
                _lastInsertionRectangle = null;
            }
        }

        private void EraseInsertionRectanglePost()
        {
            if (_lastInsertionRectanglePost != null)
            {
                _lastInsertionRectanglePost.Fill = new SolidColorBrush(Color.FromArgb(255, 243, 243, 243));
                _lastInsertionRectanglePost = null;
            }
        }

        /// <summary>
        /// Depth-first search of the visual tree. The node itself is checked first, then each child
        /// in order, recursing into each child before moving to the next. Returns the first
        /// Rectangle whose Name matches, or null if there is none.
        /// </summary>
        private Rectangle FindInsertionRectangle(DependencyObject depObject, string rectName)
        {
            if (depObject is Rectangle)
            {
                Rectangle rect = (Rectangle)depObject;
                if (rect.Name == rectName)
                    return rect;
            }

            int childrenCount = VisualTreeHelper.GetChildrenCount(depObject);
            if (childrenCount == 0)
                return null;

            for (int i = 0; i < childrenCount; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(depObject, i);

                if (child is Rectangle)
                {
                    Rectangle rect = (Rectangle)child;
                    if (rect.Name == rectName)
                        return rect;
                }

                Rectangle childReturned = FindInsertionRectangle(child, rectName);
                if (childReturned != null)
                {
                    return childReturned;
                }
            }
            return null;
        }

        /// <summary>
        /// The hint only appears in thumbnail mode; in detail mode it stays hidden.
        /// </summary>
        public void DisplayHint()
        {
            if (_mainWindow != null && _selectedViewMode == "Thumbs")
            {
                _mainWindow.dragMediaHint.Visibility = Visibility.Visible;
                _mainWindow.dragMediaHintLabel.Visibility = Visibility.Visible;
            }
        }

        public void EraseHint()
        {
            _mainWindow.dragMediaHint.Visibility = Visibility.Hidden;
            _mainWindow.dragMediaHintLabel.Visibility = Visibility.Hidden;
        }

        public void PlaylistExpander_Collapsed(object sender, System.Windows.RoutedEventArgs e)
        {
            EraseHint();
        }

        /// <summary>
        /// A drop on the hint label is handled as a drop on the thumbnail ListBox.
        /// </summary>
        public void dragMediaHintLabel_Drop(object sender, DragEventArgs e)
        {
            ExecuteZoneItems_Drop(_mainWindow.lbPlaylistItems, e);
        }

        /// <summary>
        /// The new mode is stored in any case, but the views are only redrawn for a non-interactive
        /// playlist (see UpdateDisplayedPlaylistsViewMode).
        /// </summary>
        public void UpdateSelectedViewMode(string selectedViewMode)
        {
            _selectedViewMode = selectedViewMode;
            UpdateDisplayedPlaylistsViewMode();
        }

        /// <summary>
        /// In detail mode the GridView resource and its localized headers are chosen by the current
        /// zone's type, and the headers are reset each time. For example, a "Clock" zone gets
        /// ClockGridView with Name and Type headers. Any type other than Ticker, Clock or
        /// BackgroundImage gets PlaylistsGridView, which needs at least five columns. The hint is
        /// hidden after every switch.
        /// </summary>
        public void UpdateDisplayedPlaylistViewMode()
        {
            ListBox lb = _mainWindow.lbPlaylistItems;
            ListView lv = _mainWindow.lvPlaylistItems;
            if (_selectedViewMode == "Thumbs")
            {
                lb.Visibility = System.Windows.Visibility.Visible;
                lv.Visibility = System.Windows.Visibility.Hidden;
            }
            else
            {
                lb.Visibility = System.Windows.Visibility.Hidden;

                // set list view style based on zone type
                String styleName = "";
                Zone currentZone = _contentEditor.CurrentZone;
                GridView gv = null;
                if (currentZone.ZoneType == "Ticker")
                {
                    styleName = "TickerGridView";
                    gv = (GridView)_mainWindow.FindResource(styleName);
                    gv.Columns[0].Header = BrightAuthorUtils.GetLocalizedString("Name");
                    gv.Columns[1].Header = BrightAuthorUtils.GetLocalizedString("Location");

                } else if (currentZone.ZoneType == "Clock") {
                    styleName = "ClockGridView";
                    gv = (GridView)_mainWindow.FindResource(styleName);
                    gv.Columns[0].Header = BrightAuthorUtils.GetLocalizedString("Name");
                    gv.Columns[1].Header = BrightAuthorUtils.GetLocalizedString("Type");
                } else if (currentZone.ZoneType == "BackgroundImage") {
                    styleName = "BackgroundImageGridView";
                    gv = (GridView)_mainWindow.FindResource(styleName);
                    gv.Columns[0].Header = BrightAuthorUtils.GetLocalizedString("Name");
                    gv.Columns[1].Header = BrightAuthorUtils.GetLocalizedString("Location");
                } else 
                {
                    styleName = "PlaylistsGridView";
                    gv = (GridView)_mainWindow.FindResource(styleName);
                    gv.Columns[0].Header = BrightAuthorUtils.GetLocalizedString("Name");
                    gv.Columns[1].Header = BrightAuthorUtils.GetLocalizedString("Duration");
                    gv.Columns[2].Header = BrightAuthorUtils.GetLocalizedString("Transition");
                    gv.Columns[3].Header = BrightAuthorUtils.GetLocalizedString("Volume");
                    gv.Columns[4].Header = BrightAuthorUtils.GetLocalizedString("Parameters");
                }

                lv.View = gv;
                lv.Visibility = System.Windows.Visibility.Visible;
            }

            EraseHint();
        }

        public void UpdateDisplayedPlaylistsViewMode()
        {
            // With no playlist set yet, or with an interactive one, nothing is redrawn.
            if (_currentPlaylist != null)
            {
                if (!_currentPlaylist.IsInteractive)
                {
                    UpdateDisplayedPlaylistViewMode();
                }
            }
        }

        public bool EditPlaylistItemCommand_CanExecute()
        {
            return CanExecuteEditPlaylistItems();
        }

        /// <summary>
        /// Reads the selection of whichever view is visible, trying the ListBox first. If there is
        /// no Sign or current zone, the count stays 0, so the result is false. An empty selection
        /// is always false. For example, two selected items of the same editable type give true,
        /// while two items of different types give false.
        /// </summary>
        private bool CanExecuteEditPlaylistItems()
        {
            bool canExecute = true;
            Type objectType = null;
            int numberOfItemsSelected = 0;

            if (_mainWindow.Sign != null && _contentEditor.CurrentZone != null)
            {
                ListBox lb = _mainWindow.lbPlaylistItems;
                ListView lv = _mainWindow.lvPlaylistItems;
                if (lb != null && lb.Visibility == Visibility.Visible)
                {
                    if (!CanExecuteEditPlaylistItem(ref objectType, lb.SelectedItems, ref numberOfItemsSelected))
                        canExecute = false;
                }
                else if (lv != null && lv.Visibility == Visibility.Visible)
                {
                    if (!CanExecuteEditPlaylistItem(ref objectType, lv.SelectedItems, ref numberOfItemsSelected))
                        canExecute = false;
                }
            }

            if (numberOfItemsSelected == 0)
                canExecute = false;

            return canExecute;
        }


        /// <summary>
        /// Sets the count from the list before looping, so the caller sees it even when the check
        /// fails early. objectType carries the first item's type, so each later item must have
        /// exactly that runtime type. Any of the listed type names blocks editing even for a single
        /// item. HTML5PlaylistItem is allowed only when it is the only item selected.
        /// </summary>
        private bool CanExecuteEditPlaylistItem(ref Type objectType, IList selectedItems, ref int numberOfItemsSelected)
        {
            numberOfItemsSelected = selectedItems.Count;
            foreach (object oneItem in selectedItems)
            {
                if (objectType != null)
                {
                    if (oneItem.GetType() != objectType)
                        return false;
                }

                string typeName = oneItem.GetType().Name;
                if (typeName == "ClockPlaylistItem" || typeName == "TwitterPlaylistItem" || 
                    typeName == "UserVariablePlaylistItem" || typeName == "RSSDataFeedPlaylistItem" ||
                    typeName == "TextPlaylistItem" || typeName == "TemplatePlaylistItem" || typeName == "BackgroundImagePlaylistItem")
                {
                    return false;
                }
                if (typeName == "HTML5PlaylistItem" && selectedItems.Count > 1)
                    return false;

                objectType = oneItem.GetType();
            }

            return true;
        }
		
		public void EditPlaylistItemCommand_Executed()
		{
            ExecuteEditPlaylistItemCommand();
		}

        /// <summary>
        /// Takes the selection from the visible view. The whole list goes to the first item's
        /// EditItems, which receives the current zone and every selected item. With nothing
        /// selected, nothing happens.
        /// </summary>
        private void ExecuteEditPlaylistItemCommand()
        {
            IList playlistItemsToEdit = null;
            List<PlaylistItem> playlistCollection = new List<PlaylistItem>();

            ListBox lb = _mainWindow.lbPlaylistItems;
            ListView lv = _mainWindow.lvPlaylistItems;
            if (lb.Visibility == Visibility.Visible)
            {
                playlistItemsToEdit = lb.SelectedItems;
            }
            else if (lv.Visibility == Visibility.Visible)
            {
                playlistItemsToEdit = lv.SelectedItems;
            }

            foreach (object obj in playlistItemsToEdit)
                playlistCollection.Add((PlaylistItem)obj);

            if (playlistCollection.Count > 0)
                playlistCollection[0].EditItems(_currentZone, playlistCollection);
        }
    }
}
