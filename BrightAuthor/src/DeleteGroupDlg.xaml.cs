/*
 * Lets the user choose which group takes over from a group being deleted. The constructor binds
 * the combo box to every other group, and after OK the caller reads ReassignmentGroup to get the
 * choice.
 */
using System.Windows;
using System.Collections.ObjectModel;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for DeleteGroupDlg.xaml
    /// </summary>
    public partial class DeleteGroupDlg : Window
    {
        private ObservableCollection<BAGroupInfo> _groupInfoList = new ObservableCollection<BAGroupInfo>();

        public DeleteGroupDlg(BAGroupInfo groupToDelete, ObservableCollection<BAGroupInfo> groupInfoList)
        {
            InitializeComponent();

            foreach (BAGroupInfo bagi in groupInfoList)
            {
                // Groups are matched by GroupName, not by reference, so every entry that shares
                // the deleted group's name is left out.
                if (bagi.GroupName != groupToDelete.GroupName)
                {
                    _groupInfoList.Add(bagi);
                }
            }

            cbGroups.ItemsSource = _groupInfoList;
        }
        
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        public BAGroupInfo ReassignmentGroup
        {
            get
            {
                int selectedIndex = cbGroups.SelectedIndex;
                // With nothing selected, the first listed group is returned.
                if (selectedIndex < 0) selectedIndex = 0;
                return (BAGroupInfo)cbGroups.Items[selectedIndex];
            }
        }

    }
}
