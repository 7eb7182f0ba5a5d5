/*
 * Opens a modal preview of the current sign, owned by Window1, and does nothing while no sign is
 * open.
 */
using System.Windows.Input;

namespace BrightAuthor
{
    /// <summary>
    /// Window1's command for the presentation preview.
    /// </summary>
    public partial class Window1
    {
        private void PreviewPresentationCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (Sign.CurrentSign == null) return;
            BAPreview preview = new BAPreview(Sign.CurrentSign, this);
            preview.Owner = this;
            // Blocks until the preview window closes.
            preview.ShowDialog();
        }
    }
}
