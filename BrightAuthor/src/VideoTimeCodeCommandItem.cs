/*
 * Holds a timeout string and its command for use in bindings; changes to Timeout notify bound
 * views through PropertyChanged.
 */
using System.ComponentModel;

namespace BrightAuthor
{
    /// <summary>
    /// Pairs a timeout string with a command. Only Timeout raises PropertyChanged, so bindings are
    /// not told when FenmeTecCmd changes.
    /// </summary>
    public class VideoTimeCodeCommandItem : INotifyPropertyChanged
    {
        /// <summary>
        /// Assigning through the properties raises PropertyChanged during construction, before any
        /// handler can be attached, so nothing is notified then.
        /// </summary>
        public VideoTimeCodeCommandItem(string timeout, FenmeTecCmd fenmeTecCmd)
        {
            Timeout = timeout;
            FenmeTecCmd = fenmeTecCmd;
        }

        private string _timeout = "";
        public string Timeout
        {
            get { return _timeout; }
            set { _timeout = value; OnPropertyChanged("Timeout"); }
        }

        private FenmeTecCmd _fenmeTecCmd = null;
        public FenmeTecCmd FenmeTecCmd
        {
            get { return _fenmeTecCmd; }
            set { _fenmeTecCmd = value; }
        }

        public event PropertyChangedEventHandler PropertyChanged;

        protected void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
