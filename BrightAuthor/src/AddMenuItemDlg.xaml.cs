using System;
using System.IO;
using System.Windows;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for AddMenuItemDlg.xaml
    /// </summary>

   public partial class AddMenuItemDlg : Window
   {
       #region Properties

       /// <summary>
       /// Both images must be chosen through Browse. Text typed into the boxes does not set the
       /// path properties that OK checks.
       /// </summary>
       public AddMenuItemDlg()
        {
            this.InitializeComponent();
        }
      
      /// <summary>
      /// The full path of the image to use, which may be a resized copy in the media directory. The
      /// FileName properties return only the name shown in the box.
      /// </summary>
      public String SelectedImageFilePath { get; set; }

      public String SelectedImageFileName
      {
         get
         {
             return this.txtBoxSelectedImageFile.Text;
         }
      }

      public String UnselectedImageFileName
      {
         get
         {
             return this.txtBoxUnselectedImageFile.Text;
         }
      }

      public String UnselectedImageFilePath { get; set; }
      #endregion

      #region OK/Cancel

      private void okButton_Click(object sender, RoutedEventArgs e)
		{
         // Checks the path properties, not the text boxes, so a name typed by hand without
         // browsing fails here.
         if (String.IsNullOrEmpty(this.SelectedImageFilePath))
         {
             System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("Error"), BrightAuthorUtils.GetLocalizedString("Error"),
                 MessageBoxButton.OK, MessageBoxImage.Hand);
             this.txtBoxSelectedImageFile.Focus();
             return;
         }

         if (String.IsNullOrEmpty(this.UnselectedImageFilePath))
         {
             MessageBox.Show(BrightAuthorUtils.GetLocalizedString("Error"), BrightAuthorUtils.GetLocalizedString("Error"),
                 MessageBoxButton.OK, MessageBoxImage.Hand);
             this.txtBoxUnselectedImageFile.Focus();
             return;
         }

         this.DialogResult = true;
		}
      #endregion

      #region Selected image file browse

      private void btnBrowseForSelectedImageFile_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog browserForFile = new System.Windows.Forms.OpenFileDialog();

            browserForFile.Filter = "Image Files(*.bmp;*.jpg;*.png)|*.bmp;*.jpg;*.png";
            // Starts in the last folder used for images. It is updated right after a pick, before
            // the legality check, so even a rejected image changes it.
            browserForFile.InitialDirectory = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Image);


            if (browserForFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Image, Path.GetDirectoryName(browserForFile.FileName));

                bool messageResult;
                string message;
                bool importResized;
                string importFilePath;
                bool showWarning;

                // this function checks for various image problems that would cause failures on the player
                // and provides the oportunity to fix them by reformatting the image to a legal format and saving the combined results
                if (BrightAuthorUtils.ImageLegal(browserForFile.FileName, out messageResult, out message, out importResized, out importFilePath, false, out showWarning) != true)
                {
                    // if the image is not legal, message contains a message describing issue (not all paths where ImageLegal returns false are messages to user)
                    if (messageResult)
                    {
                        System.Windows.MessageBox.Show(message, "BrightAuthor",
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                    }

                    // On rejection the previously chosen path and the box text are left unchanged.
                    return;
                }

                // the image is legal. importResized will be true if the image was changed during the legality check process
                // importFilePath is the name of the file in media directory which may be different than the name selected on open image dialog
                if(importResized)
                {
                    this.SelectedImageFilePath = importFilePath;
                }
                else
                {
                    this.SelectedImageFilePath = browserForFile.FileName;
                }
             
                // The box shows only the file name, e.g. C:\Media\menu_on.png shows as
                // menu_on.png.
                String imageFileName = new FileInfo(this.SelectedImageFilePath).Name;
                this.txtBoxSelectedImageFile.Text = imageFileName;
            }
        }
      #endregion

        private void btnBrowseForUnselectedImageFile_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog browserForFile = new System.Windows.Forms.OpenFileDialog();

            browserForFile.Filter = "Image Files(*.bmp;*.jpg;*.png)|*.bmp;*.jpg;*.png";
            browserForFile.InitialDirectory = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Image);

            if (browserForFile.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Image, Path.GetDirectoryName(browserForFile.FileName));

                bool messageResult;
                string message;
                bool importResized;
                string importFilePath;
                bool showWarning;

                // this function checks for various image problems that would cause failures on the player
                // and provides the oportunity to fix them by reformatting the image to a legal format and saving the combined results
                if (BrightAuthorUtils.ImageLegal(browserForFile.FileName, out messageResult, out message, out importResized, out importFilePath, false, out showWarning) != true)
                {
                    // if the image is not legal, message contains a message describing issue (not all paths where ImageLegal returns false are messages to user)
                    if (messageResult)
                    {
                        System.Windows.MessageBox.Show(message, "BrightAuthor",
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                    }

                    return;
                }

                // the image is legal. importResized will be true if the image was changed during the legality check process
                // importFilePath is the name of the file in media directory which may be different than the name selected on open image dialog
                if (importResized)
                {
                    this.UnselectedImageFilePath = importFilePath;
                }
                else
                {
                    this.UnselectedImageFilePath = browserForFile.FileName;
                }

                String imageFileName = new FileInfo(this.UnselectedImageFilePath).Name;
                this.txtBoxUnselectedImageFile.Text = imageFileName;
            }
        }

   }
}
