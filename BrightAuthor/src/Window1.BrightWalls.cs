/*
 * Handles the window's video wall commands and the network tab's BrightWall area: groups, the
 * walls in a group, a wall's screens, presentations and configurations. Group and wall edits call
 * NetworkMgr, and adding a group signs in first. The two handlers that read from the network
 * directly run inside RunBrightWallNetworkJob, which turns any exception into a trace line and one
 * localized message. Choosing a group fills the walls list, and choosing a wall fills the screens
 * list.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BrightAuthor
{
    /// <summary>
    /// Window1's commands for video walls (BrightWall presentations). Each calls a
    /// partial method that Window1.VideoWallEditor.cs implements with VideoWallEditor.
    /// </summary>
    public partial class Window1
    {
        /// <summary>
        /// By C# rules, every call to a partial method that has no implementing declaration is
        /// removed, so the three commands below then do nothing.
        /// </summary>
        partial void NewVideoWall();
        partial void OpenVideoWall();
        partial void EditVideoWallProperties();

        private void NewVideoWallCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            NewVideoWall();
        }

        private void OpenVideoWallCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            OpenVideoWall();
        }

        private void VideoWallPropertiesCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            EditVideoWallProperties();
        }

        #region BrightWall groups, presentations and configurations of the network account

        private void btnAddBrightWallGroup_Click(object sender, RoutedEventArgs e)
        {
            // Nothing is shown unless sign-in succeeds. The group is created only when the dialog
            // returns true; a cancel gives false or null.
            if (!SignInToBNM()) return;
            AddBrightWallGroupDlg dlg = new AddBrightWallGroupDlg { Owner = this };
            if (dlg.ShowDialog() == true) NetworkMgr.AddBrightWallGroup(dlg.BrightWallGroupName, dlg.BrightWallConfiguration);
        }

        private void btnDeleteBrightWallGroups_Click(object sender, RoutedEventArgs e)
        {
            // The selection is passed as it is, including when nothing is selected.
            NetworkMgr.DeleteBrightWallGroup(lvBrightWallGroups.SelectedItems);
        }

        /// <summary>
        /// The BrightWalls of the chosen group are read from the network each time it is chosen.
        /// </summary>
        private void lvBrightWallGroups_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BABrightWallGroup group = lvBrightWallGroups.SelectedItem as BABrightWallGroup;
            // The job runs on the calling thread before the list is bound. If it fails, the
            // message is shown and group.BrightWalls keeps whatever it held before, which is what
            // the list then shows.
            if (group != null) RunBrightWallNetworkJob(() =>
            {
                // Two reads: the group with its walls supplies only their ids, then
                // GetSpecifiedBrightWalls reads those walls in full. Each wall is wrapped with a
                // reference back to the group, which the edit handler later compares against the
                // picked group id.
                List<int> ids = BSNAPIInterface.GetBrightWallGroup(group.Id, true).BrightWalls.Select(w => w.Id).ToList();
                group.BrightWalls = new ObservableCollection<BABrightWall>(BSNAPIInterface.GetSpecifiedBrightWalls(ids).Select(w => new BABrightWall { BrightWallGroup = group, BrightWall = w }));
            });
            // When nothing is selected, group is null and the list gets a null source, so it is
            // cleared.
            lvBrightWallsInGroup.ItemsSource = group?.BrightWalls;
        }

        /// <summary>
        /// The screens of the chosen BrightWall with their players; the list shows once it has some.
        /// </summary>
        private void lvBrightWallsInGroup_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            BABrightWall baBrightWall = lvBrightWallsInGroup.SelectedItem as BABrightWall;
            // With no wall selected, the screens list keeps its current rows and visibility.
            if (baBrightWall == null) return;
            NetworkMgr.BuildBrightWallScreenDevicesList(lvBrightWallScreens, baBrightWall);
            // The list is shown from the first wall picked onwards; it is not hidden again when
            // the selection clears.
            lvBrightWallScreens.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Moves the chosen BrightWall to the group picked in EditBrightWallDlg; the groups are read again.
        /// </summary>
        private void btnEditBrightWall_Click(object sender, RoutedEventArgs e)
        {
            BABrightWall baBrightWall = lvBrightWallsInGroup.SelectedItem as BABrightWall;
            if (baBrightWall == null) return;
            RunBrightWallNetworkJob(() =>
            {
                // The dialog is built inside the job because reading all groups can fail. As a
                // result, an exception from the dialog itself also ends in the network message.
                EditBrightWallDlg dlg = new EditBrightWallDlg(baBrightWall, BSNAPIInterface.GetAllBrightWallGroups()) { Owner = this };
                // Nothing changes on cancel, on a negative group id, or when the picked group is
                // the wall's current one, so no reassign call is made in those cases.
                if (dlg.ShowDialog() != true || dlg.BrightWallGroupId < 0 || dlg.BrightWallGroupId == baBrightWall.BrightWallGroup.Id) return;
                if (!BSNAPIInterface.ReassignBrightWalls(new List<int> { baBrightWall.BrightWall.Id }, dlg.BrightWallGroupId))
                {
                    // A false result becomes an exception so it reaches the same message as a
                    // network failure, and the groups are then not reread.
                    throw new Exception("ReassignBrightWalls: false returned");
                }
                // Reached only after a successful reassign.
                NetworkMgr.brightWallGroupsExpanded();
            });
        }

        private void btnDeleteBrightWalls_Click(object sender, RoutedEventArgs e)
        {
            NetworkMgr.DeleteBrightWall(lvBrightWallsInGroup.SelectedItems);
        }

        private void btnDownloadBrightWallPresentation_Click(object sender, RoutedEventArgs e)
        {
            // Because the cast uses "as", no selection or an item of another type does nothing.
            CalveTor.BrightWallPresentation presentation = lvBrightWallPresentations.SelectedItem as CalveTor.BrightWallPresentation;
            if (presentation != null) NetworkMgr.DownloadBrightWallPresentation(presentation);
        }

        private void btnDownloadBrightWallConfiguration_Click(object sender, RoutedEventArgs e)
        {
            CalveTor.BrightWallConfiguration configuration = lvBrightWallConfigurations.SelectedItem as CalveTor.BrightWallConfiguration;
            // A configuration is downloaded only when the selected item is one.
            if (configuration != null) NetworkMgr.DownloadBrightWallConfiguration(configuration);
        }

        private void btnDeleteBrightWallConfigurations_Click(object sender, RoutedEventArgs e)
        {
            NetworkMgr.DeleteBrightWallConfigurations(lvBrightWallConfigurations.SelectedItems);
        }

        /// <summary>
        /// A failure of the network shows the message NetworkMgr's BrightWall jobs show.
        /// </summary>
        private static void RunBrightWallNetworkJob(Action job)
        {
            // Every exception type is caught, including any from a dialog shown inside the job.
            try
            {
                job();
            }
            catch (Exception ex)
            {
                // The full exception with its stack goes to the trace listeners; the user sees
                // only the fixed localized text.
                Trace.WriteLine(ex.ToString());
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorAccessingBrightWalls"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
        }

        // the lists' column headers sort them through NetworkMgr
        private void lvBrightWallGroups_gvcLoaded(object sender, RoutedEventArgs e) { NetworkMgr.lvBrightWallGroups_gvcLoaded(sender, e); }
        private void lvBrightWallGroups_SortClick(object sender, RoutedEventArgs e) { NetworkMgr.lvBrightWallGroups_SortClick(sender, e); }
        private void lvBrightWallsInGroup_gvcLoaded(object sender, RoutedEventArgs e) { NetworkMgr.lvBrightWallsInGroup_gvcLoaded(sender, e); }
        private void lvBrightWallsInGroup_SortClick(object sender, RoutedEventArgs e) { NetworkMgr.lvBrightWallsInGroup_SortClick(sender, e); }
        private void lvBrightWallScreens_gvcLoaded(object sender, RoutedEventArgs e) { NetworkMgr.lvBrightWallScreens_gvcLoaded(sender, e); }
        private void lvBrightWallScreens_SortClick(object sender, RoutedEventArgs e) { NetworkMgr.lvBrightWallScreens_SortClick(sender, e); }
        private void lvBrightWallPresentations_gvcLoaded(object sender, RoutedEventArgs e) { NetworkMgr.lvBrightWallPresentations_gvcLoaded(sender, e); }
        private void lvBrightWallPresentations_SortClick(object sender, RoutedEventArgs e) { NetworkMgr.lvBrightWallPresentations_SortClick(sender, e); }
        private void lvBrightWallConfigurations_gvcLoaded(object sender, RoutedEventArgs e) { NetworkMgr.lvBrightWallConfigurations_gvcLoaded(sender, e); }
        private void lvBrightWallConfigurations_SortClick(object sender, RoutedEventArgs e) { NetworkMgr.lvBrightWallConfigurations_SortClick(sender, e); }

        #endregion
    }
}
