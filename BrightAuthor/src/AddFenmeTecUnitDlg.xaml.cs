/*
 * Dialog for entering the IP address of a unit. The text box is bound to this window, so
 * IPAddress's setter validates what is typed. OK first pushes the text through the binding and
 * closes only if the box is left without a validation error.
 */
using System;
using System.Windows;

namespace BrightAuthor
{
	/// <summary>
	/// Interaction logic for AddFenmeTecUnitDlg.xaml
	/// </summary>
    public partial class AddFenmeTecUnitDlg : Window
    {
        /// <summary>
        /// Holds the last value the setter accepted; it is null until a value is set.
        /// </summary>
        private String _ipAddress;
        public String IPAddress
        {
            get
            {
                return _ipAddress;
            }
            set
            {
                System.Net.IPAddress parsedAddress;
                // An empty box adds nothing and padding is trimmed by the caller, so both pass.
                if (!string.IsNullOrWhiteSpace(value) && !System.Net.IPAddress.TryParse(value.Trim(), out parsedAddress))
                    throw new ArgumentException("Invalid IP address.");
                _ipAddress = value;
            }
        }
        public AddFenmeTecUnitDlg()
		{
			this.InitializeComponent();
            txtBoxIPAddress.Focus();
            // Making the window the binding source is what lets the text box's binding reach
            // IPAddress.
            txtBoxIPAddress.DataContext = this;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (!this.ValueIsValid(this.txtBoxIPAddress))
                return;

            this.DialogResult = true;
        }

        bool ValueIsValid(System.Windows.Controls.TextBox tb)
        {
            // UpdateSource forces the current text into IPAddress now, so a rejected address sets
            // the box's error state before it is checked on the next line.
            tb.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty).UpdateSource();
            if (System.Windows.Controls.Validation.GetHasError(tb))
            {
                tb.Focus();
                return false;
            }
            return true;
        }
    }
}
