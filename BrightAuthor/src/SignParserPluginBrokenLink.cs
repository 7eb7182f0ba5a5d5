/*
 * Broken-link fixer that repoints every parser plugin of the current sign whose Path equals
 * FilePath to the new ItemFilePath value. FilePath itself is left unchanged.
 */
using DraveTec;

namespace BrightAuthor
{
    public class SignParserPluginBrokenLink : IBrokenLinkFixer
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
                foreach (ParserPlugin parserPlugin in Sign.CurrentSign.ParserPluginSet.ParserPlugins.Values)
                {
                    if (parserPlugin.Path == FilePath)
                    {
                        parserPlugin.Path = value ;
                    }
                }
            }
        }
    }
}
