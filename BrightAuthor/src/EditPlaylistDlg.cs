using System.Windows;

namespace BrightAuthor
{
	/// <summary>
	/// Interaction logic for EditPlaylistDlg.xaml
	/// </summary>
	public partial class EditPlaylistDlg : Window
	{
		private Sign _sign = null;
		private string _playlistName = "";
		// the name the dialog opened with: the playlist's own
		private string _openingPlaylistName = "";
		public EditPlaylistDlg(Sign sign)
		{
			InitializeComponent();
			this._sign = sign;
			txtBoxPlaylistName.DataContext = this;
			Loaded += delegate { _openingPlaylistName = _playlistName; };
		}

		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			// Pushes the typed name into PlaylistName only on OK, because the binding updates
			// explicitly.
			System.Windows.Data.BindingExpression be = txtBoxPlaylistName.GetBindingExpression(System.Windows.Controls.TextBox.TextProperty);
			be.UpdateSource();
			if (System.Windows.Controls.Validation.GetHasError(txtBoxPlaylistName))
			{
				txtBoxPlaylistName.Focus();
				return;
			}

			// Checked after binding validation so the name is known to convert; a duplicate name
			// keeps the dialog open with focus on the box. An unchanged name is the playlist's own.
			if (txtBoxPlaylistName.Text != _openingPlaylistName && BrightAuthorUtils.IsPlaylistNameInUse(_sign, txtBoxPlaylistName.Text))
			{
				MessageBox.Show(BrightAuthorUtils.GetLocalizedString("PlaylistExists"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
				txtBoxPlaylistName.Focus();
				return;
			}

			DialogResult = true;
		}

		public string PlaylistName
		{
			get
			{
				return _playlistName;
			}
			set
			{
				_playlistName = value;
			}
		}
	}
}
