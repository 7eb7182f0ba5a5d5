/*
 * Asks the user to locate a media file whose stored path no longer resolves, and reports the
 * chosen folder and file through SelectedDirectory and SelectedFile. The constructor tries to
 * preselect a folder that already holds a file of the same name, and the browse button lets the
 * user pick one by hand. OK and No both refuse to close until a folder is set. The caller tells
 * them apart through DialogResult and CancelPressed, which stays true for any close other than No.
 */
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace DraveTec
{
    /// <summary>
    /// Interaction logic for FixBrokenLinksDlg.xaml
    /// </summary>
    public partial class FixBrokenLinksDlg : Window
    {
        /// <summary>
        /// Where the folder search and the browse dialog start; the constructor may move it to a
        /// sibling Content folder.
        /// </summary>
        string _startingDirectory;
        string _filePath;

        public string SelectedDirectory 
        { 
            get; 
            set; 
        }

        public string SelectedFile
        {
            get;
            set;
        } 


        public bool CancelPressed
        {
            get; 
            set;
        }

        /// <summary>
        /// numBrokenLinks is the count inserted into the question text; zero or less hides the
        /// question instead.
        /// </summary>
        public FixBrokenLinksDlg(string startingDirectory, string filePath, int numBrokenLinks,
                                    string title = "Missing Media File")
        {
            _startingDirectory = startingDirectory;
            _filePath = filePath;

            InitializeComponent();

            Title = title;

            string fileNotFoundFmt = DraveTecUtils.GetLocalizedString("FileNotFound");
            txtBlockMissingFileName.Text = string.Format(fileNotFoundFmt, filePath);

            if (numBrokenLinks > 0)
            {
                string question = DraveTecUtils.GetLocalizedString("UseThisFolder");
                txtBlockQuestion.Text = string.Format(question, numBrokenLinks.ToString());
            }
            else
            {
                txtBlockQuestion.Visibility = Visibility.Collapsed;
            }

            // Starts true so that closing the window any way but the No button reads as a cancel.
            CancelPressed = true;

            // Only the file name of the old path is kept and looked up in the new folder. For
            // example, startingDirectory C:\Show\Media and filePath D:\Old\clip.mp4 check
            // C:\Show\Media\clip.mp4 first, then C:\Show\Content\clip.mp4.
            string fileName = Path.GetFileName(_filePath);
            string newFile = Path.Combine(_startingDirectory, fileName);
            if (File.Exists(newFile))
            {
                this.txtBoxNewFile.Text = _startingDirectory;
                SelectedFile = newFile;
                SelectedDirectory = _startingDirectory;
            }
            else
            {
                DirectoryInfo parentDirectoryInfo = System.IO.Directory.GetParent(_startingDirectory);
                // GetParent gives null for a root directory; then no fallback is tried and nothing
                // is preselected.
                if (parentDirectoryInfo != null)
                {
                    string parentDirectory = parentDirectoryInfo.FullName;
                    parentDirectory = Path.Combine(parentDirectory, "Content");
                    if (System.IO.Directory.Exists(parentDirectory))
                    {
                        newFile = Path.Combine(parentDirectory, fileName);
                        if (File.Exists(newFile))
                        {
                            // Updating the start folder makes a later browse open in the Content
                            // folder as well.
                            _startingDirectory = parentDirectory;
                            this.txtBoxNewFile.Text = parentDirectory;
                            SelectedFile = newFile;
                            SelectedDirectory = parentDirectory;
                        }
                    }
                }
            }
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedDirectory == null || SelectedDirectory == "")
            {
                MessageBox.Show(DraveTecUtils.GetLocalizedString("FolderMustBeSelected"),
                    DraveTecUtils.GetLocalizedString("NoFolderSelected"), MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
            else
            {
               DialogResult = true;
            }
        }

        /// <summary>
        /// No still needs a folder. It returns DialogResult false like a cancel, but clears
        /// CancelPressed so the caller can tell the two apart.
        /// </summary>
        private void noButton_Click(object sender, RoutedEventArgs e)
        {
            if (SelectedDirectory == null || SelectedDirectory == "")
            {
                MessageBox.Show(DraveTecUtils.GetLocalizedString("FolderMustBeSelected"),
                    DraveTecUtils.GetLocalizedString("NoFolderSelected"), MessageBoxButton.OK,
                    MessageBoxImage.Error);
            }
            else
            {
                CancelPressed = false;
                DialogResult = false;
            }
        }

        private void btnBrowseToFixLink_Click(object sender, RoutedEventArgs routedEventArgs)
        {
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();

            dlg.InitialDirectory = _startingDirectory;
            var fileName = Path.GetFileName(_filePath);

            // The file name is prefilled only when that file is actually present in the start
            // folder.
            if (File.Exists(Path.Combine(_startingDirectory, fileName)))
            {
                dlg.FileName = fileName;
            }
            
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                SelectedFile = dlg.FileName;
                // Any file may be chosen, even one with a different name, and the selected folder
                // is the one that contains it.
                SelectedDirectory = Path.GetDirectoryName(dlg.FileName);
                txtBoxNewFile.Text = SelectedDirectory;
            }
        }
    }
}
