/*
 * Shows a read-only info window for one dynamic playlist. The constructor fills in the title, the
 * local modified date, and either the list of sync lists that use the playlist or a "no
 * presentations" message. The OK button closes the window with a true result.
 */
using System;
using System.Text;
using System.Windows;
using System.Windows.Controls;

using BrightAuthor.ALROVIKServices;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for DynamicPlaylistInfoDlg.xaml
    /// </summary>
    public partial class DynamicPlaylistInfoDlg : Window
    {
        public DynamicPlaylistInfoDlg(DynamicPlaylistInfo dynamicPlaylistInfo)
        {
            InitializeComponent();
            ALROVIKServices.DynamicPlaylist dynamicPlaylist = dynamicPlaylistInfo.DynamicPlaylist;

            this.Title = dynamicPlaylist.Name + " " + BrightAuthorUtils.GetLocalizedString("Info");
            txtBoxModifiedDate.Text = GetDate(dynamicPlaylist.LastModifiedDate);
            // Only one of the two controls is ever visible. Hidden rather than Collapsed keeps
            // both in the layout space.
            if (dynamicPlaylistInfo.DynamicPlaylistUsed)
            {
                txtBlockNoPresentations.Visibility = Visibility.Hidden;
                lvPresentations.Visibility = Visibility.Visible;
                lvPresentations.ItemsSource = dynamicPlaylistInfo.SyncListsUsingContent;
            
            }
            else
            {
                txtBlockNoPresentations.Visibility = Visibility.Visible;
                lvPresentations.Visibility = Visibility.Hidden;
            }
        }

        private string GetDate(DateTime? dt)
        {
            // A missing date falls back to the current time, so the box is never left blank.
            if( !dt.HasValue )
            {
                dt = DateTime.Now;
            }
            UTCDateTimeToLocalTimeConverter converter = new UTCDateTimeToLocalTimeConverter();
            object value = converter.Convert(dt, typeof(DateTime), null, null);
            return (string)value;
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // Setting DialogResult on a window opened with ShowDialog also closes it.
            base.DialogResult = true;
        }
    }
}
