/*
 * Provides column-header sorting for the network manager's list views and turns unit records
 * returned by the BNM service into display records with a health status. Four lists (BrightWall
 * groups, presentations, configurations and groups) hand the arrow and direction bookkeeping to
 * the shared lv_SortClick and gvcLoaded helpers. Each then applies either a property
 * SortDescription or a CustomSort comparer, chosen by the clicked header's Tag. Three other lists
 * (BrightWall screens, BrightWalls in a group, units in a group) keep their current column and
 * adorner in per-ListView dictionaries. Their gvcLoaded handlers fill those dictionaries, and
 * their click handlers do nothing until that has happened. UpdateUnitInfo fetches a unit and the
 * server time, GetBAUnitInfoFromUnitInfo derives the status and tallies it, and
 * BAUnitInfoFromUnitInfo copies the fields into a BAUnitInfo.
 */
using BrightAuthor.CalveTor;
using BrightAuthor.ALROVIKServices;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Documents;
using System.Xml.Serialization;
using System.Diagnostics;

namespace BrightAuthor
{
    public partial class NetworkMgr
    {
        /// <summary>
        /// Handles a header click on the BrightWall groups list. lv_SortClick is given this list
        /// and its sort-data field and returns the direction to apply. This method only decides how
        /// that direction is applied, based on the header's Tag; tags not listed below get no new
        /// sort here.
        /// </summary>
        public void lvBrightWallGroups_SortClick(object sender, RoutedEventArgs e)
        {
            var column = sender as GridViewColumnHeader;

            var direction = lv_SortClick(column, _mainWindow.lvBrightWallGroups, _currentBrightWallGroupsSortData);

            // The default view is cast to ListCollectionView because CustomSort is defined on that
            // class, not on ICollectionView.
            var col = (ListCollectionView)CollectionViewSource.GetDefaultView(_mainWindow.lvBrightWallGroups.ItemsSource);

            var tag = column.Tag as String;
            switch (tag)
            {
                // Name and BrightWallCount are sorted by SortDescription, using the Tag as the
                // property path on each row item.
                case "Name":
                case "BrightWallCount":
                    _mainWindow.lvBrightWallGroups.Items.SortDescriptions.Add(new SortDescription(tag, direction));
                    break;
                // Status is sorted by a comparer object built with the direction, so the direction
                // is fixed inside the comparer. Setting CustomSort also clears any
                // SortDescriptions on the view.
                case "Status":
                    col.CustomSort = new SortByBrightWallGroupStatus(direction);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs when a presentations header loads. It passes the header, the list, the list's
        /// sort-data field and "Name" to the shared gvcLoaded helper.
        /// </summary>
        public void lvBrightWallPresentations_gvcLoaded(object sender, RoutedEventArgs e)
        {
            gvcLoaded(sender as GridViewColumnHeader, _mainWindow.lvBrightWallPresentations,_currentBrightWallPresentationsSortData, "Name");
        }

        /// <summary>
        /// Handles a header click on the BrightWall presentations list. Direction bookkeeping is
        /// done by lv_SortClick, the same way as for the groups list.
        /// </summary>
        public void lvBrightWallPresentations_SortClick(object sender, RoutedEventArgs e)
        {
            var column = sender as GridViewColumnHeader;

            var direction = lv_SortClick(column, _mainWindow.lvBrightWallPresentations, _currentBrightWallPresentationsSortData);

            var col = (ListCollectionView)CollectionViewSource.GetDefaultView(_mainWindow.lvBrightWallPresentations.ItemsSource);

            var tag = column.Tag as String;
            switch (tag)
            {
                // The Groups header is sorted with SortByBrightWallPresentationStatus, so this
                // switch is where that pairing is set.
                case "Groups":
                    col.CustomSort = new SortByBrightWallPresentationStatus(direction);
                    break;
                case "Name":
                    _mainWindow.lvBrightWallPresentations.Items.SortDescriptions.Add(new SortDescription(tag, direction));
                    break;
                // Date is sorted by a comparer rather than by a property path, which keeps the
                // ordering logic in SortByBrightWallPresentationDate.
                case "Date":
                    col.CustomSort = new SortByBrightWallPresentationDate(direction);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs when a configurations header loads. It passes "Name" as the final argument to
        /// gvcLoaded, as the presentations list does.
        /// </summary>
        public void lvBrightWallConfigurations_gvcLoaded(object sender, RoutedEventArgs e)
        {
            gvcLoaded(sender as GridViewColumnHeader, _mainWindow.lvBrightWallConfigurations, _currentBrightWallConfigurationsSortData, "Name");
        }

        /// <summary>
        /// Handles a header click on the BrightWall configurations list. Status and CreationDate go
        /// through comparers, and Name goes through a property SortDescription.
        /// </summary>
        public void lvBrightWallConfigurations_SortClick(object sender, RoutedEventArgs e)
        {
            var column = sender as GridViewColumnHeader;

            var direction = lv_SortClick(column, _mainWindow.lvBrightWallConfigurations, _currentBrightWallConfigurationsSortData);

            var col = (ListCollectionView)CollectionViewSource.GetDefaultView(_mainWindow.lvBrightWallConfigurations.ItemsSource);

            var tag = column.Tag as String;
            switch (tag)
            {
                case "Status":
                    col.CustomSort = new SortByBrightWallConfigurationStatus(direction);
                    break;
                case "Name":
                    _mainWindow.lvBrightWallConfigurations.Items.SortDescriptions.Add(new SortDescription(tag, direction));
                    break;
                case "CreationDate":
                    col.CustomSort = new SortByBrightWallConfigurationDate(direction);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Runs when a groups header loads. Unlike the lists above, it passes "GroupName" as the
        /// final argument to gvcLoaded.
        /// </summary>
        public void lvGroups_gvcLoaded(object sender, RoutedEventArgs e)
        {
            gvcLoaded(sender as GridViewColumnHeader, _mainWindow.lvGroups, _currentGroupsSortData, "GroupName");
        }

        /// <summary>
        /// Handles a header click on the groups list. Here GroupName uses a comparer, while the
        /// numeric DeviceCount column is a plain property sort.
        /// </summary>
        public void lvGroups_SortClick(object sender, RoutedEventArgs e)
        {
            var column = sender as GridViewColumnHeader;

            String tag = column.Tag as String;

            var direction = lv_SortClick(column, _mainWindow.lvGroups, _currentGroupsSortData);

            var col = (ListCollectionView)CollectionViewSource.GetDefaultView(_mainWindow.lvGroups.ItemsSource);

            switch (tag)
            {
                case "GroupName":
                    col.CustomSort = new SortByGroupName(direction);
                    break;
                case "DeviceCount":
                    _mainWindow.lvGroups.Items.SortDescriptions.Add(new SortDescription(tag, direction));
                    break;
                case "Status":
                    col.CustomSort = new SortByGroupStatus(direction);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Records the sort column and adorner for a ListView, only if that ListView has no entry
        /// yet. Later calls for the same ListView are ignored, so the entry changes afterwards only
        /// through the click handler that edits it in place.
        /// </summary>
        public void AddBrightScreensSortInfo(ListView lv, GridViewColumnHeader currentUnitsSortColumn, SortAdorner currentUnitsAdorner)
        {
            if (!brightScreensSortInfoDictionary.ContainsKey(lv))
            {
                brightScreensSortInfoDictionary.Add(lv, new BrightScreensSortInfo { CurrentUnitsSortColumn = currentUnitsSortColumn, CurrentUnitsAdorner = currentUnitsAdorner });
            }
        }

        /// <summary>
        /// Same once-per-ListView registration for BrightWall screens lists. The ListView instance
        /// is the key, so several such lists can each keep their own sort state.
        /// </summary>
        public void AddBrightWallScreensSortInfo(ListView lv, GridViewColumnHeader CurrentBrightWallScreensSortColumn, SortAdorner CurrentBrightWallScreensAdorner)
        {
            if (!brightWallScreensSortInfoDictionary.ContainsKey(lv))
            {
                brightWallScreensSortInfoDictionary.Add(lv, new BrightWallScreensSortInfo { CurrentBrightWallScreensSortColumn = CurrentBrightWallScreensSortColumn, CurrentBrightWallScreensAdorner = CurrentBrightWallScreensAdorner });
            }
        }

        /// <summary>
        /// Runs when a BrightWall screens header loads. It draws a descending arrow on that header,
        /// records the header and arrow as the list's current sort, and sorts the view by screen
        /// name in descending order. Because registration keeps only the first entry per ListView,
        /// only the first header recorded here is the one the click handler later treats as
        /// current.
        /// </summary>
        public void lvBrightWallScreens_gvcLoaded(object sender, RoutedEventArgs e)
        {
            var column = sender as GridViewColumnHeader;

            // The header is not given its ListView directly, so the code walks up the element tree
            // from the header to find it; that ListView is the dictionary key.
            var lv = (ListView)BrightAuthorUtils.GetParentElementFromChildElement(column, "ListView");

            var direction = ListSortDirection.Descending;

            var adorner = new SortAdorner(column, direction);
            AdornerLayer.GetAdornerLayer(column).Add(adorner);

            AddBrightWallScreensSortInfo(lv, column, adorner);

            var col = (ListCollectionView)CollectionViewSource.GetDefaultView(lv.ItemsSource);
            col.CustomSort = new SortByBrightWallScreenName(direction);
        }

        /// <summary>
        /// Handles a header click on a BrightWall screens list. It removes the old arrow, works out
        /// the new direction, draws the new arrow and applies the sort for the clicked Tag.
        /// </summary>
        public void lvBrightWallScreens_SortClick(object sender, RoutedEventArgs e)
        {
            var column = sender as GridViewColumnHeader;

            var lv = (ListView)BrightAuthorUtils.GetParentElementFromChildElement(column, "ListView");

            // With no entry from lvBrightWallScreens_gvcLoaded, the click is ignored, so the
            // loaded handler must run before sorting works.
            if (!brightWallScreensSortInfoDictionary.ContainsKey(lv))
            {
                return;
            }

            BrightWallScreensSortInfo brightWallScreensSortInfo = brightWallScreensSortInfoDictionary[lv];

            String tag = column.Tag as String;

            var currentSortColumn = brightWallScreensSortInfo.CurrentBrightWallScreensSortColumn;
            var currentSortAdorner = brightWallScreensSortInfo.CurrentBrightWallScreensAdorner;
            // The previous arrow is taken off its own header, which may differ from the clicked
            // one. Property sorts are also cleared so that an earlier SortDescription does not
            // stay as a key alongside the new one.
            if (currentSortColumn != null)
            {
                AdornerLayer.GetAdornerLayer(currentSortColumn).Remove(currentSortAdorner);
                lv.Items.SortDescriptions.Clear();
            }

            // A click flips to Descending only when the same header is clicked while it shows
            // Ascending; every other case gives Ascending. Example: after gvcLoaded the name
            // header shows Descending, so clicks on it give Ascending, Descending, Ascending. A
            // first click on another header gives Ascending.
            ListSortDirection newDir = ListSortDirection.Ascending;

            // The column comparison comes first, so when no column is current the adorner's
            // Direction is never read.
            if ((currentSortColumn == column) && (currentSortAdorner.Direction == newDir))
            {
                newDir = ListSortDirection.Descending;
            }

            // The new column and a fresh adorner are stored before sorting, so the next click
            // compares against this state.
            brightWallScreensSortInfo.CurrentBrightWallScreensSortColumn = column;
            brightWallScreensSortInfo.CurrentBrightWallScreensAdorner = new SortAdorner(brightWallScreensSortInfo.CurrentBrightWallScreensSortColumn, newDir);
            AdornerLayer.GetAdornerLayer(brightWallScreensSortInfo.CurrentBrightWallScreensSortColumn).Add(brightWallScreensSortInfo.CurrentBrightWallScreensAdorner);

            var col = (ListCollectionView)CollectionViewSource.GetDefaultView(lv.ItemsSource);

            switch (tag)
            {
                case "Status":
                    col.CustomSort = new SortByBrightWallScreenStatus(newDir);
                    break;
                case "Name":
                    col.CustomSort = new SortByBrightWallScreenName(newDir);
                    break;
                // These four tags are sorted by property SortDescription, using the Tag itself as
                // the property path on each screen item.
                case "Number":
                case "Description":
                case "PresentationName":
                case "ContentCheckPeriod":
                    lv.Items.SortDescriptions.Add(new SortDescription(tag, newDir));
                    break;
                case "LastConnectTime":
                    col.CustomSort = new SortByBrightWallScreenLastConnectTime(newDir);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Maps a nullable device health status to an integer: NoSubscriptions gives 3, Error 2 and
        /// Warning 1. Null and any other value give 0, so they rank the same.
        /// </summary>
        static Int32 GetValFromHealthStatus(DeviceHealthStatus? healthStatus)
        {
            int nVal;
            if (healthStatus == null)
            {
                nVal = 0;
            }
            else if (healthStatus == DeviceHealthStatus.NoSubscriptions)
            {
                nVal = 3;
            }
            else if (healthStatus == DeviceHealthStatus.Error)
            {
                nVal = 2;
            }
            else if (healthStatus == DeviceHealthStatus.Warning)
            {
                nVal = 1;
            }
            else
            {
                nVal = 0;
            }

            return nVal;
        }

        /// <summary>
        /// Once-per-ListView registration for lists of BrightWalls in a group. It works the same
        /// way as the other Add…SortInfo methods.
        /// </summary>
        public void AddBrightWallsInGroupSortInfo(ListView lv, GridViewColumnHeader CurrentBrightWallsSortColumn, SortAdorner CurrentBrightWallsAdorner)
        {
            if (!brightWallsInGroupSortInfoDictionary.ContainsKey(lv))
            {
                brightWallsInGroupSortInfoDictionary.Add(lv, new BrightWallsInGroupSortInfo { CurrentBrightWallsSortColumn = CurrentBrightWallsSortColumn, CurrentBrightWallsAdorner = CurrentBrightWallsAdorner });
            }
        }

        /// <summary>
        /// Runs when a header of a BrightWalls-in-group list loads. It draws a descending arrow and
        /// registers the header, but it does not set any sort on the view, so the list keeps its
        /// source order until a header is clicked.
        /// </summary>
        public void lvBrightWallsInGroup_gvcLoaded(object sender, RoutedEventArgs e)
        {
            var column = sender as GridViewColumnHeader;

            var lv = (ListView)BrightAuthorUtils.GetParentElementFromChildElement(column, "ListView");

            var direction = ListSortDirection.Descending;

            var adorner = new SortAdorner(column, direction);
            AdornerLayer.GetAdornerLayer(column).Add(adorner);

            AddBrightWallsInGroupSortInfo(lv, column, adorner);

            var col = (ListCollectionView)CollectionViewSource.GetDefaultView(lv.ItemsSource);
        }

        /// <summary>
        /// Handles a header click on a BrightWalls-in-group list. The direction rule and arrow swap
        /// match lvBrightWallScreens_SortClick.
        /// </summary>
        public void lvBrightWallsInGroup_SortClick(object sender, RoutedEventArgs e)
        {
            var column = sender as GridViewColumnHeader;

            var lv = (ListView)BrightAuthorUtils.GetParentElementFromChildElement(column, "ListView");

            if (!brightWallsInGroupSortInfoDictionary.ContainsKey(lv))
            {
                return;
            }

            BrightWallsInGroupSortInfo brightWallsInGroupSortInfo = brightWallsInGroupSortInfoDictionary[lv];

            String tag = column.Tag as String;

            var currentSortColumn = brightWallsInGroupSortInfo.CurrentBrightWallsSortColumn;
            var currentSortAdorner = brightWallsInGroupSortInfo.CurrentBrightWallsAdorner;
            if (currentSortColumn != null)
            {
                AdornerLayer.GetAdornerLayer(currentSortColumn).Remove(currentSortAdorner);
                lv.Items.SortDescriptions.Clear();
            }

            ListSortDirection newDir = ListSortDirection.Ascending;

            if ((currentSortColumn == column) && (currentSortAdorner.Direction == newDir))
            {
                newDir = ListSortDirection.Descending;
            }

            brightWallsInGroupSortInfo.CurrentBrightWallsSortColumn = column;
            brightWallsInGroupSortInfo.CurrentBrightWallsAdorner = new SortAdorner(brightWallsInGroupSortInfo.CurrentBrightWallsSortColumn, newDir);
            AdornerLayer.GetAdornerLayer(brightWallsInGroupSortInfo.CurrentBrightWallsSortColumn).Add(brightWallsInGroupSortInfo.CurrentBrightWallsAdorner);

            var col = (ListCollectionView)CollectionViewSource.GetDefaultView(lv.ItemsSource);

            switch (tag)
            {
                // The Tag here is a dotted path through each row's BrightWall property, and
                // SortDescription accepts it directly as a nested property path.
                case "BrightWall.Name":
                    lv.Items.SortDescriptions.Add(new SortDescription(tag, newDir));
                    break;
                // Health status is sorted by the SortByBrightWallsInGroupStatus comparer instead
                // of by property path.
                case "BrightWall.DevicesHealthStatus":
                    col.CustomSort = new SortByBrightWallsInGroupStatus(newDir);
                    break;

                default:
                    break;
            }
        }

        /// <summary>
        /// Once-per-ListView registration for lists of units in a group.
        /// </summary>
        public void AddUnitsInGroupSortInfo(ListView lv, GridViewColumnHeader currentUnitsSortColumn, SortAdorner currentUnitsAdorner)
        {
            if (!unitsInGroupSortInfoDictionary.ContainsKey(lv))
            {
                unitsInGroupSortInfoDictionary.Add(lv, new UnitsInGroupSortInfo { CurrentUnitsSortColumn = currentUnitsSortColumn, CurrentUnitsAdorner = currentUnitsAdorner });
            }
        }

        /// <summary>
        /// Runs when a units-in-group header loads. It draws a descending arrow, registers the
        /// header and sorts the view by unit name in descending order, matching the BrightWall
        /// screens setup.
        /// </summary>
        public void lvUnitsInGroup_gvcLoaded(object sender, RoutedEventArgs e)
        {
            var column = sender as GridViewColumnHeader;

            var lv = (ListView)BrightAuthorUtils.GetParentElementFromChildElement(column, "ListView");

            var direction = ListSortDirection.Descending;

            var adorner = new SortAdorner(column, direction);
            AdornerLayer.GetAdornerLayer(column).Add(adorner);

            AddUnitsInGroupSortInfo(lv, column, adorner);

            var col = (ListCollectionView)CollectionViewSource.GetDefaultView(lv.ItemsSource);
            col.CustomSort = new SortByUnitName(direction);
        }

        /// <summary>
        /// Handles a header click on a units-in-group list. It swaps the arrow and flips the
        /// direction as the other dictionary-based handlers do, then picks a comparer or a property
        /// sort by Tag.
        /// </summary>
        public void lvUnitsInGroup_SortClick(object sender, RoutedEventArgs e)
        {
            var column = sender as GridViewColumnHeader;

            var lv = (ListView)BrightAuthorUtils.GetParentElementFromChildElement(column, "ListView");

            if (!unitsInGroupSortInfoDictionary.ContainsKey(lv))
            {
                return;
            }

            UnitsInGroupSortInfo UnitsInGroupSortInfo = unitsInGroupSortInfoDictionary[lv];

            String tag = column.Tag as String;

            var currentSortColumn = UnitsInGroupSortInfo.CurrentUnitsSortColumn;
            var currentSortAdorner = UnitsInGroupSortInfo.CurrentUnitsAdorner;
            if (currentSortColumn != null)
            {
                AdornerLayer.GetAdornerLayer(currentSortColumn).Remove(currentSortAdorner);
                lv.Items.SortDescriptions.Clear();
            }

            ListSortDirection newDir = ListSortDirection.Ascending;

            if ((currentSortColumn == column) && (currentSortAdorner.Direction == newDir))
            {
                newDir = ListSortDirection.Descending;
            }

            UnitsInGroupSortInfo.CurrentUnitsSortColumn = column;
            UnitsInGroupSortInfo.CurrentUnitsAdorner = new SortAdorner(UnitsInGroupSortInfo.CurrentUnitsSortColumn, newDir);
            AdornerLayer.GetAdornerLayer(UnitsInGroupSortInfo.CurrentUnitsSortColumn).Add(UnitsInGroupSortInfo.CurrentUnitsAdorner);

            var col = (ListCollectionView)CollectionViewSource.GetDefaultView(lv.ItemsSource);

            switch (tag)
            {
                case "Status":
                    col.CustomSort = new SortByUnitStatus(newDir);
                    break;
                case "UnitName":
                    col.CustomSort = new SortByUnitName(newDir);
                    break;
                // These three tags are property sorts, using the Tag as the property path on each
                // unit item.
                case "UnitDescription":
                case "ActiveSyncList":
                case "TimeBetweenNetConnects":
                    lv.Items.SortDescriptions.Add(new SortDescription(tag, newDir));
                    break;
                case "LastConnectTime":
                    col.CustomSort = new SortByUnitLastConnectTime(newDir);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Maps a status colour string to an integer: "Red" gives 2 and "Yellow" gives 1. Every
        /// other value gives 0, including "Lime" and null. C# string == is an ordinal,
        /// case-sensitive comparison, so "red" also gives 0.
        /// </summary>
        static Int32 GetValFromStatus(String status)
        {
            int nVal;
            if (status == "Red")
            {
                nVal = 2;
            }
            else if (status == "Yellow")
            {
                nVal = 1;
            }
            else
            {
                nVal = 0;
            }

            return nVal;
        }

        /// <summary>
        /// Builds a display record for one unit and adds its status to the caller's running
        /// tallies. Because the counters are passed by ref, a caller looping over many units can
        /// sum green, yellow and red counts across calls.
        /// </summary>
        BAUnitInfo GetBAUnitInfoFromUnitInfo(DateTime serverDateTime, ALROVIKServices.UnitInfo bsUnitInfo, ref Int32 greenUnits, ref Int32 yellowUnits, ref Int32 redUnits)
        {
            var lastConnectTime = bsUnitInfo.LastConnectTime;

            // The display string has minute precision in 24-hour form; seconds are dropped.
            var lastConnectTimeAsStr = lastConnectTime.ToString("yyyy-MM-dd HH:mm");
            // A last-connect time whose year is 1000 is shown as an empty string. The unformatted
            // lastConnectTime is still what goes into the status calculation.
            if (bsUnitInfo.LastConnectTime.Year == 1000)
            {
                lastConnectTimeAsStr = "";
            }

            var timeBetweenNetConnects = bsUnitInfo.TimeBetweenNetConnects;
            var timeBetweenHeartbeats = bsUnitInfo.TimeBetweenHeartbeats;

            // The threshold is read from user preferences on every call, so a change to that
            // preference applies to the next unit converted.
            int numberOfConnectionsMissedThatResultInRedStatus = System.Convert.ToInt32(UserPreferences.NumberOfConnectionsMissedThatResultInRedStatus);

            // The status string comes from GetUnitHealthStatus. It receives the server time and
            // the unit's connect and heartbeat timing, along with its last error, download, sync
            // spec, suspension status and reported group.
            var status = GetUnitHealthStatus(serverDateTime, lastConnectTime,
                                            timeBetweenNetConnects, timeBetweenHeartbeats, numberOfConnectionsMissedThatResultInRedStatus,
                                            bsUnitInfo.LastHeartbeatTime,
                                            bsUnitInfo.LastReportedError,
                                            bsUnitInfo.LastReportedDownload,
                                            bsUnitInfo.LastSyncSpecProcessed,
                                            bsUnitInfo.SuspensionStatus,
                                            bsUnitInfo.ReportedGroupName);

            // Only "Lime" counts as green and only "Yellow" as yellow. Any other string, including
            // null, adds to redUnits.
            if (status == "Lime")
            {
                greenUnits++;
            }
            else if (status == "Yellow")
            {
                yellowUnits++;
            }
            else
            {
                redUnits++;
            }

            var baUnitInfo = BAUnitInfoFromUnitInfo(bsUnitInfo, status, lastConnectTimeAsStr);

            return baUnitInfo;
        }

        /// <summary>
        /// Copies a service UnitInfo into a BAUnitInfo. Status and LastConnectTime come from the
        /// parameters, the computed status and the formatted string, rather than from bsUnitInfo.
        /// </summary>
        public BAUnitInfo BAUnitInfoFromUnitInfo(ALROVIKServices.UnitInfo bsUnitInfo, String status, String lastConnectTime)
        {
            // Most fields keep the same name, but a few are renamed. ReportedTimeZone becomes
            // ReportedTargetTimeZone, RemoteSnapshotEnabled becomes EnableRemoteSnapshot,
            // RemoteSnapshotCountLimit becomes RemoteSnapshotMaxImages, and RemoteSnapshotQuality
            // becomes RemoteSnapshotJpegQualityLevel.
            var baUnitInfo = new BAUnitInfo
            {
                Label = bsUnitInfo.Label,
                CardSizeInMB = bsUnitInfo.CardSizeInMB,
                DeviceID = bsUnitInfo.DeviceID,
                UnitName = bsUnitInfo.UnitName,
                TargetGroupID = bsUnitInfo.TargetGroupID,
                TargetGroupName = bsUnitInfo.TargetGroupName,
                ReportedGroupID = bsUnitInfo.ReportedGroupID,
                ReportedGroupName = bsUnitInfo.ReportedGroupName,
                IPAddress = bsUnitInfo.IPAddress,
                LastConnectTime = lastConnectTime,
                TargetTimeZone = bsUnitInfo.TargetTimeZone,
                ReportedTargetTimeZone = bsUnitInfo.ReportedTimeZone,
                UnitDescription = bsUnitInfo.UnitDescription,
                ActiveSyncList = bsUnitInfo.ActiveSyncList,
                Status = status,
                TimeBetweenNetConnects = bsUnitInfo.TimeBetweenNetConnects,
                ContentDownloadsRestricted = bsUnitInfo.ContentDownloadsRestricted,
                ContentDownloadRangeStart = bsUnitInfo.ContentDownloadRangeStart,
                ContentDownloadRangeLength = bsUnitInfo.ContentDownloadRangeLength,
                TimeBetweenHeartbeats = bsUnitInfo.TimeBetweenHeartbeats,
                HeartbeatsRestricted = bsUnitInfo.HeartbeatsRestricted,
                HeartbeatsRangeStart = bsUnitInfo.HeartbeatsRangeStart,
                HeartbeatsRangeLength = bsUnitInfo.HeartbeatsRangeLength,
                UnitNamingMethod = bsUnitInfo.UnitNamingMethod,
                Broadcast = bsUnitInfo.Broadcast,
                Proxy = bsUnitInfo.Proxy,
                UseWireless = bsUnitInfo.UseWireless,
                SSID = bsUnitInfo.SSID,
                Passphrase = bsUnitInfo.Passphrase,
                TimeServer = bsUnitInfo.TimeServer,
                FirmwareVersion = bsUnitInfo.FirmwareVersion,
                AutorunVersion = bsUnitInfo.AutorunVersion,
                CustomAutorunVersion = bsUnitInfo.CustomAutorunVersion,
                Model = bsUnitInfo.Model,
                Family = bsUnitInfo.Family,
                LastHeartbeatTime = bsUnitInfo.LastHeartbeatTime,
                LastReportedError = bsUnitInfo.LastReportedError,
                LastReportedDownload = bsUnitInfo.LastReportedDownload,
                LastSyncSpecProcessed = bsUnitInfo.LastSyncSpecProcessed,
                SubscriptionTypeLabel = bsUnitInfo.SubscriptionTypeLabel,
                SuspensionStatus = bsUnitInfo.SuspensionStatus,
                PlaybackLoggingEnabled = bsUnitInfo.PlaybackLoggingEnabled,
                EventLoggingEnabled = bsUnitInfo.EventLoggingEnabled,
                DiagnosticLoggingEnabled = bsUnitInfo.DiagnosticLoggingEnabled,
                VariableLoggingEnabled = bsUnitInfo.VariableLoggingEnabled,
                StateLoggingEnabled = bsUnitInfo.StateLoggingEnabled,
                UploadLogFilesAtBoot = bsUnitInfo.UploadLogFilesAtBoot,
                UploadLogFilesAtSpecificTime = bsUnitInfo.UploadLogFilesAtSpecificTime,
                UploadLogFilesTime = bsUnitInfo.UploadLogFilesTime,
                DWSEnabled = bsUnitInfo.DWSEnabled,
                DWSPassword = bsUnitInfo.DWSPassword,
                NetworkConnectionPriorityWired = bsUnitInfo.NetworkConnectionPriorityWired,
                UseDHCP = bsUnitInfo.UseDHCP,
                StaticIPAddress = bsUnitInfo.StaticIPAddress,
                SubnetMask = bsUnitInfo.SubnetMask,
                Gateway = bsUnitInfo.Gateway,
                DNS1 = bsUnitInfo.DNS1,
                DNS2 = bsUnitInfo.DNS2,
                DNS3 = bsUnitInfo.DNS3,
                RateLimitModeOutsideWindow = bsUnitInfo.RateLimitModeOutsideWindow,
                RateLimitRateOutsideWindow = bsUnitInfo.RateLimitRateOutsideWindow,
                RateLimitModeInWindow = bsUnitInfo.RateLimitModeInWindow,
                RateLimitRateInWindow = bsUnitInfo.RateLimitRateInWindow,
                RateLimitModeInitialDownloads = bsUnitInfo.RateLimitModeInitialDownloads,
                RateLimitRateInitialDownloads = bsUnitInfo.RateLimitRateInitialDownloads,
                ContentXfersEnabledWired = bsUnitInfo.ContentXfersEnabledWired,
                TextFeedsXfersEnabledWired = bsUnitInfo.TextFeedsXfersEnabledWired,
                HealthXfersEnabledWired = bsUnitInfo.HealthXfersEnabledWired,
                MediaFeedsXfersEnabledWired = bsUnitInfo.MediaFeedsXfersEnabledWired,
                LogUploadsXfersEnabledWired = bsUnitInfo.LogUploadsXfersEnabledWired,
                NetworkConnectionPriorityWireless = bsUnitInfo.NetworkConnectionPriorityWireless,
                UseDHCP_2 = bsUnitInfo.UseDHCP_2,
                StaticIPAddress_2 = bsUnitInfo.StaticIPAddress_2,
                SubnetMask_2 = bsUnitInfo.SubnetMask_2,
                Gateway_2 = bsUnitInfo.Gateway_2,
                DNS1_2 = bsUnitInfo.DNS1_2,
                DNS2_2 = bsUnitInfo.DNS2_2,
                DNS3_2 = bsUnitInfo.DNS3_2,
                RateLimitModeOutsideWindow_2 = bsUnitInfo.RateLimitModeOutsideWindow_2,
                RateLimitRateOutsideWindow_2 = bsUnitInfo.RateLimitRateOutsideWindow_2,
                RateLimitModeInWindow_2 = bsUnitInfo.RateLimitModeInWindow_2,
                RateLimitRateInWindow_2 = bsUnitInfo.RateLimitRateInWindow_2,
                RateLimitModeInitialDownloads_2 = bsUnitInfo.RateLimitModeInitialDownloads_2,
                RateLimitRateInitialDownloads_2 = bsUnitInfo.RateLimitRateInitialDownloads_2,
                ContentXfersEnabledWireless = bsUnitInfo.ContentXfersEnabledWireless,
                TextFeedsXfersEnabledWireless = bsUnitInfo.TextFeedsXfersEnabledWireless,
                HealthXfersEnabledWireless = bsUnitInfo.HealthXfersEnabledWireless,
                MediaFeedsXfersEnabledWireless = bsUnitInfo.MediaFeedsXfersEnabledWireless,
                LogUploadsXfersEnabledWireless = bsUnitInfo.LogUploadsXfersEnabledWireless,
                EnableRemoteSnapshot = bsUnitInfo.RemoteSnapshotEnabled,
                RemoteSnapshotInterval = bsUnitInfo.RemoteSnapshotInterval,
                RemoteSnapshotMaxImages = bsUnitInfo.RemoteSnapshotCountLimit,
                RemoteSnapshotJpegQualityLevel = bsUnitInfo.RemoteSnapshotQuality,
                RemoteSnapshotDisplayPortrait = bsUnitInfo.RemoteSnapshotDisplayPortrait
            };

            return baUnitInfo;
        }

        /// <summary>
        /// Fetches one unit by device ID and group name and returns its display record. The tally
        /// counters are local and thrown away, so only the returned record matters to the caller.
        /// </summary>
        public BAUnitInfo UpdateUnitInfo(Int32 deviceID, String groupName)
        {
            Int32 greenUnits = 0;
            Int32 yellowUnits = 0;
            Int32 redUnits = 0;

            var bsUnitInfo = BNMService.GetUnitInfo(BNMCredentials, deviceID, groupName);

            // The status is judged against the time reported by the service, not the local clock.
            var serverDateTime = BNMService.GetServerDateTime();

            return GetBAUnitInfoFromUnitInfo(serverDateTime, bsUnitInfo, ref greenUnits, ref yellowUnits, ref redUnits);
        }

        /// <summary>
        /// Estimates how many connection intervals have passed since the last connect. Example:
        /// secondsBetweenNetConnects 300 gives a 315-second interval. A gap of 1200 seconds gives
        /// 1200 / 315 ≈ 3.8, truncated to 3.
        /// </summary>
        public static Int32 GetNumberOfMissedConnections(DateTime serverDateTime, DateTime lastConnectTime, Int32 secondsBetweenNetConnects)
        {
            // Each interval is widened by 15 seconds before dividing, so a unit that is only
            // slightly late is not counted as missing one more connection.
            TimeSpan heartbeatTolerance = new TimeSpan(0, 0, secondsBetweenNetConnects + 15);

            Trace.WriteLine("GetNumberOfMissedConnections - serverDateTime = " + serverDateTime.ToString());
            Trace.WriteLine("GetNumberOfMissedConnections - lastConnectTime = " + lastConnectTime.ToString());

            // A last-connect time later than the server time gives 0 instead of a negative count.
            if (serverDateTime < lastConnectTime)
            {
                return 0;
            }

            var timeDiff = serverDateTime.Subtract(lastConnectTime);

            // Any gap under five minutes gives 0, whatever the interval. With a 60-second
            // interval, a 4-minute gap would otherwise give 240 / 75 = 3.
            var timeDiffTolerance = new TimeSpan(0, 5, 0);
            if (timeDiff < timeDiffTolerance)
            {
                return 0;
            }

            // The cast truncates toward zero, so a partial interval is not counted.
            Int32 numberOfMissedConnections = (Int32)(timeDiff.TotalMilliseconds / heartbeatTolerance.TotalMilliseconds);

            return numberOfMissedConnections;
        }

        /// <summary>
        /// Unwraps a nullable DateTime. When it has a value, its ticks go to the out parameter and
        /// the method returns true. When it is null, the ticks are 0 and it returns false. Either
        /// way, one trace line labelled with dateTimeType is written.
        /// </summary>
        static bool GetValidDateTime(DateTime? dateTime, out Int64 dateTimeInTicks, String dateTimeType)
        {
            bool validDateTime = false;

            // For a Nullable<DateTime>, the is test succeeds exactly when a value is present.
            if (dateTime is DateTime)
            {
                validDateTime = true;

                DateTime safeDateTime = (DateTime)dateTime;
                dateTimeInTicks = safeDateTime.Ticks;

                Trace.WriteLine(dateTimeType + " = " + dateTime.Value.ToString());

            }
            else
            {
                dateTimeInTicks = 0;
                Trace.WriteLine(dateTimeType + " not set");
            }

            return validDateTime;
        }
    }
}
