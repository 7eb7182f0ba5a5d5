namespace BrightAuthor
{
	/// <summary>
	/// The data type of a tag; None until it is known.
	/// </summary>
	public enum DataType
	{
		None,
		String,
		Number,
		DateTime,
		Boolean
	}
}
