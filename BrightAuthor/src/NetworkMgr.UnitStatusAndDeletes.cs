/*
 * Works out a colour health status for a unit from its timestamps, heartbeat settings and
 * suspension state, and carries out the user's create, delete and view actions for groups, wall
 * groups, library files, presentations and units. The delete actions first set aside any items
 * their rule forbids, then ask for confirmation in a message built from localized strings, call
 * the service, and reload the matching list through a Display or Get method. The group list, wall
 * group list and content list belong to the wider class and are changed here alongside the service
 * calls. The two mouse-selection helpers work together: the click handler on the group list clears
 * the group selection, then walks the visual tree to clear every nested unit list.
 */
using System;
using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows;
using System.Windows.Threading;
using System.Diagnostics;
using System.Windows.Media;
using System.ServiceProcess;
using System.ServiceModel;
using System.ServiceModel.Configuration;
using System.Collections;
using System.Configuration;
using System.Collections.ObjectModel;
using System.Security.Cryptography.X509Certificates;
using System.ServiceModel.Description;
using System.ServiceModel.Security;
using System.Xml.Linq;
using System.Xml.XPath;
using static BrightAuthor.NetworkMgr;
using System.Windows.Input;
using System.Windows.Controls.Primitives;
using Microsoft.Win32;


using BrightAuthor.CalveTor;
using Newtonsoft.Json;
using System.Globalization;
using System.Web;
using System.Web.Caching;

