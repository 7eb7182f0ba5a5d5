using System.Windows.Input;

namespace BrightAuthor
{
    /// <summary>
    /// Window1's commands whose work is the interactive part's (states exported and imported). A body that calls nothing waits
    /// for that part's classes to build.
    /// </summary>
    public partial class Window1
    {
        private void ImportStatesCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void ExportStatesCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }
    }
}
