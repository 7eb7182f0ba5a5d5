/*
 * Edits a live video item's volume, its time on screen and, on models with HDMI input, overscan.
 * The two text boxes bind to this window's Volume and TimeOnScreen properties. OK pushes each box
 * through its binding validation and closes with true only if both pass.
 */
using System.Windows;

namespace BrightAuthor
{
	/// <summary>
	/// Interaction logic for EditLiveVideoItemDlg.xaml
	/// </summary>
	public partial class EditLiveVideoItemDlg : Window
	{
		private string _volume;
		private string _timeOnScreen;

		public EditLiveVideoItemDlg()
		{
			InitializeComponent();
			// Setting DataContext to the window lets the boxes' bindings reach Volume and
			// TimeOnScreen.
			txtBoxVolume.DataContext = this;
			txtBoxTimeOnScreen.DataContext = this;

			// Overscan applies only to HDMI input, so its label and check box are collapsed on
			// models without it.
			bool isHDMI = FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.HDMIIn);
			lblOverscan.Visibility  = (isHDMI ? Visibility.Visible : Visibility.Collapsed);
			cbOverscan.Visibility   = (isHDMI ? Visibility.Visible : Visibility.Collapsed);
		}

		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			System.Windows.Data.BindingExpression be = txtBoxVolume.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty);
			// UpdateSource writes the text into the bound property and runs its validation; an
			// error focuses the box and keeps the dialog open. Volume is checked before
			// TimeOnScreen, so only the first failing box gets focus.
			be.UpdateSource();
			if (System.Windows.Controls.Validation.GetHasError(txtBoxVolume))
			{
				txtBoxVolume.Focus();
				return;
			}

			be = txtBoxTimeOnScreen.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty);
			be.UpdateSource();
			if (System.Windows.Controls.Validation.GetHasError(txtBoxTimeOnScreen))
			{
				txtBoxTimeOnScreen.Focus();
				return;
			}

			DialogResult = true;
		}

		public string Volume
		{
			get
			{
				return _volume;
			}
			set
			{
				_volume = value;
			}
		}

		public string TimeOnScreen
		{
			get
			{
				return _timeOnScreen;
			}
			set
			{
				_timeOnScreen = value;
			}
		}

		public bool Overscan
		{
			get { return cbOverscan.IsChecked.Value; }
			set { cbOverscan.IsChecked = value; }
		}
	}
}
