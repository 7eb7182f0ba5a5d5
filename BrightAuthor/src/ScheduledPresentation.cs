/*
 * Models one schedule entry for a presentation: when it starts, how long it runs in minutes, and
 * whether and how it repeats. A repeat is held as a pattern name, a daily sub-pattern, a weekday
 * bit mask, and start and end dates. Constructors and Assign fill the private fields, which the
 * properties expose, and EventDate and StartTime split the single event DateTime into a day and
 * minutes since midnight. WriteToXml and ReadXml move an entry to and from a scheduledPresentation
 * XML element that nests the presentation's own element. CalculateExpirationDate combines the
 * fields to find when the entry's last showing ends, in UTC.
 */
using System;
using System.Xml;

namespace BrightAuthor
{
    public class ScheduledPresentation
    {
        private PresentationToSchedule _presentationToSchedule;
        private DateTime _eventDateTime = DateTime.Now;
        private int _duration = 30;
        private bool _allDayEveryDay = false;
        private bool _recurrence = false;
        private string _recurrencePattern = "";
        private string _recurrencePatternDaily = "";
        /// <summary>
        /// Weekday bit mask in which bit n stands for DayOfWeek value n, so Sunday is 1, Monday 2
        /// and Saturday 64. A Monday-and-Wednesday schedule is 2 + 8 = 10. CalculateExpirationDate
        /// reads it only when RecurrencePattern is "Weekly".
        /// </summary>
        private int _recurrencePatternDaysOfWeek = 0;
        private DateTime _recurrenceStartDate = DateTime.Now;
        private bool _recurrenceGoesForever = false;
        private DateTime _recurrenceEndDate = DateTime.Now;
        private bool _interruption = false;


        /// <summary>
        /// Takes every value as given, with no checks, and is the only constructor that sets
        /// Interruption from an argument.
        /// </summary>
        public ScheduledPresentation(PresentationToSchedule presentationToSchedule, DateTime eventDateTime, int duration, bool allDayEveryDay, 
            bool recurrence, string recurrencePattern, string recurrencePatternDaily, int recurrencePatternDaysOfWeek, DateTime recurrenceStartDate,
            bool recurrenceGoesForever, DateTime recurrenceEndDate, bool interruption)
        {
            PresentationToSchedule = presentationToSchedule;
            _eventDateTime = eventDateTime;
            _duration = duration;
            _allDayEveryDay = allDayEveryDay;
            _recurrence = recurrence;
            _recurrencePattern = recurrencePattern;
            _recurrencePatternDaily = recurrencePatternDaily;
            _recurrencePatternDaysOfWeek = recurrencePatternDaysOfWeek;
            _recurrenceStartDate = recurrenceStartDate;
            _recurrenceGoesForever = recurrenceGoesForever;
            _recurrenceEndDate = recurrenceEndDate;
            _interruption = interruption;
        }
        
        // constructor to set date/time and duration
        public ScheduledPresentation(DateTime eventDate, int startTimeInMinutes, int duration)
        {
            // The start is eventDate plus the offset, so midnight plus 570 minutes gives 09:30. If
            // eventDate already carries a time of day, the offset is added on top of it.
            _eventDateTime = eventDate.AddMinutes(startTimeInMinutes);
            _duration = duration;

            // These recurrence defaults are shared by the three short constructors: recurrence
            // off, daily every-day pattern, a mask holding only today's bit, starting today at
            // midnight and running forever. The end date one year out is ignored by
            // CalculateExpirationDate while RecurrenceGoesForever is true.
            AllDayEveryDay = false;
            Recurrence = false;
            RecurrencePattern = "Daily";
            RecurrencePatternDaily = "EveryDay";
            double n = 2;
            // Raising 2 to today's DayOfWeek gives today's single bit, e.g. Wednesday (3) gives 8.
            RecurrencePatternDaysOfWeek = (int)Math.Pow(n, (int)DateTime.Now.Date.DayOfWeek);
            RecurrenceStartDate = DateTime.Now.Date;
            RecurrenceGoesForever = true;
            RecurrenceEndDate = DateTime.Now.Date.AddYears(1);
        }
        
