using System.Runtime.Serialization;

namespace BrightAuthor.FileUploadEntities
{
	/// <summary>
	/// A web page and its assets: the page itself is one of the session's files, at WebPageIndex.
	/// </summary>
	[DataContract(Name = "WebPageUploadSession", Namespace = EntitiesNamespace)]
	public class WebPageUploadSession : FileUploadSession
	{
		public WebPageUploadSession()
		{
			WebPageIndex = -1;
		}

		[DataMember]
		public string WebPageName { get; set; }

		[DataMember]
		public int WebPageIndex { get; private set; }

		public BaseArguments WebPage
		{
			get { return WebPageIndex < 0 ? null : Files[WebPageIndex]; }
			set
			{
				if (WebPageIndex < 0)
				{
					Files.Insert(0, value);
					WebPageIndex = 0;
				}
				else
				{
					Files[WebPageIndex] = value;
				}
			}
		}
	}
}
