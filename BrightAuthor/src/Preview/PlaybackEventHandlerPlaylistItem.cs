using System.Diagnostics;
using System.Windows;

namespace BrightAuthor.Preview
{
    /// <summary>
    /// Placeholder item: it shows no media and only traces its launch, so it has nothing to clean
    /// up on exit.
    /// </summary>
    class PlaybackEventHandlerPlaylistItem : PlaybackMediaPlaylistItem
    {
        private EventHandlerPlaylistItem _eventHandlerPlaylistItem;

        public PlaybackEventHandlerPlaylistItem(EventHandlerPlaylistItem eventHandlerPlaylistItem, PlaybackZone playbackZone)
            : base(playbackZone)
        {
            _eventHandlerPlaylistItem = eventHandlerPlaylistItem;

        }

        public override void LaunchPlayback(string eventData)
        {
            Trace.WriteLine("LaunchPlayback: " + _eventHandlerPlaylistItem.FileName);
        }

        public override void ExitMediaState()
        {

        }

    }
}
