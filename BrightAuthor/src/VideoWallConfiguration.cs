/*
 * Holds one video wall's display settings: device model, connector, video mode, orientation,
 * overscan, grid size, bezel and screen sizes, and a PTP domain. It also derives the pixel size of
 * the video mode. The XML load path is ReadVideoWallConfigurationFile, which finds the root
 * element, then ReadXml, which gathers child values over defaults, rejects incomplete data and
 * calls the constructor. WriteToXml emits the same element names that ReadXml expects.
 * EqualsBrightWallConfiguration checks the local settings against a
 * CalveTor.BrightWallConfiguration received during a network update.
 */
using System;
using System.IO;

using System.Diagnostics;
using System.Xml;

using System.Resources;
using System.Text;
using System.ComponentModel;
using BrightAuthor.CalveTor;

namespace BrightAuthor
{
    /// <summary>
    /// Only the Name setter raises PropertyChanged; every other setter, and the constructor, change
    /// fields without telling listeners.
    /// </summary>
    public class VideoWallConfiguration : INotifyPropertyChanged
    {
        private string _name;

        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the new value equals
        /// the old one.
        /// </summary>
        public string Name {
            get {
                return _name;
            }
            set {
                _name = value;
                OnPropertyChanged("Name");
            }
        }
        private string _model;
        /// <summary>
        /// Changing Model does not recompute VideoWidth or VideoHeight; those keep the values
        /// derived from the Model that was set when VideoMode was last assigned.
        /// </summary>
        public string Model
        {
            get
            {
                return _model;
            }
            set 
            { 
                _model = value; 
            }
        }
        private string _videoConnector;

        public string VideoConnector { 
            get {
                return _videoConnector;
            }
            set {
                _videoConnector = value;
            }
        }
        private string _videoMode;

        /// <summary>
        /// The setter fills both _videoWidth and _videoHeight through out parameters from
        /// ZoneTemplateData.GetGraphicsDimensions, using the current Model, so Model must already
        /// hold the intended value before this is assigned.
        /// </summary>
        public string VideoMode {
            get {
                return _videoMode;
            }
            set {
                _videoMode = value; 
                ZoneTemplateData.GetGraphicsDimensions(_videoMode, Model, false, out _videoWidth, out _videoHeight);
            }
        }
        private MonitorOrientation _monitorOrientation;
        public MonitorOrientation MonitorOrientation {
            get {
                return _monitorOrientation;
            }
            set {
                _monitorOrientation = value;
            }
        }
        private string _monitorOverscan;
        public string MonitorOverscan {
            get {
                return _monitorOverscan;
            }
            set {
                _monitorOverscan = value;
            }
        }
       
        private int _videoHeight;
        /// <summary>
        /// Read-only; VideoHeight and VideoWidth change only as a side effect of assigning
        /// VideoMode.
        /// </summary>
        public int VideoHeight { 
            get {
                return _videoHeight;
            }
        }
        private int _videoWidth;
        public int VideoWidth { 
            get {
                return _videoWidth;
            }
        }
        private int _numRows;
        public int NumRows { 
            get {
                return _numRows;
            }
            set {
                _numRows = value;
            }
        }
        private int _numColumns;
        public int NumColumns { 
            get {
                return _numColumns;
            }
            set {
                _numColumns = value;
            }
        }
        /// <summary>
        /// Selects which sizes are meaningful: when true, only the two bezel percentages are used;
        /// when false, the bezel measurements and the screen measurements are used. Both sets are
        /// always kept and written to XML.
        /// </summary>
        private bool _measureBezelByPercent;
        public bool MeasureBezelByPercent { 
            get {
                return _measureBezelByPercent;
            } 
            set {
                _measureBezelByPercent = value;
            }
        }
        private int _bezelWidthPercent;
        public int BezelWidthPercent { 
            get {
                return _bezelWidthPercent;
            }
            set {
                _bezelWidthPercent = value;
            }
        }
        private int _bezelHeightPercent;
        public int BezelHeightPercent { 
            get {
                return _bezelHeightPercent;
            }
            set {
                _bezelHeightPercent = value;
            }
        }
        private int _bezelWidthMeasurement;
        public int BezelWidthMeasurement { 
            get {
                return _bezelWidthMeasurement;
            }
            set {
                _bezelWidthMeasurement = value;
            }
        }
        private int _bezelHeightMeasurement;
        public int BezelHeightMeasurement { 
            get {
                return _bezelHeightMeasurement;
            }
            set {
                _bezelHeightMeasurement = value;
            }
        }
        private int _screenWidthMeasurement;
        public int ScreenWidthMeasurement { 
            get {
                return _screenWidthMeasurement;
            }
            set {
                _screenWidthMeasurement = value;
            }
        }
        private int _screenHeightMeasurement;
        public int ScreenHeightMeasurement { 
            get {
                return _screenHeightMeasurement;
            }
            set {
                _screenHeightMeasurement = value;
            }
        }
        /// <summary>
        /// Kept as text; ReadXml supplies "0" when the file has no ptpDomain element.
        /// </summary>
        public string PTPDomain { get; set; }

