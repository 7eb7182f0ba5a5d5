using System;
using System.IO;
using System.Windows;
using System.Windows.Input;

namespace BrightAuthor
{
    /// <summary>
    /// Window1's commands whose work is the model part's (presentation files, playlist items, presentation properties). A body that calls nothing waits
    /// for that part's classes to build.
    /// </summary>
    public partial class Window1
    {
        private Sign _sign;
        private string _presentationFilePath;

        /// <summary>
        /// The presentation being edited, or null. Setting it also makes it the current sign and
        /// its player the current model.
        /// </summary>
        public Sign Sign
        {
            get { return _sign; }
            set
            {
                _sign = value;
                Sign.CurrentSign = value;
                FenmeTecModelMgr.SetCurrentFenmeTecModel(value == null ? null : value.Model);
                Title = value == null ? "BrightAuthor" : "BrightAuthor - " + value.Name;
            }
        }

        /// <summary>
        /// Puts back the presentation as undo kept it.
        /// </summary>
        public void RebuildForUndo(Sign mementoSign)
        {
            Sign = mementoSign;
        }

        private void OpenPresentationFile(string filePath)
        {
            PresentationOpenResult presentationOpenResult = new PresentationOpenResult();
            Sign sign = BrightAuthorUtils.ReadBSPFile(filePath, ref presentationOpenResult);
            if (sign == null)
            {
                string message = presentationOpenResult.PresentationOpenStatus == BrightAuthorUtils.PresentationOpenStatus.FileNotFound ?
                    BrightAuthorUtils.GetLocalizedString("WasNotFound") : BrightAuthorUtils.GetLocalizedString("UnableToOpen");
                MessageBox.Show(String.Format(message, filePath), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }

            UndoMgr.ClearUndoList();
            Sign.ClearImageBufferPool();
            _presentationFilePath = filePath;
            Sign = sign;
            AddRecentPresentation(filePath);
        }

        /// <summary>
        /// Writes the presentation to filePath; false, after telling the user, when it cannot.
        /// </summary>
        private bool SavePresentationFile(string filePath)
        {
            try
            {
                _sign.WriteToFile(filePath);
            }
            catch (Exception exception) when (exception is IOException || exception is UnauthorizedAccessException)
            {
                MessageBox.Show(String.Format(BrightAuthorUtils.GetLocalizedString("UnableToSave"), filePath), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Stop);
                return false;
            }

            _presentationFilePath = filePath;
            AddRecentPresentation(filePath);
            return true;
        }

        private void NewCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void OpenCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog openFileDialog = new Microsoft.Win32.OpenFileDialog();
            openFileDialog.Filter = "BrightAuthor presentations (*.bpf)|*.bpf";
            openFileDialog.InitialDirectory = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Presentations);
            if (openFileDialog.ShowDialog(this) == true)
            {
                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Presentations, Path.GetDirectoryName(openFileDialog.FileName));
                OpenPresentationFile(openFileDialog.FileName);
            }
        }

        private void SaveCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (_sign == null)
                return;

            if (String.IsNullOrEmpty(_presentationFilePath))
                SaveAsCommand_Executed(sender, e);
            else
                SavePresentationFile(_presentationFilePath);
        }

        private void SaveAsCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (_sign == null)
                return;

            Microsoft.Win32.SaveFileDialog saveFileDialog = new Microsoft.Win32.SaveFileDialog();
            saveFileDialog.Filter = "BrightAuthor presentations (*.bpf)|*.bpf";
            saveFileDialog.DefaultExt = ".bpf";
            saveFileDialog.FileName = _sign.Name;
            saveFileDialog.InitialDirectory = String.IsNullOrEmpty(_presentationFilePath) ?
                BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Presentations) : Path.GetDirectoryName(_presentationFilePath);
            if (saveFileDialog.ShowDialog(this) == true)
            {
                // the presentation takes the name of its file
                _sign.Name = Path.GetFileNameWithoutExtension(saveFileDialog.FileName);
                if (SavePresentationFile(saveFileDialog.FileName))
                    Sign = _sign;
            }
        }

        private void CloseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            UndoMgr.ClearUndoList();
            Sign.ClearImageBufferPool();
            _presentationFilePath = null;
            Sign = null;
        }

        private void EditPlaylistItemCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void PresentationPropertiesCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }
    }
}
