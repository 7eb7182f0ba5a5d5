/*
 * Modal dialog that wraps the rfInputItem control, which holds all of the RF input settings. The
 * constructor loads the channel scan file and sets which optional fields show. Every public
 * property reads from or writes straight to that control, so values the caller sets before showing
 * the dialog appear in it, and values read after it closes reflect the user's edits. OK closes the
 * dialog only once the control's validation passes.
 */
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for RFInputItemDlg.xaml
    /// </summary>
    public partial class RFInputItemDlg : Window
    {
        /// <summary>
        /// showVolume and showTimeOnScreen only switch those fields' visibility on the control. The
        /// scan file is loaded here, so it has run before a caller can set any property below.
        /// </summary>
        public RFInputItemDlg(bool showVolume, bool showTimeOnScreen)
        {
            InitializeComponent();

            rfInputItem.LoadRFChannelScanFile();
            rfInputItem.ShowVolume(showVolume);
            rfInputItem.ShowTime(showTimeOnScreen);
        }

        /// <summary>
        /// If Validate fails, DialogResult stays unset and the window stays open, so the caller
        /// only sees true after the input is valid.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (!this.rfInputItem.Validate())
            {
                return;
            }

            DialogResult = true;
        }

        /// <summary>
        /// There is no field behind this or the other properties, so reading one after the window
        /// closes still returns the control's current value.
        /// </summary>
        public RFInChannel RFInChannel
        {
            get
            {
                return rfInputItem.RFInChannel;
            }
            set
            {
                rfInputItem.RFInChannel = value;
            }
        }

        public RFInputPlaylistItem.RFStateRentryAction RFStateReentryAction
        {
            get
            {
                return rfInputItem.RFStateReentryAction;
            }
            set
            {
                rfInputItem.RFStateReentryAction = value;
            }
        }

        public BSEvent ChannelUpEvent
        {
            get
            {
                return rfInputItem.ChannelUpEvent;
            }
            set
            {
                rfInputItem.ChannelUpEvent = value;
            }
        }

        public BSEvent ChannelDownEvent
        {
            get
            {
                return rfInputItem.ChannelDownEvent;
            }
            set
            {
                rfInputItem.ChannelDownEvent = value;
            }
        }

        public string Volume
        {
            get
            {
                return rfInputItem.Volume;
            }
            set
            {
                rfInputItem.Volume = value;
            }
        }

        public string TimeOnScreen
        {
            get
            {
                return rfInputItem.TimeOnScreen;
            }
            set
            {
                rfInputItem.TimeOnScreen = value;
            }
        }

        public bool Overscan
        {
            get
            {
                return rfInputItem.Overscan;
            }
            set
            {
                rfInputItem.Overscan = value;
            }
        }
    }
}
