/*
 * Dialog that collects a key and a file path for one playlist file entry, plus a video display
 * mode when the media type is "video". OK runs ErrorsFound, which reports the first problem and
 * keeps the dialog open; Key, Path and VideoDisplayMode read the entries back afterward. The file
 * table passed in is only read, to reject a key that already exists.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
	/// <summary>
	/// Interaction logic for AddPlayFileItemDlg.xaml
	/// </summary>
	public partial class AddPlayFileItemDlg : Window
	{
		private string _mediaType = string.Empty;
        /// <summary>
        /// Existing entries by key; checked for duplicates and never changed here.
        /// </summary>
        private Dictionary<string, FileTableEntry> _fileTableDictionary;

		public AddPlayFileItemDlg(string mediaType, Dictionary<string, FileTableEntry> fileTableDictionary)
		{
			_mediaType = mediaType;
            _fileTableDictionary = fileTableDictionary;
			InitializeComponent();

			// Only the exact string "video" shows the display-mode controls; any other media type
			// leaves them as the markup defines them.
			if (mediaType == "video")
			{
				txtBlockVideoDisplayMode.Visibility = Visibility.Visible;
				cbVideoDisplayModes.Visibility = Visibility.Visible;
			}

			txtBoxKey.Focus();
		}

		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			if (ErrorsFound())
				return;
			DialogResult = true;
		}

		/// <summary>
		/// Checks run in order (empty key, empty path, existing key) and stop at the first failure;
		/// the duplicate test uses the dictionary's own key comparison.
		/// </summary>
		private bool ErrorsFound()
		{
			if (txtBoxKey.Text.Length == 0)
			{
				MessageBox.Show(BrightAuthorUtils.GetLocalizedString("KeyNotBlank"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
				txtBoxKey.Focus();
				return true;
			}
			else if (txtBoxPath.Text.Length == 0)
			{
				MessageBox.Show(BrightAuthorUtils.GetLocalizedString("FileNotBlank"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
				return true;
			}
            else if (_fileTableDictionary.ContainsKey(Key))
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("KeyAlreadyExists"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
                txtBoxKey.Focus();
                return true;
            }


			return false;
		}

		private void btnBrowseForFile_Click(object sender, RoutedEventArgs e)
		{
			System.Windows.Forms.OpenFileDialog fileDlg = new System.Windows.Forms.OpenFileDialog();
			// The filter follows the media type; a type other than image, video or audio sets no
			// filter.
			if (_mediaType == "image")
			{
				fileDlg.Filter = "Image Files (*.bmp;*.jpg;*.png)|*.bmp;*.jpg;*.png";
			}
			else if (_mediaType == "video")
			{
				fileDlg.Filter = "Video Files (*.ts;*.mpg;*.mov;*.mp4;*.vob)|*.ts;*.mpg;*.mov;*.mp4;*.vob";
			}
			else if (_mediaType == "audio")
			{
				fileDlg.Filter = "Audio Files (*.mp3;*.wav)|*.mp3;*.wav";
			}

			if (fileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
			{
				txtBoxPath.Text = fileDlg.FileName;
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
			get
			{
				int selectedIndex = cbVideoDisplayModes.SelectedIndex;
				// No selection (-1) is read as the first item, so a dialog closed without picking
				// a mode returns the first item's tag.
				if (selectedIndex < 0) selectedIndex = 0;
				ComboBoxItem cbItem = (ComboBoxItem)cbVideoDisplayModes.Items[selectedIndex];
				string tag = (string)cbItem.Tag;
				return tag;
			}
			set
			{
				// Walks the items comparing tags; a value matching no tag, including null, falls
				// back to the first item.
				int cbIndex = 0;
				foreach (ComboBoxItem cbItem in cbVideoDisplayModes.Items)
				{
					string tag = (string)cbItem.Tag;
					if (tag == value)
					{
						cbVideoDisplayModes.SelectedIndex = cbIndex;
						return;
					}

					cbIndex++;
				}

				cbVideoDisplayModes.SelectedIndex = 0;
			}
		}
	}
}
