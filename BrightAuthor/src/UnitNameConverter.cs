using System;
using System.Globalization;
using System.Windows.Data;

namespace BrightAuthor
{
	/// <summary>
	/// A player's shown name from its name, unit ID (serial) and naming method: the name alone for
	/// "unitNameOnly", else the name with the unit ID appended.
	/// </summary>
	public class UnitNameConverter : IMultiValueConverter
	{
		public object Convert(object[] values, Type targetType, object parameter, CultureInfo culture)
		{
			string unitName = values[0] as string;
			string label = values[1] as string;
			string unitNamingMethod = values[2] as string;

			if (unitNamingMethod == "unitNameOnly" || string.IsNullOrEmpty(label))
				return unitName;

			return string.IsNullOrEmpty(unitName) ? label : unitName + " - " + label;
		}

		public object[] ConvertBack(object value, Type[] targetTypes, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
