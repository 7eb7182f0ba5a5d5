/*
 * Lets an RF input channel be chosen in four ways: by a virtual channel string, by a full channel
 * descriptor, as the first channel, or by a user variable. All four share one abstract base that
 * offers copying, comparison and XML output. Each subclass writes its own wrapper element, and its
 * static ReadXml rebuilds the object from the child nodes that follow, beginning with a Read. The
 * descriptor variant wraps an RFInputChannel, which holds a virtual channel and a channel name,
 * and hands its copying, comparison and XML work to that object.
 */
using System;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// Callers hold channels through this base type; Copy returns object, so the caller must cast
    /// the result back to the concrete subclass.
    /// </summary>
    public abstract class RFInChannel
    {
        abstract public Object Copy();
        abstract public Boolean IsEqual(Object obj);
        abstract public void WriteToXml(XmlTextWriter writer, Boolean publish);
    }

    public class RFInVirtualChannel : RFInChannel
    {
        public string VirtualChannel { get; set; }

        public override object Copy()
        {
            RFInVirtualChannel vc = new RFInVirtualChannel();
            vc.VirtualChannel = this.VirtualChannel;
            return vc;
        }

        public override bool IsEqual(object obj)
        {
            // Comparing GetType values means only the exact same class can match, so an
            // RFInUserVariable never equals an RFInVirtualChannel even when the strings are the
            // same.
            if (obj == null || this.GetType() != obj.GetType()) return false;

            RFInVirtualChannel p = (RFInVirtualChannel)obj;

            return (p.VirtualChannel == this.VirtualChannel);
        }

        public override void WriteToXml(XmlTextWriter writer, Boolean publish)
        {
            writer.WriteStartElement("rfInVirtualChannel");
            // A null VirtualChannel is written as an empty element, and ReadXml returns an empty
            // string for it, so a null value does not come back as null.
            writer.WriteElementString("virtualChannel", this.VirtualChannel);
            writer.WriteEndElement();
        }

        public static RFInVirtualChannel ReadXml(XmlReader reader)
        {
            // Stays empty if no virtualChannel child is found.
            string virtualChannel = string.Empty;

            // Reads child nodes until the first node that is neither an element nor whitespace,
            // such as the enclosing end tag; unknown elements fall through the switch and are
            // skipped.
            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "virtualChannel":
                        virtualChannel = reader.ReadString();
                        break;
                }
            }
            return new RFInVirtualChannel { VirtualChannel = virtualChannel };
        }
    }

    public class RFInChannelDescriptor : RFInChannel
    {
        public RFInputChannel RFInputChannel { get; set; }

        public override object Copy()
        {
            RFInChannelDescriptor cd = new RFInChannelDescriptor();
            // RFInputChannel must be non-null here; RFInputChannel.Copy builds a new object, so
            // later edits to the copy do not reach the original.
            cd.RFInputChannel = this.RFInputChannel.Copy();
            return cd;
        }

        public override bool IsEqual(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType()) return false;

            RFInChannelDescriptor p = (RFInChannelDescriptor)obj;

            // Matches only when both VirtualChannel and ChannelName are equal in the two wrapped
            // channels.
            return (p.RFInputChannel.IsEqual(this.RFInputChannel));
        }

        public override void WriteToXml(XmlTextWriter writer, Boolean publish)
        {
            writer.WriteStartElement("rfInChannelDescriptor");
            // The publish flag is passed through unchanged to the nested writer.
            this.RFInputChannel.WriteToXml(writer, publish);
            writer.WriteEndElement();
        }

        public static RFInChannelDescriptor ReadXml(XmlReader reader)
        {
            // Stays null when there is no rfInputChannel child, and Copy, IsEqual and WriteToXml
            // then throw when they dereference it.
            RFInputChannel rfInputChannel = null;

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "rfInputChannel":
                        // The nested ReadXml reads the inner element's children and stops at its
                        // end tag; the next Read in this loop carries on from there.
                        rfInputChannel = RFInputChannel.ReadXml(reader);
                        break;
                }
            }
            return new RFInChannelDescriptor { RFInputChannel = rfInputChannel };
        }
    }

    public class RFInFirstChannel : RFInChannel
    {
        public override object Copy()
        {
            return new RFInFirstChannel();
        }

        public override bool IsEqual(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType()) return false;

            // There is no data to compare, so any two instances are equal.
            return true;
        }

        public override void WriteToXml(XmlTextWriter writer, Boolean publish)
        {
            writer.WriteStartElement("rfInFirstChannel");
            // Writes a separate closing tag instead of a self-closing element.
            writer.WriteFullEndElement();
        }

        public static RFInFirstChannel ReadXml(XmlReader reader)
        {
            // Skips any child nodes, since this variant stores no data.
            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
            }
            return new RFInFirstChannel { };
        }
    }

    public class RFInUserVariable : RFInChannel
    {
        public string UserVariable { get; set; }

        public override object Copy()
        {
            RFInUserVariable lb = new RFInUserVariable();
            lb.UserVariable = this.UserVariable;
            return lb;
        }

        public override bool IsEqual(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType()) return false;

            RFInUserVariable p = (RFInUserVariable)obj;

            return (p.UserVariable == this.UserVariable);
        }

        public override void WriteToXml(XmlTextWriter writer, Boolean publish)
        {
            writer.WriteStartElement("rfInUserVariable");
            writer.WriteElementString("userVariable", this.UserVariable);
            writer.WriteEndElement();
        }

        public static RFInUserVariable ReadXml(XmlReader reader)
        {
            string userVariable = string.Empty;

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "userVariable":
                        // A missing userVariable child leaves the empty-string default, as in the
                        // other readers.
                        userVariable = reader.ReadString();
                        break;
                }
            }
            return new RFInUserVariable { UserVariable = userVariable };
        }
    }

    /// <summary>
    /// Not derived from RFInChannel; it is the payload wrapped by RFInChannelDescriptor, and its
    /// Copy returns its own type, so no cast is needed.
    /// </summary>
    public class RFInputChannel
    {

        public string VirtualChannel { get; set; }
        public string ChannelName { get; set; }

        public RFInputChannel Copy()
        {
            RFInputChannel rfic = new RFInputChannel();

            rfic.VirtualChannel = this.VirtualChannel;
            rfic.ChannelName = this.ChannelName;

            return rfic;
        }

        public Boolean IsEqual(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType()) return false;

            RFInputChannel p = (RFInputChannel)obj;

            return (p.VirtualChannel == this.VirtualChannel &&
                    p.ChannelName == this.ChannelName);
        }

        public void WriteToXml(XmlTextWriter writer, Boolean publish)
        {
            writer.WriteStartElement("rfInputChannel");
            writer.WriteElementString("virtualChannel", this.VirtualChannel);
            writer.WriteElementString("channelName", this.ChannelName);
            writer.WriteEndElement();
        }

        public static RFInputChannel ReadXml(XmlReader reader)
        {
            string virtualChannel = string.Empty;
            string channelName = string.Empty;

            // The two children can appear in either order; a missing one keeps its empty-string
            // default.
            while (reader.Read() &&
                    (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "virtualChannel":
                        virtualChannel = reader.ReadString();
                        break;
                    case "channelName":
                        channelName = reader.ReadString();
                        break;
                }
            }
            return new RFInputChannel { VirtualChannel = virtualChannel, ChannelName = channelName };
        }
    }
}
