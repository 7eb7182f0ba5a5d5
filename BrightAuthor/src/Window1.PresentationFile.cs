using System;
using System.Collections.Generic;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;
using System.Windows.Media;
using Rectangle = System.Windows.Shapes.Rectangle;
using System.Windows.Threading;

namespace BrightAuthor
{
    /// <summary>
    /// Window1's presentation: the sign being edited, its file (new, open, save, save as, close),
    /// undo, the layout thumbnails, and timed backups with recovery.
    /// </summary>
    public partial class Window1
    {
        private Sign _sign;
        private string _presentationFilePath;
        private Sign _savedSign;
        private bool _openedFromBackup;
        private ContentEditor _contentEditor;
        private ZoneEditor _zoneEditor;

        /// <summary>
        /// The one editor of the presentation's zones and playlists, made when first reached.
        /// </summary>
        public ContentEditor ContentEditor
        {
            get
            {
                if (_contentEditor == null)
                {
                    JoinContentEditor();
                }
                return _contentEditor;
            }
        }

        public ContentEditor GetContentEditor()
        {
            return ContentEditor;
        }

        /// <summary>
        /// The presentation being edited; also Sign.CurrentSign.
        /// </summary>
        public Sign Sign
        {
            get { return _sign; }
            set
            {
                _sign = value;
                Sign.CurrentSign = value;
                UpdateTitle();
                ShowPresentation();
            }
        }

        /// <summary>
        /// Shows the sign in the layout (zone editor) and in the playlist area (content editor),
        /// keeping the zone that was shown when the sign is replaced (undo).
        /// </summary>
        private void ShowPresentation()
        {
            // the layout and playlist controls work on a sign: with none they are off
            pnlLayout.IsEnabled = pnlContent.IsEnabled = menuItemLayout.IsEnabled = _sign != null;
            if (_sign == null)
            {
                cbZoneSelection.ItemsSource = null;
                cbSignLayoutZoneSelection.ItemsSource = null;
                lbPlaylistItems.ItemsSource = null;
                lvPlaylistItems.ItemsSource = null;
                zonesCanvas.Children.Clear();
                return;
            }

            string zoneId = _contentEditor != null && _contentEditor.CurrentZone != null ? _contentEditor.CurrentZone.ZoneID : null;
            if (_zoneEditor == null)
            {
                JoinZoneEditor();
            }
            _zoneEditor.RevisitLayoutEditor();
            // sets the overscan border of the sign's overscan, and paints
            _zoneEditor.MonitorOverscanChanged(_sign.MonitorOverscan);
            ContentEditor.BuildEventList();
            ContentEditor.SelectFirstZone();
            if (zoneId != null)
            {
                ContentEditor.SelectZone(zoneId);
            }
        }

