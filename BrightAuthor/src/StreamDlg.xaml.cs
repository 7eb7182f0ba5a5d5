/*
 * Collects a stream state's name, URL, time on screen and rotation in a modal dialog. The three
 * text boxes bind to this window's own properties. The constructor flags collapse the
 * time-on-screen and rotation rows. OK pushes each box into its bound property and stops at the
 * first validation error. It then runs the URL text through BSParameterValue.SetValue and closes
 * with DialogResult true only when that call returns an empty string. Rotation has no backing
 * field and is read and written through the Tag strings of the combo box items.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for StreamDlg.xaml
    /// </summary>
    public partial class StreamDlg : Window
    {
        public StreamDlg(bool showTimeOnScreen, bool showRotation)
        {
            InitializeComponent();
            txtBoxStateName.DataContext = this;
            txtBoxURL.DataContext = this;
            txtBoxTimeOnScreen.DataContext = this;
            // Unless the caller sets it, TimeOnScreen returns "0", which is what it reports when
            // that row is collapsed and cannot be edited.
            _timeOnScreen = "0";
            if (showTimeOnScreen)
            {
                tbTimeOnScreen.Visibility = Visibility.Visible;
                txtBoxTimeOnScreen.Visibility = Visibility.Visible;
            }
            else
            {
                tbTimeOnScreen.Visibility = Visibility.Collapsed;
                txtBoxTimeOnScreen.Visibility = Visibility.Collapsed;
            }
            if (showRotation)
            {
                tbRotation.Visibility = Visibility.Visible;
                cbRotation.Visibility = Visibility.Visible;
            }
            else
            {
                tbRotation.Visibility = Visibility.Collapsed;
                cbRotation.Visibility = Visibility.Collapsed;
            }
            txtBoxStateName.Focus();
        }

        private bool TextBoxEntryValid(TextBox txtBox)
        {
            // Forcing the update writes the typed text into the bound property and runs its
            // validation rules now, so a box that still has focus is checked with its current
            // text.
            txtBox.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            if (Validation.GetHasError(txtBox))
            {
                txtBox.Focus();
                return false;
            }
            return true;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // The boxes are checked in order, and the first one that fails keeps the focus, so
            // later boxes are not checked until it is corrected.
            if (TextBoxEntryValid(txtBoxStateName) == false) return;
            if (TextBoxEntryValid(txtBoxURL) == false) return;
            if (TextBoxEntryValid(txtBoxTimeOnScreen) == false) return;

            BSParameterValue val = new BSParameterValue();
            // An empty return means the URL was accepted; any other text is the message shown to
            // the user.
            string errMsg = val.SetValue(txtBoxURL.Text);
            if (errMsg != string.Empty)
            {
                MessageBox.Show(errMsg, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                txtBoxURL.Focus();
                return;
            }

            this.DialogResult = true;
        }

        string _stateName;
        public string StateName
        {
            get { return _stateName; }
            set { _stateName = value; }
        }
        string _url;
        public string URL
        {
            get { return _url; }
            set { _url = value; }
        }
        string _timeOnScreen;
        public string TimeOnScreen
        {
            get { return _timeOnScreen; }
            set { _timeOnScreen = value; }
        }

        public string Rotation
        {
            get {
                // SelectedIndex is -1 when nothing is selected, and in that case the getter falls
                // back to "0".
                int nSel = cbRotation.SelectedIndex;
                if (nSel >= 0)
                {
                    ComboBoxItem cbItem = (ComboBoxItem)cbRotation.Items[nSel];
                    return (string)cbItem.Tag;
                }
                return "0";
            }
            set {
                // The guard covers calls made before InitializeComponent has created the combo
                // box.
                if (cbRotation == null) return;

                // This is a linear search for the item whose Tag equals value. With three items
                // and an unmatched value, nSel reaches 3, which is Items.Count, and is reset to 0,
                // so the first item is selected.
                int nSel = 0;
                foreach (ComboBoxItem cbItem in cbRotation.Items)
                {
                    if ((string)cbItem.Tag == value)
                        break;
                    nSel++;
                }
                if (nSel == cbRotation.Items.Count)
                    nSel = 0;
                cbRotation.SelectedIndex = nSel;
            }
        }
    }
}
