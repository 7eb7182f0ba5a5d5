/*
 * Modal dialog for RF channel scan settings (channel map, modulation type, and first and last
 * channel) held by the rfScan control. Each property passes straight through to that control. OK
 * closes with DialogResult true only when the control's channel settings validate.
 */
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for RFScanDlg.xaml
    /// </summary>
    public partial class RFScanDlg : Window
    {
        public RFScanDlg()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A failed ValidateRFChannelSettings returns without setting DialogResult, which keeps the
        /// dialog open so the user can correct the channel range.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (!this.rfScan.ValidateRFChannelSettings())
            {
                return;
            }

            DialogResult = true;
        }

        /// <summary>
        /// The channel bounds below are strings here, kept as the control holds them.
        /// </summary>
        public RFScanPlaylistItem.RFChannelMap ChannelMap
        {
            get
            {
                return this.rfScan.ChannelMap;
            }
            set
            {
                this.rfScan.ChannelMap = value;
            }
        }

        public RFScanPlaylistItem.RFModulationType ModulationType
        {
            get
            {
                return this.rfScan.ModulationType;
            }
            set
            {
                this.rfScan.ModulationType = value;
            }
        }

        public string FirstRFChannel
        {
            get
            {
                return this.rfScan.FirstRFChannel;
            }
            set
            {
                this.rfScan.FirstRFChannel = value;
            }
        }

        public string LastRFChannel
        {
            get
            {
                return this.rfScan.LastRFChannel;
            }
            set
            {
                this.rfScan.LastRFChannel = value;
            }
        }
    }
}
