/*
 * Asks whether to overwrite, showing one or two lines of text. Each button records its answer as a
 * string in Result. Every button sets DialogResult to true, so callers must tell the answers apart
 * through Result, not through the dialog result.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for OverwriteDlg.xaml
    /// </summary>
    public partial class OverwriteDlg : Window
    {

        /// <summary>
        /// Stays null if the window is closed without a button press; ShowDialog then returns
        /// false.
        /// </summary>
        public string Result { get; set; }
        
        
        public OverwriteDlg(string msg, string msg2)
        {
            InitializeComponent();
            tbMessage.Text = msg;
            
            // A null or empty second message collapses its text block so it takes no layout space.
            if (String.IsNullOrEmpty(msg2)) {
                tbMessage2.Visibility = System.Windows.Visibility.Collapsed;
            }
            else {
                tbMessage2.Text = msg2;
            }
        }

        private void yesButton_Click(object sender, RoutedEventArgs e)
        {
            Result = "yes"; 
            DialogResult = true;
        }
        
        private void noButton_Click(object sender, RoutedEventArgs e)
        {
            Result = "no"; 
            DialogResult = true;
        }
        
        private void overwriteButton_Click(object sender, RoutedEventArgs e)
        {
            Result = "overwriteAll"; 
            DialogResult = true;
        }
    }
}
