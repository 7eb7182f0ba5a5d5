using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Net;
using System.Windows.Controls;
using System.Windows.Input;
using System.Xml;

namespace BrightAuthor.Preview
{
    /// <summary>
    /// The sign as the preview plays it: one playback zone per zone, the live data feeds read
    /// once before the start, the user variables its zones share, and the zone messages they send
    /// each other.
    /// </summary>
    public class PlaybackSign
    {
        private Sign _sign;
        private Canvas _canvas;
        private double _scaleFactor;
        private List<PlaybackZone> _playbackZones = new List<PlaybackZone>();
        private Dictionary<string, List<LiveDataFeedItem>> _liveDataFeedItems = new Dictionary<string, List<LiveDataFeedItem>>();

        public PlaybackSign(Sign sign, Canvas canvas, double scaleFactor)
        {
            _sign = sign;
            _canvas = canvas;
            _scaleFactor = scaleFactor;
            UserVariables = new PlaybackUserVariables(sign.UserVariableSet);
            EventMgr = new PlaybackEventMgr();
        }

        public PlaybackUserVariables UserVariables { get; private set; }

        public PlaybackEventMgr EventMgr { get; private set; }

        public Sign CurrentSign
        {
            get { return _sign; }
        }

        public bool PrepareNeeded
        {
            get { return _sign.LiveDataFeedSet != null && _sign.LiveDataFeedSet.LiveDataFeeds.Count > 0; }
        }

        /// <summary>
        /// Reads every live data feed; a feed that fails to load stays empty.
        /// </summary>
        public void Prepare(BackgroundWorker bw, DoWorkEventArgs we)
        {
            foreach (LiveDataFeed feed in _sign.LiveDataFeedSet.LiveDataFeeds.Values)
            {
                if (bw.CancellationPending)
                {
                    we.Cancel = true;
                    return;
                }
                try
                {
                    WebClient webClient = new WebClient();
                    webClient.Proxy = NetworkMgr.GetBAWebProxy();
                    // a feed that names no character set is read as UTF-8, XML's own default
                    webClient.Encoding = System.Text.Encoding.UTF8;
                    _liveDataFeedItems[feed.Name] = ParseFeed(webClient.DownloadString(feed.GetUrlValue()));
                }
                catch (Exception)
                {
                    _liveDataFeedItems[feed.Name] = new List<LiveDataFeedItem>();
                }
            }
        }

        /// <summary>
        /// The items of an RSS document, with the url, medium and duration of an MRSS
        /// media:content element when there is one.
        /// </summary>
        public static List<LiveDataFeedItem> ParseFeed(string xml)
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml(xml);
            List<LiveDataFeedItem> items = new List<LiveDataFeedItem>();
            foreach (XmlElement itemElement in doc.GetElementsByTagName("item"))
            {
                LiveDataFeedItem item = new LiveDataFeedItem();
                foreach (XmlNode child in itemElement.ChildNodes)
                {
                    XmlElement element = child as XmlElement;
                    if (element == null)
                        continue;
                    switch (element.LocalName)
                    {
                        case "title": item.Title = element.InnerText; break;
                        case "description": item.Description = element.InnerText; break;
                        case "content":
                            item.ContentUrl = element.GetAttribute("url");
                            item.ContentMedium = element.GetAttribute("medium");
                            double duration;
                            if (Double.TryParse(element.GetAttribute("duration"), out duration))
                                item.ContentDuration = duration;
                            break;
                    }
                }
                items.Add(item);
            }
            return items;
        }

        /// <summary>
        /// A feed that isn't loaded has no items.
        /// </summary>
        public List<LiveDataFeedItem> GetLiveDataFeedItemList(string liveDataFeedName)
        {
            List<LiveDataFeedItem> items;
            return _liveDataFeedItems.TryGetValue(liveDataFeedName, out items) ? items : new List<LiveDataFeedItem>();
        }

        public string GetUserVariableCurrentValue(string userVariableName)
        {
            return UserVariables[userVariableName];
        }

        public void Start()
        {
            foreach (Zone zone in _sign.ZoneList)
            {
                PlaybackZone playbackZone;
                if (zone is ClockZone)
                    playbackZone = new ClockPlaybackZone(zone, _canvas, this, _scaleFactor);
                else if (zone is VideoZone)
                    playbackZone = new VideoPlaybackZone(zone, _canvas, this, _scaleFactor);
                else
                    playbackZone = new PlaybackZone(zone, _canvas, this, _scaleFactor);
                _playbackZones.Add(playbackZone);
            }
            foreach (PlaybackZone playbackZone in _playbackZones)
                playbackZone.Start();
        }

        public void Stop()
        {
            foreach (PlaybackZone playbackZone in _playbackZones)
                playbackZone.Stop();
            _playbackZones.Clear();
            _canvas.Children.Clear();
        }

        /// <summary>
        /// A click on the preview is a touch at that point in sign pixels, given to each zone from
        /// its own corner (touch regions are kept in the zone's pixels).
        /// </summary>
        public void HandleMouseEvent(object sender, MouseButtonEventArgs e)
        {
            System.Windows.Point point = e.GetPosition(_canvas);
            foreach (PlaybackZone playbackZone in _playbackZones.ToArray())
                playbackZone.HandleTouch(point.X * _scaleFactor - playbackZone.Zone.X, point.Y * _scaleFactor - playbackZone.Zone.Y);
        }

        /// <summary>
        /// A key typed on the preview is a keyboard event in every zone.
        /// </summary>
        public void HandleKeyboardInput(string text)
        {
            foreach (PlaybackZone playbackZone in _playbackZones.ToArray())
                playbackZone.HandleEvent("keyboard", text);
        }
    }
}
