/*
 * Lets the user pick the folders a video wall is published to. The constructor maps the publish
 * type string to a directory category, and both path boxes start from the directory stored for
 * that category. Each browse button opens a folder picker seeded with its own box's text, and on
 * OK stores the picked folder back under that same category. The publish button only sets
 * DialogResult to true, so callers read the text boxes afterwards.
 */
namespace BrightAuthor
{
    using System;
    using System.Windows;
    using System.Windows.Forms;

    /// <summary>
    /// Interaction logic for PublishVideoWallDlg.xaml
    /// </summary>
    public partial class PublishVideoWallDlg : Window
    {
        /// <summary>
        /// Shared by both browse handlers, so whichever box is browsed last decides the directory
        /// saved for the category.
        /// </summary>
        public BrightAuthorUtils.DirectoryCategories folderCategory;

        public PublishVideoWallDlg(String publishType)
        {
            InitializeComponent();
            this.Title = BrightAuthorUtils.GetLocalizedString("PublishBrightWall");

            // The match is exact and case-sensitive; any string other than these two leaves
            // folderCategory at its enum default, which is then used for the lookups below.
            if (publishType == "localStorage")
            {
                this.folderCategory = BrightAuthorUtils.DirectoryCategories.VideoWallsLocalStorage;
            }
            else if (publishType == "simpleFile")
            {
                this.folderCategory = BrightAuthorUtils.DirectoryCategories.VideoWallsSFN;
            }

            // Both boxes start with the same stored path and only diverge once one of them is
            // browsed.
            txtBoxPublishVideoWallParentFolder.Text = BrightAuthorUtils.RetrieveDirectory(folderCategory);
            txtBoxPublishVideoWallIndividualScreens.Text = BrightAuthorUtils.RetrieveDirectory(folderCategory);
        }

        public void btnBrowseParentFolder_Click(Object sender, RoutedEventArgs e)
        {
            FolderBrowserDialog fileDialog = new System.Windows.Forms.FolderBrowserDialog();
            fileDialog.SelectedPath = txtBoxPublishVideoWallParentFolder.Text;
            fileDialog.ShowNewFolderButton = true;
            fileDialog.Description = BrightAuthorUtils.GetLocalizedString("VideoWallSelectFolder");

            // Only an OK result changes anything; cancelling the picker leaves both the text box
            // and the stored directory as they were.
            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                String folder = fileDialog.SelectedPath;
                BrightAuthorUtils.SetDirectory(this.folderCategory, folder);
                txtBoxPublishVideoWallParentFolder.Text = folder;
            }
        }

        public void btnBrowseIndividualScreens_Click(Object sender, RoutedEventArgs e)
        {
            FolderBrowserDialog fileDialog = new System.Windows.Forms.FolderBrowserDialog();
            fileDialog.SelectedPath = txtBoxPublishVideoWallIndividualScreens.Text;
            fileDialog.ShowNewFolderButton = true;
            fileDialog.Description = BrightAuthorUtils.GetLocalizedString("VideoWallSelectFolder");

            if (fileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                String folder = fileDialog.SelectedPath;
                BrightAuthorUtils.SetDirectory(this.folderCategory, folder);
                txtBoxPublishVideoWallIndividualScreens.Text = folder;
            }
        }

        public void publishButton_Click(Object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
