/*
 * Keeps one live data feed open for editing in the main window, using static state that Initialize
 * must set up before any other member is used. It holds the working feed, a copy taken at the last
 * load or save, and the file path last read or written. New, open and save refresh that copy after
 * their checks pass, so DataFeedIsDirty can compare the two to decide whether to prompt. Item
 * edits renumber the shared list and toggle move buttons recorded as they load, and
 * UploadToNetwork sends titles and descriptions to the network service as a new or replaced feed.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Collections.Generic;
using System.ComponentModel;

using BrightAuthor.ALROVIKServices;

namespace BrightAuthor
{
    public class DataFeedEditor
    {
        /// <summary>
        /// Main window whose list view, grid view, title and dispatcher all UI work goes through;
        /// null until Initialize runs.
        /// </summary>
        private static Window1 _mainWindow = null;
        private static NetworkMgr _networkMgr = null;
        /// <summary>
        /// Working feed bound to the list view; its Items collection is cleared and refilled in
        /// place, never replaced, so the binding made in Initialize stays valid.
        /// </summary>
        private static DataFeed _dataFeed = null;
        /// <summary>
        /// Copy of the feed as last created, loaded or saved, compared against the working feed to
        /// detect unsaved edits.
        /// </summary>
        private static DataFeed _baseDataFeed = null;
        /// <summary>
        /// Empty until a feed is read or saved; ExecuteSave treats the empty value as "never saved"
        /// and falls back to ExecuteSaveAs.
        /// </summary>
        private static string _dataFeedFilePath = String.Empty;
        private static RecentFileList _recentFileList = null;

        public static DataFeed DataFeed { get { return _dataFeed; } }

        /// <summary>
        /// Throws if Initialize has not run, since the working feed is still null.
        /// </summary>
        public static bool ItemsExist { get { return _dataFeed.Items.Count > 0; } }

        /// <summary>
        /// Move-up and move-down buttons registered per item by the _Loaded handlers, so enabling
        /// can be updated without searching the visual tree.
        /// </summary>
        private static Dictionary<DataFeedItem, Button> _mapDataFeedItemToMoveUpButton = new Dictionary<DataFeedItem, Button>();
        private static Dictionary<DataFeedItem, Button> _mapDataFeedItemToMoveDownButton = new Dictionary<DataFeedItem, Button>();

        public static RecentFileList RecentFiles { get { return _recentFileList; } }

        /// <summary>
        /// Must run once before any other member, because every other method reads the window,
        /// network manager, recent-file list or feed set here.
        /// </summary>
        public static void Initialize()
        {
            _mainWindow = Window1.GetInstance();
            _networkMgr = NetworkMgr.GetInstance();

            // Create the list of recent files
            _recentFileList = new RecentFileList(@"Software\\FenmeTec\\BrightAuthor", "f");

            // Create new data feed
            _dataFeed = new DataFeed
            {
                Name = BrightAuthorUtils.GetLocalizedString("NewFeed")
            };

            // Make _baseDataFeed exact copy of _dataFeed
            _baseDataFeed = _dataFeed.Copy();

            // Binds the list view to the items collection itself, so later adds, removes and moves
            // on that collection are what the list shows.
            _mainWindow.lvLiveDataFeedItems.ItemsSource = _dataFeed.Items;
        }

        public static void UpdateWindowTitle()
        {
            // For example a feed named Prices gives the title "Prices - BrightAuthor".
            _mainWindow.Title = _dataFeed.Name + " - BrightAuthor";
        }

        // Business Logic
        public static void NewDataFeed(string initialDir)
        {
            // If the user cancels the save prompt, or chooses to save and the save fails, the
            // current feed is left untouched.
            if (!ProceedWithClose(initialDir)) return;

            _dataFeed.Name = BrightAuthorUtils.GetLocalizedString("NewFeed");
            _dataFeed.Items.Clear();
            _dataFeedFilePath = string.Empty;

            // Taking the snapshot after the reset makes the empty feed count as clean, so closing
            // it straight away gives no prompt.
            _baseDataFeed = _dataFeed.Copy();
            UpdateWindowTitle();
        }

        /// <summary>
        /// Looks up the named text box inside the row's visual tree and gives it keyboard focus;
        /// nothing happens if no TextBox by that name is found.
        /// </summary>
        private static void SetFocus (ListViewItem lvi, string txtBoxName)
        {
			// find text box, set focus
			FrameworkElement frameworkElementTextBox = BrightAuthorUtils.FindFrameworkElement (lvi, "TextBox", txtBoxName);
			if(frameworkElementTextBox is TextBox)
			{
				TextBox txtBox = frameworkElementTextBox as TextBox;

				txtBox.Focus ();
			}
        }
        
        private static void SetTitleFocus (ListViewItem lvi)
        {
            SetFocus (lvi, "txtBoxDataFeedItemTitle");
        }

        private static void SetValueFocus (ListViewItem lvi)
        {
            SetFocus (lvi, "txtBoxDataFeedItemDescription");
        }

        /// <summary>
        /// Sizes the description box to the fourth grid column minus 20, so a 220-wide column gives
        /// a 200-wide box; a width of 20 or less, or NaN for an auto-sized column, fails the test
        /// and leaves the box as it is.
        /// </summary>
        private static void SetValueColumnWidth (ListViewItem lvi)
        {
            // find text box, set it's width based on column size
            FrameworkElement frameworkElementTextBox = BrightAuthorUtils.FindFrameworkElement (lvi, "TextBox", "txtBoxDataFeedItemDescription");
            if(frameworkElementTextBox is TextBox)
            {
                TextBox txtBox = frameworkElementTextBox as TextBox;
                
                GridView gridView = _mainWindow.liveDataFeedItemsGridView;

                if(gridView.Columns[3].Width > 20)
                    txtBox.Width = gridView.Columns[3].Width - 20;
            }
        }
        

        /// <summary>
        /// When ReadXML returns null nothing changes: the path, items, snapshot and title all keep
        /// their previous values.
        /// </summary>
        private static void ReadDataFeed(string dataFeedFilePath)
        {
            // Read data feed from XML file
            DataFeed dataFeed = DataFeed.ReadXML(dataFeedFilePath);
            if (dataFeed != null)
            {
                _dataFeed.Name = dataFeed.Name;
                _dataFeedFilePath = dataFeedFilePath;
                _dataFeed.Items.Clear();

                // Items are copied into the existing collection rather than swapping the feed,
                // keeping the list view binding intact.
                foreach (DataFeedItem dataFeedItem in dataFeed.Items)
                {
                    _dataFeed.Items.Add(dataFeedItem);
                }

                _baseDataFeed = _dataFeed.Copy();
                _recentFileList.InsertFile(_dataFeedFilePath, 5);

                // set focus from UI-thread
                MyDelegateType myDelegate = () =>
                {
                    // set focus and width of each of the edit boxes
                    for (int index = 0; index < _dataFeed.Items.Count; index++)
                    {
                        ListViewItem lvi = (ListViewItem)_mainWindow.lvLiveDataFeedItems.ItemContainerGenerator.ContainerFromIndex(index);

                        if (lvi != null)
                        {
                            // Each call moves focus, so after the loop the last generated row's
                            // title box is the one left focused.
                            SetTitleFocus(lvi);
                            SetValueColumnWidth(lvi);
                        }
                    }
                };
                // BeginInvoke takes a Delegate, so the lambda is typed as MyDelegateType to be
                // passed here.
                _mainWindow.Dispatcher.BeginInvoke(myDelegate, System.Windows.Threading.DispatcherPriority.SystemIdle);

                UpdateWindowTitle();
            }
        }

        public static void OpenDataFeed(string initialDir)
        {
            // Prompt for file to open
            System.Windows.Forms.OpenFileDialog openFileDlg = new System.Windows.Forms.OpenFileDialog
            {
                Filter = "Live Data Feed Files (*.xml)|*.xml|All files (*.*)|*.*",
                InitialDirectory = initialDir,
                Title = BrightAuthorUtils.GetLocalizedString("OpenDataFeed")
            };

            System.Windows.Forms.DialogResult result = openFileDlg.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // The chosen folder is remembered before the dirty check, so it is kept even if
                // the user then cancels the save prompt.
                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.LiveDataFeed, System.IO.Path.GetDirectoryName(openFileDlg.FileName));

                if (!ProceedWithClose(initialDir)) return;

                ReadDataFeed(openFileDlg.FileName);
            }
        }

        /// <summary>
        /// Opens a known path without a dialog; the current feed is kept if the save prompt is
        /// cancelled or its save fails.
        /// </summary>
        public static void OpenDataFeed(string initialDir, string dataFeedFilePath)
        {
            if(!ProceedWithClose(initialDir))
                return;
            
			ReadDataFeed(dataFeedFilePath);
        }

        /// <summary>
        /// Stops at the first item with an empty title or description, or whose title repeats an
        /// earlier one, shows a message, focuses the offending box when its row exists, and returns
        /// false; otherwise returns true.
        /// </summary>
        private static bool ValidateEntries()
        {
            // Used only as a set of titles already seen; the default comparer is case-sensitive,
            // so "Price" and "price" are not counted as duplicates.
            Dictionary<string, string> titleDictionary = new Dictionary<string, string>();

            foreach (DataFeedItem dataFeedItem in _dataFeed.Items)
            {
                if (String.IsNullOrEmpty(dataFeedItem.Title) || String.IsNullOrEmpty(dataFeedItem.Description))
                {
                    System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("FeedItemsRequireTitleValue"), "BrightAuthor", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);

                    // find the listviewitem that needs the focus
                    ListViewItem lvi = (ListViewItem)_mainWindow.lvLiveDataFeedItems.ItemContainerGenerator.ContainerFromItem(dataFeedItem);

					if (lvi != null)
					{
                        // An empty title is focused first; the description box gets focus only
                        // when the title is filled in.
                        if (String.IsNullOrEmpty (dataFeedItem.Title))
                            SetTitleFocus(lvi);
                        else
                            SetValueFocus(lvi);
					}

                    return false;
                }

                if (titleDictionary.ContainsKey(dataFeedItem.Title))
                {
                    System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("FeedItemsDuplicateTitle"), "BrightAuthor", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);

                    // find the listviewitem that needs the focus
                    ListViewItem lvi = (ListViewItem)_mainWindow.lvLiveDataFeedItems.ItemContainerGenerator.ContainerFromItem(dataFeedItem);

                    if (lvi != null)
                        SetTitleFocus(lvi);

                    return false;
                }

                titleDictionary.Add(dataFeedItem.Title, dataFeedItem.Title);
            }

            return true;
        }

        /// <summary>
        /// Returns true only when the feed is written; validation errors, a name of 50 characters
        /// or more, or a failed write return false and leave the snapshot as it was.
        /// </summary>
        public static bool ExecuteSave(string initialDir)
        {
            if (!ValidateEntries()) return false;

            // A feed never saved has no path, so save becomes save-as, which prompts for a file.
            if (_dataFeedFilePath == String.Empty) return ExecuteSaveAs(initialDir);

            if (_dataFeed.Name.Length >= 50)
            {
                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("DataFeedNameLengthLimit"), "BrightAuthor", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                return false;
            }

            if (!WriteDataFeedFile(_dataFeedFilePath, _dataFeed.Name))
            {
                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("SaveFailure"));
                return false;
            }

            // Refreshing the snapshot and recent-file list only after a successful write keeps the
            // feed marked dirty when writing fails.
            _baseDataFeed = _dataFeed.Copy();
            _recentFileList.InsertFile(_dataFeedFilePath, 5);

            return true;
        }

        /// <summary>
        /// Returns false on validation failure, a cancelled dialog, a name that is too long, a
        /// failed write or any exception, which is traced and reported through the app's trace
        /// listener.
        /// </summary>
        public static bool ExecuteSaveAs(string initialDir)
        {
            if (!ValidateEntries()) return false;

            try
            {
                // Prompt for file to save as
                System.Windows.Forms.SaveFileDialog saveFileDlg = new System.Windows.Forms.SaveFileDialog
                {
                    Filter = "Live Data Feed Files (*.xml)|*.xml|All files (*.*)|*.*"
                };

                // Starts in the caller's folder for a feed never saved, otherwise in the folder of
                // its current file.
                if (_dataFeedFilePath == String.Empty)
                {
                    saveFileDlg.InitialDirectory = initialDir;
                }
                else
                {
                    saveFileDlg.InitialDirectory = System.IO.Path.GetDirectoryName(_dataFeedFilePath);
                }

                saveFileDlg.FileName = _dataFeed.Name;

                System.Windows.Forms.DialogResult result = saveFileDlg.ShowDialog();
                if (result == System.Windows.Forms.DialogResult.OK)
                {
                    BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.LiveDataFeed, System.IO.Path.GetDirectoryName(saveFileDlg.FileName));

                    // Get data feed file's path, name and extension
                    string dataFeedFilePath = saveFileDlg.FileName;

                    // The feed is renamed after the chosen file, so saving as Prices.xml gives the
                    // name "Prices"; names of 50 characters or more are rejected before anything
                    // is written.
                    string dataFeedName = System.IO.Path.GetFileNameWithoutExtension(dataFeedFilePath);

                    if(dataFeedName.Length >= 50)
                    {
                        System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("DataFeedNameLengthLimit"), "BrightAuthor", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        return false;
                    }

                    _dataFeed.Name = dataFeedName;

                    if (!WriteDataFeedFile(dataFeedFilePath, dataFeedName))
                    {
                        System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("SaveFailure"));
                        return false;
                    }

                    // Save path to .xml file (so we can reuse when we save)
                    _dataFeedFilePath = dataFeedFilePath;

                    _baseDataFeed = _dataFeed.Copy();
                    _recentFileList.InsertFile(_dataFeedFilePath, 5);

                    UpdateWindowTitle();
                }
                else
                    return false;
            }
            catch (Exception ex)
            {
                System.Diagnostics.Trace.WriteLine("Exception in SaveAsLiveDataFeed");
                App.myTraceListener.Assert(false, ex.ToString());
                return false;
            }
            return true;
        }

        private static bool WriteDataFeedFile(string filePath, string feedName)
        {
            return _dataFeed.WriteToXml(filePath, feedName);
        }

        /// <summary>
        /// The new item's Index is one-based, one past the current count, so the first item gets 1
        /// and a fourth item gets 4.
        /// </summary>
        public static void AddDataFeedItem()
        {
            DataFeedItem dataFeedItem = new DataFeedItem
            {
                Title = String.Empty,
                Description = String.Empty,
                Index = _dataFeed.Items.Count + 1
            };

            _dataFeed.Items.Add(dataFeedItem);

            // set focus from UI-thread
            MyDelegateType myDelegate = () =>
            {
                ListViewItem lvi = (ListViewItem)_mainWindow.lvLiveDataFeedItems.ItemContainerGenerator.ContainerFromIndex(_dataFeed.Items.Count - 1);

                if (lvi != null)
                {
                    SetTitleFocus(lvi);
                    SetValueColumnWidth(lvi);
                }
            };
            _mainWindow.Dispatcher.BeginInvoke(myDelegate, System.Windows.Threading.DispatcherPriority.SystemIdle);
        }

        /// <summary>
        /// Only a Hyperlink whose Tag is an item in the feed removes anything; other senders or
        /// unknown items are ignored.
        /// </summary>
        public static void DeleteDataFeedItem(object sender)
        {
            if (sender is System.Windows.Documents.Hyperlink)
            {
                DataFeedItem dataFeedItem = (sender as System.Windows.Documents.Hyperlink).Tag as DataFeedItem;

                int index = _dataFeed.Items.IndexOf(dataFeedItem);

                if (index >= 0)
                {
                    _dataFeed.Items.Remove(dataFeedItem);

                    // Renumbers every item after the removed one; with indices 1, 2, 3, removing
                    // the second leaves 1, 3, which becomes 1, 2.
                    for(; index < _dataFeed.Items.Count ; index++)
                    {
                        _dataFeed.Items[index].Index = _dataFeed.Items[index].Index - 1;
                    }

                    UpdateMoveUpIconsEnabled();
                    UpdateMoveDownIconsEnabled();
                }
            }
        }

        /// <summary>
        /// Enables each registered up button except the one for the first item; items whose button
        /// has not loaded yet are skipped.
        /// </summary>
        private static void UpdateMoveUpIconsEnabled()
        {
            // First item should not have its "up" button enabled
            for (int index = 0; index < _dataFeed.Items.Count; index++)
            {
                if (_mapDataFeedItemToMoveUpButton.ContainsKey(_dataFeed.Items[index]))
                {
                    Button btn = _mapDataFeedItemToMoveUpButton[_dataFeed.Items[index]];
                    if (index == 0)
                        btn.IsEnabled = false;
                    else
                        btn.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// Enables each registered down button except the one for the last item; items whose button
        /// has not loaded yet are skipped.
        /// </summary>
        private static void UpdateMoveDownIconsEnabled()
        {
            // Last item should not have its "down" button enabled
            for (int index = 0; index < _dataFeed.Items.Count; index++)
            {
                if (_mapDataFeedItemToMoveDownButton.ContainsKey(_dataFeed.Items[index]))
                {
                    Button btn = _mapDataFeedItemToMoveDownButton[_dataFeed.Items[index]];
                    if (index == _dataFeed.Items.Count - 1)
                        btn.IsEnabled = false;
                    else
                        btn.IsEnabled = true;
                }
            }
        }

        /// <summary>
        /// The sender must be a Button whose Tag is the item; the first item, or an item not in the
        /// list, is left in place.
        /// </summary>
        public static void MoveDataFeedItemUp(object sender)
        {
            if (_dataFeed.Items.Count <= 1) return;

            DataFeedItem dataFeedItem = (sender as System.Windows.Controls.Button).Tag as DataFeedItem;
            int index = _dataFeed.Items.IndexOf(dataFeedItem);

            if (index <= 0) return;

            _dataFeed.Items.RemoveAt(index);
            _dataFeed.Items.Insert(index - 1, dataFeedItem);

            // After the swap the moved item sits at index - 1 and its Index drops by one, while
            // the displaced item at index rises by one; an item with Index 3 moved above one with
            // Index 2 ends with 2 and the other with 3.
            _dataFeed.Items[index - 1].Index = _dataFeed.Items[index - 1].Index - 1;
            _dataFeed.Items[index].Index = _dataFeed.Items[index].Index + 1;
        }

        /// <summary>
        /// Runs as each row's up button loads, recording it for its item and refreshing every up
        /// button so only the first stays disabled.
        /// </summary>
        public static void MoveDataFeedItemUp_Loaded(object sender)
        {
            if(sender is System.Windows.Controls.Button)
            {
                System.Windows.Controls.Button btn = sender as System.Windows.Controls.Button;
                DataFeedItem dataFeedItem = btn.Tag as DataFeedItem;
                _mapDataFeedItemToMoveUpButton[dataFeedItem] = btn;
                UpdateMoveUpIconsEnabled();
            }
        }

        public static void MoveDataFeedItemDown(object sender)
        {
            if (_dataFeed.Items.Count <= 1) return;

            DataFeedItem dataFeedItem = (sender as System.Windows.Controls.Button).Tag as DataFeedItem;
            int index = _dataFeed.Items.IndexOf(dataFeedItem);

            if (index < 0) return;

            // The last item cannot move further down.
            if (index + 1 >= _dataFeed.Items.Count) return;

            _dataFeed.Items.RemoveAt(index);
            _dataFeed.Items.Insert(index + 1, dataFeedItem);

            // The displaced item now at index moves up one place and its Index drops by one; the
            // moved item at index + 1 gains one.
            _dataFeed.Items[index].Index = _dataFeed.Items[index].Index - 1;
            _dataFeed.Items[index + 1].Index = _dataFeed.Items[index + 1].Index + 1;
        }

        /// <summary>
        /// Records each row's down button as it loads, then refreshes all down buttons so only the
        /// last is disabled.
        /// </summary>
        public static void MoveDataFeedItemDown_Loaded(object sender)
        {
            if (sender is System.Windows.Controls.Button)
            {
                System.Windows.Controls.Button btn = sender as System.Windows.Controls.Button;
                DataFeedItem dataFeedItem = btn.Tag as DataFeedItem;
                _mapDataFeedItemToMoveDownButton[dataFeedItem] = btn;
                UpdateMoveDownIconsEnabled();
            }
        }

        public static bool DataFeedIsDirty()
        {
            // Dirty means the working feed differs from the snapshot taken at the last new, load
            // or save.
            return !_dataFeed.IsEqual(_baseDataFeed);
        }

        /// <summary>
        /// Returns true when the caller may discard the current feed: it is clean, the user chose
        /// No, or chose Yes and the save succeeded; Cancel or a failed or cancelled save returns
        /// false.
        /// </summary>
        public static bool ProceedWithClose(string initialDir)
        {
            if (DataFeedIsDirty())
            {
                System.Windows.MessageBoxResult result = System.Windows.MessageBox.Show(String.Format(BrightAuthorUtils.GetLocalizedString("SaveChangesDataFeed"), _dataFeed.Name), "BrightAuthor", System.Windows.MessageBoxButton.YesNoCancel, System.Windows.MessageBoxImage.Exclamation);

                if (result == System.Windows.MessageBoxResult.Yes)
                {
                    return ExecuteSave(initialDir);
                }
                else if (result == System.Windows.MessageBoxResult.Cancel)
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Does nothing unless signed in, possibly after a sign-in prompt. A dirty feed must be
        /// saved first, and the user must confirm after saving, before anything is uploaded.
        /// </summary>
        public static void UploadToNetwork(string initialDir)
        {
            if (!_networkMgr.SignedInToBNM)
                if (!_mainWindow.SignInToBNM()) return;

            if (DataFeedIsDirty())
            {
                // Only Yes continues; No and Cancel both end the upload, so unsaved edits are
                // never uploaded.
                if (System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("SaveDataFeed"), BrightAuthorUtils.GetLocalizedString("Save"), System.Windows.MessageBoxButton.YesNoCancel, System.Windows.MessageBoxImage.Question) == System.Windows.MessageBoxResult.Yes)
                {
                    if (ExecuteSave(initialDir))
                    {
                        if (System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("DataFeedSaved"), BrightAuthorUtils.GetLocalizedString("SaveComplete"), System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Question) != System.Windows.MessageBoxResult.OK)
                        {
                            return;
                        }
                    }
                    else { return; }
                }
                else { return; }
            }

            // Kept outside the try so the catch block can close a wait dialog that is still open
            // when a service call throws.
            PleaseWaitDlg pleaseWaitDlg = null;

            try
            {
                pleaseWaitDlg = new PleaseWaitDlg();
                pleaseWaitDlg.Owner = _mainWindow;
                pleaseWaitDlg.Show();

                LiveTextFeed feed = null;
                LiveTextFeed[] textFeeds = _networkMgr.BNMService.GetLiveTextFeeds(_networkMgr.BNMCredentials);

                pleaseWaitDlg.Close();
                pleaseWaitDlg = null;

                // The first network feed with exactly the same name is treated as the one to
                // replace.
                foreach (LiveTextFeed tFeed in textFeeds)
                {
                    if (tFeed.Name == _dataFeed.Name)
                    {
                        feed = tFeed;
                        break;
                    }
                }

                // Each item becomes one key/value pair, title as key and description as value, in
                // list order.
                List<StringPair> pairs = new List<StringPair>();
                foreach (DataFeedItem item in _dataFeed.Items)
                {
                    pairs.Add(new StringPair { Key = item.Title, Value = item.Description });
                }
                StringPair[] feedValues = pairs.ToArray();

                if (feed != null)
                {
                    // Replacing an existing network feed needs OK; any other answer ends the
                    // upload with nothing sent.
                    if (System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("LiveDataFeedOnNetwork"), BrightAuthorUtils.GetLocalizedString("Overwrite"), System.Windows.MessageBoxButton.OKCancel, System.Windows.MessageBoxImage.Question) != System.Windows.MessageBoxResult.OK)
                    {
                        return;
                    }

                    pleaseWaitDlg = new PleaseWaitDlg();
                    pleaseWaitDlg.Owner = _mainWindow;
                    pleaseWaitDlg.Show();

                    // Updates the existing feed by its Id, sending the current name and all pairs.
                    bool result = _networkMgr.BNMService.UpdateLiveTextFeed(_networkMgr.BNMCredentials, feed.Id, _dataFeed.Name, feedValues);

                    pleaseWaitDlg.Close();
                    pleaseWaitDlg = null;

                    if (!result)
                    {
                        System.Diagnostics.Trace.WriteLine("UpdateLiveTextFeed returned false");
                        System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("LiveDataFeedUpdateError"), "BrightAuthor", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        return;
                    }
                }
                else
                {
                    pleaseWaitDlg = new PleaseWaitDlg();
                    pleaseWaitDlg.Owner = _mainWindow;
                    pleaseWaitDlg.Show();

                    // No feed of this name was found, so a new one is created; a null result is
                    // treated as failure.
                    LiveTextFeed createdFeed = _networkMgr.BNMService.CreateLiveTextFeed(_networkMgr.BNMCredentials, _dataFeed.Name, feedValues);

                    pleaseWaitDlg.Close();
                    pleaseWaitDlg = null;

                    if (createdFeed == null)
                    {
                        System.Diagnostics.Trace.WriteLine("CreateLiveTextFeed returned null");
                        System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("LiveDataFeedCreateError"), "BrightAuthor", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        return;
                    }
                }

                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("UploadComplete"),
                               "BrightAuthor", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Asterisk);
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("Exception in DataFeedEditor::UploadToNetwork: " + e.Message);
                if (pleaseWaitDlg != null) pleaseWaitDlg.Close();

                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("UploadError"), "BrightAuthor", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }

        /// <summary>
        /// Enter adds a new empty item and is marked handled so it goes no further.
        /// </summary>
        public static void KeyDown(System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Return)
            {
                AddDataFeedItem();
                e.Handled = true;
            }
        }

        /// <summary>
        /// Parameterless delegate type for the lambdas passed to Dispatcher.BeginInvoke.
        /// </summary>
        public delegate void MyDelegateType();

    }
}
