namespace BrightAuthor
{
    /// <summary>
    /// A mosaic decoder as a published presentation sets it up on the player.
    /// </summary>
    public class PublishedMosaicDecoder
    {
        public string DecoderName { get; set; }
        public string FriendlyName { get; set; }
        public string TimeSliceMode { get; set; }
        public bool EnableMosaicDeinterlacer { get; set; }
        public int ZOrder { get; set; }
    }
}
