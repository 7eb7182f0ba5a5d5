using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using BrightAuthor.ALROVIKServices;
using Microsoft.Win32;
using BrightAuthor.CalveTor;
using static BrightAuthor.FirmwarePublisher;
using Group = BrightAuthor.ALROVIKServices.Group;
using DayOfWeek = BrightAuthor.CalveTor.DayOfWeek;

namespace BrightAuthor
{
    /// <summary>
    /// Holds one PresentationScheduler and one set of UI element references for its whole lifetime.
    /// All knowledge of which group is shown lives in the private fields at the end of the class,
    /// and the public handler-shaped methods read and update that state. Most methods assume a
    /// group has already been selected by one of the display methods.
    /// </summary>
    public class NetworkPresentationScheduler
    {
        /// <summary>
        /// Null until DisplayNetworkALROVIKPresentationSchedules or the group selection handler
        /// picks a player group. IsFWScheduled reads it without a null check.
        /// </summary>
        public Group CurrentGroup           { get { return _selectedGroup;  } }
        /// <summary>
        /// Null until a BrightWallGroup is picked. It can go back to null when
        /// ResyncBrightWallGroup finds no matching name, which is why IsBrightWallFWScheduled tests
        /// it first.
        /// </summary>
        public BrightWallGroup CurrentBrightWallGroup { get { return _selectedBrightWallGroup;  } }

        /// <summary>
        /// True when the shown group's schedule was changed since it was read or published.
        /// </summary>
        public bool ScheduleModified { get { return _presentationScheduler.ScheduleModified; } }

        /// <summary>
        /// True means player groups are being scheduled, and false means BrightWall groups.
        /// Changing the mode clears the current calendar entries before the other mode's schedules
        /// are loaded, so entries from one mode never get published to the other.
        /// </summary>
        public bool SchedulingPresentations
        {
            get
            {
                return _schedulingPresentations;
            }
            set
            {
                // Assigning the current value does nothing, so the calendar is not cleared and no
                // reload happens.
                if (value != _schedulingPresentations)
                {
                    // The field is set before the reload because the display methods below, and
                    // UpdateExistingNetworkFWInfo inside them, read SchedulingPresentations to
                    // choose their branch.
                    _schedulingPresentations = value;
                    // The calendar must be emptied here because both modes share one
                    // PresentationScheduler.
                    _presentationScheduler.AllScheduledPresentations.Clear();
                    // nothing of the other kind is left to save
                    _presentationScheduler.SaveScheduledPresentations();
                    // Switching to player groups goes through DisplayNetworkPresentationSchedules,
                    // which checks the sign-in first. Switching the other way calls the
                    // BrightWallGroup display directly, without that check.
                    if (_schedulingPresentations)
                    {
                        DisplayNetworkPresentationSchedules();
                    }
                    else
                    {
                        DisplayNetworkBrightWallPresentationSchedules();
                    }
                }
            }
        }

        /// <summary>
        /// The two template panels and the hour labels come from the caller. Every other control is
        /// taken from the main window, so Window1.GetInstance must already return the live window
        /// when this object is built.
        /// </summary>
        public NetworkPresentationScheduler(StackPanel spPresentationsScheduleTemplate, StackPanel spZoneScheduleHeaderTemplate, List<string> hoursLabels)
        {
            _mainWindow = Window1.GetInstance();
            _networkMgr = NetworkMgr.GetInstance();

            // Set up the scheduling UI elements
            uiElements = new PresentationsSchedulerUIElements()
            {
                svScheduler = _mainWindow.presentationsScheduleScrollViewer,
                spPresentationsToSchedule = _mainWindow.scheduleToALROVIKPanel,
                navigatorScheduler = _mainWindow.schedulePresentationsNavigator,
                spDaysInSchedule = _mainWindow.dayPresentationsScheduleStackPanel,
                txtBlockCurrentDateInSchedule = _mainWindow.txtBlockSchedulePresentationsCurrentDate,
                spScheduleDateLabels = _mainWindow.presentationsScheduleDateLabels,
                pnlSchedulePresentations = _mainWindow.pnlSchedulePresentations,
                popupScheduleCalendar = _mainWindow.popupPresentationsScheduleCalendar,
                calendarSchedule = _mainWindow.calendarPresentationsSchedule,
                dayScheduleHeaderStackPanel = _mainWindow.dayScheduleHeaderStackPanel,
                presentationsScheduleTemplate = spPresentationsScheduleTemplate,
                zoneScheduleHeaderTemplate = spZoneScheduleHeaderTemplate,
                timeOfDayCanvas = _mainWindow.presentationsTimeOfDayCanvas,            
            };

            // Set up the scheduling engine
            _presentationScheduler = new PresentationScheduler(_mainWindow, uiElements, hoursLabels, true);

        }

        /// <summary>
        /// Public entry point for refreshing the tab. When not signed in it returns at once, and
        /// whatever calendar is already on screen stays there unchanged.
        /// </summary>
        public void DisplayNetworkPresentationSchedules()
        {
            // Nothing is loaded unless the user is signed in to the network.
            if (!_networkMgr.SignedInToBNM)
                return;

            if (SchedulingPresentations)
            {
                DisplayNetworkALROVIKPresentationSchedules();
            }

            else
            {
                DisplayNetworkBrightWallPresentationSchedules();
            }
        }

        /// <summary>
        /// The steps run in a fixed order: fetch groups, choose a group, bind the combo box, load
        /// the draggable presentations, rebuild the calendar, save it, refresh the firmware
        /// controls and draw. Any exception in these steps lands in the catch below. Steps finished
        /// before the exception keep their effect.
        /// </summary>
        private void DisplayNetworkBrightWallPresentationSchedules()
        {
            try
            {
                // Each trace stamp is the current second and millisecond joined by a dot. For
                // example, second 7 and millisecond 45 print as 7.45. The stamps only order events
                // within one minute.
                DateTime now = DateTime.Now;
                Trace.WriteLine(now.Second.ToString() + "." + now.Millisecond.ToString() + ": " + "DisplayNetworkBrightWallPresentationSchedules(): before call to RetrieveBrightWallGroupData()");
                RetrieveBrightWallGroupData();
                now = DateTime.Now;
                Trace.WriteLine(now.Second.ToString() + "." + now.Millisecond.ToString() + ": " + "DisplayNetworkBrightWallPresentationSchedules(): after call to RetrieveBrightWallGroupData()");

                // The group is chosen in this order: the group that was already selected, then the
                // saved default, then the first group. ResyncBrightWallGroup returns 0 and leaves
                // no selection when the name is not found.
                Int32 selectedBrightWallGroupIndex = 0;
                if (_selectedBrightWallGroup != null)
                {
                    // The lookup goes by name rather than by object, because
                    // RetrieveBrightWallGroupData may have fetched new group objects when the
                    // cache was stale, and the old reference would then not be in the list.
                    selectedBrightWallGroupIndex = ResyncBrightWallGroup(_selectedBrightWallGroup.Name);
                }
                else
                {
                    if (UserPreferences.BNMDefaultPublishBrightWallGroup != "")
                    {
                        selectedBrightWallGroupIndex = ResyncBrightWallGroup(UserPreferences.BNMDefaultPublishBrightWallGroup);
                    }
                    else
                    {
                        // With an empty group list nothing is selected. The null checks further
                        // down then skip every group-specific step.
                        if (_bsBrightWallGroupList.Count > 0)
                            _selectedBrightWallGroup = _bsBrightWallGroupList[0];
                    }
                }
                now = DateTime.Now;
                Trace.WriteLine(now.Second.ToString() + "." + now.Millisecond.ToString() + ": " + "DisplayNetworkBrightWallPresentationSchedules(): after setting index");

                // The combo box is bound to the collection just rebuilt by
                // RetrieveBrightWallGroupData, so the index refers to the new list. When the name
                // lookup failed, index 0 is selected even though _selectedBrightWallGroup was left
                // null.
                _mainWindow.cbBrightWallGroups.ItemsSource = _brightWallGroupList;
                _mainWindow.cbBrightWallGroups.SelectedIndex = selectedBrightWallGroupIndex;
                // This clear matters when no group is selected: UpdateBrightWallPresentationList
                // is then skipped, and without the clear the previous group's presentations would
                // stay in the list.
                _presentationsToScheduleList.Clear();

                // When the name lookup failed, this block is skipped, so the two debugging
                // checkboxes keep whatever state they had before.
                if (_selectedBrightWallGroup != null)
                {
                    // update the current debugging settings for this network.
                    _mainWindow.cbNWEnableSerialDebugging.IsChecked =
                        _selectedBrightWallGroup.EnableSerialDebugging;
                    _mainWindow.cbNWEnableSystemLogDebugging.IsChecked =
                        _selectedBrightWallGroup.EnableSystemLogDebugging;

                    now = DateTime.Now;
                    Trace.WriteLine(now.Second.ToString() + "." + now.Millisecond.ToString() + ": " + "DisplayNetworkBrightWallPresentationSchedules(): before UpdateBrightWallPresentationList()");
                    // Loads the presentations for the selected group's configuration, from the
                    // cache unless BrightWallPresentationListCacheStale is set.
                    UpdateBrightWallPresentationList();
                    now = DateTime.Now;
                    Trace.WriteLine(now.Second.ToString() + "." + now.Millisecond.ToString() + ": " + "DisplayNetworkBrightWallPresentationSchedules(): after UpdateBrightWallPresentationList()");
                }

                // The presentation list is bound even when no group is selected, in which case it
                // stays empty.
                _mainWindow.lbScheduleBrightWallPresentationDetails.ItemsSource = _presentationsToScheduleList;

                // The scheduler gets the same collection instance that the list box shows. The
                // later Clear and Add calls in UpdateBrightWallPresentationList are therefore seen
                // by both without rebinding.
                _presentationScheduler.PresentationsToSchedule = _presentationsToScheduleList;

                now = DateTime.Now;
                Trace.WriteLine(now.Second.ToString() + "." + now.Millisecond.ToString() + ": " + "DisplayNetworkBrightWallPresentationSchedules(): before RebuildScheduledBrightWallPresentations()");
                // The calendar is rebuilt only after the draggable list is in place.
                // SaveScheduledPresentations follows right after, as in every path that reloads
                // the calendar from the server.
                RebuildScheduledBrightWallPresentations();
                now = DateTime.Now;
                Trace.WriteLine(now.Second.ToString() + "." + now.Millisecond.ToString() + ": " + "DisplayNetworkBrightWallPresentationSchedules(): after RebuildScheduledBrightWallPresentations()");
                _presentationScheduler.SaveScheduledPresentations();
                now = DateTime.Now;
                Trace.WriteLine(now.Second.ToString() + "." + now.Millisecond.ToString() + ": " + "DisplayNetworkBrightWallPresentationSchedules(): after SaveScheduledPresentations()");

                // Copies the selected group's firmware content IDs and version strings into the
                // main window's firmware controls. It returns without change when no group is
                // selected.
                UpdateExistingNetworkFWInfo();

                // Drawing comes last, after the calendar entries and the firmware controls are in
                // place.
                _presentationScheduler.DisplayPresentationSchedules(true);
                now = DateTime.Now;
                Trace.WriteLine(now.Second.ToString() + "." + now.Millisecond.ToString() + ": " + "DisplayNetworkBrightWallPresentationSchedules(): after DisplayPresentationSchedules()");
            }
            catch (Exception e)
            {
                // Every failure in the try block ends here. The full exception goes to the trace,
                // the user gets one localized message, and nothing is rethrown to the caller.
                Trace.WriteLine("Exception in: DisplayNetworkBrightWallPresentationSchedules");
                Trace.WriteLine(e.ToString());
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorAccessingBrightWalls"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
            }

        }

