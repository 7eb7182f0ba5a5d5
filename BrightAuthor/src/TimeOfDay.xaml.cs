/*
 * A user control that edits a time of day, stored as minutes past midnight, through the combo box
 * cbTime. The Time property parses the box text each time it is read. Setting Time writes both a
 * selected index and formatted text. Leaving the box with unparseable text shows a localized
 * error.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    public partial class TimeOfDay : UserControl
    {
        public static DependencyProperty TimeProperty;
        public static bool propertiesRegistered = false;
        public TimeOfDay()
        {
            InitializeComponent();
        }

        private void RegisterProperties()
        {
            if (!propertiesRegistered)
            {
                TimeProperty = DependencyProperty.Register("Time", typeof(System.Int32), typeof(TimeOfDay));
                propertiesRegistered = true;
            }
        }

        private void cb_LostFocus(object sender, RoutedEventArgs e)
        {
            ComboBox timeBox = sender as ComboBox;

            DateTime chosenTime = DateTime.Now;
            // Valid text is not stored here, because Time re-parses the box text whenever it is
            // read.
            if (!DateTime.TryParse(timeBox.Text, out chosenTime))
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("TimeSpecIncorrect"),
                    BrightAuthorUtils.GetLocalizedString("TimeParseFailure"), MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }
        }

        public int Time
        {
            get
            {
                DateTime time = DateTime.Now;
                if (!DateTime.TryParse(cbTime.Text, out time))
                {
                    return -1;
                }

                // For example, "2:30 PM" gives 14*60+30 = 870.
                return time.Hour * 60 + time.Minute;
            }
            set
            {
                // Integer division maps each 30-minute span to one index, so 870 gives 29.
                cbTime.SelectedIndex = value / 30;

                DateTime spec = DateTime.Now;
                int hours = value / 60;
                int mins = value - (hours * 60);
                // Value must be 0–1439, or the DateTime constructor throws
                // ArgumentOutOfRangeException.
                DateTime dt = new DateTime(DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day, hours, mins, 0);
                string tod = dt.ToShortTimeString();
                cbTime.Text = tod;
            }
        }
    }
}
