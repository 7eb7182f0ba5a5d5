namespace BrightAuthor.Enums
{
	/// <summary>
	/// Content types named to the file upload service (sent as their names).
	/// </summary>
	public enum ContentType
	{
		Unknown,
		Audio,
		WebPage,
		DeviceWebPage
	}
}
