/*
 * Keeps the list of scheduled presentations and redraws a seven-day calendar from it on every
 * change, rebuilding all columns, entry boxes and hour labels each time. Drops, double-clicks and
 * context-menu commands open SchedulePresentationDlg; on OK an entry is added or updated in place,
 * then the calendar is redrawn. SaveScheduledPresentations snapshots clones so that
 * ScheduleModified can compare against them. Zoom and scroll offset are stored for the next
 * redraw, and WriteAutoscheduleFile serializes a given list of entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Text;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// The schedule engine behind the schedule calendar: it keeps every scheduled presentation,
    /// draws the displayed days (one column per day, time of day downwards) into the controls of
    /// PresentationsSchedulerUIElements, takes presentations dropped from a presentation list,
    /// edits entries with SchedulePresentationDlg and writes the schedule file the players read.
    /// </summary>
    public class PresentationScheduler
    {
        /// <summary>
        /// Pixels per hour at zoom 1. Every vertical position multiplies minutes / 60 by this and
        /// by _zoomFactor, so a day is 960 pixels tall at zoom 1.
        /// </summary>
        private const double HourHeight = 40;
        /// <summary>
        /// Number of day columns drawn, and the number of days the forward and backward buttons
        /// move the first displayed date.
        /// </summary>
        private const int NumDaysDisplayed = 7;
        /// <summary>
        /// Width of the hour-label strip at the left. It is subtracted from the available width
        /// before the days share it, and it offsets the day panels.
        /// </summary>
        private const double TimeOfDayWidth = 50;

        private DependencyObject _owner;
        private PresentationsSchedulerUIElements _uiElements;
        private List<string> _hoursLabels;
        private bool _networkedSchedule;

        private List<ScheduledPresentation> _allScheduledPresentations = new List<ScheduledPresentation>();
        /// <summary>
        /// Clones taken by SaveScheduledPresentations, compared index by index with the live list.
        /// </summary>
        private List<ScheduledPresentation> _savedScheduledPresentations = new List<ScheduledPresentation>();
        private DateTime _firstDisplayedDate = DateTime.Today;
        private double _zoomFactor = 1.0;
        /// <summary>
        /// Scroll position passed in through CaptureVerticalOffset and reapplied after each redraw,
        /// so that rebuilding the canvases keeps the view where it was.
        /// </summary>
        private double _verticalOffset;

        /// <summary>
        /// owner is the main window (or an element in it): the window of the entry dialogs.
        /// </summary>
        public PresentationScheduler(DependencyObject owner, PresentationsSchedulerUIElements uiElements, List<string> hoursLabels, bool networkedSchedule)
        {
            _owner = owner;
            _uiElements = uiElements;
            _hoursLabels = hoursLabels;
            _networkedSchedule = networkedSchedule;
            PresentationsToSchedule = new ObservableCollection<PresentationToSchedule>();
        }

        /// <summary>
        /// The presentations that can be dropped onto the calendar and chosen in the entry dialog.
        /// </summary>
        public ObservableCollection<PresentationToSchedule> PresentationsToSchedule { get; set; }

        public List<ScheduledPresentation> AllScheduledPresentations
        {
            get { return _allScheduledPresentations; }
        }

        /// <summary>
        /// True when the schedule differs from the copy taken by the last SaveScheduledPresentations.
        /// </summary>
        public bool ScheduleModified
        {
            get
            {
                // The comparison goes by position: the same entries in another order, or one
                // deleted and then added again at the end, count as modified.
                if (_allScheduledPresentations.Count != _savedScheduledPresentations.Count)
                {
                    return true;
                }
                for (int i = 0; i < _allScheduledPresentations.Count; i++)
                {
                    if (!_allScheduledPresentations[i].IsEqual(_savedScheduledPresentations[i]))
                    {
                        return true;
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Takes a copy of the schedule as it stands, the base against which ScheduleModified compares.
        /// </summary>
        public void SaveScheduledPresentations()
        {
            // Clones are needed because edits change entries in place. If the snapshot held the
            // same objects, an edited entry would be compared with itself and never show as
            // modified.
            _savedScheduledPresentations.Clear();
            foreach (ScheduledPresentation scheduledPresentation in _allScheduledPresentations)
            {
                _savedScheduledPresentations.Add(scheduledPresentation.Clone());
            }
        }

        /// <summary>
        /// The days from the first displayed date, each built from the full schedule.
        /// </summary>
        public List<DayInSchedule> GetDisplayedDays()
        {
            List<DayInSchedule> days = new List<DayInSchedule>();
            // Builds one DayInSchedule for each of NumDaysDisplayed consecutive dates from
            // _firstDisplayedDate, anew on each call.
            for (int i = 0; i < NumDaysDisplayed; i++)
            {
                days.Add(new DayInSchedule(this, _firstDisplayedDate.AddDays(i)));
            }
            return days;
        }

        public void DisplayPresentationSchedules(bool displayToday)
        {
            // The reset to today happens before the check below, so the date changes even when
            // there is nothing to draw into.
            if (displayToday)
            {
                _firstDisplayedDate = DateTime.Today;
            }

            if (_uiElements == null || _uiElements.spDaysInSchedule == null)
            {
                return;
            }

            // Full height of one day is 24 hours times 40 pixels times the zoom, e.g. 1440 pixels
            // at zoom 1.5.
            double dayHeight = 24 * HourHeight * _zoomFactor;
            double dayWidth = GetDayWidth();

            DisplayHoursLabels(dayHeight);

            _uiElements.spDaysInSchedule.Children.Clear();
            if (_uiElements.spScheduleDateLabels != null)
            {
                _uiElements.spScheduleDateLabels.Children.Clear();
            }

            foreach (DayInSchedule day in GetDisplayedDays())
            {
                // The canvas's Tag carries its date so that dayCanvas_Drop knows which day
                // received the drop.
                Canvas dayCanvas = new Canvas
                {
                    Width = dayWidth,
                    Height = dayHeight,
                    Background = (day.Date == DateTime.Today) ? Brushes.LightYellow : Brushes.White,
                    AllowDrop = true,
                    Tag = day.Date
                };
                dayCanvas.Drop += dayCanvas_Drop;

                // Lines are drawn for hours 1 to 23 only; midnight at the top and at the bottom is
                // the canvas's own edge.
                for (int hour = 1; hour < 24; hour++)
                {
                    dayCanvas.Children.Add(new System.Windows.Shapes.Line
                    {
                        X1 = 0, X2 = dayWidth,
                        Y1 = hour * HourHeight * _zoomFactor, Y2 = hour * HourHeight * _zoomFactor,
                        Stroke = Brushes.LightGray, StrokeThickness = 1
                    });
                }

                // The day's label heads its column, with the all-day entries under it.
                StackPanel dayHeader = new StackPanel { Width = dayWidth };
                dayHeader.Children.Add(new TextBlock
                {
                    TextAlignment = TextAlignment.Center,
                    Text = day.Date.ToString("ddd") + " " + day.Date.ToShortDateString()
                });

                // Entries that run all day every day go into the header above the column. Timed
                // entries are placed on the canvas by their minutes.
                foreach (ScheduledPresentation scheduledPresentation in day.DaysScheduledPresentations)
                {
                    Border entry = CreateEntry(scheduledPresentation, day.Date, dayWidth);
                    if (scheduledPresentation.AllDayEveryDay)
                    {
                        dayHeader.Children.Add(entry);
                    }
                    else
                    {
                        // Height comes from the duration in minutes, with a 12-pixel floor: 90
                        // minutes at zoom 1 gives 60 pixels, while 15 minutes gives 10 and is
                        // raised to 12.
                        entry.Height = Math.Max(scheduledPresentation.Duration / 60.0 * HourHeight * _zoomFactor, 12);
                        // StartTime counts minutes from midnight: 570 (9:30) at zoom 1 sits 380
                        // pixels down.
                        Canvas.SetTop(entry, scheduledPresentation.StartTime / 60.0 * HourHeight * _zoomFactor);
                        dayCanvas.Children.Add(entry);
                    }
                }

                // Each column is wrapped in a border with a 1-pixel right edge, which GetDayWidth
                // allows for by subtracting 1 per day.
                _uiElements.spDaysInSchedule.Children.Add(new Border { BorderBrush = Brushes.Gray, BorderThickness = new Thickness(0, 0, 1, 0), Child = dayCanvas });
                if (_uiElements.spScheduleDateLabels != null)
                {
                    _uiElements.spScheduleDateLabels.Children.Add(dayHeader);
                }
            }

            if (_uiElements.txtBlockCurrentDateInSchedule != null)
            {
                _uiElements.txtBlockCurrentDateInSchedule.Text = _firstDisplayedDate.ToLongDateString() + " - " +
                    _firstDisplayedDate.AddDays(NumDaysDisplayed - 1).ToLongDateString();
            }

            if (_uiElements.svScheduler != null)
            {
                _uiElements.svScheduler.ScrollToVerticalOffset(_verticalOffset);
            }
        }

        public void RedisplayPresentationSchedules()
        {
            DisplayPresentationSchedules(false);
        }

        public void SetZoomFactor(double zoomFactor)
        {
            _zoomFactor = zoomFactor;
        }

        public void CaptureVerticalOffset(double verticalOffset)
        {
            _verticalOffset = verticalOffset;
        }

        /// <summary>
        /// Uses the viewport width, or the panel's ActualWidth while the viewport has no width yet.
        /// It takes off the hour strip, splits the rest over seven days less 1 pixel each, and
        /// never returns less than 60: a 1100-pixel viewport gives (1100 - 50) / 7 - 1 = 149.
        /// </summary>
        private double GetDayWidth()
        {
            double width = 0;
            if (_uiElements.svScheduler != null)
            {
                width = _uiElements.svScheduler.ViewportWidth;
            }
            if (width <= 0 && _uiElements.pnlSchedulePresentations != null)
            {
                width = _uiElements.pnlSchedulePresentations.ActualWidth;
            }
            width -= TimeOfDayWidth;
            return Math.Max(width / NumDaysDisplayed - 1, 60);
        }

        /// <summary>
        /// Requires spDaysInSchedule to be non-null, which DisplayPresentationSchedules checks
        /// before calling this.
        /// </summary>
        private void DisplayHoursLabels(double dayHeight)
        {
            Canvas timeOfDayCanvas = _uiElements.timeOfDayCanvas;
            if (timeOfDayCanvas == null || _hoursLabels == null)
            {
                return;
            }

            timeOfDayCanvas.Children.Clear();
            timeOfDayCanvas.Height = dayHeight;
            timeOfDayCanvas.Width = TimeOfDayWidth;
            timeOfDayCanvas.HorizontalAlignment = HorizontalAlignment.Left;
            // Shifts the day columns and their headers right by the strip's width so that they
            // start beside the hour labels.
            _uiElements.spDaysInSchedule.Margin = new Thickness(TimeOfDayWidth, 0, 0, 0);
            if (_uiElements.spScheduleDateLabels != null)
            {
                _uiElements.spScheduleDateLabels.Margin = new Thickness(TimeOfDayWidth, 0, 0, 0);
            }
            // Labels are spaced evenly over the day, so 24 labels at zoom 1 are 40 pixels apart.
            // Math.Max avoids dividing by zero for an empty list.
            double labelHeight = dayHeight / Math.Max(_hoursLabels.Count, 1);
            for (int i = 0; i < _hoursLabels.Count; i++)
            {
                TextBlock label = new TextBlock { Text = _hoursLabels[i], FontSize = 10 };
                Canvas.SetTop(label, i * labelHeight);
                timeOfDayCanvas.Children.Add(label);
            }
        }

        /// <summary>
        /// Builds one entry's box with a label, a tooltip and a context menu. The Tag pairs the
        /// entry with the date of the column it is drawn in, which the double-click handler reads
        /// back.
        /// </summary>
        private Border CreateEntry(ScheduledPresentation scheduledPresentation, DateTime date, double dayWidth)
        {
            string name = (scheduledPresentation.PresentationToSchedule == null) ? string.Empty : scheduledPresentation.PresentationToSchedule.Name;
            string times = string.Empty;
            // Times are shown only for timed entries: start 570 with duration 90 reads 9:30 to
            // 11:00 in the current culture's short time format.
            if (!scheduledPresentation.AllDayEveryDay)
            {
                DateTime start = date.AddMinutes(scheduledPresentation.StartTime);
                times = start.ToShortTimeString() + " - " + start.AddMinutes(scheduledPresentation.Duration).ToShortTimeString();
            }

            Border entry = new Border
            {
                Width = dayWidth - 4,
                Margin = new Thickness(2, 0, 2, 0),
                Background = scheduledPresentation.Interruption ? Brushes.LightSalmon : Brushes.LightSteelBlue,
                BorderBrush = Brushes.SteelBlue,
                BorderThickness = new Thickness(1),
                CornerRadius = new CornerRadius(3),
                ToolTip = name + " " + times,
                Child = new TextBlock { Text = name + "\n" + times, FontSize = 10, TextTrimming = TextTrimming.CharacterEllipsis, Margin = new Thickness(2) },
                Tag = new KeyValuePair<ScheduledPresentation, DateTime>(scheduledPresentation, date)
            };
            entry.MouseLeftButtonDown += entry_MouseLeftButtonDown;

            MenuItem editItem = new MenuItem { Header = "Edit...", Tag = entry.Tag };
            // The lambdas capture this entry and this column's date, so each menu acts on the
            // entry it was opened from.
            editItem.Click += (sender, e) => EditScheduledPresentation(scheduledPresentation, date);
            MenuItem deleteItem = new MenuItem { Header = "Delete", Tag = entry.Tag };
            deleteItem.Click += (sender, e) => DeleteScheduledPresentation(scheduledPresentation);
            entry.ContextMenu = new ContextMenu();
            entry.ContextMenu.Items.Add(editItem);
            entry.ContextMenu.Items.Add(deleteItem);

            return entry;
        }

        private void entry_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // Only a double click edits; marking the event handled stops it from routing further.
            if (e.ClickCount == 2)
            {
                KeyValuePair<ScheduledPresentation, DateTime> entry = (KeyValuePair<ScheduledPresentation, DateTime>)((Border)sender).Tag;
                EditScheduledPresentation(entry.Key, entry.Value);
                e.Handled = true;
            }
        }

        /// <summary>
        /// A presentation dropped on a day becomes an hour-long entry at the half hour under the
        /// pointer, confirmed in the entry dialog.
        /// </summary>
        private void dayCanvas_Drop(object sender, DragEventArgs e)
        {
            // Drags carrying anything other than a PresentationToSchedule are ignored.
            PresentationToSchedule presentationToSchedule = e.Data.GetData(typeof(PresentationToSchedule)) as PresentationToSchedule;
            if (presentationToSchedule == null)
            {
                return;
            }

            Canvas dayCanvas = (Canvas)sender;
            DateTime date = (DateTime)dayCanvas.Tag;
            // Pointer height in hours is doubled and truncated to whole half hours, then
            // multiplied by 30: Y = 395 at zoom 1 gives 9.875 hours, then 19 half hours, then
            // start 570 (9:30).
            int startTime = (int)(e.GetPosition(dayCanvas).Y / (HourHeight * _zoomFactor) * 2) * 30;
            // Clamped to 0..1380, so the default hour-long entry starts no later than 23:00.
            startTime = Math.Max(0, Math.Min(startTime, 23 * 60));

            ScheduledPresentation scheduledPresentation = new ScheduledPresentation(presentationToSchedule, date, startTime, 60);
            scheduledPresentation.RecurrenceStartDate = date;
            // The default recurrence runs from the dropped date to one year later.
            scheduledPresentation.RecurrenceEndDate = date.AddYears(1);
            // Days-of-week mask with one bit per DayOfWeek value, Sunday as bit 0: a drop on a
            // Wednesday gives 2^3 = 8.
            scheduledPresentation.RecurrencePatternDaysOfWeek = (int)Math.Pow(2, (int)date.DayOfWeek);

            SchedulePresentationDlg dlg = new SchedulePresentationDlg(scheduledPresentation, PresentationsToSchedule, date);
            dlg.Owner = Window.GetWindow(_owner);
            // Only OK adds the entry; on cancel the new object is discarded and the schedule is
            // unchanged.
            if (dlg.ShowDialog() == true)
            {
                AssignFromDialog(scheduledPresentation, dlg, date);
                _allScheduledPresentations.Add(scheduledPresentation);
                RedisplayPresentationSchedules();
            }
        }

        private void EditScheduledPresentation(ScheduledPresentation scheduledPresentation, DateTime date)
        {
            // The dialog is given the existing entry. Nothing changes unless OK is chosen, after
            // which the entry is updated in place and keeps its position in the list.
            SchedulePresentationDlg dlg = new SchedulePresentationDlg(scheduledPresentation, PresentationsToSchedule, date);
            dlg.Owner = Window.GetWindow(_owner);
            if (dlg.ShowDialog() == true)
            {
                // A one-off entry keeps its own date; a recurring one is drawn from its recurrence.
                AssignFromDialog(scheduledPresentation, dlg, scheduledPresentation.Recurrence ? date : scheduledPresentation.EventDate);
                RedisplayPresentationSchedules();
            }
        }

        private void DeleteScheduledPresentation(ScheduledPresentation scheduledPresentation)
        {
            _allScheduledPresentations.Remove(scheduledPresentation);
            RedisplayPresentationSchedules();
        }

        /// <summary>
        /// Copies the dialog's values into the entry. The event time is the given date's midnight
        /// plus the dialog's start minutes, and the duration is end minus start, e.g. 540 to 600
        /// gives 60.
        /// </summary>
        private static void AssignFromDialog(ScheduledPresentation scheduledPresentation, SchedulePresentationDlg dlg, DateTime date)
        {
            scheduledPresentation.PresentationToSchedule = dlg.PresentationToSchedule;
            scheduledPresentation.EventDateTime = date.Date.AddMinutes(dlg.StartTime);
            scheduledPresentation.Duration = dlg.EndTime - dlg.StartTime;
            scheduledPresentation.AllDayEveryDay = dlg.AllDayEveryDay;
            scheduledPresentation.Recurrence = dlg.Recurrence;
            scheduledPresentation.RecurrencePattern = dlg.RecurrencePattern;
            scheduledPresentation.RecurrencePatternDaily = dlg.RecurrencePatternDaily;
            scheduledPresentation.RecurrencePatternDaysOfWeek = dlg.RecurrencePatternDaysOfWeek;
            // a date is read only where the dialog uses it, as only there has OK checked its text
            if (dlg.Recurrence)
                scheduledPresentation.RecurrenceStartDate = dlg.RecurrenceStartDate;
            scheduledPresentation.RecurrenceGoesForever = dlg.RecurrenceGoesForever;
            // When no end date is in use, the previous RecurrenceEndDate is left as it was.
            if (dlg.Recurrence && !dlg.RecurrenceGoesForever)
                scheduledPresentation.RecurrenceEndDate = dlg.RecurrenceEndDate;
        }

        /// <summary>
        /// A resize changes the available width, so the columns are redrawn at the new day width.
        /// </summary>
        public void gridSchedulePresentationsDisplay_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            RedisplayPresentationSchedules();
        }

        public void btnNavigatePresentationsScheduleForward_Click(object sender, RoutedEventArgs e)
        {
            _firstDisplayedDate = _firstDisplayedDate.AddDays(NumDaysDisplayed);
            RedisplayPresentationSchedules();
        }

        public void btnNavigatePresentationsScheduleBackward_Click(object sender, RoutedEventArgs e)
        {
            _firstDisplayedDate = _firstDisplayedDate.AddDays(-NumDaysDisplayed);
            RedisplayPresentationSchedules();
        }

        public void btnNavigatePresentationsScheduleToday_Click(object sender, RoutedEventArgs e)
        {
            DisplayPresentationSchedules(true);
        }

        public void btnPresentationsScheduleCalendar_Click(object sender, RoutedEventArgs e)
        {
            if (_uiElements.calendarSchedule != null)
            {
                _uiElements.calendarSchedule.DisplayDate = _firstDisplayedDate;
            }
            if (_uiElements.popupScheduleCalendar != null)
            {
                _uiElements.popupScheduleCalendar.IsOpen = true;
            }
        }

        public void calendarPresentationsSchedule_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            // The popup closes on any selection change. The view moves only when a date is
            // selected, and it then starts at that date rather than at a week boundary.
            if (_uiElements.popupScheduleCalendar != null)
            {
                _uiElements.popupScheduleCalendar.IsOpen = false;
            }

            DateTime? selectedDate = _uiElements.calendarSchedule.SelectedDate;
            if (selectedDate.HasValue)
            {
                _firstDisplayedDate = selectedDate.Value.Date;
                RedisplayPresentationSchedules();
            }
        }

        /// <summary>
        /// Writes autoschedule.xml, the schedule the players follow: the group name and each
        /// scheduled presentation, whose fileName names the presentation file published beside it.
        /// </summary>
        public bool WriteAutoscheduleFile(string groupName, List<ScheduledPresentation> scheduledPresentations, string filePath)
        {
            // Writes an autoschedule root with version 1.0, the group name and each entry's own
            // XML, in the order of the list passed in. On any exception it traces the path and the
            // error, closes the writer if it was opened and returns false.
            XmlTextWriter writer = null;
            try
            {
                writer = new XmlTextWriter(filePath, Encoding.UTF8);
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                writer.WriteStartElement("autoschedule");
                writer.WriteAttributeString("version", "1.0");
                writer.WriteElementString("group", groupName);
                foreach (ScheduledPresentation scheduledPresentation in scheduledPresentations)
                {
                    scheduledPresentation.WriteToXml(writer);
                }
                writer.WriteEndElement();
                writer.WriteEndDocument();
                // Closing flushes the writer and releases the file before success is reported.
                writer.Close();
                return true;
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in WriteAutoscheduleFile (" + filePath + ")");
                Trace.WriteLine(e.ToString());
                if (writer != null)
                {
                    writer.Close();
                }
                return false;
            }
        }
    }
}
