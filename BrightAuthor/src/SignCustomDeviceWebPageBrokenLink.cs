/*
 * Broken-link fixer whose ItemFilePath setter replaces the current sign's custom device web page
 * outright, without checking FilePath.
 */
namespace BrightAuthor
{
    public class SignCustomDeviceWebPageBrokenLink : IBrokenLinkFixer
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
                Sign.CurrentSign.CustomDeviceWebPage = value;
            }
        }
    }
}
