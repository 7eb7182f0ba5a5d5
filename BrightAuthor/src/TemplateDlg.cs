/*
 * Edits a zone's live text template in a WPF dialog: a scaled canvas preview on which text, image,
 * RSS and MRSS items are added, selected, dragged, resized, retyped and layered. Items live in
 * _allTemplateItems. The active item is edited through _templateItemContainer and the position
 * text boxes until CaptureActiveTemplateItemData writes the container and the type controls back
 * into it. Most edits end in RedisplayCanvas, which rebuilds every item visual and refreshes
 * dependent controls. The constructor gathers copies of the caller's items; canvasTemplate_Loaded
 * computes the zone-to-canvas scale and finishes setup. OK captures, renumbers layers and
 * validates before closing.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Windows.Shapes;
using System.Windows.Threading;
using System.Xml;

using BrightAuthor.CalveTor;
using BrightAuthor.Preview;
using FileInfo = System.IO.FileInfo;

namespace BrightAuthor
{
    public partial class TemplateDlg : Window
    {
        /// <summary>
        /// Item kinds offered by cbItemType. Each value is used directly as that combo box's
        /// SelectedIndex and is compared against it, so the order here must match the order of the
        /// combo box's items.
        /// </summary>
        private enum TemplateItemType
        {
            FixedText,                      // 0
            SystemVariable,                 // 1
            LiveTextData,                   // 2
            MediaCounter,                   // 3
            UserVariable,                   // 4
            SimpleRSSFeed,                  // 5
            MediaRSSFeed,                   // 6
            Image,                          // 7
        }

        /// <summary>
        /// Instances fetched in the constructor. The main window owns the please-wait dialog and
        /// supplies the sign's video width and height, which the X, Y, width and height validation
        /// rules use as limits.
        /// </summary>
        Window1 _mainWindow;
        NetworkMgr _networkMgr;
        /// <summary>
        /// Zone being edited. Its Width and Height, in zone units, bound every drag and every new
        /// item placement, and they set the canvas scale in Initialize.
        /// </summary>
        Zone _zone;

        /// <summary>
        /// Background image mode text from GetImageMode. InitializeGraphics compares it with fixed
        /// mode names. An empty value, given for zones that are neither VideoOrImagesZone nor
        /// ImageZone, matches none of them.
        /// </summary>
        string _scaleMode = "";
        /// <summary>
        /// Full path of the background image; empty means there is none. Only the file name is
        /// shown in txtBoxImageFile.
        /// </summary>
        string _backgroundImageFilePath = string.Empty;
        /// <summary>
        /// Pixel size of the loaded background image, recorded by InitializeGraphics and exposed
        /// through BackgroundImageSize.
        /// </summary>
        Size _backgroundImageSize = new Size(0, 0);
        /// <summary>
        /// Zone units per canvas pixel, set in Initialize. Canvas positions are multiplied by it to
        /// get zone coordinates, and zone values are divided by it to draw. A 1920-wide zone shown
        /// on a 960-pixel canvas gives 2.
        /// </summary>
        private double scaleFactor;
        /// <summary>
        /// Values stored in mouseUse to say what a drag does: -1 does nothing, 0 moves the whole
        /// item, and 1 to 8 resize it from a corner or an edge.
        /// </summary>
        private const int MouseInactive = -1;
        private const int MoveAll = 0;
        private const int ResizeUpperLeft = 1;
        private const int ResizeUpperRight = 2;
        private const int ResizeLowerLeft = 3;
        private const int ResizeLowerRight = 4;
        private const int ResizeLeft = 5;
        private const int ResizeRight = 6;
        private const int ResizeTop = 7;
        private const int ResizeBottom = 8;
        /// <summary>
        /// Current drag mode. UpdateMouseUse chooses it at mouse-down and while hovering;
        /// canvasTemplate_MouseMove reads it while dragging.
        /// </summary>
        private int mouseUse = MouseInactive;
        /// <summary>
        /// Handle size in canvas pixels. UpdateMouseUse multiplies it by scaleFactor into
        /// scaledHotZoneSize.
        /// </summary>
        private double hotZoneSize = 5;
        private double scaledHotZoneSize = 5;
        /// <summary>
        /// Smallest width and height, in zone units, that a drag-resize leaves. A result at or
        /// below 14 snaps up to 15.
        /// </summary>
        private double _minRegionWidth = 15;
        private double _minRegionHeight = 15;
        /// <summary>
        /// True from a mouse-down on the selected item's body or on one of its handles until the
        /// following mouse-up. Only while it is true does MouseMove move or resize the item.
        /// </summary>
        private bool bUsingMouse;
        private Point ptLast = new Point();
        /// <summary>
        /// Mouse position in canvas pixels at mouse-down. Drag offsets are always measured from
        /// this point, not from the previous move, so each MouseMove recomputes the geometry from
        /// the anchor values and small rounding steps never add up.
        /// </summary>
        private Point anchorPt = new Point();
        /// <summary>
        /// Container geometry in zone units at mouse-down. MouseMove derives the new geometry from
        /// these values plus the scaled drag offset.
        /// </summary>
        private double anchorX;
        private double anchorY;
        private double anchorWidth;
        private double anchorHeight;

        /// <summary>
        /// Every item in the template, MRSS items included. List order decides hit-testing on
        /// overlap and next/previous navigation; stacking order comes from each item's Layer.
        /// </summary>
        List<TemplateItem> _allTemplateItems = new List<TemplateItem>();
        /// <summary>
        /// Index of the active item in _allTemplateItems, or -1 when no item is active. Any removal
        /// before this index must lower it by one so it stays on the same item.
        /// </summary>
        private int _activeTemplateItemIndex = -1;

        /// <summary>
        /// Selection frame and preview of the active item. Its X, Y, Width and Height in zone units
        /// are that item's working geometry. The item itself changes only when
        /// CaptureActiveTemplateItemData runs, so a capture must come before switching, adding,
        /// deleting or saving.
        /// </summary>
        private TextItemContainer _templateItemContainer;
        /// <summary>
        /// Whether the active item is shown selected, with handles. When false, mouse moves only
        /// reset the cursor, and the position text boxes are blank and ignored.
        /// </summary>
        private bool _templateItemSelected;

        /// <summary>
        /// Style of the active text item. DrawSelectedTemplateItem takes these from the item, the
        /// parameters dialog changes them, and CaptureActiveTemplateItemData writes them back to
        /// the item.
        /// </summary>
        private TextWidget _textWidget;
        private Widget _widget;
        private bool _backgroundColorSpecified;
        /// <summary>
        /// Rotation in degrees for new text items, set from the monitor orientation in the
        /// constructor: 270 for Portrait, 90 for PortraitBottomOnRight, otherwise 0.
        /// </summary>
        private string _defaultRotation = string.Empty;

        /// <summary>
        /// Fixed style used to draw non-text items, such as images and MRSS media, as labels on the
        /// canvas.
        /// </summary>
        private TextWidget _textWidgetForImages;
        private Widget _widgetForImages;
        /// <summary>
        /// Placeholder values shown on the canvas for system variable items, since the real values
        /// exist only on the device.
        /// </summary>
        private const string _sampleSerialNumber = "A0F9CS000275";
        private const string _sampleIPAddress = "0.0.0.0";
        private const string _sampleFirmwareVersion = "3.8.24";
        private const string _sampleScriptVersion = "6.0.0";
        private const string _sampleRFChannelCount = "13";
        private const string _sampleRFChannelName = "KBRS";
        private const string _sampleRFVirtualChannel = "1.0";
        private const string _sampleTunerScanPercentageComplete = "100";
        private const string _sampleActivePresentation = "Project 1";
        /// <summary>
        /// Media files of the current sign. The keys fill the media counter combo box, and the
        /// first key becomes the default for new media counter items.
        /// </summary>
        private Dictionary<string, string> _allMediaFiles;

        /// <summary>
        /// Feed name given to newly added live text items.
        /// </summary>
        private string _lastLiveDataFeedName = string.Empty;
        /// <summary>
        /// First media file name and first user variable name. They are the defaults when an item
        /// becomes a media counter or user variable item, and both stay empty when the sign has
        /// none.
        /// </summary>
        private string _defaultMediaFile = string.Empty;
        private string _defaultUserVariable = string.Empty;

        /// <summary>
        /// Set while code changes cbItemType.SelectedIndex. While it is set,
        /// cbItemType_SelectionChanged returns early instead of replacing the active item with a
        /// new item of that type.
        /// </summary>
        bool _ignoreSelectionChangedEvent;
        /// <summary>
        /// Set while code changes the simple RSS check boxes, so their Checked and Unchecked
        /// handlers do not add or delete items.
        /// </summary>
        bool _ignoreSimpleRSSCheckBoxEvents;

        /// <summary>
        /// Last recorded selected index of tc. tc_SelectionChanged uses it to validate only when
        /// the index really changes.
        /// </summary>
        int _lastSelectedTabIndex;

        /// <summary>
        /// Space available for the canvas, computed in canvasTemplate_Loaded from the window size.
        /// Initialize picks the scale so the whole zone fits inside it.
        /// </summary>
        double _canvasTemplateMaxWidth;
        double _canvasTemplateMaxHeight;

        /// <summary>
        /// Initialize sizes the window as if the canvas were at least this tall.
        /// </summary>
        double _canvasTemplateMinHeight = 536;

        /// <summary>
        /// Smallest window width that Window_Loaded and Initialize allow.
        /// </summary>
        const double _minWidth = 1064;

        /// <summary>
        /// Working list of live data feeds. Feeds added in this dialog go here, and the
        /// LiveDataFeedSet property builds a fresh set from this list each time it is read.
        /// </summary>
        ObservableCollection<LiveDataFeed> _liveDataFeeds = new ObservableCollection<LiveDataFeed>();

        /// <summary>
        /// Row model for the MRSS custom fields list view. PropertyChanged is raised on each
        /// IsEnabled or IsSelected change, so bound check boxes follow updates made from code, as
        /// in SetMRSSCheckBoxesAttributes.
        /// </summary>
        private class MRSSCustomField : INotifyPropertyChanged
        {
            public string Name { get; set; }
            private bool _isEnabled = true;
            public bool IsEnabled
            {
                get { return _isEnabled; }
                set
                {
                    _isEnabled = value;
                    OnPropertyChanged("IsEnabled");
                }
            }

            private bool _isSelected = true;
            public bool IsSelected
            {
                get { return _isSelected; }
                set
                {
                    _isSelected = value;
                    OnPropertyChanged("IsSelected");
                }
            }

            public event PropertyChangedEventHandler PropertyChanged;

            /// <summary>
            /// Raises PropertyChanged for the named property, but only when at least one handler is
            /// attached.
            /// </summary>
            protected void OnPropertyChanged(string propName)
            {
                if (PropertyChanged != null)
                {
                    PropertyChanged(this, new PropertyChangedEventArgs(propName));
                }
            }
        }

        /// <summary>
        /// Rows shown in lvCustomFields, one per custom field name offered by the MRSS feeds.
        /// BuildCustomFieldsListView rebuilds it.
        /// </summary>
        ObservableCollection<MRSSCustomField> _mrssCustomFields = new ObservableCollection<MRSSCustomField>();
        /// <summary>
        /// False until Initialize finishes. While it is false, LiveDataFeedSetUpdated does not
        /// redraw, and SetMRSSCheckBoxesAttributes leaves the MRSS check box handlers detached.
        /// </summary>
        private bool _initializationCompleted;
        /// <summary>
        /// Acts as a flag for the MRSS check box handlers: 0 when detached, 1 when attached.
        /// ExecuteReenableMRSSCheckBoxEvents attaches only from 0, and DisableMRSSCheckBoxEvents
        /// detaches only from above 0, so repeated or queued calls never attach a handler twice.
        /// </summary>
        private int _mrssCheckBoxRefCount;

        /// <summary>
        /// Builds the working item list from Copy() results of the caller's regular and MRSS items.
        /// It also loads media files, user variables and feeds, and prepares the styles. Canvas
        /// drawing waits for canvasTemplate_Loaded, because the scale depends on the rendered
        /// canvas size.
        /// </summary>
        public TemplateDlg(Zone zone, string stateName, string backgroundImageFileName, string backgroundImageFilePath,
            List<string> mrssFeedUrlList, MRSSTextTemplateItem mrssTitleTemplateItem, MRSSTextTemplateItem mrssDescriptionTemplateItem,
            MRSSMediaTemplateItem mrssMediaTemplateItem, List<MRSSTextTemplateItem> mrssCustomFieldTemplateItems, List<TemplateItem> templateItems)
        {
            _mainWindow = Window1.GetInstance();
            _networkMgr = NetworkMgr.GetInstance();
            _zone = zone;
            // GetImageMode reads _zone, so this call must follow the assignment above.
            _scaleMode = GetImageMode();

            if ((Sign.CurrentSign).MonitorOrientation == MonitorOrientation.Portrait)
            {
                _defaultRotation = "270";
            }
            else if ((Sign.CurrentSign).MonitorOrientation == MonitorOrientation.PortraitBottomOnRight)
            {
                _defaultRotation = "90";
            }
            else
            {
                _defaultRotation = "0";
            }

            // With the count still 0, the disable call changes nothing, and the reenable call is
            // only queued on the dispatcher at SystemIdle. The MRSS handlers are therefore
            // attached after the current work finishes. The simple RSS handlers test
            // _ignoreSimpleRSSCheckBoxEvents and return while it is true.
            DisableMRSSCheckBoxEvents();
            _ignoreSimpleRSSCheckBoxEvents = true;
            InitializeComponent();
            ReenableMRSSCheckBoxEvents();
            _ignoreSimpleRSSCheckBoxEvents = false;
            // The list is bound before BuildCustomFieldsListView fills it, so the
            // ObservableCollection notifies the view of each row as it is added.
            lvCustomFields.ItemsSource = _mrssCustomFields;

            StateName = stateName;
            txtBoxImageFile.Text = backgroundImageFileName;
            _backgroundImageFilePath = backgroundImageFilePath;

            // Must be set before LiveDataFeedSetUpdated runs below, because that method walks
            // these names to collect custom fields.
            MRSSLiveDataFeedNames = mrssFeedUrlList;

            // MRSS items arrive separately from the regular items. Their Copy() results are
            // gathered here so that the dialog works on the copies, not on the caller's objects.
            List<TemplateItem> mrssTemplateItems = new List<TemplateItem>();
            if (mrssTitleTemplateItem != null)
            {
                mrssTemplateItems.Add((TemplateItem)mrssTitleTemplateItem.Copy());
            }

            if (mrssDescriptionTemplateItem != null)
            {
                mrssTemplateItems.Add((TemplateItem)mrssDescriptionTemplateItem.Copy());
            }

            if (mrssMediaTemplateItem != null)
            {
                mrssTemplateItems.Add((TemplateItem)mrssMediaTemplateItem.Copy());
            }

            // Labels come from the custom field items already in the template, so those fields
            // appear in the list before the feeds are consulted. LiveDataFeedSetUpdated later
            // rebuilds the list from the feeds.
            List<string> mrssCustomFieldLabels = new List<string>();
            if (mrssCustomFieldTemplateItems != null)
            {
                foreach (MRSSTextTemplateItem item in mrssCustomFieldTemplateItems)
                {
                    mrssTemplateItems.Add((TemplateItem)item.Copy());
                    mrssCustomFieldLabels.Add(item.ElementName);
                }
            }

            DisableMRSSCheckBoxEvents();
            BuildCustomFieldsListView(mrssCustomFieldLabels);
            ReenableMRSSCheckBoxEvents();

            // Regular items are renumbered first, then merged with the MRSS items by walking
            // layers 1 to the total count. A layer claimed by an MRSS item takes that item; any
            // other layer takes the next regular item in list order. MRSS items on layers 2 and 4
            // with regular items A, B, C give A1, MRSS2, B3, MRSS4, C5. This relies on the MRSS
            // layers being distinct and within that range.
            if (templateItems != null)
            {
                TemplatePlaylistItem.RenumberLayers(templateItems);

                if (mrssTemplateItems.Count > 0)
                {
                    int numTemplateItems = mrssTemplateItems.Count + templateItems.Count;
                    int regularTemplateItemIndex = 0;
                    for (int layer = 1; layer <= numTemplateItems; layer++)
                    {
                        TemplateItem item;
                        int idxItem = TemplateItemsIncludesLayer(mrssTemplateItems, layer);
                        if (idxItem >= 0)
                        {
                            item = mrssTemplateItems[idxItem];
                        }
                        else
                        {
                            item = (TemplateItem)templateItems[regularTemplateItemIndex].Copy();
                            regularTemplateItemIndex++;
                        }

                        item.Layer = layer;
                        _allTemplateItems.Add(item);
                    }
                }
                else
                {
                    foreach (TemplateItem item in templateItems)
                    {
                        _allTemplateItems.Add((TemplateItem)item.Copy());
                    }
                }
            }
            else
            {
                // With no regular items, the MRSS copies become the whole list.
                _allTemplateItems = mrssTemplateItems;
            }

            // The first item starts active when any exist. With none, CompleteInitialization later
            // creates a default fixed text item.
            if (_allTemplateItems.Count > 0)
            {
                _activeTemplateItemIndex = 0;
            }

            // GetUniqueMediaFiles must fill the dictionary before the combo box is built from it
            // on the next line.
            _allMediaFiles = Sign.CurrentSign.GetUniqueMediaFiles();
            BuildMediaCountersComboBox();
            // Takes the first key in the dictionary's enumeration order as the default media file.
            if (_allMediaFiles.Count > 0)
            {
                foreach (var item in _allMediaFiles)
                {
                    _defaultMediaFile = item.Key;
                    break;
                }
            }
            // The first user variable key, in enumeration order, becomes the default name for user
            // variable items.
            BuildUserVariablesComboBox();
            if ((Sign.CurrentSign).UserVariableSet.UserVariables.Count > 0)
            {
                foreach (var item in (Sign.CurrentSign).UserVariableSet.UserVariables)
                {
                    _defaultUserVariable = item.Key;
                    break;
                }
            }

            // Collects the MRSS custom fields from the feeds, drops custom field items that are no
            // longer offered, and rebuilds the feed combo box; the call after it rebuilds that
            // combo box again.
            LiveDataFeedSetUpdated();
            BuildLiveDataFeedNamesComboBox();

            // Style used to draw image and MRSS media placeholders, with font size 40 for the file
            // name label.
            _textWidgetForImages = new TextWidget("1", "5", "0", "left", "2");
            _widgetForImages = new Widget("FFA0A0A0", "FF000000", "System");
            _widgetForImages.FontSize = 40;
        }

        /// <summary>
        /// Returns the position in mrssTemplateItems of the item whose Layer equals layerNumber, or
        /// -1 when none matches. The constructor's layer merge uses it.
        /// </summary>
        private int TemplateItemsIncludesLayer(List<TemplateItem> mrssTemplateItems, int layerNumber)
        {
            for (int i = 0; i < mrssTemplateItems.Count; i++)
            {
                if (mrssTemplateItems[i].Layer == layerNumber)
                {
                    return i;
                }
            }

            return -1;
        }

        /// <summary>
        /// Refreshes feed-dependent state after the sign's feed set changes. It refills the working
        /// feed list, rebuilds the feed combo box and gathers the custom field names of every MRSS
        /// feed in MRSSLiveDataFeedNames. It then removes MRSS custom field items whose field is no
        /// longer offered, and rebuilds the custom field list and MRSS check boxes.
        /// </summary>
        private void LiveDataFeedSetUpdated()
        {
            List<string> customFieldsToAdd = new List<string>();

            LiveDataFeedSet liveDataFeedSet = Sign.CurrentSign.LiveDataFeedSet;

            // The working list is refilled with Clone() results of the sign's feeds.
            // btnAddDataFeed_Click writes the working list back to the sign.
            _liveDataFeeds.Clear();

            foreach (var item in liveDataFeedSet.LiveDataFeeds)
            {
                _liveDataFeeds.Add(item.Value.Clone());
            }

            BuildLiveDataFeedNamesComboBox();

            Dictionary<string, LiveDataFeed> liveDataFeeds = Sign.CurrentSign.LiveDataFeedSet.LiveDataFeeds;
            List<string> mrssLiveDataFeedNamesToRemove = new List<string>();
            // A name adds custom fields only when it is in the sign's feed set, is backed by a
            // LiveALROVIKMediaFeed and has an entry in MediaFeedsCustomFields. Other names are
            // left as they are.
            foreach (string mrssLiveDataFeedName in MRSSLiveDataFeedNames)
            {
                if (liveDataFeeds.ContainsKey(mrssLiveDataFeedName))
                    {
                        LiveDataFeed mrssFeed = liveDataFeeds[mrssLiveDataFeedName];
                        if (mrssFeed.LiveALROVIKMediaFeed != null)
                        {
                            Dictionary<int, MediaFeedCustomFields> mediaFeedsCustomFields = Sign.CurrentSign.MediaFeedsCustomFields;
                            if (mediaFeedsCustomFields.ContainsKey(mrssFeed.LiveALROVIKMediaFeed.Id))
                            {
                                MediaFeedCustomFields fields = mediaFeedsCustomFields[mrssFeed.LiveALROVIKMediaFeed.Id];
                                // Custom field names are fetched from BSNAPIInterface at most once
                                // per media feed. CustomFieldsFetched is set even when the fetch
                                // fails, and later calls reuse the cached fields.CustomFields
                                // list.
                                if (!fields.CustomFieldsFetched)
                                {
                                    // A modeless please-wait window stays up during the blocking
                                    // GetLiveMediaFeed call and is closed right after it returns.
                                    PleaseWaitDlg pleaseWaitDlg = new PleaseWaitDlg();
                                    pleaseWaitDlg.Owner = _mainWindow;
                                    pleaseWaitDlg.Show();

                                    LiveMediaFeed mediaFeed = BSNAPIInterface.GetLiveMediaFeed(mrssFeed.LiveALROVIKMediaFeed.Id);
                                    pleaseWaitDlg.Close();

                                    fields.CustomFieldsFetched = true;
                                    if (mediaFeed != null)
                                    {
                                        // Field names are gathered over every content entry. Each
                                        // name is added once to the result and once to the cached
                                        // list.
                                        foreach (LiveMediaFeedContent mediaFeedContent in mediaFeed.Content)
                                        {
                                            foreach (KeyValuePair<string, string> pair in mediaFeedContent.CustomFields)
                                            {
                                                if (!customFieldsToAdd.Contains(pair.Key))
                                                {
                                                    customFieldsToAdd.Add(pair.Key);
                                                }

                                                if (!fields.CustomFields.Contains(pair.Key))
                                                {
                                                    fields.CustomFields.Add(pair.Key);
                                                }
                                            }
                                        }
                                    }
                                    else
                                    {
                                        MessageBox.Show(
                                            "Unable to retrieve Live Media Feed " + mrssFeed.LiveALROVIKMediaFeed.Name + ". Removing it from the Live Text list of feeds.",
                                            "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                                        // Failed names are queued here and removed after the loop,
                                        // because MRSSLiveDataFeedNames is being enumerated and
                                        // changing a List inside its foreach makes the enumeration
                                        // throw.
                                        if (MRSSLiveDataFeedNames.Contains(mrssLiveDataFeedName))
                                        {
                                            mrssLiveDataFeedNamesToRemove.Add(mrssLiveDataFeedName);
                                        }
                                    }
                                }
                                else
                                {
                                    // Already-fetched feeds contribute their cached names without
                                    // another server call.
                                    foreach (string fieldName in fields.CustomFields)
                                    {
                                        if (!customFieldsToAdd.Contains(fieldName))
                                        {
                                            customFieldsToAdd.Add(fieldName);
                                        }
                                    }
                                }
                            }
                        }
                    }
            }

            foreach (string mrssLiveDataFeedName in mrssLiveDataFeedNamesToRemove)
            {
                MRSSLiveDataFeedNames.Remove(mrssLiveDataFeedName);
            }

            // Collects the positions of MRSS custom field items whose field name is not among the
            // collected names. SortedList keeps the positions ascending, and removal runs from the
            // highest down, so earlier removals do not shift positions still waiting. For
            // positions 2 and 5, removing 5 and then 2 takes out the right items.
            SortedList<int, TemplateItem> itemsToRemove = new SortedList<int, TemplateItem>();
            int itemNumber = 0;
            foreach (TemplateItem templateItem in _allTemplateItems)
            {
                if (templateItem is MRSSTextTemplateItem)
                {
                    MRSSTextTemplateItem mrssTextTemplateItem = templateItem as MRSSTextTemplateItem;
                    if (IsCustomField(mrssTextTemplateItem.ElementName) && !customFieldsToAdd.Contains(mrssTextTemplateItem.ElementName))
                    {
                        itemsToRemove.Add(itemNumber, templateItem);
                    }
                }

                itemNumber++;
            }

            if (itemsToRemove.Count > 0)
            {
                for (int numItems = itemsToRemove.Count - 1; numItems >= 0; numItems--)
                {
                    _allTemplateItems.RemoveAt(itemsToRemove.Keys[numItems]);
                }

                // After removal, layers are renumbered and the first remaining item, if any,
                // becomes active. The canvas is redrawn only once initialization has completed,
                // because before that there is no scale.
                RenumberLayers();

                if (_allTemplateItems.Count > 0)
                {
                    _activeTemplateItemIndex = 0;
                }
                else
                {
                    _activeTemplateItemIndex = -1;
                }

                if (_initializationCompleted)
                {
                    RedisplayCanvas(false);
                }
            }

            // Handlers are detached before the list and the check boxes are rebuilt, so that
            // setting IsChecked from code does not add or delete items.
            // SetMRSSCheckBoxesAttributes queues them for reattachment only once initialization
            // has completed.
            DisableMRSSCheckBoxEvents();
            BuildCustomFieldsListView(customFieldsToAdd);
            SetMRSSCheckBoxesAttributes();
        }

        /// <summary>
        /// Any MRSS element other than title and description counts as a custom field.
        /// </summary>
        private bool IsCustomField(string elementName)
        {
            return (elementName != "title" && elementName != "description");
        }

        /// <summary>
        /// Replaces the custom field rows with one enabled, unchecked row per label, and hides the
        /// header and the list when no rows remain. A null list just clears them.
        /// </summary>
        private void BuildCustomFieldsListView(List<string> mrssCustomFieldLabels)
        {
            _mrssCustomFields.Clear();
            if (mrssCustomFieldLabels != null)
            {
                foreach (string item in mrssCustomFieldLabels)
                {
                    MRSSCustomField mrssCustomField = new MRSSCustomField();
                    mrssCustomField.Name = item;
                    mrssCustomField.IsEnabled = true;
                    mrssCustomField.IsSelected = false;
                    _mrssCustomFields.Add(mrssCustomField);
                }
            }

            tbCustomFields.Visibility = _mrssCustomFields.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
            lvCustomFields.Visibility = _mrssCustomFields.Count > 0 ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Checks every live text item whose index or title is text-only. Values that are not
        /// text-only are skipped. Returns false at the first failure, after the called validator
        /// has shown its message.
        /// </summary>
        private bool ValidateLiveTextDataTextFields()
        {
            // validate text only index and title fields are non-empty and are numeric (for index fields)

            foreach (TemplateItem templateItem in _allTemplateItems)
            {
                if (templateItem is IndexedLiveTextDataEntryTemplateItem)
                {
                    string indexString = string.Empty;
                    if ((templateItem as IndexedLiveTextDataEntryTemplateItem).Index.IsTextOnlyParameter(out indexString))
                    {
                        if (!ValidateLiveTextDataIndex(indexString))
                        {
                            return false;
                        }
                    }
                }
                else if (templateItem is TitledLiveTextDataEntryTemplateItem)
                {
                    string titleString = string.Empty;
                    if ((templateItem as TitledLiveTextDataEntryTemplateItem).Title.IsTextOnlyParameter(out titleString))
                    {
                        if (!ValidateLiveTextDataTitle(titleString))
                        {
                            return false;
                        }
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Rejects an empty index, then anything PositiveIntegerRule with Min 1 reports as an
        /// error, such as "0". Shows a message box on failure.
        /// </summary>
        private bool ValidateLiveTextDataIndex(string indexStr)
        {
            if (string.IsNullOrEmpty(indexStr))
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("IndexCantBeEmpty"), BrightAuthorUtils.GetLocalizedString("EntryError"),
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }

            // Only Min is set, so the rule applies no upper limit here.
            PositiveIntegerRule rule = new PositiveIntegerRule();
            rule.Min = 1;

            if (rule.Validate(indexStr, null).ErrorContent != null)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("IndexValueInvalid"), BrightAuthorUtils.GetLocalizedString("EntryError"),
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }

            return true;
        }

        /// <summary>
        /// A title only needs to be non-empty.
        /// </summary>
        private bool ValidateLiveTextDataTitle(string title)
        {
            if (string.IsNullOrEmpty(title))
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("TitleCantBeEmpty"), BrightAuthorUtils.GetLocalizedString("EntryError"),
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns true when OK must not close, either because the entry command editor reports a
        /// problem or because the state name is blank. For a blank name it shows a message and
        /// focuses the name box.
        /// </summary>
        private bool ErrorsFound()
        {
            if (!fenmeTecEntryCommands.Validate())
            {
                return (true);
            }

            // StateName is trimmed, so a name made only of spaces counts as blank.
            if (StateName.Length == 0)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("StateNameNotBlank"), BrightAuthorUtils.GetLocalizedString("EntryError"),
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                txtBoxStateName.Focus();
                return (true);
            }

            return (false);
        }

        public string StateName
        {
            get
            {
                // Trimming here means callers always get the name without surrounding spaces.
                return (txtBoxStateName.Text.Trim());
            }

            set
            {
                txtBoxStateName.Text = value;
            }
        }

        public bool InitialState
        {
            get
            {
                return ((bool)cbInitialState.IsChecked);
            }

            set
            {
                cbInitialState.IsChecked = value;
            }
        }

        public string BackgroundImageFileName
        {
            get
            {
                return (txtBoxImageFile.Text);
            }
        }

        public string BackgroundImageFilePath
        {
            get
            {
                return (_backgroundImageFilePath);
            }
        }

        public Size BackgroundImageSize
        {
            get
            {
                return (_backgroundImageSize);
            }
        }

        /// <summary>
        /// Returns only the regular items. MRSS text and media items are left out here and are
        /// exposed through the MRSS properties below. The list is new, but it holds the dialog's
        /// own item objects.
        /// </summary>
        public List<TemplateItem> AllTemplateItems
        {
            get
            {
                List<TemplateItem> allItems = new List<TemplateItem>();
                foreach (TemplateItem templateItem in _allTemplateItems)
                {
                    if (!(templateItem is MRSSTextTemplateItem) && !(templateItem is MRSSMediaTemplateItem))
                    {
                        allItems.Add(templateItem);
                    }
                }

                return (allItems);
            }
        }

        public string Notes
        {
            get
            {
                return (txtBoxNotes.Text);
            }

            set
            {
                txtBoxNotes.Text = value;
            }
        }

        public List<FenmeTecCmd> FenmeTecEntryCmds
        {
            get
            {
                return (fenmeTecEntryCommands.FenmeTecCmds);
            }

            set
            {
                fenmeTecEntryCommands.FenmeTecCmds = value;
            }
        }

        public List<FenmeTecCmd> FenmeTecExitCmds
        {
            get
            {
                return (fenmeTecExitCommands.FenmeTecCmds);
            }

            set
            {
                fenmeTecExitCommands.FenmeTecCmds = value;
            }
        }

        /// <summary>
        /// Names of the feeds used by the MRSS items. The constructor sets it,
        /// LiveDataFeedSetUpdated removes feeds that cannot be fetched, and the feeds dialog
        /// replaces it.
        /// </summary>
        public List<string> MRSSLiveDataFeedNames
        {
            get;
            set;
        }

        /// <summary>
        /// Returns the first MRSS text item with the given element name, or null when there is
        /// none.
        /// </summary>
        private MRSSTextTemplateItem GetMRSSTextTemplateItem(string elementName)
        {
            foreach (TemplateItem templateItem in _allTemplateItems)
            {
                if ((templateItem is MRSSTextTemplateItem) )
                {
                    var item = templateItem as MRSSTextTemplateItem;
                    if (item.ElementName == elementName)
                    {
                        return templateItem as MRSSTextTemplateItem;
                    }
                }
            }

            return null;
        }

        public MRSSTextTemplateItem MRSSTitleTemplateItem
        {
            get
            {
                return (GetMRSSTextTemplateItem("title"));
            }
        }

        public MRSSTextTemplateItem MRSSDescriptionTemplateItem
        {
            get
            {
                return (GetMRSSTextTemplateItem("description"));
            }
        }

        /// <summary>
        /// First MRSS media item in list order, or null when the template has none.
        /// </summary>
        public MRSSMediaTemplateItem MRSSMediaTemplateItem
        {
            get
            {
                foreach (TemplateItem templateItem in _allTemplateItems)
                {
                    if (templateItem is MRSSMediaTemplateItem)
                    {
                        return templateItem as MRSSMediaTemplateItem;
                    }
                }

                return null;
            }
        }

        /// <summary>
        /// All MRSS text items other than title and description, in list order.
        /// </summary>
        public List<MRSSTextTemplateItem> MRSSCustomTemplateItems
        {
            get
            {
                List<MRSSTextTemplateItem> customTemplateItems = new List<MRSSTextTemplateItem>();
                foreach (TemplateItem templateItem in _allTemplateItems)
                {
                    if ((templateItem is MRSSTextTemplateItem) && IsCustomField((templateItem as MRSSTextTemplateItem).ElementName))
                    {
                        customTemplateItems.Add(templateItem as MRSSTextTemplateItem);
                    }
                }

                return customTemplateItems;
            }
        }

        /// <summary>
        /// Sets DialogResult true only when every step passes. The capture runs first so that
        /// values still held only in the active item's controls are validated and returned. Each
        /// validator shows its own message and stops OK on failure.
        /// </summary>
        private void okButton_Click(object sender, RoutedEventArgs e)
        {
            if (ErrorsFound())
            {
                return;
            }

            if (!CaptureActiveTemplateItemData(true))
            {
                return;
            }

            // Layers are renumbered over the whole list, MRSS items included, before the checks
            // run.
            TemplatePlaylistItem.RenumberLayers(_allTemplateItems);

            if (!ValidateRSSFeed())
            {
                return;
            }

            if (!ValidateMRSSFeed())
            {
                return;
            }

            if (!ValidateImageItems())
            {
                return;
            }

            if (!ValidateLiveTextDataTextFields())
            {
                return;
            }

            if (!ValidateLiveData())
            {
                return;
            }

            DialogResult = true;
        }

        /// <summary>
        /// Every image item must name a file. The first image item without one stops OK with a
        /// message.
        /// </summary>
        private bool ValidateImageItems()
        {
            foreach (TemplateItem templateItem in _allTemplateItems)
            {
                if (templateItem is ImageTemplateItem)
                {
                    if (string.IsNullOrEmpty((templateItem as ImageTemplateItem).FilePath))
                    {
                        MessageBox.Show(BrightAuthorUtils.GetLocalizedString("MustSpecifyFileForImageItems"), "BrightAuthor",
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                        return false;
                    }
                }
            }

            return (true);
        }

        /// <summary>
        /// When any MRSS item exists, at least one MRSS feed name must be set.
        /// </summary>
        private bool ValidateMRSSFeed()
        {
            foreach (TemplateItem templateItem in _allTemplateItems)
            {
                if ((templateItem is MRSSTextTemplateItem) || (templateItem is MRSSMediaTemplateItem))
                {
                    if (MRSSLiveDataFeedNames.Count == 0)
                    {
                        MessageBox.Show(BrightAuthorUtils.GetLocalizedString("MustSpecifyMediaRSSUrl"), "BrightAuthor",
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                        return false;
                    }
                }
            }

            return (true);
        }

        /// <summary>
        /// Each simple RSS item must list at least one feed.
        /// </summary>
        private bool ValidateRSSFeed()
        {
            foreach (TemplateItem templateItem in _allTemplateItems)
            {
                if (templateItem is SimpleRSSTextTemplateItem)
                {
                    if ((templateItem as SimpleRSSTextTemplateItem).RSSLiveDataFeedNames.Count == 0)
                    {
                        MessageBox.Show(BrightAuthorUtils.GetLocalizedString("MustSpecifyRSSUrl"), "BrightAuthor",
                            MessageBoxButton.OK, MessageBoxImage.Hand);
                        return false;
                    }
                }
            }

            return (true);
        }

        /// <summary>
        /// Optional online check of the live text items. At the first live text item the user is
        /// asked once. Cancel stops OK, No skips the check, and Yes checks each distinct feed URL
        /// once and then ends the loop. Returns false only on Cancel or on a feed that cannot be
        /// reached or parsed.
        /// </summary>
        private bool ValidateLiveData()
        {
            foreach (TemplateItem templateItem in _allTemplateItems)
            {
                if (templateItem is LiveTextDataEntryTemplateItem)
                {
                    MessageBoxResult result = MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ValidateLiveTextData"),
                        BrightAuthorUtils.GetLocalizedString("LiveTextDataValidation"), MessageBoxButton.YesNoCancel, MessageBoxImage.Question);
                    if (result == MessageBoxResult.Cancel)
                    {
                        return false;
                    }

                    if (result != MessageBoxResult.Yes)
                    {
                        break;
                    }

                    // Items are keyed by their resolved URL, keeping only the first item for each
                    // URL, so a URL shared by several items is fetched once.
                    Dictionary<string, LiveTextDataEntryTemplateItem> urlDictionary = new Dictionary<string, LiveTextDataEntryTemplateItem>();
                    foreach (TemplateItem templateItem2 in _allTemplateItems)
                    {
                        if (templateItem2 is LiveTextDataEntryTemplateItem)
                        {
                            LiveTextDataEntryTemplateItem liveTextDataEntryTemplateItem = templateItem2 as LiveTextDataEntryTemplateItem;
                            string urlParameterValue = liveTextDataEntryTemplateItem.GetLiveTextDataUrlValue(LiveDataFeedSet);
                            if (!urlDictionary.ContainsKey(urlParameterValue))
                            {
                                urlDictionary.Add(urlParameterValue, liveTextDataEntryTemplateItem);
                            }
                        }
                    }

                    bool validFeed = false;
                    foreach (KeyValuePair<string, LiveTextDataEntryTemplateItem> templateItemPair in urlDictionary)
                    {
                        string url = templateItemPair.Key;
                        LiveTextDataEntryTemplateItem oneLiveTextDataEntryTemplateItem = templateItemPair.Value;

                        List<LiveTextDataEntryTemplateItem> liveTextDataEntryTemplateItems = new List<LiveTextDataEntryTemplateItem>();
                        liveTextDataEntryTemplateItems.Add(oneLiveTextDataEntryTemplateItem);

                        // display a message if we encounter title or index values that use user variables.  They can't be validated.
                        if (oneLiveTextDataEntryTemplateItem is IndexedLiveTextDataEntryTemplateItem)
                        {
                            string text;
                            if (!((oneLiveTextDataEntryTemplateItem as IndexedLiveTextDataEntryTemplateItem).Index.IsTextOnlyParameter(out text)))
                            {
                                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("CantValidateLiveTextWithUserVariables"), "BrightAuthor",
                                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            }
                        }
                        else if (oneLiveTextDataEntryTemplateItem is TitledLiveTextDataEntryTemplateItem)
                        {
                            string text;
                            if (!((oneLiveTextDataEntryTemplateItem as TitledLiveTextDataEntryTemplateItem).Title.IsTextOnlyParameter(out text)))
                            {
                                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("CantValidateLiveTextWithUserVariables"), "BrightAuthor",
                                    MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            }
                        }

                        // Local feeds are reported and skipped; they do not fail the check.
                        if (BrightAuthorUtils.IsLocalDataFeed(oneLiveTextDataEntryTemplateItem.GetLiveTextDataUrlValue(LiveDataFeedSet)))
                        {
                            MessageBox.Show(BrightAuthorUtils.GetLocalizedString("CantValidateLocalDataFeed"), "BrightAuthor",
                                MessageBoxButton.OK, MessageBoxImage.Exclamation);
                        }

                        else
                        {
                            // A feed name missing from the working feed set stops OK.
                            LiveDataFeed liveDataFeed = LiveDataFeedSet.GetLiveDataFeed(oneLiveTextDataEntryTemplateItem.LiveDataFeedName);
                            if (liveDataFeed == null)
                            {
                                MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("CantAccessLiveTextData"),
                                    oneLiveTextDataEntryTemplateItem.LiveDataFeedName), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                                return false;
                            }

                            // Plugin-based feeds are only tested for reachability with
                            // ValidateLiveDataFeedUrl. Other feeds are downloaded and parsed by
                            // ValidateLiveTextDataUrl, where a null result means failure.
                            if (liveDataFeed.IncludesPlugin)
                            {
                                if (!LiveDataFeed.ValidateLiveDataFeedUrl(url))
                                {
                                    MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("CantAccessLiveTextData"), url),
                                        "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                                    return false;
                                }

                                validFeed = true;
                            }
                            else
                            {
                                if (ValidateLiveTextDataUrl(oneLiveTextDataEntryTemplateItem.GetLiveTextDataUrlValue(LiveDataFeedSet), liveTextDataEntryTemplateItems) == null)
                                {
                                    MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("LiveTextDataInvalidLong"), Environment.NewLine,
                                        oneLiveTextDataEntryTemplateItem.GetLiveTextDataUrlValue(LiveDataFeedSet)), BrightAuthorUtils.GetLocalizedString("LiveTextDataInvalid"),
                                        MessageBoxButton.OK, MessageBoxImage.Hand);

                                    return false;
                                }

                                validFeed = true;
                            }
                        }
                    }

                    // The success message appears only when at least one remote feed was checked.
                    if (validFeed)
                    {
                        MessageBox.Show(BrightAuthorUtils.GetLocalizedString("LiveTextDataValid"), BrightAuthorUtils.GetLocalizedString("LiveTextData"),
                            MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }

                    // The outer loop only finds the first live text item. The dictionary already
                    // covered every item, so the loop stops here.
                    break;
                }
            }

            return true;
        }

        /// <summary>
        /// The Delete key removes the active item after confirmation. Grouped items go together:
        /// any MRSS item removes every MRSS text and media item, and a simple RSS item removes
        /// every simple RSS item with the same Id. Afterwards layers are renumbered and no item is
        /// active.
        /// </summary>
        private void template_KeyDown(object sender, KeyEventArgs e)
        {
            if (BrightAuthorUtils.IsDeleteKey(e.Key) && (_activeTemplateItemIndex >= 0))
            {
                if (MessageBox.Show(BrightAuthorUtils.GetLocalizedString("ConfirmDeleteSelectedTextItem"), BrightAuthorUtils.GetLocalizedString("Delete"),
                    MessageBoxButton.YesNoCancel, MessageBoxImage.Question) == MessageBoxResult.Yes)
                {
                    if ((_allTemplateItems[_activeTemplateItemIndex] is MRSSTextTemplateItem) ||
                        (_allTemplateItems[_activeTemplateItemIndex] is MRSSMediaTemplateItem))
                    {
                        // Positions are collected in ascending order and removed from the highest
                        // down, so the indexes stay valid during removal.
                        SortedList<int, TemplateItem> itemsToRemove = new SortedList<int, TemplateItem>();
                        int itemNumber = 0;
                        foreach (TemplateItem templateItem in _allTemplateItems)
                        {
                            if ((templateItem is MRSSTextTemplateItem) || (templateItem is MRSSMediaTemplateItem))
                            {
                                itemsToRemove.Add(itemNumber, templateItem);
                            }

                            itemNumber++;
                        }

                        for (int numItems = itemsToRemove.Count - 1; numItems >= 0; numItems--)
                        {
                            _allTemplateItems.RemoveAt(itemsToRemove.Keys[numItems]);
                        }
                    }
                    else if (_allTemplateItems[_activeTemplateItemIndex] is SimpleRSSTextTemplateItem)
                    {
                        SimpleRSSTextTemplateItem templateItemToDelete = _allTemplateItems[_activeTemplateItemIndex] as SimpleRSSTextTemplateItem;
                        SortedList<int, TemplateItem> itemsToRemove = new SortedList<int, TemplateItem>();
                        int itemNumber = 0;
                        foreach (TemplateItem templateItem in _allTemplateItems)
                        {
                            if (templateItem is SimpleRSSTextTemplateItem)
                            {
                                SimpleRSSTextTemplateItem simpleRSSTextTemplateItem = templateItem as SimpleRSSTextTemplateItem;
                                if (templateItemToDelete.Id == simpleRSSTextTemplateItem.Id)
                                {
                                    itemsToRemove.Add(itemNumber, templateItem);
                                }
                            }

                            itemNumber++;
                        }

                        for (int numItems = itemsToRemove.Count - 1; numItems >= 0; numItems--)
                        {
                            _allTemplateItems.RemoveAt(itemsToRemove.Keys[numItems]);
                        }
                    }
                    else
                    {
                        // A single item is removed at its own index.
                        _allTemplateItems.RemoveAt(_activeTemplateItemIndex);
                    }

                    RenumberLayers();
                    // With no item active, the redraw shows every item as inactive.
                    _activeTemplateItemIndex = -1;
                    RedisplayCanvas(false);
                }
            }
        }

        /// <summary>
        /// Selects the whole text on focus, so typing replaces the old value.
        /// </summary>
        private void txtBox_GotFocus(object sender, System.Windows.RoutedEventArgs e)
        {
            if (sender is TextBox)
            {
                (sender as TextBox).SelectAll();
            }
        }

        /// <summary>
        /// Opens the text parameters dialog on the shared style. Fields that do not apply are
        /// hidden, and the time-per-line field appears only for simple RSS items. On OK the values
        /// go into _textWidget and _widget, the simple RSS display time goes to the item and its
        /// partner, and the active item is redrawn. The style reaches the item at the next capture.
        /// </summary>
        private void btnSetParameters_Click(object sender, RoutedEventArgs e)
        {
            EditTickerZoneDlg dlg = new EditTickerZoneDlg();
            dlg.Owner = this;
            dlg.DisplayTime = _textWidget.Delay;
            dlg.Rotation = _textWidget.Rotation;
            dlg.Alignment = _textWidget.Alignment;
            // TextAppearance and ScrollingMethod are both fixed at "2" here, and the matching
            // fields are hidden.
            dlg.TextAppearance = "2";
            dlg.ForegroundTextColor = _widget.ForegroundTextColor;
            dlg.BackgroundTextColor = _widget.BackgroundTextColor;
            dlg.FontPath = _widget.Font;
            dlg.FontSize = _widget.FontSize;
            dlg.HideNumberOfLines();
            dlg.HideTextAppearance();
            dlg.HideBackgroundTextColor();
            dlg.ShowFontSize();
            dlg.HideAdvancedFields();
            dlg.Title = BrightAuthorUtils.GetLocalizedString("EditTextParameters");

            SimpleRSSTextTemplateItem simpleRSSTextTemplateItem = null;
            if (_activeTemplateItemIndex >= 0)
            {
                TemplateItem templateItem = _allTemplateItems[_activeTemplateItemIndex];
                if (!(templateItem is SimpleRSSTextTemplateItem))
                {
                    dlg.HideTimeToDisplayEachLine();
                }
                else
                {
                    simpleRSSTextTemplateItem = templateItem as SimpleRSSTextTemplateItem;
                    dlg.DisplayTime = simpleRSSTextTemplateItem.DisplayTime;
                }
            }

            // The flag travels through the dialog so that turning the background color off is
            // kept.
            dlg.BackgroundColorSpecified = _backgroundColorSpecified;

            if (dlg.ShowDialog() == true)
            {
                _textWidget.Delay = dlg.DisplayTime;
                _textWidget.Rotation = dlg.Rotation;
                _textWidget.Alignment = dlg.Alignment;
                _textWidget.ScrollingMethod = "2";
                _widget.ForegroundTextColor = dlg.ForegroundTextColor;
                _widget.BackgroundTextColor = dlg.BackgroundTextColor;
                _widget.Font = dlg.FontPath;
                _widget.FontSize = dlg.FontSize;

                if (simpleRSSTextTemplateItem != null)
                {
                    simpleRSSTextTemplateItem.DisplayTime = dlg.DisplayTime;

                    // Both items of a simple RSS pair get the same display time.
                    SimpleRSSTextTemplateItem simpleRSSTextTemplateItem2 = GetAssociatedSimpleRSSTextTemplateItem(simpleRSSTextTemplateItem);
                    if (simpleRSSTextTemplateItem2 != null)
                    {
                        simpleRSSTextTemplateItem2.DisplayTime = simpleRSSTextTemplateItem.DisplayTime;
                    }
                }

                _backgroundColorSpecified = dlg.BackgroundColorSpecified;

                if (_activeTemplateItemIndex >= 0)
                {
                    DrawActiveTemplateItem();
                }
            }
        }

        /// <summary>
        /// Enter applies the typed width at once; losing focus applies it as well.
        /// </summary>
        private void txtBoxTextItemWidth_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (_templateItemSelected && (e.Key == Key.Return))
            {
                UpdateTextItemContainerWidth();
            }
        }

        private void txtBoxTextItemWidth_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            UpdateTextItemContainerWidth();
        }

        /// <summary>
        /// The width must be at least 4 and must fit between the container's X and the sign's video
        /// width. With VideoWidth 1920 and X 1600, the limit is 320.
        /// </summary>
        private ValidationResult ValidateTextItemWidth()
        {
            PositiveIntegerRule rule = new PositiveIntegerRule();
            int maxWidth = _mainWindow.Sign.VideoWidth - (int)_templateItemContainer.X;
            rule.Max = maxWidth;
            rule.Min = 4;
            return rule.Validate(txtBoxTextItemWidth.Text, null);
        }

        /// <summary>
        /// Applies a typed width. On a validation error it shows the message, restores the
        /// container's width in the box and refocuses it. Otherwise it resizes the container,
        /// repaints its frame and updates the preview with the active text item's rotation, using 0
        /// for non-text items.
        /// </summary>
        private void UpdateTextItemContainerWidth()
        {
            // this function will be called on a key press and whenever the txt box loses focus

            if (!_templateItemSelected)
            {
                return;
            }

            ValidationResult result = ValidateTextItemWidth();
            if (result.ErrorContent != null)
            {
                MessageBox.Show(result.ErrorContent.ToString(), BrightAuthorUtils.GetLocalizedString("EntryError"),
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                txtBoxTextItemWidth.Text = ((int)_templateItemContainer.Width).ToString();
                txtBoxTextItemWidth.Focus();
                return;
            }

            // Validation has passed, so the text holds an integer.
            int width = Convert.ToInt32(txtBoxTextItemWidth.Text);
            if (_templateItemContainer.Width != width)
            {
                this._templateItemContainer.Width = width;
                templateItemContainer_Paint();
                string rotation = "0";
                TemplateItem templateItem = _allTemplateItems[_activeTemplateItemIndex];
                if (templateItem is TextTemplateItem )
                {
                    rotation = (templateItem as TextTemplateItem).TextWidget.Rotation;
                }

                this._templateItemContainer.TextItemVisual.UpdateDimensions(this._templateItemContainer.Width,
                    this._templateItemContainer.Height, scaleFactor, rotation);
            }
        }

        private void txtBoxTextItemHeight_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (_templateItemSelected && (e.Key == Key.Return))
            {
                UpdateTextItemContainerHeight();
            }
        }

        private void txtBoxTextItemHeight_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            UpdateTextItemContainerHeight();
        }

        /// <summary>
        /// The height must be at least 4 and must fit between the container's Y and the sign's
        /// video height.
        /// </summary>
        private ValidationResult ValidateTextItemHeight()
        {
            PositiveIntegerRule rule = new PositiveIntegerRule();
            int maxHeight = _mainWindow.Sign.VideoHeight - (int)_templateItemContainer.Y;
            rule.Max = maxHeight;
            rule.Min = 4;
            return rule.Validate(txtBoxTextItemHeight.Text, null);
        }

        /// <summary>
        /// Same flow as the width update. A height change also calls UpdateFontSize with the new
        /// dimensions before the preview is resized.
        /// </summary>
        private void UpdateTextItemContainerHeight()
        {
            // this function will be called on a key press and whenever the txt box loses focus

            if (!_templateItemSelected)
            {
                return;
            }

            ValidationResult result = ValidateTextItemHeight();
            if (result.ErrorContent != null)
            {
                MessageBox.Show(result.ErrorContent.ToString(), BrightAuthorUtils.GetLocalizedString("EntryError"),
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                txtBoxTextItemHeight.Text = ((int)_templateItemContainer.Height).ToString();
                txtBoxTextItemHeight.Focus();
                return;
            }

            int height = Convert.ToInt32(txtBoxTextItemHeight.Text);
            if (_templateItemContainer.Height != height)
            {
                this._templateItemContainer.Height = height;
                templateItemContainer_Paint();
                string rotation = "0";
                TemplateItem templateItem = _allTemplateItems[_activeTemplateItemIndex];
                if (templateItem is TextTemplateItem )
                {
                    rotation = (templateItem as TextTemplateItem).TextWidget.Rotation;
                }

                this._templateItemContainer.TextItemVisual.UpdateFontSize(this._widget.FontSize, this._templateItemContainer.Width, this._templateItemContainer.Height,
                    scaleFactor, rotation, 1);
                this._templateItemContainer.TextItemVisual.UpdateDimensions(this._templateItemContainer.Width,
                    this._templateItemContainer.Height, scaleFactor, rotation);
            }
        }

        private void txtBoxTextItemXStart_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (_templateItemSelected && (e.Key == Key.Return))
            {
                UpdateTextItemX();
            }
        }

        private void txtBoxTextItemXStart_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            UpdateTextItemX();
        }

        /// <summary>
        /// X may run from 0 to the video width minus the container width, so the item stays fully
        /// on the sign. Width 960 on a 1920 video allows X up to 960.
        /// </summary>
        private ValidationResult ValidateTextItemX()
        {
            NonNegativeIntegerRule rule = new NonNegativeIntegerRule();
            int maxWidth = _mainWindow.Sign.VideoWidth - (int)_templateItemContainer.Width;
            rule.Max = maxWidth;
            return rule.Validate(txtBoxTextItemXStart.Text, null);
        }

        /// <summary>
        /// Applies a typed X with the same flow as the width update, but only moves the preview.
        /// The comparison truncates the stored X, so a fractional position left by dragging counts
        /// as unchanged.
        /// </summary>
        private void UpdateTextItemX()
        {
            if (!_templateItemSelected)
            {
                return;
            }

            ValidationResult result = ValidateTextItemX();
            if (result.ErrorContent != null)
            {
                MessageBox.Show(result.ErrorContent.ToString(), BrightAuthorUtils.GetLocalizedString("EntryError"),
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                txtBoxTextItemXStart.Text = ((int)_templateItemContainer.X).ToString();
                txtBoxTextItemXStart.Focus();
                return;
            }

            int item_x = Convert.ToInt32(txtBoxTextItemXStart.Text);
            if ((int)_templateItemContainer.X != item_x)
            {
                this._templateItemContainer.X = item_x;
                templateItemContainer_Paint();
                this._templateItemContainer.TextItemVisual.UpdateLocation(this._templateItemContainer.X, this._templateItemContainer.Y, scaleFactor);
            }
        }

        private void txtBoxTextItemYStart_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            if (_templateItemSelected && (e.Key == Key.Return))
            {
                UpdateTextItemY();
            }
        }

        private void txtBoxTextItemYStart_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            UpdateTextItemY();
        }

        /// <summary>
        /// Y may run from 0 to the video height minus the container height.
        /// </summary>
        private ValidationResult ValidateTextItemY()
        {
            NonNegativeIntegerRule rule = new NonNegativeIntegerRule();
            int maxHeight = _mainWindow.Sign.VideoHeight - (int)_templateItemContainer.Height;
            rule.Max = maxHeight;
            return rule.Validate(txtBoxTextItemYStart.Text, null);
        }

        /// <summary>
        /// Applies a typed Y with the same flow as UpdateTextItemX.
        /// </summary>
        private void UpdateTextItemY()
        {
            if (!_templateItemSelected)
            {
                return;
            }

            ValidationResult result = ValidateTextItemY();
            if (result.ErrorContent != null)
            {
                MessageBox.Show(result.ErrorContent.ToString(), BrightAuthorUtils.GetLocalizedString("EntryError"),
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                txtBoxTextItemYStart.Text = ((int)_templateItemContainer.Y).ToString();
                txtBoxTextItemYStart.Focus();
                return;
            }

            int item_y = Convert.ToInt32(txtBoxTextItemYStart.Text);
            if ((int)_templateItemContainer.Y != item_y)
            {
                this._templateItemContainer.Y = item_y;
                templateItemContainer_Paint();
                this._templateItemContainer.TextItemVisual.UpdateLocation(this._templateItemContainer.X, this._templateItemContainer.Y, scaleFactor);
            }
        }

        /// <summary>
        /// Mouse-down on the canvas. A click outside the selected item clears the selection, saves
        /// the active item and hit-tests every item; with no hit, no item is active. Then, if the
        /// cursor shows a move or resize mode, a drag starts by recording the anchor point and the
        /// container's geometry.
        /// </summary>
        private void canvasTemplate_MouseDown(object sender, MouseButtonEventArgs e)
        {
            // Focus and mouse capture keep keyboard input and move/up events with the canvas, even
            // when the pointer leaves it during a drag.
            canvasTemplate.Focusable = true;
            this.canvasTemplate.Focus();
            Mouse.Capture(canvasTemplate);
            double mouseUnscaledX = e.GetPosition(canvasTemplate).X;
            double mouseUnscaledY = e.GetPosition(canvasTemplate).Y;

            // Converts to zone coordinates: at scaleFactor 2, a click at canvas (100, 30) becomes
            // zone (200, 60).
            double mouseScaledX = (mouseUnscaledX * scaleFactor);
            double mouseScaledY = (mouseUnscaledY * scaleFactor);
            Point scaledMousePoint = new Point(mouseScaledX, mouseScaledY);

            if (_templateItemSelected)
            {
                // Integer rectangle of the selected item in zone units. A click inside it keeps
                // the selection, so the drag can begin.
                Rect templateItemContainer = new Rect((int)_templateItemContainer.X, (int)_templateItemContainer.Y, (int)_templateItemContainer.Width, (int)_templateItemContainer.Height);
                if (templateItemContainer.Contains(scaledMousePoint))
                {
                    _templateItemSelected = true;
                }
                else
                {
                    _templateItemSelected = false;
                }
            }

            if (!_templateItemSelected)
            {
                bool templateItemFound = false;
                // The outgoing item's geometry and control values are saved before the active
                // index changes. A false result, meaning no feed is available for a live text
                // item, cancels the click.
                if (!CaptureActiveTemplateItemData())
                {
                    return;
                }

                int index = 0;
                _activeTemplateItemIndex = -1;

                // Items are tested in list order and the first rectangle containing the point
                // wins. Where items overlap, list order decides, not Layer.
                foreach (TemplateItem templateItem in _allTemplateItems)
                {
                    Rect oneTemplateItemContainer = new Rect((int)templateItem.X, (int)templateItem.Y, (int)templateItem.Width, (int)templateItem.Height);
                    if (oneTemplateItemContainer.Contains(scaledMousePoint))
                    {
                        _activeTemplateItemIndex = index;
                        templateItemFound = true;
                        break;
                    }

                    index++;
                }

                // The selection flag becomes true only when an item was hit, so its handles appear
                // at once and the same press can start a drag.
                RedisplayCanvas(templateItemFound);
            }

            UpdateMouseUse(mouseScaledX, mouseScaledY, mouseUnscaledX, mouseUnscaledY);
            // UpdateMouseUse leaves a non-arrow cursor only when the press is on the selected
            // item's body or on one of its handles.
            if (canvasTemplate.Cursor != System.Windows.Input.Cursors.Arrow)
            {
                bUsingMouse = true;
                ptLast.X = e.GetPosition(canvasTemplate).X;
                ptLast.Y = e.GetPosition(canvasTemplate).Y;
                anchorPt.X = e.GetPosition(canvasTemplate).X;
                anchorPt.Y = e.GetPosition(canvasTemplate).Y;
                anchorX = this._templateItemContainer.X;
                anchorY = this._templateItemContainer.Y;
                anchorWidth = this._templateItemContainer.Width;
                anchorHeight = this._templateItemContainer.Height;
            }
        }

        /// <summary>
        /// Picks the drag mode from the pointer position and sets the matching cursor. The body
        /// test uses zone coordinates, while the container's handle rectangles are tested with raw
        /// canvas coordinates. Handles are tested after the body and override it, corners before
        /// edge midpoints, so a point on both a corner and an edge counts as the corner.
        /// </summary>
        private void UpdateMouseUse(double scaledX, double scaledY, double mouseX, double mouseY)
        {
            if (!_templateItemSelected)
            {
                canvasTemplate.Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }

            // Starts from no mode. A pointer outside both the body and the handles keeps the arrow
            // cursor.
            mouseUse = -1;
            // scale hotZoneSize for cursor appearance/use only
            scaledHotZoneSize = hotZoneSize * scaleFactor;
            Rect wholeSpot = new Rect((int)_templateItemContainer.X, (int)_templateItemContainer.Y, (int)_templateItemContainer.Width, (int)_templateItemContainer.Height);

            if (wholeSpot.Contains(new Point(scaledX, scaledY)))
            {
                mouseUse = MoveAll;
            }

            Point mousePoint = new Point(mouseX, mouseY);
            if (_templateItemContainer.RectUpperLeft.Contains(mousePoint))
            {
                mouseUse = ResizeUpperLeft;
            }
            else if (_templateItemContainer.RectUpperRight.Contains(mousePoint))
            {
                mouseUse = ResizeUpperRight;
            }
            else if (_templateItemContainer.RectLowerRight.Contains(mousePoint))
            {
                mouseUse = ResizeLowerRight;
            }
            else if (_templateItemContainer.RectLowerLeft.Contains(mousePoint))
            {
                mouseUse = ResizeLowerLeft;
            }
            else if (_templateItemContainer.RectMiddleTop.Contains(mousePoint))
            {
                mouseUse = ResizeTop;
            }
            else if (_templateItemContainer.RectMiddleBottom.Contains(mousePoint))
            {
                mouseUse = ResizeBottom;
            }
            else if (_templateItemContainer.RectMiddleLeft.Contains(mousePoint))
            {
                mouseUse = ResizeLeft;
            }
            else if (_templateItemContainer.RectMiddleRight.Contains(mousePoint))
            {
                mouseUse = ResizeRight;
            }

            // Opposite corners share a diagonal cursor: upper-left and lower-right use SizeNWSE,
            // upper-right and lower-left use SizeNESW.
            switch (mouseUse)
            {
                case MouseInactive: canvasTemplate.Cursor = System.Windows.Input.Cursors.Arrow; break;
                case MoveAll: canvasTemplate.Cursor = System.Windows.Input.Cursors.SizeAll; break;
                case ResizeTop: canvasTemplate.Cursor = System.Windows.Input.Cursors.SizeNS; break;
                case ResizeBottom: canvasTemplate.Cursor = System.Windows.Input.Cursors.SizeNS; break;
                case ResizeLeft: canvasTemplate.Cursor = System.Windows.Input.Cursors.SizeWE; break;
                case ResizeRight: canvasTemplate.Cursor = System.Windows.Input.Cursors.SizeWE; break;
                case ResizeUpperLeft: canvasTemplate.Cursor = System.Windows.Input.Cursors.SizeNWSE; break;
                case ResizeUpperRight: canvasTemplate.Cursor = System.Windows.Input.Cursors.SizeNESW; break;
                case ResizeLowerLeft: canvasTemplate.Cursor = System.Windows.Input.Cursors.SizeNESW; break;
                case ResizeLowerRight: canvasTemplate.Cursor = System.Windows.Input.Cursors.SizeNWSE; break;
                default: break;
            }
        }

        /// <summary>
        /// Ends any drag. The new geometry stays in the container until the next capture.
        /// </summary>
        private void canvasTemplate_MouseUp(object sender, MouseButtonEventArgs e)
        {
            Mouse.Capture(null);
            bUsingMouse = false;
        }

        /// <summary>
        /// While dragging, recomputes the container from the anchor values and the scaled offset
        /// for the current mode, then updates the preview. Without a drag it only refreshes the
        /// cursor.
        /// </summary>
        private void canvasTemplate_MouseMove(object sender, MouseEventArgs e)
        {
            if (!_templateItemSelected)
            {
                canvasTemplate.Cursor = System.Windows.Input.Cursors.Arrow;
                return;
            }

            double mouseUnscaledX = e.GetPosition(canvasTemplate).X;
            double mouseUnscaledY = e.GetPosition(canvasTemplate).Y;

            double mouseScaledX = (mouseUnscaledX * scaleFactor);
            double mouseScaledY = (mouseUnscaledY * scaleFactor);

            if (bUsingMouse)
            {
                // Offset from the mouse-down point in canvas pixels, then converted to zone units.
                double xdif = e.GetPosition(canvasTemplate).X - anchorPt.X;
                double ydif = e.GetPosition(canvasTemplate).Y - anchorPt.Y;

                double xdifScaled = (xdif * scaleFactor);
                double ydifScaled = (ydif * scaleFactor);

                // Starts from the current geometry, so a mode that changes only some values keeps
                // the others.
                double newx = this._templateItemContainer.X;
                double newy = this._templateItemContainer.Y;
                double newWidth = this._templateItemContainer.Width;
                double newHeight = this._templateItemContainer.Height;

                switch (mouseUse)
                {
                    // Move keeps the size and holds the position inside the zone. With zone width
                    // 1920 and item width 400, X stays between 0 and 1520.
                    case MoveAll:
                        {
                            newx = anchorX + xdifScaled;
                            if (newx < 0)
                            {
                                // can't move off left edge
                                newx = 0;
                            }
                            else if ((newx + newWidth) >= this._zone.Width)
                            {
                                // can't move off right edge
                                newx = this._zone.Width - newWidth;
                            }

                            newy = anchorY + ydifScaled;
                            if (newy < 0)
                            {
                                // can't move off top edge
                                newy = 0;
                            }
                            else if ((newy + newHeight) >= this._zone.Height)
                            {
                                // can't move off bottom edge
                                newy = this._zone.Height - newHeight;
                            }

                            break;
                        }
                    // Left-edge resizes keep the right edge still. If X would drop below 0, the
                    // offset is first reduced by the overshoot: anchor X 100, width 200 and offset
                    // -120 give X -20, so the offset becomes -100, X 0 and width 300. If the width
                    // falls to 14 or less it becomes 15, and X moves back so the right edge stays:
                    // offset 190 gives X 290, width 10, corrected to X 285, width 15.
                    case ResizeUpperLeft:
                        {
                            // resize - top left corner
                            // Resizing left
                            newx = anchorX + xdifScaled;
                            if (newx < 0)
                            {
                                // can't move off left edge
                                xdifScaled -= newx;
                                newx = 0;
                            }

                            newWidth = anchorWidth - xdifScaled;
                            if (newWidth <= _minRegionWidth - 1)
                            {
                                // width is too small
                                newx = newx + newWidth - _minRegionWidth;
                                newWidth = _minRegionWidth;
                            }

                            // The top edge follows the same rules as the left edge: Y stops at 0,
                            // and the bottom edge stays still when the height snaps to 15.
                            newy = anchorY + ydifScaled;
                            if (newy < 0)
                            {
                                // can't move off top edge
                                ydifScaled -= newy;
                                newy = 0;
                            }

                            newHeight = anchorHeight - ydifScaled;
                            if (newHeight <= _minRegionHeight - 1)
                            {
                                // height is too small
                                newy = newy + newHeight - _minRegionHeight;
                                newHeight = _minRegionHeight;
                            }

                            break;
                        }
                    // Right-edge resizes keep X fixed. The width is cut so the right edge lands on
                    // the zone's right edge, or raised to 15 when it falls to 14 or less. With X
                    // 1700 in a 1920 zone, any larger width becomes 220.
                    case ResizeUpperRight:
                        {
                            // resize - top right corner
                            // Resizing right
                            newWidth = anchorWidth + xdifScaled;
                            if ((newx + newWidth) >= this._zone.Width)
                            {
                                // can't move off right edge
                                newWidth = this._zone.Width - newx;
                            }
                            else if (newWidth <= _minRegionWidth - 1)
                            {
                                // width is too small
                                newWidth = _minRegionWidth;
                            }

                            // The top half of this corner uses the same rule as ResizeTop.
                            newy = anchorY + ydifScaled;
                            if (newy < 0)
                            {
                                // can't move off top edge
                                ydifScaled -= newy;
                                newy = 0;
                            }

                            newHeight = anchorHeight - ydifScaled;
                            if (newHeight <= _minRegionHeight - 1)
                            {
                                // height is too small
                                newy = newy + newHeight - _minRegionHeight;
                                newHeight = _minRegionHeight;
                            }

                            break;
                        }
                    // Same left-edge rule as the upper-left case, paired with the bottom-edge
                    // rule: the height stops at the zone's bottom or is raised to the minimum.
                    case ResizeLowerLeft:
                        {
                            // resize - bottom left corner
                            // Resizing left
                            newx = anchorX + xdifScaled;
                            if (newx < 0)
                            {
                                // can't move off left edge
                                xdifScaled -= newx;
                                newx = 0;
                            }

                            newWidth = anchorWidth - xdifScaled;
                            if (newWidth <= _minRegionWidth - 1)
                            {
                                // width is too small
                                newx = newx + newWidth - _minRegionWidth;
                                newWidth = _minRegionWidth;
                            }

                            newHeight = anchorHeight + ydifScaled;
                            if ((newy + newHeight) >= this._zone.Height)
                            {
                                // can't move off bottom edge
                                newHeight = this._zone.Height - newy;
                            }
                            else if (newHeight <= _minRegionHeight - 1)
                            {
                                // height is too small
                                newHeight = _minRegionHeight;
                            }

                            break;
                        }
                    // Right and bottom edges, each stopped at the zone edge or raised to the
                    // 15-unit minimum.
                    case ResizeLowerRight:
                        {
                            // resize - bottom right corner
                            // Resizing right
                            newWidth = anchorWidth + xdifScaled;
                            if ((newx + newWidth) >= this._zone.Width)
                            {
                                // can't move off right edge
                                newWidth = this._zone.Width - newx;
                            }
                            else if (newWidth <= _minRegionWidth - 1)
                            {
                                // width is too small
                                newWidth = _minRegionWidth;
                            }

                            newHeight = anchorHeight + ydifScaled;
                            if ((newy + newHeight) >= this._zone.Height)
                            {
                                // can't move off bottom edge
                                newHeight = this._zone.Height - newy;
                            }
                            else if (newHeight <= _minRegionHeight - 1)
                            {
                                // height is too small
                                newHeight = _minRegionHeight;
                            }

                            break;
                        }
                    // Single-edge form of the left-edge rule: only X and width change.
                    case ResizeLeft:
                        {
                            // resize - left
                            // Resizing left
                            newx = anchorX + xdifScaled;
                            if (newx < 0)
                            {
                                // can't move off left edge
                                xdifScaled -= newx;
                                newx = 0;
                            }

                            newWidth = anchorWidth - xdifScaled;
                            if (newWidth <= _minRegionWidth - 1)
                            {
                                // width is too small
                                newx = newx + newWidth - _minRegionWidth;
                                newWidth = _minRegionWidth;
                            }

                            break;
                        }
                    // Single-edge form of the right-edge rule: only the width changes.
                    case ResizeRight:
                        {
                            // resize - right
                            // Resizing right
                            newWidth = anchorWidth + xdifScaled;
                            if ((newx + newWidth) >= this._zone.Width)
                            {
                                // can't move off right edge
                                newWidth = this._zone.Width - newx;
                            }
                            else if (newWidth <= _minRegionWidth - 1)
                            {
                                // width is too small
                                newWidth = _minRegionWidth;
                            }

                            break;
                        }
                    // Single-edge form of the top-edge rule: only Y and height change.
                    case ResizeTop:
                        {
                            // resize - top
                            newy = anchorY + ydifScaled;
                            if (newy < 0)
                            {
                                // can't move off top edge
                                ydifScaled -= newy;
                                newy = 0;
                            }

                            newHeight = anchorHeight - ydifScaled;
                            if (newHeight <= _minRegionHeight - 1)
                            {
                                // height is too small
                                newy = newy + newHeight - _minRegionHeight;
                                newHeight = _minRegionHeight;
                            }

                            break;
                        }
                    // Single-edge form of the bottom-edge rule: only the height changes.
                    case ResizeBottom:
                        {
                            // resize - bottom
                            newHeight = anchorHeight + ydifScaled;
                            if ((newy + newHeight) >= this._zone.Height)
                            {
                                // can't move off bottom edge
                                newHeight = this._zone.Height - newy;
                            }
                            else if (newHeight <= _minRegionHeight - 1)
                            {
                                // height is too small
                                newHeight = _minRegionHeight;
                            }

                            break;
                        }
                    default:
                        {
                            break;
                        }
                }

                // The new geometry goes to the container and its preview; the item itself is
                // updated at the next capture. Non-text items use rotation 0.
                this._templateItemContainer.X = newx;
                this._templateItemContainer.Y = newy;
                this._templateItemContainer.Width = newWidth;
                this._templateItemContainer.Height = newHeight;
                string rotation = "0";
                if (_allTemplateItems[_activeTemplateItemIndex] is TextTemplateItem)
                {
                    rotation = (_allTemplateItems[_activeTemplateItemIndex] as TextTemplateItem).TextWidget.Rotation;
                }

                this._templateItemContainer.TextItemVisual.UpdateDimensions(this._templateItemContainer.Width, this._templateItemContainer.Height,
                    scaleFactor, rotation);
                this._templateItemContainer.TextItemVisual.UpdateLocation(this._templateItemContainer.X, this._templateItemContainer.Y, scaleFactor);

                // Text items also get their font size recomputed for the new box, using their own
                // stored font size and rotation.
                if (_allTemplateItems[_activeTemplateItemIndex] is TextTemplateItem)
                {
                    TextTemplateItem textTemplateItem = _allTemplateItems[_activeTemplateItemIndex] as TextTemplateItem;
                    this._templateItemContainer.TextItemVisual.UpdateFontSize(textTemplateItem.Widget.FontSize, this._templateItemContainer.Width,
                        this._templateItemContainer.Height, scaleFactor, rotation, 1);
                }

                // Repaints the frame and rewrites the position boxes with whole numbers.
                templateItemContainer_Paint();
            }
            else
            {
                UpdateMouseUse(mouseScaledX, mouseScaledY, mouseUnscaledX, mouseUnscaledY);
            }
        }

        /// <summary>
        /// Returns the image mode text for zones that have an ImageMode, namely VideoOrImagesZone
        /// or ImageZone, and an empty string for any other zone.
        /// </summary>
        private string GetImageMode()
        {
            if (_zone is VideoOrImagesZone)
            {
                return BrightAuthorUtils.GetImageModeSpec((_zone as VideoOrImagesZone).ImageMode);
            }
            else if (_zone is ImageZone)
            {
                return BrightAuthorUtils.GetImageModeSpec((_zone as ImageZone).ImageMode);
            }
            else
            {
                return "";
            }
        }

        /// <summary>
        /// Text drawn for an item on the canvas. With useUIElement true the value comes from the
        /// controls, which the active item uses because its edits may not be captured yet; with
        /// false it comes from the stored item. Live text shows its last fetched CurrentText, and
        /// RSS and MRSS elements show localized placeholders or the custom field name.
        /// </summary>
        private string GetTextPreviewValue(TemplateItem templateItem, bool useUIElement)
        {
            string previewValue = string.Empty;

            if (templateItem is ConstantTextTemplateItem)
            {
                if (useUIElement)
                {
                    previewValue = txtBoxTextString.Text;
                }
                else
                {
                    previewValue = (templateItem as ConstantTextTemplateItem).Text;
                }
            }
            else if (templateItem is SystemVariableTextTemplateItem)
            {
                SystemVariableTextTemplateItem.SystemVariableType type;
                if (useUIElement)
                {
                    // The combo box item's Tag holds the SystemVariableType value as a number. The
                    // cast assumes an entry is selected.
                    type = (SystemVariableTextTemplateItem.SystemVariableType)Convert.ToInt16((cbTextSystemVariable.Items[cbTextSystemVariable.SelectedIndex] as ComboBoxItem).Tag);
                }
                else
                {
                    type = ((templateItem as SystemVariableTextTemplateItem).SystemVariable);
                }

                switch (type)
                {
                    case SystemVariableTextTemplateItem.SystemVariableType.SerialNumber:
                        {
                            previewValue = _sampleSerialNumber;
                            break;
                        }
                    case SystemVariableTextTemplateItem.SystemVariableType.IPAddressWired:
                    case SystemVariableTextTemplateItem.SystemVariableType.IPAddressWireless:
                        {
                            previewValue = _sampleIPAddress;
                            break;
                        }
                    case SystemVariableTextTemplateItem.SystemVariableType.FirmwareVersion:
                        {
                            previewValue = _sampleFirmwareVersion;
                            break;
                        }
                    case SystemVariableTextTemplateItem.SystemVariableType.ScriptVersion:
                        {
                            previewValue = _sampleScriptVersion;
                            break;
                        }
                    case SystemVariableTextTemplateItem.SystemVariableType.RFChannelCount:
                        {
                            previewValue = _sampleRFChannelCount;
                            break;
                        }
                    case SystemVariableTextTemplateItem.SystemVariableType.RFChannelName:
                        {
                            previewValue = _sampleRFChannelName;
                            break;
                        }
                    case SystemVariableTextTemplateItem.SystemVariableType.RFVirtualChannel:
                        {
                            previewValue = _sampleRFVirtualChannel;
                            break;
                        }
                    case SystemVariableTextTemplateItem.SystemVariableType.TunerScanPercentageComplete:
                        {
                            previewValue = _sampleTunerScanPercentageComplete;
                            break;
                        }
                    case SystemVariableTextTemplateItem.SystemVariableType.ActivePresentation:
                        {
                            previewValue = _sampleActivePresentation;
                            break;
                        }
                    case SystemVariableTextTemplateItem.SystemVariableType.BrightAuthorVersion:
                        {
                            previewValue = getBrightAuthorVersion();
                            break;
                        }
                    // Any variable not listed above, such as the EDID ones, shows "edid".
                    default:
                        {
                            previewValue = "edid";
                            break;
                        }
                }
            }
            else if (templateItem is LiveTextDataEntryTemplateItem)
            {
                // CurrentText is only filled by the update and validate buttons, so a new live
                // text item shows whatever it holds until then.
                previewValue = (templateItem as LiveTextDataEntryTemplateItem).CurrentText;
            }

            else if (templateItem is MRSSTextTemplateItem)
            {
                MRSSTextTemplateItem mrssTextTemplateItem = templateItem as MRSSTextTemplateItem;
                if (mrssTextTemplateItem.ElementName == "title")
                {
                    previewValue = BrightAuthorUtils.GetLocalizedString("LiveTextPreviewMRSSTitle");
                }
                else if (mrssTextTemplateItem.ElementName == "description")
                {
                    previewValue = BrightAuthorUtils.GetLocalizedString("LiveTextPreviewMRSSDescription");
                }
                else if (IsCustomField(mrssTextTemplateItem.ElementName))
                {
                    previewValue = mrssTextTemplateItem.ElementName;
                }
            }

            else if (templateItem is SimpleRSSTextTemplateItem)
            {
                if ((templateItem as SimpleRSSTextTemplateItem).ElementName == "title")
                {
                    previewValue = BrightAuthorUtils.GetLocalizedString("LiveTextPreviewRSSTitle");
                }
                else
                {
                    previewValue = BrightAuthorUtils.GetLocalizedString("LiveTextPreviewRSSDescription");
                }
            }

            else if (templateItem is MRSSMediaTemplateItem)
            {
                previewValue = BrightAuthorUtils.GetLocalizedString("LiveTextPreviewContent");
            }

            else if (templateItem is ImageTemplateItem)
            {
                string fileNameWithPath = (templateItem as ImageTemplateItem).FilePath;
                // An empty path shows nothing; otherwise only the file name, without its folder,
                // is shown.
                if (fileNameWithPath == string.Empty)
                {
                    previewValue = string.Empty;
                }
                else
                {
                    previewValue = new FileInfo(fileNameWithPath).Name;
                }
            }

            else
            {
                // MediaCounter, UserVariable
                previewValue = "32";
            }

            return (previewValue);
        }

        /// <summary>
        /// Redraws the active item's preview inside the selection container, using the text from
        /// the controls and the shared style. Non-text items use the fixed image style, with no
        /// background color.
        /// </summary>
        private void DrawActiveTemplateItem()
        {
            if (_activeTemplateItemIndex >= 0)
            {
                string textPreviewValue = GetTextPreviewValue(_allTemplateItems[_activeTemplateItemIndex], true);

                TextWidget textWidget;
                Widget widget;
                bool backgroundColorSpecified;
                if (_allTemplateItems[_activeTemplateItemIndex] is TextTemplateItem)
                {
                    textWidget = _textWidget;
                    widget = _widget;
                    backgroundColorSpecified = _backgroundColorSpecified;
                }
                else
                {
                    textWidget = _textWidgetForImages;
                    widget = _widgetForImages;
                    backgroundColorSpecified = false;
                }

                this._templateItemContainer.TextItemVisual.UpdateTextProperties(textPreviewValue, 1, this._templateItemContainer.X, this._templateItemContainer.Y,
                    this._templateItemContainer.Width, this._templateItemContainer.Height, scaleFactor, widget.Font, widget.FontSize,
                    textWidget.Alignment, textWidget.Rotation, widget.ForegroundTextColor, backgroundColorSpecified, widget.BackgroundTextColor);
            }
        }

        /// <summary>
        /// Draws the preview of an inactive item from its stored values. Each call creates a new
        /// TextItemVisual on the canvas; DrawUnselectedTemplateItems clears the previous ones
        /// first.
        /// </summary>
        private void DrawInactiveTemplateItem(TemplateItem templateItem)
        {
            string textPreviewValue = GetTextPreviewValue(templateItem, false);
            TextItemVisual textItemVisual = new TextItemVisual(canvasTemplate);

            if (templateItem is TextTemplateItem)
            {
                TextTemplateItem textTemplateItem = templateItem as TextTemplateItem;
                textItemVisual.UpdateTextProperties(textPreviewValue, 1, textTemplateItem.X, textTemplateItem.Y, textTemplateItem.Width, textTemplateItem.Height,
                    scaleFactor, textTemplateItem.Widget.Font, textTemplateItem.Widget.FontSize, textTemplateItem.TextWidget.Alignment,
                    textTemplateItem.TextWidget.Rotation, textTemplateItem.Widget.ForegroundTextColor, textTemplateItem.BackgroundColorSpecified,
                    textTemplateItem.Widget.BackgroundTextColor);
            }
            else
            {
                // ImageTemplateItem
                textItemVisual.UpdateTextProperties(textPreviewValue, 1, templateItem.X, templateItem.Y, templateItem.Width, templateItem.Height,
                    scaleFactor, _widgetForImages.Font, _widgetForImages.FontSize, _textWidgetForImages.Alignment, _textWidgetForImages.Rotation,
                    _widgetForImages.ForegroundTextColor, false, _widgetForImages.BackgroundTextColor);
            }
        }

        /// <summary>
        /// Clears every canvas child after index 0, then redraws each inactive item as a
        /// half-transparent light gray rectangle with its preview on top. The active item is
        /// skipped, because DrawSelectedTemplateItem draws it.
        /// </summary>
        private void DrawUnselectedTemplateItems()
        {
            canvasTemplate.Children.RemoveRange(1, (canvasTemplate.Children.Count - 1));
            int index = 0;
            foreach (TemplateItem templateItem in _allTemplateItems)
            {
                if (_activeTemplateItemIndex != index)
                {
                    // not the template item that's being modified

                    Rectangle arColor = new Rectangle();

                    // Zone units are divided by scaleFactor to get canvas pixels: at scale 2, an
                    // item 960 wide at X 200 is drawn 480 wide at X 100.
                    arColor.Width = (templateItem.Width / scaleFactor);
                    arColor.Height = (templateItem.Height / scaleFactor);
                    arColor.SetValue(Canvas.LeftProperty, templateItem.X / scaleFactor);
                    arColor.SetValue(Canvas.TopProperty, templateItem.Y / scaleFactor);
                    arColor.StrokeThickness = 2;
                    // Alpha 128 of 255 makes the box about half transparent, so the background
                    // image shows through.
                    arColor.Fill 
                        = new System.Windows.Media.SolidColorBrush(Color.FromArgb((byte)128, (byte)211, (byte)211, (byte)211));
                    canvasTemplate.Children.Add(arColor);
                    DrawInactiveTemplateItem(templateItem);
                }

                index++;
            }
        }

        /// <summary>
        /// Runs once from Initialize, after scaleFactor is known. It creates the default style,
        /// draws the inactive items and makes sure an item is active. It then keeps every item
        /// inside the zone, loads the active item into the container and controls, and selects it.
        /// </summary>
        private void CompleteInitialization(double zoneWidth, double zoneHeight)
        {
            TemplateItem templateItem = null;

            CreateWidgetsFromUserPreferences(out _textWidget, out _widget, out _backgroundColorSpecified);

            DrawUnselectedTemplateItems();

            // This container is replaced by DrawSelectedTemplateItem during the final
            // RedisplayCanvas. Until then it supplies the default item's geometry.
            _templateItemContainer = new TextItemContainer(canvasTemplate);

            // An empty template gets one fixed text item at the origin, half the zone wide and 64
            // units tall, or the full zone height when that is lower. A 1920x1080 zone gives
            // 960x64.
            if (_activeTemplateItemIndex < 0)
            {
                this._templateItemContainer.X = 0;
                this._templateItemContainer.Y = 0;
                this._templateItemContainer.Width = _zone.Width / 2;
                if (_zone.Height >= 64)
                {
                    this._templateItemContainer.Height = 64;
                }
                else
                {
                    this._templateItemContainer.Height = _zone.Height;
                }

                // Portrait is rotated 270 degrees and reverses template item height and width
                if (((Sign.CurrentSign).MonitorOrientation == MonitorOrientation.Portrait) ||
                    ((Sign.CurrentSign).MonitorOrientation == MonitorOrientation.PortraitBottomOnRight))
                {
                    // Portrait orientations swap the default box, so 960x64 becomes 64x960.
                    this._templateItemContainer.Width = this._templateItemContainer.Height;
                    this._templateItemContainer.Height = _zone.Width / 2;
                }

                ConstantTextTemplateItem templateItemTemp = new ConstantTextTemplateItem();
                templateItemTemp.X = 0;
                templateItemTemp.Y = 0;
                templateItemTemp.Width = this._templateItemContainer.Width;
                templateItemTemp.Height = this._templateItemContainer.Height;
                templateItemTemp.Text = string.Empty;
                templateItemTemp.TextWidget = _textWidget;
                templateItemTemp.Widget = _widget;
                templateItemTemp.BackgroundColorSpecified = _backgroundColorSpecified;
                templateItemTemp.Layer = 1;
                _allTemplateItems.Add(templateItemTemp);
                _activeTemplateItemIndex = 0;
            }

            // Shrinks and moves items so that each fits inside the zone. In a 1280-wide zone, an
            // item 1500 wide becomes 1280 wide, and an item at X 1200 with width 200 moves to X
            // 1080.
            foreach (TemplateItem templateItem2 in _allTemplateItems)
            {
                if (templateItem2.Width > zoneWidth)
                {
                    templateItem2.Width = zoneWidth;
                }

                if (templateItem2.Height > zoneHeight)
                {
                    templateItem2.Height = zoneHeight;
                }

                if ((templateItem2.X > (zoneWidth - templateItem2.Width)))
                {
                    templateItem2.X = (zoneWidth - templateItem2.Width);
                }

                if ((templateItem2.Y > (zoneHeight - templateItem2.Height)))
                {
                    templateItem2.Y = (zoneHeight - templateItem2.Height);
                }
            }

            templateItem = _allTemplateItems[_activeTemplateItemIndex];

            this._templateItemContainer.X = templateItem.X;
            this._templateItemContainer.Y = templateItem.Y;
            this._templateItemContainer.Width = templateItem.Width;
            this._templateItemContainer.Height = templateItem.Height;

            // Setting cbItemType from code must not run cbItemType_SelectionChanged, because that
            // would replace the active item.
            _ignoreSelectionChangedEvent = true;

            if (templateItem is ConstantTextTemplateItem)
            {
                cbItemType.SelectedIndex = (int)TemplateItemType.FixedText;
                SetUIElementVisibility(true, false, false, false, false, false, false, false);
                txtBoxTextString.Text = (templateItem as ConstantTextTemplateItem).Text;
            }
            else if (templateItem is SystemVariableTextTemplateItem)
            {
                cbItemType.SelectedIndex = (int)TemplateItemType.SystemVariable;
                SetUIElementVisibility(false, true, false, false, false, false, false, false);
                UpdateSystemVariableSelection(templateItem);
            }
            else if (templateItem is LiveTextDataEntryTemplateItem)
            {
                cbItemType.SelectedIndex = (int)TemplateItemType.LiveTextData;
                SetUIElementVisibility(false, false, true, false, false, false, false, false);
                if (templateItem is TitledLiveTextDataEntryTemplateItem)
                {
                    rbLiveTextDataTitle.IsChecked = true;
                    txtBoxLiveTextDataTitle.Text = (templateItem as TitledLiveTextDataEntryTemplateItem).Title.GetValue();
                }
                else
                {
                    rbLiveTextDataIndex.IsChecked = true;
                    txtBoxLiveTextDataIndex.Text = (templateItem as IndexedLiveTextDataEntryTemplateItem).Index.GetValue();
                }

                SetLiveDataFeedNameValue((templateItem as LiveTextDataEntryTemplateItem).LiveDataFeedName);
            }
            else if (templateItem is MediaCounterTemplateItem)
            {
                cbItemType.SelectedIndex = (int)TemplateItemType.MediaCounter;
                SetUIElementVisibility(false, false, false, true, false, false, false, false);
                string fileName = (templateItem as MediaCounterTemplateItem).FileName;
                // Selects the combo box entry whose text matches the stored name, or none when the
                // name is not in the list.
                int counter = 0;
                cbTextMediaCounters.SelectedIndex = -1;
                foreach (ComboBoxItem item in cbTextMediaCounters.Items)
                {
                    if ((string)item.Content == fileName)
                    {
                        cbTextMediaCounters.SelectedIndex = counter;
                        break;
                    }

                    counter++;
                }
            }
            else if (templateItem is UserVariableTemplateItem)
            {
                cbItemType.SelectedIndex = (int)TemplateItemType.UserVariable;
                SetUIElementVisibility(false, false, false, false, true, false, false, false);
                string userVariableName = (templateItem as UserVariableTemplateItem).Name;
                int counter = 0;
                cbTextUserVariables.SelectedIndex = -1;
                foreach (ComboBoxItem item in cbTextUserVariables.Items)
                {
                    if ((string)item.Content == userVariableName)
                    {
                        cbTextUserVariables.SelectedIndex = counter;
                        break;
                    }

                    counter++;
                }
            }
            else if ((templateItem is MRSSMediaTemplateItem) || (templateItem is MRSSTextTemplateItem))
            {
                _ignoreSelectionChangedEvent = true;
                cbItemType.SelectedIndex = (int)TemplateItemType.MediaRSSFeed;
                _ignoreSelectionChangedEvent = false;
                SetUIElementVisibility(false, false, false, false, false, true, false, false);
            }
            else if (templateItem is ImageTemplateItem)
            {
                cbItemType.SelectedIndex = (int)TemplateItemType.Image;
                SetUIElementVisibility(false, false, false, false, false, false, true, false);
                ImageTemplateItem imageTemplateItem = templateItem as ImageTemplateItem;
                txtBoxImageFilePath.Text = BrightAuthorUtils.GetShortenedFileName(imageTemplateItem.FilePath, 50);
            }
            else if (templateItem is SimpleRSSTextTemplateItem)
            {
                _ignoreSelectionChangedEvent = true;
                cbItemType.SelectedIndex = (int)TemplateItemType.SimpleRSSFeed;
                _ignoreSelectionChangedEvent = false;
                SetUIElementVisibility(false, false, false, false, false, false, false, true);
            }

            _ignoreSelectionChangedEvent = false;

            // need to update widget info since can create an item and can select a mix of widget types without actually
            // using them to update text
            if (templateItem is TextTemplateItem)
            {
                TextTemplateItem textTemplateItem = templateItem as TextTemplateItem;
                _textWidget = textTemplateItem.TextWidget;
                _widget = textTemplateItem.Widget;
                _backgroundColorSpecified = textTemplateItem.BackgroundColorSpecified;
            }

            // Shows the active item selected, with handles and position values.
            RedisplayCanvas(true);
        }

        /// <summary>
        /// Builds the default style for new text items from user preferences. The background color
        /// from preferences is used only when preferences say one is specified; otherwise the fixed
        /// value below is kept.
        /// </summary>
        private void CreateWidgetsFromUserPreferences(out TextWidget tw, out Widget w, out bool backgroundColorSpecified)
        {
            tw = new TextWidget("1", "5", _defaultRotation, UserPreferences.LiveTextAlignment, "2");

            backgroundColorSpecified = UserPreferences.LiveTextBackgroundColorSpecified;
            string backgroundColor = "FF000000";
            if (backgroundColorSpecified)
            {
                backgroundColor = UserPreferences.LiveTextBackgroundTextColor;
            }

            w = new Widget(UserPreferences.LiveTextForegroundTextColor, backgroundColor, UserPreferences.LiveTextFont);
            w.FontSize = UserPreferences.LiveTextFontSize;
        }

        /// <summary>
        /// Draws the selection frame from zone units divided by scaleFactor and truncated to whole
        /// canvas pixels, so X 301 at scale 2 is drawn at 150. Then it refreshes the position
        /// boxes.
        /// </summary>
        private void templateItemContainer_Paint()
        {
            this._templateItemContainer.UpdateDisplay((int)(this._templateItemContainer.X / scaleFactor), 
                (int)(this._templateItemContainer.Y / scaleFactor), (int)(this._templateItemContainer.Width / scaleFactor),
                (int)(this._templateItemContainer.Height / scaleFactor), true);
            UpdateTextItemDimensions();
        }

        /// <summary>
        /// Shows the container's geometry in whole zone units while an item is selected, and blanks
        /// the boxes otherwise; typed values only apply while an item is selected.
        /// </summary>
        private void UpdateTextItemDimensions()
        {
            if (_templateItemSelected)
            {
                txtBoxTextItemXStart.Text = ((int)this._templateItemContainer.X).ToString();
                txtBoxTextItemYStart.Text = ((int)this._templateItemContainer.Y).ToString();
                txtBoxTextItemWidth.Text = ((int)this._templateItemContainer.Width).ToString();
                txtBoxTextItemHeight.Text = ((int)this._templateItemContainer.Height).ToString();
            }
            else
            {
                txtBoxTextItemXStart.Text = "";
                txtBoxTextItemYStart.Text = "";
                txtBoxTextItemWidth.Text = "";
                txtBoxTextItemHeight.Text = "";
            }
        }

        /// <summary>
        /// Selects the combo box position for the item's system variable. The positions 0 to 18
        /// here and the cases in cbTextSystemVariable_SelectionChanged both depend on the same item
        /// order in the combo box.
        /// </summary>
        private void UpdateSystemVariableSelection(TemplateItem templateItem)
        {
            switch ((templateItem as SystemVariableTextTemplateItem).SystemVariable)
            {
                case (SystemVariableTextTemplateItem.SystemVariableType.SerialNumber):
                    cbTextSystemVariable.SelectedIndex = 0;
                    break;
                case (SystemVariableTextTemplateItem.SystemVariableType.IPAddressWired):
                    cbTextSystemVariable.SelectedIndex = 1;
                    break;
                case (SystemVariableTextTemplateItem.SystemVariableType.IPAddressWireless):
                    cbTextSystemVariable.SelectedIndex = 2;
                    break;
                case (SystemVariableTextTemplateItem.SystemVariableType.FirmwareVersion):
                    cbTextSystemVariable.SelectedIndex = 3;
                    break;
                case (SystemVariableTextTemplateItem.SystemVariableType.ScriptVersion):
                    cbTextSystemVariable.SelectedIndex = 4;
                    break;
                case (SystemVariableTextTemplateItem.SystemVariableType.RFChannelCount):
                    cbTextSystemVariable.SelectedIndex = 5;
                    break;
                case (SystemVariableTextTemplateItem.SystemVariableType.RFChannelName):
                    cbTextSystemVariable.SelectedIndex = 6;
                    break;
                case (SystemVariableTextTemplateItem.SystemVariableType.RFVirtualChannel):
                    cbTextSystemVariable.SelectedIndex = 7;
                    break;
                case (SystemVariableTextTemplateItem.SystemVariableType.TunerScanPercentageComplete):
                    cbTextSystemVariable.SelectedIndex = 8;
                    break;
                case (SystemVariableTextTemplateItem.SystemVariableType.EdidMonitorSerialNumber):
                    cbTextSystemVariable.SelectedIndex = 9;
                    break;
                case (SystemVariableTextTemplateItem.SystemVariableType.EdidYearOfManufacture):
                    cbTextSystemVariable.SelectedIndex = 10;
                    break;
                case (SystemVariableTextTemplateItem.SystemVariableType.EdidMonitorName):
                    cbTextSystemVariable.SelectedIndex = 11;
                    break;
                case (SystemVariableTextTemplateItem.SystemVariableType.EdidManufacturer):
                    cbTextSystemVariable.SelectedIndex = 12;
                    break;
                case (SystemVariableTextTemplateItem.SystemVariableType.EdidUnspecifiedText):
                    cbTextSystemVariable.SelectedIndex = 13;
                    break;
                case (SystemVariableTextTemplateItem.SystemVariableType.EdidSerialNumber):
                    cbTextSystemVariable.SelectedIndex = 14;
                    break;
                case (SystemVariableTextTemplateItem.SystemVariableType.EdidManufacturerProductCode):
                    cbTextSystemVariable.SelectedIndex = 15;
                    break;
                case (SystemVariableTextTemplateItem.SystemVariableType.EdidWeekOfManufacture):
                    cbTextSystemVariable.SelectedIndex = 16;
                    break;
                case (SystemVariableTextTemplateItem.SystemVariableType.ActivePresentation):
                    cbTextSystemVariable.SelectedIndex = 17;
                    break;
                case (SystemVariableTextTemplateItem.SystemVariableType.BrightAuthorVersion):
                    cbTextSystemVariable.SelectedIndex = 18;
                    break;
            }
        }

        /// <summary>
        /// Creates a fresh container for the active item and copies the item's geometry into it and
        /// into the position boxes. A text item's style becomes the shared style. The type controls
        /// are then filled without triggering the type handler, and the preview is drawn. Requires
        /// a valid _activeTemplateItemIndex.
        /// </summary>
        private void DrawSelectedTemplateItem()
        {
            TemplateItem templateItem = _allTemplateItems[_activeTemplateItemIndex];

            _templateItemContainer = new TextItemContainer(canvasTemplate);
            this._templateItemContainer.X = templateItem.X;
            this._templateItemContainer.Y = templateItem.Y;
            this._templateItemContainer.Width = templateItem.Width;
            this._templateItemContainer.Height = templateItem.Height;

            if (templateItem is TextTemplateItem)
            {
                _textWidget = (templateItem as TextTemplateItem).TextWidget;
                _widget = (templateItem as TextTemplateItem).Widget;
                _backgroundColorSpecified = (templateItem as TextTemplateItem).BackgroundColorSpecified;
            }

            // These private setters also write the position boxes and repaint the frame on each
            // assignment.
            this.X = templateItem.X;
            this.Y = templateItem.Y;
            this.TextItemWidth = templateItem.Width;
            this.TextItemHeight = templateItem.Height;

            _ignoreSelectionChangedEvent = true;

            if (templateItem is ConstantTextTemplateItem)
            {
                cbItemType.SelectedIndex = (int)TemplateItemType.FixedText;
                SetUIElementVisibility(true, false, false, false, false, false, false, false);
                txtBoxTextString.Text = (templateItem as ConstantTextTemplateItem).Text;
            }
            else if (templateItem is SystemVariableTextTemplateItem)
            {
                cbItemType.SelectedIndex = (int)TemplateItemType.SystemVariable;
                SetUIElementVisibility(false, true, false, false, false, false, false, false);
                UpdateSystemVariableSelection(templateItem);
            }
            else if (templateItem is LiveTextDataEntryTemplateItem)
            {
                cbItemType.SelectedIndex = (int)TemplateItemType.LiveTextData;
                SetUIElementVisibility(false, false, true, false, false, false, false, false);
                if (templateItem is TitledLiveTextDataEntryTemplateItem)
                {
                    rbLiveTextDataTitle.IsChecked = true;
                    // A missing title or index shows as empty, and the other box is cleared, so no
                    // value carries over from a previously selected item.
                    if ((templateItem as TitledLiveTextDataEntryTemplateItem).Title == null)
                    {
                        txtBoxLiveTextDataTitle.Text = string.Empty;
                    }
                    else
                    {
                        txtBoxLiveTextDataTitle.Text = (templateItem as TitledLiveTextDataEntryTemplateItem).Title.GetValue();
                    }

                    txtBoxLiveTextDataIndex.Text = string.Empty;
                }
                else
                {
                    rbLiveTextDataIndex.IsChecked = true;
                    if ((templateItem as IndexedLiveTextDataEntryTemplateItem).Index == null)
                    {
                        txtBoxLiveTextDataIndex.Text = string.Empty;
                    }
                    else
                    {
                        txtBoxLiveTextDataIndex.Text = (templateItem as IndexedLiveTextDataEntryTemplateItem).Index.GetValue();
                    }

                    txtBoxLiveTextDataTitle.Text = string.Empty;
                }

                SetLiveDataFeedNameValue((templateItem as LiveTextDataEntryTemplateItem).LiveDataFeedName);
            }
            else if (templateItem is MediaCounterTemplateItem)
            {
                cbItemType.SelectedIndex = (int)TemplateItemType.MediaCounter;
                SetUIElementVisibility(false, false, false, true, false, false, false, false);
                MediaCounterTemplateItem mediaCounterTemplateItem = templateItem as MediaCounterTemplateItem;
                int counter = 0;
                cbTextMediaCounters.SelectedIndex = -1;
                foreach (ComboBoxItem item in cbTextMediaCounters.Items)
                {
                    if ((string)item.Content == mediaCounterTemplateItem.FileName)
                    {
                        cbTextMediaCounters.SelectedIndex = counter;
                        break;
                    }

                    counter++;
                }
            }
            else if (templateItem is UserVariableTemplateItem)
            {
                cbItemType.SelectedIndex = (int)TemplateItemType.UserVariable;
                SetUIElementVisibility(false, false, false, false, true, false, false, false);
                UserVariableTemplateItem userVariableTemplateItem = templateItem as UserVariableTemplateItem;
                int counter = 0;
                cbTextUserVariables.SelectedIndex = -1;
                foreach (ComboBoxItem item in cbTextUserVariables.Items)
                {
                    if ((string)item.Content == userVariableTemplateItem.Name)
                    {
                        cbTextUserVariables.SelectedIndex = counter;
                        break;
                    }

                    counter++;
                }
            }
            else if ((templateItem is MRSSMediaTemplateItem) || (templateItem is MRSSTextTemplateItem))
            {
                cbItemType.SelectedIndex = (int)TemplateItemType.MediaRSSFeed;
                SetUIElementVisibility(false, false, false, false, false, true, false, false);
            }
            else if (templateItem is ImageTemplateItem)
            {
                cbItemType.SelectedIndex = (int)TemplateItemType.Image;
                SetUIElementVisibility(false, false, false, false, false, false, true, false);
                ImageTemplateItem imageTemplateItem = templateItem as ImageTemplateItem;
                txtBoxImageFilePath.Text = BrightAuthorUtils.GetShortenedFileName(imageTemplateItem.FilePath, 50);
            }
            else if (templateItem is SimpleRSSTextTemplateItem)
            {
                cbItemType.SelectedIndex = (int)TemplateItemType.SimpleRSSFeed;
                SetUIElementVisibility(false, false, false, false, false, false, false, true);
            }

            _ignoreSelectionChangedEvent = false;

            DrawActiveTemplateItem();
        }

        /// <summary>
        /// Write-only helpers. Each sets one container value, writes it to its text box and
        /// repaints the frame; the repaint rewrites all four boxes from the container.
        /// </summary>
        private double X
        {
            set
            {
                this._templateItemContainer.X = value;
                txtBoxTextItemXStart.Text = value.ToString();
                templateItemContainer_Paint();
            }
        }

        private double Y
        {
            set
            {
                this._templateItemContainer.Y = value;
                txtBoxTextItemYStart.Text = value.ToString();
                templateItemContainer_Paint();
            }
        }

        private double TextItemWidth
        {
            set
            {
                this._templateItemContainer.Width = value;
                txtBoxTextItemWidth.Text = value.ToString();
                templateItemContainer_Paint();
            }
        }

        private double TextItemHeight
        {
            set
            {
                this._templateItemContainer.Height = value;
                txtBoxTextItemHeight.Text = value.ToString();
                templateItemContainer_Paint();
            }
        }

        /// <summary>
        /// Copies the container's geometry into the active item. When captureAllData is true, it
        /// also copies the type controls' values and the shared style. Returns false only when a
        /// live text item has no feed to pick, after GetLiveDataFeedNameValue has shown a message.
        /// With no active item it does nothing and returns true.
        /// </summary>
        private bool CaptureActiveTemplateItemData(bool captureAllData = true)
        {
            if (_activeTemplateItemIndex >= 0)
            {
                TemplateItem templateItem = _allTemplateItems[_activeTemplateItemIndex];
                templateItem.X = this._templateItemContainer.X;
                templateItem.Y = this._templateItemContainer.Y;
                templateItem.Width = this._templateItemContainer.Width;
                templateItem.Height = this._templateItemContainer.Height;

                if (captureAllData)
                {
                    if (templateItem is ConstantTextTemplateItem)
                    {
                        (templateItem as ConstantTextTemplateItem).Text = txtBoxTextString.Text;
                    }
                    else if (templateItem is SystemVariableTextTemplateItem)
                    {
                        // Reads the variable from the selected combo box item's Tag, which assumes
                        // an entry is selected.
                        SystemVariableTextTemplateItem.SystemVariableType systemVariable = (SystemVariableTextTemplateItem.SystemVariableType)Convert.ToInt16((cbTextSystemVariable.Items[cbTextSystemVariable.SelectedIndex] as ComboBoxItem).Tag);
                        (templateItem as SystemVariableTextTemplateItem).SystemVariable = systemVariable;
                    }

                    else if (templateItem is LiveTextDataEntryTemplateItem)
                    {
                        // The feed name is read before the item is changed, so a failure leaves
                        // the item's live text values as they were.
                        string liveDataFeedName = GetLiveDataFeedNameValue();
                        if (liveDataFeedName == null)
                        {
                            return false;
                        }

                        (templateItem as LiveTextDataEntryTemplateItem).LiveDataFeedName = liveDataFeedName;

                        BSParameterValue parameterValue = new BSParameterValue();
                        // The radio buttons decide whether the item is treated as titled or
                        // indexed. Their Checked handlers replace the item with the matching type,
                        // so the cast fits the item.
                        if (rbLiveTextDataTitle.IsChecked.Value)
                        {
                            parameterValue.SetValue(txtBoxLiveTextDataTitle.Text);
                            (templateItem as TitledLiveTextDataEntryTemplateItem).Title = parameterValue;
                        }
                        else
                        {
                            parameterValue.SetValue(txtBoxLiveTextDataIndex.Text);
                            (templateItem as IndexedLiveTextDataEntryTemplateItem).Index = parameterValue;
                        }
                    }

                    else if (templateItem is MediaCounterTemplateItem)
                    {
                        // With no selection, the previously stored name is kept.
                        if (cbTextMediaCounters.SelectedIndex >= 0)
                        {
                            ComboBoxItem cbItem = (ComboBoxItem)cbTextMediaCounters.Items[cbTextMediaCounters.SelectedIndex];
                            (templateItem as MediaCounterTemplateItem).FileName = (string)cbItem.Content;
                        }
                    }
                    else if (templateItem is UserVariableTemplateItem)
                    {
                        if (cbTextUserVariables.SelectedIndex >= 0)
                        {
                            ComboBoxItem cbItem = (ComboBoxItem)cbTextUserVariables.Items[cbTextUserVariables.SelectedIndex];
                            (templateItem as UserVariableTemplateItem).Name = (string)cbItem.Content;
                        }
                    }
                    else
                    {
                        // ignore
                    }

                    // Text items take the shared style objects, which the parameters dialog edits.
                    if (templateItem is TextTemplateItem)
                    {
                        (templateItem as TextTemplateItem).TextWidget = _textWidget;
                        (templateItem as TextTemplateItem).Widget = _widget;
                        (templateItem as TextTemplateItem).BackgroundColorSpecified = _backgroundColorSpecified;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Fills the media counter combo box with the sign's media file names, in dictionary order.
        /// </summary>
        private void BuildMediaCountersComboBox()
        {
            cbTextMediaCounters.Items.Clear();

            foreach (var item in _allMediaFiles)
            {
                ComboBoxItem cbItem = new ComboBoxItem();
                cbItem.Content = item.Key;
                cbTextMediaCounters.Items.Add(cbItem);
            }
        }

        private void BuildUserVariablesComboBox()
        {
            cbTextUserVariables.Items.Clear();

            foreach (var item in (Sign.CurrentSign).UserVariableSet.UserVariables)
            {
                ComboBoxItem cbItem = new ComboBoxItem();
                cbItem.Content = item.Key;
                cbTextUserVariables.Items.Add(cbItem);
            }
        }

        /// <summary>
        /// Lists only feeds used for live text or MRSS, including MRSSWith4K. Both the text and the
        /// Tag hold the name; SetLiveDataFeedNameValue and GetLiveDataFeedNameValue read the Tag.
        /// </summary>
        private void BuildLiveDataFeedNamesComboBox()
        {
            cbLiveDataFeedNames.Items.Clear();

            foreach (LiveDataFeed liveDataFeed in _liveDataFeeds)
            {
                if ((liveDataFeed.DataFeedUse == LiveDataFeed.DataFeedUsage.LiveText) ||
                    (liveDataFeed.DataFeedUse == LiveDataFeed.DataFeedUsage.MRSS) ||
                    (liveDataFeed.DataFeedUse == LiveDataFeed.DataFeedUsage.MRSSWith4K))
                {
                    ComboBoxItem cbItem = new ComboBoxItem();
                    cbItem.Content = liveDataFeed.Name;
                    cbItem.Tag = liveDataFeed.Name;
                    cbLiveDataFeedNames.Items.Add(cbItem);
                }
            }
        }

        /// <summary>
        /// The next and previous buttons are enabled whenever the template has any item.
        /// </summary>
        private void UpdateNextPreviousEnabled()
        {
            btnNextItem.IsEnabled = _allTemplateItems.Count > 0;
            btnPreviousItem.IsEnabled = _allTemplateItems.Count > 0;
        }

        /// <summary>
        /// Loads the background image from its absolute path, shows it, and sizes and places it for
        /// the zone's image mode. Any exception, such as a missing or unreadable file, shows a
        /// message, traces the exception and clears the background path and name.
        /// </summary>
        private void UpdateBackgroundImage()
        {
            // NOTE:  It adds an image file, but that's all.  It doesn't crop or crawl or scroll
            try
            {
                double imageWidth = 0;
                double imageHeight = 0;
                BitmapSource bitmapSource = null;
                var uri = new Uri(_backgroundImageFilePath, UriKind.Absolute);
                BitmapImage backgroundBitmap = new BitmapImage();
                backgroundBitmap.BeginInit();
                backgroundBitmap.UriSource = uri;
                backgroundBitmap.EndInit();
                imgMedia.Source = backgroundBitmap;
                bitmapSource = backgroundBitmap;
                imageWidth = backgroundBitmap.PixelWidth;
                imageHeight = backgroundBitmap.PixelHeight;
                InitializeGraphics(imageWidth, imageHeight, bitmapSource);
                btnClearImageFile.IsEnabled = true;
            }
            catch (Exception e)
            {
                MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("BadLiveTextBackgroundImageFile"),
                    _backgroundImageFilePath), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                Trace.WriteLine("Error creating bitmap for background image file - remove background.");
                Trace.WriteLine("Exception is: " + e.ToString());
                _backgroundImageFilePath = string.Empty;
                txtBoxImageFile.Text = string.Empty;
            }
        }

        /// <summary>
        /// Places the background image for the image mode, in canvas pixels. It needs scaleFactor
        /// and the canvas size, so it runs only after Initialize. A mode not listed here leaves the
        /// image's size and position unchanged.
        /// </summary>
        private void InitializeGraphics(double imageWidth, double imageHeight, BitmapSource bitmapSource)
        {
            double zoneWidth = _zone.Width;
            double zoneHeight = _zone.Height;

            double left = 0;
            double top = 0;

            _backgroundImageSize.Width = imageWidth;
            _backgroundImageSize.Height = imageHeight;

            if (_scaleMode == "Center Image")
            {
                if ((imageWidth > zoneWidth) || (imageHeight > zoneHeight))
                {
                    // image is too big - scale to fit
                    ScaleBackgroundImageToFit(imageWidth, imageHeight, zoneWidth, zoneHeight);
                }
                else
                {
                    // Center Image with a smaller image keeps the natural size and centers it. A
                    // 1920x1080 zone, a 960x540 image and scaleFactor 2 give a 480x270 image at
                    // left 240, top 135.
                    left = ((zoneWidth - imageWidth) / 2) / scaleFactor;
                    top = ((zoneHeight - imageHeight) / 2) / scaleFactor;
                    imgMedia.Width = imageWidth / scaleFactor;
                    imgMedia.Height = imageHeight / scaleFactor;
                    imgMedia.SetValue(Canvas.TopProperty, top);
                    imgMedia.SetValue(Canvas.LeftProperty, left);
                }
            }
            else if (_scaleMode == "Scale to Fill")
            {
                // Scale to Fill stretches the image over the whole canvas, ignoring its aspect
                // ratio.
                imgMedia.Stretch = Stretch.Fill;
                imgMedia.Width = canvasTemplate.Width;
                imgMedia.Height = canvasTemplate.Height;
            }
            else if ((_scaleMode == "Scale to Fit") || (_scaleMode == "Scale to Fill and Crop"))
            {
                ScaleBackgroundImageToFit(imageWidth, imageHeight, zoneWidth, zoneHeight);
            }
        }

        /// <summary>
        /// Fits the image inside the canvas and keeps its aspect ratio. The larger image-to-zone
        /// ratio decides which side fills the canvas, and the other side is centered. A 4000x1000
        /// image in a 1920x1080 zone has ratios of about 2.08 and 0.93, so the width fills. The
        /// height becomes about 480 zone units: 240 pixels at scale 2, centered at top 150.
        /// </summary>
        private void ScaleBackgroundImageToFit(double imageWidth, double imageHeight, double zoneWidth, double zoneHeight)
        {
            double left = 0;
            double top = 0;
            double scaleFactorX = imageWidth / zoneWidth;
            double scaleFactorY = imageHeight / zoneHeight;

            if (scaleFactorX > scaleFactorY)
            {
                left = 0;
                double scaledHeight = imageHeight / scaleFactorX;
                imgMedia.Width = canvasTemplate.Width;
                imgMedia.Height = scaledHeight / scaleFactor;
                top = (canvasTemplate.Height - imgMedia.Height) / 2;
            }
            else
            {
                top = 0;
                double scaledWidth = imageWidth / scaleFactorY;
                imgMedia.Height = canvasTemplate.Height;
                imgMedia.Width = scaledWidth / scaleFactor;
                left = (canvasTemplate.Width - imgMedia.Width) / 2;
            }

            imgMedia.SetValue(Canvas.TopProperty, top);
            imgMedia.SetValue(Canvas.LeftProperty, left);
        }

        /// <summary>
        /// Lets the user choose a background image and remembers the chosen folder for image files.
        /// ImageLegal rejects unsupported files and shows its message only when it asks to. When it
        /// reports a conversion, the converted file name it returns is used instead of the chosen
        /// file.
        /// </summary>
        private void btnBrowseForBackgroundImageFile_Click(object sender, RoutedEventArgs e)
        {
            System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
            dlg.Filter = "Image Files(*.bmp;*.jpg;*.png)|*.bmp;*.jpg;*.png";

            string initialDirectory = BrightAuthorUtils.FindInitialDirectory(_backgroundImageFilePath,
                    BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Image));
            dlg.InitialDirectory = initialDirectory;

            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Image, System.IO.Path.GetDirectoryName(dlg.FileName));
                bool showErrorMessage;
                string message;
                bool convertGif;
                string newFileName;
                bool useTouchImageFile;
                if (!BrightAuthorUtils.ImageLegal(dlg.FileName, out showErrorMessage, out message,
                    out convertGif, out newFileName, false, out useTouchImageFile))
                {
                    if (showErrorMessage)
                    {
                        MessageBox.Show(message, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                    }

                    return;
                }
                else
                {
                    if (convertGif)
                    {
                        _backgroundImageFilePath = newFileName;
                    }
                    else
                    {
                        _backgroundImageFilePath = dlg.FileName;
                    }

                    // just display file name, not full path
                    string shortenedFileName = new FileInfo(_backgroundImageFilePath).Name;
                    txtBoxImageFile.Text = shortenedFileName;
                    UpdateBackgroundImage();
                }
            }
        }

        /// <summary>
        /// Removes the background: clears the path and the shown name, disables this button and
        /// empties the image.
        /// </summary>
        private void btnClearImageFile_Click(object sender, RoutedEventArgs e)
        {
            _backgroundImageFilePath = string.Empty;
            txtBoxImageFile.Text = string.Empty;
            btnClearImageFile.IsEnabled = false;

            // remove background
            imgMedia.Source = null;
        }

        /// <summary>
        /// Fetches current text for every live text item. Items are grouped by resolved URL, so
        /// each feed is downloaded once. Local feeds are reported and skipped, a missing feed stops
        /// everything, and a group with a plugin feed is reported and skipped. Otherwise each value
        /// returned is stored as CurrentText, and the canvas is redrawn.
        /// </summary>
        private void btnUpdateLiveData_Click(object sender, RoutedEventArgs e)
        {
            // CaptureActiveTemplateItemData() provides a new urlParameterValue for templateItem
            if (!CaptureActiveTemplateItemData(true))
            {
                return;
            }

            if (!ValidateLiveTextDataTextFields())
            {
                return;
            }

            Dictionary<string, List<LiveTextDataEntryTemplateItem>> liveTextDataEntryTemplateItemsByUrl = new Dictionary<string,List<LiveTextDataEntryTemplateItem>>();
            foreach (TemplateItem templateItem in _allTemplateItems)
            {
                if (templateItem is LiveTextDataEntryTemplateItem)
                {
                    LiveTextDataEntryTemplateItem liveTextDataEntryTemplateItem = templateItem as LiveTextDataEntryTemplateItem;
                    // The URL is resolved against the dialog's working feed set, so feeds added in
                    // this dialog are found.
                    string urlParameterValue = liveTextDataEntryTemplateItem.GetLiveTextDataUrlValue(LiveDataFeedSet);

                    if (!liveTextDataEntryTemplateItemsByUrl.ContainsKey(urlParameterValue))
                    {
                        List<LiveTextDataEntryTemplateItem> newList = new List<LiveTextDataEntryTemplateItem>();
                        newList.Add(liveTextDataEntryTemplateItem);
                        liveTextDataEntryTemplateItemsByUrl.Add(urlParameterValue, newList);
                    }
                    else
                    {
                        liveTextDataEntryTemplateItemsByUrl[urlParameterValue].Add(liveTextDataEntryTemplateItem);
                    }
                }
            }

            foreach (var item in liveTextDataEntryTemplateItemsByUrl)
            {
                string url = item.Key;
                List<LiveTextDataEntryTemplateItem> liveTextDataEntryTemplateItems = item.Value;
                if (BrightAuthorUtils.IsLocalDataFeed(url))
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("CantValidateLocalDataFeed"), "BrightAuthor",
                        MessageBoxButton.OK, MessageBoxImage.Exclamation);
                }

                else
                {
                    bool capture = true;
                    foreach (LiveTextDataEntryTemplateItem liveTextDataEntryTemplateItem in liveTextDataEntryTemplateItems)
                    {
                        LiveDataFeed liveDataFeed = LiveDataFeedSet.GetLiveDataFeed(liveTextDataEntryTemplateItem.LiveDataFeedName);
                        if (liveDataFeed == null)
                        {
                            MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("CantAccessLiveTextData"),
                                liveTextDataEntryTemplateItem.LiveDataFeedName), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                            return;
                        }

                        // One plugin feed in a group is enough to skip the whole group.
                        if (liveDataFeed.IncludesPlugin)
                        {
                            MessageBox.Show(BrightAuthorUtils.GetLocalizedString("CantProcessLiveDataFeed"), "BrightAuthor",
                                MessageBoxButton.OK, MessageBoxImage.Exclamation);
                            capture = false;
                            break;
                        }
                    }

                    if (capture)
                    {
                        List<string> liveTextTemplateItemsDisplayValues = ValidateLiveTextDataUrl(url, liveTextDataEntryTemplateItems);
                        if (liveTextTemplateItemsDisplayValues == null)
                        {
                            MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("LiveTextDataInvalidLong"), Environment.NewLine, url),
                                BrightAuthorUtils.GetLocalizedString("LiveTextDataInvalid"), MessageBoxButton.OK, MessageBoxImage.Hand);
                        }
                        else
                        {
                            for (int index = 0; index < liveTextDataEntryTemplateItems.Count; index++)
                            {
                                // Relies on ValidateLiveTextDataUrl returning exactly one value
                                // per item, in the same order as the list passed in.
                                liveTextDataEntryTemplateItems[index].CurrentText = liveTextTemplateItemsDisplayValues[index];
                            }
                        }
                    }
                }
            }

            DrawUnselectedTemplateItems();

            // after UpdateLiveData, template item button is selected.  Need to reselect TemplateItemContainer...
            if (_activeTemplateItemIndex >= 0)
            {
                // A new container with the same geometry is created and painted, because the
                // redraw above cleared the canvas children after the first.
                TextItemContainer newTemplateItemContainer = new TextItemContainer(canvasTemplate);
                newTemplateItemContainer.X = this._templateItemContainer.X;
                newTemplateItemContainer.Y = this._templateItemContainer.Y;
                newTemplateItemContainer.Width = this._templateItemContainer.Width;
                newTemplateItemContainer.Height = this._templateItemContainer.Height;
                this._templateItemContainer = newTemplateItemContainer;
                templateItemContainer_Paint();
                DrawActiveTemplateItem();
            }
        }

        /// <summary>
        /// Any key in an offset box turns cbOffsetNext on; Enter also validates the value.
        /// </summary>
        private void txtBoxMenuItemXOffset_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            cbOffsetNext.IsChecked = true;

            if (e.Key == Key.Return)
            {
                ValidateOffset(this.txtBoxMenuItemXOffset);
            }
        }

        private void txtBoxMenuItemXOffset_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            ValidateOffset(this.txtBoxMenuItemXOffset);
        }

        private void txtBoxMenuItemYOffset_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            cbOffsetNext.IsChecked = true;

            if (e.Key == Key.Return)
            {
                ValidateOffset(this.txtBoxMenuItemYOffset);
            }
        }

        private void txtBoxMenuItemYOffset_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            ValidateOffset(this.txtBoxMenuItemYOffset);
        }

        /// <summary>
        /// An empty offset is allowed and counts as 0 where offsets are read. Any other text must
        /// pass MinMaxIntegerRule; otherwise a message is shown and focus returns to the box.
        /// </summary>
        private void ValidateOffset(TextBox textBox)
        {
            if (textBox.Text.Length == 0)
            {
                return;
            }

            MinMaxIntegerRule rule = new MinMaxIntegerRule();
            ValidationResult result = rule.Validate(textBox.Text, null);
            if (result.ErrorContent != null)
            {
                MessageBox.Show(result.ErrorContent.ToString(), BrightAuthorUtils.GetLocalizedString("EntryError"),
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                textBox.Focus();
            }
        }

        /// <summary>
        /// Changes the type of the active item, ignoring changes made from code and calls before
        /// the controls exist. With no active item it only switches the visible controls. Otherwise
        /// the active item's group partners are removed first, and the active item is replaced by a
        /// new item of the chosen type that keeps its position, size and layer.
        /// </summary>
        private void cbItemType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_ignoreSelectionChangedEvent)
            {
                return;
            }

            if ((txtBoxTextString == null) || (cbTextSystemVariable == null) || (cbTextMediaCounters == null) || (cbTextUserVariables == null))
            {
                // initialization not complete
                return;
            }

            int selectedType = cbItemType.SelectedIndex;
            if (selectedType == -1)
            {
                return;
            }

            // no template item is selected
            if (_activeTemplateItemIndex < 0)
            {
                // With nothing active, only the visible controls change, and the MRSS entry is
                // re-enabled or disabled.
                switch (selectedType)
                {
                    case (int)TemplateItemType.FixedText:
                        SetUIElementVisibility(true, false, false, false, false, false, false, false);
                        break;
                    case (int)TemplateItemType.SystemVariable:
                        SetUIElementVisibility(false, true, false, false, false, false, false, false);
                        break;
                    case (int)TemplateItemType.LiveTextData:
                        SetUIElementVisibility(false, false, true, false, false, false, false, false);
                        break;
                    case (int)TemplateItemType.MediaCounter:
                        SetUIElementVisibility(false, false, false, true, false, false, false, false);
                        break;
                    case (int)TemplateItemType.UserVariable:
                        SetUIElementVisibility(false, false, false, false, true, false, false, false);
                        break;
                    case (int)TemplateItemType.MediaRSSFeed:
                        SetUIElementVisibility(false, false, false, false, false, true, false, false);
                        break;
                    case (int)TemplateItemType.Image:
                        SetUIElementVisibility(false, false, false, false, false, false, true, false);
                        break;
                    case (int)TemplateItemType.SimpleRSSFeed:
                        SetUIElementVisibility(false, false, false, false, false, false, false, true);
                        break;
                }

                SetMRSSEnabled();
                return;
            }

            // at least one template item is selected

            TemplateItem templateItem = _allTemplateItems[_activeTemplateItemIndex];

            // if current template item type was SimpleRSSFeed, there will be two if equal ID - remove
            int removedItem = 0;
            // Keeps _activeTemplateItemIndex on the active item while partners are removed. With
            // the active item at index 3 and its partner at index 1, removing the partner moves
            // the index to 2.
            if (templateItem is SimpleRSSTextTemplateItem)
            {
                SimpleRSSTextTemplateItem simpleRSSTextTemplateItem = templateItem as SimpleRSSTextTemplateItem;
                List<TemplateItem> itemsToRemove = new List<TemplateItem>();
                int currentItemNumber = 0;
                foreach (TemplateItem item in _allTemplateItems)
                {
                    if (item is SimpleRSSTextTemplateItem)
                    {
                        SimpleRSSTextTemplateItem simpleRSSTextTemplateItem2 = item as SimpleRSSTextTemplateItem;
                        if (currentItemNumber != _activeTemplateItemIndex)
                        {
                            if (simpleRSSTextTemplateItem2.Id == simpleRSSTextTemplateItem.Id)
                            {
                                itemsToRemove.Add(item);
                                if (currentItemNumber < _activeTemplateItemIndex)
                                {
                                    removedItem++;
                                }
                            }
                        }
                    }

                    currentItemNumber++;
                }

                foreach (TemplateItem item in itemsToRemove)
                {
                    _allTemplateItems.Remove(item);
                }

                _activeTemplateItemIndex -= removedItem;
            }

            // if current template item type was MRSSFeed, there will be two or more, one title and one description plus possible custom fields
            removedItem = 0;
            // Every MRSS item except the active one is removed, because the group is rebuilt or
            // dropped with the new type.
            if ((templateItem is MRSSTextTemplateItem) || (templateItem is MRSSMediaTemplateItem))
            {
                List<TemplateItem> itemsToRemove = new List<TemplateItem>();
                int currentItemNumber = 0;
                foreach (TemplateItem item in _allTemplateItems)
                {
                    if ((item is MRSSTextTemplateItem) || (item is MRSSMediaTemplateItem))
                    {
                        if (currentItemNumber != _activeTemplateItemIndex)
                        {
                            itemsToRemove.Add(item);
                            if (currentItemNumber < _activeTemplateItemIndex)
                            {
                                removedItem++;
                            }
                        }
                    }

                    currentItemNumber++;
                }

                foreach (TemplateItem item in itemsToRemove)
                {
                    _allTemplateItems.Remove(item);
                }

                _activeTemplateItemIndex -= removedItem;
            }

            TemplateItem templateItem2;
            switch (selectedType)
            {
                case (int)TemplateItemType.FixedText:
                    SetUIElementVisibility(true, false, false, false, false, false, false, false);
                    // Saves the container geometry into the old item before
                    // CopyTemplateItemsBaseVariables copies it to the new one. captureAllData is
                    // false, so control values are not written into a type that is being replaced.
                    CaptureActiveTemplateItemData(false);
                    templateItem2 = new ConstantTextTemplateItem();
                    (templateItem2 as ConstantTextTemplateItem).Text = string.Empty;
                    CopyTemplateItemsBaseVariables(templateItem, templateItem2);
                    _allTemplateItems[_activeTemplateItemIndex] = templateItem2;
                    break;
                case (int)TemplateItemType.SystemVariable:
                    SetUIElementVisibility(false, true, false, false, false, false, false, false);
                    CaptureActiveTemplateItemData(false);
                    templateItem2 = new SystemVariableTextTemplateItem();
                    (templateItem2 as SystemVariableTextTemplateItem).SystemVariable = SystemVariableTextTemplateItem.SystemVariableType.SerialNumber;
                    CopyTemplateItemsBaseVariables(templateItem, templateItem2);
                    _allTemplateItems[_activeTemplateItemIndex] = templateItem2;
                    break;
                case (int)TemplateItemType.LiveTextData:
                    SetUIElementVisibility(false, false, true, false, false, false, false, false);
                    // The feed combo box is reset to its first entry. A new indexed item takes the
                    // next free index.
                    cbLiveDataFeedNames.SelectedIndex = 0;
                    CaptureActiveTemplateItemData(false);
                    if (rbLiveTextDataIndex.IsChecked.Value)
                    {
                        txtBoxLiveTextDataIndex.Text = GetNextLiveTextDataFeedIndex();
                        BSParameterValue parameterValue = new BSParameterValue();
                        parameterValue.SetValue(txtBoxLiveTextDataIndex.Text);
                        templateItem2 = new IndexedLiveTextDataEntryTemplateItem();
                        (templateItem2 as IndexedLiveTextDataEntryTemplateItem).Index = parameterValue;
                    }
                    else
                    {
                        templateItem2 = new TitledLiveTextDataEntryTemplateItem();
                        (templateItem2 as TitledLiveTextDataEntryTemplateItem).LiveDataFeedName = string.Empty;
                    }

                    CopyTemplateItemsBaseVariables(templateItem, templateItem2);
                    _allTemplateItems[_activeTemplateItemIndex] = templateItem2;
                    break;
                case (int)TemplateItemType.MediaCounter:
                    SetUIElementVisibility(false, false, false, true, false, false, false, false);
                    CaptureActiveTemplateItemData(false);
                    templateItem2 = new MediaCounterTemplateItem();
                    (templateItem2 as MediaCounterTemplateItem).FileName = _defaultMediaFile;
                    CopyTemplateItemsBaseVariables(templateItem, templateItem2);
                    _allTemplateItems[_activeTemplateItemIndex] = templateItem2;
                    break;
                case (int)TemplateItemType.UserVariable:
                    SetUIElementVisibility(false, false, false, false, true, false, false, false);
                    CaptureActiveTemplateItemData(false);
                    templateItem2 = new UserVariableTemplateItem();
                    (templateItem2 as UserVariableTemplateItem).Name = _defaultUserVariable;
                    CopyTemplateItemsBaseVariables(templateItem, templateItem2);
                    _allTemplateItems[_activeTemplateItemIndex] = templateItem2;
                    break;
                // MRSS becomes a group of three: title replaces the active item, and description
                // and media items are added, each offset from the one before.
                case (int)TemplateItemType.MediaRSSFeed:
                    SetUIElementVisibility(false, false, false, false, false, true, false, false);
                    CaptureActiveTemplateItemData(false);
                    templateItem2 = new MRSSTextTemplateItem();
                    (templateItem2 as MRSSTextTemplateItem).ElementName = "title";
                    CopyTemplateItemsBaseVariables(_allTemplateItems[_activeTemplateItemIndex], templateItem2);
                    _allTemplateItems[_activeTemplateItemIndex] = templateItem2;

                    TemplateItem templateItem3 = new MRSSTextTemplateItem();
                    (templateItem3 as MRSSTextTemplateItem).ElementName = "description";
                    AddOffsetTemplateItem(templateItem2, templateItem3);

                    TemplateItem templateItem4 = new MRSSMediaTemplateItem();
                    AddOffsetTemplateItem(templateItem3, templateItem4);
                    break;
                case (int)TemplateItemType.Image:
                    SetUIElementVisibility(false, false, false, false, false, false, true, false);
                    CaptureActiveTemplateItemData(false);
                    templateItem2 = new ImageTemplateItem();
                    (templateItem2 as ImageTemplateItem).FilePath = string.Empty;
                    CopyTemplateItemsBaseVariables(templateItem, templateItem2);
                    _allTemplateItems[_activeTemplateItemIndex] = templateItem2;
                    break;
                // A simple RSS pair shares a new GUID Id. The title item replaces the active item,
                // and a description item is added, offset from it.
                case (int)TemplateItemType.SimpleRSSFeed:
                    SetUIElementVisibility(false, false, false, false, false, false, false, true);
                    CaptureActiveTemplateItemData(false);
                    string uniqueId = System.Guid.NewGuid().ToString();
                    templateItem2 = new SimpleRSSTextTemplateItem();
                    (templateItem2 as SimpleRSSTextTemplateItem).Id = uniqueId;
                    (templateItem2 as SimpleRSSTextTemplateItem).ElementName = "title";
                    CopyTemplateItemsBaseVariables(_allTemplateItems[_activeTemplateItemIndex], templateItem2);
                    _allTemplateItems[_activeTemplateItemIndex] = templateItem2;

                    TemplateItem templateItem5 = new SimpleRSSTextTemplateItem();
                    (templateItem5 as SimpleRSSTextTemplateItem).Id = uniqueId;
                    (templateItem5 as SimpleRSSTextTemplateItem).ElementName = "description";
                    AddOffsetTemplateItem(templateItem2, templateItem5);
                    break;
            }

            // The new item stays active and selected.
            RedisplayCanvas(true);
        }

        /// <summary>
        /// True when any MRSS text or media item exists, since only one MRSS group is allowed.
        /// </summary>
        private bool MRSSItemExists()
        {
            foreach (TemplateItem templateItem in _allTemplateItems)
            {
                if ((templateItem is MRSSTextTemplateItem) || (templateItem is MRSSMediaTemplateItem))
                {
                    return (true);
                }
            }

            return (false);
        }

        /// <summary>
        /// Disables the MRSS entry in the type combo box while any MRSS item exists.
        /// </summary>
        private void SetMRSSEnabled()
        {
            (cbItemType.Items[(int)TemplateItemType.MediaRSSFeed] as ComboBoxItem).IsEnabled = !MRSSItemExists();
        }

        /// <summary>
        /// True when the active item is an image or MRSS media item. These have no text parameters,
        /// so btnSetParameters is disabled for them.
        /// </summary>
        private bool ImageItemActive()
        {
            if (_activeTemplateItemIndex >= 0)
            {
                TemplateItem templateItem = _allTemplateItems[_activeTemplateItemIndex];
                if ((templateItem is ImageTemplateItem) || (templateItem is MRSSMediaTemplateItem))
                {
                    return (true);
                }
            }

            return (false);
        }

        /// <summary>
        /// Both feed edit buttons need an active item.
        /// </summary>
        private void SetUpdateRSSListEnabled()
        {
            this.btnEditMediaRSSLiveDataFeed.IsEnabled = _activeTemplateItemIndex >= 0;
            this.btnEditSimpleRSSLiveDataFeed.IsEnabled = _activeTemplateItemIndex >= 0;
        }

        private void SetSetParametersEnabled()
        {
            this.btnSetParameters.IsEnabled = !ImageItemActive();
        }

        /// <summary>
        /// Copies position, size and layer. A text destination gets Copy() results of the source's
        /// style, or of the shared style when the source is not a text item.
        /// </summary>
        private void CopyTemplateItemsBaseVariables(TemplateItem templateItemSource, TemplateItem templateItemDestination)
        {
            templateItemDestination.X = templateItemSource.X;
            templateItemDestination.Y = templateItemSource.Y;
            templateItemDestination.Width = templateItemSource.Width;
            templateItemDestination.Height = templateItemSource.Height;
            templateItemDestination.Layer = templateItemSource.Layer;

            if (templateItemDestination is TextTemplateItem)
            {
                TextTemplateItem textTemplateItem = templateItemDestination as TextTemplateItem;
                if (templateItemSource is TextTemplateItem)
                {
                    textTemplateItem.TextWidget = (templateItemSource as TextTemplateItem).TextWidget.Copy() as TextWidget;
                    textTemplateItem.Widget = (templateItemSource as TextTemplateItem).Widget.Copy();
                    textTemplateItem.BackgroundColorSpecified = (templateItemSource as TextTemplateItem).BackgroundColorSpecified;
                }
                else
                {
                    textTemplateItem.TextWidget = _textWidget.Copy() as TextWidget;
                    textTemplateItem.Widget = _widget.Copy();
                    textTemplateItem.BackgroundColorSpecified = _backgroundColorSpecified;
                }
            }
        }

        /// <summary>
        /// Updates the active preview when a system variable is picked. Positions map to the same
        /// samples as GetTextPreviewValue; positions 9 to 16 and any unlisted position show "edid".
        /// </summary>
        private void cbTextSystemVariable_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (_activeTemplateItemIndex < 0)
            {
                return;
            }

            int selectedSystemVariable = cbTextSystemVariable.SelectedIndex;
            if (selectedSystemVariable == -1)
            {
                return;
            }

            string previewValue = string.Empty;
            switch (selectedSystemVariable)
            {
                case 0:
                    {
                        previewValue = _sampleSerialNumber;
                        break;
                    }
                case 1:
                case 2:
                    {
                        previewValue = _sampleIPAddress;
                        break;
                    }
                case 3:
                    {
                        previewValue = _sampleFirmwareVersion;
                        break;
                    }
                case 4:
                    {
                        previewValue = _sampleScriptVersion;
                        break;
                    }
                case 5:
                    {
                        previewValue = _sampleRFChannelCount;
                        break;
                    }
                case 6:
                    {
                        previewValue = _sampleRFChannelName;
                        break;
                    }
                case 7:
                    {
                        previewValue = _sampleRFVirtualChannel;
                        break;
                    }
                case 8:
                    {
                        previewValue = _sampleTunerScanPercentageComplete;
                        break;
                    }
                case 17:
                    {
                        previewValue = _sampleActivePresentation;
                        break;
                    }
                case 18:
                    {
                        previewValue = getBrightAuthorVersion();
                        break;
                    }
                default:
                    previewValue = "edid";
                    break;
            }

            // The container may not exist yet while the dialog is still loading.
            if ((_templateItemContainer != null) && (_templateItemContainer.TextItemVisual != null))
            {
                _templateItemContainer.TextItemVisual.UpdateText(previewValue);
            }
        }

        /// <summary>
        /// Version of the running assembly, shown as the preview for the application version
        /// variable.
        /// </summary>
        private string getBrightAuthorVersion()
        {
            return Assembly.GetExecutingAssembly().GetName().Version.ToString();
        }

        /// <summary>
        /// Creates a live data feed with LiveDataFeedDlg, offering the server feed lists fetched
        /// first. On OK the feed joins the working list and the sign's feed set is replaced by one
        /// rebuilt from that list. The combo box then selects its last entry, which is the new feed
        /// when its usage is one the combo box lists.
        /// </summary>
        private void btnAddDataFeed_Click(object sender, RoutedEventArgs e)
        {
            List<LiveALROVIKFeed> alrovikLiveMediaFeeds = new List<LiveALROVIKFeed>();
            List<LiveALROVIKFeed> alrovikLiveStateFeeds = new List<LiveALROVIKFeed>();
            List<LiveDynamicPlaylistFeed> liveDynamicPlaylists = new List<LiveDynamicPlaylistFeed>();
            List<LiveTaggedPlaylistFeed> liveTaggedPlaylists = new List<LiveTaggedPlaylistFeed>();

            BrightAuthorUtils.GetALROVIKFeeds(this, out alrovikLiveMediaFeeds, out alrovikLiveStateFeeds, out liveDynamicPlaylists,
                out liveTaggedPlaylists);

            LiveDataFeedDlg liveDataFeedDlg = new LiveDataFeedDlg(
                alrovikLiveMediaFeeds, alrovikLiveStateFeeds, liveDynamicPlaylists, liveTaggedPlaylists,
                Sign.CurrentSign.ParserPluginSet, false, false);

            liveDataFeedDlg.Owner = this;
            liveDataFeedDlg.UseHeadRequest = true;

            if (liveDataFeedDlg.ShowDialog() == true)
            {
                LiveDataFeed liveDataFeed = liveDataFeedDlg.GetLiveDataFeed();

                _liveDataFeeds.Add(liveDataFeed);

                Sign.CurrentSign.LiveDataFeedSet = LiveDataFeedSet;

                BuildLiveDataFeedNamesComboBox();
                cbLiveDataFeedNames.SelectedIndex = (cbLiveDataFeedNames.Items.Count - 1);
            }
        }

        /// <summary>
        /// Places a companion item at an offset from templateItem, keeping its size. Offsets come
        /// from the offset boxes when cbOffsetNext is checked, otherwise 50 and 50. The result is
        /// pulled back so it does not pass the zone's right or bottom edge: an item at (0,0),
        /// 960x64, in a 1920x100 zone gives (50,36).
        /// </summary>
        private void GetPositionLocationFromItem(TemplateItem templateItem, out double x, out double y, out double width, out double height)
        {
            x = 0;
            y = 0;
            width = 0;
            height = 0;

            width = templateItem.Width;
            height = templateItem.Height;

            int xOffset = 0;
            int yOffset = 0;
            if (cbOffsetNext.IsChecked.Value)
            {
                if (txtBoxMenuItemXOffset.Text.Length > 0)
                {
                    xOffset = Convert.ToInt32(txtBoxMenuItemXOffset.Text);
                }

                if (txtBoxMenuItemYOffset.Text.Length > 0)
                {
                    yOffset = Convert.ToInt32(txtBoxMenuItemYOffset.Text);
                }
            }
            else
            {
                xOffset = 50;
                yOffset = 50;
            }

            x = templateItem.X + xOffset;
            y = templateItem.Y + yOffset;

            if (y + height > _zone.Height)
            {
                y = _zone.Height - height;
            }

            if (x + width > _zone.Width)
            {
                x = _zone.Width - width;
            }
        }

        private void btnAddItem_Click(object sender, RoutedEventArgs e)
        {
            // If a template item is selected, all item data including the active item itself has already been captured.  It has
            // been cpatured either on the drop down selection change or on a new item button click.  If no item is selected (which
            // means all items are selected) nothing needs to be stored before sorting, renumbering and initializing the UI.
            //
            // If the new item is a variation of a previously used template item (first to second is probably most common) the
            // system will offset the new item to the right and/or down the template.  It assumes the intent is to compare the two
            // items.  That decision was made based on EXP-938.

            double width;
            double height;

            // The default size matches CompleteInitialization's default item. It is replaced by
            // the selected item's size, or by the last item's size when nothing is selected; that
            // item also becomes the base for offset placement.
            int indexAddTo = -1;
            width = _zone.Width / 2;
            if (_zone.Height >= 64)
            {
                height = 64;
            }
            else
            {
                height = _zone.Height;
            }

            // Portrait is rotated 270 degrees and reverses template item height and width
            if (((Sign.CurrentSign).MonitorOrientation == MonitorOrientation.Portrait) ||
                ((Sign.CurrentSign).MonitorOrientation == MonitorOrientation.PortraitBottomOnRight))
            {
                width = height;
                height = _zone.Width / 2;
            }

            if (_templateItemSelected)
            {
                indexAddTo = _activeTemplateItemIndex;
                width = this._templateItemContainer.Width;
                height = this._templateItemContainer.Height;
            }
            else if (_allTemplateItems.Count > 0)
            {
                indexAddTo = _allTemplateItems.Count - 1;
                width = _allTemplateItems[_allTemplateItems.Count - 1].Width;
                height = _allTemplateItems[_allTemplateItems.Count - 1].Height;
            }

            // Saves the active item before a new item becomes active.
            if (!CaptureActiveTemplateItemData(true))
            {
                return;
            }

            if ((cbItemType.SelectedIndex == (int)TemplateItemType.MediaRSSFeed) && MRSSItemExists())
            {
                // only allow one MRSS feed.
                _ignoreSelectionChangedEvent = true;
                cbItemType.SelectedIndex = (int)TemplateItemType.FixedText;
                _ignoreSelectionChangedEvent = false;
            }

            TemplateItem newTemplateItem = null;
            // One GUID serves as the Id of the simple RSS title item and of its description
            // partner created below.
            string uniqueId = System.Guid.NewGuid().ToString();
            switch (cbItemType.SelectedIndex)
            {
                case (int)TemplateItemType.FixedText:
                    newTemplateItem = new ConstantTextTemplateItem();
                    break;
                case (int)TemplateItemType.SystemVariable:
                    newTemplateItem = new SystemVariableTextTemplateItem();
                    break;
                case (int)TemplateItemType.LiveTextData:
                    BSParameterValue parameterValue = new BSParameterValue();
                    parameterValue.SetTextValue(string.Empty);
                    if (rbLiveTextDataTitle.IsChecked.Value)
                    {
                        newTemplateItem = new TitledLiveTextDataEntryTemplateItem();
                        (newTemplateItem as TitledLiveTextDataEntryTemplateItem).Title = parameterValue;
                    }
                    else
                    {
                        newTemplateItem = new IndexedLiveTextDataEntryTemplateItem();
                        (newTemplateItem as IndexedLiveTextDataEntryTemplateItem).Index = parameterValue;
                    }

                    break;
                case (int)TemplateItemType.MediaCounter:
                    newTemplateItem = new MediaCounterTemplateItem();
                    (newTemplateItem as MediaCounterTemplateItem).FileName = string.Empty;
                    break;
                case (int)TemplateItemType.UserVariable:
                    newTemplateItem = new UserVariableTemplateItem();
                    (newTemplateItem as UserVariableTemplateItem).Name = string.Empty;
                    break;
                case (int)TemplateItemType.MediaRSSFeed:
                    newTemplateItem = new MRSSTextTemplateItem();
                    (newTemplateItem as MRSSTextTemplateItem).ElementName = "title";
                    (newTemplateItem as TextTemplateItem).TextWidget = _textWidget.Copy() as TextWidget;
                    (newTemplateItem as TextTemplateItem).Widget = _widget.Copy();
                    break;
                case (int)TemplateItemType.Image:
                    newTemplateItem = new ImageTemplateItem();
                    (newTemplateItem as ImageTemplateItem).FilePath = string.Empty;
                    break;
                case (int)TemplateItemType.SimpleRSSFeed:
                    newTemplateItem = new SimpleRSSTextTemplateItem();
                    (newTemplateItem as SimpleRSSTextTemplateItem).Id = uniqueId;
                    (newTemplateItem as SimpleRSSTextTemplateItem).ElementName = "title";
                    (newTemplateItem as TextTemplateItem).TextWidget = _textWidget.Copy() as TextWidget;
                    (newTemplateItem as TextTemplateItem).Widget = _widget.Copy();
                    break;
            }

            // New items go on top, one layer above the current highest.
            newTemplateItem.Layer = GetNextLayerNumber();
            _allTemplateItems.Add(newTemplateItem);
            _activeTemplateItemIndex = _allTemplateItems.Count - 1;

            _templateItemContainer = new TextItemContainer(canvasTemplate);

            // With offsets on and a base item, the new item is placed relative to the base;
            // otherwise it goes to the origin. Either way it is then pulled inside the zone: base
            // X 1800 plus offset 50, width 960, in a 1920 zone gives 1850, pulled back to 960.
            if ((cbOffsetNext.IsChecked.Value) && (indexAddTo >= 0))
            {
                int xOffset = 0;
                if (txtBoxMenuItemXOffset.Text.Length > 0)
                {
                    xOffset = Convert.ToInt32(txtBoxMenuItemXOffset.Text);
                }

                int yOffset = 0;
                if (txtBoxMenuItemYOffset.Text.Length > 0)
                {
                    yOffset = Convert.ToInt32(txtBoxMenuItemYOffset.Text);
                }

                double lastX = 0;
                double lastY = 0;

                lastX = _allTemplateItems[indexAddTo].X;
                lastY = _allTemplateItems[indexAddTo].Y;

                this._templateItemContainer.X = lastX + xOffset;
                this._templateItemContainer.Y = lastY + yOffset;
            }
            else
            {
                this._templateItemContainer.X = 0;
                this._templateItemContainer.Y = 0;
            }

            this._templateItemContainer.Width = width;
            this._templateItemContainer.Height = height;

            if (this._templateItemContainer.Y + this._templateItemContainer.Height > _zone.Height)
            {
                this._templateItemContainer.Y = _zone.Height - this._templateItemContainer.Height;
            }

            if (this._templateItemContainer.X + this._templateItemContainer.Width > _zone.Width)
            {
                this._templateItemContainer.X = _zone.Width - this._templateItemContainer.Width;
            }

            // The item gets the final geometry now, so hit-testing and redraws before the next
            // capture see it.
            newTemplateItem.X = this._templateItemContainer.X;
            newTemplateItem.Y = this._templateItemContainer.Y;
            newTemplateItem.Width = this._templateItemContainer.Width;
            newTemplateItem.Height = this._templateItemContainer.Height;

            // For all new template items, set the basic user interface to its default.

            cbLiveDataFeedNames.SelectedIndex = 0;
            // Controls are reset to defaults, so no value from the previous item is captured into
            // the new one.
            txtBoxLiveTextDataIndex.Text = string.Empty;

            switch (cbItemType.SelectedIndex)
            {
                case (int)TemplateItemType.FixedText:
                    SetUIElementVisibility(true, false, false, false, false, false, false, false);
                    (newTemplateItem as ConstantTextTemplateItem).Text = string.Empty;
                    break;
                case (int)TemplateItemType.SystemVariable:
                    SetUIElementVisibility(false, true, false, false, false, false, false, false);
                    (newTemplateItem as SystemVariableTextTemplateItem).SystemVariable = SystemVariableTextTemplateItem.SystemVariableType.SerialNumber;
                    break;
                case (int)TemplateItemType.LiveTextData:
                    SetUIElementVisibility(false, false, true, false, false, false, false, false);
                    (newTemplateItem as LiveTextDataEntryTemplateItem).LiveDataFeedName = _lastLiveDataFeedName;
                    if (rbLiveTextDataTitle.IsChecked.Value)
                    {
                        BSParameterValue parameterValue = new BSParameterValue();
                        parameterValue.SetTextValue(string.Empty);
                        (newTemplateItem as TitledLiveTextDataEntryTemplateItem).Title = parameterValue;
                        txtBoxLiveTextDataTitle.Text = string.Empty;
                    }
                    else
                    {
                        // A new indexed item takes one more than the highest numeric index in use,
                        // and the box shows it.
                        string nextLiveTextDataIndex = GetNextLiveTextDataFeedIndex();
                        BSParameterValue parameterValue = new BSParameterValue();
                        parameterValue.SetValue(nextLiveTextDataIndex);
                        (newTemplateItem as IndexedLiveTextDataEntryTemplateItem).Index = parameterValue;
                        txtBoxLiveTextDataIndex.Text = nextLiveTextDataIndex;
                    }

                    SetLiveDataFeedNameValue(_lastLiveDataFeedName);
                    break;
                case (int)TemplateItemType.MediaCounter:
                    SetUIElementVisibility(false, false, false, true, false, false, false, false);
                    string mediaFileName = string.Empty;
                    if (_allMediaFiles.Count > 0)
                    {
                        mediaFileName = _defaultMediaFile;
                    }

                    (newTemplateItem as MediaCounterTemplateItem).FileName = mediaFileName;
                    break;
                case (int)TemplateItemType.UserVariable:
                    SetUIElementVisibility(false, false, false, false, true, false, false, false);
                    (newTemplateItem as UserVariableTemplateItem).Name = _defaultUserVariable;
                    break;
                // The MRSS title item gets description and media partners, each offset from the
                // one before.
                case (int)TemplateItemType.MediaRSSFeed:
                    SetUIElementVisibility(false, false, false, false, false, true, false, false);
                    TemplateItem templateItem = new MRSSTextTemplateItem();
                    (templateItem as MRSSTextTemplateItem).ElementName = "description";
                    AddOffsetTemplateItem(_allTemplateItems[_activeTemplateItemIndex], templateItem);
                    TemplateItem templateItem2 = new MRSSMediaTemplateItem();
                    AddOffsetTemplateItem(templateItem, templateItem2);
                    break;
                case (int)TemplateItemType.Image:
                    SetUIElementVisibility(false, false, false, false, false, false, true, false);
                    (newTemplateItem as ImageTemplateItem).FilePath = string.Empty;
                    txtBoxImageFilePath.Text = string.Empty;
                    break;
                case (int)TemplateItemType.SimpleRSSFeed:
                    SetUIElementVisibility(false, false, false, false, false, false, false, true);
                    TemplateItem templateItem3 = new SimpleRSSTextTemplateItem();
                    (templateItem3 as SimpleRSSTextTemplateItem).Id = uniqueId;
                    (templateItem3 as SimpleRSSTextTemplateItem).ElementName = "description";
                    AddOffsetTemplateItem(_allTemplateItems[_activeTemplateItemIndex], templateItem3);
                    break;
            }

            txtBoxTextString.Text = string.Empty;
            cbTextSystemVariable.SelectedIndex = 0;
            cbTextMediaCounters.SelectedIndex = 0;
            cbTextUserVariables.SelectedIndex = 0;

            TextWidget textWidget;
            Widget widget;
            bool backgroundColorSpecified;
            // Style for the new item. With a selection, the selected item's style is copied.
            // Otherwise the rotation, alignment and Copy() of the widget come from the nearest
            // earlier text item. User preferences are used when there is none, or when the
            // template was empty.
            if (_templateItemSelected)
            {
                // New template item is active.  Element style should mirror active item.
                textWidget = _textWidget.Copy() as TextWidget;
                widget = _widget.Copy();
                backgroundColorSpecified = _backgroundColorSpecified;
            }
            else if (_allTemplateItems.Count > 1)
            {
                // No item is active, so item 0 is new.  Element style should mirror item 1.
                // find last text item, if items differ it's possible a mix of major widget types is specified
                int index = _allTemplateItems.Count - 2;
                // Searches backward from the second-to-last entry for a text item.
                while ((index >= 0) && !(_allTemplateItems[index] is TextTemplateItem))
                {
                    index--;
                }

                if (index < 0)
                {
                    CreateWidgetsFromUserPreferences(out textWidget, out widget, out backgroundColorSpecified);
                }
                else
                {
                    textWidget = new TextWidget("1", "5", (_allTemplateItems[index] as TextTemplateItem).TextWidget.Rotation, (_allTemplateItems[index] as TextTemplateItem).TextWidget.Alignment, "2");
                    widget = (_allTemplateItems[index] as TextTemplateItem).Widget.Copy();
                    backgroundColorSpecified = _backgroundColorSpecified;
                }
            }
            else
            {
                // New item is zero.  Element style should match live text default settings.
                CreateWidgetsFromUserPreferences(out textWidget, out widget, out backgroundColorSpecified);
            }

            _textWidget = textWidget;
            _widget = widget;
            _backgroundColorSpecified = backgroundColorSpecified;

            if (newTemplateItem is TextTemplateItem)
            {
                (newTemplateItem as TextTemplateItem).TextWidget = textWidget;
                (newTemplateItem as TextTemplateItem).Widget = widget;
                (newTemplateItem as TextTemplateItem).BackgroundColorSpecified = backgroundColorSpecified;
            }

            // The new item stays active and selected.
            RedisplayCanvas(true);
        }

        /// <summary>
        /// Hover images are looked up as application resources by key.
        /// </summary>
        private void btnAddItem_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            var resource = System.Windows.Application.Current.TryFindResource("btn_addNew_over") as Image;
            imgAddItem.Source = resource.Source;
        }

        private void btnAddItem_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            var resource = System.Windows.Application.Current.TryFindResource("btn_addNew_normal") as Image;
            imgAddItem.Source = resource.Source;
        }

        /// <summary>
        /// Moves to the next item in list order, wrapping from the last to the first. The current
        /// item is saved first, and a failed save leaves the selection unchanged.
        /// </summary>
        private void btnNextItem_Click(object sender, RoutedEventArgs e)
        {
            if (_activeTemplateItemIndex >= 0)
            {
                // save current data, then modify index

                if (!CaptureActiveTemplateItemData(true))
                {
                    return;
                }

                _activeTemplateItemIndex++;
                if (_activeTemplateItemIndex >= _allTemplateItems.Count)
                {
                    _activeTemplateItemIndex = 0;
                }
            }
            else
            {
                _activeTemplateItemIndex = 0;
            }

            RedisplayCanvas(true);
        }

        /// <summary>
        /// Moves to the previous item in list order, wrapping from the first to the last.
        /// </summary>
        private void btnPreviousItem_Click(object sender, RoutedEventArgs e)
        {
            if (_activeTemplateItemIndex >= 0)
            {
                // save current data, then modify index

                if (!CaptureActiveTemplateItemData(true))
                {
                    return;
                }

                _activeTemplateItemIndex--;
                if (_activeTemplateItemIndex < 0)
                {
                    _activeTemplateItemIndex = _allTemplateItems.Count - 1;
                }
            }
            else
            {
                _activeTemplateItemIndex = 0;
            }

            RedisplayCanvas(true);
        }

        /// <summary>
        /// Updates the preview on every key release, so the canvas follows typing.
        /// </summary>
        private void txtBoxTextString_PreviewKeyUp(object sender, KeyEventArgs e)
        {
            _templateItemContainer.TextItemVisual.UpdateText(txtBoxTextString.Text);
        }

        private void txtBoxTextString_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
            _templateItemContainer.TextItemVisual.UpdateText(txtBoxTextString.Text);
        }

        private void txtBoxLiveTextDataTitle_LostKeyboardFocus(object sender, KeyboardFocusChangedEventArgs e)
        {
        }

        private void txtBoxLiveTextDataTitle_PreviewKeyUp(object sender, KeyEventArgs e)
        {
        }

        /// <summary>
        /// Checks the feed and the title or index now in the controls without changing the
        /// template: a temporary item is built from them and its URL is resolved. Local feeds
        /// cannot be checked, and plugin feeds are only tested for reachability. Other feeds are
        /// downloaded; the value found goes to the active preview and, for a live text item, into
        /// its CurrentText.
        /// </summary>
        private void btnValidateLiveTextDataFeed_Click(object sender, RoutedEventArgs e)
        {
            List<LiveTextDataEntryTemplateItem> liveTextDataEntryTemplateItems = new List<LiveTextDataEntryTemplateItem>();

            LiveTextDataEntryTemplateItem liveTextDataEntryTemplateItem = null;

            string liveDataFeedName = GetLiveDataFeedNameValue();
            if (liveDataFeedName == null)
            {
                return;
            }

            BSParameterValue parameterValue = new BSParameterValue();
            if (rbLiveTextDataTitle.IsChecked.Value)
            {
                if (!ValidateLiveTextDataTitle(txtBoxLiveTextDataTitle.Text))
                {
                    return;
                }

                parameterValue.SetValue(txtBoxLiveTextDataTitle.Text);
                TitledLiveTextDataEntryTemplateItem titledLiveTextDataEntryTemplateItem =
                    new TitledLiveTextDataEntryTemplateItem();
                titledLiveTextDataEntryTemplateItem.LiveDataFeedName = liveDataFeedName;
                titledLiveTextDataEntryTemplateItem.Title = parameterValue;
                titledLiveTextDataEntryTemplateItem.CurrentText = string.Empty;
                titledLiveTextDataEntryTemplateItem.Layer = 1;
                liveTextDataEntryTemplateItems.Add(titledLiveTextDataEntryTemplateItem);
                liveTextDataEntryTemplateItem = titledLiveTextDataEntryTemplateItem;
            }
            else
            {
                if (!ValidateLiveTextDataIndex(txtBoxLiveTextDataIndex.Text))
                {
                    return;
                }

                parameterValue.SetValue(txtBoxLiveTextDataIndex.Text);
                IndexedLiveTextDataEntryTemplateItem indexedLiveTextDataEntryTemplateItem =
                    new IndexedLiveTextDataEntryTemplateItem();
                indexedLiveTextDataEntryTemplateItem.LiveDataFeedName = liveDataFeedName;
                indexedLiveTextDataEntryTemplateItem.Index = parameterValue;
                indexedLiveTextDataEntryTemplateItem.CurrentText = string.Empty;
                indexedLiveTextDataEntryTemplateItem.Layer = 1;
                liveTextDataEntryTemplateItems.Add(indexedLiveTextDataEntryTemplateItem);
                liveTextDataEntryTemplateItem = indexedLiveTextDataEntryTemplateItem;
            }

            string url = liveTextDataEntryTemplateItem.GetLiveTextDataUrlValue(LiveDataFeedSet);
            if (BrightAuthorUtils.IsLocalDataFeed(url))
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("CantValidateLocalDataFeed"), "BrightAuthor", MessageBoxButton.OK,
                    MessageBoxImage.Exclamation);
                return;
            }

            LiveDataFeed liveDataFeed = LiveDataFeedSet.GetLiveDataFeed(liveTextDataEntryTemplateItem.LiveDataFeedName);
            if (liveDataFeed == null)
            {
                MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("CantAccessLiveTextData"),
                    liveTextDataEntryTemplateItem.LiveDataFeedName), "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                return;
            }

            if (liveDataFeed.IncludesPlugin)
            {
                if (!LiveDataFeed.ValidateLiveDataFeedUrl(url))
                {
                    MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("CantAccessLiveTextData"), url),
                        "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return;
                }

                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("DataFeedAccessible"), "BrightAuthor",
                    MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
            else
            {
                List<string> liveTextDataString = ValidateLiveTextDataUrl(url, liveTextDataEntryTemplateItems);
                if (liveTextDataString == null)
                {
                    MessageBox.Show(BrightAuthorUtils.GetLocalizedString("CantAccessLiveTextData"));
                    return;
                }

                if (_activeTemplateItemIndex >= 0)
                {
                    // The temporary list holds one item, so the first value is its result.
                    _templateItemContainer.TextItemVisual.UpdateText(liveTextDataString[0]);

                    TemplateItem templateItem = _allTemplateItems[_activeTemplateItemIndex];
                    if (templateItem is LiveTextDataEntryTemplateItem)
                    {
                        (templateItem as LiveTextDataEntryTemplateItem).CurrentText = liveTextDataString[0];
                    }
                }

                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("LiveTextDataValidContent"),
                    BrightAuthorUtils.GetLocalizedString("LiveTextData"), MessageBoxButton.OK, MessageBoxImage.Asterisk);
            }
        }

        /// <summary>
        /// Adds destinationTemplateItem after copying the source's base values and style, then
        /// moves it to an offset from the source, keeping its size, and puts it on a new top layer.
        /// </summary>
        private void AddOffsetTemplateItem(TemplateItem sourceTemplateItem, TemplateItem destinationTemplateItem)
        {
            CopyTemplateItemsBaseVariables(sourceTemplateItem, destinationTemplateItem);
            double x;
            double y;
            double width;
            double height;
            GetPositionLocationFromItem(sourceTemplateItem, out x, out y, out width, out height);
            destinationTemplateItem.X = x;
            destinationTemplateItem.Y = y;
            destinationTemplateItem.Width = width;
            destinationTemplateItem.Height = height;
            destinationTemplateItem.Layer = GetNextLayerNumber();
            _allTemplateItems.Add(destinationTemplateItem);
        }

        /// <summary>
        /// Adds an RSS or MRSS companion offset from the active item. It needs an active item; the
        /// MRSS check boxes that lead here are disabled when no item is active.
        /// </summary>
        private void AddRSSItem(TemplateItem templateItem)
        {
            CaptureActiveTemplateItemData(true);
            AddOffsetTemplateItem(_allTemplateItems[_activeTemplateItemIndex], templateItem);
            RedisplayCanvas(true);
        }

        private void AddMRSSTextItem(string elementName)
        {
            TemplateItem templateItem = new MRSSTextTemplateItem();
            (templateItem as MRSSTextTemplateItem).ElementName = elementName;
            AddRSSItem(templateItem);
        }

        /// <summary>
        /// Detaches the MRSS check box handlers, including those on each generated custom field
        /// row, so code can set IsChecked without adding or deleting items. Does nothing unless the
        /// handlers are attached (count above 0) and the three check boxes exist.
        /// </summary>
        private void DisableMRSSCheckBoxEvents()
        {
            // if user clicks too quickly, these two functions can get out of sequence

            if (_mrssCheckBoxRefCount > 1)
            {
                Trace.WriteLine("logic error: _mrssCheckBoxRefCount > 1");
            }

            if ((_mrssCheckBoxRefCount > 0) &&
                (cbMRSSTitle != null) && (cbMRSSDescription != null) && (cbMRSSMedia != null))
            {
                _mrssCheckBoxRefCount = 0;
                cbMRSSTitle.Checked -= cbMRSSTitle_Checked;
                cbMRSSTitle.Unchecked -= cbMRSSTitle_Unchecked;
                cbMRSSDescription.Checked -= cbMRSSDescription_Checked;
                cbMRSSDescription.Unchecked -= cbMRSSDescription_Unchecked;
                cbMRSSMedia.Checked -= cbMRSSMedia_Checked;
                cbMRSSMedia.Unchecked -= cbMRSSMedia_Unchecked;

                if (lvCustomFields != null)
                {
                    for (int item = 0; item < _mrssCustomFields.Count; item++)
                    {
                        // Rows whose containers have not been generated yet come back null and are
                        // skipped.
                        ListViewItem container = (ListViewItem)lvCustomFields.ItemContainerGenerator.ContainerFromIndex(item);
                        if (container != null)
                        {
                            FrameworkElement checkBox = BrightAuthorUtils.FindFrameworkElement(container, "CheckBox", "cbEnableCustomField");
                            if (checkBox is CheckBox)
                            {
                                (checkBox as CheckBox).Checked -= cbMRSSCustomField_Checked;
                                (checkBox as CheckBox).Unchecked -= cbMRSSCustomField_Unchecked;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Attaches the handlers detached above, but only while they are detached, then marks them
        /// attached by setting the count to 1.
        /// </summary>
        private void ExecuteReenableMRSSCheckBoxEvents()
        {
            if (_mrssCheckBoxRefCount > 1)
            {
                Trace.WriteLine("logic error: _mrssCheckBoxRefCount > 1");
            }

            if ((_mrssCheckBoxRefCount == 0) &&
                (cbMRSSTitle != null) && (cbMRSSDescription != null) && (cbMRSSMedia != null))
            {
                cbMRSSTitle.Checked += cbMRSSTitle_Checked;
                cbMRSSTitle.Unchecked += cbMRSSTitle_Unchecked;
                cbMRSSDescription.Checked += cbMRSSDescription_Checked;
                cbMRSSDescription.Unchecked += cbMRSSDescription_Unchecked;
                cbMRSSMedia.Checked += cbMRSSMedia_Checked;
                cbMRSSMedia.Unchecked += cbMRSSMedia_Unchecked;

                if (lvCustomFields != null)
                {
                    for (int item = 0; item < _mrssCustomFields.Count; item++)
                    {
                        ListViewItem container = (ListViewItem)lvCustomFields.ItemContainerGenerator.ContainerFromIndex(item);
                        if (container != null)
                        {
                            FrameworkElement checkBox = BrightAuthorUtils.FindFrameworkElement(container, "CheckBox", "cbEnableCustomField");
                            if (checkBox is CheckBox)
                            {
                                (checkBox as CheckBox).Checked += cbMRSSCustomField_Checked;
                                (checkBox as CheckBox).Unchecked += cbMRSSCustomField_Unchecked;
                            }
                        }
                    }
                }

                _mrssCheckBoxRefCount = 1;
            }
        }

        /// <summary>
        /// Parameterless delegate type used to pass the lambda to Dispatcher.BeginInvoke.
        /// </summary>
        public delegate void MyDelegateType();

        /// <summary>
        /// Queues ExecuteReenableMRSSCheckBoxEvents at SystemIdle instead of running it now. It
        /// runs after pending dispatcher work of higher priority, such as the layout that generates
        /// the list view's row containers, so those rows can be found and hooked.
        /// </summary>
        private void ReenableMRSSCheckBoxEvents()
        {
            MyDelegateType myDelegate = () => ExecuteReenableMRSSCheckBoxEvents();

            this.Dispatcher.BeginInvoke(myDelegate, System.Windows.Threading.DispatcherPriority.SystemIdle);
        }

        /// <summary>
        /// Checking a box adds the matching MRSS item at an offset from the active item; unchecking
        /// removes it.
        /// </summary>
        private void cbMRSSTitle_Checked(object sender, RoutedEventArgs e)
        {
            AddMRSSTextItem("title");
        }

        private void cbMRSSTitle_Unchecked(object sender, RoutedEventArgs e)
        {
            DeleteMRSSTextItem("title");
        }

        private void cbMRSSDescription_Checked(object sender, RoutedEventArgs e)
        {
            AddMRSSTextItem("description");
        }

        private void cbMRSSDescription_Unchecked(object sender, RoutedEventArgs e)
        {
            DeleteMRSSTextItem("description");
        }

        private void cbMRSSMedia_Checked(object sender, RoutedEventArgs e)
        {
            TemplateItem templateItem = new MRSSMediaTemplateItem();
            AddRSSItem(templateItem);
        }

        private void cbMRSSMedia_Unchecked(object sender, RoutedEventArgs e)
        {
            DeleteMRSSMediaItem();
        }

        /// <summary>
        /// The row's MRSSCustomField is read from the check box's Tag.
        /// </summary>
        private void cbMRSSCustomField_Checked(object sender, RoutedEventArgs e)
        {
            MRSSCustomField item = (sender as CheckBox).Tag as MRSSCustomField;
            AddMRSSTextItem(item.Name);
        }

        private void cbMRSSCustomField_Unchecked(object sender, RoutedEventArgs e)
        {
            MRSSCustomField item = (sender as CheckBox).Tag as MRSSCustomField;
            DeleteMRSSTextItem(item.Name);
        }

        /// <summary>
        /// Position of the first MRSS text item with this element name, or -1.
        /// </summary>
        private int GetMRSSTextItemToDelete(string elementName)
        {
            int itemNumber = 0;
            foreach (TemplateItem templateItem in _allTemplateItems)
            {
                if (templateItem is MRSSTextTemplateItem)
                {
                    MRSSTextTemplateItem mrssTextTemplateItem = templateItem as MRSSTextTemplateItem;
                    if (mrssTextTemplateItem.ElementName == elementName)
                    {
                        return (itemNumber);
                    }
                }

                itemNumber++;
            }

            return (-1);
        }

        /// <summary>
        /// Removes the item at the given position, if any, after saving the active item. The active
        /// index is lowered when the removed item came before it. The check box for the active
        /// item's own element is disabled by the check box sync methods, so these deletes target
        /// other items.
        /// </summary>
        private void DeleteRSSItem(int indexOfItemToDelete)
        {
            CaptureActiveTemplateItemData(true);
            if (indexOfItemToDelete >= 0)
            {
                _allTemplateItems.RemoveAt(indexOfItemToDelete);
                if (indexOfItemToDelete < _activeTemplateItemIndex)
                {
                    _activeTemplateItemIndex--;
                }

                RenumberLayers();
                RedisplayCanvas(true);
            }
        }

        /// <summary>
        /// Removes the first MRSS media item found.
        /// </summary>
        private void DeleteMRSSMediaItem()
        {
            int itemNumber = 0;
            foreach (TemplateItem templateItem in _allTemplateItems)
            {
                if (templateItem is MRSSMediaTemplateItem)
                {
                    DeleteRSSItem(itemNumber);
                    break;
                }

                itemNumber++;
            }
        }

        private void DeleteMRSSTextItem(string elementName)
        {
            int itemNumber = GetMRSSTextItemToDelete(elementName);
            DeleteRSSItem(itemNumber);
        }

        /// <summary>
        /// Syncs the MRSS check boxes with the items while the MRSS panel is visible. With no
        /// active item every box is disabled; otherwise all are enabled except the one for the
        /// active item's own element. Each box is then checked exactly when a matching item exists.
        /// Handlers stay detached and are queued for reattachment only after initialization has
        /// completed.
        /// </summary>
        private void SetMRSSCheckBoxesAttributes()
        {
            // this method expects that MRSS check box event handlers have been disabled by caller

            if (spMRSSUI.Visibility == Visibility.Visible)
            {
                DisableMRSSCheckBoxEvents();

                // determine if custom field checkboxes and media checkbox should be enabled - if there's an active template item and it's MRSS,
                // they should all be enabled.  Enable title or description as appropriate.  Plus, Media only if no Media item exists.
                //
                if (_activeTemplateItemIndex < 0)
                {
                    cbMRSSTitle.IsEnabled = false;
                    cbMRSSDescription.IsEnabled = false;
                    cbMRSSMedia.IsEnabled = false;
                    foreach (MRSSCustomField mrssCustomField in _mrssCustomFields)
                    {
                        mrssCustomField.IsEnabled = false;
                    }
                }
                else
                {
                    cbMRSSTitle.IsEnabled = true;
                    cbMRSSDescription.IsEnabled = true;
                    cbMRSSMedia.IsEnabled = true;
                    foreach (MRSSCustomField mrssCustomField in _mrssCustomFields)
                    {
                        mrssCustomField.IsEnabled = true;
                    }

                    if (_allTemplateItems[_activeTemplateItemIndex] is MRSSTextTemplateItem)
                    {
                        MRSSTextTemplateItem mrssTextTemplateItem = _allTemplateItems[_activeTemplateItemIndex] as MRSSTextTemplateItem;
                        if (mrssTextTemplateItem.ElementName == "title")
                        {
                            cbMRSSTitle.IsEnabled = false;
                        }
                        else if (mrssTextTemplateItem.ElementName == "description")
                        {
                            cbMRSSDescription.IsEnabled = false;
                        }
                        else
                        {
                            foreach (MRSSCustomField mrssCustomField in _mrssCustomFields)
                            {
                                if (mrssTextTemplateItem.ElementName == mrssCustomField.Name)
                                {
                                    mrssCustomField.IsEnabled = false;
                                }
                            }
                        }
                    }
                    else if (_allTemplateItems[_activeTemplateItemIndex] is MRSSMediaTemplateItem)
                    {
                        cbMRSSMedia.IsEnabled = false;
                    }
                }

                // determine checkbox status by media file type type
                cbMRSSTitle.IsChecked = false;
                cbMRSSDescription.IsChecked = false;
                cbMRSSMedia.IsChecked = false;
                foreach (MRSSCustomField mrssCustomField in _mrssCustomFields)
                {
                    mrssCustomField.IsSelected = false;
                }

                // Checked state follows which MRSS elements exist in the template, not which item
                // is active.
                foreach (TemplateItem templateItem in _allTemplateItems)
                {
                    if (templateItem is MRSSTextTemplateItem)
                    {
                        MRSSTextTemplateItem mrssTextTemplateItem = templateItem as MRSSTextTemplateItem;
                        if (mrssTextTemplateItem.ElementName == "title")
                        {
                            cbMRSSTitle.IsChecked = true;
                        }
                        else if (mrssTextTemplateItem.ElementName == "description")
                        {
                            cbMRSSDescription.IsChecked = true;
                        }
                        else
                        {
                            foreach (MRSSCustomField mrssCustomField in _mrssCustomFields)
                            {
                                if (mrssTextTemplateItem.ElementName == mrssCustomField.Name)
                                {
                                    mrssCustomField.IsSelected = true;
                                }
                            }
                        }
                    }
                    else if (templateItem is MRSSMediaTemplateItem)
                    {
                        cbMRSSMedia.IsChecked = true;
                    }
                }

                if (_initializationCompleted)
                {
                    ReenableMRSSCheckBoxEvents();
                }
            }
        }

        /// <summary>
        /// Syncs the two simple RSS check boxes with the active pair. The box for the active item's
        /// element is disabled, and each box is checked when an item with the same Id and that
        /// element exists. Does nothing when the panel is hidden or the active item is not simple
        /// RSS; disables both when nothing is active.
        /// </summary>
        private void SetSimpleRSSCheckBoxesAttributes()
        {
            // this method expects that Simple RSS check box event handlers have been disabled by caller

            // simple rss
            if (spSimpleRSSUI.Visibility == Visibility.Visible)
            {
                if (_activeTemplateItemIndex < 0)
                {
                    cbSimpleRSSTitle.IsEnabled = false;
                    cbSimpleRSSDescription.IsEnabled = false;
                    return;
                }

                if (!(_allTemplateItems[_activeTemplateItemIndex] is SimpleRSSTextTemplateItem))
                {
                    return;
                }

                SimpleRSSTextTemplateItem simpleRSSTextTemplateItem = _allTemplateItems[_activeTemplateItemIndex] as SimpleRSSTextTemplateItem;

                if (simpleRSSTextTemplateItem.ElementName == "title")
                {
                    cbSimpleRSSTitle.IsEnabled = false;
                    cbSimpleRSSDescription.IsEnabled = true;
                }
                else
                {
                    cbSimpleRSSTitle.IsEnabled = true;
                    cbSimpleRSSDescription.IsEnabled = false;
                }

                // The flag makes the Checked and Unchecked handlers return while these values are
                // set from code.
                _ignoreSimpleRSSCheckBoxEvents = true;

                // determine simple rss checkbox status
                cbSimpleRSSTitle.IsChecked = false;
                cbSimpleRSSDescription.IsChecked = false;

                foreach (TemplateItem templateItem in _allTemplateItems)
                {
                    if (templateItem is SimpleRSSTextTemplateItem)
                    {
                        SimpleRSSTextTemplateItem simpleRSSTextTemplateItem2 = templateItem as SimpleRSSTextTemplateItem;
                        if (simpleRSSTextTemplateItem2.Id == simpleRSSTextTemplateItem.Id)
                        {
                            if (simpleRSSTextTemplateItem2.ElementName == "title")
                            {
                                cbSimpleRSSTitle.IsChecked = true;
                            }
                            else
                            {
                                cbSimpleRSSDescription.IsChecked = true;
                            }
                        }
                    }
                }

                _ignoreSimpleRSSCheckBoxEvents = false;
            }
        }

        /// <summary>
        /// Next free numeric index for indexed live text items: one more than the highest index
        /// that parses as an integer. Indexes "1" and "3" plus one that does not parse give "4";
        /// with no indexed items it is "1".
        /// </summary>
        private string GetNextLiveTextDataFeedIndex()
        {
            int maxIndex = 0;

            foreach (TemplateItem templateItem in _allTemplateItems)
            {
                if (templateItem is IndexedLiveTextDataEntryTemplateItem)
                {
                    string indexString = string.Empty;
                    BSParameterValue parameterValue = (templateItem as IndexedLiveTextDataEntryTemplateItem).Index;
                    if (parameterValue != null)
                    {
                        indexString = parameterValue.GetValue();
                    }
                    int index = 0;
                    if (int.TryParse(indexString, out index))
                    {
                        if (index > maxIndex)
                        {
                            maxIndex = index;
                        }
                    }
                }
            }

            return ((maxIndex + 1).ToString());
        }

        /// <summary>
        /// Selects the combo box entry whose Tag equals the name, and falls back to the first entry
        /// when nothing matches.
        /// </summary>
        private void SetLiveDataFeedNameValue(string liveDataFeedName)
        {
            int counter = 0;
            int selectedIndex = 0;
            foreach (ComboBoxItem item in cbLiveDataFeedNames.Items)
            {
                if ((string)item.Tag == liveDataFeedName)
                {
                    selectedIndex = counter;
                    break;
                }

                counter++;
            }

            cbLiveDataFeedNames.SelectedIndex = selectedIndex;
        }

        /// <summary>
        /// Returns the selected feed name from the entry's Tag, using the first entry when nothing
        /// is selected. Returns null after a message when no feeds are listed.
        /// </summary>
        private string GetLiveDataFeedNameValue()
        {
            if (cbLiveDataFeedNames.Items.Count == 0)
            {
                MessageBox.Show(BrightAuthorUtils.GetLocalizedString("MustSpecifyDataFeed"), "BrightAuthor",
                    MessageBoxButton.OK, MessageBoxImage.Hand);
                return null;
            }

            int nameIndex = cbLiveDataFeedNames.SelectedIndex;
            if (nameIndex < 0)
            {
                nameIndex = 0;
            }

            return ((string)(cbLiveDataFeedNames.Items[nameIndex] as ComboBoxItem).Tag);
        }

        // The set of rows passed to this method might be applied to two url parameter fields - 'dir' or 'proxy'.  Still, it's
        // assumed that they're applied to one url.

        private List<string> ValidateLiveTextDataUrl(string url, List<LiveTextDataEntryTemplateItem> liveTextDataEntryTemplateItems)
        {
            // Downloads the feed at url and returns one display value per item, in the same order,
            // or null when loading or processing throws. Each item element adds its description to
            // a positional list and to a map keyed by its title, where a repeated title keeps the
            // last description. A missing or repeated description or title element becomes the
            // localized "None".
            Dictionary<string, string> titleDescriptionDictionary = new Dictionary<string,string>();
            List<string> liveTextTitles = new List<string>();
            List<string> liveTextRows = new List<string>();

            try
            {
                XmlDocument liveTextDataXml = new XmlDocument();
                NetworkMgr.LoadXml(url, liveTextDataXml);

                XmlNodeList liveTextDataItems = liveTextDataXml.GetElementsByTagName("item");
                foreach (XmlElement itemElement in liveTextDataItems)
                {
                    XmlNodeList descriptionNodes = itemElement.GetElementsByTagName("description");
                    string description = string.Empty;
                    if (descriptionNodes.Count == 1)
                    {
                        description = descriptionNodes[0].InnerText;
                    }
                    else
                    {
                        description = BrightAuthorUtils.GetLocalizedString("None");
                    }

                    liveTextTitles.Add(description);

                    XmlNodeList titleNodes = itemElement.GetElementsByTagName("title");
                    string title = string.Empty;
                    if (titleNodes.Count == 1)
                    {
                        title = titleNodes[0].InnerText;
                    }
                    else
                    {
                        title = BrightAuthorUtils.GetLocalizedString("None");
                    }

                    titleDescriptionDictionary[title] = description;
                }

                // Titled items look up their title in the map. Indexed items use a 1-based index
                // into the list, so "2" gives the second item's description. A missing title, an
                // index out of range such as "0", or a value that is not text-only gives "None".
                // An index that is not a number makes Convert.ToInt16 throw, and the whole call
                // returns null.
                foreach (LiveTextDataEntryTemplateItem liveTextDataEntryTemplateItem in liveTextDataEntryTemplateItems)
                {
                    string liveTextTemplateItemDisplayValue = string.Empty;
                    if (liveTextDataEntryTemplateItem is TitledLiveTextDataEntryTemplateItem)
                    {
                        string title;
                        if ((liveTextDataEntryTemplateItem as TitledLiveTextDataEntryTemplateItem).Title.IsTextOnlyParameter(out title))
                        {
                            if (titleDescriptionDictionary.ContainsKey(title))
                            {
                                liveTextTemplateItemDisplayValue = titleDescriptionDictionary[title];
                            }
                            else
                            {
                                liveTextTemplateItemDisplayValue = BrightAuthorUtils.GetLocalizedString("None");
                            }
                        }
                        else
                        {
                            liveTextTemplateItemDisplayValue = BrightAuthorUtils.GetLocalizedString("None");
                        }

                        liveTextRows.Add(liveTextTemplateItemDisplayValue);
                    }
                    else // IndexedLiveTextDataEntryTemplateItem
                    {
                        string index;
                        if ((liveTextDataEntryTemplateItem as IndexedLiveTextDataEntryTemplateItem).Index.IsTextOnlyParameter(out index))
                        {
                            int liveTextIndex = Convert.ToInt16(index) - 1;
                            try
                            {
                                liveTextTemplateItemDisplayValue = liveTextTitles[liveTextIndex];
                            }
                            catch
                            {
                                liveTextTemplateItemDisplayValue = BrightAuthorUtils.GetLocalizedString("None");
                            }
                        }
                        else
                        {
                            liveTextTemplateItemDisplayValue = BrightAuthorUtils.GetLocalizedString("None");
                        }

                        liveTextRows.Add(liveTextTemplateItemDisplayValue);
                    }
                }
            }
            catch
            {
                // just say the feed is invalid - caller can determine specifics
                return null;
            }

            return liveTextRows;
        }

        /// <summary>
        /// Builds a new set from the working feed list each time it is read. Feed names must be
        /// unique, since Dictionary.Add throws on a repeated key.
        /// </summary>
        public LiveDataFeedSet LiveDataFeedSet
        {
            get
            {
                LiveDataFeedSet liveDataSet = new LiveDataFeedSet();
                Dictionary<string, LiveDataFeed> liveDataFeeds = liveDataSet.LiveDataFeeds;
                foreach (LiveDataFeed liveDataFeed in _liveDataFeeds)
                {
                    liveDataFeeds.Add(liveDataFeed.Name, liveDataFeed);
                }

                return(liveDataSet);
            }
        }

        /// <summary>
        /// Switching to title replaces an indexed active item with a titled item whose title is
        /// empty, keeping position, size, layer and style. The feed name is set again at the next
        /// capture.
        /// </summary>
        private void rbLiveTextDataTitle_Checked(object sender, RoutedEventArgs e)
        {
            if (_activeTemplateItemIndex >= 0)
            {
                TemplateItem templateItem = _allTemplateItems[_activeTemplateItemIndex];
                if ((templateItem is LiveTextDataEntryTemplateItem) && (templateItem is IndexedLiveTextDataEntryTemplateItem))
                {
                    BSParameterValue parameterValue = new BSParameterValue();
                    parameterValue.SetTextValue(string.Empty);
                    TemplateItem templateItem2 = new TitledLiveTextDataEntryTemplateItem();
                    (templateItem2 as TitledLiveTextDataEntryTemplateItem).Title = parameterValue;
                    CopyTemplateItemsBaseVariables(templateItem, templateItem2);
                    _allTemplateItems[_activeTemplateItemIndex] = templateItem2;
                }
            }
        }

        /// <summary>
        /// Switching to index replaces a titled active item with an indexed one that takes the next
        /// free index, which is also shown in the index box.
        /// </summary>
        private void rbLiveTextDataIndex_Checked(object sender, RoutedEventArgs e)
        {
            if (_activeTemplateItemIndex >= 0)
            {
                TemplateItem templateItem = _allTemplateItems[_activeTemplateItemIndex];
                if ((templateItem is LiveTextDataEntryTemplateItem) && (templateItem is TitledLiveTextDataEntryTemplateItem))
                {
                    txtBoxLiveTextDataIndex.Text = GetNextLiveTextDataFeedIndex();
                    BSParameterValue parameterValue = new BSParameterValue();
                    parameterValue.SetValue(txtBoxLiveTextDataIndex.Text);
                    TemplateItem templateItem2 = new IndexedLiveTextDataEntryTemplateItem();
                    (templateItem2 as IndexedLiveTextDataEntryTemplateItem).Index = parameterValue;
                    CopyTemplateItemsBaseVariables(templateItem, templateItem2);
                    _allTemplateItems[_activeTemplateItemIndex] = templateItem2;
                }
            }
        }

        /// <summary>
        /// Picks the image file for the active image item. ImageLegal can reject the file or return
        /// a converted file name, which is then used. The box shows a shortened form of the path,
        /// and the preview is redrawn with the new name.
        /// </summary>
        private void btnBrowseForImage_Click(object sender, RoutedEventArgs e)
        {
            if (_activeTemplateItemIndex >= 0)
            {
                if (_allTemplateItems[_activeTemplateItemIndex] is ImageTemplateItem)
                {
                    ImageTemplateItem imageTemplateItem = _allTemplateItems[_activeTemplateItemIndex] as ImageTemplateItem;
                    System.Windows.Forms.OpenFileDialog dlg = new System.Windows.Forms.OpenFileDialog();
                    dlg.Filter = "Image Files(*.bmp;*.jpg;*.png)|*.bmp;*.jpg;*.png";

                    string initialDirectory = BrightAuthorUtils.FindInitialDirectory(imageTemplateItem.FilePath,
                        BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Image));
                    dlg.InitialDirectory = initialDirectory;

                    if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Image, System.IO.Path.GetDirectoryName(dlg.FileName));
                        bool showErrorMessage;
                        string message;
                        bool convertGif;
                        string newFileName;
                        bool useTouchImageFile;
                        if (!BrightAuthorUtils.ImageLegal(dlg.FileName, out showErrorMessage, out message, out convertGif,
                            out newFileName, false, out useTouchImageFile))
                        {
                            if (showErrorMessage)
                            {
                                MessageBox.Show(message, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                            }

                            return;
                        }

                        string finalFileName;
                        if (convertGif)
                        {
                            finalFileName = newFileName;
                        }
                        else
                        {
                            finalFileName = dlg.FileName;
                        }

                        (_allTemplateItems[_activeTemplateItemIndex] as ImageTemplateItem).FilePath = finalFileName;
                        txtBoxImageFilePath.Text = BrightAuthorUtils.GetShortenedFileName(finalFileName, 50);
                        DrawActiveTemplateItem();
                    }
                }
            }
        }

        /// <summary>
        /// Shows the controls for one item type and collapses the rest; every caller passes exactly
        /// one true. Live text also shows the add-feed button.
        /// </summary>
        private void SetUIElementVisibility(
            // templateItem types
            bool constantTextBoxVisible,
            bool systemVariableComboBoxVisible,
            bool liveTextDataItemsVisible,
            bool mediaCountersComboBoxVisible,
            bool userVariablesComboBoxVisible,
            bool mediaRSSItemsVisible,
            bool imageItemsVisible,
            bool simpleRSSItemsVisible)
        {
            // templateItem types
            txtBoxTextString.Visibility = constantTextBoxVisible ? Visibility.Visible : Visibility.Collapsed;
            cbTextSystemVariable.Visibility = systemVariableComboBoxVisible ? Visibility.Visible : Visibility.Collapsed;
            gridLiveTextDataSpec.Visibility = liveTextDataItemsVisible ? Visibility.Visible : Visibility.Collapsed;
            btnAddDataFeed.Visibility = liveTextDataItemsVisible ? Visibility.Visible : Visibility.Collapsed;
            cbTextMediaCounters.Visibility = mediaCountersComboBoxVisible ? Visibility.Visible : Visibility.Collapsed;
            cbTextUserVariables.Visibility = userVariablesComboBoxVisible ? Visibility.Visible : Visibility.Collapsed;
            spMRSSUI.Visibility = mediaRSSItemsVisible ? Visibility.Visible : Visibility.Collapsed;
            spImageUI.Visibility = imageItemsVisible ? Visibility.Visible : Visibility.Collapsed;
            spSimpleRSSUI.Visibility = simpleRSSItemsVisible ? Visibility.Visible : Visibility.Collapsed;
        }

        /// <summary>
        /// Edits the MRSS feed list in LiveDataFeedsDlg. On OK, the names and the sign's feed set
        /// are replaced and feed-dependent state is refreshed.
        /// </summary>
        private void btnEditMediaRSSLiveDataFeed_Click(object sender, RoutedEventArgs e)
        {
            LiveDataFeedsDlg liveDataFeedsDlg = new LiveDataFeedsDlg(MRSSLiveDataFeedNames, false);
            liveDataFeedsDlg.Owner = this;

            if (liveDataFeedsDlg.ShowDialog() == true)
            {
                MRSSLiveDataFeedNames = liveDataFeedsDlg.LiveDataFeedNames;

                Sign.CurrentSign.LiveDataFeedSet = liveDataFeedsDlg.LiveDataFeedSet;
                LiveDataFeedSetUpdated();
            }
        }

        /// <summary>
        /// Central redraw after any change to items or selection. It rebuilds the inactive visuals,
        /// re-creates the active container and syncs the RSS check boxes. The selection flag is set
        /// before the repaint so the position boxes show values or blanks to match, and then the
        /// buttons that depend on the items are refreshed.
        /// </summary>
        private void RedisplayCanvas(bool selectTemplateItem)
        {
            DrawUnselectedTemplateItems();
            if (_activeTemplateItemIndex >= 0)
            {
                DrawSelectedTemplateItem();
            }

            SetMRSSCheckBoxesAttributes();
            SetSimpleRSSCheckBoxesAttributes();
            _templateItemSelected = selectTemplateItem;
            templateItemContainer_Paint();
            SetMRSSEnabled();
            SetUpdateRSSListEnabled();
            SetSetParametersEnabled();
            UpdateLayerUI();
            UpdateNextPreviousEnabled();
        }

        /// <summary>
        /// Shows the active item's layer and enables only moves that change it: back moves need a
        /// layer above 1, and forward moves need a layer below the highest.
        /// </summary>
        private void UpdateLayerUI()
        {
            if (_activeTemplateItemIndex >= 0)
            {
                int layerNumber = _allTemplateItems[_activeTemplateItemIndex].Layer;
                int layerMax = GetMaxLayerNumber();
                tbLayerNumber.Text = layerNumber.ToString();
                btnMoveBackOne.IsEnabled = layerNumber > 1;
                btnMoveToBack.IsEnabled = layerNumber > 1;
                btnMoveForwardOne.IsEnabled = layerNumber < layerMax;
                btnMoveToFront.IsEnabled = layerNumber < layerMax;
            }
            else
            {
                tbLayerNumber.Text = string.Empty;
                btnMoveBackOne.IsEnabled = false;
                btnMoveForwardOne.IsEnabled = false;
                btnMoveToBack.IsEnabled = false;
                btnMoveToFront.IsEnabled = false;
            }
        }

        /// <summary>
        /// Sends the active item to layer 1, and every item below it moves up one. With layers 1 to
        /// 4 and the active item on 3, items 1 and 2 become 2 and 3, and item 4 stays.
        /// </summary>
        private void btnMoveToBack_Click(object sender, RoutedEventArgs e)
        {
            int activeLayerNumber = _allTemplateItems[_activeTemplateItemIndex].Layer;
            foreach (TemplateItem item in _allTemplateItems)
            {
                if (item.Layer < activeLayerNumber)
                {
                    item.Layer++;
                }
            }

            _allTemplateItems[_activeTemplateItemIndex].Layer = 1;
            UpdateLayerUI();
        }

        /// <summary>
        /// Swaps layers with the item exactly one layer below. If no item has that layer, nothing
        /// changes.
        /// </summary>
        private void btnMoveBackOne_Click(object sender, RoutedEventArgs e)
        {
            int activeLayerNumber = _allTemplateItems[_activeTemplateItemIndex].Layer;
            foreach (TemplateItem item in _allTemplateItems)
            {
                if (item.Layer + 1 == activeLayerNumber)
                {
                    _allTemplateItems[_activeTemplateItemIndex].Layer = activeLayerNumber - 1;
                    item.Layer++;
                    break;
                }
            }

            UpdateLayerUI();
        }

        /// <summary>
        /// Swaps layers with the item exactly one layer above.
        /// </summary>
        private void btnMoveForwardOne_Click(object sender, RoutedEventArgs e)
        {
            int activeLayerNumber = _allTemplateItems[_activeTemplateItemIndex].Layer;
            foreach (TemplateItem item in _allTemplateItems)
            {
                if (item.Layer - 1 == activeLayerNumber)
                {
                    _allTemplateItems[_activeTemplateItemIndex].Layer = activeLayerNumber + 1;
                    item.Layer--;
                    break;
                }
            }

            UpdateLayerUI();
        }

        /// <summary>
        /// Brings the active item to the highest layer, and items above it move down one. With the
        /// active item on 2 of 4, item 3 becomes 2, item 4 becomes 3 and the active item becomes 4.
        /// </summary>
        private void btnMoveToFront_Click(object sender, RoutedEventArgs e)
        {
            int maxLayerNumber = GetMaxLayerNumber();
            int activeLayerNumber = _allTemplateItems[_activeTemplateItemIndex].Layer;
            foreach (TemplateItem item in _allTemplateItems)
            {
                if (item.Layer > activeLayerNumber)
                {
                    item.Layer--;
                }
            }

            _allTemplateItems[_activeTemplateItemIndex].Layer = maxLayerNumber;
            UpdateLayerUI();
        }

        private void RenumberLayers()
        {
            TemplatePlaylistItem.RenumberLayers(_allTemplateItems);
        }

        /// <summary>
        /// Highest Layer among the items, or 0 when the list is empty, so the first new item gets
        /// layer 1.
        /// </summary>
        private int GetMaxLayerNumber()
        {
            int maxLayerNumber = 0;
            foreach (TemplateItem item in _allTemplateItems)
            {
                if (item.Layer > maxLayerNumber)
                {
                    maxLayerNumber = item.Layer;
                }
            }

            return maxLayerNumber;
        }

        private int GetNextLayerNumber()
        {
            return GetMaxLayerNumber() + 1;
        }

        private void btnMoveToBack_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            var resource = System.Windows.Application.Current.TryFindResource("btn_moveToBack_over") as Image;
            imgMoveToBack.Source = resource.Source;
        }

        private void btnMoveToBack_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            var resource = System.Windows.Application.Current.TryFindResource("btn_moveToBack_normal") as Image;
            imgMoveToBack.Source = resource.Source;
        }

        private void btnMoveBackOne_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            var resource = System.Windows.Application.Current.TryFindResource("btn_moveBackOne_over") as Image;
            imgMoveBackOne.Source = resource.Source;
        }

        private void btnMoveBackOne_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            var resource = System.Windows.Application.Current.TryFindResource("btn_moveBackOne_normal") as Image;
            imgMoveBackOne.Source = resource.Source;
        }

        private void btnMoveForwardOne_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            var resource = System.Windows.Application.Current.TryFindResource("btn_moveForwardOne_over") as Image;
            imgMoveForwardOne.Source = resource.Source;
        }

        private void btnMoveForwardOne_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            var resource = System.Windows.Application.Current.TryFindResource("btn_moveForwardOne_normal") as Image;
            imgMoveForwardOne.Source = resource.Source;
        }

        private void btnMoveToFront_MouseEnter(object sender, System.Windows.Input.MouseEventArgs e)
        {
            var resource = System.Windows.Application.Current.TryFindResource("btn_moveToFront_over") as Image;
            imgMoveToFront.Source = resource.Source;
        }

        private void btnMoveToFront_MouseLeave(object sender, System.Windows.Input.MouseEventArgs e)
        {
            var resource = System.Windows.Application.Current.TryFindResource("btn_moveToFront_normal") as Image;
            imgMoveToFront.Source = resource.Source;
        }

        // if active template item is SimpleRSS, go get default dlg else when dlg comes back update all ids, type should match active type
        private void btnEditSimpleRSSLiveDataFeed_Click(object sender, RoutedEventArgs e)
        {
            // Edits the feed list of the active simple RSS pair. On OK, both items refer to the
            // same list object, the sign's feed set is replaced and feed-dependent state is
            // refreshed.
            if (_activeTemplateItemIndex >= 0)
            {
                TemplateItem templateItem = _allTemplateItems[_activeTemplateItemIndex];
                if (templateItem is SimpleRSSTextTemplateItem)
                {
                    SimpleRSSTextTemplateItem simpleRSSTextTemplateItem = templateItem as SimpleRSSTextTemplateItem;

                    LiveDataFeedsDlg liveDataFeedsDlg = new LiveDataFeedsDlg(simpleRSSTextTemplateItem.RSSLiveDataFeedNames, true);
                    liveDataFeedsDlg.Owner = this;

                    if (liveDataFeedsDlg.ShowDialog() == true)
                    {
                        simpleRSSTextTemplateItem.RSSLiveDataFeedNames = liveDataFeedsDlg.LiveDataFeedNames;

                        SimpleRSSTextTemplateItem simpleRSSTextTemplateItem2 = GetAssociatedSimpleRSSTextTemplateItem(simpleRSSTextTemplateItem);
                        if (simpleRSSTextTemplateItem2 != null)
                        {
                            simpleRSSTextTemplateItem2.RSSLiveDataFeedNames = simpleRSSTextTemplateItem.RSSLiveDataFeedNames;
                        }

                        Sign.CurrentSign.LiveDataFeedSet = liveDataFeedsDlg.LiveDataFeedSet;
                        LiveDataFeedSetUpdated();
                    }
                }
            }
        }

        // The intent of this method is to allow any change made to template item type to flow into the second template item.  Might be
        // title to description or vice versa.

        private SimpleRSSTextTemplateItem GetAssociatedSimpleRSSTextTemplateItem(SimpleRSSTextTemplateItem simpleRSSTextTemplateItem)
        {
            // Returns the other item of a simple RSS pair, with the same Id and a different
            // element, or null when the pair has only one item.
            foreach (TemplateItem templateItem in _allTemplateItems)
            {
                if (templateItem is SimpleRSSTextTemplateItem)
                {
                    SimpleRSSTextTemplateItem simpleRSSTextTemplateItem2 = templateItem as SimpleRSSTextTemplateItem;
                    if ((simpleRSSTextTemplateItem2.Id == simpleRSSTextTemplateItem.Id) &&
                        (simpleRSSTextTemplateItem2.ElementName != simpleRSSTextTemplateItem.ElementName))
                    {
                        return (simpleRSSTextTemplateItem2);
                    }
                }
            }

            return null;
        }

        /// <summary>
        /// Adds the missing half of a simple RSS pair, with the same Id, feed list and display time
        /// as the existing half.
        /// </summary>
        private void AddSimpleRSSTextItem(SimpleRSSTextTemplateItem existingSimpleRSSTextTemplateItem, string elementName)
        {
            TemplateItem templateItem = new SimpleRSSTextTemplateItem();
            (templateItem as SimpleRSSTextTemplateItem).Id = existingSimpleRSSTextTemplateItem.Id;
            (templateItem as SimpleRSSTextTemplateItem).ElementName = elementName;
            (templateItem as SimpleRSSTextTemplateItem).RSSLiveDataFeedNames = existingSimpleRSSTextTemplateItem.RSSLiveDataFeedNames;
            (templateItem as SimpleRSSTextTemplateItem).DisplayTime = existingSimpleRSSTextTemplateItem.DisplayTime;
            AddRSSItem(templateItem);
        }

        /// <summary>
        /// The simple RSS check box handlers ignore changes made from code and act only when the
        /// active item is simple RSS. They add or remove the item for that element under the active
        /// pair's Id.
        /// </summary>
        private void cbSimpleRSSTitle_Checked(object sender, RoutedEventArgs e)
        {
            if (_ignoreSimpleRSSCheckBoxEvents)
            {
                return;
            }

            if (_activeTemplateItemIndex < 0)
            {
                return;
            }

            if (!(_allTemplateItems[_activeTemplateItemIndex] is SimpleRSSTextTemplateItem))
            {
                return;
            }

            SimpleRSSTextTemplateItem simpleRSSTextTemplateItem = _allTemplateItems[_activeTemplateItemIndex] as SimpleRSSTextTemplateItem;

            AddSimpleRSSTextItem(simpleRSSTextTemplateItem, "title");
        }

        private void cbSimpleRSSTitle_Unchecked(object sender, RoutedEventArgs e)
        {
            if (_ignoreSimpleRSSCheckBoxEvents)
            {
                return;
            }

            if (_activeTemplateItemIndex < 0)
            {
                return;
            }

            if (!(_allTemplateItems[_activeTemplateItemIndex] is SimpleRSSTextTemplateItem))
            {
                return;
            }

            SimpleRSSTextTemplateItem simpleRSSTextTemplateItem = _allTemplateItems[_activeTemplateItemIndex] as SimpleRSSTextTemplateItem;

            DeleteSimpleRSSTextItem(simpleRSSTextTemplateItem.Id, "title");
        }

        private void DeleteSimpleRSSTextItem(string id, string elementName)
        {
            int itemNumber = GetSimpleRSSTextItemToDelete(id, elementName);
            DeleteRSSItem(itemNumber);
        }

        /// <summary>
        /// Position of the simple RSS item with this Id and element, or -1, in which case
        /// DeleteRSSItem does nothing.
        /// </summary>
        private int GetSimpleRSSTextItemToDelete(string id, string elementName)
        {
            int itemNumber = 0;
            foreach (TemplateItem templateItem in _allTemplateItems)
            {
                if (templateItem is SimpleRSSTextTemplateItem)
                {
                    SimpleRSSTextTemplateItem simpleRSSTextTemplateItem = templateItem as SimpleRSSTextTemplateItem;
                    if ((simpleRSSTextTemplateItem.Id == id) && (simpleRSSTextTemplateItem.ElementName == elementName))
                    {
                        return (itemNumber);
                    }
                }

                itemNumber++;
            }

            return (-1);
        }

        private void cbSimpleRSSDescription_Checked(object sender, RoutedEventArgs e)
        {
            if (_ignoreSimpleRSSCheckBoxEvents)
            {
                return;
            }

            if (_activeTemplateItemIndex < 0)
            {
                return;
            }

            if (!(_allTemplateItems[_activeTemplateItemIndex] is SimpleRSSTextTemplateItem))
            {
                return;
            }

            SimpleRSSTextTemplateItem simpleRSSTextTemplateItem = _allTemplateItems[_activeTemplateItemIndex] as SimpleRSSTextTemplateItem;

            AddSimpleRSSTextItem(simpleRSSTextTemplateItem, "description");
        }

        private void cbSimpleRSSDescription_Unchecked(object sender, RoutedEventArgs e)
        {
            if (_ignoreSimpleRSSCheckBoxEvents)
            {
                return;
            }

            if (_activeTemplateItemIndex < 0)
            {
                return;
            }

            if (!(_allTemplateItems[_activeTemplateItemIndex] is SimpleRSSTextTemplateItem))
            {
                return;
            }

            SimpleRSSTextTemplateItem simpleRSSTextTemplateItem = _allTemplateItems[_activeTemplateItemIndex] as SimpleRSSTextTemplateItem;

            DeleteSimpleRSSTextItem(simpleRSSTextTemplateItem.Id, "description");
        }

        /// <summary>
        /// When the selected index of tc changes to 0 or 2, validates the entry and exit command
        /// editors and reads each command list and sets it back. A failed check returns before the
        /// index is recorded, so the next change validates again.
        /// </summary>
        private void tc_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            if (tc.SelectedIndex < 0)
            {
                return;
            }

            if (tc.SelectedIndex == _lastSelectedTabIndex)
            {
                return;
            }

            // It's possible to choose binary from text, or via versa...always validate the outgoing tab
            if ((tc.SelectedIndex == 0) || (tc.SelectedIndex == 2))
            {
                if (!fenmeTecEntryCommands.Validate())
                {
                    return;
                }

                List<FenmeTecCmd> cmds = this.FenmeTecEntryCmds;
                FenmeTecEntryCmds = cmds;

                if (!fenmeTecExitCommands.Validate())
                {
                    return;
                }

                cmds = this.FenmeTecExitCmds;
                FenmeTecExitCmds = cmds;
            }

            _lastSelectedTabIndex = tc.SelectedIndex;
        }

        /// <summary>
        /// Places the dialog 6 pixels inside the main window's top-left corner. Its width is 20
        /// less than the main window's, but at least 1064, and its height is 12 less. A maximized
        /// owner is treated as sitting at (0,0).
        /// </summary>
        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            double ownerLeft = 0;
            double ownerTop = 0;
            Window owner = System.Windows.Application.Current.MainWindow;
            if (owner.WindowState != WindowState.Maximized)
            {
                // When maximized, owner's left and top are slightly off screen.
                ownerLeft = owner.Left;
                ownerTop = owner.Top;
            }

            Left = ownerLeft + 6;
            Top = ownerTop + 6;

            Width = owner.ActualWidth - 20;
            if (Width < _minWidth)
            {
                Width = _minWidth;
            }

            Height = owner.ActualHeight - 12;
        }

        private void canvasTemplate_Loaded(object sender, RoutedEventArgs e)
        {
            // Calculate the max height of the iris window's canvas based on the dialog's size.  Re-calculated in Initialized in
            // case the dialog changes size due to image dimensions.

            _canvasTemplateMaxWidth = this.Width - 323 - 32;
            // Initialize needs these limits and the rendered canvas. The background image needs
            // scaleFactor, so it is loaded after Initialize.
            _canvasTemplateMaxHeight = this.Height - spOKCancel.ActualHeight - 72;

            // Canvas is finally rendered.  Recalculate scaling factor and complete initialization.

            this.Initialize();

            if (_backgroundImageFilePath != string.Empty)
            {
                UpdateBackgroundImage();
            }

            UpdateNextPreviousEnabled();
        }

        /// <summary>
        /// Chooses scaleFactor as the larger zone-to-space ratio so the whole zone fits: a
        /// 1920x1080 zone in 1000x400 of space gives 1.92 and 2.7, so 2.7 and a canvas about
        /// 711x400. It then sizes the canvas, resizes the window around it, limits the custom field
        /// list, finishes item setup and attaches the MRSS check box handlers.
        /// </summary>
        private void Initialize()
        {
            double zoneWidth = _zone.Width;
            double zoneHeight = _zone.Height;

            double scaleFactorHeight;
            double scaleFactorWidth;

            scaleFactorHeight = zoneHeight / _canvasTemplateMaxHeight;
            scaleFactorWidth = zoneWidth / _canvasTemplateMaxWidth;

            if (scaleFactorHeight > scaleFactorWidth)
            {
                this.scaleFactor = scaleFactorHeight;
            }
            else
            {
                this.scaleFactor = scaleFactorWidth;
            }

            canvasTemplate.Width = zoneWidth / scaleFactor;
            canvasTemplate.Height = zoneHeight / scaleFactor;
            // Adds back the amounts subtracted in canvasTemplate_Loaded, less 8, keeping at least
            // the minimum width.
            this.Width = (canvasTemplate.Width + 323 + 32) - 8;
            if (this.Width < _minWidth)
            {
                this.Width = _minWidth;
            }

            this.Height = (canvasTemplate.Height >= _canvasTemplateMinHeight ? canvasTemplate.Height : _canvasTemplateMinHeight) +
                spOKCancel.ActualHeight + 72;

            // don't overlay the OK and cancel buttons
            lvCustomFields.MaxHeight = this.Height - 49 - 560;
            // A window 800 tall allows a list height of 191; when the result is negative, the list
            // gets 30.
            if (lvCustomFields.MaxHeight < 0)
            {
                lvCustomFields.MaxHeight = 30;
            }

            CompleteInitialization(zoneWidth, zoneHeight);
            // The flag is set only after CompleteInitialization, so the check box sync that
            // CompleteInitialization triggers leaves the handlers detached. The single reenable
            // call below then queues the attach.
            _initializationCompleted = true;
            ReenableMRSSCheckBoxEvents();
        }
    }
}
