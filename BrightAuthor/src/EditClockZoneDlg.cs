/*
 * Edits the settings of a clock zone: font file, rotation, text colours with a background
 * transparency slider, an optional background image with a stretch choice, and the safe text
 * region. The caller sets the public properties before showing the dialog, which fills the
 * controls and a preview text box, and reads them back after DialogResult becomes true. Colours
 * are kept as hex ARGB strings in the fields and mirrored into preview brushes. File paths are
 * kept in full in the fields while the text boxes show only the file name. Unless the user chose
 * not to be asked, OK first asks whether properties are saved for future presentations too.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using Forms = System.Windows.Forms;

namespace BrightAuthor
{
	/// <summary>
	/// Interaction logic for EditClockZoneDlg.xaml
	/// </summary>
	public partial class EditClockZoneDlg : Window
	{
		/// <summary>
		/// Hex colour strings in AARRGGBB form; the colour buttons and the property setters parse
		/// them, so they must hold such a string before a colour button is clicked.
		/// </summary>
		private string foregroundTextColor = "";
		private string backgroundTextColor = "";
		/// <summary>
		/// Full paths; an empty string means the system font and no background image.
		/// </summary>
		private string fontPath = "";
		private string backgroundBitmapFilePath = "";

		public EditClockZoneDlg()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Closes with true only once properties are to be saved: at once when the user opted not
		/// to be asked, otherwise after SavePropertiesDlg returns true, whose choices are stored in
		/// UserPreferences. Cancelling that prompt leaves this dialog open.
		/// </summary>
		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			bool saveProperties = false;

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

		public string Rotation
		{
			get
			{
				// Returns the Tag of the selected item, the rotation value as stored, not the text
				// shown.
				return (string)((ComboBoxItem)cbRotation.SelectedItem).Tag;
			}
			set
			{
				// A value that matches no Tag leaves the current selection as it is.
				foreach (ComboBoxItem cbItem in cbRotation.Items)
				{
					if ((string)cbItem.Tag == value)
					{
						cbRotation.SelectedItem = cbItem;
						break;
					}
				}
			}
		}
		public string FontPath
		{
			get
			{
				return fontPath;
			}
			set
			{
				// Empty means the system font, shown by the word System in the box.
				if (value == "")
				{
					fontPath = "";
					clockTextBoxFont.Text = "System";
				}
				else
				{
					fontPath = value;
					// Only the file name is shown; the full path stays in fontPath.
					FileInfo fi = new FileInfo(fontPath);
					clockTextBoxFont.Text = fi.Name;
				}
			}
		}

		private void clockBtnBrowse_Click(object sender, EventArgs e)
		{
			Forms.OpenFileDialog dlg = new Forms.OpenFileDialog();
			// Starts in the folder of the current font if there is one, else in the last folder
			// used for fonts; the folder picked is stored back under the Fonts category for the
			// next browse.
			dlg.InitialDirectory = BrightAuthorUtils.FindInitialDirectory(fontPath, BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Fonts));
			Forms.DialogResult result = dlg.ShowDialog();
			if (result == Forms.DialogResult.OK)
			{
				BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Fonts, Path.GetDirectoryName(dlg.FileName));

				fontPath = dlg.FileName;
				string fileName = (new FileInfo(fontPath)).Name;
				clockTextBoxFont.Text = fileName;
			}
		}

		private void clockBtnResetToSystemFont_Click(object sender, EventArgs e)
		{
			// Goes through the setter so the field and the box both reset together.
			FontPath = "";
		}
		public string BackgroundBitmapFile
		{
			get
			{
				return backgroundBitmapFilePath;
			}
			set
			{
				if (value == "")
				{
					backgroundBitmapFilePath = "";
					clockTextBoxBackgroundBitmapFile.Text = "";
				}
				else
				{
					backgroundBitmapFilePath = value;
					FileInfo fi = new FileInfo(backgroundBitmapFilePath);
					clockTextBoxBackgroundBitmapFile.Text = fi.Name;
				}
			}
		}

		public int StretchBackgroundBitmap
		{
			get
			{
				// Tri-state: 1 for stretch, 0 for no stretch, -1 when neither button is checked.
				if (clockRBStretchYes.IsChecked.Value)
					return 1;
				else if (clockRBStretchNo.IsChecked.Value)
					return 0;
				return -1;
			}
			set
			{
				if (value == 1)
				{
					clockRBStretchYes.IsChecked = true;
					clockRBStretchNo.IsChecked = false;
				}
				else if (value == 0)
				{
					clockRBStretchYes.IsChecked = false;
					clockRBStretchNo.IsChecked = true;
				}
				else
				{
					// Any value other than 1 or 0 unchecks both buttons, which the getter reads
					// back as -1.
					clockRBStretchYes.IsChecked = false;
					clockRBStretchNo.IsChecked = false;
				}
			}
		}

		/// <summary>
		/// The region values pass through as raw text, with no parsing or checking here.
		/// </summary>
		public string SafeTextRegionX
		{
			get
			{
				return (clockTextBoxSafeTextRegionX.Text);
			}
			set
			{
				clockTextBoxSafeTextRegionX.Text = value;
			}
		}
		public string SafeTextRegionY
		{
			get
			{
				return (clockTextBoxSafeTextRegionY.Text);
			}
			set
			{
				clockTextBoxSafeTextRegionY.Text = value;
			}
		}
		public string SafeTextRegionWidth
		{
			get
			{
				return (clockTextBoxSafeTextRegionWidth.Text);
			}
			set
			{
				clockTextBoxSafeTextRegionWidth.Text = value;
			}
		}
		public string SafeTextRegionHeight
		{
			get
			{
				return (clockTextBoxSafeTextRegionHeight.Text);
			}
			set
			{
				clockTextBoxSafeTextRegionHeight.Text = value;
			}
		}

		private void btnBrowseBackgroundBitmapFile_Click(object sender, EventArgs e)
		{
			Forms.OpenFileDialog dlg = new Forms.OpenFileDialog();
			dlg.Filter = "Image Files(*.bmp;*.jpg;*.png)|*.bmp;*.jpg;*.png";
			// Starts in the current image's folder if one is set, else in the last image folder.
			dlg.InitialDirectory = BrightAuthorUtils.FindInitialDirectory(backgroundBitmapFilePath, BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Image));
			Forms.DialogResult result = dlg.ShowDialog();

			if (result == Forms.DialogResult.OK)
			{
				BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Image, Path.GetDirectoryName(dlg.FileName));

				bool reportError = false;
				string errorMsg;
				bool resized;
				string resizedFileName;
				bool userSkip;
				// ImageLegal may reject the file or produce a resized copy; a rejection or a user
				// skip keeps the previous path, and a message appears only when reportError is
				// set.
				if (!BrightAuthorUtils.ImageLegal(dlg.FileName, out reportError, out errorMsg, out resized, out resizedFileName, false, out userSkip) || userSkip)
				{
					if (reportError)
					{
						MessageBox.Show(errorMsg, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
					}
				}
				else
				{
					// A resized copy replaces the chosen file, so the zone points at the copy.
					if (resized)
					{
						backgroundBitmapFilePath = resizedFileName;
					}
					else
					{
						backgroundBitmapFilePath = dlg.FileName;
					}

					string fileName = (new FileInfo(backgroundBitmapFilePath)).Name;
					clockTextBoxBackgroundBitmapFile.Text = fileName;
				}
			}
		}

		private void clockBtnForegroundTextColor_Click(object sender, EventArgs e)
		{
			Forms.ColorDialog dlg = new Forms.ColorDialog();

			// Seeds the picker from the stored colour; Int32.Parse with the hex specifier reads
			// FF336699 as a negative int, which FromArgb takes as ARGB.
			System.Drawing.Color initialColor = System.Drawing.Color.FromArgb(Int32.Parse(foregroundTextColor, System.Globalization.NumberStyles.AllowHexSpecifier));
			dlg.Color = initialColor;

			Forms.DialogResult result = dlg.ShowDialog();
			if (result == Forms.DialogResult.OK)
			{
				int colorAsArgb = dlg.Color.ToArgb();
				// For an opaque colour, X yields eight digits AARRGGBB, so digits 2 to 7 are red,
				// green and blue; FF336699 gives r 0x33, g 0x66, b 0x99.
				foregroundTextColor = colorAsArgb.ToString("X");

				byte r = byte.Parse(foregroundTextColor.Substring(2, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
				byte g = byte.Parse(foregroundTextColor.Substring(4, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
				byte b = byte.Parse(foregroundTextColor.Substring(6, 2), System.Globalization.NumberStyles.AllowHexSpecifier);

				// The preview ignores alpha and is always drawn opaque.
				SolidColorBrush theSolidColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, r, g, b));
				clockTextBoxExample.Foreground = theSolidColorBrush;
			}
		}

		private void clockBtnBackgroundTextColor_Click(object sender, EventArgs e)
		{
			Forms.ColorDialog dlg = new Forms.ColorDialog();

			// Works like the foreground picker; the field holds an FF-prefixed colour, as the
			// setter stores it, so transparency stays with the slider.
			System.Drawing.Color initialColor = System.Drawing.Color.FromArgb(Int32.Parse(backgroundTextColor, System.Globalization.NumberStyles.AllowHexSpecifier));
			dlg.Color = initialColor;

			Forms.DialogResult result = dlg.ShowDialog();
			if (result == Forms.DialogResult.OK)
			{
				int colorAsArgb = dlg.Color.ToArgb();
				backgroundTextColor = colorAsArgb.ToString("X");

				byte r = byte.Parse(backgroundTextColor.Substring(2, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
				byte g = byte.Parse(backgroundTextColor.Substring(4, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
				byte b = byte.Parse(backgroundTextColor.Substring(6, 2), System.Globalization.NumberStyles.AllowHexSpecifier);

				SolidColorBrush theSolidColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, r, g, b));
				clockTextBoxExample.Background = theSolidColorBrush;
			}
		}

		public string ForegroundTextColor
		{
			get
			{
				return (foregroundTextColor);
			}
			set
			{
				// The value must be an eight-digit AARRGGBB hex string; its RGB digits drive the
				// preview brush.
				foregroundTextColor = value;

				int colorAsInt = Int32.Parse(foregroundTextColor, System.Globalization.NumberStyles.AllowHexSpecifier);

				byte r = byte.Parse(foregroundTextColor.Substring(2, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
				byte g = byte.Parse(foregroundTextColor.Substring(4, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
				byte b = byte.Parse(foregroundTextColor.Substring(6, 2), System.Globalization.NumberStyles.AllowHexSpecifier);

				SolidColorBrush theSolidColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, r, g, b));
				clockTextBoxExample.Foreground = theSolidColorBrush;
			}
		}

		public string BackgroundTextColor
		{
			get
			{
				// The slider is a transparency percentage: alpha = 255 - round(slider / 100 *
				// 255). Slider 40 gives 255 - 102 = 153, which is 0x99, so the result is 99
				// followed by the stored RGB; slider 0 gives FF.
				double o = sliderClockAlpha.Value;
				int alphaAsByte = 255 - (int)Math.Round((o / 100.0 * 255.0));
				// An alpha below 16 yields one hex digit and so a seven-character string, a form
				// the setter accepts.
				return (alphaAsByte.ToString("X") + backgroundTextColor.Substring(2, 6));
			}
			set
			{
				int numInt = 2;

				// A seven-character value carries a one-digit alpha, as the getter produces for
				// alpha below 16.
				if (value.Length == 7)
					numInt = 1;

				int alphaAsByte = Int32.Parse(value.Substring(0, numInt), System.Globalization.NumberStyles.AllowHexSpecifier);
				// The arithmetic is integer before the conversion: alpha 0x80 gives (255 - 128) *
				// 100 / 255 = 49, so the slider shows 49.
				double alpha = (255 - alphaAsByte) * 100 / 255;

				sliderClockAlpha.Value = alpha;

				// Only the last six digits (RGB) are kept, stored with FF alpha; from here on the
				// alpha lives in the slider.
				backgroundTextColor = value.Substring(value.Length - 6, 6);
				backgroundTextColor = "FF" + backgroundTextColor;

				byte r = byte.Parse(backgroundTextColor.Substring(2, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
				byte g = byte.Parse(backgroundTextColor.Substring(4, 2), System.Globalization.NumberStyles.AllowHexSpecifier);
				byte b = byte.Parse(backgroundTextColor.Substring(6, 2), System.Globalization.NumberStyles.AllowHexSpecifier);

				SolidColorBrush theSolidColorBrush = new SolidColorBrush(System.Windows.Media.Color.FromArgb(255, r, g, b));
				clockTextBoxExample.Background = theSolidColorBrush;
			}
		}

		private void clockBtnClearBackgroundBitmapFile_Click(object sender, RoutedEventArgs e)
		{
			// Clearing bypasses the setter but leaves the same state as setting an empty path.
			backgroundBitmapFilePath = string.Empty;
			clockTextBoxBackgroundBitmapFile.Text = string.Empty;
		}
	}
}
