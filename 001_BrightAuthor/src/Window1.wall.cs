using System.Windows.Input;

namespace BrightAuthor
{
    /// <summary>
    /// Window1's commands whose work is the wall part's (BrightWall presentations). Each calls a
    /// partial method that Window1.wall.editor.cs implements with VideoWallEditor.
    /// </summary>
    public partial class Window1
    {
        partial void NewVideoWall();
        partial void OpenVideoWall();
        partial void EditVideoWallProperties();

        private void NewVideoWallCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            NewVideoWall();
        }

        private void OpenVideoWallCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            OpenVideoWall();
        }

        private void VideoWallPropertiesCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            EditVideoWallProperties();
        }
    }
}
