using System.Windows.Input;

namespace BrightAuthor
{
    /// <summary>
    /// Window1's commands whose work is the model part's (presentation files, playlist items, presentation properties). A body that calls nothing waits
    /// for that part's classes to build.
    /// </summary>
    public partial class Window1
    {
        private void OpenPresentationFile(string filePath)
        {
        }

        private void NewCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void OpenCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void SaveCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void SaveAsCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void CloseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void EditPlaylistItemCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void PresentationPropertiesCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }
    }
}
