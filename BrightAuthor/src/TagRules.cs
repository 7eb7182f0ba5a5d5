/*
 * Builds the fixed set of filter operators that tag rules can use and groups them by tag data
 * type. Each operator pairs an upper-case keyword with a lower-case display text, and
 * InitializeTagRules turns each pair into one TagRule with its value counts and panel name. It
 * then appends every rule to one shared list and builds four per-type arrays from the same TagRule
 * instances, so an edit to a rule through one collection shows in all of them. Callers must run
 * InitializeTagRules before reading any of these properties: until then AllTagRules is empty and
 * the four arrays are null.
 */
using System.Collections.Generic;

namespace BrightAuthor
{
	/// <summary>
	/// Static table of every operator and the lists offered for each tag data type.
	/// </summary>
	public class TagRules
	{
		/// <summary>
		/// Keyword and display text for each operator, in pairs. They are copied into each rule
		/// when InitializeTagRules runs, so reassigning a field afterwards would not change rules
		/// that already exist. ClientRule.Operator in TagRulesParser comes from
		/// FilterExpressionType names such as "ContainsAll", not from these keywords.
		/// </summary>
		static private string _operatorIs = "IS";
		static private string _operatorIsFriendly = "is";
		static private string _operatorIsNot = "IS NOT";
		static private string _operatorIsNotFriendly = "is not";
		static private string _operatorBeginsWith = "BEGINS WITH";
		static private string _operatorBeginsWithFriendly = "begins with";
		static private string _operatorEndsWith = "ENDS WITH";
		static private string _operatorEndsWithFriendly = "ends with";
		static private string _operatorContains = "CONTAINS";
		static private string _operatorContainsFriendly = "contains";
		static private string _operatorDoesNotContain = "DOES NOT CONTAIN";
		static private string _operatorDoesNotContainFriendly = "does not contain";
		static private string _operatorContainsAll = "CONTAINS ALL";
		static private string _operatorContainsAllFriendly = "contains all";
		static private string _operatorContainsAny = "CONTAINS ANY";
		static private string _operatorContainsAnyFriendly = "contains any";
		static private string _operatorIsIn = "IS IN";
		static private string _operatorIsInFriendly = "is in";
		static private string _operatorIsNotIn = "IS NOT IN";
		static private string _operatorIsNotInFriendly = "is not in";
		static private string _operatorIsGreaterThan = "IS GREATER THAN";
		static private string _operatorIsGreaterThanFriendly = "is greater than";
		static private string _operatorIsLessThan = "IS LESS THAN";
		static private string _operatorIsLessThanFriendly = "is less than";
		static private string _operatorIsInTheRange = "IS IN THE RANGE";
		static private string _operatorIsInTheRangeFriendly = "is in the range";
		static private string _operatorIsNotInTheRange = "IS NOT IN THE RANGE";
		static private string _operatorIsNotInTheRangeFriendly = "is not in the range";
		static private string _operatorGPSLocationIn = "GPS LOCATION IN";
		static private string _operatorGPSLocationInFriendly = "gps location in";
		static private string _operatorGPSLocationNotIn = "GPS LOCATION NOT IN";
		static private string _operatorGPSLocationNotInFriendly = "gps location not in";
		static private string _operatorIsAfter = "IS AFTER";
		static private string _operatorIsAfterFriendly = "is after";
		static private string _operatorIsBefore = "IS BEFORE";
		static private string _operatorIsBeforeFriendly = "is before";
		/// <summary>
		/// The keyword is "IN THE LAST", without the leading "IS" that the display text and the
		/// field name have, so any code that compares against this keyword must use that exact
		/// form.
		/// </summary>
		static private string _operatorIsInTheLast = "IN THE LAST";
		static private string _operatorIsInTheLastFriendly = "is in the last";
		static private string _operatorIsNotInTheLast = "NOT IN THE LAST";
		static private string _operatorIsNotInTheLastFriendly = "is not in the last";
		static private string _operatorIsTrue = "IS TRUE";
		static private string _operatorIsTrueFriendly = "is true";
		static private string _operatorIsFalse = "IS FALSE";
		static private string _operatorIsFalseFriendly = "is false";

		/// <summary>
		/// Shared list filled by InitializeTagRules; the per-type arrays reuse the same TagRule
		/// objects.
		/// </summary>
		static private List<TagRule> _tagRules = new List<TagRule>();

		/// <summary>
		/// Returns the live list rather than a copy, so anything a caller adds or removes changes
		/// the table for every other reader.
		/// </summary>
		static public List<TagRule> AllTagRules 
		{ 
			get
			{
				return _tagRules;
			}
		}