namespace BrightAuthor
{
    public partial class NetworkMgr
    {
        /// <summary>
        /// Returns "Red", "Yellow" or "Lime" by checking, in order: the disabled group name, the
        /// latest error against the last processed sync spec, the missed connection count against
        /// the threshold (only counted once the unit has been silent for more than an hour), and
        /// finally the suspension status. A Red found by an earlier check returns at once, so the
        /// later checks cannot soften it.
        /// </summary>
        public static string GetUnitHealthStatus(DateTime serverDateTime, DateTime lastConnectTime, int secondsBetweenNetConnects, int secondsBetweenHeartbeats, int numberOfConnectionsMissedThatResultInRedStatus,
            DateTime? lastHeartbeatTime, DateTime? lastErrorTime, DateTime? lastDownloadTime, DateTime? lastSyncSpecProcessedTime,
            ALROVIKServices.SuspensionStatus suspensionStatus, string groupName)
        {
            Trace.WriteLine("GetUnitHealthStatus - initial settings");
            Trace.WriteLine("secondsBetweenNetConnects = " + secondsBetweenNetConnects.ToString());
            Trace.WriteLine("numberOfConnectionsMissedThatResultInRedStatus = " + numberOfConnectionsMissedThatResultInRedStatus.ToString());
            Trace.WriteLine("lastConnectTime = " + lastConnectTime.ToString());

            // This is ordinary case-sensitive string equality, so any other spelling or casing
            // falls through to the timestamp checks.
            if (groupName == "Disabled Players")
            {
                // Unit is unregistered and has disabled remote
                return "Red";
            }

            long lastConnectTimeTicks = lastConnectTime.Ticks;

            // This stays 0 when heartbeats are off. That equals DateTime.MinValue ticks, so the
            // Math.Max calls below ignore it.
            long lastHeartbeatTimeTicks = 0;

            bool heartbeatOn = false;
            // A heartbeat counts only when it has a value other than MinValue and the interval is
            // positive, so a zero interval is never passed to the missed-count helper below.
            if (lastHeartbeatTime is DateTime && lastHeartbeatTime.GetValueOrDefault() != DateTime.MinValue && secondsBetweenHeartbeats > 0)
            {
                heartbeatOn = true;
                lastHeartbeatTimeTicks = ((DateTime)lastHeartbeatTime).Ticks;
                Trace.WriteLine("lastHeartbeatTime = " + lastHeartbeatTime.ToString());
            }
            else
            {
                Trace.WriteLine("lastHeartbeatTime not set");
            }

            long lastErrorTimeTicks = 0;
            // The returned flag gates the error rule below, and the ticks go unused after this
            // point.
            bool errorTimeOn = GetValidDateTime(lastErrorTime, out lastErrorTimeTicks, "lastErrorTime");

            long lastDownloadTimeTicks = 0;
            // The result flag is discarded; only the ticks feed the maxima below.
            GetValidDateTime(lastDownloadTime, out lastDownloadTimeTicks, "lastDownloadTime");

            long lastSyncSpecProcessedTimeTicks = 0;
            bool syncSpecProcessedOn = GetValidDateTime(lastSyncSpecProcessedTime, out lastSyncSpecProcessedTimeTicks, "lastSyncSpecProcessedTime");

            // This is the latest time the unit was heard from by connect, heartbeat or download.
            // The sync spec time is left out, and the value serves only to ask whether the unit
            // was online after its last error.
            DateTime currentDateTime = new DateTime(Math.Max(Math.Max(lastConnectTimeTicks, lastHeartbeatTimeTicks), lastDownloadTimeTicks));
            string lastStatus = "Lime";

            // Error rule: if there is an error but no processed sync spec, the result is Red. If
            // the error is newer than the sync spec, the result is Yellow when the unit was seen
            // after the error, or Red when it was not. An error at or before the sync spec leaves
            // the status at Lime.
            if (errorTimeOn)
            {
                if (syncSpecProcessedOn)
                {
                    if (((DateTime)lastErrorTime) > ((DateTime)lastSyncSpecProcessedTime))
                    {
                        // For example, an error at 09:30 after a sync spec at 09:00 gives Yellow
                        // if the unit was last seen at 10:50, but returns Red if it was last seen
                        // at 09:20.
                        if (currentDateTime > ((DateTime)lastErrorTime)) // current DateTime is when the unit was last online - this can be the latest DateTime from heartbeat or unit online info
                        {
                            lastStatus = "Yellow";
                        }
                        else
                        {
                            // Unit has gone offline after last error
                            return "Red";
                        }
                    }
                }
                else
                {
                    // unit has not processed a sync spec since that last error was logged
                    return "Red";
                }
            }

            // The content contact time uses the sync spec time instead of the heartbeat, because
            // the heartbeat is counted separately below.
            DateTime lastConnectDateTime = new DateTime(Math.Max(Math.Max(lastConnectTimeTicks, lastSyncSpecProcessedTimeTicks), lastDownloadTimeTicks));

            // The count is compared with the caller's threshold further down; zero or less counts
            // as on time.
            int numberOfMissedConnections = GetNumberOfMissedConnections(serverDateTime, lastConnectDateTime, secondsBetweenNetConnects);

            Trace.WriteLine("number of missed content connections = " + numberOfMissedConnections.ToString());

            if (heartbeatOn)
            {
                int numberOfMissedHeartbeatConnections = GetNumberOfMissedConnections(serverDateTime, (DateTime)lastHeartbeatTime, secondsBetweenHeartbeats);
                Trace.WriteLine("number of missed heartbeat connections = " + numberOfMissedHeartbeatConnections.ToString());
                // Taking the smaller count means being on time on either channel is enough. For
                // example, 4 missed content connections and 0 missed heartbeats gives 0.
                numberOfMissedConnections = Math.Min(numberOfMissedConnections, numberOfMissedHeartbeatConnections);
            }

            // This is the latest contact of any kind, heartbeat included, and it feeds the
            // one-hour gate below.
            DateTime currentDateTimeBasedOnConnection = new DateTime(Math.Max(lastConnectDateTime.Ticks, lastHeartbeatTimeTicks));

            bool checkForSuspended = false;
            // The gate opens only when the server time is more than 60 minutes past that contact.
            // If the contact lies ahead of the server clock, the gate stays closed.
            if (currentDateTimeBasedOnConnection < serverDateTime)
            {
                TimeSpan diff = serverDateTime.Subtract(currentDateTimeBasedOnConnection);
                // For example, with the server at 11:00 and the last contact at 10:50 the gap is
                // 10 minutes, so even a count at the threshold cannot give Red here.
                TimeSpan periodToCheck = new TimeSpan(0, 60, 0);
                if (diff > periodToCheck)
                    checkForSuspended = true;
            }

            // Both sides are plain bools, so the non-short-circuit & gives the same result as &&.
            // A count at or above the threshold inside the hour falls to the last branch and gives
            // Yellow unless the unit is suspended.
            if (numberOfMissedConnections >= numberOfConnectionsMissedThatResultInRedStatus & checkForSuspended)
            {
                return "Red";
            }
            else if (numberOfMissedConnections <= 0)
            {
                // With no missed connections, the suspension state decides first. Otherwise the
                // error rule's Lime or Yellow result is returned.
                Trace.WriteLine("suspensionStatus = " + suspensionStatus.ToString());

                if (suspensionStatus == ALROVIKServices.SuspensionStatus.PendingSuspension)
                    return "Yellow";
                else if (suspensionStatus == ALROVIKServices.SuspensionStatus.Suspended)
                    return "Red";

                // lastStatus is Lime unless the error rule set it to Yellow.
                return lastStatus;
            }
            else
            {
                // Number of missed connections is at least 1, but less than maximum number

                if (suspensionStatus == ALROVIKServices.SuspensionStatus.Suspended)
                    return "Red";

                // There are some missed connections but no Red: this gives Yellow for pending
                // suspension, no suspension, and any error-rule outcome that reached here.
                return "Yellow";
            }
        }


