/*
 * Dialog that lets the user choose a commands XML file and decide whether the imported commands
 * replace the existing ones. The caller reads FilePath and ReplaceExistingCommands after
 * ShowDialog returns true. The file picker starts in, and then updates, the remembered folder for
 * imported command files.
 */
using System.IO;

using System.Windows;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for ImportCommandsDlg.xaml
    /// </summary>
    public partial class ImportCommandsDlg : Window
    {
        public ImportCommandsDlg()
        {
            InitializeComponent();
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = "Commands Files (*.xml)|*.xml|All files (*.*)|*.*";
            openFileDialog.InitialDirectory = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.ImportCommandFiles);
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.ImportCommandFiles, Path.GetDirectoryName(openFileDialog.FileName));

                txtBoxFilePath.Text = openFileDialog.FileName;
            }
        }

        /// <summary>
        /// Accepts without checking anything, so FilePath may be empty or name a missing file.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        public string FilePath
        {
            get { return this.txtBoxFilePath.Text; }
            set { this.txtBoxFilePath.Text = value; }
        }

        public bool ReplaceExistingCommands
        {
            // Reads true only while rbReplace is checked.
            get { return rbReplace.IsChecked.Value; }
            set { rbReplace.IsChecked = value; }
        }
    }
}
