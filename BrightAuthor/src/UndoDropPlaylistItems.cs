/*
 * Undo record for a drag-and-drop of playlist items between two collections. The constructor
 * snapshots both the drop-target and drag-source collections, so it must be built before the drop
 * changes them. UndoCommand passes the live collections and both snapshots to the callback, which
 * restores them.
 */
using System.Collections.ObjectModel;

namespace BrightAuthor
{
    class UndoDropPlaylistItems : UndoableCommand
    {
        public delegate void ExecuteUndoDropPlaylistItems(ObservableCollection<PlaylistItem> dropPlaylistItemsExisting, ObservableCollection<PlaylistItem> dragPlaylistItemsExisting, ObservableCollection<PlaylistItem> dropPlaylistItemsSaved, ObservableCollection<PlaylistItem> dragPlaylistItemsSaved);
        private ExecuteUndoDropPlaylistItems _executeUndoDropPlaylistItems = null;
        private ObservableCollection<PlaylistItem> _dropPlaylistItemsExisting = null;
        /// <summary>
        /// Either collection may be null, for example when only one side exists; the null is passed
        /// to the callback unchanged.
        /// </summary>
        private ObservableCollection<PlaylistItem> _dragPlaylistItemsExisting = null;

        private ObservableCollection<PlaylistItem> _dropPlaylistItemsSaved = new ObservableCollection<PlaylistItem>();
        private ObservableCollection<PlaylistItem> _dragPlaylistItemsSaved = new ObservableCollection<PlaylistItem>();
        
        public UndoDropPlaylistItems(ExecuteUndoDropPlaylistItems executeUndoDropPlaylistItems, ObservableCollection<PlaylistItem> dropPlaylistItemsExisting, ObservableCollection<PlaylistItem> dragPlaylistItemsExisting)
        {
            _executeUndoDropPlaylistItems = executeUndoDropPlaylistItems;
            _dropPlaylistItemsExisting = dropPlaylistItemsExisting;
            _dragPlaylistItemsExisting = dragPlaylistItemsExisting;

            // A null collection leaves its snapshot empty rather than null, so the callback always
            // receives two non-null snapshots.
            if (dropPlaylistItemsExisting != null)
            {
                foreach (PlaylistItem playlistItem in dropPlaylistItemsExisting)
                {
                    // Only references are copied; the items are shared with the live collections.
                    PlaylistItem playlistItemSave = playlistItem;
                    _dropPlaylistItemsSaved.Add(playlistItemSave);
                }
            }

            if (dragPlaylistItemsExisting != null)
            {
                foreach (PlaylistItem playlistItem in dragPlaylistItemsExisting)
                {
                    PlaylistItem playlistItemSave = playlistItem;
                    _dragPlaylistItemsSaved.Add(playlistItemSave);
                }
            }
        }

        public override void UndoCommand()
        {
            // Argument order is drop existing, drag existing, drop saved, drag saved, matching the
            // delegate's signature.
            _executeUndoDropPlaylistItems(_dropPlaylistItemsExisting, _dragPlaylistItemsExisting, _dropPlaylistItemsSaved, _dragPlaylistItemsSaved);
        }
    }
}
