/*
 * Collects a key, a media file path and, for video, a display mode for a new file table entry. It
 * copies the caller's table with lowercased keys so that the duplicate check ignores case. OK runs
 * the checks in order: a blank key, then a blank path, then an existing key, and it reports only
 * the first failure. Browse filters files by media type and runs BrightAuthorUtils.ImageLegal on
 * the chosen file. After the dialog returns true, callers read Key, Path and VideoDisplayMode.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Shapes;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for PlayFileItemDlg.xaml
    /// </summary>
    public partial class PlayFileItemDlg : Window
    {
        string _mediaType = string.Empty;
        /// <summary>
        /// Private copy keyed by lowercased name; the caller's dictionary is never modified. Two
        /// caller keys that differ only in case make Add throw in the constructor.
        /// </summary>
        Dictionary<string, FileTableEntry> _fileTableDictionary = new Dictionary<string, FileTableEntry>();
        public PlayFileItemDlg(string mediaType, Dictionary<string, FileTableEntry> fileTableDictionary)
        {
            _mediaType = mediaType;

            foreach (KeyValuePair<string,FileTableEntry> kvp in fileTableDictionary)
            {
                _fileTableDictionary.Add(kvp.Key.ToLower(), kvp.Value);
            }

            InitializeComponent();

            // Only the "video" media type shows the display-mode controls.
            if (mediaType == "video")
            {
                txtBlockVideoDisplayMode.Visibility = Visibility.Visible;
                cbVideoDisplayModes.Visibility = Visibility.Visible;
            }

            txtBoxKey.Focus();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (ErrorsFound()) return;

            DialogResult = true;
        }

        private bool ErrorsFound()
        {
            if (txtBoxKey.Text.Length == 0)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("KeyNotBlank"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
                txtBoxKey.Focus();
                return true;
            }

            if (txtBoxPath.Text.Length == 0)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("FileNotBlank"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
                // Unlike the key checks, this one does not move focus, because the path is set
                // through Browse.
                return true;
            }

            // The key is lowercased but not trimmed, so "Intro" matches an existing "intro" while
            // " intro" does not.
            if (_fileTableDictionary.ContainsKey(this.Key.ToLower()))
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("KeyAlreadyExists"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
                txtBoxKey.Focus();
                return true;
            }

            return false;
        }

        private void btnBrowseForFile_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            // Media types other than image, video or audio get no filter, so every file is listed.
            if (_mediaType == "image")
            {
                dlg.Filter = "Image Files (*.bmp;*.jpg;*.png)|*.bmp;*.jpg;*.png";
            }
            else if (_mediaType == "video")
            {
                dlg.Filter = "Video Files (*.ts;*.mpg;*.mov;*.mp4;*.vob)|*.ts;*.mpg;*.mov;*.mp4;*.vob";
            }
            else if (_mediaType == "audio")
            {
                dlg.Filter = "Audio Files (*.mp3;*.wav)|*.mp3;*.wav";
            }

            System.Windows.Forms.DialogResult result = dlg.ShowDialog();
            if (result == System.Windows.Forms.DialogResult.OK)
            {
                // ImageLegal runs for every media type, and an empty result means the file is
                // accepted into the path box.
                string errorMessage = BrightAuthorUtils.ImageLegal(dlg.FileName);
                if (errorMessage != string.Empty)
                {
                    MessageBox.Show(errorMessage, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                    txtBoxPath.Text = dlg.FileName;
            }
        }

        public string Key
        {
            get
            {
                return txtBoxKey.Text;
            }
        }

        public string Path
        {
            get
            {
                return txtBoxPath.Text;
            }
        }

        public string VideoDisplayMode
        {
            set
            {
                // Selects the item whose Tag equals the value; for example, "3DSBS" selects its
                // matching item, while an unknown code falls through to index 0.
                int i = 0;
                foreach (ComboBoxItem cbi in cbVideoDisplayModes.Items)
                {
                    string val = (string)cbi.Tag;
                    if (val == value)
                    {
                        cbVideoDisplayModes.SelectedIndex = i;
                        return;
                    }
                    i++;
                }
                cbVideoDisplayModes.SelectedIndex = 0;
            }
            get
            {
                int selectedIndex = cbVideoDisplayModes.SelectedIndex;
                // With no selection the first item's tag is returned, so the getter always yields
                // a value.
                if (selectedIndex < 0) selectedIndex = 0;

                ComboBoxItem cbi = (ComboBoxItem)cbVideoDisplayModes.Items[selectedIndex];
                return (string)cbi.Tag;
            }
        }
    }
}
