using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace BrightAuthor
{
    /// <summary>
    /// A named, ordered list of playlist items.
    /// </summary>
    public partial class Playlist : INotifyPropertyChanged
    {
        protected string _name;
        protected ObservableCollection<PlaylistItem> _items = new ObservableCollection<PlaylistItem>();

        public event PropertyChangedEventHandler PropertyChanged;

        public Playlist(string name)
        {
            _name = name;
        }

        public string Name
        {
            get { return _name; }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public virtual ObservableCollection<PlaylistItem> Items
        {
            get { return _items; }
            set { _items = value; }
        }

        public void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null)
            {
                handler(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        public void AddPlaylistItem(PlaylistItem playlistItem)
        {
            Items.Add(playlistItem);
        }

        /// <summary>
        /// Inserts the items in order before the item at index; an index outside the list
        /// appends them.
        /// </summary>
        public void InsertPlaylistItems(IEnumerable<PlaylistItem> playlistItems, int index)
        {
            if (index < 0 || index > Items.Count)
                index = Items.Count;

            foreach (PlaylistItem playlistItem in new List<PlaylistItem>(playlistItems))
            {
                Items.Insert(index++, playlistItem);
            }
        }

        public virtual bool IsEmpty()
        {
            return Items.Count == 0;
        }

        public void RemovePlaylistItems(IEnumerable<PlaylistItem> playlistItems)
        {
            foreach (PlaylistItem playlistItem in new List<PlaylistItem>(playlistItems))
            {
                Items.Remove(playlistItem);
            }
        }

        /// <summary>
        /// Same type, name and items in the same order.
        /// </summary>
        public virtual bool IsEqual(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;

            Playlist playlist = (Playlist)obj;
            if (playlist.Name != Name || playlist.Items.Count != Items.Count)
                return false;

            for (int i = 0; i < Items.Count; i++)
            {
                if (!Items[i].IsEqual(playlist.Items[i]))
                    return false;
            }

            return true;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Adds the image files that the items show, by path.
        /// </summary>
        public virtual void GetImageFiles(Dictionary<string, object> imageFiles)
        {
            foreach (PlaylistItem playlistItem in Items)
            {
                playlistItem.GetImageFiles(imageFiles);
            }
        }

        public virtual void RegenerateThumbs()
        {
            foreach (PlaylistItem playlistItem in Items)
            {
                playlistItem.CreateThumbnail();
            }
        }
    }
}
