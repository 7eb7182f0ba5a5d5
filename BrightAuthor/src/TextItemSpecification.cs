/*
 * Defines the kinds of source a text item can show, each able to clone itself, compare itself and
 * write and read its own XML element. The kinds are constant text, a system variable, a user
 * variable, a media counter, and two live data feed entries picked by index or by title. The two
 * feed kinds share a base that stores the feed name and looks up the feed's URL, by default in the
 * current sign's feed set. Their readers also accept a feed URL instead of a name. When no feed
 * has that name, they register a new text feed in Sign.CurrentSign, so the current sign must be
 * set before these items are read.
 */
using System;
using System.Linq;

namespace BrightAuthor
{
    /// <summary>
    /// Each subclass's IsEqual returns false unless obj has the very same runtime type, so two
    /// kinds never compare equal.
    /// </summary>
    public abstract class TextItemSpecification
    {
        public abstract void WriteToXml(System.Xml.XmlTextWriter writer, bool publish);
        public abstract object Clone();
        public abstract bool IsEqual(Object obj);
    }

    public abstract class TextItemLiveTextDataEntry : TextItemSpecification
    {
        /// <summary>
        /// Runtime text only: the subclasses' Clone, IsEqual and WriteToXml neither copy, compare
        /// nor write it.
        /// </summary>
        private string _currentText = string.Empty;

        public string LiveDataFeedName { get; set; }

        public string GetLiveTextDataUrlValue()
        {
            // Uses the feed set of Sign.CurrentSign, so it depends on a current sign being set.
            return GetLiveTextDataUrlValue(Sign.CurrentSign.LiveDataFeedSet);
        }

        public string GetLiveTextDataUrlValue(LiveDataFeedSet liveDataFeedSet)
        {
            string urlValue = string.Empty;

            // Returns an empty string when the set has no feed with this name.
            LiveDataFeed liveDataFeed = liveDataFeedSet.GetLiveDataFeed(LiveDataFeedName);

            if (liveDataFeed != null)
            {
                urlValue = liveDataFeed.GetUrlValue();
            }

            return urlValue;
        }

        public string CurrentText
        {
            get { return _currentText; }
            set { _currentText = value; }
        }
    }

    public class TextItemIndexedLiveTextDataEntry : TextItemLiveTextDataEntry
    {
        public String Index { get; set; }

        /// <summary>
        /// Strings are immutable, so copying the references gives an independent clone; CurrentText
        /// starts empty in the clone.
        /// </summary>
        public override object Clone()
        {
            return new TextItemIndexedLiveTextDataEntry()
            {
                LiveDataFeedName = this.LiveDataFeedName,
                Index = this.Index
            };
        }

        public override bool IsEqual(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            TextItemIndexedLiveTextDataEntry textItemLiveTextDataEntry = (TextItemIndexedLiveTextDataEntry)obj;

            // Both strings compare by ordinal value, so a null and an empty Index differ.
            return ((textItemLiveTextDataEntry.LiveDataFeedName == this.LiveDataFeedName) && (textItemLiveTextDataEntry.Index == this.Index));
        }

        public override void WriteToXml(System.Xml.XmlTextWriter writer, bool publish)
        {
            writer.WriteStartElement("textItemIndexedLiveTextDataEntry");

            writer.WriteElementString("liveDataFeedName", this.LiveDataFeedName);

            // The saved project keeps Index as typed, while published output shifts it down, e.g.
            // a stored 3 is written as 2. Convert.ToInt32 turns a null Index into 0, giving -1,
            // and throws on text that is not a number.
            if (!publish)
            {
                writer.WriteElementString("Index", Index);
            }
            else
            {
                // In Publish mode, the selection index needs to be one less

                int indexInteger = Convert.ToInt32(Index) - 1;
                writer.WriteElementString("Index", indexInteger.ToString());
            }

            writer.WriteEndElement();
        }

