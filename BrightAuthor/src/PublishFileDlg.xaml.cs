/*
 * Modal WPF dialog that asks, during publishing, whether a conflicting file should be copied and
 * replaced. The constructor labels the file and sets the checkbox text from the conflict count.
 * After ShowDialog the caller reads DialogResult together with NoPressed,
 * UseSameOperationForRemainingFiles and DontAskAgain.
 */
using System.Windows;
using System.Windows.Controls;

using Microsoft.Win32;

namespace BrightAuthor
{
    public partial class PublishFileDlg : Window
    {
        /// <summary>
        /// True only after the don't-copy button, so callers can tell that from closing the window,
        /// which also yields a false DialogResult.
        /// </summary>
        public bool NoPressed { get; set; }

        public PublishFileDlg(FileSpec fileSpec, int numRemainingConflicts)
        {
            InitializeComponent();

            if (fileSpec.FileToPublish is SimpleFileToPublish)
            {
                this.txtBlockFileName.Text = fileSpec.FileName;
            }
            else
            {
                // Any file that is not a SimpleFileToPublish is read as an HtmlFileToPublish.
                HtmlFileToPublish htmlFile = fileSpec.FileToPublish as HtmlFileToPublish;
                this.txtBlockFileName.Text = "HTML5 asset " + htmlFile.FileName + " from site " + htmlFile.SiteName;
            }

            NoPressed = false;
            
            // For example, 3 gives "Do this for the remaining 3 conflicts?"; zero or negative
            // hides the box.
            if (numRemainingConflicts == 1) 
            {
                this.cbUseSameOperationForRemainingFiles.Content = "Do this for the remaining conflict?";
            }
            else if (numRemainingConflicts > 1) 
            {
                this.cbUseSameOperationForRemainingFiles.Content = "Do this for the remaining " + numRemainingConflicts.ToString() + " conflicts?";
            }
            else
            {
                this.cbUseSameOperationForRemainingFiles.Visibility = Visibility.Collapsed;
            }
        }
        
        public bool UseSameOperationForRemainingFiles
        {
            get
            {
                return this.cbUseSameOperationForRemainingFiles.IsChecked.Value;
            }
        }
                
        private void btnCopyAndReplace_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the dialog, so ShowDialog returns true.
            this.DialogResult = true;
        }

        private void btnDontCopy_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = false;
            NoPressed = true;
        }

        public bool DontAskAgain
        {
            get
            {
                return this.cbDontAsk.IsChecked.Value;
            }
        }
    }
}
