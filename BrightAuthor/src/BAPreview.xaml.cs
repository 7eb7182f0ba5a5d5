/*
 * Shows a sign's playback in a window, either half size or full screen, and runs it until the
 * window closes. On load the window sizes a canvas from the sign's video resolution and places
 * itself. It then builds a PlaybackSign on that canvas, runs its optional prepare step under a
 * cancellable progress dialog, and starts it. Mouse clicks and typed text go to the playback,
 * Escape closes the window, and unloading stops playback and returns keyboard focus to the owner.
 */
using BrightAuthor.Preview;
using System;
using System.Globalization;
using System.Linq;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;

namespace BrightAuthor
{
  public partial class BAPreview : Window
  {
    private Sign _sign;
    private PlaybackSign _playbackSign;
    private Window _owner;

    public BAPreview(Sign sign, Window owner)
    {
      _sign = sign;
      _playbackSign = null;
      _owner = owner;
      InitializeComponent();
    }

    private void Window_Loaded(object sender, RoutedEventArgs e)
    {
      Left = 0;
      Top = 0;

      // Half mode doubles the divisor, so a 1920x1080 sign at a device ratio of 1.0 gives a
      // 960x540 canvas. Full mode at ratio 1.25 gives 1536x864 units, which fill 1920x1080 device
      // pixels.
      var half = UserPreferences.PreviewMode == "Half";
      var dpi = PresentationSource
        .FromVisual(Application.Current.MainWindow)
        .CompositionTarget.TransformToDevice.M11;
      var scale = half ? 2.0 * dpi : dpi;

      var w = _sign.VideoWidth / scale;
      var h = _sign.VideoHeight / scale;

      previewCanvas.Width = w;
      previewCanvas.Height = h;
      previewCanvas.MaxWidth = w;
      previewCanvas.MaxHeight = h;

      var color = Colors.Black;
      // The colour string is read as hex pairs at characters 2-3, 4-5 and 6-7 for red, green and
      // blue. The first two characters are skipped and alpha is always opaque.
      if (!string.IsNullOrEmpty(_sign.BackgroundScreenColor))
      {
        var r = byte.Parse(_sign.BackgroundScreenColor.Substring(2, 2), NumberStyles.AllowHexSpecifier);
        var g = byte.Parse(_sign.BackgroundScreenColor.Substring(4, 2), NumberStyles.AllowHexSpecifier);
        var b = byte.Parse(_sign.BackgroundScreenColor.Substring(6, 2), NumberStyles.AllowHexSpecifier);
        color = Color.FromArgb(255, r, g, b);
      }
      previewCanvas.Background = new SolidColorBrush(color);

      previewCanvas.Focusable = true;
      previewGrid.Focusable = true;
      // The grid holds focus so its KeyDown and TextInput handlers receive Escape and typed text.
      previewGrid.Focus();
      
      var source = PresentationSource.FromVisual(this) as System.Windows.Interop.HwndSource;
      source.CompositionTarget.RenderMode = System.Windows.Interop.RenderMode.SoftwareOnly;

      if (!half)
      {
        WindowStyle = WindowStyle.None;
        Topmost = true;

        var screen = (UserPreferences.PreviewMode == "Mon2")
          ? System.Windows.Forms.Screen.AllScreens.Where(s => !s.Primary).FirstOrDefault()
          : System.Windows.Forms.Screen.PrimaryScreen;
        if (screen == null)
          screen = System.Windows.Forms.Screen.PrimaryScreen;

        // Screen bounds are in device pixels, so they are divided by the same scale to size the
        // grid in WPF units.
        var r = screen.Bounds;
        Left = r.Left;
        Top = r.Top;

        previewGrid.Width = r.Width / scale;
        previewGrid.Height = r.Height / scale;
        WindowState = WindowState.Maximized;
      }

      _playbackSign = new PlaybackSign(_sign, previewCanvas, scale);
      if (_playbackSign.PrepareNeeded)
      {
        // If the user cancels preparation, the window closes before Start is reached.
        if (ProgressDlg.Execute(_owner, null, null, (bw, we) =>
			    {
				    _playbackSign.Prepare(bw, we);
          }, ProgressDlgSettings.WithSubLabelAndCancel).Cancelled)
        {
          Close();
          return;
        }
      }
      _playbackSign.Start();
    }

    private void Window_Unloaded(object sender, RoutedEventArgs e)
    {
      if (_playbackSign != null)
      {
        _playbackSign.Stop();
        // Clearing the field makes the mouse and text handlers ignore input after playback stops.
        _playbackSign = null;
      }
      if (_owner != null)
      {
        Keyboard.Focus(_owner);
      }
    }

    private void previewCanvas_PreviewMouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
      if (_playbackSign != null)
      {
        _playbackSign.HandleMouseEvent(sender, e);
      }
    }

    private void previewGrid_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Escape)
        Close();
    }

    private void previewGrid_TextInput(object sender, TextCompositionEventArgs e)
    {
      if (_playbackSign != null)
        _playbackSign.HandleKeyboardInput(e.Text);
    }
  }
}
