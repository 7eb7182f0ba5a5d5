namespace BrightAuthor
{
    /// <summary>
    /// Sizes and templates that zone layouts are built on.
    /// </summary>
    public static partial class ZoneTemplateData
    {
        /// <summary>
        /// The size of the graphics plane a player draws in the video mode: the mode's own size,
        /// except that a mode wider than 1920 draws graphics at half size unless full resolution
        /// graphics are enabled and the model supports them.
        /// </summary>
        public static void GetGraphicsDimensions(string videoMode, string model, bool fullResGraphicsEnabled, out int width, out int height)
        {
            Sign.GetVideoModeSize(videoMode, out width, out height);

            if (width > 1920 && !(fullResGraphicsEnabled && FenmeTecModelMgr.FullResGraphicsSupported(model, videoMode)))
            {
                width /= 2;
                height /= 2;
            }
        }
    }
}
