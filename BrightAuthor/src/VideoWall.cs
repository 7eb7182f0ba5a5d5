/*
 * Models one video wall: its display settings, a grid of screens, bezel sizes for stretched walls
 * and audio output routing, and reads it back from XML. Setting VideoMode recomputes the pixel
 * width and height from the mode and the current Model, so Model has to be in place before
 * VideoMode is assigned. The grid constructor chains to the basic constructor and then splits
 * those pixel dimensions evenly into rows times columns screens. ReadXml collects child elements
 * into locals, builds a wall through the grid constructor, then overwrites its bezel, audio and
 * screen settings with the values it read.
 */
using System.Collections.ObjectModel;
using System.Xml;

namespace BrightAuthor
{
    public class VideoWall
    {
        private string _name;
        private string _model;
        private string _videoConnector;
        private string _videoMode;
        private MonitorOrientation _monitorOrientation;
        private string _monitorOverscan;
        /// <summary>
        /// Starts empty so the grid constructor can append to it; the Screens setter can replace
        /// the whole instance, and ReadXml does so.
        /// </summary>
        private ObservableCollection<VideoWallScreen> _screens = new ObservableCollection<VideoWallScreen>();
        /// <summary>
        /// Written only by GetGraphicsDimensions in the VideoMode setter, together with
        /// _videoWidth; neither has a public setter, so both stay tied to the current VideoMode and
        /// Model.
        /// </summary>
        private int _videoHeight;
        private int _videoWidth;
        private int _numRows;
        private int _numColumns;
        /// <summary>
        /// Assigned only in the constructor, because Type exposes no setter.
        /// </summary>
        private VideoWallType _type;

        private bool _showLayoutScreens;

        /// <summary>
        /// This flag and the six bezel and screen measurements below are seeded from
        /// UserPreferences only when the wall is Stretched; for other types they keep their default
        /// false and zero until set.
        /// </summary>
        private bool _measureBezelByPercent;
        private int _bezelWidthPercent;
        private int _bezelHeightPercent;
        private int _bezelWidthMeasurement;
        private int _bezelHeightMeasurement;
        private int _screenWidthMeasurement;
        private int _screenHeightMeasurement;

        private string _viewMode;

        /// <summary>
        /// The six output fields and the mix mode are seeded from UserPreferences in the
        /// constructor, and ReadXml later overwrites them.
        /// </summary>
        private AudioZone.AudioOutputType _analogOutput;
        private AudioZone.AudioOutputType _analog2Output;
        private AudioZone.AudioOutputType _analog3Output;
        private AudioZone.AudioOutputType _hdmiOutput;
        private AudioZone.AudioOutputType _spdifOutput;
        private AudioZone.AudioOutputType _usbOutput;
        private AudioZone.AudioMixMode _audioMixMode;

        public string Name
        {
            get
            {
                return _name;
            }

            set
            {
                _name = value;
            }
        }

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

        public string VideoConnector
        {
            get
            {
                return _videoConnector;
            }

            set
            {
                _videoConnector = value;
            }
        }

        public string VideoMode
        {
            get
            {
                return _videoMode;
            }

            set
            {
                _videoMode = value;
                // Reads Model through its property, so a wall whose model changes later keeps the
                // dimensions computed for the old model until VideoMode is assigned again. The
                // third argument is always false here.
                ZoneTemplateData.GetGraphicsDimensions(_videoMode, Model, false, out _videoWidth, out _videoHeight);
            }
        }

        public MonitorOrientation MonitorOrientation
        {
            get
            {
                return _monitorOrientation;
            }

            set
            {
                _monitorOrientation = value;
            }
        }

        public string MonitorOverscan
        {
            get
            {
                return _monitorOverscan;
            }

            set
            {
                _monitorOverscan = value;
            }
        }

        /// <summary>
        /// Read-only and derived. It changes only as a side effect of setting VideoMode.
        /// </summary>
        public int VideoHeight
        {
            get
            {
                return _videoHeight;
            }
        }

        public int VideoWidth
        {
            get
            {
                return _videoWidth;
            }
        }

        public int NumRows
        {
            get
            {
                return _numRows;
            }

            set
            {
                _numRows = value;
            }
        }

        public int NumColumns
        {
            get
            {
                return _numColumns;
            }

            set
            {
                _numColumns = value;
            }
        }

        /// <summary>
        /// Fixed at construction, so switching between Regular and Stretched means building a new
        /// wall.
        /// </summary>
        public VideoWallType Type
        {
            get
            {
                return _type;
            }
        }

