using BrightAuthor.CalveTor;

namespace BrightAuthor
{
	public static partial class BrightAuthorUtils
	{
		/// <summary>
		/// The localized name of a network library item's media type ("Image", "Video", ...).
		/// </summary>
		public static string GetBSNAPIFileType(MediaType mediaType)
		{
			return GetLocalizedString(mediaType.ToString());
		}
	}
}
