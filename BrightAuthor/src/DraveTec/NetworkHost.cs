/*
 * Holds one network host entry and copies it, compares it and round-trips it through XML.
 * WriteToXml emits a networkHost element with one child per property, and ReadXml reads those
 * children back. The element names in the two methods must stay in step.
 */
using System;
using System.Xml;

namespace DraveTec
{
    public class NetworkHost
    {
        public string Label { get; set; }
        public string HostName { get; set; }
        public bool BypassProxy { get; set; }
        public bool ManuallyAdded { get; set; }

        // clone and equals methods

        public NetworkHost Clone()
        {
            return new NetworkHost()
            {
                Label = this.Label,
                HostName = this.HostName,
                BypassProxy = this.BypassProxy,
                ManuallyAdded = this.ManuallyAdded
            };
        }

        /// <summary>
        /// Value equality over all four properties. An object of any other runtime type, including
        /// a subclass, is never equal.
        /// </summary>
        public bool IsEqual(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }

            NetworkHost objectToCompareTo = (NetworkHost)obj;

            return (this.Label == objectToCompareTo.Label &&
                this.HostName == objectToCompareTo.HostName &&
                this.BypassProxy == objectToCompareTo.BypassProxy &&
                this.ManuallyAdded == objectToCompareTo.ManuallyAdded);
        }

        // serialization methods

        public void WriteToXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("networkHost");
            writer.WriteElementString("label", this.Label);
            writer.WriteElementString("hostName", this.HostName);
            // bool.ToString writes True or False, which Convert.ToBoolean in ReadXml parses back
            // regardless of letter case.
            writer.WriteElementString("bypassProxy", this.BypassProxy.ToString());
            writer.WriteElementString("manuallyAdded", this.ManuallyAdded.ToString());
            writer.WriteFullEndElement();
        }

        public static NetworkHost ReadXml(XmlReader reader)
        {
            NetworkHost networkHost = new NetworkHost();

            string label = string.Empty;
            string hostName = string.Empty;
            bool bypassProxy = false;
            bool manuallyAdded = false;

            // Reads child elements until it meets a node that is neither an element nor
            // whitespace, normally the closing networkHost tag. Each ReadString leaves the reader
            // on the child's end tag, and the next Read steps past it. Children that are missing
            // keep the defaults set above.
            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "label":
                        {
                            label = reader.ReadString();
                            break;
                        }
                    case "hostName":
                        {
                            hostName = reader.ReadString();
                            break;
                        }
                    case "bypassProxy":
                        {
                            // Text other than True or False, in any letter case, throws
                            // FormatException.
                            bypassProxy = Convert.ToBoolean(reader.ReadString());
                            break;
                        }
                    case "manuallyAdded":
                        {
                            manuallyAdded = Convert.ToBoolean(reader.ReadString());
                            break;
                        }
                }
            }

            networkHost.Label = label;
            networkHost.HostName = hostName;
            networkHost.BypassProxy = bypassProxy;
            networkHost.ManuallyAdded = manuallyAdded;
            return networkHost;
        }
    }
}
