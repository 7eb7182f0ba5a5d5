using System.IO;
using System.Windows;
using System.Windows.Input;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// Window1's commands whose work is the feeds part's (live data feeds and user variables).
    /// </summary>
    public partial class Window1
    {
        private void NewLiveDataFeedCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (DataFeedEditor.DataFeed == null) DataFeedEditor.Initialize();
            DataFeedEditor.NewDataFeed(BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.LiveDataFeed));
        }

        private void OpenLiveDataFeedCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (DataFeedEditor.DataFeed == null) DataFeedEditor.Initialize();
            DataFeedEditor.OpenDataFeed(BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.LiveDataFeed));
        }

        /// <summary>
        /// Adds the user variables of a file that Export User Variables wrote; a variable the
        /// presentation already has keeps its own value.
        /// </summary>
        private void ImportUserVariablesCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (Sign.CurrentSign == null) return;

            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = "User variables (*.xml)|*.xml|All files (*.*)|*.*";
            if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            try
            {
                UserVariableSet userVariableSet = UserVariableSet.ReadFromFile(openFileDialog.FileName);
                Sign.CurrentSign.UserVariableSet.Merge(userVariableSet);
            }
            catch (System.Exception exception) when (exception is XmlException || exception is IOException || exception is System.UnauthorizedAccessException)
            {
                MessageBox.Show(exception.Message, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        /// <summary>
        /// Writes the presentation's user variables to a file of their own.
        /// </summary>
        private void ExportUserVariablesCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (Sign.CurrentSign == null) return;

            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog.Filter = "User variables (*.xml)|*.xml";
            saveFileDialog.DefaultExt = "xml";
            if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            try
            {
                Sign.CurrentSign.UserVariableSet.WriteToFile(saveFileDialog.FileName);
            }
            catch (System.Exception exception) when (exception is IOException || exception is System.UnauthorizedAccessException)
            {
                MessageBox.Show(exception.Message, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }
    }
}