        /// <summary>
        /// A null value gives 0, which is DateTime.MinValue.Ticks, so a missing date never wins a
        /// Math.Max comparison.
        /// </summary>
        private static long GetDateTimeTicks(DateTime? dt)
        {
            if (dt is DateTime)
            {
                return ((DateTime)dt).Ticks;
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Returns the latest of the four dates, skipping nulls. If all four are null the result is
        /// DateTime.MinValue; for dates of 1 March and 5 March plus two nulls it is 5 March.
        /// </summary>
        public static DateTime GetMaxDateTime(DateTime? dt1, DateTime? dt2, DateTime? dt3, DateTime? dt4)
        {
            long dtTicks1 = GetDateTimeTicks(dt1);
            long dtTicks2 = GetDateTimeTicks(dt2);
            long dtTicks3 = GetDateTimeTicks(dt3);
            long dtTicks4 = GetDateTimeTicks(dt4);


            DateTime dt11 = new DateTime(Math.Max(Math.Max(Math.Max(dtTicks1, dtTicks2), dtTicks3), dtTicks4));
            return dt11;
        }

        /// <summary>
        /// Creates the wall group through the API call and, on success, adds a local wrapper. A
        /// null result leaves the list unchanged with no message. Any exception is traced and
        /// reported with a single localized error box.
        /// </summary>
        public void AddBrightWallGroup(string brightWallGroupName, CalveTor.BrightWallConfiguration brightWallConfiguration)
        {
            try
            {
                CalveTor.BrightWallGroup brightWallGroup = BSNAPIInterface.CreateBrightWallGroup(brightWallGroupName, brightWallConfiguration);

                if (brightWallGroup != null)
                {
                    // The counts and configuration are copied from the server object as they stand
                    // at creation. BrightWalls is left null and the scheduled presentation list
                    // starts empty.
                    BABrightWallGroup BrightWallGroup = new BABrightWallGroup
                    {
                        BrightWallGroup = brightWallGroup,
                        Name = brightWallGroup.Name,
                        Id = brightWallGroup.Id,
                        BrightWalls = null,
                        BrightWallCount = brightWallGroup.BrightWallsCount,
                        Configuration = brightWallGroup.Configuration,
                        DeviceCount = brightWallGroup.DevicesCount,
                        ScheduledBrightWallPresentations = new ObservableCollection<string>()
                    };

                    _brightWallGroupList.Add(BrightWallGroup);
                }
            }
            catch (Exception e)
            {
                System.Diagnostics.Trace.WriteLine("Exception in: AddBrightWallGroup");
                System.Diagnostics.Trace.WriteLine(e.ToString());
                System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorAccessingBrightWalls"), "BrightAuthor", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
            }
        }

        public void AddGroup(string groupName)
        {
            // A negative id means the service could not create the group; zero or above is taken
            // as the new group's id.
            int nID = BNMService.AddGroup(BNMCredentials, groupName);

            if (nID < 0)
            {
                MessageBox.Show(String.Format(BrightAuthorUtils.GetLocalizedString("UnableToCreateGroup"), groupName),
                                    BrightAuthorUtils.GetLocalizedString("GroupCreationFailure"), MessageBoxButton.OK,
                                    MessageBoxImage.Hand);
                return;
            }

            // The fixed effective date is formatted by ConvertDateTime as "2000-01-01 00:00:00".
            string strDateTime = ConvertDateTime(new DateTime(2000, 1, 1));

            // The new group starts with no devices and an empty unit list, and its three status
            // fields hold fixed colour names.
            BAGroupInfo info = new BAGroupInfo
            {
                GroupID = nID,
                GroupName = groupName,
                DeviceCount = 0,
                EffectiveDateTime = strDateTime,
                RedStatus = "Red",
                YellowStatus = "Yellow",
                GreenStatus = "Green",
                UnitList = new ObservableCollection<BAUnitInfo>()
            };

            // Only the local list is updated here; nothing is reloaded from the service.
            groupInfoList.Add(info);
        }

        private string ConvertDateTime(DateTime dt)
        {
            // The "u" format writes dt without converting it to UTC and appends a literal Z. For
            // example, 1 Jan 2000 midnight becomes "2000-01-01 00:00:00Z", and the Z is removed
            // below.
            string strDt = dt.ToString("u");

            if (strDt[strDt.Length - 1] == 'Z')
            {
                strDt = strDt.Remove(strDt.Length - 1);
            }

            return strDt;
        }

        /// <summary>
        /// Handles the preview (tunnelling) mouse-down, so it runs before the ListView processes
        /// the click. It hit-tests at the pointer and climbs to the enclosing ListViewItem through
        /// the helper; a click outside any row yields null and does nothing.
        /// </summary>
        public void lvGroups_PreviewMouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            ListView lv = sender as ListView;
            Point pt = e.GetPosition(lv);
            var obj = BrightAuthorUtils.GetParentElementFromChildElement(lv.InputHitTest(pt) as DependencyObject, "ListViewItem");
            if (obj != null && obj is UIElement)
            {
                var parentListView = BrightAuthorUtils.GetParentElementFromChildElement(obj, "ListView") as FrameworkElement;
                // Only rows whose nearest ListView is lvGroups clear the selection. A row inside a
                // nested unit list resolves to that list instead and is left alone.
                if (parentListView.Name == "lvGroups")
                {
                    // Passing null as the list to spare means every unit list under lvGroups is
                    // cleared.
                    _mainWindow.lvGroups.SelectedIndex = -1;
                    // Need to deselect all the units, too
                    DeselectAllInListView(_mainWindow.lvGroups, null);
                }
            }
        }

        /// <summary>
        /// Walks the visual tree depth first from depObject and sets SelectedIndex to -1 on each
        /// ListView named lvUnitsInGroup, except currentListView. The type name must be exactly
        /// "ListView", so subclasses are not matched.
        /// </summary>
        private void DeselectAllInListView(DependencyObject depObject, ListView currentListView)
        {
            int children = VisualTreeHelper.GetChildrenCount(depObject);

            if (depObject is FrameworkElement)
            {
                FrameworkElement feElement = (FrameworkElement)depObject;
                if (depObject.GetType().Name == "ListView" && feElement.Name == "lvUnitsInGroup")
                {
                    ListView lvObject = depObject as ListView;
                    if (lvObject != currentListView)
                    {
                        lvObject.SelectedIndex = -1;
                    }
                }
            }

            // A leaf element ends this branch of the recursion.
            if (children == 0)
            {
                return;
            }

            for (int i = 0; i < children; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(depObject, i);
                DeselectAllInListView(child, currentListView);
            }
        }

        public void DeleteNetworkLibraryItems(System.Collections.IList selectedItems)
        {
            List<BSNAPIContentData> datumToDelete = new List<BSNAPIContentData>();

            // The foreach casts every selected item to BSNAPIContentData, so an item of another
            // type throws InvalidCastException.
            foreach (BSNAPIContentData datum in selectedItems)
            {
                // Files still used by a presentation get one message each and are left out of the
                // deletion.
                if (!datum.FileUsed)
                {
                    datumToDelete.Add(datum);
                } else
                {
                    MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("CantDeleteInPresentation"), datum.Name),
                                    BrightAuthorUtils.GetLocalizedString("Delete"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }

            if (datumToDelete.Count > 0)
            {
                string strFileName = "";

                // With several items the prompt names their count; with one item it names the item
                // followed by a question mark.
                if (datumToDelete.Count > 1)
                {
                    strFileName = string.Format(BrightAuthorUtils.GetLocalizedString("TheseItems"), datumToDelete.Count.ToString());
                }
                else
                {
                    strFileName = datumToDelete[0].Name + "?";
                }

                // Only Yes deletes; No and Cancel both skip the deletion.
                if (MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("ConfirmDeleteFile"), strFileName),
                                    BrightAuthorUtils.GetLocalizedString("Delete"), MessageBoxButton.YesNoCancel, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    int[] idsToDelete = new int[datumToDelete.Count];
                    int i = 0;

                    foreach( BSNAPIContentData datum in datumToDelete)
                    {
                        idsToDelete[i++] = datum.Content.Id;

                        // Each item leaves the local content list before the service call, so the
                        // local list shrinks even when the service deletion fails.
                        _contentDataList.Remove(datum);
                    }

                    // All ids go in one call, and its outcome is not checked here.
                    BNMService.DeleteFiles(BNMCredentials, idsToDelete);
                }
                // The remote file list is fetched again whenever at least one item was deletable,
                // whether or not the user confirmed.
                GetRemoteFiles();
            }
        }

        /// <summary>
        /// This is a linear search by Id. It returns true at the first match and false for an empty
        /// array.
        /// </summary>
        private bool IsGroupPublished(ALROVIKServices.Group group, ALROVIKServices.Group[] bsPublishedGroups)
        {
            foreach(ALROVIKServices.Group groupPublished in bsPublishedGroups)
            {
                if (groupPublished.Id == group.Id)
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Only presentations with SyncListUnpublished set may be deleted; the others get one
        /// message each. The service then reports which ids cannot be deleted on their own, and the
        /// user's answer decides whether linked presentations are deleted too.
        /// </summary>
        public void DeletePresentations(System.Collections.IList selectedItems)
        {
            List<ALROVIKServices.SyncListInfo> activePresentationsToDelete = new List<ALROVIKServices.SyncListInfo>();

            foreach (ALROVIKServices.SyncListInfo presentation in selectedItems)
            {
                if (presentation.SyncListUnpublished)
                {
                    activePresentationsToDelete.Add(presentation);
                }
                else
                {
                    MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("CanNotDeleteActive"), presentation.SyncListName),
                                    BrightAuthorUtils.GetLocalizedString("Delete"), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }
            }

            if (activePresentationsToDelete.Count > 0)
            {
                string strFileName = "";

                if (activePresentationsToDelete.Count > 1)
                {
                    strFileName = string.Format(BrightAuthorUtils.GetLocalizedString("TheseItems"), activePresentationsToDelete.Count.ToString());
                }
                else
                {
                    strFileName = activePresentationsToDelete[0].SyncListName + "?";
                }

                if (MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("ConfirmDeleteFile"), strFileName),
                                    BrightAuthorUtils.GetLocalizedString("Delete"), MessageBoxButton.YesNoCancel, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    int[] idsToDelete = new int[activePresentationsToDelete.Count];
                    int i = 0;

                    foreach (ALROVIKServices.SyncListInfo syncListInfo in activePresentationsToDelete)
                    {
                        idsToDelete[i++] = syncListInfo.SyncListID;
                    }

                    // An empty result goes straight to the deletion below. Otherwise each returned
                    // id blocks the deletion as requested.
                    int[] errorIds = BNMService.CheckSyncListDeletability(BNMCredentials, idsToDelete);

                    if (errorIds.Length > 0)
                    {
                        Dictionary<int, ALROVIKServices.SyncListInfo> dictionaryOfPresentationsByID = new Dictionary<int, ALROVIKServices.SyncListInfo>();

                        foreach (ALROVIKServices.SyncListInfo syncListInfo in this._syncListInfoList)
                        {
                            // Dictionary.Add throws if two entries in the presentation list share
                            // an id.
                            dictionaryOfPresentationsByID.Add(syncListInfo.SyncListID, syncListInfo);
                        }

                        List<string> dependentPresentations = new List<string>();
                        List<string> additionalPresentationsToDelete = new List<string>();

                        // Each blocking id is handled in one of three ways. An id missing from the
                        // local list aborts the whole deletion. An unpublished presentation joins
                        // the deletion list. A published one is recorded as a dependent.
                        foreach (int errorId in errorIds)
                        {
                            if (dictionaryOfPresentationsByID.ContainsKey(errorId))
                            {
                                ALROVIKServices.SyncListInfo presentationWithError = dictionaryOfPresentationsByID[errorId];

                                if (presentationWithError.SyncListUnpublished)
                                {
                                    additionalPresentationsToDelete.Add(presentationWithError.SyncListName);
                                    activePresentationsToDelete.Add(presentationWithError);
                                }
                                else
                                {
                                    dependentPresentations.Add(presentationWithError.SyncListName);
                                }
                            }
                            else
                            {
                                // something unexpected
                                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("DeleteFailure"),
                                    BrightAuthorUtils.GetLocalizedString("Delete"), MessageBoxButton.OK, MessageBoxImage.Hand);
                                return;
                            }
                        }

                        // Any published dependent blocks the whole deletion. The names are listed
                        // one per line after the localized text, and nothing is deleted.
                        if (dependentPresentations.Count > 0)
                        {
                            string message = string.Empty;

                            foreach (string syncListName in dependentPresentations)
                            {
                                message += Environment.NewLine + syncListName;
                            }

                            MessageBox.Show(BrightAuthorUtils.GetLocalizedString("CantDeleteLinkedFiles") + message,
                                BrightAuthorUtils.GetLocalizedString("Delete"), MessageBoxButton.OK, MessageBoxImage.Hand);
                            return;                            
                        }
                        else
                        {
                            string message = string.Empty;

                            foreach (string syncListName in additionalPresentationsToDelete)
                            {
                                message += Environment.NewLine + syncListName;
                            }

                            // Otherwise the user must accept deleting the linked unpublished
                            // presentations too. For example, selecting A while B blocks it lists
                            // B, and OK deletes both; any answer other than OK deletes nothing.
                            if (MessageBox.Show(BrightAuthorUtils.GetLocalizedString("MustDeleteLinkedFiles") + message,
                                BrightAuthorUtils.GetLocalizedString("Delete"), MessageBoxButton.OKCancel, MessageBoxImage.Question) != MessageBoxResult.OK)
                            {
                                return;
                            }
                        }
                    }

                    // The ids are rebuilt from the expanded list, so they include any
                    // presentations added above.
                    int[] syncListIDs = new int[activePresentationsToDelete.Count];
                    int j = 0;
                    foreach (ALROVIKServices.SyncListInfo syncListInfo in activePresentationsToDelete)
                    {
                        syncListIDs[j++] = syncListInfo.SyncListID;
                    }

                    // A false result shows one failure message. The presentation list is
                    // redisplayed either way.
                    if (!BNMService.DeleteSyncLists(BNMCredentials, syncListIDs))
                    {
                        MessageBox.Show(BrightAuthorUtils.GetLocalizedString("FailureDeletingFiles"),
                            BrightAuthorUtils.GetLocalizedString("Delete"), MessageBoxButton.OK, MessageBoxImage.Hand);
                    }

                    DisplayPresentations();
                }
            }
        }

