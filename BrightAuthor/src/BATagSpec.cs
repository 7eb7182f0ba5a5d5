/*
 * Describes a tag by name, display name and data type, with a member-wise copy and an equality
 * test over those three properties.
 */
namespace BrightAuthor
{
	public class BATagSpec
	{
		public BATagSpec Copy()
		{
			BATagSpec ts = new BATagSpec()
			{
				Name = this.Name,
				FriendlyName = this.FriendlyName,
				Type = this.Type,
			};

			return ts;
		}

		public bool IsEqual(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}

			BATagSpec tmp = (BATagSpec)obj;

			// String comparison here is ordinal and case-sensitive, so names differing only in
			// case are unequal.
			if ((tmp.Name != this.Name) || (tmp.FriendlyName != this.FriendlyName) || (tmp.Type != this.Type))
			{
				return false;
			}

			return true;
		}

		public string Name { get; set; }
		public string FriendlyName { get; set; }
		public DataType Type { get; set; }
	}
}
