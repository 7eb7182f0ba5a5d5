/*
 * Edits one interactive menu state: its background image, a list of menu items with zone
 * positions, selected and unselected images, neighbour links and an action, the eight navigation
 * events (up, down, left, right, enter, back, next clip, previous clip), and which images are
 * reserved in the sign's image buffer. The constructor builds the list of input events the model
 * offers, copies the buffer pool, sizes the two preview canvases in Initialize and draws the
 * background. Items live in _menuItems in zone coordinates. The active one, _activeMenuItemIndex,
 * is mirrored into the form controls and into _menuItemGraphics, and SaveCurrentMenuItem copies
 * the form back into the item before the index moves. Callers read the results through the public
 * properties and commit buffer changes with FinalizeImageBufferUsage.
 */
using System;
using System.Windows;
using Microsoft.Win32;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Documents;
using System.Drawing;
using ComboBox = System.Windows.Controls.ComboBox;
using ListBox = System.Windows.Controls.ListBox;
using DataGrid = System.Windows.Controls.DataGrid;
using MessageBox = System.Windows.MessageBox;
using Point = System.Windows.Point;
using DraveTec;

namespace BrightAuthor
{

	/// <summary>
	/// Interaction logic for InteractiveMenuDlg.xaml
	/// </summary>
	public partial class InteractiveMenuDlg : Window
	{
		/// <summary>
		/// The zone whose Width and Height define the coordinate space every menu item is stored
		/// in, and whose concrete type decides the image mode.
		/// </summary>
		private Zone _zone;
        /// <summary>
        /// Supplies the top-level media states that PopulateTransitionToStateComboBox lists as
        /// transition targets.
        /// </summary>
        private ZonePlaylist _playlist;
        private string _stateName = string.Empty;
		/// <summary>
		/// Zone pixels per canvas pixel. Canvas positions are multiplied by it to get zone
		/// positions, and zone values are divided by it for drawing. It stays 0 until Initialize
		/// runs, and the buffer checkbox handlers test for that 0.
		/// </summary>
		double _scaleFactor;
		/// <summary>
		/// The mode string that InitializeGraphics compares against literal names. It is empty for
		/// zone types other than the two handled in GetImageMode, and then no sizing branch applies
		/// unless the image buffer box is checked.
		/// </summary>
		string _scaleMode = "";
		/// <summary>
		/// The preview width Initialize tries to reach, and the height it pins the canvas to when
		/// the zone is narrower than that width.
		/// </summary>
		double canvasWidth = 685;
		double maxCanvasHeight = 600;
		/// <summary>
		/// The full path of the background image. The text box shows only the file name, so this
		/// field is the source used for loading, buffer pool keys and size display.
		/// </summary>
		string _backgroundImageFilePath = string.Empty;
        /// <summary>
        /// Template events offered in every navigation combo after the user-defined events. Their
        /// order here fixes their position in each combo.
        /// </summary>
        List<UserEvent> _eventList = new List<UserEvent>();
		/// <summary>
		/// The menu items in display order. After SaveCurrentMenuItem or a delete renumbers them,
		/// an item's Index equals its list position, and the navigation indices stored on items
		/// refer to these positions.
		/// </summary>
		List<InteractiveMenuItem> _menuItems = new List<InteractiveMenuItem>();
		/// <summary>
		/// Position of the item currently shown in the form and drawn as selected. The value -1
		/// means none, and most item controls are then disabled.
		/// </summary>
		int _activeMenuItemIndex = -1;
        /// <summary>
        /// Graphics object for the active item. DrawUnselectedMenuItems reuses this field for each
        /// item it draws, so RebuildMenuItemGraphics has to run after it to point the field back at
        /// the active item.
        /// </summary>
        MenuItemGraphics _menuItemGraphics;
        /// <summary>
        /// True while _menuItemGraphics represents a selected item. It gates dragging, cursor
        /// changes and the X/Y text box handlers.
        /// </summary>
        bool _menuItemSelected;
        /// <summary>
        /// Working copies of the active item's image and target paths. The browse handlers update
        /// them, and SaveCurrentMenuItem writes the image paths and the target path and name back
        /// into the item.
        /// </summary>
        string _menuItemForegroundImageFilePath = string.Empty;
        string _menuItemBackgroundImageFilePath = string.Empty;
        string _menuItemTargetMediaFilePath = string.Empty;
        string _menuItemTargetMediaFileName = string.Empty;

        /// <summary>
        /// Mouse modes for the menu item canvas. MouseInactive shows the arrow cursor, and MoveAll
        /// drags the whole item.
        /// </summary>
        const int MouseInactive = -1;
        const int MoveAll = 0;
        int mouseUse = MouseInactive;
        /// <summary>
        /// Hot zone size in canvas pixels. UpdateMouseUse multiplies it by _scaleFactor into
        /// scaledHotZoneSize, in zone units.
        /// </summary>
        double hotZoneSize = 5;
        double scaledHotZoneSize = 5;
        /// <summary>
        /// Drag state. bUsingMouse is true between a MouseDown that starts a drag and the next
        /// MouseUp. anchorPt holds the press point in canvas pixels, and the anchor values hold the
        /// item's zone rectangle at that moment.
        /// </summary>
        bool bUsingMouse;
        Point ptLast;
        Point anchorPt;
        double anchorX;
        double anchorY;
        double anchorWidth;
        double anchorHeight;
        /// <summary>
        /// Validation flags for each navigation event's parameter box. NavigationEventChanged sets
        /// each from the chosen event, and ErrorsFound passes each to NavigationEventValid. The
        /// value 0 means no check.
        /// </summary>
        int _upNavigationValidationRules = 0;
        int _downNavigationValidationRules = 0;
        int _leftNavigationValidationRules = 0;
        int _rightNavigationValidationRules = 0;
        int _enterNavigationValidationRules = 0;
        int _backNavigationValidationRules = 0;
        int _nextClipNavigationValidationRules = 0;
        int _previousClipNavigationValidationRules = 0;

        /// <summary>
        /// The dialog's private buffer pool, keyed by full file path. Each value records the file
        /// name and the size that was counted into _imageBufferSpaceUsed.
        /// </summary>
        Dictionary<string, ImageBufferItem> _imageBufferPool = new Dictionary<string, ImageBufferItem>();
        /// <summary>
        /// Running total of the sizes in _imageBufferPool. It starts at Sign's total, and the add
        /// and remove helpers keep it in step with the dictionary.
        /// </summary>
        int _imageBufferSpaceUsed;

		// to support initial display of menu items
        List<FenmeTecCmd> _entryCmds = new List<FenmeTecCmd>();
        /// <summary>
        /// The command lists for the state as a whole. btnEntryCommands_Click hands them to
        /// CommandsDlg and replaces them only when that dialog returns true.
        /// </summary>
        List<FenmeTecCmd> _exitCmds = new List<FenmeTecCmd>();

		/// <summary>
		/// Window position used to place the dialog on load and refreshed each time the tab
		/// selection changes.
		/// </summary>
		private DialogTargetLocation _dialogTargetLocation = new DialogTargetLocation();

