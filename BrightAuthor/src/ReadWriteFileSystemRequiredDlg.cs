/*
 * Shows the same localized file system warning as the read-only dialog, naming the existing file
 * system. It reports whether the user answered yes and whether the "always show" box was checked.
 */
using System.Windows;

namespace BrightAuthor
{
    public partial class ReadWriteFileSystemRequiredDlg : Window
    {
        private bool _yesPressed;

        public ReadWriteFileSystemRequiredDlg(string existingFileSystem)
        {
            InitializeComponent();

            string message = BrightAuthorUtils.GetLocalizedString("FileSystemWarning");
            tbFWMessage1.Text = string.Format(message, existingFileSystem);
        }

        private void yesButton_Click(object sender, RoutedEventArgs e)
        {
            _yesPressed = true;
            DialogResult = true;
        }

        private void noButton_Click(object sender, RoutedEventArgs e)
        {
            _yesPressed = false;
            // DialogResult is true for either button; only YesPressed carries the user's choice.
            DialogResult = true;
        }

        public bool YesPressed
        {
            get { return _yesPressed; }
        }

        public bool AlwaysShowMessage
        {
            get { return cbAlwaysShowMessage.IsChecked.Value; }
        }
    }
}
