namespace BrightAuthor.Preview
{
    /// <summary>
    /// Base of the preview playback of one playlist item in a zone.
    /// </summary>
    public abstract class PlaybackMediaPlaylistItem
    {
        protected PlaybackZone _playbackZone;

        public PlaybackMediaPlaylistItem(PlaybackZone playbackZone)
        {
            _playbackZone = playbackZone;
        }

        public abstract void LaunchPlayback(string eventData);
        public abstract void ExitMediaState();

        /// <summary>
        /// Returns true when the item consumed the media end itself.
        /// </summary>
        public virtual bool HandleMediaEndEvent(bool noTransitionHandler)
        {
            return false;
        }

        public virtual void HandleSimpleUserEvent(string eventType, string eventData)
        {
        }
    }
}
