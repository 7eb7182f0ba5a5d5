/*
 * Broken-link fixer for local HTML sites. FilePath holds the old path. Setting ItemFilePath points
 * every LocalHTMLSite in the current sign whose FilePath equals it to the new value. Sites of
 * other kinds are skipped, and FilePath itself keeps the old path.
 */
using System.Collections.Generic;

namespace BrightAuthor
{
    public class HTMLSiteBrokenLink : IBrokenLinkFixer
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
                foreach (KeyValuePair<string, HTMLSite> keyValuePair in Sign.CurrentSign.HTMLSiteSet.HTMLSites)
                {
                    HTMLSite htmlSite = keyValuePair.Value;
                    if (htmlSite is LocalHTMLSite)
                    {
                        LocalHTMLSite localHTMLSite = htmlSite as LocalHTMLSite;
                        if (localHTMLSite.FilePath == FilePath)
                        {
                            localHTMLSite.FilePath = value;
                        }
                    }
                }
            }
        }
    }
}
