/*
 * Keeps the sign's data sources and plug-in sets and answers which feeds and user variables the
 * presentation reads. The in-use queries walk every zone's playlist items and then call
 * AddStatesInUse for the states of interactive playlists; the Remove methods consult them so an
 * entry that something still reads stays. The partial methods hook the six sets into the sign's
 * copying, equality test and meta XML, each set writing its own element and being read back by
 * element name.
 */
using System.Collections.Generic;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// The presentation's data sources: live data feeds, user variables, HTML sites and the
    /// script, parser and video mode plug-ins, written under meta with the presentation.
    /// </summary>
    public partial class Sign
    {
        private LiveDataFeedSet _liveDataFeedSet = new LiveDataFeedSet();
        private UserVariableSet _userVariableSet = new UserVariableSet();
        private HTMLSiteSet _htmlSiteSet = new HTMLSiteSet();
        private ScriptPluginSet _scriptPluginSet = new ScriptPluginSet();
        private DraveTec.ParserPluginSet _parserPluginSet = new DraveTec.ParserPluginSet();
        private VideoModePluginSet _videoModePluginSet = new VideoModePluginSet();
        /// <summary>
        /// Keyed by the network media feed's Id; ReadPartialMetaXml adds an empty entry for each
        /// such feed it reads.
        /// </summary>
        private Dictionary<int, MediaFeedCustomFields> _mediaFeedsCustomFields = new Dictionary<int, MediaFeedCustomFields>();

        public LiveDataFeedSet LiveDataFeedSet
        {
            get { return _liveDataFeedSet; }
            set
            {
                _liveDataFeedSet = value;
                // the feeds follow their parser plug-ins' renames, which are then carried out
                foreach (LiveDataFeed liveDataFeed in value.LiveDataFeeds.Values)
                {
                    // Each feed's two parser names, one for its data and one for user variables,
                    // are passed through the current parser set, so the feeds name the plug-ins as
                    // the set now names them.
                    liveDataFeed.ParserPluginName = _parserPluginSet.UpdateParserPluginName(liveDataFeed.ParserPluginName);
                    liveDataFeed.UVParserPluginName = _parserPluginSet.UpdateParserPluginName(liveDataFeed.UVParserPluginName);
                }
                foreach (DraveTec.ParserPlugin parserPlugin in _parserPluginSet.ParserPlugins.Values)
                {
                    // Runs only after every feed has been updated, so all feeds are updated
                    // against the same plug-in names; from then on each plug-in's OriginalName
                    // equals its Name.
                    parserPlugin.OriginalName = parserPlugin.Name;
                }
            }
        }

        public UserVariableSet UserVariableSet
        {
            get { return _userVariableSet; }
            set { _userVariableSet = value; }
        }

        public HTMLSiteSet HTMLSiteSet
        {
            get { return _htmlSiteSet; }
            set { _htmlSiteSet = value; }
        }

        public ScriptPluginSet ScriptPluginSet
        {
            get { return _scriptPluginSet; }
            set { _scriptPluginSet = value; }
        }

        public DraveTec.ParserPluginSet ParserPluginSet
        {
            get { return _parserPluginSet; }
            set { _parserPluginSet = value; }
        }

        public VideoModePluginSet VideoModePluginSet
        {
            get { return _videoModePluginSet; }
            set { _videoModePluginSet = value; }
        }

        /// <summary>
        /// Custom fields of the network's live media feeds, by feed id; not written.
        /// </summary>
        public Dictionary<int, MediaFeedCustomFields> MediaFeedsCustomFields
        {
            // There is only a getter: callers change the entries of this one dictionary but cannot
            // replace it.
            get { return _mediaFeedsCustomFields; }
        }

        /// <summary>
        /// False when an item of the presentation uses the feed in a way the usage does not allow,
        /// so the feed's usage may not change to it.
        /// </summary>
        public bool DataFeedDataUsageLegal(LiveDataFeed liveDataFeed, LiveDataFeed.DataFeedUsage dataFeedUsage)
        {
            // Asks each top-level playlist item of every zone that has a playlist, and stops at
            // the first that refuses the usage; a sign with no items gives true.
            foreach (Zone zone in _zoneList)
            {
                if (zone.Playlist == null)
                    continue;

                foreach (PlaylistItem playlistItem in zone.Playlist.Items)
                {
                    if (!playlistItem.DataFeedDataUsageLegal(liveDataFeed, zone, dataFeedUsage))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Names of the feeds the presentation's items read.
        /// </summary>
        public HashSet<string> GetLiveDataFeedsInUse()
        {
            // A set, so a feed read by several items is listed once.
            HashSet<string> liveDataFeedNames = new HashSet<string>();
            foreach (Zone zone in _zoneList)
            {
                if (zone.Playlist == null)
                    continue;

                foreach (PlaylistItem playlistItem in zone.Playlist.Items)
                {
                    liveDataFeedNames.UnionWith(playlistItem.GetLiveDataFeedsInUse());
                }
            }
            AddStatesInUse(liveDataFeedNames, null);
            return liveDataFeedNames;
        }

        /// <summary>
        /// Adds what the states of interactive playlists read: feed names, and user variables when
        /// userVariables is not null.
        /// </summary>
        partial void AddStatesInUse(HashSet<string> liveDataFeedNames, List<UserVariable> userVariables);

        /// <summary>
        /// Names of the user variables the presentation's items and feed addresses read.
        /// </summary>
        public HashSet<string> GetUserVariablesInUse()
        {
            // A list collects UserVariable objects from every source, duplicates included; they
            // are merged by name at the end.
            List<UserVariable> userVariables = new List<UserVariable>();
            foreach (Zone zone in _zoneList)
            {
                if (zone.Playlist == null)
                    continue;

                foreach (PlaylistItem playlistItem in zone.Playlist.Items)
                {
                    userVariables.AddRange(playlistItem.GetUserVariablesInUse());
                }
            }
            // A throwaway feed set is passed because only the user variables are wanted here.
            AddStatesInUse(new HashSet<string>(), userVariables);
            foreach (LiveDataFeed liveDataFeed in _liveDataFeedSet.LiveDataFeeds.Values)
            {
                // A feed with no Url has no address to read variables from.
                if (liveDataFeed.Url != null)
                    liveDataFeed.Url.GetUserVariablesInUse(userVariables);
            }
            foreach (HTMLSite htmlSite in _htmlSiteSet.HTMLSites.Values)
            {
                // Every site's query string can name variables; only a remote site also has a Url
                // to scan.
                htmlSite.QueryString.GetUserVariablesInUse(userVariables);
                if (htmlSite is RemoteHTMLSite)
                    ((RemoteHTMLSite)htmlSite).Url.GetUserVariablesInUse(userVariables);
            }

            // Names decide sameness: two UserVariable objects with one name give one entry.
            HashSet<string> userVariableNames = new HashSet<string>();
            foreach (UserVariable userVariable in userVariables)
            {
                userVariableNames.Add(userVariable.Name);
            }
            return userVariableNames;
        }

        /// <summary>
        /// Removes a feed no item reads; false (and nothing removed) when one does.
        /// </summary>
        public bool RemoveLiveDataFeed(string liveDataFeedName)
        {
            // The usage scan runs anew on each call, so it reflects the presentation as it is now.
            if (GetLiveDataFeedsInUse().Contains(liveDataFeedName))
                return false;
            // Dictionary.Remove of a name not present changes nothing, and the method still
            // returns true.
            _liveDataFeedSet.LiveDataFeeds.Remove(liveDataFeedName);
            return true;
        }

        /// <summary>
        /// Removes a user variable nothing reads; false (and nothing removed) when something does.
        /// </summary>
        public bool RemoveUserVariable(string userVariableName)
        {
            if (GetUserVariablesInUse().Contains(userVariableName))
                return false;
            _userVariableSet.UserVariables.Remove(userVariableName);
            return true;
        }

        partial void CopyPartialState(Sign sign)
        {
            // Each set is cloned so the copy can be edited without touching this sign;
            // _mediaFeedsCustomFields is not copied here.
            sign._liveDataFeedSet = _liveDataFeedSet.Clone();
            sign._userVariableSet = _userVariableSet.Clone();
            sign._htmlSiteSet = _htmlSiteSet.Clone();
            sign._scriptPluginSet = _scriptPluginSet.Clone();
            sign._parserPluginSet = _parserPluginSet.Clone();
            sign._videoModePluginSet = _videoModePluginSet.Clone();
        }

        partial void IsEqualPartial(Sign sign, ref bool isEqual)
        {
            // Compares the six sets, each through its own IsEqual; the custom field table takes no
            // part.
            isEqual = sign._liveDataFeedSet.IsEqual(_liveDataFeedSet) && sign._userVariableSet.IsEqual(_userVariableSet) &&
                sign._htmlSiteSet.IsEqual(_htmlSiteSet) && sign._scriptPluginSet.IsEqual(_scriptPluginSet) &&
                sign._parserPluginSet.IsEqual(_parserPluginSet) && sign._videoModePluginSet.IsEqual(_videoModePluginSet);
        }

        partial void WritePartialMetaXml(XmlTextWriter writer, bool publish)
        {
            // Each set writes its own element under meta in this order; ReadPartialMetaXml picks
            // elements by name, so the order does not matter when reading.
            _userVariableSet.WriteToXml(writer, publish, false);
            _liveDataFeedSet.WriteToXml(writer, publish);
            _htmlSiteSet.WriteToXml(writer, this, publish);
            _scriptPluginSet.WriteToXml(writer, publish);
            _parserPluginSet.WriteToXml(writer, publish);
            _videoModePluginSet.WriteToXml(writer, publish);
        }

        partial void ReadPartialMetaXml(XmlElement element)
        {
            // A new XmlNodeReader stands before the element; this first Read puts it on the
            // element itself, where each ReadXml expects to start.
            XmlNodeReader reader = new XmlNodeReader(element);
            reader.Read();
            // An element whose name is not listed here is ignored.
            switch (element.Name)
            {
                case "userVariables": _userVariableSet = UserVariableSet.ReadXml(reader); break;
                case "liveDataFeeds":
                    _liveDataFeedSet = LiveDataFeedSet.ReadXml(reader);
                    // each network media feed's custom fields are fetched again when needed
                    foreach (LiveDataFeed feed in _liveDataFeedSet.LiveDataFeeds.Values)
                    {
                        // ContainsKey guards Add, which throws on a key already present, as when
                        // two feeds share one network feed or an earlier read added the entry.
                        if (feed.LiveALROVIKMediaFeed != null && !_mediaFeedsCustomFields.ContainsKey(feed.LiveALROVIKMediaFeed.Id))
                            _mediaFeedsCustomFields.Add(feed.LiveALROVIKMediaFeed.Id, new MediaFeedCustomFields());
                    }
                    break;
                case "htmlSites": _htmlSiteSet = HTMLSiteSet.ReadXml(reader); break;
                case "scriptPlugins": _scriptPluginSet = ScriptPluginSet.ReadXml(reader); break;
                case "parserPlugins": _parserPluginSet = DraveTec.ParserPluginSet.ReadXml(reader); break;
                case "videoModePlugins": _videoModePluginSet = VideoModePluginSet.ReadXml(reader); break;
            }
        }
    }
}
