/*
 * Describes one filter operator: its identifiers, display name, value count, list limit and a
 * value name, with a member-wise copy and an equality test.
 */
namespace BrightAuthor
{
	public class TagRule
	{
		/// <summary>
		/// Every member is a string or int, so the copy shares no mutable state with the source.
		/// </summary>
		public TagRule Copy()
		{
			TagRule tr = new TagRule()
			{
				Operator = this.Operator,
				ALROVIKOperator = this.ALROVIKOperator,
				FriendlyOperatorName = this.FriendlyOperatorName,
				ValueCount = this.ValueCount,
				MaxListValues = this.MaxListValues,
				SPTagValueName = this.SPTagValueName,
			};

			return tr;
		}

		public bool IsEqual(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}

			// Equality rests on ALROVIKOperator alone; two rules differing only in Operator,
			// FriendlyOperatorName, ValueCount, MaxListValues or SPTagValueName compare equal.
			if(((TagRule)obj).ALROVIKOperator != this.ALROVIKOperator)
			{
				return false;
			}

			return true;
		}

		public string Operator { get; set; }
		public string ALROVIKOperator { get; set; }
		public string FriendlyOperatorName { get; set; }
		public int ValueCount { get; set; }
		public int MaxListValues { get; set; }
		public string SPTagValueName { get; set; }
	}
}
