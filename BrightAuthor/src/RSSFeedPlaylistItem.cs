/*
 * Empty subclass of MediaPlaylistItem that RSSDataFeedPlaylistItem derives from.
 */
namespace BrightAuthor
{
    public class RSSFeedPlaylistItem : MediaPlaylistItem
    {
        public RSSFeedPlaylistItem()
        {
        }
    }
}
