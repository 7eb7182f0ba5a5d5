/*
 * Shows per-file download progress for one device, fetched from the service held by the NetworkMgr
 * singleton. The constructor does one full fetch, fills a bound list plus a hash-keyed index into
 * it, remembers the newest item timestamp and the current sync spec download start, and starts a
 * 20-second timer. Each timer tick or Refresh click runs PerformRefresh, which sends those two
 * remembered times back. It then either merges the reply by hash or, when the service says the
 * reply is not incremental, rebuilds the list. Both paths end in UpdateSyncSpecDownloadAnnotation,
 * and closing the window stops the timer for good.
 */
using BrightAuthor.ALROVIKServices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Threading;
using System.Collections.ObjectModel;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for DownloadProgressDlg.xaml
    /// </summary>
    public partial class DownloadProgressDlg : Window
    {
        private NetworkMgr _networkMgr;
        private int _deviceId = -1;
        /// <summary>
        /// Newest item Timestamp seen so far. Every newer item raises the fixed early starting
        /// value, and the result is sent back on each refresh; with no items it keeps its starting
        /// value.
        /// </summary>
        private DateTime _lastAccessTime = new DateTime(2000, 1, 1);
        private ObservableCollection<DownloadProgressItem> _downloadProgressItems = new ObservableCollection<DownloadProgressItem>();
        /// <summary>
        /// Index from file Hash to the row in _downloadProgressItems, so a refresh can update an
        /// existing row in place instead of adding a second one.
        /// </summary>
        private Dictionary<string, DownloadProgressItem> _downloadProgressDictionary = new Dictionary<string, DownloadProgressItem>();
        /// <summary>
        /// Holds the sync spec download start from the latest reply, which may be null, and is sent
        /// back with the next refresh.
        /// </summary>
        private DateTime? _lastSyncSpecDownloadStart;
        private DispatcherTimer _timer;
        /// <summary>
        /// Set once the window starts closing, so timer_Tick does not restart the timer.
        /// </summary>
        private bool _closing;

        /// <summary>
        /// initializationSuccessful is cleared first and set true only as the last step. A failed
        /// first fetch therefore leaves it false, with no list bound and no timer running.
        /// </summary>
        public DownloadProgressDlg(int deviceId, ref bool initializationSuccessful)
        {
            _deviceId = deviceId;
            _networkMgr = NetworkMgr.GetInstance();
            initializationSuccessful = false;

            InitializeComponent();

            DateTime? currentSyncSpecDownloadStart = null;
            DateTime? syncSpecDownloadCompleted = null;
            bool includeCurrent = false;
            DeviceDownloadProgress[] downloadProgressItems = null;

            try
            {
                // The full request passes false and two nulls where PerformRefresh passes true and
                // its remembered times. includeCurrent is not used here because the list starts
                // empty.
                downloadProgressItems = _networkMgr.BNMService.GetDeviceDownloadProgressItems(_networkMgr.BNMCredentials,
                                                                                              _deviceId,
                                                                                              false,
                                                                                              null,
                                                                                              null,
                                                                                              out currentSyncSpecDownloadStart,
                                                                                              out syncSpecDownloadCompleted,
                                                                                              out includeCurrent);
            }
            catch (Exception ex)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("NetworkConnectionLost"), "BrightAuthor",
                                MessageBoxButton.OK, MessageBoxImage.Error);
                Trace.WriteLine("Error in DownloadProgressDlg");
                Trace.WriteLine("Exception is: " + ex.ToString());
                return;
            }

            _lastSyncSpecDownloadStart = currentSyncSpecDownloadStart;

            _downloadProgressDictionary.Clear();

            foreach (DeviceDownloadProgress downloadProgress in downloadProgressItems)
            {
                Console.WriteLine("New downloadProgressItem - file name is " + downloadProgress.FileName + ", progress = " + downloadProgress.Progress.ToString());
                // The device id comes from this dialog's _deviceId, whereas PerformRefresh takes
                // it from each reply item.
                DownloadProgressItem downloadProgressItem = new DownloadProgressItem(_deviceId, 
                                                                                     downloadProgress.AccountId, 
                                                                                     downloadProgress.Hash, 
                                                                                     downloadProgress.FileName, 
                                                                                     downloadProgress.Timestamp,
                                                                                     downloadProgress.Progress,
                                                                                     downloadProgress.Status);

                // Every reply item becomes a row, but for a repeated Hash only the first row
                // enters the dictionary, so later refreshes update only that first row.
                _downloadProgressItems.Add(downloadProgressItem);
                if (!_downloadProgressDictionary.ContainsKey(downloadProgressItem.Hash))
                {
                    _downloadProgressDictionary.Add(downloadProgressItem.Hash, downloadProgressItem);
                }

                // Keeps the maximum: items stamped 10:00 and 10:05 leave _lastAccessTime at 10:05,
                // which is the value the next refresh sends.
                if (downloadProgress.Timestamp > _lastAccessTime)
                {
                    _lastAccessTime = downloadProgress.Timestamp;
                }
            }

            lbDownloadProgressItems.ItemsSource = _downloadProgressItems;

            // display current sync spec downloadStart time
            UpdateSyncSpecDownloadAnnotation(currentSyncSpecDownloadStart, syncSpecDownloadCompleted);

            // set a timer to update information
            _timer = new System.Windows.Threading.DispatcherTimer();
            // 20000 ms gives a 20-second refresh period.
            _timer.Interval = TimeSpan.FromMilliseconds(20000);
            _timer.Tick += new EventHandler(timer_Tick);
            _timer.Start();

            initializationSuccessful = true;
        }
        
        /// <summary>
        /// Fills the two status lines from the reply's times, which are treated as UTC and shown in
        /// local time. Without a start, only the no-downloads text shows. With a start, a
        /// completion time is shown only when it is not earlier than the start, so a leftover
        /// completion such as 08:30 against a 09:00 start is ignored. In that case the generic
        /// completed text shows only if every row has reached 100.
        /// </summary>
        private void UpdateSyncSpecDownloadAnnotation(DateTime? currentSyncSpecDownloadStart, DateTime? syncSpecDownloadCompleted)
        {
            if (currentSyncSpecDownloadStart is DateTime)
            {
                DateTime syncSpecDownloadStart = (DateTime)currentSyncSpecDownloadStart;
                string localizedSyncSpecDownloadStart = TimeZoneInfo.ConvertTimeFromUtc(syncSpecDownloadStart, TimeZoneInfo.Local).ToString();
                txtBlockDownloadStart.Text = BrightAuthorUtils.GetLocalizedString("DownloadBeganAt") + " " + localizedSyncSpecDownloadStart;

                if ((syncSpecDownloadCompleted is DateTime) && ((DateTime)syncSpecDownloadCompleted >= (DateTime)currentSyncSpecDownloadStart))
                {
                    DateTime syncSpecDownloadCompletedDateTime = (DateTime)syncSpecDownloadCompleted;
                    string localizedSyncSpecDownloadCompleted = TimeZoneInfo.ConvertTimeFromUtc(syncSpecDownloadCompletedDateTime, TimeZoneInfo.Local).ToString();
                    txtBlockDownloadCompleted.Text = BrightAuthorUtils.GetLocalizedString("DownloadCompletedAt") + " " + localizedSyncSpecDownloadCompleted;
                    txtBlockDownloadCompleted.Visibility = Visibility.Visible;
                }
                else if (AllFilesDownloaded())
                {
                    txtBlockDownloadCompleted.Text = BrightAuthorUtils.GetLocalizedString("DownloadCompleted");
                    txtBlockDownloadCompleted.Visibility = Visibility.Visible;
                }
                else
                {
                    txtBlockDownloadCompleted.Visibility = Visibility.Hidden;
                }
            }
            else
            {
                txtBlockDownloadStart.Text = BrightAuthorUtils.GetLocalizedString("NoDownloadsToDevice");
                txtBlockDownloadCompleted.Visibility = Visibility.Hidden;
            }
        }

        /// <summary>
        /// True only when there is at least one row and every row's Progress is 100 or more. An
        /// empty list counts as not downloaded, so the completed text never shows for an empty
        /// list.
        /// </summary>
        private bool AllFilesDownloaded()
        {
            bool allFilesDownloaded = true;

            if (_downloadProgressItems.Count > 0)
            {
                foreach (DownloadProgressItem downloadProgressItem in _downloadProgressItems)
                {
                    if (downloadProgressItem.Progress < 100)
                    {
                        allFilesDownloaded = false;
                        break;
                    }
                }
            }
            else
            {
                allFilesDownloaded = false;
            }
            return allFilesDownloaded;
        }

        /// <summary>
        /// Setting DialogResult closes the dialog, and the Closing handler then stops the timer.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        /// <summary>
        /// Requests changes since _lastAccessTime for the remembered sync spec start and applies
        /// them to the bound collection, so the list box updates without rebinding.
        /// </summary>
        private void PerformRefresh()
        {
            DateTime? currentSyncSpecDownloadStart = null;
            DateTime? syncSpecDownloadCompleted = null;
            bool includeCurrent = false;
            DeviceDownloadProgress[] downloadProgressItems = null;

            try
            {
                downloadProgressItems = _networkMgr.BNMService.GetDeviceDownloadProgressItems(_networkMgr.BNMCredentials,
                                                                                              _deviceId,
                                                                                              true,
                                                                                              _lastAccessTime,
                                                                                              _lastSyncSpecDownloadStart,
                                                                                              out currentSyncSpecDownloadStart,
                                                                                              out syncSpecDownloadCompleted,
                                                                                              out includeCurrent);
            }
            catch (Exception ex)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("NetworkConnectionLost"), "BrightAuthor",
                                MessageBoxButton.OK, MessageBoxImage.Error);
                Trace.WriteLine("Error in DownloadProgressDlg");
                Trace.WriteLine("Exception is: " + ex.ToString());
                // Setting DialogResult closes the dialog after the error, which runs
                // Window_Closing. When this was called from timer_Tick, that sets _closing, so the
                // timer is not restarted.
                DialogResult = false;
                return;
            }
            Console.WriteLine("_lastSyncSpecDownloadStart = " + _lastSyncSpecDownloadStart.ToString() +
                                ", currentSyncSpecDownloadStart = " + currentSyncSpecDownloadStart.ToString());

            // A null reply changes nothing, not even the remembered sync spec start.
            if (downloadProgressItems != null)
            {
                _lastSyncSpecDownloadStart = currentSyncSpecDownloadStart;

                string descr = "Incremental";
                // includeCurrent false means the reply is a full list, so both the list and its
                // index are emptied before refilling. True means the reply is merged into what is
                // already shown.
                if (!includeCurrent)
                {
                    // the response is not incremental - start again with an empty list
                    _downloadProgressItems.Clear();
                    _downloadProgressDictionary.Clear();
                    descr = "New";
                }

                foreach (DeviceDownloadProgress downloadProgress in downloadProgressItems)
                {
                    Console.WriteLine(descr + " downloadProgressItem - file name is " + downloadProgress.FileName + ", progress = " + downloadProgress.Progress.ToString());

                    DownloadProgressItem downloadProgressItem = new DownloadProgressItem(downloadProgress.DeviceId,
                                                                                         downloadProgress.AccountId,
                                                                                         downloadProgress.Hash,
                                                                                         downloadProgress.FileName,
                                                                                         downloadProgress.Timestamp,
                                                                                         downloadProgress.Progress,
                                                                                         downloadProgress.Status);

                    // Merge by Hash: an unseen hash appends a row, while a known one has only its
                    // Timestamp, Progress and Status overwritten, keeping the row's position, file
                    // name and account.
                    if (!_downloadProgressDictionary.ContainsKey(downloadProgressItem.Hash))
                    {
                        _downloadProgressItems.Add(downloadProgressItem);
                        _downloadProgressDictionary.Add(downloadProgressItem.Hash, downloadProgressItem);
                    }
                    else
                    {
                        // update the existing downloadProgressItem
                        DownloadProgressItem existingDownloadProgressItem = _downloadProgressDictionary[downloadProgressItem.Hash];
                        existingDownloadProgressItem.Timestamp = downloadProgressItem.Timestamp;
                        existingDownloadProgressItem.Progress = downloadProgressItem.Progress;
                        existingDownloadProgressItem.Status = downloadProgressItem.Status;
                    }

                    // Advances the since-time for the next request, as the constructor does.
                    if (downloadProgress.Timestamp > _lastAccessTime)
                    {
                        _lastAccessTime = downloadProgress.Timestamp;
                    }
                }

                // update the annotation
                UpdateSyncSpecDownloadAnnotation(currentSyncSpecDownloadStart, syncSpecDownloadCompleted);

            }        
        }

        /// <summary>
        /// A manual refresh leaves the timer running, so its next tick still comes on the existing
        /// schedule.
        /// </summary>
        private void btnRefresh_Click(object sender, RoutedEventArgs e)
        {
            PerformRefresh();
        }

        /// <summary>
        /// Runs on the UI thread. Stopping first keeps another tick from firing while
        /// PerformRefresh waits on the service or shows its error box, whose message loop can
        /// dispatch timer ticks. Restarting afterwards makes the 20 seconds count from the end of
        /// the refresh.
        /// </summary>
        void timer_Tick(object sender, EventArgs e)
        {
            // stop the timer - this will execute synchronously
            _timer.Stop();

            // perform the refresh
            PerformRefresh();

            // restart the timer
            if (!_closing)
            {
                _timer.Start();
            }
        }

        /// <summary>
        /// The null check covers a constructor that returned after a failed first fetch, before any
        /// timer was created.
        /// </summary>
        private void Window_Closing(object sender, CancelEventArgs e)
        {
            _closing = true;
            if (_timer != null)
            {
                _timer.Stop();
            }
        }


    }

}
