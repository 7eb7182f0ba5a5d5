using System;
using System.Collections.Generic;
using System.Windows.Input;

namespace BrightAuthor.TreeView
{
    /// <summary>
    /// The presentation tree of a sign: its zones, each with the items of its playlist. Searches
    /// go through the labels in tree order from the selected node and wrap around.
    /// </summary>
    public class SignViewModel : TreeViewItemViewModel
    {
        /// <summary>
        /// The node selected in the tree; searches start after (or before) it.
        /// </summary>
        public TreeViewItemViewModel selectedItem;

        public SignViewModel(Sign sign) : base(null, sign.Name)
        {
            foreach (Zone zone in sign.ZoneList)
            {
                TreeViewItemViewModel zoneNode = new TreeViewItemViewModel(this, zone.Name);
                Children.Add(zoneNode);
                if (zone.Playlist == null) continue;
                foreach (PlaylistItem item in zone.Playlist.Items)
                {
                    zoneNode.Children.Add(new TreeViewItemViewModel(zoneNode, item.ItemLabel));
                }
            }
            SearchCommandFwd = new SearchCommand(this);
        }

        public string SearchText { get; set; }

        public ICommand SearchCommandFwd { get; private set; }

        public void ExpandAll()
        {
            foreach (TreeViewItemViewModel node in AllNodes()) node.IsExpanded = true;
        }

        public void CollapseAll()
        {
            foreach (TreeViewItemViewModel node in AllNodes()) node.IsExpanded = false;
        }

        /// <summary>
        /// Selects the next node (the previous one when reverse) whose label holds the search text,
        /// ignoring case, and opens its ancestors so it shows; false when none has it.
        /// </summary>
        public bool DoSearchText(bool reverse)
        {
            if (string.IsNullOrWhiteSpace(SearchText)) return false;

            List<TreeViewItemViewModel> nodes = AllNodes();
            int start = selectedItem != null ? nodes.IndexOf(selectedItem) : -1;
            int count = nodes.Count;
            if (start < 0) start = reverse ? 0 : count - 1;

            for (int step = 1; step <= count; step++)
            {
                TreeViewItemViewModel node = nodes[((reverse ? start - step : start + step) % count + count) % count];
                if (node.BreadcrumbLabel.IndexOf(SearchText.Trim(), StringComparison.CurrentCultureIgnoreCase) < 0) continue;

                for (TreeViewItemViewModel parent = node.Parent; parent != null; parent = parent.Parent)
                {
                    parent.IsExpanded = true;
                }
                if (selectedItem != null) selectedItem.IsSelected = false;
                node.IsSelected = true;
                selectedItem = node;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The nodes from the top of the tree down to item.
        /// </summary>
        public List<TreeViewItemViewModel> GetBreadcrumbList(TreeViewItemViewModel item)
        {
            List<TreeViewItemViewModel> list = new List<TreeViewItemViewModel>();
            for (TreeViewItemViewModel node = item; node != null; node = node.Parent)
            {
                list.Insert(0, node);
            }
            return list;
        }

        /// <summary>
        /// The sign and every node under it, depth first.
        /// </summary>
        private List<TreeViewItemViewModel> AllNodes()
        {
            List<TreeViewItemViewModel> nodes = new List<TreeViewItemViewModel>();
            AddNodes(this, nodes);
            return nodes;
        }

        private static void AddNodes(TreeViewItemViewModel node, List<TreeViewItemViewModel> nodes)
        {
            nodes.Add(node);
            foreach (TreeViewItemViewModel child in node.Children) AddNodes(child, nodes);
        }

        private class SearchCommand : ICommand
        {
            private readonly SignViewModel _owner;

            public SearchCommand(SignViewModel owner)
            {
                _owner = owner;
            }

            public event EventHandler CanExecuteChanged
            {
                add { }
                remove { }
            }

            public bool CanExecute(object parameter)
            {
                return !string.IsNullOrWhiteSpace(_owner.SearchText);
            }

            public void Execute(object parameter)
            {
                _owner.DoSearchText(false);
            }
        }
    }
}
