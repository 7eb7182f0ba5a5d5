using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows;
using System.Xml;
using BrightAuthor.CalveTor;

namespace BrightAuthor
{
    public static partial class BrightAuthorUtils
    {
        /// <summary>
        /// The reader is on an element that holds a parameterValue (such as url); reads up to that
        /// element's end tag. Null when it holds none.
        /// </summary>
        public static BSParameterValue ReadBSParameterValue(XmlReader reader)
        {
            BSParameterValue bsParameterValue = null;
            if (reader.IsEmptyElement)
                return null;

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                if (reader.LocalName == "parameterValue")
                    bsParameterValue = BSParameterValue.ReadXml(reader);
            }
            return bsParameterValue;
        }

        /// <summary>
        /// The network account's live text feeds, live media feeds, dynamic playlists and tagged
        /// playlists, as the feed dialogs offer them; each list is empty when not signed in or the
        /// service fails. The service gives the address (FilePath) of text feeds and dynamic
        /// playlists only; media feeds and tagged playlists are known by id and name.
        /// </summary>
        public static void GetALROVIKFeeds(Window owner, out List<LiveALROVIKFeed> dataFeeds, out List<LiveALROVIKFeed> mediaFeeds,
            out List<LiveDynamicPlaylistFeed> dynamicPlaylists, out List<LiveTaggedPlaylistFeed> taggedPlaylists)
        {
            dataFeeds = new List<LiveALROVIKFeed>();
            mediaFeeds = new List<LiveALROVIKFeed>();
            dynamicPlaylists = new List<LiveDynamicPlaylistFeed>();
            taggedPlaylists = new List<LiveTaggedPlaylistFeed>();

            NetworkMgr networkMgr = NetworkMgr.GetInstance();
            if (!networkMgr.SignedInToBNM)
                return;

            PleaseWaitDlg pleaseWaitDlg = new PleaseWaitDlg();
            pleaseWaitDlg.Owner = owner;
            pleaseWaitDlg.Show();
            try
            {
                foreach (ALROVIKServices.LiveTextFeed feed in networkMgr.BNMService.GetLiveTextFeeds(networkMgr.BNMCredentials) ?? new ALROVIKServices.LiveTextFeed[0])
                    dataFeeds.Add(new LiveALROVIKFeed { Id = feed.Id, Name = feed.Name, Url = feed.FilePath ?? string.Empty });

                foreach (ALROVIKServices.DynamicPlaylist playlist in networkMgr.BNMService.GetDynamicPlaylists(networkMgr.BNMCredentials) ?? new ALROVIKServices.DynamicPlaylist[0])
                    dynamicPlaylists.Add(new LiveDynamicPlaylistFeed { Id = playlist.Id, Name = playlist.Name, Url = playlist.FilePath ?? string.Empty, SupportsAudio = playlist.SupportsAudio });

                PagedLiveMediaFeedList liveMediaFeeds = BSNAPIInterface.GetLiveMediaFeeds();
                if (liveMediaFeeds != null && liveMediaFeeds.Items != null)
                    foreach (LiveMediaFeed feed in liveMediaFeeds.Items)
                        mediaFeeds.Add(new LiveALROVIKFeed { Id = feed.Id, Name = feed.Name });

                PagedTaggedPlaylistList taggedPlaylistList = BSNAPIInterface.GetTaggedPlaylists();
                if (taggedPlaylistList.Items != null)
                    foreach (CalveTor.TaggedPlaylist playlist in taggedPlaylistList.Items)
                        taggedPlaylists.Add(new LiveTaggedPlaylistFeed { Id = playlist.Id, Name = playlist.Name });
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in GetALROVIKFeeds: " + ex.Message);
            }
            pleaseWaitDlg.Close();
        }
    }
}
