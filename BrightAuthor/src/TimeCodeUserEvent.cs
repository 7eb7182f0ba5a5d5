/*
 * Keeps an ordered list of timed commands for audio and video time code events, where both kinds
 * share the copying and XML handling and differ only in their event name. The list is rebuilt, not
 * appended to, on copy and on read, so a copy never shares a list with its original.
 * VideoTimeCodeUserEvent can also load the list straight from an element on its own. The same file
 * defines a rectangular touch event, which keeps a screen rectangle plus two image names and
 * writes the numbers in the invariant culture.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

namespace BrightAuthor
{
	/// <summary>
	/// Commands run at time codes of the audio or video playing in the state.
	/// </summary>
	public abstract partial class TimeCodeUserEvent : UserEvent
	{
		/// <summary>
		/// The list starts empty, so the loops below run cleanly on a new event.
		/// </summary>
		private List<TimedFenmeTecCmd> _timedFenmeTecCmds = new List<TimedFenmeTecCmd>();

		public List<TimedFenmeTecCmd> TimedFenmeTecCmds
		{
			get { return _timedFenmeTecCmds; }
			set { _timedFenmeTecCmds = value; }
		}

		protected override void CopyTo(UserEvent copy)
		{
			TimeCodeUserEvent timeCodeUserEvent = (TimeCodeUserEvent)copy;
			// The copy gets a fresh list, and each entry is built anew from its cloned command and
			// the same Timeout. Adding to or removing from one event's list therefore leaves the
			// other's unchanged.
			timeCodeUserEvent.TimedFenmeTecCmds = new List<TimedFenmeTecCmd>();
			foreach (TimedFenmeTecCmd timedFenmeTecCmd in TimedFenmeTecCmds)
			{
				timeCodeUserEvent.TimedFenmeTecCmds.Add(new TimedFenmeTecCmd(timedFenmeTecCmd.Clone(), timedFenmeTecCmd.Timeout));
			}
		}

		protected override void WriteParameters(XmlTextWriter writer, bool publish)
		{
			// Commands are written in list order; an empty list writes nothing.
			foreach (TimedFenmeTecCmd timedFenmeTecCmd in TimedFenmeTecCmds)
			{
				timedFenmeTecCmd.WriteToXml(writer, publish);
			}
		}

		protected override void ReadParameters(XElement parameters)
		{
			// A new list replaces the old one, so reading twice does not duplicate commands.
			TimedFenmeTecCmds = new List<TimedFenmeTecCmd>();
			// Only direct children named "timedFenmeTecCmd" are read; other children are ignored.
			foreach (XElement element in parameters.Elements("timedFenmeTecCmd"))
			{
				TimedFenmeTecCmds.Add(TimedFenmeTecCmd.FromTimedElement(element));
			}
		}
	}

	public class AudioTimeCodeUserEvent : TimeCodeUserEvent
	{
		public AudioTimeCodeUserEvent()
		{
			UserEventName = "audioTimeCodeEvent";
		}
	}

	public class VideoTimeCodeUserEvent : TimeCodeUserEvent
	{
		public VideoTimeCodeUserEvent()
		{
			UserEventName = "videoTimeCodeEvent";
		}

		/// <summary>
		/// Reads the timed commands held by the element the reader stands on (a file of
		/// exported time code commands).
		/// </summary>
		public static new VideoTimeCodeUserEvent ReadXml(XmlReader reader)
		{
			VideoTimeCodeUserEvent videoTimeCodeUserEvent = new VideoTimeCodeUserEvent();
			// The element is loaded from the node the reader stands on.
			XElement element = LoadElement(reader);
			XElement parameters = element.Element("parameters");
			// This accepts both a full event element with a "parameters" child and a bare element
			// that directly holds the timed commands.
			videoTimeCodeUserEvent.ReadParameters(parameters ?? element);
			return videoTimeCodeUserEvent;
		}
	}

	/// <summary>
	/// A touch in a rectangle of the screen; OnBitmap and OffBitmap are optional images shown
	/// over the region.
	/// </summary>
	public partial class RectangularTouchUserEvent : UserEvent
	{
		public RectangularTouchUserEvent()
		{
			UserEventName = "rectangularTouchEvent";
			// Empty strings rather than null mean that WriteParameters always has text to write
			// for both images.
			OnBitmap = string.Empty;
			OffBitmap = string.Empty;
		}

		public double X { get; set; }

		public double Y { get; set; }

		public double Width { get; set; }

		public double Height { get; set; }

		public string OnBitmap { get; set; }

		public string OffBitmap { get; set; }

		public override string Value
		{
			// The doubles take the current culture's format. For example, X 10, Y 20, Width 100
			// and Height 50 give "Touch 10,20 100x50".
			get { return "Touch " + X + "," + Y + " " + Width + "x" + Height; }
		}

		/// <summary>
		/// Only the geometry is taken from the region; OnBitmap and OffBitmap are left unchanged.
		/// </summary>
		public void UpdateValues(RectangularTouchRegion rectangularTouchRegion)
		{
			X = rectangularTouchRegion.X;
			Y = rectangularTouchRegion.Y;
			Width = rectangularTouchRegion.Width;
			Height = rectangularTouchRegion.Height;
		}

		protected override void WriteParameters(XmlTextWriter writer, bool publish)
		{
			// The invariant culture writes 10.5 as "10.5", which double.Parse on the read side
			// accepts on any locale.
			writer.WriteElementString("x", X.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteElementString("y", Y.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteElementString("width", Width.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteElementString("height", Height.ToString(System.Globalization.CultureInfo.InvariantCulture));
			writer.WriteElementString("onBitmap", OnBitmap);
			writer.WriteElementString("offBitmap", OffBitmap);
		}

		protected override void ReadParameters(XElement parameters)
		{
			// double.Parse throws when the text is not a number, so a bad field stops the read.
			X = double.Parse(GetString(parameters, "x"), System.Globalization.CultureInfo.InvariantCulture);
			Y = double.Parse(GetString(parameters, "y"), System.Globalization.CultureInfo.InvariantCulture);
			Width = double.Parse(GetString(parameters, "width"), System.Globalization.CultureInfo.InvariantCulture);
			Height = double.Parse(GetString(parameters, "height"), System.Globalization.CultureInfo.InvariantCulture);
			OnBitmap = GetString(parameters, "onBitmap");
			OffBitmap = GetString(parameters, "offBitmap");
		}
	}
}
