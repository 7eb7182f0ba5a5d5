/*
 * Shows a modal dialog that asks how to back up a presentation. Its heading is a localized format
 * string filled with the presentation name. After OK sets DialogResult to true, the caller reads
 * OverwritePresentation to learn the choice.
 */
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for BackupFileDlg.xaml
    /// </summary>
    public partial class BackupFileDlg : Window
    {
        public BackupFileDlg(string presentationName, bool permitOverwrite)
        {
            InitializeComponent();

            string fmt = BrightAuthorUtils.GetLocalizedString("BackupOfPresentation");
            tbPresentation.Text = string.Format(fmt, presentationName);

            // When overwriting is not permitted, saving to a new location is preselected and the
            // overwrite option is hidden, so the user cannot pick it.
            if (!permitOverwrite) {
                rbSaveToNewLocation.IsChecked = true;
                rbOverwriteOriginal.Visibility = Visibility.Collapsed;
            }
        }

        /// <summary>
        /// Called when the OK button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        public bool OverwritePresentation
        {
            // Reports the checked state of the overwrite option, which is the only choice this
            // dialog hands back.
            get { return (bool)rbOverwriteOriginal.IsChecked; }
        }
    }
}
