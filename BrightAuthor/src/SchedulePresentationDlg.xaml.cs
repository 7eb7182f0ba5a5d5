/*
 * A WPF dialog that edits one schedule entry: a presentation from the supplied list, start and end
 * times of day kept as minutes from midnight, an all-day flag, and a daily or weekly recurrence
 * over a date range. The constructor loads the entry's values into the controls: combo indexes in
 * 30-minute steps, then exact time text, the presentation matched by name, then the recurrence
 * settings. Selection and focus handlers call UpdateVisibleEndTimes to collapse end times that are
 * not after the start. okButton_Click checks the times and recurrence dates and sets DialogResult
 * only when all pass. The public properties read values back from the controls, parsing text into
 * minutes, pattern strings and a day bitmask.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    public partial class SchedulePresentationDlg : Window
    {
        /// <summary>
        /// StartTime and Duration are in minutes, since StartTime / 60 gives hours. dt supplies
        /// only the date used to build the displayed times.
        /// </summary>
        public SchedulePresentationDlg(ScheduledPresentation scheduledPresentation, ObservableCollection<PresentationToSchedule> presentations, DateTime dt)
        {
            // Creates the named controls; every later line in the constructor uses them.
            InitializeComponent();

            // Selecting by index below refers to positions in this same collection.
            cbPresentations.ItemsSource = presentations;

            // initialize combobox values
            int startIdx = scheduledPresentation.StartTime / 30;
            // The end index subtracts one step, so the end list is treated as starting 30 minutes
            // later than the start list. For example, StartTime 540 (9:00) and Duration 90 give
            // startIdx 18 and endIdx 630 / 30 - 1 = 20.
            int endIdx = (scheduledPresentation.StartTime + scheduledPresentation.Duration) / 30 - 1;
            // The end first: choosing the start reads the end box's text to narrow its times.
            cbEndTime.SelectedIndex = endIdx;
            cbStartTime.SelectedIndex = startIdx;

            DateTime ourTime = DateTime.Now;
            int ourHours = scheduledPresentation.StartTime / 60;
            // Minutes left after whole hours. For example, 545 gives 9 hours and 5 minutes.
            int ourMinutes = scheduledPresentation.StartTime - ourHours * 60;
            DateTime ourDateTime = new DateTime(dt.Year, dt.Month, dt.Day, scheduledPresentation.StartTime / 60, ourMinutes, 0);
            string ourTimeString = ourDateTime.ToShortTimeString();
            // Setting the text after the index keeps times that are not on a 30-minute step, such
            // as 9:05, which no index can represent exactly.
            cbStartTime.Text = ourTimeString;

            ourTime = DateTime.Now;
            ourHours = (scheduledPresentation.StartTime + scheduledPresentation.Duration) / 60;
            // Minutes are taken before the hour is wrapped, so an end of 1440 still yields 0
            // minutes.
            ourMinutes = scheduledPresentation.StartTime + scheduledPresentation.Duration - ourHours * 60;
            // Wraps 24:00 to hour 0, which DateTime requires. For example, StartTime 1380 with
            // Duration 60 gives 1440, which is shown as midnight.
            ourHours = ourHours % 24;
            ourDateTime = new DateTime(dt.Year, dt.Month, dt.Day, ourHours, ourMinutes, 0);
            ourTimeString = ourDateTime.ToShortTimeString();
            cbEndTime.Text = ourTimeString;

            // An entry with no presentation defaults to the first one in the list.
            if (scheduledPresentation.PresentationToSchedule == null)
            {
                cbPresentations.SelectedIndex = 0;
            }
            else
            {
                int i = 0;
                // Matching is by Name, and the first match wins.
                foreach (PresentationToSchedule presToCheck in presentations)
                {
                    if (scheduledPresentation.PresentationToSchedule.Name == presToCheck.Name)
                    {
                        cbPresentations.SelectedIndex = i;
                        break;
                    }
                    i++;
                }
                // A still-negative index means no name matched. The Count check skips the warning
                // when there is nothing to fall back to.
                if (cbPresentations.SelectedIndex < 0 && presentations.Count > 0)
                {
                    System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("PresentationDoesntExist"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    cbPresentations.SelectedIndex = 0;
                }
            }

            // cbAllDayEveryDay_Checked clears cbRecurrence. Because Recurrence is assigned on the
            // next line, the entry's own recurrence flag is what remains.
            AllDayEveryDay = scheduledPresentation.AllDayEveryDay;
            Recurrence = scheduledPresentation.Recurrence;
            RecurrencePattern = scheduledPresentation.RecurrencePattern;
            RecurrencePatternDaily = scheduledPresentation.RecurrencePatternDaily;
            RecurrencePatternDaysOfWeek = scheduledPresentation.RecurrencePatternDaysOfWeek;
            RecurrenceStartDate = scheduledPresentation.RecurrenceStartDate;
            RecurrenceGoesForever = scheduledPresentation.RecurrenceGoesForever;
            RecurrenceEndDate = scheduledPresentation.RecurrenceEndDate;

            UpdateTimeComboBoxes();
        }

        /// <summary>
        /// The checks run in order: start text, end text, time order, then recurrence dates. Each
        /// failure shows a message and returns with the dialog still open. Only when every check
        /// passes does DialogResult become true, which closes a dialog opened with ShowDialog.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Check start and end date before creating scheduled presentation
            // If it's invalid, don't let them continue

            // validate the start datetimes
            DateTime startToCheck = DateTime.Now;
            // The combo boxes accept typed text, so their content may not be a time at all.
            if (!ValidateDate(cbStartTime.Text, out startToCheck))
            {
                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("TimeSpecIncorrect"), BrightAuthorUtils.GetLocalizedString("TimeParseFailure"), MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // validate the end datetimes
            DateTime endToCheck = DateTime.Now;
            if (!ValidateDate(cbEndTime.Text, out endToCheck))
            {
                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("TimeSpecIncorrect"), BrightAuthorUtils.GetLocalizedString("TimeParseFailure"), MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            // Note that midnight indicates the end of the day, so is allowed
            if (startToCheck >= endToCheck)
            {
                bool endingTimeIsMidnight = IsMidnight(endToCheck);
                if (!endingTimeIsMidnight)
                {
                    System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("EndTimeAfterStartTime"), BrightAuthorUtils.GetLocalizedString("ScheduleEntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }
            }

            if (this.Recurrence)
            {
                // Every recurrence uses its start date. The end date is used, and so checked, only
                // without "No end date": unparseable text there does not block OK then.
                DateTime recurrenceStartToCheck;
                DateTime recurrenceEndToCheck;
                if (!DateTime.TryParse(txtBoxRecurrenceStart.Text, out recurrenceStartToCheck) || (!this.RecurrenceGoesForever && !DateTime.TryParse(txtBoxRecurrenceEnd.Text, out recurrenceEndToCheck)))
                {
                    System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("DateSpecifiedIncorrectly"), BrightAuthorUtils.GetLocalizedString("ScheduleEntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                if (!this.RecurrenceGoesForever)
                {
                    // Both getters call DateTime.Parse, which throws on unreadable text. The
                    // TryParse check above has already returned on such text, so both parse here.
                    // Equal dates are rejected: the end date must be strictly later.
                    if (this.RecurrenceStartDate >= this.RecurrenceEndDate)
                    {
                        System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("RecurrenceEndDateAfterRecurrenceStartDate"), BrightAuthorUtils.GetLocalizedString("ScheduleEntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                }
            }

            DialogResult = true;            
        }

        /// <summary>
        /// Guards against the handler running before both combo boxes exist, as when a selection is
        /// set while the XAML is still loading.
        /// </summary>
        private void cbStartTime_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (cbStartTime == null || cbEndTime == null)
            {
                return;
            }

            int startIdx = cbStartTime.SelectedIndex;

            if (startIdx >= 0)
            {
                int endTimeIdx = cbEndTime.SelectedIndex;
                if (endTimeIdx >= 0)
                {
                    // Moves the end time forward when it falls before or at the new start. With
                    // the one-step offset, end index startIdx is 30 minutes after the start. For
                    // example, start index 20 (10:00) with end index 18 (9:30) sets the end to
                    // 10:30.
                    if (startIdx >= endTimeIdx + 1)
                    {
                        cbEndTime.SelectedIndex = startIdx;
                    }
                }

                // Assumes every start item is a ComboBoxItem whose Content is a time string; any
                // other item makes this cast throw.
                DateTime startTime = DateTime.Parse((string)((ComboBoxItem)cbStartTime.Items[startIdx]).Content);
                UpdateVisibleEndTimes(startTime);
            }
            else
            {
                // check if they have typed a valid time
                DateTime newStartTime = DateTime.Now;
                // The result is ignored. On failure the out value is default(DateTime), so every
                // end item counts as later than it and all become visible.
                ValidateDate(cbStartTime.Text, out newStartTime);

                UpdateVisibleEndTimes(newStartTime);
            }
        }

        /// <summary>
        /// Walks the end items in list order and collapses each one whose time is not after
        /// startTime, up to the first later item. From there on, every item is shown without
        /// parsing, so a trailing midnight entry stays selectable. If no item is later than the
        /// start, all items are collapsed and the selection is not touched.
        /// </summary>
        private void UpdateVisibleEndTimes(DateTime startTime)
        {
            bool isPassedStartTime = false;
            int position = 0;
            foreach (ComboBoxItem item in cbEndTime.Items)
            {
                if (isPassedStartTime == true)
                {
                    item.Visibility = System.Windows.Visibility.Visible;
                }
                else
                {
                    // The parsed item carries today's date, matching a startTime that was also
                    // parsed from time-only text.
                    DateTime endTime = DateTime.Parse((string)item.Content);
                    if (endTime <= startTime)
                    {
                        item.Visibility = System.Windows.Visibility.Collapsed;
                    }
                    else
                    {
                        item.Visibility = System.Windows.Visibility.Visible;
                        isPassedStartTime = true;

                        // Unparseable typed text reads as midnight, which is left alone; OK reports it.
                        DateTime selectedEndTime;
                        DateTime.TryParse(cbEndTime.Text, out selectedEndTime);
                        bool endTimeIsMidnight = IsMidnight(selectedEndTime);
                        if (!endTimeIsMidnight && selectedEndTime <= startTime)
                        {
                            // position counts collapsed items too, so it equals the index of the
                            // first visible item. For example, start 10:00 with end text 9:30
                            // selects 10:30.
                            cbEndTime.SelectedIndex = position;
                        }
                    }
                }

                // Counts every item, including collapsed ones and those after the first later
                // item.
                position++;
            }
        }

        /// <summary>
        /// Only the time of day is checked. default(DateTime), which a failed parse produces,
        /// counts as midnight.
        /// </summary>
        private bool IsMidnight(DateTime dt)
        {
            bool isMidnight = (dt.Hour == 0 && dt.Minute == 0 && dt.Second == 0);
            return isMidnight;
        }

        private void cbEndTime_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
        }

        private void rbDaily_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void rbWeekly_Checked(object sender, RoutedEventArgs e)
        {
        }

        private void cbRecurrence_Checked(object sender, RoutedEventArgs e)
        {
            UpdateRecurrence();
        }

        private void cbRecurrence_Unchecked(object sender, RoutedEventArgs e)
        {
            UpdateRecurrence();
        }

        private void UpdateRecurrence()
        {
        }

        // Public Properties
        public PresentationToSchedule PresentationToSchedule
        {
            // Reads the chosen item straight from the combo box, so it reflects the current
            // selection rather than the entry passed to the constructor.
            get { return (PresentationToSchedule)cbPresentations.SelectedItem; }
        }

        private bool ValidateDate(string timeSpec, out DateTime validatedDT)
        {
            // Parses with the current culture, the same culture ToShortTimeString used to write
            // the text.
            return (DateTime.TryParse(timeSpec, out validatedDT));
        }

        /// <summary>
        /// Minutes from midnight, with seconds dropped. For example, "9:05 AM" gives 545.
        /// Unparseable text leaves the out value at default, which gives 0.
        /// </summary>
        public int StartTime
        {
            get
            {
                string timeSpec = cbStartTime.Text;
                DateTime startDate = DateTime.Now;
                // On failure TryParse overwrites the DateTime.Now start value with
                // default(DateTime).
                DateTime.TryParse(timeSpec, out startDate);

                int t = startDate.Hour * 60;
                t += startDate.Minute;

                return t;
            }
        }

        public int EndTime
        {
            get
            {
                string timeSpec = cbEndTime.Text;
                DateTime endDate = DateTime.Now;
                DateTime.TryParse(timeSpec, out endDate);

                // For example, "10:30 PM" gives 22 * 60 + 30 = 1350.
                int t = endDate.Hour * 60;
                t += endDate.Minute;

                // If we've specified 00:00 as the time, API expects 24:00
                if (t == 0)
                {
                    // Unparseable end text also reads as 0 and so also becomes 1440.
                    t = 24 * 60;
                }

                return t;
            }
        }

        public bool AllDayEveryDay
        {
            get
            {
                // IsChecked is nullable; comparing with true treats an indeterminate box as
                // unchecked.
                return cbAllDayEveryDay.IsChecked == true;
            }
            set
            {
                cbAllDayEveryDay.IsChecked = value;
            }
        }

        public bool Recurrence
        {
            get
            {
                return cbRecurrence.IsChecked == true;
            }
            set
            {
                cbRecurrence.IsChecked = value;
            }
        }

        public string RecurrencePattern
        {
            get
            {
                if (rbDaily.IsChecked == true)
                {
                    return "Daily";
                }
                // Any state other than Daily checked reads as Weekly.
                return "Weekly";
            }
            set
            {
                // Any value other than "Daily", including null, selects weekly. Both buttons are
                // set explicitly so the two never disagree.
                if (value == "Daily")
                {
                    rbDaily.IsChecked = true;
                    rbWeekly.IsChecked = false;
                }
                else
                {
                    rbDaily.IsChecked = false;
                    rbWeekly.IsChecked = true;
                }
            }
        }

        public string RecurrencePatternDaily
        {
            get
            {
                if (rbDailyEveryDay.IsChecked == true)
                {
                    return "EveryDay";
                }
                else if (rbDailyEveryWeekday.IsChecked == true)
                {
                    return "EveryWeekday";
                }
                // Falls back to EveryWeekend when neither of the first two buttons is checked.
                return "EveryWeekend";
            }
            set
            {
                if (value == "EveryDay")
                {
                    rbDailyEveryDay.IsChecked = true;
                }
                else if (value == "EveryWeekday")
                {
                    rbDailyEveryWeekday.IsChecked = true;
                }
                else
                {
                    // Any unrecognised value selects the weekend option.
                    rbDailyEveryWeekend.IsChecked = true;
                }
            }
        }

        /// <summary>
        /// A bitmask with Sunday in bit 0 through Saturday in bit 6. For example, Monday, Wednesday
        /// and Friday give 0x02 + 0x08 + 0x20 = 0x2A (42).
        /// </summary>
        public int RecurrencePatternDaysOfWeek
        {
            get
            {
                int daysOfWeek = 0;
                daysOfWeek += cbSunday.IsChecked == true ? 0x01 : 0x00;
                daysOfWeek += cbMonday.IsChecked == true ? 0x02 : 0x00;
                daysOfWeek += cbTuesday.IsChecked == true ? 0x04 : 0x00;
                daysOfWeek += cbWednesday.IsChecked == true ? 0x08 : 0x00;
                daysOfWeek += cbThursday.IsChecked == true ? 0x10 : 0x00;
                daysOfWeek += cbFriday.IsChecked == true ? 0x20 : 0x00;
                daysOfWeek += cbSaturday.IsChecked == true ? 0x40 : 0x00;
                return daysOfWeek;
            }
            set
            {
                // Each day box is set both on and off, so the previous state never leaks through.
                // Bits above 0x40 are ignored.
                if ((value & 0x01) != 0)
                {
                    cbSunday.IsChecked = true;
                }
                else
                {
                    cbSunday.IsChecked = false;
                }

                if ((value & 0x02) != 0)
                {
                    cbMonday.IsChecked = true;
                }
                else
                {
                    cbMonday.IsChecked = false;
                }

                if ((value & 0x04) != 0)
                {
                    cbTuesday.IsChecked = true;
                }
                else
                {
                    cbTuesday.IsChecked = false;
                }

                if ((value & 0x08) != 0)
                {
                    cbWednesday.IsChecked = true;
                }
                else
                {
                    cbWednesday.IsChecked = false;
                }

                if ((value & 0x10) != 0)
                {
                    cbThursday.IsChecked = true;
                }
                else
                {
                    cbThursday.IsChecked = false;
                }

                if ((value & 0x20) != 0)
                {
                    cbFriday.IsChecked = true;
                }
                else
                {
                    cbFriday.IsChecked = false;
                }

                if ((value & 0x40) != 0)
                {
                    cbSaturday.IsChecked = true;
                }
                else
                {
                    cbSaturday.IsChecked = false;
                }
            }
        }

        public DateTime RecurrenceStartDate
        {
            get
            {
                // Throws FormatException on unreadable text; okButton_Click checks the text with
                // TryParse before reaching this getter.
                return DateTime.Parse(txtBoxRecurrenceStart.Text);
            }
            set
            {
                // Keeps only the date, formatted in the current culture so the getter's Parse can
                // read it back.
                txtBoxRecurrenceStart.Text = value.ToShortDateString();
            }
        }

        public bool RecurrenceGoesForever
        {
            get
            {
                return rbRecurrenceGoesForever.IsChecked == true;
            }
            set
            {
                rbRecurrenceGoesForever.IsChecked = value;
                // Sets both buttons so exactly one of "no end date" and "end by" is checked.
                rbRecurrenceEndBy.IsChecked = !value;
            }
        }

        public DateTime RecurrenceEndDate
        {
            get
            {
                // Like RecurrenceStartDate, this throws on unreadable text.
                return DateTime.Parse(txtBoxRecurrenceEnd.Text);
            }
            set
            {
                txtBoxRecurrenceEnd.Text = value.ToShortDateString();
            }
        }

        private void cbAllDayEveryDay_Checked(object sender, RoutedEventArgs e)
        {
            // An all-day entry cannot also recur, so the recurrence box is cleared.
            cbRecurrence.IsChecked = false;
        }

        private void cbAllDayEveryDay_Unchecked(object sender, RoutedEventArgs e)
        {
            UpdateTimeComboBoxes();
        }

        private void UpdateTimeComboBoxes()
        {
        }

        private void btnCalendarStartRange_Click(object sender, RoutedEventArgs e)
        {
            // The popup stays open until calendarStartRange_SelectedDatesChanged closes it.
            this.popupCalendarStartRange.IsOpen = true;
        }

        private void calendarStartRange_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            DateTime? selectedDate = this.calendarStartRange.SelectedDate;
            // The popup is closed even when no date was picked.
            this.popupCalendarStartRange.IsOpen = false;
            // SelectedDate is null when a date is deselected: the box keeps its date.
            if (selectedDate.HasValue)
                this.txtBoxRecurrenceStart.Text = selectedDate.Value.ToShortDateString();
        }

        private void btnCalendarEndRange_Click(object sender, RoutedEventArgs e)
        {
            this.popupCalendarEndRange.IsOpen = true;
        }

        private void calendarEndRange_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            // Writes the picked date into the end box in the same short-date format the property
            // setter uses.
            DateTime? selectedDate = this.calendarEndRange.SelectedDate;
            this.popupCalendarEndRange.IsOpen = false;
            if (selectedDate.HasValue)
                this.txtBoxRecurrenceEnd.Text = selectedDate.Value.ToShortDateString();
        }

        /// <summary>
        /// Checks typed start text when focus leaves the box. Bad text only shows a message and is
        /// left in place; okButton_Click rejects it again.
        /// </summary>
        private void cbStartTime_LostFocus(object sender, RoutedEventArgs e)
        {
            DateTime startToCheck = DateTime.Now;
            if (!DateTime.TryParse(cbStartTime.Text, out startToCheck))
            {
                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("TimeSpecIncorrect"), BrightAuthorUtils.GetLocalizedString("TimeParseFailure"), MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                UpdateVisibleEndTimes(startToCheck);
            }
        }

        private void cbEndTime_LostFocus(object sender, RoutedEventArgs e)
        {
            DateTime endToCheck = DateTime.Now;
            if (!DateTime.TryParse(cbEndTime.Text, out endToCheck))
            {
                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("TimeSpecIncorrect"), BrightAuthorUtils.GetLocalizedString("TimeParseFailure"), MessageBoxButton.OK, MessageBoxImage.Error);
            }
            else
            {
                DateTime startToCheck = DateTime.Now;
                // If the start text cannot be parsed, the default value makes every end item
                // visible without changing the selection.
                DateTime.TryParse(cbStartTime.Text, out startToCheck);
                UpdateVisibleEndTimes(startToCheck);
            }
        }

        private void txtBoxRecurrenceStart_LostFocus(object sender, RoutedEventArgs e)
        {
            DateTime startDateToCheck = DateTime.Now;
            // This only warns: the text stays as typed, and okButton_Click blocks OK on it when
            // recurrence is on.
            if (!DateTime.TryParse(txtBoxRecurrenceStart.Text, out startDateToCheck))
            {
                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("DateSpecifiedIncorrectly"), BrightAuthorUtils.GetLocalizedString("ScheduleEntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

        private void txtBoxRecurrenceEnd_LostFocus(object sender, RoutedEventArgs e)
        {
            DateTime endDateToCheck = DateTime.Now;
            // Same warning as for the start date; okButton_Click checks this box only when "No end
            // date" is off.
            if (!DateTime.TryParse(txtBoxRecurrenceEnd.Text, out endDateToCheck))
            {
                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("DateSpecifiedIncorrectly"), BrightAuthorUtils.GetLocalizedString("ScheduleEntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }
    }
}
