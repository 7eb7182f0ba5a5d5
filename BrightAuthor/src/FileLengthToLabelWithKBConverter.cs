using System;
using System.Globalization;
using System.Windows.Data;

namespace BrightAuthor
{
	/// <summary>
	/// A file length in bytes shown in whole kilobytes, rounded up: 1500 bytes shows as "2 KB".
	/// </summary>
	public class FileLengthToLabelWithKBConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			long length = System.Convert.ToInt64(value);
			return ((length + 1023) / 1024).ToString("N0", culture ?? CultureInfo.CurrentCulture) + " KB";
		}

		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
