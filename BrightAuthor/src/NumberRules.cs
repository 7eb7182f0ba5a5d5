using System.Globalization;
using System.Windows.Controls;

namespace BrightAuthor
{
	/// <summary>
	/// Accepts text that is a whole number from Min to Max (any whole number unless set).
	/// </summary>
	public class MinMaxIntegerRule : ValidationRule
	{
		public int Min { get; set; } = int.MinValue;
		public int Max { get; set; } = int.MaxValue;

		public override ValidationResult Validate(object value, CultureInfo cultureInfo)
		{
			int number;
			if (!int.TryParse(System.Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
			{
				return new ValidationResult(false, BrightAuthorUtils.GetLocalizedString("IntegerRequired"));
			}
			if (number < Min || number > Max)
			{
				return new ValidationResult(false, string.Format("Please enter a number from {0} to {1}.", Min, Max));
			}
			return ValidationResult.ValidResult;
		}
	}

	/// <summary>
	/// Accepts text that is a whole number from 0 to Max.
	/// </summary>
	public class NonNegativeIntegerRule : MinMaxIntegerRule
	{
		public NonNegativeIntegerRule()
		{
			Min = 0;
		}
	}

	/// <summary>
	/// Accepts text that is a number.
	/// </summary>
	public class NumberRule : ValidationRule
	{
		public override ValidationResult Validate(object value, CultureInfo cultureInfo)
		{
			double number;
			if (!double.TryParse(System.Convert.ToString(value, CultureInfo.InvariantCulture), NumberStyles.Float, CultureInfo.InvariantCulture, out number))
			{
				return new ValidationResult(false, BrightAuthorUtils.GetLocalizedString("NumberRequired"));
			}
			return Check(number);
		}

		protected virtual ValidationResult Check(double number)
		{
			return ValidationResult.ValidResult;
		}
	}

	/// <summary>
	/// Accepts text that is a number greater than 0.
	/// </summary>
	public class PositiveNumberRule : NumberRule
	{
		protected override ValidationResult Check(double number)
		{
			return number > 0 ? ValidationResult.ValidResult : new ValidationResult(false, "Please enter a number greater than 0.");
		}
	}
}