        /// <summary>
        /// Same as the date-and-offset constructor, but also attaches the presentation.
        /// </summary>
        public ScheduledPresentation(PresentationToSchedule presentationToSchedule, DateTime eventDate, int startTimeInMinutes, int duration)
        {
            PresentationToSchedule = presentationToSchedule;
            _eventDateTime = eventDate.AddMinutes(startTimeInMinutes);
            _duration = duration;

            AllDayEveryDay = false;
            Recurrence = false;
            RecurrencePattern = "Daily";
            RecurrencePatternDaily = "EveryDay";
            double n = 2;
            RecurrencePatternDaysOfWeek = (int)Math.Pow(n, (int)DateTime.Now.Date.DayOfWeek);
            RecurrenceStartDate = DateTime.Now.Date;
            RecurrenceGoesForever = true;
            RecurrenceEndDate = DateTime.Now.Date.AddYears(1);
        }

        /// <summary>
        /// EventDateTime keeps the construction moment and Duration keeps 30 from the field
        /// initializers. Interruption stays false and PresentationToSchedule stays null.
        /// </summary>
        public ScheduledPresentation()
        {
            AllDayEveryDay = false;
            Recurrence = false;
            RecurrencePattern = "Daily";
            RecurrencePatternDaily = "EveryDay";
            double n = 2;
            RecurrencePatternDaysOfWeek = (int)Math.Pow(n, (int)DateTime.Now.Date.DayOfWeek);
            RecurrenceStartDate = DateTime.Now.Date;
            RecurrenceGoesForever = true;
            RecurrenceEndDate = DateTime.Now.Date.AddYears(1);
        }
        
        /// <summary>
        /// Shallow copy: the clone shares the same PresentationToSchedule instance, so edits to its
        /// name or path show in both. The fields are copied directly after the default constructor
        /// runs, overwriting its recurrence defaults.
        /// </summary>
        public ScheduledPresentation Clone()
        {
            ScheduledPresentation clonedScheduledPresentation = new ScheduledPresentation();
            clonedScheduledPresentation.PresentationToSchedule = PresentationToSchedule;
        
            clonedScheduledPresentation._eventDateTime = _eventDateTime;
            clonedScheduledPresentation._duration = _duration;
            clonedScheduledPresentation._allDayEveryDay = _allDayEveryDay;
            clonedScheduledPresentation._recurrence = _recurrence;
            clonedScheduledPresentation._recurrencePattern = _recurrencePattern;
            clonedScheduledPresentation._recurrencePatternDaily = _recurrencePatternDaily;
            clonedScheduledPresentation._recurrencePatternDaysOfWeek = _recurrencePatternDaysOfWeek;
            clonedScheduledPresentation._recurrenceStartDate = _recurrenceStartDate;
            clonedScheduledPresentation._recurrenceGoesForever = _recurrenceGoesForever;
            clonedScheduledPresentation._recurrenceEndDate = _recurrenceEndDate;
            clonedScheduledPresentation._interruption = _interruption;

            return clonedScheduledPresentation;
        }
        
