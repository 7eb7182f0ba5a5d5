/*
 * Wraps a Content item with data for display: a name, a label, usage and tag flags, the names of
 * sync lists and dynamic playlists that use it, a thumbnail stretch mode and a thumbnail image.
 * Only Thumbnail raises PropertyChanged, so a thumbnail assigned after binding appears in views,
 * while changes to the other properties are not announced.
 */
using BrightAuthor.CalveTor;
using System.ComponentModel;
using System.Windows.Media;

namespace BrightAuthor
{
    public class BSNAPIContentData: INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for Thumbnail; the setter assigns it before raising the event, so handlers
        /// read the new image.
        /// </summary>
        private ImageSource _thumbnail;
        public string Name
        {
            get; set;
        }
        public string ItemLabel
        {
            get;set;
        }
        public bool FileUsed
        {
            get;set;
        }
        public bool TagPresent
        {
            get;set;
        }
        public string[] SyncListsUsingContentField
        {
            get;set;
        }
        public string[] DynamicPlaylistsUsingContentField
        {
            get;set;
        }
        public Content Content 
        {
            get; set;
        }

        public string ThumbnailStretchMode
        {
            get;set;
        }

        public ImageSource Thumbnail
        {
            get
            {
                return _thumbnail;
            }
            set
            {
                _thumbnail = value;
                OnPropertyChanged("Thumbnail");
            }
        }
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