        // If BrightWallPresentationListCacheStale is true, then only retrieve the presentations from the network.
        // Otherwise we can chose just to retrieve the currently-cached group presentations
        private void UpdateBrightWallPresentationList()
        {
            // The cached presentation list is reused unless it has been marked stale, for example
            // after the BrightWall group changes.
            if (BSNAPIInterface.BrightWallPresentationListCacheStale)
            {
                // The fetch is keyed on the selected group's Configuration, so
                // _selectedBrightWallGroup must be non-null whenever the cache is stale.
                _pagedBrightWallPresentationList = BSNAPIInterface.GetBrightWallPresentations(_selectedBrightWallGroup.Configuration);
                // The flag is cleared only after the fetch returned without throwing, so a failed
                // fetch is tried again on the next call.
                BSNAPIInterface.BrightWallPresentationListCacheStale = false;
            }

            // The old entries are removed even when the cached list is reused, so calling this
            // twice does not duplicate items.
            _presentationsToScheduleList.Clear();

            foreach (BrightWallPresentation bnmPres in _pagedBrightWallPresentationList.Items)
            {
                 // Only Name and Id are carried over, and the file fields stay empty. The Id is
                 // the value later sent back as PresentationId for entries dragged onto the
                 // calendar.
                 _presentationsToScheduleList.Add(new PresentationToSchedule { Name = bnmPres.Name, FileName = "", FilePath = "", Id = bnmPres.Id });
            }

            DateTime now = DateTime.Now;
            Trace.WriteLine(now.Second.ToString() + "." + now.Millisecond.ToString() + ": " + "UpdateBrightWallPresentationList(): after adding brightWallPresentations to list");
        }

        /// <summary>
        /// Player-group counterpart of the BrightWallGroup display. It has no try/catch, so service
        /// errors reach the caller. Its group list is fetched from the server on every call, not
        /// taken from a cache.
        /// </summary>
        public void DisplayNetworkALROVIKPresentationSchedules()
        {
            RetrieveGroupData();
            // ItemsSource is set before SelectedIndex, so the index chosen below refers to the
            // freshly built _groupList.
            _mainWindow.cbGroups.ItemsSource = _groupList;

            Int32 selectedGroupIndex = 0;
            if (_selectedGroup != null)
            {
                // Reselecting by name is needed because RetrieveGroupData has just replaced
                // _bsGroupList with new objects, and the old _selectedGroup reference would not be
                // found in it.
                selectedGroupIndex = ResyncGroup(_selectedGroup.Name);
            }
            else
            {
                if (UserPreferences.BNMDefaultPublishGroup != "")
                {
                    // If the saved default name no longer exists, ResyncGroup falls back to the
                    // first group and index 0.
                    selectedGroupIndex = ResyncGroup(UserPreferences.BNMDefaultPublishGroup);
                }
                else
                {
                    // With no current group and no saved default, the first group is used. This
                    // assumes the account has at least one group.
                    _selectedGroup = _bsGroupList[0];
                }
            }

            // The index from ResyncGroup points into _bsGroupList. It matches the combo box
            // because _groupList is built from that array in the same order.
            _mainWindow.cbGroups.SelectedIndex = selectedGroupIndex;

            // update the current debugging settings for this network.
            _mainWindow.cbNWEnableSerialDebugging.IsChecked =
                        _selectedGroup.EnableSerialDebugging;
            _mainWindow.cbNWEnableSystemLogDebugging.IsChecked =
                        _selectedGroup.EnableSystemLogDebugging;

            // The list of presentations that can be scheduled comes from the account's sync lists,
            // not from the selected group.
            SyncListInfo[] syncListIds = _networkMgr.BNMService.GetSyncLists(_networkMgr.BNMCredentials);
            _presentationsToScheduleList.Clear();

            // Each sync list becomes one draggable entry. Its SyncListID is stored as Id, which
            // SaveSchedule later sends back as the SyncListID of each scheduled entry.
            foreach (SyncListInfo syncInfo in syncListIds)
            {
                _presentationsToScheduleList.Add(new PresentationToSchedule { Name = syncInfo.SyncListName, FileName = "", FilePath = "", Id = syncInfo.SyncListID });
            }

            _mainWindow.lbSchedulePresentationDetails.ItemsSource = _presentationsToScheduleList;

            // As in the BrightWallGroup path, the scheduler and the list box share one collection
            // instance.
            _presentationScheduler.PresentationsToSchedule = _presentationsToScheduleList;

            // The calendar is rebuilt from _selectedGroup.ScheduledSyncLists, which
            // RetrieveGroupData has already pruned. Only entries that are ongoing or recent enough
            // come back onto the calendar.
            RebuildScheduledPresentations();
            _presentationScheduler.SaveScheduledPresentations();

            UpdateExistingNetworkFWInfo();

            _presentationScheduler.DisplayPresentationSchedules(true);
        }

        /// <summary>
        /// Both presentation list boxes use the same drag logic below.
        /// </summary>
        public void lbScheduleBrightWallPresentationDetails_MouseMove(object sender, MouseEventArgs e)
        {
            PresentationList_MouseMove(sender, e);
        }

        public void lbSchedulePresentationDetails_MouseMove(object sender, MouseEventArgs e)
        {
            PresentationList_MouseMove(sender, e);
        }

        /// <summary>
        /// Starts a copy drag of the selected list item once the pointer has left the small box
        /// around the mouse-down point. The dragged data is the PresentationToSchedule object
        /// itself, not a copy of its fields.
        /// </summary>
        private void PresentationList_MouseMove(object sender, MouseEventArgs e)
        {
            // Rect is a struct, so this is a local copy of the box held by the main window.
            Rect dragBoxFromMouseDown = _mainWindow.GetDragBoxFromMousePosition();

            // Get the source of the mouse move event
            ListBox lbPresentationsToSchedule = (ListBox)sender;

            // A drag starts only once the left button is held and the pointer leaves the small box
            // recorded at mouse down. This keeps a plain click from starting a drag.
            if ((e.LeftButton == MouseButtonState.Pressed) && (dragBoxFromMouseDown != Rect.Empty))
            {
                // The pointer position is taken relative to the list box, so the stored box has to
                // be in the same coordinates for Contains to give the right answer.
                if (!dragBoxFromMouseDown.Contains(e.GetPosition(lbPresentationsToSchedule).X, e.GetPosition(lbPresentationsToSchedule).Y))
                {
                    object selectedItem = lbPresentationsToSchedule.SelectedItem;

                    // Presumably zero selected items is possible
                    if (selectedItem == null)
                    {
                        dragBoxFromMouseDown = Rect.Empty;
                        return;
                    }

                    // The cast relies on both list boxes being bound to
                    // _presentationsToScheduleList, whose items are all PresentationToSchedule.
                    PresentationToSchedule pres = (PresentationToSchedule)selectedItem;

                    // Setup for drag and drop
                    DataObject scheduledPresentationData = new DataObject();
                    // Drop targets look up the data by the PresentationToSchedule type key, so the
                    // type used here must match theirs.
                    scheduledPresentationData.SetData(typeof(PresentationToSchedule), pres);

                    // DoDragDrop does not return until the drop completes or is cancelled. Only
                    // Copy is offered, so the item stays in the source list after a drop.
                    DragDrop.DoDragDrop(lbPresentationsToSchedule, scheduledPresentationData, DragDropEffects.Copy);
                }
            }
        }

        /// <summary>
        /// Every early return inside SaveSchedule still comes back here, so the wait cursor is
        /// cleared on each of those paths as well.
        /// </summary>
        public void btnSaveSchedule_Click(object sender, RoutedEventArgs e)
        {
            Mouse.OverrideCursor = Cursors.Wait;
            SaveSchedule();
            Mouse.OverrideCursor = null;
        }

