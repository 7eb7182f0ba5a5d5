using System;
using System.Collections.ObjectModel;
using System.Linq;
using System.Diagnostics;
using System.IO;

using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    //
    // Auxillary class used to hold BrightPlate information from HTMLSiteDlg seelctions from the BrightPlate library
    // The name attribute will be used to store the HTMLSite and to prompt out HTMLSites.  It will match the ALROVIK library 
    // BrightPlate name
    //
    public class BABrightPlate
    {
        /// <summary>
        /// Text shown in the drop-down, taken from the part of the ALROVIK page name between "BP-" and
        /// the next dash.
        /// </summary>
        public string Name { get; set; }
        public BrightAuthor.ALROVIKServices.WebPage WebPage { get; set; }
    }

    /// <summary>
    /// Interaction logic for HTMLSiteDlg.xaml
    /// </summary>
    public partial class HTMLSiteDlg : Window
    {
        /// <summary>
        /// Shared by every instance, so the list is fetched from ALROVIK once per login;
        /// OnALROVIKLoginLogout forces a reload.
        /// </summary>
        static bool _brightPlatesLoaded = false;
        static ObservableCollection<BABrightPlate> _baBrightPlates = new ObservableCollection<BABrightPlate>();

        // Save the query string as a BSParameterValue; it can contain variables
        private BSParameterValue _queryString = new BSParameterValue();
        
        public HTMLSiteDlg()
        {
            InitializeComponent();

            cbBrightPlates.ItemsSource = _baBrightPlates;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (ErrorsFound() || HTMLSite == null)
            {
                return;
            }

            this.DialogResult = true;
        }

        private bool ErrorsFound()
        {
            // A name is required whatever the source. Only the URL source is checked for format;
            // a BrightPlate with no selection, a bad query string and an address naming an unknown
            // user variable are caught when HTMLSite returns null.
            if (SiteName.Length == 0)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("SiteNameNotBlank"),
                                BrightAuthorUtils.GetLocalizedString("EntryError"),
                                MessageBoxButton.OK,
                                MessageBoxImage.Hand);

                txtBoxName.Focus();
                return true;
            }

            if (rbLocalContent.IsChecked.Value)
            {
                if (txtBoxLocalFilePath.Text.Length == 0)
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("MustSpecifyFileForLocalHtml5Content"),
                                    BrightAuthorUtils.GetLocalizedString("EntryError"),
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Hand);

                    txtBoxLocalFilePath.Focus();
                    return true;
                }
            }
            else if (rbUrl.IsChecked.Value)
            {
                if (txtBoxUrl.Text.Length == 0)
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("HTMLSiteUrlRequired"),
                                    BrightAuthorUtils.GetLocalizedString("EntryError"),
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Hand);

                    txtBoxUrl.Focus();
                    return true;
                }

                try
                {
                    // URLs containing a user variable skip the parse because the final address is
                    // not known until the variable is filled in. Otherwise the Uri constructor
                    // throws on a relative or malformed address, and that message is shown.
                    if (!BrightAuthorUtils.StringIncludesUserVariable(txtBoxUrl.Text))
                    {
                        Uri url = new Uri(txtBoxUrl.Text);
                    }
                }
                catch (Exception ex)
                {
                    Trace.WriteLine("Exception in HtmlSiteDlg::ErrorsFound: " + ex.ToString());

                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("HtmlSiteError") + "\n" + ex.Message,
                                    "Error",
                                    MessageBoxButton.OK,
                                    MessageBoxImage.Hand);

                    txtBoxUrl.Focus();
                    return true;
                }
            }

            return false;
        }

        private void btnBrowse_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = "HTML files (*.html;*.htm)|*.html;*.htm|All files (*.*)|*.*";
            openFileDialog.InitialDirectory = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.HTML);
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.HTML, Path.GetDirectoryName(openFileDialog.FileName));

                txtBoxLocalFilePath.Text = openFileDialog.FileName;
            }
        }

        private string SiteName
        {
            get { return this.txtBoxName.Text; }
            set { this.txtBoxName.Text = value; }
        }

        /// <summary>
        /// Each read builds a new site object from the current controls. Null means a query string
        /// or address error that has already been shown, no BrightPlate selected, or no source
        /// chosen.
        /// </summary>
        public HTMLSite HTMLSite
        {
            get
            {
                if (! string.IsNullOrEmpty(txtBoxQueryString.Text))
                {
                    // Parsing happens here first so an error can be reported; the QueryString
                    // getter below parses again and ignores errors.
                    string errMsg = _queryString.SetValue(txtBoxQueryString.Text);
                    if (errMsg != string.Empty)
                    {
                        MessageBox.Show(errMsg, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                        return null;
                    }
                }

                if (rbLocalContent.IsChecked.Value)
                {   
                    LocalHTMLSite local = new LocalHTMLSite();
                    local.Name = this.SiteName;
                    local.FilePath = txtBoxLocalFilePath.Text;
                    local.QueryString = this.QueryString;

                    return local;
                }
                else if (rbUrl.IsChecked.Value)
                {
                    RemoteHTMLSite remote = new RemoteHTMLSite();
                    remote.Name = this.SiteName;

                    BSParameterValue value = new BSParameterValue();
                    // an address naming a user variable the presentation doesn't have is refused
                    string urlError = value.SetValue(txtBoxUrl.Text);
                    if (urlError != string.Empty)
                    {
                        MessageBox.Show(urlError, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                        return null;
                    }
                    remote.Url = value;

                    remote.QueryString = this.QueryString;
                    return remote;
                }
                else if (rbBrightPlates.IsChecked.Value)
                {
                    BrightPlateHTMLSite bp = new BrightPlateHTMLSite();
                    bp.Name = this.SiteName;
                    bp.QueryString = this.QueryString;

                    BABrightPlate baBrightPlate = cbBrightPlates.SelectedItem as BABrightPlate;
                    if (baBrightPlate == null)
                    {
                        return null;
                    }

                    //
                    // The display name is as it appears in the names drop-down
                    //
                    bp.DisplayName = baBrightPlate.Name;

                    //
                    // The actual ALROVIK name has added text such as a leading "BP-" and trailing dash/index
                    // but the data held in the webpage collection is the match the actual BrightPlate name
                    // so we can attempt to refresh its presentation from ALROVIK
                    //
                    bp.BrightPlateName = baBrightPlate.WebPage.Name;
                    return bp;
                }

                return null;
            }
        }

        private BSParameterValue QueryString
        {
            get
            {
                // An empty box still resets the stored value, so clearing the text clears the
                // query string.
                _queryString.SetValue(txtBoxQueryString.Text);
                return _queryString;
            }

            set { this.txtBoxQueryString.Text = value.GetValue(); }
        }

        //
        // onLogout - method need to ensure that we don't display login BrightPlates 
        //            to a login that doesn't have access or when loging out
        //
        public static void OnALROVIKLoginLogout()
        {
            _brightPlatesLoaded = false;
        }

        //
        // We will provide a convenient typed list of BrightPlates registered in ALROVIK.  Their names start with "BP-",
        // followed by the convenient name and a "-" suffix.  We'll parse out the convenient name between "BP-" and
        // the next "-", so like "BP-BrightPlate-1" will return "BrightPlate", which is convenient to the user.
        //
        public static ObservableCollection<BABrightPlate> GetBrightPlateList()
        {
            //
            // Get the local net manager and ensure that we're logged into ALROVIK and we haven't previously loaded
            //
            NetworkMgr netMgr = NetworkMgr.GetInstance();
            // Skips the fetch when not signed in or already loaded, returning whatever is cached.
            if (netMgr.SignedInToBNM && !_brightPlatesLoaded)
            {
                // Clearing before the fetch means a failed fetch leaves a partial or empty list.
                // Loaded stays false, so the next call tries again.
                _baBrightPlates.Clear();

                //
                // Update the local BrightPlate names complete with the BNM sign name prefix
                // but with only the user convenient name displayed in the combo dropdown
                // back with this edit control and we'll separately store the entire webpage
                // display item locally for later retrieval
                //
                try
                {
                    BABNMCredentials bncMediaFeeds = NetworkMgr.BABNMCredentials;
                    BrightAuthor.ALROVIKServices.WebPage[] webPages = netMgr.BNMService.GetWebPages(bncMediaFeeds.BNMCredentials);
                    foreach (BrightAuthor.ALROVIKServices.WebPage webPage in webPages)
                    {
                        if (webPage.Name.StartsWith("BP-") && (webPage.Presentations.Length > 0))
                        {
                            // Find convenient name
                            int indexOfSuffix = webPage.Name.IndexOf("-", 3);
                            if (indexOfSuffix >= 0)
                            {
                                string convenientName = webPage.Name.Substring(3, (indexOfSuffix - 3));
                                _baBrightPlates.Add(new BABrightPlate() { Name = convenientName, WebPage = webPage });
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    MessageBox.Show("Error loading BrightPlates from ALROVIK",
                                     "BrightAuthor",
                                     MessageBoxButton.OK,
                                     MessageBoxImage.Exclamation);

                    System.Diagnostics.Trace.WriteLine("Exception in HTMLSiteDlg.xaml.cs::Window_Loaded");
                    System.Diagnostics.Trace.WriteLine(e.ToString());
                    return _baBrightPlates;
                }

                _brightPlatesLoaded = true;
            }

            return _baBrightPlates;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            NetworkMgr netMgr = NetworkMgr.GetInstance();

            //
            // Make sure we are logged in
            //
            if (netMgr.SignedInToBNM)
            {
                GetBrightPlateList();
                // The fetch result is not checked here, so the option shows even if loading failed
                // and the list is empty.
                this.rbBrightPlates.Visibility = System.Windows.Visibility.Visible;
                this.cbBrightPlates.Visibility = System.Windows.Visibility.Visible;
            }
            else
            {
                this.rbBrightPlates.Visibility = System.Windows.Visibility.Hidden;
                this.cbBrightPlates.Visibility = System.Windows.Visibility.Hidden;
            }
        }
    }
}