		/// <summary>
		/// These stay null until InitializeTagRules runs.
		/// </summary>
		static private TagRule[] tagRuleStringOperators;
		/// <summary>
		/// Each array holds the operators offered for one tag data type, in the order they will be
		/// shown.
		/// </summary>
		static private TagRule[] tagRuleNumberOperators;
		static private TagRule[] tagRuleDateTimeOperators;
		static private TagRule[] tagRuleBooleanOperators;

		#region Property TagRuleStringOperators
		/// <summary>
		/// Returns the array itself, so a caller that replaces an element changes what every later
		/// reader sees; null before initialization.
		/// </summary>
		static public TagRule[] TagRuleStringOperators
		{
			get
			{
				return tagRuleStringOperators;
			}
		}
		#endregion

		#region Property TagRuleNumberOperators
		/// <summary>
		/// Returns the stored array as is, or null before InitializeTagRules has run.
		/// </summary>
		static public TagRule[] TagRuleNumberOperators
		{
			get
			{
				return tagRuleNumberOperators;
			}
		}
		#endregion

		#region Property TagRuleDateTimeOperators
		/// <summary>
		/// Returns the stored array as is, or null before InitializeTagRules has run.
		/// </summary>
		static public TagRule[] TagRuleDateTimeOperators
		{
			get
			{
				return tagRuleDateTimeOperators;
			}
		}
		#endregion

		#region Property TagRuleBooleanOperators
		/// <summary>
		/// Returns the stored array as is, or null before InitializeTagRules has run; it holds only
		/// the true and false rules.
		/// </summary>
		static public TagRule[] TagRuleBooleanOperators
		{
			get
			{
				return tagRuleBooleanOperators;
			}
		}
		#endregion

