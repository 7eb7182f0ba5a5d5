/*
 * Holds one media filter rule: a tag spec, an operator, the string values it is compared against,
 * and the WPF controls that edit it. Copy builds a separate rule from duplicates of the tag spec
 * and operator plus the trimmed values, and IsEqual compares the same parts one by one. Each value
 * property stores what it is given and returns it trimmed, so copying and comparing both ignore
 * surrounding whitespace.
 */
using System.Windows.Controls;

namespace BrightAuthor
{
	public class BAMediaRule
	{
		/// <summary>
		/// Backing fields start empty rather than null because every getter calls Trim on them; the
		/// setters store values untrimmed.
		/// </summary>
		private string _singleValue = string.Empty;
		private string _rangeStartValue = string.Empty;
		private string _rangeEndValue = string.Empty;
		private string _dateUnitValue = string.Empty;
		private string _lastDateDurationValue = string.Empty;
		private string _lastDateDateValue = string.Empty;
		private string _gps0Value = string.Empty;
		private string _gps1Value = string.Empty;
		private string _gps2Value = string.Empty;

		public BAMediaRule Copy()
		{
			// The tag spec and operator are duplicated through their own Copy methods, so editing
			// the copy leaves this rule unchanged; both must be non-null or these calls throw.
			BAMediaRule mr = new BAMediaRule();
			mr.TagSpec = this.TagSpec.Copy();
			mr.TagRule = this.TagRule.Copy();
			// Values are read through the getters, so the copy holds trimmed text; the WPF control
			// properties are not copied and stay null on the new rule.
			mr.SingleValue = this.SingleValue;
			mr.SingleValue = this.SingleValue;
			mr.RangeStartValue = this.RangeStartValue;
			mr.RangeEndValue = this.RangeEndValue;
			mr.DateUnitValue = this.DateUnitValue;
			mr.LastDateDurationValue = this.LastDateDurationValue;
			mr.LastDateDateValue = this.LastDateDateValue;
			mr.GPS0Value = this.GPS0Value;
			mr.GPS1Value = this.GPS1Value;
			mr.GPS2Value = this.GPS2Value;

			return mr;
		}

		public bool IsEqual(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}

			BAMediaRule tmp = (BAMediaRule)obj;

			// TagRule.IsEqual compares only ALROVIKOperator, so operators that differ in their
			// other members still pass here.
			if(tmp.TagSpec.IsEqual(this.TagSpec) == false)
			{
				return false;
			}

			if (tmp.TagRule.IsEqual(this.TagRule) == false)
			{
				return false;
			}

			// Values compare trimmed and case-sensitively. A DateUnitValue mismatch is ignored
			// only when the other rule's unit is empty: this rule with a unit against another with
			// none passes, but the reverse fails.
			if ((tmp.SingleValue != this.SingleValue)
				|| (tmp.RangeStartValue != this.RangeStartValue)
				|| (tmp.RangeEndValue != this.RangeEndValue)
				|| ((tmp.DateUnitValue != this.DateUnitValue) && (tmp.DateUnitValue != string.Empty)) // BA-47985, ignore an empty date unit, since BA1.0 and BA2.0 had no concept.
				|| (tmp.LastDateDurationValue != this.LastDateDurationValue)
				|| (tmp.LastDateDateValue != this.LastDateDateValue)
				|| (tmp.GPS0Value != this.GPS0Value)
				|| (tmp.GPS1Value != this.GPS1Value)
				|| (tmp.GPS2Value != this.GPS2Value))
			{
				return false;
			}
		
			// if they're all equal, then they're equal
			return true;
		}

		public BATagSpec TagSpec { get; set; }
		public TagRule TagRule { get; set; }
		public string SingleValue 
		{ 
			get
			{
				// Reading trims, so " 5 " stored here reads back as "5"; assigning null makes this
				// getter throw.
				return _singleValue.Trim();
			}

			set
			{
				_singleValue = value;
			}
		}

		public string RangeStartValue 
		{
			get
			{
				return _rangeStartValue.Trim();
			}

			set
			{
				_rangeStartValue = value;
			}
		}

		public string RangeEndValue 
		{
			get
			{
				return _rangeEndValue.Trim();
			}
			set
			{
				_rangeEndValue = value;
			}
		}

		public string DateUnitValue 
		{
			get
			{
				return _dateUnitValue.Trim();
			}
			set
			{
				_dateUnitValue = value;
			}
		}

		public string LastDateDurationValue 
		{
			get
			{
				return _lastDateDurationValue.Trim();
			}
			set
			{
				_lastDateDurationValue = value;
			}
		}
		public string LastDateDateValue 
		{
			get
			{
				return _lastDateDateValue.Trim();
			}
			set
			{
				_lastDateDateValue = value;
			}
		}
		public string GPS0Value 
		{
			get
			{
				return _gps0Value.Trim();
			}
			set
			{
				_gps0Value = value;
			}
		}
		public string GPS1Value 
		{
			get
			{
				return _gps1Value.Trim();
			}
			set
			{
				_gps1Value = value;
			}
		}
		public string GPS2Value 
		{ 
			get
			{
				return _gps2Value.Trim();
			}
			set
			{
				_gps2Value = value;
			}
		}

		/// <summary>
		/// Editing controls tied to this rule; neither Copy nor IsEqual looks at them.
		/// </summary>
		public ComboBox cbTagNames { get; set; }
		public ComboBox cbTagRuleOperators { get; set; }
		public StackPanel SPBooleanValue { get; set; }
		public StackPanel SPSingleValue { get; set; }
		public StackPanel SPRangeValue { get; set; }
		public StackPanel SPLastDateValue { get; set; }
		public StackPanel SPGPSValue { get; set; }
	}
}
