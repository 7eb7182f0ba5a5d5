/*
 * Plays the preview's playlist items and template items that show a clock, a web page, feed
 * images, feed text, fixed or sample text and still images on a zone's canvas. Each class follows
 * one cycle: LaunchPlayback puts its visuals on the zone canvas and starts any timer, timer ticks
 * change the visuals in place, and ExitMediaState stops the timer and removes what was added. The
 * feed-driven classes keep a feed index and an item index across ticks, wrapping to the first item
 * when they reach the end. They fetch item lists from the zone's PlaybackSign by feed name, and
 * the MRSS classes share one static image loader.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Navigation;
using System.Windows.Threading;
using System.Linq;

namespace BrightAuthor.Preview
{
    //
    // Provides classes that implement the playback of playlist items and template items in the preview mode.
    //
    internal class PlaybackClockPlaylistItem : PlaybackMediaPlaylistItem
    {
        /// <summary>
        /// The zone cast to its clock type; the font, colors, rotation and the time-or-date choice
        /// all come from here.
        /// </summary>
        private ClockPlaybackZone _clockPlaybackZone;
        private TextItemVisual _textItemVisual;
        /// <summary>
        /// Ticks once a second while the item is shown, so the displayed text follows the system
        /// clock.
        /// </summary>
        private DispatcherTimer _clockTimer;

        public PlaybackClockPlaylistItem(MediaPlaylistItem mediaPlaylistItem, PlaybackZone playbackZone)
            : base(playbackZone)
        {
            // An `as` cast, so this field is null when the zone is of another type.
            _clockPlaybackZone = playbackZone as ClockPlaybackZone;

            _textItemVisual = new TextItemVisual(_playbackZone.ZoneCanvas);

            // The timer is only set up here; it runs from LaunchPlayback until ExitMediaState.
            _clockTimer = new DispatcherTimer();
            _clockTimer.Tick += new EventHandler(_clockTimeoutTimerTimeout);
            _clockTimer.Interval = TimeSpan.FromSeconds(1);
        }

        public override void LaunchPlayback(string eventData)
        {
            Trace.WriteLine("LaunchPlayback: Clock");

            Canvas zoneCanvas = _playbackZone.ZoneCanvas;
            Double scaleFactor = _playbackZone.ScaleFactor;

            // identify the dimensions of the Clock widget
            double clockWidth = zoneCanvas.Width * scaleFactor;
            double clockHeight = zoneCanvas.Height * scaleFactor;

            // Time uses the larger font: 80 when the zone shows the time, 40 when it shows the
            // date.
            int fontSize = _clockPlaybackZone.DisplayTime ? 80 : 40;
            // The text is centred vertically by putting its top half a font size above the middle.
            // For a 300-high zone at scale 1 with the time shown, the top is 150 - 40 = 110.
            _textItemVisual.UpdateTextProperties(GetClockText(), 1, 0, ((clockHeight / 2) - (fontSize / 2)), clockWidth, clockHeight,
                                                            scaleFactor, _clockPlaybackZone.Font, fontSize, "center", _clockPlaybackZone.Rotation,
                                                            _clockPlaybackZone.ForegroundColor, true, _clockPlaybackZone.BackgroundColor);

            // Started after the first text is drawn, so the first refresh comes one second later.
            _clockTimer.Start();
        }

        /// <summary>
        /// Each tick rewrites only the text and keeps the layout set in LaunchPlayback.
        /// </summary>
        private void _clockTimeoutTimerTimeout(object sender, EventArgs e)
        {
            _textItemVisual.UpdateText(GetClockText());
        }

        /// <summary>
        /// Stopping the timer ends the per-second rewrites of the text.
        /// </summary>
        public override void ExitMediaState()
        {
            _clockTimer.Stop();
        }

        /// <summary>
        /// "T" and "D" are the standard long time and long date patterns, so the result follows the
        /// current culture.
        /// </summary>
        private string GetClockText()
        {
            var currentDateTime = DateTime.Now;

            return currentDateTime.ToString(_clockPlaybackZone.DisplayTime ? "T" : "D");
        }
    }

    /// <summary>
    /// Shows a named HTML site from the current sign in a WPF WebBrowser sized to the zone, zoomed
    /// down when the zone is scaled.
    /// </summary>
    internal class PlaybackHTML5PlaylistItem : PlaybackMediaPlaylistItem
    {
        private HTML5PlaylistItem _html5PlaylistItem;
        private WebBrowser _webBrowser;
        
        public PlaybackHTML5PlaylistItem(HTML5PlaylistItem html5PlaylistItem, PlaybackZone playbackZone)
            : base(playbackZone)
        {
            _html5PlaylistItem = html5PlaylistItem;

            // One browser is created per item and reused; each launch adds it to the canvas and
            // navigates again.
            _webBrowser = new WebBrowser();
            _webBrowser.Width = _playbackZone.ZoneCanvas.Width;
            _webBrowser.Height = _playbackZone.ZoneCanvas.Height;
            _webBrowser.MaxWidth = _playbackZone.ZoneCanvas.MaxWidth;
            _webBrowser.MaxHeight = _playbackZone.ZoneCanvas.MaxHeight;
            // Zooming can only happen once a page has loaded, so it is done in the load-completed
            // handler.
            _webBrowser.LoadCompleted += new LoadCompletedEventHandler(BrowserLoadCompleted);
        }

        /// <summary>
        /// Adding the browser and looking up the site run inside one try, so any exception is only
        /// traced and leaves whatever was added.
        /// </summary>
        public override void LaunchPlayback(string eventData)
        {
            Trace.WriteLine("LaunchPlayback: " + _html5PlaylistItem.HTMLSiteName);

            try
            {
                _playbackZone.ZoneCanvas.Children.Add(_webBrowser);

                // When no site has this name, the browser stays on the canvas with no page loaded.
                HTMLSite site = _playbackZone.PlaybackSign.CurrentSign.HTMLSiteSet.GetHTMLSite(_html5PlaylistItem.HTMLSiteName);
        
                if (site != null)
                {
                    _webBrowser.Navigate(site.UriSpec);
                }
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception when executing LaunchPlayback for HTML5PlaylistItem: " + ex.Message);
            }
        }

        /// <summary>
        /// Runs after every completed navigation, so links followed inside the page are zoomed
        /// again.
        /// </summary>
        private void BrowserLoadCompleted(object sender, NavigationEventArgs e)
        {
            Trace.WriteLine("HTML5 Playlist item loaded: " + e.Uri.ToString());

            // scale the content down when the zone is shown smaller than its real size
            if (_playbackZone.ScaleFactor > 1.05)
            {
                try
                {
                    // The zoom percentage is the inverse of the scale factor, truncated. Scale 2
                    // gives 50, and 1.5 gives 66. At 1.05 or less the page keeps its default zoom.
                    int zoom = (int)(100 / _playbackZone.ScaleFactor);

                    // Reaches a non-public field of the WPF WebBrowser by reflection to get its
                    // underlying browser object. When the field or its value is null, nothing is
                    // zoomed.
                    FieldInfo axIWebBrowser2 = _webBrowser.GetType().GetField("_axIWebBrowser2", BindingFlags.Instance | BindingFlags.NonPublic);

                    if (axIWebBrowser2 != null)
                    {
                        object o = axIWebBrowser2.GetValue(_webBrowser);

                        if (o != null)
                        {
                            // http://msdn.microsoft.com/en-us/library/aa770157%28VS.85%29.aspx
                            object[] args = { 0x3f, 0x0, zoom, zoom };
                            // Calls ExecWB late-bound on that object, with the computed zoom as
                            // the input and output value. Failures are only traced.
                            o.GetType().InvokeMember("ExecWB", BindingFlags.InvokeMethod, null, o, args);
                        }
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Exception when scaling HTML5PlaylistItem: " + ex.Message);
                }
            }
        }

        /// <summary>
        /// Taking the browser off the canvas ends its display; a later launch adds it back.
        /// </summary>
        public override void ExitMediaState()
        {
            _playbackZone.ZoneCanvas.Children.Remove(_webBrowser);
        }
    }

    //
    // Supports an image with appropriate MRSS meta data
    //
    internal class PlaybackMRSSDataFeedPlaylistItem : PlaybackMediaPlaylistItem
    {
        /// <summary>
        /// The playlist item's settings, read for its feed name and for tracing.
        /// </summary>
        private MRSSDataFeedPlaylistItem _mrssDataFeedPlaylistItem;
        /// <summary>
        /// The zone's own Image element, shared with the zone rather than owned by this item.
        /// </summary>
        private Image _image;
        /// <summary>
        /// Fetched again on every launch, so a feed that changes between launches is picked up.
        /// </summary>
        private List<LiveDataFeedItem> _mrssItemList;
        /// <summary>
        /// The index of the next item to show. It is kept between launches, so re-entering the
        /// state goes on from where the last visit stopped.
        /// </summary>
        private int _itemIndex;
        /// <summary>
        /// Its interval is reset for each item from that item's ContentDuration.
        /// </summary>
        private DispatcherTimer _timeoutTimer;

        public PlaybackMRSSDataFeedPlaylistItem(MRSSDataFeedPlaylistItem mrssDataFeedPlaylistItem, PlaybackZone playbackZone)
            : base(playbackZone)
        {
            _mrssDataFeedPlaylistItem = mrssDataFeedPlaylistItem;

            // use the current zone image
            _image = _playbackZone.Image;

            // start with the first item
            _itemIndex = 0;

            _timeoutTimer = new DispatcherTimer();
            _timeoutTimer.Tick += new EventHandler(_feedItemTimerTimeout);
        }

        /// <summary>
        /// Shows the current item, starts its timeout and moves the index on.
        /// </summary>
        public override void LaunchPlayback(string eventData)
        {
            Trace.WriteLine("LaunchPlayback: " + _mrssDataFeedPlaylistItem.FileName);

            // get the RSS content from the sign
            _mrssItemList = _playbackZone.PlaybackSign.GetLiveDataFeedItemList(_mrssDataFeedPlaylistItem.LiveDataFeedName);

            // With no items, nothing is added and the timer is never started, so this item never
            // raises mediaEnd.
            if (_mrssItemList == null || _mrssItemList.Count == 0)
            {
                return;
            }
            // entered again after its last item (or with a shorter feed): from the first item
            if (_itemIndex >= _mrssItemList.Count)
            {
                _itemIndex = 0;
            }

            // The shared zone image is put on the canvas only while this item plays.
            _playbackZone.ZoneCanvas.Children.Add(_image);

            // update the image
            if (_image != null)
            {
                BitmapImage image = GetImage(_mrssItemList[_itemIndex]);
                // The zone fits the bitmap to its own size and mode before it is shown.
                _image.Source = _playbackZone.PrepareImageForSizeAndMode(image);
            }

            // first item started, also start the timeout handling
            _timeoutTimer.Interval = TimeSpan.FromSeconds(_mrssItemList[_itemIndex].ContentDuration);
            // The first item's duration sets the first wait. The timer then runs until
            // ExitMediaState.
            _timeoutTimer.Start();

            // The index now points at the item the next tick will show.
            _itemIndex += 1;
        }

        /// <summary>
        /// The feed item's image; null for an item that is no image, or one that can't be fetched
        /// or decoded. The live text's MRSS items read their images here too.
        /// </summary>
        internal static BitmapImage GetImage(LiveDataFeedItem item)
        {
            // Only image items with a URL are fetched; any other medium gives null.
            if (item.ContentMedium != "image" || String.IsNullOrEmpty(item.ContentUrl))
            {
                return (null);
            }

            // The download is synchronous on the dispatcher thread, so a slow feed URL blocks the
            // preview UI until the data arrives or the request fails.
            WebClient webClient = new WebClient();
            // Uses the application's proxy settings for the request.
            webClient.Proxy = NetworkMgr.GetBAWebProxy();
            // CacheIfAvailable lets items shown again on later rotations come from the cache
            // instead of a new download.
            webClient.CachePolicy = new RequestCachePolicy(RequestCacheLevel.CacheIfAvailable);
            byte[] data;
            try
            {
                // A failure other than a WebException, such as a malformed URL, is not caught
                // here.
                data = webClient.DownloadData(new Uri(item.ContentUrl));
            }
            catch (WebException)
            {
                // an image that can't be fetched leaves the slot empty
                return (null);
            }
            // The bitmap decodes from the downloaded bytes held in memory, not from the URL.
            var ms = new MemoryStream(data);
            var bitmapImage = new BitmapImage();
            try
            {
                // EndInit is where decoding happens, so undecodable data throws inside this try.
                bitmapImage.BeginInit();
                bitmapImage.StreamSource = ms;
                bitmapImage.EndInit();
            }
            catch (Exception e) when (e is NotSupportedException || e is FileFormatException)
            {
                // data the preview can't decode leaves the slot empty
                return (null);
            }

            return (bitmapImage);
        }

        /// <summary>
        /// Each tick shows the item at _itemIndex, sets the wait to that item's duration and moves
        /// the index on. With 3 items, launch shows 0, the ticks show 1 and 2, and the next tick
        /// finds index 3 and wraps.
        /// </summary>
        private void _feedItemTimerTimeout(object sender, EventArgs e)
        {
            Trace.WriteLine("_feedItemTimerTimeout - MRSS");

            // handle the last item
            if (_itemIndex >= _mrssItemList.Count)
            {
                // Resetting before raising mediaEnd means a handler that does not leave the state
                // continues from the first item.
                _itemIndex = 0;
                // the feed has played through: a state leaving on its end goes on
                if (_playbackZone.HandleEvent("mediaEnd", null))
                    return;
            }

            // update the image
            if (_image != null)
            {
                // The image is refreshed in place; the shared element stays on the canvas.
                BitmapImage image = GetImage(_mrssItemList[_itemIndex]);
                _image.Source = _playbackZone.PrepareImageForSizeAndMode(image);
            }

            // set the timeout for the current item
            _timeoutTimer.Interval = TimeSpan.FromSeconds(_mrssItemList[_itemIndex].ContentDuration);

            // Same rule as in LaunchPlayback: the index always points one past the item on screen.
            _itemIndex += 1;
        }

        /// <summary>
        /// The timer stops before the image is removed, so no tick changes an image that is off the
        /// canvas.
        /// </summary>
        public override void ExitMediaState()
        {
            _timeoutTimer.Stop();
            _playbackZone.ZoneCanvas.Children.Remove(_image);
        }
    }

    //
    // Provides the baseclass for templateItems to be rendered (actually the template-render implementation)
    // is similar to the PlaybackMediaPlaylistItem concept.
    //
    public abstract class PlaybackTemplateItem
    {
        /// <summary>
        /// The zone whose canvas and scale factor every template item draws into.
        /// </summary>
        protected PlaybackZone _playbackZone;
        /// <summary>
        /// Unlike playlist items, template items are launched with no event data.
        /// </summary>
        public abstract void LaunchPlayback();
        public abstract void ExitMediaState();

        /// <summary>
        /// Subclasses build their visuals in their own constructors but add nothing to the canvas
        /// until LaunchPlayback.
        /// </summary>
        public PlaybackTemplateItem(PlaybackZone playbackZone)
        {
            _playbackZone = playbackZone;
        }
    }

    /// <summary>
    /// Base for template items that show a single text visual. Each subclass calls
    /// base.LaunchPlayback first and then sets the text and layout.
    /// </summary>
    public abstract class PlaybackTextTemplateItem : PlaybackTemplateItem
    {
        protected TextItemVisual _textItemVisual;

        public PlaybackTextTemplateItem(PlaybackZone playbackZone)
            : base(playbackZone)
        {
            // Created without a canvas; it is attached on launch and detached on exit.
            _textItemVisual = new TextItemVisual();
        }

        /// <summary>
        /// Subclasses depend on this attach coming before their UpdateTextProperties call.
        /// </summary>
        public override void LaunchPlayback()
        {
            _textItemVisual.Add(_playbackZone.ZoneCanvas);
        }

        /// <summary>
        /// Detaches the visual from the zone canvas; subclasses with timers stop them before
        /// calling this.
        /// </summary>
        public override void ExitMediaState()
        {

            _textItemVisual.Remove(_playbackZone.ZoneCanvas);
        }
    }

    /// <summary>
    /// Shows the value of a player system variable, using fixed sample values in preview for the
    /// ones the player would supply.
    /// </summary>
    public class PlaybackSystemVariableTextTemplateItem : PlaybackTextTemplateItem
    {
        private SystemVariableTextTemplateItem _templateItem;

        // as presentations become more complex, we may need to dynamically set these variables
        private const string _sampleSerialNumber = "A0F9CS000275";
        /// <summary>
        /// These constants are the sample values shown in place of the player's real values.
        /// </summary>
        private const string _sampleIPAddress = "0.0.0.0";
        private const string _sampleFirmwareVersion = "3.8.24";
        private const string _sampleScriptVersion = "6.0.0";
        private const string _sampleRFChannelCount = "13";
        private const string _sampleRFChannelName = "KBRS";
        private const string _sampleRFVirtualChannel = "1.0";

        public PlaybackSystemVariableTextTemplateItem(SystemVariableTextTemplateItem templateItem, PlaybackZone playbackZone)
            : base(playbackZone)
        {
            _templateItem = templateItem;
        }

        /// <summary>
        /// Both IP address kinds share the same sample. Only the active presentation name is read
        /// from the sign.
        /// </summary>
        private string GetText()
        {
            string tempString;

            switch (_templateItem.SystemVariable)
            {
                case SystemVariableTextTemplateItem.SystemVariableType.SerialNumber:
                    tempString = _sampleSerialNumber;
                    break;

                case SystemVariableTextTemplateItem.SystemVariableType.IPAddressWired:
                case SystemVariableTextTemplateItem.SystemVariableType.IPAddressWireless:
                    tempString = _sampleIPAddress;
                    break;

                case SystemVariableTextTemplateItem.SystemVariableType.FirmwareVersion:
                    tempString = _sampleFirmwareVersion;
                    break;

                case SystemVariableTextTemplateItem.SystemVariableType.ScriptVersion:
                    tempString = _sampleScriptVersion;
                    break;

                case SystemVariableTextTemplateItem.SystemVariableType.RFChannelCount:
                    tempString = _sampleRFChannelCount;
                    break;

                case SystemVariableTextTemplateItem.SystemVariableType.RFChannelName:
                    tempString = _sampleRFChannelName;
                    break;

                case SystemVariableTextTemplateItem.SystemVariableType.RFVirtualChannel:
                    tempString = _sampleRFVirtualChannel;
                    break;

                case SystemVariableTextTemplateItem.SystemVariableType.ActivePresentation:
                    // The name of the sign open in the preview.
                    tempString = _playbackZone.PlaybackSign.CurrentSign.Name;
                    break;

                default:
                    // Any variable type not listed above shows this fixed text.
                    tempString = "edid";
                    break;
            }

            return tempString;
        }

        /// <summary>
        /// The text is computed once at launch and not refreshed while shown.
        /// </summary>
        public override void LaunchPlayback()
        {
            base.LaunchPlayback();
            _textItemVisual.UpdateTextProperties(GetText(), 1, _templateItem.X, _templateItem.Y, _templateItem.Width, _templateItem.Height,
                                                    _playbackZone.ScaleFactor, _templateItem.Widget.Font, _templateItem.Widget.FontSize, _templateItem.TextWidget.Alignment, _templateItem.TextWidget.Rotation,
                                                    _templateItem.Widget.ForegroundTextColor, _templateItem.BackgroundColorSpecified, _templateItem.Widget.BackgroundTextColor);

        }
    }

    /// <summary>
    /// Shows the template's own fixed text, always on one line.
    /// </summary>
    public class PlaybackConstantTextTemplateItem : PlaybackTextTemplateItem
    {
        private ConstantTextTemplateItem _templateItem;

        public PlaybackConstantTextTemplateItem(ConstantTextTemplateItem templateItem, PlaybackZone playbackZone) : base(playbackZone)
        {
            _templateItem = templateItem;
        }

        public override void LaunchPlayback()
        {
            base.LaunchPlayback();
            _textItemVisual.UpdateTextProperties(_templateItem.Text, 1, _templateItem.X, _templateItem.Y, _templateItem.Width, _templateItem.Height,
                                                  _playbackZone.ScaleFactor, _templateItem.Widget.Font, _templateItem.Widget.FontSize, _templateItem.TextWidget.Alignment, _templateItem.TextWidget.Rotation,
                                                  _templateItem.Widget.ForegroundTextColor, _templateItem.BackgroundColorSpecified, _templateItem.Widget.BackgroundTextColor);
        }
    }

    /// <summary>
    /// Always shows "1" in preview, whatever the counter would hold on a player.
    /// </summary>
    public class PlaybackMediaCounterTemplateItem : PlaybackTextTemplateItem
    {
        private MediaCounterTemplateItem _templateItem;

        public PlaybackMediaCounterTemplateItem(MediaCounterTemplateItem templateItem, PlaybackZone playbackZone) : base(playbackZone)
        {
            _templateItem = templateItem;
        }

        public override void LaunchPlayback()
        {
            base.LaunchPlayback();
            _textItemVisual.UpdateTextProperties("1", 1, _templateItem.X, _templateItem.Y, _templateItem.Width, _templateItem.Height,
                                                  _playbackZone.ScaleFactor, _templateItem.Widget.Font, _templateItem.Widget.FontSize, _templateItem.TextWidget.Alignment, _templateItem.TextWidget.Rotation,
                                                  _templateItem.Widget.ForegroundTextColor, _templateItem.BackgroundColorSpecified, _templateItem.Widget.BackgroundTextColor);
        }
    }

    /// <summary>
    /// Shows the current value of a named user variable on the sign.
    /// </summary>
    public class PlaybackUserVariableTemplateItem : PlaybackTextTemplateItem
    {
        private UserVariableTemplateItem _templateItem;

        public PlaybackUserVariableTemplateItem(UserVariableTemplateItem templateItem, PlaybackZone playbackZone) : base(playbackZone)
        {
            _templateItem = templateItem;
        }

        public override void LaunchPlayback()
        {
            base.LaunchPlayback();
            // The value is read once per launch; later changes show only on the next launch.
            _textItemVisual.UpdateTextProperties(_playbackZone.PlaybackSign.GetUserVariableCurrentValue(_templateItem.Name), 1, _templateItem.X, _templateItem.Y, _templateItem.Width, _templateItem.Height,
                                                  _playbackZone.ScaleFactor, _templateItem.Widget.Font, _templateItem.Widget.FontSize, _templateItem.TextWidget.Alignment, _templateItem.TextWidget.Rotation,
                                                  _templateItem.Widget.ForegroundTextColor, _templateItem.BackgroundColorSpecified, _templateItem.Widget.BackgroundTextColor);
        }
    }

    /// <summary>
    /// Cycles through the items of one or more feeds, showing each item's title or description for
    /// a fixed time.
    /// </summary>
    public class PlaybackSimpleRSSTextTemplateItem : PlaybackTextTemplateItem
    {
        private SimpleRSSTextTemplateItem _templateItem;

        // a simple RSS can have more than one feed identified.
        private int _feedIndex;
        /// <summary>
        /// The index of the next item to show in the current feed; NextTextValue advances it.
        /// </summary>
        private int _itemIndex;
        private DispatcherTimer _timeoutTimer;

        public PlaybackSimpleRSSTextTemplateItem(SimpleRSSTextTemplateItem templateItem, PlaybackZone playbackZone) : base(playbackZone)
        {
            _templateItem = templateItem;

            // start with the first item
            _feedIndex = 0;
            _itemIndex = 0;

            _timeoutTimer = new DispatcherTimer();
            _timeoutTimer.Tick += new EventHandler(_feedItemTimerTimeout);
            // The same DisplayTime, in seconds, applies to every item, unlike the MRSS classes,
            // which use each item's duration.
            _timeoutTimer.Interval = TimeSpan.FromSeconds(Convert.ToDouble(_templateItem.DisplayTime));
        }

        /// <summary>
        /// Returns the title when ElementName is exactly "title" and the description for any other
        /// value.
        /// </summary>
        private string NextTextValue(List<LiveDataFeedItem> itemList)
        {
            if (_templateItem.ElementName == "title")
            {
                // The post-increment moves the index on after reading, so callers never advance it
                // themselves.
                return (itemList[_itemIndex++].Title);
            }

            return (itemList[_itemIndex++].Description);
        }

        /// <summary>
        /// Every launch starts again at the first item of the first feed.
        /// </summary>
        public override void LaunchPlayback()
        {
            _feedIndex = 0;
            _itemIndex = 0;

            base.LaunchPlayback();

            // A feed with no items, or one not loaded, shows no text until the timer moves on to
            // the next feed.
            List<LiveDataFeedItem> itemList = _playbackZone.PlaybackSign.GetLiveDataFeedItemList(_templateItem.RSSLiveDataFeedNames[_feedIndex]);

            // Only this class passes a line count from the widget; the other text items use one
            // line.
            _textItemVisual.UpdateTextProperties(itemList.Count > 0 ? NextTextValue(itemList) : "", Convert.ToInt16(_templateItem.TextWidget.NumberOfLines), _templateItem.X, _templateItem.Y, _templateItem.Width, _templateItem.Height,
                                                  _playbackZone.ScaleFactor, _templateItem.Widget.Font, _templateItem.Widget.FontSize, _templateItem.TextWidget.Alignment, _templateItem.TextWidget.Rotation,
                                                  _templateItem.Widget.ForegroundTextColor, _templateItem.BackgroundColorSpecified, _templateItem.Widget.BackgroundTextColor);
            _timeoutTimer.Start();
        }

        /// <summary>
        /// Moves through the items and then on to the next feed, wrapping around. With feed A of 2
        /// items and feed B of 1, launch shows A0, and the ticks show A1, then B0, then A0 again.
        /// </summary>
        private void _feedItemTimerTimeout(object sender, EventArgs e)
        {
            Trace.WriteLine("_feedItemTimerTimeout - SimpleRSS");

            int numRssFeeds = _templateItem.RSSLiveDataFeedNames.Count;

            List<LiveDataFeedItem> itemsList = _playbackZone.PlaybackSign.GetLiveDataFeedItemList(_templateItem.RSSLiveDataFeedNames[_feedIndex]);

            // Past the end of the current feed: go to the first item of the next feed, or back to
            // the first feed after the last one.
            if (_itemIndex >= itemsList.Count)
            {
                _itemIndex = 0;
                if (++_feedIndex >= _templateItem.RSSLiveDataFeedNames.Count)
                {
                    _feedIndex = 0;
                }

                // load up the new list
                itemsList = _playbackZone.PlaybackSign.GetLiveDataFeedItemList(_templateItem.RSSLiveDataFeedNames[_feedIndex]);
            }
            // a feed that couldn't be fetched or isn't loaded has no items: the next tick goes on to the next feed
            if (itemsList.Count == 0)
            {
                return;
            }

            // NextTextValue also moves the index on for the next tick.
            _textItemVisual.UpdateText(NextTextValue(itemsList));
        }

        /// <summary>
        /// The timer stops before the base detaches the text, so no tick updates a removed visual.
        /// </summary>
        public override void ExitMediaState()
        {
            _timeoutTimer.Stop();
            base.ExitMediaState();
        }
    }

    /// <summary>
    /// Shows one MRSS item at a time as an image, a description and a title, each optional and kept
    /// in step. It moves through the items of one or more feeds, using each item's own duration.
    /// </summary>
    public class PlaybackMRSSFeedTemplateItem : PlaybackTemplateItem
    {
        private MRSSTextTemplateItem _textTitleTemplateItem;
        private MRSSTextTemplateItem _textDescriptionTemplateItem;
        private MRSSMediaTemplateItem _imageTemplateItem;
        /// <summary>
        /// The feeds to cycle through, in order; with none, LaunchPlayback shows nothing.
        /// </summary>
        private List<string> _mrssLiveDataFeedNames;

        /// <summary>
        /// Together with _itemIndex, this points at the item the next tick will show.
        /// </summary>
        private int _feedIndex;
        private int _itemIndex;
        private TextItemVisual _textTitleItemVisual;
        private TextItemVisual _textDescriptionItemVisual;
        private Image _image;
        private DispatcherTimer _timeoutTimer;

        public PlaybackMRSSFeedTemplateItem(MRSSTextTemplateItem titleTemplateItem, MRSSTextTemplateItem descriptionTemplateItem,
                                            MRSSMediaTemplateItem imageTemplateItem, List<string> dataFeedNameList, PlaybackZone playbackZone) : base(playbackZone)
        {
            _textTitleTemplateItem = titleTemplateItem;
            _textDescriptionTemplateItem = descriptionTemplateItem;
            _imageTemplateItem = imageTemplateItem;
            _mrssLiveDataFeedNames = dataFeedNameList;

            // The image box is the template size divided by the zone scale; a 400 by 300 box at
            // scale 2 becomes 200 by 150.
            if (_imageTemplateItem != null)
            {
                double scaleFactor = _playbackZone.ScaleFactor;
                _image = new Image();
                _image.Width = (double)_imageTemplateItem.Width / scaleFactor;
                _image.Height = (double)_imageTemplateItem.Height / scaleFactor;
                _image.MaxWidth = (double)_imageTemplateItem.Width / scaleFactor;
                _image.MaxHeight = (double)_imageTemplateItem.Height / scaleFactor;
                _image.Stretch = Stretch.Fill;
                _image.StretchDirection = StretchDirection.Both;
            }

            // Each text visual exists only when its template item was given, and every later step
            // checks it for null.
            if (_textDescriptionTemplateItem != null)
            {
                _textDescriptionItemVisual = new TextItemVisual();
            }

            if (_textTitleTemplateItem != null)
            {
                _textTitleItemVisual = new TextItemVisual();
            }

            // start with the first item
            _feedIndex = 0;
            _itemIndex = 0;

            // The interval is set per item from ContentDuration in LaunchPlayback and on each
            // tick.
            _timeoutTimer = new DispatcherTimer();
            _timeoutTimer.Tick += new EventHandler(_feedItemTimerTimeout);
        }

        /// <summary>
        /// Nothing is added and no timer starts when there are no feed names or the first feed is
        /// empty.
        /// </summary>
        public override void LaunchPlayback()
        {
            if (_mrssLiveDataFeedNames == null || _mrssLiveDataFeedNames.Count == 0)
            {
                return;
            }

            // Each launch starts at the first item of the first feed, which must have items.
            _feedIndex = 0;
            _itemIndex = 0;

            List<LiveDataFeedItem> itemList = _playbackZone.PlaybackSign.GetLiveDataFeedItemList(_mrssLiveDataFeedNames[_feedIndex]);

            if (itemList == null || itemList.Count == 0)
            {
                return;
            }

            // The position is scaled like the size, so the box keeps its place relative to the
            // zone.
            if (_image != null)
            {
                _playbackZone.ZoneCanvas.Children.Add(_image);
                Canvas.SetLeft(_image, (double)_imageTemplateItem.X / _playbackZone.ScaleFactor);
                Canvas.SetTop(_image, (double)_imageTemplateItem.Y / _playbackZone.ScaleFactor);
                BitmapImage image = PlaybackMRSSDataFeedPlaylistItem.GetImage(itemList[_itemIndex]);
                // The bitmap goes in unprocessed and Stretch.Fill stretches it to the box. A null
                // from GetImage leaves the box empty.
                _image.Source = image;
            }

            if (_textDescriptionItemVisual != null)
            {
                _textDescriptionItemVisual.Add(_playbackZone.ZoneCanvas);

                _textDescriptionItemVisual.UpdateTextProperties(itemList[_itemIndex].Description, Convert.ToInt16(_textDescriptionTemplateItem.TextWidget.NumberOfLines),
                              _textDescriptionTemplateItem.X, _textDescriptionTemplateItem.Y, _textDescriptionTemplateItem.Width, _textDescriptionTemplateItem.Height,
                              _playbackZone.ScaleFactor, _textDescriptionTemplateItem.Widget.Font, _textDescriptionTemplateItem.Widget.FontSize, _textDescriptionTemplateItem.TextWidget.Alignment, _textDescriptionTemplateItem.TextWidget.Rotation,
                              _textDescriptionTemplateItem.Widget.ForegroundTextColor, _textDescriptionTemplateItem.BackgroundColorSpecified, _textDescriptionTemplateItem.Widget.BackgroundTextColor);
            }

            if (_textTitleItemVisual != null)
            {
                _textTitleItemVisual.Add(_playbackZone.ZoneCanvas);

                _textTitleItemVisual.UpdateTextProperties(itemList[_itemIndex].Title, Convert.ToInt16(_textTitleTemplateItem.TextWidget.NumberOfLines), _textTitleTemplateItem.X, _textTitleTemplateItem.Y, _textTitleTemplateItem.Width, _textTitleTemplateItem.Height,
                                                          _playbackZone.ScaleFactor, _textTitleTemplateItem.Widget.Font, _textTitleTemplateItem.Widget.FontSize, _textTitleTemplateItem.TextWidget.Alignment, _textTitleTemplateItem.TextWidget.Rotation,
                                                          _textTitleTemplateItem.Widget.ForegroundTextColor, _textTitleTemplateItem.BackgroundColorSpecified, _textTitleTemplateItem.Widget.BackgroundTextColor);
            }

            // The shown item's own duration sets how long it stays before the first tick.
            _timeoutTimer.Interval = TimeSpan.FromSeconds(itemList[_itemIndex].ContentDuration);
            _timeoutTimer.Start();

            // The pointer moves on only after the first item is drawn, so the first tick shows the
            // second item.
            NextItem();
        }

        /// <summary>
        /// Advances to the next item and, at the end of the current feed, to the first item of the
        /// next feed, wrapping to the first feed.
        /// </summary>
        private void NextItem()
        {
            _itemIndex++;

            // The list is fetched again here, so its current length decides when the feed ends.
            List<LiveDataFeedItem> itemList = _playbackZone.PlaybackSign.GetLiveDataFeedItemList(_mrssLiveDataFeedNames[_feedIndex]);

            if (_itemIndex >= itemList.Count)
            {
                _itemIndex = 0;
                if (++_feedIndex >= _mrssLiveDataFeedNames.Count)
                {
                    _feedIndex = 0;
                }
            }
        }

        /// <summary>
        /// Shows the pointed-at item in every part, then advances. With feed A of 2 items and an
        /// empty feed B, the ticks show A1, then skip B once, then show A0.
        /// </summary>
        private void _feedItemTimerTimeout(object sender, EventArgs e)
        {
            Trace.WriteLine("_feedItemTimerTimeout - MRSS");

            List<LiveDataFeedItem> titleItemList = _playbackZone.PlaybackSign.GetLiveDataFeedItemList(_mrssLiveDataFeedNames[_feedIndex]);
            // a feed that couldn't be fetched has no items: on to the next feed
            if (_itemIndex >= titleItemList.Count)
            {
                // A skipped tick keeps the previous interval and leaves the last item on screen.
                NextItem();
                return;
            }

            if (_image != null)
            {
                BitmapImage image = PlaybackMRSSDataFeedPlaylistItem.GetImage(titleItemList[_itemIndex]);
                _image.Source = image;
            }

            if (_textDescriptionItemVisual != null)
            {
                _textDescriptionItemVisual.UpdateText(titleItemList[_itemIndex].Description);
            }

            if (_textTitleItemVisual != null)
            {
                _textTitleItemVisual.UpdateText(titleItemList[_itemIndex].Title);
            }

            // The new interval sets how long this item stays before the next tick.
            _timeoutTimer.Interval = TimeSpan.FromSeconds(titleItemList[_itemIndex].ContentDuration);

            NextItem();
        }

        /// <summary>
        /// Removes only the parts that were created, after stopping the timer so no tick touches
        /// them.
        /// </summary>
        public override void ExitMediaState()
        {
            _timeoutTimer.Stop();

            if (_image != null)
            {
                _playbackZone.ZoneCanvas.Children.Remove(_image);
            }

            if (_textDescriptionItemVisual != null)
            {
                _textDescriptionItemVisual.Remove(_playbackZone.ZoneCanvas);
            }

            if (_textTitleItemVisual != null)
            {
                _textTitleItemVisual.Remove(_playbackZone.ZoneCanvas);
            }
        }
    }

    /// <summary>
    /// Shows one still image from a file path at the template's scaled position and size.
    /// </summary>
    public class PlaybackImageTemplateItem : PlaybackTemplateItem
    {
        private ImageTemplateItem _templateItem;
        private Image _image;

        public PlaybackImageTemplateItem(ImageTemplateItem templateItem, PlaybackZone playbackZone) : base(playbackZone)
        {
            _templateItem = templateItem;

            double scaleFactor = _playbackZone.ScaleFactor;

            _image = new Image();
            // Size and position are both divided by the zone scale, as for the MRSS image.
            _image.Width = (double)_templateItem.Width / scaleFactor;
            _image.Height = (double)_templateItem.Height / scaleFactor;
            _image.MaxWidth = (double)_templateItem.Width / scaleFactor;
            _image.MaxHeight = (double)_templateItem.Height / scaleFactor;
            _image.Stretch = Stretch.Fill;
            _image.StretchDirection = StretchDirection.Both;
        }

        public override void LaunchPlayback()
        {
            _playbackZone.ZoneCanvas.Children.Add(_image);
            Canvas.SetLeft(_image, (double)_templateItem.X / _playbackZone.ScaleFactor);
            Canvas.SetTop(_image, (double)_templateItem.Y / _playbackZone.ScaleFactor);
            // The path must be absolute, because the Uri is built with UriKind.Absolute. The file
            // is loaded again on every launch.
            BitmapImage image = new BitmapImage(new Uri(_templateItem.FilePath, UriKind.Absolute));
            _image.Source = image;
        }

        /// <summary>
        /// Only removes the element; the next launch adds it back and reloads the file.
        /// </summary>
        public override void ExitMediaState()
        {
            _playbackZone.ZoneCanvas.Children.Remove(_image);
        }
    }

    /// <summary>
    /// Stands in for indexed live text in preview with a fixed placeholder.
    /// </summary>
    public class PlaybackIndexedLiveTextDataEntryTemplateItem : PlaybackTextTemplateItem
    {
        private IndexedLiveTextDataEntryTemplateItem _templateItem;

        public PlaybackIndexedLiveTextDataEntryTemplateItem(IndexedLiveTextDataEntryTemplateItem templateItem, PlaybackZone playbackZone) : base(playbackZone)
        {
            _templateItem = templateItem;
        }

        public override void LaunchPlayback()
        {
            base.LaunchPlayback();
            // The placeholder text is shown using the widget's real font, colors and layout.
            _textItemVisual.UpdateTextProperties("Index LT", 1, _templateItem.X, _templateItem.Y, _templateItem.Width, _templateItem.Height,
                _playbackZone.ScaleFactor, _templateItem.Widget.Font, _templateItem.Widget.FontSize, _templateItem.TextWidget.Alignment, _templateItem.TextWidget.Rotation,
                _templateItem.Widget.ForegroundTextColor, _templateItem.BackgroundColorSpecified, _templateItem.Widget.BackgroundTextColor);
        }
    }
}
