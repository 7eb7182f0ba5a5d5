/*
 * Represents one device screen of a bright wall for data binding. Device id, status times, health
 * status and the links to wall, screen and group are plain auto-properties that stay silent when
 * set. Number, name, serial, the naming flag, description, presentation name and content check
 * period are backed by private fields, and their setters raise PropertyChanged. Setting Serial or
 * ConcatUnitNameAndSerial also announces Name, so anything bound to Name re-reads it.
 */
using BrightAuthor.CalveTor;
using System;
using System.ComponentModel;

namespace BrightAuthor
{
    public class BABrightWallDeviceScreen: INotifyPropertyChanged
    {
        /// <summary>
        /// Backing fields for the properties that notify listeners when they change.
        /// </summary>
        private byte _number;
        private string _name;
        private string _serial;
        private bool _concatUnitNameAndSerial; 
        private string _description;
        private string _presentationName;
        private string _contentCheckPeriod;

        public int DeviceId { get; set; }
        public DateTime? LastContentCheckTime { get; set; }
        public DateTime? LastHeartbeatTime { get; set; }
        public DateTime? LastContentDownloadEndTime { get; set; }
        public DateTime? LastSyncSpecProcessedTime { get; set; }
        public BABrightWallGroup BrightWallGroup { get; set; }       
        public DeviceHealthStatus? DeviceHealthStatus { get; set; }
        public BrightWall BrightWall { get; set; }

        public BrightWallScreen BrightWallScreen { get; set; }
        public byte Number
        {
            get { return _number;}
            // Setters store the value and then notify without comparing it to the old one, so
            // assigning the same value still raises the event.
            set { _number = value;
                OnPropertyChanged("Number");
            }
        }
        public string Name
        {
            get { return _name; }
            set { _name = value;

                OnPropertyChanged("Name");
            }
        }

        public string Serial
        {
            get { return _serial; }
            set { _serial = value;

                OnPropertyChanged("Serial");
                // Name is announced as well, so bindings on Name refresh after the serial changes.
                OnPropertyChanged("Name");
            }
        }
        public bool ConcatUnitNameAndSerial
        {
            get { return _concatUnitNameAndSerial; }
            set { _concatUnitNameAndSerial = value;
                OnPropertyChanged("ConcatUnitNameAndSerial");
                // As with Serial, a Name notification follows the flag's own notification.
                OnPropertyChanged("Name");
            }
        }
        public string Description
        {
            get { return _description; }
            set
            {
                _description = value;
                OnPropertyChanged("Description");
            }
        }

        public string PresentationName
        {
            get { return _presentationName; }
            set { _presentationName = value; OnPropertyChanged("PresentationName"); }
        }
        public string ContentCheckPeriod
        {
            get { return _contentCheckPeriod; }
            set { _contentCheckPeriod = value; OnPropertyChanged("ContentCheckPeriod"); }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Sends the property name to subscribers; when none are attached, no event is raised.
        /// </summary>
        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
