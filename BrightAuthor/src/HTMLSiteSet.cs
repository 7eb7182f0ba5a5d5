using System.Collections.Generic;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// The HTML sites of a presentation, by name.
    /// </summary>
    public class HTMLSiteSet
    {
        private Dictionary<string, HTMLSite> _htmlSites = new Dictionary<string, HTMLSite>();

        public Dictionary<string, HTMLSite> HTMLSites
        {
            get { return _htmlSites; }
        }

        /// <summary>
        /// Null when no site has the name.
        /// </summary>
        public HTMLSite GetHTMLSite(string htmlSiteName)
        {
            HTMLSite htmlSite = null;
            if (htmlSiteName != null)
                _htmlSites.TryGetValue(htmlSiteName, out htmlSite);
            return htmlSite;
        }

        /// <summary>
        /// Adds or replaces the site of that name.
        /// </summary>
        public void AddHTMLSite(HTMLSite htmlSite)
        {
            _htmlSites[htmlSite.Name] = htmlSite;
        }

        /// <summary>
        /// Maps a name recorded before renames to the site's current name; a name no site had is
        /// returned as it is.
        /// </summary>
        public string UpdateHTMLSiteName(string originalHTMLSiteName)
        {
            foreach (HTMLSite htmlSite in _htmlSites.Values)
            {
                if (htmlSite.OriginalName == originalHTMLSiteName)
                    return htmlSite.Name;
            }
            return originalHTMLSiteName;
        }

        public HTMLSiteSet Clone()
        {
            HTMLSiteSet htmlSiteSet = new HTMLSiteSet();
            foreach (KeyValuePair<string, HTMLSite> entry in _htmlSites)
            {
                htmlSiteSet._htmlSites.Add(entry.Key, entry.Value.Clone());
            }
            return htmlSiteSet;
        }

        public bool IsEqual(object obj)
        {
            HTMLSiteSet htmlSiteSet = obj as HTMLSiteSet;
            if (htmlSiteSet == null || htmlSiteSet._htmlSites.Count != _htmlSites.Count)
                return false;

            foreach (KeyValuePair<string, HTMLSite> entry in _htmlSites)
            {
                HTMLSite other;
                if (!htmlSiteSet._htmlSites.TryGetValue(entry.Key, out other) || !entry.Value.IsEqual(other))
                    return false;
            }
            return true;
        }

        public void WriteToXml(XmlTextWriter writer, Sign sign, bool publish)
        {
            writer.WriteStartElement("htmlSites");
            foreach (HTMLSite htmlSite in _htmlSites.Values)
            {
                htmlSite.WriteToXml(writer, publish);
            }
            writer.WriteFullEndElement();
        }

        /// <summary>
        /// The reader is on the htmlSites start element.
        /// </summary>
        public static HTMLSiteSet ReadXml(XmlReader reader)
        {
            HTMLSiteSet htmlSiteSet = new HTMLSiteSet();
            if (reader.IsEmptyElement)
                return htmlSiteSet;

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                if (reader.NodeType != XmlNodeType.Element)
                    continue;

                HTMLSite htmlSite = HTMLSite.ReadXml(reader);
                if (htmlSite != null)
                    htmlSiteSet.AddHTMLSite(htmlSite);
            }
            return htmlSiteSet;
        }
    }
}
