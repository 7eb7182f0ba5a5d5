using System.Windows.Input;

namespace BrightAuthor
{
    /// <summary>
    /// Window1's commands whose work is the wall part's (BrightWall presentations). A body that calls nothing waits
    /// for that part's classes to build.
    /// </summary>
    public partial class Window1
    {
        private void NewVideoWallCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void OpenVideoWallCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void VideoWallPropertiesCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }
    }
}
