/*
 * Dialog that adds a media file by URL. OK checks that the URL is classed as video, image or audio
 * media. It then calls RemoteFileMgr.ValidateRemoteFile under a wait cursor. On success it stores
 * the returned file name, SHA-1 and length in FileName, Sha1 and FileLength and closes with true.
 * Any failure shows a message and returns focus to the URL box.
 */
using System;
using System.Windows;
using System.Windows.Input;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for AddRemoteFileDlg.xaml
    /// </summary>

    public partial class AddRemoteFileDlg : Window
    {
        public AddRemoteFileDlg()
		{
			this.InitializeComponent();
            txtBoxRemoteFileUrl.Focus();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
		{
            // The media-type check runs first, so a URL it rejects never reaches the network call.
            if(!BrightAuthorUtils.IsVideoFile(this.URL) && !BrightAuthorUtils.IsImageFile(this.URL) && !BrightAuthorUtils.IsAudioFile(this.URL))
            {
				MessageBox.Show("Specified URL is not a media file", "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                txtBoxRemoteFileUrl.Focus();
                return;
            }

            // The wait cursor covers the blocking validation call and is cleared right after it
            // returns.
            Mouse.OverrideCursor = Cursors.Wait;
            string fileName;
            string sha1;
            int fileLength;
			bool fileIsValid = RemoteFileMgr.ValidateRemoteFile(this.URL, out fileName, out sha1, out fileLength);
            Mouse.OverrideCursor = null;

            if (!fileIsValid)
			{
				MessageBox.Show("Error accessing the file at " + this.URL, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                txtBoxRemoteFileUrl.Focus();
                return;
			}

            // These are set only when validation succeeds, so the caller should read them only
            // after a true DialogResult.
            this.FileName = fileName;
            this.Sha1 = sha1;
            this.FileLength = fileLength;

            this.DialogResult = true;
		}

        public String URL
        {
            get
            {
                return txtBoxRemoteFileUrl.Text;
            }
        }

        public String UserName
        {
            get
            {
                return txtBoxUserName.Text;
            }
        }

        /// <summary>
        /// The password is read from a PasswordBox's Password property, not from a plain Text
        /// property.
        /// </summary>
        public String Password
        {
            get
            {
                return txtBoxPassword.Password;
            }
        }

        public String FileName
        {
            get;
            set;
        }

        public String Sha1
        {
            get;
            set;
        }

        public int FileLength
        {
            get;
            set;
        }



    }
}
