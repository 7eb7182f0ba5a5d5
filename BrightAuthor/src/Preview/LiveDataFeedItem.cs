namespace BrightAuthor.Preview
{
    /// <summary>
    /// One item of a live data feed as the preview shows it: the text of an RSS item, and for an
    /// MRSS item the media it links to and how long that media shows.
    /// </summary>
    public class LiveDataFeedItem
    {
        public string Title { get; set; }
        public string Description { get; set; }
        public string ContentUrl { get; set; }
        public string ContentMedium { get; set; }
        public double ContentDuration { get; set; }
    }
}
