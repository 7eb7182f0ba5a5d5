/*
 * Describes when a time clock event fires as one of four spec classes. Each spec class writes a
 * "type" element followed by its own fields, and FromElement reads "type" back to build the
 * matching class. TimeClockEvent is a UserEvent named "timeClockEvent" that holds one spec: it
 * clones the spec, writes it as the event's parameters and rebuilds it on read. Every number and
 * date is written and parsed in the invariant culture, so files read back the same under any
 * locale.
 */
using System;
using System.Globalization;
using System.Xml;
using System.Xml.Linq;

namespace BrightAuthor
{
	/// <summary>
	/// When a time clock event fires: once at a date and time, at a date and time held by a user
	/// variable, or daily on some days of the week (once, or periodically between two times).
	/// Times of day are minutes after midnight.
	/// </summary>
	public abstract class TimeClockEventSpec
	{
		public TimeClockEventSpec Clone()
		{
			// This is a shallow copy. The fields of every subclass are value types or strings, so
			// the copy shares nothing that can be changed in place.
			return (TimeClockEventSpec)MemberwiseClone();
		}

		internal abstract void WriteToXml(XmlTextWriter writer);

		internal static TimeClockEventSpec FromElement(XElement parameters)
		{
			// The "type" text picks the subclass. Any other value falls through to return null.
			switch (BSEvent.GetString(parameters, "type"))
			{
				case "dateTime":
					// This parses the "s" pattern that TimeClockDateTime writes, which is
					// yyyy-MM-ddTHH:mm:ss.
					return new TimeClockDateTime() { DateTime = DateTime.Parse(BSEvent.GetString(parameters, "dateTime"), CultureInfo.InvariantCulture) };
				case "dateTimeByUserVariable":
					return new TimeClockDateTimeByUserVariable() { UserVariableName = BSEvent.GetString(parameters, "userVariableName") };
				case "dailyOnce":
					return new TimeClockDailyOnce() { DaysOfWeek = GetInt(parameters, "daysOfWeek"), EventTime = GetInt(parameters, "eventTime") };
				case "dailyPeriodic":
					return new TimeClockDailyPeriodic()
					{
						DaysOfWeek = GetInt(parameters, "daysOfWeek"),
						StartTime = GetInt(parameters, "startTime"),
						EndTime = GetInt(parameters, "endTime"),
						IntervalTime = GetInt(parameters, "intervalTime")
					};
			}
			// With an unknown type the owning TimeClockEvent is left with no spec, and it then
			// writes no parameters at all.
			return null;
		}

		private static int GetInt(XElement parameters, string name)
		{
			// int.Parse throws when the text is not an integer, so a bad field stops the whole
			// read instead of falling back to a default.
			return int.Parse(BSEvent.GetString(parameters, name), CultureInfo.InvariantCulture);
		}
	}

	public class TimeClockDateTime : TimeClockEventSpec
	{
		public DateTime DateTime { get; set; }

		internal override void WriteToXml(XmlTextWriter writer)
		{
			writer.WriteElementString("type", "dateTime");
			// The "s" pattern carries no time zone offset and no fractional seconds, so both of
			// these are lost on a round trip.
			writer.WriteElementString("dateTime", DateTime.ToString("s", CultureInfo.InvariantCulture));
		}
	}

	public class TimeClockDateTimeByUserVariable : TimeClockEventSpec
	{
		public string UserVariableName { get; set; }

		internal override void WriteToXml(XmlTextWriter writer)
		{
			writer.WriteElementString("type", "dateTimeByUserVariable");
			writer.WriteElementString("userVariableName", UserVariableName);
		}
	}

	/// <summary>
	/// DaysOfWeek holds one bit a day, Sunday being bit 0.
	/// </summary>
	public abstract class TimeClockDaily : TimeClockEventSpec
	{
		/// <summary>
		/// For example, Monday and Friday are bits 1 and 5, giving 2 + 32 = 34; all seven days give
		/// 127.
		/// </summary>
		public int DaysOfWeek { get; set; }
	}

	public class TimeClockDailyOnce : TimeClockDaily
	{
		/// <summary>
		/// This is minutes after midnight; for example, 8:30 is 8 × 60 + 30 = 510.
		/// </summary>
		public int EventTime { get; set; }

		internal override void WriteToXml(XmlTextWriter writer)
		{
			writer.WriteElementString("type", "dailyOnce");
			writer.WriteElementString("daysOfWeek", DaysOfWeek.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("eventTime", EventTime.ToString(CultureInfo.InvariantCulture));
		}
	}

	public class TimeClockDailyPeriodic : TimeClockDaily
	{
		public int StartTime { get; set; }

		public int EndTime { get; set; }

		public int IntervalTime { get; set; }

		internal override void WriteToXml(XmlTextWriter writer)
		{
			writer.WriteElementString("type", "dailyPeriodic");
			writer.WriteElementString("daysOfWeek", DaysOfWeek.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("startTime", StartTime.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("endTime", EndTime.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("intervalTime", IntervalTime.ToString(CultureInfo.InvariantCulture));
		}
	}

	public partial class TimeClockEvent : UserEvent
	{
		public TimeClockEvent()
		{
			// This name is what identifies the kind of user event.
			UserEventName = "timeClockEvent";
		}

		public TimeClockEventSpec TimeClockEventSpec { get; set; }

		protected override void CopyTo(UserEvent copy)
		{
			TimeClockEvent timeClockEvent = (TimeClockEvent)copy;
			// A null spec stays null; otherwise the copy gets its own shallow clone.
			timeClockEvent.TimeClockEventSpec = TimeClockEventSpec == null ? null : TimeClockEventSpec.Clone();
		}

		protected override void WriteParameters(XmlTextWriter writer, bool publish)
		{
			if (TimeClockEventSpec != null)
			{
				TimeClockEventSpec.WriteToXml(writer);
			}
		}

		protected override void ReadParameters(XElement parameters)
		{
			// The name on the right refers to the class, because FromElement is static. Any
			// earlier spec is replaced, possibly by null.
			TimeClockEventSpec = TimeClockEventSpec.FromElement(parameters);
		}
	}
}
