/*
 * Collects proxy sign-in credentials in a modal window: user name, domain, password and a remember
 * flag. The caller can prefill the user name, domain and remember flag before showing it, then
 * read every value back after OK sets DialogResult to true. The password cannot be prefilled and
 * is read only as a SecureString from the password box.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Animation;
using System.Security;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for BAProxySignIn.xaml
    /// </summary>
    public partial class BAProxySignin : Window
    {
        public BAProxySignin()
        {
            InitializeComponent();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        public string UserName
        {
            get {
                return txtBoxUserName.Text;
            }

            set {
                txtBoxUserName.Text = value;
            }
        }

        public SecureString Password
        {
            get {
                return txtBoxPassword.SecurePassword;
            }
        }

        public string Domain
        {
            get {
                return txtBoxDomain.Text;
            }

            set {
                txtBoxDomain.Text = value;
            }
        }

        public bool RememberCredentials
        {
            get {
                return (bool)cbRemember.IsChecked;
            }

            set {
                cbRemember.IsChecked = value;
            }
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // A returning user with remembered credentials and a prefilled user name only needs to
            // type the password, so focus goes there; in every other case focus starts on the user
            // name box.
            bool userNamePopulated = RememberCredentials && !string.IsNullOrEmpty(txtBoxUserName.Text);

            if (userNamePopulated)
                txtBoxPassword.Focus();
            else
                txtBoxUserName.Focus();
        }
    }
}
