/*
 * Asks the user to find a presentation file named after the presentation with a .bpf extension,
 * starting in the remembered presentations folder. The constructor preselects that folder when the
 * expected file already exists there. Otherwise the user must browse, and the chosen file's folder
 * is both returned and stored as the new remembered folder. OK is refused until a folder is known.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for LocatePresentationDlg.xaml
    /// </summary>
    public partial class LocatePresentationDlg : Window
    {
        public string SelectedDirectory { get; set; }
        public string SelectedFile { get; set; }

        public LocatePresentationDlg( string presentationName, int additionalPresentations)
        {
            _startingDirectory = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Presentations);

            InitializeComponent();

            String formatStr = BrightAuthorUtils.GetLocalizedString("BrowseToLocate");
            txtBlockPrompt.Text = String.Format(formatStr, presentationName);

            // For example, a presentation named Show is looked for as Show.bpf in the starting
            // folder.
            _fileName = presentationName + ".bpf";

            string path2 = System.IO.Path.Combine(_startingDirectory, _fileName);
            if ( File.Exists( path2) )
            {
                txtBoxPath.Text = _startingDirectory;
                SelectedFile = path2;
                SelectedDirectory = _startingDirectory;
            }
        }

        private void okButton_Click( object sender, RoutedEventArgs ea )
        {
            // SelectedDirectory is set either by the constructor's existing-file check or by a
            // completed browse; without either, the dialog stays open.
            if (SelectedDirectory == null || SelectedDirectory == "")
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("FolderMustBeSelected"), BrightAuthorUtils.GetLocalizedString("NoFolderSelected"), MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }
            DialogResult = true;
        }

        public bool UseSameFolder
        {
            get { return (bool)cbUseSameFolder.IsChecked; }
        }

        private void btnBrowseForPresentation_Click( object sender, RoutedEventArgs e )
        {
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            
            dlg.Filter = "bpf files (*.bpf)|*.bpf|All files (*.*)|*.*";
            dlg.InitialDirectory = _startingDirectory;

            // The file name is prefilled only when that file exists in the current starting
            // folder, which an earlier browse may have changed.
            string path2 = System.IO.Path.Combine(_startingDirectory, _fileName);
            if ( File.Exists( path2) )
            {
                dlg.FileName = _fileName;
            }

            // Because the All files filter allows any file, the selection is whatever file was
            // picked, and its folder becomes both the result and the remembered presentations
            // folder.
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                _startingDirectory = System.IO.Path.GetDirectoryName(dlg.FileName);
                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Presentations, _startingDirectory);

                SelectedFile = dlg.FileName;
                SelectedDirectory = System.IO.Path.GetDirectoryName(dlg.FileName);
                txtBoxPath.Text = SelectedDirectory;
            }
        }

        private string _startingDirectory;
        private string _fileName; 
    }
}
