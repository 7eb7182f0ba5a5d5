/*
 * Groups references to the WPF controls that make up the presentation scheduler view so they can
 * be passed around as one object. These are a scroll area, date navigation and labels, a calendar
 * popup, header and row templates, and a time-of-day canvas. It has no behavior of its own; every
 * member is a settable property.
 */
using Microsoft.Windows.Controls;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace BrightAuthor
{
    public class PresentationsSchedulerUIElements
    {
        public ScrollViewer svScheduler { get; set; }
        public System.Windows.FrameworkElement spPresentationsToSchedule { get; set; }
        public Grid navigatorScheduler { get; set; }
        public StackPanel spDaysInSchedule { get; set; }
        public TextBlock txtBlockCurrentDateInSchedule { get; set; }
        public StackPanel spScheduleDateLabels { get; set; }
        public Grid pnlSchedulePresentations { get; set; }
        public Popup popupScheduleCalendar { get; set; }
        public Microsoft.Windows.Controls.Calendar calendarSchedule { get; set; }
        public StackPanel dayScheduleHeaderStackPanel { get; set; }
        public StackPanel presentationsScheduleTemplate { get; set; }
        public StackPanel zoneScheduleHeaderTemplate { get; set; }
        public Canvas timeOfDayCanvas { get; set; }
    }
}
