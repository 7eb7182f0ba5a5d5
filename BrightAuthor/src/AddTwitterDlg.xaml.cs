/*
 * Dialog that takes a Twitter user name and accepts it on OK only if the feed URL that
 * BrightAuthorUtils builds from that name can be downloaded and parsed as XML. Unlike the RSS
 * dialog, there is no option to accept a feed that cannot be reached.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml;


namespace BrightAuthor
{
	/// <summary>
	/// Interaction logic for AddTwitterDlg.xaml
	/// </summary>
	public partial class AddTwitterDlg : Window
	{
		public AddTwitterDlg()
		{
			this.InitializeComponent();
			txtBoxTwitterUserName.Focus();
		}

		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			if (!CheckTwitterFeed()) return;
			this.DialogResult = true;
		}

		private bool CheckTwitterFeed()
		{
			string url = BrightAuthorUtils.GetRSSFeedURLFromTwitterUserName(UserName);
			try
			{
				XmlDocument xmlDocument = new XmlDocument();
				XmlReaderSettings readerSettings = new XmlReaderSettings();
				// DTDs are ignored so a feed with a DOCTYPE still parses; the loaded document is
				// only used to prove the feed is readable.
				readerSettings.DtdProcessing = DtdProcessing.Ignore;
				using (XmlReader xmlReader = XmlReader.Create(url, readerSettings))
				{
					xmlDocument.Load(xmlReader);
				}
			}
			catch
			{
                // Network and parse failures get the same message, and the dialog stays open.
                string txt = BrightAuthorUtils.GetLocalizedString("CantAccessTwitter");
				MessageBox.Show(txt);
				txtBoxTwitterUserName.Focus();
				return false;
			}

			return true;
		}

		public string UserName
		{
			get
			{
				string userName = txtBoxTwitterUserName.Text;
				userName = userName.Trim();
				return userName;
			}
		}
	}
}
