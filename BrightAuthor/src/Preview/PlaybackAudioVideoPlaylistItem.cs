using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Controls;
using System.Windows.Threading;

namespace BrightAuthor.Preview
{
    /// <summary>
    /// Plays a video or audio file item in the video zone's media element, or in an element of its
    /// own in a zone without one (audio zones); its media end leaves the state.
    /// </summary>
    class PlaybackAudioVideoPlaylistItem : PlaybackMediaPlaylistItem
    {
        private FilePlaylistItem _filePlaylistItem;
        private MediaElement _mediaElement;
        private bool _playing;

        public PlaybackAudioVideoPlaylistItem(FilePlaylistItem filePlaylistItem, PlaybackZone playbackZone)
            : base(playbackZone)
        {
            _filePlaylistItem = filePlaylistItem;
            if (_playbackZone is VideoPlaybackZone)
                _mediaElement = (_playbackZone as VideoPlaybackZone).MediaElement;
            else
            {
                _mediaElement = new MediaElement();
                _mediaElement.LoadedBehavior = System.Windows.Controls.MediaState.Manual;
                _mediaElement.MediaEnded += (s, e) => EndMedia();
                _mediaElement.MediaFailed += (s, e) => EndMedia();
            }
        }

        /// <summary>
        /// A missing file ends at once, after the launch, so the playlist moves on.
        /// </summary>
        public override void LaunchPlayback(string eventData)
        {
            Trace.WriteLine("LaunchPlayback: " + _filePlaylistItem.FileName);
            if (_mediaElement == null)
                return;
            _playing = true;
            try
            {
                _playbackZone.ZoneCanvas.Children.Add(_mediaElement);
                if (File.Exists(_filePlaylistItem.FilePath))
                {
                    _mediaElement.Source = new Uri(_filePlaylistItem.FilePath);
                    _mediaElement.Play();
                }
                else
                    _mediaElement.Dispatcher.BeginInvoke(DispatcherPriority.Background, (Action)EndMedia);
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception when executing LaunchPlayback: " + e.Message);
            }
        }

        /// <summary>
        /// Only while the item plays: a late end must not end the state that follows.
        /// </summary>
        private void EndMedia()
        {
            if (_playing)
                _playbackZone.ActivePlaybackMediaState.HandleMediaEndEvent();
        }

        /// <summary>
        /// With no transition on its end the media plays again.
        /// </summary>
        public override bool HandleMediaEndEvent(bool noTransitionHandler)
        {
            if (!noTransitionHandler || !_playing)
                return false;
            _mediaElement.Position = TimeSpan.Zero;
            _mediaElement.Play();
            return true;
        }

        public override void ExitMediaState()
        {
            _playing = false;
            if (_mediaElement == null)
                return;
            _mediaElement.Stop();
            _playbackZone.ZoneCanvas.Children.Remove(_mediaElement);
        }
    }
}
