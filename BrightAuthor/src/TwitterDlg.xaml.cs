/*
 * Collects a Twitter feed's user name, update interval, tweet limit and authorization, and accepts
 * only when a name and authentication exist. Authenticate resets the shared TwitterAuth, fetches a
 * request token and opens a TwitterAuthentication window whose browser loads the authorization
 * page. When that browser reaches localhost/TwitterAuth, the query is parsed into TwitterAuth and
 * the window closes. The dialog's close handler then exchanges for an access token and stores it
 * with an encrypted secrets string. Editing the name clears the shown token unless it matches,
 * ignoring case, the name last loaded or authenticated, which restores the original token.
 */
using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Microsoft.Win32;
using Google.Apis;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for TwitterDlg.xaml
    /// </summary>

    public partial class TwitterDlg : Window
    {
        public TwitterDlg()
        {
            InitializeComponent();

            txtBoxTwitterUserName.Focus();

            // The name box's TextChanged handler re-enables this once the name is non-empty.
            btnAuthenticate.IsEnabled = false;

            // The tweet-count box's binding resolves against this window's properties, which lets
            // ValueIsValid push its text through the binding's validation.
            txtBoxNumberOfTweetsToShow.DataContext = this;
        }

        /// <summary>
        /// Pushes the box's current text to its binding source so validation rules run now, then
        /// reports any validation error, focusing the failing box. Expects a binding on Text.
        /// </summary>
        private bool ValueIsValid(TextBox tb)
        {
            BindingExpression be = tb.GetBindingExpression(TextBox.TextProperty);
            be.UpdateSource();
            if (Validation.GetHasError(tb))
            {
                tb.Focus();
                return false;
            }

            return true;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (!CheckTwitterFeed())
                return;

            // The count is validated only when the restriction is checked, so a bad count with the
            // restriction off does not block OK.
            if (cbRestrictTweets.IsChecked.Value && !ValueIsValid(txtBoxNumberOfTweetsToShow))
                return;

            // Setting DialogResult closes the modal dialog with a true result.
            DialogResult = true;
        }

        private bool CheckTwitterFeed()
        {
            // UserName is trimmed, so a whitespace-only name counts as empty here.
            if (UserName == string.Empty)
            {
                MessageBox.Show("User name required", "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            // The token is cleared whenever the typed name differs from the authenticated one, so
            // a renamed feed fails here until re-authenticated.
            if (string.IsNullOrEmpty(AuthToken) ||
                string.IsNullOrEmpty(EncryptedTwitterSecrets))
            {
                MessageBox.Show("Authentication required", "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            return true;
        }

        public string UserName
        {
            get
            {
                return txtBoxTwitterUserName.Text.Trim();
            }

            set
            {
                // Assigned before Text so the TextChanged that Text raises sees a matching name
                // and restores the original token instead of clearing it.
                _origUserName = value;
                txtBoxTwitterUserName.Text = value;
            }
        }

        public string UpdateInterval
        {
            get
            {
                // With no selection the first item's tag is returned.
                int i = cbUpdateInterval.SelectedIndex;
                if (i < 0)
                    i = 0;

                return (string)(((ComboBoxItem)cbUpdateInterval.Items[i]).Tag);
            }

            set
            {
                // An unmatched or null value leaves the first item selected; a value equal to the
                // third item's tag selects index 2.
                cbUpdateInterval.SelectedIndex = 0;

                int i = 0;
                foreach (ComboBoxItem cbItem in cbUpdateInterval.Items)
                {
                    if ((string)cbItem.Tag == value)
                    {
                        cbUpdateInterval.SelectedIndex = i;
                        break;
                    }

                    i++;
                }
            }
        }

        public string AuthToken
        {
            get
            {
                return _authToken;
            }

            set
            {
                // Also recorded as the original, which TextChanged restores when the name returns
                // to its original.
                _authToken = value;
                _origAuthToken = value;
                tbAuthenticationKey.Text = value;
            }
        }

        public string EncryptedTwitterSecrets
        {
            get;
            set;
        }

        public bool RestrictNumberOfTweets
        {
            get
            {
                return cbRestrictTweets.IsChecked.Value;
            }

            set
            {
                cbRestrictTweets.IsChecked = value;
            }
        }

        public string NumberOfTweetsToShow
        {
            get
            {
                return _numberOfTweetsToShow;
            }

            set
            {
                _numberOfTweetsToShow = value;
                // the box read the property when its DataContext was set, before this value came
                txtBoxNumberOfTweetsToShow.Text = value;
            }
        }

        private string _numberOfTweetsToShow = "";
        private string _authToken = string.Empty;
        private string _origAuthToken = string.Empty;
        private string _origUserName = string.Empty;

        /// <summary>
        /// Shared by every dialog instance and the authentication window it opens; Reset is called
        /// at the start of each attempt.
        /// </summary>
        private static TwitterAuth _twitterAuth = new TwitterAuth();
        private const string BSConsumerSecret = "YOUR_CONSUMER_SECRET";

        private void btnAuthenticate_Click(object sender, RoutedEventArgs e)
        {
            _twitterAuth.Reset();
            if (_twitterAuth.GetRequestToken())
            {
                TwitterAuthentication twitterAuthentication = new TwitterAuthentication(_twitterAuth);
                string strUserName = UserName;
                twitterAuthentication.UserName = strUserName;
                // A fresh login is forced only when the name differs from the original ignoring
                // case; "Foo" against "foo" does not force one.
                twitterAuthentication.ForceLogin = string.Compare(strUserName, _origUserName, true) != 0;
                // Prepare builds the authorization URL from UserName and ForceLogin, so both must
                // be set first.
                twitterAuthentication.Prepare();
                // Subscribed before the blocking ShowDialog so the token exchange runs as the
                // browser window closes.
                twitterAuthentication.Closed += OnTwitterAuthenticationClosed;
                twitterAuthentication.ShowDialog();
            }
        }

        private void OnTwitterAuthenticationClosed(object sender, EventArgs e)
        {
            // Checked first, since a denial leaves no access token to exchange.
            if (_twitterAuth.AuthDenied)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("AuthorizationDenied"), "BrightAuthor",
                    MessageBoxButton.OK, MessageBoxImage.Error);
                return;
            }

            if (_twitterAuth.GetAccessToken())
            {
                AuthToken = _twitterAuth.AuthToken;
                // The current name becomes the original, so later edits back to it restore this
                // token.
                _origUserName = UserName;
                // Joins the consumer secret and the RFC 3986-encoded token secret with '&', the
                // OAuth 1.0 signing-key form, then encrypts the result.
                EncryptedTwitterSecrets = UnitSetupDlg.EncryptPassphrase(BSConsumerSecret + "&" + OAuthBase.EncodingPerRFC3986(_twitterAuth.AuthTokenSecret));
            }
            else
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ProblemRetrievingAccessToken"), "BrightAuthor",
                    MessageBoxButton.OK, MessageBoxImage.Error);
            }
        }

        private void txtBoxTwitterUserName_TextChanged(object sender, TextChangedEventArgs e)
        {
            // An empty or whitespace-only name disables authentication.
            btnAuthenticate.IsEnabled = !string.IsNullOrEmpty(UserName);
            if (string.Compare(UserName, _origUserName, true) != 0)
            {
                _authToken = string.Empty;
                tbAuthenticationKey.Text = string.Empty;
            }
            else
            {
                _authToken = _origAuthToken;
                tbAuthenticationKey.Text = _origAuthToken;
            }
        }
    }

    /// <summary>
    /// Interaction logic for TwitterAuthentication.xaml
    /// </summary>

    public partial class TwitterAuthentication : Window
    {
        public string UserName { get; set; }
        public bool ForceLogin { get; set; }

        public TwitterAuthentication(TwitterAuth twitterAuth)
        {
            InitializeComponent();
            _twitterAuth = twitterAuth;
            // Defaults to true; the caller overrides it before Prepare.
            ForceLogin = true;
            webBrowser.Navigating += OnNavigating;
        }

        public void Prepare()
        {
            // Without a request token nothing is loaded and the window shows blank.
            if (!string.IsNullOrEmpty(_twitterAuth.AuthToken))
            {
                string urlText = _twitterAuth.GetAuthorizationUrl(UserName, ForceLogin);
                Uri url = new Uri(urlText);
                // Only scheme, host and path are logged, keeping query parameters out of the
                // trace.
                Trace.WriteLine(string.Format("Authorization URL: {0}", url.GetLeftPart(UriPartial.Path)));
                // The empty string is the target frame, null means no post data, and the OAuth
                // header for a GET of this URL goes in as extra headers.
                webBrowser.Navigate(url, "", null, _twitterAuth.GetUrlAuthHeader(url, "GET"));
            }
        }

        private void OnNavigating(object sender, System.Windows.Navigation.NavigatingCancelEventArgs e)
        {
            if (e == null || e.Uri == null)
            {
                return;
            }

            Trace.WriteLine(string.Format("Return from auth page, URL:\r\n  {0}",
                e.Uri.IsAbsoluteUri ? e.Uri.GetLeftPart(UriPartial.Path) : e.Uri.OriginalString.Split('?')[0]));

            // The callback address is intercepted rather than loaded; its query carries the
            // authorization parameters.
            if (e.Uri.Host.CompareTo("localhost") == 0 && e.Uri.LocalPath.CompareTo("/TwitterAuth") == 0)
            {
                _twitterAuth.ParseAuthorizationParameters(e.Uri.Query);

                // Cancel stops the request to localhost; Close raises Closed, which runs the
                // dialog's access-token exchange.
                e.Cancel = true;
                Close();
                webBrowser.Source = null;
            }
        }

        TwitterAuth _twitterAuth;
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // Fills the work area's width and all but 64 units of its height from the top-left
            // corner.
            Left = 0;
            Top = 0;
            this.Width = SystemParameters.WorkArea.Width;
            this.Height = SystemParameters.WorkArea.Height - 64;
        }
    }
}
