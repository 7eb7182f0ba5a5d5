/*
 * Describes an RF channel scan as a playlist item: channel map, modulation type and a first/last
 * channel range, shown with fixed ATSC icon resources. The constructor stores the scan settings
 * and draws a unique ID from UniqueIDRandom. Clone passes a fresh instance through the base Copy,
 * while CloneWithNewUniqueID keeps only the scan settings plus a new ID. WriteToXml emits an
 * rfScanItem element whose children ReadXml reads back, with the enums stored by member name so
 * Enum.Parse can restore them.
 */
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Xml;

namespace BrightAuthor
{
    public class RFScanPlaylistItem : MediaPlaylistItem
    {           
        public RFChannelMap ChannelMap { get; set; }
        public RFModulationType ModulationType { get; set; }
        public string FirstRFChannel { get; set; }
        public string LastRFChannel { get; set; }
        private Image _thumbnail;

        public enum RFChannelMap
        {
            ATSC_QAM,
            ATSC,
            QAM
        }

        public enum RFModulationType
        {
            QAM64_QAM256,
            QAM_64,
            QAM_256
        }

        public RFScanPlaylistItem(string name, RFChannelMap channelMap, RFModulationType modulationType, string firstRFChannel, string lastRFChannel)
        {
            FileName = name;
            ChannelMap = channelMap;
            ModulationType = modulationType;
            FirstRFChannel = firstRFChannel;
            LastRFChannel = lastRFChannel;

            // Every construction draws its own ID, so two items built from identical settings
            // still carry separate _uniqueID values.
            Random rand = UniqueIDRandom;
            _uniqueID = rand.Next();
        
            try
            {
                // FindResource throws when a key is missing; the catch reports and traces the
                // error, and any image not yet assigned stays null.
                _iconImage = (System.Windows.Controls.Image)Application.Current.FindResource("icon_mediaSmall_ATSC");

                _thumbnail = (System.Windows.Controls.Image)Application.Current.FindResource("icon_mediaLarge_ATSC");
            }
            catch (Exception e)
            {
                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ProgramError"), "BrightAuthor", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Error);

                System.Diagnostics.Trace.WriteLine("Exception in RFScanPlaylistItem.cs when trying to read resources");
                App.myTraceListener.Assert(false, e.ToString());
            }
         }
 
        public override object Clone()
        {
            RFScanPlaylistItem clone = new RFScanPlaylistItem(FileName, ChannelMap, ModulationType, FirstRFChannel, LastRFChannel);
            return Copy(clone);
        }

        public override object CloneWithNewUniqueID()
        {
            RFScanPlaylistItem clone = new RFScanPlaylistItem(FileName, ChannelMap, ModulationType, FirstRFChannel, LastRFChannel);

            // The constructor already drew one ID; this second draw replaces it. Copy is not
            // called, so only the five constructor values carry over.
            Random rand = UniqueIDRandom;
            clone._uniqueID = rand.Next();

            return clone;
        }

      public override bool IsEqual(object obj)
        {
            // The exact type check means an instance of a derived type never equals an
            // RFScanPlaylistItem, and vice versa.
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }
                
            RFScanPlaylistItem item = (RFScanPlaylistItem)obj;
            // String != compares by value, ordinally, so a null channel and an empty one are
            // treated as different.
            if ((item.FileName != FileName) ||
               (item.ChannelMap != ChannelMap) ||
               (item.ModulationType != ModulationType) ||
               (item.FirstRFChannel != FirstRFChannel) ||
               (item.LastRFChannel != LastRFChannel)
               )
                return false;

            return base.IsEqual(obj);
        }

        public override string Description()
        {
            return "RFScan";
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        
        public override ImageSource Thumbnail
        {
            get
            {
                // The image comes from the constructor's resource lookup. The setter below
                // discards assignments, so every item shows the same ATSC picture.
                return _thumbnail.Source;
            }
            set
            {
            }
        }
        
        public override string ThumbnailStretchMode
        {
            get
            {
                return "Uniform";
            }
            set
            {
            }
        }
        
        public override void WriteToXml(System.Xml.XmlTextWriter writer, bool publish, Sign sign, MediaState mediaState)
        {
            writer.WriteStartElement("rfScanItem");
            
            // name
            writer.WriteElementString("name", FileName);

            // An enum's ToString gives its member name, for example QAM_64. ReadXml parses that
            // same name back.
            writer.WriteElementString("channelMap", ChannelMap.ToString());

            writer.WriteElementString("modulationType", ModulationType.ToString());

            writer.WriteElementString("firstRFChannel", FirstRFChannel);

            writer.WriteElementString("lastRFChannel", LastRFChannel);

            writer.WriteEndElement();
        }
        
        public static RFScanPlaylistItem ReadXml(XmlReader reader)
        {
            string name = string.Empty;
            RFChannelMap channelMap = RFChannelMap.ATSC_QAM;
            RFModulationType modulationType = RFModulationType.QAM64_QAM256;
          
            string firstRFChannel = string.Empty;
            string lastRFChannel = string.Empty;
 
            // The loop continues while nodes are elements or whitespace and stops at the first
            // other node, such as the enclosing end tag. Unknown element names are skipped. A
            // child that never appears keeps its default: ATSC_QAM, QAM64_QAM256, or an empty
            // string.
            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "name":
                        name = reader.ReadString();
                     break;
                    
                    case "channelMap":
                        string channelMapString = reader.ReadString();
                        // Enum.Parse is case-sensitive here and throws ArgumentException for a
                        // name that is not a member, which aborts the whole read.
                        channelMap = (RFChannelMap)Enum.Parse(typeof(RFChannelMap), channelMapString);
                     break;
                    
                    case "modulationType":
                        string modulationTypeString = reader.ReadString();
                        modulationType = (RFModulationType)Enum.Parse(typeof(RFModulationType), modulationTypeString);
                     break;

                    case "firstRFChannel":
                        firstRFChannel = reader.ReadString();
                     break;

                    case "lastRFChannel":
                        lastRFChannel = reader.ReadString();
                     break;
                }
            }

            // The XML holds no ID, so a loaded item always gets a newly drawn unique ID rather
            // than the one it had when saved.
            return new RFScanPlaylistItem(name, channelMap, modulationType, firstRFChannel, lastRFChannel);
        }
    }
}
