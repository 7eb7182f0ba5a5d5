/*
 * Gives a zone an image-mode index. The constructor, Clone, IsEqual and the XML write and read
 * hooks each carry ImageMode alongside the fields the base Zone handles.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Xml;
namespace BrightAuthor
{
    /// <summary>
    /// A zone of images only, scaled by its image mode.
    /// </summary>
    public partial class ImageZone : Zone
    {
        public ImageZone()
        {
        }

        public ImageZone(string name, int x, int y, int width, int height, string zoneType, string zoneID, int imageMode)
            : base(name, x, y, width, height, zoneType, zoneID)
        {
            ImageMode = imageMode;
        }

        /// <summary>
        /// Index of the image mode (see BrightAuthorUtils.GetImageModeSpec).
        /// </summary>
        public int ImageMode { get; set; }

        public override object Clone()
        {
            return Copy(new ImageZone(Name, X, Y, Width, Height, ZoneType, ZoneID, ImageMode));
        }

        public override bool IsEqual(object obj)
        {
            // The exact runtime types must match, so a zone of a derived type never equals an
            // ImageZone, even with the same fields.
            if (obj == null || GetType() != obj.GetType())
                return false;

            if (((ImageZone)obj).ImageMode != ImageMode)
                return false;

            return base.IsEqual(obj);
        }

        protected override void WriteZoneSpecificParameters(XmlTextWriter writer)
        {
            // Invariant culture keeps the number in the same form whatever the machine's locale.
            writer.WriteElementString("imageMode", ImageMode.ToString(CultureInfo.InvariantCulture));
        }

        protected override void ReadZoneSpecificParameters(XmlElement parametersElement, Dictionary<string, string> parameters)
        {
            // The current ImageMode is passed as the fallback value for ReadInt.
            ImageMode = ReadInt(parameters, "imageMode", ImageMode);
        }

        public override int GetHashCode()
        {
            // Only the base fields are hashed. Zones that differ only in ImageMode share a hash,
            // which still keeps equal zones hashing alike.
            return base.GetHashCode();
        }
    }
}