        /// <summary>
        /// Makes the content editor and joins the media library and playlist controls to it: items
        /// are dragged from the library lists onto the playlist, where they are reordered, edited
        /// and deleted.
        /// </summary>
        private void JoinContentEditor()
        {
            _contentEditor = new ContentEditor();
            NonInteractive nonInteractive = _contentEditor.NonInteractive;

            cbZoneSelection.SelectionChanged += _contentEditor.cbZoneSelection_SelectionChanged;
            ZoneTemplateCanvas.MouseLeftButtonDown += _contentEditor.ZoneTemplateCanvas_MouseLeftButtonDown;
            rbNonInteractivePlaylist.Checked += _contentEditor.SwitchFromInteractiveToNonInteractivePlaylist;
            rbInteractivePlaylist.Checked += _contentEditor.SwitchFromNonInteractiveToInteractivePlaylist;
            dragMediaHintLabel.Drop += _contentEditor.dragMediaHintLabel_Drop;
            dragMediaHintLabel.DragOver += _contentEditor.dragMediaHintLabel_DragOver;
            btnEditPlaylist.Click += _contentEditor.EditPlaylist_Click;
            btnEditZone.Click += _contentEditor.btnEditZone_Click;

            foreach (ListBox lb in new ListBox[] { lbFileListThumbs, lbFileListDetails, lbRemoteFileListThumbs, lbRemoteFileListDetails })
            {
                lb.PreviewMouseDown += _contentEditor.lbFileListThumbs_PreviewMouseDown;
                lb.MouseMove += _contentEditor.ZoneItems_MouseMove;
            }
            foreach (ListBox lb in new ListBox[] { lbBackgroundImageFileThumbs, lbBackgroundImageFiles, lbTextFileThumbs, lbTextFiles,
                lbRSSFeedsThumbs, lbRSSFeeds, lbClocksThumbs, lbClocks, lbOtherThumbs, lbOther,
                lbEventThumbs, lbEventItems, lbUserEventThumbs, lbUserEventItems })
            {
                lb.PreviewMouseDown += lb_PreviewMouseDown;
                lb.MouseMove += ContentEditor.lbPlaylistItem_MouseMove;
            }
            foreach (ListBox lb in new ListBox[] { lbPlaylistItems, lvPlaylistItems })
            {
                lb.DragOver += nonInteractive.ZoneItems_DragOver;
                lb.DragLeave += nonInteractive.ZoneItems_DragLeave;
                lb.Drop += nonInteractive.ZoneItems_Drop;
                lb.PreviewMouseDown += nonInteractive.ZoneItems_PreviewMouseDown;
                lb.PreviewKeyDown += nonInteractive.ZoneItems_PreviewKeyDown;
                lb.MouseDoubleClick += nonInteractive.ZoneItems_DoubleClick;
                lb.MouseMove += _contentEditor.ZoneItems_MouseMove;
            }

            TabItem playlistTab = (TabItem)pnlContent.Parent;
            // a zone deleted in the layout leaves no zone chosen: the first is shown, and with none
            // left the playlist can't be edited
            playlistTab.AddHandler(Selector.SelectedEvent, new RoutedEventHandler((s, e) =>
            {
                if (e.OriginalSource != playlistTab) return;
                if (cbZoneSelection.SelectedItem == null) _contentEditor.SelectFirstZone();
                pnlContent.IsEnabled = cbZoneSelection.SelectedItem != null;
                _contentEditor.DisplayContentEditor();
            }));
            // a double-clicked folder of the library is opened
            foreach (ListBox lb in new ListBox[] { lbFileListThumbs, lbFileListDetails, lbBackgroundImageFileThumbs, lbBackgroundImageFiles })
            {
                lb.MouseDoubleClick += (s, e) =>
                {
                    string directory = _contentEditor.lbFileListThumbs_MouseDoubleClick(s, e);
                    if (directory == string.Empty) return;
                    ShowMediaLibraryFolder(directory);
                };
            }

            _contentEditor.InitializeRSSList(lbRSSFeeds, lbRSSFeedsThumbs);
            _contentEditor.InitializeClockList(lbClocks, lbClocksThumbs);
            _contentEditor.InitializeOtherList(lbOther, lbOtherThumbs);
        }

        /// <summary>
        /// The library lists the folder, which is kept as the library folder of the current
        /// zone's kind where that kind opens in one (ContentEditor reads it when a zone is
        /// selected); a Ticker or Clock zone, or no zone, keeps none.
        /// </summary>
        private void ShowMediaLibraryFolder(string directory)
        {
            string zoneType = _contentEditor.CurrentZone?.ZoneType;
            BrightAuthorUtils.DirectoryCategories? category = zoneType == "VideoOrImages" ? BrightAuthorUtils.DirectoryCategories.Media
                : zoneType == "VideoOnly" ? BrightAuthorUtils.DirectoryCategories.Video
                : zoneType == "AudioOnly" || zoneType == "EnhancedAudio" ? BrightAuthorUtils.DirectoryCategories.Audio
                : zoneType == "Images" || zoneType == "BackgroundImage" ? BrightAuthorUtils.DirectoryCategories.Image
                : (BrightAuthorUtils.DirectoryCategories?)null;
            if (category != null)
            {
                BrightAuthorUtils.SetDirectory(category.Value, directory);
            }
            _contentEditor.UpdateMediaDirectory(directory);
        }

