/*
 * Lets the user pick one live data feed from the current sign, optionally limited to Media RSS
 * feeds that suit a zone type, and lets them add new feeds. The constructor copies clones of the
 * sign's feeds into two lists. _liveDataFeeds holds the filtered clones and backs the combo box,
 * while _allLiveDataFeeds keeps a clone of every feed. On OK a selection is required; in MRSS mode
 * RSSFeedIsMRSS then either accepts known service or plugin feeds directly or fetches the URL
 * through ValidateMRSSFeed. Adding a feed appends it to both lists and writes a set rebuilt from
 * _allLiveDataFeeds back to the sign.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.ObjectModel;
using System.ServiceProcess;
using System.Xml;
using System.Resources;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for RSSDataFeedDlg.xaml
    /// </summary>
    public partial class RSSDataFeedDlg : System.Windows.Window
    {
        /// <summary>
        /// True when only MRSS-usable feeds are offered and the OK button checks the chosen feed as
        /// Media RSS.
        /// </summary>
        private bool _selectingMRSS;
        /// <summary>
        /// Filtered clones shown in cbDataFeeds; their order matches the combo box indices used by
        /// the LiveDataFeed property.
        /// </summary>
        private ObservableCollection<LiveDataFeed> _liveDataFeeds = new ObservableCollection<LiveDataFeed>();
        /// <summary>
        /// Clones of every feed on the sign, filtered or not, plus any added here; this is the
        /// source for LiveDataFeedSet.
        /// </summary>
        private ObservableCollection<LiveDataFeed> _allLiveDataFeeds = new ObservableCollection<LiveDataFeed>();

        public RSSDataFeedDlg(bool selectingMRSS, string zoneType)
        {
            _selectingMRSS = selectingMRSS;

            InitializeComponent();

            // Audio zones set mustBeAudio and video zones set mustBeVideo. Any other zone type
            // leaves both false, so 4K MRSS feeds are dropped and dynamic playlists must not
            // support audio.
            bool mustBeVideo = false;
            bool mustBeAudio = false;
            if ((zoneType == "AudioOnly") || (zoneType == "EnhancedAudio"))
            {
                mustBeAudio = true;
            }
            else if ((zoneType == "VideoOnly") || (zoneType == "VideoOrImages"))
            {
                mustBeVideo = true;
            }

            foreach (KeyValuePair<string, LiveDataFeed> feed in Sign.CurrentSign.LiveDataFeedSet.LiveDataFeeds)
            {
                bool include = true;
                LiveDataFeed liveDataFeed = feed.Value;

                if (_selectingMRSS == true)
                {
                    // For example, a VideoOnly zone is offered MRSSWith4K feeds, but an AudioOnly
                    // zone or any non-video zone gets only plain MRSS feeds.
                    include = (liveDataFeed.DataFeedUse == LiveDataFeed.DataFeedUsage.MRSS) ||
                        ((liveDataFeed.DataFeedUse == LiveDataFeed.DataFeedUsage.MRSSWith4K) && (mustBeVideo == true));

                    // This check can only exclude a dynamic playlist, never admit one. The
                    // playlist is kept when its audio support equals mustBeAudio, so a video zone
                    // drops playlists that support audio.
                    if (liveDataFeed.LiveDynamicPlaylist != null)
                    {
                        if (mustBeAudio != liveDataFeed.LiveDynamicPlaylist.SupportsAudio)
                        {
                            include = false;
                        }
                    }                
                }
                else
                {
                    // Outside MRSS mode, any feed whose usage isn't Content is offered.
                    include = (liveDataFeed.DataFeedUse != LiveDataFeed.DataFeedUsage.Content);
                }

                if (include == true)
                {
                    // Each list gets its own clone, so editing a selected item doesn't touch the
                    // sign's feed or the copy in _allLiveDataFeeds.
                    _liveDataFeeds.Add(feed.Value.Clone());
                }

                _allLiveDataFeeds.Add(feed.Value.Clone());
            }

            cbDataFeeds.ItemsSource = _liveDataFeeds;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // This check comes first because RSSFeedIsMRSS reads the selected feed through
            // LiveDataFeed, which is null without a selection.
            if (cbDataFeeds.SelectedIndex < 0)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("MustSpecifyDataFeed"), "BrightAuthor", 
                    MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            if (_selectingMRSS == true)
            {
                if (!RSSFeedIsMRSS())
                {
                    return;
                }
            }

            // Reached only when a feed is selected and, in MRSS mode, accepted; setting
            // DialogResult closes the dialog.
            this.DialogResult = true;
        }

        /// <summary>
        /// Fetches the URL as XML and accepts it only when it has exactly one rss element whose
        /// xmlns:media attribute holds the Media RSS namespace. Any exception from loading or
        /// parsing falls into the catch block.
        /// </summary>
        private bool ValidateMRSSFeed(string url)
        {
            try
            {
                XmlDocument doc = new XmlDocument();
                NetworkMgr.LoadXml(url, doc);

                // check for mrss namespace
                bool isMRSS = false;
                XmlNodeList nodes = doc.GetElementsByTagName("rss");
                if (nodes.Count == 1)
                {
                    XmlElement node = (XmlElement)nodes[0];
                    XmlAttribute namespaceAttribute = node.Attributes["xmlns:media"];
                    if (namespaceAttribute != null)
                    {
                        if (namespaceAttribute.Value == "http://search.yahoo.com/mrss/")
                        {
                            isMRSS = true;
                        }
                    }
                }

                if (isMRSS == false)
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("FeedNotValidMediaRSS"), 
                        "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }
            }
            catch
            {
                // A URL without an http or https scheme is rejected outright. Otherwise the user
                // is asked, and only Yes accepts the unreachable feed; No and Cancel reject it.
                if (!(url.StartsWith("http://")) && !(url.StartsWith("https://")))
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("InvalidUrl"), "BrightAuthor", 
                        MessageBoxButton.OK, MessageBoxImage.Error);
                    return false;
                }

                if (MessageBox.Show(BrightAuthorUtils.GetLocalizedString("CantAccessRSS"), "BrightAuthor",
                    MessageBoxButton.YesNoCancel, MessageBoxImage.Error) == MessageBoxResult.Yes)
                {
                    return true;
                }

                return false;
            }

            return true;
        }

        /// <summary>
        /// Decides, in a fixed order, whether the selected feed counts as Media RSS. Every earlier
        /// check returns before any network access, which happens only in ValidateMRSSFeed at the
        /// end.
        /// </summary>
        private bool RSSFeedIsMRSS()
        {
            // Feeds from these service or plugin sources skip the network check; a ALROVIK data feed
            // is always rejected as not MRSS.
            LiveDataFeed liveDataFeed = this.LiveDataFeed;
            if (liveDataFeed.LiveDynamicPlaylist != null)
            {
                return true;
            }

            if (liveDataFeed.LiveALROVIKMediaFeed != null)
            {
                return true;
            }

            if (liveDataFeed.LiveALROVIKDataFeed != null)
            {
                return false;
            }

            if (liveDataFeed.LiveALROVIKTaggedPlaylist != null)
            {
                return true;
            }

            // An MRSS feed with both a plugin file and a parser function is accepted without
            // fetching; a blank value in either one falls through to the URL check.
            if ((liveDataFeed.DataFeedUse == LiveDataFeed.DataFeedUsage.MRSS) ||
                (liveDataFeed.DataFeedUse == LiveDataFeed.DataFeedUsage.MRSSWith4K))
            {
                if ((!String.IsNullOrWhiteSpace(liveDataFeed.PluginFilePath)) &&
                    (!String.IsNullOrWhiteSpace(liveDataFeed.ParserFunctionName)))
                {
                    return true;
                }
            }

            BSParameterValue url = liveDataFeed.Url;
            string textUrl = String.Empty;
            // A URL that isn't plain text (the message key refers to user variables) can't be
            // fetched here, so the user is warned and the feed is accepted.
            if (!url.IsTextOnlyParameter(out textUrl))
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("CantValidateMRSSUserVariables"), "BrightAuthor", 
                    MessageBoxButton.OK, MessageBoxImage.Warning);
                return true;
            }

            return ValidateMRSSFeed(textUrl);
        }

        public LiveDataFeed LiveDataFeed
        {
            get
            {
                // Returns the combo box item itself, which is a clone held in _liveDataFeeds, or
                // null when nothing is selected.
                LiveDataFeed liveDataFeed = null;

                int selectedIndex = cbDataFeeds.SelectedIndex;
                if (selectedIndex >= 0)
                {
                    liveDataFeed = cbDataFeeds.Items[selectedIndex] as LiveDataFeed;
                }

                return liveDataFeed;
            }

            set
            {
                // Selects the first feed in _liveDataFeeds whose Name matches value. With no
                // match, select stays 0 and the first feed is chosen; an empty list leaves the
                // selection unchanged.
                if (cbDataFeeds.Items.Count > 0)
                {
                    int i = 0;
                    int select = 0;
                    foreach (LiveDataFeed liveDataFeed in _liveDataFeeds)
                    {
                        if (liveDataFeed.Name == value.Name)
                        {
                            select = i;
                            break;
                        }

                        i++;
                    }

                    cbDataFeeds.SelectedIndex = select;
                }
            }
        }

        private void btnAddDataFeed_Click(object sender, RoutedEventArgs e)
        {
            AddDataFeed();
        }

        private void AddDataFeed()
        {
            List<LiveALROVIKFeed> alrovikFeeds;
            List<LiveALROVIKFeed> alrovikDataFeeds;
            List<LiveDynamicPlaylistFeed> dynamicPlaylistFeeds;
            List<LiveTaggedPlaylistFeed> taggedPlaylistFeeds;

            // Collects the available ALROVIK, dynamic playlist and tagged playlist feeds to offer
            // in the new-feed dialog.
            BrightAuthorUtils.GetALROVIKFeeds(this, out alrovikFeeds, out alrovikDataFeeds, out dynamicPlaylistFeeds, out taggedPlaylistFeeds);

            LiveDataFeedDlg liveDataFeedDlg = new LiveDataFeedDlg(alrovikFeeds, alrovikDataFeeds, dynamicPlaylistFeeds, taggedPlaylistFeeds, Sign.CurrentSign.ParserPluginSet, false, false);

            liveDataFeedDlg.Owner = this;
            liveDataFeedDlg.UseHeadRequest = true;
            bool? result = liveDataFeedDlg.ShowDialog();
            if (result == true)
            {
                LiveDataFeed liveDataFeed = liveDataFeedDlg.GetLiveDataFeed();
                // The same new instance goes into both lists, unlike the separate clones made by
                // the constructor.
                _liveDataFeeds.Add(liveDataFeed);
                _allLiveDataFeeds.Add(liveDataFeed);

                // Writes the set rebuilt from _allLiveDataFeeds back to the sign, so the sign now
                // holds this dialog's clones in place of its own feeds.
                Sign.CurrentSign.LiveDataFeedSet = this.LiveDataFeedSet;
            }

            // Runs whether or not a feed was added. Adding to three feeds makes the count 4, and
            // index 3 selects the new one. On cancel the last existing feed is selected, and an
            // empty list gives -1, meaning no selection.
            cbDataFeeds.SelectedIndex = _liveDataFeeds.Count - 1;
        }

        public LiveDataFeedSet LiveDataFeedSet
        {
            get
            {
                // Builds a fresh set keyed by Name; names must be unique, since Dictionary.Add
                // throws on a duplicate key.
                LiveDataFeedSet liveDataFeedSet = new LiveDataFeedSet();
                Dictionary<string, LiveDataFeed> liveDataFeedDictionary = liveDataFeedSet.LiveDataFeeds;
                foreach (LiveDataFeed liveDataFeed in _allLiveDataFeeds)
                {
                    liveDataFeedDictionary.Add(liveDataFeed.Name, liveDataFeed);
                }

                return liveDataFeedSet;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {

        }
    }
}
