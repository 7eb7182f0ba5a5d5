/*
 * Collects a base URL, a list of file names and optional credentials, and turns each name into a
 * validated RemoteFile. On OK the names are split into lines; each non-blank one is joined to the
 * base URL, checked as a video, image or audio file and then validated through RemoteFileMgr. The
 * results fill the list that RemoteFiles exposes once the dialog returns true. The first failing
 * name stops the loop and leaves the dialog open. Dropping files onto the names box adds only
 * their file names, one per line.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Shapes;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for AddRemoteFilesDlg.xaml
    /// </summary>
    public partial class AddRemoteFilesDlg : System.Windows.Window
    {
        /// <summary>
        /// Rebuilt on each OK click and read through RemoteFiles after the dialog closes with true.
        /// </summary>
        private List<RemoteFile> _remoteFiles = new List<RemoteFile>();
        
        public AddRemoteFilesDlg()
        {
            InitializeComponent();

            txtBoxBaseUrl.Focus();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            string baseURL = txtBoxBaseUrl.Text.Trim();
            if (baseURL.Length == 0)
            {
                System.Windows.MessageBox.Show("Base URL not specified", "BrightAuthor", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                txtBoxBaseUrl.Focus();
                return;
            }

            // Cleared first so that a retried OK after a failed name does not keep entries from
            // the earlier attempt.
            _remoteFiles.Clear();

            // Splitting on CR and LF separately turns each \r\n into an empty entry between them;
            // those entries and blank lines are dropped by the trim-and-length check below.
            string[] lines = txtBoxFileNames.Text.Split(new char[] {'\r', '\n' });
            // The wait cursor covers the remote checks; on failure ProcessRemoteFile clears it
            // before showing its message, and on success it is cleared after the loop.
            Mouse.OverrideCursor = Cursors.Wait;
            foreach( string fileName in lines)
            {
                string trimmedFileName = fileName.Trim();
                if (trimmedFileName.Length > 0)
                {
                    RemoteFile remoteFile = null;
                    if (!ProcessRemoteFile(baseURL, trimmedFileName, out remoteFile))
                    {
                        txtBoxFileNames.Focus();
                        return;
                    }
                
                    _remoteFiles.Add(remoteFile);
                }
            }

            Mouse.OverrideCursor = null;
            // Setting DialogResult closes the modal dialog and makes ShowDialog return true.
            DialogResult = true;
        }

        private bool ProcessRemoteFile( string baseURL, string fileName, out RemoteFile remoteFile )
        {
            remoteFile = null;
            // A missing slash is appended so the name is joined as a path segment, e.g. base
            // x/media and name a.jpg give x/media/a.jpg; a base already ending in / is used
            // unchanged.
            if( !baseURL.EndsWith("/") )
            {
                baseURL += "/";
            }

            string url = baseURL + fileName;
            if (!BrightAuthorUtils.IsVideoFile(url) 
                && !BrightAuthorUtils.IsImageFile(url) 
                && !BrightAuthorUtils.IsAudioFile(url))
            {
                Mouse.OverrideCursor = null;
                System.Windows.MessageBox.Show("Specified URL is not a media file", "BrightAuthor", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                return false;
            }

            // make sure the file exists
            string actualFileName;
            string sha1;
            int fileLength;
            // This call supplies the actual file name, sha1 value and length stored below; if it
            // fails, the name is rejected.
            if(!RemoteFileMgr.ValidateRemoteFile(url, out actualFileName, out sha1, out fileLength))
            {
                Mouse.OverrideCursor = null;
                System.Windows.MessageBox.Show("Error accessing the file at " + url, "BrightAuthor", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                return false;
            }

            // Credentials are read from the dialog for each file, so every file from one OK click
            // shares the same user name and password.
            remoteFile = new RemoteFile()
                                    {   URL = url, 
                                        FileName = actualFileName, 
                                        Sha1 = sha1,
                                        FileLength = fileLength,  
                                        UserName = txtBoxUserName.Text, 
                                        Password = txtBoxPassword.Password, 
                                        ContentId = -1
                                    };

            return true;
        }

        public List<RemoteFile> RemoteFiles
        {
            get { return _remoteFiles; }
        }

        /// <summary>
        /// Only FileDrop data gets the copy effect, and anything else gets none; marking the event
        /// handled keeps DragOver from reaching the TextBox's own handling.
        /// </summary>
        private void txtBoxFileNames_PreviewDragOver(object sender, DragEventArgs e)
        {
            if( e.Data.GetDataPresent( DataFormats.FileDrop ) )
            {
                e.Effects = DragDropEffects.Copy;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }

            e.Handled = true;
        }

        private void txtBoxFileNames_PreviewDrop(object sender, DragEventArgs e)
        {
            if( e.Data.GetDataPresent( DataFormats.FileDrop ) )
            {
                string[] fileNames = (string[])e.Data.GetData( DataFormats.FileDrop );
                string fileList = "";
                foreach( string fileName in fileNames )
                {
                    // Name plus extension is the path with its folders removed, e.g.
                    // C:\clips\intro.mp4 becomes intro.mp4.
                    string fileNameOnly = System.IO.Path.GetFileNameWithoutExtension(fileName);
                    string fileExtension = System.IO.Path.GetExtension(fileName);                 
                    fileList += (fileNameOnly + fileExtension + "\r\n");
                }

                string existingText = txtBoxFileNames.Text;
                // A newline is added only when the box already holds non-blank text, so the
                // dropped names start on their own line; each dropped name ends with \r\n.
                if( existingText.Trim().Length > 0 )
                {
                    existingText += "\r\n";
                }

                existingText += fileList;
                txtBoxFileNames.Text = existingText;
            }
        }
    }
}