        public static TextItemIndexedLiveTextDataEntry ReadXml(System.Xml.XmlReader reader)
        {
            string liveDataFeedName = string.Empty;
            string selection = string.Empty;
            BSParameterValue url = null;

            while (reader.Read() &&
                (reader.NodeType == System.Xml.XmlNodeType.Element ||
                 reader.NodeType == System.Xml.XmlNodeType.Whitespace))
            {
                // Element names may come in any order; a name with no case is passed over.
                switch (reader.LocalName)
                {
                    case "liveDataFeedName":
                        liveDataFeedName = reader.ReadString();
                        break;

                    // A plain URL string is wrapped as a text BSParameterValue, the same type that
                    // LiveTextDataUrlSpec produces.
                    case "LiveTextDataUrl":
                        {
                            string urlString = reader.ReadString();
                            url = new BSParameterValue();
                            url.SetTextValue(urlString);
                        }
                        break;

                    case "LiveTextDataUrlSpec":
                        {
                            url = BrightAuthorUtils.ReadBSParameterValue(reader);
                        }
                        break;

                    case "Index":
                        selection = reader.ReadString();
                        break;
                }
            }

            // Read even when no URL element was present, so Sign.CurrentSign must be non-null for
            // every call.
            LiveDataFeedSet liveDataFeedSet = Sign.CurrentSign.LiveDataFeedSet;

            // if urlString is specified, add new data feed if it doesn't exist

            if (url != null)
            {
                // A URL element overrides any liveDataFeedName read above, whatever their order,
                // so the URL's value becomes both the feed name and the lookup key.
                liveDataFeedName = url.GetValue();
                LiveDataFeed liveDataFeed = liveDataFeedSet.GetLiveDataFeed(liveDataFeedName);

                // A feed already in the set under that name is reused unchanged. Otherwise a
                // text-usage feed is built from the URL, with no plugin or parser and the update
                // interval from UserPreferences, and added so later lookups by name find it.
                if (liveDataFeed == null)
                {
                    liveDataFeed = new LiveDataFeed();
                    liveDataFeed.Name = liveDataFeedName;
                    liveDataFeed.Url = url;
                    liveDataFeed.LiveALROVIKDataFeed = null;
                    liveDataFeed.DataFeedUse = LiveDataFeed.DataFeedUsage.Text;
                    liveDataFeed.PluginFilePath = string.Empty;
                    liveDataFeed.ParserFunctionName = string.Empty;
                    liveDataFeed.UpdateInterval = UserPreferences.LiveTextRSSUpdateInterval;

                    liveDataFeedSet.AddLiveDataFeed(liveDataFeed);
                }
            }

            // Missing elements leave the feed name and Index as empty strings.
            TextItemIndexedLiveTextDataEntry textItemLiveTextDataEntry = new TextItemIndexedLiveTextDataEntry()
            {
                LiveDataFeedName = liveDataFeedName,
                Index = selection
            };

            return textItemLiveTextDataEntry;
        }
    }

    public class TextItemTitledLiveTextDataEntry : TextItemLiveTextDataEntry
    {
        public String Title { get; set; }

        /// <summary>
        /// Copies only the name and the title; CurrentText starts empty in the clone.
        /// </summary>
        public override object Clone()
        {
            return new TextItemTitledLiveTextDataEntry()
            {
                LiveDataFeedName = this.LiveDataFeedName,
                Title = this.Title
            };
        }

        public override bool IsEqual(Object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            TextItemTitledLiveTextDataEntry textItemLiveTextDataEntry = (TextItemTitledLiveTextDataEntry)obj;

            // Compares feed name and title by ordinal string value.
            return ((textItemLiveTextDataEntry.LiveDataFeedName == this.LiveDataFeedName) && (textItemLiveTextDataEntry.Title == this.Title));
        }

        public override void WriteToXml(System.Xml.XmlTextWriter writer, bool publish)
        {
            writer.WriteStartElement("textItemTitledLiveTextDataEntry");

            writer.WriteElementString("liveDataFeedName", this.LiveDataFeedName);
            // Title is written as is in both save and publish modes, unlike Index, which is
            // shifted by one when publishing.
            writer.WriteElementString("Title", Title);

            writer.WriteEndElement();
        }