        public bool ShowLayoutScreens
        {
            get
            {
                return _showLayoutScreens;
            }

            set
            {
                _showLayoutScreens = value;
            }
        }

        public bool MeasureBezelByPercent
        {
            get
            {
                return _measureBezelByPercent;
            }

            set
            {
                _measureBezelByPercent = value;
            }
        }

        public int BezelWidthPercent
        {
            get
            {
                return _bezelWidthPercent;
            }

            set
            {
                _bezelWidthPercent = value;
            }
        }

        public int BezelHeightPercent
        {
            get
            {
                return _bezelHeightPercent;
            }

            set
            {
                _bezelHeightPercent = value;
            }
        }

        public int BezelWidthMeasurement
        {
            get
            {
                return _bezelWidthMeasurement;
            }

            set
            {
                _bezelWidthMeasurement = value;
            }
        }

        public int BezelHeightMeasurement
        {
            get
            {
                return _bezelHeightMeasurement;
            }

            set
            {
                _bezelHeightMeasurement = value;
            }
        }

        public int ScreenWidthMeasurement
        {
            get
            {
                return _screenWidthMeasurement;
            }

            set
            {
                _screenWidthMeasurement = value;
            }
        }

        public int ScreenHeightMeasurement
        {
            get
            {
                return _screenHeightMeasurement;
            }

            set
            {
                _screenHeightMeasurement = value;
            }
        }

        public string ViewMode
        {
            get
            {
                return _viewMode;
            }

            set
            {
                _viewMode = value;
            }
        }

        /// <summary>
        /// The setter swaps the reference. CollectionChanged handlers attached to the previous
        /// collection stay on that instance.
        /// </summary>
        public ObservableCollection<VideoWallScreen> Screens
        {
            get
            {
                return _screens;
            }

            set
            {
                _screens = value;
            }
        }

        /// <summary>
        /// ReadXml uses "0" when the XML has no ptpDomain element.
        /// </summary>
        public string PTPDomain { get; set; }

        public AudioZone.AudioOutputType AnalogOutput
        {
            get
            {
                return _analogOutput;
            }
            set
            {
                _analogOutput = value;
            }
        }

        public AudioZone.AudioOutputType Analog2Output
        {
            get
            {
                return _analog2Output;
            }
            set
            {
                _analog2Output = value;
            }
        }

        public AudioZone.AudioOutputType Analog3Output
        {
            get
            {
                return _analog3Output;
            }
            set
            {
                _analog3Output = value;
            }
        }

        public AudioZone.AudioOutputType HDMIOutput
        {
            get
            {
                return _hdmiOutput;
            }
            set
            {
                _hdmiOutput = value;
            }
        }

        public AudioZone.AudioOutputType SPDIFOutput
        {
            get
            {
                return _spdifOutput;
            }
            set
            {
                _spdifOutput = value;
            }
        }

        public AudioZone.AudioOutputType USBOutput
        {
            get
            {
                return _usbOutput;
            }
            set
            {
                _usbOutput = value;
            }
        }

        public AudioZone.AudioMixMode AudioMixMode
        {
            get
            {
                return _audioMixMode;
            }
            set
            {
                _audioMixMode = value;
            }
        }

        /// <summary>
        /// Builds a wall with no grid: NumRows and NumColumns stay 0 and Screens stays empty.
        /// _model is assigned before VideoMode below, so the dimension lookup sees the given model.
        /// </summary>
        public VideoWall(string name, string model, string videoConnector, string videoMode,
            MonitorOrientation monitorOrientation, string monitorOverscan, VideoWallType type,
            bool showLayoutScreens, string viewMode, string ptpDomain)
        {
            _name = name;
            _model = model;
            _videoConnector = videoConnector;
            _monitorOrientation = monitorOrientation;
            _monitorOverscan = monitorOverscan;
            _type = type;
            _showLayoutScreens = showLayoutScreens;

            // Only stretched walls take bezel and screen measurements from UserPreferences; a
            // Regular wall leaves them at zero and false.
            if (type == VideoWallType.Stretched)
            {
                _measureBezelByPercent = UserPreferences.MeasureBezelByPercent;
                _bezelWidthPercent = UserPreferences.BezelWidthPercentage;
                _bezelHeightPercent = UserPreferences.BezelHeightPercentage;
                _bezelWidthMeasurement = UserPreferences.BezelWidthMeasurement;
                _bezelHeightMeasurement = UserPreferences.BezelHeightMeasurement;
                _screenWidthMeasurement = UserPreferences.ScreenWidthMeasurement;
                _screenHeightMeasurement = UserPreferences.ScreenHeightMeasurement;
            }

            _viewMode = viewMode;
            // Goes through the property, not the field, so _videoWidth and _videoHeight are
            // computed. It has to come after _model is set.
            VideoMode = videoMode;
            PTPDomain = ptpDomain;
            // Audio routing always starts from the user's preferences, whatever the wall type.
            AnalogOutput = UserPreferences.AnalogOutput;
            Analog2Output = UserPreferences.Analog2Output;
            Analog3Output = UserPreferences.Analog3Output;
            HDMIOutput = UserPreferences.HDMIOutput;
            SPDIFOutput = UserPreferences.SPDIFOutput;
            USBOutput = UserPreferences.USBOutput;
            AudioMixMode = UserPreferences.AudioMixMode;
        }

