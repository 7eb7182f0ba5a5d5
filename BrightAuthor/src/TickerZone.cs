/*
 * Holds a ticker zone's text look, its motion settings and its scroll speed, and carries these
 * three values through cloning, equality checks and the zone's XML parameters. Clone and IsEqual
 * handle the three ticker fields first and then hand over to the base Zone for the shared zone
 * fields. Writing and reading use the element names "textWidget" and "scrollSpeed" on both sides,
 * and reading also looks for "widget".
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// A zone of text lines from feeds: how the text looks (Widget), how it moves (TextWidget)
    /// and how fast it scrolls.
    /// </summary>
    public partial class TickerZone : Zone
    {
        /// <summary>
        /// Used by Clone. Widget and TextWidget start null and ScrollSpeed starts at zero.
        /// </summary>
        public TickerZone()
        {
        }

        /// <summary>
        /// Only Widget is given here, so TextWidget stays null until it is set or read.
        /// </summary>
        public TickerZone(string name, int x, int y, int width, int height, string zoneType, string zoneID, Widget widget)
            : base(name, x, y, width, height, zoneType, zoneID)
        {
            Widget = widget;
        }

        public Widget Widget { get; set; }
        public TextWidget TextWidget { get; set; }

        /// <summary>
        /// Scroll speed in the dialog's steps of 10000.
        /// </summary>
        public int ScrollSpeed { get; set; }

        public override object Clone()
        {
            TickerZone zone = new TickerZone();
            // A null widget stays null in the clone; otherwise the clone takes whatever Copy
            // returns.
            zone.Widget = Widget == null ? null : Widget.Copy();
            zone.TextWidget = TextWidget == null ? null : (TextWidget)TextWidget.Copy();
            zone.ScrollSpeed = ScrollSpeed;
            // The ticker fields are set before the base Copy receives the new zone, and its result
            // is what Clone returns.
            return Copy(zone);
        }

        public override bool IsEqual(object obj)
        {
            // The types must match exactly, so an instance of a subclass is never equal to a plain
            // TickerZone.
            if (obj == null || GetType() != obj.GetType())
                return false;

            TickerZone zone = (TickerZone)obj;
            // The checks are null-aware: two null widgets count as equal, and one null against one
            // set widget counts as different.
            if (zone.ScrollSpeed != ScrollSpeed ||
                (Widget == null ? zone.Widget != null : !Widget.IsEqual(zone.Widget)) ||
                (TextWidget == null ? zone.TextWidget != null : !TextWidget.IsEqual(zone.TextWidget)))
            {
                return false;
            }

            // The base comparison runs only once all three ticker fields match.
            return base.IsEqual(obj);
        }

        protected override void WriteZoneSpecificParameters(XmlTextWriter writer)
        {
            if (Widget != null)
                Widget.WriteToXml(writer, Publishing);
            if (TextWidget != null)
                TextWidget.WriteToXml(writer, false, "textWidget");
            // The invariant culture keeps the number readable on any machine locale.
            writer.WriteElementString("scrollSpeed", ScrollSpeed.ToString(CultureInfo.InvariantCulture));
        }

        protected override void ReadZoneSpecificParameters(XmlElement parametersElement, Dictionary<string, string> parameters)
        {
            Widget = ReadElement(parametersElement, "widget", Widget.ReadFromXml);
            TextWidget = ReadElement(parametersElement, "textWidget", TextWidget.ReadFromXml);
            // The current ScrollSpeed is passed as the fallback value to ReadInt.
            ScrollSpeed = ReadInt(parameters, "scrollSpeed", ScrollSpeed);
        }

        /// <summary>
        /// Only the base hash is used; none of the ticker fields affect it.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