        /// <summary>
        /// Fields are set directly, so no PropertyChanged fires during construction. VideoMode is
        /// assigned through its property and last, so the dimension lookup sees the model already
        /// stored.
        /// </summary>
        public VideoWallConfiguration(int id, string name, string model, string videoConnector, string videoMode, MonitorOrientation monitorOrientation, string monitorOverscan, string ptpDomain, int numRows, int numColumns,
                    bool measureBezelByPercent, int bezelWidthPercent, int bezelHeightPercent, int bezelWidthMeasurement, int bezelHeightMeasurement, 
                    int screenWidthMeasurement, int screenHeightMeasurement)
        {
            _name = name;
            _model = model;
            _videoConnector = videoConnector;
            _monitorOrientation = monitorOrientation;
            _monitorOverscan = monitorOverscan;
            PTPDomain = ptpDomain;
            _numRows = numRows;
            _numColumns = numColumns;
            _measureBezelByPercent = measureBezelByPercent;
            _bezelWidthPercent = bezelWidthPercent;
            _bezelHeightPercent = bezelHeightPercent;
            _bezelWidthMeasurement = bezelWidthMeasurement;
            _bezelHeightMeasurement = bezelHeightMeasurement;
            _screenWidthMeasurement = screenWidthMeasurement;
            _screenHeightMeasurement = screenHeightMeasurement;

            // Must stay after _model is set; moving it earlier would size the video mode against a
            // null Model.
            VideoMode = videoMode;
        }

