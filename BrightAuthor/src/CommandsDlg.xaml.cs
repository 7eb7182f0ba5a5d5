/*
 * Hosts two command-list controls, one for entry commands and one for exit commands, and exposes
 * their FenmeTecCmd lists to the caller as properties. The constructor restores the dialog's saved
 * rectangle from application settings. On load the dialog is placed at a fixed offset from its
 * owner. OK closes the dialog only when both lists validate. Closing writes the current position
 * and size back to settings, so the next construction starts from them.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for CommandsDlg.xaml
    /// </summary>
    public partial class CommandsDlg : Window
    {
        /// <summary>
        /// Holds the target position and size. It is seeded from the saved settings rectangle and
        /// updated again in Window_Loaded.
        /// </summary>
        DialogTargetLocation _dialogTargetLocation = new DialogTargetLocation();

        public CommandsDlg()
        {
            InitializeComponent();

            _dialogTargetLocation.Initialize(Properties.Settings.Default.CommandsDlgRect);
            _dialogTargetLocation.InitializeDialogPositionAndSize(this);
        }
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Entry commands are checked first. If either list fails validation the handler
            // returns without setting DialogResult, so the dialog stays open.
            if (!entryCommands.Validate())
                return;

            if (!exitCommands.Validate())
                return;

            DialogResult = true;
        }
        /// <summary>
        /// Passes straight through to the entry commands control, so setting it before showing
        /// fills that list and reading it afterwards returns that control's list.
        /// </summary>
        public List<FenmeTecCmd> FenmeTecEntryCmds
        {
            get
            {
                return entryCommands.FenmeTecCmds;
            }
            set
            {
                entryCommands.FenmeTecCmds = value;
            }
        }

        public List<FenmeTecCmd> FenmeTecExitCmds
        {
            get
            {
                return exitCommands.FenmeTecCmds;
            }
            set
            {
                exitCommands.FenmeTecCmds = value;
            }
        }

        /// <summary>
        /// Needs Owner to be set, because its position is read here. For an owner at Left 100, Top
        /// 50 the dialog goes to 120, 82, replacing the position applied in the constructor.
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            this.Left = _dialogTargetLocation.X = Owner.Left + 20;
            this.Top = _dialogTargetLocation.Y = Owner.Top + 32;

            BrightAuthorUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
        }

        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            // When SizeToContent is Manual, the local values of the default scroll viewer sizes
            // are cleared on both controls, so those properties fall back to their other value
            // sources.
            if ((sender as Window).SizeToContent == System.Windows.SizeToContent.Manual)
            {
                entryCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultHeightProperty);
                entryCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultWidthProperty);
                exitCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultHeightProperty);
                exitCommands.ClearValue(FenmeTecCommands.ScrollViewerDefaultWidthProperty);
            }
        }

        private void Window_Closing(object sender, CancelEventArgs e)
        {
            // Saved on every close, whether by OK or cancel, and read back by the constructor next
            // time.
            Properties.Settings.Default.CommandsDlgRect = BrightAuthorUtils.GetDialogPositionAndSize(sender as Window);
            Properties.Settings.Default.Save();
        }
    }
}
