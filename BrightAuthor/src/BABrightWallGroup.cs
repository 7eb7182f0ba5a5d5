/*
 * Holds a bright wall group's data for display: the wrapped BrightWallGroup, name, id, counts,
 * configuration, its BABrightWall items and the names of scheduled presentations. Every member is
 * an auto-property, so replacing one does not raise PropertyChanged.
 */
using BrightAuthor.CalveTor;
using System.Collections.ObjectModel;
using System.ComponentModel;

namespace BrightAuthor
{
    public class BABrightWallGroup: INotifyPropertyChanged
    {
        public BrightWallGroup BrightWallGroup
        {
            get;set;
        }
        public string Name
        {
            get; set;
        }
        public int Id
        {
            get; set;
        }
        /// <summary>
        /// A stored value set by the caller, not computed from BrightWalls.Count; the same holds
        /// for DeviceCount.
        /// </summary>
        public int BrightWallCount
        {
            get; set;
        }
        /// <summary>
        /// ObservableCollection reports item adds and removals by itself, even though replacing the
        /// whole collection is not announced.
        /// </summary>
        public ObservableCollection<BABrightWall> BrightWalls
        {
            get; set;
        }
        public BrightWallConfiguration Configuration 
        {
            get;set;
        }
        public int DeviceCount 
        {
            get;set;
        }

        public ObservableCollection<string> ScheduledBrightWallPresentations
        {
            get; set;
        }
        public event PropertyChangedEventHandler PropertyChanged;

        private void OnPropertyChanged(string propName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propName));
            }
        }
    }
}
