/*
 * Describes a screen layout template: a label, an overscan setting, a monitor orientation and a
 * list of zone items. A preview is built once in the constructor as one WPF rectangle per item,
 * scaled into a 124 by 82 area. The static readers parse template XML and sort each finished
 * template into a landscape or a portrait list. WriteToXml emits the element and attribute names
 * those readers look for. Two checks test the template against a FenmeTecModel: one by zone type,
 * the other through MosaicDecoderMgr for mosaic items.
 */
using System;
using System.Collections.Generic;
using System.Xml;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.Windows.Shapes;

namespace BrightAuthor
{
    public class ZoneTemplate
    {
        public string ZoneTemplateLabel { get; set; }
        public string ZoneTemplateMonitorOverscan { get; set; }
        public MonitorOrientation ZoneTemplateMonitorOrientation { get; set; }
        public List<ZoneTemplateItem> ZoneTemplateItems { get; set; }

        /// <summary>
        /// Size of the preview area; item positions and sizes are read as percentages of it.
        /// </summary>
        private int templateWidth = 124;
        private int templateHeight = 82;
        private List<System.Windows.Shapes.Rectangle> _templateRectangles = new List<System.Windows.Shapes.Rectangle>();

        /// <summary>
        /// Returns the live list filled by CreateCanvas, not a copy, so callers see and can change
        /// the same rectangles.
        /// </summary>
        public List<Rectangle> TemplateRectangles
        {
            get
            {
                return _templateRectangles;
            }
        }

        public ZoneTemplate(string zoneTemplateLabel, string zoneTemplateMonitorOverscan, MonitorOrientation zoneTemplateMonitorOrientation, List<ZoneTemplateItem> zoneTemplateItems)
        {
            ZoneTemplateLabel = zoneTemplateLabel;
            ZoneTemplateMonitorOverscan = zoneTemplateMonitorOverscan;
            ZoneTemplateMonitorOrientation = zoneTemplateMonitorOrientation;
            ZoneTemplateItems = zoneTemplateItems;

            // Field initializers have already run here, so CreateCanvas scales with 124 by 82; a
            // null item list would throw in its foreach.
            CreateCanvas();
        }

        /// <summary>
        /// Only MosaicZoneTemplateItem entries become VideoZone entries, each carrying its
        /// MaxResolution; other items are ignored, so a template with no mosaic items passes an
        /// empty list to MosaicDecoderMgr.
        /// </summary>
        public bool IsSupported(FenmeTecModel model)
        {
            List<VideoZone> zones = new List<VideoZone>();
            foreach (var zt in ZoneTemplateItems)
            {
                if (zt is MosaicZoneTemplateItem)
                {
                    var mix_zt = zt as MosaicZoneTemplateItem;
                    VideoZone zone = new VideoZone() { MaxResolution = mix_zt.MaxResolution };
                    zones.Add(zone);
                }
            }
            return MosaicDecoderMgr.VideoZoneConfigurationSupported(model, zones);
        }

        private void CreateCanvas()
        {
            // One opaque grey brush is shared by every rectangle's outline.
            SolidColorBrush borderColor = new SolidColorBrush(Color.FromArgb(255, 135, 135, 135));

            foreach (ZoneTemplateItem zoneTemplateItem in ZoneTemplateItems)
            {
                Rectangle templateRect = new System.Windows.Shapes.Rectangle();
                templateRect.StrokeThickness = 1;
                templateRect.Stroke = borderColor;

                // Integer division truncates toward zero: Width 33 gives (int)(33 * 124) = 4092,
                // then 4092 / 100 = 40 rather than 40.92; Width 50 gives 62.
                templateRect.Width = ((int)(zoneTemplateItem.Width * this.templateWidth) / 100);
                templateRect.Height = ((int)(zoneTemplateItem.Height * this.templateHeight) / 100);
                double left = ((int)(zoneTemplateItem.XStart * this.templateWidth) / 100);
                double top = ((int)(zoneTemplateItem.YStart * this.templateHeight) / 100);

				templateRect.SetValue(Canvas.LeftProperty, left);
                templateRect.SetValue(Canvas.TopProperty, top);

                // A zone type matching none of these cases leaves Fill unset, so only the outline
                // is drawn; TryFindResource returns null for a missing key, which also leaves the
                // rectangle unfilled.
                switch (zoneTemplateItem.ZoneType)
                {
                    case "VideoOrImages":
                    {
                        templateRect.Fill = (SolidColorBrush)App.Current.TryFindResource("VideoOrImagesBrush");
                        break;
                    }
                    case "Images":
                    {
                        templateRect.Fill = (SolidColorBrush)App.Current.TryFindResource("ImagesBrush");
						break;
                    }
                    case "Ticker":
                    {
                        templateRect.Fill = (SolidColorBrush)App.Current.TryFindResource("TickerBrush");
						break;
                    }
                    case "Clock":
                    {
                        templateRect.Fill = (SolidColorBrush)App.Current.TryFindResource("ClockBrush");
						break;
                    }
                    case "VideoOnly":
                    {
                        templateRect.Fill = (SolidColorBrush)App.Current.TryFindResource("VideoOnlyBrush");
                        break;
                    }
                    case "AudioOnly":
                    {
                        templateRect.Fill = (SolidColorBrush)App.Current.TryFindResource("AudioOnlyBrush");
                        break;
                    }
                    case "EnhancedAudio":
                    {
                        templateRect.Fill = (SolidColorBrush)App.Current.TryFindResource("EnhancedAudioBrush");
                        break;
                    }
                }
				
                // Rectangles are added in the same order as ZoneTemplateItems, so index i in one
                // list matches index i in the other.
                _templateRectangles.Add(templateRect);
            }			
        }