        /// <summary>
        /// Chains to the basic constructor first, so _videoWidth and _videoHeight are already known
        /// when the grid is laid out. A rows or columns value of zero makes the integer division
        /// below throw DivideByZeroException. ReadXml rejects zero before calling, but direct
        /// callers must do the same.
        /// </summary>
        public VideoWall(string name, string model, string videoConnector, string videoMode,
            MonitorOrientation monitorOrientation, string monitorOverscan, VideoWallType type,
            bool showLayoutScreens, string viewMode, int rows, int columns, string ptpDomain) :
                this(name, model, videoConnector, videoMode, monitorOrientation, monitorOverscan,
                type, showLayoutScreens, viewMode, ptpDomain)
        {
            _numRows = rows;
            _numColumns = columns;

            int screenNumber = 1;

            // Integer division drops any remainder. For example, a width of 1366 over 4 columns
            // gives 341 pixels per screen, and the last 2 pixels on the right are not covered by
            // any screen.
            int screenWidth = _videoWidth / columns;
            int screenHeight = _videoHeight / rows;

            // Fills the grid row by row, so numbering runs left to right and then top to bottom.
            // With 1920x1080, 3 columns and 2 rows, each cell is 640x540. The screen at row 1,
            // column 2 gets number 1*3+2+1 = 6 and an offset of (1280, 540).
            for (int row = 0; row < rows; row++)
            {
                for (int column = 0; column < columns; column++)
                {
                    // The display name comes from the localized "VideoWallScreen" format string,
                    // with the number as its argument. The plain number string is passed as well,
                    // then row, column, the pixel offset (cell size times column and times row)
                    // and the cell size.
                    VideoWallScreen screen = new VideoWallScreen(string.Format(BrightAuthorUtils.GetLocalizedString("VideoWallScreen"), screenNumber.ToString()),
                        screenNumber.ToString(), row, column, screenWidth * column, screenHeight * row, screenWidth, screenHeight);

                    _screens.Add(screen);

                    screenNumber++;
                }
            }
        }

