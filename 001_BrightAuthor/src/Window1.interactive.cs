using System.Windows.Input;

namespace BrightAuthor
{
    /// <summary>
    /// Window1's side of the interactive playlist: its super states opened on the canvas, and its
    /// states exported to and imported from a file.
    /// </summary>
    public partial class Window1
    {
        /// <summary>
        /// Shows the states inside a super state on the interactive canvas.
        /// </summary>
        public void DisplayPlaylist_ExpandSuperState(MediaPlaylistItem mediaPlaylistItem)
        {
            GetContentEditor().Interactive.InteractivePlaylist.DisplayPlaylist_ExpandSuperState(mediaPlaylistItem);
        }

        /// <summary>
        /// The playlist on the canvas when the current zone's playlist is interactive, else null.
        /// </summary>
        private InteractivePlaylist GetCurrentInteractivePlaylist()
        {
            ContentEditor contentEditor = GetContentEditor();
            if (contentEditor.CurrentPlaylist == null || !contentEditor.CurrentPlaylist.IsInteractive) return null;
            return contentEditor.Interactive.InteractivePlaylist;
        }

        private void ImportStatesCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            InteractivePlaylist interactivePlaylist = GetCurrentInteractivePlaylist();
            if (interactivePlaylist == null) return;

            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = "States (*.xml)|*.xml|All files (*.*)|*.*";
            if (openFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            interactivePlaylist.ImportStatesFile(openFileDialog.FileName);
        }

        private void ExportStatesCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            InteractivePlaylist interactivePlaylist = GetCurrentInteractivePlaylist();
            if (interactivePlaylist == null) return;

            System.Windows.Forms.SaveFileDialog saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            saveFileDialog.Filter = "States (*.xml)|*.xml";
            saveFileDialog.DefaultExt = "xml";
            if (saveFileDialog.ShowDialog() != System.Windows.Forms.DialogResult.OK) return;

            interactivePlaylist.ExportSelectedStates(saveFileDialog.FileName);
        }
    }
}
