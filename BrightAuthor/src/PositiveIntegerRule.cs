/*
 * WPF validation rule that turns the value into invariant-culture text, parses it as an integer
 * and rejects it when parsing fails or the number falls outside Min..Max.
 */
using System.Globalization;
using System.Windows.Controls;

namespace BrightAuthor
{
    /// <summary>
    /// Accepts text that is a whole number from Min (1 unless set) to Max.
    /// </summary>
    public class PositiveIntegerRule : ValidationRule
    {
        public int Min { get; set; } = 1;
        public int Max { get; set; } = int.MaxValue;

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            int number;
            // Text beyond the int range does not parse and gets the integer-required message. A
            // sign is accepted, so "-5" parses and is then rejected by the default Min of 1.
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
}