        //The method that performs the comparison of the objects in question
        public bool IsEqual(object obj)
        {
            // Same exact-type rule as PresentationToSchedule.IsEqual.
            if (obj == null || !GetType().Equals(obj.GetType()))
            {
                return false;
            }
            else
            {
                // This instance's PresentationToSchedule must be non-null because its IsEqual is
                // called next. The other side's may be null, which yields false.
                ScheduledPresentation objScheduledPresentation = (ScheduledPresentation)obj;

                // if nested presentationTOSchedule not the same, return false
                if (!(PresentationToSchedule.IsEqual(objScheduledPresentation.PresentationToSchedule)))
                    return false;

                // Two all-day-every-day entries for the same presentation count as equal, whatever
                // their times, durations or recurrence settings.
                if (objScheduledPresentation.AllDayEveryDay && AllDayEveryDay)
                    return true;

                // Otherwise every field must match, with DateTimes compared to the tick. Because
                // the XML form keeps whole seconds, an entry read back can differ from one whose
                // times carried fractions of a second.
                bool result = ((objScheduledPresentation._eventDateTime == _eventDateTime) &&
                               (objScheduledPresentation._duration == _duration) &&
                               (objScheduledPresentation._allDayEveryDay == _allDayEveryDay) &&
                               (objScheduledPresentation._recurrence == _recurrence) &&
                               (objScheduledPresentation._recurrencePattern == _recurrencePattern) &&
                               (objScheduledPresentation._recurrencePatternDaily == _recurrencePatternDaily) && 
                               (objScheduledPresentation._recurrencePatternDaysOfWeek == _recurrencePatternDaysOfWeek) &&
                               (objScheduledPresentation._recurrenceStartDate == _recurrenceStartDate) &&
                               (objScheduledPresentation._recurrenceGoesForever == _recurrenceGoesForever) &&
                               (objScheduledPresentation._recurrenceEndDate == _recurrenceEndDate) &&
                               (objScheduledPresentation._interruption == _interruption));
                return result;
            }
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <summary>
        /// Overwrites this instance's fields in place, so existing references to this object see
        /// the new values. The PresentationToSchedule reference is shared, not copied.
        /// </summary>
        public void Assign(ScheduledPresentation scheduledPresentation)
        {
            this.PresentationToSchedule = scheduledPresentation.PresentationToSchedule;
            _eventDateTime = scheduledPresentation._eventDateTime;
            _duration = scheduledPresentation._duration;
            _allDayEveryDay = scheduledPresentation._allDayEveryDay;
            _recurrence = scheduledPresentation._recurrence;
            _recurrencePattern = scheduledPresentation._recurrencePattern;
            _recurrencePatternDaily = scheduledPresentation._recurrencePatternDaily;
            _recurrencePatternDaysOfWeek = scheduledPresentation._recurrencePatternDaysOfWeek;
            _recurrenceStartDate = scheduledPresentation._recurrenceStartDate;
            _recurrenceGoesForever = scheduledPresentation._recurrenceGoesForever;
            _recurrenceEndDate = scheduledPresentation._recurrenceEndDate;
            _interruption = scheduledPresentation._interruption;
        }

        // Properties
        public PresentationToSchedule PresentationToSchedule 
        { 
            get { return _presentationToSchedule; }
            set { _presentationToSchedule = value;  }
        }

        public DateTime EventDateTime 
        { 
            get { return _eventDateTime; }
            set { _eventDateTime = value; }
        }

        public DateTime EventDate
        {
            get { return _eventDateTime.Date; }
            // Keeps the current hour and minute and drops seconds; the rebuilt value has
            // DateTimeKind.Unspecified.
            set { _eventDateTime = new DateTime(value.Year, value.Month, value.Day, _eventDateTime.Hour, _eventDateTime.Minute, 0); }
        }

        public int StartTime
        {
            // Minutes since midnight, so 09:30 reads as 570.
            get { return _eventDateTime.Hour * 60 + _eventDateTime.Minute; }
            // Splits 570 into hour 9 and minute 30 on the same day, zeroing seconds. Values
            // outside 0 to 1439 make the DateTime constructor throw.
            set { int hr = value / 60; int min = value % 60; _eventDateTime = new DateTime(_eventDateTime.Year, _eventDateTime.Month, _eventDateTime.Day, hr, min, 0); }
        }

        public int Duration 
        { 
            get { return _duration; }
            set  { _duration = value;  }
        }

        public bool AllDayEveryDay
        {
            get { return _allDayEveryDay; }
            set { _allDayEveryDay = value; }
        }

        public bool Recurrence
        {
            get { return _recurrence; }
            set { _recurrence = value; }
        }

        public string RecurrencePattern
        {
            get { return _recurrencePattern; }
            set { _recurrencePattern = value; }
        }

        public string RecurrencePatternDaily
        {
            get { return _recurrencePatternDaily; }
            set { _recurrencePatternDaily = value; }
        }

        public int RecurrencePatternDaysOfWeek
        {
            get { return _recurrencePatternDaysOfWeek; }
            set { _recurrencePatternDaysOfWeek = value; }
        }

        public DateTime RecurrenceStartDate
        {
            get { return _recurrenceStartDate; }
            set { _recurrenceStartDate = value; }
        }

        public bool RecurrenceGoesForever
        {
            get { return _recurrenceGoesForever; }
            set { _recurrenceGoesForever = value; }
        }

        public DateTime RecurrenceEndDate
        {
            get { return _recurrenceEndDate; }
            set { _recurrenceEndDate = value; }
        }

        public bool Interruption  
        { 
            get { return _interruption; }
            set { _interruption = value; }
        }

        /// <summary>
        /// Writes the nested presentationToSchedule element first, so PresentationToSchedule must
        /// be set, then each field as its own child element. Dates use the "s" pattern
        /// yyyy-MM-ddTHH:mm:ss with no offset or fraction. Booleans use their True/False text,
        /// which ReadXml's Convert.ToBoolean accepts.
        /// </summary>
        public void WriteToXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("scheduledPresentation");

            PresentationToSchedule.WriteToXml(writer);
            writer.WriteElementString("dateTime", this.EventDateTime.ToString("s"));
            writer.WriteElementString("duration", this.Duration.ToString());
            writer.WriteElementString("allDayEveryDay", this.AllDayEveryDay.ToString());
            writer.WriteElementString("recurrence", this.Recurrence.ToString());
            writer.WriteElementString("recurrencePattern", this.RecurrencePattern);
            writer.WriteElementString("recurrencePatternDaily", this.RecurrencePatternDaily);
            writer.WriteElementString("recurrencePatternDaysOfWeek", this.RecurrencePatternDaysOfWeek.ToString());
            writer.WriteElementString("recurrenceStartDate", this.RecurrenceStartDate.ToString("s"));
            writer.WriteElementString("recurrenceGoesForever", this.RecurrenceGoesForever.ToString());
            writer.WriteElementString("recurrenceEndDate", this.RecurrenceEndDate.ToString("s"));
            writer.WriteElementString("interruption", Interruption.ToString());

            writer.WriteEndElement();
        }
        
