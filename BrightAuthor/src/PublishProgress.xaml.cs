/*
 * Shows a publish progress window that is driven entirely from outside. Callers set the label, the
 * file text and the bar's range and value through public methods and write-only properties.
 * SignalCompletion puts the window into a finished state, and CloseDialog ends it with a chosen
 * result.
 */
namespace BrightAuthor
{
    using System;
    using System.Diagnostics;
    using System.Windows;

    /// <summary>
    /// Interaction logic for PublishProgress.xaml
    /// </summary>
    public partial class PublishProgress : Window
    {
        public PublishProgress()
        {
            InitializeComponent();
        }

        public void UpdateLabel(string label)
        {
            lblSavingFile.Content = label;
        }


        public void UpdateText(string newText)
        {
            fileNameLabel.Content = newText;
        }

        public void SignalCompletion()
        {
            cancelButton.Visibility = System.Windows.Visibility.Visible;
            // Filling the bar to Maximum marks completion whatever Value was last set, and the
            // cancel button is relabelled to serve as the OK button.
            progressBar.Value = progressBar.Maximum;
            lblSavingFile.Visibility = System.Windows.Visibility.Hidden;
            
            fileNameLabel.Content = BrightAuthorUtils.GetLocalizedString("Complete");
            cancelButton.Content = BrightAuthorUtils.GetLocalizedString("OK");
        }

        public void CloseDialog(bool dialogResult)
        {
            try
            {
                // Setting DialogResult throws InvalidOperationException if the window was not
                // shown with ShowDialog; the catch traces that, or any other close failure,
                // instead of letting it propagate.
                this.DialogResult = dialogResult;
                this.Close();
            }
            catch (Exception e)
	        {
                Trace.WriteLine("Exception in PublishProgress.xaml.cs::CloseDialog()");
                Trace.WriteLine("Exception is " + e.ToString());
	        }

        }

        public int Maximum
        {
            set
            {
                progressBar.Maximum = value;
            }
        }

        public int Minimum
        {
            set
            {
                progressBar.Minimum = value;
            }
        }

        public int Value
        {
            set
            {
                progressBar.Value = value;
            }
        }


    }
}
