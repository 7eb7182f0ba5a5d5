/*
 * Shows a read-only summary of one local unit: the constructor copies the unit's label, IP
 * address, model, firmware version and autorun version into text boxes, and OK closes the dialog
 * with a true result.
 */
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for LocalUnitInfoDlg.xaml
    /// </summary>
    public partial class LocalUnitInfoDlg : Window
    {
        public LocalUnitInfoDlg(LocalFenmeTec lbs)
        {
            InitializeComponent();

            txtBoxUnitID.Text = lbs.Label;
            txtBoxIPAddress.Text = lbs.IPAddress;
            txtBoxModel.Text = lbs.Model;
            txtBoxFirmwareVersion.Text = lbs.FirmwareVersion;
            txtBoxAutorunVersion.Text = lbs.AutorunVersion;
        }

        private void okButton_Click( object sender, RoutedEventArgs e )
        {
            DialogResult = true;
        }
    }
}
