using System.Windows.Input;

namespace BrightAuthor.TreeView
{
    /// <summary>
    /// The tree window's commands: the main window's own, so its menu reaches an open tree.
    /// </summary>
    public static class TreeViewCommands
    {
        public static RoutedUICommand ExpandPresentationTree
        {
            get { return BrightAuthor.ApplicationCommands.ExpandPresentationTree; }
        }

        public static RoutedUICommand CollapsePresentationTree
        {
            get { return BrightAuthor.ApplicationCommands.CollapsePresentationTree; }
        }

        public static RoutedUICommand SearchPresentationTreeFwd
        {
            get { return BrightAuthor.ApplicationCommands.SearchPresentationTreeFwd; }
        }

        public static RoutedUICommand SearchPresentationTreeRev
        {
            get { return BrightAuthor.ApplicationCommands.SearchPresentationTreeRev; }
        }
    }
}