        /// <summary>
        /// The Browse beside each of the library's folder boxes: the library lists the folder
        /// picked.
        /// </summary>
        private void btnBrowseMediaLibraryFolder_Click(object sender, RoutedEventArgs e)
        {
            using (System.Windows.Forms.FolderBrowserDialog dlg = new System.Windows.Forms.FolderBrowserDialog())
            {
                dlg.Description = BrightAuthorUtils.GetLocalizedString("SelectMediaFilesFolder");
                dlg.SelectedPath = ContentEditor.MediaDirectory;
                if (dlg.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                {
                    return;
                }
                ShowMediaLibraryFolder(dlg.SelectedPath);
            }
        }

        /// <summary>
        /// Makes the zone editor and joins the layout controls to it: zones are selected, moved,
        /// resized, renamed and deleted on the canvas and in the boxes above it.
        /// </summary>
        private void JoinZoneEditor()
        {
            _zoneEditor = new ZoneEditor();
            _zoneEditor.InitializeLayoutEditor();

            zonesCanvas.SizeChanged += _zoneEditor.zonesCanvas_SizeChanged;
            zonesCanvas.MouseDown += _zoneEditor.zonesCanvas_MouseDown;
            zonesCanvas.MouseUp += _zoneEditor.zonesCanvas_MouseUp;
            zonesCanvas.MouseMove += _zoneEditor.zonesCanvas_MouseMove;
            zonesCanvas.KeyDown += _zoneEditor.zonesCanvas_KeyDown;
            cbSignLayoutZoneSelection.SelectionChanged += _zoneEditor.cbSignLayoutZoneSelection_SelectionChanged;
            SignLayoutThumbLayoutView.MouseLeftButtonDown += _zoneEditor.SignLayoutThumbLayoutView_MouseLeftButtonDown;
            txtBoxZoneName.PreviewKeyUp += _zoneEditor.txtBoxZoneName_PreviewKeyUp;
            txtBoxZoneName.LostKeyboardFocus += _zoneEditor.txtBoxZoneName_LostKeyboardFocus;
            txtBoxZoneXStart.PreviewKeyUp += _zoneEditor.txtBoxZoneXStart_PreviewKeyUp;
            txtBoxZoneXStart.LostKeyboardFocus += _zoneEditor.txtBoxZoneXStart_LostKeyboardFocus;
            txtBoxZoneYStart.PreviewKeyUp += _zoneEditor.txtBoxZoneYStart_PreviewKeyUp;
            txtBoxZoneYStart.LostKeyboardFocus += _zoneEditor.txtBoxZoneYStart_LostKeyboardFocus;
            txtBoxZoneWidth.PreviewKeyUp += _zoneEditor.txtBoxZoneWidth_PreviewKeyUp;
            txtBoxZoneWidth.LostKeyboardFocus += _zoneEditor.txtBoxZoneWidth_LostKeyboardFocus;
            txtBoxZoneHeight.PreviewKeyUp += _zoneEditor.txtBoxZoneHeight_PreviewKeyUp;
            txtBoxZoneHeight.LostKeyboardFocus += _zoneEditor.txtBoxZoneHeight_LostKeyboardFocus;
            rbFront.Checked += _zoneEditor.rbFront_Checked;
            rbBack.Checked += _zoneEditor.rbBack_Checked;
            rbGraphicsFront.Checked += (s, e) => _zoneEditor.GraphicsZOrderChecked(Sign.GraphicsZOrderPosition.Front);
            rbGraphicsMiddle.Checked += (s, e) => _zoneEditor.GraphicsZOrderChecked(Sign.GraphicsZOrderPosition.Middle);
            rbGraphicsBack.Checked += (s, e) => _zoneEditor.GraphicsZOrderChecked(Sign.GraphicsZOrderPosition.Back);
            btnAddZone.Click += _zoneEditor.btnAddZone_Click;
            btnSaveTemplate.Click += (s, e) => _zoneEditor.SaveTemplate();
            menuItemLayout.SubmenuOpened += _zoneEditor.FormatZones_SubmenuOpened;
            menuItemAlignLefts.Click += _zoneEditor.AlignLefts_Click;
            menuItemAlignCenters.Click += _zoneEditor.AlignCenters_Click;
            menuItemAlignRights.Click += _zoneEditor.AlignRights_Click;
            menuItemAlignTops.Click += _zoneEditor.AlignTops_Click;
            menuItemAlignMiddles.Click += _zoneEditor.AlignMiddles_Click;
            menuItemAlignBottoms.Click += _zoneEditor.AlignBottoms_Click;
            menuItemMakeSameSizeWidth.Click += _zoneEditor.MakeSameSizeWidth_Click;
            menuItemMakeSameSizeHeight.Click += _zoneEditor.MakeSameSizeHeight_Click;
            menuItemMakeSameSizeBoth.Click += _zoneEditor.MakeSameSizeBoth_Click;
            menuItemCenterInFormHorizontally.Click += _zoneEditor.CenterInFormHorizontally_Click;
            menuItemCenterInFormVertically.Click += _zoneEditor.CenterInFormVertically_Click;
            // the layout is drawn afresh each time its tab is selected
            TabItem layoutTab = (TabItem)pnlLayout.Parent;
            layoutTab.AddHandler(Selector.SelectedEvent, new RoutedEventHandler((s, e) => { if (e.OriginalSource == layoutTab && _sign != null) _zoneEditor.RevisitLayoutEditor(); }));
            rbNoOverscan.Checked += (s, e) => SetMonitorOverscan("noOverscan");
            rbOverscanActionSafe.Checked += (s, e) => SetMonitorOverscan("overscanActionSafe");
            rbOverscanTitleSafe.Checked += (s, e) => SetMonitorOverscan("overscanTitleSafe");
        }

        private void SetMonitorOverscan(string monitorOverscan)
        {
            if (_sign != null && _sign.MonitorOverscan != monitorOverscan)
            {
                UndoMgr.SnapshotForUndo();
                _zoneEditor.MonitorOverscanChanged(monitorOverscan);
            }
        }

        private void UpdateTitle()
        {
            Title = _sign == null ? "BrightAuthor" : _sign.Name + " - BrightAuthor";
        }

        private bool IsModified
        {
            get { return _sign != null && (_savedSign == null || !_sign.IsEqual(_savedSign)); }
        }

        private void SetPresentation(Sign sign, string filePath)
        {
            UndoMgr.ClearUndoList();
            _presentationFilePath = filePath;
            _openedFromBackup = false;
            _savedSign = filePath == null || sign == null ? null : sign.Copy();
            Sign = sign;
            // a presentation made or opened is shown, and Save acts on it; a closed one leaves
            // Save to the shown tab's item
            if (sign != null)
            {
                tabControlMain.SelectedIndex = 0;
                ActiveBAItem = BsDevice.Sign;
            }
        }

        /// <summary>
        /// Puts the presentation as it was before the last change back in place.
        /// </summary>
        public void RebuildForUndo(Sign mementoSign)
        {
            foreach (Zone zone in mementoSign.ZoneList)
            {
                if (zone.Playlist != null) zone.Playlist.RegenerateThumbs();
            }
            Sign = mementoSign;
        }

        private void UndoCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            UndoMgr.UndoLastCommand();
        }