        // 
        // Compare the local Video wall configuration with the configuration received during Network Update
        //
        public bool EqualsBrightWallConfiguration(CalveTor.BrightWallConfiguration brightWallConfiguration)
        {
            // Returns false at the first difference found and true only when every check passes.
            // Local string and enum settings are converted to the ALROVIK equivalents by
            // BSNAPIInterface before comparison, while rows, columns and sizes are compared
            // directly. The Name comparison is exact and case-sensitive.
            NetworkMgr networkMgr = NetworkMgr.GetInstance();

            if (Name != brightWallConfiguration.Name)
            {
                return false;
            }

            // Grid shape and the five translated display settings must all match; for example, a
            // local 2x3 wall against a received 3x2 wall fails here even if everything else
            // agrees.
            if (NumRows != brightWallConfiguration.RowsCount || 
                NumColumns != brightWallConfiguration.ColumnsCount ||
                BSNAPIInterface.GetALROVIKDeviceModelFromModel(Model) != brightWallConfiguration.DeviceModel ||
                BSNAPIInterface.GetALROVIKScreenOverscanFromMonitorOverscan(MonitorOverscan) != brightWallConfiguration.ScreenOverscan ||
                BSNAPIInterface.GetALROVIKScreenOrientationFromMonitorOrientation(this.MonitorOrientation) != brightWallConfiguration.ScreenOrientation ||
                BSNAPIInterface.GetALROVIKVideoConnectorFromConnector(VideoConnector) != brightWallConfiguration.VideoConnector ||
                BSNAPIInterface.GetALROVIKVideoModeFromVideoMode(VideoMode) != brightWallConfiguration.VideoMode)
            {
                return false;
            }

            // These two checks reject a unit mismatch: local percent against received millimetres,
            // or local measurements against received percent. Any other BezelUnits value passes
            // both checks and is then judged on the sizes alone.
            if (MeasureBezelByPercent == true && brightWallConfiguration.BezelUnits == MeasureUnit.Millimeter)
            {
                return false;
            }

            if (MeasureBezelByPercent == false && brightWallConfiguration.BezelUnits == MeasureUnit.Percent)
            {
                return false;
            }

            // The received BezelWidth and BezelHeight are compared against the percentages or the
            // measurements, depending on the local mode. Screen sizes count only in measurement
            // mode, so in percent mode a different ScreenWidth still compares equal.
            if (MeasureBezelByPercent)
            {
                if (BezelWidthPercent != brightWallConfiguration.BezelWidth || BezelHeightPercent != brightWallConfiguration.BezelHeight)
                {
                    return false;
                }
            }
            else
            {
                if (BezelWidthMeasurement != brightWallConfiguration.BezelWidth || BezelHeightMeasurement != brightWallConfiguration.BezelHeight ||
                    ScreenWidthMeasurement != brightWallConfiguration.ScreenWidth || ScreenHeightMeasurement != brightWallConfiguration.ScreenHeight)
                {
                    return false;
                }
            }

            return true;
        }


        //
        // write configuration to xml
        //
        public bool WriteToXml(string filePath)
        {
            // Stays null until the writer is created, so the catch block only closes a writer that
            // was actually opened.
            XmlTextWriter xmlWriter = null;

            try
            {
                // Creates the file, or overwrites an existing one, at filePath with UTF-8
                // encoding. An invalid path or an access failure throws into the catch block
                // below.
                xmlWriter = new XmlTextWriter(filePath, System.Text.Encoding.UTF8);
                xmlWriter.Formatting = Formatting.Indented;

                // Start Authoring
                xmlWriter.WriteStartDocument();

                xmlWriter.WriteStartElement("videoWallConfiguration");
                // ReadXml does not check this version attribute; it only matches child element
                // names.
                xmlWriter.WriteAttributeString("version", "1.0");

                xmlWriter.WriteElementString("name", Name);
                xmlWriter.WriteElementString("model", Model);
                xmlWriter.WriteElementString("videoConnector", VideoConnector);
                xmlWriter.WriteElementString("videoMode", VideoMode);
                // Written as the enum member name, which GetMonitorOrientation maps back when
                // reading. Any name it does not recognise comes back as Landscape.
                xmlWriter.WriteElementString("monitorOrientation", MonitorOrientation.ToString());
                xmlWriter.WriteElementString("monitorOverscan", MonitorOverscan);
                // Written with UserPreferences.ConvertBoolToString, which is paired with
                // UserPreferences.ConvertStringToBool in ReadXml, so those two helpers must stay
                // in step.
                xmlWriter.WriteElementString("measureBezelByPercent", UserPreferences.ConvertBoolToString(_measureBezelByPercent));
                xmlWriter.WriteElementString("bezelWidthPercent", _bezelWidthPercent.ToString());
                xmlWriter.WriteElementString("bezelHeightPercent", _bezelHeightPercent.ToString());
                xmlWriter.WriteElementString("bezelWidthMeasurement", _bezelWidthMeasurement.ToString());
                xmlWriter.WriteElementString("bezelHeightMeasurement", _bezelHeightMeasurement.ToString());
                xmlWriter.WriteElementString("screenWidthMeasurement", _screenWidthMeasurement.ToString());
                xmlWriter.WriteElementString("screenHeightMeasurement", _screenHeightMeasurement.ToString());
                xmlWriter.WriteElementString("numRows", _numRows.ToString());
                xmlWriter.WriteElementString("numColumns", _numColumns.ToString());
                xmlWriter.WriteElementString("ptpDomain", PTPDomain);

                xmlWriter.WriteEndElement();

                // end document
                xmlWriter.WriteEndDocument();

                // close the document
                xmlWriter.Close();

                // Set xmlWriter to null so that we know that we write the data to file
                xmlWriter = null;
            }
            catch (Exception e)
            {
                // Any failure is logged and reported as false rather than thrown. A failure
                // partway through can leave a partly written file on disk.
                Trace.WriteLine("Exception in VideoWallConfiguration's WriteToXmlFile (" + filePath + ")");
                Trace.WriteLine(e.ToString());

                if (xmlWriter != null)
                {
                    xmlWriter.Close();
                }

                return false;            
            }

            return true;

        }

