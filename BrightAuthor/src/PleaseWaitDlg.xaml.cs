using System.Windows;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for PleaseWaitDlg.xaml
    /// </summary>
    public partial class PleaseWaitDlg : Window
    {
        /// <summary>
        /// Shows a fixed message while data is being retrieved; it has no logic of its own.
        /// </summary>
        public PleaseWaitDlg()
        {
            InitializeComponent();
        }
    }
}
