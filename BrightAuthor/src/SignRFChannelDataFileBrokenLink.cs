/*
 * Broken-link fixer whose ItemFilePath setter replaces the current sign's RF channel data file
 * path outright, ignoring FilePath.
 */
namespace BrightAuthor
{
    public class SignRFChannelDataFileBrokenLink : IBrokenLinkFixer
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
                Sign.CurrentSign.RFChannelDataFilePath = value;
            }
        }
    }
}
