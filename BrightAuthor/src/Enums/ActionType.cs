namespace BrightAuthor.Enums
{
	/// <summary>
	/// The kind of file operation a file upload error was reported for.
	/// </summary>
	public enum ActionType
	{
		UploadFile,
		UpdateFile,
		ApplyFile
	}
}
