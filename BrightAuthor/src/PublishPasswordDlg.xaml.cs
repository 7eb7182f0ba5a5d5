/*
 * Collects the user's publish password choices in a modal window. The constructor shows one of two
 * panels depending on whether the dialog is for a USB content update or for a presentation
 * publish. After the OK handler sets DialogResult to true, callers read the chosen mode and
 * passwords back through the properties.
 */
namespace BrightAuthor
{
    using System.Windows;

    /// <summary>
    /// Interaction logic for PublishPasswordDlg.xaml
    /// </summary>
    public partial class PublishPasswordDlg : Window
    {
        public PublishPasswordDlg(bool publishForUsbUpdate)
        {
            this.InitializeComponent();

            // if this dialog box is for setting a usb content update password
            if (publishForUsbUpdate)
            {
                spUsbContentPublish.Visibility = Visibility.Visible;
                spPresentationPublish.Visibility = Visibility.Collapsed;
            }
            else
            {
                spUsbContentPublish.Visibility = Visibility.Collapsed;
                spPresentationPublish.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Setting DialogResult to true on a window shown with ShowDialog closes it and makes that
        /// call return true.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        public PublishPasswordType PresentationPublishPassword
        {
            get
            {
                // IsChecked is a nullable bool, so comparing with true treats null as unchecked;
                // if neither the clear nor the set button is checked, the getter falls back to
                // KeepPassword.
                if (rbClearPassword.IsChecked == true)
                    return PublishPasswordType.ClearPassword;
                else if (rbSetPassword.IsChecked == true)
                    return PublishPasswordType.SetPassword;
                else
                    return PublishPasswordType.KeepPassword;
            }

            set
            {
                switch (value)
                {
                    case PublishPasswordType.SetPassword:
                        rbSetPassword.IsChecked = true;
                        break;

                    case PublishPasswordType.ClearPassword:
                        rbClearPassword.IsChecked = true;
                        break;

                    // Any value other than SetPassword or ClearPassword, KeepPassword included,
                    // selects the keep option.
                    default:
                        rbKeepPassword.IsChecked = true;
                        break;
                }
            }
        }
        public string UsbContentPassword
        {
            get
            {
                return txtBoxUsbUpdatePassword.Text;
            }

            set
            {
                txtBoxUsbUpdatePassword.Text = value;
            }
        }

        public string PresentationPassword
        {
            get
            {
                // The presentation password is read from the control's Password property, while
                // the USB password comes from a plain Text property.
                return txtBoxPresentationPassword.Password;
            }

            set
            {
                txtBoxPresentationPassword.Password = value;
            }
        }


    }
}
