namespace BrightAuthor
{
	/// <summary>
	/// A content item placed in a presentation's state: the uploaded web page's content id and the
	/// state it plays in.
	/// </summary>
	public class SyncListContent
	{
		public int ContentId { get; set; }
		public string StateName { get; set; }
	}
}
