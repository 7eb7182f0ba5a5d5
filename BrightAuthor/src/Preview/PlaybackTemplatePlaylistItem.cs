/*
 * Turns one template playlist item into a list of playback items, one for each template item in
 * layer order plus one combined MRSS feed item when the playlist item names any feeds.
 * LaunchPlayback puts the background image into the zone's shared Image on the zone canvas, then
 * launches every playback item in list order. ExitMediaState exits them in the same order and
 * takes the Image off the canvas. Nothing is launched at construction, so LaunchPlayback must come
 * before ExitMediaState for the items to have anything to undo.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Windows.Media.Imaging;

namespace BrightAuthor.Preview
{
    /// <summary>
    /// Shows a live text item: its background image in the zone's image, then its template items
    /// from the lowest layer up, and its MRSS title, description and media together.
    /// </summary>
    class PlaybackTemplatePlaylistItem : PlaybackMediaPlaylistItem
    {
        private TemplatePlaylistItem _templatePlaylistItem;
        private List<PlaybackTemplateItem> _playbackTemplateItems = new List<PlaybackTemplateItem>();

        public PlaybackTemplatePlaylistItem(TemplatePlaylistItem templatePlaylistItem, PlaybackZone playbackZone)
            : base(playbackZone)
        {
            _templatePlaylistItem = templatePlaylistItem;
            // OrderBy is a stable sort, so items on the same layer keep their list order. That
            // order is also the launch order.
            foreach (TemplateItem templateItem in templatePlaylistItem.TemplateItems.OrderBy(t => t.Layer))
            {
                // Indexed live text data entry items are given their own playback type here
                // instead of whatever GetPlaybackTemplateItem returns for them.
                PlaybackTemplateItem playbackTemplateItem = templateItem is IndexedLiveTextDataEntryTemplateItem
                    ? new PlaybackIndexedLiveTextDataEntryTemplateItem((IndexedLiveTextDataEntryTemplateItem)templateItem, playbackZone)
                    : templateItem.GetPlaybackTemplateItem(playbackZone);
                // A template item that yields no playback item is left out.
                if (playbackTemplateItem != null)
                    _playbackTemplateItems.Add(playbackTemplateItem);
            }
            if (templatePlaylistItem.MRSSLiveDataFeedNames != null && templatePlaylistItem.MRSSLiveDataFeedNames.Count > 0)
            {
                // Added after all layered items, so the feed item launches last.
                _playbackTemplateItems.Add(new PlaybackMRSSFeedTemplateItem(templatePlaylistItem.MRSSTitleTemplateItem, templatePlaylistItem.MRSSDescriptionTemplateItem,
                    templatePlaylistItem.MRSSMediaTemplateItem, templatePlaylistItem.MRSSLiveDataFeedNames, playbackZone));
            }
        }

        public override void LaunchPlayback(string eventData)
        {
            Trace.WriteLine("LaunchPlayback: " + _templatePlaylistItem.FileName);
            try
            {
                string backgroundPath = _templatePlaylistItem.BackgroundImageFilePath;
                if (!String.IsNullOrEmpty(backgroundPath) && File.Exists(backgroundPath))
                {
                    // The Image is added before any item launches, so at equal z-index any child
                    // added to the canvas later draws above it.
                    _playbackZone.ZoneCanvas.Children.Add(_playbackZone.Image);
                    _playbackZone.Image.Source = _playbackZone.PrepareImageForSizeAndMode(new BitmapImage(new Uri(backgroundPath)));
                }
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception when executing LaunchPlayback: " + e.Message);
            }
            // one item that fails (a moved image, an empty feed) leaves the others shown
            foreach (PlaybackTemplateItem playbackTemplateItem in _playbackTemplateItems)
            {
                try
                {
                    playbackTemplateItem.LaunchPlayback();
                }
                catch (Exception e)
                {
                    Trace.WriteLine("Exception when executing LaunchPlayback: " + e.Message);
                }
            }
        }

        public override void ExitMediaState()
        {
            foreach (PlaybackTemplateItem playbackTemplateItem in _playbackTemplateItems)
                playbackTemplateItem.ExitMediaState();
            // The Image is removed whether or not a background was shown.
            _playbackZone.ZoneCanvas.Children.Remove(_playbackZone.Image);
        }
    }
}
