/*
 * Checks CalculateExpirationDate for a one-off entry, an open-ended recurrence and a bounded
 * weekend recurrence.
 */
using System;
using BrightAuthor;
using Xunit;

namespace BrightAuthor.Tests
{
    public class ScheduleTests
    {
        [Fact]
        public void BoundedWeekendRecurrenceExpiresOnTheLastWeekendDayBeforeItsEnd()
        {
            var sp = new ScheduledPresentation(new DateTime(2026, 1, 5), 14 * 60, 30);
            sp.Recurrence = true;
            sp.RecurrencePatternDaily = "EveryWeekend";
            sp.RecurrenceGoesForever = false;
            sp.RecurrenceEndDate = new DateTime(2026, 3, 13); // a Friday

            // The end date is a Friday, so the last weekend day is the Sunday before it; 14 * 60
            // plus 30 minutes gives 14:30 local time, which is then converted to UTC.
            DateTime expected = TimeZoneInfo.ConvertTimeToUtc(new DateTime(2026, 3, 8, 14, 30, 0));
            Assert.Equal(expected, sp.CalculateExpirationDate());
        }

        [Fact]
        public void OneOffEventExpiresAfterItsDurationAndOpenRecurrenceNever()
        {
            var sp = new ScheduledPresentation(new DateTime(2026, 1, 5), 9 * 60, 90);
            Assert.Equal(TimeZoneInfo.ConvertTimeToUtc(new DateTime(2026, 1, 5, 10, 30, 0)), sp.CalculateExpirationDate());

            sp.Recurrence = true;
            sp.RecurrenceGoesForever = true;
            // An unending recurrence expires at DateTime.MaxValue, which is returned without UTC
            // conversion.
            Assert.Equal(DateTime.MaxValue, sp.CalculateExpirationDate());
        }
    }
}
