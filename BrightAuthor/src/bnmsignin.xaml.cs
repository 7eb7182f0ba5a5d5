/*
 * Collects account name, user name, password, a remember flag and a sign-in mode in a modal
 * window. Every value can be prefilled by the caller, including the password as plain text. Each
 * value is read back after OK sets DialogResult to true.
 */
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for BNMSignIn.xaml
    /// </summary>
    public partial class BNMSignin : Window
    {
        public BNMSignin()
        {
            InitializeComponent();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        public string AccountName
        {
            get {
                return txtBoxAccount.Text;
            }

            set {
                txtBoxAccount.Text = value;
            }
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


        public string Password
        {
            get {
                // The password is exposed as a plain string from the password box, both for
                // reading and for prefilling.
                return txtBoxPassword.Password;
            }

            set {
                txtBoxPassword.Password = value;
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

        public bool AutoSignIn
        {
            get {
                return (bool)rbAutoSignIn.IsChecked;
            }

            set {
                // The two sign-in mode buttons are set to opposite states, so one mode is always
                // shown selected after assignment; the getter reads only the auto sign-in button.
                rbAutoSignIn.IsChecked = value;
                rbPromptForSignIn.IsChecked = !value;
            }
        }
    }
}
