using System.Globalization;

namespace BrightAuthor
{
	/// <summary>
	/// A named parameter of a player command, and its value. ValidationRule, when set, is the
	/// range "min-max" a whole-number value must lie in.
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

		public string ValidationRule { get; set; }

		public void GetUserVariablesInUse(System.Collections.Generic.List<UserVariable> userVariables)
		{
			ParameterValue.GetUserVariablesInUse(userVariables);
		}

		/// <summary>
		/// Empty when the value keeps the rule, else the message to show. A value that holds user
		/// variables is checked on the player.
		/// </summary>
		public string Validate()
		{
			string text;
			if (string.IsNullOrEmpty(ValidationRule) || !ParameterValue.IsTextOnlyParameter(out text))
			{
				return string.Empty;
			}
			string[] range = ValidationRule.Split('-');
			int number;
			if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number)
				|| number < int.Parse(range[0], CultureInfo.InvariantCulture) || number > int.Parse(range[1], CultureInfo.InvariantCulture))
			{
				return string.Format("{0}: please enter a number from {1} to {2}.", ParameterName, range[0], range[1]);
			}
			return string.Empty;
		}
	}
}
