/*
 * Shows five logging checkboxes filled in from UserPreferences and writes their states back to
 * UserPreferences only when OK is clicked. Each private property maps one preference to one
 * checkbox. The constructor loads the preferences through the property setters, and the OK handler
 * saves them through the getters. Closing the dialog any other way leaves the stored preferences
 * unchanged.
 */
using System.Windows;

namespace BrightAuthor
{
    public partial class SpecifyLoggingDlg : Window
    {
        public SpecifyLoggingDlg()
        {
            // This must run first, because it creates the checkbox controls that the property
            // setters below write to.
            InitializeComponent();

            this.PlaybackLoggingEnabled = UserPreferences.PlaybackLoggingEnabled;
            this.EventLoggingEnabled = UserPreferences.EventLoggingEnabled;
            this.DiagnosticLoggingEnabled = UserPreferences.DiagnosticLoggingEnabled;
            this.StateLoggingEnabled = UserPreferences.StateLoggingEnabled;
            this.VariableLoggingEnabled = UserPreferences.VariableLoggingEnabled;
        }

        /// <summary>
        /// The getter and setter pass straight through to the checkbox, so the checkbox itself
        /// holds the value. The four properties below follow the same pattern.
        /// </summary>
        private bool PlaybackLoggingEnabled
        {
            get
            {
                return (this.cbEnablePlaybackLogging.IsChecked.Value);
            }
            set
            {
                this.cbEnablePlaybackLogging.IsChecked = value;
            }
        }

        private bool EventLoggingEnabled
        {
            get
            {
                return (this.cbEnableEventLogging.IsChecked.Value);
            }
            set
            {
                this.cbEnableEventLogging.IsChecked = value;
            }
        }

        private bool DiagnosticLoggingEnabled
        {
            get
            {
                return (this.cbEnableDiagnosticLogging.IsChecked.Value);
            }
            set
            {
                this.cbEnableDiagnosticLogging.IsChecked = value;
            }
        }

        private bool VariableLoggingEnabled
        {
            get
            {
                return (this.cbEnableVariableLogging.IsChecked.Value);
            }
            set
            {
                this.cbEnableVariableLogging.IsChecked = value;
            }
        }

        private bool StateLoggingEnabled
        {
            get
            {
                return (this.cbEnableStateLogging.IsChecked.Value);
            }
            set
            {
                this.cbEnableStateLogging.IsChecked = value;
            }
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            UserPreferences.PlaybackLoggingEnabled = this.PlaybackLoggingEnabled;
            UserPreferences.EventLoggingEnabled = this.EventLoggingEnabled;
            UserPreferences.DiagnosticLoggingEnabled = this.DiagnosticLoggingEnabled;
            UserPreferences.StateLoggingEnabled = this.StateLoggingEnabled;
            UserPreferences.VariableLoggingEnabled = this.VariableLoggingEnabled;

            // Setting DialogResult closes the window and makes ShowDialog return true, after all
            // five preferences have been saved.
            this.DialogResult = true;
        }


    }
}
