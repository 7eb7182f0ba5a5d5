using System;
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    /// <summary>
    /// The settings of a tuner scan: which channel map and modulation to scan and the range of
    /// RF channels, empty for all.
    /// </summary>
    public partial class RFScan : UserControl
    {
        public RFScan()
        {
            InitializeComponent();
            cbChannelMap.SelectedIndex = 0;
            cbModulationType.SelectedIndex = 0;
        }

        public RFScanPlaylistItem.RFChannelMap ChannelMap
        {
            get { return (RFScanPlaylistItem.RFChannelMap)Enum.Parse(typeof(RFScanPlaylistItem.RFChannelMap), (string)((ComboBoxItem)cbChannelMap.SelectedItem).Tag); }
            set { SelectByTag(cbChannelMap, value.ToString()); }
        }

        public RFScanPlaylistItem.RFModulationType ModulationType
        {
            get { return (RFScanPlaylistItem.RFModulationType)Enum.Parse(typeof(RFScanPlaylistItem.RFModulationType), (string)((ComboBoxItem)cbModulationType.SelectedItem).Tag); }
            set { SelectByTag(cbModulationType, value.ToString()); }
        }

        public string FirstRFChannel
        {
            get { return txtBoxFirstRFChannel.Text.Trim(); }
            set { txtBoxFirstRFChannel.Text = value; }
        }

        public string LastRFChannel
        {
            get { return txtBoxLastRFChannel.Text.Trim(); }
            set { txtBoxLastRFChannel.Text = value; }
        }

        private static void SelectByTag(ComboBox comboBox, string tag)
        {
            foreach (ComboBoxItem item in comboBox.Items)
            {
                if ((string)item.Tag == tag)
                {
                    comboBox.SelectedItem = item;
                    return;
                }
            }
        }

        /// <summary>
        /// The channels are empty or whole numbers of 1 or more, and the first is not after the
        /// last; the user is told and the box takes the focus when they are not.
        /// </summary>
        public bool ValidateRFChannelSettings()
        {
            int first = 0;
            int last = 0;
            if (!ChannelValid(txtBoxFirstRFChannel, out first) || !ChannelValid(txtBoxLastRFChannel, out last))
                return false;

            if (first > 0 && last > 0 && first > last)
            {
                MessageBox.Show("The first RF channel must not be after the last.", BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
                txtBoxFirstRFChannel.Focus();
                return false;
            }
            return true;
        }

        private static bool ChannelValid(TextBox textBox, out int channel)
        {
            channel = 0;
            string text = textBox.Text.Trim();
            if (text.Length == 0 || (Int32.TryParse(text, out channel) && channel > 0))
                return true;

            MessageBox.Show("An RF channel is a whole number of 1 or more.", BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
            textBox.Focus();
            return false;
        }
    }
}
