/*
 * Dialog that takes an RSS feed URL and, on OK, downloads and parses it before accepting. When
 * built for a media RSS feed, it also requires a single rss root element declaring the Media RSS
 * namespace. It records the first title element as RSSTitle, or a placeholder when there is none
 * or when the user accepts a feed that could not be read.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml;

namespace BrightAuthor
{
	/// <summary>
	/// Interaction logic for AddRSSDlg.xaml
	/// </summary>
	public partial class AddRSSDlg : Window
	{
        string _rssTitle = "";
        /// <summary>
        /// When true, a feed that parses but lacks the media namespace on its rss element is
        /// rejected.
        /// </summary>
        bool _mediaRSSFeed;

		public AddRSSDlg(bool mediaRSSFeed)
		{
			_mediaRSSFeed = mediaRSSFeed;
			this.InitializeComponent();
			txtBoxRSSUrl.Focus();
		}

		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			if (!CheckRSSFeed()) return;
			this.DialogResult = true;
		}

		private bool CheckRSSFeed()
		{
			try
			{
				XmlDocument xmlDocument = new XmlDocument();
				XmlReaderSettings readerSettings = new XmlReaderSettings();
				// DTDs are ignored, so feeds carrying a DOCTYPE still load.
				readerSettings.DtdProcessing = DtdProcessing.Ignore;
				using (XmlReader xmlReader = XmlReader.Create(RSSUrl, readerSettings))
				{
					xmlDocument.Load(xmlReader);
				}

				// if the file is a rss media feed, confirm that it is of the correct format
				if (_mediaRSSFeed)
				{
					bool validMediaRSS = false;
					XmlNodeList rssNodeList = xmlDocument.GetElementsByTagName("rss");
					// Exactly one rss element must exist; zero or several count as not valid media
					// RSS.
					if (rssNodeList.Count == 1)
					{
						XmlElement rssElement = (XmlElement)rssNodeList[0];
						XmlAttribute xmlnsMediaAttribute = rssElement.Attributes["xmlns:media"];
						if (xmlnsMediaAttribute != null)
						{
							string mediaUrl = xmlnsMediaAttribute.Value;
							if (mediaUrl == "http://search.yahoo.com/mrss/")
							{
								validMediaRSS = true;
							}
						}
					}

					if (!validMediaRSS)
					{
                        string txt = BrightAuthorUtils.GetLocalizedString("FeedNotValidMediaRSS");
						System.Windows.MessageBox.Show(txt);
						txtBoxRSSUrl.Focus();
						return false;
					}
				}


				// update the rss feed title - this is for non media rss feeds for which BrightAuthor can't do much with
				XmlNodeList nodeList = xmlDocument.GetElementsByTagName("title");
				// Takes the first title element in document order anywhere in the feed.
				if (nodeList.Count > 0)
				{
					XmlNode xmlNode = nodeList[0];
					_rssTitle = xmlNode.FirstChild.Value;
				}
				else
				{
					_rssTitle = "Title - unknown";
				}
			}
			catch
			{
				string rss = RSSUrl;
				if (!rss.StartsWith("http://")  &&  !rss.StartsWith("https://"))
				{
					System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("InvalidUrl"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
					txtBoxRSSUrl.Focus();
					return false;
				}
				else
				{
					MessageBoxResult result = System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("CantAccessRSS"), "BrightAuthor", MessageBoxButton.YesNoCancel, MessageBoxImage.Hand);
					if (result == MessageBoxResult.Yes)
					{
						_rssTitle = "Title - unknown";
						return true;
					}
				}

				txtBoxRSSUrl.Focus();
				return false;
			}

			return true;
		}

		public string RSSUrl
		{
			get
			{
				// Trimmed so stray spaces around a pasted URL do not break the XmlReader.Create
				// call or the prefix test.
				string url = txtBoxRSSUrl.Text;
				url = url.Trim();
				return url;
			}
		}

		public string RSSTitle
		{
			get
			{
				return _rssTitle;
			}
		}
	}
}
