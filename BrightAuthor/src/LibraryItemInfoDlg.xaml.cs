/*
 * Shows read-only details of one library content item: size, type, modified and upload dates, and
 * the presentations and dynamic playlists that use it. All fields are filled once in the
 * constructor, with size and dates formatted by calling value converters in code. BATag is a
 * separate bindable tag model whose setters raise PropertyChanged so that bound controls refresh.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.ComponentModel;

namespace BrightAuthor
{
    /// <summary>
    /// Interaction logic for LibraryItemInfoDlg.xaml
    /// </summary>
    public partial class LibraryItemInfoDlg : Window
    {
        public LibraryItemInfoDlg(BSNAPIContentData contentData)
        {
            InitializeComponent();

            BrightAuthor.CalveTor.Content content = contentData.Content;

            Title = contentData.Name + " " + BrightAuthorUtils.GetLocalizedString("Info");

            // get size of file in KB
            txtBoxSize.Text = GetFileSize(content);

            //type of file
            txtBoxType.Text = BrightAuthorUtils.GetBSNAPIFileType(content.MediaType);

            // get file modifiedDate
            txtBoxModifiedDate.Text = GetDate(content.FileLastModifiedDate);

            // get upload date
            txtBoxUploadDate.Text = GetDate(content.UploadDate);

            // show presentations references
            if (contentData.SyncListsUsingContentField != null && contentData.SyncListsUsingContentField.Length != 0)
            {
                // A null or empty array shows the placeholder text instead of the list; otherwise
                // the array is bound directly as the list's items. The same rule applies to
                // dynamic playlists below.
                txtBlockNoPresentations.Visibility = Visibility.Collapsed;
                lvPresentations.Visibility = Visibility.Visible;
                lvPresentations.ItemsSource = contentData.SyncListsUsingContentField;
            }
            else
            {
                txtBlockNoPresentations.Visibility = Visibility.Visible;
                lvPresentations.Visibility = Visibility.Collapsed;
            }

            // show dynamic playlist references
            if (contentData.DynamicPlaylistsUsingContentField != null && contentData.DynamicPlaylistsUsingContentField.Length != 0)
            {
                txtBlockNoDynamicPlaylist.Visibility = Visibility.Collapsed;
                lvDynamicPlaylist.Visibility = Visibility.Visible;
                lvDynamicPlaylist.ItemsSource = contentData.DynamicPlaylistsUsingContentField;
            }
            else
            {
                txtBlockNoDynamicPlaylist.Visibility = Visibility.Visible;
                lvDynamicPlaylist.Visibility = Visibility.Collapsed;
            }


        }

        /// <summary>
        /// Calls the converter directly rather than through a binding and passes no parameter or
        /// culture. It casts the result to string, so the converter decides the shown format.
        /// </summary>
        private string GetDate(DateTime dt)
        {
            UTCDateTimeToLocalTimeConverter converter = new UTCDateTimeToLocalTimeConverter();
            return (string)converter.Convert(dt, typeof(DateTime), null, null);
        }

        /// <summary>
        /// Same approach for size: the raw FileSize goes to the converter, and its string result is
        /// shown.
        /// </summary>
        private string GetFileSize(BrightAuthor.CalveTor.Content content)
        {
            FileLengthToLabelWithKBConverter converter = new FileLengthToLabelWithKBConverter();
            return (string)converter.Convert(content.FileSize, typeof(string), null, null);
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            DialogResult = true;
        }
    }

    /// <summary>
    /// Tag model for data binding. NameSpec, Name, FriendlyName and Value raise PropertyChanged on
    /// every set, even when the value is unchanged. TagType raises nothing, so a bound control does
    /// not see later TagType changes.
    /// </summary>
    public class BATag : INotifyPropertyChanged
    {
        /// <summary>
        /// String fields start empty rather than null, so a new tag binds as blank text.
        /// </summary>
        string _nameSpec = string.Empty;
        string _name = string.Empty;
        string _friendlyName = string.Empty;
        string _value = string.Empty;
        DataType _type;
        public string NameSpec
        {
            get
            {
                return _nameSpec;
            }
            set
            {
                _nameSpec = value;
                OnPropertyChanged("NameSpec");
            }
        }
        public string Name
        {
            get
            {
                return _name;
            }
            set
            {
                _name = value;
                OnPropertyChanged("Name");
            }
        }
        public string FriendlyName
        {
            get
            {
                return _friendlyName;
            }
            set
            {
                _friendlyName = value;
                OnPropertyChanged("FriendlyName");
            }
        }
        public string Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                OnPropertyChanged("Value");
            }
        }
        public DataType TagType
        {
            get
            {
                return _type;
            }
            set
            {
                _type = value;
            }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propName)
        {
            // With no subscribers the event field is null and nothing is raised.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
