using System;
using System.Windows.Threading;

namespace BrightAuthor.Preview
{
    /// <summary>
    /// A media state of a zone while the preview shows it: plays its item and follows the state's
    /// transitions on the events the preview raises.
    /// </summary>
    public class PlaybackMediaState
    {
        private MediaState _mediaState;
        private PlaybackZone _playbackZone;
        private PlaybackMediaPlaylistItem _playbackItem;
        private DispatcherTimer _timeoutTimer;

        public PlaybackMediaState(MediaState mediaState, PlaybackZone playbackZone)
        {
            _mediaState = mediaState;
            _playbackZone = playbackZone;
            if (mediaState.MediaPlaylistItem != null)
                _playbackItem = mediaState.MediaPlaylistItem.GetPlaybackMediaPlaylistItem(playbackZone);
        }

        public MediaState MediaState
        {
            get { return _mediaState; }
        }

        public void Enter(string eventData)
        {
            if (_playbackItem != null)
                _playbackItem.LaunchPlayback(eventData);

            Transition timeout = FindTransition("timeout", null);
            double seconds;
            if (timeout != null && Double.TryParse(((SimpleUserEvent)timeout.BSEvent).Parameter, out seconds))
            {
                _timeoutTimer = new DispatcherTimer();
                _timeoutTimer.Interval = TimeSpan.FromSeconds(seconds);
                _timeoutTimer.Tick += (s, e) => HandleEvent("timeout", null);
                _timeoutTimer.Start();
            }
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

        public void HandleMediaEndEvent()
        {
            bool noTransitionHandler = FindTransition("mediaEnd", null) == null;
            if (_playbackItem != null && _playbackItem.HandleMediaEndEvent(noTransitionHandler))
                return;
            HandleEvent("mediaEnd", null);
        }

        public void HandleMediaFailedEvent()
        {
            HandleMediaEndEvent();
        }

        /// <summary>
        /// Gives the event to the item, then follows the first transition out that it matches.
        /// Returns true when a transition was taken.
        /// </summary>
        public bool HandleEvent(string eventType, string eventData)
        {
            if (_playbackItem != null)
                _playbackItem.HandleSimpleUserEvent(eventType, eventData);

            Transition transition = FindTransition(eventType, eventData);
            if (transition == null || transition.TargetMediaState == null)
                return false;

            _playbackZone.GoToState(transition.TargetMediaState, eventData);
            return true;
        }

        /// <summary>
        /// Follows the first touch transition whose region holds the point (sign pixels).
        /// </summary>
        public void HandleTouch(double x, double y)
        {
            foreach (Transition transition in _mediaState.TransitionsOut)
            {
                RectangularTouchUserEvent touch = transition.BSEvent as RectangularTouchUserEvent;
                if (touch != null && transition.TargetMediaState != null &&
                    x >= touch.X && x < touch.X + touch.Width && y >= touch.Y && y < touch.Y + touch.Height)
                {
                    _playbackZone.GoToState(transition.TargetMediaState, null);
                    return;
                }
            }
        }

        private Transition FindTransition(string eventType, string eventData)
        {
            foreach (Transition transition in _mediaState.TransitionsOut)
            {
                SimpleUserEvent userEvent = transition.BSEvent as SimpleUserEvent;
                if (userEvent == null || userEvent.UserEventName != eventType)
                    continue;
                if (eventData == null || String.IsNullOrEmpty(userEvent.Parameter) ||
                    String.Compare(userEvent.Parameter, eventData, true) == 0)
                    return transition;
            }
            return null;
        }
    }
}
