/*
 * Connects the video-wall controls to VideoWallEditor's handlers and runs the wall commands. New,
 * Open and Edit Properties each first call ShowVideoWallEditor, which attaches the handlers the
 * first time only, guarded by _videoWallEditorInitialized, and brings the editor's tab forward.
 * ShowVideoWall then switches the active item and the media folder, but only when a wall
 * presentation is open. Property editing works on a copy of the presentation and writes changes
 * back only on OK. UpdateVideoWallScreensThumb redraws the screen outlines from wall pixel
 * coordinates scaled to canvas size.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace BrightAuthor
{
    /// <summary>
    /// The BrightWall commands through VideoWallEditor, and the thumbnail of the wall's screens.
    /// </summary>
    public partial class Window1
    {
        /// <summary>
        /// Handlers attached with += stack up, so attaching them a second time would make every
        /// event run twice. This flag keeps the wiring to once per window.
        /// </summary>
        private bool _videoWallEditorInitialized;

        private string VideoWallDirectory
        {
            // The directory is looked up again on every read, not cached.
            get { return BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.VideoWalls); }
        }

        /// <summary>
        /// The editor is set up on first use and its tab brought forward.
        /// </summary>
        private void ShowVideoWallEditor()
        {
            if (!_videoWallEditorInitialized)
            {
                VideoWallEditor.Initialize();
                VideoWallScreensThumbs.MouseLeftButtonDown += VideoWallEditor.VideoWallScreensThumbs_MouseLeftButtonDown;
                cbVideoWallScreenSelection.SelectionChanged += VideoWallEditor.cbVideoWallScreenSelection_SelectionChanged;
                lbVideoWallItems.Drop += VideoWallEditor.VideoWallItems_Drop;
                lbVideoWallItems.DragOver += VideoWallEditor.VideoWallItems_DragOver;
                lbVideoWallItems.DragLeave += VideoWallEditor.VideoWallItems_DragLeave;
                lbVideoWallItems.PreviewKeyDown += VideoWallEditor.VideoWallItems_PreviewKeyDown;
                lbVideoWallItems.PreviewMouseDown += VideoWallEditor.VideoWallItems_PreviewMouseDown;
                lbVideoWallItems.MouseMove += VideoWallEditor.VideoWallItems_MouseMove;
                foreach (ListBox lb in new ListBox[] { lbVideoWallFileListThumbs, lbVideoWallFileListDetails })
                {
                    lb.PreviewMouseDown += VideoWallEditor.lbFileList_PreviewMouseDown;
                    lb.MouseMove += VideoWallEditor.VideoWallItems_MouseMove;
                    // a double-clicked folder of the library is opened
                    lb.MouseDoubleClick += (s, e) =>
                    {
                        string directory = PlaylistCommon.lbFileListThumbs_MouseDoubleClick(s, e);
                        if (directory != string.Empty) VideoWallEditor.UpdateMediaDirectory(directory);
                    };
                }
                foreach (ListBox lb in new ListBox[] { lbOtherVideoWallThumbs, lbOtherVideoWall })
                {
                    // The other-walls lists use the window's own lb_PreviewMouseDown for
                    // mouse-down but the editor's handler for mouse move.
                    lb.PreviewMouseDown += lb_PreviewMouseDown;
                    lb.MouseMove += VideoWallEditor.lbOtherVideoWall_MouseMove;
                }
                _videoWallEditorInitialized = true;
            }
            // Selects the first main tab, then the TabItem that is the grandparent of
            // pnlCreateVideoWall. The cast throws if that panel is not nested exactly two levels
            // inside a TabItem.
            tabControlMain.SelectedIndex = 0;
            ((TabItem)((FrameworkElement)pnlCreateVideoWall.Parent).Parent).IsSelected = true;
        }

        /// <summary>
        /// With a wall open, the media library lists the video folder (split sets per screen).
        /// </summary>
        private void ShowVideoWall()
        {
            if (VideoWallEditor.VideoWallPresentation != null)
            {
                // Without an open presentation, the active item and the media folder are left as
                // they were.
                ActiveBAItem = BsDevice.VideoWall;
                VideoWallEditor.UpdateMediaDirectory(BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Video));
            }
        }

        partial void NewVideoWall()
        {
            ShowVideoWallEditor();
            // The new presentation is created against the video-wall directory before
            // ShowVideoWall switches the library to the video folder.
            VideoWallEditor.NewVideoWallPresentation(VideoWallDirectory);
            ShowVideoWall();
        }

        /// <summary>
        /// The BrightWall dialog with its open and recent-file rows (and create).
        /// </summary>
        partial void OpenVideoWall()
        {
            ShowVideoWallEditor();
            // The attributes dialog opens only when ProceedWithClose returns true. ShowVideoWall
            // runs in both cases, so a declined open still leaves any current wall shown.
            if (VideoWallEditor.ProceedWithClose(VideoWallDirectory)) VideoWallEditor.ExecuteVideoWallAttributes(VideoWallDirectory, true);
            ShowVideoWall();
        }

        /// <summary>
        /// Type, view mode, audio and the configuration of the open wall; the configuration tab
        /// may rebuild its screens.
        /// </summary>
        partial void EditVideoWallProperties()
        {
            VideoWallPresentation presentation = VideoWallEditor.VideoWallPresentation;
            if (presentation == null)
            {
                return;
            }

            // the configuration tab reshapes the screens as it goes, so it works on a copy, kept on OK
            VideoWallPresentation edited = presentation.Copy();
            VideoWallPresentationPropertiesDlg dlg = new VideoWallPresentationPropertiesDlg(true, edited) { Owner = this };
            // The dialog's fields are seeded from the original presentation; only the
            // configuration tab works on the copy.
            dlg.Type = presentation.Type;
            dlg.ShowLayoutScreens = presentation.ShowLayoutScreens;
            dlg.ViewMode = presentation.ViewMode;
            dlg.AnalogOutput = presentation.AnalogOutput;
            dlg.Analog2Output = presentation.Analog2Output;
            dlg.Analog3Output = presentation.Analog3Output;
            dlg.HDMIOutput = presentation.HDMIOutput;
            dlg.SPDIFOutput = presentation.SPDIFOutput;
            dlg.USBOutput = presentation.USBOutput;
            dlg.AudioMixMode = presentation.AudioMixMode;
            dlg.ConfigurationPath = presentation.VideoWallConfigurationFilePath;

            if (dlg.ShowDialog() == true)
            {
                // The values are copied back only on OK. Cancel leaves the presentation untouched
                // and discards the copy.
                presentation.Type = dlg.Type;
                presentation.ShowLayoutScreens = dlg.ShowLayoutScreens;
                presentation.ViewMode = dlg.ViewMode;
                presentation.AnalogOutput = dlg.AnalogOutput;
                presentation.Analog2Output = dlg.Analog2Output;
                presentation.Analog3Output = dlg.Analog3Output;
                presentation.HDMIOutput = dlg.HDMIOutput;
                presentation.SPDIFOutput = dlg.SPDIFOutput;
                presentation.USBOutput = dlg.USBOutput;
                presentation.AudioMixMode = dlg.AudioMixMode;
                // The accepted settings are also stored as defaults for walls created later.
                VideoWallEditor.SavePropertiesForFutureWalls(dlg);
                presentation.VideoWallConfiguration = edited.VideoWallConfiguration;
                // The presentation keeps its own Screens collection; it is cleared and refilled
                // with the copy's screens rather than replaced.
                presentation.Screens.Clear();
                foreach (VideoWallScreen screen in edited.Screens) presentation.Screens.Add(screen);
                // A changed configuration path rereads that file, overriding the configuration
                // taken from the copy. If the reader returns null, the copy's configuration stays
                // in place.
                if (presentation.VideoWallConfigurationFilePath != dlg.ConfigurationPath)
                {
                    presentation.VideoWallConfigurationFilePath = dlg.ConfigurationPath;
                    presentation.VideoWallConfiguration = VideoWallConfiguration.ReadVideoWallConfigurationFile(dlg.ConfigurationPath) ?? presentation.VideoWallConfiguration;
                }

                VideoWallEditor.UpdateWindowTitle();
                VideoWallEditor.UpdateFeaturesBasedOnModel();
                // The screens may now be different objects, so the selection is reset to the first
                // screen.
                VideoWallEditor.SelectFirstScreen();
            }
        }

        /// <summary>
        /// Draws each screen of the wall scaled into the canvas, the selected one filled.
        /// </summary>
        public void UpdateVideoWallScreensThumb(Canvas canvas, Rectangle frame, VideoWallPresentation presentation, VideoWallScreen selectedScreen)
        {
            canvas.Children.Clear();
            // Children draw in insertion order, so the frame, added first, sits beneath every
            // screen rectangle.
            canvas.Children.Add(frame);
            if (presentation == null)
            {
                return;
            }

            // This uses the canvas's set Width and Height, which are NaN unless assigned. Example:
            // a 192×54 canvas over a 3840×1080 wall gives scale 0.05, so a 1920×1080 screen at X
            // 1920 becomes a 96×54 box at left 96.
            double scaleX = canvas.Width / presentation.VideoWallConfiguration.VideoWidth;
            double scaleY = canvas.Height / presentation.VideoWallConfiguration.VideoHeight;

            foreach (VideoWallScreen screen in presentation.Screens)
            {
                Rectangle rectangle = new Rectangle
                {
                    Width = screen.Width * scaleX,
                    Height = screen.Height * scaleY,
                    Stroke = Brushes.Gray,
                    Fill = screen == selectedScreen ? Brushes.SteelBlue : Brushes.Transparent
                };
                Canvas.SetLeft(rectangle, screen.X * scaleX);
                Canvas.SetTop(rectangle, screen.Y * scaleY);
                canvas.Children.Add(rectangle);
            }
        }
    }
}
