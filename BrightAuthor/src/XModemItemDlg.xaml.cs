/*
 * Collects the settings of an XModem item: state name, retry count, file path and serial port. The
 * state name and retries are bound through DataContext to this window's own properties, which are
 * backed by plain fields. The file path and port read and write the controls directly. OK closes
 * the dialog only after both bound text boxes pass validation.
 */
using System.Windows;
using System.Windows.Controls;
using System.IO;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for XModemItemDlg
    /// </summary>
    public partial class XModemItemDlg : Window
    {
        private string _stateName;

        private string _numberOfRetries;

        public XModemItemDlg()
        {
            InitializeComponent();

            // Pointing both boxes at the window lets their XAML bindings resolve to StateName and
            // NumberOfRetries.
            txtBoxStateName.DataContext = this;
            txtBoxNumberOfRetries.DataContext = this;

            txtBoxStateName.Focus();
        }

        /// <summary>
        /// Forces the text into the bound property so validation rules run. The box gets focus if
        /// it fails.
        /// </summary>
        private bool TextBoxEntryValid(TextBox txtBox)
        {
            txtBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();

            if (Validation.GetHasError(txtBox))
            {
                txtBox.Focus();
                return false;
            }

            return true;
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDlg = new System.Windows.Forms.OpenFileDialog();
            // The file dialog opens in the last remembered XModem folder, and the folder of a
            // chosen file is stored for next time.
            openFileDlg.InitialDirectory = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.XModemFiles);

            if (openFileDlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.XModemFiles, Path.GetDirectoryName(openFileDlg.FileName));
                txtBoxFilePath.Text = openFileDlg.FileName;
            }
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // The state name is checked first, so when both boxes are invalid the focus lands on
            // it.
            if (!TextBoxEntryValid(txtBoxStateName))
                return;

            if (!TextBoxEntryValid(txtBoxNumberOfRetries))
                return;

            this.DialogResult = true;
        }

        public string StateName
        {
            get { return _stateName; }
            set { _stateName = value; }
        }

        public string FilePath
        {
            get { return txtBoxFilePath.Text; }
            set { txtBoxFilePath.Text = value; }
        }

        public string SerialPort
        {
            get
            {
                // A selection of -1 is mapped to the first item, so some Tag is always returned.
                int portIndex = (cbPort.SelectedIndex > 0) ? cbPort.SelectedIndex : 0;
                ComboBoxItem item = (ComboBoxItem)cbPort.Items[portIndex];
                return (string)item.Tag;
            }
            set
            {
                if (cbPort != null)
                {
                    // A value that matches no item's Tag selects the first port.
                    int selectedIndex = 0;

                    int index = 0;
                    foreach (ComboBoxItem item in cbPort.Items)
                    {
                        if ((string)item.Tag == value)
                        {
                            selectedIndex = index;
                            break;
                        }

                        index++;
                    }

                    cbPort.SelectedIndex = selectedIndex;
                }
            }
        }

        /// <summary>
        /// Kept as text; any numeric rule comes from the binding's validation, not from this
        /// property.
        /// </summary>
        public string NumberOfRetries
        {
            get { return _numberOfRetries; }
            set { _numberOfRetries = value; }
        }
   }
}
