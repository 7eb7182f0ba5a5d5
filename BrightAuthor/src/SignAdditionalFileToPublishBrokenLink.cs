/*
 * Broken-link fixer that swaps the FilePath entry in the current sign's additional files to
 * publish for the new ItemFilePath value.
 */
namespace BrightAuthor
{
    public class SignAdditionalFileToPublishBrokenLink : IBrokenLinkFixer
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
                for(int i = 0; i < Sign.CurrentSign.AdditionalFilesToPublish.Count; i++) {
                    string filePath = Sign.CurrentSign.AdditionalFilesToPublish[i];
                    // Only the first match is replaced. With the list [a, b, a] and FilePath a,
                    // setting c gives [c, b, a].
                    if (filePath == FilePath) {
                        Sign.CurrentSign.AdditionalFilesToPublish[i] = value;
                        break;
                    }
                }
            }
        }
    }
}
