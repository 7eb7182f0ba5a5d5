/*
 * A WPF control that shows a snapshot image with its EXIF details, and lets the user rotate it in
 * quarter turns. The host must call SetDelegates before any OK, refresh, double-click or rotate
 * event fires, because the click handlers invoke the stored callbacks without checking them. The
 * rotation state lives in _rotationAngle. ExecuteRotate changes it, reapplies it to the main image
 * through ScaleRotateImage, and passes the matching scale factor to the host so thumbnails can
 * follow.
 */
using System;
using System.Windows.Controls;
using System.Windows;
using System.IO;
using System.Drawing;
using System.Windows.Media;
using BrightAuthor.Utilities;
using System.Diagnostics;
using System.Windows.Input;

namespace BrightAuthor
{
    public partial class RemoteSnapshots : UserControl
    {
        public delegate void OKButtonEventHandler();

        private OKButtonEventHandler _okButtonEventHandler;

        public delegate void ListBoxItemDoubleClickEventHandler();

        private ListBoxItemDoubleClickEventHandler _listBoxItemDoubleClickEventHandler;

        public delegate void RefreshEventHandler();

        private RefreshEventHandler _refreshEventHandler;

        public delegate void ExecuteRotateThumbnailsHandler(double scaleFactor);

        private ExecuteRotateThumbnailsHandler _executeRotateThumbnailsHandler;

        /// <summary>
        /// Degrees, changed in steps of ±90 and wrapped back to 0 at ±360. If it starts at a
        /// multiple of 90, it stays between -270 and 270.
        /// </summary>
        private int _rotationAngle;

        public  int RotationAngle
        {
            get { return _rotationAngle; }
            set { _rotationAngle = value; }
        }

        public RemoteSnapshots()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Replaces all four callbacks at once. Each handler below calls its delegate directly, so
        /// none may be left unset when its event can occur.
        /// </summary>
        public void SetDelegates(OKButtonEventHandler okButtonEventHandler, ListBoxItemDoubleClickEventHandler listBoxItemDoubleClickEventHandler, RefreshEventHandler refreshEventHandler, ExecuteRotateThumbnailsHandler executeRotateThumbnailsHandler) 
        {
            _okButtonEventHandler = okButtonEventHandler;
            _listBoxItemDoubleClickEventHandler = listBoxItemDoubleClickEventHandler;
            _refreshEventHandler = refreshEventHandler;
            _executeRotateThumbnailsHandler = executeRotateThumbnailsHandler;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            _okButtonEventHandler();
        }

