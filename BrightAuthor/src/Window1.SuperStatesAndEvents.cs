using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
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
            ShowSuperStatePath();
        }

        /// <summary>
        /// Above the canvas while a super state is shown, the way down to it: the playlist, then
        /// each super state opened on the way; choosing one shows it again.
        /// </summary>
        public void ShowSuperStatePath()
        {
            InteractivePlaylist interactivePlaylist = GetContentEditor().Interactive.InteractivePlaylist;
            spSuperStatePath.Children.Clear();
            if (interactivePlaylist.ExpandedSuperStatePlaylistItem == null) return;

            AddSuperStatePathButton(interactivePlaylist.Playlist.Name, interactivePlaylist.DisplayPlaylist_ShowTopOfPlaylist);
            foreach (SuperStatePlaylistItem superState in interactivePlaylist.SuperStateStack.Reverse())
            {
                AddSuperStatePathButton(superState.FileName, () => interactivePlaylist.DisplayPlaylist_ShowSuperState(superState));
            }
            spSuperStatePath.Children.Add(new Label { Content = interactivePlaylist.ExpandedSuperStatePlaylistItem.FileName });
        }

        private void AddSuperStatePathButton(string label, Action show)
        {
            Button button = new Button { Content = label, Margin = new Thickness(2) };
            button.Click += (sender, e) => { show(); ShowSuperStatePath(); };
            spSuperStatePath.Children.Add(button);
        }

        /// <summary>
        /// Edits the sign's user-defined events; those the states use can't be deleted, and the
        /// states take the edited names and events.
        /// </summary>
        private void btnManageUserDefinedEvents_Click(object sender, RoutedEventArgs e)
        {
            ManageUserDefinedEventsDlg dlg = new ManageUserDefinedEventsDlg(_sign.GetUsedUserDefinedEvents());
            dlg.Owner = this;
            dlg.UserDefinedEvents = _sign.UserDefinedEvents;
            if (dlg.ShowDialog() != true) return;

            UndoMgr.SnapshotForUndo();
            _sign.UpdateUserDefinedEvents(dlg.UserDefinedEvents);
            Interactive interactive = GetContentEditor().Interactive;
            interactive.UpdateUserDefinedEvents();
            interactive.Erase();
            interactive.Display();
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
            GetContentEditor().Interactive.UpdateUserDefinedEvents();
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
