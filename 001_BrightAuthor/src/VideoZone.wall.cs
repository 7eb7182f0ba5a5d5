namespace BrightAuthor
{
    public partial class VideoZone
    {
        /// <summary>
        /// The decoder MosaicDecoderMgr placed the zone on when the presentation was published.
        /// </summary>
        public string MosaicDecoderName { get; set; }
    }
}
