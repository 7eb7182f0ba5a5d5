using System.Windows.Input;

namespace BrightAuthor
{
    /// <summary>
    /// Window1's commands whose work is the feeds part's (live data feeds and user variables). A body that calls nothing waits
    /// for that part's classes to build.
    /// </summary>
    public partial class Window1
    {
        private void NewLiveDataFeedCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void OpenLiveDataFeedCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void ImportUserVariablesCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void ExportUserVariablesCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }
    }
}