        /// <summary>
        /// Called with the reader on a scheduledPresentation element, it reads children in any
        /// order until a node that is neither an element nor whitespace. A nested
        /// presentationToSchedule element goes to PresentationToSchedule.ReadXml, which reads that
        /// element's children and returns at the first other node; this loop then continues from
        /// there.
        /// </summary>
        public static ScheduledPresentation ReadXml(XmlReader reader)
        {
            // These are the results for absent elements: AllDayEveryDay becomes true, Duration 0,
            // the dates the current time, and PresentationToSchedule stays null.
            PresentationToSchedule presentationToSchedule = null;
            DateTime dateTime = DateTime.Now;
            int duration = 0;
            bool allDayEveryDay = true;
            bool recurrence = false;
            string recurrencePattern = "";
            string recurrencePatternDaily = "";
            int recurrencePatternDaysOfWeek = 0;
            DateTime recurrenceStartDate = DateTime.Now;
            bool recurrenceGoesForever = false;
            DateTime recurrenceEndDate = DateTime.Now;
            bool interruption = false;

            while (reader.Read() && ((reader.NodeType == XmlNodeType.Element) || (reader.NodeType == XmlNodeType.Whitespace)))
            {

                switch (reader.LocalName)
                {
                    case "presentationToSchedule":
                        presentationToSchedule = PresentationToSchedule.ReadXml(reader);
                        break;

                    case "dateTime":
                        // On unparsable text, TryParse sets the value to DateTime.MinValue instead
                        // of throwing. The numeric and boolean fields below use Convert, which
                        // throws FormatException on bad text.
                        DateTime.TryParse(reader.ReadString(), out dateTime);
                        break;

                    case "duration":
                        duration = Convert.ToInt32(reader.ReadString());
                        break;

                    case "allDayEveryDay":
                        allDayEveryDay = Convert.ToBoolean(reader.ReadString());
                        break;

                    case "recurrence":
                        recurrence = Convert.ToBoolean(reader.ReadString());
                        break;

                    case "recurrencePattern":
                        recurrencePattern = reader.ReadString();
                        break;

                    case "recurrencePatternDaily":
                        recurrencePatternDaily = reader.ReadString();
                        break;

                    case "recurrencePatternDaysOfWeek":
                        recurrencePatternDaysOfWeek = Convert.ToInt32(reader.ReadString());
                        break;

                    case "recurrenceStartDate":
                        DateTime.TryParse(reader.ReadString(), out recurrenceStartDate);
                        break;

                    case "recurrenceGoesForever":
                        recurrenceGoesForever = Convert.ToBoolean(reader.ReadString());
                        break;

                    case "recurrenceEndDate":
                        DateTime.TryParse(reader.ReadString(), out recurrenceEndDate);
                        break;

                    case "interruption":
                        interruption = Convert.ToBoolean(reader.ReadString());
                        break;

                    default:
                        //ignore everything else till we find something we can parse
                        break;
                }
            }

            // Every recurrence default set by the default constructor is replaced by the parsed
            // values below.
            ScheduledPresentation tmpScheduledPresentation = new ScheduledPresentation();
            tmpScheduledPresentation.PresentationToSchedule = presentationToSchedule;
            tmpScheduledPresentation.EventDateTime = dateTime;
            tmpScheduledPresentation.Duration = duration;
            tmpScheduledPresentation.AllDayEveryDay = allDayEveryDay;
            tmpScheduledPresentation.Recurrence = recurrence;
            tmpScheduledPresentation.RecurrencePattern = recurrencePattern;
            tmpScheduledPresentation.RecurrencePatternDaily = recurrencePatternDaily;
            tmpScheduledPresentation.RecurrencePatternDaysOfWeek = recurrencePatternDaysOfWeek;
            tmpScheduledPresentation.RecurrenceStartDate = recurrenceStartDate;
            tmpScheduledPresentation.RecurrenceGoesForever = recurrenceGoesForever;
            tmpScheduledPresentation.RecurrenceEndDate = recurrenceEndDate;
            tmpScheduledPresentation.Interruption = interruption;

            return tmpScheduledPresentation;
        }

