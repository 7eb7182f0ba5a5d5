/*
 * Lets a user edit the date format, time format, AM and PM markers and the short and long month
 * and weekday names held in one LocalizationResources object, which the window binds to through
 * its DataContext. Two preview routines build labels from the current text box contents. They
 * apply that text to the object returned by Copy, so previewing assigns nothing to the bound
 * object. After the first layout pass both previews run once, so the labels are filled when the
 * window first appears. OK pushes every text box value into the bound object before closing with a
 * true DialogResult.
 */
using System;
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for ClockLocalizationDlg.xaml
    /// </summary>
    public partial class ClockLocalizationDlg : Window
    {
        /// <summary>
        /// The object the caller passed in. The text boxes bind to it, and the
        /// LocalizationResources property returns this same reference after the dialog closes.
        /// </summary>
        private LocalizationResources _localizationResources;
       
        /// <summary>
        /// Set after the first LayoutUpdated has run the previews, so later layout passes skip
        /// them.
        /// </summary>
        private bool firstLayoutComplete = false;
        public ClockLocalizationDlg(LocalizationResources localizationResources)
        {
            _localizationResources = localizationResources;
            InitializeComponent();
            // Set after InitializeComponent so the bindings declared for the text boxes resolve
            // against the caller's object.
            this.DataContext = _localizationResources;
        }

        /// <summary>
        /// Forces each text box binding to write its current text to the source now, so the last
        /// edit reaches the object even if its binding has not yet updated.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // make sure everything is updated correctly
            txtBoxDateFormat.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxTimeFormat.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxAM.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxPM.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxJanShort.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxFebShort.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxMarShort.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxAprShort.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxMayShort.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxJunShort.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxJulShort.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxAugShort.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxSepShort.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxOctShort.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxNovShort.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxDecShort.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxJanLong.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxFebLong.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxMarLong.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxAprLong.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxMayLong.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxJunLong.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxJulLong.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxAugLong.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxSepLong.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxOctLong.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxNovLong.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxDecLong.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxSunShort.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxMonShort.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxTueShort.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxWedShort.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxThuShort.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxFriShort.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxSatShort.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxSunLong.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxMonLong.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxTueLong.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxWedLong.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxThuLong.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxFriLong.GetBindingExpression(TextBox.TextProperty).UpdateSource();
            txtBoxSatLong.GetBindingExpression(TextBox.TextProperty).UpdateSource();

            // Must come after the UpdateSource calls, because setting DialogResult on a modal
            // window closes it.
            DialogResult = true;
        }

        public void SetBindings()
        {
           
        }


        /// <summary>
        /// Read-only and returns the same instance given to the constructor, so the caller sees the
        /// edits applied when OK was clicked.
        /// </summary>
        public LocalizationResources LocalizationResources 
        {
            get { return _localizationResources; }
        }

        private void btnPreviewDate_Click(object sender, RoutedEventArgs e)
        {
            PreviewDate();
        }

        /// <summary>
        /// Builds the date preview from unsaved text. Only DateFormat and the month and weekday
        /// names are taken from the text boxes; every other value comes from the object returned by
        /// Copy.
        /// </summary>
        private void PreviewDate()
        {
            // Edits go to the object Copy returns rather than to _localizationResources, so a
            // preview does not assign to the object the dialog edits.
            LocalizationResources localizationResources = _localizationResources.Copy();

            localizationResources.DateFormat = txtBoxDateFormat.Text;
            localizationResources.JanShort = txtBoxJanShort.Text;
            localizationResources.FebShort = txtBoxFebShort.Text;
            localizationResources.MarShort = txtBoxMarShort.Text;
            localizationResources.AprShort = txtBoxAprShort.Text;
            localizationResources.MayShort = txtBoxMayShort.Text;
            localizationResources.JunShort = txtBoxJunShort.Text;
            localizationResources.JulShort = txtBoxJulShort.Text;
            localizationResources.AugShort = txtBoxAugShort.Text;
            localizationResources.SepShort = txtBoxSepShort.Text;
            localizationResources.OctShort = txtBoxOctShort.Text;
            localizationResources.NovShort = txtBoxNovShort.Text;
            localizationResources.DecShort = txtBoxDecShort.Text;
            localizationResources.SunShort = txtBoxSunShort.Text;
            localizationResources.MonShort = txtBoxMonShort.Text;
            localizationResources.TueShort = txtBoxTueShort.Text;
            localizationResources.WedShort = txtBoxWedShort.Text;
            localizationResources.ThuShort = txtBoxThuShort.Text;
            localizationResources.FriShort = txtBoxFriShort.Text;
            localizationResources.SatShort = txtBoxSatShort.Text;
            localizationResources.JanLong = txtBoxJanLong.Text;
            localizationResources.FebLong = txtBoxFebLong.Text;
            localizationResources.MarLong = txtBoxMarLong.Text;
            localizationResources.AprLong = txtBoxAprLong.Text;
            localizationResources.MayLong = txtBoxMayLong.Text;
            localizationResources.JunLong = txtBoxJunLong.Text;
            localizationResources.JulLong = txtBoxJulLong.Text;
            localizationResources.AugLong = txtBoxAugLong.Text;
            localizationResources.SepLong = txtBoxSepLong.Text;
            localizationResources.OctLong = txtBoxOctLong.Text;
            localizationResources.NovLong = txtBoxNovLong.Text;
            localizationResources.DecLong = txtBoxDecLong.Text;
            localizationResources.SunLong = txtBoxSunLong.Text;
            localizationResources.MonLong = txtBoxMonLong.Text;
            localizationResources.TueLong = txtBoxTueLong.Text;
            localizationResources.WedLong = txtBoxWedLong.Text;
            localizationResources.ThuLong = txtBoxThuLong.Text;
            localizationResources.FriLong = txtBoxFriLong.Text;
            localizationResources.SatLong = txtBoxSatLong.Text;

            // The label is built by DateTimeUtils.BuildDateLabel from the edited copy, so it
            // reflects the text as typed even if OK is never clicked.
            tbDatePreview.Text = DateTimeUtils.BuildDateLabel(localizationResources);
        }

        private void btnPreviewTime_Click(object sender, RoutedEventArgs e)
        {
            PreviewTime();
        }

        /// <summary>
        /// Same approach as PreviewDate, but only TimeFormat and the AM and PM markers are taken
        /// from the text boxes.
        /// </summary>
        private void PreviewTime()
        {
            LocalizationResources localizationResources = _localizationResources.Copy();

            localizationResources.TimeFormat = txtBoxTimeFormat.Text;
            localizationResources.AMFormat = txtBoxAM.Text;
            localizationResources.PMFormat = txtBoxPM.Text;

            tbTimePreview.Text = DateTimeUtils.BuildTimeLabel(localizationResources);
        }

        /// <summary>
        /// LayoutUpdated fires after every layout pass, and setting the preview text can trigger
        /// another pass. The flag limits the initial previews to the first pass instead of
        /// rerunning them on each one.
        /// </summary>
        private void Window_LayoutUpdated(object sender, EventArgs e)
        {
            if (!firstLayoutComplete)
            {
                PreviewDate();
                PreviewTime();

                firstLayoutComplete = true;
            }
        }
    }
}