        /// <summary>
        /// Publishes the calendar to the selected group of the active mode. The steps run in this
        /// order: confirm an empty schedule, gather the group's devices, reject unknown families or
        /// old firmware, build the server entries, upload firmware for all twelve families, send
        /// the schedule, then record the firmware values and save locally. Each check that fails
        /// returns early with a message box.
        /// </summary>
        public void SaveSchedule()
        {
            // Publishing an empty schedule is allowed, but only after the user answers Yes to the
            // warning; any other answer leaves the network untouched.
            if (_presentationScheduler.AllScheduledPresentations.Count == 0)
            {
                MessageBoxResult result = MessageBox.Show(BrightAuthorUtils.GetLocalizedString("NoPresentationsInSFNSchedule"), BrightAuthorUtils.GetLocalizedString("NoPresentationsToSchedule"), MessageBoxButton.YesNo, MessageBoxImage.Warning);
                if (result != MessageBoxResult.Yes)
                    return;
            }

            // The dialog is modeless, so this method keeps running while it is shown. Every return
            // in the device check below closes it first.
            PleaseWaitDlg pleaseWaitDlg = new PleaseWaitDlg();
            pleaseWaitDlg.Owner = _mainWindow;
            pleaseWaitDlg.Show();

            // Set once any device fails the version check, and never cleared afterwards, so one
            // failing device is enough.
            bool firmwareVersionMismatch = false;

            // Determine if there is a firmware mismatch
            String compatibleFirmwareVersion = string.Empty;
            // These keep the previous device's values until a family case overwrites them. Every
            // known family case assigns both; the second one is set through an out parameter.
            String publishFirmwareVersion = string.Empty;

            ALROVIKServices.Device[] deviceList = null;

            // Both modes reduce their devices to this one shape, so the family and firmware check
            // below is shared.
            List<FenmeTecDeviceInfo> bsDeviceInfoList = new List<FenmeTecDeviceInfo>();

            if (SchedulingPresentations)
            {
                try
                {
                    // Fetched for the selected player group's Id. A failure here aborts the
                    // publish before any firmware or schedule is sent.
                    deviceList = _networkMgr.BNMService.GetDeviceList(_networkMgr.BNMCredentials, _selectedGroup.Id);
                }
                catch (Exception e)
                {

                    Trace.WriteLine("Exception in SaveSchedule");
                    Trace.WriteLine(e.ToString());
                    MessageBox.Show("Publish error while retrieving device list - please contact FenmeTec tech support.", "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                    pleaseWaitDlg.Close();
                    return;
                }                

                // Family, Model and FirmwareVersion are copied as the service returns them. Case
                // is dropped only later, when the family is matched.
                foreach (ALROVIKServices.Device device in deviceList)
                {
                    FenmeTecDeviceInfo bsDeviceInfo = new FenmeTecDeviceInfo()
                    {
                        Family = device.Family,
                        Model = device.Model,
                        FirmwareVersion = device.FirmwareVersion
                    };

                    bsDeviceInfoList.Add(bsDeviceInfo);
                }
            }
            else
            {
                List<CalveTor.Device> deviceList2 = new List<CalveTor.Device>();

                // Devices are found by walking group, then walls, then screens, with one fetch per
                // wall. Unlike the player path, no try/catch surrounds these calls.
                foreach (BrightWallInfo bwInfo in BSNAPIInterface.GetBrightWallGroup(_selectedBrightWallGroup.Id, true).BrightWalls)
                    foreach (BrightWallScreen bwScreen in BSNAPIInterface.GetBrightWall(bwInfo.Id, true).Screens)
                    {
                        BrightAuthor.CalveTor.Device deviceBW = bwScreen.Device;

                        // A screen with no Device is skipped and takes no part in the firmware
                        // check.
                        if (deviceBW != null)
                        {
                            deviceList2.Add(deviceBW);

                            // The family and model values from this API go through the
                            // BSNAPIInterface conversion helpers, so they can use the same switch
                            // as player devices.
                            FenmeTecDeviceInfo bsDeviceInfo = new FenmeTecDeviceInfo()
                            {
                                Family = BSNAPIInterface.GetFamilyFromALROVIKDeviceFamily(deviceBW.Family),
                                Model = BSNAPIInterface.GetModelFromALROVIKDeviceModel(deviceBW.Model),
                                FirmwareVersion = deviceBW.FirmwareVersion
                            };

                            bsDeviceInfoList.Add(bsDeviceInfo);
                        }
                    }
            }

            // With no devices at all, this loop does nothing and the publish goes on. The device
            // list therefore never blocks an empty group.
            foreach (FenmeTecDeviceInfo bsDeviceInfo in bsDeviceInfoList)
            {
                String family = bsDeviceInfo.Family;
                String model = bsDeviceInfo.Model;
                String firmwareVersion = bsDeviceInfo.FirmwareVersion;

                // Every device in the group must belong to a known family. One unknown family
                // closes the wait dialog and aborts the whole publish, before any firmware or
                // schedule is sent.
                switch (family.ToLower())
                {
                    // Each of the twelve cases reads two things: the compatible release for its
                    // family and the version queued in the matching main-window firmware control.
                    // The cases differ only in these two sources.
                    case "raptor":
                        compatibleFirmwareVersion = FirmwarePublisherInfo.RaptorCloudFirmwareRelease.CompatibleRelease.Version;
                        Publisher.GetPublishFirmwareUpdateVersion(_mainWindow.RaptorPublishFirmware, out publishFirmwareVersion);
                        break;
                    case "cobra":
                        compatibleFirmwareVersion = FirmwarePublisherInfo.CobraCloudFirmwareRelease.CompatibleRelease.Version;
                        Publisher.GetPublishFirmwareUpdateVersion(_mainWindow.CobraPublishFirmware, out publishFirmwareVersion);
                        break;
                    case "pagani":
                        compatibleFirmwareVersion = FirmwarePublisherInfo.PaganiCloudFirmwareRelease.CompatibleRelease.Version;
                        Publisher.GetPublishFirmwareUpdateVersion(_mainWindow.PaganiPublishFirmware, out publishFirmwareVersion);
                        break;
                    case "pantera":
                        compatibleFirmwareVersion = FirmwarePublisherInfo.PanteraCloudFirmwareRelease.CompatibleRelease.Version;
                        Publisher.GetPublishFirmwareUpdateVersion(_mainWindow.PanteraPublishFirmware, out publishFirmwareVersion);
                        break;
                    case "impala":
                        compatibleFirmwareVersion = FirmwarePublisherInfo.ImpalaCloudFirmwareRelease.CompatibleRelease.Version;
                        Publisher.GetPublishFirmwareUpdateVersion(_mainWindow.ImpalaPublishFirmware, out publishFirmwareVersion);
                        break;
                    case "malibu":
                        compatibleFirmwareVersion = FirmwarePublisherInfo.MalibuCloudFirmwareRelease.CompatibleRelease.Version;
                        Publisher.GetPublishFirmwareUpdateVersion(_mainWindow.MalibuPublishFirmware, out publishFirmwareVersion);
                        break;
                    case "panther":
                        compatibleFirmwareVersion = FirmwarePublisherInfo.PantherCloudFirmwareRelease.CompatibleRelease.Version;
                        Publisher.GetPublishFirmwareUpdateVersion(_mainWindow.PantherPublishFirmware, out publishFirmwareVersion);
                        break;
                    case "cheetah":
                        compatibleFirmwareVersion = FirmwarePublisherInfo.CheetahCloudFirmwareRelease.CompatibleRelease.Version;
                        Publisher.GetPublishFirmwareUpdateVersion(_mainWindow.CheetahPublishFirmware, out publishFirmwareVersion);
                        break;
                    case "tiger":
                        compatibleFirmwareVersion = FirmwarePublisherInfo.TigerCloudFirmwareRelease.CompatibleRelease.Version;
                        Publisher.GetPublishFirmwareUpdateVersion(_mainWindow.TigerPublishFirmware, out publishFirmwareVersion);
                        break;
                    case "bobcat":
                        compatibleFirmwareVersion = FirmwarePublisherInfo.BobcatCloudFirmwareRelease.CompatibleRelease.Version;
                        Publisher.GetPublishFirmwareUpdateVersion(_mainWindow.BobcatPublishFirmware, out publishFirmwareVersion);
                        break;
                    case "lynx":
                        compatibleFirmwareVersion = FirmwarePublisherInfo.LynxCloudFirmwareRelease.CompatibleRelease.Version;
                        Publisher.GetPublishFirmwareUpdateVersion(_mainWindow.LynxPublishFirmware, out publishFirmwareVersion);
                        break;
                    case "puma":
                        compatibleFirmwareVersion = FirmwarePublisherInfo.PumaCloudFirmwareRelease.CompatibleRelease.Version;
                        Publisher.GetPublishFirmwareUpdateVersion(_mainWindow.PumaPublishFirmware, out publishFirmwareVersion);
                        break;
                    default:
                        // On an unknown family the wait dialog is closed before the message
                        // appears. The message shows the device's Model, not its family, together
                        // with the name of the active mode's group.
                        pleaseWaitDlg.Close();
                        MessageBox.Show(string.Format((BrightAuthorUtils.GetLocalizedString("CannotPublishToGroupObsoleteModel")), SchedulingPresentations ? _selectedGroup.Name : _selectedBrightWallGroup.Name, model), (BrightAuthorUtils.GetLocalizedString("PublishError")), MessageBoxButton.OK, MessageBoxImage.Hand);
                        return;
                }

                // A device counts as a mismatch only when both its installed firmware and the
                // firmware queued for its family are older than the compatible release. A newer
                // update queued for publish therefore clears an old player.
                int firmwareCompareResult = NetworkMgr.CompareFirmwareVersions(firmwareVersion, compatibleFirmwareVersion);
                int firmwareCompareResult2 = NetworkMgr.CompareFirmwareVersions(publishFirmwareVersion, compatibleFirmwareVersion);
                // One mismatched device is enough to block the publish for the whole group. The
                // loop keeps running, so the last device of each family sets
                // compatibleFirmwareVersion and publishFirmwareVersion for the next comparison.
                if (firmwareCompareResult < 0 && firmwareCompareResult2 < 0)
                {
                    firmwareVersionMismatch = true;
                }
            }

            // Closed here before any further message box, whether the check passed or not.
            pleaseWaitDlg.Close();

            // Read once for the mismatch message and the success message below, from whichever
            // mode is active.
            String selectedGroupName = string.Empty;
            if (SchedulingPresentations)
                selectedGroupName = _selectedGroup.Name;
            else
                selectedGroupName = _selectedBrightWallGroup.Name;
            

            // A mismatch stops the publish before any firmware upload or schedule change.
            if (firmwareVersionMismatch)
            {
                MessageBox.Show(string.Format( BrightAuthorUtils.GetLocalizedString("CannotPublishToGroup"), selectedGroupName), BrightAuthorUtils.GetLocalizedString("PublishError"), MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            // Stays null in BrightWallGroup mode, where setScheduledPresentations is filled
            // instead. Each pass of the loop below fills exactly one of the two.
            ScheduledSyncList[] setScheduledSyncLists = null;
            List<CalveTor.ScheduledPresentation> setScheduledPresentations = new List<CalveTor.ScheduledPresentation>();

            if (SchedulingPresentations)
            {
                // The array is sized to the full scheduled list and filled in the same order.
                // ssIndex therefore ends equal to Count.
                setScheduledSyncLists = new ScheduledSyncList[_presentationScheduler.AllScheduledPresentations.Count];
            }
            int ssIndex = 0;

            // Each calendar entry becomes one server entry in the active mode's shape, in the
            // order of AllScheduledPresentations.
            foreach (ScheduledPresentation schedPres in _presentationScheduler.AllScheduledPresentations)
            {
                // Only the date fields of the entry are kept. They are labelled UTC without any
                // time-zone conversion.
                DateTime eventDateTime = new DateTime(schedPres.EventDateTime.Year,
                                                      schedPres.EventDateTime.Month, schedPres.EventDateTime.Day,
                                                      0, 0, 0, DateTimeKind.Utc);
                // Start time is sent as minutes after midnight. For example, 14:30 gives 14 * 60 +
                // 30 = 870. The date part is sent separately at midnight UTC.
                int startTime = ((schedPres.EventDateTime).Hour * 60) + (schedPres.EventDateTime).Minute;

                // May be null. The value is sent only in the player-group shape, as
                // ExpirationDate.
                DateTime? expirationDateTime = schedPres.CalculateExpirationDate();

                if (SchedulingPresentations)
                {
                    // Player entries pass the calendar fields through as they are, including the
                    // pattern strings and the weekday mask. This lets
                    // RebuildScheduledPresentations read them back unchanged.
                    ScheduledSyncList scheduledPresentation = new ScheduledSyncList
                    {
                        Name = schedPres.PresentationToSchedule.Name,
                        SyncListID = schedPres.PresentationToSchedule.Id,
                        EventDate = eventDateTime,
                        StartTime = startTime,
                        Duration = schedPres.Duration,
                        AllDayEveryDay = schedPres.AllDayEveryDay,
                        Recurrence = schedPres.Recurrence,
                        RecurrencePattern = schedPres.RecurrencePattern,
                        RecurrencePatternDaily = schedPres.RecurrencePatternDaily,
                        RecurrencePatternDaysOfWeek = schedPres.RecurrencePatternDaysOfWeek,
                        RecurrenceStartDate = schedPres.RecurrenceStartDate,
                        RecurrenceGoesForever = schedPres.RecurrenceGoesForever,
                        RecurrenceEndDate = schedPres.RecurrenceEndDate,
                        ExpirationDate = expirationDateTime,
                        InterruptScheduling = schedPres.Interruption
                    };

                    // The index follows the loop order, so slot n holds the nth calendar entry.
                    setScheduledSyncLists[ssIndex++] = scheduledPresentation;
                }
                else
                {
                    // All three dates start as null. An all-day entry keeps all of them null, and
                    // a one-time entry sets only presentationDate.
                    DateTime? presentationDate = null;
                    DateTime? recurrenceStartDate = null;
                    DateTime? recurrenceEndDate = null;
                    // DayOfWeek here is the CalveTor type from the using alias, not
                    // System.DayOfWeek. It has combined values such as EveryDay, EveryWeekday and
                    // EveryWeekend beside the single days. A non-recurring entry is still sent
                    // with EveryDay.
                    DayOfWeek daysOfWeek = DayOfWeek.EveryDay;
                    bool isRecurrent;
                    TimeSpan startTimeSpan, durationTimeSpan;
                    // An all-day-every-day entry is sent as a recurring 00:00 start with a 24-hour
                    // duration on every day. It has no event date and no recurrence range, which
                    // is the shape RebuildScheduledBrightWallPresentations recognizes as all-day
                    // on the way back.
                    if (schedPres.AllDayEveryDay)
                    {
                        startTimeSpan = new TimeSpan(0, 0, 0);
                        durationTimeSpan = new TimeSpan(24, 0, 0);
                        daysOfWeek = DayOfWeek.EveryDay;
                        isRecurrent = true;
                    }
                    else
                    {
                        presentationDate = eventDateTime;
                        // The TimeSpan constructor normalizes minutes past 59. For example, 870
                        // minutes becomes 14:30:00.
                        startTimeSpan = new TimeSpan(0, startTime, 0);
                        // Duration is stored in minutes. For example, 90 becomes 1:30:00.
                        durationTimeSpan = new TimeSpan(0, schedPres.Duration, 0);

                        if (schedPres.Recurrence)
                        {
                            isRecurrent = true;
                            // Any daily sub-pattern other than EveryDay or EveryWeekday is treated
                            // as weekend.
                            if (schedPres.RecurrencePattern == "Daily")
                            {
                                if (schedPres.RecurrencePatternDaily == "EveryDay")
                                    daysOfWeek = DayOfWeek.EveryDay;
                                else if (schedPres.RecurrencePatternDaily == "EveryWeekday")
                                    daysOfWeek = DayOfWeek.EveryWeekday;
                                else
                                    daysOfWeek = DayOfWeek.EveryWeekend;
                            }
                            else
                            {
                                // The weekly mask uses one bit per day, starting with Sunday at 1
                                // and ending with Saturday at 64. For example, Monday, Wednesday
                                // and Friday give 2 + 8 + 32 = 42. This must stay the exact
                                // inverse of the mapping in
                                // RebuildScheduledBrightWallPresentations.
                                daysOfWeek = DayOfWeek.None;
                                // Any RecurrencePattern other than "Daily" lands in this branch,
                                // so it is sent as a weekly mask. A mask of 0 leaves
                                // DayOfWeek.None.
                                if ((schedPres.RecurrencePatternDaysOfWeek & 1) != 0)
                                    daysOfWeek |= DayOfWeek.Sunday;
                                if ((schedPres.RecurrencePatternDaysOfWeek & 2) != 0)
                                    daysOfWeek |= DayOfWeek.Monday;
                                if ((schedPres.RecurrencePatternDaysOfWeek & 4) != 0)
                                    daysOfWeek |= DayOfWeek.Tuesday;
                                if ((schedPres.RecurrencePatternDaysOfWeek & 8) != 0)
                                    daysOfWeek |= DayOfWeek.Wednesday;
                                if ((schedPres.RecurrencePatternDaysOfWeek & 16) != 0)
                                    daysOfWeek |= DayOfWeek.Thursday;
                                if ((schedPres.RecurrencePatternDaysOfWeek & 32) != 0)
                                    daysOfWeek |= DayOfWeek.Friday;
                                if ((schedPres.RecurrencePatternDaysOfWeek & 64) != 0)
                                    daysOfWeek |= DayOfWeek.Saturday;
                            }

                            // Both recurrence dates are set only for recurring entries. One-time
                            // entries keep them null.
                            recurrenceStartDate = schedPres.RecurrenceStartDate;
                            // A null end date is how a never-ending recurrence is sent for
                            // BrightWall groups.
                            if (schedPres.RecurrenceGoesForever)
                                recurrenceEndDate = null;
                            else
                                recurrenceEndDate = schedPres.RecurrenceEndDate;
                        }
                        else
                        {
                            // A one-time entry sends its date and start time with IsRecurrent
                            // false, and no recurrence range.
                            isRecurrent = false;
                        }
                    }

                    // In this shape StartTime and Duration are TimeSpans, while the player shape
                    // carries plain minute counts.
                    var scheduledPresentation = new ScheduledBrightWallPresentation()
                    {
                        PresentationName = schedPres.PresentationToSchedule.Name,
                        PresentationId = schedPres.PresentationToSchedule.Id,
                        EventDate = presentationDate,
                        StartTime = startTimeSpan,
                        Duration = durationTimeSpan,
                        DaysOfWeek = daysOfWeek,
                        IsRecurrent = isRecurrent,
                        RecurrenceStartDate = recurrenceStartDate,
                        RecurrenceEndDate = recurrenceEndDate
                    };

                    setScheduledPresentations.Add(scheduledPresentation);
                }
            }

            // Firmware is uploaded through this one publisher instance for every family, in both
            // modes.
            ALROVIKPublisher networkManager = ALROVIKPublisher.GetInstance();

            // Each family gets a content ID and an actual path from its upload call below. The
            // same pair is then sent with the schedule or stored on the group, and finally passed
            // to SetExistingFWInfo.
            int cobraID;
            string cobraContentActualPath;

            int raptorID;
            string raptorContentActualPath;

            int pumaID;
            string pumaContentActualPath;

            int paganiID;
            string paganiContentActualPath;

            int panteraID;
            string panteraContentActualPath;

            int impalaID;
            string impalaContentActualPath;

            int malibuID;
            string malibuContentActualPath;

            int pantherID;
            string pantherContentActualPath;

            int cheetahID;
            string cheetahContentActualPath;

            int tigerID;
            string tigerContentActualPath;

            int bobcatID;
            string bobcatContentActualPath;

            int lynxID;
            string lynxContentActualPath;

            // Each firmware upload must succeed before the next one starts. A false result stops
            // SaveSchedule with no schedule sent, but uploads that already succeeded are not
            // undone. All twelve out values must be assigned before they are used below.
            if (!networkManager.PublishFirmwareUpdateToNetwork(_mainWindow.CobraPublishFirmware, _mainWindow.PublishFirmwareType, out cobraID, out cobraContentActualPath)) return;
            if (!networkManager.PublishFirmwareUpdateToNetwork(_mainWindow.RaptorPublishFirmware, _mainWindow.PublishFirmwareType, out raptorID, out raptorContentActualPath)) return;
            if (!networkManager.PublishFirmwareUpdateToNetwork(_mainWindow.PumaPublishFirmware, _mainWindow.PublishFirmwareType, out pumaID, out pumaContentActualPath)) return;
            if (!networkManager.PublishFirmwareUpdateToNetwork(_mainWindow.PaganiPublishFirmware, _mainWindow.PublishFirmwareType, out paganiID, out paganiContentActualPath)) return;
            if (!networkManager.PublishFirmwareUpdateToNetwork(_mainWindow.PanteraPublishFirmware, _mainWindow.PublishFirmwareType, out panteraID, out panteraContentActualPath)) return;
            if (!networkManager.PublishFirmwareUpdateToNetwork(_mainWindow.ImpalaPublishFirmware, _mainWindow.PublishFirmwareType, out impalaID, out impalaContentActualPath)) return;
            if (!networkManager.PublishFirmwareUpdateToNetwork(_mainWindow.MalibuPublishFirmware, _mainWindow.PublishFirmwareType, out malibuID, out malibuContentActualPath)) return;
            if (!networkManager.PublishFirmwareUpdateToNetwork(_mainWindow.PantherPublishFirmware, _mainWindow.PublishFirmwareType, out pantherID, out pantherContentActualPath)) return;
            if (!networkManager.PublishFirmwareUpdateToNetwork(_mainWindow.CheetahPublishFirmware, _mainWindow.PublishFirmwareType, out cheetahID, out cheetahContentActualPath)) return;
            if (!networkManager.PublishFirmwareUpdateToNetwork(_mainWindow.TigerPublishFirmware, _mainWindow.PublishFirmwareType, out tigerID, out tigerContentActualPath)) return;
            if (!networkManager.PublishFirmwareUpdateToNetwork(_mainWindow.BobcatPublishFirmware, _mainWindow.PublishFirmwareType, out bobcatID, out bobcatContentActualPath)) return;
            if (!networkManager.PublishFirmwareUpdateToNetwork(_mainWindow.LynxPublishFirmware, _mainWindow.PublishFirmwareType, out lynxID, out lynxContentActualPath)) return;
            
            if (SchedulingPresentations)
            {
                // A negative result means the autoschedule was not published, so the schedule
                // upload is skipped.
                int publishAutoscheduleResult = networkManager.PublishAutoscheduleToNetwork(_presentationScheduler,
                    _selectedGroup.Name);
                // A non-negative result is passed on to UploadSchedule12 as an argument.
                if (publishAutoscheduleResult < 0)
                    return;

                // With storage limiting off, every limit is sent as 0.
                ushort maxPresentationStorageSize = 0;
                ushort maxDynamicContentStorageSize = 0;
                ushort maxHTMLContentStorageSize = 0;
                ushort maxHTMLLocalStorageSize = 0;
                ushort maxHTMLIndexedDBSize = 0;

                if (UserPreferences.LimitStorageSpace == true)
                {
                    // Each value is either megabytes or a percentage, depending on
                    // SpaceLimitedByAbsoluteSize. The flag sent with the values is its inverse,
                    // meaning "is percentage". The ushort cast keeps only the low 16 bits of
                    // larger values.
                    maxPresentationStorageSize = (ushort)(UserPreferences.SpaceLimitedByAbsoluteSize ? UserPreferences.PublishedDataSizeLimitMB : UserPreferences.PublishedDataSizeLimitPercentage);
                    // The same MB-or-percentage choice applies to all five limits. For example,
                    // with SpaceLimitedByAbsoluteSize true and PublishedDataSizeLimitMB at 2048,
                    // the presentation limit sent is 2048. With it false and the percentage at 40,
                    // it is 40.
                    maxDynamicContentStorageSize = (ushort)(UserPreferences.SpaceLimitedByAbsoluteSize ? UserPreferences.DynamicDataSizeLimitMB : UserPreferences.DynamicDataSizeLimitPercentage);
                    maxHTMLContentStorageSize = (ushort)(UserPreferences.SpaceLimitedByAbsoluteSize ? UserPreferences.HTMLDataSizeLimitMB : UserPreferences.HTMLDataSizeLimitPercentage);
                    maxHTMLLocalStorageSize = (ushort)(UserPreferences.SpaceLimitedByAbsoluteSize ? UserPreferences.HTMLLocalStorageSizeLimitMB : UserPreferences.HTMLLocalStorageSizeLimitPercentage);
                    maxHTMLIndexedDBSize = (ushort)(UserPreferences.SpaceLimitedByAbsoluteSize ? UserPreferences.HTMLIndexedDBSizeLimitMB : UserPreferences.HTMLIndexedDBSizeLimitPercentage);
                }

                // The arguments are positional and grouped in pairs of content ID and path. The
                // pairs sent as -1 with an empty string carry no firmware. Reordering them would
                // attach firmware to the wrong family.
                _networkMgr.BNMService.UploadSchedule12(
                    _networkMgr.BNMCredentials, _selectedGroup.Id, -1, string.Empty, pantherID, pantherContentActualPath, cheetahID, cheetahContentActualPath,
                    -1, string.Empty, -1, string.Empty, -1, string.Empty, pumaID, pumaContentActualPath, tigerID, tigerContentActualPath, bobcatID, bobcatContentActualPath,
                    lynxID, lynxContentActualPath, panteraID, panteraContentActualPath, impalaID, impalaContentActualPath, malibuID, malibuContentActualPath,
                    paganiID, paganiContentActualPath, raptorID, raptorContentActualPath, cobraID, cobraContentActualPath,
                    publishAutoscheduleResult, setScheduledSyncLists,
                    _mainWindow.cbNWEnableSerialDebugging.IsChecked.Value,
                    _mainWindow.cbNWEnableSystemLogDebugging.IsChecked.Value,
                    UserPreferences.LimitStorageSpace,
                    !UserPreferences.SpaceLimitedByAbsoluteSize,
                    maxPresentationStorageSize,
                    maxDynamicContentStorageSize,
                    maxHTMLContentStorageSize,
                    maxHTMLLocalStorageSize,
                    maxHTMLIndexedDBSize
                );
            }
            else
            {
                try
                {
                    // The scheduled-presentation cache is marked stale before any server write, so
                    // the next rebuild refetches from the server even if a later step throws.
                    BSNAPIInterface.BrightWallScheduledPresentationListCacheStale = true;

                    // The debugging checkboxes are copied onto the group object, so
                    // UpdateBrightWallGroup saves them. The player path passes them as arguments
                    // instead.
                    _selectedBrightWallGroup.EnableSerialDebugging = _mainWindow.cbNWEnableSerialDebugging.IsChecked.Value;
                    _selectedBrightWallGroup.EnableSystemLogDebugging = _mainWindow.cbNWEnableSystemLogDebugging.IsChecked.Value;

                    // Each family name maps to one model-named firmware field on the group.
                    // SetExistingFWInfo and UpdateExistingNetworkFWInfo use the same mapping, and
                    // the three must stay in step.
                    _selectedBrightWallGroup.XCX55Firmware = raptorContentActualPath;
                    _selectedBrightWallGroup.XCX55FirmwareId = raptorID;

                    _selectedBrightWallGroup.XTX45_XDX35_HDX25_LS4X5_HS1X5Firmware = cobraContentActualPath;
                    _selectedBrightWallGroup.XTX45_XDX35_HDX25_LS4X5_HS1X5FirmwareId = cobraID;

                    _selectedBrightWallGroup.HD920_970Firmware = pumaContentActualPath;
                    _selectedBrightWallGroup.HD920_970FirmwareId = pumaID;

                    _selectedBrightWallGroup.HDX4_HSX4_LSX4Firmware = paganiContentActualPath;
                    _selectedBrightWallGroup.HDX4_HSX4_LSX4FirmwareId = paganiID;

                    _selectedBrightWallGroup.HDX23Firmware = panteraContentActualPath;
                    _selectedBrightWallGroup.HDX23FirmwareId = panteraID;

                    _selectedBrightWallGroup.XDX33Firmware = impalaContentActualPath;
                    _selectedBrightWallGroup.XDX33FirmwareId = impalaID;

                    _selectedBrightWallGroup.XDX34_XTX44Firmware = malibuContentActualPath;
                    _selectedBrightWallGroup.XDX34_XTX44FirmwareId = malibuID;

                    _selectedBrightWallGroup.HDX20Firmware = pantherContentActualPath;
                    _selectedBrightWallGroup.HDX20FirmwareId = pantherID;

                    _selectedBrightWallGroup.HDX22Firmware = bobcatContentActualPath;
                    _selectedBrightWallGroup.HDX22FirmwareId = bobcatID;

                    _selectedBrightWallGroup.XDX30Firmware = cheetahContentActualPath;
                    _selectedBrightWallGroup.XDX30FirmwareId = cheetahID;

                    _selectedBrightWallGroup.XDX32Firmware = lynxContentActualPath;
                    _selectedBrightWallGroup.XDX32FirmwareId = lynxID;

                    _selectedBrightWallGroup._4KX42Firmware = tigerContentActualPath;
                    _selectedBrightWallGroup._4KX42FirmwareId = tigerID;

                    // The group's firmware and debugging settings are written before the schedule.
                    // If that write fails, the schedule is not overwritten.
                    if (!BSNAPIInterface.UpdateBrightWallGroup(_selectedBrightWallGroup))
                    {
                        Trace.WriteLine("BSNAPIInterface.UpdateBrightWallGroupsFirmware returned false");
                        MessageBox.Show("Failure updating firmware when publishing to BrightWalls",
                                    "BrightAuthor",
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Hand);
                        // Returning here skips OverwriteSchedule, the success message,
                        // SetExistingFWInfo and the local save.
                        return;
                    }

                    // Sends the whole list built above in one call. This includes an empty list
                    // when the user agreed to publish nothing.
                    BSNAPIInterface.OverwriteSchedule(_selectedBrightWallGroup.Id, setScheduledPresentations);
                }
                catch (Exception e)
                {
                    // Reached for any exception in the try block, even one thrown after
                    // UpdateBrightWallGroup has already saved the group. It returns before the
                    // success message and the local save.
                    Trace.WriteLine("Exception in: SaveSchedule");
                    Trace.WriteLine(e.ToString());
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorAccessingBrightWalls"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }
            }

            // Only player groups remember the last published group as the default.
            UserPreferences.PublishTarget = "bnm";
            if (SchedulingPresentations)
                UserPreferences.BNMDefaultPublishGroup = _selectedGroup.Name;

            // The arguments are positional in the order cobra, raptor, pagani, pantera, impala,
            // malibu, panther, cheetah, tiger, bobcat, lynx, puma. This differs from the upload
            // order above, so the call and the signature must stay in step.
            SetExistingFWInfo(cobraID, cobraContentActualPath, raptorID, raptorContentActualPath, paganiID, paganiContentActualPath, panteraID, panteraContentActualPath, impalaID, impalaContentActualPath, malibuID, malibuContentActualPath,
                              pantherID, pantherContentActualPath, cheetahID, cheetahContentActualPath, tigerID, tigerContentActualPath, bobcatID, bobcatContentActualPath, lynxID, lynxContentActualPath, pumaID, pumaContentActualPath);

            // Shown only when every step above succeeded, using the group name read before the
            // firmware uploads.
            MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("SchedulePublishedToGroup"), selectedGroupName),
                            BrightAuthorUtils.GetLocalizedString("SchedulePublished"),
                            MessageBoxButton.OK);

            // The schedule is saved locally only after a successful publish. Every failure path
            // returns before this point.
            _presentationScheduler.SaveScheduledPresentations();

            // Resetting this flag makes the firmware dialog treat the next opening as the first
            // one again. The same reset happens on every group change.
            SpecifyFirmwareUpdateDlg.FWUpdateNeverOpened = true;
        }

        /// <summary>
        /// Plain holder for the three device fields the firmware check needs, so the player and
        /// BrightWallGroup device sources can share one loop.
        /// </summary>
        private class FenmeTecDeviceInfo
        {
            public string Family { get; set; }
            public string Model { get; set; }
            public string FirmwareVersion { get; set; }
        }

        /// <summary>
        /// The string arguments receive the ContentActualPath values from the firmware uploads. In
        /// player mode they are stored as the FirmwareUpdateVersion fields. In BrightWallGroup mode
        /// they go to the same model-named fields SaveSchedule wrote before UpdateBrightWallGroup,
        /// so those values are written again.
        /// </summary>
        private void SetExistingFWInfo(int cobraFWContentId, String cobraFWUpdateVersion, int raptorFWContentId, String raptorFWUpdateVersion, 
            int paganiFWContentId, String paganiFWUpdateVersion, int panteraFWContentId, String panteraFWUpdateVersion,
            int impalaFWContentId, String impalaFWUpdateVersion, int malibuFWContentId, String malibuFWUpdateVersion,
            int pantherFWContentId, String pantherFWUpdateVersion, int cheetahFWContentId, String cheetahFWUpdateVersion,
            int tigerFWContentId, String tigerFWUpdateVersion, int bobcatFWContentId, String bobcatFWUpdateVersion, 
            int lynxFWContentId, String lynxFWUpdateVersion, int pumaFWContentId, String pumaFWUpdateVersion)
        {
            // The branch follows the current mode, so it must run before anything switches
            // SchedulingPresentations. The selected group of that mode must be non-null.
            if (SchedulingPresentations)
            {
                _selectedGroup.CobraFirmwareUpdateContentID = cobraFWContentId;
                _selectedGroup.CobraFirmwareUpdateVersion = cobraFWUpdateVersion;
                _selectedGroup.RaptorFirmwareUpdateContentID = raptorFWContentId;
                _selectedGroup.RaptorFirmwareUpdateVersion = raptorFWUpdateVersion;
                _selectedGroup.PumaFirmwareUpdateContentID = pumaFWContentId;
                _selectedGroup.PumaFirmwareUpdateVersion = pumaFWUpdateVersion;
                _selectedGroup.PaganiFirmwareUpdateContentID = paganiFWContentId;
                _selectedGroup.PaganiFirmwareUpdateVersion = paganiFWUpdateVersion;
                _selectedGroup.PanteraFirmwareUpdateContentID = panteraFWContentId;
                _selectedGroup.PanteraFirmwareUpdateVersion = panteraFWUpdateVersion;
                _selectedGroup.ImpalaFirmwareUpdateContentID = impalaFWContentId;
                _selectedGroup.ImpalaFirmwareUpdateVersion = impalaFWUpdateVersion;
                _selectedGroup.MalibuFirmwareUpdateContentID = malibuFWContentId;
                _selectedGroup.MalibuFirmwareUpdateVersion = malibuFWUpdateVersion;
                _selectedGroup.PantherFirmwareUpdateContentID = pantherFWContentId;
                _selectedGroup.PantherFirmwareUpdateVersion = pantherFWUpdateVersion;
                _selectedGroup.CheetahFirmwareUpdateContentID = cheetahFWContentId;
                _selectedGroup.CheetahFirmwareUpdateVersion = cheetahFWUpdateVersion;
                _selectedGroup.TigerFirmwareUpdateContentID = tigerFWContentId;
                _selectedGroup.TigerFirmwareUpdateVersion = tigerFWUpdateVersion;
                _selectedGroup.BobcatFirmwareUpdateContentID = bobcatFWContentId;
                _selectedGroup.BobcatFirmwareUpdateVersion = bobcatFWUpdateVersion;
                _selectedGroup.LynxFirmwareUpdateContentID = lynxFWContentId;
                _selectedGroup.LynxFirmwareUpdateVersion = lynxFWUpdateVersion;
            }
            else
            {
                _selectedBrightWallGroup.XCX55Firmware = raptorFWUpdateVersion;
                _selectedBrightWallGroup.XCX55FirmwareId = raptorFWContentId;

                _selectedBrightWallGroup.XTX45_XDX35_HDX25_LS4X5_HS1X5Firmware = cobraFWUpdateVersion;
                _selectedBrightWallGroup.XTX45_XDX35_HDX25_LS4X5_HS1X5FirmwareId = cobraFWContentId;

                _selectedBrightWallGroup.HDX4_HSX4_LSX4Firmware = paganiFWUpdateVersion;
                _selectedBrightWallGroup.HDX4_HSX4_LSX4FirmwareId = paganiFWContentId;

                _selectedBrightWallGroup.HDX23Firmware = panteraFWUpdateVersion;
                _selectedBrightWallGroup.HDX23FirmwareId = panteraFWContentId;

                _selectedBrightWallGroup.XDX33Firmware = impalaFWUpdateVersion;
                _selectedBrightWallGroup.XDX33FirmwareId = impalaFWContentId;

                _selectedBrightWallGroup.XDX34_XTX44Firmware = malibuFWUpdateVersion;
                _selectedBrightWallGroup.XDX34_XTX44FirmwareId = malibuFWContentId;

                _selectedBrightWallGroup.HD920_970FirmwareId = pumaFWContentId;
                _selectedBrightWallGroup.HD920_970Firmware = pumaFWUpdateVersion;

                _selectedBrightWallGroup.HDX20FirmwareId = pantherFWContentId;
                _selectedBrightWallGroup.HDX20Firmware = pantherFWUpdateVersion;

                _selectedBrightWallGroup.XDX30FirmwareId = cheetahFWContentId;
                _selectedBrightWallGroup.XDX30Firmware = cheetahFWUpdateVersion;

                _selectedBrightWallGroup._4KX42FirmwareId = tigerFWContentId;
                _selectedBrightWallGroup._4KX42Firmware = tigerFWUpdateVersion;

                _selectedBrightWallGroup.HDX22FirmwareId = bobcatFWContentId;
                _selectedBrightWallGroup.HDX22Firmware = bobcatFWUpdateVersion;

                _selectedBrightWallGroup.XDX32FirmwareId = lynxFWContentId;
                _selectedBrightWallGroup.XDX32Firmware = lynxFWUpdateVersion;
            }
            
            // Refreshes the firmware controls from the values just stored, so the dialog shows the
            // published firmware as the existing firmware.
            UpdateExistingNetworkFWInfo();
        }

        /// <summary>
        /// Pushes the selected group's stored firmware version strings and content IDs into the
        /// twelve PublishFirmware controls of the main window, choosing the source by mode. With no
        /// group selected it returns and leaves the controls as they are.
        /// </summary>
        public void UpdateExistingNetworkFWInfo()
        {
            if (SchedulingPresentations)
            {
                if (_selectedGroup == null)
                {
                    return;
                }

                // Player groups keep one version and one content ID per family under family-named
                // properties, so these assignments map one to one.
                _mainWindow.CobraPublishFirmware.ExistingVersion = _selectedGroup.CobraFirmwareUpdateVersion;
                _mainWindow.RaptorPublishFirmware.ExistingVersion = _selectedGroup.RaptorFirmwareUpdateVersion;
                _mainWindow.PaganiPublishFirmware.ExistingVersion = _selectedGroup.PaganiFirmwareUpdateVersion;
                _mainWindow.PanteraPublishFirmware.ExistingVersion = _selectedGroup.PanteraFirmwareUpdateVersion;
                _mainWindow.ImpalaPublishFirmware.ExistingVersion = _selectedGroup.ImpalaFirmwareUpdateVersion;
                _mainWindow.MalibuPublishFirmware.ExistingVersion = _selectedGroup.MalibuFirmwareUpdateVersion;
                _mainWindow.PantherPublishFirmware.ExistingVersion = _selectedGroup.PantherFirmwareUpdateVersion;
                _mainWindow.CheetahPublishFirmware.ExistingVersion = _selectedGroup.CheetahFirmwareUpdateVersion;
                _mainWindow.TigerPublishFirmware.ExistingVersion = _selectedGroup.TigerFirmwareUpdateVersion;
                _mainWindow.BobcatPublishFirmware.ExistingVersion = _selectedGroup.BobcatFirmwareUpdateVersion;
                _mainWindow.LynxPublishFirmware.ExistingVersion = _selectedGroup.LynxFirmwareUpdateVersion;
                _mainWindow.PumaPublishFirmware.ExistingVersion = _selectedGroup.PumaFirmwareUpdateVersion;

                _mainWindow.CobraPublishFirmware.ExistingFWContentID = _selectedGroup.CobraFirmwareUpdateContentID;
                _mainWindow.RaptorPublishFirmware.ExistingFWContentID = _selectedGroup.RaptorFirmwareUpdateContentID;
                _mainWindow.PaganiPublishFirmware.ExistingFWContentID = _selectedGroup.PaganiFirmwareUpdateContentID;
                _mainWindow.PanteraPublishFirmware.ExistingFWContentID = _selectedGroup.PanteraFirmwareUpdateContentID;
                _mainWindow.ImpalaPublishFirmware.ExistingFWContentID = _selectedGroup.ImpalaFirmwareUpdateContentID;
                _mainWindow.MalibuPublishFirmware.ExistingFWContentID = _selectedGroup.MalibuFirmwareUpdateContentID;
                _mainWindow.PantherPublishFirmware.ExistingFWContentID = _selectedGroup.PantherFirmwareUpdateContentID;
                _mainWindow.CheetahPublishFirmware.ExistingFWContentID = _selectedGroup.CheetahFirmwareUpdateContentID;
                _mainWindow.TigerPublishFirmware.ExistingFWContentID = _selectedGroup.TigerFirmwareUpdateContentID;
                _mainWindow.BobcatPublishFirmware.ExistingFWContentID = _selectedGroup.BobcatFirmwareUpdateContentID;
                _mainWindow.LynxPublishFirmware.ExistingFWContentID = _selectedGroup.LynxFirmwareUpdateContentID;
                _mainWindow.PumaPublishFirmware.ExistingFWContentID = _selectedGroup.PumaFirmwareUpdateContentID;

            }
            else
            {
                if (_selectedBrightWallGroup == null)
                {
                    return;
                }

                // BrightWallGroup fields are named by model, so each control is matched to its
                // model-named field by the same mapping SaveSchedule uses.
                _mainWindow.RaptorPublishFirmware.ExistingVersion = _selectedBrightWallGroup.XCX55Firmware;
                _mainWindow.CobraPublishFirmware.ExistingVersion = _selectedBrightWallGroup.XTX45_XDX35_HDX25_LS4X5_HS1X5Firmware;
                _mainWindow.PaganiPublishFirmware.ExistingVersion = _selectedBrightWallGroup.HDX4_HSX4_LSX4Firmware;
                _mainWindow.PanteraPublishFirmware.ExistingVersion = _selectedBrightWallGroup.HDX23Firmware;
                _mainWindow.ImpalaPublishFirmware.ExistingVersion = _selectedBrightWallGroup.XDX33Firmware;
                _mainWindow.MalibuPublishFirmware.ExistingVersion = _selectedBrightWallGroup.XDX34_XTX44Firmware;
                _mainWindow.PantherPublishFirmware.ExistingVersion = _selectedBrightWallGroup.HDX20Firmware;
                _mainWindow.CheetahPublishFirmware.ExistingVersion = _selectedBrightWallGroup.XDX30Firmware;
                _mainWindow.TigerPublishFirmware.ExistingVersion = _selectedBrightWallGroup._4KX42Firmware;
                _mainWindow.BobcatPublishFirmware.ExistingVersion = _selectedBrightWallGroup.HDX22Firmware;
                _mainWindow.LynxPublishFirmware.ExistingVersion = _selectedBrightWallGroup.XDX32Firmware;
                _mainWindow.PumaPublishFirmware.ExistingVersion = _selectedBrightWallGroup.HD920_970Firmware;

                _mainWindow.RaptorPublishFirmware.ExistingFWContentID = _selectedBrightWallGroup.XCX55FirmwareId;
                _mainWindow.CobraPublishFirmware.ExistingFWContentID = _selectedBrightWallGroup.XTX45_XDX35_HDX25_LS4X5_HS1X5FirmwareId;
                _mainWindow.PaganiPublishFirmware.ExistingFWContentID = _selectedBrightWallGroup.HDX4_HSX4_LSX4FirmwareId;
                _mainWindow.PanteraPublishFirmware.ExistingFWContentID = _selectedBrightWallGroup.HDX23FirmwareId;
                _mainWindow.ImpalaPublishFirmware.ExistingFWContentID = _selectedBrightWallGroup.XDX33FirmwareId;
                _mainWindow.MalibuPublishFirmware.ExistingFWContentID = _selectedBrightWallGroup.XDX34_XTX44FirmwareId;
                _mainWindow.PantherPublishFirmware.ExistingFWContentID = _selectedBrightWallGroup.HDX20FirmwareId;
                _mainWindow.CheetahPublishFirmware.ExistingFWContentID = _selectedBrightWallGroup.XDX30FirmwareId;
                _mainWindow.TigerPublishFirmware.ExistingFWContentID = _selectedBrightWallGroup._4KX42FirmwareId;
                _mainWindow.BobcatPublishFirmware.ExistingFWContentID = _selectedBrightWallGroup.HDX22FirmwareId;
                _mainWindow.LynxPublishFirmware.ExistingFWContentID = _selectedBrightWallGroup.XDX32FirmwareId;
                _mainWindow.PumaPublishFirmware.ExistingFWContentID = _selectedBrightWallGroup.HD920_970FirmwareId;
            }
        }

        /// <summary>
        /// Runs the full reload when the user picks a BrightWallGroup. It marks the caches stale if
        /// the group changed, reloads the draggable presentations, settles the selection by name,
        /// then rebuilds, saves and redraws the calendar.
        /// </summary>
        public void cbBrightWallGroups_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // -1 means nothing is selected, and the handler then changes nothing.
            if (_mainWindow.cbBrightWallGroups.SelectedIndex < 0)
            {
                return;
            }

            // The previous selection is kept so the caches are marked stale only when the group
            // actually changes. Reselecting the same group reuses the cached lists.
            var selectedBrightWallGroup = _selectedBrightWallGroup;
            // The cast relies on the combo box being bound to _brightWallGroupList, whose items
            // are all BrightWallGroup.
            _selectedBrightWallGroup = (BrightWallGroup)_mainWindow.cbBrightWallGroups.Items[_mainWindow.cbBrightWallGroups.SelectedIndex];

            if (selectedBrightWallGroup != _selectedBrightWallGroup)
            {
                // The user has selected a new group
                BSNAPIInterface.BrightWallPresentationListCacheStale = true;
                BSNAPIInterface.BrightWallScheduledPresentationListCacheStale = true;
            }

            // Shows the name of the group's Configuration, which is also the key
            // UpdateBrightWallPresentationList uses for its fetch.
            _mainWindow.tbBrightWallConfigurationName.Text = _selectedBrightWallGroup.Configuration.Name;
            UpdateBrightWallPresentationList();

            SpecifyFirmwareUpdateDlg.FWUpdateNeverOpened = true;

            UpdateExistingNetworkFWInfo();

            if (_selectedBrightWallGroup == null && UserPreferences.BNMDefaultPublishBrightWallGroup != "")
            {
                ResyncBrightWallGroup(UserPreferences.BNMDefaultPublishBrightWallGroup);
            }
            else
            {
                // The selection is re-read from the backing list by index, which relies on
                // _brightWallGroupList and _bsBrightWallGroupList having the same order.
                _selectedBrightWallGroup = _bsBrightWallGroupList[_mainWindow.cbBrightWallGroups.SelectedIndex];
            }

            // update the current debugging settings for this network.
            _mainWindow.cbNWEnableSerialDebugging.IsChecked =
                _selectedBrightWallGroup.EnableSerialDebugging;
            _mainWindow.cbNWEnableSystemLogDebugging.IsChecked =
                _selectedBrightWallGroup.EnableSystemLogDebugging;

            // Points _selectedBrightWallGroup at the matching object in _brightWallGroupList. That
            // list holds the same objects as _bsBrightWallGroupList, so a match gives back the
            // object chosen just above. The returned index is not used here.
            ResyncBrightWallGroup(_selectedBrightWallGroup.Name);

            // Uses the cached schedule unless the stale flag was set above. Reselecting the same
            // group therefore reloads the cached entries, and any calendar edits not yet published
            // are replaced.
            RebuildScheduledBrightWallPresentations();
            _presentationScheduler.SaveScheduledPresentations();
            _presentationScheduler.RedisplayPresentationSchedules();

            // Refreshes the controls again after ResyncBrightWallGroup, which may have cleared the
            // selection. With a null selection the controls are left unchanged.
            UpdateExistingNetworkFWInfo();
        }

        /// <summary>
        /// Runs the reload when the user picks a different player group. Unlike the BrightWallGroup
        /// handler, it fetches the groups again from the server before rebuilding the calendar.
        /// </summary>
        public void cbGroupScheduleSelection_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_mainWindow.cbGroups.SelectedIndex < 0)
                return;

