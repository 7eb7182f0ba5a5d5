/*
 * Shows a start-up window where the user picks a launch action: create, open, publish or manage a
 * project, or reopen one of up to five recent projects. Each choice writes a keyword into
 * LaunchAction and closes the window through DialogResult, so the caller reads LaunchAction, and
 * FileToOpen for a recent project, after ShowDialog returns. The constructor fills the recent-file
 * buttons and stores each file path and its display elements in that button's Tag as a
 * RecentFileUIElements. The click and hover handlers read that Tag back. The mouse enter and leave
 * handlers only swap brushes and icon images to give hover feedback.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.IO;

namespace BrightAuthor
{
    class NavigationItem
    {
        public StackPanel NavigationStackPanel { get; set; }
        public StackPanel EventLineStackPanel { get; set; }
    }

    class CommandSection
    {
        public StackPanel CommandsGroup { get; set; }
        public StackPanel CommandLine { get; set; }
    }

    public partial class LaunchedAppDlg : Window
    {
        string _fileToOpen;
        public string LaunchAction { get; set; }
        /// <summary>
        /// Hover background shared by all four action buttons. It is built once in the constructor,
        /// so each MouseEnter reuses the same brush instead of creating a new one.
        /// </summary>
        LinearGradientBrush lgb;
        /// <summary>
        /// Key path handed to RecentFileList, together with "p", to read the recent project list.
        /// </summary>
        string m_regPath = "Software\\\\FenmeTec\\\\BrightAuthor";


        public LaunchedAppDlg()
        {
            InitializeComponent();

            // Vertical gradient: StartPoint (0,0) to EndPoint (0,1) runs top to bottom across the
            // button, with three opaque stops at offsets 0, 0.73 and 1.
            lgb = new LinearGradientBrush();
            lgb.StartPoint = new Point(0, 0);
            lgb.EndPoint = new Point(0, 1);
            lgb.GradientStops.Add(new GradientStop(Color.FromArgb(255, 241, 250, 254), 0.0));
            lgb.GradientStops.Add(new GradientStop(Color.FromArgb(255, 227, 245, 253), 0.73));
            lgb.GradientStops.Add(new GradientStop(Color.FromArgb(255, 213, 240, 252), 1.0));

            RecentFileList recentProjects = new RecentFileList(m_regPath, "p");

            List<string> recentProjectsList;

            // Asks for at most five entries, matching the five button sets btnFile0 to btnFile4.
            recentProjectsList = recentProjects.RecentFiles(5);

            // Each index picks its own button, panel, image, text block and hyperlink. With three
            // entries, only btnFile0 to btnFile2 are initialized and made visible, and btnFile3
            // and btnFile4 are left as they are. Any index from 5 up falls to default and is
            // ignored.
            for (int i = 0; i < recentProjectsList.Count; ++i)
            {
                string fileName = Path.GetFileNameWithoutExtension(recentProjectsList[i]);
                switch (i)
                {
                    case 0:
                        InitRecentFileElements(btnFile0, recentProjectsList[0], fileName, spFile0, imgFile0, tbFile0, hlFile0);
                        break;
                    case 1:
                        InitRecentFileElements(btnFile1, recentProjectsList[1], fileName, spFile1, imgFile1, tbFile1, hlFile1);
                        break;
                    case 2:
                        InitRecentFileElements(btnFile2, recentProjectsList[2], fileName, spFile2, imgFile2, tbFile2, hlFile2);
                        break;
                    case 3:
                        InitRecentFileElements(btnFile3, recentProjectsList[3], fileName, spFile3, imgFile3, tbFile3, hlFile3);
                        break;
                    case 4:
                        InitRecentFileElements(btnFile4, recentProjectsList[4], fileName, spFile4, imgFile4, tbFile4, hlFile4);
                        break;
                    default:
                        break;
                }
            }

            // Empty rather than null, so FileToOpen returns an empty string unless a recent
            // project was picked.
            _fileToOpen = "";
        }

        /// <summary>
        /// Binds one recent file to its button. The Tag carries the path plus the panel, image,
        /// text block and hyperlink that the hover handlers restyle. The tooltip shows the full
        /// path, and the hyperlink shows only the name without folder or extension. Each call
        /// appends a Run, so calling it twice for one button would show the name twice.
        /// </summary>
        private void InitRecentFileElements(Button btn, string recentFile, string fileName, StackPanel sp, Image img, TextBlock tb, Hyperlink hl)
        {
            RecentFileUIElements recentFileElements = new RecentFileUIElements { RecentFile = recentFile, SPLink = sp, ImgLink = img, TBLink = tb, HLLink = hl };
            btn.Tag = recentFileElements;
            btn.ToolTip = recentFile;
            hl.Inlines.Add(new Run(fileName));
            btn.Visibility = Visibility.Visible;
        }

        /// <summary>
        /// Holds a path only after openRecentProject_Click; the other actions leave it empty.
        /// </summary>
        public string FileToOpen
        {
            get { return _fileToOpen; }
        }

        private void createNewProject_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes the window and makes ShowDialog return true. WPF throws
            // if the window was not opened with ShowDialog, and the same holds for every handler
            // below that sets it.
            LaunchAction = "createProject";
            DialogResult = true;
        }

        private void openProject_Click(object sender, RoutedEventArgs e)
        {
            LaunchAction = "openProject";
            DialogResult = true;
        }

        private void publishProject_Click(object sender, RoutedEventArgs e)
        {
            LaunchAction = "publishProject";
            DialogResult = true;
        }

        private void manage_Click(object sender, RoutedEventArgs e)
        {
            LaunchAction = "manageProject";
            DialogResult = true;
        }

        /// <summary>
        /// LaunchAction and _fileToOpen are set before the existence check. When the file is
        /// missing they still hold the recent-project values, but DialogResult is not set, so the
        /// window stays open after the message and the user can pick something else.
        /// </summary>
        private void openRecentProject_Click(object sender, RoutedEventArgs e)
        {
            LaunchAction = "openRecentProject";
            // The cast relies on the Tag set by InitRecentFileElements; only buttons that went
            // through it are made visible.
            RecentFileUIElements recentFileElements = (RecentFileUIElements)((Button)sender).Tag;
            _fileToOpen =  recentFileElements.RecentFile;

            if (!File.Exists(_fileToOpen))
            {
                // The localized "WasNotFound" text is used as a format string, with the missing
                // path as its single argument.
                MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("WasNotFound"), _fileToOpen), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            else
            {
                DialogResult = true;
            }
        }

        /// <summary>
        /// Hover feedback for a recent file: the hyperlink gets another opaque colour and an
        /// underline, and the icon switches to the "over" image. recentFile_MouseLeave sets the
        /// other colour, clears the underline and uses the "normal" image.
        /// </summary>
        private void recentFile_MouseEnter(object sender, MouseEventArgs e)
        {
            RecentFileUIElements recentFileElements = (RecentFileUIElements)((Button)sender).Tag;
            recentFileElements.HLLink.Foreground = new SolidColorBrush(Color.FromArgb(255, 51, 153, 255));
            recentFileElements.HLLink.TextDecorations = TextDecorations.Underline;
            // FindResource throws if the key is missing. The resource is an Image element, and
            // only its Source is copied onto the dialog's own image.
            var img = (Image)Application.Current.FindResource("bsa_openLaunch_icon_recentFiles_over");
            recentFileElements.ImgLink.Source = img.Source;
        }

        private void recentFile_MouseLeave(object sender, MouseEventArgs e)
        {
            RecentFileUIElements recentFileElements = (RecentFileUIElements)((Button)sender).Tag;
            recentFileElements.HLLink.Foreground = new SolidColorBrush(Color.FromArgb(255, 0, 102, 204));
            recentFileElements.HLLink.TextDecorations = null;
            var img = (Image)Application.Current.FindResource("bsa_openLaunch_icon_recentFiles_normal");
            recentFileElements.ImgLink.Source = img.Source;
        }

        /// <summary>
        /// All four action buttons follow one pattern. On enter, they take the shared gradient, an
        /// opaque border and the "over" icon. On leave, they take fully transparent background and
        /// border brushes and the "normal" icon.
        /// </summary>
        private void btnCreateProject_MouseEnter(object sender, MouseEventArgs e)
        {
            btnCreateProject.Background = lgb;
            btnCreateProject.BorderBrush = new SolidColorBrush(Color.FromArgb(255, 150, 223, 253));
            var img = (Image)Application.Current.FindResource("bsa_openLaunch_icon_createProject_over");
            imgCreateProject.Source = img.Source;
        }

        private void btnCreateProject_MouseLeave(object sender, MouseEventArgs e)
        {
            // Alpha 0 makes the brush fully transparent, so the button shows no background or
            // border until it is hovered again.
            btnCreateProject.Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
            btnCreateProject.BorderBrush = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
            var img = (Image)Application.Current.FindResource("bsa_openLaunch_icon_createProject_normal");
            imgCreateProject.Source = img.Source;
        }

        private void btnOpenProject_MouseEnter(object sender, MouseEventArgs e)
        {
            btnOpenProject.Background = lgb;
            btnOpenProject.BorderBrush = new SolidColorBrush(Color.FromArgb(255, 150, 223, 253));
            var img = (Image)Application.Current.FindResource("bsa_openLaunch_icon_openProject_over");
            imgOpenProject.Source = img.Source;
        }

        private void btnOpenProject_MouseLeave(object sender, MouseEventArgs e)
        {
            btnOpenProject.Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
            btnOpenProject.BorderBrush = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
            var img = (Image)Application.Current.FindResource("bsa_openLaunch_icon_openProject_normal");
            imgOpenProject.Source = img.Source;
        }

        private void btnPublishProject_MouseEnter(object sender, MouseEventArgs e)
        {
            btnPublishProject.Background = lgb;
            btnPublishProject.BorderBrush = new SolidColorBrush(Color.FromArgb(255, 150, 223, 253));
            var img = (Image)Application.Current.FindResource("bsa_openLaunch_icon_openProject_over");
            imgPublishProject.Source = img.Source;
        }

        private void btnPublishProject_MouseLeave(object sender, MouseEventArgs e)
        {
            btnPublishProject.Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
            btnPublishProject.BorderBrush = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
            var img = (Image)Application.Current.FindResource("bsa_openLaunch_icon_openProject_normal");
            imgPublishProject.Source = img.Source;
        }

        private void btnManage_MouseEnter(object sender, MouseEventArgs e)
        {
            btnManage.Background = lgb;
            btnManage.BorderBrush = new SolidColorBrush(Color.FromArgb(255, 150, 223, 253));
            var img = (Image)Application.Current.FindResource("bsa_openLaunch_icon_openProject_over");
            imgManage.Source = img.Source;
        }

        private void btnManage_MouseLeave(object sender, MouseEventArgs e)
        {
            btnManage.Background = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
            btnManage.BorderBrush = new SolidColorBrush(Color.FromArgb(0, 0, 0, 0));
            var img = (Image)Application.Current.FindResource("bsa_openLaunch_icon_openProject_normal");
            imgManage.Source = img.Source;
        }
    }

    class RecentFileUIElements
    {
        public string RecentFile { get; set; }
        public StackPanel SPLink { get; set; }
        public Image ImgLink { get; set; }
        public TextBlock TBLink { get; set; }
        public Hyperlink HLLink { get; set; }
    }
}
