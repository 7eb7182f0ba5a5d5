using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows;
using System.Windows.Input;

namespace BrightAuthor
{
    /// <summary>
    /// Window1's publishing commands: the publish tab (local storage, simple
    /// file networking, players on the local network) and the export of presentations and BrightWalls.
    /// </summary>
    public partial class Window1
    {
        /// <summary>
        /// The file of the presentation being edited, under the name the publishers read it by.
        /// </summary>
        public string _signFileName
        {
            get { return _presentationFilePath; }
        }

        private PresentationScheduler _presentationScheduler;

        /// <summary>
        /// The schedule of the publish tab, drawn in its schedule area; made on first use.
        /// </summary>
        public PresentationScheduler PresentationScheduler
        {
            get
            {
                if (_presentationScheduler == null)
                {
                    PresentationsSchedulerUIElements uiElements = new PresentationsSchedulerUIElements
                    {
                        svScheduler = presentationsScheduleScrollViewer,
                        spPresentationsToSchedule = scheduleToALROVIKPanel,
                        navigatorScheduler = schedulePresentationsNavigator,
                        spDaysInSchedule = dayPresentationsScheduleStackPanel,
                        txtBlockCurrentDateInSchedule = txtBlockSchedulePresentationsCurrentDate,
                        spScheduleDateLabels = presentationsScheduleDateLabels,
                        pnlSchedulePresentations = pnlSchedulePresentations,
                        popupScheduleCalendar = popupPresentationsScheduleCalendar,
                        calendarSchedule = calendarPresentationsSchedule,
                        dayScheduleHeaderStackPanel = dayScheduleHeaderStackPanel,
                        timeOfDayCanvas = presentationsTimeOfDayCanvas
                    };
                    _presentationScheduler = new PresentationScheduler(this, uiElements, ScheduleHoursLabels(), false);
                }
                return _presentationScheduler;
            }
        }

        private static List<string> ScheduleHoursLabels()
        {
            List<string> hoursLabels = new List<string>();
            for (int hour = 0; hour < 24; hour++)
            {
                hoursLabels.Add(System.DateTime.Today.AddHours(hour).ToShortTimeString());
            }
            return hoursLabels;
        }

        private NetworkPresentationScheduler _networkPresentationScheduler;

        /// <summary>
        /// The schedule of a network player group or BrightWall group, drawn in the same schedule
        /// area; made on first use. Its BrightWall groups are chosen in the BrightWall tab.
        /// </summary>
        public NetworkPresentationScheduler NetworkPresentationScheduler
        {
            get
            {
                if (_networkPresentationScheduler == null)
                {
                    _networkPresentationScheduler = new NetworkPresentationScheduler(null, null, ScheduleHoursLabels());
                    cbBrightWallGroups.DisplayMemberPath = "Name";
                    cbBrightWallGroups.SelectionChanged += cbBrightWallGroups_SelectionChanged;
                }
                return _networkPresentationScheduler;
            }
        }

        /// <summary>
        /// True while the schedule area shows a network group's schedule rather than the local one.
        /// </summary>
        private bool NetworkScheduleShown
        {
            get { return rbLocalSchedule.IsChecked != true; }
        }

        /// <summary>
        /// Shows the local schedule, or, once signed in to the network, the schedule of the player
        /// group or BrightWall group chosen; changing between the two kinds of group changes the
        /// network scheduler's mode, which shows the other kind's schedule.
        /// </summary>
        private void rbSchedule_Click(object sender, RoutedEventArgs e)
        {
            if (!NetworkScheduleShown)
            {
                DisplayPresentationSchedule();
            }
            else if (!SignInToBNM())
            {
                rbLocalSchedule.IsChecked = true;
            }
            else if (NetworkPresentationScheduler.SchedulingPresentations != (rbGroupSchedule.IsChecked == true))
            {
                AskToSaveNetworkSchedule();
                NetworkPresentationScheduler.SchedulingPresentations = rbGroupSchedule.IsChecked == true;
            }
            else
            {
                NetworkPresentationScheduler.DisplayNetworkPresentationSchedules();
            }
        }

        /// <summary>
        /// The BrightWall groups' schedule offers BrightWall presentations, the others presentations.
        /// </summary>
        private void rbBrightWallGroupSchedule_CheckedChanged(object sender, RoutedEventArgs e)
        {
            bool brightWalls = rbBrightWallGroupSchedule.IsChecked == true;
            lbScheduleBrightWallPresentationDetails.Visibility = brightWalls ? Visibility.Visible : Visibility.Collapsed;
            lbSchedulePresentationDetails.Visibility = brightWalls ? Visibility.Collapsed : Visibility.Visible;
        }

