using System.Collections.Generic;
using System.Windows.Input;

namespace BrightAuthor
{
    /// <summary>
    /// Window1's media file jobs (broken links on open, media files replaced).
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

        /// <summary>
        /// Lists the presentation's media in ReplaceMediaFilesDlg and swaps each chosen file in
        /// every item that uses it.
        /// </summary>
        private void ReplaceMediaFilesCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (Sign.CurrentSign == null) return;
            List<PublishFile> publishFiles = new List<PublishFile>();
            Sign.CurrentSign.GetMediaFiles(publishFiles);
            ReplaceMediaFilesDlg dlg = new ReplaceMediaFilesDlg(publishFiles);
            dlg.Owner = this;
            if (dlg.ShowDialog() != true) return;
            UndoMgr.SnapshotForUndo();
            Sign.CurrentSign.ReplaceMediaFiles(dlg.ReplacementFiles, dlg.PreserveStateNames, dlg.FileNameSuffix);
            ContentEditor.UpdateCurrentMediaDirectory();
        }
    }
}
