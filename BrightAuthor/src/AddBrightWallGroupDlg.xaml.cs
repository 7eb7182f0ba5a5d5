/*
 * Dialog for creating a BrightWall group from a name and an existing BrightWall configuration.
 * When the window loads, the configurations are fetched through BSNAPIInterface while a wait
 * dialog is shown, and they are bound to the combo box. OK closes the dialog only once a
 * configuration is selected; the caller then reads BrightWallGroupName and
 * BrightWallConfiguration.
 */
using System;
using System.Collections.ObjectModel;
using System.Windows;
using BrightAuthor.CalveTor;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for AddBrightWallGroupDlg.xaml
    /// </summary>

    public partial class AddBrightWallGroupDlg : Window
    {
        /// <summary>
        /// Backing list for the combo box, filled once in Window_Loaded.
        /// </summary>
        ObservableCollection<BrightWallConfiguration> _brightWallConfigurations = new ObservableCollection<BrightWallConfiguration>();
        private NetworkMgr _networkMgr;

        public AddBrightWallGroupDlg()
		{
            _networkMgr = NetworkMgr.GetInstance();

            this.InitializeComponent();
        }

        /// <summary>
        /// A group is made on a configuration: OK with none chosen keeps the dialog open.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (BrightWallConfiguration == null)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("BrightWallConfigurationRequired"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Stop);
                return;
            }
            this.DialogResult = true;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // populate bw configurations
            PleaseWaitDlg pleaseWaitDlg = new PleaseWaitDlg();
            pleaseWaitDlg.Owner = this;
            pleaseWaitDlg.Show();
            try
            {
                // This call blocks the UI thread; the wait dialog stays up until the finally block
                // closes it, whether the fetch succeeds or fails.
                PagedBrightWallConfigurationList configurations = BSNAPIInterface.GetBrightWallConfigurations();
                foreach (BrightWallConfiguration configuration in configurations.Items)
                {
                    _brightWallConfigurations.Add(configuration);
                }
            }
            catch (Exception ex)
            {
                // On failure the full exception goes to trace output and the user only sees a
                // localized message; any configurations added before the failure stay in the list.
                System.Diagnostics.Trace.WriteLine(ex.ToString());
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ErrorAccessingBrightWalls"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Stop);
            }
            finally
            {
                pleaseWaitDlg.Close();
            }

            // The source is bound after the try block, so the combo box is populated even after an
            // error, possibly with an empty list.
            cbConfigurations.ItemsSource = _brightWallConfigurations;
        }

        public String BrightWallGroupName
        {
            get
            {
                return txtBoxBrightWallGroupName.Text;
            }
        }
        public BrightWallConfiguration BrightWallConfiguration
        {
            get
            {
                // Returns null when nothing is selected; OK then keeps the dialog open.
                if (cbConfigurations.SelectedIndex < 0)
                    return null;

                // Items is indexed directly, so the cast relies on the items source holding only
                // BrightWallConfiguration objects.
                BrightWallConfiguration brightWallConfiguration = (BrightWallConfiguration)(cbConfigurations.Items[cbConfigurations.SelectedIndex]);
                return brightWallConfiguration;
            }
        }
    }
}
