/*
 * Gathers, checks and rewrites the files a presentation refers to. AllPlaylistItems and
 * ZoneWidgets flatten the zones into the items and text widgets to visit; FindBrokenMediaLinks and
 * ReplaceMediaFiles hand work to each of them, and FindBrokenMediaLinks then checks the sign's own
 * file paths itself. GetMediaFiles walks the playlists on its own, taking only the top-level
 * states of interactive playlists. A path counts as broken only when it is set and no file exists
 * there.
 */
using System.Collections.Generic;
using System.IO;

namespace BrightAuthor
{
    public partial class Sign
    {
        /// <summary>
        /// Adds an IBrokenLinkFixer for each file the presentation names that is not where it
        /// says: the media of every zone's playlist, the ticker and clock zones' fonts, and the sign's own files (custom autorun,
        /// device web page, RF channel file, additional files, plug-ins, feed parsers, local
        /// HTML sites and linked presentations).
        /// </summary>
        public void FindBrokenMediaLinks(List<object> brokenLinks)
        {
            // Appends to brokenLinks without clearing it; each item, those of states inside super
            // states included, is asked to add its own missing files.
            foreach (PlaylistItem playlistItem in AllPlaylistItems())
            {
                playlistItem.FindBrokenMediaLinks(brokenLinks);
            }

            foreach (Widget widget in ZoneWidgets())
            {
                widget.FindBrokenMediaLinks(brokenLinks);
            }
            // A null or empty path means the setting is unused and is not reported.
            if (IsBroken(CustomAutorun)) brokenLinks.Add(new SignCustomAutorunBrokenLink { FilePath = CustomAutorun });
            if (IsBroken(CustomDeviceWebPage)) brokenLinks.Add(new SignCustomDeviceWebPageBrokenLink { FilePath = CustomDeviceWebPage });
            if (IsBroken(RFChannelDataFilePath)) brokenLinks.Add(new SignRFChannelDataFileBrokenLink { FilePath = RFChannelDataFilePath });
            foreach (string filePath in AdditionalFilesToPublish)
            {
                // Each additional file is checked separately, giving one link per missing path.
                if (IsBroken(filePath)) brokenLinks.Add(new SignAdditionalFileToPublishBrokenLink { FilePath = filePath });
            }
            foreach (ScriptPlugin scriptPlugin in ScriptPluginSet.ScriptPlugins)
            {
                if (IsBroken(scriptPlugin.Path)) brokenLinks.Add(new SignScriptPluginBrokenLink { FilePath = scriptPlugin.Path });
            }
            foreach (VideoModePlugin videoModePlugin in VideoModePluginSet.VideoModePlugins)
            {
                if (IsBroken(videoModePlugin.Path)) brokenLinks.Add(new SignVideoModePluginBrokenLink { FilePath = videoModePlugin.Path });
            }
            foreach (DraveTec.ParserPlugin parserPlugin in ParserPluginSet.ParserPlugins.Values)
            {
                if (IsBroken(parserPlugin.Path)) brokenLinks.Add(new SignParserPluginBrokenLink { FilePath = parserPlugin.Path });
            }
            foreach (LiveDataFeed liveDataFeed in LiveDataFeedSet.LiveDataFeeds.Values)
            {
                // A feed's parser file is checked only when a parser function is named; the data
                // parser and the user variable parser are checked separately.
                if (!string.IsNullOrEmpty(liveDataFeed.ParserFunctionName) && IsBroken(liveDataFeed.PluginFilePath))
                {
                    brokenLinks.Add(new SignLiveDataFeedBrokenLink { FilePath = liveDataFeed.PluginFilePath });
                }
                if (!string.IsNullOrEmpty(liveDataFeed.UVParserFunctionName) && IsBroken(liveDataFeed.UVPluginFilePath))
                {
                    brokenLinks.Add(new SignLiveDataFeedBrokenLink { FilePath = liveDataFeed.UVPluginFilePath });
                }
            }
            foreach (HTMLSite htmlSite in HTMLSiteSet.HTMLSites.Values)
            {
                // Remote sites have no local file to check.
                LocalHTMLSite localHTMLSite = htmlSite as LocalHTMLSite;
                if (localHTMLSite != null && IsBroken(localHTMLSite.FilePath)) brokenLinks.Add(new HTMLSiteBrokenLink { FilePath = localHTMLSite.FilePath });
            }
            foreach (PresentationIdentifier presentationIdentifier in PresentationIdentifierSet.PresentationIdentifiers.Values)
            {
                if (IsBroken(presentationIdentifier.Path)) brokenLinks.Add(new SwitchToPresentationTargetBrokenLink { FilePath = presentationIdentifier.Path });
            }
            foreach (MediaState mediaState in GetInteractiveMediaStates())
            {
                foreach (Transition transition in mediaState.TransitionsOut)
                {
                    // Only rectangular touch events carry bitmaps; other events are skipped.
                    RectangularTouchUserEvent touch = transition.BSEvent as RectangularTouchUserEvent;
                    if (touch == null) continue;
                    // The on and off bitmaps are checked separately, and OnBitmap records which
                    // one a link refers to, so one touch region can add two links.
                    if (IsBroken(touch.OnBitmap)) brokenLinks.Add(new TouchRegionBrokenLink { RectangularTouchUserEvent = touch, FilePath = touch.OnBitmap, OnBitmap = true });
                    if (IsBroken(touch.OffBitmap)) brokenLinks.Add(new TouchRegionBrokenLink { RectangularTouchUserEvent = touch, FilePath = touch.OffBitmap, OnBitmap = false });
                }
            }
        }