        //
        // ReadVideoWallConfigurationFile
        //
        public static VideoWallConfiguration ReadVideoWallConfigurationFile(string xmlFileName)
        {
            // Stays null, and is returned as null, when the file cannot be opened, has no
            // videoWallConfiguration element, fails to parse, or is rejected by ReadXml.
            VideoWallConfiguration videoWallConfiguration = null;
            FileStream fsOpened = null;

            try
            {
                fsOpened = new FileStream(xmlFileName, FileMode.Open, FileAccess.Read);

                XmlTextReader textReader = new XmlTextReader(fsOpened);
                // DTDs are prohibited and no resolver is set, so a document that declares a DTD
                // throws, is caught below, and yields null.
                textReader.DtdProcessing = DtdProcessing.Prohibit;
                textReader.XmlResolver = null;
                XmlReader reader = textReader;
                // Scanning continues after a match, so if several videoWallConfiguration elements
                // appear, the last one parsed wins. ReadXml has already consumed the children of
                // each match.
                while (reader.Read()) 
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "videoWallConfiguration") 
                    {
                        videoWallConfiguration = VideoWallConfiguration.ReadXml(reader);
                    }
                }

                fsOpened.Close();
            }
            catch (Exception e)
            {
                Trace.WriteLine("Exception in ReadVideoWallConfigurationFile (" + xmlFileName + ")");
                Trace.WriteLine(e.ToString());

                // Closes the stream on the failure path as well, so a bad file does not stay open.
                if (fsOpened != null)
                {
                    fsOpened.Close();
                }
            }