            // Reselecting the current group does nothing, so the calendar is not rebuilt and
            // unsaved edits survive.
            if (_selectedGroup == _bsGroupList[_mainWindow.cbGroups.SelectedIndex])
                return;
            
            SpecifyFirmwareUpdateDlg.FWUpdateNeverOpened = true;

            // Runs with the previous _selectedGroup. The call at the end of the handler refreshes
            // the controls again for the new group.
            UpdateExistingNetworkFWInfo();

            // When no group was chosen yet, the saved default name decides instead of the clicked
            // index, and ResyncGroup falls back to the first group if that name is gone.
            if (_selectedGroup == null && UserPreferences.BNMDefaultPublishGroup != "")
                ResyncGroup(UserPreferences.BNMDefaultPublishGroup);
            else
                _selectedGroup = _bsGroupList[_mainWindow.cbGroups.SelectedIndex];

            // update the current debugging settings for this network.
            _mainWindow.cbNWEnableSerialDebugging.IsChecked =
                _selectedGroup.EnableSerialDebugging;
            _mainWindow.cbNWEnableSystemLogDebugging.IsChecked =
                _selectedGroup.EnableSystemLogDebugging;
            
            // The groups are fetched again so the rebuilt calendar reflects the server's current
            // schedule. Resync then points _selectedGroup at the fresh object.
            RetrieveGroupData();
            ResyncGroup(_selectedGroup.Name);

