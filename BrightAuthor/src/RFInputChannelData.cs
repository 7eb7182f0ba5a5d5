/*
 * Loads the available RF input channels from an XML scan file into one static observable
 * collection shared by all callers. LoadRFChannelScanFile checks the root element name and its
 * version attribute, reads each rfInputChannel entry under the root's first child into an
 * RFInputChannel, and appends it. Any failure is reported through a trace line and a localized
 * message box, and the method returns false instead of throwing.
 */
using System;
using System.Xml;
using System.Collections.ObjectModel;

namespace BrightAuthor
{
    // this class maintains a list of all the RF input channels available

    // note - although this is probably a singleton, there's no need to force that design approach on the class
    public class RFInputChannelData
    {
        /// <summary>
        /// Static, so every caller sees the same list, and after the setter replaces it, later
        /// loads clear and fill the new collection.
        /// </summary>
        private static ObservableCollection<RFInputChannel> _rfInputChannels = new ObservableCollection<RFInputChannel>();
        public static ObservableCollection<RFInputChannel> RFInputChannels
        {
            get { return RFInputChannelData._rfInputChannels; }
            set { RFInputChannelData._rfInputChannels = value; }
        }

        public static bool LoadRFChannelScanFile(string filePath)
        {
            // an alternative approach would be to deserialize the xml field...
            XmlDocument rfChannelScanFileDocument = new XmlDocument();

            // Cleared before parsing, so a failed load leaves the list empty or holding only the
            // channels read before the error.
            _rfInputChannels.Clear();

            try
            {
                rfChannelScanFileDocument.Load(filePath);
                // check for required elements
                XmlElement docElement = rfChannelScanFileDocument.DocumentElement;

                // check that the element is an RF channels element
                if (docElement.Name != "FenmeTecRFChannels")
                    throw new Exception("docElement name is wrong");

                // check that the root element has attributes
                if (docElement.HasAttributes == false)
                    throw new Exception("docElement has no attributes");

                // check version
                if (docElement.Attributes.GetNamedItem("version") == null)
                    throw new Exception("missing version attribute");

                // check the children
                XmlNodeList childrenNodes = docElement.ChildNodes;

                // The root must have exactly two child nodes of any kind, comments included, and
                // only the first of them is read for channels.
                if (childrenNodes.Count != 2)
                    throw new Exception("rfChannels node does not have a count = 1");
                               
                foreach (XmlNode node in childrenNodes[0].ChildNodes)
                {
                    string virtualChannel = string.Empty;
                    string channelName = string.Empty;

                    // Elements with any other name in that list are skipped without error.
                    if (node.Name == "rfInputChannel")
                    {

                        // A missing virtualChannel or channelName stays an empty string, and if
                        // one repeats, the last value wins.
                        foreach (XmlNode childNode in node.ChildNodes)
                        {
                            switch (childNode.Name)
                            {
                                case "virtualChannel":
                                    {
                                        virtualChannel = childNode.InnerText;
                                        break;
                                    }

                                case "channelName":
                                    {
                                        channelName = childNode.InnerText;
                                        break;
                                    }
                            }
                        }

                        RFInputChannel rfInputChannel = new RFInputChannel()
                        {
                            VirtualChannel = virtualChannel,
                            ChannelName = channelName
                        };

                        _rfInputChannels.Add(rfInputChannel);
                    }
                }
            }
            catch (Exception e)
            {
                // Every failure lands here, including a missing file or malformed XML thrown by
                // Load, so the caller only sees the false result.
                System.Diagnostics.Trace.WriteLine("Error in LoadRFChannelScanFile: " + e.ToString());
                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorReadingRFChannelFile"), "BrightAuthor", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);
                return false;
            }

            return true;
        }
    }
}