        public void ListBoxItem_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            _listBoxItemDoubleClickEventHandler();
        }

        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            _refreshEventHandler();
        }

        /// <summary>
        /// Fills the model, software, date and serial text boxes from the image's property items. A
        /// box whose tag is absent keeps its previous text.
        /// </summary>
        public void SetExifValues(byte[] imageData, string formattedDateTime)
        {
            var stream = new MemoryStream(imageData);

            System.Drawing.Image image = System.Drawing.Image.FromStream(stream);

            var propertyItems = image.PropertyItems;

            // An empty or null formattedDateTime means the date comes from the image's own tag
            // 306. Otherwise the supplied string wins, and it is written after the loop.
            bool useClientTime = false;

            if (string.IsNullOrEmpty(formattedDateTime))
            {
                useClientTime = true;
            }

            var asciiEncoding = new System.Text.ASCIIEncoding();

            for (int i = 0; i < propertyItems.Length; i++)
            {
                string str = asciiEncoding.GetString(propertyItems[i].Value);

                // EXIF ASCII values are null-terminated, so the trailing NULs are stripped before
                // display.
                str = str.Trim('\0');

                var str2 = System.Text.Encoding.Default.GetString(propertyItems[i].Value);

                // Model
                if (propertyItems[i].Id == 272)
                    tbModel.Text = str;

                // Software
                if (propertyItems[i].Id == 305)
                    tbSoftware.Text = str;

                // ModifyDate
                if (propertyItems[i].Id == 306)
                {
                    if (useClientTime)
                    {
                        tbModifyDate.Text = str;
                    }
                }

                // SerialNumber
                if (propertyItems[i].Id == 315)
                {
                    tbSerialNumber.Text = str;
                }
            }

            if (!useClientTime)
            {
                tbModifyDate.Text = formattedDateTime;
            }
        }

        /// <summary>
        /// Scales uniformly and rotates about the image centre, using the current _rotationAngle,
        /// so the control stays centred in its slot.
        /// </summary>
        public void ScaleRotateImage(System.Windows.Controls.Image image)
        {
            double scaleFactor = GetScaleFactor(image.Source, _rotationAngle);

            image.RenderTransformOrigin = new System.Windows.Point(0.5, 0.5);

            var scale = new ScaleTransform();

            scale.ScaleX = scaleFactor;
            scale.ScaleY = scaleFactor;

            var rotation = new RotateTransform();

            rotation.Angle = _rotationAngle;

            var transformGroup = new TransformGroup();

            transformGroup.Children.Add(scale);
            transformGroup.Children.Add(rotation);

            image.RenderTransform = transformGroup;
        }

        private void ExecuteRotate(int angleIncrement)
        {
            _rotationAngle = _rotationAngle + angleIncrement;

            // Examples: 270 + 90 = 360 resets to 0, and -270 - 90 = -360 resets to 0, so repeated
            // clicks never let the angle grow past one turn.
            if (Math.Abs(_rotationAngle) == 360)
            {
                _rotationAngle = 0;
            }

            double scaleFactor = GetScaleFactor(imgRemoteSnapshot.Source, _rotationAngle);

            ScaleRotateImage(imgRemoteSnapshot);

            // Thumbnails receive the same factor that ScaleRotateImage applied to the main image,
            // which keeps them in step with it.
            _executeRotateThumbnailsHandler(scaleFactor);
        }

        private void btnRotatePlus_Click(object sender, RoutedEventArgs e)
        {
            // clockwise
            ExecuteRotate(90);
        }

        private void btnRotateMinus_Click(object sender, RoutedEventArgs e)
        {
            // counterclockwise
            ExecuteRotate(-90);
        }

        /// <summary>
        /// Returns height/width only for quarter and three-quarter turns, so the rotated image fits
        /// the original box. For example, a 1920×1080 source at 90 degrees gives 1080/1920 =
        /// 0.5625. At 0 or 180 degrees, or with no source, it returns 1.
        /// </summary>
        public double GetScaleFactor(System.Windows.Media.ImageSource imageSource, double rotationAngle)
        {
            // aspect ratio of video to be shown in the remotesnapshots window
            double aspectRatio = 1; // square by default

            if (imageSource != null)
            {
                if (Math.Abs(rotationAngle) == 90 || Math.Abs(rotationAngle) == 270)
                {
                    aspectRatio = imageSource.Height/imageSource.Width;
                }
            }

            return aspectRatio;
        }

        private void btnRotatePlus_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                // TryFindResource returns null for a missing key, so the Source access then
                // throws, and the catch traces the failure instead of crashing the hover.
                var image = (System.Windows.Controls.Image)Application.Current.TryFindResource("btn_rotate_over");
                this.imgRotate.Source = image.Source;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in btnRotatePlus_MouseEnter");
                App.myTraceListener.Assert(false, ex.ToString());
            }
        }


        private void btnRotatePlus_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                // Restores the normal icon when the pointer leaves, undoing the hover image set on
                // entry.
                var image = (System.Windows.Controls.Image)Application.Current.TryFindResource("btn_rotate_normal");
                this.imgRotate.Source = image.Source;
            }
            catch (Exception ex)
            {
                Trace.WriteLine("Exception in btnRotatePlus_MouseLeave");
                App.myTraceListener.Assert(false, ex.ToString());
            }
        }
    }
}
