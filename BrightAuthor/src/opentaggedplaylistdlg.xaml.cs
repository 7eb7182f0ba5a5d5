/*
 * Lets the user pick a tagged playlist by name. The combo box is filled from a blocking fetch when
 * the window loads, and the OK handler copies the chosen name into TaggedPlaylistName for the
 * caller to read after ShowDialog returns.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.ServiceModel; 

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for OpenTaggedPlaylistDlg.xaml
    /// </summary>
    public partial class OpenTaggedPlaylistDlg : Window
    {
        private CalveTor.PagedTaggedPlaylistList _taggedPlaylistList;
        
        public OpenTaggedPlaylistDlg()
        {
            InitializeComponent();
            // Starts empty, so a caller sees an empty string if OK is pressed with nothing
            // selected.
            TaggedPlaylistName = string.Empty;
        }
        
        public string TaggedPlaylistName
        {
            get;
            set;
        }
        
        private void openTaggedPlaylistDlg_Loaded(object sender, RoutedEventArgs e)
        {
            
            // The wait cursor covers the synchronous fetch and is cleared before the combo box is
            // filled.
            Mouse.OverrideCursor = Cursors.Wait;
             _taggedPlaylistList = BSNAPIInterface.GetTaggedPlaylists();
            Mouse.OverrideCursor = null;
            
            foreach (var playlist in _taggedPlaylistList.Items) {
                ComboBoxItem item = new ComboBoxItem();
                item.Content = playlist.Name;
                // Tag holds the same name as the displayed Content; okButton_Click reads the name
                // back from Tag.
                item.Tag = playlist.Name;
                cbTaggedPlaylists.Items.Add(item);
            }
            
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            int n = cbTaggedPlaylists.SelectedIndex;
            // SelectedIndex is -1 when nothing is chosen, so the name stays empty, yet the dialog
            // still returns true.
            if (n >= 0) {
                TaggedPlaylistName = (string)((ComboBoxItem)(cbTaggedPlaylists.Items[n])).Tag;
            }
            DialogResult = true;
        }
    }

}
