using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace BrightAuthor.Preview
{
    /// <summary>
    /// Shows an image item (or a background image) in the zone's image; how long it stays is the
    /// state's timeout.
    /// </summary>
    class PlaybackImagePlaylistItem : PlaybackMediaPlaylistItem
    {
        private FilePlaylistItem _imagePlaylistItem;
        private Image _image;

        public PlaybackImagePlaylistItem(FilePlaylistItem imagePlaylistItem, PlaybackZone playbackZone)
            : base(playbackZone)
        {
            _imagePlaylistItem = imagePlaylistItem;
            _image = _playbackZone.Image;
        }

        /// <summary>
        /// A missing file leaves the zone empty; errors are only traced.
        /// </summary>
        public override void LaunchPlayback(string eventData)
        {
            Trace.WriteLine("LaunchPlayback: " + _imagePlaylistItem.FileName);
            try
            {
                _playbackZone.ZoneCanvas.Children.Add(_image);
                string filePath = _imagePlaylistItem.FilePath;
                BitmapImage imageSource = File.Exists(filePath) ? new BitmapImage(new Uri(filePath)) : null;
                _image.Source = _playbackZone.PrepareImageForSizeAndMode(imageSource);
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception when executing LaunchPlayback: " + e.Message);
            }
        }

        public override void ExitMediaState()
        {
            _playbackZone.ZoneCanvas.Children.Remove(_image);
        }
    }
}
