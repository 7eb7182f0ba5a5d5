/*
 * A zone subtype with no state of its own; Clone builds a new instance from the current geometry,
 * type and ID and passes it to the base Copy, and equality adds an exact runtime-type check before
 * the base comparison.
 */
using System;
using System.Windows;

namespace BrightAuthor
{
    public class BackgroundImageZone : Zone
    {
        public BackgroundImageZone(string name, int xStart, int yStart, int width, int height, string zoneType, string id) : 
            base(name, xStart, yStart, width, height, zoneType, id)
        { }

        #region Copy/Clone
        public override object Clone()
        {
            BackgroundImageZone z = new BackgroundImageZone(Name, X, Y, Width, Height, ZoneType, ZoneID);
            return Copy(z);
        }
        #endregion

        #region Equal
		public override bool IsEqual(object obj)
        {
			// Comparing GetType exactly means a BackgroundImageZone never equals a base Zone or
			// another subtype, even when every base field matches.
			if (obj == null || this.GetType() != obj.GetType())
			{
				return false;
			}
			return base.IsEqual(obj);
		}
        #endregion

        #region Get HashCode
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion
    }
}
