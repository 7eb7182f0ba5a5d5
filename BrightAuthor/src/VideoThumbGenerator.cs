/*
 * Makes a thumbnail for a video file without a visible window. The constructor registers the
 * instance in a static list and opens a muted MediaPlayer, which makes the next step event-driven.
 * On MediaOpened it picks a seek point, pauses, seeks and starts a 500 ms background timer. The
 * timer tick renders the current frame into a frozen bitmap. Finish closes the player, drops the
 * instance from the list and hands the path and the image, or null, to the callback.
 */
using System;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Threading;

namespace BrightAuthor
{
    /// <summary>
    /// Grabs one frame of a video with a WPF MediaPlayer and reports it through the callback on
    /// the creating thread's dispatcher (null when no frame could be had). The frame is taken at
    /// three seconds, or at one second (or the start) for shorter clips, as ThumbMgr does.
    /// </summary>
    internal class VideoThumbGenerator
    {
        /// <summary>
        /// Thumbnail width in pixels when scaling is requested; the height follows the video's
        /// aspect ratio.
        /// </summary>
        private const int ThumbWidth = 100;

        // keeps running generators (and their players) from being collected before they report
        private static System.Collections.Generic.List<VideoThumbGenerator> _running =
                        new System.Collections.Generic.List<VideoThumbGenerator>();

        private MediaPlayer _player = null;
        private DispatcherTimer _timer = null;
        private string _path = "";
        private bool _scaleToThumb = false;
        private Action<string, ImageSource> _callback = null;

        public VideoThumbGenerator(string path, bool scaleToThumb, Action<string, ImageSource> callback)
        {
            _path = path;
            _scaleToThumb = scaleToThumb;
            _callback = callback;

            // Held in the static list until Finish, since nothing else may keep a reference while
            // the events are pending.
            _running.Add(this);
            _player = new MediaPlayer();
            // Scrubbing lets a paused player show the frame at a new position, which the timer
            // tick draws.
            _player.ScrubbingEnabled = true;
            _player.IsMuted = true;
            _player.MediaOpened += new EventHandler(player_MediaOpened);
            _player.MediaFailed += new EventHandler<ExceptionEventArgs>(player_MediaFailed);
            // Opening is asynchronous; control resumes in player_MediaOpened or
            // player_MediaFailed.
            _player.Open(new Uri(path, UriKind.Absolute));
        }

        private void player_MediaOpened(object sender, EventArgs e)
        {
            // For a 2 s clip the seek goes to 1 s, for a 0.8 s clip to the start; an unknown
            // duration keeps 3 s.
            TimeSpan position = TimeSpan.FromSeconds(3);
            if (_player.NaturalDuration.HasTimeSpan && _player.NaturalDuration.TimeSpan <= position)
            {
                position = TimeSpan.FromSeconds(1);
                if (_player.NaturalDuration.TimeSpan <= position)
                    position = TimeSpan.Zero;
            }
            _player.Pause();
            _player.Position = position;

            // the seek is rendered asynchronously; give it time before drawing the frame
            _timer = new DispatcherTimer(DispatcherPriority.Background);
            _timer.Interval = TimeSpan.FromMilliseconds(500);
            _timer.Tick += new EventHandler(timer_Tick);
            _timer.Start();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            // Stopped first so the frame is taken just once.
            _timer.Stop();

            ImageSource thumb = null;
            try
            {
                int width = _player.NaturalVideoWidth;
                int height = _player.NaturalVideoHeight;
                // A source with no video size, such as audio only, gives a null thumbnail.
                if (width > 0 && height > 0)
                {
                    if (_scaleToThumb)
                    {
                        // For 1920×1080 the thumb is 100×56 (108000 / 1920 in whole numbers);
                        // Math.Max keeps a very wide video at least 1 pixel high.
                        height = Math.Max(1, height * ThumbWidth / width);
                        width = ThumbWidth;
                    }
                    DrawingVisual visual = new DrawingVisual();
                    using (DrawingContext dc = visual.RenderOpen())
                    {
                        dc.DrawVideo(_player, new Rect(0, 0, width, height));
                    }
                    // 96 DPI makes bitmap pixels match the drawing units of the rectangle.
                    RenderTargetBitmap bitmap = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
                    bitmap.Render(visual);
                    // Freezing makes the bitmap read-only so other threads can use it.
                    bitmap.Freeze();
                    thumb = bitmap;
                }
            }
            catch (Exception e1)
            {
                Trace.WriteLine("Exception in VideoThumbGenerator generating thumb for " + _path);
                Trace.WriteLine(e1.ToString());
            }

            Finish(thumb);
        }

        private void player_MediaFailed(object sender, ExceptionEventArgs e)
        {
            Trace.WriteLine("VideoThumbGenerator: unable to open " + _path + ": " + e.ErrorException.Message);
            Finish(null);
        }

        private void Finish(ImageSource thumb)
        {
            // The player is released before the callback, whatever the outcome.
            _player.Close();
            _running.Remove(this);
            if (_callback != null)
                _callback(_path, thumb);
        }
    }
}