        /// <summary>
        /// Reads the wall's child elements one after another. The loop stops at the first node that
        /// is neither an element nor whitespace, normally the wall's own end tag. Each handled case
        /// calls ReadString, which leaves the reader on that child's end tag, so the next Read
        /// moves to the following sibling. Returns null when required values are missing, and lets
        /// parse exceptions propagate.
        /// </summary>
        public static VideoWall ReadXml(XmlReader reader)
        {
            // Required strings start empty, so an absent element and an element with empty text
            // both lead to the null return below.
            string name = string.Empty;
            string model = string.Empty;
            string videoConnector = string.Empty;
            string videoMode = string.Empty;
            string monitorOverscan = string.Empty;
            string viewMode = string.Empty;

            // These defaults apply whenever the matching element is absent.
            MonitorOrientation monitorOrientation = MonitorOrientation.Landscape;
            VideoWallType type = VideoWallType.Regular;

            bool showLayoutScreens = true;

            int numRows = 0;
            int numColumns = 0;

            int bezelWidthPercent = 0;
            int bezelHeightPercent = 0;
            int bezelWidthMeasurement = 0;
            int bezelHeightMeasurement = 0;
            int screenWidthMeasurement = 0;
            int screenHeightMeasurement = 0;
            bool measureBezelByPercent = true;

            ObservableCollection<VideoWallScreen> screens = new ObservableCollection<VideoWallScreen>();

            string ptpDomain = "0";

            // Defaults when audio elements are absent: PCM on analog and HDMI, nothing on the
            // other outputs, stereo mixing.
            AudioZone.AudioOutputType analogOutput = AudioZone.AudioOutputType.PCM;
            AudioZone.AudioOutputType analog2Output = AudioZone.AudioOutputType.None;
            AudioZone.AudioOutputType analog3Output = AudioZone.AudioOutputType.None;
            AudioZone.AudioOutputType hdmiOutput = AudioZone.AudioOutputType.PCM;
            AudioZone.AudioOutputType spdifOutput = AudioZone.AudioOutputType.None;
            AudioZone.AudioOutputType usbOutput = AudioZone.AudioOutputType.None;
            AudioZone.AudioMixMode audioMixMode = AudioZone.AudioMixMode.Stereo;

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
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
                        // The text is mapped by VideoWallConfiguration.GetMonitorOrientation, not
                        // by Enum.Parse like the wall type.
                        monitorOrientation = VideoWallConfiguration.GetMonitorOrientation(reader.ReadString());
                        break;
                    case "monitorOverscan":
                        monitorOverscan = reader.ReadString();
                        break;
                    case "type":
                        // Enum.Parse here is case-sensitive and throws ArgumentException for a
                        // name that is not a VideoWallType member.
                        type = (VideoWallType)System.Enum.Parse(typeof(VideoWallType), reader.ReadString());
                        break;
                    case "showLayoutScreens":
                        // Convert.ToBoolean accepts "True" or "False" in any case and throws
                        // FormatException for other text.
                        showLayoutScreens = System.Convert.ToBoolean(reader.ReadString());
                        break;
                    case "stretchedVideoWall":
                        // The helper reads the nested elements and stops on the end tag of
                        // stretchedVideoWall. The outer Read then steps past that tag. Values read
                        // here are applied only if the final type is Stretched.
                        ReadStretchedVideoWallXml(reader, ref bezelWidthPercent, ref bezelHeightPercent, ref bezelWidthMeasurement, ref bezelHeightMeasurement, ref screenWidthMeasurement, ref screenHeightMeasurement, ref measureBezelByPercent);
                        break;
                    case "viewMode":
                        viewMode = reader.ReadString();
                        break;
                    case "numRows":
                        // Convert.ToInt32 throws FormatException for non-numeric text.
                        numRows = System.Convert.ToInt32(reader.ReadString());
                        break;
                    case "numColumns":
                        numColumns = System.Convert.ToInt32(reader.ReadString());
                        break;
                    // These four elements are read and discarded. Consuming their text keeps the
                    // loop on element and whitespace nodes, so parsing continues past them.
                    case "udpDestinationAddressType":
                        reader.ReadString();
                        break;
                    case "udpDestinationAddress":
                        reader.ReadString();
                        break;
                    case "udpDestinationPort":
                        reader.ReadString();
                        break;
                    case "udpReceiverPort":
                        reader.ReadString();
                        break;
                    case "ptpDomain":
                        ptpDomain = reader.ReadString();
                        break;
                    case "analogOutput":
                        {
                            string value = reader.ReadString();
                            analogOutput = (AudioZone.AudioOutputType)System.Enum.Parse(typeof(AudioZone.AudioOutputType), value);
                        }
                        break;
                    case "analog2Output":
                        {
                            string value = reader.ReadString();
                            analog2Output = (AudioZone.AudioOutputType)System.Enum.Parse(typeof(AudioZone.AudioOutputType), value);
                        }
                        break;
                    case "analog3Output":
                        {
                            string value = reader.ReadString();
                            analog3Output = (AudioZone.AudioOutputType)System.Enum.Parse(typeof(AudioZone.AudioOutputType), value);
                        }
                        break;
                    case "hdmiOutput":
                        {
                            string value = reader.ReadString();
                            hdmiOutput = (AudioZone.AudioOutputType)System.Enum.Parse(typeof(AudioZone.AudioOutputType), value);
                        }
                        break;
                    case "spdifOutput":
                        {
                            string value = reader.ReadString();
                            spdifOutput = (AudioZone.AudioOutputType)System.Enum.Parse(typeof(AudioZone.AudioOutputType), value);
                        }
                        break;
                    case "usbOutput":
                        {
                            string value = reader.ReadString();
                            usbOutput = (AudioZone.AudioOutputType)System.Enum.Parse(typeof(AudioZone.AudioOutputType), value);
                        }
                        break;
                    case "audioMixMode":
                        {
                            string value = reader.ReadString();
                            audioMixMode = (AudioZone.AudioMixMode)System.Enum.Parse(typeof(AudioZone.AudioMixMode), value);
                        }
                        break;
                    // Each screen element is parsed by VideoWallScreen.ReadXml and appended in
                    // document order.
                    case "screen":
                        screens.Add(VideoWallScreen.ReadXml(reader));
                        break;
                }
            }

