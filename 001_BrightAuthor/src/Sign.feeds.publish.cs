using System.Collections.Generic;

namespace BrightAuthor
{
    public partial class Sign
    {
        /// <summary>
        /// Adds the presentation's local HTML sites, whose files are published with it.
        /// </summary>
        public void GetLocalHTMLSites(List<HTMLPublishSite> htmlPublishSites)
        {
            foreach (HTMLSite htmlSite in _htmlSiteSet.HTMLSites.Values)
            {
                LocalHTMLSite localHTMLSite = htmlSite as LocalHTMLSite;
                if (localHTMLSite != null)
                    htmlPublishSites.Add(new HTMLPublishSite { SiteName = localHTMLSite.Name, FilePath = localHTMLSite.FilePath });
            }
        }
    }
}