        /// <summary>
        /// Asks whether to save a changed presentation; false when the user cancels.
        /// </summary>
        private bool SaveChangesIfWanted()
        {
            if (!IsModified) return true;
            MessageBoxResult result = MessageBox.Show(BrightAuthorUtils.GetLocalizedString("Save") + " " + _sign.Name + "?", "BrightAuthor",
                MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
            if (result == MessageBoxResult.Cancel) return false;
            if (result == MessageBoxResult.Yes) return SavePresentation(false);
            return true;
        }

        /// <summary>
        /// The new presentation dialog gives the name, folder, player and screen; the file is
        /// written on the first save.
        /// </summary>
        private void NewCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (!SaveChangesIfWanted()) return;

            // the preferences choose where a new presentation starts: the last folder used or My Documents
            SignAttributesDlg signAttributesDlg = new SignAttributesDlg(UserPreferences.ExecuteNewSignInitialFolder == "LastFolderUsed" ?
                BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Presentations) : Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments));
            signAttributesDlg.Owner = this;
            if (signAttributesDlg.ShowDialog() != true) return;

            Sign sign = new Sign(signAttributesDlg.SignName, signAttributesDlg.FenmeTecModel, signAttributesDlg.VideoMode,
                signAttributesDlg.VideoConnector, signAttributesDlg.MonitorOrientation, signAttributesDlg.MonitorOverscan);
            sign.ForceResolution = signAttributesDlg.ForceResolution;
            sign.DolbyVision = signAttributesDlg.DolbyVision;
            sign.FullResGraphicsEnabled = signAttributesDlg.FullResGraphicsEnabled;
            sign.TenBitColorEnabled = signAttributesDlg.TenBitColorEnabled;
            sign.IsMosaic = signAttributesDlg.IsMosaic;
            sign.GraphicsZOrder = UserPreferences.GraphicsZOrder;
            // the next new presentation's dialog starts from this one's choices
            UserPreferences.FenmeTecModel = signAttributesDlg.FenmeTecModel;
            UserPreferences.VideoConnector = signAttributesDlg.VideoConnector;
            UserPreferences.VideoMode = signAttributesDlg.VideoMode;
            UserPreferences.MonitorOrientation = signAttributesDlg.MonitorOrientation.ToString();
            UserPreferences.UseMosaicMode = signAttributesDlg.IsMosaic;
            SetPresentation(sign, null);
            AddTemplateZones(sign);
            _presentationFilePath = Path.Combine(signAttributesDlg.WorkingDirectory, signAttributesDlg.SignName + ".bpf");
            BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Presentations, signAttributesDlg.WorkingDirectory);
        }

        /// <summary>
        /// Gives the new sign the zones of the template chosen in TemplatePickerDlg (the first
        /// built-in one when the picker is closed), placed by the template's percentages of the screen.
        /// </summary>
        private void AddTemplateZones(Sign sign)
        {
            bool landscape = sign.MonitorOrientation == MonitorOrientation.Landscape;
            TemplatePickerDlg templatePickerDlg = new TemplatePickerDlg(sign,
                landscape ? ZoneTemplateData.SystemZoneLandscapeTemplates : ZoneTemplateData.SystemZonePortraitTemplates,
                landscape ? ZoneTemplateData.UserZoneLandscapeTemplates : ZoneTemplateData.UserZonePortraitTemplates,
                ZoneTemplateData.SystemMosaicZoneLandscapeTemplates, ZoneTemplateData.UserMosaicZoneLandscapeTemplates, sign.MonitorOrientation);
            templatePickerDlg.Owner = this;
            // closed, or chosen with no template selected: the first built-in template of the sign's kind
            ZoneTemplate zoneTemplate = templatePickerDlg.ShowDialog() == true && templatePickerDlg.lbTemplates.SelectedIndex >= 0 ? templatePickerDlg.SelectedZoneTemplate :
                sign.IsMosaic ? ZoneTemplateData.SystemMosaicZoneLandscapeTemplates[0] : templatePickerDlg.DefaultZoneTemplate;

            // the zones are placed as on a screen of the template's overscan, then fitted to the sign's
            string monitorOverscan = sign.MonitorOverscan;
            sign.MonitorOverscan = zoneTemplate.ZoneTemplateMonitorOverscan;
            foreach (ZoneTemplateItem item in zoneTemplate.ZoneTemplateItems)
            {
                int audioDecoders = 0;
                foreach (Zone zone in sign.ZoneList) audioDecoders += zone.UsedAudioDecoders();
                MosaicZoneTemplateItem mosaicItem = item as MosaicZoneTemplateItem;
                Zone newZone = _zoneEditor.AddZone(item.Name, item.ZoneType,
                    mosaicItem == null ? MosaicDecoder.MaxContentResolution._NotApplicable : mosaicItem.MaxResolution, audioDecoders);
                newZone.X = item.XStart * sign.VideoWidth / 100;
                newZone.Y = item.YStart * sign.VideoHeight / 100;
                newZone.Width = item.Width * sign.VideoWidth / 100;
                newZone.Height = item.Height * sign.VideoHeight / 100;
            }
            _zoneEditor.MonitorOverscanChanged(monitorOverscan);
            ShowPresentation();
        }

        private void OpenCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            Microsoft.Win32.OpenFileDialog dlg = new Microsoft.Win32.OpenFileDialog();
            dlg.Filter = "Presentations (*.bpf)|*.bpf";
            dlg.InitialDirectory = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Presentations);
            if (dlg.ShowDialog(this) != true) return;
            OpenPresentationFile(dlg.FileName);
        }

        private void OpenPresentationFile(string filePath)
        {
            if (!SaveChangesIfWanted()) return;

            string pathToRead = filePath;
            string backupPath = GetNewestBackup(filePath);
            if (backupPath != null)
            {
                RecoveryDlg recoveryDlg = new RecoveryDlg(Path.GetFileNameWithoutExtension(filePath), backupPath, File.GetLastWriteTime(backupPath));
                recoveryDlg.Owner = this;
                if (recoveryDlg.ShowDialog() == true && recoveryDlg.Recover) pathToRead = backupPath;
            }

            PresentationOpenResult result = new PresentationOpenResult { PresentationOpenStatus = BrightAuthorUtils.PresentationOpenStatus.NoError, PresentationOpenUserData = string.Empty };
            Sign sign = BrightAuthorUtils.ReadBSPFile(pathToRead, ref result);
            if (result.PresentationOpenStatus != BrightAuthorUtils.PresentationOpenStatus.NoError)
            {
                BrightAuthorUtils.DisplayReadError(result, pathToRead);
                _recentPresentations.RemoveFile(filePath, MaxRecentFiles);
                return;
            }

            SetPresentation(sign, filePath);
            CheckForBrokenLinks(sign, filePath);
            FixMissingLiveDataFeeds(sign);
            _openedFromBackup = pathToRead != filePath;
            if (_openedFromBackup) _savedSign = null;
            BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Presentations, Path.GetDirectoryName(filePath));
            AddRecentPresentation(filePath);
        }

        private void SaveCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (ActiveBAItem == BsDevice.VideoWall) VideoWallEditor.ExecuteSave(VideoWallDirectory);
            else SavePresentation(false);
        }

        private void SaveAsCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (ActiveBAItem == BsDevice.VideoWall) VideoWallEditor.ExecuteSaveAs(VideoWallDirectory);
            else SavePresentation(true);
        }

        /// <summary>
        /// Writes the presentation to its file, asking for one first when it has none or saveAs.
        /// </summary>
        private bool SavePresentation(bool saveAs)
        {
            if (_sign == null) return false;

            string filePath = _presentationFilePath;
            if (!saveAs && filePath != null && _openedFromBackup)
            {
                // a recovered backup goes over the original only when the user says so
                bool permitOverwrite = !File.Exists(filePath) || !new FileInfo(filePath).IsReadOnly;
                BackupFileDlg backupFileDlg = new BackupFileDlg(_sign.Name, permitOverwrite) { Owner = this };
                if (backupFileDlg.ShowDialog() != true) return false;
                saveAs = !backupFileDlg.OverwritePresentation;
            }
            if (saveAs || filePath == null)
            {
                Microsoft.Win32.SaveFileDialog dlg = new Microsoft.Win32.SaveFileDialog();
                dlg.Filter = "Presentations (*.bpf)|*.bpf";
                dlg.FileName = _sign.Name;
                dlg.InitialDirectory = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Presentations);
                if (dlg.ShowDialog(this) != true) return false;
                filePath = dlg.FileName;
            }

            try
            {
                _sign.Name = Path.GetFileNameWithoutExtension(filePath);
                _sign.WriteToFile(filePath);
            }
            catch (Exception ex)
            {
                App.myTraceListener.Assert(false, ex.ToString());
                MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("UnableToSave"), filePath), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Stop);
                return false;
            }

            _presentationFilePath = filePath;
            _openedFromBackup = false;
            _savedSign = _sign.Copy();
            UpdateTitle();
            DeleteBackups(filePath);
            BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Presentations, Path.GetDirectoryName(filePath));
            AddRecentPresentation(filePath);
            return true;
        }

        private void CloseCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (!SaveChangesIfWanted()) return;
            SetPresentation(null, null);
        }

        #region Backups

        private DispatcherTimer _backupTimer;

        /// <summary>
        /// Every BackupFrequency minutes, while backups are on, a changed presentation is copied
        /// into the backup folder; the oldest copies beyond BackupMaximumNumberOfFiles go.
        /// </summary>
        private void ScheduleBackups()
        {
            if (_backupTimer == null)
            {
                _backupTimer = new DispatcherTimer();
                _backupTimer.Tick += (s, e) => WriteBackup();
            }
            _backupTimer.Stop();

            int minutes;
            if (!UserPreferences.EnableBackups || !int.TryParse(UserPreferences.BackupFrequency, out minutes) || minutes <= 0) return;
            _backupTimer.Interval = TimeSpan.FromMinutes(minutes);
            _backupTimer.Start();
        }

        /// <summary>
        /// A folder for each folder of presentations, so that presentations of one name in two
        /// folders keep their backups apart.
        /// </summary>
        private static string BackupFolder(string presentationPath)
        {
            string folder = string.Join("_", Path.GetDirectoryName(Path.GetFullPath(presentationPath)).Split(Path.GetInvalidFileNameChars()));
            return Path.Combine(System.Windows.Forms.Application.LocalUserAppDataPath, "Backups", folder);
        }

        // the name and the time's 14 digits, so that "Lobby" takes no backup of "Lobby.Summer"
        private static string BackupPattern(string presentationPath)
        {
            return Path.GetFileNameWithoutExtension(presentationPath) + ".??????????????.bpf";
        }

        private void WriteBackup()
        {
            if (_sign == null || _presentationFilePath == null || !IsModified) return;
            try
            {
                Directory.CreateDirectory(BackupFolder(_presentationFilePath));
                string name = Path.GetFileNameWithoutExtension(_presentationFilePath) + "." + DateTime.Now.ToString("yyyyMMddHHmmss") + ".bpf";
                _sign.Copy().WriteToFile(Path.Combine(BackupFolder(_presentationFilePath), name));

                int maximum;
                if (!int.TryParse(UserPreferences.BackupMaximumNumberOfFiles, out maximum) || maximum < 1) maximum = 1;
                List<string> backups = new List<string>(Directory.GetFiles(BackupFolder(_presentationFilePath), BackupPattern(_presentationFilePath)));
                backups.Sort(StringComparer.Ordinal);
                for (int i = 0; i < backups.Count - maximum; i++) File.Delete(backups[i]);
            }
            catch (Exception ex)
            {
                App.myTraceListener.Assert(false, ex.ToString());
            }
        }

        /// <summary>
        /// The newest backup of the presentation that is newer than the file itself, or null.
        /// </summary>
        private static string GetNewestBackup(string presentationPath)
        {
            if (!Directory.Exists(BackupFolder(presentationPath))) return null;
            string newest = null;
            foreach (string backup in Directory.GetFiles(BackupFolder(presentationPath), BackupPattern(presentationPath)))
            {
                if (File.GetLastWriteTime(backup) > File.GetLastWriteTime(presentationPath) &&
                    (newest == null || File.GetLastWriteTime(backup) > File.GetLastWriteTime(newest)))
                {
                    newest = backup;
                }
            }
            return newest;
        }

        private static void DeleteBackups(string presentationPath)
        {
            if (!Directory.Exists(BackupFolder(presentationPath))) return;
            foreach (string backup in Directory.GetFiles(BackupFolder(presentationPath), BackupPattern(presentationPath)))
            {
                try
                {
                    File.Delete(backup);
                }
                catch (IOException)
                {
                }
            }
        }

        #endregion

        #region Layout thumbnails

        /// <summary>
        /// Draws the sign's zones into canvas, scaled to the screen rectangle; the zones of
        /// selectedZones stand out.
        /// </summary>
        public void UpdateSignLayoutThumb(Canvas canvas, Rectangle screenRectangle, List<Zone> selectedZones)
        {
            canvas.Children.Clear();
            canvas.Children.Add(screenRectangle);
            if (_sign == null || _sign.VideoWidth <= 0 || _sign.VideoHeight <= 0) return;

            double scale = Math.Min(screenRectangle.Width / _sign.VideoWidth, screenRectangle.Height / _sign.VideoHeight);
            foreach (Zone zone in _sign.ZoneList)
            {
                bool selected = selectedZones != null && selectedZones.Contains(zone);
                Rectangle r = new Rectangle
                {
                    Width = Math.Max(1, zone.Width * scale),
                    Height = Math.Max(1, zone.Height * scale),
                    Stroke = selected ? Brushes.Yellow : Brushes.Gray,
                    Fill = GetZoneBrush(zone)
                };
                Canvas.SetLeft(r, zone.X * scale);
                Canvas.SetTop(r, zone.Y * scale);
                canvas.Children.Add(r);
            }
        }

        private Brush GetZoneBrush(Zone zone)
        {
            Brush brush = TryFindResource(zone.ZoneType + "Brush") as Brush;
            return brush ?? Brushes.DarkGray;
        }

        /// <summary>
        /// The zone of the layout thumbnail at (x, y), the topmost where zones overlap.
        /// </summary>
        public Zone GetSelectedZoneInSignLayoutThumb(double x, double y)
        {
            if (_sign == null || _sign.VideoWidth <= 0 || _sign.VideoHeight <= 0) return null;
            double scale = Math.Min(SignLayoutThumbRectangle.Width / _sign.VideoWidth, SignLayoutThumbRectangle.Height / _sign.VideoHeight);
            for (int i = _sign.ZoneList.Count - 1; i >= 0; i--)
            {
                Zone zone = _sign.ZoneList[i];
                if (new Rect(zone.X * scale, zone.Y * scale, zone.Width * scale, zone.Height * scale).Contains(x, y)) return zone;
            }
            return null;
        }

        #endregion

        private void EditPlaylistItemCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // as ContentEditor.EditPlaylistItemCommand_CanExecute: an enhanced audio playlist can't be edited
            if (_sign == null || ContentEditor.CurrentZone == null || ContentEditor.CurrentZone is EnhancedAudioZone) return;
            if (ContentEditor.Interactive.EditPlaylistItemCommand_CanExecute() || ContentEditor.NonInteractive.EditPlaylistItemCommand_CanExecute())
            {
                ContentEditor.EditPlaylistItemCommand_Executed(sender, e);
            }
        }

        /// <summary>
        /// The presentation's player, screen and zone settings through SignAttributesDlg; OK puts
        /// them on the sign (the name stays the file's).
        /// </summary>
        private void PresentationPropertiesCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            if (_sign == null) return;

            SignAttributesDlg dlg = new SignAttributesDlg(_presentationFilePath == null ? BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Presentations) : Path.GetDirectoryName(_presentationFilePath));
            dlg.Owner = this;
            // the dialog starts from the preferences; in the model's order, as the dialog cascades them
            dlg.cbModels.SelectedItem = _sign.Model;
            dlg.cbConnectorType.SelectedItem = _sign.ConnectorType;
            dlg.cbScreenResolution.SelectedItem = _sign.VideoMode;
            dlg.cbMonitorOrientation.SelectedIndex = (int)_sign.MonitorOrientation;
            dlg.ForceResolution = _sign.ForceResolution;
            dlg.DolbyVision = _sign.DolbyVision;
            dlg.FullResGraphicsEnabled = _sign.FullResGraphicsEnabled;
            dlg.TenBitColorEnabled = _sign.TenBitColorEnabled;
            // the dialog's Loaded puts the mosaic preference on the radios: the sign's choice goes on after it
            dlg.Loaded += (s, a) =>
            {
                dlg.rbClassicZones.IsChecked = !_sign.IsMosaic;
                dlg.IsMosaic = _sign.IsMosaic;
                dlg.cbMonitorOrientation.SelectedIndex = (int)_sign.MonitorOrientation;
            };
            dlg.MonitorOverscan = _sign.MonitorOverscan;
            if (dlg.ShowDialog() != true) return;

            UndoMgr.SnapshotForUndo();
            int oldWidth = _sign.VideoWidth, oldHeight = _sign.VideoHeight;
            _sign.Model = dlg.FenmeTecModel;
            _sign.VideoMode = dlg.VideoMode;
            _sign.ConnectorType = dlg.VideoConnector;
            _sign.MonitorOrientation = dlg.MonitorOrientation;
            _sign.ForceResolution = dlg.ForceResolution;
            _sign.DolbyVision = dlg.DolbyVision;
            _sign.FullResGraphicsEnabled = dlg.FullResGraphicsEnabled;
            _sign.TenBitColorEnabled = dlg.TenBitColorEnabled;
            _sign.IsMosaic = dlg.IsMosaic;
            // a new resolution or orientation: the zones keep their share of the screen (a player
            // with no screen, as the AU320 and LS322, has no size, and its zones stay as they are)
            foreach (Zone zone in _sign.ZoneList)
            {
                if (oldWidth == 0 || oldHeight == 0 || _sign.VideoWidth == 0 || _sign.VideoHeight == 0) break;
                zone.X = zone.X * _sign.VideoWidth / oldWidth;
                zone.Y = zone.Y * _sign.VideoHeight / oldHeight;
                zone.Width = zone.Width * _sign.VideoWidth / oldWidth;
                zone.Height = zone.Height * _sign.VideoHeight / oldHeight;
            }
            _zoneEditor.MonitorOverscanChanged(dlg.MonitorOverscan);
            ShowPresentation();
            // the same zone stays selected, so the event toolbar is set here for the new model
            ContentEditor.Interactive.InteractivePlaylist.SetAllTBVisibility();
            ContentEditor.Interactive.UpdateUserDefinedEvents();
        }
    }
}
