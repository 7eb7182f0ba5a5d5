/*
 * Shows a notice with an "always show" checkbox; the caller reads the checkbox state through
 * AlwaysShowMessage after the dialog closes.
 */
using System.Windows;
using System.Windows.Controls;
using System.ServiceModel;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for MinimumCompatibleFWDlg.xaml
    /// </summary>
    public partial class MinimumCompatibleFWDlg : Window
    {
        public MinimumCompatibleFWDlg()
        {
            InitializeComponent();    
        }

        public bool AlwaysShowMessage {
            get {return cbAlwaysShowMessage.IsChecked.Value;}
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the window and makes ShowDialog return true.
            DialogResult = true;
        }
    }
}
