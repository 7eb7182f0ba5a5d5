using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;

namespace BrightAuthor.Preview
{
    /// <summary>
    /// A zone of the sign while the preview plays it: its own canvas inside the preview canvas,
    /// scaled down by the scale factor, and the media state it is in.
    /// </summary>
    public class PlaybackZone
    {
        protected Zone _zone;
        protected PlaybackSign _playbackSign;
        protected double _scaleFactor;
        protected Canvas _zoneCanvas;
        protected Image _image;
        protected PlaybackMediaState _activePlaybackMediaState;
        private PlaybackStateMachine _stateMachine;
        // Each state keeps its playing item, which may go on where it stopped when the state is
        // entered again (a media list's next file).
        private Dictionary<MediaState, PlaybackMediaState> _playbackMediaStates = new Dictionary<MediaState, PlaybackMediaState>();

        public PlaybackZone(Zone zone, Canvas parentCanvas, PlaybackSign sign, double scaleFactor)
        {
            _zone = zone;
            _playbackSign = sign;
            _scaleFactor = scaleFactor;

            _zoneCanvas = new Canvas();
            _zoneCanvas.Width = zone.Width / scaleFactor;
            _zoneCanvas.Height = zone.Height / scaleFactor;
            _zoneCanvas.MaxWidth = _zoneCanvas.Width;
            _zoneCanvas.MaxHeight = _zoneCanvas.Height;
            _zoneCanvas.ClipToBounds = true;
            Canvas.SetLeft(_zoneCanvas, zone.X / scaleFactor);
            Canvas.SetTop(_zoneCanvas, zone.Y / scaleFactor);
            parentCanvas.Children.Add(_zoneCanvas);

            _image = new Image();
            _image.Width = _zoneCanvas.Width;
            _image.Height = _zoneCanvas.Height;
            _image.Stretch = Stretch.Uniform;

            _stateMachine = new PlaybackStateMachine(zone.Playlist, sign.UserVariables);
            sign.EventMgr.ZoneMessageSent += (s, e) => HandleEvent("zoneMessage", e.Data);
        }

        public Zone Zone { get { return _zone; } }
        public Canvas ZoneCanvas { get { return _zoneCanvas; } }
        public Image Image { get { return _image; } }
        public double ScaleFactor { get { return _scaleFactor; } }
        public PlaybackSign PlaybackSign { get { return _playbackSign; } }
        public PlaybackMediaState ActivePlaybackMediaState { get { return _activePlaybackMediaState; } }

        /// <summary>
        /// The image as the zone shows it; the zone's Image element fits it to the zone size.
        /// </summary>
        public ImageSource PrepareImageForSizeAndMode(BitmapImage image)
        {
            return image;
        }

        public PlaybackStateMachine StateMachine { get { return _stateMachine; } }

        /// <summary>
        /// Starts at the playlist's initial state, or its first state when none is marked.
        /// </summary>
        public void Start()
        {
            if (_stateMachine.Start() != null)
                EnterState(null);
        }

        public void Stop()
        {
            if (_activePlaybackMediaState != null)
            {
                _activePlaybackMediaState.Exit();
                _activePlaybackMediaState = null;
            }
        }

        private void EnterState(string eventData)
        {
            Stop();
            if (!_playbackMediaStates.TryGetValue(_stateMachine.CurrentState, out _activePlaybackMediaState))
                _playbackMediaStates[_stateMachine.CurrentState] = _activePlaybackMediaState = new PlaybackMediaState(_stateMachine.CurrentState, this);
            _activePlaybackMediaState.Enter(eventData, _stateMachine.TimeoutSeconds);
        }

        /// <summary>
        /// Gives the event to the playing item, then follows the state's transition on it; true
        /// when a state is entered.
        /// </summary>
        public bool HandleEvent(string eventType, string eventData)
        {
            if (_activePlaybackMediaState == null)
                return false;
            _activePlaybackMediaState.HandleSimpleUserEvent(eventType, eventData);
            if (!_stateMachine.HandleEvent(eventType, eventData))
                return false;
            EnterState(eventData);
            return true;
        }

        public void HandleTouch(double x, double y)
        {
            if (_activePlaybackMediaState != null && _stateMachine.HandleTouch(x, y))
                EnterState(null);
        }
    }
}