            return videoWallConfiguration;
       }

        //
        // ReadXml
        //
        private static VideoWallConfiguration ReadXml(XmlReader reader)
        {
            // These defaults stand when an element is absent. Missing strings stay empty and cause
            // a null result below. Missing numbers stay 0, which is rejected for rows and columns
            // but accepted for bezel and screen sizes.
            string name = String.Empty;
            string model = String.Empty;
            string videoConnector = String.Empty;
            string videoMode = String.Empty;
            string monitorOverscan = String.Empty;
            MonitorOrientation monitorOrientation = MonitorOrientation.Landscape;
            int numRows = 0;
            int numColumns = 0;
            int bezelWidthPercent = 0;
            int bezelHeightPercent = 0;
            int bezelWidthMeasurement = 0;
            int bezelHeightMeasurement = 0;
            int screenWidthMeasurement = 0;
            int screenHeightMeasurement = 0;
            bool measureBezelByPercent = true;
            string PTPDomain = "0";

            // Whitespace nodes must be let through because WriteToXml writes indented output. The
            // loop ends at the first node that is neither an element nor whitespace, normally the
            // closing root tag. A comment or stray text between children would therefore stop
            // reading early, and later children would be ignored.
            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                // For an element, ReadString returns its text and stops at the child's closing
                // tag. Whitespace nodes have an empty LocalName and fall to the default case.
                switch (reader.LocalName)
                {
                    case "name":
                        name = reader.ReadString();
                        break;
                    case "model":
                        model = reader.ReadString();
                        break;
                    case "videoConnector":
                        videoConnector = reader.ReadString();
                        break;
                    case "videoMode":
                        videoMode = reader.ReadString();
                        break;
                    case "monitorOrientation":
                        monitorOrientation = VideoWallConfiguration.GetMonitorOrientation(reader.ReadString());
                        break;
                    case "monitorOverscan":
                        monitorOverscan = reader.ReadString();
                        break;
                    case "measureBezelByPercent":
                        measureBezelByPercent = UserPreferences.ConvertStringToBool(reader.ReadString());
                        break;
                    case "bezelWidthPercent":
                        // Convert.ToInt32 throws on empty or non-numeric text, for example "", and
                        // that exception ends the whole read in ReadVideoWallConfigurationFile
                        // with a null result.
                        bezelWidthPercent = Convert.ToInt32(reader.ReadString());
                        break;
                    case "bezelHeightPercent":
                        bezelHeightPercent = Convert.ToInt32(reader.ReadString());
                        break;
                    case "bezelWidthMeasurement":
                        bezelWidthMeasurement = Convert.ToInt32(reader.ReadString());
                        break;
                    case "bezelHeightMeasurement":
                        bezelHeightMeasurement = Convert.ToInt32(reader.ReadString());
                        break;
                    case "screenWidthMeasurement":
                        screenWidthMeasurement = Convert.ToInt32(reader.ReadString());
                        break;
                    case "screenHeightMeasurement":
                        screenHeightMeasurement = Convert.ToInt32(reader.ReadString());
                        break;
                    case "numRows":
                        numRows = Convert.ToInt32(reader.ReadString());
                        break;
                    case "numColumns":
                        numColumns = Convert.ToInt32(reader.ReadString());
                        break;
                    case "ptpDomain":
                        PTPDomain = reader.ReadString();
                        break;
                    default:
                        break;
                }
            }

            // All five text settings are required; any that is empty rejects the whole file with
            // null instead of building a partial configuration.
            if (name == String.Empty || model == String.Empty || videoConnector == String.Empty || videoMode == String.Empty || monitorOverscan == String.Empty)
            {
                return null;
            }

            // Zero rows or zero columns rejects the file. Negative counts are not checked here and
            // pass through.
            if (numRows == 0 || numColumns == 0)
            {
                return null;
            }

            VideoWallConfiguration videoWallConfiguration;           
            // The constructor derives VideoWidth and VideoHeight from the videoMode and model read
            // here.
            videoWallConfiguration = new VideoWallConfiguration(0, name, model, videoConnector, videoMode, monitorOrientation, monitorOverscan, 
                                                PTPDomain, numRows, numColumns, measureBezelByPercent, bezelWidthPercent, bezelHeightPercent,
                                                bezelWidthMeasurement, bezelHeightMeasurement, screenWidthMeasurement, screenHeightMeasurement);

            return videoWallConfiguration;
        }

        /// <summary>
        /// Matching is exact and case-sensitive. "Portrait" and "PortraitBottomOnLeft" both give
        /// Portrait, and "PortraitBottomOnRight" gives PortraitBottomOnRight. Anything else,
        /// including "landscape" in lower case or an empty string, gives Landscape.
        /// </summary>
        public static MonitorOrientation GetMonitorOrientation(string monitorOrientationStr)
        {
            if (monitorOrientationStr == "Portrait" || monitorOrientationStr == "PortraitBottomOnLeft")
            {
                return MonitorOrientation.Portrait;
            }
            else if (monitorOrientationStr == "PortraitBottomOnRight")
            {
                return MonitorOrientation.PortraitBottomOnRight;
            }
            else
            {
                return MonitorOrientation.Landscape;
            }
        }

        //
        // OnPropertyChanged
        //
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Raises PropertyChanged only when at least one handler is attached; with no subscribers
        /// the call does nothing.
        /// </summary>
        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
        }

    }       
}
