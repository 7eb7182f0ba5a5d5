/*
 * Lets the user map each media file of a presentation to a replacement file in a chosen folder.
 * The constructor lists each distinct file path once. Each row's combo box registers itself in
 * _replacementMediaComboBoxes when it loads. Choosing a folder splits its files into video, image
 * and audio lists, each starting with a "no replacement" entry, then fills every registered combo
 * box from the list matching its original file's type. A name equal to the original's is
 * preselected. On OK, each row becomes an entry in ReplacementFiles: an empty string for no
 * replacement, otherwise the path that the media check returns.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace BrightAuthor
{
    /// <summary>
    /// Pairs a listed file with the combo box in its row. The combo box is keyed by the file's
    /// FilePath in _replacementMediaComboBoxes.
    /// </summary>
    class PublishFileWithCB
    {
        public PublishFile PublishFile { get; set; }
        public ComboBox ComboBox { get; set; }
    }

    /// <summary>
    /// Interaction logic for ReplaceMediaFilesDlg.xaml
    /// </summary>
    public partial class ReplaceMediaFilesDlg : System.Windows.Window
    {        
        bool _folderSelected = false;
        /// <summary>
        /// Static, so the checkbox state carries over to the next dialog. The getter writes the
        /// current checkbox value back here each time it is read.
        /// </summary>
        static bool _preserveStateNames = true;

        public ReplaceMediaFilesDlg(List<PublishFile>publishFiles)
        {
            InitializeComponent();

            // Keeps the first PublishFile for each FilePath, so each path gets one row and one
            // combo box. This also keeps the dictionary Add calls on OK from seeing a duplicate
            // key.
            Dictionary<string, PublishFile> dictFilesNoDups = new Dictionary<string, PublishFile>();
            foreach (var publishFile in publishFiles)
            {
                if (false == dictFilesNoDups.ContainsKey(publishFile.FilePath))
                {
                    dictFilesNoDups.Add(publishFile.FilePath, publishFile);
                }
            }

            foreach (var publishFile in dictFilesNoDups)
            {
                _publishFiles.Add(publishFile.Value);
            }

            this.lvPresentationMediaFiles.ItemsSource = _publishFiles;

            InitializeColumnHeaders();

            this.PreserveStateNames = _preserveStateNames;
        }

        void InitializeColumnHeaders()
        {
            this.mediaFilesGridView.Columns[0].Header = BrightAuthorUtils.GetLocalizedString("CurrentMediaFile");
            this.mediaFilesGridView.Columns[2].Header = BrightAuthorUtils.GetLocalizedString("ReplacementMediaFile");
        }

        /// <summary>
        /// Reading this also updates the static default, so the value a caller reads becomes the
        /// initial state of the next dialog.
        /// </summary>
        public bool PreserveStateNames
        {
            get
            {
                _preserveStateNames = cbPreserveStateNames.IsChecked.Value;
                return _preserveStateNames;
            }
            set
            {
                cbPreserveStateNames.IsChecked = value;
            }
        }

        /// <summary>
        /// The getter always returns the text box's current text and caches it in _fileNameSuffix;
        /// the setter only sets that field.
        /// </summary>
        public string FileNameSuffix
        {
            get
            {
                _fileNameSuffix = txtBoxFileNameSuffix.Text;
                return _fileNameSuffix;
            }

            set
            {
                _fileNameSuffix = value;
            }
        }

        List<PublishFile> _publishFiles = new List<PublishFile>();
        /// <summary>
        /// Combo box registrations keyed by the original file's path, filled as combo boxes load.
        /// </summary>
        Dictionary<string, PublishFileWithCB> _replacementMediaComboBoxes = new Dictionary<string, PublishFileWithCB>();
        Dictionary<string, string> _replacementFiles = new Dictionary<string, string>();
        /// <summary>
        /// Lists shared as ItemsSource by every combo box of the same media type. Index 0 of each
        /// is the localized "no replacement" entry, and _allFiles holds every file in the folder
        /// whatever its type.
        /// </summary>
        ObservableCollection<string> _videoFiles = new ObservableCollection<string>();
        ObservableCollection<string> _imageFiles = new ObservableCollection<string>();
        ObservableCollection<string> _audioFiles = new ObservableCollection<string>();
        ObservableCollection<string> _allFiles = new ObservableCollection<string>();
        string _fileNameSuffix = "";

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.FolderBrowserDialog folderDlg = new System.Windows.Forms.FolderBrowserDialog();

            folderDlg.ShowNewFolderButton = false;
            folderDlg.SelectedPath = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.ReplacementMedia);
            folderDlg.Description = BrightAuthorUtils.GetLocalizedString("SelectReplacementMediaFilesFolder");

            if (folderDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                string folder = folderDlg.SelectedPath;

                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.ReplacementMedia, folder);
                this.txtBoxReplacementMediaFolder.Text = folder;

                _videoFiles.Clear();
                _imageFiles.Clear();
                _audioFiles.Clear();
                _allFiles.Clear();

                // The placeholder goes first in every list, so SelectedIndex 0 means "no
                // replacement" in both PopulateComboBox and okButton_Click.
                string noReplacement = BrightAuthorUtils.GetLocalizedString("NoReplacement");

                _videoFiles.Add(noReplacement);
                _imageFiles.Add(noReplacement);
                _audioFiles.Add(noReplacement);
                _allFiles.Add(noReplacement);

                // A file goes into at most one typed list, checked as video, then image, then
                // audio, but it is always added to _allFiles. Only top-level files are listed, and
                // names are stored without their folder.
                foreach (string file in Directory.GetFiles(folder))
                {
                    string fileName = new FileInfo(file).Name;

                    if (BrightAuthorUtils.IsVideoFile(file))
                    {
                        _videoFiles.Add(fileName);
                    }
                    else if (BrightAuthorUtils.IsImageFile(file))
                    {
                        _imageFiles.Add(fileName);
                    }
                    else if (BrightAuthorUtils.IsAudioFile(file))
                    {
                        _audioFiles.Add(fileName);
                    }

                    _allFiles.Add(fileName);
                }

                PopulateComboBoxes();

                // Combo boxes that load after this point populate themselves in their Loaded
                // handler because this flag is set.
                _folderSelected = true;
            }
        }

        public Dictionary<string, string> ReplacementFiles
        {
            get
            {
                return _replacementFiles;
            }
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Cleared first, so pressing OK again starts from an empty map instead of adding
            // duplicate keys.
            _replacementFiles.Clear();

            foreach (Object obj in this.lvPresentationMediaFiles.Items)
            {
                if (obj is PublishFile)
                {
                    PublishFile pf = obj as PublishFile;

                    if (_replacementMediaComboBoxes.ContainsKey(pf.FilePath))
                    {
                        PublishFileWithCB pfWithCB = _replacementMediaComboBoxes[pf.FilePath];
                        int ndx = pfWithCB.ComboBox.SelectedIndex;

                        // An index of -1 (nothing selected) or 0 (the placeholder) both record an
                        // empty string, meaning this file has no replacement.
                        if (ndx <= 0)
                        {
                            Trace.WriteLine("No replacement for " + pf.FilePath);
                            AddReplacementFile(pf.FilePath, "");
                        }
                        else
                        {
                            AddReplacementFile(pf.FilePath, pfWithCB.ComboBox.Items[ndx] as string);                            
                        }
                    }
                    else if (_folderSelected && _allFiles.Contains(pf.FileNameWithoutSuffix))
                    {
                        // use existing file
                        AddReplacementFile(pf.FilePath, pf.FileNameWithoutSuffix);
                    }
                }
            }

            DialogResult = true;
        }

        /// <summary>
        /// The empty string is stored directly with no media check. Otherwise the name is joined to
        /// the chosen folder and checked by MediaLegal. If that check fails, no entry is added for
        /// the original file, so it is absent from ReplacementFiles rather than mapped to an empty
        /// string.
        /// </summary>
        private void AddReplacementFile(string originalFilePath, string replacementFile)
        {
            if (replacementFile == String.Empty)
            {
                _replacementFiles.Add(originalFilePath, "");
                return;
            }

            string replacementFilePath = System.IO.Path.Combine(this.txtBoxReplacementMediaFolder.Text, replacementFile);

            bool conversionOccurred;
            string conversionMessage;
            bool fAssetOK;
            string sFileLocation;
            bool playOnHubEnabled;

            // A replacement may be for any zone of the presentation, so it is checked for none.
            if (false == BrightAuthorUtils.MediaLegal(null,
                           replacementFilePath,
                           out conversionOccurred,
                           out conversionMessage,
                           out fAssetOK,
                           out sFileLocation,
                           false,
                           out playOnHubEnabled))
            {
                // A failed check shows an error only when a conversion message exists; otherwise
                // the file is dropped with no message.
                if (conversionOccurred)
                {
                    MessageBox.Show(conversionMessage,
                                    "BrightAuthor",
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Error);
                }

                return;
            }
            else if (conversionOccurred)
            {
                // On success, a conversion message is only a warning, and the replacement is still
                // recorded.
                MessageBox.Show(conversionMessage,
                                "BrightAuthor",
                                MessageBoxButton.OK,
                                MessageBoxImage.Warning);
            }


            // When fAssetOK is set, the location returned by the media check is stored; otherwise
            // the file's path in the chosen folder is stored.
            if (fAssetOK)
            {
                _replacementFiles.Add(originalFilePath, sFileLocation);
            }
            else
            {
                _replacementFiles.Add(originalFilePath, System.IO.Path.Combine(this.txtBoxReplacementMediaFolder.Text, replacementFile));
            }
        }

        /// <summary>
        /// Each row's combo box carries its PublishFile in Tag. Only the first registration for a
        /// path is kept if Loaded fires again, yet the combo box that just loaded is still
        /// populated with a new pairing when a folder has already been chosen.
        /// </summary>
        private void cbReplacementMediaFiles_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = sender as ComboBox;

            if (cb.Tag != null && cb.Tag is PublishFile)
            {
                PublishFile publishFile = cb.Tag as PublishFile;
                PublishFileWithCB pfWithCB = new PublishFileWithCB() { PublishFile = publishFile, ComboBox = cb };

                if (!_replacementMediaComboBoxes.ContainsKey(publishFile.FilePath))
                {
                    _replacementMediaComboBoxes.Add(publishFile.FilePath, pfWithCB);
                }

                if (_folderSelected)
                {
                    PopulateComboBox(cb,
                                     publishFile.FilePath,
                                     pfWithCB);
                }
            }
        }

        /// <summary>
        /// Picks the list for the original file's type, using _allFiles when it is none of the
        /// three types. It then preselects the first entry equal to the original's
        /// FileNameWithoutSuffix. Example: for the list ["No replacement", "a.mp4", "clip.mp4"] and
        /// an original named "clip.mp4", index 2 is selected; with no match, index 0 stays.
        /// </summary>
        private void PopulateComboBox(ComboBox cb, string filePath, PublishFileWithCB pfwcb)
        {
            if (BrightAuthorUtils.IsVideoFile(filePath))
            {
                cb.ItemsSource = _videoFiles;
            }
            else if (BrightAuthorUtils.IsImageFile(filePath))
            {
                cb.ItemsSource = _imageFiles;
            }
            else if (BrightAuthorUtils.IsAudioFile(filePath))
            {
                cb.ItemsSource = _audioFiles;
            }
            else
            {
                cb.ItemsSource = _allFiles;
            }

            // see if replacement media has the same name. If so, select it
            int i = 0;
            int replacementFileIndex = 0;

            foreach (string file in cb.ItemsSource)
            {
                if (file == pfwcb.PublishFile.FileNameWithoutSuffix)
                {
                    replacementFileIndex = i;
                    break;
                }

                ++i;
            }

            cb.SelectedIndex = replacementFileIndex;
        }

        private void PopulateComboBoxes()
        {
            foreach (KeyValuePair<string, PublishFileWithCB> kvp in _replacementMediaComboBoxes)
            {
                string filePath = kvp.Key;
                PublishFileWithCB pfwcb = kvp.Value;
                ComboBox cb = pfwcb.ComboBox;

                PopulateComboBox(cb, filePath, pfwcb);
            }
        }

        private void txtBoxCurrentMediaFile_Loaded(object sender, RoutedEventArgs e)
        {
            TextBox tb = sender as TextBox;
            PublishFile pf = tb.Tag as PublishFile;
            // The text box shows a shortened FilePath, with 40 as the length argument; the full
            // path stays on the PublishFile in Tag.
            tb.Text = BrightAuthorUtils.GetShortenedFileName(pf.FilePath, 40);
        }

    }
}
