using System;
using System.Globalization;
using System.Windows.Data;

namespace BrightAuthor
{
    /// <summary>
    /// Shows an ISO 8601 date and time (as a player stamps its snapshots) as local date and time
    /// text; text that does not parse is shown as it is.
    /// </summary>
    public class ISO8601DateTimeToReadableDateTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string text = value as string;
            DateTime dateTime;
            if (DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out dateTime))
            {
                if (dateTime.Kind == DateTimeKind.Utc)
                {
                    dateTime = dateTime.ToLocalTime();
                }
                return dateTime.ToString("G", culture ?? CultureInfo.CurrentCulture);
            }
            return text;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
