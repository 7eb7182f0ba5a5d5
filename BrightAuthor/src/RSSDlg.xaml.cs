/*
 * Validates a typed URL as a feed before accepting it. When constructed with mediaRSSFeed set, it
 * also requires a single rss element that declares the media namespace. If the load fails, it
 * rejects URLs that are not http or https and offers to accept other unreachable URLs with a
 * placeholder title. RSSUrl trims the text box value, and RSSTitle holds the title found by the
 * last check.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for RSSDlg.xaml
    /// </summary>
    public partial class RSSDlg : Window
    {
        /// <summary>
        /// Fixed at construction; it decides whether the media-namespace check runs.
        /// </summary>
        bool _mediaRSSFeed = false;
        string _rssTitle = "";

        public RSSDlg(bool mediaRSSFeed)
        {
            _mediaRSSFeed = mediaRSSFeed;

            InitializeComponent();

            txtBoxRSSUrl.Focus();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (!CheckRSSFeed()) return;

            DialogResult = true;
        }

        private bool CheckRSSFeed()
        {

            try
            {
                XmlDocument doc = new XmlDocument();
                doc.XmlResolver = null;
                doc.Load(RSSUrl);

                // Without the flag, any document that loads is accepted and only its title is
                // read.
                if (_mediaRSSFeed)
                {
                    bool feedValid = false;

                    XmlNodeList rssNodes = doc.GetElementsByTagName("rss");
                    if (rssNodes.Count == 1)
                    {
                        XmlElement rssNode = (XmlElement)rssNodes[0];
                        XmlAttribute xmlns = rssNode.Attributes["xmlns:media"];
                        if (xmlns != null)
                        {
                            string mRSSLocation = xmlns.Value;
                            if (mRSSLocation == "http://search.yahoo.com/mrss/")
                            {
                                feedValid = true;
                            }
                        }
                    }
                    if (!feedValid)
                    {
                        string s = BrightAuthorUtils.GetLocalizedString("FeedNotValidMediaRSS");
                        MessageBox.Show(s);
                        txtBoxRSSUrl.Focus();
                        return false;
                    }
                }

                XmlNodeList titleNodes = doc.GetElementsByTagName("title");
                if (titleNodes.Count > 0)
                {
                    XmlNode titleNode = titleNodes[0];
                    // An empty first title throws here and lands in the catch, which then applies
                    // the URL prompt logic.
                    _rssTitle = titleNode.FirstChild.Value;
                }
                else
                {
                    _rssTitle = "Title - unknown";
                }
            }
            catch
            {
                string url = RSSUrl;
                if (!(url.StartsWith("http://") || (url.StartsWith("https://"))))
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("InvalidUrl"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                    txtBoxRSSUrl.Focus();
                    return false;
                }

                MessageBoxResult result = MessageBox.Show(BrightAuthorUtils.GetLocalizedString("CantAccessRSS"), "BrightAuthor", MessageBoxButton.YesNoCancel, MessageBoxImage.Error);
                // Yes accepts the URL without any content check, while No and Cancel both keep the
                // dialog open.
                if (result == MessageBoxResult.Yes)
                {
                    _rssTitle = "Title - unknown";
                    return true;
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
                string rssUrl = txtBoxRSSUrl.Text;
                // Trimming keeps stray spaces from breaking the load or the prefix check.
                rssUrl = rssUrl.Trim();
                return rssUrl;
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
