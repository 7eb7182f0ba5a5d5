/*
 * Shows a dialog that lists the zone templates that fit the sign's model and returns the one the
 * user picks. The constructor filters each of the four supplied template lists into a matching
 * private list, then binds lbTemplates to the system list for the sign's kind, mosaic or not. The
 * type combo box swaps the bound list between system and user templates. SelectedZoneTemplate
 * reads from whichever list is bound at that moment. Each row's canvas adds its template's
 * rectangles when it loads and removes them when it unloads.
 */
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;
using System.Diagnostics;

namespace BrightAuthor
{
    public partial class TemplatePickerDlg : Window
    {
        /// <summary>
        /// These hold filtered copies; the lists passed to the constructor are only read.
        /// </summary>
        private List<ZoneTemplate> _systemZoneTemplates = new System.Collections.Generic.List<ZoneTemplate>();
        private List<ZoneTemplate> _userZoneTemplates = new System.Collections.Generic.List<ZoneTemplate>();
        private List<ZoneTemplate> _systemMosaicZoneTemplates = new System.Collections.Generic.List<ZoneTemplate>();
        private List<ZoneTemplate> _userMosaicZoneTemplates = new System.Collections.Generic.List<ZoneTemplate>();

        /// <summary>
        /// Always points at the list bound to lbTemplates, so a list-box index also indexes this
        /// list.
        /// </summary>
        private List<ZoneTemplate> _selectedZoneTemplates;
        private bool _isMosaic;

        /// <summary>
        /// Size in device-independent units given to every preview canvas in Canvas_Loaded.
        /// </summary>
        private int templateWidth = 124;
        private int templateHeight = 82;

        public TemplatePickerDlg(Sign sign, List<ZoneTemplate> systemZoneTemplates, List<ZoneTemplate> userZoneTemplates, List<ZoneTemplate> systemMosaicZoneTemplates, List<ZoneTemplate> userMosaicZoneTemplates, MonitorOrientation monitorOrientation)
        {
            // This is read only once, so the type combo box switches between system and user lists
            // but never between mosaic and non-mosaic ones.
            _isMosaic = sign.IsMosaic;

            // The lists are filled before InitializeComponent, so a SelectionChanged raised while
            // the XAML loads finds them already built.
            BuildTemplateList(sign, systemZoneTemplates, _systemZoneTemplates);
            BuildTemplateList(sign, userZoneTemplates, _userZoneTemplates);
            BuildTemplateList(sign, systemMosaicZoneTemplates, _systemMosaicZoneTemplates);
            BuildTemplateList(sign, userMosaicZoneTemplates, _userMosaicZoneTemplates);

            InitializeComponent();

            if (_isMosaic)
            {
                _selectedZoneTemplates = _systemMosaicZoneTemplates;

                // With no user templates of this kind, the user entry is disabled and an empty
                // list cannot be chosen.
                if (_userMosaicZoneTemplates.Count == 0)
                     cbiUserDefinedTemplates.IsEnabled = false;

                lbTemplates.ItemsSource = _systemMosaicZoneTemplates;
            }
            else
            {
                _selectedZoneTemplates = _systemZoneTemplates;

                if (_userZoneTemplates.Count == 0)
                    cbiUserDefinedTemplates.IsEnabled = false;

                lbTemplates.ItemsSource = _systemZoneTemplates;
            }

            // The dialog opens with the first template of the shown list selected.
            lbTemplates.SelectedIndex = 0;
        }

        /// <summary>
        /// The FenmeTecModel is looked up once from sign.Model, and each source template that
        /// passes both checks is appended in source order. Templates that fail either check are
        /// skipped.
        /// </summary>
        private void BuildTemplateList(Sign sign, List<ZoneTemplate> sourceZoneTemplates, List<ZoneTemplate> destinationZoneTemplates)
        {
            FenmeTecModel fenmeTecModel = FenmeTecModelMgr.GetFenmeTecModel(sign.Model);

            foreach (ZoneTemplate zoneTemplate in sourceZoneTemplates)
            {
                // its zone kinds and, for a mosaic, the decoders its video zones take
                if (zoneTemplate.IsZoneSupported(fenmeTecModel) && zoneTemplate.IsSupported(fenmeTecModel))
                    destinationZoneTemplates.Add(zoneTemplate);
            }

        }

        void okButton_Click(object sender, RoutedEventArgs e)
        {
            Trace.WriteLine("TemplatePickerDlg: Choose pressed");
            // Setting DialogResult to true closes the window and makes ShowDialog return true.
            this.DialogResult = true;
        }

        #region Selection

        public ZoneTemplate SelectedZoneTemplate
        {
            get
            {
                // The list-box row and the bound list share indexes, so the third row shown gives
                // 2 and returns _selectedZoneTemplates[2].
                int index = lbTemplates.SelectedIndex;
                return _selectedZoneTemplates[index];
            }
        }

        public ZoneTemplate DefaultZoneTemplate
        {
            get
            {
                // This is the first filtered non-mosaic system template, whatever the sign kind or
                // current selection.
                return _systemZoneTemplates[0];
            }
        }

        /// <summary>
        /// Chooses the system or user list for the sign's kind, rebinds lbTemplates to it and
        /// selects its first entry.
        /// </summary>
        private void cbTemplatesType_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            ComboBoxItem selectedItem = (ComboBoxItem)this.cbTemplatesType.SelectedItem;

            if (selectedItem != null)
            {
                if (!_isMosaic)
                {
                    if (selectedItem == this.cbiSystemDefinedTemplates)
                        _selectedZoneTemplates = _systemZoneTemplates;
                    else
                        _selectedZoneTemplates = _userZoneTemplates;
                }
                else
                {
                    if (selectedItem == this.cbiSystemDefinedTemplates)
                        _selectedZoneTemplates = _systemMosaicZoneTemplates;
                    else
                        _selectedZoneTemplates = _userMosaicZoneTemplates;
                }

                // The handler can run while InitializeComponent is still building the window,
                // before lbTemplates has been assigned.
                if (lbTemplates != null)
                {
                    lbTemplates.ItemsSource = _selectedZoneTemplates;
                    lbTemplates.SelectedIndex = 0;
                }
            }
        }

        #endregion

        #region Draw Template List
        /// <summary>
        /// Sizes the canvas, paints it white and adds the Rectangle shapes owned by the
        /// ZoneTemplate in its Tag.
        /// </summary>
        private void Canvas_Loaded(object sender, RoutedEventArgs e)
        {
            Canvas templateCanvas = (Canvas)sender;
            templateCanvas.Width = templateWidth;
            templateCanvas.Height = templateHeight;
            templateCanvas.Background = new SolidColorBrush(Colors.White);

            List<Rectangle> rectangleList;

            if (templateCanvas.Tag is ZoneTemplate)
            {
                ZoneTemplate zoneTemplate = (ZoneTemplate)templateCanvas.Tag;
                rectangleList = zoneTemplate.TemplateRectangles;
            }
            else
            {
                ZoneTemplate zoneTemplate = (ZoneTemplate)templateCanvas.Tag;
                rectangleList = zoneTemplate.TemplateRectangles;
            }

            // A WPF element can have only one parent, so these shared shapes must be removed in
            // Canvas_Unloaded before any other canvas adds them.
            foreach (Rectangle rectangle in rectangleList)
                templateCanvas.Children.Add(rectangle);
        }

        private void Canvas_Unloaded(object sender, RoutedEventArgs e)
        {
            Canvas templateCanvas = (Canvas)sender;
            // Detaching the rectangles here lets a later Loaded add the same shapes again.
            templateCanvas.Children.Clear();
        }
        #endregion
    }
}