        public static TextItemTitledLiveTextDataEntry ReadXml(System.Xml.XmlReader reader)
        {
            string liveDataFeedName = string.Empty;
            string title = string.Empty;
            BSParameterValue url = null;

            // Follows the same reading rules as the indexed reader: any element order, URL
            // elements override the feed name, and unknown names are passed over.
            while (reader.Read() &&
                (reader.NodeType == System.Xml.XmlNodeType.Element ||
                 reader.NodeType == System.Xml.XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "liveDataFeedName":
                        liveDataFeedName = reader.ReadString();
                        break;

                    case "LiveTextDataUrl":
                        {
                            string urlString = reader.ReadString();
                            url = new BSParameterValue();
                            url.SetTextValue(urlString);
                        }
                        break;

                    case "LiveTextDataUrlSpec":
                        {
                            url = BrightAuthorUtils.ReadBSParameterValue(reader);
                        }
                        break;

                    case "Title":
                        title = reader.ReadString();
                        break;
                }
            }

            LiveDataFeedSet liveDataFeedSet = Sign.CurrentSign.LiveDataFeedSet;

            // if urlString is specified, add new data feed if it doesn't exist

            if (url != null)
            {
                // As in the indexed reader, the URL's value becomes the feed name, and a
                // text-usage feed is registered under it when the current sign's set has none.
                liveDataFeedName = url.GetValue();
                LiveDataFeed liveDataFeed = liveDataFeedSet.GetLiveDataFeed(liveDataFeedName);

                if (liveDataFeed == null)
                {
                    liveDataFeed = new LiveDataFeed();
                    liveDataFeed.Name = liveDataFeedName;
                    liveDataFeed.Url = url;
                    liveDataFeed.LiveALROVIKDataFeed = null;
                    liveDataFeed.DataFeedUse = LiveDataFeed.DataFeedUsage.Text;
                    liveDataFeed.PluginFilePath = string.Empty;
                    liveDataFeed.ParserFunctionName = string.Empty;
                    liveDataFeed.UpdateInterval = UserPreferences.LiveTextRSSUpdateInterval;

                    liveDataFeedSet.AddLiveDataFeed(liveDataFeed);
                }
            }

            TextItemTitledLiveTextDataEntry textItemLiveTextDataEntry = new TextItemTitledLiveTextDataEntry()
            {
                LiveDataFeedName = liveDataFeedName,
                Title = title
            };

            return textItemLiveTextDataEntry;
        }
    }

    public class TextItemConstant : TextItemSpecification
    {
        public String Text { get; set; }

        public override object Clone()
        {
            return new TextItemConstant()
            {
                Text = this.Text
            };
        }

        public override bool IsEqual(Object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            if (((TextItemConstant)obj).Text != this.Text)
            {
                return false;
            }

            return true;
        }

        public override void WriteToXml(System.Xml.XmlTextWriter writer, bool publish)
        {
            writer.WriteStartElement("textItemConstant");

            writer.WriteElementString("text", Text);

            writer.WriteEndElement();
        }

        public static TextItemConstant ReadXml(System.Xml.XmlReader reader)
        {
            // Stays empty when no text element is present.
            string text = string.Empty;

            while (reader.Read() &&
                (reader.NodeType == System.Xml.XmlNodeType.Element ||
                 reader.NodeType == System.Xml.XmlNodeType.Whitespace))
            {
                if (reader.LocalName == "text")
                {
                    text = reader.ReadString();
                }
            }

            return new TextItemConstant()
            {
                Text = text
            };
        }
    }

    public class TextItemMediaCounter : TextItemSpecification
    {
        public String FileName { get; set; }

        public override object Clone()
        {
            return new TextItemMediaCounter()
            {
                FileName = this.FileName
            };
        }

        public override bool IsEqual(Object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            if (((TextItemMediaCounter)obj).FileName != this.FileName)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// Write and read use the same names, textItemMediaCounter and fileName, so a saved item
        /// reloads with the same FileName; a missing fileName loads as empty.
        /// </summary>
        public override void WriteToXml(System.Xml.XmlTextWriter writer, bool publish)
        {
            writer.WriteStartElement("textItemMediaCounter");

            writer.WriteElementString("fileName", FileName);

            writer.WriteEndElement();
        }

        public static TextItemMediaCounter ReadXml(System.Xml.XmlReader reader)
        {
            string fileName = string.Empty;

            while (reader.Read() &&
                (reader.NodeType == System.Xml.XmlNodeType.Element ||
                 reader.NodeType == System.Xml.XmlNodeType.Whitespace))
            {
                if (reader.LocalName == "fileName")
                {
                    fileName = reader.ReadString();
                }
            }

            return new TextItemMediaCounter()
            {
                FileName = fileName
            };
        }
    }

