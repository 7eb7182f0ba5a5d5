/*
 * Models a GPS region event: GPSRegion holds a circle's centre and radius and converts them to and
 * from invariant-culture text, and GPSUserEvent writes that text to XML and rebuilds a new region
 * from it when read.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;

namespace BrightAuthor
{
	/// <summary>
	/// A circle on the map: centre in degrees, radius in miles or kilometres. A text that is not a
	/// number leaves the value as it was; the dialog checks the text before setting it.
	/// </summary>
	public class GPSRegion
	{
		public double Latitude { get; set; }

		public double Longitude { get; set; }

		public double Radius { get; set; }

		public bool RadiusUnitsInMiles { get; set; }

		public GPSRegion()
		{
			RadiusUnitsInMiles = true;
		}

		public GPSRegion Clone()
		{
			// A shallow copy is enough: every field is a value type, so the clone is fully
			// independent.
			return (GPSRegion)MemberwiseClone();
		}

		public string GetLatitudeAsString()
		{
			// Invariant culture always writes '.' as the decimal separator, so the text reads back
			// through Parse on any machine locale.
			return Latitude.ToString(CultureInfo.InvariantCulture);
		}

		public string GetLongitudeAsString()
		{
			return Longitude.ToString(CultureInfo.InvariantCulture);
		}

		public string GetRadiusAsString()
		{
			return Radius.ToString(CultureInfo.InvariantCulture);
		}

		public void SetLatitudeFromString(string value)
		{
			Latitude = Parse(value, Latitude);
		}

		public void SetLongitudeFromString(string value)
		{
			Longitude = Parse(value, Longitude);
		}

		public void SetRadiusFromString(string value)
		{
			Radius = Parse(value, Radius);
		}

		private static double Parse(string value, double current)
		{
			double result;
			// Float accepts sign, decimal point, exponent and surrounding spaces but no thousands
			// separators: "51.5" gives 51.5, while "51,5" or null fails and the current value is
			// kept.
			if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out result))
			{
				return result;
			}
			return current;
		}
	}

	/// <summary>
	/// Entering (EnterRegion) or leaving a GPS region.
	/// </summary>
	public partial class GPSUserEvent : UserEvent
	{
		public GPSUserEvent()
		{
			UserEventName = "gpsEvent";
			EnterRegion = true;
			GPSRegion = new GPSRegion();
		}

		public bool EnterRegion { get; set; }

		public GPSRegion GPSRegion { get; set; }

		public override string Value
		{
			// The radius is not shown: latitude 51.5 and longitude -0.1 give "GPS enter 51.5,
			// -0.1".
			get { return (EnterRegion ? "GPS enter " : "GPS exit ") + GPSRegion.GetLatitudeAsString() + ", " + GPSRegion.GetLongitudeAsString(); }
		}

		protected override void CopyTo(UserEvent copy)
		{
			((GPSUserEvent)copy).GPSRegion = GPSRegion.Clone();
		}

		protected override void WriteParameters(XmlTextWriter writer, bool publish)
		{
			writer.WriteElementString("enterRegion", EnterRegion.ToString());
			writer.WriteElementString("latitude", GPSRegion.GetLatitudeAsString());
			writer.WriteElementString("longitude", GPSRegion.GetLongitudeAsString());
			writer.WriteElementString("radius", GPSRegion.GetRadiusAsString());
			writer.WriteElementString("radiusUnitsInMiles", GPSRegion.RadiusUnitsInMiles.ToString());
		}

		protected override void ReadParameters(XElement parameters)
		{
			EnterRegion = GetBool(parameters, "enterRegion");
			// A fresh region starts with latitude, longitude and radius at 0, so an unparsable
			// value leaves that field at 0.
			GPSRegion = new GPSRegion();
			GPSRegion.SetLatitudeFromString(GetString(parameters, "latitude"));
			GPSRegion.SetLongitudeFromString(GetString(parameters, "longitude"));
			GPSRegion.SetRadiusFromString(GetString(parameters, "radius"));
			GPSRegion.RadiusUnitsInMiles = GetBool(parameters, "radiusUnitsInMiles");
		}
	}
}
