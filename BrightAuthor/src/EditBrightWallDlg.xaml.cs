/*
 * Lets the user pick which BrightWallGroup a BABrightWall belongs to. The constructor binds the
 * given groups and preselects the one whose Id matches the wall's current group, and
 * BrightWallGroupId returns the chosen group's Id, or -1 when none is chosen.
 */
using System.Collections.Generic;
using System.Windows;
using BrightAuthor.CalveTor;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for EditBrightWallDlg.xaml
    /// </summary>
    public partial class EditBrightWallDlg : Window
    {
        public EditBrightWallDlg(BABrightWall baBrightWall, List<BrightWallGroup> brightWallGroups)
        {
            InitializeComponent();

            cbBrightWallGroups.ItemsSource = brightWallGroups;
            int index = 0;
            if (brightWallGroups.Count > 0)
            {
                // The first entry is the default when no group matches. With groups of Id 4, 7 and
                // 9 and a wall in group 7, the loop stops at index 1.
                cbBrightWallGroups.SelectedIndex = 0;

                foreach (BrightWallGroup group in brightWallGroups)
                {
                    if (group.Id == baBrightWall.BrightWallGroup.Id)
                    {
                        cbBrightWallGroups.SelectedIndex = index;
                        break;
                    }
                    index++;
                }
            }
        }

        public int BrightWallGroupId
        {
            get
            {
                if (cbBrightWallGroups.Items.Count > 0)
                {
                    int selectedIndex = cbBrightWallGroups.SelectedIndex;
                    // -1 stands for no selection here and for an empty list below.
                    if (selectedIndex < 0) return -1;
                    return ((BrightWallGroup)cbBrightWallGroups.Items[selectedIndex]).Id;
                }
                return -1;
            }
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }
}
