/*
 * Lets the user pick one local unit for each screen of a video wall, checks that the picks are
 * complete and distinct, and saves them as user preferences. The constructor adds one
 * ScreenUnitData row per screen to the collection the list view shows. Each row's combo box fills
 * itself from the shared LocalFenmeTecMgr.ContentLocalFenmeTecs list when it loads, joins
 * _comboBoxes, and preselects the unit whose label was saved for its screen index. Publish walks
 * _comboBoxes in order and writes each label back at the same position. Discover rebuilds the
 * shared list and then resets every combo box.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BrightAuthor
{
    /// <summary>
    /// One row of the screen list; the row's combo box keeps it in its Tag, and the handlers below
    /// cast the Tag back to this type.
    /// </summary>
    public class ScreenUnitData
    {
        public string       ScreenName                 { get; set; }
        public int          ScreenIndex                { get; set; }
        /// <summary>
        /// Starts at 0 and afterwards mirrors the combo box's SelectedIndex, which WPF sets to -1
        /// when nothing is selected.
        /// </summary>
        public int          SelectedFenmeTecIndex    { get; set; }
    }
    
    public partial class PublishVideoWallToLWSDlg : Window
    {
        /// <summary>
        /// Number of rows the constructor creates; nothing else reads it.
        /// </summary>
        private int         _numScreens;

        private ObservableCollection<ScreenUnitData> _screenUnitData = new ObservableCollection<ScreenUnitData>();
        /// <summary>
        /// Exposes the same collection the list view is bound to, so rows added here appear in the
        /// view.
        /// </summary>
        public  ObservableCollection<ScreenUnitData> ScreenUnitData {
            get { return _screenUnitData; }
        }

        /// <summary>
        /// Combo boxes in the order their Loaded events arrived; publish uses a combo box's
        /// position in this list as its preference index.
        /// </summary>
        private ObservableCollection<ComboBox> _comboBoxes = new ObservableCollection<ComboBox>();

        public PublishVideoWallToLWSDlg(int numScreens)
        {
            InitializeComponent();

            Title = BrightAuthorUtils.GetLocalizedString("PublishBrightWall");

            InitializeColumnHeaders();

            _numScreens = numScreens;

            lvScreensUnits.ItemsSource = _screenUnitData;

            // For example, numScreens 3 gives rows "Screen 1", "Screen 2" and "Screen 3" with
            // ScreenIndex 0, 1 and 2.
            for (int i = 0; i < _numScreens; i++)
            {
                string screenName = "Screen " + (i + 1).ToString();
                ScreenUnitData screenUnitData = new ScreenUnitData { ScreenName = screenName, ScreenIndex = i, SelectedFenmeTecIndex = 0 };
                _screenUnitData.Add(screenUnitData);
            }
        }

        /// <summary>
        /// Assumes the grid view declares at least two columns; the first shows the screen name and
        /// the second the unit choice.
        /// </summary>
        private void InitializeColumnHeaders()
        {
            screensUnitsGridView.Columns[0].Header = BrightAuthorUtils.GetLocalizedString("ScreenName");
            screensUnitsGridView.Columns[1].Header = BrightAuthorUtils.GetLocalizedString("UnitToPublishTo");
        }

        private void cbNetworkedUnit_Loaded(object sender, RoutedEventArgs e)
        {
            ComboBox comboBoxSender = (ComboBox)sender;

            // Every combo box shares this one list, so a rebuild of the list reaches all of them
            // at once.
            comboBoxSender.ItemsSource = LocalFenmeTecMgr.ContentLocalFenmeTecs;

            // Loaded can fire more than once for the same control, and this check keeps each combo
            // box in the list only once.
            if (!_comboBoxes.Contains(comboBoxSender))
            {
                _comboBoxes.Add(comboBoxSender);
            }

            // Handle selection from user preference
            int index = ((ScreenUnitData)comboBoxSender.Tag).ScreenIndex;

            // A saved label is applied only if the preference list reaches this screen's index. If
            // no unit has that label, the combo box is left without a selection, and publish will
            // reject it.
            if (UserPreferences.VideoWallPublishToLWSUnits.Count > index)
            {
                string label = UserPreferences.VideoWallPublishToLWSUnits[index];

                foreach (LocalFenmeTec localFenmeTec in LocalFenmeTecMgr.ContentLocalFenmeTecs)
                {
                    if (localFenmeTec.Label == label)
                    {
                        comboBoxSender.SelectedItem = localFenmeTec;
                        break;
                    }
                }
            }
        }

        private void cbNetworkedUnit_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBox comboBoxSender = (ComboBox)sender;
            ((ScreenUnitData)comboBoxSender.Tag).SelectedFenmeTecIndex = comboBoxSender.SelectedIndex;
        }

        /// <summary>
        /// Stops at the first combo box with no unit or with a unit already chosen for an earlier
        /// screen, and shows one error. Labels written for the combo boxes before that one stay
        /// saved, and the dialog stays open.
        /// </summary>
        private void publishButton_Click(object sender, RoutedEventArgs e)
        {
            bool validationError = false;
            List<LocalFenmeTec> localFenmeTecs = new List<LocalFenmeTec>();

            // Validate that each screen has a unit to publish to
            // Validate that each screen has a unique unit to publish to
            for (int i = 0; i < _comboBoxes.Count; i++)
            {
                ComboBox cb = _comboBoxes[i];

                if (cb.SelectedItem == null)
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("CannotPublishNoDevices"),
                                    BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Error);

                    validationError = true;
                    break;
                }

                LocalFenmeTec localFenmeTec = cb.SelectedItem as LocalFenmeTec;

                if (localFenmeTecs.Contains(localFenmeTec))
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("CannotPublishMultipleScreensToOneUnit"),
                                    BrightAuthorUtils.GetLocalizedString("Error"), MessageBoxButton.OK, MessageBoxImage.Error);

                    validationError = true;
                    break;
                }

                localFenmeTecs.Add(localFenmeTec);

                // Save as user  preference
                if (UserPreferences.VideoWallPublishToLWSUnits.Count <= i)
                {
                    UserPreferences.VideoWallPublishToLWSUnits.Add(localFenmeTec.Label);
                }
                else
                {
                    UserPreferences.VideoWallPublishToLWSUnits[i] = localFenmeTec.Label;
                }
            }

            if (!validationError)
            {
                // Setting DialogResult closes the dialog, and this happens only when every combo
                // box passed both checks.
                DialogResult = true;
            }
        }

        private void btnDiscoverUnits_Click(object sender, RoutedEventArgs e)
        {
            bool needToResetSelectedIndex = false;

            // Checks whether the first combo box already held units before the rebuild throws the
            // old list away.
            if (_comboBoxes[0].Items.Count > 0)
            {
                needToResetSelectedIndex = true;
            }

            LocalFenmeTecMgr.RebuildLocalFenmeTecList(Window1.GetInstance(), true);

            // All the comboboxes lose their selection when the item source list is discarded. So, 
            // in that case, reset their selected indices.
            if (needToResetSelectedIndex)
            {
                // After the rebuild, every combo box is set to the first unit in the new list
                // rather than to its saved preference.
                foreach (ComboBox cb in _comboBoxes)
                {
                    cb.SelectedIndex = 0;
                }
            }
        }

        private void btnAddUnit_Click(object sender, RoutedEventArgs e)
        {
            Window1.GetInstance().AddLocalFenmeTec(false);
        }

        /// <summary>
        /// Swaps the button image for the hover resource; a missing resource fails on the cast or
        /// on .Source and is reported only through the trace listener.
        /// </summary>
        private void btnAddUnit_MouseEnter(object sender, MouseEventArgs e)
        {
            try
            {
                // Show the hover image for Add button
                Image btnAddNewImage = (Image)Application.Current.TryFindResource("btn_addNew_over");
                imgAddUnit.Source = btnAddNewImage.Source;
            }
            catch (Exception exception)
            {
                Trace.WriteLine("Exception in PublishVideoWallToLWSDlg.btnAddUnit_MouseEnter");
                App.myTraceListener.Assert(false, exception.ToString());
            }
        }

        /// <summary>
        /// Restores the normal button image, with the same error handling as the hover handler.
        /// </summary>
        private void btnAddUnit_MouseLeave(object sender, MouseEventArgs e)
        {
            try
            {
                // Restore the image for Add button
                Image btnAddNewImage = (Image)Application.Current.TryFindResource("btn_addNew_normal");
                imgAddUnit.Source = btnAddNewImage.Source;
            }
            catch (Exception exception)
            {
                Trace.WriteLine("Exception in PublishVideoWallToLWSDlg.btnAddUnit_MouseLeave");
                App.myTraceListener.Assert(false, exception.ToString());
            }
        }
    }
}
