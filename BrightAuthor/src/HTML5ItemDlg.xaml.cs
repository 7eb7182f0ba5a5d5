/*
 * Dialog for editing an HTML5 state: the user picks a site from the sign's HTML site list, names
 * the state, optionally sets a time on screen, and sets display options, a user stylesheet and a
 * list of custom font files. The caller sets the public properties before showing the dialog and
 * reads them back after OK. While auto-update is on, choosing a site in the drop-down copies its
 * name into the state name; the first key pressed in the state name box turns this off. Sites
 * added from here go straight into the current sign's site set as well as the drop-down.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;

using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Documents;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for HTML5ItemDlg.xaml
    /// </summary>
    public partial class HTML5ItemDlg : Window
    {
        /// <summary>
        /// Backs the site drop-down; its order matches the combo box items, so indexes into either
        /// refer to the same name.
        /// </summary>
        ObservableCollection<string> _htmlSiteNames = new ObservableCollection<string>();

        /// <summary>
        /// Font file paths shown in lvFonts; edited in place by the add, delete and Delete-key
        /// handlers.
        /// </summary>
        private ObservableCollection<string> _customFonts = new ObservableCollection<string>();
        /// <summary>
        /// Must be set before InitializeComponent or any selection change, because
        /// cbHTMLSiteNames_SelectionChanged reads it.
        /// </summary>
        private bool _autoUpdateStateName;

        public HTML5ItemDlg(HTMLSiteSet htmlSiteSet, bool showTimeOnScreen, bool autoUpdateStateName)
        {
            _autoUpdateStateName = autoUpdateStateName;

            InitializeComponent();

            cbHTMLSiteNames.ItemsSource = _htmlSiteNames;
            foreach (KeyValuePair<string, HTMLSite> entry in htmlSiteSet.HTMLSites)
            {
                _htmlSiteNames.Add(entry.Key);
            }

            this.txtBoxStateName.DataContext = this;
            this.txtBoxTimeOnScreen.DataContext = this;

            // Collapsed, not hidden, so the label and box take no space when time on screen does
            // not apply.
            this.lblTimeOnScreen.Visibility = showTimeOnScreen ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;
            this.txtBoxTimeOnScreen.Visibility = showTimeOnScreen ? System.Windows.Visibility.Visible : System.Windows.Visibility.Collapsed;

            lvFonts.ItemsSource = _customFonts;
            this.txtBoxStateName.Focus();

            // The camera option is hidden, so it still takes up its layout space, when the current
            // model lacks the HTML5Camera feature. EnableCamera still reads and writes the check
            // box.
            if (!FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.HTML5Camera))
            {
                cbEnableCamera.Visibility = System.Windows.Visibility.Hidden;
            }
        }

        /// <summary>
        /// Pushes the box's text into its binding source so that binding validation runs now, then
        /// reports any error and moves focus to the box. The box must have a binding on Text,
        /// because the returned expression is used without a check.
        /// </summary>
        private bool TextBoxEntryValid(TextBox txtBox)
        {
            System.Windows.Data.BindingExpression be = txtBox.GetBindingExpression(TextBox.TextProperty);
            be.UpdateSource();

            if (Validation.GetHasError(txtBox))
            {
                txtBox.Focus();
                return false;
            }

            return true;
        }

        /// <summary>
        /// Checks run in a fixed order and stop at the first failure, each leaving focus on the
        /// offending control: state name binding, time on screen binding, name acceptance by
        /// Sign.MediaStateNameValid, then the stylesheet path. The dialog closes only when all of
        /// them pass.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (!TextBoxEntryValid(this.txtBoxStateName))
            {
                return;
            }

            if (!TextBoxEntryValid(this.txtBoxTimeOnScreen))
            {
                return;
            }

            // Gets both the name the state started with and the edited name, so that it can judge
            // the new name against the old one.
            if (!Sign.MediaStateNameValid(InitialStateName, StateName))
            {
                this.txtBoxStateName.Focus();
                return;
            }

            // Ticking the stylesheet option with an empty path is refused. A path given while the
            // option is off is not checked.
            if (this.UseUserStylesheet && this.UserStylesheet.Length == 0)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("HtmlSpecifyStylesheet"),
                                "BrightAuthor",
                                MessageBoxButton.OK,
                                MessageBoxImage.Hand);
                btnBrowseForStylesheet.Focus();
                return;
            }

            this.DialogResult = true;
        }

        private string _initialStateName = string.Empty;
        public string InitialStateName
        {
            get { return _initialStateName; }
            set { _initialStateName = value; }
        }

        private string _stateName;
        public string StateName
        {
            get { return _stateName; }
            // UpdateTarget refreshes the text box from its binding, so a name set in code, as the
            // site selection handler does, appears on screen.
            set
            {
                _stateName = value;
                this.txtBoxStateName.GetBindingExpression(TextBox.TextProperty).UpdateTarget();
            }
        }

        public string HTMLSiteName
        {
            get
            {
                if (cbHTMLSiteNames.SelectedIndex >= 0)
                {
                    return (string)cbHTMLSiteNames.Items[cbHTMLSiteNames.SelectedIndex];
                }
                else
                {
                    return string.Empty;
                }
            }
            // Selects the first entry equal to the value. If no entry matches, index 0 is
            // selected. With auto-update on, the selection change also overwrites StateName, so
            // set StateName after this property.
            set
            {
                int selectedIndex = 0;
                int currIndex = 0;
                foreach (string s in _htmlSiteNames)
                {
                    if (s == value)
                    {
                        selectedIndex = currIndex;
                        break;
                    }
                    currIndex++;
                }

                cbHTMLSiteNames.SelectedIndex = selectedIndex;
            }
        }

        /// <summary>
        /// The check box properties read and write the controls directly, so values set before
        /// ShowDialog are what the user first sees.
        /// </summary>
        public bool EnableExternalData
        {
            get { return cbEnableExternalData.IsChecked.Value; }
            set { cbEnableExternalData.IsChecked = value; }
        }

        public bool EnableCamera
        {
            get { return cbEnableCamera.IsChecked.Value; }
            set { cbEnableCamera.IsChecked = value; }
        }

        public bool EnableMouseEvents
        {
            get { return cbEnableMouseEvents.IsChecked.Value; }
            set { cbEnableMouseEvents.IsChecked = value; }
        }

        public bool DisplayCursor
        {
            get { return cbDisplayCursor.IsChecked.Value; }
            set { cbDisplayCursor.IsChecked = value; }
        }

        public bool HWZOn
        {
            get { return cbEnableHWZ.IsChecked.Value; }
            set { cbEnableHWZ.IsChecked = value; }
        }

        public bool EnableScrollBars
        {
            get { return cbEnableScrollBars.IsChecked.Value; }
            set { cbEnableScrollBars.IsChecked = value; }
        }

        public bool UseUserStylesheet
        {
            get { return cbUserStylesheet.IsChecked.Value; }
            set { cbUserStylesheet.IsChecked = value; }
        }

        public string UserStylesheet
        {
            get { return this.txtBoxUserStylesheet.Text; }
            set { this.txtBoxUserStylesheet.Text = value; }
        }

        //
        // So we can handle focus properly, save this as its source instead of as a double.  This allows us
        // to check whether or not we have set anything since the source is null until we do.
        //

        private string _timeOnScreen;
        public string TimeOnScreen
        {
            get { return _timeOnScreen; }
            set { _timeOnScreen = value; }
        }

        /// <summary>
        /// The getter returns a copy, so callers cannot change the list view through it.
        /// </summary>
        public ObservableCollection<string> CustomFonts
        {
            get
            {
                ObservableCollection<string> customFonts = new ObservableCollection<string>();
                foreach (string entry in _customFonts)
                {
                    customFonts.Add(entry);
                }

                return customFonts;

            }
            // Appends to the current list without clearing it or skipping duplicates.
            set
            {
                foreach (string entry in value)
                {
                    _customFonts.Add(entry);
                }
            }
        }

        /// <summary>
        /// cbEnableMouseEvents_Unchecked - If mouse events are disabled, we shouldn't be displaying the cursor either
        /// </summary>
        private void cbEnableMouseEvents_Unchecked(object sender, RoutedEventArgs e)
        {
            DisplayCursor = false;
        }

        private void btnAddFont_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Title = BrightAuthorUtils.GetLocalizedString("HTML5ItemSelectFont");
            openFileDialog.Filter = "Font files (*.ttf)|*.ttf|All files (*.*)|*.*";
            openFileDialog.InitialDirectory = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Fonts);
            openFileDialog.Multiselect = true;
            // The remembered fonts folder is taken from FileName, which is the first selected
            // file. Every selected path is added, even one already listed.
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Fonts, Path.GetDirectoryName(openFileDialog.FileName));

                foreach (string fileName in openFileDialog.FileNames)
                {
                    _customFonts.Add(fileName);
                }
            }
        }

        private void btnAddFont_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            //
            // Swap out the image on mouse over and out
            //
            System.Windows.Controls.Image overImage = (Image)Application.Current.TryFindResource("btn_addNew_over");
            imgAddFont.Source = overImage.Source;
        }

        private void btnAddFont_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            System.Windows.Controls.Image normImage = (Image)Application.Current.TryFindResource("btn_addNew_normal");
            imgAddFont.Source = normImage.Source;
        }

        /// <summary>
        /// Selected items are copied first because removing from _customFonts changes
        /// SelectedItems, which may not be changed while it is being enumerated. Remove drops only
        /// the first equal path.
        /// </summary>
        private void lvFonts_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (BrightAuthorUtils.IsDeleteKey(e.Key))
            {
                ListView list = sender as ListView;

                List<string> removeFonts = new List<string>();
                foreach (string selectedFont in list.SelectedItems)
                {
                    removeFonts.Add(selectedFont);
                }

                foreach (string removeFont in removeFonts)
                {
                    _customFonts.Remove(removeFont);
                }
            }
        }

        private void btnDeleteFont_Click(object sender, RoutedEventArgs e)
        {
            // The path to delete comes from the hyperlink's Tag, which each list row sets to its
            // font path.
            Hyperlink hyperLink = sender as Hyperlink;
            string fontPath = hyperLink.Tag as string;

            _customFonts.Remove(fontPath);
        }

        private void btnBrowseForStylesheet_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog openFileDialog = new System.Windows.Forms.OpenFileDialog();
            openFileDialog.Filter = "CSS Files(*.css)|*.css";
            openFileDialog.InitialDirectory = BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.HTML);
            if (openFileDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.HTML, Path.GetDirectoryName(openFileDialog.FileName));
                txtBoxUserStylesheet.Text = openFileDialog.FileName;
            }
        }

        private void btnHTML5AddSite_Click(object sender, RoutedEventArgs e)
        {
            //
            // Invoke our Add dialog
            //

            HTMLSiteDlg dlg = new HTMLSiteDlg();
            dlg.Owner = this;
            // dlg.HTMLSite builds a new object on every read and returns null for input it
            // rejects, so it is read once here.
            if (dlg.ShowDialog() == true)
            {
                HTMLSite newHTMLSite = dlg.HTMLSite;
                if (newHTMLSite == null)
                {
                    return;
                }

                //
                // Add to current sign
                //

                Sign.CurrentSign.HTMLSiteSet.AddHTMLSite(newHTMLSite);

                //
                // Add to local control
                //

                _htmlSiteNames.Add(newHTMLSite.Name);
                // Selecting the new last entry raises SelectionChanged, so with auto-update on the
                // state name follows the new site. The site stays in the sign even if this dialog
                // is then cancelled.
                this.cbHTMLSiteNames.SelectedIndex = _htmlSiteNames.Count() - 1;
            }
        }

        private void cbHTMLSiteNames_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // An index of -1, meaning no selection, leaves the name alone.
            if (_autoUpdateStateName)
            {
                int index = cbHTMLSiteNames.SelectedIndex;
                if (index >= 0)
                {
                    this.StateName = (string)cbHTMLSiteNames.Items[index];
                }
            }
        }

        private void txtBoxStateName_KeyDown(object sender, KeyEventArgs e)
        {
            // Any key, even one that does not change the text, stops auto-update for the rest of
            // the dialog's life.
            _autoUpdateStateName = false;
        }
    }
}
