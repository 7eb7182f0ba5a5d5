/*
 * Edits one volume value: the volume box binds against this window, and OK closes the window with
 * true only when that binding reports no validation error.
 */
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
	public partial class EditVideoItemDlg : Window
	{
        private string _volume;

		public EditVideoItemDlg()
		{
			InitializeComponent();
			this.txtBoxVolume.DataContext = this;
		}

		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			// Pushes the typed text to the source first, so the error check below sees current
			// input.
			this.txtBoxVolume.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            if (System.Windows.Controls.Validation.GetHasError(this.txtBoxVolume))
            {
                this.txtBoxVolume.Focus();
                return;
            }

			this.DialogResult = true;
		}


        public string Volume
        {
            get { return _volume; }
            set { this._volume = value; }
        }
	}
}
