/*
 * Shows a video zone in the preview through a WPF MediaElement whose size is the zone's size
 * divided by the scale factor. Playback is manual, so the element waits for an explicit Play call.
 * End and failure events go to the active playback media state if there is one, while load and
 * open events are only traced.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Diagnostics;
 

namespace BrightAuthor.Preview
{
	public class VideoPlaybackZone : PlaybackZone
	{
		MediaElement _mediaElement;
		public MediaElement MediaElement
		{
			get { return _mediaElement; }
		}

		public VideoPlaybackZone(Zone zone, Canvas parentCanvas, PlaybackSign sign, double scaleFactor)
            : base(zone, parentCanvas, sign, scaleFactor)
		{
			//
			// Create the media element
			//
			_mediaElement = new MediaElement();
			// A 1920 by 1080 zone at factor 2 gives 960 by 540, and the Max values keep the
			// element from growing past that.
			_mediaElement.Width = zone.Width / _scaleFactor;
			_mediaElement.Height = zone.Height / _scaleFactor;
			_mediaElement.MaxWidth = zone.Width / _scaleFactor;
			_mediaElement.MaxHeight = zone.Height / _scaleFactor;
			_mediaElement.LoadedBehavior = System.Windows.Controls.MediaState.Manual;
			_mediaElement.MediaOpened += _mediaElement_MediaOpened;
			_mediaElement.Loaded += _mediaElement_Loaded;
			_mediaElement.MediaEnded += _mediaElement_MediaEnded;
			_mediaElement.MediaFailed += _mediaElement_MediaFailed;

			// The cast throws InvalidCastException for any other zone type. The default label
			// shares the Normal case, so unknown view modes get Uniform; Fill distorts to fill the
			// box, and UniformToFill crops.
			switch (((VideoZone)zone).ViewMode)
			{
				case (int)VideoZoneViewMode.Stretch: _mediaElement.Stretch = Stretch.Fill; break;
				default:
				case (int)VideoZoneViewMode.Normal: _mediaElement.Stretch = Stretch.Uniform; break;
				case (int)VideoZoneViewMode.Clipped: _mediaElement.Stretch = Stretch.UniformToFill; break;
			}

			_mediaElement.StretchDirection = StretchDirection.Both;
		}

		void _mediaElement_Loaded(object sender, RoutedEventArgs e)
		{
			Trace.WriteLine("_mediaElement_Loaded");
		}

		void _mediaElement_MediaOpened(object sender, RoutedEventArgs e)
		{
			Trace.WriteLine("_mediaElement_MediaOpened");
		}

		void _mediaElement_MediaFailed(object sender, ExceptionRoutedEventArgs e)
		{
			Trace.WriteLine("_mediaElement_MediaFailed");
			// With no active state the failure is only traced.
			if (_activePlaybackMediaState != null)
			{
				_activePlaybackMediaState.HandleMediaFailedEvent();
			}
		}

		void _mediaElement_MediaEnded(object sender, RoutedEventArgs e)
		{
			Trace.WriteLine("_mediaElement_MediaEnded");
			if (_activePlaybackMediaState != null)
			{
				_activePlaybackMediaState.HandleMediaEndEvent();
			}
		}
	}
}
