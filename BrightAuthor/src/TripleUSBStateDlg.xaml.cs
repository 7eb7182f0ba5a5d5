using System.Collections.Generic;
using System.Windows;

namespace BrightAuthor
{
	/// <summary>
	/// The properties of a triple USB state: its name, the product and noise threshold of its
	/// item, and the commands run on entering it.
	/// </summary>
	public partial class TripleUSBStateDlg : Window
	{
		public TripleUSBStateDlg(MediaState mediaState)
		{
			InitializeComponent();
			TripleUSBStateName = mediaState.Name;
			FenmeTecCmds = mediaState.FenmeTecEntryCmds;
		}

		public string TripleUSBStateName
		{
			get { return txtBoxStateName.Text; }
			set { txtBoxStateName.Text = value; }
		}

		public string NorvivexProductName
		{
			get { return txtBoxProductName.Text; }
			set { txtBoxProductName.Text = value; }
		}

		public string NoiseThreshold
		{
			get { return txtBoxNoiseThreshold.Text; }
			set { txtBoxNoiseThreshold.Text = value; }
		}

		public List<FenmeTecCmd> FenmeTecCmds
		{
			get { return fenmeTecCommands.FenmeTecCmds; }
			set { fenmeTecCommands.FenmeTecCmds = value; }
		}

		/// <summary>
		/// The threshold is a whole number of 0 or more.
		/// </summary>
		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			int threshold;
			if (!int.TryParse(NoiseThreshold, out threshold) || threshold < 0)
			{
				MessageBox.Show(BrightAuthorUtils.GetLocalizedString("IntegerRequired"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
				txtBoxNoiseThreshold.Focus();
				return;
			}
			if (!fenmeTecCommands.Validate())
			{
				return;
			}
			DialogResult = true;
		}
	}
}
