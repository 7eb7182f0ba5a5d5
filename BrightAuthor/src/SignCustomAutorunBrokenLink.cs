/*
 * Broken-link fixer whose ItemFilePath setter replaces the current sign's custom autorun outright,
 * without comparing it to FilePath.
 */
namespace BrightAuthor
{
    public class SignCustomAutorunBrokenLink : IBrokenLinkFixer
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
                Sign.CurrentSign.CustomAutorun = value;
            }
        }
    }
}