        /// <summary>
        /// Returns, in UTC, when the entry's last showing ends. All-day entries and endless
        /// recurrences give DateTime.MaxValue, and a single event ends at its start plus Duration.
        /// A bounded recurrence ends on its last occurring day at the event's clock time plus
        /// Duration.
        /// </summary>
        public DateTime CalculateExpirationDate()
        {
            DateTime expirationDate = DateTime.Now;

            if (AllDayEveryDay)
            {
                expirationDate = DateTime.MaxValue;
            }
            else if (!Recurrence)
            {
                expirationDate = EventDateTime;
                expirationDate = expirationDate.AddMinutes(Duration);
            }
            else if (RecurrenceGoesForever)
            {
                expirationDate = DateTime.MaxValue;
            }
            else
            {
                expirationDate = RecurrenceEndDate;

                // Turns the end date's weekday into its bit in the same mask layout as
                // RecurrencePatternDaysOfWeek.
                int intDayOfWeek = (int)Math.Pow(2, (int)expirationDate.DayOfWeek);

                int recurrenceDaysOfWeek = 0;
                // Chooses the weekday mask: Weekly uses the stored mask. Otherwise the daily
                // sub-pattern gives 127 for EveryDay (all seven bits), 62 for EveryWeekday (Monday
                // to Friday), and 65 for anything else (Sunday and Saturday).
                if (RecurrencePattern == "Weekly")
                    recurrenceDaysOfWeek = RecurrencePatternDaysOfWeek;
                else if (RecurrencePatternDaily == "EveryDay")
                    recurrenceDaysOfWeek = 0 + 1 + 2 + 4 + 8 + 16 + 32 + 64;
                else if (RecurrencePatternDaily == "EveryWeekday")
                    recurrenceDaysOfWeek = 0 + 2 + 4 + 8 + 16 + 32;
                else
                    recurrenceDaysOfWeek = 0 + 1 + 64;

                // Walks back from the end date to the nearest day in the mask, testing at most
                // seven days. A Saturday end (64) with EveryWeekday (62) fails once and stops on
                // Friday (32). With a mask of 0, it ends seven days back.
                for (int ti = 7; ti >0; ti--)
                {
                    if ((intDayOfWeek & recurrenceDaysOfWeek) != 0)
                        break;
                    expirationDate = expirationDate.AddDays(-1);
                    intDayOfWeek = (int)Math.Pow(2, (int)expirationDate.DayOfWeek);
                }
                // Puts the event's hour and minute on the found day and adds Duration, so a 14:00
                // start with 30 minutes gives 14:30 that day.
                expirationDate = new DateTime(expirationDate.Year, expirationDate.Month, expirationDate.Day, EventDateTime.Hour, EventDateTime.Minute, 0);
                expirationDate = expirationDate.AddMinutes(Duration);
            }

            // ConvertTimeToUtc treats Unspecified-kind values as local time, so the result is
            // shifted by the machine's UTC offset.
            return TimeZoneInfo.ConvertTimeToUtc(expirationDate);
        }
    }
}