        /// <summary>
        /// The text widgets of the ticker and clock zones.
        /// </summary>
        private IEnumerable<Widget> ZoneWidgets()
        {
            foreach (Zone zone in ZoneList)
            {
                // A zone that is neither a ticker nor a clock zone, or whose widget is null,
                // yields nothing.
                Widget widget = zone is TickerZone ? ((TickerZone)zone).Widget : zone is ClockZone ? ((ClockZone)zone).Widget : null;
                if (widget != null)
                {
                    // yield makes this lazy: the zones are read while the caller enumerates, not
                    // when it calls.
                    yield return widget;
                }
            }
        }

        /// <summary>
        /// The media files of every zone's playlist, as publishing takes them and Replace Media
        /// Files lists them.
        /// </summary>
        public void GetMediaFiles(List<PublishFile> publishFiles)
        {
            foreach (Zone zone in ZoneList)
            {
                ZonePlaylist playlist = zone.Playlist;
                // A zone with no playlist contributes no files.
                if (playlist == null)
                {
                    continue;
                }

                // Interactive playlists keep their media in states, other playlists in Items.
                if (playlist.IsInteractive)
                {
                    // A super state publishes the states inside it.
                    foreach (MediaState mediaState in playlist.AllTopLevelMediaStates)
                    {
                        // Only top-level states are visited here, whereas AllPlaylistItems goes
                        // through nested states as well.
                        mediaState.MediaPlaylistItem.Publish(publishFiles);
                    }
                }
                else
                {
                    foreach (PlaylistItem playlistItem in playlist.Items)
                    {
                        playlistItem.Publish(publishFiles);
                    }
                }
            }
        }

        /// <summary>
        /// Swaps each file of replacementFiles (original path => new path, empty for none) in
        /// every playlist item that uses it.
        /// </summary>
        public void ReplaceMediaFiles(Dictionary<string, string> replacementFiles, bool preserveStateNames, string fileNameSuffix)
        {
            foreach (PlaylistItem playlistItem in AllPlaylistItems())
            {
                // Every item, those of nested states included, receives the whole map, the same
                // suffix and the same naming flag.
                playlistItem.ReplaceMediaFiles(replacementFiles, preserveStateNames, fileNameSuffix);
            }
        }

        /// <summary>
        /// Every zone's playlist items; for an interactive playlist the items of all its states,
        /// those inside super states included.
        /// </summary>
        private IEnumerable<PlaylistItem> AllPlaylistItems()
        {
            foreach (Zone zone in ZoneList)
            {
                ZonePlaylist playlist = zone.Playlist;
                if (playlist == null)
                {
                    continue;
                }

                if (playlist.IsInteractive)
                {
                    // AllMediaStates reaches states inside super states too, unlike
                    // AllTopLevelMediaStates in GetMediaFiles.
                    foreach (MediaState mediaState in playlist.AllMediaStates)
                    {
                        yield return mediaState.MediaPlaylistItem;
                    }
                }
                else
                {
                    foreach (PlaylistItem playlistItem in playlist.Items)
                    {
                        yield return playlistItem;
                    }
                }
            }
        }

        private static bool IsBroken(string filePath)
        {
            // A null or empty path names no file and is never broken; File.Exists also returns
            // false for a malformed path or one it cannot access, and that counts as broken.
            return !string.IsNullOrEmpty(filePath) && !File.Exists(filePath);
        }
    }
}
