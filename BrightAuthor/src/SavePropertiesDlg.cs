/*
 * Asks whether a properties change applies to this item only or to future items as well, using
 * caller-supplied labels on the two radio buttons, and offers a don't-ask-again checkbox. The
 * caller sets or reads SaveAllFuture and DontAskAgain around ShowDialog; only OK sets DialogResult
 * true.
 */
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for SavePropertiesDlg.xaml
    /// </summary>
    public partial class SavePropertiesDlg : System.Windows.Window
    {
        public SavePropertiesDlg(string futurePropertiesLabel, string thisOnlyLabel)
        {
            string localFuturePropertiesLabel = futurePropertiesLabel;
            string localThisOnlyLabel = thisOnlyLabel;

            InitializeComponent();

            this.rbThisAndFuture.Content = localFuturePropertiesLabel;
            this.rbThisOnly.Content = localThisOnlyLabel;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }

        /// <summary>
        /// Setting this checks exactly one of the two radio buttons. The getter casts IsChecked, so
        /// it expects a non-null check state.
        /// </summary>
        public bool SaveAllFuture
        {
            get
            {
                return (bool)this.rbThisAndFuture.IsChecked;
            }

            set
            {
                this.rbThisAndFuture.IsChecked = value;
                this.rbThisOnly.IsChecked = !value;
            }
        }

        public bool DontAskAgain
        {
            get
            {
                return (bool)this.cbDontAsk.IsChecked;
            }

            set
            {
                this.cbDontAsk.IsChecked = value;
            }
        }
    }
}
