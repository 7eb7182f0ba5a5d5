/*
 * Broken-link fixer that repoints every video mode plugin in the current sign whose Path equals
 * FilePath to the new ItemFilePath value. FilePath keeps the old path.
 */
namespace BrightAuthor
{
    public class SignVideoModePluginBrokenLink : IBrokenLinkFixer
    {
        public string FilePath { get; set; }
        public string ItemFilePath
        {
            get
            {
                return FilePath;
            }
            set
            {
                foreach (VideoModePlugin videoModePlugin in Sign.CurrentSign.VideoModePluginSet.VideoModePlugins)
                {
                    if (videoModePlugin.Path == FilePath)
                    {
                        videoModePlugin.Path = value;
                    }
                }
            }
        }
    }
}
