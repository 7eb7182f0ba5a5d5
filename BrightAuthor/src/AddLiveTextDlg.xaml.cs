/*
 * Edits, in a modal WPF dialog, a list of text items placed over a scaled preview of a zone. Each
 * item has a rectangle in zone pixels, a text source (constant text, system variable, live data
 * feed entry, media counter or user variable) and formatting. One item at a time is active:
 * DrawSelectedTextItem or CompleteInitialization load it into the form controls and into a
 * TextItemContainer on the canvas, and CaptureActiveTextItemData writes the form back before any
 * switch, add, feed update or OK. Canvas positions are converted with scaleFactor, which
 * Initialize sets, so nothing may be drawn before Initialize runs. DrawUnselectedTextItems clears
 * the canvas and draws the other items, after which a fresh container is built for the active one.
 * Live data entries can be checked by loading the feed's XML and reading item descriptions by
 * title or by position.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.IO;
using System.Collections.Generic;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Xml;
using BrightAuthor.Preview;

using Forms = System.Windows.Forms;

namespace BrightAuthor
{
    public partial class AddLiveTextDlg : System.Windows.Window
    {
        //
        // Usings Mouse Features
        //
        private const int MouseInactive = -1;                   //the mouse is not being used by the app
        private const int MoveAll = 0;                          //move the entire rectangle
        private const int ResizeUpperLeft = 1;                  //resize by moving the upper-left handle
        private const int ResizeUpperRight = 2;                 //resize by moving the upper-right handle
        private const int ResizeLowerLeft = 3;                  //resize by moving the lower-left handle
        private const int ResizeLowerRight = 4;                 //resize by moving the lower-right handle
        private const int ResizeLeft = 5;                       //resize by moving the left-middle handle
        private const int ResizeRight = 6;                      //resize by moving the right-middle handle
        private const int ResizeTop = 7;                        //resize by moving the top-middle handle
        private const int ResizeBottom = 8;                     //resize by moving the bottom-middle handle

        /// <summary>
        /// Source of the sign's video width and height, which are the upper bounds when the X, Y,
        /// width and height boxes are validated. The drag code and btnAddTextItem_Click bound
        /// against _zone instead.
        /// </summary>
        private Window1 _mainWindow = null;
        /// <summary>
        /// The zone whose width and height, in zone pixels, define the coordinate space of every
        /// text item, the default size of new items and the limits for dragging and adding.
        /// </summary>
        private Zone _zone = null;
        /// <summary>
        /// Image mode text from GetImageMode. InitializeGraphics compares it with fixed mode names,
        /// and an empty value matches none of them.
        /// </summary>
        private string _scaleMode = "";

        //
        // Canvas
        //

        //original element values
        double canvasWidth = 685.0;
        /// <summary>
        /// Together with canvasWidth, this bounds the on-screen preview. Initialize picks the
        /// larger of the two zone-to-canvas ratios so that the scaled zone fits within both limits.
        /// </summary>
        double maxCanvasHeight = 600.0;
        /// <summary>
        /// Zone pixels per canvas unit, set once by Initialize. Zone values are divided by it for
        /// drawing, and mouse positions on the canvas are multiplied by it to get zone values. It
        /// is 0 until Initialize runs, so nothing may be drawn before then.
        /// </summary>
        double scaleFactor = 0.0;

        //
        // Background Image
        //
        private string _backgroundImageFilePath = string.Empty;
        /// <summary>
        /// Pixel size of the loaded background image. InitializeGraphics records it, and
        /// BackgroundImageSize exposes it.
        /// </summary>
        private Size _backgroundImageSize = new Size(0, 0);

        //
        // Mouse Features
        //
        private int mouseUse = MouseInactive;                 //do we intercept mouse messages
        /// <summary>
        /// Size of the handle hot zone. UpdateMouseUse multiplies it by scaleFactor into
        /// scaledHotZoneSize; the handle rectangles that are hit-tested come from
        /// TextItemContainer.
        /// </summary>
        private double hotZoneSize = 5.0;     
        private double scaledHotZoneSize = 5;

        /// <summary>
        /// True only between a MouseDown that started a move or resize and the next MouseUp. While
        /// it is false, MouseMove only updates the cursor.
        /// </summary>
        private bool bUsingMouse = false;                      //are we resizing/moving zone
        private Point ptLast = new Point();                   //last mouse position
        /// <summary>
        /// MouseMove measures every delta from this point rather than from the previous move, so a
        /// drag does not build up rounding from step to step.
        /// </summary>
        private Point anchorPt = new Point();                 //anchor point where mouse down occurred

        //
        // Live Text Data
        //
        private const string _sampleSerialNumber = "A0F9CS000275";
        private const string _sampleFirmwareVersion = "3.8.24";
        private const string _sampleScriptVersion = "6.0.0";

        //
        // Text Items
        //
        private double anchorX = 0.0;                      //the zone's x position
        private double anchorY = 0.0;                      //the zone's y position
        private double anchorWidth = 0.0;                  //the zone's width
        private double anchorHeight = 0.0;                 //the zone's height
        /// <summary>
        /// Smallest width and height, in zone pixels, that a drag resize may leave. The check is
        /// value &lt;= min - 1, so a size of 14 or less snaps to 15.
        /// </summary>
        private double _minRegionWidth = 15.0;
        private double _minRegionHeight = 15.0;
        /// <summary>
        /// Gates the dimension text boxes, the Return-key handlers and mouse dragging.
        /// UpdateTextItemDimensions blanks the boxes while it is false.
        /// </summary>
        private bool _textItemSelected = false;                 //is a live text item currently selected
        private List<TextItem> _allTextItems = new List<TextItem>();     //live text items defined in this state
        /// <summary>
        /// -1 means no item is active. Most code that indexes _allTextItems with it checks for
        /// &gt;= 0 first; DrawSelectedTextItem needs its callers to supply a valid index.
        /// </summary>
        private int _activeTextItemIndex = -1;                  //the active live text item
        /// <summary>
        /// Its rectangle is in zone pixels. It is replaced by a new instance whenever
        /// DrawUnselectedTextItems has cleared the canvas.
        /// </summary>
        private TextItemContainer _textItemContainer;             //the visual on the canvas representing the currently selected/active live text item

        /// <summary>
        /// Formatting objects of the active item. DrawSelectedTextItem and CompleteInitialization
        /// assign the item's own instances here, so edits made in btnSetTextParameters_Click change
        /// that item directly; CaptureActiveTextItemData assigns them back as well.
        /// </summary>
        private TextWidget _textWidget = null;
        private Widget _widget = null;
        /// <summary>
        /// Bool copy of the active item's flag. Unlike the widget objects, it reaches the item only
        /// when CaptureActiveTextItemData writes it back.
        /// </summary>
        private bool _backgroundColorSpecified = false;
        /// <summary>
        /// Rotation string for widgets built from user preferences: 270 when the sign's monitor is
        /// portrait, 0 otherwise.
        /// </summary>
        private string _defaultRotation = string.Empty;

        /// <summary>
        /// Feed name that new live-data items start with. CompleteInitialization sets it to the
        /// feed of the last live-data item in the list, and nothing else in this class assigns it.
        /// </summary>
        private string _lastLiveDataFeedName = string.Empty; 
        /// <summary>
        /// Set at the end of CompleteInitialization. Until then, cbTextType_SelectionChanged only
        /// switches control visibility and does not draw.
        /// </summary>
        private bool _initializationComplete = false;

        /// <summary>
        /// Media file names from the sign, used as keys. The counter combo box lists these keys in
        /// enumeration order.
        /// </summary>
        private Dictionary<string, string> _allMediaFiles = null;
        /// <summary>
        /// Holds the first key in the enumeration of _allMediaFiles (and the next field holds the
        /// first user variable name), so each names the entry that index 0 of its combo box shows.
        /// Each stays empty when its source is empty.
        /// </summary>
        private string _defaultMediaFile = string.Empty;
        private string _defaultUserVariable = string.Empty;

        /// <summary>
        /// AddLiveTextDlg constructor.
        /// </summary>
        /// <param name="zone">
        /// The zone corresponding to the state being defined.
        /// </param>
        /// <param name="stateName">
        /// The name proposed for the state.
        /// </param>
        /// <param name="backgroundImageFilePath">
        /// The path to the background image file.
        /// </param>
        public AddLiveTextDlg(Zone zone, string stateName, string backgroundImageFileName, string backgroundImageFilePath, List<TextItem> textItems)
        {
            _mainWindow = Window1.GetInstance();

            _zone = zone;
            // Needs _zone, so it must follow the assignment above. InitializeGraphics later
            // compares the result with the mode names.
            _scaleMode = GetImageMode();

            if (Sign.CurrentSign.MonitorOrientation == MonitorOrientation.Portrait)
            {
                _defaultRotation = "270";
            }
            else
            {
                _defaultRotation = "0";
            }

            // Named controls exist only after this call, so every control access below must stay
            // after it.
            InitializeComponent();

            txtBoxStateName.Text = stateName;

            txtBoxImageFile.Text = backgroundImageFileName;
            _backgroundImageFilePath = backgroundImageFilePath;

            // Stores the Copy() result for each given item rather than the given objects, and
            // AllTextItems later returns this list, not the one passed in. The first stored item
            // becomes active; when there are none, CompleteInitialization creates a default item.
            if (textItems != null)
            {
                foreach (TextItem textItem in textItems)
                {
                    _allTextItems.Add(textItem.Copy());
                }
            }

            if (_allTextItems.Count > 0)
                _activeTextItemIndex = 0;

            //
            // Initialize Live Text Data UI
            //
            _allMediaFiles = Sign.CurrentSign.GetUniqueMediaFiles();
            // The combo boxes are filled before Initialize because CompleteInitialization selects
            // entries in them by content or by Tag.
            BuildMediaCountersComboBox();

            // Takes only the first key; the break ends the loop after one pass. With no media
            // files, _defaultMediaFile stays empty.
            if (_allMediaFiles.Count > 0)
            {
                foreach (KeyValuePair<string, string> item in _allMediaFiles)
                {
                    _defaultMediaFile = item.Key;
                    break;
                }
            }

            BuildUserVariablesComboBox();
        
            if (Sign.CurrentSign.UserVariableSet.UserVariables.Count > 0)
            {
                foreach (KeyValuePair<string, UserVariable> item in Sign.CurrentSign.UserVariableSet.UserVariables)
                {
                    _defaultUserVariable = item.Key;
                    break;
                }
            }

            BuildLiveDataFeedNamesComboBox();

            // Initialize sets scaleFactor and the canvas size and then builds the active item.
            // UpdateBackgroundImage below depends on both, so this order matters.
            Initialize();

            if (_backgroundImageFilePath != string.Empty)
            {
                UpdateBackgroundImage();
            }

            // Enables Next and Previous when at least one item exists, which
            // CompleteInitialization has ensured by this point.
            UpdateNextPreviousEnabled();
        }

        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            // The checks run in order and any of them can abort: first the command list and the
            // state name, then writing the form into the active item, then the index and title
            // text of every live-data item. Capturing first makes the field check see the latest
            // form values.
            if (ErrorsFound())
                return;

            bool captureSucceeded = CaptureActiveTextItemData();
            if (!captureSucceeded) 
                return;

            if (!ValidateLiveTextDataTextFields())
            {
                return;
            }

            // Only the first live-data item triggers the prompt, and both the Yes and No branches
            // break out afterwards. The question is therefore asked at most once, and not at all
            // when no item uses live data.
            foreach (TextItem item in _allTextItems)
            {
                if (item.TextItemSpec is TextItemLiveTextDataEntry)
                {
                    MessageBoxResult validateResult = System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ValidateLiveTextData"),
                        BrightAuthorUtils.GetLocalizedString("LiveTextDataValidation"), MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

                    if (validateResult == MessageBoxResult.Cancel)
                    {
                        return;
                    }
                    else if (validateResult == MessageBoxResult.Yes)
                    {
                        // Keyed by feed URL, keeping the first entry seen for each URL, so each
                        // feed is fetched once and checked only against that entry.
                        Dictionary<string, TextItemLiveTextDataEntry> allDataFeeds = new Dictionary<string, TextItemLiveTextDataEntry>();
                        foreach (TextItem innerItem in _allTextItems)
                        {
                            if (innerItem.TextItemSpec is TextItemLiveTextDataEntry)
                            {
                                TextItemLiveTextDataEntry textItemLiveTextDataFeedEntry = innerItem.TextItemSpec as TextItemLiveTextDataEntry;
                                string liveTextDataUrl = textItemLiveTextDataFeedEntry.GetLiveTextDataUrlValue();
                                if (!allDataFeeds.ContainsKey(liveTextDataUrl))
                                {
                                    allDataFeeds.Add(liveTextDataUrl, textItemLiveTextDataFeedEntry);
                                }
                            }
                        }

                        // A local feed only gets a warning and is skipped. A list holding only
                        // local feeds therefore ends with this still false and shows no success
                        // message.
                        bool atLeastOneDataFeedValidated = false;
                        foreach (KeyValuePair<string, TextItemLiveTextDataEntry> item2 in allDataFeeds)
                        {
                            string liveTextDataUrl = item2.Key;
                            TextItemLiveTextDataEntry textItemLiveTextDataFeedEntry = item2.Value;

                            List<TextItemLiveTextDataEntry> textItemLiveTextDataFeedEntries = new List<TextItemLiveTextDataEntry>();
                            textItemLiveTextDataFeedEntries.Add(textItemLiveTextDataFeedEntry);

                            if ( BrightAuthorUtils.IsLocalDataFeed( textItemLiveTextDataFeedEntry.GetLiveTextDataUrlValue() ) )
                            {
                                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("CantValidateLocalDataFeed"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            }
                            else
                            {
                                LiveDataFeed liveDataFeed = Sign.CurrentSign.LiveDataFeedSet.GetLiveDataFeed(textItemLiveTextDataFeedEntry.LiveDataFeedName);
                                // A feed name the sign no longer knows ends the whole OK action,
                                // and the dialog stays open.
                                if (liveDataFeed == null)
                                {
                                    string format = BrightAuthorUtils.GetLocalizedString("CantAccessLiveTextData");
                                    MessageBox.Show(string.Format(format, textItemLiveTextDataFeedEntry.LiveDataFeedName), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                                    return;
                                }

                                // For feeds that include a plugin, only the reachability of the
                                // URL is checked; their content is not parsed.
                                if (liveDataFeed.IncludesPlugin)
                                {                                
                                    if (!LiveDataFeed.ValidateLiveDataFeedUrl(liveTextDataUrl))
                                    {
                                        string str = BrightAuthorUtils.GetLocalizedString("CantAccessLiveTextData");
                                        MessageBox.Show(string.Format(str, liveTextDataUrl), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                                        return;
                                    }
                                    else
                                    {
                                        atLeastOneDataFeedValidated = true;
                                    }
                                }
                                else
                                {
                                    // Null means the XML could not be loaded or an index could not
                                    // be converted, for example when the URL does not return XML.
                                    // The dialog then stays open.
                                    List<string> currentContent = ValidateLiveTextDataUrl(textItemLiveTextDataFeedEntry.GetLiveTextDataUrlValue(), textItemLiveTextDataFeedEntries);
                                    if (currentContent == null)
                                    {
                                        string format = BrightAuthorUtils.GetLocalizedString("LiveTextDataInvalidLong");
                                        string str = string.Format(format, Environment.NewLine, textItemLiveTextDataFeedEntry.GetLiveTextDataUrlValue());

                                        MessageBox.Show(str, BrightAuthorUtils.GetLocalizedString("LiveTextDataInvalid"), MessageBoxButton.OK, MessageBoxImage.Error);
                                        return;
                                    }
                                    else
                                    {
                                        atLeastOneDataFeedValidated = true;
                                    }
                                }
                            }
                        }

                        if (atLeastOneDataFeedValidated)
                        {                         
                            string str = BrightAuthorUtils.GetLocalizedString("LiveTextDataValid");
                            MessageBox.Show(str, BrightAuthorUtils.GetLocalizedString("LiveTextData"), MessageBoxButton.OK, MessageBoxImage.Information);
                        }

                        break;
                    }
                    else
                    {
                        break;
                    }
                }
            }

            // Reached on No, or on Yes when every checked feed passed. Setting DialogResult closes
            // the modal dialog with true.
            this.DialogResult = true;
        }

        private bool ValidateLiveTextDataTextFields()
        {
            // Each live-data item is checked by its kind: indexed items need a whole number of at
            // least 1, and titled items need a non-empty title. The first failure shows its own
            // message and ends the check.
            foreach (TextItem item in _allTextItems)
            {
                if (item.TextItemSpec is TextItemIndexedLiveTextDataEntry)
                {
                    if (!ValidateLiveTextDataIndex((item.TextItemSpec as TextItemIndexedLiveTextDataEntry).Index)) return false;
                }
                else if (item.TextItemSpec is TextItemTitledLiveTextDataEntry)
                {
                    if (!ValidateLiveTextDataTitle((item.TextItemSpec as TextItemTitledLiveTextDataEntry).Title)) return false;
                }
            }

            return true;
        }

        private bool ErrorsFound()
        {
            // The fenmeTecCommands control reports its own errors, so a false result just stops
            // here with no further message.
            bool success = fenmeTecCommands.Validate();
            if (!success) return true;

            // Only an empty name is rejected; a name made only of spaces passes.
            if (txtBoxStateName.Text.Length == 0)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("StateNameNotBlank"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
                txtBoxStateName.Focus();
                return true;
            }

            return false;
        }
        
        /// <summary>
        /// The name of the state as it appears in the dialog box 'Name' field.  
        /// </summary>
        /// <value></value>
        public string StateName
        {
            get { return this.txtBoxStateName.Text; }
        }

        /// <summary>
        /// Boolean value indicating whether the 'Initial State' checkbox is checked.
        /// </summary>
        /// <value></value>
        public bool InitialState
        {
            // Reads IsChecked.Value, which requires IsChecked to be non-null.
            get { return this.cbInitialState.IsChecked.Value; }
            set { this.cbInitialState.IsChecked = value; }
        }

        /// <summary>
        /// The base name of the background image file.
        /// </summary>
        /// <value></value>
        public string BackgroundImageFileName
        {
            get { return this.txtBoxImageFile.Text; }
        }

        /// <summary>
        /// The fully qualified path of the background image file.
        /// </summary>
        /// <value></value>
        public string BackgroundImageFilePath
        {
            get { return this._backgroundImageFilePath; }
        }

        /// <summary>
        /// The size (in pixels) of the background image.
        /// </summary>
        /// <value></value>
        public Size BackgroundImageSize
        {
            get { return this._backgroundImageSize; }
        }

        /// <summary>
        /// Returns the dialog's working list itself. Entries match the form only after
        /// CaptureActiveTextItemData has run, which okButton_Click does before closing.
        /// </summary>
        public List<TextItem> AllTextItems
        {
            get { return this._allTextItems; }
        }

        private void btnBrowseForImageFile_Click(object sender, RoutedEventArgs e)
        {
            Forms.OpenFileDialog openFileDialog = new Forms.OpenFileDialog();
            // Only .bmp, .jpg and .png files are offered.
            openFileDialog.Filter = "Image Files(*.bmp;*.jpg;*.png)|*.bmp;*.jpg;*.png";
            if (openFileDialog.ShowDialog() == Forms.DialogResult.OK)
            {
                // An empty message from ImageSizePermitted means the image is accepted. Otherwise
                // the error is shown and the previous image stays.
                string errMsg = BrightAuthorUtils.ImageSizePermitted(openFileDialog.FileName);
                if (errMsg != string.Empty)
                {
                    MessageBoxResult result = MessageBox.Show(errMsg, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                }
                else
                {
                    this._backgroundImageFilePath = openFileDialog.FileName;

                    // Only the file name goes into the text box. The full path is kept in
                    // _backgroundImageFilePath for the preview and for the BackgroundImageFilePath
                    // property.
                    FileInfo fileInfo = new FileInfo(this._backgroundImageFilePath);
                    string backgroundImageFileName = fileInfo.Name;
                    this.txtBoxImageFile.Text = backgroundImageFileName;

                    UpdateBackgroundImage();
                }
            }
        }

        //
        // Live Text
        //

        /// <summary>
        /// Handle mouse menu for live text event.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void canvasLiveText_MouseUp(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            //stop dragging
            System.Windows.Input.Mouse.Capture(null);
            // Releasing capture and clearing the flag ends any drag. The container keeps its last
            // dragged rectangle, and CaptureActiveTextItemData later copies it into the item.
            bUsingMouse = false;
        }

        private void liveText_KeyDown(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (e.Key == System.Windows.Input.Key.Delete)
            {
                // Delete acts only on the active item and asks first; only Yes removes it.
                if (_activeTextItemIndex >= 0)
                {
                    MessageBoxResult result = System.Windows.MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ConfirmDeleteSelectedTextItem"),
                        BrightAuthorUtils.GetLocalizedString("Delete"), MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

                    if (result == MessageBoxResult.Yes)
                    {
                        _allTextItems.RemoveAt(_activeTextItemIndex);
                        // No item is active after removal, so the next Next or Previous click
                        // starts again at index 0. Redrawing the other items clears the canvas,
                        // and the blanked boxes show that nothing is selected.
                        _activeTextItemIndex = -1;

                        DrawUnselectedTextItems();
                        _textItemSelected = false;
                        textItemContainer_Paint();

                        UpdateNextPreviousEnabled();
                    }
                }
            }
        }

        //
        // Live Text Width
        //
        private void txtBoxTextItemWidth_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Return applies the value immediately; other keys wait until focus leaves the box.
            if (_textItemSelected && (e.Key == System.Windows.Input.Key.Return))
            {
                UpdateTextItemContainerWidth();
            }
        }

        private void txtBoxTextItemWidth_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            // Runs even when nothing is selected; UpdateTextItemContainerWidth returns at once in
            // that case.
            UpdateTextItemContainerWidth();
        }

        private ValidationResult ValidateTextItemWidth()
        {
            PositiveIntegerRule positiveIntegerRule = new PositiveIntegerRule();
            int videoWidth = this._mainWindow.Sign.VideoWidth;
            // The width may reach the sign's right edge from the current X. Example: with a video
            // width of 1920 and X at 1500, widths from 4 to 420 are allowed.
            int max = videoWidth - (int)this._textItemContainer.X;
            positiveIntegerRule.Max = max;
            positiveIntegerRule.Min = 4;
            ValidationResult retVal = positiveIntegerRule.Validate(this.txtBoxTextItemWidth.Text, null);

            return retVal;
        }

        private void UpdateTextItemContainerWidth()
        {
            if (!this._textItemSelected) return;

            ValidationResult validationResult = this.ValidateTextItemWidth();
                
            // On error the box is reset to the container's current width, truncated to an integer,
            // and focus returns to the box so the user can type again.
            if (validationResult.ErrorContent != null)
            {
                System.Windows.MessageBox.Show(validationResult.ErrorContent.ToString(), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
                this.txtBoxTextItemWidth.Text = ((int)this._textItemContainer.Width).ToString();
                this.txtBoxTextItemWidth.Focus();
            }
            else
            {
                int newWidth = Convert.ToInt32(this.txtBoxTextItemWidth.Text);
                // Only a changed width repaints, so leaving the box without editing changes
                // nothing.
                if (this._textItemContainer.Width != newWidth)
                {
                    this._textItemContainer.Width = newWidth;
                    this.textItemContainer_Paint();
                    // Paint converts the rectangle to canvas units and refreshes the boxes.
                    // UpdateDimensions then resizes the text visual using the active item's
                    // rotation.
                    this._textItemContainer.TextItemVisual.UpdateDimensions(this._textItemContainer.Width, this._textItemContainer.Height, this.scaleFactor, this._allTextItems[_activeTextItemIndex].TextWidget.Rotation);
                }
            }
        }

        //
        // Live Text Height
        //
        private void txtBoxTextItemHeight_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (_textItemSelected && (e.Key == System.Windows.Input.Key.Return))
            {
                UpdateTextItemContainerHeight();
            }
        }

        private void txtBoxTextItemHeight_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            UpdateTextItemContainerHeight();
        }

        private ValidationResult ValidateTextItemHeight()
        {
            PositiveIntegerRule positiveIntegerRule = new PositiveIntegerRule();
            int videoHeight = this._mainWindow.Sign.VideoHeight;
            // As with width, the maximum is the sign height minus the current Y, and the minimum
            // is 4.
            int max = videoHeight - (int)this._textItemContainer.Y;
            positiveIntegerRule.Max = max;
            positiveIntegerRule.Min = 4;
            ValidationResult retVal = positiveIntegerRule.Validate(this.txtBoxTextItemHeight.Text, null);

            return retVal;
        }

        private void UpdateTextItemContainerHeight()
        {
            if (!this._textItemSelected) return;

            ValidationResult validationResult = this.ValidateTextItemHeight();
            
            if (validationResult.ErrorContent != null)
            {
                System.Windows.MessageBox.Show(validationResult.ErrorContent.ToString(), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
                this.txtBoxTextItemHeight.Text = ((int)this._textItemContainer.Height).ToString();
                this.txtBoxTextItemHeight.Focus();
            }
            else
            {
                int newHeight = Convert.ToInt32(this.txtBoxTextItemHeight.Text);
                if (this._textItemContainer.Height != newHeight)
                {
                    this._textItemContainer.Height = newHeight;
                    this.textItemContainer_Paint();

                    string rotation = this._allTextItems[_activeTextItemIndex].TextWidget.Rotation;

                    // Unlike the width path, a height change also recomputes the font size from
                    // the widget's FontSize and the new size before the dimensions are updated.
                    this._textItemContainer.TextItemVisual.UpdateFontSize(this._widget.FontSize, this._textItemContainer.Width, this._textItemContainer.Height, this.scaleFactor, rotation, 1);
                    this._textItemContainer.TextItemVisual.UpdateDimensions(this._textItemContainer.Width, this._textItemContainer.Height, this.scaleFactor, rotation);
                }
            }
        }

        //
        // Live Text X Start
        //
        private void txtBoxTextItemXStart_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (_textItemSelected && (e.Key == System.Windows.Input.Key.Return))
            {
                UpdateTextItemX();
            }
        }

        private void txtBoxTextItemXStart_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            UpdateTextItemX();
        }

        private ValidationResult ValidateTextItemX()
        {
            NonNegativeIntegerRule nonNegativeIntegerRule = new NonNegativeIntegerRule();
            int videoWidth = this._mainWindow.Sign.VideoWidth;
            // X must be non-negative and small enough that X plus the current width stays within
            // the sign width. Example: a width of 480 on a 1920-wide sign allows X from 0 to 1440.
            int max = videoWidth - (int)this._textItemContainer.Width;
            nonNegativeIntegerRule.Max = max;
            ValidationResult retVal = nonNegativeIntegerRule.Validate(this.txtBoxTextItemXStart.Text, null);

            return retVal;
        }

        private void UpdateTextItemX()
        {
            if (!this._textItemSelected) return;

            ValidationResult validationResult = this.ValidateTextItemX();

            if (validationResult.ErrorContent != null)
            {
                System.Windows.MessageBox.Show(validationResult.ErrorContent.ToString(), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
                this.txtBoxTextItemXStart.Text = ((int)this._textItemContainer.X).ToString();
                this.txtBoxTextItemXStart.Focus();
            }
            else
            {
                int x = Convert.ToInt32(this.txtBoxTextItemXStart.Text);
                // Compares against the truncated X, so a fractional X left by a drag does not
                // count as a change when the box shows the same integer.
                if ((int)this._textItemContainer.X != x)
                {
                    this._textItemContainer.X = x;
                    this.textItemContainer_Paint();
                    // Moving changes only the visual's location; its size and font stay as they
                    // are.
                    this._textItemContainer.TextItemVisual.UpdateLocation(this._textItemContainer.X, this._textItemContainer.Y, this.scaleFactor);
                }
            }
        }

        //
        // Live Text Y Start
        //
        private void txtBoxTextItemYStart_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            if (_textItemSelected && (e.Key == System.Windows.Input.Key.Return))
            {
                UpdateTextItemY();
            }
        }

        private void txtBoxTextItemYStart_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            UpdateTextItemY();
        }

        private ValidationResult ValidateTextItemY()
        {
            NonNegativeIntegerRule nonNegativeIntegerRule = new NonNegativeIntegerRule();
            int videoHeight = this._mainWindow.Sign.VideoHeight;
            // Y plus the current height must stay within the sign height, and Y must not be
            // negative.
            int max = videoHeight - (int)this._textItemContainer.Height;
            nonNegativeIntegerRule.Max = max;
            ValidationResult retVal = nonNegativeIntegerRule.Validate(this.txtBoxTextItemYStart.Text, null);

            return retVal;
        }

        private void UpdateTextItemY()
        {
            if (!this._textItemSelected) return;

            ValidationResult validationResult = this.ValidateTextItemY();

            if (validationResult.ErrorContent != null)
            {
                System.Windows.MessageBox.Show(validationResult.ErrorContent.ToString(), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
                this.txtBoxTextItemYStart.Text = ((int)this._textItemContainer.Y).ToString();
                this.txtBoxTextItemYStart.Focus();
            }
            else
            {
                int y = Convert.ToInt32(this.txtBoxTextItemYStart.Text);
                // Compared as an integer for the same reason as X.
                if ((int)this._textItemContainer.Y != y)
                {
                    this._textItemContainer.Y = y;
                    this.textItemContainer_Paint();
                    this._textItemContainer.TextItemVisual.UpdateLocation(this._textItemContainer.X, this._textItemContainer.Y, this.scaleFactor);
                }
            }
        }

        private void btnAddTextItem_Click(object sender, RoutedEventArgs e)
        {
            double width, height;
            int previouslyActiveTextItemIndex = -1;

            // Default size is a quarter of the zone width by at most 64 high. Example: a 1920x1080
            // zone gives 480x64, and the portrait swap below gives 64x480.
            width = this._zone.Width / 4;

            if (this._zone.Height >= 64)
            {
                height = 64.0;
            }
            else
            {
                height = this._zone.Height;
            }

            if (Sign.CurrentSign.MonitorOrientation == MonitorOrientation.Portrait)
            {
                width = height;
                height = this._zone.Width / 4;
            }

            // A selected item's size wins; otherwise the last item's size is used, so new items
            // match the previous one. previouslyActiveTextItemIndex records which item the offset
            // is taken from.
            if (this._textItemSelected)
            {
                previouslyActiveTextItemIndex = _activeTextItemIndex;
                width = this._textItemContainer.Width;
                height = this._textItemContainer.Height;
            }
            else if (this._allTextItems.Count > 0)
            {
                previouslyActiveTextItemIndex = this._allTextItems.Count - 1;
                width = this._allTextItems[this._allTextItems.Count - 1].Width;
                height = this._allTextItems[this._allTextItems.Count - 1].Height;
            }

            // Offsets are parsed before anything changes, so bad offset text aborts the add and
            // leaves the list untouched. An empty box is allowed.
            if (cbOffsetNext.IsChecked.Value && (previouslyActiveTextItemIndex >= 0))
            {
                int parsedOffset;
                if (txtBoxMenuItemXOffset.Text.Length > 0 && !Int32.TryParse(txtBoxMenuItemXOffset.Text, out parsedOffset))
                {
                    ValidateOffset(txtBoxMenuItemXOffset);
                    return;
                }
                if (txtBoxMenuItemYOffset.Text.Length > 0 && !Int32.TryParse(txtBoxMenuItemYOffset.Text, out parsedOffset))
                {
                    ValidateOffset(txtBoxMenuItemYOffset);
                    return;
                }
            }

            // The current form is written into the old active item before the new one becomes
            // active; otherwise its unsaved edits would be lost.
            bool captureSucceeded = CaptureActiveTextItemData();
            if (!captureSucceeded)
                return;

            TextItem textItem = new TextItem();
            this._allTextItems.Add(textItem);
            this._activeTextItemIndex = this._allTextItems.Count - 1;
            // Redrawing with the new index draws every old item as inactive and clears the canvas,
            // so a fresh container is created for the new item.
            DrawUnselectedTextItems();

            this._textItemContainer = new TextItemContainer(this.canvasLiveText);

            // Example: a previous item at (100, 200) with offsets 0 and 70 places the new one at
            // (100, 270). When Offset next is not checked, or there is no previous item, the new
            // item starts at the zone origin.
            if (cbOffsetNext.IsChecked.Value && (previouslyActiveTextItemIndex >= 0))
            {
                int xOffset = 0;
                if (txtBoxMenuItemXOffset.Text.Length > 0)
                {
                    // An empty offset box counts as 0. Non-numeric text is rejected before the
                    // item is added.
                    xOffset = System.Convert.ToInt32(txtBoxMenuItemXOffset.Text);
                }

                int yOffset = 0;
                if (txtBoxMenuItemYOffset.Text.Length > 0)
                {
                    yOffset = System.Convert.ToInt32(txtBoxMenuItemYOffset.Text);
                }

                double xPos = 0.0;
                double yPos = 0.0;

                xPos = this._allTextItems[previouslyActiveTextItemIndex].X;
                yPos = this._allTextItems[previouslyActiveTextItemIndex].Y;

                this._textItemContainer.X = xPos + xOffset;
                this._textItemContainer.Y = yPos + yOffset;
            }
            else
            {
                this._textItemContainer.X = 0.0;
                this._textItemContainer.Y = 0.0;
            }

            this._textItemContainer.Width = width;
            this._textItemContainer.Height = height;

            // Pulls the item back if it would cross the bottom or right edge. Example: a Y of 1050
            // with height 64 in a 1080-high zone becomes 1016.
            if ((this._textItemContainer.Y + this._textItemContainer.Height) > this._zone.Height)
            {
                this._textItemContainer.Y = this._zone.Height - this._textItemContainer.Height;
            }

            if ((this._textItemContainer.X + this._textItemContainer.Width) > this._zone.Width)
            {
                this._textItemContainer.X = this._zone.Width - this._textItemContainer.Width;
            }

            // The new item gets its final rectangle now, because CaptureActiveTextItemData copies
            // the rectangle only at the next switch.
            textItem.X = this._textItemContainer.X;
            textItem.Y = this._textItemContainer.Y;
            textItem.Width = this._textItemContainer.Width;
            textItem.Height = this._textItemContainer.Height;

            //
            // Reset Live Text Data controls
            //
            
            cbLiveDataFeedNames.SelectedIndex = 0;
            txtBoxLiveTextDataIndex.Text = string.Empty;

            if (cbTextType.SelectedIndex == (int)TextItemType.ConstantText)
            {
                txtBoxTextString.Visibility = Visibility.Visible;
                cbTextSystemVariable.Visibility = Visibility.Hidden;
                gridLiveTextDataSpec.Visibility = Visibility.Hidden;
                cbTextMediaCounters.Visibility = Visibility.Hidden;
                cbTextUserVariables.Visibility = Visibility.Hidden;
                textItem.TextItemSpec = new TextItemConstant { Text = string.Empty };
            }
            else if (cbTextType.SelectedIndex == (int)TextItemType.SystemVariable)
            {
                txtBoxTextString.Visibility = Visibility.Hidden;
                cbTextSystemVariable.Visibility = Visibility.Visible;
                gridLiveTextDataSpec.Visibility = Visibility.Hidden;
                cbTextMediaCounters.Visibility = Visibility.Hidden;
                cbTextUserVariables.Visibility = Visibility.Hidden;
                textItem.TextItemSpec = new TextItemSystemVariable { SystemVariable = TextItemSystemVariable.SystemVariableType.SerialNumber };
            }
            else if (cbTextType.SelectedIndex == (int)TextItemType.LiveData)
            {
                txtBoxTextString.Visibility = Visibility.Hidden;
                cbTextSystemVariable.Visibility = Visibility.Hidden;
                gridLiveTextDataSpec.Visibility = Visibility.Visible;
                cbTextMediaCounters.Visibility = Visibility.Hidden;
                cbTextUserVariables.Visibility = Visibility.Hidden;
                
                // The Title or Index radio button left from the previous item decides which kind
                // of live entry is created. An indexed entry gets one more than the highest
                // numeric index in the list.
                if (rbLiveTextDataTitle.IsChecked.Value)
                {
                    textItem.TextItemSpec = new TextItemTitledLiveTextDataEntry { LiveDataFeedName = _lastLiveDataFeedName, Title = string.Empty };
                    txtBoxLiveTextDataTitle.Text = string.Empty;
                }
                else
                {
                    string index = GetNextLiveTextDataFeedIndex();
                    textItem.TextItemSpec = new TextItemIndexedLiveTextDataEntry { LiveDataFeedName = _lastLiveDataFeedName, Index = index };
                    txtBoxLiveTextDataIndex.Text = index;
                }

                // Selects the feed by name. SetLiveDataFeedNameValue falls back to the first feed
                // when the name is not found, as with an empty name.
                SetLiveDataFeedNameValue(_lastLiveDataFeedName);
            }
            else if (cbTextType.SelectedIndex == (int)TextItemType.MediaCounter)
            {
                txtBoxTextString.Visibility = Visibility.Hidden;
                cbTextSystemVariable.Visibility = Visibility.Hidden;
                gridLiveTextDataSpec.Visibility = Visibility.Hidden;
                cbTextMediaCounters.Visibility = Visibility.Visible;
                cbTextUserVariables.Visibility = Visibility.Hidden;

                string mediaFileName = string.Empty;
                // Stays empty when the sign has no media files.
                if (_allMediaFiles.Count > 0)
                {
                    mediaFileName = _defaultMediaFile;
                }

                textItem.TextItemSpec = new TextItemMediaCounter { FileName = mediaFileName };
            }
            else if (cbTextType.SelectedIndex == (int)TextItemType.UserVariable)
            {
                txtBoxTextString.Visibility = Visibility.Hidden;
                cbTextSystemVariable.Visibility = Visibility.Hidden;
                gridLiveTextDataSpec.Visibility = Visibility.Hidden;
                cbTextMediaCounters.Visibility = Visibility.Hidden;
                cbTextUserVariables.Visibility = Visibility.Visible;

                string userVariableName = _defaultUserVariable;
                
                textItem.TextItemSpec = new TextItemUserVariable { Name = userVariableName };
            }
            
            // These resets run after the spec has been set. Index 0 of each combo box matches the
            // first key used for the default spec above, and the first system variable entry
            // matches SerialNumber.
            txtBoxTextString.Text = string.Empty;
            cbTextSystemVariable.SelectedIndex = 0;
            cbTextMediaCounters.SelectedIndex = 0;
            cbTextUserVariables.SelectedIndex = 0;

            //
            // Update Live Text Data controls
            //

            TextWidget tw;
            Widget w;
            bool backgroundColorSpecified;

            // With Offset next checked, the new item inherits formatting: copies of the selected
            // item's widgets, or a fresh TextWidget that takes rotation and alignment from the
            // item before the new one (Count - 2, because the new item is already appended).
            // Otherwise user preferences apply. _textItemSelected still describes the earlier
            // selection at this point.
            if (cbOffsetNext.IsChecked.Value)
            {
                if (this._textItemSelected)
                {
                    tw = (TextWidget)this._textWidget.Copy();
                    w = this._widget.Copy();
                    backgroundColorSpecified = this._backgroundColorSpecified;
                }
                else if (this._allTextItems.Count > 1)
                {
                    tw = new TextWidget("1", "5", this._allTextItems[this._allTextItems.Count - 2].TextWidget.Rotation,
                        this._allTextItems[this._allTextItems.Count - 2].TextWidget.Alignment, "2");
                    w = this._allTextItems[this._allTextItems.Count - 2].Widget.Copy();
                    backgroundColorSpecified = this._backgroundColorSpecified;
                }
                else
                {
                    CreateWidgetsFromUserPreferences(out tw, out w, out backgroundColorSpecified);
                }
            }
            else
            {
                CreateWidgetsFromUserPreferences(out tw, out w, out backgroundColorSpecified);
            }

            // The same instances go to the fields and to the item, so later edits made through the
            // parameters dialog reach the item directly.
            this._textWidget = tw;
            this._widget = w;
            this._backgroundColorSpecified = backgroundColorSpecified;

            textItem.TextWidget = tw;
            textItem.Widget = w;
            textItem.BackgroundColorSpecified = backgroundColorSpecified;

            // Selection is set before Paint so the dimension boxes are filled; then the new item's
            // text visual is drawn.
            this._textItemSelected = true;
            this.textItemContainer_Paint();

            DrawActiveTextItem();
            UpdateNextPreviousEnabled();
        }

        private void btnAddTextItem_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            // Swaps the button image for the hover resource; MouseLeave restores the normal image.
            Image image = (Image)System.Windows.Application.Current.TryFindResource("btn_addNew_over");
            imgAddTextItem.Source = image.Source;
        }

        private void btnAddTextItem_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            Image image = (Image)System.Windows.Application.Current.TryFindResource("btn_addNew_normal");
            imgAddTextItem.Source = image.Source;
        }

        private string GetImageMode()
        {
            // Only these two zone types carry an image mode. Any other zone yields an empty
            // string, and InitializeGraphics then leaves the image size and position as they are.
            if (_zone is VideoOrImagesZone)
            {
                VideoOrImagesZone videoOrImagesZone = (VideoOrImagesZone)this._zone;
                return BrightAuthorUtils.GetImageModeSpec(videoOrImagesZone.ImageMode);
            }
            else if (_zone is ImageZone)
            {
                ImageZone imageZone = (ImageZone)this._zone;
                return BrightAuthorUtils.GetImageModeSpec(imageZone.ImageMode);
            }
            else
            {
                return "";
            }
        }

        private void Initialize()
        {
            double zoneWidth = this._zone.Width;
            double zoneHeight = this._zone.Height;

            // Uses the larger ratio so the canvas fits both limits. Example: a 1920x1080 zone
            // gives 1.8 and about 2.803, so scaleFactor is about 2.803 and the canvas is 685 by
            // about 385. A zone smaller than the limits gets a factor below 1 and is enlarged.
            double yScale = zoneHeight / this.maxCanvasHeight;
            double xScale = zoneWidth / this.canvasWidth;

            if (yScale > xScale)
            {
                scaleFactor = yScale;
            }
            else
            {
                scaleFactor = xScale;
            }
            this.canvasLiveText.Height = zoneHeight / scaleFactor;
            this.canvasLiveText.Width = zoneWidth / scaleFactor;

            // CompleteInitialization draws items, so it must come after the scale and canvas size
            // are set above.
            CompleteInitialization(zoneWidth, zoneHeight);
        }

        /// <summary>
        /// Update the image shown behind the live text.
        /// </summary>
        private void UpdateBackgroundImage()
        {
            double SrcWidth = 0.0;
            double SrcHeight = 0.0;

            BitmapSource bitmapSource = null;

            BitmapImage bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            // This Uri kind needs an absolute path; the path from the file dialog or the
            // constructor is used as given.
            bitmapImage.UriSource = new Uri(this._backgroundImageFilePath, UriKind.Absolute);
            bitmapImage.EndInit();
            this.imgMedia.Source = bitmapImage;

            bitmapSource = bitmapImage;
            // Pixel dimensions are used, so the preview layout does not depend on the image's DPI.
            SrcWidth = bitmapImage.PixelWidth;
            SrcHeight = bitmapImage.PixelHeight;

            InitializeGraphics(SrcWidth, SrcHeight, bitmapSource);

            // The clear button is enabled whenever an image has been loaded.
            this.btnClearImageFile.IsEnabled = (true);
        }

        private void ScaleBackgroundImageToFit(double imageWidth, double imageHeight, double zoneWidth, double zoneHeight)
        {
            double xOffset = 0.0;
            double yOffset = 0.0;

            //
            // Assumes image4Size.Width > zoneSize.Width (or Height), 
            // so should take place only in if statement below.
            //
            double yScaleDown = imageWidth / zoneWidth;
            // yScaleDown holds the width ratio and xScaleDown the height ratio of image to zone.
            // The larger ratio decides which side fills the canvas, and the other side is
            // centered.
            double xScaleDown = imageHeight / zoneHeight;

            // Example: a 3840x1080 image in a 1920x1080 zone gives ratios 2 and 1. The image spans
            // the canvas width and is 540 zone pixels high, drawn at 540 / scaleFactor and
            // centered vertically.
            if (yScaleDown > xScaleDown)
            {
                xOffset = 0.0;

                double height = imageHeight / yScaleDown;
                this.imgMedia.Width = this.canvasLiveText.Width;
                this.imgMedia.Height = height / scaleFactor;

                yOffset = (this.canvasLiveText.Height - this.imgMedia.Height) / 2.0;
            }
            else
            {
                yOffset = 0.0;

                double width = imageWidth / xScaleDown;
                this.imgMedia.Height = this.canvasLiveText.Height;
                this.imgMedia.Width = width / scaleFactor;

                xOffset = (this.canvasLiveText.Width - this.imgMedia.Width) / 2.0;
            }

            // The offsets are already in canvas units, because they come from canvas and image
            // sizes that were divided by scaleFactor.
            this.imgMedia.SetValue(Canvas.TopProperty, yOffset);
            this.imgMedia.SetValue(Canvas.LeftProperty, xOffset);
        }


        private void InitializeGraphics(double imageWidth, double imageHeight, BitmapSource bitmapSource)
        {
            //
            // Note - don't scale up images, always center on layout region.
            //
            double zoneWidth = this._zone.Width;
            double zoneHeight = this._zone.Height;

            double xOffset = 0.0;
            double yOffset = 0.0;

            // The pixel size is recorded for BackgroundImageSize even when the mode matches none
            // of the branches below.
            this._backgroundImageSize.Width = imageWidth;
            this._backgroundImageSize.Height = imageHeight;

            // In Center Image mode, an image larger than the zone in either direction is scaled to
            // fit, and a smaller one keeps its pixel size and is centered. Example: an 800x600
            // image in a 1920x1080 zone at scale 2.803 sits about 200 canvas units from the left
            // and 86 from the top. Scale to Fit and Scale to Fill and Crop both use the fit
            // scaling.
            if (_scaleMode == "Center Image")
            {
                // need to consider case where image is larger than region
                if ((imageWidth > zoneWidth) || (imageHeight > zoneHeight))
                {
                    ScaleBackgroundImageToFit(imageWidth, imageHeight, zoneWidth, zoneHeight);
                }
                else
                {
                    xOffset = (zoneWidth - imageWidth) / 2.0 / scaleFactor;
                    yOffset = (zoneHeight - imageHeight) / 2.0 / scaleFactor;

                    this.imgMedia.Width = imageWidth / scaleFactor;
                    this.imgMedia.Height = imageHeight / scaleFactor;

                    imgMedia.SetValue(Canvas.TopProperty, yOffset);
                    imgMedia.SetValue(Canvas.LeftProperty, xOffset);
                }
            }
            else if (_scaleMode == "Scale to Fill")
            {
                // scale image to fill region, ignore aspect ratio
                this.imgMedia.Stretch = System.Windows.Media.Stretch.Fill;
                // Fill stretches the image over the whole canvas regardless of aspect ratio.
                this.imgMedia.Width = this.canvasLiveText.Width;
                this.imgMedia.Height = this.canvasLiveText.Height;
            }
            else if ((_scaleMode == "Scale to Fit") || (_scaleMode == "Scale to Fill and Crop"))
            {
                // scale image down to fit
                ScaleBackgroundImageToFit(imageWidth, imageHeight, zoneWidth, zoneHeight);
            }
        }

        private void textItemContainer_Paint()
        {
            // UpdateDisplay takes canvas units, so each zone value is divided by scaleFactor and
            // truncated to an int. Example: an X of 480 at scale 2.803 becomes 171.
            this._textItemContainer.UpdateDisplay((int)(this._textItemContainer.X / scaleFactor), (int)(this._textItemContainer.Y / scaleFactor), (int)(this._textItemContainer.Width / scaleFactor),
                (int)(this._textItemContainer.Height / scaleFactor), true);

            // The four dimension boxes are then refreshed from the container, so every caller that
            // paints also brings the form up to date.
            this.UpdateTextItemDimensions();
        }

        private void UpdateTextItemDimensions()
        {
            // While an item is selected, the boxes show the container values truncated to
            // integers; otherwise they are blanked.
            if (this._textItemSelected)
            {
                this.txtBoxTextItemXStart.Text = ((int)this._textItemContainer.X).ToString();
                this.txtBoxTextItemYStart.Text = ((int)this._textItemContainer.Y).ToString();
                this.txtBoxTextItemWidth.Text = ((int)this._textItemContainer.Width).ToString();
                this.txtBoxTextItemHeight.Text = ((int)this._textItemContainer.Height).ToString();
            }
            else
            {
                this.txtBoxTextItemXStart.Text = "";
                this.txtBoxTextItemYStart.Text = "";
                this.txtBoxTextItemWidth.Text = "";
                this.txtBoxTextItemHeight.Text = "";
            }
        }

        private bool CaptureActiveTextItemData()
        {
            //
            // Write current edit state into a _allTextItem object.
            //
            if (_activeTextItemIndex >= 0)
            {
                // Nothing happens when no item is active. Otherwise the container rectangle, in
                // zone pixels, becomes the item's rectangle, and the spec is rebuilt from
                // whichever controls match the current text type.
                TextItem textItem = _allTextItems[_activeTextItemIndex];

                textItem.X = this._textItemContainer.X;
                textItem.Y = this._textItemContainer.Y;
                textItem.Width = this._textItemContainer.Width;
                textItem.Height = this._textItemContainer.Height;

                //
                // Live Text Data Encapsulation
                //

                if (cbTextType.SelectedIndex == (int)TextItemType.ConstantText)
                {
                    //
                    // Constant Text
                    //
                    textItem.TextItemSpec = new TextItemConstant { Text = txtBoxTextString.Text };
                }
                else
                {
                    if (cbTextType.SelectedIndex == (int)TextItemType.SystemVariable)
                    {
                        //
                        // System Variable
                        //

                        ComboBoxItem item = (ComboBoxItem)cbTextSystemVariable.Items[cbTextSystemVariable.SelectedIndex];
                        // The system variable comes from the selected entry's Tag, converted to
                        // the enum, not from the entry's position in the list.
                        TextItemSystemVariable.SystemVariableType systemVariable = (TextItemSystemVariable.SystemVariableType)Convert.ToInt16(item.Tag);
                        textItem.TextItemSpec = new TextItemSystemVariable { SystemVariable = systemVariable };
                    }
                    else if (cbTextType.SelectedIndex == (int)TextItemType.LiveData)
                    {
                        //
                        // Live Data
                        //

                        string selectedDataFeedName = GetLiveDataFeedNameValue();
                        string currentText = string.Empty;
                        // Fetched preview text is kept only when the item already held a live-data
                        // spec; switching from another kind starts with empty text.
                        if (textItem.TextItemSpec is TextItemLiveTextDataEntry)
                        {
                            currentText = (textItem.TextItemSpec as TextItemLiveTextDataEntry).CurrentText;
                        }
                        if (this.rbLiveTextDataTitle.IsChecked.Value)
                        {
                            textItem.TextItemSpec = new TextItemTitledLiveTextDataEntry 
                                { LiveDataFeedName = selectedDataFeedName, Title = txtBoxLiveTextDataTitle.Text, CurrentText = currentText };
                        }
                        else
                        {
                            textItem.TextItemSpec = new TextItemIndexedLiveTextDataEntry
                                { LiveDataFeedName = selectedDataFeedName, Index = txtBoxLiveTextDataIndex.Text, CurrentText = currentText };
                        }
                    }
                    else if (cbTextType.SelectedIndex == (int)TextItemType.MediaCounter)
                    {
                        //
                        // Media File Counter
                        //
                        if (cbTextMediaCounters.SelectedIndex >= 0)
                        {
                            // Reached only when a media file is selected. With nothing selected,
                            // the item keeps its previous spec, which may be of another kind.
                            ComboBoxItem item = (ComboBoxItem)cbTextMediaCounters.Items[cbTextMediaCounters.SelectedIndex];
                            textItem.TextItemSpec = new TextItemMediaCounter { FileName = (string)item.Content };
                        }
                    }
                    else
                    {
                        //
                        // User Variable
                        //
                        if (cbTextUserVariables.SelectedIndex >= 0)
                        {
                            // The same rule applies here: with no user variable selected, the
                            // previous spec is kept.
                            ComboBoxItem item = (ComboBoxItem)cbTextUserVariables.Items[cbTextUserVariables.SelectedIndex];
                            textItem.TextItemSpec = new TextItemUserVariable { Name = (string)item.Content };
                        }
                    }
                }

                //
                // Apply Widget changes
                //

                textItem.TextWidget = this._textWidget;
                textItem.Widget = this._widget;
                textItem.BackgroundColorSpecified = this._backgroundColorSpecified;
            }

            return true;
        }

        private void canvasLiveText_MouseDown(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            //
            // Find the live text item under the mouse.
            //
            canvasLiveText.Focusable = true;
            // Focusing the canvas moves focus off any dimension or text box, which first runs that
            // box's LostKeyboardFocus update.
            bool result = canvasLiveText.Focus();

            // Capturing the mouse keeps MouseMove and MouseUp coming to the canvas even when the
            // pointer leaves it during a drag.
            System.Windows.Input.Mouse.Capture(canvasLiveText);

            double mouseX = e.GetPosition(canvasLiveText).X;
            double mouseY = e.GetPosition(canvasLiveText).Y;

            // Canvas positions multiplied by scaleFactor give zone pixels, the unit the item
            // rectangles use.
            double scaledMouseX = mouseX * scaleFactor;
            double scaledMouseY = mouseY * scaleFactor;

            Point pt = new Point(scaledMouseX, scaledMouseY);

            //
            // A point over a live text item, user is trying to move or resize the item, not select a new item.
            //
            if (_textItemSelected)
            {
                // A click inside the selected item keeps it selected, so the code below can move
                // or resize it. A click elsewhere drops the selection and falls through to a fresh
                // search.
                Rect rect = new Rect((int)_textItemContainer.X, (int)_textItemContainer.Y,
                            (int)_textItemContainer.Width, (int)_textItemContainer.Height);

                if (rect.Contains(pt))
                {
                    _textItemSelected = true;
                }                
                else
                {
                    _textItemSelected = false;
                }
            }

            if (_textItemSelected == false)
            {
                bool itemFoundUnderMouse = false;
                
                // The old active item's edits are saved before the active index is reset.
                bool captureSucceeded = CaptureActiveTextItemData();
                if (!captureSucceeded)
                    return;

                //
                // Search all live texts to determine if any are under the point
                // that the user clicked.  If so mark it active.
                //
                int index = 0;
                _activeTextItemIndex = -1;						// restart search
                // Items are tested in list order and the first hit wins, so where items overlap,
                // the earlier one is picked. A click on empty space leaves no item active.
                foreach (TextItem _textItem in _allTextItems)
                {
                    Rect rect = new Rect((int)_textItem.X, (int)_textItem.Y,
                        (int)_textItem.Width, (int)_textItem.Height);

                    if (rect.Contains(pt))
                    {
                        _activeTextItemIndex = index;
                        itemFoundUnderMouse = true;
                        break;
                    }

                    index++;
                }

                // All other items are redrawn, then the hit item is loaded into the form and into
                // a new container. DrawSelectedTextItem paints while the flag is still false, so
                // the boxes stay blank until the flag is set and Paint runs again below.
                this.DrawUnselectedTextItems();

                if (_activeTextItemIndex >= 0)
                {
                    this.DrawSelectedTextItem();
                }

                _textItemSelected = itemFoundUnderMouse;

                this.textItemContainer_Paint();
            }

            // Sets the cursor for the pointer position, and the check below reads that cursor to
            // decide whether a drag starts.
            UpdateMouseUse(scaledMouseX, scaledMouseY, mouseX, mouseY);

            //if they are using the mouse, we'll decide which mouse message we
            //need to intercept
            if (this.canvasLiveText.Cursor != System.Windows.Input.Cursors.Arrow)
            {
                // A cursor other than the arrow means the press landed on the item or on a handle.
                // The press point and the rectangle are saved as anchors for MouseMove.
                bUsingMouse = true;

                ptLast.X = e.GetPosition(canvasLiveText).X;
                ptLast.Y = e.GetPosition(canvasLiveText).Y;

                anchorPt.X = e.GetPosition(canvasLiveText).X;
                anchorPt.Y = e.GetPosition(canvasLiveText).Y;

                anchorX = this._textItemContainer.X;
                anchorY = this._textItemContainer.Y;
                anchorWidth = this._textItemContainer.Width;
                anchorHeight = this._textItemContainer.Height;
            }
        }

        /// <summary>
        /// Each of these setters writes the container, shows the value in its box and repaints.
        /// Paint then rewrites the box with the truncated value, or blanks it if nothing is
        /// selected.
        /// </summary>
        private double X
        {
            set
            {
                this._textItemContainer.X = value;
                this.txtBoxTextItemXStart.Text = value.ToString();
                this.textItemContainer_Paint();
            }
        }

        private double Y
        {
            set
            {
                this._textItemContainer.Y = value;
                this.txtBoxTextItemYStart.Text = value.ToString();
                this.textItemContainer_Paint();
            }
        }

        private double TextItemWidth
        {
            set
            {
                this._textItemContainer.Width = value;
                this.txtBoxTextItemWidth.Text = value.ToString();
                this.textItemContainer_Paint();
            }
        }

        private double TextItemHeight
        {
            set
            {
                this._textItemContainer.Height = value;
                this.txtBoxTextItemHeight.Text = value.ToString();
                this.textItemContainer_Paint();
            }
        }

        private void UpdateMouseUse(double scaledX, double scaledY, double mouseX, double mouseY)
        {
            // With no selection there is nothing to drag, so the cursor stays the arrow.
            if (_textItemSelected == false)
            {
                this.canvasLiveText.Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }

            //if we're not tracking the mouse, see if we need to assign a mouse value
            this.mouseUse = MouseInactive;

            scaledHotZoneSize = hotZoneSize * scaleFactor;

            // A point anywhere in the item rectangle, in zone pixels, means move.
            Rect rect = new Rect((int)_textItemContainer.X, (int)_textItemContainer.Y,
                (int)_textItemContainer.Width, (int)_textItemContainer.Height);

            if (rect.Contains(new Point(scaledX, scaledY)))
            {
                this.mouseUse = MoveAll;
            }

            // Handle rectangles are tested with the unscaled canvas position. Corners come before
            // edge midpoints, so where they overlap a corner wins, and any handle hit overrides
            // the move set above.
            Point pt = new Point(mouseX, mouseY);

            if (this._textItemContainer.RectUpperLeft.Contains(pt))
            {
                this.mouseUse = ResizeUpperLeft;
            }
            else if (this._textItemContainer.RectUpperRight.Contains(pt))
            {
                this.mouseUse = ResizeUpperRight;
            }
            else if (this._textItemContainer.RectLowerRight.Contains(pt))
            {
                this.mouseUse = ResizeLowerRight;
            }
            else if (this._textItemContainer.RectLowerLeft.Contains(pt))
            {
                this.mouseUse = ResizeLowerLeft;
            }
            else if (this._textItemContainer.RectMiddleTop.Contains(pt))
            {
                this.mouseUse = ResizeTop;
            }
            else if (this._textItemContainer.RectMiddleBottom.Contains(pt))
            {
                this.mouseUse = ResizeBottom;
            }
            else if (this._textItemContainer.RectMiddleLeft.Contains(pt))
            {
                this.mouseUse = ResizeLeft;
            }
            else if (this._textItemContainer.RectMiddleRight.Contains(pt))
            {
                this.mouseUse = ResizeRight;
            }

            // Opposite corners share a diagonal cursor: upper-left with lower-right, and
            // upper-right with lower-left.
            switch (this.mouseUse)
            {
                case MouseInactive:										// we're use it, so set to the arrow cursor
                    this.canvasLiveText.Cursor = System.Windows.Input.Cursors.Arrow;
                    break;

                case MoveAll:											// mouse is over the zone, but not near the corners. Cursor is size all
                    this.canvasLiveText.Cursor = System.Windows.Input.Cursors.SizeAll;
                    break;

                case ResizeTop:										// mouse is over the hotzone area around the zone. Cursor is size vertical
                    this.canvasLiveText.Cursor = System.Windows.Input.Cursors.SizeNS;
                    break;

                case ResizeBottom:										// mouse is over the hotzone area around the zone. Cursor is size vertical
                    this.canvasLiveText.Cursor = System.Windows.Input.Cursors.SizeNS;
                    break;

                case ResizeLeft:										// mouse is over the hotzone area around the zone. Cursor is size horizonal
                    this.canvasLiveText.Cursor = System.Windows.Input.Cursors.SizeWE;
                    break;

                case ResizeRight:										// mouse is over the hotzone area around the zone. Cursor is size horizonal
                    this.canvasLiveText.Cursor = System.Windows.Input.Cursors.SizeWE;
                    break;

                case ResizeUpperLeft:									// mouse is over one of the corners, so we're going to resize. Cursor is relative to which corner
                    this.canvasLiveText.Cursor = System.Windows.Input.Cursors.SizeNWSE;
                    break;

                case ResizeUpperRight:									// mouse is over one of the corners, so we're going to resize. Cursor is relative to which corner
                    this.canvasLiveText.Cursor = System.Windows.Input.Cursors.SizeNESW;
                    break;

                case ResizeLowerLeft:									// mouse is over one of the corners, so we're going to resize. Cursor is relative to which corner
                    this.canvasLiveText.Cursor = System.Windows.Input.Cursors.SizeNESW;
                    break;

                case ResizeLowerRight:									// mouse is over one of the corners, so we're going to resize. Cursor is relative to which corner
                    this.canvasLiveText.Cursor = System.Windows.Input.Cursors.SizeNWSE;
                    break;
            }       
        }

        private void canvasLiveText_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            if (_textItemSelected == false)
            {
                this.canvasLiveText.Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }

            double mouseX = e.GetPosition(canvasLiveText).X;
            double mouseY = e.GetPosition(canvasLiveText).Y;

            double scaledMouseX = mouseX * scaleFactor;
            double scaledMouseY = mouseY * scaleFactor;

            // Without an active drag, movement only gives hover feedback through the cursor.
            if (!bUsingMouse)
            {
                // see if the user is using the mouse
                this.UpdateMouseUse(scaledMouseX, scaledMouseY, mouseX, mouseY);
                return;
            }

            // Deltas are measured from the press point and converted to zone pixels. Example: a
            // 10-unit move at scale 2.803 is about 28 zone pixels.
            double deltaX = (mouseX - anchorPt.X) * scaleFactor;
            double deltaY = (mouseY - anchorPt.Y) * scaleFactor;

            // These start at the current rectangle, so any side the chosen mode does not change
            // keeps its value.
            double newX = this._textItemContainer.X;
            double newY = this._textItemContainer.Y;
            double newWidth = this._textItemContainer.Width;
            double newHeight = this._textItemContainer.Height;

            switch (this.mouseUse)
            {
                case MoveAll:
                    // A move keeps the size and clamps the position inside the zone. Example:
                    // anchorX 1500, width 480 and a delta of 100 give 1600, and 1600 + 480 passes
                    // 1920, so X becomes 1440.
                    newX = anchorX + deltaX;
                    if (newX < 0.0)
                    {
                        newX = 0.0;
                    }
                    else if (newX + newWidth >= this._zone.Width)
                    {
                        newX = this._zone.Width - newWidth;
                    }

                    newY = anchorY + deltaY;
                    if (newY < 0.0)
                    {
                        newY = 0.0;
                    }
                    else if (newY + newHeight >= this._zone.Height)
                    {
                        newY = this._zone.Height - newHeight;
                    }
                    break;

                // Corner modes combine one horizontal and one vertical edge helper. The left and
                // top helpers can move the position, while the right and bottom ones change only
                // the size from the current position.
                case ResizeUpperLeft:
                    DragLeftEdge(deltaX, ref newX, ref newWidth);
                    DragTopEdge(deltaY, ref newY, ref newHeight);
                    break;

                case ResizeUpperRight:
                    DragRightEdge(deltaX, newX, ref newWidth);
                    DragTopEdge(deltaY, ref newY, ref newHeight);
                    break;

                case ResizeLowerLeft:
                    DragLeftEdge(deltaX, ref newX, ref newWidth);
                    DragBottomEdge(deltaY, newY, ref newHeight);
                    break;

                case ResizeLowerRight:
                    DragRightEdge(deltaX, newX, ref newWidth);
                    DragBottomEdge(deltaY, newY, ref newHeight);
                    break;

                case ResizeLeft:
                    DragLeftEdge(deltaX, ref newX, ref newWidth);
                    break;

                case ResizeRight:
                    DragRightEdge(deltaX, newX, ref newWidth);
                    break;

                case ResizeTop:
                    DragTopEdge(deltaY, ref newY, ref newHeight);
                    break;

                case ResizeBottom:
                    DragBottomEdge(deltaY, newY, ref newHeight);
                    break;
            }

            // The rectangle is written back; then the text visual is resized, moved and given a
            // recomputed font size from the active item's widget before the container is
            // repainted.
            this._textItemContainer.X = newX;
            this._textItemContainer.Y = newY;
            this._textItemContainer.Width = newWidth;
            this._textItemContainer.Height = newHeight;

            string rotation = this._allTextItems[_activeTextItemIndex].TextWidget.Rotation;

            this._textItemContainer.TextItemVisual.UpdateDimensions(this._textItemContainer.Width, this._textItemContainer.Height, this.scaleFactor, rotation);
            this._textItemContainer.TextItemVisual.UpdateLocation(this._textItemContainer.X, this._textItemContainer.Y, this.scaleFactor);
            this._textItemContainer.TextItemVisual.UpdateFontSize(this._allTextItems[_activeTextItemIndex].Widget.FontSize, this._textItemContainer.Width, this._textItemContainer.Height, this.scaleFactor, rotation, 1);

            this.textItemContainer_Paint();
        }

        private void DragLeftEdge(double deltaX, ref double newX, ref double newWidth)
        {
            // The right edge stays at anchorX + anchorWidth. Example: an anchor at 20 with width
            // 100 and a delta of -30 gives X -10, so the delta is cut to -20, X becomes 0 and the
            // width 120.
            newX = anchorX + deltaX;
            if (newX < 0.0)
            {
                deltaX -= newX;
                newX = 0.0;
            }

            newWidth = anchorWidth - deltaX;
            // Past the minimum, the width snaps to 15 and X moves so that the right edge stays
            // put. Example: a delta of 95 gives X 115 and width 5, corrected to X 105 and width
            // 15, with the right edge still at 120.
            if (newWidth <= _minRegionWidth - 1.0)
            {
                newX = newX + newWidth - _minRegionWidth;
                newWidth = _minRegionWidth;
            }
        }

        private void DragRightEdge(double deltaX, double x, ref double newWidth)
        {
            // The left edge stays at x. Reaching the zone's right edge caps the width; otherwise a
            // width of 14 or less snaps to 15. Example: x 1500, anchor width 400 and a delta of
            // 100 in a 1920 zone give 500, capped to 420.
            newWidth = anchorWidth + deltaX;
            if (x + newWidth >= this._zone.Width)
            {
                newWidth = this._zone.Width - x;
            }
            else if (newWidth <= _minRegionWidth - 1.0)
            {
                newWidth = _minRegionWidth;
            }
        }

        private void DragTopEdge(double deltaY, ref double newY, ref double newHeight)
        {
            // The vertical counterpart of DragLeftEdge: the bottom edge stays at anchorY +
            // anchorHeight, Y is kept at 0 or more, and the height does not drop below 15.
            newY = anchorY + deltaY;
            if (newY < 0.0)
            {
                deltaY -= newY;
                newY = 0.0;
            }

            newHeight = anchorHeight - deltaY;
            if (newHeight <= _minRegionHeight - 1.0)
            {
                newY = newY + newHeight - _minRegionHeight;
                newHeight = _minRegionHeight;
            }
        }

        private void DragBottomEdge(double deltaY, double y, ref double newHeight)
        {
            // The vertical counterpart of DragRightEdge: the height is capped at the zone bottom,
            // and otherwise kept at 15 or more.
            newHeight = anchorHeight + deltaY;
            if (y + newHeight >= this._zone.Height)
            {
                newHeight = this._zone.Height - y;
            }
            else if (newHeight <= _minRegionHeight - 1.0)
            {
                newHeight = _minRegionHeight;
            }
        }

        private void DrawUnselectedTextItems()
        {
            // Keeps the canvas's first child and removes the rest, clearing earlier drawings
            // including the active container's. Callers create a new container afterwards when
            // they need one.
            this.canvasLiveText.Children.RemoveRange(1, this.canvasLiveText.Children.Count - 1);

            int index = 0;
            foreach (TextItem textItem in _allTextItems)
            {
                // The active item is skipped here because it is drawn through _textItemContainer.
                if (_activeTextItemIndex != index)
                {
                    Rectangle rect = new Rectangle();
                    // Each inactive item gets a half-transparent gray box in canvas units, plus
                    // its text drawn by DrawInactiveTextItem.
                    rect.Width = textItem.Width / scaleFactor;
                    rect.Height = textItem.Height / scaleFactor;

                    rect.SetValue(Canvas.LeftProperty, textItem.X / scaleFactor);
                    rect.SetValue(Canvas.TopProperty, textItem.Y / scaleFactor);

                    rect.StrokeThickness = 2;
                    rect.Fill = new SolidColorBrush(Color.FromArgb(128, 211, 211, 211));

                    this.canvasLiveText.Children.Add(rect);

                    DrawInactiveTextItem(textItem);
                }

                index++;
            }            
        }

        /// <summary>
        /// Called once the canvas has been sized; creates a default text item if none exists
        /// and shows the active text item.
        /// </summary>
        private void CompleteInitialization(double zoneWidth, double zoneHeight)
        {
            TextItem textItem = null;

            // Draws every item except the active one first, then builds the container for the
            // active one.
            this.DrawUnselectedTextItems();

            this._textItemContainer = new TextItemContainer(this.canvasLiveText);

            // No active item means the dialog was opened with no items. A default item is created
            // using the same size rule as btnAddTextItem_Click, with empty constant text and
            // formatting from preferences.
            if (this._activeTextItemIndex < 0)
            {
                this._textItemContainer.X = 0.0;
                this._textItemContainer.Y = 0.0;
                this._textItemContainer.Width = this._zone.Width / 4;

                if (this._zone.Height >= 64)
                {
                    this._textItemContainer.Height = 64.0;
                }
                else
                {
                    this._textItemContainer.Height = this._zone.Height;
                }

                if (Sign.CurrentSign.MonitorOrientation == MonitorOrientation.Portrait)
                {
                    this._textItemContainer.Width = this._textItemContainer.Height;
                    this._textItemContainer.Height = this._zone.Width / 4;
                }

                textItem = new TextItem
                {
                    X = 0.0,
                    Y = 0.0,
                    Width = this._textItemContainer.Width,
                    Height = this._textItemContainer.Height,
                    TextItemSpec = new TextItemConstant { Text = string.Empty }
                };

                TextWidget tw;
                Widget w;
                bool backgroundColorSpecified;
                CreateWidgetsFromUserPreferences(out tw, out w, out backgroundColorSpecified);

                textItem.TextWidget = tw;
                textItem.Widget = w;
                textItem.BackgroundColorSpecified = backgroundColorSpecified;

                this._allTextItems.Add(textItem);
                this._activeTextItemIndex = this._allTextItems.Count - 1;
            }

            // From here on, the active item, whether given or newly made, is loaded into the
            // container and the form.
            textItem = this._allTextItems[this._activeTextItemIndex];

            this._textItemContainer.X = textItem.X;
            this._textItemContainer.Y = textItem.Y;
            this._textItemContainer.Width = textItem.Width;
            this._textItemContainer.Height = textItem.Height;

            //
            // Live Text Data Encapsulation
            //

            if (textItem.TextItemSpec is TextItemConstant)
            {
                this.cbTextType.SelectedIndex = (int)TextItemType.ConstantText;

                this.txtBoxTextString.Visibility = Visibility.Visible;
                this.cbTextSystemVariable.Visibility = Visibility.Hidden;
                this.gridLiveTextDataSpec.Visibility = Visibility.Hidden;
                this.cbTextMediaCounters.Visibility = Visibility.Hidden;
                this.cbTextUserVariables.Visibility = Visibility.Hidden;

                TextItemConstant textItemConstant = textItem.TextItemSpec as TextItemConstant;
                this.txtBoxTextString.Text = textItemConstant.Text;
            }
            else if (textItem.TextItemSpec is TextItemSystemVariable)
            {
                cbTextType.SelectedIndex = (int)TextItemType.SystemVariable;

                txtBoxTextString.Visibility = Visibility.Hidden;
                cbTextSystemVariable.Visibility = Visibility.Visible;
                gridLiveTextDataSpec.Visibility = Visibility.Hidden;
                cbTextMediaCounters.Visibility = Visibility.Hidden;
                cbTextUserVariables.Visibility = Visibility.Hidden;

                TextItemSystemVariable textItemSystemVariable = textItem.TextItemSpec as TextItemSystemVariable;
                // Maps the enum to list positions 0, 1 and 2, which must match the order of the
                // entries in the system variable combo box.
                switch (textItemSystemVariable.SystemVariable)
                {
                    case TextItemSystemVariable.SystemVariableType.SerialNumber:
                        cbTextSystemVariable.SelectedIndex = 0;
                        break;

                    case TextItemSystemVariable.SystemVariableType.FirmwareVersion:
                        cbTextSystemVariable.SelectedIndex = 1;
                        break;

                    case TextItemSystemVariable.SystemVariableType.ScriptVersion:
                        cbTextSystemVariable.SelectedIndex = 2;
                        break;
                }
            }
            else if (textItem.TextItemSpec is TextItemTitledLiveTextDataEntry || textItem.TextItemSpec is TextItemIndexedLiveTextDataEntry)
            {
                // The type combo box is set before the detail fields because its SelectionChanged
                // handler resets the feed and index fields; writing the fields afterwards keeps
                // the item's own values.
                cbTextType.SelectedIndex = (int)TextItemType.LiveData;

                txtBoxTextString.Visibility = Visibility.Hidden;
                cbTextSystemVariable.Visibility = Visibility.Hidden;
                gridLiveTextDataSpec.Visibility = Visibility.Visible;
                cbTextMediaCounters.Visibility = Visibility.Hidden;
                cbTextUserVariables.Visibility = Visibility.Hidden;

                if (textItem.TextItemSpec is TextItemTitledLiveTextDataEntry)
                {
                    rbLiveTextDataTitle.IsChecked = true;                    
                    txtBoxLiveTextDataTitle.Text = (textItem.TextItemSpec as TextItemTitledLiveTextDataEntry).Title;                    
                }
                else
                {
                    rbLiveTextDataIndex.IsChecked = true;
                    txtBoxLiveTextDataIndex.Text = (textItem.TextItemSpec as TextItemIndexedLiveTextDataEntry).Index;                    
                }

                SetLiveDataFeedNameValue((textItem.TextItemSpec as TextItemLiveTextDataEntry).LiveDataFeedName);
            }
            else if (textItem.TextItemSpec is TextItemMediaCounter)
            {
                cbTextType.SelectedIndex = (int)TextItemType.MediaCounter;

                txtBoxTextString.Visibility = Visibility.Hidden;
                cbTextSystemVariable.Visibility = Visibility.Hidden;
                gridLiveTextDataSpec.Visibility = Visibility.Hidden;
                cbTextMediaCounters.Visibility = Visibility.Visible;
                cbTextUserVariables.Visibility = Visibility.Hidden;

                TextItemMediaCounter textItemMediaCounter = textItem.TextItemSpec as TextItemMediaCounter;
                int index = 0;
                // Starts at -1, so a file name that is no longer in the list leaves nothing
                // selected instead of a stale choice.
                cbTextMediaCounters.SelectedIndex = -1;
                foreach (System.Object listItem in cbTextMediaCounters.Items)
                {
                    ComboBoxItem item = (ComboBoxItem)listItem;
                    if ((string)item.Content == textItemMediaCounter.FileName)
                    {
                        cbTextMediaCounters.SelectedIndex = index;
                        break;
                    }

                    index++;
                }
            }
            else
            {
                cbTextType.SelectedIndex = (int)TextItemType.UserVariable;

                txtBoxTextString.Visibility = Visibility.Hidden;
                cbTextSystemVariable.Visibility = Visibility.Hidden;
                gridLiveTextDataSpec.Visibility = Visibility.Hidden;
                cbTextMediaCounters.Visibility = Visibility.Hidden;
                cbTextUserVariables.Visibility = Visibility.Visible;

                TextItemUserVariable textItemUserVariable = textItem.TextItemSpec as TextItemUserVariable;
                int index = 0;
                cbTextUserVariables.SelectedIndex = -1;
                foreach (System.Object listItem in cbTextUserVariables.Items)
                {
                    ComboBoxItem item = (ComboBoxItem)listItem;
                    if ((string)item.Content == textItemUserVariable.Name)
                    {
                        cbTextUserVariables.SelectedIndex = index;
                        break;
                    }

                    index++;
                }
            }

            // The last live-data item in list order sets the default feed for items added later.
            foreach (TextItem innerTextItem in _allTextItems)
            {
                if (innerTextItem.TextItemSpec is TextItemLiveTextDataEntry)
                {
                    _lastLiveDataFeedName = (innerTextItem.TextItemSpec as TextItemLiveTextDataEntry).LiveDataFeedName;
                }
            }

            // The active item's own formatting objects become the shared fields.
            this._textWidget = textItem.TextWidget;
            this._widget = textItem.Widget;
            this._backgroundColorSpecified = textItem.BackgroundColorSpecified;

            this._textItemSelected = true;

            // From now on, a change of text type also redraws the active item.
            this._initializationComplete = true;

            this.textItemContainer_Paint();

            this.DrawActiveTextItem();
        }

        private string GetNextLiveTextDataFeedIndex()
        {
            // Returns one more than the highest numeric index among indexed live entries and
            // ignores non-numeric ones. Example: indexes 1, 3 and x give 4; with no indexed
            // entries the result is 1.
            int intIndex = 0;
            foreach (TextItem item in _allTextItems)
            {
                if (item.TextItemSpec is TextItemIndexedLiveTextDataEntry)
                {
                    string indexStr = (item.TextItemSpec as TextItemIndexedLiveTextDataEntry).Index;
                    Int32 tempIntIndex = 0;
                    if (Int32.TryParse(indexStr, out tempIntIndex))
                        if (tempIntIndex > intIndex)
                            intIndex = tempIntIndex;
                }
            }

            return (intIndex + 1).ToString();
        }

        private void btnSetTextParameters_Click(object sender, RoutedEventArgs e)
        {
            // Reuses the ticker-zone editing dialog, filling its fields from the active item's
            // formatting and hiding the ones that do not apply here.
            EditTickerZoneDlg editTickerZoneDlg = new EditTickerZoneDlg();

            editTickerZoneDlg.Owner = this;
            editTickerZoneDlg.DisplayTime = this._textWidget.Delay;
            editTickerZoneDlg.Rotation = this._textWidget.Rotation;
            editTickerZoneDlg.Alignment = this._textWidget.Alignment;

            editTickerZoneDlg.TextAppearance = this._textWidget.ScrollingMethod;
            editTickerZoneDlg.ForegroundTextColor = this._widget.ForegroundTextColor;
            editTickerZoneDlg.BackgroundTextColor = this._widget.BackgroundTextColor;
            editTickerZoneDlg.FontPath = this._widget.Font;
            editTickerZoneDlg.FontSize = this._widget.FontSize;

            editTickerZoneDlg.HideNumberOfLines();
            editTickerZoneDlg.HideTimeToDisplayEachLine();
            editTickerZoneDlg.HideTextAppearance();
            editTickerZoneDlg.HideBackgroundTextColor();
            editTickerZoneDlg.ShowFontSize();
            editTickerZoneDlg.HideAdvancedFields();

            editTickerZoneDlg.Title = BrightAuthorUtils.GetLocalizedString("EditTextParameters");

            editTickerZoneDlg.BackgroundColorSpecified = this._backgroundColorSpecified;

            // On OK the values are written into _textWidget and _widget in place. Because these
            // are the active item's own instances, the item changes at once, and the preview is
            // redrawn.
            bool? result = editTickerZoneDlg.ShowDialog();
            if (result == true)
            {
                this._textWidget.Delay = editTickerZoneDlg.DisplayTime;
                this._textWidget.Rotation = editTickerZoneDlg.Rotation;
                this._textWidget.Alignment = editTickerZoneDlg.Alignment;

                this._textWidget.ScrollingMethod = editTickerZoneDlg.TextAppearance;
                this._widget.ForegroundTextColor = editTickerZoneDlg.ForegroundTextColor;
                this._widget.BackgroundTextColor = editTickerZoneDlg.BackgroundTextColor;
                this._widget.Font = editTickerZoneDlg.FontPath;
                this._widget.FontSize = editTickerZoneDlg.FontSize;

                this._backgroundColorSpecified = editTickerZoneDlg.BackgroundColorSpecified;

                if (this._activeTextItemIndex >= 0)
                {
                    this.DrawActiveTextItem();
                }
            }
        }

        private void cbTextType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // The handler can run before every named control is assigned, as while the window's
            // markup is loading; these checks skip that case.
            if (txtBoxTextString == null || cbTextSystemVariable == null || cbTextMediaCounters == null || cbTextUserVariables == null)
                return;

            int selectedIndex = cbTextType.SelectedIndex;
            if (selectedIndex == -1)
                return;

            if (selectedIndex == (int)TextItemType.ConstantText)
            {
                this.txtBoxTextString.Visibility = Visibility.Visible;
                this.cbTextSystemVariable.Visibility = Visibility.Hidden;
                this.gridLiveTextDataSpec.Visibility = Visibility.Hidden;
                this.cbTextMediaCounters.Visibility = Visibility.Hidden;
                this.cbTextUserVariables.Visibility = Visibility.Hidden;
            }
            else if (selectedIndex == (int)TextItemType.SystemVariable)
            {
                this.txtBoxTextString.Visibility = Visibility.Hidden;
                this.cbTextSystemVariable.Visibility = Visibility.Visible;
                this.gridLiveTextDataSpec.Visibility = Visibility.Hidden;
                this.cbTextMediaCounters.Visibility = Visibility.Hidden;
                this.cbTextUserVariables.Visibility = Visibility.Hidden;
            }
            else if (selectedIndex == (int)TextItemType.LiveData)
            {
                this.txtBoxTextString.Visibility = Visibility.Hidden;
                this.cbTextSystemVariable.Visibility = Visibility.Hidden;
                this.gridLiveTextDataSpec.Visibility = Visibility.Visible;
                this.cbTextMediaCounters.Visibility = Visibility.Hidden;
                this.cbTextUserVariables.Visibility = Visibility.Hidden;
                
                // Switching to live data selects the first feed and, in index mode, proposes the
                // next free index.
                cbLiveDataFeedNames.SelectedIndex = 0;

                if (this.rbLiveTextDataIndex.IsChecked.Value)
                {
                    this.txtBoxLiveTextDataIndex.Text = GetNextLiveTextDataFeedIndex();
                }
            }
            else if (selectedIndex == (int)TextItemType.MediaCounter)
            {
                this.txtBoxTextString.Visibility = Visibility.Hidden;
                this.cbTextSystemVariable.Visibility = Visibility.Hidden;
                this.gridLiveTextDataSpec.Visibility = Visibility.Hidden;
                this.cbTextMediaCounters.Visibility = Visibility.Visible;
                this.cbTextUserVariables.Visibility = Visibility.Hidden;
            }
            else
            {
                this.txtBoxTextString.Visibility = Visibility.Hidden;
                this.cbTextSystemVariable.Visibility = Visibility.Hidden;
                this.gridLiveTextDataSpec.Visibility = Visibility.Hidden;
                this.cbTextMediaCounters.Visibility = Visibility.Hidden;
                this.cbTextUserVariables.Visibility = Visibility.Visible;
            }

            // After initialization, the active item is redrawn with the new type's text. During
            // setup, CompleteInitialization draws once at the end instead.
            if ( _initializationComplete) DrawActiveTextItem();
        }

        private void txtBoxTextString_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Each key release pushes the typed text to the preview. The item's spec is updated
            // later, by CaptureActiveTextItemData.
            _textItemContainer.TextItemVisual.UpdateText(txtBoxTextString.Text);            
        }


        private void txtBoxTextString_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            _textItemContainer.TextItemVisual.UpdateText(txtBoxTextString.Text);
        }

        public List<FenmeTecCmd> FenmeTecCmds
        {
            get { return this.fenmeTecCommands.FenmeTecCmds; }
            set 
            { 
                fenmeTecCommands.FenmeTecCmds = value;
                // A non-empty command list opens the advanced expander so the existing commands
                // are visible.
                if (value.Count > 0)
                {
                    this.expanderAdvanced.IsExpanded = true;
                }
            }
        }

        private bool ValidateLiveTextDataIndex(string indexStr)
        {
            if ( String.IsNullOrEmpty(indexStr) )
            {
                
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("IndexCantBeEmpty"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }
            
            // After the empty check, the text must pass PositiveIntegerRule with a minimum of 1.
            // Both failures show a message and return false.
            ValidationResult validationResult = new PositiveIntegerRule { Min = 1 }.Validate(indexStr, null);
                
            if (validationResult.ErrorContent != null)
            {                
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("IndexValueInvalid"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            return true;
        }

        private bool ValidateLiveTextDataTitle(string title)
        {
            if ( String.IsNullOrEmpty(title) )
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("TitleCantBeEmpty"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
                return false;
            }

            return true;
        }

        private List<string> ValidateLiveTextDataUrl(string url, List<TextItemLiveTextDataEntry> textItemLiveTextDataFeedEntries)
        {
            Dictionary<string, string> allContentByTitle = new Dictionary<string,string>();
            List<string> allContentByIndex = new List<string>();

            List<string> currentContent = new List<string>();

            try
            {
                XmlDocument doc = new XmlDocument();
                XmlReaderSettings settings = new XmlReaderSettings();
                // DTDs in the feed are ignored and no resolver is set on the reader settings.
                settings.DtdProcessing = DtdProcessing.Ignore;
                settings.XmlResolver = null;
                using (XmlReader reader = XmlReader.Create(url, settings))
                {
                    doc.Load(reader);
                }

                // Each item element adds its description to a positional list and to a
                // title-to-description map; a missing or repeated child element gives the
                // localized None text. A later item with the same title replaces the earlier one
                // in the map.
                XmlNodeList items = doc.GetElementsByTagName("item");
                foreach (XmlElement item in items)
                {
                    // GetElementsByTagName searches descendants at any depth, so nested elements
                    // of the same name are counted too.
                    XmlNodeList descriptions = item.GetElementsByTagName("description");
                    string description = string.Empty;
                    if (descriptions.Count == 1)
                    {
                        description = descriptions[0].InnerText;
                    }
                    else
                    {
                        description = BrightAuthorUtils.GetLocalizedString("None");
                    }
                    allContentByIndex.Add(description);

                    XmlNodeList titles = item.GetElementsByTagName("title");
                    string title = string.Empty;
                    if (titles.Count == 1)
                    {
                        title = titles[0].InnerText;
                    }
                    else
                    {
                        title = BrightAuthorUtils.GetLocalizedString("None");
                    }

                    allContentByTitle[title] = description;
                }

                // One result is produced per entry, in entry order. Example: for a feed with three
                // items, index 2 reads the second description and index 5 gives None.
                foreach (TextItemLiveTextDataEntry textItemLiveTextDataFeedEntry in textItemLiveTextDataFeedEntries)
                {
                    if (textItemLiveTextDataFeedEntry is TextItemTitledLiveTextDataEntry)
                    {
                        TextItemTitledLiveTextDataEntry titledLiveTextDataFeedItem = textItemLiveTextDataFeedEntry as TextItemTitledLiveTextDataEntry;
                        string description = string.Empty;
                        if (allContentByTitle.ContainsKey(titledLiveTextDataFeedItem.Title))
                        {
                            description = allContentByTitle[titledLiveTextDataFeedItem.Title];
                        }
                        else
                        {
                            description = BrightAuthorUtils.GetLocalizedString("None");
                        }
                        currentContent.Add(description);
                    }
                    else
                    {
                        TextItemIndexedLiveTextDataEntry indexedLiveTextDataFeedItem = textItemLiveTextDataFeedEntry as TextItemIndexedLiveTextDataEntry;
                        // The index text is converted here, outside the inner try, so a
                        // non-numeric index reaches the outer catch and the whole result becomes
                        // null.
                        int index = Convert.ToInt16(indexedLiveTextDataFeedItem.Index) - 1;
                        string description = string.Empty;
                        try
                        {
                            description = allContentByIndex[index];
                        }
                        catch
                        {
                            description = BrightAuthorUtils.GetLocalizedString("None");
                        }
                        finally
                        {
                            currentContent.Add(description);
                        }
                    }
                }
            }
            catch (Exception)
            {
                // Any failure to load or read the feed returns null, which callers report as an
                // invalid or unreachable feed.
                return null;
            }

            return currentContent;
        }

        private void btnValidateLiveTextDataFeed_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Checks only what the form currently shows, using a temporary entry. The saved items
            // are left alone, except for the active item's preview text.
            List<TextItemLiveTextDataEntry> textItemLiveTextDataFeedEntries = new List<TextItemLiveTextDataEntry>();

            TextItemLiveTextDataEntry textItemLiveTextDataFeedEntry = null;

            if (rbLiveTextDataTitle.IsChecked.Value)
            {
                if (!ValidateLiveTextDataTitle(txtBoxLiveTextDataTitle.Text)) return;
                
                TextItemTitledLiveTextDataEntry titledLiveTextDataFeedItem = new TextItemTitledLiveTextDataEntry { LiveDataFeedName = GetLiveDataFeedNameValue(), Title = txtBoxLiveTextDataTitle.Text, CurrentText = string.Empty };
                textItemLiveTextDataFeedEntries.Add(titledLiveTextDataFeedItem);
                textItemLiveTextDataFeedEntry = titledLiveTextDataFeedItem;
            }
            else
            {
                if ( !ValidateLiveTextDataIndex( txtBoxLiveTextDataIndex.Text ) ) return;
                                
                TextItemIndexedLiveTextDataEntry indexedLiveTextDataFeedItem = new TextItemIndexedLiveTextDataEntry { LiveDataFeedName = GetLiveDataFeedNameValue(), Index = txtBoxLiveTextDataIndex.Text, CurrentText = string.Empty };
                textItemLiveTextDataFeedEntries.Add(indexedLiveTextDataFeedItem);
                textItemLiveTextDataFeedEntry = indexedLiveTextDataFeedItem;
            }

            string liveTextDataUrl = textItemLiveTextDataFeedEntry.GetLiveTextDataUrlValue();
            
            // Local feeds cannot be checked, so they only get a warning.
            if ( BrightAuthorUtils.IsLocalDataFeed( liveTextDataUrl ) )
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("CantValidateLocalDataFeed"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Exclamation);
            }
            else
            {
                LiveDataFeed liveDataFeed = Sign.CurrentSign.LiveDataFeedSet.GetLiveDataFeed(textItemLiveTextDataFeedEntry.LiveDataFeedName);
                if (liveDataFeed == null)
                {
                    string format = BrightAuthorUtils.GetLocalizedString("CantAccessLiveTextData");
                    MessageBox.Show(string.Format(format, textItemLiveTextDataFeedEntry.LiveDataFeedName), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                    return;
                }

                if (liveDataFeed.IncludesPlugin)
                {                
                    if (!LiveDataFeed.ValidateLiveDataFeedUrl(liveTextDataUrl))
                    {
                        string format = BrightAuthorUtils.GetLocalizedString("CantAccessLiveTextData");
                        MessageBox.Show(string.Format(format, liveTextDataUrl), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }
                    else
                    {
                        MessageBox.Show(BrightAuthorUtils.GetLocalizedString("DataFeedAccessible"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Information);
                    }                                
                }
                else
                {
                    List<string> currentContent = ValidateLiveTextDataUrl(textItemLiveTextDataFeedEntry.GetLiveTextDataUrlValue(), textItemLiveTextDataFeedEntries);
                    if (currentContent == null)
                    {
                        string format = BrightAuthorUtils.GetLocalizedString("CantAccessLiveTextData");
                        MessageBox.Show(format);
                    }
                    else
                    {
                        if (_activeTextItemIndex >= 0)
                        {
                            // The single entry's content is shown on the canvas and is stored as
                            // the active item's CurrentText when that item already holds a
                            // live-data spec.
                            _textItemContainer.TextItemVisual.UpdateText(currentContent[0]);

                            TextItem textItem = _allTextItems[_activeTextItemIndex];

                            if (textItem.TextItemSpec is TextItemLiveTextDataEntry)
                            {
                                (textItem.TextItemSpec as TextItemLiveTextDataEntry).CurrentText = currentContent[0];
                            }
                        }

                        string str = BrightAuthorUtils.GetLocalizedString("LiveTextDataValidContent");
                        MessageBox.Show(str, BrightAuthorUtils.GetLocalizedString("LiveTextData"), MessageBoxButton.OK, MessageBoxImage.Information);
                    }
                }
            }
        }

        private void btnClearImageFile_Click(object sender, RoutedEventArgs e)
        {
            // Clears the path and the preview image, so BackgroundImageFilePath then reports an
            // empty path.
            this._backgroundImageFilePath = string.Empty;
            this.txtBoxImageFile.Text = string.Empty;
            this.btnClearImageFile.IsEnabled = false;
            this.imgMedia.Source = null;
        }

        private void cbTextSystemVariable_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Ignored while no item is active.
            if (this._activeTextItemIndex < 0) return;

            int selectedIndex = cbTextSystemVariable.SelectedIndex;
            if (selectedIndex == -1)
                return;

            string sampleTextSystemVariableText = string.Empty;

            // List positions map to sample texts (0 serial number, 1 firmware version, 2 script
            // version), matching the order used by CompleteInitialization and
            // DrawSelectedTextItem.
            switch (selectedIndex)
            {
                case 0:
                    sampleTextSystemVariableText = _sampleSerialNumber;
                    break;

                case 1:
                    sampleTextSystemVariableText = _sampleFirmwareVersion;
                    break;

                case 2:
                    sampleTextSystemVariableText = _sampleScriptVersion;
                    break;
            }

            if (_textItemContainer != null && _textItemContainer.TextItemVisual != null)
            {
                _textItemContainer.TextItemVisual.UpdateText(sampleTextSystemVariableText);
            }
        }

        private void btnUpdateLiveTextData_Click(object sender, System.Windows.RoutedEventArgs e)
        {
            // Saves the form first so the active item's current feed, title or index is used.
            CaptureActiveTextItemData();

            if (!ValidateLiveTextDataTextFields()) return;

            // Groups all live entries by URL so that each feed is fetched once and its results are
            // handed back in entry order.
            Dictionary<string, List<TextItemLiveTextDataEntry>> allDataFeeds = new Dictionary<string, List<TextItemLiveTextDataEntry>>();

            foreach (TextItem item in _allTextItems)
            {
                if (item.TextItemSpec is TextItemLiveTextDataEntry)
                {
                    TextItemLiveTextDataEntry textItemLiveTextDataFeedEntry = item.TextItemSpec as TextItemLiveTextDataEntry;
                    string liveTextDataUrl = textItemLiveTextDataFeedEntry.GetLiveTextDataUrlValue();
                    if (!allDataFeeds.ContainsKey(liveTextDataUrl))
                    {
                        List<TextItemLiveTextDataEntry> textItemLiveTextDataFeedEntries = new List<TextItemLiveTextDataEntry>();
                        textItemLiveTextDataFeedEntries.Add(textItemLiveTextDataFeedEntry);

                        allDataFeeds.Add(liveTextDataUrl, textItemLiveTextDataFeedEntries);
                    }
                    else
                    {
                        List<TextItemLiveTextDataEntry> textItemLiveTextDataFeedEntries = allDataFeeds[liveTextDataUrl];
                        textItemLiveTextDataFeedEntries.Add(textItemLiveTextDataFeedEntry);
                    }
                }
            }

            foreach (KeyValuePair<string, List<TextItemLiveTextDataEntry>> item2 in allDataFeeds)
            {
                string liveTextDataUrl = item2.Key;
                List<TextItemLiveTextDataEntry> textItemLiveTextDataFeedEntries = item2.Value;

                // Local feeds are skipped with a warning, and the remaining URLs are still
                // processed.
                if ( BrightAuthorUtils.IsLocalDataFeed( liveTextDataUrl ) )
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("CantValidateLocalDataFeed"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                    continue;
                }


                // A group is fetched only if every entry's feed is known and none includes a
                // plugin. An unknown feed name stops the whole update, while a plugin feed skips
                // only this group.
                bool liveDataFeedProcessingNotNeeded = true;

                foreach (TextItemLiveTextDataEntry textItemLiveTextDataFeedEntry in textItemLiveTextDataFeedEntries)
                {
                    TextItemLiveTextDataEntry tempTextItemLiveTextDataFeedEntry = textItemLiveTextDataFeedEntry;
                    LiveDataFeed liveDataFeed = Sign.CurrentSign.LiveDataFeedSet.GetLiveDataFeed(tempTextItemLiveTextDataFeedEntry.LiveDataFeedName);
                    if (liveDataFeed == null)
                    {
                        string format = BrightAuthorUtils.GetLocalizedString("CantAccessLiveTextData");
                        MessageBox.Show(string.Format(format, tempTextItemLiveTextDataFeedEntry.LiveDataFeedName), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Error);
                        return;
                    }

                    if (liveDataFeed.IncludesPlugin)
                    {
                        MessageBox.Show(BrightAuthorUtils.GetLocalizedString("CantProcessLiveDataFeed"), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        liveDataFeedProcessingNotNeeded = false;
                        break;
                    }
                }

                if (liveDataFeedProcessingNotNeeded)
                {
                    List<string> currentContent = ValidateLiveTextDataUrl(liveTextDataUrl, textItemLiveTextDataFeedEntries);
                    if (currentContent == null)
                    {
                        string format = BrightAuthorUtils.GetLocalizedString("LiveTextDataInvalidLong");
                        string str = string.Format(format, Environment.NewLine, liveTextDataUrl);

                        MessageBox.Show(str, BrightAuthorUtils.GetLocalizedString("LiveTextDataInvalid"), MessageBoxButton.OK, MessageBoxImage.Error);
                    }
                    else
                    {
                        for (int i = 0; i < textItemLiveTextDataFeedEntries.Count; i++)
                        {
                            // Results line up with the entries by position, because
                            // ValidateLiveTextDataUrl returns one string per entry.
                            textItemLiveTextDataFeedEntries[i].CurrentText = currentContent[i];
                        }                        
                    }
                }
            }

            // The redraw clears the canvas, so a new container is built at the same rectangle
            // before the active item is drawn again.
            DrawUnselectedTextItems();

            if (_activeTextItemIndex >= 0)
            {
                TextItemContainer tempTextItemContainer = new TextItemContainer(this.canvasLiveText);
                tempTextItemContainer.X = this._textItemContainer.X;
                tempTextItemContainer.Y = this._textItemContainer.Y;
                tempTextItemContainer.Width = this._textItemContainer.Width;
                tempTextItemContainer.Height = this._textItemContainer.Height;

                this._textItemContainer = tempTextItemContainer;

                this.textItemContainer_Paint();
                this.DrawActiveTextItem();
            }
        }

        private void DrawInactiveTextItem(TextItem textItem)
        {
            // Preview text comes from the saved spec: the constant text, a sample system value, or
            // the last fetched live text.
            string text = string.Empty;

            if (textItem.TextItemSpec is TextItemConstant)
            {
                TextItemConstant ticEntry = textItem.TextItemSpec as TextItemConstant;
                text = ticEntry.Text;
            }
            else if (textItem.TextItemSpec is TextItemSystemVariable)
            {
                TextItemSystemVariable tivEntry = textItem.TextItemSpec as TextItemSystemVariable;
                switch (tivEntry.SystemVariable)
                {
                    case TextItemSystemVariable.SystemVariableType.FirmwareVersion:
                        text = _sampleFirmwareVersion;
                        break;

                    case TextItemSystemVariable.SystemVariableType.ScriptVersion:
                        text = _sampleScriptVersion;
                        break;

                    case TextItemSystemVariable.SystemVariableType.SerialNumber:
                        text = _sampleSerialNumber;
                        break;
                }
            }
            else if (textItem.TextItemSpec is TextItemLiveTextDataEntry)
            {
                TextItemLiveTextDataEntry titedleEntry = textItem.TextItemSpec as TextItemLiveTextDataEntry;
                text = titedleEntry.CurrentText;
            }
            else
            {
                //
                // Only possibilities left are TextItemMediaCounter and TextItemUserVariable,
                // in which case the values aren't known.
                //
                text = "32";
            }

            // A new visual is built on the canvas for each call; DrawUnselectedTextItems clears
            // the canvas before it draws again.
            TextItemVisual textItemVisual = new TextItemVisual(this.canvasLiveText);

            // Position and size are passed in zone pixels together with scaleFactor, and the
            // formatting comes from this item's own widgets rather than from the active fields.
            textItemVisual.UpdateTextProperties(text, 1,
                textItem.X, textItem.Y, textItem.Width, textItem.Height, 
                scaleFactor,
                textItem.Widget.Font, textItem.Widget.FontSize, textItem.TextWidget.Alignment, textItem.TextWidget.Rotation,
                textItem.Widget.ForegroundTextColor, textItem.BackgroundColorSpecified, textItem.Widget.BackgroundTextColor);
        }

        void DrawActiveTextItem()
        {
            // Does nothing when no item is active.
            if (this._activeTextItemIndex < 0) return;

            string text = string.Empty;

            // Text comes from the form controls, not the saved spec, so unsaved edits show. Live
            // data is the exception and uses the saved CurrentText from the last fetch.
            if (this.cbTextType.SelectedIndex == (int)TextItemType.ConstantText)
            {
                text = this.txtBoxTextString.Text;
            }
            else if (this.cbTextType.SelectedIndex == (int)TextItemType.SystemVariable)
            {
                ComboBoxItem item = (ComboBoxItem)cbTextSystemVariable.Items[cbTextSystemVariable.SelectedIndex];
                TextItemSystemVariable.SystemVariableType systemVariable = (TextItemSystemVariable.SystemVariableType)Convert.ToInt16(item.Tag);
                switch (systemVariable)
                {
                    case TextItemSystemVariable.SystemVariableType.FirmwareVersion:
                        text = _sampleFirmwareVersion;
                        break;

                    case TextItemSystemVariable.SystemVariableType.ScriptVersion:
                        text = _sampleScriptVersion;
                        break;

                    case TextItemSystemVariable.SystemVariableType.SerialNumber:
                        text = _sampleSerialNumber;
                        break;
                }
            }
            else if (this.cbTextType.SelectedIndex == (int)TextItemType.LiveData)
            {
                TextItem textItem = _allTextItems[_activeTextItemIndex];
                if (textItem.TextItemSpec is TextItemLiveTextDataEntry)
                {
                    text = (textItem.TextItemSpec as TextItemLiveTextDataEntry).CurrentText;
                }
            }
            else
            {
                //
                // Only possibilities left are TextItemMediaCounter and TextItemUserVariable,
                // in which case the values aren't known.
                //
                text = "32";
            }

            // Formatting comes from the shared fields, so changes made in the parameters dialog
            // show before they are captured.
            this._textItemContainer.TextItemVisual.UpdateTextProperties(text, 1,
                this._textItemContainer.X, this._textItemContainer.Y, this._textItemContainer.Width, this._textItemContainer.Height, 
                this.scaleFactor,
                this._widget.Font, this._widget.FontSize, this._textWidget.Alignment, this._textWidget.Rotation,
                this._widget.ForegroundTextColor, this._backgroundColorSpecified, this._widget.BackgroundTextColor);
        }

        private void txtBoxMenuItemXOffset_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // Typing in an offset box turns on Offset next, so the offset applies to the next item
            // added.
            cbOffsetNext.IsChecked = true;
            if (e.Key == System.Windows.Input.Key.Return)
            {
                ValidateOffset(txtBoxMenuItemXOffset);
            }
        }

        private void txtBoxMenuItemXOffset_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            ValidateOffset(txtBoxMenuItemXOffset);
        }

        private void txtBoxMenuItemYOffset_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
            // The Y box behaves the same way.
            cbOffsetNext.IsChecked = true;
            if (e.Key == System.Windows.Input.Key.Return)
            {
                ValidateOffset(txtBoxMenuItemYOffset);
            }
        }

        private void txtBoxMenuItemYOffset_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            ValidateOffset(txtBoxMenuItemYOffset);
        }

        private void ValidateOffset(TextBox textBox)
        {
            // An empty box means no offset and is accepted.
            if (textBox.Text.Length == 0)
                return;

            MinMaxIntegerRule rule = new MinMaxIntegerRule();

            // MinMaxIntegerRule is used with its default bounds. On failure the error is shown and
            // focus returns to the box.
            ValidationResult result = rule.Validate(textBox.Text, null);
            if (result.ErrorContent != null)
            {
                System.Windows.MessageBox.Show(result.ErrorContent.ToString(), 
                    BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Error);
                textBox.Focus();
            }
        }

        private void txtBoxLiveTextDataTitle_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
        }

        private void txtBoxLiveTextDataTitle_PreviewKeyUp(object sender, System.Windows.Input.KeyEventArgs e)
        {
        }

        private void txtBox_GotFocus(object sender, RoutedEventArgs e)
        {
            // Selecting all the text on focus lets typing replace the old value directly.
            if ((sender is TextBox))
            {
                (sender as TextBox).SelectAll();
            }
        }

        private void BuildMediaCountersComboBox()
        {
            // Clears the list first so it can be rebuilt. Each entry shows a media file name,
            // which CaptureActiveTextItemData reads back from Content.
            cbTextMediaCounters.Items.Clear();

            foreach (KeyValuePair<string, string> item in _allMediaFiles)
            {
                ComboBoxItem comboBoxItem = new ComboBoxItem();
                comboBoxItem.Content = item.Key;
                cbTextMediaCounters.Items.Add(comboBoxItem);
            }
        }

        private void BuildUserVariablesComboBox()
        {
            // Built from the same dictionary the constructor takes _defaultUserVariable from, so
            // index 0 matches that default.
            cbTextUserVariables.Items.Clear();

            Dictionary<string, UserVariable> userVariables = Sign.CurrentSign.UserVariableSet.UserVariables;
            foreach (KeyValuePair<string, UserVariable> item in userVariables)
            {
                ComboBoxItem comboBoxItem = new ComboBoxItem();
                comboBoxItem.Content = item.Key;
                cbTextUserVariables.Items.Add(comboBoxItem);
            }
        }

        private void BuildLiveDataFeedNamesComboBox()
        {
            cbLiveDataFeedNames.Items.Clear();

            Dictionary<string, LiveDataFeed> liveDataFeeds = Sign.CurrentSign.LiveDataFeedSet.LiveDataFeeds;
            foreach (KeyValuePair<string, LiveDataFeed> item in liveDataFeeds)
            {
                ComboBoxItem comboBoxItem = new ComboBoxItem();
                comboBoxItem.Content = item.Key;
                // The feed name goes into both Content and Tag; GetLiveDataFeedNameValue and
                // SetLiveDataFeedNameValue read Tag.
                comboBoxItem.Tag = item.Key;
                cbLiveDataFeedNames.Items.Add(comboBoxItem);
            }
        }

        private string GetLiveDataFeedNameValue()
        {
            int selectedIndex = cbLiveDataFeedNames.SelectedIndex;
            // With no selection, the first feed is used.
            if (selectedIndex < 0)
            {
                selectedIndex = 0;
            }
            ComboBoxItem comboBoxItem = (ComboBoxItem)cbLiveDataFeedNames.Items[selectedIndex];
            return (string)comboBoxItem.Tag;
        }

        private void SetLiveDataFeedNameValue(string liveDataFeedName)
        {
            int index = 0;
            // Defaults to the first feed when no Tag matches the name.
            int selectedIndex = 0;
            foreach (ComboBoxItem item in cbLiveDataFeedNames.Items)
            {
                if ((string)item.Tag == liveDataFeedName)
                {
                    selectedIndex = index;
                    break;
                }

                index++;
            }

            cbLiveDataFeedNames.SelectedIndex = selectedIndex;
        }

        private void btnNextTextItem_Click(object sender, RoutedEventArgs e)
        {
            if (_activeTextItemIndex >= 0)
            {
                // Saves the current item before moving, and wraps around at the end. Example: with
                // three items, Next from index 2 goes to 0.
                bool captureSucceeded = CaptureActiveTextItemData();
                if (!captureSucceeded)
                    return;

                this._activeTextItemIndex++;
                if (this._activeTextItemIndex >= this._allTextItems.Count)
                {
                    this._activeTextItemIndex = 0;
                }
            }
            else
            {
                // With no active item, for example after a delete, Next starts at index 0.
                // UpdateNextPreviousEnabled disables the button while the list is empty, which
                // keeps index 0 valid here.
                this._activeTextItemIndex = 0;
            }

            // Redraws the other items, then loads the new active one. The flag is set before the
            // last Paint so that the dimension boxes fill.
            this.DrawUnselectedTextItems();
            DrawSelectedTextItem();
            
            this._textItemSelected = true;
            this.textItemContainer_Paint();
        }

        private void UpdateNextPreviousEnabled()
        {
            // Both buttons are enabled as long as at least one item exists.
            this.btnNextTextItem.IsEnabled = (this._allTextItems.Count > 0);
            this.btnPreviousTextItem.IsEnabled = (this._allTextItems.Count > 0);
        }

        private void btnPreviousTextItem_Click(object sender, RoutedEventArgs e)
        {
            if (_activeTextItemIndex >= 0)
            {
                bool captureSucceeded = CaptureActiveTextItemData();
                if (!captureSucceeded)
                    return;

                // Wraps the other way. Example: Previous from index 0 with three items goes to 2.
                this._activeTextItemIndex--;
                if (this._activeTextItemIndex < 0)
                {
                    this._activeTextItemIndex = this._allTextItems.Count - 1;
                }
            }
            else
            {
                this._activeTextItemIndex = 0;
            }

            this.DrawUnselectedTextItems();
            DrawSelectedTextItem();
            
            this._textItemSelected = true;
            this.textItemContainer_Paint();
        }

        private void DrawSelectedTextItem()
        {
            // Requires a valid _activeTextItemIndex. Builds a new container at the item's
            // rectangle, makes the item's widgets the shared fields, and fills the form from the
            // item.
            TextItem textItem = this._allTextItems[_activeTextItemIndex];

            this._textItemContainer = new TextItemContainer(this.canvasLiveText);
            this._textItemContainer.X = textItem.X;
            this._textItemContainer.Y = textItem.Y;
            this._textItemContainer.Width = textItem.Width;
            this._textItemContainer.Height = textItem.Height;

            this._textWidget = textItem.TextWidget;
            this._widget = textItem.Widget;
            this._backgroundColorSpecified = textItem.BackgroundColorSpecified;

            // The property setters show the values and repaint; the other controls are set below.
            this.X = textItem.X;
            this.Y = textItem.Y;
            this.TextItemWidth = textItem.Width;
            this.TextItemHeight = textItem.Height;

            if (textItem.TextItemSpec is TextItemConstant)
            {
                // The type combo box is set first because its change handler resets the feed and
                // index fields and, after initialization, draws. The item's own values must
                // therefore be written after it, and DrawActiveTextItem runs last.
                this.cbTextType.SelectedIndex = (int)TextItemType.ConstantText;

                this.txtBoxTextString.Visibility = Visibility.Visible;
                this.cbTextSystemVariable.Visibility = Visibility.Hidden;
                this.gridLiveTextDataSpec.Visibility = Visibility.Hidden;
                this.cbTextMediaCounters.Visibility = Visibility.Hidden;
                this.cbTextUserVariables.Visibility = Visibility.Hidden;

                TextItemConstant textItemConstant = textItem.TextItemSpec as TextItemConstant;
                this.txtBoxTextString.Text = textItemConstant.Text;
            }
            else if (textItem.TextItemSpec is TextItemSystemVariable)
            {
                cbTextType.SelectedIndex = (int)TextItemType.SystemVariable;

                txtBoxTextString.Visibility = Visibility.Hidden;
                cbTextSystemVariable.Visibility = Visibility.Visible;
                gridLiveTextDataSpec.Visibility = Visibility.Hidden;
                cbTextMediaCounters.Visibility = Visibility.Hidden;
                cbTextUserVariables.Visibility = Visibility.Hidden;

                TextItemSystemVariable textItemSystemVariable = textItem.TextItemSpec as TextItemSystemVariable;
                switch (textItemSystemVariable.SystemVariable)
                {
                    case TextItemSystemVariable.SystemVariableType.SerialNumber:
                        cbTextSystemVariable.SelectedIndex = 0;
                        break;

                    case TextItemSystemVariable.SystemVariableType.FirmwareVersion:
                        cbTextSystemVariable.SelectedIndex = 1;
                        break;

                    case TextItemSystemVariable.SystemVariableType.ScriptVersion:
                        cbTextSystemVariable.SelectedIndex = 2;
                        break;
                }
            }
            else if (textItem.TextItemSpec is TextItemTitledLiveTextDataEntry || textItem.TextItemSpec is TextItemIndexedLiveTextDataEntry)
            {
                cbTextType.SelectedIndex = (int)TextItemType.LiveData;

                txtBoxTextString.Visibility = Visibility.Hidden;
                cbTextSystemVariable.Visibility = Visibility.Hidden;
                gridLiveTextDataSpec.Visibility = Visibility.Visible;
                cbTextMediaCounters.Visibility = Visibility.Hidden;
                cbTextUserVariables.Visibility = Visibility.Hidden;

                if (textItem.TextItemSpec is TextItemTitledLiveTextDataEntry)
                {
                    rbLiveTextDataTitle.IsChecked = true;                    
                    txtBoxLiveTextDataTitle.Text = (textItem.TextItemSpec as TextItemTitledLiveTextDataEntry).Title;
                    // The box for the other mode is cleared so that a value from the previously
                    // shown item does not carry over.
                    txtBoxLiveTextDataIndex.Text = string.Empty;
                }
                else
                {
                    rbLiveTextDataIndex.IsChecked = true;
                    txtBoxLiveTextDataIndex.Text = (textItem.TextItemSpec as TextItemIndexedLiveTextDataEntry).Index;
                    txtBoxLiveTextDataTitle.Text = string.Empty;
                }

                SetLiveDataFeedNameValue((textItem.TextItemSpec as TextItemLiveTextDataEntry).LiveDataFeedName);
            }
            else if (textItem.TextItemSpec is TextItemMediaCounter)
            {
                cbTextType.SelectedIndex = (int)TextItemType.MediaCounter;

                txtBoxTextString.Visibility = Visibility.Hidden;
                cbTextSystemVariable.Visibility = Visibility.Hidden;
                gridLiveTextDataSpec.Visibility = Visibility.Hidden;
                cbTextMediaCounters.Visibility = Visibility.Visible;
                cbTextUserVariables.Visibility = Visibility.Hidden;

                TextItemMediaCounter textItemMediaCounter = textItem.TextItemSpec as TextItemMediaCounter;
                int index = 0;
                cbTextMediaCounters.SelectedIndex = -1;
                foreach (System.Object listItem in cbTextMediaCounters.Items)
                {
                    ComboBoxItem item = (ComboBoxItem)listItem;
                    if ((string)item.Content == textItemMediaCounter.FileName)
                    {
                        cbTextMediaCounters.SelectedIndex = index;
                        break;
                    }

                    index++;
                }
            }
            else
            {
                cbTextType.SelectedIndex = (int)TextItemType.UserVariable;

                txtBoxTextString.Visibility = Visibility.Hidden;
                cbTextSystemVariable.Visibility = Visibility.Hidden;
                gridLiveTextDataSpec.Visibility = Visibility.Hidden;
                cbTextMediaCounters.Visibility = Visibility.Hidden;
                cbTextUserVariables.Visibility = Visibility.Visible;

                TextItemUserVariable textItemUserVariable = textItem.TextItemSpec as TextItemUserVariable;
                int index = 0;
                cbTextUserVariables.SelectedIndex = -1;
                foreach (System.Object listItem in cbTextUserVariables.Items)
                {
                    ComboBoxItem item = (ComboBoxItem)listItem;
                    if ((string)item.Content == textItemUserVariable.Name)
                    {
                        cbTextUserVariables.SelectedIndex = index;
                        break;
                    }

                    index++;
                }
            }

            this.DrawActiveTextItem();
        }

        private void CreateWidgetsFromUserPreferences(out TextWidget tw, out Widget w, out bool backgroundColorSpecified)
        {
            // Rotation follows the monitor orientation chosen in the constructor, and alignment
            // comes from user preferences; the other arguments are fixed.
            tw = new TextWidget("1", "5", _defaultRotation, UserPreferences.LiveTextAlignment, "2");

            backgroundColorSpecified = UserPreferences.LiveTextBackgroundColorSpecified;

            // A fixed color string is used unless the preferences mark a background color as set.
            string backgroundTextColor = "FF000000";

            if (backgroundColorSpecified)
            {
                backgroundTextColor = UserPreferences.LiveTextBackgroundTextColor;
            }

            w = new Widget(
                UserPreferences.LiveTextForegroundTextColor,
                backgroundTextColor,
                UserPreferences.LiveTextFont
                );
            // Font size is set after construction because the constructor takes only the colors
            // and the font.
            w.FontSize = UserPreferences.LiveTextFontSize;
        }
    }
}
