/*
 * Shows an info dialog for one item. The title pairs the item name with a localized "Info" label,
 * and the modified date is formatted by UTCDateTimeToLocalTimeConverter. The presentation list
 * appears only when the item is flagged as used.
 */
using System;
using System.Windows;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for infodlg.xaml
    /// </summary>
    public partial class InfoDlg : Window
    {
        public InfoDlg(string itemName, DateTime? lastModifiedDate, bool itemUsed, string[] associatedPresentations)
        {
            InitializeComponent();

            Title = itemName + " " + BrightAuthorUtils.GetLocalizedString("Info");
            txtBoxModifiedDate.Text = GetDate(lastModifiedDate);

            // The two controls are toggled so that exactly one is visible. When itemUsed is false,
            // associatedPresentations is ignored.
            if (itemUsed)
            {
                txtBlockNoPresentations.Visibility = Visibility.Collapsed;
                lvPresentations.Visibility = Visibility.Visible;
                lvPresentations.ItemsSource = associatedPresentations;
            }
            else
            {
                txtBlockNoPresentations.Visibility = Visibility.Visible;
                lvPresentations.Visibility = Visibility.Collapsed;
            }
        }

        private string GetDate(DateTime? dt)
        {
            // A null date falls back to the current time, so the converter always receives a
            // value.
            if (!(dt is DateTime))
            {
                dt = DateTime.Now;
            }

            UTCDateTimeToLocalTimeConverter converter = new UTCDateTimeToLocalTimeConverter();
            // The converter is called directly rather than through a binding, with no parameter or
            // culture.
            return (string) converter.Convert(dt, typeof(System.DateTime), null, null);
        }

        void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult closes a dialog opened with ShowDialog and makes that call
            // return true.
            DialogResult = true;
        }
    }
}
