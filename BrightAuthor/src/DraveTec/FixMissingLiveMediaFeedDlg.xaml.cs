/*
 * Replaces a missing live media feed with one picked from the supplied feeds, returning the choice
 * through SelectedLiveALROVIKMediaFeed. The constructor shows the missing feed's name, adds one
 * combo box item per feed with the feed object in its Tag, and clears the result. An empty list
 * disables the existing-feed option. The OK handler maps the selected index back to that Tag and
 * closes the dialog with DialogResult true.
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
    /// Interaction logic for FixMissingLiveMediaFeedDlg.xaml
    /// </summary>
    public partial class FixMissingLiveMediaFeedDlg : Window
    {
        LiveDataFeed _liveDataFeed;
        List<LiveALROVIKFeed> _liveALROVIKMediaFeeds;
        NetworkMgr _networkMgr;

        public LiveALROVIKFeed SelectedLiveALROVIKMediaFeed { get; set; }


        /// <summary>
        /// Only the existing-feed option is offered. The missing feed's name is taken from
        /// liveDataFeed.LiveALROVIKMediaFeed.
        /// </summary>
        public FixMissingLiveMediaFeedDlg(LiveDataFeed liveDataFeed, List<LiveALROVIKFeed> liveALROVIKMediaFeeds)
        {
            _liveDataFeed = liveDataFeed;
            _liveALROVIKMediaFeeds = liveALROVIKMediaFeeds;
            _networkMgr = NetworkMgr.GetInstance();

            InitializeComponent();

            string missingFeedText = string.Format(DraveTecUtils.GetLocalizedString("LiveMediaFeedNotFound"), liveDataFeed.LiveALROVIKMediaFeed.Name);
            tbPrompt1.Text = missingFeedText;

            tbPrompt2.Text = DraveTecUtils.GetLocalizedString("LiveMediaFeedChooseAction");

            if (liveALROVIKMediaFeeds.Count > 0) {
                foreach (LiveALROVIKFeed liveDataFeedObject in liveALROVIKMediaFeeds) {
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = liveDataFeedObject.Name;
                    // Keeping the object in Tag lets OK return it directly, even when two feeds
                    // share a display name.
                    item.Tag = liveDataFeedObject;
                    this.cbALROVIKMediaFeeds.Items.Add(item);
                }
            } else {
                this.rbSelectExistingFeed.IsEnabled = false;
            }

            // Cleared so that closing without OK leaves the caller holding null.
            SelectedLiveALROVIKMediaFeed = null;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            int sel = this.cbALROVIKMediaFeeds.SelectedIndex;
            // OK does nothing until an item is chosen, and SelectedLiveALROVIKMediaFeed stays null.
            if (sel < 0) return;

            // The index is valid here, because items are added only in the constructor and sel has
            // been checked to be non-negative.
            ComboBoxItem item = (ComboBoxItem)this.cbALROVIKMediaFeeds.Items[sel];
            SelectedLiveALROVIKMediaFeed = (LiveALROVIKFeed)item.Tag;

            DialogResult = true;
        }
    }
}
