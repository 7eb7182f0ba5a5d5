using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Windows.Threading;

namespace BrightAuthor.Preview
{
    /// <summary>
    /// Shows the titles of an RSS feed's items in a ticker zone, one after another every Delay
    /// seconds of the zone's text settings, in the zone's font and colours.
    /// </summary>
    class PlaybackRSSPlaylistItem : PlaybackMediaPlaylistItem
    {
        private RSSDataFeedPlaylistItem _rssPlaylistItem;
        private TextItemVisual _textItemVisual = new TextItemVisual();
        private DispatcherTimer _itemTimer = new DispatcherTimer();
        private List<LiveDataFeedItem> _itemList;
        private int _itemIndex;

        public PlaybackRSSPlaylistItem(RSSDataFeedPlaylistItem rssPlaylistItem, PlaybackZone playbackZone)
            : base(playbackZone)
        {
            _rssPlaylistItem = rssPlaylistItem;
            _itemTimer.Tick += _itemTimerTimeout;
        }

        /// <summary>
        /// True when the item shows titles one after another and leaves its state after the last.
        /// </summary>
        public bool TimesItself
        {
            get
            {
                List<LiveDataFeedItem> itemList = _playbackZone.PlaybackSign.GetLiveDataFeedItemList(_rssPlaylistItem.LiveDataFeedName);
                double delay;
                return itemList != null && itemList.Count > 0 && Double.TryParse(((TickerZone)_playbackZone.Zone).TextWidget.Delay, out delay) && delay > 0;
            }
        }

        /// <summary>
        /// A feed with no items (or one that failed to load) shows nothing.
        /// </summary>
        public override void LaunchPlayback(string eventData)
        {
            Trace.WriteLine("LaunchPlayback: " + _rssPlaylistItem.LiveDataFeedName);
            _itemList = _playbackZone.PlaybackSign.GetLiveDataFeedItemList(_rssPlaylistItem.LiveDataFeedName);
            if (_itemList == null || _itemList.Count == 0)
                return;

            TickerZone tickerZone = (TickerZone)_playbackZone.Zone;
            _itemIndex = 0;
            _textItemVisual.Add(_playbackZone.ZoneCanvas);
            _textItemVisual.UpdateTextProperties(_itemList[0].Title, Convert.ToInt16(tickerZone.TextWidget.NumberOfLines), 0, 0, tickerZone.Width, tickerZone.Height,
                _playbackZone.ScaleFactor, tickerZone.Widget.Font, tickerZone.Widget.FontSize, tickerZone.TextWidget.Alignment, tickerZone.TextWidget.Rotation,
                tickerZone.Widget.ForegroundTextColor, true, tickerZone.Widget.BackgroundTextColor);

            double delay;
            if (Double.TryParse(tickerZone.TextWidget.Delay, out delay) && delay > 0)
            {
                _itemTimer.Interval = TimeSpan.FromSeconds(delay);
                _itemTimer.Start();
            }
        }

        private void _itemTimerTimeout(object sender, EventArgs e)
        {
            if (_itemIndex + 1 == _itemList.Count && _playbackZone.HandleEvent("timeout", null))
                return;
            _itemIndex = (_itemIndex + 1) % _itemList.Count;
            _textItemVisual.UpdateText(_itemList[_itemIndex].Title);
        }

        public override void ExitMediaState()
        {
            _itemTimer.Stop();
            _textItemVisual.Remove(_playbackZone.ZoneCanvas);
        }
    }
}