		/// <summary>
		/// Builds all operators once. It adds to _tagRules without clearing it, so each extra call
		/// duplicates every entry in AllTagRules while the arrays are just replaced.
		/// </summary>
		static public void InitializeTagRules()
		{
			// Every rule sets the same six members: the keyword, the lower-case token with no
			// spaces in ALROVIKOperator, the display text, ValueCount, MaxListValues and
			// SPTagValueName. Single-value operators such as this one use the spSingleValue panel,
			// take one value and allow a one-item list.
			TagRule tagRuleIs = new TagRule()
			{
				Operator = _operatorIs,
				ALROVIKOperator = @"is",
				FriendlyOperatorName = _operatorIsFriendly,
				ValueCount = 1,
				MaxListValues = 1,
				SPTagValueName = "spSingleValue"
			};
			// The order of the Add calls fixes the order of AllTagRules: 22 rules, from is through
			// is false.
			_tagRules.Add(tagRuleIs);

			TagRule tagRuleIsNot = new TagRule()
			{
				Operator = _operatorIsNot,
				ALROVIKOperator = @"isnot",
				FriendlyOperatorName = _operatorIsNotFriendly,
				ValueCount = 1,
				MaxListValues = 1,
				SPTagValueName = "spSingleValue"
			};
			_tagRules.Add(tagRuleIsNot);

			TagRule tagRuleBeginsWith = new TagRule()
			{
				Operator = _operatorBeginsWith,
				ALROVIKOperator = @"beginswith",
				FriendlyOperatorName = _operatorBeginsWithFriendly,
				ValueCount = 1,
				MaxListValues = 1,
				SPTagValueName = "spSingleValue"
			};
			_tagRules.Add(tagRuleBeginsWith);

			TagRule tagRuleEndsWith = new TagRule()
			{
				Operator = _operatorEndsWith,
				ALROVIKOperator = @"endswith",
				FriendlyOperatorName = _operatorEndsWithFriendly,
				ValueCount = 1,
				MaxListValues = 1,
				SPTagValueName = "spSingleValue"
			};
			_tagRules.Add(tagRuleEndsWith);

			// Contains, contains all/any and is in/is not in allow up to 10 list values; the rest
			// allow one.
			TagRule tagRuleContains = new TagRule()
			{
				Operator = _operatorContains,
				ALROVIKOperator = @"contains",
				FriendlyOperatorName = _operatorContainsFriendly,
				ValueCount = 1,
				MaxListValues = 10,
				SPTagValueName = "spSingleValue"
			};
			_tagRules.Add(tagRuleContains);

			TagRule tagRuleDoesNotContain = new TagRule()
			{
				Operator = _operatorDoesNotContain,
				ALROVIKOperator = @"doesnotcontain",
				FriendlyOperatorName = _operatorDoesNotContainFriendly,
				ValueCount = 1,
				MaxListValues = 1,
				SPTagValueName = "spSingleValue"
			};
			_tagRules.Add(tagRuleDoesNotContain);

			TagRule tagRuleContainsAll = new TagRule()
			{
				Operator = _operatorContainsAll,
				ALROVIKOperator = @"containsall",
				FriendlyOperatorName = _operatorContainsAllFriendly,
				ValueCount = 1,
				MaxListValues = 10,
				SPTagValueName = "spSingleValue"
			};
			_tagRules.Add(tagRuleContainsAll);

			TagRule tagRuleContainsAny = new TagRule()
			{
				Operator = _operatorContainsAny,
				ALROVIKOperator = @"containsany",
				FriendlyOperatorName = _operatorContainsAnyFriendly,
				ValueCount = 1,
				MaxListValues = 10,
				SPTagValueName = "spSingleValue"
			};
			_tagRules.Add(tagRuleContainsAny);

			TagRule tagRuleIsIn = new TagRule()
			{
				Operator = _operatorIsIn,
				ALROVIKOperator = @"isin",
				FriendlyOperatorName = _operatorIsInFriendly,
				ValueCount = 1,
				MaxListValues = 10,
				SPTagValueName = "spSingleValue"
			};
			_tagRules.Add(tagRuleIsIn);

			TagRule tagRuleIsNotIn = new TagRule()
			{
				Operator = _operatorIsNotIn,
				ALROVIKOperator = @"isnotin",
				FriendlyOperatorName = _operatorIsNotInFriendly,
				ValueCount = 1,
				MaxListValues = 10,
				SPTagValueName = "spSingleValue"
			};
			_tagRules.Add(tagRuleIsNotIn);

			// Greater than and less than go only into the number array. Date tags use is after and
			// is before for the same kind of comparison.
			TagRule tagRuleIsGreaterThan = new TagRule()
			{
				Operator = _operatorIsGreaterThan,
				ALROVIKOperator = @"isgreaterthan",
				FriendlyOperatorName = _operatorIsGreaterThanFriendly,
				ValueCount = 1,
				MaxListValues = 1,
				SPTagValueName = "spSingleValue"
			};
			_tagRules.Add(tagRuleIsGreaterThan);

			TagRule tagRuleIsLessThan = new TagRule()
			{
				Operator = _operatorIsLessThan,
				ALROVIKOperator = @"islessthan",
				FriendlyOperatorName = _operatorIsLessThanFriendly,
				ValueCount = 1,
				MaxListValues = 1,
				SPTagValueName = "spSingleValue"
			};
			_tagRules.Add(tagRuleIsLessThan);

			// Range operators take two values, a start and an end, shown in the range panel.
			TagRule tagRuleIsInTheRange = new TagRule()
			{
				Operator = _operatorIsInTheRange,
				ALROVIKOperator = @"isintherange",
				FriendlyOperatorName = _operatorIsInTheRangeFriendly,
				ValueCount = 2,
				MaxListValues = 1,
				SPTagValueName = "spRangeValue"
			};
			// ValueCount 2 combined with MaxListValues 1 means one start value and one end value,
			// not a list of two items.
			_tagRules.Add(tagRuleIsInTheRange);

			TagRule tagRuleIsNotInTheRange = new TagRule()
			{
				Operator = _operatorIsNotInTheRange,
				ALROVIKOperator = @"isnotintherange",
				FriendlyOperatorName = _operatorIsNotInTheRangeFriendly,
				ValueCount = 2,
				MaxListValues = 1,
				SPTagValueName = "spRangeValue"
			};
			_tagRules.Add(tagRuleIsNotInTheRange);

			// GPS operators use their own value panel and are offered in the number list, not a
			// separate location list.
			TagRule tagRuleGPSLocationIn = new TagRule()
			{
				Operator = _operatorGPSLocationIn,
				ALROVIKOperator = @"gpslocationin",
				FriendlyOperatorName = _operatorGPSLocationInFriendly,
				ValueCount = 1,
				MaxListValues = 1,
				SPTagValueName = "spGPSValue"
			};
			// ValueCount stays 1 for both GPS rules. In TagRulesParser the GPS cases build a
			// five-item Values list from their own fixed token offsets, independently of this
			// count.
			_tagRules.Add(tagRuleGPSLocationIn);

			TagRule tagRuleGPSLocationNotIn = new TagRule()
			{
				Operator = _operatorGPSLocationNotIn,
				ALROVIKOperator = @"gpslocationnotin",
				FriendlyOperatorName = _operatorGPSLocationNotInFriendly,
				ValueCount = 1,
				MaxListValues = 1,
				SPTagValueName = "spGPSValue"
			};
			_tagRules.Add(tagRuleGPSLocationNotIn);

			// Is after and is before go only into the date array.
			TagRule tagRuleIsAfter = new TagRule()
			{
				Operator = _operatorIsAfter,
				ALROVIKOperator = @"isafter",
				FriendlyOperatorName = _operatorIsAfterFriendly,
				ValueCount = 1,
				MaxListValues = 1,
				SPTagValueName = "spSingleValue"
			};
			_tagRules.Add(tagRuleIsAfter);

			TagRule tagRuleIsBefore = new TagRule()
			{
				Operator = _operatorIsBefore,
				ALROVIKOperator = @"isbefore",
				FriendlyOperatorName = _operatorIsBeforeFriendly,
				ValueCount = 1,
				MaxListValues = 1,
				SPTagValueName = "spSingleValue"
			};
			_tagRules.Add(tagRuleIsBefore);

			// In the last / not in the last take three values, shown in the last-date panel.
			TagRule tagRuleIsInTheLast = new TagRule()
			{
				Operator = _operatorIsInTheLast,
				ALROVIKOperator = @"inthelast",
				FriendlyOperatorName = _operatorIsInTheLastFriendly,
				ValueCount = 3,
				MaxListValues = 1,
				SPTagValueName = "spLastDateValue"
			};
			// Like the range rules, these keep MaxListValues at 1, so each of the three values is
			// a single entry.
			_tagRules.Add(tagRuleIsInTheLast);

			TagRule tagRuleIsNotInTheLast = new TagRule()
			{
				Operator = _operatorIsNotInTheLast,
				ALROVIKOperator = @"notinthelast",
				FriendlyOperatorName = _operatorIsNotInTheLastFriendly,
				ValueCount = 3,
				MaxListValues = 1,
				SPTagValueName = "spLastDateValue"
			};
			_tagRules.Add(tagRuleIsNotInTheLast);

			// Boolean operators take no typed value; the value count stays 1 and the boolean panel
			// is shown.
			TagRule tagRuleIsTrue = new TagRule()
			{
				Operator = _operatorIsTrue,
				ALROVIKOperator = @"istrue",
				FriendlyOperatorName = _operatorIsTrueFriendly,
				ValueCount = 1,
				MaxListValues = 1,
				SPTagValueName = "spBooleanValue"
			};
			_tagRules.Add(tagRuleIsTrue);


			TagRule tagRuleIsFalse = new TagRule()
			{
				Operator = _operatorIsFalse,
				ALROVIKOperator = @"isfalse",
				FriendlyOperatorName = _operatorIsFalseFriendly,
				ValueCount = 1,
				MaxListValues = 1,
				SPTagValueName = "spBooleanValue"
			};
			_tagRules.Add(tagRuleIsFalse);

			// The string list has ten entries, and only this list offers the text-match operators.
			// Because the arrays hold the same instances that were added to _tagRules, a reference
			// comparison between an array element and an AllTagRules entry succeeds within one
			// initialization. After a second call, the duplicated list also keeps the earlier
			// instances, which the new arrays no longer contain.
			tagRuleStringOperators = new TagRule[]
				{
					tagRuleIs,
					tagRuleIsNot,
					tagRuleBeginsWith,
					tagRuleEndsWith,
					tagRuleContains,
					tagRuleDoesNotContain,
					tagRuleContainsAll,
					tagRuleContainsAny,
					tagRuleIsIn,
					tagRuleIsNotIn
				};

			// Number and date tags share is, is not, range and is in/is not in with strings, but
			// not the text match operators.
			tagRuleNumberOperators = new TagRule[]
				{
					tagRuleIs,
					tagRuleIsNot,
					tagRuleIsGreaterThan,
					tagRuleIsLessThan,
					tagRuleIsInTheRange,
					tagRuleIsNotInTheRange,
					tagRuleIsIn,
					tagRuleIsNotIn,
					tagRuleGPSLocationIn,
					tagRuleGPSLocationNotIn

				};

			// The date list also has ten entries: is, is not, after, before, the two in-the-last
			// rules, the two range rules and is in / is not in. It shares the same range instances
			// as the number list.
			tagRuleDateTimeOperators = new TagRule[]
				{
					tagRuleIs,
					tagRuleIsNot,
					tagRuleIsAfter,
					tagRuleIsBefore,
					tagRuleIsInTheLast,
					tagRuleIsNotInTheLast,
					tagRuleIsInTheRange,
					tagRuleIsNotInTheRange,
					tagRuleIsIn,
					tagRuleIsNotIn
				};

			// The boolean list has two entries, and no other array shown here contains the is true
			// or is false rules.
			tagRuleBooleanOperators = new TagRule[]
				{
					tagRuleIsTrue,
					tagRuleIsFalse
				};
		}

	}
}
