/*
 * Holds one video-mode plugin entry as a function name and a file path, and lets it be copied,
 * compared and round-tripped through XML. Setting Path raises PropertyChanged for both "Path" and
 * "FileName", so views bound to either refresh, while FunctionName raises nothing. WriteToXml and
 * ReadXml mirror each other, except that a published write leaves the path out, so such an entry
 * reads back with an empty Path.
 */
using System.Xml;
using System.ComponentModel;

namespace BrightAuthor
{
    public class VideoModePlugin : INotifyPropertyChanged
    {
        /// <summary>
        /// Starts empty rather than null, so a new plugin compares equal to one read from XML that
        /// had no path element.
        /// </summary>
        private string _path = string.Empty;

        public string FunctionName { get; set; }

        public string Path {
            get { return _path; }
            set {
                _path = value;
                OnPropertyChanged("Path");
                OnPropertyChanged("FileName");
            }
        }

        public VideoModePlugin Clone()
        {
            VideoModePlugin videoModePlugin = new VideoModePlugin();

            videoModePlugin.FunctionName = FunctionName;
            // Goes through the setter, so the copy raises its own change events, though a freshly
            // built object has no subscribers yet.
            videoModePlugin.Path = Path;

            return videoModePlugin;
        }

        /// <summary>
        /// Requires the exact same runtime type, then compares both strings by value and
        /// case-sensitively.
        /// </summary>
        public bool IsEqual(object obj)
        {
            //make sure not null & of right type 
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            VideoModePlugin videoModePlugin = (VideoModePlugin)obj;

            return (FunctionName == videoModePlugin.FunctionName && Path == videoModePlugin.Path);
        }

        public void WriteToXml(XmlTextWriter writer, bool publish)
        {
            writer.WriteStartElement("videoModePlugin");

            writer.WriteElementString("functionName", FunctionName);
            // A published entry carries only the function name; the path is written only for a
            // non-published save.
            if (publish == false) { 
                writer.WriteElementString("path", Path);
            }

            writer.WriteFullEndElement();
        }

        public static VideoModePlugin ReadXml(System.Xml.XmlReader reader)
        {
            VideoModePlugin videoModePlugin = new VideoModePlugin();

            string path = string.Empty;
            string functionName = string.Empty;

            // Keeps reading while on child elements or the whitespace between them; the first
            // other node, normally the closing videoModePlugin tag, ends the loop. ReadString
            // leaves the reader on each child's end tag, so the next Read moves to the following
            // sibling. Unknown children are passed over, and a missing one leaves its value empty.
            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "functionName":
                        functionName = reader.ReadString();
                        break;
                    case "path":
                        path = reader.ReadString();
                        break;
                }
            }

            videoModePlugin.FunctionName = functionName;
            videoModePlugin.Path = path;

            return videoModePlugin;
        }

        public event PropertyChangedEventHandler PropertyChanged;
        protected void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