		/// <summary>
		/// Builds the dialog for one state. Data that needs no controls, such as the pool copy and
		/// the event list, comes first. Every control access follows InitializeComponent. The pool
		/// is copied before UpdateImageCacheUI reads it, and Initialize runs before
		/// UpdateBackgroundImage because the sizing divides by _scaleFactor. No menu items are
		/// loaded here; _menuItems starts empty until InteractiveMenuItems is set.
		/// </summary>
		public InteractiveMenuDlg(Zone zone, ZonePlaylist playlist, string stateName, string backgroundImageFileName, string backgroundImageFilePath)
		{
            _zone = zone;
			_stateName = stateName;
			_playlist = playlist;

			// InitializeGraphics reads _scaleMode, and it runs through UpdateBackgroundImage right
			// after Initialize(), so the mode must be known before then.
			_scaleMode = GetImageMode(); // need to do this before calling Initialize()

			// The dialog edits a private copy of the image buffer pool and its used-space total.
			// Sign's pool changes only when FinalizeImageBufferUsage is called, so cancelling the
			// dialog leaves Sign's pool as it was.
			_imageBufferSpaceUsed = Sign.ImageBufferSpaceUsed;
			foreach (KeyValuePair<string, ImageBufferItem> kvp in Sign.ImageBufferPool)
            {
                string key = kvp.Key;
                ImageBufferItem ibi = kvp.Value;
                if (!_imageBufferPool.ContainsKey(key))
                {
                    // New ImageBufferItem objects holding only FileName and FileSize are created,
                    // so the dialog's entries share no object with Sign's pool.
                    ImageBufferItem pibi = new ImageBufferItem { FileName = ibi.FileName, FileSize = ibi.FileSize };
                    _imageBufferPool.Add(key, pibi);
                }
            }
            // populate UserEvent list
            //
            if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.BP900))
            {
                // Eight button panel events are added, indices A to D for each of the two panel
                // types in that order. Their place in _eventList becomes their place, after the
                // user-defined events, in every navigation combo.
                BPUserEvent ue1 = new BPUserEvent(BPType.BP900, BPIndex.A);
                _eventList.Add(ue1);
                BPUserEvent ue2 = new BPUserEvent(BPType.BP900, BPIndex.B);
                _eventList.Add(ue2);
                BPUserEvent ue3 = new BPUserEvent(BPType.BP900, BPIndex.C);
                _eventList.Add(ue3);
                BPUserEvent ue4 = new BPUserEvent(BPType.BP900, BPIndex.D);
                _eventList.Add(ue4);
                BPUserEvent ue5 = new BPUserEvent(BPType.BP200, BPIndex.A);
                _eventList.Add(ue5);
                BPUserEvent ue6 = new BPUserEvent(BPType.BP200, BPIndex.B);
                _eventList.Add(ue6);
                BPUserEvent ue7 = new BPUserEvent(BPType.BP200, BPIndex.C);
                _eventList.Add(ue7);
                BPUserEvent ue8 = new BPUserEvent(BPType.BP200, BPIndex.D);
                _eventList.Add(ue8);
            }
            var sign = Sign.CurrentSign;
            var numberOfGPIOInputs = sign.NumberOfGPIOInputs;
            if (sign != null)
            {
                // A GPIO event is offered only when the model supports GPIO and the sign reports
                // at least one input. The same count later decides whether the GPIO button combos
                // are configured.
                if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.GPIO) && numberOfGPIOInputs > 0)
                {
                    GPIOUserEvent ue9 = new GPIOUserEvent();
                    _eventList.Add(ue9);
                }
                if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.Serial))
                {
                    // Simple events are fetched by keyword from TransitionEventMgr. Serial,
                    // keyboard and remote appear only when the model supports the matching
                    // feature.
                    _eventList.Add(TransitionEventMgr.GetSimpleUserEvent("serial"));
                }

                if (FenmeTecModelMgr.CurrentFenmeTecModel.FeatureIsSupported(FenmeTecModel.ModelFeature.USB))
                {
                    _eventList.Add(TransitionEventMgr.GetSimpleUserEvent("keyboard"));
                    _eventList.Add(TransitionEventMgr.GetSimpleUserEvent("remote"));
                }
            }
            // The zone message event is added for every model, so _eventList is never empty and
            // each navigation combo has at least None plus this entry.
            _eventList.Add(TransitionEventMgr.GetSimpleUserEvent("zoneMessage"));

            // The generated controls do not exist before this call, so everything below that
            // touches a text box, combo or canvas must stay after it.
            InitializeComponent();

			// Only the file name goes into the text box. The path is kept in
			// _backgroundImageFilePath because drawing and the buffer pool need it.
			txtBoxStateName.Text = stateName;
			txtBoxImageFile.Text = backgroundImageFileName;
			_backgroundImageFilePath = backgroundImageFilePath;
			// This runs before Initialize(), so _scaleFactor is still 0. If it checks the box, the
			// Checked handler fires and sees that zero, which is why that handler returns before
			// redrawing.
			UpdateImageCacheUI( cbUseImageBuffer, _backgroundImageFilePath );

			Initialize();
			if (_backgroundImageFilePath != string.Empty)
				UpdateBackgroundImage();

			// All eight navigation combos receive the same entries: None with a null Tag, then
			// user-defined events, then _eventList. Choosing a saved event happens later, when a
			// navigation event property setter calls SetNavigationEvent.
			PopulateNavigationUserEventComboBox(cbUpNavigationUserEvent);
            PopulateNavigationUserEventComboBox(cbDownNavigationUserEvent);
            PopulateNavigationUserEventComboBox(cbLeftNavigationUserEvent);
            PopulateNavigationUserEventComboBox(cbRightNavigationUserEvent);
            PopulateNavigationUserEventComboBox(cbEnterNavigationUserEvent);
            PopulateNavigationUserEventComboBox(cbBackNavigationUserEvent);
            PopulateNavigationUserEventComboBox(cbNextClipNavigationUserEvent);
            PopulateNavigationUserEventComboBox(cbPreviousClipNavigationUserEvent);
			// The state combo is filled before UpdateMenuItemUIElements runs, because that method
			// sets cbEnterState.SelectedIndex and, for state targets, searches its items.
			PopulateTransitionToStateComboBox(cbEnterState);

            // With no items loaded, _activeMenuItemIndex is -1 here, so these calls clear and
            // disable the item controls, disable Previous and Next, and show "-" as the item
            // number.
            UpdateMenuItemUIElements();
			UpdateMenuItemNavigationUI();

            // setup logic for number of gpio inputs supported by model
            //
            if (numberOfGPIOInputs > 0)
            {
                // Entry i of the configuration array is paired with entry i of each GPIO combo, so
                // every combo needs at least as many items as the array, or the cast and index
                // throw.
                string[] gpioConfiguration = Sign.CurrentSign.GPIOConfiguration;
                for (int i = 0; i < gpioConfiguration.Length; i++)
                {
                    // Only GPIO pins configured as "input" are offered. Every other pin's entry is
                    // hidden in all eight selectors.
                    Visibility gpioVisibility = GetGPIOVisibility(i, gpioConfiguration);
                    ((ComboBoxItem)cbUpNavigationGPIOButtonNumber.Items[i]).Visibility = gpioVisibility;
                    ((ComboBoxItem)cbDownNavigationGPIOButtonNumber.Items[i]).Visibility = gpioVisibility;
                    ((ComboBoxItem)cbLeftNavigationGPIOButtonNumber.Items[i]).Visibility = gpioVisibility;
                    ((ComboBoxItem)cbRightNavigationGPIOButtonNumber.Items[i]).Visibility = gpioVisibility;
                    ((ComboBoxItem)cbEnterNavigationGPIOButtonNumber.Items[i]).Visibility = gpioVisibility;
                    ((ComboBoxItem)cbBackNavigationGPIOButtonNumber.Items[i]).Visibility = gpioVisibility;
                    ((ComboBoxItem)cbNextClipNavigationGPIOButtonNumber.Items[i]).Visibility = gpioVisibility;
                    ((ComboBoxItem)cbPreviousClipNavigationGPIOButtonNumber.Items[i]).Visibility = gpioVisibility;
                }
                // The default GPIO choice is the first input pin, assumed to be a valid position
                // in each selector.
                int firstGPIOInput = sign.FirstGPIOInput;
                cbUpNavigationGPIOButtonNumber.SelectedIndex = firstGPIOInput;
                cbDownNavigationGPIOButtonNumber.SelectedIndex = firstGPIOInput;
                cbLeftNavigationGPIOButtonNumber.SelectedIndex = firstGPIOInput;
                cbRightNavigationGPIOButtonNumber.SelectedIndex = firstGPIOInput;
                cbEnterNavigationGPIOButtonNumber.SelectedIndex = firstGPIOInput;
                cbBackNavigationGPIOButtonNumber.SelectedIndex = firstGPIOInput;
                cbNextClipNavigationGPIOButtonNumber.SelectedIndex = firstGPIOInput;
                cbPreviousClipNavigationGPIOButtonNumber.SelectedIndex = firstGPIOInput;
            }
		}

        /// <summary>
        /// Compares the pin's configuration with the exact string "input", case-sensitively. Any
        /// other value, including null, hides the pin.
        /// </summary>
        private Visibility GetGPIOVisibility(int gpioInput, string[] gpioConfiguration)
        {
            if (gpioConfiguration[gpioInput] != "input")
                return Visibility.Collapsed;

            return Visibility.Visible;

        }

        /// <summary>
        /// Appends entries to the combo without clearing it, so it is called once per combo. The
        /// None entry's null Tag is what NavigationEventChanged and GetNavigationEvent treat as no
        /// event.
        /// </summary>
        private void PopulateNavigationUserEventComboBox(ComboBox cb)
        {
            // add 'none' item
            ComboBoxItem cbi = new ComboBoxItem();
            cbi.Content = BrightAuthorUtils.GetLocalizedString("None");
            cbi.Tag = null;
            cb.Items.Add(cbi);

            // add user defined event
            foreach (UserDefinedEvent udEvent in Sign.CurrentSign.UserDefinedEvents)
            {
                cbi = new ComboBoxItem();
                cbi.Content = udEvent.Name;
                cbi.Tag = udEvent;
                cb.Items.Add(cbi);
            }
            // add other user events
            foreach (UserEvent ue in _eventList)
            {
                cbi = new ComboBoxItem();
                cbi.Content = BrightAuthorUtils.GetLocalizedString(ue.ValueI18NResource);
                cbi.Tag = ue;
                cb.Items.Add(cbi);
            }
        }

        /// <summary>
        /// Validation reads the form state, so the active item must be saved before ErrorsFound
        /// walks InteractiveMenuItems. On any error the dialog stays open with the saved values in
        /// place.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
		{
            SaveCurrentMenuItem();

			// The active item is saved first so that the checks below see the values currently in
			// the text boxes and radio buttons.
			if (ErrorsFound())
                return;

			// Setting DialogResult on a window shown modally closes it and makes ShowDialog return
			// true. The caller then reads the public properties.
			DialogResult = true;
		}

		/// <summary>
		/// Checks run in a fixed order and stop at the first failure, which shows one message and
		/// returns true. StateName trims the text, so a name of only spaces counts as blank.
		/// </summary>
		private bool ErrorsFound()
		{
			if (StateName.Length == 0)
            {
				MessageBox.Show(BrightAuthorUtils.GetLocalizedString("StateNameNotBlank"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
				txtBoxStateName.Focus();
				return true;
			}

			if (txtBoxImageFile.Text.Length == 0)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("BackgroundImageFileRequired"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
				return true;
			}

            // Each navigation parameter is checked with the rules recorded when its event was
            // chosen. Events with no editable parameter have rules 0 and always pass.
            if (!NavigationEventValid(_upNavigationValidationRules, txtBoxUpNavigationParameter))
                return true;

            if (!NavigationEventValid(_downNavigationValidationRules, txtBoxDownNavigationParameter))
                return true;

            if (!NavigationEventValid(_leftNavigationValidationRules, txtBoxLeftNavigationParameter))
                return true;

            if (!NavigationEventValid(_rightNavigationValidationRules, txtBoxRightNavigationParameter))
                return true;

            if (!NavigationEventValid(_enterNavigationValidationRules, txtBoxEnterNavigationParameter))
                return true;

            if (!NavigationEventValid(_backNavigationValidationRules, txtBoxBackNavigationParameter))
                return true;

            if (!NavigationEventValid(_nextClipNavigationValidationRules, txtBoxNextClipNavigationParameter))
                return true;

            if (!NavigationEventValid(_previousClipNavigationValidationRules, txtBoxPreviousClipNavigationParameter))
                return true;

            if (InteractiveMenuItems != null)
            {
                foreach (InteractiveMenuItem menuItem in InteractiveMenuItems)
                {
                    // Only file and state targets are checked. "previousState" and "currentState"
                    // need no further data.
                    if (menuItem.TargetType == "mediaFile")
                    {
                        if (string.IsNullOrEmpty(menuItem.TargetMediaFilePath))
                        {
                            MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ClipNameRequired"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
                            return true;
                        }

                        // Whether the timeout applies is decided from the file path by
                        // IsImageFile, the same test that decides when the timeout box is shown.
                        if (BrightAuthorUtils.IsImageFile(menuItem.TargetMediaFilePath))
                        {
                            int val = 0;
                            // An image target needs a timeout that parses as an integer greater
                            // than 0. Empty text, 0 and negative values are all rejected.
                            if ( (!int.TryParse(menuItem.TargetImageFileTimeout, out val)) || val <= 0 )
                            {
                                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ImageTimeoutMustBePositiveInteger"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
                                return true;
                            }
                        }
                    }
                    else if (menuItem.TargetType == "mediaState")
                    {
                        // For a state transition, only the presence of at least one state is
                        // checked, not which state is chosen.
                        if (cbEnterState.Items.Count == 0)
                        {
                            MessageBox.Show(BrightAuthorUtils.GetLocalizedString("NoStatesTransition"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
                            return true;
                        }
                    }
                }
            }

            return false;
		}

        /// <summary>
        /// A rules value of 0 skips validation entirely. Otherwise EventDlg.EventErrorsFound checks
        /// the text box against the rule flags, and its result is inverted so true means the event
        /// is valid.
        /// </summary>
        bool NavigationEventValid(int navigationRules, TextBox txtBoxNavigation)
        {
            if ((navigationRules != 0) && EventDlg.EventErrorsFound(txtBoxNavigation, navigationRules))
                return false;

            return true;
        }

        /// <summary>
        /// Lets the user pick a background image. The folder is remembered for the image category
        /// and the file is checked by ImageLegal. The stored path, the cache checkbox and the
        /// preview are then updated in that order.
        /// </summary>
        private void btnBrowseForImageFile_Click(object sender, RoutedEventArgs e)
        {
              System.Windows.Forms.OpenFileDialog dlgOpenFile = new System.Windows.Forms.OpenFileDialog();
			  dlgOpenFile.Filter = "Image Files(*.bmp;*.jpg;*.png)|*.bmp;*.jpg;*.png";
			  dlgOpenFile.InitialDirectory = BrightAuthorUtils.FindInitialDirectory(_backgroundImageFilePath, BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Image));

			  System.Windows.Forms.DialogResult result = dlgOpenFile.ShowDialog();

			  if (result == System.Windows.Forms.DialogResult.OK)
			  {
			  	string mediaDirectory = Path.GetDirectoryName(dlgOpenFile.FileName);
			  	BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Image, mediaDirectory);

			  	bool errorFound;
			  	string errorMessage;
			  	bool useTempFile;
			  	string tempFileFullPath;
                bool transcodeSuggested = false;

			  	// A false result with errorFound false rejects the file without a message, and the
			  	// previous background stays in place.
			  	if ( BrightAuthorUtils.ImageLegal( dlgOpenFile.FileName, out errorFound, out errorMessage, out useTempFile, out tempFileFullPath, false, out transcodeSuggested ) == false )
                {
                    if (errorFound)
                    {
                        MessageBox.Show( errorMessage, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error );
                    }
                    return;
                }

                // When ImageLegal asks for a temporary file, that path replaces the chosen one
                // everywhere, including as the buffer pool key and the path returned by
                // BackgroundImageFilePath.
                if (useTempFile == true)
                {
					_backgroundImageFilePath = tempFileFullPath;
                }
                else
                {
                    _backgroundImageFilePath = dlgOpenFile.FileName;
                }

                FileInfo fileInfo = new FileInfo( _backgroundImageFilePath );
                string fileName = fileInfo.Name;
                txtBoxImageFile.Text = fileName;
				// Setting IsChecked inside UpdateImageCacheUI can fire the buffer checkbox
				// handlers, which update the pool and redraw. The explicit redraw below covers the
				// case where the checkbox state does not change.
				UpdateImageCacheUI( cbUseImageBuffer, _backgroundImageFilePath );
				UpdateBackgroundImage();
            }
        }

		/// <summary>
		/// The mode comes from the zone's ImageMode only for the two zone types handled here, and
		/// is turned into the string compared in InitializeGraphics. Every other zone yields an
		/// empty string.
		/// </summary>
		private string GetImageMode()
        {
			if (_zone is VideoOrImagesZone)
			{
				VideoOrImagesZone zone = (VideoOrImagesZone)_zone;
				return BrightAuthorUtils.GetImageModeSpec( zone.ImageMode );
			}
			else if (_zone is ImageZone)
			{
				ImageZone zone = (ImageZone)_zone;
				return BrightAuthorUtils.GetImageModeSpec( zone.ImageMode );
			}
			else
			{
				return "";
			}
		}

		/// <summary>
		/// Loads the background, assigns it to both the General preview and the menu item canvas,
		/// and hands the pixel size to InitializeGraphics for layout.
		/// </summary>
		private void UpdateBackgroundImage()
        {
			double imageWidth = 0;
			double imageHeight = 0;
			BitmapSource bitmapSource = null;
			BitmapImage bi = new BitmapImage();
            bi.BeginInit();
            // UriKind.Absolute requires a rooted path, and the Uri constructor throws for a
            // relative one, so the stored path must be a full path.
            bi.UriSource = new Uri(_backgroundImageFilePath, UriKind.Absolute);
            bi.EndInit();

			imgMedia.Source = bi;
			imgMediaMenuItems.Source = bi;
			bitmapSource = bi;
			// PixelWidth and PixelHeight are used rather than Width and Height, so the file's DPI
			// setting does not change the computed layout.
			imageWidth = bi.PixelWidth;
			imageHeight = bi.PixelHeight;

			InitializeGraphics(imageWidth, imageHeight, bitmapSource);
		}

		/// <summary>
		/// Sizes and positions both image controls identically, in canvas pixels, so the General
		/// tab and the menu item tab show the background the same way. The buffer checkbox is
		/// tested first and overrides the zone's mode, and the other branches follow the four mode
		/// names.
		/// </summary>
		private void InitializeGraphics(double imageWidth, double imageHeight, BitmapSource bitmapSource)
        {
			double zoneWidth = _zone.Width;
			double zoneHeight = _zone.Height;
			double left = 0;
			double top = 0;

			if (cbUseImageBuffer.IsChecked == true)
            {
				// Images stored in the buffer are previewed at native size divided by the scale
				// factor, capped at the canvas size. The zone's image mode is not applied.
				imgMedia.Width = imageWidth / _scaleFactor;
				if (imgMedia.Width > canvasInteractiveMenu.Width)
					imgMedia.Width = canvasInteractiveMenu.Width;

				imgMedia.Height = imageHeight / _scaleFactor;
				if (imgMedia.Height > canvasInteractiveMenu.Height)
					imgMedia.Height = canvasInteractiveMenu.Height;

				imgMedia.SetValue(Canvas.TopProperty, (double)top);
				imgMedia.SetValue(Canvas.LeftProperty, (double)left);

				imgMediaMenuItems.Width = imageWidth / _scaleFactor;
				if (imgMediaMenuItems.Width > canvasMenuItems.Width)
					imgMediaMenuItems.Width = canvasMenuItems.Width;

				imgMediaMenuItems.Height = imageHeight / _scaleFactor;
				if (imgMediaMenuItems.Height > canvasMenuItems.Height)
					imgMediaMenuItems.Height = canvasMenuItems.Height;

				imgMediaMenuItems.SetValue(Canvas.TopProperty, (double)top);
				imgMediaMenuItems.SetValue(Canvas.LeftProperty, (double)left);
			}
			else if (_scaleMode == "Center Image")
            {
				// The crop applies when either side is larger than the zone. Each axis is handled
				// separately: an oversized axis is cropped to the zone, and an undersized one is
				// offset instead.
				if (imageWidth > zoneWidth || imageHeight > zoneHeight)
                {
					int xCrop = 0;
					int width = (int)imageWidth;
					double widthOverage = imageWidth - zoneWidth;
					if (widthOverage > 0)
                    {
						// The excess is split evenly to centre the crop. A 2000-wide image in a
						// 1920 zone gives an overage of 80, so 40 pixels are cut from each side.
						xCrop = (int)widthOverage / 2;
						width = (int)zoneWidth;
					}
					else
                    {
						// An image narrower than the zone is offset instead. A 1000-wide image in
						// a 1920 zone starts 460 zone pixels in, divided by the scale factor for
						// the canvas.
						left = ((zoneWidth - imageWidth) / 2) / _scaleFactor;
					}

					int yCrop = 0;
					int height = (int)imageHeight;
					double heightOverage = imageHeight - zoneHeight;
					if (heightOverage > 0)
                    {
						yCrop = (int)heightOverage / 2;
						height = (int)zoneHeight;
						top = 0;
					}
					else
                    {
						top = ((zoneHeight - imageHeight) / 2) / _scaleFactor;
					}

					// The crop rectangle is in source pixels: a start at the computed crops and a
					// size no larger than the zone on each oversized axis.
					CroppedBitmap croppedBitmap = new CroppedBitmap(bitmapSource, new Int32Rect(xCrop, yCrop, width, height));

					imgMedia.Source = croppedBitmap;
					// The cropped bitmap is given the whole canvas size, and the Image control's
					// Stretch setting decides how it fills that box.
					imgMedia.Width = canvasInteractiveMenu.Width;
					imgMedia.Height = canvasInteractiveMenu.Height;
					imgMedia.SetValue(Canvas.TopProperty, (double)top);
					imgMedia.SetValue(Canvas.LeftProperty, (double)left);

					imgMediaMenuItems.Source = croppedBitmap;
					imgMediaMenuItems.Width = canvasInteractiveMenu.Width;
					imgMediaMenuItems.Height = canvasInteractiveMenu.Height;
					imgMediaMenuItems.SetValue(Canvas.TopProperty, (double)top);
					imgMediaMenuItems.SetValue(Canvas.LeftProperty, (double)left);
				}
				else
                {
					// An image smaller than the zone on both axes keeps its own size, scaled to
					// the canvas, and is centred. A 960x540 image in a 1920x1080 zone, with a
					// factor of about 2.803, is about 342 pixels wide and starts about 171 pixels
					// from the left.
					left = ((zoneWidth - imageWidth) / 2) / _scaleFactor;
					top = ((zoneHeight - imageHeight) / 2) / _scaleFactor;

					imgMedia.Width = imageWidth / _scaleFactor;
					imgMedia.Height = imageHeight / _scaleFactor;
					imgMedia.SetValue(Canvas.TopProperty, (double)top);
					imgMedia.SetValue(Canvas.LeftProperty, (double)left);

					imgMediaMenuItems.Width = imageWidth / _scaleFactor;
					imgMediaMenuItems.Height = imageHeight / _scaleFactor;
					imgMediaMenuItems.SetValue(Canvas.TopProperty, (double)top);
					imgMediaMenuItems.SetValue(Canvas.LeftProperty, (double)left);
				}
			}
			else if (_scaleMode == "Scale to Fill")
            {
				// Fill stretches each axis independently, so an image whose aspect ratio differs
				// from the zone's is distorted to cover the canvas.
				imgMedia.Stretch = Stretch.Fill;
				imgMedia.Width = canvasInteractiveMenu.Width;
				imgMedia.Height = canvasInteractiveMenu.Height;

				imgMediaMenuItems.Stretch = Stretch.Fill;
				imgMediaMenuItems.Width = canvasInteractiveMenu.Width;
				imgMediaMenuItems.Height = canvasInteractiveMenu.Height;
			}
			else if (_scaleMode == "Scale to Fit")
            {
				double scaleFactorX = imageWidth / zoneWidth;
				double scaleFactorY = imageHeight / zoneHeight;

				// The axis with the larger image-to-zone ratio limits the fit. A 3840x1080 image
				// in a 1920x1080 zone has ratios 2 and 1, so it fills the width, becomes 540 zone
				// pixels tall and is centred vertically.
				if (scaleFactorX > scaleFactorY )
					{
					left = 0;
					double scaledHeight = imageHeight / scaleFactorX;

					imgMedia.Width = canvasInteractiveMenu.Width;
					imgMedia.Height = scaledHeight / _scaleFactor;
					imgMediaMenuItems.Width = canvasInteractiveMenu.Width;
					imgMediaMenuItems.Height = scaledHeight / _scaleFactor;

					// The centring offset is computed in canvas pixels. For the 3840x1080 example,
					// the canvas is about 385 tall and the image about 193, so top is about 96.
					top = (canvasInteractiveMenu.Height - imgMedia.Height) / 2;
				}
				else
                {
					top = 0;
					double scaledWidth = imageWidth / scaleFactorY;

					imgMedia.Height = canvasInteractiveMenu.Height;
					imgMedia.Width = scaledWidth / _scaleFactor;
					imgMediaMenuItems.Height = canvasInteractiveMenu.Height;
					imgMediaMenuItems.Width = scaledWidth / _scaleFactor;

					left = (canvasInteractiveMenu.Width - imgMedia.Width) / 2;
				}

				imgMedia.SetValue(Canvas.TopProperty, (double)top);
				imgMedia.SetValue(Canvas.LeftProperty, (double)left);
				imgMediaMenuItems.SetValue(Canvas.TopProperty, (double)top);
				imgMediaMenuItems.SetValue(Canvas.LeftProperty, (double)left);
			}
			else if (_scaleMode == "Scale to Fill and Crop")
            {
				// The crop leaves top and left at 0, because the cropped image always covers the
				// whole canvas.
				double xCrop = 0;
				double yCrop = 0;
				double width = 0;
				double height = 0;

				double scaleFactorX = imageWidth / zoneWidth;
				double scaleFactorY = imageHeight / zoneHeight;

				if (scaleFactorX > scaleFactorY )
                {
					// This reduces to width = zoneWidth * imageHeight / zoneHeight. A 2000x1000
					// image in a 1000x1000 zone keeps a width of 1000 and crops 500 from each
					// side.
					double ratio = imageWidth / scaleFactorY;
					width = (int)((zoneWidth / ratio) * imageWidth);
					xCrop = (imageWidth - width) / 2;
					height = imageHeight;
				}
				else
                {
					// This mirrors the wide case, keeping the full width and cropping the height
					// equally at top and bottom.
					double ratio = imageHeight / scaleFactorX;
					height = (int)((zoneHeight / ratio) * imageHeight);
					yCrop = (imageHeight - height) / 2;
					width = imageWidth;
				}

				// The crop values are truncated to int, so an odd excess leaves the extra pixel on
				// the right or bottom.
				CroppedBitmap croppedBitmap = new CroppedBitmap(bitmapSource, new Int32Rect((int)xCrop, (int)yCrop, (int)width, (int)height));

				imgMedia.Source = croppedBitmap;
				imgMedia.Width = canvasInteractiveMenu.Width;
				imgMedia.Height = canvasInteractiveMenu.Height;
				imgMedia.SetValue(Canvas.TopProperty, (double)top);
				imgMedia.SetValue(Canvas.LeftProperty, (double)left);

				imgMediaMenuItems.Source = croppedBitmap;
				imgMediaMenuItems.Width = canvasInteractiveMenu.Width;
				imgMediaMenuItems.Height = canvasInteractiveMenu.Height;
				imgMediaMenuItems.SetValue(Canvas.TopProperty, (double)top);
				imgMediaMenuItems.SetValue(Canvas.LeftProperty, (double)left);
			}
		}

		private void Initialize()
        {
			double zoneWidth = _zone.Width;
			double zoneHeight = _zone.Height;

			// _scaleFactor converts zone pixels to canvas pixels by division. For a 1920x1080
			// zone, 1920/685 ≈ 2.803 and the canvas height becomes 1080/2.803 ≈ 385. For a 640x480
			// zone, 640/685 < 1, so the height is pinned at 600, the factor becomes 480/600 = 0.8
			// and the width 640/0.8 = 800.
			_scaleFactor = zoneWidth / canvasWidth;
			// A factor of 1 or more means the zone is at least as wide as the target preview
			// width. The canvas width is left unchanged and only the heights follow from the
			// zone's aspect ratio.
			if (_scaleFactor >= 1)
            {
				canvasInteractiveMenu.Height = zoneHeight / _scaleFactor;
				canvasMenuItems.Height = zoneHeight / _scaleFactor;
			}
			else
            {
				// Narrower zones are laid out by height instead. The canvas is fixed at the
				// maximum height, the factor is recomputed from height, and the width follows, so
				// it can exceed the target width.
				canvasInteractiveMenu.Height = maxCanvasHeight;
				canvasMenuItems.Height = maxCanvasHeight;

				_scaleFactor = zoneHeight / maxCanvasHeight;
				canvasInteractiveMenu.Width = zoneWidth / _scaleFactor;
				canvasMenuItems.Width = zoneWidth / _scaleFactor;
			}
		}

        /// <summary>
        /// The hyperlink's Tag carries a NavigationItem. Its event line panel is removed from the
        /// stack panel that holds it, and nothing else is changed.
        /// </summary>
        private void btnRemoveEvent_Click(object sender, RoutedEventArgs e)
        {
            NavigationItem navigationItem = (sender as System.Windows.Documents.Hyperlink).Tag as NavigationItem;
			navigationItem.NavigationStackPanel.Children.Remove(navigationItem.EventLineStackPanel);
		}

        private void cbNextState_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
		}

		/// <summary>
		/// Adds a menu item and makes it active. The first item takes both images from
		/// AddMenuItemDlg, and later items copy the last item's images. The previous item is saved,
		/// an optional offset position is applied, the navigation and action fields are reset, and
		/// the canvas is redrawn with the new item selected.
		/// </summary>
		private void btnAddMenuItem_Click(object sender, RoutedEventArgs e)
		{
			InteractiveMenuItem newMenuItem = new InteractiveMenuItem();
			// Using the current count makes the new item's Index equal its list position once it
			// is appended.
			newMenuItem.Index = _menuItems.Count;

			// first menu item added
			if (_menuItems.Count == 0)
			{
				// for the first menu item in the interactive menu, 
				// both the selected and unselected images are chosen here;
				// additional items reuse the images of the prior item
				AddMenuItemDlg dlg = new AddMenuItemDlg();
                dlg.Owner = this;
                bool? result = dlg.ShowDialog();
                // Cancelling the image dialog abandons the new item before anything is saved or
                // added.
                if (result != true)
                    return;

                // Both the full path and the bare file name are stored on the item, since the form
                // shows names and drawing needs paths.
                newMenuItem.SelectedImageFilePath = dlg.SelectedImageFilePath;
                FileInfo fileInfo = new FileInfo(newMenuItem.SelectedImageFilePath);
                newMenuItem.SelectedImageFileName = fileInfo.Name;

                newMenuItem.UnselectedImageFilePath = dlg.UnselectedImageFilePath;
                fileInfo = new FileInfo(newMenuItem.UnselectedImageFilePath);
                newMenuItem.UnselectedImageFileName = fileInfo.Name;
			}
			else
			{
                // The new item copies both paths and names from the last item in the list, not
                // from the active one.
                newMenuItem.SelectedImageFilePath = _menuItems[_menuItems.Count - 1].SelectedImageFilePath;
                newMenuItem.SelectedImageFileName = _menuItems[_menuItems.Count - 1].SelectedImageFileName;

                newMenuItem.UnselectedImageFilePath = _menuItems[_menuItems.Count - 1].UnselectedImageFilePath;
                newMenuItem.UnselectedImageFileName = _menuItems[_menuItems.Count - 1].UnselectedImageFileName;
            }

			// Saving here stores the edits of the previously active item before the active index
			// moves to the new one.
			SaveCurrentMenuItem();

            // The offset applies only when an earlier item exists and the box is checked.
            // Otherwise the position is whatever a new InteractiveMenuItem starts with.
            if (_menuItems.Count > 0)
            {
                if (cbOffsetNext.IsChecked == true)
                {
                    int xOffset = 0;
                    // Empty offset text counts as 0. Text that does not parse shows the validation
                    // message and abandons the add, with the previous item already saved.
                    if (txtBoxMenuItemXOffset.Text.Length > 0 && !int.TryParse(txtBoxMenuItemXOffset.Text, out xOffset))
                    {
                        ValidateOffset(txtBoxMenuItemXOffset);
                        return;
                    }
                    int yOffset = 0;
                    if (txtBoxMenuItemYOffset.Text.Length > 0 && !int.TryParse(txtBoxMenuItemYOffset.Text, out yOffset))
                    {
                        ValidateOffset(txtBoxMenuItemYOffset);
                        return;
                    }

                    // the new item will be X,Y offset from the prior item
                    newMenuItem.X = _menuItems[_menuItems.Count - 1].X + xOffset;
                    // The offset position is clamped so the item stays inside the zone. For a
                    // 1920-wide zone, a 200-wide item and a prior X of 1800 with an offset of 100,
                    // X becomes 1720 instead of 1900. A negative result becomes 0.
                    if (newMenuItem.X + _menuItemGraphics.Width > _zone.Width)
                        newMenuItem.X = _zone.Width - _menuItemGraphics.Width;
                    else if (newMenuItem.X < 0)
                        newMenuItem.X = 0;

                    newMenuItem.Y = _menuItems[_menuItems.Count - 1].Y + yOffset;
                    if (newMenuItem.Y + _menuItemGraphics.Height > _zone.Height)
                        newMenuItem.Y = _zone.Height - _menuItemGraphics.Height;
                    else if (newMenuItem.Y < 0)
                        newMenuItem.Y = 0;
                }
            }

			// -1 means there is no neighbour in that direction.
			newMenuItem.UpNavigationMenuItemIndex = -1;
			newMenuItem.DownNavigationMenuItemIndex = -1;
			newMenuItem.LeftNavigationMenuItemIndex = -1;
			newMenuItem.RightNavigationMenuItemIndex = -1;

			// Every new item starts with the "stay on current state" action and no media file, so
			// ErrorsFound has nothing to check for it until the user changes the action.
			newMenuItem.TargetType = "currentState";
			newMenuItem.TargetMediaFilePath = string.Empty;
			newMenuItem.TargetMediaFileName = string.Empty;
			// The first listed state is prefilled as the target, even though the action starts as
			// "currentState", so that switching to a transition already has a state chosen.
			if (cbEnterState.Items.Count > 0)
			{
				ComboBoxItem selectedItem = (ComboBoxItem)cbEnterState.Items[0];
				newMenuItem.TargetMediaState = selectedItem.Tag as MediaState;
				newMenuItem.TargetMediaStateName = newMenuItem.TargetMediaState.Name;
			}
			else
			{
				newMenuItem.TargetMediaState = null;
				newMenuItem.TargetMediaStateName = string.Empty;
			}

			// The order matters. The form is filled for the new index, DrawUnselectedMenuItems
			// clears the canvas and draws every other item, and RebuildMenuItemGraphics then
			// creates the selected graphics for the new item and points _menuItemGraphics back at
			// it.
			_menuItems.Add(newMenuItem);

			_activeMenuItemIndex = _menuItems.Count - 1;
			UpdateMenuItemUIElements();
			DrawUnselectedMenuItems();
			RebuildMenuItemGraphics(_activeMenuItemIndex);
			UpdateMenuItemNavigationUI();
		}

		/// <summary>
		/// Rebuilds a neighbour combo from scratch. None comes first, then one entry per item whose
		/// Tag is the item itself. The entry whose Index matches menuItemIndex is selected.
		/// Clearing first keeps repeated calls from piling up entries.
		/// </summary>
		private void BuildNavigationCBItems(ComboBox cb, int menuItemIndex)
		{
			// If no item matches menuItemIndex, for example -1, the selection stays at 0, which is
			// "None".
			int newCbIndex = 0;
            cb.Items.Clear();

            // add 'none' menu item to each combo box
            ComboBoxItem cbi = new ComboBoxItem();
            cbi.Content = BrightAuthorUtils.GetLocalizedString("None");
            cbi.Tag = null;
            cb.Items.Add(cbi);

            foreach (InteractiveMenuItem menuItem in _menuItems)
            {
                // Entries are numbered from 1 for display. Because "None" sits at position 0, an
                // item with Index n appears at combo position n+1.
                string strName = (menuItem.Index + 1).ToString();
				cbi = new ComboBoxItem();
				cbi.Content = strName;
				cbi.Tag = menuItem;
				cb.Items.Add(cbi);
				if ( menuItemIndex == menuItem.Index )
					newCbIndex = cb.Items.Count - 1;
			}

			cb.SelectedIndex = newCbIndex;
		}

		/// <summary>
		/// Steps back one item. The current item is saved first, so edits in the form are not lost
		/// when the form is refilled for the new index.
		/// </summary>
		private void btnPreviousMenuItem_Click(object sender, RoutedEventArgs e )
		{
			if ( _activeMenuItemIndex > 0 )
			{
				SaveCurrentMenuItem();
                _activeMenuItemIndex--;

				UpdateMenuItemGraphics();
				UpdateMenuItemUIElements();
				UpdateMenuItemNavigationUI();
			}
		}

		/// <summary>
		/// Steps forward one item under the same save-then-move rule. Nothing happens on the last
		/// item.
		/// </summary>
		private void btnNextMenuItem_Click(object sender, RoutedEventArgs e)
		{
			if ( _activeMenuItemIndex < _menuItems.Count - 1 )
			{
				SaveCurrentMenuItem();
				_activeMenuItemIndex++;

				UpdateMenuItemGraphics();
				UpdateMenuItemUIElements();
				UpdateMenuItemNavigationUI();
			}
		}

		/// <summary>
		/// Copies the active item into the form, or clears the form when no item is active, and
		/// then enables the item controls only when an item is active. The working path fields are
		/// set here, which the browse handlers and SaveCurrentMenuItem rely on.
		/// </summary>
		private void UpdateMenuItemUIElements()
		{
			if (_activeMenuItemIndex == -1)
            {
				txtBoxMenuItemXStart.Text = string.Empty;
				txtBoxMenuItemYStart.Text = string.Empty;
				txtBoxSelectedImageFile.Text = string.Empty;
				cbStoreSelectedImageInCache.IsChecked = false;
				txtBoxUnselectedImageFile.Text = string.Empty;
				cbStoreUnselectedImageInCache.IsChecked = false;
				// With nothing active, the neighbour combos and the state combo are set to their
				// first entry.
				cbUpNavigation.SelectedIndex = 0;
                cbDownNavigation.SelectedIndex = 0;
                cbLeftNavigation.SelectedIndex = 0;
                cbRightNavigation.SelectedIndex = 0;
                cbEnterState.SelectedIndex = 0;
                txtBoxTargetMediaFile.Text = string.Empty;
                txtBoxImageClipTimeout.Text = string.Empty;
            }
			else
            {
				InteractiveMenuItem menuItem = _menuItems[_activeMenuItemIndex];
				txtBoxMenuItemXStart.Text = menuItem.X.ToString();
				txtBoxMenuItemYStart.Text = menuItem.Y.ToString();

				// The working path copies are refreshed from the item, so a later
				// SaveCurrentMenuItem writes back this item's paths, not those of the previously
				// active one.
				_menuItemForegroundImageFilePath = menuItem.SelectedImageFilePath;
				if (!string.IsNullOrEmpty(_menuItemForegroundImageFilePath))
				{
					FileInfo fInfo = new FileInfo(_menuItemForegroundImageFilePath);
					txtBoxSelectedImageFile.Text = fInfo.Name;
                    // UpdateImageCacheUI sets IsChecked to the file's pool membership. Any Checked
                    // or Unchecked handler it fires then adds or removes an entry that already
                    // agrees with the pool, so the pool does not change.
                    UpdateImageCacheUI( cbStoreSelectedImageInCache, _menuItemForegroundImageFilePath );
                }
				else
                {
					txtBoxSelectedImageFile.Text = string.Empty;
					cbStoreSelectedImageInCache.IsChecked = false;
				}

				_menuItemBackgroundImageFilePath = menuItem.UnselectedImageFilePath;
				if (!string.IsNullOrEmpty(_menuItemBackgroundImageFilePath))
				{
					FileInfo fInfo = new FileInfo(_menuItemBackgroundImageFilePath);
					txtBoxUnselectedImageFile.Text = fInfo.Name;
                    UpdateImageCacheUI( cbStoreUnselectedImageInCache, _menuItemBackgroundImageFilePath );
                }
				else
					txtBoxUnselectedImageFile.Text = string.Empty;

                // The neighbour combos are rebuilt every time, so they always list the current
                // items and their current numbers.
                BuildNavigationCBItems( cbUpNavigation, menuItem.UpNavigationMenuItemIndex );
                BuildNavigationCBItems( cbDownNavigation, menuItem.DownNavigationMenuItemIndex );
                BuildNavigationCBItems( cbLeftNavigation, menuItem.LeftNavigationMenuItemIndex );
                BuildNavigationCBItems( cbRightNavigation, menuItem.RightNavigationMenuItemIndex );

				// The radio button and the visible target controls follow the stored action. An
				// unrecognised TargetType leaves the radio buttons as they were.
				switch (menuItem.TargetType)
                {
					case "mediaFile":
						{
						rbPlayClipEnter.IsChecked = true;
						_menuItemTargetMediaFilePath = menuItem.TargetMediaFilePath;
						_menuItemTargetMediaFileName = menuItem.TargetMediaFileName;
						if (!string.IsNullOrEmpty(menuItem.TargetMediaFilePath))
                        {
							FileInfo fInfo = new FileInfo(menuItem.TargetMediaFilePath);
							txtBoxTargetMediaFile.Text = fInfo.Name;
							SetImageClipTimeoutVisibility( BrightAuthorUtils.IsImageFile( menuItem.TargetMediaFilePath ) );
                        }
						else
                        {
							txtBoxTargetMediaFile.Text = string.Empty;
							SetImageClipTimeoutVisibility( false );
                        }
						// The stored timeout text is restored even when the target is not an image
						// and the box is hidden.
						txtBoxImageClipTimeout.Text = menuItem.TargetImageFileTimeout;
						cbEnterState.SelectedIndex = 0;
						}
						break;
					case "mediaState":
                        {
                        rbTransitionToNewStateEnter.IsChecked = true;
                        // Each state entry's Tag is compared with the item's target using ==. The
                        // selection is set on every match, and if nothing matches, the previous
                        // selection stays.
                        int i = 0;
                        foreach (object item in cbEnterState.Items)
                        {
                            ComboBoxItem comboBoxItem = item as ComboBoxItem;
                            if (comboBoxItem.Tag as MediaState == menuItem.TargetMediaState)
                                cbEnterState.SelectedIndex = i;
                            i++;
                        }
						_menuItemTargetMediaFilePath = string.Empty;
						_menuItemTargetMediaFileName = string.Empty;
						txtBoxTargetMediaFile.Text = string.Empty;
						SetImageClipTimeoutVisibility( false );
                        }
						break;
					case "previousState":
                        {
						rbReturnToPriorStateEnter.IsChecked = true;
						_menuItemTargetMediaFilePath = string.Empty;
						_menuItemTargetMediaFileName = string.Empty;
						txtBoxTargetMediaFile.Text = string.Empty;
						SetImageClipTimeoutVisibility( false );
						cbEnterState.SelectedIndex = 0;
                        }
						break;
					case "currentState":
                        {
						rbRemainOnCurrentStateEnter.IsChecked = true;
						_menuItemTargetMediaFilePath = string.Empty;
						_menuItemTargetMediaFileName = string.Empty;
						txtBoxTargetMediaFile.Text = string.Empty;
						SetImageClipTimeoutVisibility( false );
						cbEnterState.SelectedIndex = 0;
                        }
						break;
				}
			}

			bool itemSelected = (_activeMenuItemIndex >= 0);
			txtBoxMenuItemXStart.IsEnabled = itemSelected;
			txtBoxMenuItemYStart.IsEnabled = itemSelected;
			// The offset controls depend only on whether any item exists, not on which is active,
			// because they position the next added item relative to the last one.
			cbOffsetNext.IsEnabled = _menuItems.Count > 0;
            txtBoxMenuItemXOffset.IsEnabled = _menuItems.Count > 0;
            txtBoxMenuItemYOffset.IsEnabled = _menuItems.Count > 0;
			txtBoxSelectedImageFile.IsEnabled = itemSelected;
			txtBoxUnselectedImageFile.IsEnabled = itemSelected;
			btnBrowseForSelectedImageFile.IsEnabled = itemSelected;
			btnBrowseForUnselectedImageFile.IsEnabled = itemSelected;
			cbStoreSelectedImageInCache.IsEnabled = itemSelected;
			cbStoreUnselectedImageInCache.IsEnabled = itemSelected;
			cbUpNavigation.IsEnabled = itemSelected;
            cbDownNavigation.IsEnabled = itemSelected;
            cbLeftNavigation.IsEnabled = itemSelected;
            cbRightNavigation.IsEnabled = itemSelected;
			rbPlayClipEnter.IsEnabled = itemSelected;
			btnBrowseForTargetMediaFile.IsEnabled = itemSelected;
			tbImageClipTimeout.IsEnabled = itemSelected;
			txtBoxImageClipTimeout.IsEnabled = itemSelected;
			cbStoreImageInCache.IsEnabled = itemSelected;
			rbTransitionToNewStateEnter.IsEnabled = itemSelected;
			rbReturnToPriorStateEnter.IsEnabled = itemSelected;
			rbRemainOnCurrentStateEnter.IsEnabled = itemSelected;
			btnMenuItemEntryCommands.IsEnabled = itemSelected;
		}

		/// <summary>
		/// Position 0 maps to -1. Higher positions are mapped through the Tag of the entry to the
		/// InteractiveMenuItem's Index, rather than using the position itself.
		/// </summary>
		private int GetNavigationSelection(ComboBox cb)
        {
			int x = cb.SelectedIndex;
			// Position 0 is the "None" entry, stored as -1, meaning there is no navigation target
			// in that direction.
			if (x == 0)
				// 'none' item selected
				return -1;

			InteractiveMenuItem menuItem = ((ComboBoxItem)cbUpNavigation.Items[x]).Tag as InteractiveMenuItem;
			return menuItem.Index;
		}

		/// <summary>
		/// Copies the form back into the active item and does nothing when no item is active.
		/// Callers must run it before changing _activeMenuItemIndex, or the form's edits are
		/// dropped or written to the wrong item.
		/// </summary>
		private void SaveCurrentMenuItem()
		{
            if (_activeMenuItemIndex < 0)
				return;

			int i = -1;

			InteractiveMenuItem menuItem = _menuItems[_activeMenuItemIndex];
            // Index is re-synced to the list position so that navigation references and the
            // 1-based labels keep matching after deletes.
            menuItem.Index = _activeMenuItemIndex;

			// Convert.ToInt32 throws on empty or non-numeric text, so the X and Y boxes must hold
			// integers whenever an item is active. The drag and text box handlers keep them filled
			// from _menuItemGraphics.
			menuItem.X = Convert.ToInt32(txtBoxMenuItemXStart.Text);
			menuItem.Y = Convert.ToInt32(txtBoxMenuItemYStart.Text);
			// The size comes from _menuItemGraphics, so that field must hold the active item's
			// graphics when this runs, as it does after RebuildMenuItemGraphics.
			menuItem.Width = _menuItemGraphics.Width;
			menuItem.Height = _menuItemGraphics.Height;
			menuItem.SelectedImageFilePath = _menuItemForegroundImageFilePath;
			menuItem.UnselectedImageFilePath = _menuItemBackgroundImageFilePath;
            menuItem.UpNavigationMenuItemIndex = GetNavigationSelection(cbUpNavigation);
            menuItem.DownNavigationMenuItemIndex = GetNavigationSelection(cbDownNavigation);
            menuItem.LeftNavigationMenuItemIndex = GetNavigationSelection(cbLeftNavigation);
            menuItem.RightNavigationMenuItemIndex = GetNavigationSelection(cbRightNavigation);

			// Exactly one of the four action radio buttons decides the stored TargetType. The file
			// fields are written only for the media file action.
			if (rbPlayClipEnter.IsChecked.Value)
			{
				menuItem.TargetType = "mediaFile";
				menuItem.TargetMediaFilePath = _menuItemTargetMediaFilePath;
				menuItem.TargetMediaFileName = _menuItemTargetMediaFileName;
				menuItem.TargetImageFileTimeout = txtBoxImageClipTimeout.Text;
			}
			else if (rbTransitionToNewStateEnter.IsChecked.Value)
			{
				menuItem.TargetType = "mediaState";
				// SelectedIndex is -1 when the combo has nothing selected, and the target state is
				// then cleared.
				i = cbEnterState.SelectedIndex;
				if (i >= 0)
				{
					ComboBoxItem cbi = (ComboBoxItem)cbEnterState.Items[i];
					MediaState mediaState = cbi.Tag as MediaState;
					menuItem.TargetMediaState = mediaState;
					menuItem.TargetMediaStateName = menuItem.TargetMediaState.Name;
				}
				else
				{
					menuItem.TargetMediaState = null;
					menuItem.TargetMediaStateName = string.Empty;
				}
			}
			else if (rbReturnToPriorStateEnter.IsChecked.Value)
			{
				// The previous-state and current-state actions leave the target file and state
				// fields as they were. Only the type changes.
				menuItem.TargetType = "previousState";
			}
			else // rbRemainOnCurrentStateEnter.IsChecked.Value
			{
				menuItem.TargetType = "currentState";
			}
		}

		/// <summary>
		/// Swaps the add button's picture for hover and normal states. Each resource is an Image
		/// element whose Source is borrowed.
		/// </summary>
		private void btnAddMenuItem_MouseEnter(object sender, MouseEventArgs e)
		{
 			System.Windows.Controls.Image img = (System.Windows.Controls.Image)System.Windows.Application.Current.TryFindResource("btn_addNew_over");
			imgAddMenuItem.Source = img.Source;
		}

		private void btnAddMenuItem_MouseLeave(object sender, MouseEventArgs e)
		{
			System.Windows.Controls.Image img = (System.Windows.Controls.Image)System.Windows.Application.Current.TryFindResource("btn_addNew_normal");
			imgAddMenuItem.Source = img.Source;
		}

		/// <summary>
		/// Picks the media a menu item plays. The file is checked by MediaLegal against the zone,
		/// and a temporary path replaces the chosen one when requested. Then the timeout controls,
		/// the active item and its displayed name are updated directly.
		/// </summary>
		private void btnBrowseForTargetMediaFile_Click(object sender, RoutedEventArgs e)
		{
            System.Windows.Forms.OpenFileDialog dlgOpenFile = new System.Windows.Forms.OpenFileDialog();
			dlgOpenFile.Filter = "Media Files(*.ts;*.mpg;*.mov;*.mp4;*.m2ts;*.mkv;*.vob;*.mp3;*.wav;*.ogg;*.flac;*.m4a;*.aac;*.bmp;*.jpg;*.png)|*.ts;*.mpg;*.mov;*.mp4;*.m2ts;*.mkv;*.vob;*.mp3;*.wav;*.ogg;*.flac;*.bmp;*.jpg;*.png";
			dlgOpenFile.InitialDirectory = BrightAuthorUtils.FindInitialDirectory(_menuItemTargetMediaFilePath, BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Media));

			System.Windows.Forms.DialogResult dialogResult = dlgOpenFile.ShowDialog();

			if (dialogResult == System.Windows.Forms.DialogResult.OK)
			{
				string mediaDirectory = Path.GetDirectoryName(dlgOpenFile.FileName);
				BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Media, mediaDirectory);

				bool errorFound;
				string errorMessage;
				bool useTempFile;
				string tempFileFullPath;
                bool transcodeSuggested = false;

				if ( !BrightAuthorUtils.MediaLegal( _zone, dlgOpenFile.FileName, out errorFound, out errorMessage, out useTempFile, out tempFileFullPath, false, out transcodeSuggested ) )
                {
                    if (errorFound)
                    {
                        MessageBox.Show( errorMessage, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error );
                    }
                    return;
                }

                // A legal file may still come with a message, which is shown as a warning before
                // the file is accepted.
                if (errorFound)
                {
                    MessageBox.Show( errorMessage, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Warning );
                }

                if (useTempFile == true)
                {
					_menuItemTargetMediaFilePath = tempFileFullPath;
                }
                else
                {
                    _menuItemTargetMediaFilePath = dlgOpenFile.FileName;
                }

				// The timeout box appears only for image files. When shown, it gets 30 if empty,
				// and the image cache checkbox is refreshed for the new path.
				SetImageClipTimeoutVisibility( BrightAuthorUtils.IsImageFile( _menuItemTargetMediaFilePath ) );

				// The item is updated at once, not only in the working fields. The browse button
				// is disabled when no item is active, so the index is valid here.
				InteractiveMenuItem menuItem = _menuItems[_activeMenuItemIndex];

				menuItem.TargetMediaFilePath = _menuItemTargetMediaFilePath;
				FileInfo fInfo = new FileInfo(menuItem.TargetMediaFilePath);
				string fileName = fInfo.Name;

				txtBoxTargetMediaFile.Text = fileName;
				_menuItemTargetMediaFileName = fileName;

				menuItem.TargetMediaFileName = _menuItemTargetMediaFileName;
            }
		}

		/// <summary>
		/// Picks the selected-state image for the active item. The path is written to the item and
		/// the form. When graphics exist, the canvas is redrawn with the new image and the item is
		/// saved and reloaded into the form.
		/// </summary>
		private void btnBrowseForSelectedImageFile_Click(object sender, RoutedEventArgs e)
		{
            System.Windows.Forms.OpenFileDialog dlgOpenFile = new System.Windows.Forms.OpenFileDialog();
			dlgOpenFile.Filter = "Image Files(*.bmp;*.jpg;*.png)|*.bmp;*.jpg;*.png";
			dlgOpenFile.InitialDirectory = BrightAuthorUtils.FindInitialDirectory(_menuItemForegroundImageFilePath, BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Image));

			System.Windows.Forms.DialogResult result = dlgOpenFile.ShowDialog();
			if (result == System.Windows.Forms.DialogResult.OK)
			{
				string mediaDirectory = Path.GetDirectoryName(dlgOpenFile.FileName);
				BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Image, mediaDirectory);
				_menuItemForegroundImageFilePath = dlgOpenFile.FileName;

				FileInfo fileInfo = new FileInfo(_menuItemForegroundImageFilePath);
				string fileName = fileInfo.Name;

				InteractiveMenuItem menuItem = _menuItems[_activeMenuItemIndex];
                menuItem.SelectedImageFilePath = _menuItemForegroundImageFilePath;
                menuItem.SelectedImageFileName = fileName;

				txtBoxSelectedImageFile.Text = fileName;
				UpdateImageCacheUI( cbStoreSelectedImageInCache, _menuItemForegroundImageFilePath );                

                if (_menuItemGraphics != null)
                {
                    _menuItemGraphics.SetImage(_menuItemForegroundImageFilePath);
					menuItemGraphics_Paint();
					SaveCurrentMenuItem();
					UpdateMenuItemUIElements();
				}
			}
		}

        /// <summary>
        /// Picks the unselected-state image. The canvas is not redrawn, because the active item is
        /// drawn with its selected image and the new one appears when another item becomes active.
        /// </summary>
        private void btnBrowseForUnselectedImageFile_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dlgOpenFile = new System.Windows.Forms.OpenFileDialog();
			dlgOpenFile.Filter = "Image Files(*.bmp;*.jpg;*.png)|*.bmp;*.jpg;*.png";
			dlgOpenFile.InitialDirectory = BrightAuthorUtils.FindInitialDirectory(_menuItemBackgroundImageFilePath, BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Image));

			System.Windows.Forms.DialogResult result = dlgOpenFile.ShowDialog();
			if (result == System.Windows.Forms.DialogResult.OK)
            {
				string mediaDirectory = Path.GetDirectoryName(dlgOpenFile.FileName);
				BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Image, mediaDirectory);
                _menuItemBackgroundImageFilePath = dlgOpenFile.FileName;

				FileInfo fileInfo = new FileInfo(_menuItemBackgroundImageFilePath);
				string fileName = fileInfo.Name;

				InteractiveMenuItem menuItem = _menuItems[_activeMenuItemIndex];
                menuItem.UnselectedImageFilePath = _menuItemBackgroundImageFilePath;
                menuItem.UnselectedImageFileName = fileName;

                txtBoxUnselectedImageFile.Text = fileName;
				UpdateImageCacheUI( cbStoreUnselectedImageInCache, _menuItemBackgroundImageFilePath );
			}
		}

		/// <summary>
		/// Entries are added depth first, each super-state followed by the states inside it. Each
		/// Tag is the MediaState itself, so a selection maps back to the state without parsing the
		/// dashes.
		/// </summary>
		private void AddAllMediaStates(ComboBox cb, string prefix, ObservableCollection<MediaState> mediaStates)
		{
			foreach (MediaState mediaState in mediaStates)
			{
				ComboBoxItem cbi = new ComboBoxItem();
				cbi.Content = prefix + mediaState.Name;
				cbi.Tag = mediaState;
				cb.Items.Add(cbi);

				if (mediaState.MediaPlaylistItem != null && mediaState.MediaPlaylistItem is SuperStatePlaylistItem)
				{
					// Each nesting level adds one leading "-", so a state two super-states deep is
					// listed as "--Name". The dash is removed again after the recursion so
					// siblings keep their own depth.
					prefix = prefix + "-";
					AddAllMediaStates( cb, prefix, ((SuperStatePlaylistItem)mediaState.MediaPlaylistItem).MediaStates );
					prefix = prefix.Remove( 0, 1 );
				}
			}
		}

		/// <summary>
		/// Lists every state reachable from the playlist's top-level states and selects the first
		/// one.
		/// </summary>
		public void PopulateTransitionToStateComboBox(ComboBox cb)
		{
			AddAllMediaStates(cb, string.Empty, _playlist.AllTopLevelMediaStates);
			cb.SelectedIndex = 0;
		}

		/// <summary>
		/// Returns the trimmed name, so leading and trailing spaces are dropped from what the
		/// caller receives and from the blank check in ErrorsFound.
		/// </summary>
		public string StateName
		{
			get { return txtBoxStateName.Text.Trim(); }
			set { txtBoxStateName.Text = value; }
		}

		/// <summary>
		/// Only the file name is read and written here. The matching path is read-only and changes
		/// only through the constructor or the background browse button.
		/// </summary>
		public string BackgroundImageFileName
		{
			get
			{
				return txtBoxImageFile.Text;
			}
			set { txtBoxImageFile.Text = value; }
		}

		/// <summary>
		/// Returns a temporary file path instead of the chosen file when ImageLegal asked for one.
		/// </summary>
		public string BackgroundImageFilePath
		{
			get { return _backgroundImageFilePath; }
		}

		public bool NavigateToLastSelectedOnEntry
		{
			get { return cbNavigateToLastSelected.IsChecked.Value; }
			set { cbNavigateToLastSelected.IsChecked = value; }
		}

        /// <summary>
        /// Each getter builds a fresh event from the current state of its controls, or returns null
        /// for None. Each setter selects the matching entry and fills its parameter controls
        /// through SetNavigationEvent.
        /// </summary>
        public BSEvent UpNavigationEvent
        {
            get { return GetNavigationEvent(cbUpNavigationUserEvent, txtBoxUpNavigationParameter, txtBoxUpSerialParameter, 
                                            cbUpNavigationBPButtonNumber, cbUpNavigationGPIOButtonNumber); }
            set { SetNavigationEvent(value, cbUpNavigationUserEvent, tbUpNavigationParameter, txtBoxUpNavigationParameter, txtBoxUpSerialParameter, 
                                            cbUpNavigationBPButtonNumber, cbUpNavigationGPIOButtonNumber); }
        }

        public BSEvent DownNavigationEvent
        {
            get { return GetNavigationEvent(cbDownNavigationUserEvent, txtBoxDownNavigationParameter, txtBoxDownSerialParameter, 
                                            cbDownNavigationBPButtonNumber, cbDownNavigationGPIOButtonNumber); ; }
            set { SetNavigationEvent(value, cbDownNavigationUserEvent, tbDownNavigationParameter, txtBoxDownNavigationParameter, txtBoxDownSerialParameter, 
                                            cbDownNavigationBPButtonNumber, cbDownNavigationGPIOButtonNumber); }
        }

        public BSEvent LeftNavigationEvent
        {
            get { return GetNavigationEvent(cbLeftNavigationUserEvent, txtBoxLeftNavigationParameter, txtBoxLeftSerialParameter, 
                                            cbLeftNavigationBPButtonNumber, cbLeftNavigationGPIOButtonNumber); }
            set { SetNavigationEvent(value, cbLeftNavigationUserEvent, tbLeftNavigationParameter, txtBoxLeftNavigationParameter, txtBoxLeftSerialParameter,
                                            cbLeftNavigationBPButtonNumber, cbLeftNavigationGPIOButtonNumber); }
        }

        public BSEvent RightNavigationEvent
        {
            get { return GetNavigationEvent(cbRightNavigationUserEvent, txtBoxRightNavigationParameter, txtBoxRightSerialParameter,
                                            cbRightNavigationBPButtonNumber, cbRightNavigationGPIOButtonNumber); }
            set { SetNavigationEvent(value, cbRightNavigationUserEvent, tbRightNavigationParameter, txtBoxRightNavigationParameter, txtBoxRightSerialParameter,
                                            cbRightNavigationBPButtonNumber, cbRightNavigationGPIOButtonNumber); }
        }

        public BSEvent EnterNavigationEvent
        {
            get { return GetNavigationEvent(cbEnterNavigationUserEvent, txtBoxEnterNavigationParameter, txtBoxEnterSerialParameter,
                                            cbEnterNavigationBPButtonNumber, cbEnterNavigationGPIOButtonNumber); }
            set { SetNavigationEvent(value, cbEnterNavigationUserEvent, tbEnterNavigationParameter, txtBoxEnterNavigationParameter, txtBoxEnterSerialParameter,
                                            cbEnterNavigationBPButtonNumber, cbEnterNavigationGPIOButtonNumber); }
        }

        public BSEvent BackNavigationEvent
        {
            get { return GetNavigationEvent(cbBackNavigationUserEvent, txtBoxBackNavigationParameter, txtBoxBackSerialParameter, 
                                            cbBackNavigationBPButtonNumber, cbBackNavigationGPIOButtonNumber); }
            set { SetNavigationEvent(value, cbBackNavigationUserEvent, tbBackNavigationParameter, txtBoxBackNavigationParameter, txtBoxBackSerialParameter,
                                            cbBackNavigationBPButtonNumber, cbBackNavigationGPIOButtonNumber); }
        }

        public BSEvent NextClipNavigationEvent
        {
            get { return GetNavigationEvent(cbNextClipNavigationUserEvent, txtBoxNextClipNavigationParameter, txtBoxNextClipSerialParameter,
                                            cbNextClipNavigationBPButtonNumber, cbNextClipNavigationGPIOButtonNumber); }
            set { SetNavigationEvent(value, cbNextClipNavigationUserEvent, tbNextClipNavigationParameter, txtBoxNextClipNavigationParameter, txtBoxNextClipSerialParameter,
                                            cbNextClipNavigationBPButtonNumber, cbNextClipNavigationGPIOButtonNumber); }
        }

        public BSEvent PreviousClipNavigationEvent
        {
            get { return GetNavigationEvent(cbPreviousClipNavigationUserEvent, txtBoxPreviousClipNavigationParameter, txtBoxPreviousClipSerialParameter, 
                                            cbPreviousClipNavigationBPButtonNumber, cbPreviousClipNavigationGPIOButtonNumber); }
            set { SetNavigationEvent(value, cbPreviousClipNavigationUserEvent, tbPreviousClipNavigationParameter, txtBoxPreviousClipNavigationParameter, txtBoxPreviousClipSerialParameter,
                                               cbPreviousClipNavigationBPButtonNumber, cbPreviousClipNavigationGPIOButtonNumber); }
        }

		public string Notes
		{
			get { return txtBoxNotes.Text; }
			set { txtBoxNotes.Text = value; }
		}

        /// <summary>
        /// The lists are exchanged by reference. The setter stores the given list, and CommandsDlg
        /// results replace it.
        /// </summary>
        public List<FenmeTecCmd> EntryCmds
        {
            get {return _entryCmds;}
            set {_entryCmds = value;}
        }

        public List<FenmeTecCmd> ExitCmds
        {
            get {return _exitCmds;}
            set {_exitCmds = value;}
        }

		/// <summary>
		/// The getter returns the live list. The setter copies the given items into the existing
		/// list object instead of replacing it, then activates the first item and refreshes both
		/// canvases and the navigation controls.
		/// </summary>
		public List<InteractiveMenuItem> InteractiveMenuItems
		{
			get { return _menuItems; }
			set
            {
                // A null value leaves the current items untouched.
                if (value == null)
                    return;

                _menuItems.Clear();
				foreach (InteractiveMenuItem ime in value)
                    _menuItems.Add(ime);

                // An empty list leaves _activeMenuItemIndex unchanged and draws no item graphics.
                if (_menuItems.Count > 0)
                {
                    // After loading, the first item becomes the active one and is drawn selected.
                    // All the others are drawn unselected.
                    _activeMenuItemIndex = 0;
                    DrawUnselectedMenuItems();
                    UpdateMenuItemUIElements();
					RebuildMenuItemGraphics(_activeMenuItemIndex);
				}
				UpdateMenuItemNavigationUI();
				DisplayNoninteractiveMenuItems();
			}
		}

		/// <summary>
		/// Converts the active graphics' zone rectangle to canvas pixels for display. The final
		/// true marks it as the selected drawing, while DrawUnselectedMenuItems passes false.
		/// </summary>
		private void menuItemGraphics_Paint()
        {
			if (_menuItemGraphics == null)
				return;

			// Zone coordinates are divided by _scaleFactor to get canvas pixels. With a factor of
			// 2, a zone X of 400 is drawn at canvas x=200.
			_menuItemGraphics.UpdateDisplay((int)(_menuItemGraphics.X / _scaleFactor), (int)(_menuItemGraphics.Y / _scaleFactor), (int)(_menuItemGraphics.Width / _scaleFactor), (int)(_menuItemGraphics.Height / _scaleFactor), true);
		}

		/// <summary>
		/// Shows the active graphics' zone position in the X and Y boxes, or blanks them when
		/// nothing is selected. SaveCurrentMenuItem later reads these boxes, so they carry drag
		/// results into the item.
		/// </summary>
		private void UpdateMenuItemDimensions()
        {
			if (!_menuItemSelected)
            {
				txtBoxMenuItemXStart.Text = "";
				txtBoxMenuItemYStart.Text = "";
				return;
			}

			txtBoxMenuItemXStart.Text = _menuItemGraphics.X.ToString();
			txtBoxMenuItemYStart.Text = _menuItemGraphics.Y.ToString();
		}

		/// <summary>
		/// Enter commits the typed X at once. Losing focus also commits, so the value applies
		/// either way.
		/// </summary>
		private void txtBoxMenuItemXStart_PreviewKeyUp(object sender, KeyEventArgs e)
		{
			if ((_menuItemSelected) && (e.Key == Key.Return))
				UpdateMenuItemX();
		}

		private void txtBoxMenuItemXStart_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			UpdateMenuItemX();
		}

		/// <summary>
		/// Validates the X text as a non-negative integer no larger than the zone width minus the
		/// item width.
		/// </summary>
		private System.Windows.Controls.ValidationResult ValidateMenuItemX()
		{
			NonNegativeIntegerRule validationRule = new NonNegativeIntegerRule();
			// The largest legal X keeps the item's right edge inside the zone. For example, 1920 -
			// 200 gives 1720.
			int max = _zone.Width - _menuItemGraphics.Width;
			validationRule.Max = max;
			return validationRule.Validate(txtBoxMenuItemXStart.Text, null);
		}

		/// <summary>
		/// An invalid value shows the rule's message, restores the text to the graphics' current X
		/// and keeps focus in the box. A valid value moves and repaints the item only if it
		/// changed.
		/// </summary>
		private void UpdateMenuItemX()
		{
			if (!_menuItemSelected)
				return;

			System.Windows.Controls.ValidationResult result = ValidateMenuItemX();
			if (result.ErrorContent != null)
            {
				MessageBox.Show(result.ErrorContent.ToString(), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
				txtBoxMenuItemXStart.Text = _menuItemGraphics.X.ToString();
				txtBoxMenuItemXStart.Focus();
				return;
			}

			int x = Convert.ToInt32( txtBoxMenuItemXStart.Text );
			if ( _menuItemGraphics.X != x )
            {
				_menuItemGraphics.X = x;
				menuItemGraphics_Paint();
				UpdateMenuItemDimensions();
			}
		}

		private void txtBoxMenuItemYStart_PreviewKeyUp(object sender, KeyEventArgs e)
		{
			if ((_menuItemSelected) && (e.Key == Key.Return))
				UpdateMenuItemY();
		}

		private void txtBoxMenuItemYStart_LostKeyboardFocus(object sender, System.Windows.Input.KeyboardFocusChangedEventArgs e)
		{
			UpdateMenuItemY();
		}

		private System.Windows.Controls.ValidationResult ValidateMenuItemY()
		{
			NonNegativeIntegerRule validationRule = new NonNegativeIntegerRule();
			// The largest legal Y keeps the item's bottom edge inside the zone.
			int max = _zone.Height - _menuItemGraphics.Height;
			validationRule.Max = max;
			return validationRule.Validate(txtBoxMenuItemYStart.Text, null);
		}

		/// <summary>
		/// Applies a typed Y the same way, bounded by the zone height minus the item height.
		/// </summary>
		private void UpdateMenuItemY()
		{
			if (!_menuItemSelected)
				return;

			System.Windows.Controls.ValidationResult result = ValidateMenuItemY();
			if (result.ErrorContent != null)
            {
				MessageBox.Show(result.ErrorContent.ToString(), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
				txtBoxMenuItemYStart.Text = _menuItemGraphics.Y.ToString();
				txtBoxMenuItemYStart.Focus();
				return;
			}

			int y = Convert.ToInt32( txtBoxMenuItemYStart.Text );
			if ( _menuItemGraphics.Y != y )
            {
				_menuItemGraphics.Y = y;
				menuItemGraphics_Paint();
				UpdateMenuItemDimensions();
			}
		}

		/// <summary>
		/// Handles a press on the menu item canvas. A press inside the selected item keeps it.
		/// Otherwise the current item is saved and the item under the pointer, if any, becomes
		/// active. A drag then starts when the pointer is over the selected item.
		/// </summary>
		private void canvasMenuItems_MouseDown(object sender, MouseButtonEventArgs e)
		{
            // The canvas must be focusable and hold focus for canvasMenuItems_KeyDown to receive
            // the delete key.
            canvasMenuItems.Focusable = true;
            canvasMenuItems.Focus();

		    // Capturing the mouse makes MouseUp arrive even when the button is released outside
		    // the canvas, so the drag always ends.
		    Mouse.Capture(canvasMenuItems);

			double mouseX = e.GetPosition(canvasMenuItems).X;
			double mouseY = e.GetPosition(canvasMenuItems).Y;
			// Mouse positions are converted to zone coordinates, in which items are stored. With a
			// factor of 2.8, a click at canvas x=100 is zone x=280.
			double scaledX = mouseX * _scaleFactor;
			double scaledY = mouseY * _scaleFactor;
			Point scaledMousePt = new Point(scaledX, scaledY);

            // If currently selected menu item contains the mouse click, keep it selected.
            if (_menuItemSelected)
            {
				// Hit testing is done in zone coordinates, the same space as X, Y, Width and
				// Height.
				Rect scaledRect = new Rect(_menuItemGraphics.X, _menuItemGraphics.Y, _menuItemGraphics.Width, _menuItemGraphics.Height);
                // Keeping the selection on a press inside the active item lets a drag start
                // without the item being saved and redrawn.
                if (scaledRect.Contains(scaledMousePt))
                {
                    _menuItemSelected = true;
                }
                else
                    _menuItemSelected = false;
            }

            // Otherwise, see if the mouse click corresponds to a different menu item
            if (!_menuItemSelected)
            {
                bool foundIt = false;

				SaveCurrentMenuItem();
                int i = 0;
                // Resetting to -1 means a click on empty canvas leaves no item active.
                _activeMenuItemIndex = -1;
                // Items are tested in list order and the first hit wins, so where items overlap,
                // the one earlier in the list is picked.
                foreach (InteractiveMenuItem menuItem in _menuItems)
                {
					Rect scaledRect = new Rect(menuItem.X, menuItem.Y, menuItem.Width, menuItem.Height);
					if (scaledRect.Contains(scaledMousePt))
                    {
						_activeMenuItemIndex = i;
                        foundIt = true;
                        break;
                    }
                    i++;
                }

				// Redraws every item for the new active index. With no hit, the index is -1 and
				// only unselected graphics are drawn.
				UpdateMenuItemGraphics();
				UpdateMenuItemUIElements();
                _menuItemSelected = foundIt;
                menuItemGraphics_Paint();
            }

			// UpdateMouseUse sets the SizeAll cursor when the pointer is over the selected item,
			// and that cursor is the signal that a drag begins.
			UpdateMouseUse(scaledX, scaledY, mouseX, mouseY);
			if (canvasMenuItems.Cursor != Cursors.Arrow)
            {
				bUsingMouse = true;
				ptLast.X = e.GetPosition(canvasMenuItems).X;
				ptLast.Y = e.GetPosition(canvasMenuItems).Y;
				anchorPt.X = e.GetPosition(canvasMenuItems).X;
				anchorPt.Y = e.GetPosition(canvasMenuItems).Y;
				// These anchor values are the item's position at press time. MouseMove offsets
				// from them rather than adding per-move deltas, so truncation to int does not
				// accumulate.
				anchorX = _menuItemGraphics.X;
				anchorY = _menuItemGraphics.Y;
				anchorWidth = _menuItemGraphics.Width;
				anchorHeight = _menuItemGraphics.Height;
			}

			UpdateMenuItemNavigationUI();
		}

		/// <summary>
		/// Redraws the whole canvas: every item except the active one unselected, then the active
		/// one selected. When no item is active, only the unselected items are drawn.
		/// </summary>
		private void UpdateMenuItemGraphics()
        {
			DrawUnselectedMenuItems();
			if (_activeMenuItemIndex >= 0)
                RebuildMenuItemGraphics(_activeMenuItemIndex);
		}

		/// <summary>
		/// Creates fresh graphics for the item at index from its stored zone rectangle and selected
		/// image, marks it selected and paints it. An item with no selected image path is drawn
		/// without an image set.
		/// </summary>
		private void RebuildMenuItemGraphics(int index)
        {
			InteractiveMenuItem menuItem = _menuItems[index];
			_menuItemGraphics = new MenuItemGraphics(canvasMenuItems, index);

			_menuItemGraphics.X = menuItem.X;
			_menuItemGraphics.Y = menuItem.Y;
			_menuItemGraphics.Width = menuItem.Width;
			_menuItemGraphics.Height = menuItem.Height;

			if (!string.IsNullOrEmpty(menuItem.SelectedImageFilePath))
				_menuItemGraphics.SetImage(menuItem.SelectedImageFilePath);

			_menuItemSelected = true;
			menuItemGraphics_Paint();
		}

        /// <summary>
        /// Clears the canvas down to its background and draws each item except the active one with
        /// its unselected image, at its zone position divided by the scale factor.
        /// </summary>
        private void DrawUnselectedMenuItems()
        {
            // Child 0 of the canvas is the background Image declared in XAML. Removing from index
            // 1 keeps it and drops every menu-item visual.
            canvasMenuItems.Children.RemoveRange(1, canvasMenuItems.Children.Count - 1);

            int i = 0;
			foreach (InteractiveMenuItem menuItem in _menuItems)
            {
				if (_activeMenuItemIndex != i)
                {
					_menuItemGraphics = new MenuItemGraphics(canvasMenuItems, i);
					_menuItemGraphics.X = menuItem.X;
					_menuItemGraphics.Y = menuItem.Y;
					_menuItemGraphics.Width = menuItem.Width;
					_menuItemGraphics.Height = menuItem.Height;
                    _menuItemGraphics.SetImage(menuItem.UnselectedImageFilePath);

                    _menuItemGraphics.UpdateDisplay((int)(_menuItemGraphics.X / _scaleFactor), (int)(_menuItemGraphics.Y / _scaleFactor), (int)(_menuItemGraphics.Width / _scaleFactor), (int)(_menuItemGraphics.Height / _scaleFactor), false);
				}
				i++;
			}
        }

		/// <summary>
		/// Releasing capture and ending the drag here pairs with the capture taken in MouseDown.
		/// </summary>
		private void canvasMenuItems_MouseUp(object sender, MouseButtonEventArgs e)
		{
			Mouse.Capture(null);
			bUsingMouse = false;
		}

		/// <summary>
		/// Moves the selected item while dragging, or otherwise updates the cursor. A move of 50
		/// canvas pixels with a factor of 2 from an anchor X of 400 gives an X of 500. In a
		/// 1920-wide zone, a 200-wide item is stopped at 1720.
		/// </summary>
		private void canvasMenuItems_MouseMove(object sender, MouseEventArgs e)
		{
			if (!_menuItemSelected)
            {
				canvasMenuItems.Cursor = Cursors.Arrow;
				return;
            }

			double mouseX = e.GetPosition(canvasMenuItems).X;
			double mouseY = e.GetPosition(canvasMenuItems).Y;
			double scaledX = mouseX * _scaleFactor;
			double scaledY = mouseY * _scaleFactor;

			if (bUsingMouse)
            {
				double dx = mouseX - anchorPt.X;
                double dy = mouseY - anchorPt.Y;
				double scaled_dx = dx * _scaleFactor;
                double scaled_dy = dy * _scaleFactor;

				double x = _menuItemGraphics.X;
				double y = _menuItemGraphics.Y;

                if (mouseUse == MoveAll)
                {
					// The drag is clamped so the item stays within the zone on both axes. Any move
					// past the right or bottom edge puts the item flush against that edge.
					x = anchorX + scaled_dx;
					if (x < 0)
						x = 0;
					else if (x + _menuItemGraphics.Width >= _zone.Width)
						x = _zone.Width - _menuItemGraphics.Width;

					y = anchorY + scaled_dy;
					if (y < 0)
						y = 0;
					else if (y + _menuItemGraphics.Height >= _zone.Height)
						y = _zone.Height - _menuItemGraphics.Height;
				}
	
                // The position is truncated to whole zone pixels. Since each move is computed from
                // the anchor, the truncation does not build up over a long drag.
                _menuItemGraphics.X = (int)x;
                _menuItemGraphics.Y = (int)y;
                menuItemGraphics_Paint();
				// Writing the position into the X and Y boxes is what lets SaveCurrentMenuItem
				// store the dragged position in the item later.
				UpdateMenuItemDimensions();
				return;
			}

			UpdateMouseUse(scaledX, scaledY, mouseX, mouseY);
		}

		/// <summary>
		/// Sets mouseUse and the cursor from whether the pointer lies inside the selected item's
		/// zone rectangle. The pointer position is converted to zone units for the test.
		/// </summary>
		private void UpdateMouseUse(double scaledX, double scaledY, double mouseX, double mouseY)
		{
			if (!_menuItemSelected)
            {
				canvasMenuItems.Cursor = Cursors.Arrow;
				return;
			}

			mouseUse = MouseInactive;

			// The hot zone is converted into zone units. Only MoveAll is currently derived from
			// the hit test.
			scaledHotZoneSize = hotZoneSize * _scaleFactor;
			Rect scaledRect = new Rect(_menuItemGraphics.X, _menuItemGraphics.Y, _menuItemGraphics.Width, _menuItemGraphics.Height);

			if (scaledRect.Contains(new Point(scaledX, scaledY)))
				mouseUse = MoveAll;

			Point mousePt = new Point(mouseX, mouseY);

			switch (mouseUse)
			{
				case MouseInactive:
					canvasMenuItems.Cursor = Cursors.Arrow;
					break;
				case MoveAll:
					canvasMenuItems.Cursor = Cursors.SizeAll;
					break;
			}
		}

		/// <summary>
		/// Sets the Previous and Next buttons and the 1-based item label. With three items and
		/// index 2 active, Previous is on, Next is off and the label reads 3.
		/// </summary>
		private void UpdateMenuItemNavigationUI()
		{
			// Previous is disabled on the first item and when none is active (-1).
			if (_activeMenuItemIndex <= 0)
            {
				btnPreviousMenuItem.IsEnabled = false;
			}
			else
            {
				btnPreviousMenuItem.IsEnabled = true;
			}

			if ((_menuItems.Count == 0) || (_activeMenuItemIndex >= _menuItems.Count - 1))
            {
				btnNextMenuItem.IsEnabled = false;
			}
			else
            {
				btnNextMenuItem.IsEnabled = true;
			}

			if (_activeMenuItemIndex < 0)
				tbMenuItemNumber.Text = "-";
			else
				tbMenuItemNumber.Text = (_activeMenuItemIndex + 1).ToString();
		}

		/// <summary>
		/// GotFocus is a bubbling routed event, so this also runs when focus moves between controls
		/// inside the General tab. Each run saves the item and rebuilds the preview again.
		/// </summary>
		private void tiGeneral_GotFocus(object sender, RoutedEventArgs e)
		{
			SaveCurrentMenuItem();
			DisplayNoninteractiveMenuItems();
			// Going back to General saves the active item first, so the preview includes the
			// latest edits.
			UpdateImageCacheUI( cbUseImageBuffer, _backgroundImageFilePath );
		}

		/// <summary>
		/// Rebuilds the General preview from _menuItems. Each image is sized from its own pixel
		/// size, not from the item's stored Width and Height, and placed at the item's zone
		/// position divided by the scale factor. Every item needs absolute selected and unselected
		/// image paths, or the Uri constructor throws.
		/// </summary>
		private void DisplayNoninteractiveMenuItems()
        {
			BitmapImage bitmapImage = null;
			// Child 0 is imgMedia, the background image, so it is kept. Every other child is
			// rebuilt from _menuItems.
			canvasInteractiveMenu.Children.RemoveRange(1, canvasInteractiveMenu.Children.Count - 1);

			int i = 0;
			foreach (InteractiveMenuItem menuItem in _menuItems)
            {
				// On the General preview the first item is drawn with its selected image and all
				// the others with their unselected images.
				if (i == 0)
					bitmapImage = new BitmapImage(new Uri(menuItem.SelectedImageFilePath, UriKind.Absolute));
				else
					bitmapImage = new BitmapImage(new Uri(menuItem.UnselectedImageFilePath, UriKind.Absolute));

				System.Windows.Controls.Image image = new System.Windows.Controls.Image();
				image.Source = bitmapImage;
				image.Width = bitmapImage.PixelWidth / _scaleFactor;
				image.Height = bitmapImage.PixelHeight / _scaleFactor;

				image.SetValue(Canvas.LeftProperty, (double)(menuItem.X / _scaleFactor));
				image.SetValue(Canvas.TopProperty, (double)(menuItem.Y / _scaleFactor));

				canvasInteractiveMenu.Children.Add(image);
				i++;
			}
		}

		/// <summary>
		/// Deletes the active item on the delete key, but only while the second tab is selected and
		/// an item is active.
		/// </summary>
		private void canvasMenuItems_KeyDown(object sender, KeyEventArgs e)
		{
			// delete event handling
			//
			if (tcInteractiveMenu.SelectedIndex != 1)
				return;

			if (BrightAuthorUtils.IsDeleteKey(e.Key) && _activeMenuItemIndex >= 0)
			{
				// Only Yes deletes. No and Cancel both leave the items unchanged.
				MessageBoxResult result = MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ConfirmDeleteMenuItem"), BrightAuthorUtils.GetLocalizedString("Delete"), MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
				if (result == MessageBoxResult.Yes)
                {
					// The references are fixed first, while the deleted item's old index is still
					// known. The item is then removed, and the indices are renumbered to close the
					// gap. Doing this in another order would leave navigation pointing at the
					// wrong items.
					InteractiveMenuItem menuItem = _menuItems[_activeMenuItemIndex];

					// need to update navigation references for menu items that transition to menu item being deleted or items that had references above the referenced item
					InteractiveMenuPlaylistItem.UpdateNavigationReferencesAfterDelete( _menuItems, menuItem.Index );
					_menuItems.RemoveAt(_activeMenuItemIndex);

					// then we need to re-baseline the indices now that some items have been removed
					InteractiveMenuPlaylistItem.UpdateMenuItemIndices( _menuItems );

					// After a delete, no item is active until the user clicks or steps to one.
					_activeMenuItemIndex = -1;
					_menuItemSelected = false;
					UpdateMenuItemGraphics();
					UpdateMenuItemUIElements();
					UpdateMenuItemNavigationUI();
				}
			}
		}

		/// <summary>
		/// Reads and writes the initial-state checkbox directly, so the value is whatever the box
		/// shows when read.
		/// </summary>
		public bool InitialState
		{
			get { return cbInitialState.IsChecked.Value; }
			set { cbInitialState.IsChecked = value; }
		}

        /// <summary>
        /// Each handler passes its own direction's controls and its own validation field by ref, so
        /// NavigationEventChanged can record the rules for that direction.
        /// </summary>
        private void cbUpNavigationUserEvent_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NavigationEventChanged(cbUpNavigationUserEvent, tbUpNavigationParameter, txtBoxUpNavigationParameter, tbUpSerialLabel, txtBoxUpSerialParameter, 
                                   cbUpNavigationBPButtonNumber, cbUpNavigationGPIOButtonNumber, 
                                   btnUpNavigationBtn4, btnUpNavigationBtn5, btnUpNavigationBtn6, btnUpNavigationBtn7, btnUpNavigationBtn8, btnUpNavigationBtn9, btnUpNavigationBtn10,
                                   ref _upNavigationValidationRules);
        }

        private void cbDownNavigationUserEvent_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NavigationEventChanged(cbDownNavigationUserEvent, tbDownNavigationParameter, txtBoxDownNavigationParameter, tbDownSerialLabel, txtBoxDownSerialParameter,
                                   cbDownNavigationBPButtonNumber, cbDownNavigationGPIOButtonNumber, 
                                   btnDownNavigationBtn4, btnDownNavigationBtn5, btnDownNavigationBtn6, btnDownNavigationBtn7, btnDownNavigationBtn8, btnDownNavigationBtn9, btnDownNavigationBtn10,
                                   ref _downNavigationValidationRules);
        }

        private void cbLeftNavigationUserEvent_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NavigationEventChanged(cbLeftNavigationUserEvent, tbLeftNavigationParameter, txtBoxLeftNavigationParameter, tbLeftSerialLabel, txtBoxLeftSerialParameter,
                                   cbLeftNavigationBPButtonNumber, cbLeftNavigationGPIOButtonNumber,
                                   btnLeftNavigationBtn4, btnLeftNavigationBtn5, btnLeftNavigationBtn6, btnLeftNavigationBtn7, btnLeftNavigationBtn8, btnLeftNavigationBtn9, btnLeftNavigationBtn10,
                                   ref _leftNavigationValidationRules);
        }

        private void cbRightNavigationUserEvent_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NavigationEventChanged(cbRightNavigationUserEvent, tbRightNavigationParameter, txtBoxRightNavigationParameter, tbRightSerialLabel, txtBoxRightSerialParameter,
                                   cbRightNavigationBPButtonNumber, cbRightNavigationGPIOButtonNumber,
                                   btnRightNavigationBtn4, btnRightNavigationBtn5, btnRightNavigationBtn6, btnRightNavigationBtn7, btnRightNavigationBtn8, btnRightNavigationBtn9, btnRightNavigationBtn10,
                                   ref _rightNavigationValidationRules);
        }

        private void cbEnterNavigationUserEvent_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NavigationEventChanged(cbEnterNavigationUserEvent, tbEnterNavigationParameter, txtBoxEnterNavigationParameter, tbEnterSerialLabel, txtBoxEnterSerialParameter,
                                   cbEnterNavigationBPButtonNumber, cbEnterNavigationGPIOButtonNumber, 
                                   btnEnterNavigationBtn4, btnEnterNavigationBtn5, btnEnterNavigationBtn6, btnEnterNavigationBtn7, btnEnterNavigationBtn8, btnEnterNavigationBtn9, btnEnterNavigationBtn10,
                                   ref _enterNavigationValidationRules);
        }

        private void cbBackNavigationUserEvent_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NavigationEventChanged(cbBackNavigationUserEvent, tbBackNavigationParameter, txtBoxBackNavigationParameter, tbBackSerialLabel, txtBoxBackSerialParameter,
                                   cbBackNavigationBPButtonNumber, cbBackNavigationGPIOButtonNumber, 
                                   btnBackNavigationBtn4, btnBackNavigationBtn5, btnBackNavigationBtn6, btnBackNavigationBtn7, btnBackNavigationBtn8, btnBackNavigationBtn9, btnBackNavigationBtn10,
                                   ref _backNavigationValidationRules);
        }

        private void cbNextClipNavigationUserEvent_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NavigationEventChanged(cbNextClipNavigationUserEvent, tbNextClipNavigationParameter, txtBoxNextClipNavigationParameter, tbNextClipSerialLabel, txtBoxNextClipSerialParameter,
                                   cbNextClipNavigationBPButtonNumber, cbNextClipNavigationGPIOButtonNumber, 
                                   btnNextClipNavigationBtn4, btnNextClipNavigationBtn5, btnNextClipNavigationBtn6, btnNextClipNavigationBtn7, btnNextClipNavigationBtn8, btnNextClipNavigationBtn9, btnNextClipNavigationBtn10,
                                   ref _nextClipNavigationValidationRules);
        }

        private void cbPreviousClipNavigationUserEvent_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            NavigationEventChanged(cbPreviousClipNavigationUserEvent, tbPreviousClipNavigationParameter, txtBoxPreviousClipNavigationParameter, tbPreviousClipSerialLabel, txtBoxPreviousClipSerialParameter,
                                   cbPreviousClipNavigationBPButtonNumber, cbPreviousClipNavigationGPIOButtonNumber, 
                                   btnPreviousClipNavigationBtn4, btnPreviousClipNavigationBtn5, btnPreviousClipNavigationBtn6, btnPreviousClipNavigationBtn7, btnPreviousClipNavigationBtn8, btnPreviousClipNavigationBtn9, btnPreviousClipNavigationBtn10,
                                   ref _previousClipNavigationValidationRules);
        }

        /// <summary>
        /// Turns a combo selection into a new event instance. Simple events take the parameter
        /// text, two-parameter events also take the second box, and button events take the button
        /// number from the selected button entry's string Tag with a new press configuration.
        /// User-defined events are cloned. Position 0 or no selection returns null.
        /// </summary>
        private BSEvent GetNavigationEvent(ComboBox cbEvent, TextBox txtBoxParameter, TextBox txtBoxParameter2, ComboBox cbBPButtonNumber, ComboBox cbGPIOButtonNumber)
        {
            int selectedIndex = cbEvent.SelectedIndex;
            // Position 0 is "None", so no event is returned.
            if (selectedIndex <= 0)
                return null;

            ComboBoxItem cbi;
            BSEvent bsEvent = ((ComboBoxItem)cbEvent.Items[selectedIndex]).Tag as BSEvent;
            if (bsEvent is SimpleUserEvent)
            {
                // The combo holds shared template events. Cloning keeps the parameters typed here
                // off those templates.
                SimpleUserEvent ue = (SimpleUserEvent)(bsEvent as SimpleUserEvent).Clone();
                ue.Parameter = txtBoxParameter.Text;
                // This check sits inside the SimpleUserEvent branch, so a two-parameter event is
                // handled here as a kind of simple event that also carries Parameter2.
                if (bsEvent is TwoParameterUserEvent)
                {
                    (ue as TwoParameterUserEvent).Parameter2 = txtBoxParameter2.Text;
                    return ue as TwoParameterUserEvent;
                }
                else
                {
                    return ue;
                }
            }
            else if (bsEvent is BPUserEvent)
            {
                BPUserEvent ue = (BPUserEvent)(bsEvent as BPUserEvent).Clone();
                // The button number is the string Tag of the selected button entry, not its
                // displayed text or its position.
                cbi = (ComboBoxItem)cbBPButtonNumber.Items[cbBPButtonNumber.SelectedIndex];
                ue.ButtonNumber = (string)(cbBPButtonNumber.Items[cbBPButtonNumber.SelectedIndex] as ComboBoxItem).Tag;
                InputControlConfiguration ic = new InputControlPressConfiguration();
                ue.BPConfiguration = ic;
                return ue;
            }
            else if (bsEvent is GPIOUserEvent)
            {
                GPIOUserEvent ue = (GPIOUserEvent)(bsEvent as GPIOUserEvent).Clone();
                cbi = (ComboBoxItem)cbGPIOButtonNumber.Items[cbGPIOButtonNumber.SelectedIndex];
                ue.ButtonNumber = (string)(cbGPIOButtonNumber.Items[cbGPIOButtonNumber.SelectedIndex] as ComboBoxItem).Tag;
                InputControlConfiguration ic = new InputControlPressConfiguration();
                ue.InputConfiguration = ic;
                return ue;
            }
            else if (bsEvent is UserDefinedEvent)
            {
                return (UserDefinedEvent)(bsEvent as UserDefinedEvent).Clone();
            }
            return null;
        }

        /// <summary>
        /// Selects the combo entry whose event Value matches, then fills the parameter controls.
        /// Selecting first matters because the SelectionChanged handler clears the parameter boxes.
        /// Filling them afterwards keeps the saved values.
        /// </summary>
        private void SetNavigationEvent(BSEvent bsEvent, ComboBox cbEvent, TextBlock tbParameter, TextBox txtBoxParameter, TextBox txtBoxParameter2, ComboBox cbBPButtonNumber, ComboBox cbGPIOButtonNumber)
        {
            // For a null event, None is selected. The handler that fires hides the remaining
            // parameter controls and zeroes the rules.
            if (bsEvent == null)
            {
                cbEvent.SelectedIndex = 0;
                tbParameter.Visibility = Visibility.Collapsed;
                txtBoxParameter.Visibility = Visibility.Collapsed;
                return;
            }

            int i = 0;
            // Items are matched by Value, because the incoming event is a different instance from
            // the template stored in the combo.
            foreach (ComboBoxItem cbi in cbEvent.Items)
            {
                if (cbi.Tag != null)
                {
                    object evt = cbi.Tag;
                    if ((evt is BSEvent) && (bsEvent.Value == (evt as BSEvent).Value))
                        break;
                }
                i++;
            }

            cbEvent.SelectedIndex = i;
            if (bsEvent is SimpleUserEvent)
            {
                SimpleUserEvent se = bsEvent as SimpleUserEvent;
                tbParameter.Text = BrightAuthorUtils.GetLocalizedString(se.PromptI18NResource);
                txtBoxParameter.Text = se.Parameter;
                if (bsEvent is TwoParameterUserEvent)
                {
                    TwoParameterUserEvent tpue = se as TwoParameterUserEvent;
                    txtBoxParameter2.Text = (bsEvent as TwoParameterUserEvent).Parameter2;
                }
            }
            else if (bsEvent is BPUserEvent)
            {
                BPUserEvent bpEvent = bsEvent as BPUserEvent;
                tbParameter.Text = BrightAuthorUtils.GetLocalizedString("SpecifyButtonNumber");
                i = 0;
                // The button combo is searched for the entry whose string Tag equals the saved
                // button number, and that entry is selected.
                foreach (ComboBoxItem cbi in cbBPButtonNumber.Items)
                {
                    if ((string)cbi.Tag == bpEvent.ButtonNumber)
                        break;
                    i++;
                }
                cbBPButtonNumber.SelectedIndex = i;
            }
            else if (bsEvent is GPIOUserEvent)
            {
                GPIOUserEvent gpioEvent = bsEvent as GPIOUserEvent;
                tbParameter.Text = BrightAuthorUtils.GetLocalizedString("SpecifyButtonNumber");
                i = 0;
                foreach (ComboBoxItem cbi in cbGPIOButtonNumber.Items)
                {
                    if ((string)cbi.Tag == gpioEvent.ButtonNumber)
                        break;
                    i++;
                }
                cbGPIOButtonNumber.SelectedIndex = i;
            }
        }

        /// <summary>
        /// Shows the parameter controls that suit the chosen event and records its validation
        /// rules. None and user-defined events show nothing and set rules to 0. Button events show
        /// a button combo, while simple and two-parameter events show one or two text boxes with
        /// cleared text.
        /// </summary>
        private void NavigationEventChanged(ComboBox cb, TextBlock tbParameter, TextBox txtBoxParameter, TextBlock tbParameter2, TextBox txtBoxParameter2, ComboBox cbBPButtonNumber, ComboBox cbGPIOButtonNumber,
                                            ComboBoxItem btn4, ComboBoxItem btn5, ComboBoxItem btn6, ComboBoxItem btn7, ComboBoxItem btn8, ComboBoxItem btn9, ComboBoxItem btn10, ref int validationRules)
        {
            int index = cb.SelectedIndex;
            // A negative index occurs when the combo has no selection, and the controls are then
            // left as they are.
            if (index < 0)
                return;
            object evt = ((ComboBoxItem)cb.Items[index]).Tag;
            if (evt == null)
            {
                tbParameter.Visibility = Visibility.Collapsed;
                txtBoxParameter.Visibility = Visibility.Collapsed;
                tbParameter2.Visibility = Visibility.Collapsed;
                txtBoxParameter2.Visibility = Visibility.Collapsed;
                cbBPButtonNumber.Visibility = Visibility.Collapsed;
                cbGPIOButtonNumber.Visibility = Visibility.Collapsed;
                validationRules = 0;
            }
            else if (evt is BPUserEvent)
            {
                tbParameter.Visibility = Visibility.Visible;
                tbParameter.Text = BrightAuthorUtils.GetLocalizedString("SpecifyButtonNumber");
                validationRules = 0; // no edit box for BP button number selection
                cbBPButtonNumber.Visibility = Visibility.Visible;
                cbGPIOButtonNumber.Visibility = Visibility.Collapsed;
                txtBoxParameter.Visibility = Visibility.Collapsed;
                txtBoxParameter.Text = string.Empty;
                tbParameter2.Visibility = Visibility.Collapsed;
                txtBoxParameter2.Visibility = Visibility.Collapsed;

                // BP200 offers only buttons 0 to 3. Other types also get buttons 4 to 10.
                if ((evt as BPUserEvent).BPType == BPType.BP200)
                {
                    btn4.Visibility = Visibility.Collapsed;
                    btn5.Visibility = Visibility.Collapsed;
                    btn6.Visibility = Visibility.Collapsed;
                    btn7.Visibility = Visibility.Collapsed;
                    btn8.Visibility = Visibility.Collapsed;
                    btn9.Visibility = Visibility.Collapsed;
                    btn10.Visibility = Visibility.Collapsed;
                }
                else
                {
                    btn4.Visibility = Visibility.Visible;
                    btn5.Visibility = Visibility.Visible;
                    btn6.Visibility = Visibility.Visible;
                    btn7.Visibility = Visibility.Visible;
                    btn8.Visibility = Visibility.Visible;
                    btn9.Visibility = Visibility.Visible;
                    btn10.Visibility = Visibility.Visible;
                }
            }
            else if (evt is GPIOUserEvent)
            {
                tbParameter.Visibility = Visibility.Visible;
                tbParameter.Text = BrightAuthorUtils.GetLocalizedString("SpecifyButtonNumber");
                validationRules = 0; // no edit box for GPIO button number selection
                cbBPButtonNumber.Visibility = Visibility.Collapsed;
                cbGPIOButtonNumber.Visibility = Visibility.Visible;
                txtBoxParameter.Visibility = Visibility.Collapsed;
                txtBoxParameter.Text = string.Empty;
                tbParameter2.Visibility = Visibility.Collapsed;
                txtBoxParameter2.Visibility = Visibility.Collapsed;
            }
            else if (evt is TwoParameterUserEvent)
            {
                TwoParameterUserEvent ue = evt as TwoParameterUserEvent;
                tbParameter.Visibility = Visibility.Visible;
                tbParameter.Text = BrightAuthorUtils.GetLocalizedString(ue.PromptI18NResource);
                validationRules = ue.ValidationRules;
                cbBPButtonNumber.Visibility = Visibility.Collapsed;
                cbGPIOButtonNumber.Visibility = Visibility.Collapsed;
                txtBoxParameter.Visibility = Visibility.Visible;
                txtBoxParameter.Text = string.Empty;
                tbParameter2.Visibility = Visibility.Visible;
                txtBoxParameter2.Visibility = Visibility.Visible;
                txtBoxParameter2.Text = string.Empty;
            }
            else if (evt is SimpleUserEvent)
            {
                SimpleUserEvent ue = evt as SimpleUserEvent;
                tbParameter.Visibility = Visibility.Visible;
                tbParameter.Text = BrightAuthorUtils.GetLocalizedString(ue.PromptI18NResource);
                validationRules = ue.ValidationRules;
                cbBPButtonNumber.Visibility = Visibility.Collapsed;
                cbGPIOButtonNumber.Visibility = Visibility.Collapsed;
                txtBoxParameter.Visibility = Visibility.Visible;
                txtBoxParameter.Text = string.Empty;
                tbParameter2.Visibility = Visibility.Collapsed;
                txtBoxParameter2.Visibility = Visibility.Collapsed;
            }
            else if (evt is UserDefinedEvent)
            {
                tbParameter.Visibility = Visibility.Collapsed;
                txtBoxParameter.Visibility = Visibility.Collapsed;
                tbParameter2.Visibility = Visibility.Collapsed;
                txtBoxParameter2.Visibility = Visibility.Collapsed;
                cbBPButtonNumber.Visibility = Visibility.Collapsed;
                cbGPIOButtonNumber.Visibility = Visibility.Collapsed;
                validationRules = 0;
            }
        }

		/// <summary>
		/// Shows or hides the timeout label, box and cache checkbox together. When shown, an empty
		/// timeout becomes 30 and the cache checkbox is refreshed for the current target path.
		/// </summary>
		private void SetImageClipTimeoutVisibility( bool visible )
        {
			Visibility visibility = ( visible ) ? Visibility.Visible : Visibility.Collapsed;
			tbImageClipTimeout.Visibility = visibility;
			txtBoxImageClipTimeout.Visibility = visibility;
			cbStoreImageInCache.Visibility = visibility;

			if ( visible )
            {
				if ( txtBoxImageClipTimeout.Text == string.Empty )
                    txtBoxImageClipTimeout.Text = "30";

				UpdateImageCacheUI( cbStoreImageInCache, _menuItemTargetMediaFilePath );				
            }
		}

		private void cbUseImageBuffer_Checked(object sender, RoutedEventArgs e)
        {
			ToggleImageCacheCB( true, txtBoxImageFile.Text, _backgroundImageFilePath );
			// _scaleFactor is 0 until Initialize() has run. Redrawing before then would divide by
			// zero when sizing the image.
			if ( _scaleFactor == 0 )
				return;

			UpdateBackgroundImage();
		}

		private void cbUseImageBuffer_Unchecked(object sender, RoutedEventArgs e)
        {
			ToggleImageCacheCB( false, txtBoxImageFile.Text, _backgroundImageFilePath );
			if ( _scaleFactor == 0 )
				return;

			UpdateBackgroundImage();
		}

		/// <summary>
		/// Each cache checkbox adds or removes its own file in the dialog's pool, using the name
		/// shown in its text box and the matching working path as the key.
		/// </summary>
		private void cbStoreSelectedImageInCache_Checked(object sender, RoutedEventArgs e)
        {
			ToggleImageCacheCB( true, txtBoxSelectedImageFile.Text, _menuItemForegroundImageFilePath );
		}

		private void cbStoreSelectedImageInCache_Unchecked(object sender, RoutedEventArgs e)
        {
			ToggleImageCacheCB( false, txtBoxSelectedImageFile.Text, _menuItemForegroundImageFilePath );
		}

		private void cbStoreUnselectedImageInCache_Checked(object sender, RoutedEventArgs e)
        {
			ToggleImageCacheCB( true, txtBoxUnselectedImageFile.Text, _menuItemBackgroundImageFilePath );
		}

		private void cbStoreUnselectedImageInCache_Unchecked(object sender, RoutedEventArgs e)
        {
			ToggleImageCacheCB( false, txtBoxUnselectedImageFile.Text, _menuItemBackgroundImageFilePath );
		}

		private void cbStoreImageInCache_Checked(object sender, RoutedEventArgs e)
        {
			ToggleImageCacheCB( true, txtBoxTargetMediaFile.Text, _menuItemTargetMediaFilePath );
		}

		private void cbStoreImageInCache_Unchecked(object sender, RoutedEventArgs e)
        {
			ToggleImageCacheCB( false, txtBoxTargetMediaFile.Text, _menuItemTargetMediaFilePath );
		}

        /// <summary>
        /// Sets a cache checkbox from the pool and the free space. An empty path disables it
        /// without changing IsChecked and shows a size of 0. Otherwise the box is checked when the
        /// path is pooled and enabled unless the file is new and too big. The totals display is
        /// then refreshed.
        /// </summary>
        private void UpdateImageCacheUI(CheckBox cb, string filePath)
        {
			int imageFileSize = 0;
			if (filePath == null || filePath == string.Empty)
				cb.IsEnabled = false;
			else
			{
				int fileSize = BrightAuthorUtils.GetImageFileSize(filePath);
				bool inImageBufferPool = IsInImageBufferPool(filePath);
				cb.IsChecked = inImageBufferPool;
				// The box is disabled only when the file is not pooled and does not fit in the
				// free space. A file already pooled stays enabled so it can be removed.
				if ( (!inImageBufferPool) && (fileSize > GetImageBufferSpaceFree()) )
					cb.IsEnabled = false;
				else
					cb.IsEnabled = true;

				// The size shown is always the background image's, whichever checkbox is being
				// refreshed.
				imageFileSize = BrightAuthorUtils.GetImageFileSize( _backgroundImageFilePath );
			}

			DisplayImageBufferInfo( imageFileSize, GetImageBufferSpaceUsed(), GetImageBufferSpaceFree() );
		}

        /// <summary>
        /// The text box name becomes the stored FileName and the path is the pool key. The size is
        /// read from disk at the moment of adding.
        /// </summary>
        private void ToggleImageCacheCB(bool isChecked, string fileName, string filePath)
        {
            if (isChecked)
                AddImageBufferPoolItem(filePath, fileName, BrightAuthorUtils.GetImageFileSize(filePath));
            else
                RemoveImageBufferPoolItem(filePath);

			DisplayImageBufferInfo( BrightAuthorUtils.GetImageFileSize( _backgroundImageFilePath ), GetImageBufferSpaceUsed(), GetImageBufferSpaceFree() );
        }

        /// <summary>
        /// Formats the three byte counts as whole kilobytes in their text blocks.
        /// </summary>
        private void DisplayImageBufferInfo(int imageFileSize, int cacheSpaceUsed, int cacheSpaceFree)
        {
			// Sizes are shown in whole KB, truncated. For example, 1536 bytes shows as "1 KB".
			int fileSizeKB = imageFileSize / 1024;
			int cachedUsedKB = cacheSpaceUsed / 1024;
			int cachedFreeKB = cacheSpaceFree / 1024;
			tbImageFileSize.Text = fileSizeKB.ToString() + " KB";
			tbCacheUsedSpace.Text = cachedUsedKB.ToString() + " KB";
			tbCacheFreeSpace.Text = cachedFreeKB.ToString() + " KB";
		}

        /// <summary>
        /// Writes the dialog's pool and used-space total into Sign, clearing Sign's pool first so
        /// entries removed here disappear there too. Nothing reaches Sign's pool until this runs.
        /// </summary>
        public void FinalizeImageBufferUsage()
        {
			Dictionary < string, ImageBufferItem > imageBufferPool = Sign.ImageBufferPool;

			// Sign's pool is replaced by fresh copies of this dialog's entries, so later edits
			// here do not alter it.
			imageBufferPool.Clear();
			foreach (KeyValuePair<string, ImageBufferItem> kvp in _imageBufferPool)
			{
				string key = kvp.Key;
				ImageBufferItem ibi = kvp.Value;
				if ( ! imageBufferPool.ContainsKey( key ) )
				{
					ImageBufferItem pibi = new ImageBufferItem { FileName = ibi.FileName, FileSize = ibi.FileSize };
					imageBufferPool.Add( key, pibi );
				}
			}

			Sign.ImageBufferSpaceUsed = _imageBufferSpaceUsed;
        }

		private int GetImageBufferSpaceTotal()
		{
			return Sign.GetImageBufferSpaceTotal();
		}

		/// <summary>
		/// This is the dialog's running total, not Sign's, so it includes changes made since the
		/// dialog opened.
		/// </summary>
		private int GetImageBufferSpaceUsed()
		{
			return _imageBufferSpaceUsed;
		}

		private int GetImageBufferSpaceFree()
		{
			// Free space is the Sign's total minus this dialog's running total, so it reflects
			// uncommitted checks.
			return ( GetImageBufferSpaceTotal() - GetImageBufferSpaceUsed() );
		}

		/// <summary>
		/// Membership is tested by exact path string, so the same file reached through a different
		/// path counts as a different entry.
		/// </summary>
		private bool IsInImageBufferPool(string filePath)
        {
			return _imageBufferPool.ContainsKey( filePath );
		}

        private void AddImageBufferPoolItem(string filePath, string fileName, int fileSize)
        {
            // Pool keys are full paths. Checking the same file again neither adds a second entry
            // nor counts its size twice.
            if ( ! _imageBufferPool.ContainsKey( filePath ) )
			{
				ImageBufferItem newImageBufferInfoItem = new ImageBufferItem { FileName = fileName, FileSize = fileSize };
			    _imageBufferPool.Add( filePath, newImageBufferInfoItem );
				_imageBufferSpaceUsed += fileSize;
			}
		}

        private void RemoveImageBufferPoolItem(string filePath)
        {
			// The size subtracted is the one recorded when the file was added, so the total stays
			// consistent even if the file changed on disk.
			if ( _imageBufferPool.ContainsKey(filePath) )
			{
				ImageBufferItem ibpi = _imageBufferPool[filePath];
				_imageBufferSpaceUsed -= ibpi.FileSize;
				_imageBufferPool.Remove(filePath);
			}
        }

		/// <summary>
		/// Offsets are checked on Enter and on losing focus. Empty text passes here, and
		/// btnAddMenuItem treats it as 0.
		/// </summary>
		private void txtBoxMenuItemXOffset_PreviewKeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
				ValidateOffset(txtBoxMenuItemXOffset);
		}

		private void txtBoxMenuItemXOffset_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			ValidateOffset(txtBoxMenuItemXOffset);
		}

		private void txtBoxMenuItemYOffset_PreviewKeyUp(object sender, KeyEventArgs e)
		{
			if (e.Key == Key.Return)
				ValidateOffset(txtBoxMenuItemYOffset);
		}

		private void txtBoxMenuItemYOffset_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
		{
			ValidateOffset(txtBoxMenuItemYOffset);
		}

		/// <summary>
		/// Checks non-empty text with MinMaxIntegerRule. On failure it shows the message and
		/// returns focus to the box but leaves the text as typed, and btnAddMenuItem parses it
		/// again before use.
		/// </summary>
		private void ValidateOffset(System.Windows.Controls.TextBox textBox)
		{
			if (textBox.Text.Length == 0)
				return;

			MinMaxIntegerRule validationRule = new MinMaxIntegerRule();
			System.Windows.Controls.ValidationResult result = validationRule.Validate(textBox.Text, null);
			if (result.ErrorContent != null)
            {
				MessageBox.Show(result.ErrorContent.ToString(), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
				textBox.Focus();
			}
		}

		/// <summary>
		/// Edits the entry and exit commands of the state as a whole. The lists are handed to
		/// CommandsDlg and replaced by its results only when it returns true.
		/// </summary>
		private void btnEntryCommands_Click(object sender, RoutedEventArgs e)
		{
			CommandsDlg dlgCommands = new CommandsDlg();
			dlgCommands.Owner = this;
            dlgCommands.FenmeTecEntryCmds = this.EntryCmds;
            dlgCommands.FenmeTecExitCmds = this.ExitCmds;
			bool? result = dlgCommands.ShowDialog();
			if (result == true)
            {
                this.EntryCmds = dlgCommands.FenmeTecEntryCmds;
                this.ExitCmds = dlgCommands.FenmeTecExitCmds;
			}
		}

		/// <summary>
		/// Edits the entry and exit commands of the active item, writing them to the item only when
		/// the dialog returns true. Nothing happens when no item is active.
		/// </summary>
		private void btnMenuItemEntryCommands_Click(object sender, RoutedEventArgs e)
		{
			if (_activeMenuItemIndex == -1)
				return;

			CommandsDlg dlgCommands = new CommandsDlg();
			dlgCommands.Owner = this;
			InteractiveMenuItem menuItem = _menuItems[_activeMenuItemIndex];
            dlgCommands.FenmeTecEntryCmds = menuItem.EnterFenmeTecCmds;
            dlgCommands.FenmeTecExitCmds = menuItem.ExitFenmeTecCmds;
			bool? result = dlgCommands.ShowDialog();
			if (result == true)
            {
                menuItem.EnterFenmeTecCmds = dlgCommands.FenmeTecEntryCmds;
                menuItem.ExitFenmeTecCmds = dlgCommands.FenmeTecExitCmds;
			}
		}

		/// <summary>
		/// Positions the window from the initialized target location, then hands the window and
		/// location to the layout helper.
		/// </summary>
		private void Window_Loaded(object sender, RoutedEventArgs e)
        {
			_dialogTargetLocation.Initialize();
			this.Left = _dialogTargetLocation.X;
			this.Top = _dialogTargetLocation.Y;
			BrightAuthorUtils.DialogLayoutUpdated( this, _dialogTargetLocation );            
		}

		private void TabItemReceivedFocus()
        {
			// The dialog position is recorded each time the tab changes, so the layout helper
			// works from where the window is now.
			_dialogTargetLocation.X = this.Left;
			_dialogTargetLocation.Y = this.Top;
			BrightAuthorUtils.DialogLayoutUpdated( this, _dialogTargetLocation );
		}

		/// <summary>
		/// SelectionChanged bubbles, so a selection change in a combo box inside a tab also reaches
		/// this handler and records the window position again.
		/// </summary>
		private void tcInteractiveMenu_SelectionChanged(object sender, SelectionChangedEventArgs e)
		{
			// the selection has changed
			TabItemReceivedFocus();
		}
	}
}
