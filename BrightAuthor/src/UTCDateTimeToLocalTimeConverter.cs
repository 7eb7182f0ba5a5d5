/*
 * Converts a UTC DateTime to local text in the binding's culture, and parses local text back to
 * UTC.
 */
using System;
using System.Globalization;
using System.Windows.Data;

namespace BrightAuthor
{
    /// <summary>
    /// Shows a time the network keeps in UTC as the user's local date and time.
    /// </summary>
    public class UTCDateTimeToLocalTimeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            if (!(value is DateTime))
            {
                return string.Empty;
            }

            // SpecifyKind only tags the value as UTC, so ToLocalTime shifts it; in a UTC+2 zone,
            // 12:00 shows as 14:00.
            DateTime utc = DateTime.SpecifyKind((DateTime)value, DateTimeKind.Utc);
            return utc.ToLocalTime().ToString(culture ?? CultureInfo.CurrentCulture);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            DateTime local;
            if (value is string && DateTime.TryParse((string)value, culture ?? CultureInfo.CurrentCulture, DateTimeStyles.AssumeLocal, out local))
            {
                return local.ToUniversalTime();
            }
            // Text that does not parse leaves the bound source unchanged.
            return Binding.DoNothing;
        }
    }
}
