/*
 * Lets the user replace a missing live media feed, known only by name, with one of the supplied
 * feed names. Each combo box item shows a name and holds the same string in its Tag, and an empty
 * list disables the existing-feed option. OK sets SelectedLiveALROVIKFeedName and closes the
 * dialog only when an item is selected, so after a cancel the property stays null.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using DraveTec.ALROVIKServices;

namespace DraveTec
{
    /// <summary>
    /// Interaction logic for FixMissingLiveFeedDlg.xaml
    /// </summary>
    public partial class FixMissingLiveFeedDlg : Window
    {
        public FixMissingLiveFeedDlg(string liveDataFeedName, List<string> liveDataFeedNames)
        {
            InitializeComponent();

            string missingFeedText = string.Format(DraveTecUtils.GetLocalizedString("LiveMediaFeedNotFound"), liveDataFeedName);
            tbPrompt1.Text = missingFeedText;

            tbPrompt2.Text = DraveTecUtils.GetLocalizedString("LiveMediaFeedChooseAction");

            if (liveDataFeedNames.Count > 0) {
                foreach (string liveDataFeedObjectName in liveDataFeedNames) {
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = liveDataFeedObjectName;
                    item.Tag = liveDataFeedObjectName;
                    this.cbALROVIKFeeds.Items.Add(item);
                }
            } else {
                this.rbSelectExistingFeed.IsEnabled = false;
            }

            SelectedLiveALROVIKFeedName = null;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            int sel = this.cbALROVIKFeeds.SelectedIndex;
            // With nothing selected the click is ignored and the dialog stays open.
            if (sel < 0) return;

            ComboBoxItem item = (ComboBoxItem)this.cbALROVIKFeeds.Items[sel];
            SelectedLiveALROVIKFeedName = (string)item.Tag;

            DialogResult = true;
        }

        public string SelectedLiveALROVIKFeedName { get; set; }
    }
}
