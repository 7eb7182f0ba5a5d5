/*
 * A WPF dialog for creating or editing one live data feed, which the caller reads back through its
 * public properties and GetLiveDataFeed. The feed's source is one of five radio-button choices: a
 * typed URL, or an entry from one of four lists (data feeds, media feeds, dynamic playlists,
 * tagged playlists). Each list is shown in a combo box whose items carry the feed object in Tag,
 * and the Refresh button fetches these lists again and refills them in place. The constructor must
 * receive non-null lists, because each Populate method reads Count. Radio-button Checked handlers
 * change the usage choices, so a caller that sets the source and then the usage keeps its usage
 * value. The parser plug-in set passed in is shared and changed in place when a plug-in is edited
 * here.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using DraveTec;

namespace BrightAuthor
{
    public partial class LiveDataFeedDlg : Window
    {
        #region construction

        /// <summary>
        /// Used only to read SignedInToBNM once in the constructor, which decides whether Refresh
        /// starts enabled.
        /// </summary>
        private NetworkMgr _networkMgr { get; set; }

        /// <summary>
        /// Consulted only by NameValid, which runs only when a new feed is created, never in edit
        /// mode.
        /// </summary>
        private Dictionary<string, string> _liveDataFeedNames = new Dictionary<string, string>();

        /// <summary>
        /// Set once in the constructor and never changed. True means a stored feed is being
        /// changed: its name is read-only, the source group is hidden, and OK checks whether the
        /// usage change is allowed instead of validating the name and URL.
        /// </summary>
        private bool _editMode;
        /// <summary>
        /// When false, the user-variable plug-in combo is hidden and never filled,
        /// UVParserPluginName returns an empty string, and values assigned to it are ignored.
        /// </summary>
        private bool _useSeparateUVPlugin;

        // the current lists of live ALROVIK data feeds
        private List<LiveALROVIKFeed> _liveALROVIKDataFeeds;
        /// <summary>
        /// These hold the caller's own list objects, not copies, so GetALROVIKLiveDataFeeds
        /// refilling them on Refresh changes what the caller holds too.
        /// </summary>
        private List<LiveALROVIKFeed> _liveALROVIKMediaFeeds;

        // the current list of live ALROVIK dynamic playlists
        private List<LiveDynamicPlaylistFeed> _liveDynamicPlaylists = new List<LiveDynamicPlaylistFeed>();
        /// <summary>
        /// The Populate methods read Count on each of the four lists without a null check, so every
        /// list passed to the constructor must be a list, even if it is empty.
        /// </summary>
        private List<LiveTaggedPlaylistFeed> _liveALROVIKTaggedPlaylists;

        // all parser plugins
        private ParserPluginSet _parserPluginSet;

        /// <summary>
        /// The combo boxes are filled only after InitializeComponent, because they are named XAML
        /// controls that don't exist before it. liveDataFeeds is used only for the duplicate-name
        /// set. When it is null, the names come from Sign.CurrentSign, which the model lookup
        /// further down also needs.
        /// </summary>
        public LiveDataFeedDlg(List<LiveALROVIKFeed> liveALROVIKDataFeeds, List<LiveALROVIKFeed> liveALROVIKMediaFeeds, List<LiveDynamicPlaylistFeed> liveDynamicPlaylists, List<LiveTaggedPlaylistFeed> liveALROVIKTaggedPlaylists, ParserPluginSet parserPlugins, bool editMode, bool useSeparateUVPlugin, IEnumerable<LiveDataFeed> liveDataFeeds = null)
        {
            _editMode = editMode;
            _useSeparateUVPlugin = useSeparateUVPlugin;

            // Names of the feeds the new one joins (those given, else the current sign's), kept
            // for the duplicate check in NameValid. Name is used as both key and value, so two
            // existing feeds with the same name would throw here.
            foreach(LiveDataFeed liveDataFeed in liveDataFeeds ?? Sign.CurrentSign.LiveDataFeedSet.LiveDataFeeds.Values)
            {
                _liveDataFeedNames.Add(liveDataFeed.Name, liveDataFeed.Name);
            }

            _networkMgr = NetworkMgr.GetInstance();

            _liveALROVIKDataFeeds = liveALROVIKDataFeeds;
            _liveALROVIKMediaFeeds = liveALROVIKMediaFeeds;
            _liveDynamicPlaylists = liveDynamicPlaylists;
            _liveALROVIKTaggedPlaylists = liveALROVIKTaggedPlaylists;
            _parserPluginSet = parserPlugins;

            InitializeComponent();

            // This is read once. Signing in or out while the dialog is open doesn't change the
            // button.
            btnRefresh.IsEnabled = _networkMgr.SignedInToBNM;

            // An id of -1 matches no feed, so each combo starts on its first entry. An empty list
            // only disables that list's radio button.
            PopulateLiveALROVIKDataFeedComboBox(-1);
            PopulateLiveALROVIKMediaFeedComboBox(-1);
            PopulateDynamicPlaylistComboBox(-1);
            PopulateLiveALROVIKTaggedPlaylistComboBox(-1);

            PopulateParserPluginComboBox();

            // modifying an existing feed, don't allow the name or type to change
            if (editMode)
            {
                txtBoxName.IsReadOnly = true;
                
                // The radio buttons and combos in this group stay in the tree while hidden.
                // GetLiveDataFeed still reads them, so whatever source they hold when OK is
                // pressed ends up in the returned feed.
                gbDataFeedSpecification.Visibility = Visibility.Collapsed;

                // this isn't stored in the data feed json
                tbUpdateInterval.Visibility = Visibility.Collapsed;
                cbUpdateInterval.Visibility = Visibility.Collapsed;
            }

            if (_useSeparateUVPlugin == false)
            {
                tbUVPluginScript.Visibility = Visibility.Collapsed;
                cbUVPluginScript.Visibility = Visibility.Collapsed;
            }

            // On a model without 4K image support the 4K box is unchecked and locked here. The
            // FeedName setter can also lock it in edit mode, and the DataFeedUsage setter can
            // still check it, because it sets IsChecked directly.
            FenmeTecModel model = FenmeTecModelMgr.GetFenmeTecModel(Sign.CurrentSign.Model);

            if(!model.FeatureIsSupported(FenmeTecModel.ModelFeature.FourKImages))
            {
                cbMRSSFeedSupport4K.IsChecked = false;
                cbMRSSFeedSupport4K.IsEnabled = false;
            }
        }

        #endregion
        #region callers - exposed properties

        /// <summary>
        /// This returns the list currently held in the field: the constructor's argument, or the
        /// one passed to the matching *Updated method. After Refresh it holds the fetched entries.
        /// </summary>
        public List<LiveALROVIKFeed> LiveALROVIKDataFeeds 
        { 
            get 
            {
                return _liveALROVIKDataFeeds;
            }
        }

        public List<LiveALROVIKFeed> LiveALROVIKMediaFeeds 
        { 
            get 
            {
                return _liveALROVIKMediaFeeds;
            } 
        }

        /// <summary>
        /// The getter trims surrounding spaces and the setter stores the text as given. In edit
        /// mode the setter also looks up the stored feed under that exact name. If that feed may
        /// not use MRSSWith4K, the 4K box is disabled but keeps its checked state.
        /// </summary>
        public string FeedName
        {
            get
            {
                return txtBoxName.Text.Trim();
            }
            set
            {
                txtBoxName.Text = value;
                if (_editMode)
                {
                    Dictionary<string, LiveDataFeed> dict = Sign.CurrentSign.LiveDataFeedSet.LiveDataFeeds;
                    if (dict.ContainsKey(value))
                    {
                        LiveDataFeed lcDataFeed = dict[value];

                        if(Sign.CurrentSign.DataFeedDataUsageLegal(lcDataFeed, LiveDataFeed.DataFeedUsage.MRSSWith4K)==false)
                        {
                            cbMRSSFeedSupport4K.IsEnabled = false;
                        }
                    }
                }
            }
        }

        public bool FeedSpecIsUrl 
        { 
            get {
                // This is true only while the URL radio button is checked. GetLiveDataFeed and
                // btnValidate_Click test it first, so a URL source takes priority over the list
                // sources.
                return rbUrl.IsChecked.Value; 
            } 
        }

        public string Url 
        { 
            get 
            {
                // The raw text, untrimmed. UrlValid compares it exactly with an empty string.
                return txtBoxUrl.Text;
            } 
        }

        public LiveALROVIKFeed LiveALROVIKDataFeed 
        { 
            get 
            {
                // This returns null whenever its radio button isn't checked, and that null is how
                // GetLiveDataFeed and btnValidate_Click skip to the next source. When nothing is
                // selected it falls back to the first item. The result is the object stored in the
                // item's Tag, the same instance that sits in the list.
                if (rbALROVIKDataFeed.IsChecked.Value == false) return null;
                int iSel = cbALROVIKDataFeeds.SelectedIndex;
                if (iSel < 0) iSel = 0;
                return (LiveALROVIKFeed)((ComboBoxItem)(cbALROVIKDataFeeds.Items[iSel])).Tag;
            }
        }

        public LiveALROVIKFeed LiveALROVIKMediaFeed
        {
            get
            {
                if (rbALROVIKMediaFeed.IsChecked.Value == false) return null;
                int iSel = cbALROVIKMediaFeeds.SelectedIndex;
                if (iSel < 0) iSel = 0;
                return (LiveALROVIKFeed)((ComboBoxItem)(cbALROVIKMediaFeeds.Items[iSel])).Tag;
            }
        }

        public LiveDynamicPlaylistFeed LiveDynamicPlaylist 
        {
            get 
            {
                if (rbDynamicPlaylist.IsChecked.Value == false) return null;
                int iSel = cbDynamicPlaylists.SelectedIndex;
                if (iSel < 0) iSel = 0;
                return (LiveDynamicPlaylistFeed)((ComboBoxItem)(cbDynamicPlaylists.Items[iSel])).Tag;
            }
        }

        public LiveTaggedPlaylistFeed LiveTaggedPlaylist
        {
            get
            {
                if (rbTaggedPlaylist.IsChecked.Value == false) return null;
                int iSel = cbTaggedPlaylists.SelectedIndex;
                if (iSel < 0) iSel = 0;
                return (LiveTaggedPlaylistFeed)((ComboBoxItem)(cbTaggedPlaylists.Items[iSel])).Tag;
            }
        }

        /// <summary>
        /// The combo's item order is the mapping: index 0 is DoNotMatchTags, 1
        /// MatchAllMediaTagsToPlayerTags, 2 MatchAllPlayerTagsToMediaTags, 3
        /// MatchAnyPlayerAndMediaTags. The getter and setter both depend on the XAML items staying
        /// in this order. No selection (-1) reads as index 0.
        /// </summary>
        public LiveTaggedPlaylistFeed.TagMatchingType TagMatching
        {
            get
            {
                int i = cbTaggedPlaylistMatchingType.SelectedIndex;
                if (i < 0) i = 0;
                switch (i)
                {
                    case 0:
                        return LiveTaggedPlaylistFeed.TagMatchingType.DoNotMatchTags;
                    case 1:
                        return LiveTaggedPlaylistFeed.TagMatchingType.MatchAllMediaTagsToPlayerTags;
                    case 2:
                        return LiveTaggedPlaylistFeed.TagMatchingType.MatchAllPlayerTagsToMediaTags;
                    case 3:
                        return LiveTaggedPlaylistFeed.TagMatchingType.MatchAnyPlayerAndMediaTags;
                    default:
                        return LiveTaggedPlaylistFeed.TagMatchingType.DoNotMatchTags;
                }
            }
            set
            {
                // A value outside the four listed cases leaves i at 0, so the combo shows
                // DoNotMatchTags.
                int i = 0;
                switch (value)
                {
                    case LiveTaggedPlaylistFeed.TagMatchingType.DoNotMatchTags:
                        i = 0;
                        break;
                    case LiveTaggedPlaylistFeed.TagMatchingType.MatchAllMediaTagsToPlayerTags:
                        i = 1;
                        break;
                    case LiveTaggedPlaylistFeed.TagMatchingType.MatchAllPlayerTagsToMediaTags:
                        i = 2;
                        break;
                    case LiveTaggedPlaylistFeed.TagMatchingType.MatchAnyPlayerAndMediaTags:
                        i = 3;
                        break;
                }
                cbTaggedPlaylistMatchingType.SelectedIndex = i;
            }
        }

        /// <summary>
        /// Builds a new feed from the current control state without any validation, since the
        /// checks live in okButton_Click. Only the chosen source field is filled and the other
        /// source fields stay null. Plug-in names pass through FeedsName before they are stored.
        /// </summary>
        public LiveDataFeed GetLiveDataFeed()
        {
            BSParameterValue bsParameter = null;
            LiveALROVIKFeed liveALROVIKDataFeed = null;
            LiveALROVIKFeed liveALROVIKMediaFeed = null;
            LiveDynamicPlaylistFeed liveDynamicPlaylist = null;
            LiveTaggedPlaylistFeed liveTaggedPlaylist = null;

            // The sources are tried in order: URL, data feed, media feed, dynamic playlist, tagged
            // playlist. Only the first that is chosen is built.
            if (this.FeedSpecIsUrl)
            {
                bsParameter = new BSParameterValue();
                bsParameter.SetValue(this.Url);
            }
            else if (this.LiveALROVIKDataFeed != null)
            {
                // A fresh object is built with only Id, Name and Url copied, so the returned feed
                // shares no object with the list shown in the combo.
                liveALROVIKDataFeed = new LiveALROVIKFeed()
                {
                    Id = this.LiveALROVIKDataFeed.Id,
                    Name = this.LiveALROVIKDataFeed.Name,
                    Url = this.LiveALROVIKDataFeed.Url
                };
            }
            else if (this.LiveALROVIKMediaFeed != null)
            {
                liveALROVIKMediaFeed = new LiveALROVIKFeed()
                {
                    Id = this.LiveALROVIKMediaFeed.Id,
                    Name = this.LiveALROVIKMediaFeed.Name,
                    Url = this.LiveALROVIKMediaFeed.Url
                };
            }
            else if (this.LiveDynamicPlaylist != null)
            {
                liveDynamicPlaylist = new LiveDynamicPlaylistFeed()
                {
                    Id = this.LiveDynamicPlaylist.Id,
                    Name = this.LiveDynamicPlaylist.Name,
                    Url = this.LiveDynamicPlaylist.Url,
                    SupportsAudio = this.LiveDynamicPlaylist.SupportsAudio
                };
            }
            else if (this.LiveTaggedPlaylist != null)
            {
                LiveTaggedPlaylistFeed taggedPlaylist = this.LiveTaggedPlaylist;
                // The tagged playlist also takes its tag-matching rule from the matching-type
                // combo, which the other sources ignore.
                liveTaggedPlaylist = new LiveTaggedPlaylistFeed()
                {
                    Id = taggedPlaylist.Id,
                    Name = taggedPlaylist.Name,
                    Url = taggedPlaylist.Url,
                    TagMatching = this.TagMatching
                };
            }

            LiveDataFeed.DataFeedUsage dfu;

            // live text
            dfu = LiveDataFeed.DataFeedUsage.Text;

            // Text wins when its button is checked. MRSS becomes MRSSWith4K when the 4K box is
            // checked. Any other state gives Content, so with no usage button checked this method
            // returns Content while the DataFeedUsage property returns Text.
            if (this.rbFeedUsageText.IsChecked.Value)
            {
                dfu = LiveDataFeed.DataFeedUsage.Text;
            }
            else
            if (this.rbFeedUsageMRSSFeed.IsChecked.Value)
            {
                if (this.cbMRSSFeedSupport4K.IsChecked.Value)
                {
                    dfu = LiveDataFeed.DataFeedUsage.MRSSWith4K;
                }
                else
                {
                    dfu = LiveDataFeed.DataFeedUsage.MRSS;
                }
            }
            else
            {
                dfu = LiveDataFeed.DataFeedUsage.Content;
            }

            // UpdateInterval is read from its combo even in edit mode, where that combo is hidden.
            return new LiveDataFeed()
            {
                Name = this.FeedName,
                Url = bsParameter,
                LiveALROVIKDataFeed = liveALROVIKDataFeed, 
                LiveALROVIKMediaFeed = liveALROVIKMediaFeed,
                LiveDynamicPlaylist = liveDynamicPlaylist,
                LiveALROVIKTaggedPlaylist = liveTaggedPlaylist,
                DataFeedUse = dfu,
                ParserPluginName = FeedsName(this.ParserPluginName),
                UpdateInterval = this.UpdateInterval,
                UseHeadRequest = this.UseHeadRequest,
                AutoGenerateUserVariables = this.AutoGenerateUserVariables,
                UserVariableAccess = this.UserVariableAccess,
                UVParserPluginName = FeedsName(this.UVParserPluginName),
            };
        }

        // The name the stored feeds know a plug-in by until they are stored again (Sign.LiveDataFeedSet
        // then gives each feed its plug-in's current name), so a new feed follows a later rename too.
        private string FeedsName(string parserPluginName)
        {
            // An empty name, meaning the None entry, skips the lookup and comes back empty. A name
            // not in the set comes back unchanged. A name found in the set yields that plug-in's
            // OriginalName, which can differ from the name shown in the combo after a rename.
            DraveTec.ParserPlugin parser = parserPluginName == string.Empty ? null : _parserPluginSet.GetParserPlugin(parserPluginName);
            return parser == null ? parserPluginName : parser.OriginalName;
        }

        public string UpdateInterval 
        { 
            get
            {
                // With nothing selected the first item is used. The returned value is the item's
                // Tag string, not its displayed text.
                int iSel = cbUpdateInterval.SelectedIndex;
                if (iSel < 0) iSel = 0;
                return (string)((ComboBoxItem)(cbUpdateInterval.Items[iSel])).Tag;
            } 
        }

        public bool UseHeadRequest
        {
            get
            {
                // Casts the nullable IsChecked directly, so the box must never be left in its
                // indeterminate state.
                return (bool)chkOptimizeFeedUpdate.IsChecked;
            }
            set
            {
                chkOptimizeFeedUpdate.IsChecked = value;
            }
        }

        public bool ParserPluginSelected
        { 
            get
            {
                // A selection of -1 (nothing chosen) also counts as no plug-in.
                return (cbPluginScript.SelectedIndex > 0); // the first entry in the cbox is always the default - "None"
            }
        }

        public string ParserPluginName 
        { 
            // An empty or blank value selects the None entry. Any other value must equal an item's
            // displayed text exactly, including case. A value with no match leaves the current
            // selection as it was.
            set
            {
                // the default parser plugin is None
                if (string.IsNullOrWhiteSpace(value))
                {
                    cbPluginScript.SelectedIndex = 0;
                    return;
                }
                
                foreach (ComboBoxItem item in cbPluginScript.Items)
                {
                    if (object.Equals(item.Content, value))
                    {
                        cbPluginScript.SelectedItem = item;
                        break;
                    }
                }
            }

            get
            {
                int i = cbPluginScript.SelectedIndex;
                if (i < 0) i = 0; // None is the first entry and the default
                if (i == 0) return string.Empty; // Return an empty name representing the "None" entry

                // we want the text in the combobox not the plugin's name, so don't get it from the plugin list
                ComboBoxItem comboItem = (ComboBoxItem)cbPluginScript.Items[i];

                // this should be a valid name, return it
                return comboItem.Content.ToString();
            }
        }

        public bool AutoGenerateUserVariables
        {
            get
            {
                return chkAutogenerateUV.IsChecked.Value;
            }
            set
            {
                chkAutogenerateUV.IsChecked = value;
            }
        }

        /// <summary>
        /// Works like ParserPluginName but on the separate user-variable combo, and only when
        /// _useSeparateUVPlugin is set. Otherwise that combo was never filled, so reads give an
        /// empty string and writes do nothing.
        /// </summary>
        public string UVParserPluginName
        {
            get
            {
                if(_useSeparateUVPlugin)
                {
                    int i = cbUVPluginScript.SelectedIndex;
                    if (i < 0) i = 0; // None is the first entry and the default
                    if (i == 0) return string.Empty; // Return an empty name representing the "None" entry

                    // we want the text in the combobox not the plugin's name, so don't get it from the plugin list
                    ComboBoxItem comboItem = (ComboBoxItem)cbUVPluginScript.Items[i];

                    // this should be a valid name, return it
                    return comboItem.Content.ToString();
                }
                else
                {
                    return string.Empty;
                }
            }
            set
            {
                if(_useSeparateUVPlugin)
                {
                    // the default parser plugin is None
                    if (string.IsNullOrWhiteSpace(value))
                    {
                        cbUVPluginScript.SelectedIndex = 0;
                        return;
                    }

                    foreach (ComboBoxItem item in cbUVPluginScript.Items)
                    {
                        if (object.Equals(item.Content, value))
                        {
                            cbUVPluginScript.SelectedItem = item;
                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// The choice is tied to each item's Tag string, "shared" or "private", not to its
        /// position, so the items can be reordered in XAML freely.
        /// </summary>
        public UserVariable.UserVariableAccess UserVariableAccess
        {
            get
            {
                int i = cbUserVariableAccess.SelectedIndex;

                // No selection, or a Tag other than "shared", reads as Private.
                if (i >= 0 && (string)((ComboBoxItem)(cbUserVariableAccess.Items[i])).Tag  == "shared")
                {
                    return UserVariable.UserVariableAccess.Shared;
                }

                return UserVariable.UserVariableAccess.Private;
            }
            set
            {
                foreach (ComboBoxItem item in cbUserVariableAccess.Items)
                {
                    // The first item whose Tag matches the value becomes selected. If no item
                    // matches, the previous selection stays.
                    if ( ((string)item.Tag ==  "shared") && (value == UserVariable.UserVariableAccess.Shared) )
                    {
                        cbUserVariableAccess.SelectedItem = item;
                        break;
                    }
                    else if( ((string)item.Tag == "private") && (value == UserVariable.UserVariableAccess.Private))
                    {
                        cbUserVariableAccess.SelectedItem = item;
                        break;
                    }
                }
            }
        }

        #endregion
        #region event handlers

        /// <summary>
        /// When creating, the name is checked before the URL, and focus moves to the first field
        /// that fails. When editing, a usage change is refused if Sign.DataFeedDataUsageLegal
        /// rejects it for the stored feed. Only when the checks pass does it set DialogResult,
        /// which closes the window.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (!_editMode)
            {
                bool fValid = NameValid();
                if (!fValid)
                {
                    this.txtBoxName.Focus();
                    return;
                }

                fValid = UrlValid();
                if (!fValid)
                {
                    this.txtBoxUrl.Focus();
                    return;
                }
            }
            else // in edit mode verify Feed Usage is valid
            {
                Dictionary<string, LiveDataFeed> dict = Sign.CurrentSign.LiveDataFeedSet.LiveDataFeeds;
                // A name not found in the sign's feeds skips the usage check entirely.
                if (dict.ContainsKey(this.FeedName))
                {
                    LiveDataFeed lcDataFeed = dict[this.FeedName];

                    // Keeping the same usage needs no check. Only a change in usage is put to
                    // DataFeedDataUsageLegal.
                    if (lcDataFeed.DataFeedUse == this.DataFeedUsage)
                    {
                        // No change
                    }
                    else
                    {
                        if (Sign.CurrentSign.DataFeedDataUsageLegal(lcDataFeed, this.DataFeedUsage) == false)
                        {

                            MessageBox.Show("Dlg fail blog.", "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                            return;
                        }
                    }
                }
            }

            // A chosen media feed gets an entry in the sign's custom-fields map, keyed by feed Id,
            // with CustomFieldsFetched false. An existing entry is left untouched. This changes
            // the sign as soon as OK passes validation, before the caller reads the feed.
            if (this.LiveALROVIKMediaFeed != null)
            {
                Dictionary<int, MediaFeedCustomFields> dict = Sign.CurrentSign.MediaFeedsCustomFields;
                if (dict.ContainsKey(this.LiveALROVIKMediaFeed.Id) == false)
                {
                    MediaFeedCustomFields lcCustomFields = new MediaFeedCustomFields();
                    lcCustomFields.CustomFieldsFetched = false;
                    dict.Add(this.LiveALROVIKMediaFeed.Id, lcCustomFields);
                }
            }

            // The window closes only on this path. Every failed check returns earlier and leaves
            // the dialog open.
            DialogResult = true;
        }

        /// <summary>
        /// LiveDataFeed.NameValid returns an empty string for an acceptable name, or a message to
        /// show. The trimmed name is checked against the names gathered in the constructor.
        /// </summary>
        private bool NameValid()
        {
            string strReason = LiveDataFeed.NameValid(FeedName, _liveDataFeedNames);
            if (strReason != string.Empty)
                MessageBox.Show(strReason, BrightAuthorUtils.GetLocalizedString("Error"), 
                    MessageBoxButton.OK, MessageBoxImage.Error);

            return (strReason == string.Empty);
        }

        /// <summary>
        /// This only checks when the source is a URL. For a list source it returns true straight
        /// away.
        /// </summary>
        private bool UrlValid()
        {
            // An exactly empty URL fails here; whitespace alone gets through.
            if (FeedSpecIsUrl && Url == string.Empty)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("LiveDataFeedUrlRequired"), 
                    BrightAuthorUtils.GetLocalizedString("Error"),
                    MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            // an address naming a user variable the presentation doesn't have is refused
            string urlError = FeedSpecIsUrl ? new BSParameterValue().SetValue(Url) : string.Empty;
            // SetValue both takes the text and returns an error message, with an empty string
            // meaning it was accepted. For a list source the check is skipped.
            if (urlError != string.Empty)
            {
                MessageBox.Show(urlError, BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Resolves the URL of the chosen source in the same order GetLiveDataFeed uses. It warns
        /// instead of checking when the URL is local, then reports whether ValidateLiveDataFeedUrl
        /// could reach it.
        /// </summary>
        private void btnValidate_Click(object sender, RoutedEventArgs e)
        {
            string urlToValidate;
            if (FeedSpecIsUrl)
            {
                // Here null or an empty string fails, while whitespace alone goes on to the check.
                if (string.IsNullOrEmpty(Url))
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("LiveDataFeedUrlRequired"),
                        "BrightAuthor",
                        MessageBoxButton.OK,
                        MessageBoxImage.Error);

                    return;
                }

                BSParameterValue bsParameter = new BSParameterValue();
                bsParameter.SetValue(this.Url);
                // The typed text may hold a parameter, so the value actually requested is whatever
                // BSParameterValue resolves it to now.
                urlToValidate = bsParameter.GetCurrentValue();
            }
            else if (LiveALROVIKDataFeed != null)
            {
                urlToValidate = LiveALROVIKDataFeed.Url;
            }
            else if (LiveALROVIKMediaFeed != null)
            {
                urlToValidate = LiveALROVIKMediaFeed.Url;
            }
            else if (LiveDynamicPlaylist != null)
            {
                urlToValidate = LiveDynamicPlaylist.Url;
            }
            else
            {
                // This branch is reached when no earlier source is chosen, and it reads the
                // tagged-playlist selection.
                urlToValidate = LiveTaggedPlaylist.Url;
            }

            if (BrightAuthorUtils.IsLocalDataFeed(urlToValidate))
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("CantValidateLocalDataFeed"), 
                    "BrightAuthor",
                    MessageBoxButton.OK, 
                    MessageBoxImage.Warning);
                return;
            }

            // This makes a live request through LiveDataFeed.ValidateLiveDataFeedUrl. Any false
            // result is shown to the user as an unreachable feed.
            bool exists = LiveDataFeed.ValidateLiveDataFeedUrl(urlToValidate);
            if (!exists)
            {
                MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("CantAccessLiveTextData"), urlToValidate),
                    "BrightAuthor",
                    MessageBoxButton.OK, 
                    MessageBoxImage.Error);
                return;
            }

            MessageBox.Show(BrightAuthorUtils.GetLocalizedString("DataFeedAccessible"), 
                "BrightAuthor",
                MessageBoxButton.OK, 
                MessageBoxImage.Information);
        }

        #endregion
        #region support methods

        /// <summary>
        /// Rebuilds both plug-in combos from the shared set, with the None entry always at index 0,
        /// which ParserPluginSelected and both name getters rely on. Every plug-in is listed by its
        /// current Name. Both combos are reset to None, so any earlier selection is lost and the
        /// caller must reselect it.
        /// </summary>
        private void PopulateParserPluginComboBox()
        {
            cbPluginScript.Items.Clear();

            cbUVPluginScript.Items.Clear();

            ComboBoxItem comboBoxItem = new ComboBoxItem();
            comboBoxItem.Content = "-- " + BrightAuthorUtils.GetLocalizedString("None") + " --";
            cbPluginScript.Items.Add(comboBoxItem);

            if(_useSeparateUVPlugin)
            {
                // add none here to the UV parser

                comboBoxItem = new ComboBoxItem();
                comboBoxItem.Content = "-- " + BrightAuthorUtils.GetLocalizedString("None") + " --";
                cbUVPluginScript.Items.Add(comboBoxItem);
            }
            

            // Plug-ins appear in the order the set's dictionary enumerates its values.
            foreach (ParserPlugin parser in _parserPluginSet.ParserPlugins.Values)
            {
                comboBoxItem = new ComboBoxItem();
                comboBoxItem.Content = parser.Name;
                cbPluginScript.Items.Add(comboBoxItem);

                if(_useSeparateUVPlugin)
                {
                    comboBoxItem = new ComboBoxItem();
                    comboBoxItem.Content = parser.Name;
                    cbUVPluginScript.Items.Add(comboBoxItem);
                }
            }

            cbPluginScript.SelectedIndex = 0; // default to None - no plugin parsers is a popular choice...

            if (_useSeparateUVPlugin)
            {
                cbUVPluginScript.SelectedIndex = 0; 
            }
        }


        /// <summary>
        /// Fills the combo from the current list and selects the entry whose Id equals the given
        /// id, or the first entry if none does. An empty list only disables the radio button and
        /// leaves the combo's earlier items in place.
        /// </summary>
        private void PopulateDynamicPlaylistComboBox(int liveDynamicPlaylistId)
        {
            if (_liveDynamicPlaylists.Count > 0)
            {
                cbDynamicPlaylists.Items.Clear();
                int index = 0;
                int selIndex = 0;
                foreach (LiveDynamicPlaylistFeed feed in _liveDynamicPlaylists)
                {
                    ComboBoxItem comboBoxItem = new ComboBoxItem();
                    comboBoxItem.Content = feed.Name;
                    comboBoxItem.Tag = feed;
                    cbDynamicPlaylists.Items.Add(comboBoxItem);
                    // Here only a positive id can match, so an id of 0 or -1 selects the first
                    // entry. The other three Populate methods also accept 0.
                    if (liveDynamicPlaylistId > 0 && feed.Id == liveDynamicPlaylistId)
                        selIndex = index;
                    ++index;
                }
                cbDynamicPlaylists.SelectedIndex = selIndex;
                rbDynamicPlaylist.IsEnabled = true;
            }
            else
                rbDynamicPlaylist.IsEnabled = false;
        }


        /// <summary>
        /// Same pattern as PopulateDynamicPlaylistComboBox, for the tagged-playlist list and combo,
        /// with any id of 0 or more able to match.
        /// </summary>
        private void PopulateLiveALROVIKTaggedPlaylistComboBox(int liveTaggedPlaylistId)
        {
            if (_liveALROVIKTaggedPlaylists.Count > 0)
            {
                cbTaggedPlaylists.Items.Clear();
                int index = 0;
                int selIndex = 0;
                foreach (LiveTaggedPlaylistFeed feed in _liveALROVIKTaggedPlaylists)
                {
                    ComboBoxItem comboBoxItem = new ComboBoxItem();
                    comboBoxItem.Content = feed.Name;
                    comboBoxItem.Tag = feed;
                    cbTaggedPlaylists.Items.Add(comboBoxItem);
                    if (liveTaggedPlaylistId >= 0 && feed.Id == liveTaggedPlaylistId)
                        selIndex = index;
                    ++index;
                }
                cbTaggedPlaylists.SelectedIndex = selIndex;
                rbTaggedPlaylist.IsEnabled = true;
            }
            else
                rbTaggedPlaylist.IsEnabled = false;
        }


        /// <summary>
        /// Same pattern, for the data feed list. For example, with ids 3, 7 and 9 and a requested
        /// id of 7, index 1 is selected. A requested id of 5 selects index 0.
        /// </summary>
        private void PopulateLiveALROVIKDataFeedComboBox(int liveALROVIKDataFeedId)
        {
            if (_liveALROVIKDataFeeds.Count > 0)
            {
                cbALROVIKDataFeeds.Items.Clear();
                int index = 0;
                int selIndex = 0;
                foreach (LiveALROVIKFeed feed in _liveALROVIKDataFeeds)
                {
                    ComboBoxItem comboBoxItem = new ComboBoxItem();
                    comboBoxItem.Content = feed.Name;
                    comboBoxItem.Tag = feed;
                    cbALROVIKDataFeeds.Items.Add(comboBoxItem);
                    if (liveALROVIKDataFeedId >= 0 && feed.Id == liveALROVIKDataFeedId)
                        selIndex = index;
                    ++index;
                }
                cbALROVIKDataFeeds.SelectedIndex = selIndex;
                rbALROVIKDataFeed.IsEnabled = true;
            }
            else
                rbALROVIKDataFeed.IsEnabled = false;
        }

        /// <summary>
        /// Same pattern, for the media feed list and its radio button.
        /// </summary>
        private void PopulateLiveALROVIKMediaFeedComboBox(int liveALROVIKMediaFeedId)
        {
            if (_liveALROVIKMediaFeeds.Count > 0)
            {
                cbALROVIKMediaFeeds.Items.Clear();
                int index = 0;
                int selIndex = 0;
                foreach (LiveALROVIKFeed feed in _liveALROVIKMediaFeeds)
                {
                    ComboBoxItem comboBoxItem = new ComboBoxItem();
                    comboBoxItem.Content = feed.Name;
                    comboBoxItem.Tag = feed;
                    cbALROVIKMediaFeeds.Items.Add(comboBoxItem);
                    if (liveALROVIKMediaFeedId >= 0 && feed.Id == liveALROVIKMediaFeedId)
                        selIndex = index;
                    ++index;
                }
                cbALROVIKMediaFeeds.SelectedIndex = selIndex;
                rbALROVIKMediaFeed.IsEnabled = true;
            }
            else
                rbALROVIKMediaFeed.IsEnabled = false;
        }

        /// <summary>
        /// The lists are fetched first and refilled in place. Each *Updated call is then passed the
        /// field's own list, so it only rebuilds the combo while keeping the chosen Id where that
        /// Id still exists.
        /// </summary>
        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            GetALROVIKLiveDataFeeds();

            LiveALROVIKDataFeedsUpdated(_liveALROVIKDataFeeds);
            LiveALROVIKMediaFeedsUpdated(_liveALROVIKMediaFeeds);
            LiveDynamicPlaylistsUpdated(_liveDynamicPlaylists);
            LiveALROVIKTaggedPlaylistsUpdated(_liveALROVIKTaggedPlaylists);

        }

        /// <summary>
        /// The lists are refilled in place, not replaced. The caller's lists passed to the
        /// constructor and exposed through LiveALROVIKDataFeeds and LiveALROVIKMediaFeeds therefore see the
        /// new contents. A null result from GetALROVIKFeeds leaves that list empty.
        /// </summary>
        private void GetALROVIKLiveDataFeeds()
        {
            List<LiveALROVIKFeed> liveALROVIKDataFeeds = new List<LiveALROVIKFeed>();
            List<LiveALROVIKFeed> liveALROVIKMediaFeeds = new List<LiveALROVIKFeed>();
            List<LiveDynamicPlaylistFeed> liveALROVIKDynamicPlaylists = new List<LiveDynamicPlaylistFeed>();
            List<LiveTaggedPlaylistFeed> liveALROVIKTaggedPlaylists = new List<LiveTaggedPlaylistFeed>();
            // The out arguments replace the lists created above with whatever GetALROVIKFeeds
            // returns, which may be null. The null checks that follow cover that case.
            BrightAuthorUtils.GetALROVIKFeeds(this, 
                out liveALROVIKDataFeeds, 
                out liveALROVIKMediaFeeds, 
                out liveALROVIKDynamicPlaylists,
                out liveALROVIKTaggedPlaylists);

            _liveALROVIKDataFeeds.Clear();
            if (liveALROVIKDataFeeds != null)
                foreach (LiveALROVIKFeed feed in liveALROVIKDataFeeds)
                    _liveALROVIKDataFeeds.Add(feed);

            _liveALROVIKMediaFeeds.Clear();
            if (liveALROVIKMediaFeeds != null)
                foreach (LiveALROVIKFeed feed in liveALROVIKMediaFeeds)
                    _liveALROVIKMediaFeeds.Add(feed);

            _liveDynamicPlaylists.Clear();
            if (liveALROVIKDynamicPlaylists != null)
                foreach (LiveDynamicPlaylistFeed feed in liveALROVIKDynamicPlaylists)
                    _liveDynamicPlaylists.Add(feed);

            _liveALROVIKTaggedPlaylists.Clear();
            if (liveALROVIKTaggedPlaylists != null)
                foreach (LiveTaggedPlaylistFeed feed in liveALROVIKTaggedPlaylists)
                    _liveALROVIKTaggedPlaylists.Add(feed);
        }

        /// <summary>
        /// Public, so a caller can push a new list. The field is replaced by the given list, then
        /// the combo is rebuilt. Before rebuilding, the Id of the selected item is read from the
        /// old items' Tag. For example, with Id 7 selected at index 2 and a new list where 7 is
        /// first, index 0 is selected. If Id 7 is gone, the first entry is selected.
        /// </summary>
        public void LiveALROVIKDataFeedsUpdated(List<LiveALROVIKFeed> liveALROVIKDataFeeds)
        {
            _liveALROVIKDataFeeds = liveALROVIKDataFeeds;
            int id = -1;
            // A disabled or empty combo keeps -1, so the rebuilt combo starts on its first entry.
            if (cbALROVIKDataFeeds.IsEnabled && cbALROVIKDataFeeds.Items.Count > 0)
            {
                int iSel = cbALROVIKDataFeeds.SelectedIndex;
                if (iSel >= 0)
                    id = ((LiveALROVIKFeed)((ComboBoxItem)cbALROVIKDataFeeds.Items[iSel]).Tag).Id;
            }
            PopulateLiveALROVIKDataFeedComboBox(id);
        }

        /// <summary>
        /// Same as LiveALROVIKDataFeedsUpdated, for the media feed list and combo.
        /// </summary>
        public void LiveALROVIKMediaFeedsUpdated(List<LiveALROVIKFeed> liveALROVIKMediaFeeds)
        {
            _liveALROVIKMediaFeeds = liveALROVIKMediaFeeds;
            int id = -1;
            if (cbALROVIKMediaFeeds.IsEnabled && cbALROVIKMediaFeeds.Items.Count > 0)
            {
                int iSel = cbALROVIKMediaFeeds.SelectedIndex;
                if (iSel >= 0)
                    id = ((LiveALROVIKFeed)((ComboBoxItem)cbALROVIKMediaFeeds.Items[iSel]).Tag).Id;
            }
            PopulateLiveALROVIKMediaFeedComboBox(id);
        }

        /// <summary>
        /// Same steps for dynamic playlists. An Id of 0 is not kept here, because
        /// PopulateDynamicPlaylistComboBox matches only positive ids.
        /// </summary>
        public void LiveDynamicPlaylistsUpdated(List<LiveDynamicPlaylistFeed> liveDynamicPlaylists)
        {
            _liveDynamicPlaylists = liveDynamicPlaylists;
            int id = -1;
            if (cbDynamicPlaylists.IsEnabled && cbDynamicPlaylists.Items.Count > 0)
            {
                int iSel = cbDynamicPlaylists.SelectedIndex;
                if (iSel >= 0)
                    id = ((LiveDynamicPlaylistFeed)((ComboBoxItem)cbDynamicPlaylists.Items[iSel]).Tag).Id;
            }
            PopulateDynamicPlaylistComboBox(id);
        }

        /// <summary>
        /// Same as LiveALROVIKDataFeedsUpdated, for the tagged playlist list and combo.
        /// </summary>
        public void LiveALROVIKTaggedPlaylistsUpdated(List<LiveTaggedPlaylistFeed> liveALROVIKTaggedPlaylists)
        {
            _liveALROVIKTaggedPlaylists = liveALROVIKTaggedPlaylists;
            int id = -1;
            if (cbTaggedPlaylists.IsEnabled && cbTaggedPlaylists.Items.Count > 0)
            {
                int iSel = cbTaggedPlaylists.SelectedIndex;
                if (iSel >= 0)
                    id = ((LiveTaggedPlaylistFeed)((ComboBoxItem)cbTaggedPlaylists.Items[iSel]).Tag).Id;
            }
            PopulateLiveALROVIKTaggedPlaylistComboBox(id);
        }

        /// <summary>
        /// The five source Checked handlers all refresh the MRSS option. The media, dynamic and
        /// tagged handlers also force MRSS usage, so setting the source after DataFeedUsage
        /// overwrites the usage.
        /// </summary>
        private void rbUrl_Checked(object sender, RoutedEventArgs e)
        {
            UpdateContentUsageUI();
        }

        private void rbALROVIKDataFeed_Checked(object sender, RoutedEventArgs e)
        {
            UpdateContentUsageUI();
        }

        /// <summary>
        /// Checking this source moves the usage to MRSS but keeps the 4K box as it is.
        /// </summary>
        private void rbALROVIKMediaFeed_Checked(object sender, RoutedEventArgs e)
        {
            UpdateContentUsageUI();

            // default to MRSSfeed for alrovik live media
            rbFeedUsageMRSSFeed.IsChecked = true;
        }

        private void rbDynamicPlaylist_Checked(object sender, RoutedEventArgs e)
        {
            UpdateContentUsageUI();

            // default to MRSSfeed for alrovik dynamic playlist
            rbFeedUsageMRSSFeed.IsChecked = true;
        }

        /// <summary>
        /// Besides selecting MRSS usage, this unchecks the head-request option. A caller that wants
        /// it on must set UseHeadRequest after choosing this source.
        /// </summary>
        private void rbTaggedPlaylist_Checked(object sender, RoutedEventArgs e)
        {
            UpdateContentUsageUI();

            // default to MRSSfeed for alrovik tagged playlist
            rbFeedUsageMRSSFeed.IsChecked = true;

          //  disable MRSS optimization for localdata update ( because a media feed could be the source )
            chkOptimizeFeedUpdate.IsChecked = false;

        }

        /// <summary>
        /// MRSS usage is disabled only while the data feed source is chosen, and it is never
        /// unchecked here. The null checks let this run from a Checked event raised while
        /// InitializeComponent is still assigning the named controls. Window_Loaded runs it again
        /// once all of them exist.
        /// </summary>
        private void UpdateContentUsageUI()
        {
            bool bMrssOptionsEnabled = true;

             if((rbALROVIKDataFeed!=null) && (rbALROVIKDataFeed.IsChecked.Value == true))
            {
                bMrssOptionsEnabled = false;
            }
        

            if (rbFeedUsageMRSSFeed != null)
            {
                rbFeedUsageMRSSFeed.IsEnabled = bMrssOptionsEnabled;
            }
          
        }
    
        /// <summary>
        /// The getter checks MRSS first, then Content, and falls back to Text. MRSS becomes
        /// MRSSWith4K when the 4K box is checked.
        /// </summary>
        public LiveDataFeed.DataFeedUsage DataFeedUsage
        {
            get
            {
                if (this.rbFeedUsageMRSSFeed.IsChecked.Value)
                {
                    if (this.cbMRSSFeedSupport4K.IsChecked.Value)
                    {
                        return LiveDataFeed.DataFeedUsage.MRSSWith4K;
                    }
                    else
                    {
                        return LiveDataFeed.DataFeedUsage.MRSS;
                    }
                }
                else
                if (this.rbFeedUsageContent.IsChecked.Value)
                {
                    return LiveDataFeed.DataFeedUsage.Content;
                }
                else
                {
                    return LiveDataFeed.DataFeedUsage.Text;
                }
            }
            // The 4K box is cleared first so that only MRSSWith4K leaves it checked, even when the
            // box is disabled. An unknown value selects Text.
            set
            {
                // Default to false, will override as needed
                cbMRSSFeedSupport4K.IsChecked = false;

                switch (value)
                {
                    case LiveDataFeed.DataFeedUsage.Text:
                        {
                            rbFeedUsageText.IsChecked = true;
                        }
                        break;

                    case LiveDataFeed.DataFeedUsage.MRSS:
                        {
                            rbFeedUsageMRSSFeed.IsChecked = true;
                        }
                        break;
                    case LiveDataFeed.DataFeedUsage.Content:
                        {
                            rbFeedUsageContent.IsChecked = true;
                        }
                        break;

                    case LiveDataFeed.DataFeedUsage.MRSSWith4K:
                        {
                            rbFeedUsageMRSSFeed.IsChecked = true;
                            cbMRSSFeedSupport4K.IsChecked = true;
                        }
                        break;

                    default:
                        {
                            rbFeedUsageText.IsChecked = true;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Runs the MRSS rule again after loading, because Checked events raised during
        /// InitializeComponent may have found the controls still null.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateContentUsageUI();
        }

        /// <summary>
        /// Each Set*Selection method checks a radio button, which fires its Checked handler. A
        /// caller restoring a feed should therefore call one of these before setting DataFeedUsage
        /// and UseHeadRequest, or the handler's defaults replace those values.
        /// </summary>
        public void SetUrlSelection()
        {
            rbUrl.IsChecked = true;
        }

        public void SetDataFeedSelection()
        {
            rbALROVIKDataFeed.IsChecked = true;
        }
        public void SetMediaFeedSelection()
        {
            rbALROVIKMediaFeed.IsChecked = true;
        }
        public void SetDynamicPlaylistSelection()
        {
            rbDynamicPlaylist.IsChecked = true;
        }
        public void SetTaggedPlaylistSelection()
        {
            rbTaggedPlaylist.IsChecked = true;
        }

        #endregion

        /// <summary>
        /// Edits a clone of the selected plug-in, so the shared set is untouched if the editor is
        /// cancelled. The clone's OriginalName is set to its pre-edit Name so a rename can be
        /// detected afterwards. For example, renaming "Weather" to "Forecast" removes "Weather",
        /// stores "Forecast" with the name the feeds know it by, rebuilds the combos and reselects
        /// "Forecast". A change only in letter case counts as no rename.
        /// </summary>
        private void btnEditParserPlugin_Click(object sender, RoutedEventArgs e)
        {

            // get the active plugin
            var parser = _parserPluginSet.GetParserPlugin(this.ParserPluginName);
            // the name the feeds know it by until they are stored (Sign.LiveDataFeedSet)
            string feedsName = parser.OriginalName;

            // remember the name! the user can change it and we need to know
            parser = parser.Clone();
            // For now this holds the pre-edit Name, which is used to detect a rename and to remove
            // the old entry.
            parser.OriginalName = parser.Name;

            var dlg = new LiveDataFeedParserDlg(parser, _parserPluginSet, false) { Owner = this };
            if (dlg.ShowDialog().Value)
            {
                parser = dlg.Plugin;

                // The comparison ignores case, so "weather" becoming "Weather" is not treated as a
                // rename. The old entry isn't removed and the combos aren't rebuilt.
                bool nameChanged = !string.Equals(parser.OriginalName, parser.Name, StringComparison.OrdinalIgnoreCase);

                if (nameChanged)
                {
                    // This removes the entry under the pre-edit name, so the set doesn't keep both
                    // the old and the new name.
                    _parserPluginSet.RemoveParserPlugin(parser.OriginalName);
                }
                // This is done after the removal, which still needed the pre-edit name, and before
                // storing, so the stored plug-in carries the name that other feeds still refer to.
                parser.OriginalName = feedsName; // so the other feeds follow the rename when stored

                // The edited plug-in goes into the shared set object that was passed to the
                // constructor, so the caller's set changes even if this dialog is later cancelled.
                _parserPluginSet.SetParserPlugin(parser);

                if (nameChanged)
                {
                    // resets the cb to "-- None --", so make sure we're pointing at the plugin we edited
                    PopulateParserPluginComboBox();
                    // Reselects by the new display name, because the rebuild just reset both
                    // combos to None.
                    this.ParserPluginName = parser.Name;
                }
            }
        }

        /// <summary>
        /// This also runs when PopulateParserPluginComboBox resets the combo to None, so the Edit
        /// button is disabled again after a rename until the reselect on the next line takes
        /// effect.
        /// </summary>
        private void cbPluginScript_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // (OSE-548) disable if None is selected so the user is forced to make a choice
            btnEditParserPlugin.IsEnabled = ParserPluginSelected;
        }
    }
}
