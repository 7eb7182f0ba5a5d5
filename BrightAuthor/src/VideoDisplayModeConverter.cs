/*
 * One-way binding converter that turns a video display mode code into a readable label.
 */
using System;
using System.Windows.Data;


namespace BrightAuthor
{
    [System.Windows.Data.ValueConversion(typeof(string), typeof(string))]
    public class VideoDisplayModeConverter: IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // A value that is not a string throws here, while null passes and falls through to the
            // default label.
            string code = (string)value;

            switch (code)
            {
                case "2D":
                    return "2D";
                case "3DTOB":
                    return "3D top-over-bottom";
                case "3DSBS":
                    return "3D side-by-side";
            }

            // Unknown codes and null display as "2D".
            return "2D";
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Only one-way bindings can use this converter.
            throw new NotSupportedException("Cannot convert back");
        }
    }
}
