/*
 * Broken-link fixer that repoints every script plugin in the current sign whose Path equals
 * FilePath to the new ItemFilePath value. FilePath keeps the old path.
 */
namespace BrightAuthor
{
    public class SignScriptPluginBrokenLink : IBrokenLinkFixer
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
                foreach (ScriptPlugin scriptPlugin in Sign.CurrentSign.ScriptPluginSet.ScriptPlugins)
                {
                    if (scriptPlugin.Path == FilePath)
                    {
                        scriptPlugin.Path = value;
                    }
                }
            }
        }
    }
}
