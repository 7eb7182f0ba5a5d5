namespace BrightAuthor
{
    /// <summary>
    /// Base of the items that play media in a zone, which an interactive playlist makes states of.
    /// </summary>
    public partial class MediaPlaylistItem : PlaylistItem
    {
        public MediaPlaylistItem()
        {
        }
    }
}
