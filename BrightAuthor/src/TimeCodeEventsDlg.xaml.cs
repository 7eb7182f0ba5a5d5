/*
 * Edits a list of time-code commands through an embedded commands control, whose header and labels
 * are set to localized text. The window restores its saved bounds when built and saves them back
 * to user settings when closing. OK closes with a true result only after the control validates.
 */
using System.Windows;
using System.Collections.Generic;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for TimeCodeEventsDlg.xaml
    /// </summary>
    public partial class TimeCodeEventsDlg : Window
    {
        private DialogTargetLocation _dialogTargetLocation = new DialogTargetLocation();

        public TimeCodeEventsDlg(bool audio)
        {
            InitializeComponent();

            // The saved rectangle must be loaded before positioning so the dialog reopens where it
            // last closed.
            _dialogTargetLocation.Initialize(Properties.Settings.Default.VideoTimeCodeEventDlgRect);
            _dialogTargetLocation.InitializeDialogPositionAndSize(this);

            commands.tbCommandsHeader.Text = BrightAuthorUtils.GetLocalizedString("VideoTimeCodeEventsTimeCodeEvents");
            commands.tbCommandsHeader.FontSize = 16.0;
            commands.lblAddCommand.Content = BrightAuthorUtils.GetLocalizedString("VideoTimeCodeEventsAddTimeCode");
            commands.DisplayTimeCode = true;

            if (audio)
                Title = BrightAuthorUtils.GetLocalizedString("AddAudioTimeCodeTitle");

            if (NorvivexMgr.IsNorvivexBuild)
                commands.btnImportCommands.Visibility = Visibility.Visible;
        }

        private void okButton_Click(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            // A failed validation returns without setting DialogResult, so the window stays open
            // for correction.
            if (!commands.Validate())
                return;

            DialogResult = true;
        }

        /// <summary>
        /// Callers set the list before showing the dialog and read it back after OK.
        /// </summary>
        public List<TimedFenmeTecCmd> TimedFenmeTecCmds
        {
            get
            {
                return commands.TimedFenmeTecCmds;
            }

            set
            {
                commands.TimedFenmeTecCmds = value;
            }
        }

        private void Window_Loaded(System.Object sender, System.Windows.RoutedEventArgs e)
        {
            BrightAuthorUtils.DialogLayoutUpdated(this, _dialogTargetLocation);
        }

        private void Window_Closing(System.Object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Bounds are saved on every close, including cancel.
            Properties.Settings.Default.VideoTimeCodeEventDlgRect = BrightAuthorUtils.GetDialogPositionAndSize(sender as Window);
            Properties.Settings.Default.Save();
        }
    }
}