            // Rebuilds from the freshly fetched and pruned ScheduledSyncLists of the group just
            // resynced.
            RebuildScheduledPresentations();
            _presentationScheduler.SaveScheduledPresentations();
            _presentationScheduler.RedisplayPresentationSchedules();

            UpdateExistingNetworkFWInfo();
        }

        /// <summary>
        /// This returns the index of the first group whose name matches and selects it. When
        /// nothing matches it returns 0, and a group is selected only when the name was null.
        /// Otherwise the selection stays null.
        /// </summary>
        private int ResyncBrightWallGroup(String selectedBrightWallGroupName)
        {
            int groupIndex = 0;
            // Cleared first, so a failed lookup leaves the selection null rather than pointing at
            // the previous group.
            _selectedBrightWallGroup = null;

            foreach (BrightWallGroup brightWallGroup in _brightWallGroupList)
            {
                // String == is ordinal and case-sensitive. With duplicate names, the first one in
                // list order wins.
                if (brightWallGroup.Name == selectedBrightWallGroupName)
                {
                    _selectedBrightWallGroup = brightWallGroup;
                    return groupIndex;
                }

                groupIndex++;
            }

            // With a null name, the first group is chosen. _brightWallGroupList[0] throws
            // ArgumentOutOfRangeException if the list is empty.
            if (selectedBrightWallGroupName == null)
                _selectedBrightWallGroup = _brightWallGroupList[0];

            return 0;
        }

