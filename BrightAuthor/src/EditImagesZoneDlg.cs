/*
 * Lets the user pick an image mode for an images zone and confirm it. On OK it shows the same
 * save-for-future prompt as the clock zone dialog. The caller sets ImageMode before showing the
 * dialog and reads it after DialogResult becomes true; the mode travels as the Tag string of the
 * selected combo box item.
 */
using System.Windows;

namespace BrightAuthor
{
	/// <summary>
	/// Interaction logic for EditImagesZoneDlg.xaml
	/// </summary>
	public partial class EditImagesZoneDlg : Window
	{
		public EditImagesZoneDlg()
		{
			InitializeComponent();
		}

		public string ImageMode
		{
			get
			{
				int index = cbImageMode.SelectedIndex;
				// With no selection the first item's Tag is returned.
				if (index < 0)
				{
					index = 0;
				}
				return ((string)((System.Windows.Controls.ComboBoxItem)cbImageMode.Items[index]).Tag);
			}
			set
			{
				// A value that matches no Tag falls back to the first item, at index 0.
				int newIndex = 0;
				int i = 0;
				foreach (System.Windows.Controls.ComboBoxItem item in cbImageMode.Items)
				{
					string t = (string)item.Tag;
					if (t == value)
					{
						newIndex = i;
						break;
					}
					++i;
				}
				cbImageMode.SelectedIndex = newIndex;
			}
		}

		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			bool saveProperties = false;

			// Skips the prompt when the user chose not to be asked; cancelling the prompt keeps
			// this dialog open.
			if (UserPreferences.SavePropertiesDontAskAgain)
			{
				saveProperties = true;
			}
			else
			{
				SavePropertiesDlg savePropertiesDlg = new SavePropertiesDlg(BrightAuthorUtils.GetLocalizedString("ThisAndFuturePresentations"), BrightAuthorUtils.GetLocalizedString("ThisPresentation"));

				savePropertiesDlg.SaveAllFuture = UserPreferences.SavePropertiesForAllFuture;

				bool? result = savePropertiesDlg.ShowDialog();

				if (result == true)
				{
					UserPreferences.SavePropertiesForAllFuture = savePropertiesDlg.SaveAllFuture;
					UserPreferences.SavePropertiesDontAskAgain = savePropertiesDlg.DontAskAgain;

					saveProperties = true;
				}
			}

			if (saveProperties)
				DialogResult = true;
		}
	}
}
