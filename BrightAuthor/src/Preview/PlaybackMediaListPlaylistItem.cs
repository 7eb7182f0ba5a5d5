/*
 * Plays a media list in the preview. The constructor picks an Image, a MediaElement or no element
 * by media type, and LaunchPlayback puts that element on the zone canvas and shows the first file.
 * Each later step goes through DisplayNextFile, which shows the file at the current index and then
 * moves the next and previous indexes; a step comes from an image timer tick, a video end, or a
 * matching next or previous user event. PlayNextFile counts forward steps so the zone can be told
 * when a full pass ends, and ExitMediaState stops the timer and takes the element off the canvas.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace BrightAuthor.Preview
{
    class PlaybackMediaListPlaylistItem : PlaybackMediaPlaylistItem
    {
        private MediaListPlaylistItem _mediaListPlaylistItem;
        private Image _image;
        private MediaElement _mediaElement;
        /// <summary>
        /// The next and previous indexes are the files shown by the next forward and backward step;
        /// they start at the first and last file.
        /// </summary>
        private int _nextFileIndex;
        private int _prevFileIndex;
        /// <summary>
        /// Counts forward steps since the last launch; the file shown at launch is not counted.
        /// </summary>
        private int _filesPlayed;
        private DispatcherTimer _imageTimer;
        private Random _shufflePicker;

        public PlaybackMediaListPlaylistItem(MediaListPlaylistItem mediaListPlaylistItem, PlaybackZone playbackZone)
            : base(playbackZone)
        {
            _mediaListPlaylistItem = mediaListPlaylistItem;
            _nextFileIndex = 0;
            _prevFileIndex = _mediaListPlaylistItem.FilePlaylistItems.Count - 1;

            switch (_mediaListPlaylistItem.MediaType)
            {
                case "video":
                    // A video list gets an element only in a video zone; otherwise, as for audio,
                    // DisplayNextFile shows nothing and only moves indexes and sends zone
                    // messages.
                    if (_playbackZone is VideoPlaybackZone)
                        _mediaElement = (_playbackZone as VideoPlaybackZone).MediaElement;
                    break;
                case "image":
                    _image = _playbackZone.Image;
                    if (_mediaListPlaylistItem.AdvanceOnImageTimeout)
                    {
                        _imageTimer = new DispatcherTimer();
                        _imageTimer.Tick += _imageTimerTimeout;
                        // ImageTimeout is read as seconds, so 5 gives one tick every five seconds.
                        _imageTimer.Interval = TimeSpan.FromSeconds(Convert.ToDouble(_mediaListPlaylistItem.ImageTimeout));
                    }
                    break;
                case "audio":
                    break;
            }

            // if it's shuffled, we need a random number generator
            if (_mediaListPlaylistItem.Shuffle)
            {
                _shufflePicker = new Random();
            }
        }

        public override void LaunchPlayback(string eventData)
        {
            Trace.WriteLine("LaunchPlayback: " + _mediaListPlaylistItem.FileName);

            // always play first item in media list ?
            if (_mediaListPlaylistItem.PlayFromBeginning)
                _nextFileIndex = 0;
            _filesPlayed = 0;

            try
            {
                // First add the media to the matching zone's canvas
                if (_image != null)
                {
                    // The element is added on every launch, so ExitMediaState must remove it
                    // before the next launch; WPF rejects adding an element a panel already holds,
                    // and that exception would end in the catch below.
                    _playbackZone.ZoneCanvas.Children.Add(_image);
                }
                else if (_mediaElement != null)
                {
                    _playbackZone.ZoneCanvas.Children.Add(_mediaElement);
                }

                // Then set the media file and start playback
                DisplayNextFile(false);

                // If this is an image and we advance on timeout, start the timer (not for a list
                // with no files)
                if (_imageTimer != null && _mediaListPlaylistItem.FilePlaylistItems.Count > 0)
                {
                    _imageTimer.Start();
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception when executing LaunchPlayback: " + e.Message);
            }
        }

        private void _imageTimerTimeout(object sender, EventArgs e)
        {
            Trace.WriteLine("_imageTimerTimeout");
            PlayNextFile();
        }

        /// <summary>
        /// Each time as many files have played as the list holds, the list raises its media list
        /// end; when the state leaves on it, no further file is shown. A list with no files does
        /// not advance.
        /// </summary>
        private void PlayNextFile()
        {
            if (_mediaListPlaylistItem.FilePlaylistItems.Count == 0)
                return;
            // Example with three files: launch shows file 0, ticks one and two show files 1 and 2,
            // and the third tick makes the count 3, so mediaListEnd is raised. HandleEvent is
            // called only at such multiples; if it returns true the list stops, otherwise file 0
            // shows again.
            if (++_filesPlayed % _mediaListPlaylistItem.FilePlaylistItems.Count == 0 && _playbackZone.HandleEvent("mediaListEnd", null))
                return;
            DisplayNextFile(false);
        }


        public override bool HandleMediaEndEvent(bool noTransitionHandler)
        {
            // Only video lists advance on media end; returning false leaves the event unhandled
            // here.
            if (_mediaListPlaylistItem.MediaType == "video" && _mediaListPlaylistItem.AdvanceOnMediaEnd)
            {

                PlayNextFile();
                return true;
            }

            return false;
        }

        public override void HandleSimpleUserEvent(string eventType, string eventData)
        {
            BSEvent nextEvent = _mediaListPlaylistItem.NextNavigation;
            if (nextEvent is SimpleUserEvent)
            {
                SimpleUserEvent userEvent = nextEvent as SimpleUserEvent;
                // The event name must match exactly, while the parameter is compared ignoring
                // case; next is checked first, so an event matching both only steps forward.
                if (userEvent.UserEventName == eventType &&
                    string.Compare(userEvent.Parameter, eventData, true) == 0)
                {
                    DisplayNextFile(false);
                    return;
                }
            }

            BSEvent prevEvent = _mediaListPlaylistItem.PreviousNavigation;
            if (prevEvent is SimpleUserEvent)
            {
                SimpleUserEvent userEvent = prevEvent as SimpleUserEvent;
                if (userEvent.UserEventName == eventType &&
                    string.Compare(userEvent.Parameter, eventData, true) == 0)
                {
                    // Backward steps do not count toward the number of files played, so they never
                    // raise mediaListEnd.
                    DisplayNextFile(true);
                }
            }

        }

        /// <summary>
        /// Shows the file at the chosen index, then works out the following indexes; an empty list
        /// shows nothing.
        /// </summary>
        private bool DisplayNextFile(bool backward)
        {
            if (_mediaListPlaylistItem.FilePlaylistItems.Count == 0)
                return false;
            int displayIndex = backward ? _prevFileIndex : _nextFileIndex;
            FilePlaylistItem item = _mediaListPlaylistItem.FilePlaylistItems[displayIndex];
            if (item == null)
            {
                return false;
            }

            if (_mediaListPlaylistItem.SendZoneMessage)
                _playbackZone.PlaybackSign.EventMgr.SendZoneMessage(item.FileName);
            bool fileExists = File.Exists(item.FilePath);
            Uri fileUri = new Uri(item.FilePath);

            if (_image != null)
            {
                // A missing image file gives a null source, which is still passed to
                // PrepareImageForSizeAndMode.
                BitmapImage imageSource = fileExists ? new BitmapImage(fileUri) : null;
                _image.Source = _playbackZone.PrepareImageForSizeAndMode(imageSource);
            }
            else if (_mediaElement != null)
            {
                if (fileExists)
                {
                    _mediaElement.Source = fileUri;
                    _mediaElement.Play();
                }
                else
                {
                    // if we don't raise an event, we'll never move on.
                    Trace.WriteLine("Video file missing, raising MediaEnded event");
                    _mediaElement.RaiseEvent(new RoutedEventArgs(MediaElement.MediaEndedEvent));
                }
            }

            int count = _mediaListPlaylistItem.FilePlaylistItems.Count;
            // With one file, both indexes are already 0 and stay there; false only means the
            // indexes were not moved.
            if (count < 2)
            {
                return false;
            }

            if (_mediaListPlaylistItem.Shuffle)
            {
                // The loop ends once a pick differs from the shown index. Previous is set to the
                // same pick, so in shuffle mode a backward step also shows a random file.
                while (displayIndex == _nextFileIndex)
                {
                    _nextFileIndex = _shufflePicker.Next(_mediaListPlaylistItem.FilePlaylistItems.Count);
                }
                _prevFileIndex = _nextFileIndex;
            }
            else
            {
                // Example with three files: showing index 2 sets next to 3, which wraps to 0, and
                // previous to 1.
                _nextFileIndex = displayIndex + 1;
                _prevFileIndex = displayIndex - 1;

                if (_nextFileIndex >= _mediaListPlaylistItem.FilePlaylistItems.Count)
                    _nextFileIndex = 0;

                if (_prevFileIndex < 0)
                    _prevFileIndex = _mediaListPlaylistItem.FilePlaylistItems.Count - 1;
            }

            return true;
        }

        public override void ExitMediaState()
        {
            if (_image != null)
            {
                if (_imageTimer != null)
                    _imageTimer.Stop();
                _playbackZone.ZoneCanvas.Children.Remove(_image);
            }
            else if (_mediaElement != null)
            {
                _playbackZone.ZoneCanvas.Children.Remove(_mediaElement);
            }

        }

    }
}
