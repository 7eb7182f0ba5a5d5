/*
 * Shows the most recent snapshot from one LocalFenmeTec unit at full size, with a list of
 * thumbnails of its stored snapshots. On load and on refresh, UpdateData fetches status
 * synchronously so the unit's SnapshotId is current, then requests that snapshot. When the full
 * image arrives, the callback asks for the list of all snapshots and requests a thumbnail for each
 * one, passing the SnapshotItem as state. The same callback tells thumbnail results from the main
 * image by that state object. The remoteSnapshot user control reports OK, double-click, refresh
 * and rotation back through delegates registered in the constructor. Double-clicking a thumbnail
 * loads that snapshot at full size.
 */
using System;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Media;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Data;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for RemoteSnapshotDlg.xaml
    /// </summary>
    public partial class RemoteSnapshotDlg : System.Windows.Window
    {
        /// <summary>
        /// Size argument for every full-size image, both the latest snapshot and one opened by
        /// double-click. Thumbnails are requested at 100 instead.
        /// </summary>
        private const int maxWidth = 960;

        /// <summary>
        /// The one unit this dialog works with; every snapshot request, the list of snapshots and
        /// status refreshes all use it.
        /// </summary>
        private LocalFenmeTec _localFenmeTec;
        /// <summary>
        /// Bound as the thumbnail list's ItemsSource, so adding or clearing items here updates the
        /// list box directly.
        /// </summary>
        private ObservableCollection<SnapshotThumbnail> _snapshotThumbnails = new ObservableCollection<SnapshotThumbnail>();

        /// <summary>
        /// Item bound in the thumbnail list. Only RotateAngle and ScaleFactor raise
        /// PropertyChanged, because they are the only values changed after creation (by
        /// ExecuteRotateThumbnails). The other properties are set once in the object initializer.
        /// </summary>
        private class SnapshotThumbnail : INotifyPropertyChanged
        {
            public ImageSource Thumbnail { get; set; }
            public string ItemLabel { get; set; }
            public LocalFenmeTec LocalFenmeTec { get; set; }
            public string SnapshotId { get; set; }

            private double rotateAngle = 0;
            public double RotateAngle
            {
                get
                {
                    return rotateAngle;
                }
                set
                {
                    rotateAngle = value;
                    OnPropertyChanged("RotateAngle");
                }
            }

            private double scaleFactor = 1.0;
            public double ScaleFactor
            {
                get
                {
                    return scaleFactor;

                }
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


        /// <summary>
        /// The localFenmeTecs collection is not used; every snapshot, including thumbnails, comes
        /// from localFenmeTec.
        /// </summary>
        public RemoteSnapshotDlg(ItemCollection localFenmeTecs, LocalFenmeTec localFenmeTec)
        {
            _localFenmeTec = localFenmeTec;

            InitializeComponent();

            // The control calls these four handlers for OK, double-click on a thumbnail, refresh,
            // and rotation, so the control's buttons act on this window's state.
            remoteSnapshot.SetDelegates(new RemoteSnapshots.OKButtonEventHandler(OKButtonEventHandler), new RemoteSnapshots.ListBoxItemDoubleClickEventHandler(ListBoxItemDoubleClickEventHandler), new RemoteSnapshots.RefreshEventHandler(RefreshEventHandler),new RemoteSnapshots.ExecuteRotateThumbnailsHandler(ExecuteRotateThumbnails));

            remoteSnapshot.lbSnapshotThumbs.ItemsSource = _snapshotThumbnails;

            ListCollectionView collectionView = (ListCollectionView)CollectionViewSource.GetDefaultView(remoteSnapshot.lbSnapshotThumbs.ItemsSource);

            // Thumbnails are sorted descending by ItemLabel, which holds the snapshot's DateTime
            // string. This is a string sort, so with ISO 8601 labels in one format the newest
            // comes first. Thumbnails that arrive in any order still land in sorted position.
            remoteSnapshot.lbSnapshotThumbs.Items.SortDescriptions.Add(new SortDescription("ItemLabel", ListSortDirection.Descending));
        }

        public void OKButtonEventHandler()
        {
            DialogResult = true;
        }

        /// <summary>
        /// Fetches the selected snapshot by its id at full size and shows it in place of the
        /// current main image. A null byte array or an image that fails to decode both show the
        /// same "not available" message. Exceptions are only traced, so the previous image stays on
        /// screen.
        /// </summary>
        public void ListBoxItemDoubleClickEventHandler()
        {
            if (remoteSnapshot.lbSnapshotThumbs.SelectedItem != null)
            {
                SnapshotThumbnail thumb =
                    remoteSnapshot.lbSnapshotThumbs.SelectedItem as SnapshotThumbnail;

                LocalFenmeTec lbs = thumb.LocalFenmeTec;

                try
                {
                    byte[] remoteSnapshot =
                        LocalFenmeTecMgr.GetRemoteSnapshot(lbs, thumb.SnapshotId);

                    if (remoteSnapshot != null)
                    {
                        ImageSource img = LocalFenmeTecBackgroundWorker.ByteToImage(remoteSnapshot, maxWidth);

                        if (img != null)
                        {
                            this.remoteSnapshot.imgRemoteSnapshot.Source = img;
                            // The canvas takes the image's size, and the thumbnail scroll viewer
                            // is set 240 wider than the image, keeping the layout tied to the
                            // snapshot's width.
                            this.remoteSnapshot.canvasFullSizeRemoteSnapshot.Width = this.remoteSnapshot.imgRemoteSnapshot.Source.Width;
                            this.remoteSnapshot.canvasFullSizeRemoteSnapshot.Height = this.remoteSnapshot.imgRemoteSnapshot.Source.Height;
                            this.remoteSnapshot.svThumbs.Width = this.remoteSnapshot.imgRemoteSnapshot.Source.Width + 240;                            
                            // ItemLabel is passed through the date converter, so the EXIF panel
                            // shows a readable date; the latest-snapshot path passes null instead.
                            ISO8601DateTimeToReadableDateTimeConverter cnvrt = new ISO8601DateTimeToReadableDateTimeConverter();
                            var fileDateTime = cnvrt.Convert(thumb.ItemLabel, typeof(string), null, null);
                            this.remoteSnapshot.SetExifValues(remoteSnapshot, (string)fileDateTime);
                        }
                        else
                        {
                            System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("RemoteSnapshotNotAvailable"),
                                                           "BrightAuthor",
                                                           MessageBoxButton.OK,
                                                           MessageBoxImage.Information);
                        }
                    }
                    else
                    {
                        System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("RemoteSnapshotNotAvailable"),
                                                       "BrightAuthor",
                                                       MessageBoxButton.OK,
                                                       MessageBoxImage.Information);
                    }
                }
                catch (Exception e)
                {
                    // The exception is only written to trace output; the user gets no message for
                    // this case.
                    Trace.WriteLine("Exception in GenerateImageSource");
                    Trace.WriteLine(e.ToString());
                }
            }
        }

        /// <summary>
        /// Handles both kinds of result. State null means the latest full-size snapshot; a
        /// SnapshotItem state means one thumbnail. A null image source is ignored in both cases, so
        /// a failed snapshot adds no thumbnail and leaves the main image unchanged.
        /// </summary>
        void RemoteSnapshotGeneratorCallback(LocalFenmeTec lbs, ImageSource snapshotImageSource, byte[] imageData, object o)
        {
            if (snapshotImageSource != null)
            {
                if (o == null)
                {
                    // latest snapshot available now
                    remoteSnapshot.RotationAngle = (lbs.SnapshotDisplayPortrait) ? 90 : 0;

                    // The rotation angle set just above is applied to the main image by
                    // ScaleRotateImage and later copied onto each thumbnail.
                    remoteSnapshot.imgRemoteSnapshot.Source = snapshotImageSource;
                    remoteSnapshot.canvasFullSizeRemoteSnapshot.Width = remoteSnapshot.imgRemoteSnapshot.Source.Width;
                    remoteSnapshot.canvasFullSizeRemoteSnapshot.Height = remoteSnapshot.imgRemoteSnapshot.Source.Height;                    

                    remoteSnapshot.svThumbs.Width = remoteSnapshot.imgRemoteSnapshot.Source.Width + 240;
                    remoteSnapshot.SetExifValues(imageData, null);
                                        
                    // Applies RotationAngle to the main image; for a portrait unit that is 90
                    // degrees.
                    remoteSnapshot.ScaleRotateImage(remoteSnapshot.imgRemoteSnapshot);

                    SnapshotConfig snapshotConfig = null;
                    SnapshotData remoteSnapshots =
                        LocalFenmeTecMgr.GetAllRemoteSnapshots(_localFenmeTec, out snapshotConfig);

                    // Thumbnails are requested only after the latest image arrives, so
                    // RotationAngle is already set when each thumbnail's scale and angle are
                    // computed. Items with a null or empty Id are skipped, and each request passes
                    // its SnapshotItem back as the callback's state.
                    foreach (SnapshotItem snapshotItem in remoteSnapshots.SnapshotItems)
                    {
                        if (!string.IsNullOrEmpty(snapshotItem.Id))
                        {
                            new RemoteSnapshotBackgroundWorker(_localFenmeTec,
                                                               snapshotItem.Id,
                                                               100, // thumb sized
                                                               new RemoteSnapshotBackgroundWorker.RemoteSnapshotGeneratorCallback(RemoteSnapshotGeneratorCallback),
                                                               snapshotItem);
                        }
                    }

                }
                else if (o is SnapshotItem)
                {
                    // snapshot thumb generated
                    SnapshotItem snapshotItem = o as SnapshotItem;
                    // Scale factor computed by the control from the thumbnail image and the
                    // current rotation; with a 90 degree rotation it can differ from the unrotated
                    // case.
                    double scaleFactor = this.remoteSnapshot.GetScaleFactor(snapshotImageSource, this.remoteSnapshot.RotationAngle);
                    SnapshotThumbnail snapshotThumb = new SnapshotThumbnail()
                    {
                        Thumbnail = snapshotImageSource,
                        ItemLabel = snapshotItem.DateTime,
                        LocalFenmeTec = _localFenmeTec,
                        SnapshotId = snapshotItem.Id,
                        RotateAngle = this.remoteSnapshot.RotationAngle,
                        ScaleFactor = scaleFactor
                    };

                    _snapshotThumbnails.Add(snapshotThumb);
                }
            }
        }

        /// <summary>
        /// The refresh delegate reloads everything the same way as the first load; UpdateData
        /// clears the existing thumbnails before requesting the latest snapshot.
        /// </summary>
        public void RefreshEventHandler()
        {
            UpdateData(false);
        }

        /// <summary>
        /// Calls must stay in order: status first so SnapshotId is current, then the clear, then
        /// the request. The thumbnails are only requested again from the callback.
        /// </summary>
        private void UpdateData(bool firstTime)
        {
            PleaseWaitDlg pleaseWaitDlg = new PleaseWaitDlg();

            pleaseWaitDlg.Owner = this;
            pleaseWaitDlg.Show();
            pleaseWaitDlg.Activate();

            // Status is fetched synchronously first so _localFenmeTec.SnapshotId names the latest
            // snapshot before the request below.
            LocalFenmeTecBackgroundWorker.GetDetailedStatusSync(_localFenmeTec);

            // get latest snapshot
            _snapshotThumbnails.Clear();

            new RemoteSnapshotBackgroundWorker(_localFenmeTec,
                                               _localFenmeTec.SnapshotId,
                                               maxWidth,
                                               new RemoteSnapshotBackgroundWorker.RemoteSnapshotGeneratorCallback(RemoteSnapshotGeneratorCallback),
                                               null);

            // The wait dialog closes once the request has been started.
            pleaseWaitDlg.Close();
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            UpdateData(true);
            // The window position comes from the shared application resources for dialogs, read
            // after the data load starts.
            Left = Convert.ToDouble(System.Windows.Application.Current.FindResource("dialogInitialUpperLeftX"));
            Top = Convert.ToDouble(System.Windows.Application.Current.FindResource("dialogInitialUpperLeftY"));
        }

        /// <summary>
        /// Called by the control with a new scale factor. Every existing thumbnail takes that
        /// factor and the control's current RotationAngle, and each setter raises PropertyChanged,
        /// which refreshes the bound list.
        /// </summary>
        public void ExecuteRotateThumbnails(double scaleFactor)
        {
            foreach (SnapshotThumbnail snap in _snapshotThumbnails)
            {
                snap.ScaleFactor = scaleFactor;
                snap.RotateAngle = this.remoteSnapshot.RotationAngle;
            }
        }
    }
}
