/*
 * Asks whether to save the schedule, offering OK, No and a cancel path, plus a don't-ask-again
 * checkbox read through DontAskAgain.
 */
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for SaveScheduleDlg.xaml
    /// </summary>
    public partial class SaveScheduleDlg : System.Windows.Window
    {
        public bool CancelPressed
        {
            get;
            set;
        }

        public SaveScheduleDlg()
        {
            InitializeComponent();
            // CancelPressed starts true, so closing without OK or No reports a cancel. Both
            // buttons clear it, which lets the caller tell No (DialogResult false) apart from a
            // cancel.
            this.CancelPressed = true;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
            this.CancelPressed = false;
        }

        private void noButton_Click(object sender, RoutedEventArgs e)
        {
            this.CancelPressed = false;
            this.DialogResult = false;
        }

        public bool DontAskAgain
        {
            get
            {
                return (bool)this.cbDontAsk.IsChecked;
            }
        }
    }
}
