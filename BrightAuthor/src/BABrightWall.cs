/*
 * Pairs a BrightWall with a BABrightWallGroup as two plain auto-properties and declares
 * PropertyChanged, which can be raised only through the private OnPropertyChanged helper.
 */
using BrightAuthor.CalveTor;
using System.ComponentModel;

namespace BrightAuthor
{
    public class BABrightWall : INotifyPropertyChanged
    {
        public BABrightWallGroup BrightWallGroup
        {
            get; set;
        }

        public BrightWall BrightWall { get; set; }

        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// Raises PropertyChanged with the given name, or does nothing when no handler is
        /// subscribed.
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