        /// <summary>
        /// Unlike the BrightWall version, this always selects something. An unmatched name falls
        /// back to the first group at index 0.
        /// </summary>
        private int ResyncGroup(String selectedGroupName)
        {
            int groupIndex = 0;
            // Cleared first, but it never stays null, because the fallback below fills it.
            _selectedGroup = null;

            foreach (Group networkGroup in _bsGroupList)
            {
                // The same case-sensitive, first-match name comparison as in
                // ResyncBrightWallGroup.
                if (networkGroup.Name == selectedGroupName)
                {
                    _selectedGroup = networkGroup;
                    return groupIndex;
                }

                groupIndex++;
            }

            // A match has already returned, so this test is true whenever it is reached. An empty
            // array makes _bsGroupList[0] throw IndexOutOfRangeException.
            if (_selectedGroup == null)
                _selectedGroup = _bsGroupList[0];

            return 0;
        }

        /// <summary>
        /// The server is queried only when the group cache is stale. The bound collection is
        /// rebuilt on every call so the combo box gets a fresh list.
        /// </summary>
        private void RetrieveBrightWallGroupData()
        {
            if (BSNAPIInterface.BrightWallGroupListCacheStale)
            {
                // The flag is cleared only after a fetch that did not throw.
                _bsBrightWallGroupList = BSNAPIInterface.GetAllBrightWallGroups();
                BSNAPIInterface.BrightWallGroupListCacheStale = false;
            }

            // The collection holds the same group objects as _bsBrightWallGroupList, not copies.
            // Changes made to the selected group object are therefore visible through both.
            _brightWallGroupList = new ObservableCollection<BrightWallGroup>();

            foreach (var bsBrightWallGroup in _bsBrightWallGroupList)
            {
                _brightWallGroupList.Add(bsBrightWallGroup);
            }

            DateTime now = DateTime.Now;
            Trace.WriteLine(now.Second.ToString() + "." + now.Millisecond.ToString() + ": " + "RetrieveBrightWallGroupData(): after adding brightWallGroups to list");
        }

