/*
 * Wraps an embedded commands control, sets it up to show time codes and relabels its header. OK
 * closes the dialog only when the control validates, and the command list passes straight through
 * to the control.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;

namespace BrightAuthor
{
	/// <summary>
	/// Interaction logic for VideoTimeCodeEventsDlg.xaml
	/// </summary>
    public partial class VideoTimeCodeEventsDlg : Window
    {
        public VideoTimeCodeEventsDlg()
        {
            InitializeComponent();
            // Turns on the time code column of the embedded control, which separates it from other
            // uses of that control.
            commands.DisplayTimeCode = true;

            commands.tbCommandsHeader.Text = BrightAuthorUtils.GetLocalizedString("VideoTimeCodeEventsTimeCodeEvents");
            commands.tbCommandsHeader.FontSize = 16;
            commands.lblAddCommand.Content = BrightAuthorUtils.GetLocalizedString("VideoTimeCodeEventsAddTimeCode");
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            bool isValid = commands.Validate();

            // On a validation failure the dialog stays open.
            if (!isValid) return;

            DialogResult = true;

        }

        /// <summary>
        /// Forwards directly to the control without copying, so the getter returns whatever list
        /// the control currently holds.
        /// </summary>
        public List<TimedFenmeTecCmd> TimedFenmeTecCmds
        {
            set
            {
                commands.TimedFenmeTecCmds = value;
            }
            get
            {
                return commands.TimedFenmeTecCmds;
            }
        }
    }

}
