using System.Collections.Generic;
using System.Runtime.Serialization;

namespace BrightAuthor.CalveTor {

    /// <summary>
    /// The health of a BrightWall's devices, as its group reports them; the BrightWalls-in-group
    /// list shows and sorts by it ("BrightWall.DevicesHealthStatus").
    /// </summary>
    public partial class BrightWall {
        private List<DeviceHealthStatus> DevicesHealthStatusField;

        [DataMember]
        public List<DeviceHealthStatus> DevicesHealthStatus { get { return this.DevicesHealthStatusField; } set { this.DevicesHealthStatusField = value; this.RaisePropertyChanged("DevicesHealthStatus"); } }
    }
}
