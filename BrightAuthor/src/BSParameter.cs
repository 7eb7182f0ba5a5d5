using System;
using System.Globalization;

namespace BrightAuthor
{
    /// <summary>
    /// One named parameter of a player command, with its value and the rule its value must
    /// keep.
    /// </summary>
    public class BSParameter
    {
        private BSParameterValue _parameterValue = new BSParameterValue();

        public string ParameterName { get; set; }

        public BSParameterValue ParameterValue
        {
            get { return _parameterValue; }
            set { _parameterValue = value; }
        }

        /// <summary>
        /// "" for no rule, "integer", "nonNegativeInteger", "positiveInteger" or "volume" (a whole
        /// number from 0 to 100).
        /// </summary>
        public string ValidationRule { get; set; }

        /// <summary>
        /// "" when the value keeps the rule, else what is wrong with it. A value taken from a
        /// user variable is only known on the player, so it always passes.
        /// </summary>
        public string Validate()
        {
            string text;
            if (String.IsNullOrEmpty(ValidationRule) || _parameterValue == null || !_parameterValue.IsTextOnlyParameter(out text))
                return String.Empty;

            int number;
            bool isInteger = Int32.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number);
            switch (ValidationRule)
            {
                case "integer":
                    return isInteger ? String.Empty : String.Format("{0} must be a whole number.", ParameterName);
                case "nonNegativeInteger":
                    return isInteger && number >= 0 ? String.Empty : String.Format("{0} must be a whole number of 0 or more.", ParameterName);
                case "positiveInteger":
                    return isInteger && number > 0 ? String.Empty : String.Format("{0} must be a whole number greater than 0.", ParameterName);
                case "volume":
                    return isInteger && number >= 0 && number <= 100 ? String.Empty : String.Format("{0} must be a whole number from 0 to 100.", ParameterName);
            }
            return String.Empty;
        }
    }
}
