/*
 * Edits a list of synchronization folder paths and an on/off switch. The paths live in an
 * ObservableCollection shown in lbSyncFolders. The list box gets that collection as ItemsSource
 * only when SyncFolders is assigned, so callers set it before showing the dialog. Adding uses a
 * Windows Forms folder browser and rejects a path already in the list. Deleting removes every
 * selected entry. OK only sets DialogResult, and the caller reads SyncFolders and
 * SynchronizationEnabled afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Collections.ObjectModel;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for SyncSetupDlg.xaml
    /// </summary>
    public partial class SyncSetupDlg : Window
    {
        public SyncSetupDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Starting with an empty collection lets Add work even if SyncFolders is never assigned.
        /// </summary>
        private ObservableCollection<string> _syncFolders = new ObservableCollection<string>();
        public ObservableCollection<string> SyncFolders
        {
            get { return _syncFolders; }
            set 
            {
                _syncFolders = value;
                // The dialog edits the caller's collection object directly, so adds and deletes
                // show up in it without any copy back.
                lbSyncFolders.ItemsSource = _syncFolders; 
            }
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        private void btnAddFolder_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
            // The browser opens at the user's Personal folder, and creating new folders from it is
            // turned off.
            folderBrowserDialog.SelectedPath = Environment.GetFolderPath(Environment.SpecialFolder.Personal);
            folderBrowserDialog.ShowNewFolderButton = false;
            folderBrowserDialog.Description = "Select a synchronization folder";
            System.Windows.Forms.DialogResult result = folderBrowserDialog.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                string theFolder = folderBrowserDialog.SelectedPath;
                // The duplicate check compares exact path strings.
                if (_syncFolders.Contains(theFolder))
                {
                    MessageBox.Show("The selected folder is already in the list", "Duplicate folder", MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    return;
                }
                _syncFolders.Add(theFolder);
            }
        }

        private void btnDeleteFolder_Click(object sender, RoutedEventArgs e)
        {
            System.Collections.IList selectedItems = lbSyncFolders.SelectedItems;
            // Removing an entry changes lbSyncFolders.SelectedItems, so the selection is copied
            // first instead of being enumerated while it is modified.
            List<string> lst = new List<string>();
            foreach (string s in selectedItems)
                lst.Add(s);
            foreach (string s in lst)
                _syncFolders.Remove(s);
        }

        public bool SynchronizationEnabled
        {
            // IsChecked is a nullable bool, and only an explicit true counts as enabled.
            get { return (rbEnable.IsChecked == true); }
            set
            {
                // Setting both radio buttons explicitly keeps them in the matching state whatever
                // their previous values were.
                if (value)
                {
                    rbEnable.IsChecked = true;
                    rbDisable.IsChecked = false;
                }
                else
                {
                    rbEnable.IsChecked = false;
                    rbDisable.IsChecked = true;
                }
            }
        }
    }
}
