/*
 * Asks for a tagged playlist name, which is bound to TaggedPlaylistName through the window's
 * DataContext. OK forces the binding to update and stops on a validation error. Unless the
 * constructor allowed existing names, it then asks BSNAPIInterface whether the name is taken and
 * rejects it if so. DialogResult becomes true only after both checks pass.
 */
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for TaggedPlaylistDlg.xaml
    /// </summary>
    public partial class TaggedPlaylistDlg : Window
    {
        /// <summary>
        /// When this is false, OK refuses any name that BSNAPIInterface.TaggedPlaylistExists
        /// reports as already existing.
        /// </summary>
        bool _allowExistingName;
        public TaggedPlaylistDlg(bool allowExistingName)
        {
            _allowExistingName = allowExistingName;

            InitializeComponent();
            taggedPlaylistDlg.DataContext = this;
            txtBoxTaggedPlaylistName.Focus();
        }

        private void taggedPlaylistDlg_Loaded(object sender, RoutedEventArgs e)
        {
            
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // After this update, TaggedPlaylistName holds the current text, which the existence
            // check below relies on.
            txtBoxTaggedPlaylistName.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            if (Validation.GetHasError(txtBoxTaggedPlaylistName))
            {
                txtBoxTaggedPlaylistName.Focus();
                return;
            }

            if (!_allowExistingName)
            {
                // see if the name is already used on the alrovik
                PleaseWaitDlg pleaseWaitDlg = new PleaseWaitDlg();
                pleaseWaitDlg.Owner = this;
                pleaseWaitDlg.Show();
                // The lookup runs synchronously, so the wait window is shown before the call and
                // closed right after it returns.
                bool bNameAlreadyExists = BSNAPIInterface.TaggedPlaylistExists(TaggedPlaylistName);
                pleaseWaitDlg.Close();

                if (bNameAlreadyExists)
                {
                    MessageBox.Show("Tagged playlist " + TaggedPlaylistName + " already exists. Select a different name.", "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    txtBoxTaggedPlaylistName.Focus();
                    return;
                }
            }

            this.DialogResult = true;
        }

        /// <summary>
        /// Starts empty rather than null, so the getter returns a string even before the user types
        /// anything.
        /// </summary>
        string _taggedPlaylistName = string.Empty;
        public string TaggedPlaylistName
        {
            get { return _taggedPlaylistName; }
            set { _taggedPlaylistName = value; }
        }
    }
}
