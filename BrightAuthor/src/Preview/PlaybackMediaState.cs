using System;
using System.Windows.Threading;

namespace BrightAuthor.Preview
{
    /// <summary>
    /// A media state of a zone while the preview shows it: plays its item, and raises the
    /// state's timeout and the item's media end to the zone, which follows the transitions.
    /// </summary>
    public class PlaybackMediaState
    {
        private PlaybackZone _playbackZone;
        private PlaybackMediaPlaylistItem _playbackItem;
        private DispatcherTimer _timeoutTimer;

        public PlaybackMediaState(MediaState mediaState, PlaybackZone playbackZone)
        {
            _playbackZone = playbackZone;
            if (mediaState.MediaPlaylistItem != null)
                _playbackItem = mediaState.MediaPlaylistItem.GetPlaybackMediaPlaylistItem(playbackZone);
        }

        /// <summary>
        /// The timer starts before the item, so a state the launch itself leaves (on a zone
        /// message its item sends) stops it. An RSS ticker item times out itself, after its last
        /// title.
        /// </summary>
        public void Enter(string eventData, double timeoutSeconds)
        {
            PlaybackRSSPlaylistItem rssItem = _playbackItem as PlaybackRSSPlaylistItem;
            if (timeoutSeconds > 0 && (rssItem == null || !rssItem.TimesItself))
            {
                _timeoutTimer = new DispatcherTimer();
                _timeoutTimer.Interval = TimeSpan.FromSeconds(timeoutSeconds);
                _timeoutTimer.Tick += (s, e) => _playbackZone.HandleEvent("timeout", null);
                _timeoutTimer.Start();
            }

            if (_playbackItem != null)
                _playbackItem.LaunchPlayback(eventData);
        }

        public void Exit()
        {
            if (_timeoutTimer != null)
            {
                _timeoutTimer.Stop();
                _timeoutTimer = null;
            }
            if (_playbackItem != null)
                _playbackItem.ExitMediaState();
        }

        /// <summary>
        /// The item may consume the media end (a media list moving to its next file); otherwise
        /// the state leaves on it.
        /// </summary>
        public void HandleMediaEndEvent()
        {
            bool noTransitionHandler = !_playbackZone.StateMachine.HasTransition("mediaEnd");
            if (_playbackItem != null && _playbackItem.HandleMediaEndEvent(noTransitionHandler))
                return;
            _playbackZone.HandleEvent("mediaEnd", null);
        }

        public void HandleMediaFailedEvent()
        {
            HandleMediaEndEvent();
        }

        public void HandleSimpleUserEvent(string eventType, string eventData)
        {
            if (_playbackItem != null)
                _playbackItem.HandleSimpleUserEvent(eventType, eventData);
        }
    }
}
