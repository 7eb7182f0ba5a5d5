/*
 * Tells the user an image file is larger than the current model's maximum image dimensions and
 * asks whether to resize it. Yes and No both close the dialog with DialogResult true, so the
 * caller reads the answer from YesPressed. DontShowDialogAgain reports the checkbox.
 */
using System;
using System.IO;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Drawing;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for ResizeImageFileDlg.xaml
    /// </summary>
    public partial class ResizeImageFileDlg : System.Windows.Window
    {
        bool _yesPressed = false;

        public ResizeImageFileDlg(string path, System.Drawing.Size sz)
        {
            InitializeComponent();

            System.Drawing.Size maxImageSize = FenmeTecModelMgr.CurrentFenmeTecModel.MaximumImageDimensions;

            string messageFormat = BrightAuthorUtils.GetLocalizedString("FileTooLarge");

            // The format gets five arguments in this order: the file name without its folder, the
            // image width and height, then the current model's maximum width and height.
            this.tbMessage1.Text = String.Format(messageFormat,
                                                 System.IO.Path.GetFileName(path),
                                                 sz.Width.ToString(),
                                                 sz.Height.ToString(),
                                                 maxImageSize.Width.ToString(),
                                                 maxImageSize.Height.ToString());
        }

        private void yesButton_Click(object sender, RoutedEventArgs e)
        {
            _yesPressed = true;
            DialogResult = true;
        }

        /// <summary>
        /// No also sets DialogResult true, so it can only be told apart from Yes through
        /// YesPressed. Closing the window any other way leaves YesPressed false.
        /// </summary>
        private void noButton_Click(object sender, RoutedEventArgs e)
        {
            _yesPressed = false;
            DialogResult = true;
        }

        public bool YesPressed
        {
            get
            {
                return _yesPressed;
            }
        }

        public bool DontShowDialogAgain
        {
            get
            {
                return cbDontShowMessageAgain.IsChecked.Value;
            }
        }
    }
}
