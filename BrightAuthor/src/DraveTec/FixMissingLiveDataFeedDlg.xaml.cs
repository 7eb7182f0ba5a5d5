/*
 * Resolves a live data feed that could no longer be found, either by asking the service to copy it
 * or by choosing one of the supplied feeds. The constructor fills the combo box with one item per
 * feed, each carrying the feed object in its Tag, and clears the result properties. The OK handler
 * fills SelectedLiveALROVIKDataFeed and, for a copy, also sets SelectedLiveALROVIKDataFeedIsClone.
 * It closes the dialog only once a feed is in hand.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DraveTec.ALROVIKServices;
using BrightAuthor;
using BrightAuthor.ALROVIKServices;

namespace DraveTec
{
    /// <summary>
    /// Interaction logic for FixMissingLiveDataFeedDlg.xaml
    /// </summary>
    public partial class FixMissingLiveDataFeedDlg : Window
    {
        LiveDataFeed _liveDataFeed;
        List<LiveALROVIKFeed> _liveALROVIKDataFeeds;
        NetworkMgr _networkMgr;

        public LiveALROVIKFeed SelectedLiveALROVIKDataFeed { get; set; }

        /// <summary>
        /// True only when the selected feed was created by the copy call in the OK handler.
        /// </summary>
        public bool SelectedLiveALROVIKDataFeedIsClone { get; set; }

        /// <summary>
        /// Replaces a missing live data feed, either by copying it on the service or by picking one
        /// from liveALROVIKDataFeeds. An empty list disables the pick option.
        /// </summary>
        public FixMissingLiveDataFeedDlg(LiveDataFeed liveDataFeed, List<LiveALROVIKFeed> liveALROVIKDataFeeds)
        {
            _liveDataFeed = liveDataFeed;
            _liveALROVIKDataFeeds = liveALROVIKDataFeeds;
            _networkMgr = NetworkMgr.GetInstance();

            InitializeComponent();

            string missingFeedText = string.Format(DraveTecUtils.GetLocalizedString("LiveDataFeedNotFound"), liveDataFeed.LiveALROVIKDataFeed.Name);
            tbPrompt1.Text = missingFeedText;

            tbPrompt2.Text = DraveTecUtils.GetLocalizedString("LiveDataFeedChooseAction");

            if (liveALROVIKDataFeeds.Count > 0)
            {
                foreach (LiveALROVIKFeed liveDataFeedObject in liveALROVIKDataFeeds)
                {
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = liveDataFeedObject.Name;
                    // Tag holds the feed itself, so the OK handler can map the chosen index back
                    // to the object without searching by name.
                    item.Tag = liveDataFeedObject;
                    this.cbALROVIKDataFeeds.Items.Add(item);
                }
            }
            else
            {
                this.rbSelectExistingFeed.IsEnabled = false;
            }

            // Reset here so that a caller reading the properties after a cancel gets null and
            // false.
            SelectedLiveALROVIKDataFeed = null;
            SelectedLiveALROVIKDataFeedIsClone = false;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (rbCloneFeed.IsChecked.Value)
            {
                // The wait window is modeless and owned by this dialog. It stays up only while the
                // service call runs, and that call runs synchronously on this thread.
                PleaseWaitDlg pleaseWaitDlg = new PleaseWaitDlg();
                pleaseWaitDlg.Owner = this;
                pleaseWaitDlg.Show();

                LiveTextFeed liveTextFeed = _networkMgr.BNMService.CloneLiveTextFeed(_networkMgr.BNMCredentials, _liveDataFeed.LiveALROVIKDataFeed.Url);
                pleaseWaitDlg.Close();

                // A null result is treated as a failed copy: the message is shown and the dialog
                // stays open, so the user can retry or pick an existing feed.
                if (liveTextFeed == null)
                {
                    MessageBox.Show(DraveTecUtils.GetLocalizedString("LiveDataFeedUnableToCopy"), "DraveTec",
                                MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                LiveALROVIKFeed newLiveALROVIKDataFeed = new LiveALROVIKFeed();
                newLiveALROVIKDataFeed.Id = liveTextFeed.Id;
                newLiveALROVIKDataFeed.Name = liveTextFeed.Name;
                // The returned feed's FilePath becomes the Url of the new entry, while Id and Name
                // carry over directly.
                newLiveALROVIKDataFeed.Url = liveTextFeed.FilePath;

                SelectedLiveALROVIKDataFeed = newLiveALROVIKDataFeed;
                SelectedLiveALROVIKDataFeedIsClone = true;
            }
            else
            {
                int sel = this.cbALROVIKDataFeeds.SelectedIndex;
                // Without a selection OK does nothing and the dialog stays open.
                if (sel < 0) return;

                ComboBoxItem item = (ComboBoxItem)this.cbALROVIKDataFeeds.Items[sel];
                SelectedLiveALROVIKDataFeed = (LiveALROVIKFeed)item.Tag;
            }

            DialogResult = true;
        }
    }
}
