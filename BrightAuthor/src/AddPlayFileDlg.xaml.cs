/*
 * Edits a table of keyed media files for one media type ("video", "image" or "audio"), along with
 * a state name, a command list and, for images, a slide transition. The table lives in an
 * ObservableCollection that is bound to the list view. Rows are added one at a time through
 * AddPlayFileItemDlg or in bulk from a CSV file, and the Delete key removes them. Callers load and
 * read the table through FilesTable and the other properties, and the OK button sets DialogResult
 * only after validation passes. Two small undo commands store a callback and the state it needs,
 * and replay them when UndoCommand runs.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Windows.Input;
using System.Collections.ObjectModel;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for AddPlayFileDlg.xaml
    /// </summary>
    public partial class AddPlayFileDlg : Window
    {
        /// <summary>
        /// mediaType picks the header icon and decides whether the slide-transition controls appear
        /// and whether the display-mode column stays. An unrecognized value gets the video icon,
        /// but because it is not "video" it still loses that column.
        /// </summary>
        public AddPlayFileDlg(string mediaType)
        {
            // Kept for the life of the dialog: import and the column layout both check it against
            // the file type of each row.
            _mediaType = mediaType;
            
            InitializeComponent();

            Image image = null;
            try
            {
                switch(mediaType)
                {
                    case "video":
                        image = (Image)Application.Current.FindResource("icon_mediaLarge_video");
                        break;

                    case "image":
                        image = (Image)Application.Current.FindResource("icon_mediaSmall_images");
                        // Only image tables show the transition controls; the SlideTransition
                        // property still reads and writes cbSlideTransition for every media type.
                        tbSlideTransition.Visibility = Visibility.Visible;
                        cbSlideTransition.Visibility = Visibility.Visible;
                        break;

                    case "audio":
                        image = (Image)Application.Current.FindResource("icon_mediaLarge_audio");
                        break;

                    default:
                        image = (Image)Application.Current.FindResource("icon_mediaLarge_video");
                        break;
                }                    
            }
            catch (Exception e)
            {
                // A failed resource lookup or Image cast is reported to the user and written to
                // the trace listener instead of being rethrown.
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ProgramError"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Stop);
                System.Diagnostics.Trace.WriteLine("Exception in AddPlayFileDlg.xaml.cs when trying to read resources");
                App.myTraceListener.Assert(false, e.ToString());
            }

            imgMedia.Source = image.Source;

            if (_mediaType != "video")
            {
                // Index 2 is the display-mode column. After it is removed only the key and path
                // columns remain, which is why InitializeColumnHeaders checks Count.
                filesTableGridView.Columns.RemoveAt(2);
            }

            // Because the collection is observable, every Add, Remove or Clear on
            // _fileTableEntryList updates the list view without any further call.
            lvFilesTable.ItemsSource = _fileTableEntryList;
            
            // Runs after the possible column removal, so headers are set only on the columns that
            // actually exist.
            InitializeColumnHeaders();
        }

        /// <summary>
        /// Headers are assigned by position: 0 is the key, 1 is the file path, and 2 is the display
        /// mode only when the constructor kept that column.
        /// </summary>
        private void InitializeColumnHeaders()
        {
            GridViewColumn col0 = filesTableGridView.Columns[0];
            col0.Header = BrightAuthorUtils.GetLocalizedString("Key");

            GridViewColumn col1 = filesTableGridView.Columns[1];
            col1.Header = BrightAuthorUtils.GetLocalizedString("FilePath");

            if (filesTableGridView.Columns.Count > 2)
            {
                GridViewColumn col2 = filesTableGridView.Columns[2];
                col2.Header = BrightAuthorUtils.GetLocalizedString("DisplayMode");;
            }
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // The state name is checked first, so the command list is not validated while the name
            // is blank. Either failure returns and leaves the dialog open.
            if (ErrorsFound())
            {
                return;
            }

            bool commandsValidated = fenmeTecCommands.Validate();
            if (!commandsValidated)
            {
                return;
            }

            DialogResult = true;
        }

        /// <summary>
        /// The only rule is a non-empty name, so a name of spaces passes because its Length is
        /// above zero. On failure it shows a message, moves focus to the box and returns true.
        /// </summary>
        private bool ErrorsFound()
        {
            if (txtBoxStateName.Text.Length == 0)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("StateNameNotBlank"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);

                txtBoxStateName.Focus();
                return true;
            }

            return false;
        }

        /// <summary>
        /// Passes straight through to the fenmeTecCommands control; this property makes no copy of
        /// the list.
        /// </summary>
        public List<FenmeTecCmd> FenmeTecCmds
        {
            get
            {
                return (fenmeTecCommands.FenmeTecCmds);
            }

            set
            {
                fenmeTecCommands.FenmeTecCmds = value;
            }
        }

        /// <summary>
        /// Imports CSV rows of the form key,folder,filename[,displayMode]. Each row is checked,
        /// then appended, or, on a key conflict, handled as the user chooses. Invalid rows raise a
        /// message and are skipped, and the rest of the file continues.
        /// </summary>
        private void btnImport_Click(object sender, RoutedEventArgs e)
        {
            // I need a lookup table in order to check for duplicate keys
            Dictionary<string, FileTableEntry> filesLookup = new Dictionary<string, FileTableEntry>();
            // Builds a key lookup from the current table. If the table already holds a duplicate
            // key, the first entry wins and later ones are only traced.
            foreach (FileTableEntry fileTableEntry in _fileTableEntryList)
            {
                FileTableEntry castedFileTableEntry = fileTableEntry;
                string key = castedFileTableEntry.Key;
                if (filesLookup.ContainsKey(key))
                {
                    System.Diagnostics.Trace.WriteLine("Duplicate key found when launching import - key = " + key);
                }
                else
                {
                    filesLookup.Add(key, castedFileTableEntry);
                }
            }

            // Create OpenFileDialog 
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();

            // Set filter for file extension 
            dlg.Filter = "CSV Files (*.csv)|*.csv";

            // Display OpenFileDialog by calling ShowDialog method 
            System.Windows.Forms.DialogResult result = dlg.ShowDialog();

            if (result == System.Windows.Forms.DialogResult.OK)
            {
                try
                {
                    StreamReader srImportCsv = File.OpenText(dlg.FileName);
                    string line;
                    while ((line = srImportCsv.ReadLine()) != null)
                    {
                        // Every comma separates fields and no quoting is recognized. For example,
                        // "k1,C:\media,clip.mp4,3D Side-by-Side" gives four fields.
                        string[] fields = line.Split(',');
                        int numFields = fields.Length;
                        // A blank line splits into a single field, so it also lands here and shows
                        // the format error.
                        if (numFields < 3)
                        {
                            MessageBox.Show(BrightAuthorUtils.GetLocalizedString("PlayFileImproperlyFormattedTable"), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Stop);
                        }
                        else
                        {
                            bool fileTableFileIsValid = true;

                            string key = fields[0];
                            string filePath = fields[1];
                            string filename = fields[2];
                            // The mode defaults to "2d" when the fourth field is missing or empty.
                            // Lowercasing makes the match case-insensitive, so "3D Side-by-Side"
                            // becomes "3d side-by-side".
                            string videoDisplayMode = "2d";
                            if (numFields > 3)
                            {
                                if (!string.IsNullOrEmpty(fields[3]))
                                {
                                    videoDisplayMode = fields[3].ToLower();
                                }
                            }

                            string fileType = string.Empty;
                            // The extension and the dialog's media type must agree. For example, a
                            // .jpg row in a video dialog falls through to the invalid-type branch.
                            // For image and audio rows the display mode is kept as the lowercased
                            // text, without checking it.
                            if (BrightAuthorUtils.IsImageFile(filename) && (_mediaType == "image"))
                            {
                                fileType = "image";
                            }
                            else if (BrightAuthorUtils.IsVideoFile(filename) && (_mediaType == "video"))
                            {
                                fileType = "video";

                                // Only these three spellings are accepted; a value such as "3d"
                                // shows a message and the row is dropped.
                                if (videoDisplayMode != "2d" && videoDisplayMode != "3d top-over-bottom" && videoDisplayMode != "3d side-by-side")
                                {
                                    string localizedString = BrightAuthorUtils.GetLocalizedString("PlayFileInvalidVideoFormat");
                                    string msg = String.Format(localizedString, videoDisplayMode);
                                    MessageBox.Show(msg, BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Stop);
                                    fileTableFileIsValid = false;
                                }
                                else
                                {
                                    // Turns the accepted text into the stored codes "2D", "3DTOB"
                                    // and "3DSBS". The default cannot be reached because of the
                                    // check above.
                                    switch(videoDisplayMode)
                                    {
                                        case "2d":
                                            videoDisplayMode = "2D";
                                            break;

                                        case "3d top-over-bottom":
                                            videoDisplayMode = "3DTOB";
                                            break;

                                        case "3d side-by-side":
                                            videoDisplayMode = "3DSBS";
                                            break;
                               
                                        default:
                                            videoDisplayMode = "2D";
                                            break;
                                    }
                                }
                            }
                            else if (BrightAuthorUtils.IsAudioFile(filename) && (_mediaType == "audio"))
                            {
                                fileType = "audio";
                            }
                            else
                            {
                                string localizedString = BrightAuthorUtils.GetLocalizedString("PlayFileInvalidFileType");
                                string msg = String.Format(localizedString, filename);
                                MessageBox.Show(msg, BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Stop);
                                fileTableFileIsValid = false;
                            }

                            if (fileTableFileIsValid)
                            {
                                // The stored FilePath is the combined absolute path, not the
                                // folder. If the filename field is itself rooted, Path.Combine
                                // returns it unchanged.
                                string absFilePath = Path.Combine(filePath, filename);
                                // A file that does not exist on disk shows a message and the row
                                // is skipped.
                                if (!File.Exists(absFilePath))
                                {
                                    string localizedString = BrightAuthorUtils.GetLocalizedString("PlayFileFileNotFound");
                                    string msg = String.Format(localizedString, absFilePath);
                                    MessageBox.Show(msg, BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Stop);
                                }
                                else
                                {
                                    bool insertEntry = true;

                                    // Handle entries with duplicate keys.
                                    if (filesLookup.ContainsKey(key))
                                    {
                                        FileTableEntry dupEntry = filesLookup[key];
                                        string dupAbsFilePath = dupEntry.FilePath;
                                        string localizedString = BrightAuthorUtils.GetLocalizedString("PlayFileDuplicateKeyFoundTranslateMe");
                                        string msg = String.Format(localizedString, key, absFilePath, dupAbsFilePath);
                                        MessageBoxResult messageBoxResult = MessageBox.Show(msg, BrightAuthorUtils.GetLocalizedString("PlayFileConflict"), MessageBoxButton.YesNo, MessageBoxImage.Warning);
                                        if (messageBoxResult == MessageBoxResult.Yes)
                                        {
                                            // Remove dup key and continue - the new entry will be inserted
                                            _fileTableEntryList.Remove(dupEntry);
                                            filesLookup.Remove(key);
                                        }
                                        else
                                        {
                                            insertEntry = false;
                                        }
                                    }

                                    if (insertEntry)
                                    {
                                        FileTableEntry newFileTableEntry = new FileTableEntry
                                        {
                                            Key = key,
                                            FilePath = absFilePath,
                                            VideoDisplayMode = videoDisplayMode,
                                            FileType = fileType
                                        };

                                        _fileTableEntryList.Add(newFileTableEntry);
                                        // Recording the key here means a later row in the same CSV
                                        // with the same key also triggers the conflict prompt.
                                        filesLookup.Add(key, newFileTableEntry);
                                    }
                                }
                            }
                        }
                    }

                    // Rows added before an exception stay in the table, because the catch below
                    // only reports the error.
                    srImportCsv.Close();
                }
                catch (Exception ex)
                {
                    MessageBox.Show(ex.Message, BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Stop);
                }
            }
        }

        public string StateName
        {
            get
            {
                return (txtBoxStateName.Text);
            }

            set
            {
                txtBoxStateName.Text = value;
            }
        }

        /// <summary>
        /// The getter returns a new dictionary keyed by Key, holding copies of the entries with Key
        /// left unset. The setter clears the list and rebuilds it from copies, with Key taken from
        /// each dictionary key. As a result, the caller's objects and the dialog's rows are never
        /// shared.
        /// </summary>
        public Dictionary<string, FileTableEntry> FilesTable
        {
            get
            {
                Dictionary<string, FileTableEntry> filesTable = new Dictionary<string, FileTableEntry>();

                foreach (FileTableEntry fileTableEntry in _fileTableEntryList)
                {
                    filesTable.Add(fileTableEntry.Key, new FileTableEntry() { FilePath = fileTableEntry.FilePath, VideoDisplayMode = fileTableEntry.VideoDisplayMode, FileType = fileTableEntry.FileType });
                }
                return (filesTable);
            }

            set
            {
                _fileTableEntryList.Clear();

                foreach (KeyValuePair<string, FileTableEntry> entry in value)
                {
                    FileTableEntry fileTableEntry = entry.Value;
                    _fileTableEntryList.Add(new FileTableEntry() { Key = entry.Key, FilePath = fileTableEntry.FilePath, VideoDisplayMode = fileTableEntry.VideoDisplayMode, FileType = fileTableEntry.FileType });

                }
            }
        }

        /// <summary>
        /// Deletes every selected row when Delete is pressed.
        /// </summary>
        private void lvFilesTable_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Delete)
            {
                // The selection is copied first, because removing an entry from the bound
                // collection also changes SelectedItems, which would otherwise be enumerated while
                // it changes.
                List<FileTableEntry> deleteList = new List<FileTableEntry>();

                ListView parent = sender as ListView;
                foreach (object item in parent.SelectedItems)
                {
                    deleteList.Add((FileTableEntry)item);
                }

                foreach (FileTableEntry fileTableEntry in deleteList)
                {
                    _fileTableEntryList.Remove(fileTableEntry);
                }
            }
        }

        /// <summary>
        /// Adds a single row through AddPlayFileItemDlg, passing it the current keys in the same
        /// first-wins lookup that import builds.
        /// </summary>
        private void btnAdd_Click(object sender, RoutedEventArgs e)
        {
            // I need a lookup table in order to check for duplicate keys
            Dictionary<string, FileTableEntry> filesLookup = new Dictionary<string, FileTableEntry>();
            foreach (FileTableEntry fileTableEntry in _fileTableEntryList)
            {
                FileTableEntry castedFileTableEntry = fileTableEntry;
                string key = castedFileTableEntry.Key;
                if (filesLookup.ContainsKey(key))
                {
                    System.Diagnostics.Trace.WriteLine("Duplicate key found when launching add file - key = " + key);
                }
                else
                {
                    filesLookup.Add(key, castedFileTableEntry);
                }
            }


            AddPlayFileItemDlg dlg = new AddPlayFileItemDlg(_mediaType, filesLookup);
            dlg.Owner = this;
            // The child dialog starts with the display mode from the user's saved preference.
            dlg.VideoDisplayMode = UserPreferences.VideoDisplayMode;
            
            bool? result = dlg.ShowDialog();
            if (result == true)
            {
                string key = dlg.Key;
                string path = dlg.Path;
                string videoDisplayMode = dlg.VideoDisplayMode;

                string fileType = string.Empty;
                // The file type comes only from the extension of the returned path and, unlike
                // import, is not compared with _mediaType. An unknown extension shows a message
                // and nothing is added.
                if (BrightAuthorUtils.IsImageFile(path))
                {
                    fileType = "image";
                }
                else if (BrightAuthorUtils.IsVideoFile(path))
                {
                    fileType = "video";
                }
                else if (BrightAuthorUtils.IsAudioFile(path))
                {
                    fileType = "audio";
                }
                else
                {
                    // invalid file, which should never happen
                    string localizedString = BrightAuthorUtils.GetLocalizedString("PlayFileInvalidFileType");
                    string msg = String.Format(localizedString, path);
                    MessageBox.Show(msg, BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Stop);
                    return;
                }

                FileTableEntry newFileTableEntry = new FileTableEntry { Key = key, FilePath = path, VideoDisplayMode = videoDisplayMode, FileType = fileType };
                // Appended as the child dialog returned it; no duplicate-key or file-existence
                // check happens in this method.
                _fileTableEntryList.Add(newFileTableEntry);
            }
        }

        /// <summary>
        /// Returns the Tag string of the selected item, and treats no selection (index -1) as the
        /// first item.
        /// </summary>
        private string GetCBValue(ComboBox cb)
        {
            int iSelectedItem = cb.SelectedIndex;
            if (iSelectedItem < 0) iSelectedItem = 0;
            ComboBoxItem cbItem = (ComboBoxItem)cb.Items[iSelectedItem];
            return ((string)cbItem.Tag);
        }

        /// <summary>
        /// Selects the first item whose Tag equals value. With no match, index 0 is selected; for
        /// example, setting a transition whose tag is absent falls back to the first item.
        /// </summary>
        private void SetCBValue(ComboBox cb, string value)
        {
            int index = 0;
            int ind = 0;
            foreach (ComboBoxItem item in cb.Items)
            {
                if ((string)item.Tag == value)
                {
                    index = ind;
                    break;
                }
                ind++;
            }
            cb.SelectedIndex = index;
        }

        public string SlideTransition
        {
            get
            {
                return (GetCBValue(cbSlideTransition));
            }

            set
            {
                SetCBValue(cbSlideTransition, value);
            }
        }

        /// <summary>
        /// Set once in the constructor and compared as an exact lowercase string throughout.
        /// </summary>
        string _mediaType;

        /// <summary>
        /// The dialog's working copy of the table; FilesTable copies entries in and out of it.
        /// </summary>
        ObservableCollection<FileTableEntry> _fileTableEntryList = new ObservableCollection<FileTableEntry>(); 
    }

    /// <summary>
    /// Captures the playlist and its Name at construction. UndoCommand then hands the callback the
    /// playlist together with the name as it was when the command was created, so the command must
    /// be built before the name changes.
    /// </summary>
    internal class UndoEditPlaylist : UndoableCommand
    {
        public UndoEditPlaylist(ExecuteUndoEditPlaylist executeUndoEditPlaylist, Playlist playlist)
        {
            _executeUndoEditPlaylist = executeUndoEditPlaylist;
            _playlist = playlist;
            _name = playlist.Name;
        }
        
        override public void UndoCommand()
        {
            _executeUndoEditPlaylist(_playlist, _name);
        }
        
        ExecuteUndoEditPlaylist _executeUndoEditPlaylist = null;
        
        public delegate void ExecuteUndoEditPlaylist(Playlist playlist, string playlistName);
        
        Playlist _playlist = null;
        string _name = "";
    }

    /// <summary>
    /// Holds the zone and the callback; UndoCommand passes the same zone object to the callback and
    /// records no other state.
    /// </summary>
    internal class UndoAddZone : UndoableCommand
    {
        public UndoAddZone(ExecuteUndoAddZone executeUndoAddZone, DisplayedZone zoneToAdd)
        {
            _executeUndoAddZone = executeUndoAddZone;
            _zoneToAdd = zoneToAdd;
        }
        
        override public void UndoCommand()
        {
            _executeUndoAddZone(_zoneToAdd);
        }
        
        ExecuteUndoAddZone _executeUndoAddZone = null;
        
        public delegate void ExecuteUndoAddZone(DisplayedZone addedZone);
        
        DisplayedZone _zoneToAdd = null;
    }
}
