/*
 * Provides the shared base for stream playlist items: a display name, a URL held as a
 * BSParameterValue, and a time-on-screen string that decides the default transition. Equality
 * compares all three before the base fields. ReadXml accepts both an older streamSpec form, with
 * the URL as an attribute, and a url parameter element, and it always builds a
 * VideoStreamPlaylistItem. Editing goes through a stream dialog that writes the values back and
 * stores the time as the user's default.
 */
using System;
using System.Windows;

namespace BrightAuthor
{

    public abstract class StreamPlaylistItem : MediaPlaylistItem
    {
        #region Constructor

        public StreamPlaylistItem(string name, BSParameterValue url, string timeOnScreen)
        {
            FileName = name;
            // The item keeps the result of url.Clone(), not the caller's object.
            _url = url.Clone();
            _timeOnScreen = timeOnScreen;

            Random ran = UniqueIDRandom;
            _uniqueID = ran.Next();
        }
        #endregion

        #region Copy, Clone, Equality

        public override bool IsEqual(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }
            StreamPlaylistItem item = (StreamPlaylistItem)obj;

            // Items match only when name, time on screen and URL value all match. Any difference
            // returns false before the base comparison runs.
            if (item.FileName == FileName &&
                item._timeOnScreen == _timeOnScreen)
            {
                if (item._url.IsEqual(_url) == false)
                {
                    return false;
                }
            }
            else
            {
                return false;
            }

            return base.IsEqual(obj);
        }

        #endregion

        #region Misc.


        public override string Description()
        {
            return "Stream";
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
        #endregion

        #region Properties

        private string _timeOnScreen;
        private BSParameterValue _url = new BSParameterValue();

        public BSParameterValue Url
        {
            get {return _url;}
            // Unlike TimeOnScreen, replacing the URL raises no change notification.
            set { _url = value; }
        }

        public String TimeOnScreen
        {
            get { return _timeOnScreen; }
            set
            {
                _timeOnScreen = value;
                OnPropertyChanged("TimeOnScreen");

                // If we're changing the time on screen, then we are no longer consistent with
                // the times the user has so carefully set for the states. We need to inform the states
                // widget of this situation
                OnPropertyChanged("Parameters");
                OnPropertyChanged("DefaultTransition");
            }
        }

        public String FilePath
        {
            get
            {
                // Read from the current value of the URL parameter; no separate path is stored.
                return _url.GetValue();
            }
        }

        protected System.Windows.Controls.Image _thumbnail;

        public override System.Windows.Media.ImageSource Thumbnail
        {
            get
            {
                return _thumbnail.Source;
            }
            set
            {
            }
        }
        public override string ThumbnailStretchMode
        {
            get
            {
                return "Uniform";
            }
            set
            {
            }
        }
        #endregion

        #region IO

        static public StreamPlaylistItem ReadXml(System.Xml.XmlReader reader)
        {
            string name = string.Empty;
            // Defaults to "0", which makes the item end on mediaEnd rather than on a timeout.
            string timeOnScreen = "0";
            string filePath = string.Empty;
            BSParameterValue url = new BSParameterValue();

            // Loops over child elements until a node that is neither an element nor whitespace.
            // streamSpec supplies the older attribute form and url the newer parameter element.
            while (reader.Read() && (reader.NodeType == System.Xml.XmlNodeType.Element || reader.NodeType == System.Xml.XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case ("streamSpec"):
                        name = reader.GetAttribute("name");
                        filePath = reader.GetAttribute("url"); 
                        timeOnScreen = reader.GetAttribute("timeOnScreen");
                        break;

                    case ("url"):
                        url = BrightAuthorUtils.ReadBSParameterValue (reader);
                        break;                 
                }
            }

            // A stream without a name is not created.
            if (name == "")
            {
                return null;
            }

            if (filePath == string.Empty && url == null)
            {
                return null;
            }

            // See if we need to move the url info from the old style into the parameter used now
            if (!string.IsNullOrEmpty(filePath))
            {
                // A non-empty url attribute wins over any url element: with both present, the
                // parameter ends up holding the attribute's text.
                url.SetTextValue(filePath);
            }

            // Always builds the video subclass.
            VideoStreamPlaylistItem stream = new VideoStreamPlaylistItem(name, url, timeOnScreen);
            return stream;
        }
        #endregion

        #region Events

        override public void EditItem(Zone zone)
        {
            StreamDlg streamDlg = new StreamDlg(true, false);

            streamDlg.Owner = Window1.GetInstance();
            streamDlg.StateName = base.FileName;
            streamDlg.URL = this.Url.GetValue();
            streamDlg.TimeOnScreen = this.TimeOnScreen;

            if (streamDlg.ShowDialog() == true)
            {
                FileName = streamDlg.StateName;
                // The dialog's URL is set into the existing Url parameter rather than replacing
                // that object.
                Url.SetValue(streamDlg.URL);
                TimeOnScreen = streamDlg.TimeOnScreen;

                // The confirmed time becomes the stored user preference for video streams.
                UserPreferences.VideoStreamTimeOnScreen = TimeOnScreen;
            }
        }

        override public SimpleUserEvent CreateDefaultTransitionEvent()
        {
            SimpleUserEvent transition = null;
            // This is a string compare. "0" ends the item on mediaEnd; any other value, such as
            // "15", gives a timeout event with Parameter "15".
            if (this.TimeOnScreen != "0")
            {
                transition = (SimpleUserEvent)TransitionEventMgr.GetSimpleUserEvent("timeout").Clone();
                transition.Parameter = this.TimeOnScreen;
            }
            else
            {
                transition = (SimpleUserEvent)TransitionEventMgr.GetSimpleUserEvent("mediaEnd").Clone();
            }
            return transition;
        }
        #endregion
    }
}