        public void DeleteGroups(System.Collections.IList selectedItems)
        {
            List<BAGroupInfo> groupsToDelete = new List<BAGroupInfo>();

            // The foreach cast means every selected item must be a BAGroupInfo. A group named
            // exactly "Unassigned" is refused, with one message for each such group.
            foreach (BAGroupInfo group in selectedItems)
            {
                if (group.GroupName == "Unassigned")
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("CantDeleteUnassigned"), BrightAuthorUtils.GetLocalizedString("Delete"),
                                    MessageBoxButton.OK, MessageBoxImage.Hand);
                }
                else
                {
                    groupsToDelete.Add(group);
                }
            }

            if (groupsToDelete.Count > 0)
            {
                string strFileName = "";

                if (groupsToDelete.Count > 1)
                {
                    strFileName = string.Format(BrightAuthorUtils.GetLocalizedString("TheseGroups"), groupsToDelete.Count.ToString());
                }
                else
                {
                    strFileName = groupsToDelete[0].GroupName + "?";
                }

                if (MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("ConfirmDeleteFile"), strFileName),
                                    BrightAuthorUtils.GetLocalizedString("Delete"), MessageBoxButton.YesNoCancel, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    // This notice is shown after Yes and before any delete call, regardless of how
                    // the calls turn out.
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("AllUnitsMoved"));

