/*
 * Defines the program's own routed UI commands and the main window that binds them to handlers and
 * connects the editors, dialogs and user preferences. The command class builds every command once,
 * in its static constructor. The window's constructor registers one CommandBinding per command, so
 * menu items, buttons and key gestures inside the window reach these handlers. The window keeps
 * itself in a static field that GetInstance returns, and it follows the tab control to decide
 * whether a presentation or a BrightWall is being edited; Save, Save As and the current player
 * model depend on that choice. Startup loads preferences and thumbnails and shows a start dialog
 * once the window has loaded, and closing asks each open editor whether to go on. Smaller helpers
 * hold drag-start state, share list heights, restore canvas zoom and scroll, set up firmware file
 * names and keep the recent-presentation list.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Security.Cryptography;
using System.Windows.Threading;
using System.ServiceModel.Syndication;
using System.Windows.Documents.Serialization;
using System.Timers;
using System.Xml.Serialization;
using System.Net.NetworkInformation;
using System.Web;
using System.Windows.Input.StylusPlugIns;
using System.Web.Services;
using System.ServiceProcess;

namespace BrightAuthor
{
    /// <summary>
    /// Shares its simple name with System.Windows.Input.ApplicationCommands, which this file also
    /// imports. Inside namespace BrightAuthor the unqualified name resolves to this class, so code
    /// here that wants the built-in WPF commands must fully qualify them.
    /// </summary>
    public class ApplicationCommands
    {
        /// <summary>
        /// Runs once, before any static member is first used, so every property below returns an
        /// already-built command. For each command the first string is the display text (menus can
        /// show it as their header), the second is its Name and the third is the owner type.
        /// </summary>
        static ApplicationCommands()
        {
            // EditUndo is a separate command object from the built-in Undo, but BindCommands gives
            // both the same Executed and CanExecute handlers, so either one reaches the same undo
            // logic.
            editUndo = new RoutedUICommand("Edit Undo", "EditUndo", typeof(ApplicationCommands));
            // ExportStates and ImportStates have no gestures and no CanExecute check, so once
            // bound they are always enabled.
            exportStates = new RoutedUICommand("Export States", "ExportStates", typeof(ApplicationCommands));
            importStates = new RoutedUICommand("Import States", "ImportStates", typeof(ApplicationCommands));
            editPreferences = new RoutedUICommand("Edit Preferences", "EditPreferences", typeof(ApplicationCommands));
            editPlaylistItem = new RoutedUICommand("Edit PlaylistItem", "EditPlaylistItem", typeof(ApplicationCommands));
            newDynamicPlaylist = new RoutedUICommand("New Dynamic Playlist", "NewDynamicPlaylist", typeof(ApplicationCommands));
            // Shift is added because the built-in New command already maps Ctrl+N. The gesture
            // only fires while a CommandBinding for this command sits on the route from the
            // focused element.
            newDynamicPlaylist.InputGestures.Add(new KeyGesture(Key.N, ModifierKeys.Control | ModifierKeys.Shift));
            openDynamicPlaylist = new RoutedUICommand("Open Dynamic Playlist", "OpenDynamicPlaylist", typeof(ApplicationCommands));
            // Shift is added for the same reason as above, because the built-in Open command
            // already maps Ctrl+O.
            openDynamicPlaylist.InputGestures.Add(new KeyGesture(Key.O, ModifierKeys.Control | ModifierKeys.Shift));
            // Only the dynamic playlist commands get shortcuts. This and the rest are reached only
            // through menus, buttons or bindings.
            newLiveDataFeed = new RoutedUICommand("New Live Data Feed", "NewLiveDataFeed", typeof(ApplicationCommands));
            // The live data feed pair has no shortcut, unlike the dynamic playlist pair above.
            openLiveDataFeed = new RoutedUICommand("Open Live Data Feed", "OpenLiveDataFeed", typeof(ApplicationCommands));
            // The display text says BrightWall while the Name keeps VideoWall. Text and Name are
            // set separately, so editing one leaves the other unchanged.
            newVideoWall = new RoutedUICommand("New BrightWall", "NewVideoWall", typeof(ApplicationCommands));
            openVideoWall = new RoutedUICommand("Open BrightWall", "OpenVideoWall", typeof(ApplicationCommands));
            // Export Presentation and Export BrightWall are separate commands with separate
            // handlers, even though their display texts differ only in the item named.
            exportPresentation = new RoutedUICommand("Export Presentation", "ExportPresentation", typeof(ApplicationCommands));
            exportVideoWall = new RoutedUICommand("Export BrightWall", "ExportVideoWall", typeof(ApplicationCommands));
            replaceMediaFiles = new RoutedUICommand("Replace Media Files", "ReplaceMediaFiles", typeof(ApplicationCommands));
            importUserVariables = new RoutedUICommand("Import User Variables", "ImportUserVariables", typeof(ApplicationCommands));
            exportUserVariables = new RoutedUICommand("Export User Variables", "ExportUserVariables", typeof(ApplicationCommands));
            presentationProperties = new RoutedUICommand("Presentation Properties", "PresentationProperties", typeof(ApplicationCommands));
            videoWallProperties = new RoutedUICommand("BrightWall Properties", "VideoWallProperties", typeof(ApplicationCommands));
            previewPresentation = new RoutedUICommand("Preview Presentation", "PreviewPresentation", typeof(ApplicationCommands));
            viewPresentationTree = new RoutedUICommand("View Presentation Tree", "ViewPresentationTree", typeof(ApplicationCommands));
            expandPresentationTree = new RoutedUICommand("Expand Presentation Tree", "ExpandPresentationTree", typeof(ApplicationCommands));
            collapsePresentationTree = new RoutedUICommand("Collapse Presentation Tree", "CollapsePresentationTree", typeof(ApplicationCommands));
            // This command and the next form a pair that differ only in search direction. Their
            // handlers must agree on what "next" and "previous" mean in the tree.
            searchPresentationTreeFwd = new RoutedUICommand("Search Presentation Tree (Next)", "SearchPresentationTreeFwd", typeof(ApplicationCommands));
            searchPresentationTreeRev = new RoutedUICommand("Search Presentation Tree (Prev)", "SearchPresentationTreeRev", typeof(ApplicationCommands));
            newTaggedPlaylist = new RoutedUICommand("New Tagged Playlist", "NewTaggedPlaylist", typeof(ApplicationCommands));
            // The tagged playlist commands are built last, but their properties sit next to the
            // dynamic playlist ones below. The order here only has to finish before the first
            // property is read, which the static constructor already guarantees.
            openTaggedPlaylist = new RoutedUICommand("Open Tagged Playlist", "OpenTaggedPlaylist", typeof(ApplicationCommands));
        }

        /// <summary>
        /// These fields are assigned only in the static constructor and are exposed read-only
        /// below.
        /// </summary>
        private static RoutedUICommand editUndo;
        private static RoutedUICommand exportStates;
        private static RoutedUICommand importStates;
        private static RoutedUICommand editPreferences;
        private static RoutedUICommand editPlaylistItem;
        private static RoutedUICommand newDynamicPlaylist;
        private static RoutedUICommand openDynamicPlaylist;
        private static RoutedUICommand newLiveDataFeed;
        private static RoutedUICommand openLiveDataFeed;
        private static RoutedUICommand newVideoWall;
        private static RoutedUICommand openVideoWall;
        private static RoutedUICommand exportPresentation;
        private static RoutedUICommand exportVideoWall;
        private static RoutedUICommand replaceMediaFiles;
        private static RoutedUICommand importUserVariables;
        private static RoutedUICommand exportUserVariables;
        private static RoutedUICommand presentationProperties;
        private static RoutedUICommand videoWallProperties;
        private static RoutedUICommand previewPresentation;
        private static RoutedUICommand viewPresentationTree;
        private static RoutedUICommand expandPresentationTree;
        private static RoutedUICommand collapsePresentationTree;
        private static RoutedUICommand searchPresentationTreeFwd;
        private static RoutedUICommand searchPresentationTreeRev;
        private static RoutedUICommand newTaggedPlaylist;
        private static RoutedUICommand openTaggedPlaylist;

        /// <summary>
        /// Every getter returns the same instance each time. WPF matches commands by reference, so
        /// CommandBindings and menu items must use these properties. A new RoutedUICommand with an
        /// equal name would not match.
        /// </summary>
        public static RoutedUICommand EditUndo
        {
            get
            {
                return editUndo;
            }
        }

        public static RoutedUICommand ExportStates
        {
            get
            {
                return exportStates;
            }
        }

        public static RoutedUICommand ImportStates
        {
            get
            {
                return importStates;
            }
        }

        public static RoutedUICommand EditPreferences
        {
            get
            {
                return editPreferences;
            }
        }

        public static RoutedUICommand EditPlaylistItem
        {
            get
            {
                return editPlaylistItem;
            }
        }

        public static RoutedUICommand NewDynamicPlaylist
        {
            get
            {
                return newDynamicPlaylist;
            }
        }

        public static RoutedUICommand OpenDynamicPlaylist
        {
            get
            {
                return openDynamicPlaylist;
            }
        }

        public static RoutedUICommand NewTaggedPlaylist
        {
            get
            {
                return newTaggedPlaylist;
            }
        }

        public static RoutedUICommand OpenTaggedPlaylist
        {
            get
            {
                return openTaggedPlaylist;
            }
        }

        public static RoutedUICommand NewLiveDataFeed
        {
            get
            {
                return newLiveDataFeed;
            }
        }

        public static RoutedUICommand OpenLiveDataFeed
        {
            get
            {
                return openLiveDataFeed;
            }
        }

        public static RoutedUICommand NewVideoWall
        {
            get
            {
                return newVideoWall;
            }
        }

        public static RoutedUICommand OpenVideoWall
        {
            get
            {
                return openVideoWall;
            }
        }

        public static RoutedUICommand ExportPresentation
        {
            get
            {
                return exportPresentation;
            }
        }

        public static RoutedUICommand ExportVideoWall
        {
            get
            {
                return exportVideoWall;
            }
        }

        public static RoutedUICommand ReplaceMediaFiles
        {
            get
            {
                return replaceMediaFiles;
            }
        }

        public static RoutedUICommand ImportUserVariables
        {
            get
            {
                return importUserVariables;
            }
        }

        public static RoutedUICommand ExportUserVariables
        {
            get
            {
                return exportUserVariables;
            }
        }

        public static RoutedUICommand PresentationProperties
        {
            get
            {
                return presentationProperties;
            }
        }

        public static RoutedUICommand VideoWallProperties
        {
            get
            {
                return videoWallProperties;
            }
        }

        public static RoutedUICommand PreviewPresentation
        {
            get
            {
                return previewPresentation;
            }
        }

        public static RoutedUICommand ViewPresentationTree
        {
            get
            {
                return viewPresentationTree;
            }
        }

        public static RoutedUICommand ExpandPresentationTree
        {
            get
            {
                return expandPresentationTree;
            }
        }

        public static RoutedUICommand CollapsePresentationTree
        {
            get
            {
                return collapsePresentationTree;
            }
        }

        public static RoutedUICommand SearchPresentationTreeFwd
        {
            get
            {
                return searchPresentationTreeFwd;
            }
        }

        public static RoutedUICommand SearchPresentationTreeRev
        {
            get
            {
                return searchPresentationTreeRev;
            }
        }
    }

    public partial class Window1 : System.Windows.Window
    {
        /// <summary>
        /// Static, so there is one slot for the whole process. Each new Window1 overwrites it, and
        /// it stays null until the first window is constructed.
        /// </summary>
        private static Window1 _instance;

        public Window1()
        {
            // This is set before anything else, so any code run during the rest of construction
            // that calls GetInstance already gets this window rather than null.
            _instance = this;
            // Preferences are loaded before the XAML tree and the other managers are built, so the
            // later steps in this constructor can read them.
            UserPreferences.InitializeUserPreferences();
            InitializeComponent();
            // ThumbMgr is handed the window only after InitializeComponent has created the named
            // elements. It reads its saved thumbnails right after that, and Window1_Closing writes
            // them back with SaveToDisk.
            ThumbMgr.Initialize(this);
            ThumbMgr.ReadFromDisk();
            // The bindings must exist before Loaded fires. The start dialog's New and Open choices
            // are executed against this window, and they reach a handler only through these
            // bindings.
            BindCommands();
            // Backups are scheduled here at startup. They are scheduled again each time the
            // preferences dialog is confirmed, so a changed frequency takes effect without a
            // restart.
            ScheduleBackups();
            Closing += Window1_Closing;
            Loaded += Window1_Loaded;
            // Save and Save As act on what the shown tab edits, and its player model is the current
            // one: the BrightWall tab's wall, else the presentation
            tabControlMain.SelectionChanged += (s, e) =>
            {
                // SelectionChanged bubbles up from list boxes and combo boxes nested inside the
                // tabs. Only a change made by the main tab control itself may switch the active
                // item.
                if (e.OriginalSource != tabControlMain) return;
                // The BrightWall tab is found as the grandparent of pnlCreateVideoWall, so moving
                // that panel in the XAML changes which tab counts as the wall tab. The cast
                // expects the panel's parent to be a FrameworkElement.
                bool wallShown = tabControlMain.SelectedItem == ((FrameworkElement)pnlCreateVideoWall.Parent).Parent;
                // Choosing the wall tab while no wall is open still makes the presentation active.
                // For example, if the wall tab is shown and VideoWallPresentation is null,
                // ActiveBAItem becomes Sign, and Save_CanExecute then checks Sign instead.
                ActiveBAItem = wallShown && VideoWallEditor.VideoWallPresentation != null ? BsDevice.VideoWall : BsDevice.Sign;
                // the player model the rules and dialogs read is the shown item's
                FenmeTecModelMgr.SetCurrentFenmeTecModel(ActiveBAItem == BsDevice.VideoWall ? VideoWallEditor.VideoWallPresentation.VideoWallConfiguration.Model
                    : Sign == null ? null : Sign.Model);
            };
        }

        /// <summary>
        /// The start dialog offers a new presentation, one to open, a recent one, or the publish or
        /// network areas.
        /// </summary>
        private void Window1_Loaded(object sender, RoutedEventArgs e)
        {
            // Owner is set so the dialog stays over the main window and is centred on it if its
            // XAML asks for that.
            LaunchedAppDlg dlg = new LaunchedAppDlg { Owner = this };
            // Cancelling or closing the start dialog leaves an empty main window and does nothing
            // else.
            if (dlg.ShowDialog() != true) return;

            // A LaunchAction string other than these five falls through without any action.
            switch (dlg.LaunchAction)
            {
                case "createProject":
                    // Execute with this window as target sends the command up this window's route,
                    // where BindCommands registered NewCommand_Executed. The built-in command is
                    // named in full because the short name here means the program's own class.
                    System.Windows.Input.ApplicationCommands.New.Execute(null, this);
                    break;
                case "openProject":
                    System.Windows.Input.ApplicationCommands.Open.Execute(null, this);
                    break;
                case "openRecentProject":
                    // A recent file is opened directly by path, with no Open dialog and without
                    // checking whether it still exists, unlike RecentFile_Click.
                    OpenPresentationFile(dlg.FileToOpen);
                    break;
                case "publishProject":
                    // Tabs are chosen by index, so these two cases depend on the order of the tabs
                    // in the XAML. Index 1 is expected to be the publish area and index 2 the
                    // network area.
                    tabControlMain.SelectedIndex = 1;
                    break;
                case "manageProject":
                    tabControlMain.SelectedIndex = 2;
                    break;
            }
        }

        /// <summary>
        /// A changed presentation, BrightWall, live data feed or tagged playlist may be saved first;
        /// the preferences are kept for the next start.
        /// </summary>
        private void Window1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // The checks run in order and stop at the first refusal. The presentation is asked
            // first, then the BrightWall, and then the data feed and the tagged playlist, but
            // those last two only when one is open. Any refusal keeps the window open.
            if (!SaveChangesIfWanted() || !VideoWallEditor.ProceedWithClose(VideoWallDirectory)
                || (DataFeedEditor.DataFeed != null && !DataFeedEditor.ProceedWithClose(LiveDataFeedDirectory))
                || (TaggedPlaylistEditor.GetInstance().TaggedPlaylist != null && !TaggedPlaylistEditor.GetInstance().ProceedWithClose()))
            {
                // Cancelling returns before anything is written, so preferences and thumbnails are
                // saved only when the window really closes.
                e.Cancel = true;
                return;
            }
            // Preferences are written before the thumbnails. Both happen only after every editor
            // has agreed to close.
            UserPreferences.WriteUserPreferences();
            ThumbMgr.SaveToDisk();
        }

        /// <summary>
        /// One binding for each command of the menus. The built-in WPF commands are named in full:
        /// inside this namespace ApplicationCommands is the program's own class.
        /// </summary>
        private void BindCommands()
        {
            // Each binding goes on the window's own CommandBindings, so a command raised from any
            // focused element inside the window bubbles up to it here.
            Bind(System.Windows.Input.ApplicationCommands.New, NewCommand_Executed);
            Bind(System.Windows.Input.ApplicationCommands.Open, OpenCommand_Executed);
            Bind(System.Windows.Input.ApplicationCommands.Save, SaveCommand_Executed, Save_CanExecute);
            Bind(System.Windows.Input.ApplicationCommands.SaveAs, SaveAsCommand_Executed, Save_CanExecute);
            Bind(System.Windows.Input.ApplicationCommands.Close, CloseCommand_Executed, PresentationOpen_CanExecute);
            // The built-in Undo and the program's EditUndo share one handler pair, so Ctrl+Z and
            // the menu entry behave the same way.
            Bind(System.Windows.Input.ApplicationCommands.Undo, UndoCommand_Executed, Undo_CanExecute);
            Bind(ApplicationCommands.EditUndo, UndoCommand_Executed, Undo_CanExecute);
            Bind(ApplicationCommands.ExportStates, ExportStatesCommand_Executed);
            Bind(ApplicationCommands.ImportStates, ImportStatesCommand_Executed);
            Bind(ApplicationCommands.EditPreferences, EditPreferencesCommand_Executed);
            Bind(ApplicationCommands.EditPlaylistItem, EditPlaylistItemCommand_Executed);
            Bind(ApplicationCommands.NewDynamicPlaylist, NewDynamicPlaylistCommand_Executed);
            Bind(ApplicationCommands.OpenDynamicPlaylist, OpenDynamicPlaylistCommand_Executed);
            Bind(ApplicationCommands.NewTaggedPlaylist, NewTaggedPlaylistCommand_Executed);
            Bind(ApplicationCommands.OpenTaggedPlaylist, OpenTaggedPlaylistCommand_Executed);
            Bind(ApplicationCommands.NewLiveDataFeed, NewLiveDataFeedCommand_Executed);
            Bind(ApplicationCommands.OpenLiveDataFeed, OpenLiveDataFeedCommand_Executed);
            Bind(ApplicationCommands.NewVideoWall, NewVideoWallCommand_Executed);
            Bind(ApplicationCommands.OpenVideoWall, OpenVideoWallCommand_Executed);
            Bind(ApplicationCommands.ExportPresentation, ExportPresentationCommand_Executed);
            Bind(ApplicationCommands.ExportVideoWall, ExportVideoWallCommand_Executed);
            Bind(ApplicationCommands.ReplaceMediaFiles, ReplaceMediaFilesCommand_Executed);
            Bind(ApplicationCommands.ImportUserVariables, ImportUserVariablesCommand_Executed);
            Bind(ApplicationCommands.ExportUserVariables, ExportUserVariablesCommand_Executed);
            Bind(ApplicationCommands.PresentationProperties, PresentationPropertiesCommand_Executed);
            Bind(ApplicationCommands.VideoWallProperties, VideoWallPropertiesCommand_Executed);
            Bind(ApplicationCommands.PreviewPresentation, PreviewPresentationCommand_Executed);
            // Viewing the tree needs an open presentation. Expand, collapse and search have no
            // check here, because ExecuteInPresentationTree ignores them when no tree window is
            // open.
            Bind(ApplicationCommands.ViewPresentationTree, ViewPresentationTreeCommand_Executed, PresentationOpen_CanExecute);
            Bind(ApplicationCommands.ExpandPresentationTree, ExpandPresentationTreeCommand_Executed);
            Bind(ApplicationCommands.CollapsePresentationTree, CollapsePresentationTreeCommand_Executed);
            Bind(ApplicationCommands.SearchPresentationTreeFwd, SearchPresentationTreeFwdCommand_Executed);
            Bind(ApplicationCommands.SearchPresentationTreeRev, SearchPresentationTreeRevCommand_Executed);
        }

        /// <summary>
        /// When canExecute is null, the binding has only an Executed handler, and WPF then reports
        /// the command as always executable. Most custom commands here therefore stay enabled
        /// whatever is open.
        /// </summary>
        private void Bind(ICommand command, ExecutedRoutedEventHandler executed, CanExecuteRoutedEventHandler canExecute = null)
        {
            CommandBinding binding = new CommandBinding(command, executed);
            // The check is added as an event handler, so each binding runs at most the one
            // CanExecute handler passed in.
            if (canExecute != null) binding.CanExecute += canExecute;
            CommandBindings.Add(binding);
        }

        private void PresentationOpen_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // Close and View Presentation Tree are enabled only while a presentation is loaded
            // into Sign.
            e.CanExecute = Sign != null;
        }

        /// <summary>
        /// Save and Save As act on the open BrightWall while it is the item being edited.
        /// </summary>
        private void Save_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // The check follows ActiveBAItem, which the tab handler in the constructor sets. For
            // example, with the wall tab shown and a wall open, Save stays enabled even when Sign
            // is null.
            e.CanExecute = ActiveBAItem == BsDevice.VideoWall ? VideoWallEditor.VideoWallPresentation != null : Sign != null;
        }

        private void Undo_CanExecute(object sender, CanExecuteRoutedEventArgs e)
        {
            // WPF re-queries this as focus and input change, so the undo menu items and the
            // shortcut enable and disable themselves as UndoMgr's history changes.
            e.CanExecute = UndoMgr.CanUndo();
        }


        /// <summary>
        /// Opens the preferences with the current values; OK keeps what was set and saves it for the
        /// next start.
        /// </summary>
        private void EditPreferencesCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Every preference is copied into the dialog before it is shown and copied back only
            // after OK, so the dialog edits its own copies.
            DraveTec.EditPreferencesDlg dlg = new DraveTec.EditPreferencesDlg();
            dlg.Owner = this;
            dlg.Volume = UserPreferences.Volume;
            dlg.TimeOnScreen = UserPreferences.LiveVideoTimeOnScreen;
            dlg.Transition = UserPreferences.SlideTransition;
            dlg.TransitionDuration = UserPreferences.TransitionDuration;
            dlg.SlideInterval = UserPreferences.SlideDelayInterval;
            dlg.SignLanguage = UserPreferences.Language;
            dlg.DefaultTimeoutValue = UserPreferences.TimeoutEventDefaultValue;
            dlg.EnableALROVIK = UserPreferences.EnableALROVIK;
            dlg.EnableLWS = UserPreferences.EnableLWS;
            dlg.EnableBonjour = UserPreferences.EnableBonjour;
            dlg.EnableSimpleFileNetworking = UserPreferences.EnableSimpleFileNetworking;
            dlg.UseBAProxyServer = UserPreferences.UseBAProxyServer;
            dlg.BAProxyServerAddress = UserPreferences.BAProxyServerAddress;
            dlg.BAProxyServerPort = UserPreferences.BAProxyServerPort;
            dlg.TransitionDisplayMode = UserPreferences.TransitionDisplayMode;
            dlg.TransitionLabelLocation = UserPreferences.TransitionDisplayLabelLocation;
            dlg.ExecuteNewSignInitialFolder = UserPreferences.ExecuteNewSignInitialFolder;
            // Several dialog options are the opposite of the stored flag: the dialog asks whether
            // to show a prompt, while the preference records "don't ask again". Each is negated
            // here and negated back below, so the round trip keeps the value. For example,
            // SavePropertiesDontAskAgain true gives ShowSavePropertiesDialog false, and if the
            // user leaves it unchanged it is stored back as true.
            dlg.ShowSavePropertiesDialog = !UserPreferences.SavePropertiesDontAskAgain;
            dlg.ShowContentUpdatePasswordClearedDialog = UserPreferences.DisplayContentUpdatePasswordClearedWarning;
            dlg.ShowImageFileResizeDialog = UserPreferences.ShowImageFileResizeDialog;
            dlg.ResizeImageFiles = UserPreferences.ResizeImages;
            dlg.ShowFileOverwriteDialog = !UserPreferences.PublishOverwriteDontAskAgain;
            // The stored flag means "don't copy", while the dialog shows "copy and replace", hence
            // the negation.
            dlg.CopyReplaceDuplicateFiles = !UserPreferences.PublishOverwriteDontCopy;
            dlg.ShowSaveScheduleDialog = !UserPreferences.SaveScheduleDontAskAgain;
            dlg.ShowFileSystemReadWriteWarningsDialog = UserPreferences.DisplayReadWriteFileSystemRequiredWarning;
            dlg.ShowFileSystemReadOnlyWarningsDialog = UserPreferences.DisplayReadOnlyFileSystemRequiredWarning;
            dlg.Alignment = UserPreferences.LiveTextAlignment;
            dlg.FontPath = UserPreferences.LiveTextFont;
            dlg.FontSize = UserPreferences.LiveTextFontSize;
            dlg.ForegroundTextColor = UserPreferences.LiveTextForegroundTextColor;
            dlg.BackgroundTextColor = UserPreferences.LiveTextBackgroundTextColor;
            dlg.BackgroundColorSpecified = UserPreferences.LiveTextBackgroundColorSpecified;
            dlg.EnableBackups = UserPreferences.EnableBackups;
            dlg.BackupFrequency = UserPreferences.BackupFrequency;
            dlg.BackupMaximumNumberOfFiles = UserPreferences.BackupMaximumNumberOfFiles;
            dlg.LimitStorageSpace = UserPreferences.LimitStorageSpace;
            dlg.SpaceLimitedByAbsoluteSize = UserPreferences.SpaceLimitedByAbsoluteSize;
            dlg.PublishedDataSizeLimitMB = UserPreferences.PublishedDataSizeLimitMB;
            dlg.DynamicDataSizeLimitMB = UserPreferences.DynamicDataSizeLimitMB;
            dlg.HTMLDataSizeLimitMB = UserPreferences.HTMLDataSizeLimitMB;
            dlg.HTMLLocalStorageSizeLimitMB = UserPreferences.HTMLLocalStorageSizeLimitMB;
            dlg.HTMLIndexedDBSizeLimitMB = UserPreferences.HTMLIndexedDBSizeLimitMB;
            dlg.PublishedDataSizeLimitPercentage = UserPreferences.PublishedDataSizeLimitPercentage;
            dlg.DynamicDataSizeLimitPercentage = UserPreferences.DynamicDataSizeLimitPercentage;
            dlg.HTMLDataSizeLimitPercentage = UserPreferences.HTMLDataSizeLimitPercentage;
            dlg.HTMLLocalStorageSizeLimitPercentage = UserPreferences.HTMLLocalStorageSizeLimitPercentage;
            dlg.HTMLIndexedDBSizeLimitPercentage = UserPreferences.HTMLIndexedDBSizeLimitPercentage;

            // Cancel leaves every preference as it was, writes nothing and keeps the current
            // backup schedule.
            if (dlg.ShowDialog() != true)
            {
                return;
            }

            // Each value is copied back in the same order it was read above, so adding a
            // preference means adding a line in both lists.
            UserPreferences.Volume = dlg.Volume;
            UserPreferences.LiveVideoTimeOnScreen = dlg.TimeOnScreen;
            UserPreferences.SlideTransition = dlg.Transition;
            UserPreferences.TransitionDuration = dlg.TransitionDuration;
            UserPreferences.SlideDelayInterval = dlg.SlideInterval;
            UserPreferences.Language = dlg.SignLanguage;
            UserPreferences.TimeoutEventDefaultValue = dlg.DefaultTimeoutValue;
            UserPreferences.EnableALROVIK = dlg.EnableALROVIK;
            UserPreferences.EnableLWS = dlg.EnableLWS;
            UserPreferences.EnableBonjour = dlg.EnableBonjour;
            UserPreferences.EnableSimpleFileNetworking = dlg.EnableSimpleFileNetworking;
            UserPreferences.UseBAProxyServer = dlg.UseBAProxyServer;
            UserPreferences.BAProxyServerAddress = dlg.BAProxyServerAddress;
            UserPreferences.BAProxyServerPort = dlg.BAProxyServerPort;
            UserPreferences.TransitionDisplayMode = dlg.TransitionDisplayMode;
            UserPreferences.TransitionDisplayLabelLocation = dlg.TransitionLabelLocation;
            UserPreferences.ExecuteNewSignInitialFolder = dlg.ExecuteNewSignInitialFolder;
            UserPreferences.SavePropertiesDontAskAgain = !dlg.ShowSavePropertiesDialog;
            UserPreferences.DisplayContentUpdatePasswordClearedWarning = dlg.ShowContentUpdatePasswordClearedDialog;
            UserPreferences.ShowImageFileResizeDialog = dlg.ShowImageFileResizeDialog;
            UserPreferences.ResizeImages = dlg.ResizeImageFiles;
            UserPreferences.PublishOverwriteDontAskAgain = !dlg.ShowFileOverwriteDialog;
            UserPreferences.PublishOverwriteDontCopy = !dlg.CopyReplaceDuplicateFiles;
            UserPreferences.SaveScheduleDontAskAgain = !dlg.ShowSaveScheduleDialog;
            UserPreferences.DisplayReadWriteFileSystemRequiredWarning = dlg.ShowFileSystemReadWriteWarningsDialog;
            UserPreferences.DisplayReadOnlyFileSystemRequiredWarning = dlg.ShowFileSystemReadOnlyWarningsDialog;
            UserPreferences.LiveTextAlignment = dlg.Alignment;
            UserPreferences.LiveTextFont = dlg.FontPath;
            UserPreferences.LiveTextFontSize = dlg.FontSize;
            UserPreferences.LiveTextForegroundTextColor = dlg.ForegroundTextColor;
            UserPreferences.LiveTextBackgroundTextColor = dlg.BackgroundTextColor;
            UserPreferences.LiveTextBackgroundColorSpecified = dlg.BackgroundColorSpecified;
            UserPreferences.EnableBackups = dlg.EnableBackups;
            UserPreferences.BackupFrequency = dlg.BackupFrequency;
            UserPreferences.BackupMaximumNumberOfFiles = dlg.BackupMaximumNumberOfFiles;
            UserPreferences.LimitStorageSpace = dlg.LimitStorageSpace;
            UserPreferences.SpaceLimitedByAbsoluteSize = dlg.SpaceLimitedByAbsoluteSize;
            UserPreferences.PublishedDataSizeLimitMB = dlg.PublishedDataSizeLimitMB;
            UserPreferences.DynamicDataSizeLimitMB = dlg.DynamicDataSizeLimitMB;
            UserPreferences.HTMLDataSizeLimitMB = dlg.HTMLDataSizeLimitMB;
            UserPreferences.HTMLLocalStorageSizeLimitMB = dlg.HTMLLocalStorageSizeLimitMB;
            UserPreferences.HTMLIndexedDBSizeLimitMB = dlg.HTMLIndexedDBSizeLimitMB;
            UserPreferences.PublishedDataSizeLimitPercentage = dlg.PublishedDataSizeLimitPercentage;
            UserPreferences.DynamicDataSizeLimitPercentage = dlg.DynamicDataSizeLimitPercentage;
            UserPreferences.HTMLDataSizeLimitPercentage = dlg.HTMLDataSizeLimitPercentage;
            UserPreferences.HTMLLocalStorageSizeLimitPercentage = dlg.HTMLLocalStorageSizeLimitPercentage;
            UserPreferences.HTMLIndexedDBSizeLimitPercentage = dlg.HTMLIndexedDBSizeLimitPercentage;
            // Preferences are written at once rather than only when the window closes, so a
            // confirmed change survives even if closing is later cancelled.
            UserPreferences.WriteUserPreferences();
            // Backups are rescheduled after the new backup settings have been stored.
            ScheduleBackups();
        }

        /// <summary>
        /// The running main window, for the dialogs, editors and publishers that reach it.
        /// </summary>
        public static Window1 GetInstance()
        {
            // Returns the most recently constructed window, or null before any window exists.
            return _instance;
        }

        /// <summary>
        /// Whether a presentation or a BrightWall is being edited.
        /// </summary>
        public BsDevice ActiveBAItem { get; set; }

        /// <summary>
        /// The main window as a Window, for code that looks resources up through it.
        /// </summary>
        public Window Window
        {
            // The getter returns this same object, typed only as Window.
            get { return this; }
        }

        /// <summary>
        /// "Untitled", or "Untitled N" with the first N whose presentation file is not in directory.
        /// </summary>
        public static string GetDefaultProjectName(string directory)
        {
            // Presentations and BrightWall presentations use the same naming rule and differ only
            // in the extension checked.
            return GetUnusedName(directory, ".bpf");
        }

        public static string GetDefaultVideoWallPresentationName(string directory)
        {
            return GetUnusedName(directory, ".bvw");
        }

        /// <summary>
        /// An example: if the directory holds Untitled.bpf and Untitled 1.bpf, the loop goes
        /// "Untitled", then "Untitled 1", then "Untitled 2", and stops there because Untitled 2.bpf
        /// is missing.
        /// </summary>
        private static string GetUnusedName(string directory, string extension)
        {
            string name = "Untitled";
            // A null or empty directory skips the loop, and the result is plain "Untitled" with no
            // file check. Only the given extension is checked, so a file with the same name and
            // another extension does not count.
            for (int n = 1; !string.IsNullOrEmpty(directory) && System.IO.File.Exists(System.IO.Path.Combine(directory, name + extension)); n++)
            {
                name = "Untitled " + n;
            }
            return name;
        }

        #region Drag start

        /// <summary>
        /// Rect.Empty means no press is recorded, either before the first mouse down or after
        /// ClearDragBoxFromMousePosition.
        /// </summary>
        private Rect _dragBoxFromMouseDown = Rect.Empty;

        /// <summary>
        /// Records, on mouse down in a list, the box around the pointer that it must leave before a
        /// move counts as a drag.
        /// </summary>
        public void lb_PreviewMouseDown(object sender, MouseButtonEventArgs e)
        {
            IInputElement element = sender as IInputElement;
            // A sender that is not an input element has no coordinate space to measure the pointer
            // in, so any earlier box is dropped instead of being reused.
            if (element == null)
            {
                _dragBoxFromMouseDown = Rect.Empty;
                return;
            }
            Point position = e.GetPosition(element);
            // The box uses the system's minimum drag distances, so it follows the user's settings
            // instead of a fixed pixel count.
            Size dragSize = new Size(SystemParameters.MinimumHorizontalDragDistance, SystemParameters.MinimumVerticalDragDistance);
            // The box is centred on the pointer and is given in the sender's coordinates. For
            // example, with both distances 4 and a press at (100,50), the box runs from (98,48) to
            // (102,52). Moves are compared against it in that same coordinate space.
            _dragBoxFromMouseDown = new Rect(new Point(position.X - dragSize.Width / 2, position.Y - dragSize.Height / 2), dragSize);
        }

        /// <summary>
        /// Callers read the box recorded by the last mouse down in any list that uses
        /// lb_PreviewMouseDown, because one field is shared by all of them.
        /// </summary>
        public Rect GetDragBoxFromMousePosition()
        {
            return _dragBoxFromMouseDown;
        }

        public void ClearDragBoxFromMousePosition()
        {
            // Clearing it after a drag starts or ends means a later move is not measured against
            // an old press.
            _dragBoxFromMouseDown = Rect.Empty;
        }

        #endregion

        #region Network panels

        /// <summary>
        /// Shares the height of the network area among the expanded presentation lists.
        /// </summary>
        public void ResizePresentationsPanelVertically(bool presentationsExpanded, bool brightWallPresentationsExpanded, bool brightWallConfigurationsExpanded)
        {
            // The list and flag arrays are matched by index, so each flag must sit at the same
            // position as its list.
            ShareHeight(new[] { lvPresentations, lvBrightWallPresentations, lvBrightWallConfigurations },
                new[] { presentationsExpanded, brightWallPresentationsExpanded, brightWallConfigurationsExpanded });
        }

        /// <summary>
        /// Shares the height of the network area among the expanded unit group lists.
        /// </summary>
        public void ResizeUnitsPanelVertically(bool groupsExpanded, bool brightWallGroupsExpanded)
        {
            ShareHeight(new[] { lvGroups, lvBrightWallGroups }, new[] { groupsExpanded, brightWallGroupsExpanded });
        }

        private void ShareHeight(ListView[] lists, bool[] expanded)
        {
            // Only expanded lists take a share of the height. Collapsed lists keep whatever
            // MaxHeight they had before.
            int count = 0;
            foreach (bool isExpanded in expanded)
            {
                if (isExpanded) count++;
            }
            // With every list collapsed, nothing is changed, and the division below is never done
            // with a count of zero.
            if (count == 0) return;

            // the menu, the lines and about a header for every list stay outside the lists
            double available = LayoutRoot.ActualHeight - mainMenu.ActualHeight - functionLine.ActualHeight - tabLine.ActualHeight - 30 * (lists.Length + 2);
            double height = Math.Max(60, available / count);
            for (int i = 0; i < lists.Length; i++)
            {
                // Only MaxHeight is set, so a list with few rows can still be shorter than its
                // share.
                if (expanded[i]) lists[i].MaxHeight = height;
            }
        }

        #endregion

        // the shown zone keeps where its canvas is scrolled to, which SetZoomPanSettings restores
        private void interactiveScrollViewer_ScrollChanged(object sender, System.Windows.Controls.ScrollChangedEventArgs e)
        {
            // Every scroll, including the one that SetZoomPanSettings itself causes, is passed on
            // to the current content editor. Nothing is stored while no editor is set.
            if (_contentEditor != null) _contentEditor.UpdateZonePanSettings(e.HorizontalOffset, e.VerticalOffset);
        }

        /// <summary>
        /// Shows the interactive canvas at a zone's zoom and scroll position.
        /// </summary>
        public void SetZoomPanSettings(double zoomValue, double horizontalOffset, double verticalOffset)
        {
            // Zero, negative or unset zoom values fall back to 100%, so the canvas never scales to
            // nothing or flips.
            double zoom = zoomValue > 0 ? zoomValue : 1.0;
            // A LayoutTransform is used instead of a RenderTransform, so the scaled size feeds
            // into layout. The scroll viewer's extent then grows with the zoom, and the offsets
            // below can reach the whole zoomed canvas.
            interactiveCanvas.LayoutTransform = new System.Windows.Media.ScaleTransform(zoom, zoom);
            // Scrolling is restored only when the canvas sits directly inside a ScrollViewer.
            // Otherwise only the zoom is applied.
            ScrollViewer scrollViewer = interactiveCanvas.Parent as ScrollViewer;
            if (scrollViewer != null)
            {
                scrollViewer.ScrollToHorizontalOffset(horizontalOffset);
                scrollViewer.ScrollToVerticalOffset(verticalOffset);
            }
        }

        #region Interactive events

        /// <summary>
        /// The event kind whose button is down in the events toolbar ("timeoutEvent",
        /// "udpInputEvent"...), empty when none is.
        /// </summary>
        public string CurrentSelectedEvent
        {
            get
            {
                // The first checked RadioButton wins. Toolbar items that are not radio buttons,
                // such as separators, are skipped. Each button's Tag is expected to hold the
                // event-kind string.
                foreach (object item in tbEventsToolbar.Items)
                {
                    RadioButton rb = item as RadioButton;
                    if (rb != null && rb.IsChecked == true) return (string)rb.Tag;
                }
                return string.Empty;
            }
        }

        /// <summary>
        /// The user-defined event chosen in the events library while the user event button is
        /// down in the events toolbar.
        /// </summary>
        public UserDefinedEvent CurrentSelectedUserDefinedEvent
        {
            get
            {
                // Any other event button, or none at all, gives null, so callers cannot get a user
                // event while another kind is selected.
                if (CurrentSelectedEvent != "userEvent") return null;
                // The events library shows either the thumbnail list or the item list. The one
                // currently visible is the one the user chose from.
                ListBox list = lbUserEventThumbs.Visibility == Visibility.Visible ? lbUserEventThumbs : lbUserEventItems;
                // with none chosen, the first of the list
                InteractiveEvent interactiveEvent = (list.SelectedItem ?? (list.Items.Count > 0 ? list.Items[0] : null)) as InteractiveEvent;
                // The result is null when the list is empty, when its item is not an
                // InteractiveEvent, or when that event's BSEvent is not a UserDefinedEvent.
                return interactiveEvent == null ? null : interactiveEvent.BSEvent as UserDefinedEvent;
            }
        }

        #endregion

        #region Publish firmware

        /// <summary>
        /// The firmware update chosen for each player family for the next publish, and when the
        /// players apply it.
        /// </summary>
        public PublishFirmware.FirmwareUpdateType PublishFirmwareType { get; set; } = PublishFirmware.FirmwareUpdateType.Standard;

        /// <summary>
        /// Each property starts with its own new instance, so changing one family's settings leaves
        /// the other families unchanged.
        /// </summary>
        public PublishFirmware RaptorPublishFirmware { get; set; } = NewPublishFirmware("raptor");
        public PublishFirmware CobraPublishFirmware { get; set; } = NewPublishFirmware("cobra");
        public PublishFirmware PumaPublishFirmware { get; set; } = NewPublishFirmware("puma");
        public PublishFirmware PaganiPublishFirmware { get; set; } = NewPublishFirmware("pagani");
        public PublishFirmware PanteraPublishFirmware { get; set; } = NewPublishFirmware("pantera");
        public PublishFirmware ImpalaPublishFirmware { get; set; } = NewPublishFirmware("impala");
        public PublishFirmware MalibuPublishFirmware { get; set; } = NewPublishFirmware("malibu");
        public PublishFirmware PantherPublishFirmware { get; set; } = NewPublishFirmware("panther");
        public PublishFirmware CheetahPublishFirmware { get; set; } = NewPublishFirmware("cheetah");
        public PublishFirmware TigerPublishFirmware { get; set; } = NewPublishFirmware("tiger");
        public PublishFirmware BobcatPublishFirmware { get; set; } = NewPublishFirmware("bobcat");
        public PublishFirmware LynxPublishFirmware { get; set; } = NewPublishFirmware("lynx");

        /// <summary>
        /// The family name is the prefix of all four target file names. For example, "raptor" gives
        /// raptor-update.bsfw, raptor-update_different.bsfw, raptor-update_newer.bsfw and
        /// raptor-update_save.bsfw. The source starts as "none".
        /// </summary>
        private static PublishFirmware NewPublishFirmware(string family)
        {
            return new PublishFirmware
            {
                FirmwareUpdateSource = "none",
                FirmwareUpdateStandardTargetFileName = family + "-update.bsfw",
                FirmwareUpdateDifferentTargetFileName = family + "-update_different.bsfw",
                FirmwareUpdateNewerTargetFileName = family + "-update_newer.bsfw",
                FirmwareUpdateSaveTargetFileName = family + "-update_save.bsfw"
            };
        }

        #endregion

        #region Presentation tree

        /// <summary>
        /// Null whenever no tree window is open. The window's Closed handler sets it back to null.
        /// </summary>
        private BATreeView _presentationTree;

        /// <summary>
        /// Opens the tree of the presentation as it is now in a window of its own.
        /// </summary>
        private void ViewPresentationTreeCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            // Binding this command to PresentationOpen_CanExecute already disables it without a
            // presentation. This check also covers a direct call.
            if (Sign == null) return;
            // Only one tree window is kept open. The old one is closed before the field is
            // reassigned, so its Closed handler clears the field first and the new window stored
            // next is not wiped by the old one's handler.
            if (_presentationTree != null) _presentationTree.Close();

            // The tree is built from the Sign as it is at this moment. A later change to the
            // presentation needs the tree to be opened again.
            _presentationTree = new BATreeView(Sign) { Owner = this };
            // The handler reads the field and not the window it was attached to, so it must run
            // only while that window is still the one stored. The order of the two lines above
            // ensures this.
            _presentationTree.Closed += (s, args) => _presentationTree = null;
            _presentationTree.Show();
        }

        /// <summary>
        /// Expand, collapse and search from the main menu go to the open tree window.
        /// </summary>
        private void ExpandPresentationTreeCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ExecuteInPresentationTree(e.Command);
        }

        private void CollapsePresentationTreeCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ExecuteInPresentationTree(e.Command);
        }

        private void SearchPresentationTreeFwdCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ExecuteInPresentationTree(e.Command);
        }

        private void SearchPresentationTreeRevCommand_Executed(object sender, ExecutedRoutedEventArgs e)
        {
            ExecuteInPresentationTree(e.Command);
        }

        private void ExecuteInPresentationTree(ICommand command)
        {
            RoutedCommand routedCommand = command as RoutedCommand;
            // With no tree window open, the menu command does nothing. Commands that are not
            // routed commands cannot be retargeted and are ignored.
            if (_presentationTree == null || routedCommand == null) return;
            // The tree window is activated first, so the result of an expand or a search shows in
            // the window the user is now looking at.
            _presentationTree.Activate();
            // The same command object is raised with the tree window as its target, so that
            // window's own bindings handle it. Routing stays inside that window and does not come
            // back to the main window's bindings, so there is no loop.
            if (routedCommand.CanExecute(null, _presentationTree)) routedCommand.Execute(null, _presentationTree);
        }

        #endregion

        #region Recent files

        /// <summary>
        /// This caps both the stored list and the number of entries shown in the submenu.
        /// </summary>
        private const int MaxRecentFiles = 5;

        /// <summary>
        /// The presentations opened last, most recent first; the start dialog reads the same list.
        /// </summary>
        private readonly RecentFileList _recentPresentations = new RecentFileList("Software\\\\FenmeTec\\\\BrightAuthor", "p");

        private void AddRecentPresentation(string filePath)
        {
            // The same maximum is passed on every insert, so the list never grows past five
            // entries.
            _recentPresentations.InsertFile(filePath, MaxRecentFiles);
        }

        private void menuItemRecentFiles_SubmenuOpened(object sender, RoutedEventArgs e)
        {
            // The submenu is rebuilt every time it opens, so it always shows the list as it is
            // now, including removals made by RecentFile_Click.
            menuItemRecentFiles.Items.Clear();
            foreach (string filePath in _recentPresentations.RecentFiles(MaxRecentFiles))
            {
                // The header is shortened to 60 characters for display. The full path is kept in
                // Tag, where RecentFile_Click reads it back.
                MenuItem item = new MenuItem { Header = BrightAuthorUtils.GetShortenedFileName(filePath, 60), Tag = filePath };
                item.Click += RecentFile_Click;
                menuItemRecentFiles.Items.Add(item);
            }
            if (menuItemRecentFiles.Items.Count == 0)
            {
                // With no recent files, a single disabled "None" entry keeps the submenu from
                // opening empty.
                menuItemRecentFiles.Items.Add(new MenuItem { Header = BrightAuthorUtils.GetLocalizedString("None"), IsEnabled = false });
            }
        }

        private void RecentFile_Click(object sender, RoutedEventArgs e)
        {
            string filePath = (string)((MenuItem)sender).Tag;
            // A file that has been moved or deleted since it was listed is reported by its full
            // path and dropped from the list. It is not opened.
            if (!System.IO.File.Exists(filePath))
            {
                MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("WasNotFound"), filePath), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                _recentPresentations.RemoveFile(filePath, MaxRecentFiles);
                return;
            }
            OpenPresentationFile(filePath);
        }

        #endregion

        /// <summary>
        /// Closing this way raises Closing, so the same save prompts and preference writing apply
        /// as closing from the title bar.
        /// </summary>
        private void MenuItemExit_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }

        private void MenuItemAbout_Click(object sender, RoutedEventArgs e)
        {
            // The dialog is modal and owned by the main window, and nothing is read from it after
            // it closes.
            AboutBrightAuthorDlg dlg = new AboutBrightAuthorDlg();
            dlg.Owner = this;
            dlg.ShowDialog();
        }

        /// <summary>
        /// Holds a display label and an untyped object. Whoever reads Item must cast it to the type
        /// that was stored.
        /// </summary>
        private class BreadcrumbItem
        {
            public string Label { get; set; }
            public Object Item { get; set; }
        }
        /// <summary>
        /// Groups the content element of a secondary tab with the arrow image and label of its
        /// header, so they can be handled as one unit.
        /// </summary>
        private class SecondaryTabData
        {
            public UIElement UIElement { get; set; }
            public Image TabArrow { get; set; }
            public Label TabLabel { get; set; }
        }
    }
}
