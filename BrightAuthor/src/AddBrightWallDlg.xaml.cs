/*
 * Dialog that asks for a BrightWall name; the caller reads BrightWallName after the dialog returns
 * true from OK.
 */
using System;
using System.Windows;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for AddBrightWallDlg.xaml
    /// </summary>

    public partial class AddBrightWallDlg : Window
    {
        public AddBrightWallDlg()
		{
			this.InitializeComponent();
            // Focus goes to the name box so the user can type straight away.
            txtBoxBrightWallName.Focus();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        public String BrightWallName
        {
            get
            {
                return txtBoxBrightWallName.Text;
            }
        }
    }
}
