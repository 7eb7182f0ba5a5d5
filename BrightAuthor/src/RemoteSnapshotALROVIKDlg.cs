/*
 * Shows a device's remote screenshots in a RemoteSnapshots control, as a thumbnail list sorted
 * newest first plus one full-size image fetched over HTTP. The constructor gives the control four
 * callbacks (OK, double-click, refresh, rotate), so the control drives this dialog. On load and
 * after a refresh, RedisplayData shows the first screenshot full size and rebuilds the thumbnails
 * from _screenShotList. Rotation pushes the control's angle and scale factor into every thumbnail,
 * and the bound views update through property-change notifications.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using BrightAuthor.CalveTor;

namespace BrightAuthor
{
    public partial class RemoteSnapshotALROVIKDlg : Window
    {
        /// <summary>
        /// Supplies the device ID used by refresh and the portrait flag used for the initial
        /// rotation.
        /// </summary>
        private BAUnitInfo _unitInfo;
        /// <summary>
        /// Replaced on each refresh; the thumbnails and the first full-size image come from its
        /// Items.
        /// </summary>
        private PagedDeviceScreenShotList _screenShotList;

        /// <summary>
        /// Label and URL of the screenshot to fetch next; they must be set before
        /// DisplayFullSizeScreenShot runs.
        /// </summary>
        private string _selectedScreenShotItemLabel = string.Empty;
        private string _selectedScreenShotUrl = string.Empty;

        private ObservableCollection<SnapshotThumbnail> _snapshotThumbnails = new ObservableCollection<SnapshotThumbnail>();

        public RemoteSnapshotALROVIKDlg(BAUnitInfo unitInfo, PagedDeviceScreenShotList screenShotList)
        {
            _unitInfo = unitInfo;
            _screenShotList = screenShotList;

            InitializeComponent();

            // Portrait devices start rotated by 90 degrees, all others by 0.
            remoteSnapshot.RotationAngle = unitInfo.RemoteSnapshotDisplayPortrait ? 90 : 0;

            remoteSnapshot.SetDelegates(new RemoteSnapshots.OKButtonEventHandler(OKButtonEventHandler),
                                        new RemoteSnapshots.ListBoxItemDoubleClickEventHandler(ListBoxItemDoubleClickEventHandler),
                                        new RemoteSnapshots.RefreshEventHandler(RefreshEventHandler),
                                        new RemoteSnapshots.ExecuteRotateThumbnailsHandler(ExecuteRotateThumbnails));

            remoteSnapshot.lbSnapshotThumbs.ItemsSource = _snapshotThumbnails;
            // The sort key is written as fixed-width digits from year down to second, so
            // descending string order is newest first.
            remoteSnapshot.lbSnapshotThumbs.Items.SortDescriptions.Add(new SortDescription("ISO8601DateTime", ListSortDirection.Descending));
        }

        public void OKButtonEventHandler()
        {
            DialogResult = true;
        }

        public void ListBoxItemDoubleClickEventHandler()
        {
            try
            {
                // A double-click with no selection does nothing, and any failure while loading is
                // only traced.
                if (remoteSnapshot.lbSnapshotThumbs.SelectedItem != null)
                {
                    SnapshotThumbnail snapshotThumbnail = (SnapshotThumbnail)remoteSnapshot.lbSnapshotThumbs.SelectedItem;
                    _selectedScreenShotUrl = snapshotThumbnail.DeviceScreenShot.FilePath;
                    _selectedScreenShotItemLabel = snapshotThumbnail.ItemLabel;
                    DisplayFullSizeScreenShot();
                }
            }
            catch (Exception exception)
            {
                Trace.WriteLine("Exception in ListBoxItemDoubleClickEventHandler");
                Trace.WriteLine(exception.ToString());
            }
        }

        public void RefreshEventHandler()
        {
            NetworkMgr.GetInstance();

            PleaseWaitDlg pleaseWaitDlg = new PleaseWaitDlg { Owner = Window1.GetInstance() };
            pleaseWaitDlg.Show();

            int deviceID = _unitInfo.DeviceID;
            // The call blocks while the wait dialog is shown; a null result returns early, leaving
            // the field null and the current thumbnails unchanged.
            _screenShotList = BSNAPIInterface.GetRemoteSnapshots(deviceID);

            pleaseWaitDlg.Close();

            if (_screenShotList == null)
            {
                return;
            }

            RedisplayData();
        }

        private void RedisplayData()
        {
            // Uses Items[0] in the order the list holds it, which need not match the first
            // thumbnail in the sorted view.
            if (_screenShotList.Items.Count > 0)
            {
                _selectedScreenShotItemLabel = _screenShotList.Items[0].LocalTimestamp.ToString();
                _selectedScreenShotUrl = _screenShotList.Items[0].FilePath;
                DisplayFullSizeScreenShot();
            }

            // Runs even for an empty list, which clears any thumbnails shown before.
            UpdateData();
        }

        private void UpdateData()
        {
            _snapshotThumbnails.Clear();

            // The scale factor comes from the currently shown full-size image, so RedisplayData
            // loads that image before calling this.
            double scaleFactor = remoteSnapshot.GetScaleFactor(remoteSnapshot.imgRemoteSnapshot.Source, remoteSnapshot.RotationAngle);

            foreach (DeviceScreenShot deviceScreenShot in _screenShotList.Items)
            {
                // Each label shows the local time, while the sort key uses the UTC time.
                SnapshotThumbnail snapshotThumbnail = new SnapshotThumbnail
                {
                    DeviceScreenShot = deviceScreenShot,
                    Thumbnail = deviceScreenShot.ThumbPath,
                    ItemLabel = deviceScreenShot.LocalTimestamp.ToString(),
                    ISO8601DateTime = deviceScreenShot.UTCTimestamp.ToString("yyyyMMddTHHmmss"),
                    RotateAngle = remoteSnapshot.RotationAngle,
                    ScaleFactor = scaleFactor
                };
                _snapshotThumbnails.Add(snapshotThumbnail);
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            RedisplayData();

            Left = Convert.ToDouble(Application.Current.FindResource("dialogInitialUpperLeftX"));
            Top = Convert.ToDouble(Application.Current.FindResource("dialogInitialUpperLeftY"));
        }

        private void DisplayFullSizeScreenShot()
        {
            PleaseWaitDlg pleaseWaitDlg = new PleaseWaitDlg { Owner = this };
            pleaseWaitDlg.Show();

            HTTPGet httpGet = new HTTPGet();
            // Ten seconds, in milliseconds.
            httpGet.Timeout = 10000;
            byte[] imageData = httpGet.RequestToMemory(_selectedScreenShotUrl);

            pleaseWaitDlg.Close();

            // Any status other than 200 is traced only, leaving the previous image in place with
            // no message to the user.
            if (httpGet.StatusCode != 200)
            {
                Trace.WriteLine("Error retrieving snapshot in ListBoxItem_MouseDoubleClick");
                Trace.WriteLine("http status code = " + httpGet.StatusCode.ToString());
                return;
            }

            ImageSource imageSource = null;
            if (imageData != null)
            {
                imageSource = LocalFenmeTecBackgroundWorker.ByteToImage(imageData, 960);
            }

            // Missing data and bytes that do not convert to an image both end in the same
            // information message.
            if (imageSource == null)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("RemoteSnapshotNotAvailable"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Information);
                return;
            }

            remoteSnapshot.imgRemoteSnapshot.Source = imageSource;
            remoteSnapshot.canvasFullSizeRemoteSnapshot.Width = remoteSnapshot.imgRemoteSnapshot.Source.Width;
            remoteSnapshot.canvasFullSizeRemoteSnapshot.Height = remoteSnapshot.imgRemoteSnapshot.Source.Height;
            // Adds 240 to the image width, so a 960-wide image gives the thumbnail scroll viewer a
            // width of 1200.
            remoteSnapshot.svThumbs.Width = remoteSnapshot.imgRemoteSnapshot.Source.Width + 240;
            remoteSnapshot.SetExifValues(imageData, _selectedScreenShotItemLabel);
            remoteSnapshot.ScaleRotateImage(remoteSnapshot.imgRemoteSnapshot);
        }

        /// <summary>
        /// Called by the control after a rotation; setting both properties makes every thumbnail
        /// re-render through its notifications.
        /// </summary>
        public void ExecuteRotateThumbnails(double scaleFactor)
        {
            foreach (SnapshotThumbnail snapshotThumbnail in _snapshotThumbnails)
            {
                snapshotThumbnail.ScaleFactor = scaleFactor;
                snapshotThumbnail.RotateAngle = remoteSnapshot.RotationAngle;
            }
        }

        /// <summary>
        /// Only RotateAngle and ScaleFactor raise change notifications, since they are the only
        /// properties changed after a thumbnail is created.
        /// </summary>
        private class SnapshotThumbnail : INotifyPropertyChanged
        {
            private double rotateAngle;
            /// <summary>
            /// Starts at 1 (no scaling) until UpdateData or a rotation sets it.
            /// </summary>
            private double scaleFactor = 1;

            public DeviceScreenShot DeviceScreenShot { get; set; }
            public string Thumbnail { get; set; }
            public string ItemLabel { get; set; }
            public string ISO8601DateTime { get; set; }

            public double RotateAngle
            {
                get { return rotateAngle; }
                set
                {
                    rotateAngle = value;
                    OnPropertyChanged("RotateAngle");
                }
            }

            public double ScaleFactor
            {
                get { return scaleFactor; }
                set
                {
                    scaleFactor = value;
                    OnPropertyChanged("ScaleFactor");
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;

            protected void OnPropertyChanged(string propName)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propName));
                }
            }
        }
    }
}
