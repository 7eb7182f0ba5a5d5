/*
 * Asks for a user name and password for the unit named in the title and exposes both as read-only
 * properties once the dialog is accepted with OK.
 */
using System.Windows;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for LocalFenmeTecCredentialsDlg.xaml
    /// </summary>
    public partial class LocalFenmeTecCredentialsDlg : Window
    {
        public LocalFenmeTecCredentialsDlg(string unitLabel)
        {
            InitializeComponent();
            // The unit label is formatted into a localized prompt, and the user name box takes
            // focus first.
            string text = string.Format(BrightAuthorUtils.GetLocalizedString("SpecifyUserNamePasswordFor"), unitLabel);
            this.lblTitle.Content = text;
            this.txtBoxUserName.Focus();
        }

        public string UserName
        {
            get
            {
                return this.txtBoxUserName.Text;
            }
        }

        public string Password
        {
            get
            {
                return this.txtBoxPassword.Password;
            }
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