        /// <summary>
        /// Reads until the reader is exhausted. Values from the most recent ZoneTemplate element
        /// are held in locals and used by the next ZoneTemplateItems element. A ZoneTemplateItems
        /// with no ZoneTemplate before it gets an empty label, an empty overscan and Landscape.
        /// </summary>
        public static void ReadZoneTemplatesXml(XmlReader reader, List<ZoneTemplate> landscapeZoneTemplates, List<ZoneTemplate> portraitZoneTemplates)
        {
            ZoneTemplate newZoneTemplate = null;

            string zoneTemplateLabel = "";
            string zoneTemplateMonitorOverscan = "";
            MonitorOrientation zoneTemplateMonitorOrientation = MonitorOrientation.Landscape;

            while (reader.Read())
            {
                if (reader.NodeType == XmlNodeType.Element)
                {
                    switch (reader.LocalName)
                    {
                        case "ZoneTemplate":
                        {
                            zoneTemplateLabel = reader.GetAttribute("name");
                            // The localized text replaces the raw name unless the lookup returns
                            // string.Empty.
                            string localizedString = BrightAuthorUtils.TryGetLocalizedString(zoneTemplateLabel);
                            if (localizedString != string.Empty)
                            {
                                zoneTemplateLabel = localizedString;
                            }

                            zoneTemplateMonitorOverscan = reader.GetAttribute("monitorOverscan");
                            if (zoneTemplateMonitorOverscan == null)
                            {
                                zoneTemplateMonitorOverscan = "noOverscan";
                            }

                            // Reset for each template so that one template's portrait setting does
                            // not carry over to the next.
                            zoneTemplateMonitorOrientation = MonitorOrientation.Landscape;
                            string orientationString = reader.GetAttribute("monitorOrientation");
                            // The match ignores case, and both recognised values map to Portrait;
                            // a missing or unknown value stays Landscape.
                            if ((orientationString != null) &&
                                ((orientationString.ToLower() == "portrait") ||
                                 (orientationString.ToLower() == "portraitbottomonright")))
                            {
                                zoneTemplateMonitorOrientation = MonitorOrientation.Portrait;
                            }
                            break;
                        }
                        case "ZoneTemplateItems":
                        {
                            // Items are parsed first, because the constructor builds the preview
                            // rectangles from them straight away.
                            List<ZoneTemplateItem> zoneTemplateItems = ReadZoneTemplateXml(reader);
                            newZoneTemplate = new ZoneTemplate(zoneTemplateLabel, zoneTemplateMonitorOverscan, zoneTemplateMonitorOrientation, zoneTemplateItems);
                            if (zoneTemplateMonitorOrientation == MonitorOrientation.Portrait ||
                                zoneTemplateMonitorOrientation == MonitorOrientation.PortraitBottomOnRight)
                            {
                                portraitZoneTemplates.Add(newZoneTemplate);
                            }
                            else
                            {
                                landscapeZoneTemplates.Add(newZoneTemplate);
                            }
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Continues only while the next node is an element or whitespace. It stops at the first
        /// other node, such as the closing ZoneTemplateItems tag, and returns an empty list if no
        /// items come first. Elements other than the two item names are passed over without being
        /// parsed.
        /// </summary>
        public static List<ZoneTemplateItem> ReadZoneTemplateXml(XmlReader reader)
        {
            List<ZoneTemplateItem> zoneTemplateItems = new List<ZoneTemplateItem>();

            while (reader.Read() &&
                   (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "ZoneTemplateItem":
                    case "MosaicZoneTemplateItem":
                        {
                            ZoneTemplateItem zoneTemplateItem = ZoneTemplateItem.ReadXml(reader);
                            zoneTemplateItems.Add(zoneTemplateItem);
                            break;
                        }
                }
            }

            return zoneTemplateItems;
        }

        /// <summary>
        /// Attribute names match those read by ReadZoneTemplatesXml. Orientation is written with
        /// the enum's ToString, which the reader compares in lower case; for example, "Portrait" is
        /// read back as Portrait.
        /// </summary>
        public void WriteToXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("ZoneTemplate");
            writer.WriteAttributeString("name", ZoneTemplateLabel);
            writer.WriteAttributeString("monitorOverscan", ZoneTemplateMonitorOverscan);
            writer.WriteAttributeString("monitorOrientation", ZoneTemplateMonitorOrientation.ToString());

            writer.WriteStartElement("ZoneTemplateItems");
            foreach (ZoneTemplateItem zoneTemplateItem in ZoneTemplateItems)
            {
                zoneTemplateItem.WriteToXml(writer);
            }

            // The first call closes ZoneTemplateItems and the second closes ZoneTemplate, so the
            // two calls must stay in this order.
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        /// <summary>
        /// Returns false at the first item whose ZoneType the model rejects; an empty item list
        /// returns true.
        /// </summary>
        public bool IsZoneSupported(FenmeTecModel model)
        {
            foreach (ZoneTemplateItem zoneTemplateItem in ZoneTemplateItems)
            {
                if (!model.ZoneTypeSupported(zoneTemplateItem.ZoneType))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
