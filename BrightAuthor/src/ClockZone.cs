/*
 * A zone that keeps three settings beyond the base Zone: whether it shows time or date, a Widget
 * and a rotation string. Cloning, comparing, XML writing and XML reading each handle these three,
 * then pass the rest to the base class.
 */
using System.Collections.Generic;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// A zone that shows the time or the date, in the look its Widget gives, turned by its
    /// rotation.
    /// </summary>
    public partial class ClockZone : Zone
    {
        public ClockZone()
        {
        }

        public ClockZone(string name, int x, int y, int width, int height, string zoneType, string zoneID,
            bool displayTime, Widget widget, string rotation)
            : base(name, x, y, width, height, zoneType, zoneID)
        {
            DisplayTime = displayTime;
            Widget = widget;
            Rotation = rotation;
        }

        /// <summary>
        /// True for the time, false for the date.
        /// </summary>
        public bool DisplayTime { get; set; }

        public Widget Widget { get; set; }
        public string Rotation { get; set; }

        public override object Clone()
        {
            ClockZone zone = new ClockZone();
            zone.DisplayTime = DisplayTime;
            // The widget is copied with Copy rather than shared, so changing the clone's widget
            // leaves this zone's widget alone.
            zone.Widget = Widget == null ? null : Widget.Copy();
            zone.Rotation = Rotation;
            return Copy(zone);
        }

        public override bool IsEqual(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
                return false;

            ClockZone zone = (ClockZone)obj;
            // Two null widgets count as equal, while a null and a non-null widget count as
            // unequal.
            if (zone.DisplayTime != DisplayTime || zone.Rotation != Rotation ||
                (Widget == null ? zone.Widget != null : !Widget.IsEqual(zone.Widget)))
            {
                return false;
            }

            return base.IsEqual(obj);
        }

        protected override void WriteZoneSpecificParameters(XmlTextWriter writer)
        {
            // bool.ToString writes "True" or "False".
            writer.WriteElementString("displayTime", DisplayTime.ToString());
            writer.WriteElementString("rotation", Rotation);
            if (Widget != null)
                Widget.WriteToXml(writer, Publishing);
        }

        protected override void ReadZoneSpecificParameters(XmlElement parametersElement, Dictionary<string, string> parameters)
        {
            // Each read falls back to the current value, so a key missing from the parameters
            // leaves that setting as it was.
            DisplayTime = ReadBool(parameters, "displayTime", DisplayTime);
            Rotation = ReadString(parameters, "rotation", Rotation);
            Widget = ReadElement(parametersElement, "widget", Widget.ReadFromXml);
        }

        public override int GetHashCode()
        {
            // The hash comes from the base only. It stays consistent with IsEqual, which also
            // requires base.IsEqual, though zones differing only in clock settings share a hash.
            return base.GetHashCode();
        }
    }
}