        private void RetrieveGroupData()
        {
            // A new collection is built on each call. DisplayNetworkALROVIKPresentationSchedules
            // rebinds cbGroups to it right after calling this method.
            _groupList = new ObservableCollection<Group>();

            // The groups are fetched fresh on every call, and each group's scheduled sync lists
            // are pruned in place before being copied.
            _bsGroupList = _networkMgr.BNMService.GetAllGroups(_networkMgr.BNMCredentials);

            // Each group is copied into a new Group for _groupList, while _bsGroupList keeps the
            // service objects. The selection code indexes _bsGroupList with the combo box index,
            // which works because both lists keep the same order.
            foreach (var bsGroup in _bsGroupList)
            {
                List<ScheduledSyncList> filteredScheduledSyncListList = new List<ScheduledSyncList>();

                foreach (var schedSyncList in bsGroup.ScheduledSyncLists)
                {
                    // AllDayEveryDay is tested first, so it wins over the recurrence fields. The
                    // cutoff is recomputed at each comparison as three months before now. For
                    // example, a one-time entry from two months ago is kept and one from four
                    // months ago is dropped.
                    if (schedSyncList.AllDayEveryDay)
                    {
                        // Current, can't speculate when the presentation Allday event will end, therefore it has to be filtered in
                        filteredScheduledSyncListList.Add(schedSyncList);
                    }
                    else if (schedSyncList.Recurrence)
                    {
                        // A recurring entry is kept if it never ends or if it ended within the
                        // last three months. Anything older is dropped from the calendar and will
                        // not be republished.
                        if (schedSyncList.RecurrenceGoesForever)
                        {
                            // The presentation goes forever, can't speculate when the presentation recurrence event will end, 
                            // therefore it has to be filtered in
                            filteredScheduledSyncListList.Add(schedSyncList);
                        }
                        else if (DateTime.Compare(schedSyncList.RecurrenceEndDate, DateTime.Now.AddMonths(-3)) >= 0)
                        {
                            // The presentation recurrence event end date falls within this publish cycle, therefore it has to be filtered in
                            filteredScheduledSyncListList.Add(schedSyncList);
                        }
                    }
                    else if (DateTime.Compare(schedSyncList.EventDate, (DateTime.Now.AddMonths(-3))) >= 0)
                    {
                        // The presentation doesn't recur and its event end date falls within this publish cycle, therefore it has to be filtered in
                        filteredScheduledSyncListList.Add(schedSyncList);
                    }
                }

                var filteredScheduledSyncListArray = filteredScheduledSyncListList.ToArray();

                // The filtered array is also written back onto the service object. _bsGroupList,
                // which the selection and rebuild code read, therefore holds the pruned schedule
                // as well.
                bsGroup.ScheduledSyncLists = filteredScheduledSyncListArray;

                // Only the properties listed here are copied, and the copy shares the same
                // filtered array as the service object.
                Group set_group = new Group
                {
                    Id = bsGroup.Id,
                    AccountID = bsGroup.AccountID,
                    Name = bsGroup.Name,
                    ReassignmentGroupID = bsGroup.ReassignmentGroupID,
                    ScheduledSyncLists = filteredScheduledSyncListArray,
                    CobraFirmwareUpdateContentID = bsGroup.CobraFirmwareUpdateContentID,
                    CobraFirmwareUpdateVersion = bsGroup.CobraFirmwareUpdateVersion,
                    RaptorFirmwareUpdateContentID = bsGroup.RaptorFirmwareUpdateContentID,
                    RaptorFirmwareUpdateVersion = bsGroup.RaptorFirmwareUpdateVersion,
                    PaganiFirmwareUpdateContentID = bsGroup.PaganiFirmwareUpdateContentID,
                    PaganiFirmwareUpdateVersion = bsGroup.PaganiFirmwareUpdateVersion,
                    PanteraFirmwareUpdateContentID = bsGroup.PanteraFirmwareUpdateContentID,
                    PanteraFirmwareUpdateVersion = bsGroup.PanteraFirmwareUpdateVersion,
                    ImpalaFirmwareUpdateContentID = bsGroup.ImpalaFirmwareUpdateContentID,
                    ImpalaFirmwareUpdateVersion = bsGroup.ImpalaFirmwareUpdateVersion,
                    MalibuFirmwareUpdateContentID = bsGroup.MalibuFirmwareUpdateContentID,
                    MalibuFirmwareUpdateVersion = bsGroup.MalibuFirmwareUpdateVersion,
                    PantherFirmwareUpdateContentID = bsGroup.PantherFirmwareUpdateContentID,
                    PantherFirmwareUpdateVersion = bsGroup.PantherFirmwareUpdateVersion,
                    CheetahFirmwareUpdateContentID = bsGroup.CheetahFirmwareUpdateContentID,
                    CheetahFirmwareUpdateVersion = bsGroup.CheetahFirmwareUpdateVersion,
                    TigerFirmwareUpdateContentID = bsGroup.TigerFirmwareUpdateContentID,
                    TigerFirmwareUpdateVersion = bsGroup.TigerFirmwareUpdateVersion,
                    BobcatFirmwareUpdateContentID = bsGroup.BobcatFirmwareUpdateContentID,
                    BobcatFirmwareUpdateVersion = bsGroup.BobcatFirmwareUpdateVersion,
                    LynxFirmwareUpdateContentID = bsGroup.LynxFirmwareUpdateContentID,
                    LynxFirmwareUpdateVersion = bsGroup.LynxFirmwareUpdateVersion,
                    PumaFirmwareUpdateContentID = bsGroup.PumaFirmwareUpdateContentID,
                    PumaFirmwareUpdateVersion = bsGroup.PumaFirmwareUpdateVersion
                };

                _groupList.Add(set_group);
            }
        }

        /// <summary>
        /// Turns the selected BrightWallGroup's server schedule back into calendar entries, using
        /// the inverse of the mapping in SaveSchedule. The schedule is fetched only when its stale
        /// flag is set. With no group selected, the calendar is left empty.
        /// </summary>
        private void RebuildScheduledBrightWallPresentations()
        {
            // Cleared even when no group is selected, so the calendar then shows nothing.
            _presentationScheduler.AllScheduledPresentations.Clear();

            if (_selectedBrightWallGroup != null)
            {
                if (BSNAPIInterface.BrightWallScheduledPresentationListCacheStale)
                {
                    // The flag is cleared only after a fetch that returned.
                    // cbBrightWallGroups_SelectionChanged sets it whenever the group object
                    // changes, and that is what ties this cache to the current group.
                    _pagedScheduledPresentationList = BSNAPIInterface.GetGroupSchedule(Convert.ToInt32(_selectedBrightWallGroup.Id));
                    BSNAPIInterface.BrightWallScheduledPresentationListCacheStale = false;
                }

                foreach (CalveTor.ScheduledPresentation schedSyncList in _pagedScheduledPresentationList.Items)
                {
                    bool allDayEveryDay = false;

                    // Dates the entry does not supply keep the current local time.
                    // recurrenceStartDate and recurrenceEndDate stay at that value when the server
                    // sends null.
                    DateTime eventDateTime = DateTime.Now;
                    int duration = 0;
                    bool recurrence = false;
                    int recurrencePatternDaysOfWeek = 0;
                    DateTime recurrenceStartDate = DateTime.Now;
                    DateTime recurrenceEndDate = DateTime.Now;
                    bool recurrenceGoesForever = false;
                    bool interruption = schedSyncList.InterruptScheduling;

                    string recurrencePattern = string.Empty;
                    string recurrencePatternDaily = string.Empty;

                    // An entry counts as all-day only when all four conditions hold. It is then
                    // shown as a daily, never-ending 1440-minute (24 × 60) entry on today's date.
                    if ((schedSyncList.StartTime == new TimeSpan(0, 0, 0)) && (schedSyncList.Duration == new TimeSpan(24, 0, 0)) && (schedSyncList.DaysOfWeek == DayOfWeek.EveryDay) && schedSyncList.IsRecurrent)
                    {
                        allDayEveryDay = true;
                        // Only today's date is kept, at midnight, with DateTimeKind Unspecified,
                        // so the all-day entry appears as starting today.
                        eventDateTime = new DateTime(eventDateTime.Year, eventDateTime.Month, eventDateTime.Day, 0, 0, 0);
                        duration = 1440;
                        recurrence = true;
                        recurrencePattern = "Daily";
                        recurrencePatternDaily = "EveryDay";
                        recurrenceGoesForever = true;     // BrightWall doesn't have End date, so user can only cease publishing to make the schedule stop
                    }
                    else
                    {
                        allDayEveryDay = false;
                        // The duration is stored in whole minutes. For example, 1:30:00 becomes
                        // 90.
                        duration = (Int32)schedSyncList.Duration.TotalMinutes;
                        recurrence = schedSyncList.IsRecurrent;
                        // For recurring entries the date comes from today, not from the entry.
                        // Only the time of day is taken from StartTime, further down.
                        if (recurrence)
                        {
                            // The three combined values map back to Daily patterns, the inverse of
                            // the Daily branch in SaveSchedule.
                            if (schedSyncList.DaysOfWeek == DayOfWeek.EveryDay)
                            {
                                recurrencePattern = "Daily";
                                recurrencePatternDaily = "EveryDay";
                            }
                            else if (schedSyncList.DaysOfWeek == DayOfWeek.EveryWeekday)
                            {
                                recurrencePattern = "Daily";
                                recurrencePatternDaily = "EveryWeekday";
                            }
                            else if (schedSyncList.DaysOfWeek == DayOfWeek.EveryWeekend)
                            {
                                recurrencePattern = "Daily";
                                recurrencePatternDaily = "EveryWeekend";
                            }
                            else
                            {
                                // This weekly mask is the inverse of the one built in
                                // SaveSchedule, with Sunday as 1 through Saturday as 64.
                                recurrencePattern = "Weekly";
                                // For example, Tuesday and Thursday flags give 4 + 16 = 20.
                                recurrencePatternDaysOfWeek = 0;
                                if ((schedSyncList.DaysOfWeek & DayOfWeek.Sunday) != 0)
                                {
                                    recurrencePatternDaysOfWeek |= 1;
                                }
                                if ((schedSyncList.DaysOfWeek & DayOfWeek.Monday) != 0)
                                {
                                    recurrencePatternDaysOfWeek |= 2;
                                }
                                if ((schedSyncList.DaysOfWeek & DayOfWeek.Tuesday) != 0)
                                {
                                    recurrencePatternDaysOfWeek |= 4;
                                }
                                if ((schedSyncList.DaysOfWeek & DayOfWeek.Wednesday) != 0)
                                {
                                    recurrencePatternDaysOfWeek |= 8;
                                }
                                if ((schedSyncList.DaysOfWeek & DayOfWeek.Thursday) != 0)
                                {
                                    recurrencePatternDaysOfWeek |= 16;
                                }
                                if ((schedSyncList.DaysOfWeek & DayOfWeek.Friday) != 0)
                                {
                                    recurrencePatternDaysOfWeek |= 32;
                                }
                                if ((schedSyncList.DaysOfWeek & DayOfWeek.Saturday) != 0)
                                {
                                    recurrencePatternDaysOfWeek |= 64;
                                }
                            }

                            // This is a hack because for some reason, the server doesn't pass us the time of day that the presentation is supposed to start.
                            eventDateTime = new DateTime(eventDateTime.Year, eventDateTime.Month, eventDateTime.Day, schedSyncList.StartTime.Hours, schedSyncList.StartTime.Minutes, 0, DateTimeKind.Utc);

                        }
                        else
                        {
                            // A one-time entry must have an event date, because .Value throws when
                            // it is null.
                            DateTime localEventDate = schedSyncList.EventDate.Value;
                            // Only Hours and Minutes of StartTime are used, so seconds are
                            // dropped. For example, a StartTime of 14:30:00 gives 14:30 on the
                            // entry's date, marked UTC.
                            eventDateTime = new DateTime(localEventDate.Year, localEventDate.Month, localEventDate.Day, schedSyncList.StartTime.Hours, schedSyncList.StartTime.Minutes, 0, DateTimeKind.Utc);
                        }

                        // Read for one-time entries too. When the server sends null, the current
                        // time is kept.
                        if (schedSyncList.RecurrenceStartDate != null)
                            recurrenceStartDate = schedSyncList.RecurrenceStartDate.Value;

                        // A missing end date is read as a never-ending recurrence, which mirrors
                        // how SaveSchedule sends one.
                        if (schedSyncList.RecurrenceEndDate != null)
                            recurrenceEndDate = schedSyncList.RecurrenceEndDate.Value;
                        else
                            recurrenceGoesForever = true;
                    }

                    // The arguments are positional: presentation, start, minutes, all-day flag,
                    // recurrence fields, then interruption. RebuildScheduledPresentations uses the
                    // same order.
                    ScheduledPresentation scheduledPres = new ScheduledPresentation(
                        new PresentationToSchedule { Name = schedSyncList.PresentationName, FileName = "", FilePath = "", Id =  schedSyncList.PresentationId }, eventDateTime,
                        duration, allDayEveryDay, recurrence, recurrencePattern, recurrencePatternDaily,
                        recurrencePatternDaysOfWeek, recurrenceStartDate, recurrenceGoesForever, recurrenceEndDate,
                        interruption);
                    _presentationScheduler.AllScheduledPresentations.Add(scheduledPres);
                }
            }
        }

