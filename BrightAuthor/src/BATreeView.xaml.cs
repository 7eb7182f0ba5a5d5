/*
 * Shows a sign as a searchable tree, with a breadcrumb trail for the selected node. The view model
 * is built on the result of sign.Copy() and is the window's DataContext. Expand, collapse and
 * search commands call the view model and then refocus the tree, and they are disabled while the
 * static TreeViewItemViewModel.IsBusy is set. Each selection change stores the selected node on
 * the view model and rebuilds the breadcrumb panel from that node's breadcrumb list. Clicking a
 * breadcrumb link selects that node.
 */
using BrightAuthor.TreeView;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;

namespace BrightAuthor
{
  public partial class BATreeView : System.Windows.Window
  {
    private SignViewModel _signViewModel;

    public BATreeView(Sign sign)
    {
      var copiedSign = sign.Copy();
      _signViewModel = new SignViewModel(copiedSign);
      // The DataContext is set before InitializeComponent, so the XAML bindings see the view model
      // from the start.
      DataContext = _signViewModel;
      Title = copiedSign.Name;
      InitializeComponent();
    }

    private void searchTextBox_KeyDown(object sender, KeyEventArgs e)
    {
      if (e.Key == Key.Return)
        _signViewModel.SearchCommandFwd.Execute(null);
    }

    private void ExpandPresentationTree_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      _signViewModel.ExpandAll();
      signTree.Focus();
    }

    private void CollapsePresentationTree_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      _signViewModel.CollapseAll();
      signTree.Focus();
    }

    private void ExpandCollapsePresentationTree_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      e.CanExecute = !TreeViewItemViewModel.IsBusy;
    }

    private void SearchPresentationTreeFwd_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      _signViewModel.DoSearchText(false);
      signTree.Focus();
    }

    private void SearchPresentationTreeRev_Executed(object sender, ExecutedRoutedEventArgs e)
    {
      _signViewModel.DoSearchText(true);
      signTree.Focus();
    }

    private void SearchPresentationTree_CanExecute(object sender, CanExecuteRoutedEventArgs e)
    {
      // Searching with empty or whitespace-only text is disabled, as well as during busy periods.
      e.CanExecute = !TreeViewItemViewModel.IsBusy && !string.IsNullOrWhiteSpace(_signViewModel.SearchText);
    }

    private void TreeViewItem_Selected(object sender, RoutedEventArgs e)
    {
      // Selected bubbles up through each ancestor TreeViewItem, so only the handler on the item
      // that was actually selected scrolls it into view.
      if (sender != e.OriginalSource)
        return;

      var item = e.OriginalSource as TreeViewItem;
      if (item != null)
        item.BringIntoView();
    }

    private void TreeViewItem_PreviewMouseRightButtonDown(object sender, RoutedEventArgs e)
    {
      DependencyObject dep = e.OriginalSource as DependencyObject;
      // Walks up the visual tree from the clicked element to its containing TreeViewItem. A click
      // outside any item ends with null and does nothing.
      while ((dep != null) && !(dep is TreeViewItem))
        dep = VisualTreeHelper.GetParent(dep);
      TreeViewItem node = dep as TreeViewItem;
      if (node != null)
      {
        // Focusing a TreeViewItem also selects it, so a right-click selects the node before a
        // context menu opens. Handling the event stops any further processing of the click.
        node.Focus();
        e.Handled = true;
      }
    }

    private void signTree_SelectedItemChanged(object sender, RoutedPropertyChangedEventArgs<object> e)
    {
      var tree = sender as System.Windows.Controls.TreeView;
      var selectedItem = (TreeViewItemViewModel)tree.SelectedItem;

      _signViewModel.selectedItem = selectedItem;
      List<TreeViewItemViewModel> blist = _signViewModel.GetBreadcrumbList(selectedItem);

      UpdateBreadcrumbDisplay(blist);
    }

    /// <summary>
    /// Requires at least one entry, because the last entry is always read. For [A, B, C] the result
    /// is "A / B / C", where A and B are links and C is plain text. For [A] the result is plain "A"
    /// with no delimiter.
    /// </summary>
    void UpdateBreadcrumbDisplay(List<TreeViewItemViewModel> blist)
    {
      var brush = new SolidColorBrush(System.Windows.Media.Colors.Black);
      breadcrumbPanel.Children.Clear();

      // The loop stops before the last entry, which is added separately as plain text.
      for (var i = 0; i < blist.Count - 1; i++)
      {
        if (i > 0) // don't show delimiter before first item
        {
          var div = new TextBlock();
          div.Text = " / ";
          div.Foreground = brush;
          div.FontSize = 15;
          breadcrumbPanel.Children.Add(div);
        }
        var sub = new TextBlock();
        var link = new Hyperlink(new Run(blist[i].BreadcrumbLabel));
        link.Foreground = brush;
        link.FontSize = 15;
        // The Tag keeps the node so the click handler can find its target.
        link.Tag = blist[i];
        link.Click += new RoutedEventHandler(breadcrumb_Click);
        sub.Inlines.Add(link);
        sub.Foreground = brush;
        sub.FontSize = 14;
        breadcrumbPanel.Children.Add(sub);
      }

      // delimiter before the last item when there is more than one item
      if (blist.Count > 1)
      {
        var div = new TextBlock();
        div.Text = " / ";
        div.Foreground = brush;
        div.FontSize = 15;
        breadcrumbPanel.Children.Add(div);
      }

      var end = new TextBlock();
      end.Text = blist[blist.Count - 1].BreadcrumbLabel;
      end.Foreground = brush;
      end.FontSize = 15;
      breadcrumbPanel.Children.Add(end);
    }

    private void breadcrumb_Click(object sender, RoutedEventArgs e)
    {
      var tivm = (TreeViewItemViewModel)(sender as Hyperlink).Tag;

      // Setting IsSelected on the node stored in the link's Tag moves the tree's selection to that
      // ancestor.
      tivm.IsSelected = true;
    }
  }
}
