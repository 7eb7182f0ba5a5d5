/*
 * Lets the user pick one of the dynamic playlists returned by the network service and accepts the
 * choice only if it loads as XML with a single rss element that declares the media namespace.
 * Window_Loaded fetches the playlists and fills the collection behind the combo box. RSSUrl reads
 * the selected entry's path, and CheckRSSFeed loads that path when OK is pressed and records the
 * first title. Callers read RSSUrl and RSSTitle after the dialog returns true.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;
using System.Collections.ObjectModel;
using BrightAuthor.ALROVIKServices;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for AddDynamicPlaylistDlg.xaml
    /// </summary>
    public partial class AddDynamicPlaylistDlg : Window
    {
        /// <summary>
        /// Singleton that supplies the service proxy and the credentials used in Window_Loaded.
        /// </summary>
        NetworkMgr _networkMgr = null;
        string _rssTitle = "";
        /// <summary>
        /// Bound once as the combo box ItemsSource in the constructor, so refilling it in
        /// Window_Loaded updates the list without rebinding.
        /// </summary>
        ObservableCollection<ALROVIKServices.DynamicPlaylist> _dynamicPlaylistList = new ObservableCollection<ALROVIKServices.DynamicPlaylist>();

        public AddDynamicPlaylistDlg()
        {
            _networkMgr = NetworkMgr.GetInstance();

            InitializeComponent();

            cbDynamicPlaylists.ItemsSource = _dynamicPlaylistList;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // On a failed check DialogResult stays unset, so the dialog remains open for another
            // choice.
            if (!CheckRSSFeed()) return;

            DialogResult = true;
        }

        private bool CheckRSSFeed()
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                // With no resolver, external resources such as DTDs are not fetched while the feed
                // loads.
                doc.XmlResolver = null;
                // With no selection RSSUrl is empty, Load throws, and the catch below shows the
                // access error.
                doc.Load(RSSUrl);

                bool feedValid = false;
                XmlNodeList rssNodes = doc.GetElementsByTagName("rss");
                // Exactly one rss element is required; zero or several make the feed invalid.
                if (rssNodes.Count == 1)
                {
                    XmlElement rssNode = (XmlElement)rssNodes[0];
                    // The attribute is looked up by its qualified name, so the feed must use the
                    // prefix "media" for the namespace to be found.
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
                    string s = BrightAuthorUtils.GetLocalizedString("ErrorAccessingPlaylist");
                    MessageBox.Show(s);
                    return false;
                }

                XmlNodeList titleNodes = doc.GetElementsByTagName("title");
                if (titleNodes.Count > 0)
                {
                    XmlNode titleNode = titleNodes[0];
                    // An empty first title has no child node, so this throws and the catch reports
                    // the playlist as inaccessible.
                    _rssTitle = titleNode.FirstChild.Value;
                }
                else
                {
                    _rssTitle = "Title - unknown";
                }
            }
            catch
            {
                // Any failure, whether in loading, parsing or title extraction, produces this one
                // generic message.
                string s = BrightAuthorUtils.GetLocalizedString("UnableToAccessPlaylist");
                MessageBox.Show(s);
                return false;
            }

            return true;
        }

        public string RSSUrl
        {
            get
            {
                string rssUrl = String.Empty;
                int selectedIndex = cbDynamicPlaylists.SelectedIndex;
                if (selectedIndex >= 0)
                {
                    ALROVIKServices.DynamicPlaylist dynamicPlaylist = cbDynamicPlaylists.Items[selectedIndex] as ALROVIKServices.DynamicPlaylist;
                    rssUrl = dynamicPlaylist.FilePath;
                    // Surrounding whitespace is removed so it does not reach XmlDocument.Load.
                    rssUrl = rssUrl.Trim();
                }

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

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            try
            {
                // The service call blocks the UI thread, so a wait cursor is shown and is cleared
                // on both the success and failure paths.
                Mouse.OverrideCursor = Cursors.Wait;

                ALROVIKServices.DynamicPlaylist[] dynamicPlaylists = _networkMgr.BNMService.GetDynamicPlaylists(_networkMgr.BNMCredentials);

                // Clearing first keeps a repeated load from duplicating entries.
                _dynamicPlaylistList.Clear();

                foreach (ALROVIKServices.DynamicPlaylist dynamicPlaylist in dynamicPlaylists)
                {
                    _dynamicPlaylistList.Add(dynamicPlaylist);
                }

                Mouse.OverrideCursor = null;
            }
            catch
            {
                Mouse.OverrideCursor = null;
                // After a failure the list may be empty, and pressing OK then fails on the empty
                // URL.
                string s = BrightAuthorUtils.GetLocalizedString("UnableToLoadPlaylists");
                MessageBox.Show(s);
            }
        }
   }
}
