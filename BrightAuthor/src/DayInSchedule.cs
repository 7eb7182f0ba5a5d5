/*
 * Works out which scheduled presentations fall on one calendar day and keeps them sorted by start
 * time. The class filters the presentation scheduler's shared master list against its date, using
 * all-day, one-off and recurring rules. Adding, deleting and rebuilding all change or reread that
 * master list and then refill the day list from scratch. Clone and IsEqual copy and compare a day
 * by its date and its ordered entries.
 */
using System;
using System.Collections.Generic;

namespace BrightAuthor
{
    public class DayInSchedule
    {
        private PresentationScheduler _presentationScheduler;
        /// <summary>
        /// Defaults to today at midnight when the parameterless constructor is used.
        /// </summary>
        private DateTime _date = DateTime.Today;
        /// <summary>
        /// Rebuilt in place on every refresh, so any caller holding this list sees the new
        /// contents.
        /// </summary>
        private List<ScheduledPresentation> _daysScheduledPresentations = new List<ScheduledPresentation>();

        /// <summary>
        /// Leaves the scheduler null. The add, delete and rebuild methods read the scheduler's
        /// list, so they need an instance made with the two-argument constructor.
        /// </summary>
        public DayInSchedule()
        {
        }

        public DayInSchedule(PresentationScheduler presentationScheduler, DateTime date)
        {
            _presentationScheduler = presentationScheduler;
            _date = date;

            BuildDaySchedule();
        }

        public void AddScheduledPresentation(ScheduledPresentation scheduledPresentation)
        {
            // The master list is shared with the scheduler, so the change shows in every view
            // built from it. The rebuild then keeps the item only if it falls on this day.
            this._presentationScheduler.AllScheduledPresentations.Add(scheduledPresentation);

            BuildDaySchedule();
        }

        public void RebuildSchedule()
        {
            BuildDaySchedule();
        }

        public void DeleteScheduledPresentation(ScheduledPresentation scheduledPresentation)
        {
            this._presentationScheduler.AllScheduledPresentations.Remove(scheduledPresentation);

            BuildDaySchedule();
        }

        public DateTime Date
        {
            get { return this._date; }
            // Changing the date does not refilter the list; call RebuildSchedule afterwards.
            set { this._date = value; }
        }

        private void BuildDaySchedule()
        {
            // Clearing first means each rebuild reflects only the current master list and never
            // duplicates entries.
            this._daysScheduledPresentations.Clear();

            // Sunday is 0 and Saturday is 6 in DayOfWeek.
            int dayOfWeek = (int)_date.DayOfWeek;

            foreach (ScheduledPresentation scheduledPresentation in this._presentationScheduler.AllScheduledPresentations)
            {
                if (scheduledPresentation.AllDayEveryDay)
                {
                    AddScheduledPresentationToDay(scheduledPresentation);
                }
                else if (!scheduledPresentation.Recurrence)
                {
                    // Compares the event's date part with _date as stored, without truncating
                    // _date.
                    if (scheduledPresentation.EventDateTime.Date == this._date)
                    {
                        AddScheduledPresentationToDay(scheduledPresentation);
                    }
                }
                else if (scheduledPresentation.Recurrence)
                {
                    bool checkDayOfWeek = false;

                    // check date
                    if (scheduledPresentation.RecurrenceStartDate <= this._date.Date)
                    {
                        if (scheduledPresentation.RecurrenceGoesForever)
                        {
                            checkDayOfWeek = true;
                        }
                        else
                        {
                            if (scheduledPresentation.RecurrenceEndDate >= this._date.Date)
                            {
                                checkDayOfWeek = true;
                            }
                        }
                    }

                    if (checkDayOfWeek)
                    {
                        if (scheduledPresentation.RecurrencePattern == "Daily")
                        {
                            if (scheduledPresentation.RecurrencePatternDaily == "EveryDay")
                            {
                                AddScheduledPresentationToDay(scheduledPresentation);
                            }
                            else if (scheduledPresentation.RecurrencePatternDaily == "EveryWeekday")
                            {
                                // Monday through Friday, values 1 to 5.
                                if (dayOfWeek > 0 && dayOfWeek < 6)
                                {
                                    AddScheduledPresentationToDay(scheduledPresentation);
                                }
                            }
                            else if (dayOfWeek == 0 || dayOfWeek == 6)
                            {
                                AddScheduledPresentationToDay(scheduledPresentation);
                            }
                        }
                        else
                        {
                            bool dayOfWeekFound = false;

                            int recurrencePatternDaysOfWeek = scheduledPresentation.RecurrencePatternDaysOfWeek;
                            // Each weekday is one bit of the mask. For Wednesday (3) the test bit
                            // is 8. A mask of 42 (Monday 2, Wednesday 8, Friday 32) matches
                            // Monday, Wednesday and Friday.
                            int test = (int)System.Math.Pow(2, dayOfWeek);
                            if ((recurrencePatternDaysOfWeek & test) != 0)
                            {
                                dayOfWeekFound = true;
                            }

                            if (dayOfWeekFound)
                            {
                                AddScheduledPresentationToDay(scheduledPresentation);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Insertion sort: the item goes in before the first entry with a strictly later start
        /// time. If the list holds starts 60 and 120, a new 90 lands at index 1, while a new 120
        /// goes after the existing 120, so equal times keep their arrival order.
        /// </summary>
        private void AddScheduledPresentationToDay(ScheduledPresentation scheduledPresentation)
        {
            int startTime = scheduledPresentation.StartTime;

            int numScheduledPresentations = _daysScheduledPresentations.Count;

            ScheduledPresentation tmpScheduledPresentation = null;

            for (int i = 0; i < numScheduledPresentations; i++)
            {
                tmpScheduledPresentation = _daysScheduledPresentations[i];

                if (startTime < tmpScheduledPresentation.StartTime)
                {
                    _daysScheduledPresentations.Insert(i, scheduledPresentation);
                    return;
                }
            }

            _daysScheduledPresentations.Add(scheduledPresentation);
        }

        public List<ScheduledPresentation> DaysScheduledPresentations
        {
            get { return this._daysScheduledPresentations; }
        }

        /// <summary>
        /// Deep-copies each entry through its own Clone. The copy has no scheduler, so only its
        /// date and list are meaningful.
        /// </summary>
        public DayInSchedule Clone()
        {
            DayInSchedule copyDayInSchedule = new DayInSchedule();
            copyDayInSchedule.Date = this.Date;
            foreach (ScheduledPresentation scheduledPresentation in this.DaysScheduledPresentations)
            {
                ScheduledPresentation copyScheduledPresentation = scheduledPresentation.Clone();
				copyDayInSchedule.DaysScheduledPresentations.Add(copyScheduledPresentation);
            }

            return copyDayInSchedule;
        }

        public override int GetHashCode()
        {
            // Keeps the default reference hash. Equals is not overridden, so the two stay
            // consistent.
            return base.GetHashCode();
        }

        public bool IsEqual(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }

            DayInSchedule dayInSchedule = (DayInSchedule)obj;
            
            if (dayInSchedule.Date != this.Date)
            {
                return false;
            }

            if (dayInSchedule.DaysScheduledPresentations.Count != this.DaysScheduledPresentations.Count)
            {
                return false;
            }

            // Entries are compared pairwise by position, so two days holding the same
            // presentations in a different order are not equal.
            for (int i = 0; i < this.DaysScheduledPresentations.Count; i++)
            {
                if (!this.DaysScheduledPresentations[i].IsEqual(dayInSchedule.DaysScheduledPresentations[i]))
                {
                    return false;
                }
            }

            return true;
        }
    }
}