        private void cbGroupScheduleSelection_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (rbGroupSchedule.IsChecked != true) return;
            if (e.RemovedItems.Count > 0) AskToSaveNetworkSchedule();
            NetworkPresentationScheduler.cbGroupScheduleSelection_SelectionChanged(sender, e);
        }

        private void cbBrightWallGroups_SelectionChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (rbBrightWallGroupSchedule.IsChecked != true) return;
            if (e.RemovedItems.Count > 0) AskToSaveNetworkSchedule();
            NetworkPresentationScheduler.cbBrightWallGroups_SelectionChanged(sender, e);
        }

        /// <summary>
        /// Before another group's schedule replaces the shown one: a changed schedule is published
        /// if the user wants (SaveScheduleDlg, unless told not to ask again).
        /// </summary>
        private void AskToSaveNetworkSchedule()
        {
            if (_networkPresentationScheduler == null || UserPreferences.SaveScheduleDontAskAgain || !_networkPresentationScheduler.ScheduleModified) return;
            SaveScheduleDlg dlg = new SaveScheduleDlg { Owner = this };
            bool save = dlg.ShowDialog() == true;
            UserPreferences.SaveScheduleDontAskAgain = dlg.DontAskAgain;
            if (save) btnSaveSchedule_Click(this, null);
        }

        /// <summary>
        /// Publishes the shown network group's schedule, with the chosen firmware updates; a family
        /// given none keeps the group's own update.
        /// </summary>
        private void btnSaveSchedule_Click(object sender, RoutedEventArgs e)
        {
            if (!NetworkScheduleShown) return;
            List<PublishFirmware> kept = new List<PublishFirmware> { RaptorPublishFirmware, CobraPublishFirmware, PumaPublishFirmware, PaganiPublishFirmware,
                PanteraPublishFirmware, ImpalaPublishFirmware, MalibuPublishFirmware, PantherPublishFirmware, CheetahPublishFirmware, TigerPublishFirmware,
                BobcatPublishFirmware, LynxPublishFirmware }.FindAll(firmware => firmware.FirmwareUpdateSource == "none");
            kept.ForEach(firmware => firmware.FirmwareUpdateSource = "existing");
            try
            {
                NetworkPresentationScheduler.btnSaveSchedule_Click(sender, e);
            }
            finally
            {
                kept.ForEach(firmware => firmware.FirmwareUpdateSource = "none");
            }
        }

        /// <summary>
        /// The tab's firmware choice, which every publish of the tab sends: the dialog shows the
        /// choice kept and, in a network schedule, the shown group's own firmware; OK keeps the
        /// update type and the twelve families' updates.
        /// </summary>
        private void btnSpecifyFirmwareUpdate_Click(object sender, RoutedEventArgs e)
        {
            ALROVIKServices.Group group = rbGroupSchedule.IsChecked == true ? NetworkPresentationScheduler.CurrentGroup : null;
            CalveTor.BrightWallGroup brightWallGroup = rbBrightWallGroupSchedule.IsChecked == true ? NetworkPresentationScheduler.CurrentBrightWallGroup : null;
            SpecifyFirmwareUpdateDlg dlg = new SpecifyFirmwareUpdateDlg(true, group != null || brightWallGroup != null, false, PublishFirmwareType,
                RaptorPublishFirmware, CobraPublishFirmware, PumaPublishFirmware, PaganiPublishFirmware, PanteraPublishFirmware, ImpalaPublishFirmware,
                MalibuPublishFirmware, PantherPublishFirmware, CheetahPublishFirmware, TigerPublishFirmware, BobcatPublishFirmware, LynxPublishFirmware,
                group, brightWallGroup) { Owner = this };
            if (dlg.ShowDialog() != true)
            {
                return;
            }
            PublishFirmwareType = dlg.FirmwareUpdateType;
            RaptorPublishFirmware = dlg.RaptorPublishFirmware;
            CobraPublishFirmware = dlg.CobraPublishFirmware;
            PumaPublishFirmware = dlg.PumaPublishFirmware;
            PaganiPublishFirmware = dlg.PaganiPublishFirmware;
            PanteraPublishFirmware = dlg.PanteraPublishFirmware;
            ImpalaPublishFirmware = dlg.ImpalaPublishFirmware;
            MalibuPublishFirmware = dlg.MalibuPublishFirmware;
            PantherPublishFirmware = dlg.PantherPublishFirmware;
            CheetahPublishFirmware = dlg.CheetahPublishFirmware;
            TigerPublishFirmware = dlg.TigerPublishFirmware;
            BobcatPublishFirmware = dlg.BobcatPublishFirmware;
            LynxPublishFirmware = dlg.LynxPublishFirmware;
        }

        // A presentation is dragged from either list onto a day of the shown schedule.
        private void lbSchedulePresentationDetails_MouseMove(object sender, MouseEventArgs e)
        {
            NetworkPresentationScheduler.lbSchedulePresentationDetails_MouseMove(sender, e);
        }

        private void lbScheduleBrightWallPresentationDetails_MouseMove(object sender, MouseEventArgs e)
        {
            NetworkPresentationScheduler.lbScheduleBrightWallPresentationDetails_MouseMove(sender, e);
        }

        // The schedule area's navigation acts on the schedule shown.
        private void btnNavigatePresentationsScheduleForward_Click(object sender, RoutedEventArgs e)
        {
            if (NetworkScheduleShown) NetworkPresentationScheduler.btnNavigatePresentationsScheduleForward_Click(sender, e);
            else PresentationScheduler.btnNavigatePresentationsScheduleForward_Click(sender, e);
        }

        private void btnNavigatePresentationsScheduleBackward_Click(object sender, RoutedEventArgs e)
        {
            if (NetworkScheduleShown) NetworkPresentationScheduler.btnNavigatePresentationsScheduleBackward_Click(sender, e);
            else PresentationScheduler.btnNavigatePresentationsScheduleBackward_Click(sender, e);
        }

        private void btnNavigatePresentationsScheduleToday_Click(object sender, RoutedEventArgs e)
        {
            if (NetworkScheduleShown) NetworkPresentationScheduler.btnNavigatePresentationsScheduleToday_Click(sender, e);
            else PresentationScheduler.btnNavigatePresentationsScheduleToday_Click(sender, e);
        }

        private void btnPresentationsScheduleCalendar_Click(object sender, RoutedEventArgs e)
        {
            if (NetworkScheduleShown) NetworkPresentationScheduler.btnPresentationsScheduleCalendar_Click(sender, e);
            else PresentationScheduler.btnPresentationsScheduleCalendar_Click(sender, e);
        }

        private void calendarPresentationsSchedule_SelectedDatesChanged(object sender, System.Windows.Controls.SelectionChangedEventArgs e)
        {
            if (NetworkScheduleShown) NetworkPresentationScheduler.calendarPresentationsSchedule_SelectedDatesChanged(sender, e);
            else PresentationScheduler.calendarPresentationsSchedule_SelectedDatesChanged(sender, e);
        }

        // A redrawn schedule keeps the time of day scrolled to.
        private void presentationsScheduleScrollViewer_ScrollChanged(object sender, System.Windows.Controls.ScrollChangedEventArgs e)
        {
            if (NetworkScheduleShown) NetworkPresentationScheduler.CaptureVerticalOffset(e.VerticalOffset);
            else PresentationScheduler.CaptureVerticalOffset(e.VerticalOffset);
        }

        private void gridSchedulePresentationsDisplay_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            if (NetworkScheduleShown) NetworkPresentationScheduler.gridSchedulePresentationsDisplay_SizeChanged(sender, e);
            else PresentationScheduler.gridSchedulePresentationsDisplay_SizeChanged(sender, e);
        }

        /// <summary>
        /// Offers the open presentation for scheduling and shows the local schedule.
        /// </summary>
        public void DisplayPresentationSchedule()
        {
            PresentationScheduler scheduler = PresentationScheduler;
            rbLocalSchedule.IsChecked = true;
            lbSchedulePresentationDetails.ItemsSource = scheduler.PresentationsToSchedule;
            if (!string.IsNullOrEmpty(_signFileName) && !scheduler.PresentationsToSchedule.Any(p => p.FilePath == _signFileName))
            {
                scheduler.PresentationsToSchedule.Add(new PresentationToSchedule
                {
                    Name = Path.GetFileNameWithoutExtension(_signFileName),
                    FileName = Path.GetFileName(_signFileName),
                    FilePath = _signFileName
                });
            }
            scheduler.DisplayPresentationSchedules(true);
        }

        /// <summary>
        /// Publishes the schedule, with the chosen firmware and content update password, to the
        /// local storage folder; with no schedule the open presentation plays all day every day.
        /// </summary>
        public void btnPublishToLocalStorage_Click(object sender, RoutedEventArgs e)
        {
            string publishFolder = txtBoxLocalStorageTarget.Text.Trim();
            if (publishFolder.Length == 0 || !Directory.Exists(publishFolder))
            {
                LocalPublisher.GetInstance().btnBrowseForLocalStorageTarget_Click(sender, e);
                publishFolder = txtBoxLocalStorageTarget.Text.Trim();
                if (publishFolder.Length == 0)
                {
                    return;
                }
            }

            List<ScheduledPresentation> scheduledPresentations = ScheduledPresentationsToPublish();
            if (scheduledPresentations == null || !AskPublishPassword())
            {
                return;
            }

            Publish("localStorage", scheduledPresentations, publishFolder, null);
        }

        /// <summary>
        /// Publishes the presentations scheduled, with the chosen firmware, to a local storage
        /// ("localStorage") or simple file networking ("simpleFile") folder, or else to the
        /// players given, through their local web servers.
        /// </summary>
        private void Publish(string publishType, List<ScheduledPresentation> scheduledPresentations, string publishFolder, List<LocalFenmeTec> players)
        {
            if (publishType == "localStorage")
            {
                LocalPublisher.GetInstance().PublishToLocalStorage(PresentationScheduler, scheduledPresentations, publishFolder, true, false, false, false, false,
                    _publishPasswordType, _publishPassword, PublishObfuscatedPassphrase, PublishFirmwareType,
                    RaptorPublishFirmware, CobraPublishFirmware, PumaPublishFirmware, PaganiPublishFirmware, PanteraPublishFirmware,
                    ImpalaPublishFirmware, MalibuPublishFirmware, PantherPublishFirmware, CheetahPublishFirmware, TigerPublishFirmware,
                    BobcatPublishFirmware, LynxPublishFirmware, true);
            }
            else if (publishType == "simpleFile")
            {
                SFNPublisher.GetInstance().PublishToSimpleFileNetworking(PresentationScheduler, scheduledPresentations, publishFolder, PublishFirmwareType,
                    RaptorPublishFirmware, CobraPublishFirmware, PumaPublishFirmware, PaganiPublishFirmware, PanteraPublishFirmware,
                    ImpalaPublishFirmware, MalibuPublishFirmware, PantherPublishFirmware, CheetahPublishFirmware, TigerPublishFirmware,
                    BobcatPublishFirmware, LynxPublishFirmware, true);
            }
            else
            {
                LWSPublisher.GetInstance().PublishToLocalWebServer(PresentationScheduler, scheduledPresentations, players, PublishObfuscatedPassphrase, PublishFirmwareType,
                    RaptorPublishFirmware, CobraPublishFirmware, PumaPublishFirmware, PaganiPublishFirmware, PanteraPublishFirmware,
                    ImpalaPublishFirmware, MalibuPublishFirmware, PantherPublishFirmware, CheetahPublishFirmware, TigerPublishFirmware,
                    BobcatPublishFirmware, LynxPublishFirmware, true);
            }
        }

        private PublishPasswordType _publishPasswordType = PublishPasswordType.KeepPassword;
        private string _publishPassword = string.Empty;

        /// <summary>
        /// Asks what the publish does with the players' content update password, starting from the
        /// last answer, which is kept; false when the user cancels.
        /// </summary>
        private bool AskPublishPassword()
        {
            PublishPasswordDlg dlg = new PublishPasswordDlg(false) { Owner = this, PresentationPublishPassword = _publishPasswordType, PresentationPassword = _publishPassword };
            if (dlg.ShowDialog() != true)
            {
                return false;
            }
            _publishPasswordType = dlg.PresentationPublishPassword;
            _publishPassword = dlg.PresentationPassword;
            // the preferences ask to be told when the players' password is cleared
            if (_publishPasswordType == PublishPasswordType.ClearPassword && UserPreferences.DisplayContentUpdatePasswordClearedWarning)
            {
                ContentUpdatePasswordClearedDlg clearedDlg = new ContentUpdatePasswordClearedDlg { Owner = this };
                clearedDlg.ShowDialog();
                UserPreferences.DisplayContentUpdatePasswordClearedWarning = clearedDlg.AlwaysShowMessage;
            }
            return true;
        }

        /// <summary>
        /// The password set, obfuscated as the players read it; empty unless one is set.
        /// </summary>
        private string PublishObfuscatedPassphrase
        {
            get { return _publishPasswordType == PublishPasswordType.SetPassword ? UnitSetupDlg.EncryptPassphrase(_publishPassword) : string.Empty; }
        }

        /// <summary>
        /// Publishes the schedule to the players selected in Window1's players list, through their
        /// local web servers.
        /// </summary>
        public void btnPublishToLocalWebServer_Click(object sender, RoutedEventArgs e)
        {
            List<LocalFenmeTec> players = (lvLocalUnits == null) ? new List<LocalFenmeTec>() : lvLocalUnits.SelectedItems.Cast<LocalFenmeTec>().ToList();
            if (players.Count == 0)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("CannotPublishNoDevices"), BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            List<ScheduledPresentation> scheduledPresentations = ScheduledPresentationsToPublish();
            if (scheduledPresentations == null)
            {
                return;
            }

            Publish("lws", scheduledPresentations, null, players);
        }

        /// <summary>
        /// The schedule's presentations; with no schedule the open presentation all day every day;
        /// null (after telling the user) when there is nothing to publish.
        /// </summary>
        private List<ScheduledPresentation> ScheduledPresentationsToPublish()
        {
            // the open presentation as edited: a new or changed one is saved first
            if (!string.IsNullOrEmpty(_signFileName) && (!File.Exists(_signFileName) || IsModified) && !SavePresentation(false))
            {
                return null;
            }
            PresentationScheduler scheduler = PresentationScheduler;
            List<ScheduledPresentation> scheduledPresentations = scheduler.AllScheduledPresentations;
            if (scheduledPresentations.Count == 0)
            {
                if (string.IsNullOrEmpty(_signFileName))
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("NoPresentationsToSchedule"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    return null;
                }
                DisplayPresentationSchedule();
                scheduledPresentations = new List<ScheduledPresentation>
                {
                    new ScheduledPresentation(scheduler.PresentationsToSchedule.First(p => p.FilePath == _signFileName), System.DateTime.Today, 0, 24 * 60) { AllDayEveryDay = true }
                };
            }
            return scheduledPresentations;
        }

        /// <summary>
        /// Publishes the schedule as a simple file networking setup to the chosen folder.
        /// </summary>
        public void btnPublishToSimpleFileNetworking_Click(object sender, RoutedEventArgs e)
        {
            string publishFolder = txtBoxSimpleNetworkingTarget.Text.Trim();
            if (publishFolder.Length == 0 || !Directory.Exists(publishFolder))
            {
                SFNPublisher.GetInstance().btnBrowseForSimpleNetworkingTarget_Click(sender, e);
                publishFolder = txtBoxSimpleNetworkingTarget.Text.Trim();
                if (publishFolder.Length == 0)
                {
                    return;
                }
            }

            List<ScheduledPresentation> scheduledPresentations = ScheduledPresentationsToPublish();
            if (scheduledPresentations == null)
            {
                return;
            }

            Publish("simpleFile", scheduledPresentations, publishFolder, null);
        }

        public void btnBrowseForSimpleNetworkingTarget_Click(object sender, RoutedEventArgs e)
        {
            SFNPublisher.GetInstance().btnBrowseForSimpleNetworkingTarget_Click(sender, e);
        }

        private void tabItemPublish_Selected(object sender, RoutedEventArgs e)
        {
            // Selected also bubbles up from the tab's own list boxes; a network schedule stays shown.
            if (e.OriginalSource == sender && !NetworkScheduleShown)
            {
                DisplayPresentationSchedule();
            }
        }

        public void btnBrowseForLocalStorageTarget_Click(object sender, RoutedEventArgs e)
        {
            LocalPublisher.GetInstance().btnBrowseForLocalStorageTarget_Click(sender, e);
        }

        /// <summary>
        /// Exports the open presentation, with everything it plays, to a folder the user picks.
        /// </summary>
        private void ExportPresentationCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // the presentation as edited: a new or changed one is saved first
            if (string.IsNullOrEmpty(_signFileName) || ((!File.Exists(_signFileName) || IsModified) && !SavePresentation(false)))
            {
                return;
            }
            string folder = PickExportFolder();
            if (folder != null)
            {
                ExportPresentationPublisher.GetInstance().ExportPresentation(folder, Path.GetFileName(_signFileName));
            }
        }

        /// <summary>
        /// The export folder the user picks (remembered for next time), or null.
        /// </summary>
        private static string PickExportFolder()
        {
            using (System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog())
            {
                dlg.SelectedPath = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.PresentationsExport);
                if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return null;
                }
                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.PresentationsExport, dlg.SelectedPath);
                return dlg.SelectedPath;
            }
        }

        /// <summary>
        /// Exports the open BrightWall (its .bvw, its .bwc and every screen's media) to a folder the
        /// user picks. The .bvw is copied from its file, so a wall not yet written is saved first.
        /// </summary>
        private void ExportVideoWallCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            VideoWallPresentation presentation = VideoWallEditor.VideoWallPresentation;
            if (presentation == null)
            {
                return;
            }
            if ((!File.Exists(VideoWallEditor.VideoWallPresentationFilePath) || VideoWallEditor.VideoWallPresentationIsDirty())
                && !VideoWallEditor.ExecuteSave(VideoWallDirectory))
            {
                return;
            }
            string folder = PickExportFolder();
            if (folder != null)
            {
                ExportPresentationPublisher.GetInstance().ExportVideoWallPresentation(folder, presentation, VideoWallEditor.VideoWallPresentationFilePath);
            }
        }
    

        /// <summary>
        /// Publishes the open BrightWall (the button's Tag names how): each screen's player gets the
        /// screen's own presentation, all day every day. Local storage and simple file networking
        /// write a folder per screen, all under one parent folder or screen by screen as the user
        /// chooses in PublishVideoWallDlg; PublishVideoWallToLWSDlg gives each screen its player.
        /// </summary>
        private void btnPublishVideoWall_Click(object sender, RoutedEventArgs e)
        {
            VideoWallPresentation wall = VideoWallEditor.VideoWallPresentation;
            string publishType = (string)((FrameworkElement)sender).Tag;
            if (wall == null || (publishType == "localStorage" && !AskPublishPassword()))
            {
                return;
            }

            string presentationsFolder = BrightAuthorUtils.CreateTmpFolder();
            List<List<ScheduledPresentation>> screenSchedules = wall.Screens.Select(screen =>
            {
                string filePath = Path.Combine(presentationsFolder, wall.Name + " - " + screen.Name + ".bpf");
                wall.CreateScreenPresentation(screen).WriteToFile(filePath);
                PresentationToSchedule presentation = new PresentationToSchedule
                {
                    Name = Path.GetFileNameWithoutExtension(filePath), FileName = Path.GetFileName(filePath), FilePath = filePath
                };
                return new List<ScheduledPresentation> { new ScheduledPresentation(presentation, System.DateTime.Today, 0, 24 * 60) { AllDayEveryDay = true } };
            }).ToList();

            if (publishType == "lws")
            {
                PublishVideoWallToLWSDlg playersDlg = new PublishVideoWallToLWSDlg(wall.Screens.Count) { Owner = this };
                if (playersDlg.ShowDialog() == true)
                {
                    foreach (ScreenUnitData screen in playersDlg.ScreenUnitData)
                    {
                        LocalFenmeTec player = LocalFenmeTecMgr.ContentLocalFenmeTecs[screen.SelectedFenmeTecIndex];
                        Publish(publishType, screenSchedules[screen.ScreenIndex], null, new List<LocalFenmeTec> { player });
                    }
                }
                return;
            }

            for (int i = 0; i < wall.Screens.Count; i++)
            {
                PublishVideoWallDlg dlg = new PublishVideoWallDlg(publishType) { Owner = this };
                dlg.tbPublishVideoWallScreenNumber.Text = wall.Screens[i].Name;
                if (dlg.ShowDialog() != true)
                {
                    return;
                }
                bool allScreens = dlg.rbPublishVideoWallParentFolder.IsChecked == true;
                string folder = (allScreens ? dlg.txtBoxPublishVideoWallParentFolder : dlg.txtBoxPublishVideoWallIndividualScreens).Text.Trim();
                if (folder.Length == 0)
                {
                    return;
                }
                // the parent folder takes this screen and every one after it, each in its own folder
                foreach (int screen in allScreens ? Enumerable.Range(i, wall.Screens.Count - i) : new[] { i })
                {
                    string screenFolder = allScreens ? Path.Combine(folder, wall.Screens[screen].Name) : folder;
                    Directory.CreateDirectory(screenFolder);
                    Publish(publishType, screenSchedules[screen], screenFolder, null);
                }
                if (allScreens)
                {
                    return;
                }
            }
        }
    }
}
