/*
 * A modal notice that OK closes with a true result; the caller can then read whether the
 * always-show check box was ticked.
 */
using System.Windows;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for ContentUpdatePasswordClearedDlg.xaml
    /// </summary>
    public partial class ContentUpdatePasswordClearedDlg : Window
    {
        public ContentUpdatePasswordClearedDlg()
        {
            InitializeComponent();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        public bool AlwaysShowMessage
        {
            get
            {
                return this.cbAlwaysShowMessage.IsChecked.Value;
            }
        }
    }
}
