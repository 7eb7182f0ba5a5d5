using System;
using System.Globalization;
using System.Windows.Data;

namespace BrightAuthor
{
	/// <summary>
	/// A BrightWall screen's shown name from its device name, serial and whether the two are joined.
	/// </summary>
	public class BrightWallScreenNameConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			string name = values[0] as string;
			string serial = values[1] as string;
			bool concatUnitNameAndSerial = (values[2] is bool) && (bool)values[2];

			if (!concatUnitNameAndSerial || string.IsNullOrEmpty(serial))
				return name;

			return string.IsNullOrEmpty(name) ? serial : name + " - " + serial;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
