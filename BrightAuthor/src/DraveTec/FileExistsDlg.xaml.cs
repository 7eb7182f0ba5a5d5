/*
 * Lets the user decide what to do when a file being copied collides with one already present,
 * showing the incoming network file's size and date beside those of the existing file. The caller
 * sets the write-only properties after construction, and each setter only pushes text into the
 * controls. The caller then shows the dialog and reads CopyAndReplace and
 * SameActionForRemainingConflicts once it closes. Controls ending in 1 describe the network file
 * and those ending in 2 describe the existing file.
 */
using System;
using System.Windows;
using System.Windows.Controls;


namespace DraveTec
{
    /// <summary>
    /// Interaction logic for FileExistsDlg.xaml
    /// </summary>
    public partial class FileExistsDlg : Window
    {
        public FileExistsDlg()
        {
            InitializeComponent();
        }

        private void btnOK_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        public string FileName
        {
            set
            {
                // Both columns get the same name, because the two files being compared share it.
                tbFileName1.Text = value;
                tbFileName2.Text = value;
            }
        }

        public double NetworkFileLength
        {
            set
            {
                // The number is formatted with its default ToString and inserted into the SizeInKB
                // format string; no conversion happens here, so the value appears exactly as the
                // caller passed it.
                string networkFileLength = string.Format(DraveTecUtils.GetLocalizedString("SizeInKB"), value.ToString());
                tbSize1.Text = networkFileLength;
            }
        }

        public DateTime NetworkLastModifiedDate
        {
            set
            {
                tbLastModified1.Text = value.ToString();
            }
        }

        public double ExistingFileLength
        {
            set
            {
                string existingFileLength = string.Format(DraveTecUtils.GetLocalizedString("SizeInKB"), value.ToString());
                tbSize2.Text = existingFileLength;
            }
        }

        public DateTime ExistingFileLastModifiedDate
        {
            set
            {
                tbLastModified2.Text = value.ToString();
            }
        }

        public int NumRemainingFiles
        {
            set
            {
                // Zero hides the checkbox entirely and one uses the singular text. Any other count
                // goes into the plural format string, so 4 shows the DoThisRemainingConflicts text
                // with "4" filled in.
                if (value == 0)
                {
                    cbDoThisForAdditionalConflicts.Visibility = Visibility.Collapsed;
                }
                else if (value == 1)
                {
                    cbDoThisForAdditionalConflicts.Content = DraveTecUtils.GetLocalizedString("DoThisRemainingConflict");
                }
                else
                {
                    string countString = string.Format(DraveTecUtils.GetLocalizedString("DoThisRemainingConflicts"), value.ToString());
                    cbDoThisForAdditionalConflicts.Content = countString;
                }
            }
        }

        public bool CopyAndReplace
        {
            get
            {
                // Reports only whether the replace radio button is checked; it is meant to be read
                // after the dialog has closed.
                bool? copyAndReplaceChecked = this.rbCopyAndReplace.IsChecked;
                return copyAndReplaceChecked.Value;
            }
        }

        public bool SameActionForRemainingConflicts
        {
            get
            {
                bool? sameActionIsChecked = this.cbDoThisForAdditionalConflicts.IsChecked;
                return sameActionIsChecked.Value;
            }
        }
    }
}
