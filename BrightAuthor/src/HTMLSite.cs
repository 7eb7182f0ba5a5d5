using System.IO;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// A web site that HTML5 items show, known to them by Name. QueryString (which may hold user
    /// variables) is added to the site's address.
    /// </summary>
    public abstract class HTMLSite
    {
        protected HTMLSite()
        {
            Name = string.Empty;
            OriginalName = string.Empty;
            QueryString = new BSParameterValue();
        }

        public string Name { get; set; }

        /// <summary>
        /// The name the site had when created or read (HTMLSiteSet.UpdateHTMLSiteName). Not written.
        /// </summary>
        public string OriginalName { get; set; }

        public BSParameterValue QueryString { get; set; }

        protected abstract string ElementName { get; }

        /// <summary>
        /// Where the site's start page is read from now, user variables at their default values.
        /// </summary>
        protected abstract string Address { get; }

        /// <summary>
        /// The address to open, with the query string after a "?".
        /// </summary>
        public string UriSpec
        {
            get
            {
                string query = QueryString.GetCurrentValue();
                if (query.Length == 0)
                    return Address;
                return Address + (query.StartsWith("?") ? "" : "?") + query;
            }
        }

        public virtual HTMLSite Clone()
        {
            HTMLSite htmlSite = (HTMLSite)MemberwiseClone();
            htmlSite.QueryString = QueryString.Clone();
            return htmlSite;
        }

        public virtual bool IsEqual(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;

            HTMLSite htmlSite = (HTMLSite)obj;
            return htmlSite.Name == Name && htmlSite.QueryString.IsEqual(QueryString);
        }

        public void WriteToXml(XmlTextWriter writer, bool publish)
        {
            writer.WriteStartElement(ElementName);
            writer.WriteElementString("name", Name);
            WriteSpecificXml(writer, publish);
            writer.WriteStartElement("queryString");
            QueryString.WriteToXml(writer);
            writer.WriteFullEndElement();
            writer.WriteFullEndElement();
        }

        protected abstract void WriteSpecificXml(XmlTextWriter writer, bool publish);

        /// <summary>
        /// Reads the child element the reader is on, if it is one of the kind's own.
        /// </summary>
        protected abstract void ReadSpecificXml(XmlReader reader);

        /// <summary>
        /// The reader is on the site's start element (localHTMLSite, remoteHTMLSite or
        /// brightPlateHTMLSite); reads up to its end tag. Null for another element.
        /// </summary>
        public static HTMLSite ReadXml(XmlReader reader)
        {
            HTMLSite htmlSite;
            switch (reader.LocalName)
            {
                case "localHTMLSite": htmlSite = new LocalHTMLSite(); break;
                case "remoteHTMLSite": htmlSite = new RemoteHTMLSite(); break;
                case "brightPlateHTMLSite": htmlSite = new BrightPlateHTMLSite(); break;
                default: return null;
            }

            if (reader.IsEmptyElement)
                return htmlSite;

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "name":
                        htmlSite.Name = reader.ReadString();
                        break;
                    case "queryString":
                        htmlSite.QueryString = BrightAuthorUtils.ReadBSParameterValue(reader) ?? new BSParameterValue();
                        break;
                    default:
                        if (reader.NodeType == XmlNodeType.Element)
                            htmlSite.ReadSpecificXml(reader);
                        break;
                }
            }

            htmlSite.OriginalName = htmlSite.Name;
            return htmlSite;
        }
    }

    /// <summary>
    /// A site whose files are published with the presentation, from the folder of FilePath (its
    /// start page).
    /// </summary>
    public class LocalHTMLSite : HTMLSite
    {
        public LocalHTMLSite()
        {
            FilePath = string.Empty;
        }

        public string FilePath { get; set; }

        protected override string ElementName
        {
            get { return "localHTMLSite"; }
        }

        protected override string Address
        {
            get { return FilePath; }
        }

        public override bool IsEqual(object obj)
        {
            return base.IsEqual(obj) && ((LocalHTMLSite)obj).FilePath == FilePath;
        }

        protected override void WriteSpecificXml(XmlTextWriter writer, bool publish)
        {
            writer.WriteElementString("filePath", publish ? Path.GetFileName(FilePath) : FilePath);
        }

        protected override void ReadSpecificXml(XmlReader reader)
        {
            if (reader.LocalName == "filePath")
                FilePath = reader.ReadString();
        }
    }

    /// <summary>
    /// A site the player reads from Url.
    /// </summary>
    public class RemoteHTMLSite : HTMLSite
    {
        public RemoteHTMLSite()
        {
            Url = new BSParameterValue();
        }

        public BSParameterValue Url { get; set; }

        protected override string ElementName
        {
            get { return "remoteHTMLSite"; }
        }

        protected override string Address
        {
            get { return Url.GetCurrentValue(); }
        }

        public override HTMLSite Clone()
        {
            RemoteHTMLSite htmlSite = (RemoteHTMLSite)base.Clone();
            htmlSite.Url = Url.Clone();
            return htmlSite;
        }

        public override bool IsEqual(object obj)
        {
            return base.IsEqual(obj) && ((RemoteHTMLSite)obj).Url.IsEqual(Url);
        }

        protected override void WriteSpecificXml(XmlTextWriter writer, bool publish)
        {
            writer.WriteStartElement("url");
            Url.WriteToXml(writer);
            writer.WriteFullEndElement();
        }

        protected override void ReadSpecificXml(XmlReader reader)
        {
            if (reader.LocalName == "url")
                Url = BrightAuthorUtils.ReadBSParameterValue(reader) ?? new BSParameterValue();
        }
    }

    /// <summary>
    /// A BrightPlate of the network service's library: BrightPlateName is the library page's
    /// name, DisplayName the name the user picked it by.
    /// </summary>
    public class BrightPlateHTMLSite : HTMLSite
    {
        public BrightPlateHTMLSite()
        {
            DisplayName = string.Empty;
            BrightPlateName = string.Empty;
        }

        public string DisplayName { get; set; }
        public string BrightPlateName { get; set; }

        protected override string ElementName
        {
            get { return "brightPlateHTMLSite"; }
        }

        /// <summary>
        /// A BrightPlate is read from the network service's library, which gives it no local address.
        /// </summary>
        protected override string Address
        {
            get { return string.Empty; }
        }

        public override bool IsEqual(object obj)
        {
            return base.IsEqual(obj) && ((BrightPlateHTMLSite)obj).DisplayName == DisplayName &&
                ((BrightPlateHTMLSite)obj).BrightPlateName == BrightPlateName;
        }

        protected override void WriteSpecificXml(XmlTextWriter writer, bool publish)
        {
            writer.WriteElementString("displayName", DisplayName);
            writer.WriteElementString("brightPlateName", BrightPlateName);
        }

        protected override void ReadSpecificXml(XmlReader reader)
        {
            if (reader.LocalName == "displayName")
                DisplayName = reader.ReadString();
            else if (reader.LocalName == "brightPlateName")
                BrightPlateName = reader.ReadString();
        }
    }
}
