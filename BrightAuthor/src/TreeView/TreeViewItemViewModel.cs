using System.Collections.ObjectModel;
using System.ComponentModel;

namespace BrightAuthor.TreeView
{
    /// <summary>
    /// One node of the presentation tree: a label, its children, and the expanded and selected
    /// states the tree binds to.
    /// </summary>
    public class TreeViewItemViewModel : INotifyPropertyChanged
    {
        private bool _isExpanded;
        private bool _isSelected;

        /// <summary>
        /// True while a long job walks the tree; the tree's commands wait for it.
        /// </summary>
        public static bool IsBusy { get; set; }

        public TreeViewItemViewModel(TreeViewItemViewModel parent, string breadcrumbLabel)
        {
            Parent = parent;
            BreadcrumbLabel = breadcrumbLabel ?? string.Empty;
            Children = new ObservableCollection<TreeViewItemViewModel>();
        }

        public event PropertyChangedEventHandler PropertyChanged;

        public TreeViewItemViewModel Parent { get; private set; }

        public string BreadcrumbLabel { get; private set; }

        public ObservableCollection<TreeViewItemViewModel> Children { get; private set; }

        public bool IsExpanded
        {
            get { return _isExpanded; }
            set
            {
                if (_isExpanded == value) return;
                _isExpanded = value;
                OnPropertyChanged("IsExpanded");
            }
        }

        public bool IsSelected
        {
            get { return _isSelected; }
            set
            {
                if (_isSelected == value) return;
                _isSelected = value;
                OnPropertyChanged("IsSelected");
            }
        }

        protected void OnPropertyChanged(string propertyName)
        {
            PropertyChangedEventHandler handler = PropertyChanged;
            if (handler != null) handler(this, new PropertyChangedEventArgs(propertyName));
        }
    }
}
