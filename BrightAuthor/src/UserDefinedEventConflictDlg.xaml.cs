/*
 * Asks the user how to handle a conflict with an existing user-defined event, offering
 * copy-and-replace or don't-copy. A checkbox lets the user apply the same choice to the remaining
 * conflicts. Copy-and-replace makes ShowDialog return true. Don't-copy returns false and also sets
 * NoPressed, which separates that choice from simply closing the window.
 */
using System;
using System.Windows;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for UserDefinedEventConflictDlg.xaml
    /// </summary>
    public partial class UserDefinedEventConflictDlg : Window
    {
        public bool NoPressed { get; set; }

        public UserDefinedEventConflictDlg(string userDefinedEventName, int numRemainingConflicts)
        {
            InitializeComponent();

            txtBlockUserDefinedEventName.Text = userDefinedEventName;

            NoPressed = false;

            // For example, 1 shows the singular text, 3 formats the plural text with "3", and 0 or
            // fewer hides the checkbox.
            if (numRemainingConflicts == 1)
                cbUseSameOperationForRemainingFiles.Content = BrightAuthorUtils.GetLocalizedString("DoThisRemainingConflict");
            else if (numRemainingConflicts > 1)
            {

                String localized = BrightAuthorUtils.GetLocalizedString("DoThisRemainingConflicts");
                String msg = String.Format(localized, numRemainingConflicts.ToString());
                cbUseSameOperationForRemainingFiles.Content = msg;

            }
            
           else
                cbUseSameOperationForRemainingFiles.Visibility = Visibility.Collapsed;
        }

        public bool UseSameOperationForRemainingFiles
        {
            get { return cbUseSameOperationForRemainingFiles.IsChecked.Value; }
        }

        private void btnCopyAndReplace_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        private void btnDontCopy_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = false;
            // Closing the window any other way leaves this false, even though ShowDialog also
            // returns false then.
            this.NoPressed = true;
        }
    }
}
