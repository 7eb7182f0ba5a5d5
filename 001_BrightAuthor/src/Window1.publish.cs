using System.Windows.Input;

namespace BrightAuthor
{
    /// <summary>
    /// Window1's commands whose work is the publish part's (export of presentations and BrightWalls). A body that calls nothing waits
    /// for that part's classes to build.
    /// </summary>
    public partial class Window1
    {
        /// <summary>
        /// The file of the presentation being edited, under the name the publishers read it by.
        /// </summary>
        public string _signFileName
        {
            get { return _presentationFilePath; }
        }

        private void ExportPresentationCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }

        private void ExportVideoWallCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }
    }
}
