using System.Collections.Generic;
using System.Windows.Input;

namespace BrightAuthor
{
    /// <summary>
    /// Window1's commands whose work is the library part's (media files replaced). A body that calls nothing waits
    /// for that part's classes to build.
    /// </summary>
    public partial class Window1
    {
        /// <summary>
        /// Asks where the opened presentation's missing files went; each relinked file is saved
        /// with the presentation.
        /// </summary>
        private static void CheckForBrokenLinks(Sign sign, string filePath)
        {
            List<object> mediaLinks = new List<object>();
            sign.FindBrokenMediaLinks(mediaLinks);
            if (mediaLinks.Count > 0)
            {
                BrightAuthorUtils.FixBrokenMediaLinks(mediaLinks, filePath, false);
            }
        }

        private void ReplaceMediaFilesCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
        }
    }
}
