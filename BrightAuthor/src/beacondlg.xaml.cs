/*
 * Edits a Beacon in a modal dialog. The constructor loads the beacon into the controls through the
 * BeaconResult setter. Changing the type combo box relabels and shows or hides fields for iBeacon,
 * Eddystone URL or Eddystone UID. On OK, the BeaconResult getter copies the controls back into the
 * same Beacon object, and the BeaconSet validates it. The dialog closes with DialogResult true
 * only when validation returns an empty message; otherwise it shows the message and stays open.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for BeaconDlg.xaml
    /// </summary>
    public partial class BeaconDlg : Window
    {
        /// <summary>
        /// Supplies unique names for new beacons and validates the edited beacon on OK.
        /// </summary>
        private BeaconSet _beaconSet;
        private bool _isNewBeacon;
        /// <summary>
        /// The beacon being edited: the BeaconResult getter writes into this object and returns it,
        /// so the caller's instance is changed in place.
        /// </summary>
        private Beacon _beacon;

        public Beacon BeaconResult
        {
            get
            {
                // Name, id and data texts are trimmed, so leading or trailing whitespace never
                // reaches validation.
                _beacon.Name = txtBoxBeaconName.Text.Trim();

                int tag;
                // Each combo item stores its BeaconType value as a string Tag; if the tag does not
                // parse, the type keeps its previous value.
                if (Int32.TryParse((string)((ComboBoxItem)cbBeaconType.SelectedItem).Tag, out tag))
                {
                    _beacon.Type = (Beacon.BeaconType)tag;
                }

                _beacon.BeaconId = txtBoxBeaconId.Text.Trim();
                _beacon.Data1 = txtBoxData1.Text.Trim();
                _beacon.Data2 = txtBoxData2.Text.Trim();

                // Validate TxPower
                int txPowerValue;
                // Text that is not an integer, such as an empty box or "abc", falls back to
                // TxLevelDefault instead of failing.
                if (Int32.TryParse(txtBoxTxLevel.Text, out txPowerValue))
                {
                    _beacon.TxLevel = txPowerValue;
                }
                else
                {
                    _beacon.TxLevel = _beacon.TxLevelDefault;
                }

                _beacon.AutoStart = (bool)ckbAutoStart.IsChecked;

                return _beacon;
            }

            set
            {
                // Assigned before the controls are filled because changing the combo index below
                // runs cbBeaconType_SelectionChanged, which writes to _beacon.
                _beacon = value;

                txtBoxBeaconName.Text = _beacon.Name;
                // Selecting by index requires the combo items to be in the same order as the
                // BeaconType values.
                cbBeaconType.SelectedIndex = (int)_beacon.Type;
                txtBoxBeaconId.Text = _beacon.BeaconId;
                txtBoxData1.Text = _beacon.Data1;
                txtBoxData2.Text = _beacon.Data2;
                txtBoxTxLevel.Text = _beacon.TxLevel.ToString();
                ckbAutoStart.IsChecked = _beacon.AutoStart;
            }
        }

        public BeaconDlg(Beacon beacon, BeaconSet beaconSet, bool isNewBeacon, bool isPersistent)
        {
            InitializeComponent();

            // Loading the beacon must come before the new-beacon branch, which overwrites its
            // name.
            BeaconResult = beacon;
            _beaconSet = beaconSet;
            _isNewBeacon = isNewBeacon;

            if (_isNewBeacon)
            {
                // A new beacon gets a generated name from the set, which receives the persistent
                // flag; the name box is refreshed to match.
                _beacon.Name = _beaconSet.GetUniqueBeaconName(isPersistent);
                txtBoxBeaconName.Text = _beacon.Name;
            }

            if (isPersistent)
            {
                // Persistent beacons hide the auto-start checkbox, but the getter still reads its
                // state into AutoStart.
                ckbAutoStart.Visibility = Visibility.Collapsed;
            }

            // The button that generates an id is enabled only for new beacons.
            btnCreateBeaconId.IsEnabled = _isNewBeacon;
        }

        /// <summary>
        /// Called when Beacon selection changes
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void cbBeaconType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            int tag;
            if (Int32.TryParse((string)((ComboBoxItem)cbBeaconType.SelectedItem).Tag, out tag))
            {
                // The type is stored right away, so the beacon matches the visible layout before
                // OK.
                _beacon.Type = (Beacon.BeaconType)tag;
                // Hidden fields keep their text and are still read back by BeaconResult; switching
                // type only changes labels and visibility. For example, Eddystone URL shows just
                // the id box, relabelled as URL, with no generate button.
                switch (_beacon.Type)
                {
                    case Beacon.BeaconType.IBeacon:
                        {
                            labelBeaconId.Text = BrightAuthorUtils.GetLocalizedString("BeaconUUID");
                            btnCreateBeaconId.Visibility = Visibility.Visible;
                            labelData1.Text = BrightAuthorUtils.GetLocalizedString("BeaconMajor");
                            labelData1.Visibility = Visibility.Visible;
                            txtBoxData1.Visibility = Visibility.Visible;
                            labelData2.Text = BrightAuthorUtils.GetLocalizedString("BeaconMinor");
                            labelData2.Visibility = Visibility.Visible;
                            txtBoxData2.Visibility = Visibility.Visible;
                        }
                        break;

                    case Beacon.BeaconType.EddystoneUrl:
                        {
                            labelBeaconId.Text = BrightAuthorUtils.GetLocalizedString("BeaconURL");
                            btnCreateBeaconId.Visibility = Visibility.Collapsed;
                            labelData1.Visibility = Visibility.Collapsed;
                            txtBoxData1.Visibility = Visibility.Collapsed;
                            labelData2.Visibility = Visibility.Collapsed;
                            txtBoxData2.Visibility = Visibility.Collapsed;
                        }
                        break;

                    case Beacon.BeaconType.EddystoneUid:
                        {
                            labelBeaconId.Text = BrightAuthorUtils.GetLocalizedString("BeaconNamespace");
                            btnCreateBeaconId.Visibility = Visibility.Visible;
                            labelData1.Text = BrightAuthorUtils.GetLocalizedString("BeaconInstance");
                            labelData1.Visibility = Visibility.Visible;
                            txtBoxData1.Visibility = Visibility.Visible;
                            labelData2.Visibility = Visibility.Collapsed;
                            txtBoxData2.Visibility = Visibility.Collapsed;
                        }
                        break;
                }
            }
        }

        /// <summary>
        /// Called when New button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void btnCreateBeaconId_Click(object sender, RoutedEventArgs e)
        {
            // The generated id goes into the id box, and the getter copies it back into BeaconId
            // on OK.
            txtBoxBeaconId.Text = _beacon.SetNewUniqueBeaconId();
        }

        /// <summary>
        /// Called when the OK button is clicked
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Verify beacon
            string errorMsg = _beaconSet.BeaconIsValid(BeaconResult, _isNewBeacon);
            // Reading BeaconResult for validation has already written the edits into the beacon,
            // even when the message is non-empty.
            if (String.IsNullOrEmpty(errorMsg))
            {
                DialogResult = true;
            }
            else
            {
                // DialogResult is left unset, so the window stays open for the user to correct the
                // fields.
                MessageBox.Show(errorMsg, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
            }
        }
    }
}