            // A missing required string makes the whole wall unreadable; the caller gets null
            // rather than a partial wall.
            if (name == string.Empty || model == string.Empty || videoConnector == string.Empty
                || videoMode == string.Empty || monitorOverscan == string.Empty || viewMode == string.Empty)
            {
                return null;
            }

            // A zero row or column count also returns null, which keeps the grid constructor from
            // dividing by zero.
            if (numRows == 0 || numColumns == 0)
            {
                return null;
            }

            // The grid constructor generates default screens and seeds bezel and audio values from
            // UserPreferences. The assignments after it replace all of those with values from the
            // XML or the local defaults.
            VideoWall videoWall = new VideoWall(name, model, videoConnector, videoMode,
                monitorOrientation, monitorOverscan, type, showLayoutScreens, viewMode, numRows, numColumns, ptpDomain);

            // For stretched walls the file's values, or zero and true when their elements are
            // absent, replace the user-preference values set by the constructor.
            if (type == VideoWallType.Stretched)
            {
                videoWall.MeasureBezelByPercent = measureBezelByPercent;
                videoWall.BezelWidthPercent = bezelWidthPercent;
                videoWall.BezelHeightPercent = bezelHeightPercent;
                videoWall.BezelWidthMeasurement = bezelWidthMeasurement;
                videoWall.BezelHeightMeasurement = bezelHeightMeasurement;
                videoWall.ScreenWidthMeasurement = screenWidthMeasurement;
                videoWall.ScreenHeightMeasurement = screenHeightMeasurement;
            }

            videoWall.AnalogOutput = analogOutput;
            videoWall.Analog2Output = analog2Output;
            videoWall.Analog3Output = analog3Output;
            videoWall.HDMIOutput = hdmiOutput;
            videoWall.SPDIFOutput = spdifOutput;
            videoWall.USBOutput = usbOutput;
            videoWall.AudioMixMode = audioMixMode;
            // Replaces the generated grid with the parsed screens. If the XML has no screen
            // elements, Screens ends up empty even though NumRows and NumColumns are nonzero.
            videoWall.Screens = screens;
            return videoWall;
        }

        /// <summary>
        /// Uses the same loop pattern as ReadXml on the children of a stretchedVideoWall element
        /// and writes the results back through the ref parameters. A parameter whose element is
        /// absent keeps the value the caller passed in.
        /// </summary>
        private static void ReadStretchedVideoWallXml(XmlReader reader, ref int bezelWidthPercent, ref int bezelHeightPercent, ref int bezelWidthMeasurement,
            ref int bezelHeightMeasurement, ref int screenWidthMeasurement, ref int screenHeightMeasurement, ref bool measureBezelByPercent)
        {
            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "measureBezelByPercent":
                        // Parsed with UserPreferences.ConvertStringToBool rather than
                        // Convert.ToBoolean, as the outer reader uses for showLayoutScreens.
                        measureBezelByPercent = UserPreferences.ConvertStringToBool(reader.ReadString());
                        break;
                    case "bezelWidthPercent":
                        // Each measurement uses Convert.ToInt32, so non-numeric text throws
                        // FormatException and aborts the whole ReadXml call.
                        bezelWidthPercent = System.Convert.ToInt32(reader.ReadString());
                        break;
                    case "bezelHeightPercent":
                        bezelHeightPercent = System.Convert.ToInt32(reader.ReadString());
                        break;
                    case "bezelWidthMeasurement":
                        bezelWidthMeasurement = System.Convert.ToInt32(reader.ReadString());
                        break;
                    case "bezelHeightMeasurement":
                        bezelHeightMeasurement = System.Convert.ToInt32(reader.ReadString());
                        break;
                    case "screenWidthMeasurement":
                        screenWidthMeasurement = System.Convert.ToInt32(reader.ReadString());
                        break;
                    case "screenHeightMeasurement":
                        screenHeightMeasurement = System.Convert.ToInt32(reader.ReadString());
                        break;
                }
            }
        }
    }
}
