/*
 * Shows a presentation's name, file path and last write time, and reports whether the user chose
 * to open the recovered file.
 */
using System;
using System.Windows;

namespace BrightAuthor
{
    public partial class RecoveryDlg : Window
    {
        public RecoveryDlg(string presentationName, string filePath, DateTime? dt)
        {
            InitializeComponent();

            tbPresentationName.Text = presentationName;
            tbFilePath.Text = filePath;
            // Callers must pass a non-null time, because reading Value on an empty nullable
            // throws.
            tbLastWriteTime.Text = dt.Value.ToString();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }

        public bool Recover
        {
            // True when the radio button for opening the recovered file is checked at close.
            get { return rbOpenRecoveredFile.IsChecked.Value; }
        }
    }
}
