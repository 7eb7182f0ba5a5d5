/*
 * Builds a players area onto the window once it has loaded. A type-level event registration makes
 * every Window1's Loaded event call AddUnitsArea, which runs once per window. That call creates a
 * list bound to LocalFenmeTecMgr's collection, with one column per bound property plus a snapshot
 * image, adds a Players menu whose items each run an Action, adds a Players tab when
 * tabControlMain is found, and then starts a search for players. Most menu actions work on the row
 * selected in that list or in lvUnitsInGroup, and do nothing when no row is selected.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace BrightAuthor
{
    /// <summary>
    /// Window1's players area: the players on the local network (found or added by hand) in a
    /// Players tab, and a Players menu to find, add, remove, query, view and set them up.
    /// </summary>
    public partial class Window1
    {
        /// <summary>
        /// The value is never read; the static field initializer exists only to run
        /// RegisterUnitsArea, so the handler is registered once for the type rather than once per
        /// window.
        /// </summary>
        private static readonly bool _unitsAreaRegistered = RegisterUnitsArea();

        private ListView lvLocalUnits;

        /// <summary>
        /// The area is added once the window has loaded its own elements.
        /// </summary>
        private static bool RegisterUnitsArea()
        {
            // A class handler runs for the Loaded event of every Window1 instance, so no window
            // needs to subscribe on its own.
            EventManager.RegisterClassHandler(typeof(Window1), LoadedEvent, new RoutedEventHandler((sender, e) => ((Window1)sender).AddUnitsArea()));
            return true;
        }

        private void AddUnitsArea()
        {
            // Loaded can be raised more than once for an element, so a window that already has its
            // list keeps its single menu, tab and column set.
            if (lvLocalUnits != null)
            {
                return;
            }

            GridView columns = new GridView();
            AddUnitsColumn(columns, "Name", "UnitName");
            AddUnitsColumn(columns, "Serial number", "Label");
            AddUnitsColumn(columns, "IP address", "IPAddress");
            AddUnitsColumn(columns, "Model", "Model");
            AddUnitsColumn(columns, "Firmware", "FirmwareVersion");
            AddUnitsColumn(columns, "Presentation", "ActivePresentation");
            // An image cannot come from DisplayMemberBinding, so the snapshot column builds an
            // Image through a cell template. MaxHeight 60 caps how tall a row can grow for a large
            // snapshot.
            FrameworkElementFactory thumbnail = new FrameworkElementFactory(typeof(Image));
            thumbnail.SetBinding(Image.SourceProperty, new Binding("Thumbnail"));
            thumbnail.SetValue(Image.MaxHeightProperty, 60.0);
            columns.Columns.Add(new GridViewColumn { Header = "Snapshot", CellTemplate = new DataTemplate { VisualTree = thumbnail } });

            // The rows are whatever LocalFenmeTecMgr.ContentLocalFenmeTecs holds, so the menu
            // actions add and remove players through the manager, not through the list.
            lvLocalUnits = new ListView { View = columns, ItemsSource = LocalFenmeTecMgr.ContentLocalFenmeTecs };
            lvLocalUnits.MouseDoubleClick += (sender, e) => ShowLocalUnitInfo();

            MenuItem unitsMenu = new MenuItem { Header = "_Players" };
            AddUnitsMenuItem(unitsMenu, "_Find Players", () => LocalFenmeTecMgr.RebuildLocalFenmeTecList(this, true));
            AddUnitsMenuItem(unitsMenu, "_Add Player...", () => AddLocalFenmeTec(true));
            // Remove and Refresh Status silently do nothing when no row is selected. Refresh
            // creates a new background worker on each click.
            AddUnitsMenuItem(unitsMenu, "_Remove Player", () => { if (SelectedLocalFenmeTec != null) LocalFenmeTecMgr.RemoveLocalFenmeTec(SelectedLocalFenmeTec); });
            AddUnitsMenuItem(unitsMenu, "Re_fresh Status", () => { if (SelectedLocalFenmeTec != null) new LocalFenmeTecBackgroundWorker(true).ConnectAndGetDetailedStatus(SelectedLocalFenmeTec); });
            AddUnitsMenuItem(unitsMenu, "Player _Information...", ShowLocalUnitInfo);
            AddUnitsMenuItem(unitsMenu, "_Snapshots...", ShowRemoteSnapshots);
            AddUnitsMenuItem(unitsMenu, "_Network Player Information...", ShowNetworkUnitInfo);
            AddUnitsMenuItem(unitsMenu, "Network Player _Download Progress...", ShowDownloadProgress);
            unitsMenu.Items.Add(new Separator());
            // The setup item is added here, between the separator and the logging item, by the
            // partial method implemented in the unit setup part of the window.
            AddUnitSetupMenuItem(unitsMenu);
            AddUnitsMenuItem(unitsMenu, "Player _Logging...", () => new SpecifyLoggingDlg { Owner = this }.ShowDialog());
            mainMenu.Items.Add(unitsMenu);

            // FindName returns null when no element has that name; in that case the list is built
            // and the menu still works, but no tab shows the list.
            TabControl tabControl = FindName("tabControlMain") as TabControl;
            if (tabControl != null)
            {
                tabControl.Items.Add(new TabItem { Header = "Players", Content = lvLocalUnits });
            }

            // The first search for players starts as soon as the area exists, using the same call
            // as the Find Players item.
            LocalFenmeTecMgr.RebuildLocalFenmeTecList(this, true);
        }

        /// <summary>
        /// Player setup joins the menu where the unit setup dialog builds (Window1.UnitSetup.cs).
        /// </summary>
        partial void AddUnitSetupMenuItem(MenuItem unitsMenu);

        private static void AddUnitsColumn(GridView columns, string header, string path)
        {
            columns.Columns.Add(new GridViewColumn { Header = header, DisplayMemberBinding = new Binding(path) });
        }

        private static void AddUnitsMenuItem(MenuItem menu, string header, System.Action action)
        {
            MenuItem item = new MenuItem { Header = header };
            item.Click += (sender, e) => action();
            menu.Items.Add(item);
        }

        private LocalFenmeTec SelectedLocalFenmeTec
        {
            // This is null until AddUnitsArea has built the list, when no row is selected, or when
            // the selected item is not a LocalFenmeTec.
            get { return (lvLocalUnits == null) ? null : lvLocalUnits.SelectedItem as LocalFenmeTec; }
        }

        /// <summary>
        /// Asks for a player's address and adds it to the local list; selectInList selects it in
        /// Window1's players list.
        /// </summary>
        public void AddLocalFenmeTec(bool selectInList)
        {
            AddFenmeTecUnitDlg dlg = new AddFenmeTecUnitDlg();
            dlg.Owner = this;
            if (dlg.ShowDialog() == true && !string.IsNullOrWhiteSpace(dlg.IPAddress))
            {
                LocalFenmeTec lbs = LocalFenmeTecMgr.AddLocalFenmeTec(dlg.IPAddress.Trim());
                if (selectInList && lvLocalUnits != null)
                {
                    // Selection is skipped when the list does not exist yet, so callers can pass
                    // true before the area is built.
                    lvLocalUnits.SelectedItem = lbs;
                }
            }
        }

        private void ShowLocalUnitInfo()
        {
            if (SelectedLocalFenmeTec != null)
            {
                LocalUnitInfoDlg dlg = new LocalUnitInfoDlg(SelectedLocalFenmeTec);
                dlg.Owner = this;
                dlg.ShowDialog();
            }
        }

        private void ShowRemoteSnapshots()
        {
            if (SelectedLocalFenmeTec != null)
            {
                // The dialog gets every row of the list as well as the selected player.
                RemoteSnapshotDlg dlg = new RemoteSnapshotDlg(lvLocalUnits.Items, SelectedLocalFenmeTec);
                dlg.Owner = this;
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// The player chosen in the Network tab's list of a group's players.
        /// </summary>
        private BAUnitInfo SelectedNetworkUnit
        {
            get { return lvUnitsInGroup.SelectedItem as BAUnitInfo; }
        }

        private void ShowNetworkUnitInfo()
        {
            if (SelectedNetworkUnit != null)
            {
                UnitInfoDlg dlg = new UnitInfoDlg(SelectedNetworkUnit);
                dlg.Owner = this;
                dlg.ShowDialog();
            }
        }

        /// <summary>
        /// The files the network service reports the player downloading; the dialog shows only
        /// when its first fetch succeeded, else it is closed unseen.
        /// </summary>
        private void ShowDownloadProgress()
        {
            if (SelectedNetworkUnit != null)
            {
                bool initializationSuccessful = false;
                // The constructor reports through the ref flag whether its first fetch worked. On
                // failure the dialog is closed without an owner and is never shown.
                DownloadProgressDlg dlg = new DownloadProgressDlg(SelectedNetworkUnit.DeviceID, ref initializationSuccessful);
                if (!initializationSuccessful)
                {
                    dlg.Close();
                    return;
                }
                dlg.Owner = this;
                dlg.ShowDialog();
            }
        }
    }
}