    public class TextItemUserVariable : TextItemSpecification
    {
        public String Name { get; set; }

        public override object Clone()
        {
            return new TextItemUserVariable()
            {
                Name = this.Name
            };
        }

        public override bool IsEqual(Object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            if (((TextItemUserVariable)obj).Name != this.Name)
            {
                return false;
            }

            return true;
        }

        public override void WriteToXml(System.Xml.XmlTextWriter writer, bool publish)
        {
            writer.WriteStartElement("textItemUserVariable");

            writer.WriteElementString("name", Name);

            writer.WriteEndElement();
        }

        public static TextItemUserVariable ReadXml(System.Xml.XmlReader reader)
        {
            // Stays empty when no name element is present; write and read share the element name,
            // so Name round-trips.
            string name = string.Empty;

            while (reader.Read() &&
                (reader.NodeType == System.Xml.XmlNodeType.Element ||
                 reader.NodeType == System.Xml.XmlNodeType.Whitespace))
            {
                if (reader.LocalName == "name")
                {
                    name = reader.ReadString();
                }
            }

            return new TextItemUserVariable()
            {
                Name = name
            };
        }
    }

    public class TextItemSystemVariable : TextItemSpecification
    {
        /// <summary>
        /// Members take underlying values from 0 in declaration order, but XML stores their names,
        /// so saved files keep their meaning if members are reordered.
        /// </summary>
        public enum SystemVariableType
        {
            SerialNumber,
            IPAddressWired,
            IPAddressWireless,
            FirmwareVersion,
            ScriptVersion,
            RFChannelCount,
            RFChannelName,
            RFVirtualChannel,
            TunerScanPercentageComplete,
            EdidMonitorSerialNumber,
            EdidYearOfManufacture,
            EdidMonitorName,
            EdidManufacturer,
            EdidUnspecifiedText,
            EdidSerialNumber,
            EdidManufacturerProductCode,
            EdidWeekOfManufacture,
            ActivePresentation,
            BrightAuthorVersion
        }


        public SystemVariableType SystemVariable { get; set; }

        public override object Clone()
        {
            return new TextItemSystemVariable()
            {
                SystemVariable = this.SystemVariable
            };
        }

        /// <summary>
        /// Compares only the enum value.
        /// </summary>
        public override bool IsEqual(Object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            if (((TextItemSystemVariable)obj).SystemVariable != this.SystemVariable)
            {
                return false;
            }

            return true;
        }

        public override void WriteToXml(System.Xml.XmlTextWriter writer, bool publish)
        {
            writer.WriteStartElement("textItemSystemVariable");

            // Writes the member's name, e.g. FirmwareVersion, which ReadXml maps back by name.
            writer.WriteElementString("systemVariable", SystemVariable.ToString());

            writer.WriteEndElement();
        }

        public static TextItemSystemVariable ReadXml(System.Xml.XmlReader reader)
        {
            string systemVariableString = string.Empty;
            // Kept when the element is missing or its text matches no member name.
            SystemVariableType systemVariable = SystemVariableType.SerialNumber;

            while (reader.Read() &&
                (reader.NodeType == System.Xml.XmlNodeType.Element ||
                 reader.NodeType == System.Xml.XmlNodeType.Whitespace))
            {
                if (reader.LocalName == "systemVariable")
                {
                    systemVariableString = reader.ReadString();

                    // look for match of systemVariableString in SystemVariableType

                    int i = 0;
                    int index = -1;

                    // Matching is exact and case sensitive, so firmwareversion matches nothing and
                    // the default stays; index records the member's position in the name list.
                    foreach (string s in Enum.GetNames(typeof(SystemVariableType)))
                    {
                        if (systemVariableString == s)
                        {
                            index = i;
                        }
                        i++;
                    }

                    if (index >= 0)
                    {
                        // GetNames and GetValues list members in the same order, so the position
                        // found maps straight to the value, e.g. FirmwareVersion at position 3
                        // gives SystemVariableType.FirmwareVersion.
                        systemVariable = (SystemVariableType)Enum.GetValues(typeof(SystemVariableType)).GetValue(index);
                    }
                }
            }

            return new TextItemSystemVariable()
            {
                SystemVariable = systemVariable
            };
        }
    }
}
