/*
 * Edits a device's tags as two lists, system and user, with the host supplying data and taking
 * results through the delegates given to SetDelegates. On load the control asks the host for the
 * device's current tags, which fill the bound lists. It also asks for every known tag spec and
 * sorts them into system and user catalogs, which feed each system row's name combo and each user
 * row's autocomplete box. Row edits write into the BATag objects. On OK the rows become a
 * dictionary keyed by bracketed name, which goes to the host before the OK callback.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;

namespace BrightAuthor
{
    public partial class EditTags : UserControl
    {
        /// <summary>
        /// Bound to the list views in the constructor, so adding or removing a row here shows at
        /// once.
        /// </summary>
        private ObservableCollection<BATag> _systemTags = new ObservableCollection<BATag>();
        private ObservableCollection<BATag> _userTags = new ObservableCollection<BATag>();

        /// <summary>
        /// Catalogs of every known system or user tag spec, built in UserControl_Loaded with Value
        /// left null; they are only read, to offer names and check value types.
        /// </summary>
        private List<BATag> _allSystemTags = new List<BATag>();
        private List<BATag> _allUserTags = new List<BATag>();

        public delegate void LoadedHandler();
        public delegate void OKButtonHandler();
        public delegate string GetTagValueHandler(string tagName);
        public delegate Dictionary<string, string> GetTagsHandler();
        public delegate List<string> GetAllTagSpecsHandler();
        public delegate void OverwriteTagsHandler(Dictionary<string, string> tags);

        /// <summary>
        /// UserControl_Loaded, okButton_Click and the system-name combo call these directly, so
        /// SetDelegates must run before the control loads.
        /// </summary>
        private LoadedHandler _loadedHandler;
        private GetTagValueHandler _getTagValueHandler;
        private GetTagsHandler _getTagsHandler;
        private GetAllTagSpecsHandler _getAllTagSpecsHandler;
        private OverwriteTagsHandler _overwriteTagsHandler;
        private OKButtonHandler _okButtonHandler;

        public EditTags()
        {
            InitializeComponent();

            this.lvUserTags.ItemsSource = _userTags;
            this.lvSystemTags.ItemsSource = _systemTags;
        }

        public void SetDelegates(LoadedHandler loadedHandler, GetTagValueHandler getTagValueHandler, GetTagsHandler getTagsHandler, GetAllTagSpecsHandler getAllTagSpecsHandler, OverwriteTagsHandler overwriteTagsHandler, OKButtonHandler okButtonHandler)
        {
            _loadedHandler = loadedHandler;
            _getTagValueHandler = getTagValueHandler;
            _getTagsHandler = getTagsHandler;
            _getAllTagSpecsHandler = getAllTagSpecsHandler;
            _overwriteTagsHandler = overwriteTagsHandler;
            _okButtonHandler = okButtonHandler;
        }

        /// <summary>
        /// Checked can be raised while InitializeComponent is still building the tree, before both
        /// list views exist; the null check skips that case.
        /// </summary>
        private void rbUserTags_Checked(object sender, RoutedEventArgs e)
        {
            if (lvUserTags != null && lvSystemTags != null)
            {
                lvUserTags.Visibility = Visibility.Visible;
                lvSystemTags.Visibility = Visibility.Hidden;
            }
        }

        private void rbSystemTags_Checked(object sender, RoutedEventArgs e)
        {
            if (lvUserTags != null && lvSystemTags != null)
            {
                lvUserTags.Visibility = Visibility.Hidden;
                lvSystemTags.Visibility = Visibility.Visible;
            }
        }

        /// <summary>
        /// Adds a blank row to whichever list the system radio button selects; rows still without a
        /// name are dropped on OK.
        /// </summary>
        private void btnAddTag_Click(object sender, RoutedEventArgs e)
        {
            BATag tag = new BATag();

            // defaults
            tag.NameSpec = string.Empty;
            tag.Name = string.Empty;
            tag.FriendlyName = string.Empty;
            tag.Value = string.Empty;
            tag.TagType = DataType.None;

            if (rbSystemTags.IsChecked.Value)
            {
                _systemTags.Add(tag);
            }
            else
            {
                _userTags.Add(tag);
            }
        }

        /// <summary>
        /// Swaps in the hover image from application resources; MouseLeave restores the normal one.
        /// </summary>
        private void btnAddTag_MouseEnter(object sender, MouseEventArgs e)
        {
            Image img = (Image)System.Windows.Application.Current.TryFindResource("btn_addNew_over");
            imgAddTag.Source = img.Source;
        }

        private void btnAddTag_MouseLeave(object sender, MouseEventArgs e)
        {
            Image img = (Image)System.Windows.Application.Current.TryFindResource("btn_addNew_normal");
            imgAddTag.Source = img.Source;
        }

        /// <summary>
        /// The TextBox test keeps Delete inside a row's text field from removing the row. With no
        /// selection, Remove gets null and removes nothing.
        /// </summary>
        private void lvUserTags_PreviewKeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (BrightAuthorUtils.IsDeleteKey(e.Key) && !(e.OriginalSource is TextBox))
            {
                BATag batag = (BATag) ((System.Windows.Controls.ListView) sender).SelectedItem;
                _userTags.Remove(batag);
            }
        }

        /// <summary>
        /// The hyperlink's Tag carries its row's BATag, so the clicked row is removed, not the
        /// selected one.
        /// </summary>
        private void btnDeleteUserTag_Click(object sender, RoutedEventArgs e)
        {
            BATag batag = ((Hyperlink) sender).Tag as BATag;
            _userTags.Remove(batag);
        }

        private void lvSystemTags_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            if (BrightAuthorUtils.IsDeleteKey(e.Key) && !(e.OriginalSource is TextBox))
            {
                BATag batag = (BATag)((System.Windows.Controls.ListView) sender).SelectedItem;
                _systemTags.Remove(batag);
            }
        }

        private void btnDeleteSystemTag_Click(object sender, RoutedEventArgs e)
        {
            BATag batag = ((Hyperlink)sender).Tag as BATag;
            _systemTags.Remove(batag);
        }

        /// <summary>
        /// Offers every catalog user tag name, then shows the row's current name.
        /// </summary>
        private void actb_Loaded(object sender, RoutedEventArgs e)
        {
            AutoCompleteTextBox actb = sender as AutoCompleteTextBox;
            BATag tag = (BATag) actb.Tag;

            // load user tags in auto complete list
            foreach (BATag t in _allUserTags)
            {
                actb.AddItem(new AutoCompleteEntry(t.Name, new string[] { t.Name }));
            }

            actb.Text = tag.Name;
        }

        /// <summary>
        /// The row's Name changes only here, when the box loses focus, not on each keystroke.
        /// </summary>
        private void actb_LostFocus(object sender, RoutedEventArgs e)
        {
            if (sender != null && sender is AutoCompleteTextBox)
            {
                AutoCompleteTextBox acbt = sender as AutoCompleteTextBox;
                if (acbt.Tag != null && acbt.Tag is BATag)
                {
                    ((BATag)acbt.Tag).Name = acbt.Text;
                }
            }
        }

        /// <summary>
        /// Rebuilds the combo from the system catalog on every load, each item showing FriendlyName
        /// and holding its catalog BATag. With catalog names A, B, C and row name B, index 1 is
        /// selected. With no match, as for a new blank row, index 0 is chosen, and the selection
        /// change then copies the first catalog name and its value into the row.
        /// </summary>
        private void cbSystemTagNames_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            string tagName = ((BATag)cb.Tag).Name;
            int selectedItemIndex = 0;
            int itemCount = 0;

            // load all system tags in combo
            cb.Items.Clear();
            foreach (BATag t in _allSystemTags)
            {
                ComboBoxItem item = new ComboBoxItem();
                item.Tag = t;
                item.Content = t.FriendlyName;
                cb.Items.Add(item);

                // On duplicate names the last match wins.
                if (t.Name == tagName)
                {
                    selectedItemIndex = itemCount;
                }

                itemCount++;
            }

            cb.SelectedIndex = selectedItemIndex;
        }

        /// <summary>
        /// Clearing the items leaves no selection, hence the null return. Otherwise the row takes
        /// the catalog name and the host's current value for it, replacing any typed value.
        /// </summary>
        private void cbSystemTagNames_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox cb = (ComboBox)sender;
            ComboBoxItem item = (ComboBoxItem)cb.SelectedItem;

            if (item == null)
            {
                return;
            }

            BATag tag = (BATag)cb.Tag;
            BATag selectedTag = (BATag)item.Tag;

            tag.Name = selectedTag.Name;
            tag.Value = GetTagValue(tag.Name);
        }

        private string GetTagValue(string tagName)
        {
            return _getTagValueHandler(tagName);
        }

        /// <summary>
        /// The key is the full tag spec, from which TagUtils derives the plain name and data type;
        /// the value is kept as given.
        /// </summary>
        private void AddTagToList(KeyValuePair<string, string> deviceTag, ObservableCollection<BATag> tags)
        {
            string name = TagUtils.GetTagNameFromTagSpec(deviceTag.Key);

            tags.Add(
                new BATag()
                    {
                        NameSpec = deviceTag.Key,
                        Name = name,
                        Value = deviceTag.Value,
                        TagType = TagUtils.GetDataTagTypeFromTagSpec(deviceTag.Key)
                    }
            );
        }

        /// <summary>
        /// Only an exactly empty name is rejected.
        /// </summary>
        private bool tagIsValid(BATag tag)
        {
            if (tag.Name == string.Empty)
            {
                System.Windows.MessageBox.Show("Tag name is required.", "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Sorts the device's current tags into the two bound lists by TagUtils.IsSystemTag.
        /// </summary>
        private void UserControl_Loaded(object sender, RoutedEventArgs e)
        {
            _loadedHandler();

            // gather device user and sys tages, sort them into bins
            Dictionary<string, string> deviceTags = _getTagsHandler();
            foreach (KeyValuePair<string, string> deviceTag in deviceTags)
            {
                // does the device tag start with sys?
                if (TagUtils.IsSystemTag(deviceTag.Key))
                {
                    AddTagToList(deviceTag, _systemTags);
                }
                else
                {
                    AddTagToList(deviceTag, _userTags);
                }
            }

            // get all tags of the specified device type - this will likely take a while
            Mouse.OverrideCursor = System.Windows.Input.Cursors.Wait;
            // The wait cursor set above covers only this call.
            List<string> allTags = _getAllTagSpecsHandler();
            Mouse.OverrideCursor = null;

            // make combo list entries - leave values blank as they are looked up on the fly
            foreach (string tagSpec in allTags)
            {
                string name = TagUtils.GetTagNameFromTagSpec(tagSpec);
                string type = TagUtils.GetTagTypeFromTagSpec(tagSpec);

                BATag tag = new BATag()
                {
                    NameSpec = tagSpec,
                    Name = name,
                    FriendlyName = TagUtils.GetFriendlyTagName(name),
                    Value = null,
                    TagType = TagUtils.GetDataTagTypeFromTagSpec(tagSpec)
                };

                // Split like the device tags, so system rows pick only from system specs and user
                // rows only from user specs.
                if (TagUtils.IsSystemTag(tagSpec))
                {
                    _allSystemTags.Add(tag);
                }
                else
                {
                    _allUserTags.Add(tag);
                }
            }
        }
        
        /// <summary>
        /// User rows with empty name and empty value are skipped; others need a name and a value
        /// TagUtils accepts. The first failure shows a message and returns before either host
        /// callback, keeping the edits. System rows are not validated and are written after user
        /// rows, so a shared name ends holding the system value.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // loop through user and sys lists and make a dictionary of tag names and values
            Dictionary<string, string> tags = new Dictionary<string, string>();

            foreach (BATag tag in _userTags)
            {
                if (tag.Name != string.Empty || tag.Value != string.Empty)
                {
                    if (!tagIsValid(tag))
                    {
                        return;
                    }

                    if (!TagUtils.IsTagValueValid(_allUserTags, tag))
                    {
                        System.Windows.MessageBox.Show("Value '" + tag.Value + "' is invalid - it is not the correct data type. Please reenter.", "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }

                    string name = tag.Name;
                    string value = tag.Value;
                    if (name != string.Empty)
                    {
                        // Names are written back wrapped in angle brackets, for example name
                        // "volume" becomes key "<volume>"; of two rows of one name the later wins.
                        tags["<" + name + ">"] = value;
                    }
                }
            }

            foreach (BATag tag in _systemTags)
            {
                string name = tag.Name;
                string value = tag.Value;
                if (name != string.Empty)
                {
                    tags["<" + name + ">"] = value;
                }
            }

            // The host gets the whole tag set to replace the existing one, then the OK callback
            // runs.
            _overwriteTagsHandler(tags);

            _okButtonHandler();
        }
    }
}