                    foreach (BAGroupInfo group in groupsToDelete)
                    {
                        // Each group is deleted with its own call. A failure is reported by group
                        // name and the loop goes on with the rest.
                        if (!BNMService.DeleteGroupV2(BNMCredentials, group.GroupID))
                        {
                            strFileName = string.Format(BrightAuthorUtils.GetLocalizedString("GroupDeleteFailure"), group.GroupName);
                            System.Windows.MessageBox.Show(strFileName, "BrightAuthor", System.Windows.MessageBoxButton.OK, System.Windows.MessageBoxImage.Hand);
                        }
                    }

                    if (groupsToDelete.Count > 0)
                    {
                        // The units list is redisplayed after all the delete calls, including any
                        // that failed.
                        DisplayUnitsList();
                    }
                }
            }
        }

        public void DeleteUnits(List<BAUnitInfo> unitsToDelete)
        {
            // No items are filtered out here; an empty list shows no prompt and does nothing.
            if (unitsToDelete.Count > 0)
            {
                string strFileName = "";

                if (unitsToDelete.Count > 1)
                {
                    strFileName = string.Format(BrightAuthorUtils.GetLocalizedString("TheseItems"), unitsToDelete.Count.ToString());
                }
                else
                {
                    BAUnitInfo unitToDelete = unitsToDelete[0];
                    // The single-unit prompt uses the same display name that GetUnitName produces.
                    strFileName = GetUnitName(unitToDelete.UnitName, unitToDelete.Label, unitToDelete.UnitNamingMethod) + "?";
                }

                if (MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("ConfirmDeleteFile"), strFileName),
                    BrightAuthorUtils.GetLocalizedString("Delete"), MessageBoxButton.YesNoCancel, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    foreach (BAUnitInfo unitInfo in unitsToDelete)
                    {
                        // Each device is deleted separately. A failure is reported under its
                        // display name and the remaining devices are still tried.
                        if (!BNMService.DeleteDevice(BNMCredentials, unitInfo.DeviceID))
                        {
                            string strUnitName = GetUnitName(unitInfo.UnitName, unitInfo.Label, unitInfo.UnitNamingMethod);
                            strFileName = string.Format(BrightAuthorUtils.GetLocalizedString("DeleteDeviceFailure"), strUnitName);
                            MessageBox.Show(strFileName, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                    }

                    if (unitsToDelete.Count > 0)
                    {
                        DisplayUnitsList();
                    }
                }
            }
        }

        /// <summary>
        /// Calls the multi-value converter directly with the values in the order name, serial,
        /// flag, passing a null parameter and culture. The result is cast to string, so a
        /// non-string return would throw.
        /// </summary>
        public static string GetBrightWallScreenName( string name, string serial, bool concatUnitNameAndSerial)
        {
            BrightWallScreenNameConverter converter = new BrightWallScreenNameConverter();
            object[] values = { name, serial, concatUnitNameAndSerial };
            return (string)converter.Convert(values, typeof(string), null, null);
        }

        /// <summary>
        /// Works the same way with the values unitName, label and naming method, so the prompts
        /// built in code match the converter's formatting.
        /// </summary>
        public static string GetUnitName(string unitName, string label, string unitNamingMethod)
        {
            UnitNameConverter converter = new UnitNameConverter();
            object[] values = { unitName, label, unitNamingMethod };
            return (string)converter.Convert(values, typeof(string), null, null);
        }


        public void ViewRemoteSnapshots(BAUnitInfo unitInfo)
        {
            int unitId = unitInfo.DeviceID;

            // A modeless wait dialog owned by the main window is shown while the snapshot fetch
            // runs on the calling thread, and it closes once the fetch returns.
            PleaseWaitDlg waitDialog = new PleaseWaitDlg();
            waitDialog.Owner = _mainWindow;
            waitDialog.Show();

            PagedDeviceScreenShotList snapshots = BSNAPIInterface.GetRemoteSnapshots(unitId);
            waitDialog.Close();

            // A null result returns without a message. Otherwise the snapshots are shown in a
            // modal dialog owned by the main window.
            if (snapshots == null)
                return;

            RemoteSnapshotALROVIKDlg remoteSnapshotDialog = new RemoteSnapshotALROVIKDlg(unitInfo, snapshots);
            remoteSnapshotDialog.Owner = _mainWindow;
            remoteSnapshotDialog.ShowDialog();
        }
    }
}
