/*
 * Undo record for a deletion of playlist items. The constructor snapshots the collection's
 * contents, so it must be built before any items are removed; UndoCommand hands the live
 * collection and that snapshot to the callback, which does the restoring.
 */
using System.Collections.ObjectModel;

namespace BrightAuthor
{
    class UndoDeletePlaylistItems : UndoableCommand
    {
        public delegate void ExecuteUndoDeletePlaylistItems(ObservableCollection<PlaylistItem> existingPlaylistItems, ObservableCollection<PlaylistItem> savedPlaylistItems);
        private ExecuteUndoDeletePlaylistItems _executeUndoDeletePlaylistItems = null;
        private ObservableCollection<PlaylistItem> _existingPlaylistItems = null;
        /// <summary>
        /// Filled once by the constructor and never changed afterward, so repeated undos pass the
        /// same snapshot.
        /// </summary>
        private ObservableCollection<PlaylistItem> _savedPlaylistItems = new ObservableCollection<PlaylistItem>();

        public UndoDeletePlaylistItems(ExecuteUndoDeletePlaylistItems executeUndoDeletePlaylistItems, ObservableCollection<PlaylistItem> playlistItemsExisting)
        {
            _executeUndoDeletePlaylistItems = executeUndoDeletePlaylistItems;
            _existingPlaylistItems = playlistItemsExisting;

            foreach (PlaylistItem playlistItem in _existingPlaylistItems)
            {
                // Only the item references are copied; the PlaylistItem objects are shared, so
                // later edits to an item's properties are not reverted by this snapshot.
                PlaylistItem playlistItemSave = playlistItem;
                _savedPlaylistItems.Add(playlistItemSave);
            }
        }

        public override void UndoCommand()
        {
            _executeUndoDeletePlaylistItems(_existingPlaylistItems, _savedPlaylistItems);
        }
    }
}
