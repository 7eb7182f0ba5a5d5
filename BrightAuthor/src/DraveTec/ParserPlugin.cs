/*
 * Describes one parser plugin by its name, script path and the parse-feed, parse-UV and user-agent
 * function names it declares. Clone and IsEqual let an edited copy be checked against its source.
 * WriteToXml and ReadXml round-trip the plugin through a parserPlugin element. PropertyChanged
 * lets bound views follow changes to Path.
 */
using System.Xml;
using System.ComponentModel;

namespace DraveTec
{
    /// <summary>
    /// One live data feed parser plugin. ParserPluginSet keys plugins by the lowercased Name.
    /// OriginalName keeps the name the feeds knew it by when loaded or last stored, so later
    /// renames can be traced back.
    /// </summary>
    public class ParserPlugin : INotifyPropertyChanged
    {
        /// <summary>
        /// Backing field for OriginalName. The two-argument constructor sets it to the initial
        /// name, and the Name setter leaves it untouched, so it keeps the old name across renames.
        /// </summary>
        public string _originalName = string.Empty;
        public string Name { get; set; }
        public string OriginalName { get { return _originalName; } set { _originalName = value; } }
        private string _path = string.Empty;
        /// <summary>
        /// Only Path raises PropertyChanged; changes to the other properties are not announced to
        /// bindings.
        /// </summary>
        public string Path { get { return this._path; } set { this._path = value; OnPropertyChanged("Path"); } }
        public string ParseFeedFunctionName { get; set; }
        public string ParseUVFunctionName { get; set; }
        public string UserAgentFunctionName { get; set; }

        /// <summary>
        /// Leaves OriginalName empty, unlike the two-argument constructor.
        /// </summary>
        public ParserPlugin()
        {
            this.Name = string.Empty;
            this.ParseFeedFunctionName = string.Empty;
            this.ParseUVFunctionName = string.Empty;
            this.UserAgentFunctionName = string.Empty;
        }

        public ParserPlugin(string name, string path)
        {
            this.Name = name;
            this._originalName = name;
            this._path = path;
            this.ParseFeedFunctionName = string.Empty;
            this.ParseUVFunctionName = string.Empty;
            this.UserAgentFunctionName = string.Empty;
        }

        // clone and equals methods

        public ParserPlugin Clone()
        {
            // OriginalName is set after construction so the clone keeps the pre-rename name rather
            // than taking the current Name the constructor assigns.
            return new ParserPlugin(this.Name, this.Path)
            {
                OriginalName = this.OriginalName,
                ParseFeedFunctionName = this.ParseFeedFunctionName,
                ParseUVFunctionName = this.ParseUVFunctionName,
                UserAgentFunctionName = this.UserAgentFunctionName
            };
        }

        /// <summary>
        /// OriginalName is left out, so two plugins that differ only in it compare equal. The
        /// string comparisons are ordinal and case-sensitive.
        /// </summary>
        public bool IsEqual(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }

            ParserPlugin objectToCompareTo = (ParserPlugin)obj;

            return (this.Name == objectToCompareTo.Name &&
                this.Path == objectToCompareTo.Path &&
                this.ParseFeedFunctionName == objectToCompareTo.ParseFeedFunctionName &&
                this.ParseUVFunctionName == objectToCompareTo.ParseUVFunctionName &&
                this.UserAgentFunctionName == objectToCompareTo.UserAgentFunctionName);
        }

        // serialization methods

        public void WriteToXml(XmlTextWriter writer, bool publish)
        {
            writer.WriteStartElement("parserPlugin");
            writer.WriteElementString("name", this.Name);
            if (!publish)
            {
                // Avoid publishing parser plugin paths as they
                // may contain unpublished path names
                writer.WriteElementString("path", this.Path);
            }
            // When publishing, no path element is written, so reading that output back gives an
            // empty Path.
            writer.WriteElementString("parseFeedFunctionName", this.ParseFeedFunctionName);
            writer.WriteElementString("parseUVFunctionName", this.ParseUVFunctionName);
            writer.WriteElementString("userAgentFunctionName", this.UserAgentFunctionName);
            writer.WriteFullEndElement();
        }

        public static ParserPlugin ReadXml(XmlReader reader)
        {
            string name = string.Empty;
            string path = string.Empty;
            string parseFeedFunctionName = string.Empty;
            string parseUVFunctionName = string.Empty;
            string userAgentFunctionName = string.Empty;

            // Stops at the first node that is neither an element nor whitespace, normally the
            // closing parserPlugin tag, and leaves the reader there for the caller. Each
            // ReadString ends on its child's end tag, which the next Read steps past.
            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "name":
                        {
                            name = reader.ReadString();
                            break;
                        }
                    case "path":
                        {
                            path = reader.ReadString();
                            break;
                        }
                    case "parseFeedFunctionName":
                        {
                            parseFeedFunctionName = reader.ReadString();
                            break;
                        }
                    case "parseUVFunctionName":
                        {
                            parseUVFunctionName = reader.ReadString();
                            break;
                        }
                    case "userAgentFunctionName":
                        {
                            userAgentFunctionName = reader.ReadString();
                            break;
                        }
                }
            }

            // The constructor sets OriginalName to the stored name, so the loaded name becomes the
            // baseline for later renames.
            return new ParserPlugin(name, path)
            {
                ParseFeedFunctionName = parseFeedFunctionName,
                ParseUVFunctionName = parseUVFunctionName,
                UserAgentFunctionName = userAgentFunctionName
            };
        }

        // property changed event

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given property name when at least one handler is
        /// attached.
        /// </summary>
        protected void OnPropertyChanged(string propName)
        {
            if (this.PropertyChanged != null)
                this.PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }
    }
}
