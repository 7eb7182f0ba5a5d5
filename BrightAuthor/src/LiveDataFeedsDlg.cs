/*
 * Lets the user build an ordered list of data feeds, one combo box row per entry, from the feeds
 * defined on the current sign, and add new feeds. _existingLiveDataFeeds holds every feed that can
 * be offered, while _liveDataFeeds is the bound, ordered selection. Row handlers change
 * _liveDataFeeds and then queue deferred passes that set each row's combo selection and its move
 * buttons once the rows exist. _ignoreSelectionChanged is raised before such changes and lowered
 * by the deferred pass, so selections made by code are not taken as user picks. Callers read
 * LiveDataFeedNames and LiveDataFeedSet after the dialog closes.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Threading;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for LiveDataFeedsDlg.xaml
    /// </summary>
    public partial class LiveDataFeedsDlg : Window
    {
        /// <summary>
        /// Parameterless callback type that the two deferred update methods pass to
        /// Dispatcher.BeginInvoke.
        /// </summary>
        public delegate void MyDelegateType();

        ObservableCollection<LiveDataFeed> _liveDataFeeds = new ObservableCollection<LiveDataFeed>();
        List<LiveDataFeed> _existingLiveDataFeeds = new List<LiveDataFeed>();
        NetworkMgr _networkMgr;
        bool _allowUsageText;
        /// <summary>
        /// True while combo selections are being set from code. SelectionChanged does nothing until
        /// the deferred UpdateSelectedComboBoxItems pass sets it back to false. It starts true so
        /// that the first population of the rows is ignored.
        /// </summary>
        bool _ignoreSelectionChanged;

        Dictionary<LiveDataFeed, Button> _mapLiveDataFeedToMoveUpButton = new Dictionary<LiveDataFeed, Button>();
        Dictionary<LiveDataFeed, Button> _mapLiveDataFeedToMoveDownButton = new Dictionary<LiveDataFeed, Button>();

        public LiveDataFeedsDlg(List<string> liveDataFeedNames, bool allowUsageText)
        {
            this._networkMgr = NetworkMgr.GetInstance();
            this._allowUsageText = allowUsageText;
            this._ignoreSelectionChanged = true;
            InitializeComponent();

            // Every feed on the sign becomes a candidate. Only the requested names found in this
            // map become rows, in the order given. Unknown names are dropped, and repeated names
            // give repeated rows.
            Dictionary<string, LiveDataFeed> liveDataFeedMap = Sign.CurrentSign.LiveDataFeedSet.LiveDataFeeds;
            foreach (KeyValuePair<string, LiveDataFeed> liveDataFeedMapEntry in liveDataFeedMap)
            {
                LiveDataFeed liveDataFeed = liveDataFeedMapEntry.Value;
                this._existingLiveDataFeeds.Add(liveDataFeed);
            }

            foreach (string liveDataFeedName in liveDataFeedNames)
            {
                if (liveDataFeedMap.ContainsKey(liveDataFeedName))
                {
                    this._liveDataFeeds.Add(liveDataFeedMap[liveDataFeedName]);
                }
            }

            this.icLiveDataFeeds.ItemsSource = this._liveDataFeeds;
            this.UpdateAddLiveDataFeedEnabled();
            this.UpdateSelectedComboBoxItems();
            this.UpdateMoveIconsEnabled();
        }

        void UpdateAddLiveDataFeedEnabled()
        {
            // Adding a row needs at least one candidate, because the add handler takes the first
            // one.
            if (this._existingLiveDataFeeds.Count > 0)
            {
                this.btnAddLiveDataFeed.IsEnabled = true;
            }
            else
            {
                this.btnAddLiveDataFeed.IsEnabled = false;
            }
        }

        private void btnAddLiveDataFeed_Click(object sender, RoutedEventArgs e)
        {
            // A new row starts on the first candidate; the deferred pass then selects that name in
            // the new row's combo box.
            LiveDataFeed liveDataFeed = this._existingLiveDataFeeds[0];
            this._ignoreSelectionChanged = true;
            this._liveDataFeeds.Add(liveDataFeed);
            this.UpdateSelectedComboBoxItems();
            this.UpdateMoveIconsEnabled();
        }

        private void btnAddLiveDataFeed_MouseEnter(object sender, MouseEventArgs e)
        {
            Image addImage = (Image)Application.Current.TryFindResource("btn_addNew_over");
            imgAddLiveDataFeed.Source = addImage.Source;
        }

        private void btnAddLiveDataFeed_MouseLeave(object sender, MouseEventArgs e)
        {
            Image addImage = (Image)Application.Current.TryFindResource("btn_addNew_normal");
            imgAddLiveDataFeed.Source = addImage.Source;
        }

        private void cbLiveDataFeeds_Loaded(object sender, RoutedEventArgs e)
        {
            // Each row's combo box is filled when it loads, with feeds whose usage is MRSS or
            // MRSSWith4K, plus plain live data feeds only when usage text is allowed. Content
            // shows the name, and Tag carries the feed object that the selection handler reads
            // back.
            ComboBox comboBox = sender as ComboBox;
            comboBox.Items.Clear();
            foreach (LiveDataFeed existingLiveDataFeed in this._existingLiveDataFeeds)
            {
                if ((existingLiveDataFeed.DataFeedUse == LiveDataFeed.DataFeedUsage.LiveDataFeed && this._allowUsageText) ||
                    existingLiveDataFeed.DataFeedUse == LiveDataFeed.DataFeedUsage.MRSS || existingLiveDataFeed.DataFeedUse == LiveDataFeed.DataFeedUsage.MRSSWith4K)
                {
                    ComboBoxItem item = new ComboBoxItem();
                    item.Content = existingLiveDataFeed.Name;
                    item.Tag = existingLiveDataFeed;

                    comboBox.Items.Add(item);
                }
            }
        }

        private void cbLiveDataFeeds_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Skips changes caused by code, such as the selection made by
            // UpdateSelectedComboBoxItems.
            if (this._ignoreSelectionChanged) return;

            ComboBox comboBox = sender as ComboBox;
            int selectedIndex = comboBox.SelectedIndex;
            if (selectedIndex >= 0)
            {
                ComboBoxItem selectedItem = (ComboBoxItem)comboBox.Items[selectedIndex];
                LiveDataFeed liveDataFeed = (LiveDataFeed)selectedItem.Tag;
                // The row index is found by climbing from the combo box to its item container and
                // asking the generator for that container's position. The chosen feed then
                // replaces the entry at that position, and the flag is raised so the reselection
                // that follows is ignored.
                UIElement element = BrightAuthorUtils.GetParentElementFromChildElement(comboBox, "ContentPresenter");
                int index = icLiveDataFeeds.ItemContainerGenerator.IndexFromContainer(element);
                this._ignoreSelectionChanged = true;
                this._liveDataFeeds[index] = liveDataFeed;
                this.UpdateSelectedComboBoxItems();
            }
        }

        private void btnDeleteLiveDataFeed_Click(object sender, RoutedEventArgs e)
        {
            if (sender is System.Windows.Documents.Hyperlink)
            {
                System.Windows.Documents.Hyperlink hyperlink = sender as System.Windows.Documents.Hyperlink;
                var liveDataFeed = hyperlink.Tag as LiveDataFeed;
                // The hyperlink's Tag holds the row's feed; Remove drops the first occurrence of
                // that feed in the list.
                this._liveDataFeeds.Remove(liveDataFeed);
                this.UpdateMoveIconsEnabled();
            }
        }

        private void btnMoveLiveDataFeedUp_Click(object sender, RoutedEventArgs e)
        {
            // Moving needs at least two rows, and the feed must not already be first. Example: in
            // [A, B, C], pressing up on C gives index 2; removal leaves [A, B], and insertion at 1
            // gives [A, C, B].
            if (this._liveDataFeeds.Count <= 1) return;
            var button = sender as System.Windows.Controls.Button;
            var liveDataFeed = button.Tag as LiveDataFeed;
            int index = this._liveDataFeeds.IndexOf(liveDataFeed);
            if (index <= 0) return;

            this._ignoreSelectionChanged = true;
            this._liveDataFeeds.RemoveAt(index);
            this._liveDataFeeds.Insert(index - 1, liveDataFeed);
            this.UpdateSelectedComboBoxItems();
            this.UpdateMoveIconsEnabled();
        }

        private void btnMoveLiveDataFeedDown_Click(object sender, RoutedEventArgs e)
        {
            if (this._liveDataFeeds.Count <= 1) return;
            var button = sender as System.Windows.Controls.Button;
            var liveDataFeed = button.Tag as LiveDataFeed;
            int index = this._liveDataFeeds.IndexOf(liveDataFeed);
            // Stops when the feed is missing or already last, such as index 2 in a list of three,
            // where index + 1 would equal Count.
            if (index < 0) return;
            if (index + 1 >= this._liveDataFeeds.Count) return;

            this._ignoreSelectionChanged = true;
            this._liveDataFeeds.RemoveAt(index);
            this._liveDataFeeds.Insert(index + 1, liveDataFeed);
            this.UpdateSelectedComboBoxItems();
            this.UpdateMoveIconsEnabled();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Closes with true without further checks; the caller reads the results from the
            // properties.
            this.DialogResult = true;
        }

        /// <summary>
        /// Names of the rows in their displayed order, duplicates included.
        /// </summary>
        public List<string> LiveDataFeedNames
        {
            get
            {
                List<string> liveDataFeedNames = new List<string>();

                foreach (LiveDataFeed liveDataFeed in this._liveDataFeeds)
                {
                    liveDataFeedNames.Add(liveDataFeed.Name);
                }

                return liveDataFeedNames;
            }
        }

        void AppendLiveDataFeedToComboBoxes(LiveDataFeed liveDataFeed)
        {
            // Adds the new feed to the combo box of every row whose container has been generated;
            // rows without a container are skipped.
            for (int i = 0; i < this._liveDataFeeds.Count; i++)
            {
                ContentPresenter contentPresenter = (ContentPresenter)this.icLiveDataFeeds.ItemContainerGenerator.ContainerFromIndex(i);
                if (contentPresenter != null)
                {
                    FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(contentPresenter, "ComboBox", "cbLiveDataFeeds");
                    if (element is ComboBox)
                    {
                        ComboBox comboBox = element as ComboBox;

                        ComboBoxItem item = new ComboBoxItem();
                        item.Content = liveDataFeed.Name;
                        item.Tag = liveDataFeed;

                        comboBox.Items.Add(item);
                    }
                }
            }
        }

        void UpdateSelectedComboBoxItems()
        {
            // Queued at SystemIdle so it runs after the item containers and their combo boxes have
            // been generated and loaded. For each row, the combo item whose text equals the row's
            // feed name is selected. The counter advances only on non-matches, so it holds the
            // match's position: with items A, B and C and the name B, index 1 is selected.
            MyDelegateType updateSelectedComboBoxItemsCallback = delegate ()
                {
                    for (int i=0; i<this._liveDataFeeds.Count; i++)
                    {
                        ContentPresenter contentPresenter = (ContentPresenter)this.icLiveDataFeeds.ItemContainerGenerator.ContainerFromIndex(i);
                        if (contentPresenter != null)
                        {
                            FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(contentPresenter, "ComboBox", "cbLiveDataFeeds");
                            if (element is ComboBox)
                            {
                                int comboBoxItemIndex = 0;
                                ComboBox comboBox = element as ComboBox;
                                foreach (var item in comboBox.Items)
                                {
                                    var comboBoxItem = (ComboBoxItem)item;
                                    if ((string)comboBoxItem.Content == this._liveDataFeeds[i].Name)
                                    {
                                        comboBox.SelectedIndex = comboBoxItemIndex;
                                    }
                                    else
                                    {
                                        comboBoxItemIndex++;
                                    }
                                }
                            }
                        }
                    }
                    // User changes are handled again only after every row's selection has been
                    // set.
                    this._ignoreSelectionChanged = false;
                };

            this.Dispatcher.BeginInvoke(updateSelectedComboBoxItemsCallback, DispatcherPriority.SystemIdle);
        }

        Button GetButtonFromContentPresenter(ContentPresenter cp, string buttonName)
        {
            Button button = null;

            FrameworkElement element = BrightAuthorUtils.FindFrameworkElement(cp, "Button", buttonName);
            if (element is Button)
            {
                button = element as Button;
            }

            return button;
        }

        void UpdateMoveIconsEnabled()
        {
            MyDelegateType updateMoveIconsEnabledCallback = delegate ()
                {
                    // Also deferred to SystemIdle. The first row cannot move up and the last row
                    // cannot move down, so a single row has both buttons disabled. Rows without a
                    // generated container are skipped.
                    int iListCount = this._liveDataFeeds.Count;

                    for (int i=0; i<this._liveDataFeeds.Count; i++)
                    {
                        ContentPresenter contentPresenter = (ContentPresenter)this.icLiveDataFeeds.ItemContainerGenerator.ContainerFromIndex(i);
                        if (contentPresenter != null)
                        {
                            // btnMoveLiveDataFeedUp
                            Button buttonMoveUp = GetButtonFromContentPresenter(contentPresenter, "btnMoveLiveDataFeedUp");
                            if (buttonMoveUp != null)
                            {
                                buttonMoveUp.IsEnabled = (i == 0 ? false : true);
                            }

                            // btnMoveLiveDataFeedDown
                            Button buttonMoveDown = GetButtonFromContentPresenter(contentPresenter, "btnMoveLiveDataFeedDown");
                            if (buttonMoveDown != null)
                            {
                                buttonMoveDown.IsEnabled = (i == iListCount-1 ? false : true);
                            }
                        }
                    }
                };

            this.Dispatcher.BeginInvoke(updateMoveIconsEnabledCallback, DispatcherPriority.SystemIdle);
        }

        private void btnAddDataFeed_Click(object sender, RoutedEventArgs e)
        {
            // get the existing feeds
            List<LiveALROVIKFeed> existingDataFeeds = new List<LiveALROVIKFeed>();
            List<LiveALROVIKFeed> existingDataFeeds4K = new List<LiveALROVIKFeed>();
            List<LiveDynamicPlaylistFeed> existingDynamicPlaylistFeeds = new List<LiveDynamicPlaylistFeed>();
            List<LiveTaggedPlaylistFeed> existingTaggedPlaylistFeeds = new List<LiveTaggedPlaylistFeed>();

            // Collects the existing feeds of each kind and passes them, with the plugin set and
            // every candidate, to the feed dialog.
            BrightAuthorUtils.GetALROVIKFeeds(this, out existingDataFeeds, out existingDataFeeds4K, out existingDynamicPlaylistFeeds, out existingTaggedPlaylistFeeds);

            // invoke the liveDataFeedDlg
            LiveDataFeedDlg liveDataFeedDlg = new LiveDataFeedDlg(existingDataFeeds, existingDataFeeds4K, existingDynamicPlaylistFeeds, existingTaggedPlaylistFeeds, Sign.CurrentSign.ParserPluginSet, false, false, this._existingLiveDataFeeds);
            liveDataFeedDlg.Owner = this;

            liveDataFeedDlg.UseHeadRequest = true;
            bool? result = liveDataFeedDlg.ShowDialog();
            if (result == true)
            {
                LiveDataFeed liveDataFeed = liveDataFeedDlg.GetLiveDataFeed();
                // A new feed is kept only if the combo boxes would list it, using the same usage
                // test as cbLiveDataFeeds_Loaded; other results are discarded. An accepted feed
                // becomes a candidate in every loaded combo box, and it becomes the first row when
                // no rows exist yet.
                if (liveDataFeed.DataFeedUse == LiveDataFeed.DataFeedUsage.MRSS || liveDataFeed.DataFeedUse == LiveDataFeed.DataFeedUsage.MRSSWith4K ||
                    (this._allowUsageText && liveDataFeed.DataFeedUse == LiveDataFeed.DataFeedUsage.LiveDataFeed))
                {
                    // add the feed to this._existingLiveDataFeeds

                    this._existingLiveDataFeeds.Add(liveDataFeed);
                    this.AppendLiveDataFeedToComboBoxes(liveDataFeed);
                    this.UpdateAddLiveDataFeedEnabled();

                    // Make it the feed in _liveDataFeeds if there was no selected feed previously
                    if (this._liveDataFeeds.Count == 0)
                    {
                        this._liveDataFeeds.Add(liveDataFeed);
                        this.UpdateMoveIconsEnabled();
                    }
                }
            }
        }

        /// <summary>
        /// Builds a new set from every available feed, not only the listed ones. Their names differ,
        /// since a feed added here was checked against all of them.
        /// </summary>
        public LiveDataFeedSet LiveDataFeedSet
        {
            get
            {
                // Builds a new set, keyed by name, from all candidates, including feeds with no
                // row and feeds added here. Dictionary.Add throws if two candidates share a name.
                LiveDataFeedSet liveDataFeedSet = new LiveDataFeedSet();

                Dictionary<string, LiveDataFeed> liveDataFeedMap = liveDataFeedSet.LiveDataFeeds;

                foreach (LiveDataFeed liveDataFeed in this._existingLiveDataFeeds)
                {
                    liveDataFeedMap.Add(liveDataFeed.Name, liveDataFeed);
                }

                return liveDataFeedSet;
            }
        }
    }
}
