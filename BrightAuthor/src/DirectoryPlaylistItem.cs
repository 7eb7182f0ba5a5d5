/*
 * Represents a folder in a playlist view, holding its path and name, which are read-only after
 * construction, with the name used as the item label. Icon and thumbnail are fixed folder
 * resources, and setting the icon or stretch mode is ignored.
 */
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;

namespace BrightAuthor
{
    public class DirectoryPlaylistItem : PlaylistItem
    {
		private string _directoryPath;
		private string _directoryName;

        private Image _thumbnailImage = null;
        private Image _iconImage = null;

		public string DirectoryPath { get {return _directoryPath;}}
        public string DirectoryName { get { return _directoryName; } }


        public DirectoryPlaylistItem(string directoryPath, string directoryName)
        {
            _directoryPath = directoryPath;
            _directoryName = directoryName;

            this.ItemLabel = _directoryName;
            // FindResource throws on a missing key and nothing here catches it, so construction
            // fails in that case.
            _iconImage = (Image)Application.Current.FindResource("icon_mediaSmall_folder");
            _thumbnailImage = (Image)Application.Current.FindResource("icon_mediaLarge_folder");
        }

        public override System.Windows.Media.ImageSource Icon
        {
            get { return _iconImage.Source; }
			set {}

        }

        public override System.Windows.Media.ImageSource Thumbnail
        {
            get { return _thumbnailImage.Source; }
        }

        public override string ThumbnailStretchMode
        {
            // Always Uniform; assignments are ignored.
            get { return "Uniform"; }
            set { }
        }


    }
}