        /// <summary>
        /// Requires _selectedGroup to be non-null. Unlike the BrightWallGroup version it reads no
        /// cache, and it takes every field from the already-pruned ScheduledSyncLists as stored.
        /// </summary>
        private void RebuildScheduledPresentations()
        {
            _presentationScheduler.AllScheduledPresentations.Clear();

            foreach (ScheduledSyncList schedSyncList in _selectedGroup.ScheduledSyncLists)
            {
                // The date is rebuilt at local midnight and the stored minutes are added. For
                // example, a StartTime of 870 gives 14:30 on that day.
                DateTime eventDateTime = new DateTime(schedSyncList.EventDate.Year, schedSyncList.EventDate.Month, schedSyncList.EventDate.Day, 0, 0, 0, DateTimeKind.Local);
                eventDateTime = eventDateTime.AddMinutes(schedSyncList.StartTime);

                // Duration, the pattern strings and the weekday mask pass through unchanged,
                // mirroring the player-group branch of SaveSchedule.
                ScheduledPresentation scheduledPres = new ScheduledPresentation(
                    new PresentationToSchedule { Name = schedSyncList.Name, FileName = "", FilePath = "", Id = schedSyncList.SyncListID }, eventDateTime,
                    schedSyncList.Duration, schedSyncList.AllDayEveryDay, schedSyncList.Recurrence, schedSyncList.RecurrencePattern, schedSyncList.RecurrencePatternDaily,
                    schedSyncList.RecurrencePatternDaysOfWeek, schedSyncList.RecurrenceStartDate, schedSyncList.RecurrenceGoesForever, schedSyncList.RecurrenceEndDate,
                    schedSyncList.InterruptScheduling);
                _presentationScheduler.AllScheduledPresentations.Add(scheduledPres);
            }
       }

        /// <summary>
        /// This handler and the five after it forward unchanged to the PresentationScheduler, which
        /// owns navigation and layout. This class keeps no state of its own for them.
        /// </summary>
        public void gridSchedulePresentationsDisplay_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            _presentationScheduler.gridSchedulePresentationsDisplay_SizeChanged(sender, e);
        }

        public void btnNavigatePresentationsScheduleForward_Click(object sender, RoutedEventArgs e)
        {
            _presentationScheduler.btnNavigatePresentationsScheduleForward_Click(sender, e);
        }

        public void btnNavigatePresentationsScheduleBackward_Click(object sender, RoutedEventArgs e)
        {
            _presentationScheduler.btnNavigatePresentationsScheduleBackward_Click(sender, e);
        }

        public void btnNavigatePresentationsScheduleToday_Click(object sender, RoutedEventArgs e)
        {
            _presentationScheduler.btnNavigatePresentationsScheduleToday_Click(sender, e);
        }

        public void btnPresentationsScheduleCalendar_Click(object sender, RoutedEventArgs e)
        {
            _presentationScheduler.btnPresentationsScheduleCalendar_Click(sender, e);
        }

        public void calendarPresentationsSchedule_SelectedDatesChanged(object sender, SelectionChangedEventArgs e)
        {
            _presentationScheduler.calendarPresentationsSchedule_SelectedDatesChanged(sender, e);
        }

        public void pnlSchedulePresentations_IsVisibleChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
        }

        /// <summary>
        /// True when any of the checked firmware IDs on the selected BrightWallGroup holds a value
        /// other than -1. With no selection it returns false.
        /// </summary>
        public bool IsBrightWallFWScheduled()
        {
            if (CurrentBrightWallGroup == null)
            {
                return false;
            }

            BrightWallGroup bwGroup = CurrentBrightWallGroup;

            // Only these six firmware IDs are checked. -1 means no firmware content is assigned.
            if ((bwGroup._4KX42FirmwareId != -1) || (bwGroup.HD920_970FirmwareId != -1) || (bwGroup.HDX20FirmwareId != -1) || (bwGroup.HDX22FirmwareId != -1) || (bwGroup.XDX30FirmwareId != -1) || (bwGroup.XDX32FirmwareId != -1))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// -1 means no firmware update content is assigned for that family. CurrentGroup must not
        /// be null here.
        /// </summary>
        public bool IsFWScheduled()
        {
            // The || chain stops at the first family whose ID is not -1. It returns false only
            // when all twelve are -1.
            if ((CurrentGroup.CobraFirmwareUpdateContentID != -1) || (CurrentGroup.RaptorFirmwareUpdateContentID != -1) || (CurrentGroup.PaganiFirmwareUpdateContentID != -1) || 
                (CurrentGroup.PanteraFirmwareUpdateContentID != -1) || (CurrentGroup.ImpalaFirmwareUpdateContentID != -1) || (CurrentGroup.MalibuFirmwareUpdateContentID != -1) ||
                 (CurrentGroup.PantherFirmwareUpdateContentID != -1) || (CurrentGroup.CheetahFirmwareUpdateContentID != -1) || (CurrentGroup.TigerFirmwareUpdateContentID != -1) ||
                 (CurrentGroup.BobcatFirmwareUpdateContentID != -1) || (CurrentGroup.LynxFirmwareUpdateContentID != -1) ||
                 (CurrentGroup.PumaFirmwareUpdateContentID != -1))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Only the given control's source is changed. Its existing version and content ID are left
        /// as they are.
        /// </summary>
        public void ClearFirmwareUpdateSources(PublishFirmware publishFW)
        {
            // "none" is the value that marks a family as having no firmware update source.
            publishFW.FirmwareUpdateSource = "none";
        }

        /// <summary>
        /// Forwards to the scheduler. The change shows up on its next draw.
        /// </summary>
        public void SetZoomFactor(double zoomFactor)
        {
            _presentationScheduler.SetZoomFactor(zoomFactor);
        }

        /// <summary>
        /// Redraws the current entries without reloading anything. It passes false where the reload
        /// paths pass true.
        /// </summary>
        public void RedrawSchedule()
        {
            _presentationScheduler.DisplayPresentationSchedules(false);
        }

        /// <summary>
        /// Forwards the scroll offset to the scheduler, which keeps it.
        /// </summary>
        public void CaptureVerticalOffset(double verticalOffset)
        {
            _presentationScheduler.CaptureVerticalOffset(verticalOffset);
        }

        private Window1 _mainWindow;
        private NetworkMgr _networkMgr;
        /// <summary>
        /// One instance for the object's lifetime, shared by both list boxes and the scheduler. It
        /// is cleared and refilled but never replaced, so the bindings stay valid.
        /// </summary>
        ObservableCollection<PresentationToSchedule> _presentationsToScheduleList = new ObservableCollection<PresentationToSchedule>();
        /// <summary>
        /// Cached server schedule of the selected BrightWallGroup. It is replaced only when
        /// BrightWallScheduledPresentationListCacheStale is set.
        /// </summary>
        private PagedScheduledPresentationList _pagedScheduledPresentationList = new PagedScheduledPresentationList();
        /// <summary>
        /// Cached presentations for the selected group's configuration. It is replaced only when
        /// BrightWallPresentationListCacheStale is set.
        /// </summary>
        private PagedBrightWallPresentationList _pagedBrightWallPresentationList = new PagedBrightWallPresentationList();

        /// <summary>
        /// Shared by both modes. The SchedulingPresentations setter clears its entries on each mode
        /// switch.
        /// </summary>
        PresentationScheduler                          _presentationScheduler;
        private PresentationsSchedulerUIElements uiElements;
        /// <summary>
        /// Service objects from GetAllGroups, each with its schedule pruned in place. The selection
        /// code indexes this array with the combo box index.
        /// </summary>
        private Group[] _bsGroupList;
        /// <summary>
        /// Bound to cbGroups, holding copies of _bsGroupList in the same order.
        /// </summary>
        private ObservableCollection<Group> _groupList;
        private Group _selectedGroup;
        /// <summary>
        /// Bound to cbBrightWallGroups, holding the same objects as _bsBrightWallGroupList.
        /// </summary>
        private ObservableCollection<BrightWallGroup> _brightWallGroupList;
        /// <summary>
        /// Replaced only when BrightWallGroupListCacheStale is set.
        /// </summary>
        private List<BrightWallGroup> _bsBrightWallGroupList;
        private BrightWallGroup _selectedBrightWallGroup;
        /// <summary>
        /// Starts in player-group mode.
        /// </summary>
        private bool                                    _schedulingPresentations = true;
    }
}
