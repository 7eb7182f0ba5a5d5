using System.Collections.Generic;

namespace BrightAuthor
{
    /// <summary>
    /// The playlist of a zone. A non-interactive one plays its items in order; an interactive
    /// one is a set of states joined by events, which the interactive files add to this class.
    /// </summary>
    public partial class ZonePlaylist : Playlist
    {
        public ZonePlaylist(string name) : base(name)
        {
        }

        public bool IsInteractive { get; set; }

        /// <summary>
        /// A copy with clones of the items, so editing it leaves this playlist as it is.
        /// </summary>
        public ZonePlaylist Copy()
        {
            ZonePlaylist zonePlaylist = new ZonePlaylist(Name);
            zonePlaylist.IsInteractive = IsInteractive;
            foreach (PlaylistItem playlistItem in Items)
            {
                zonePlaylist.Items.Add((PlaylistItem)playlistItem.Clone());
            }
            CopyInteractive(zonePlaylist);
            return zonePlaylist;
        }

        /// <summary>
        /// Lets the interactive files copy the states and events they add.
        /// </summary>
        partial void CopyInteractive(ZonePlaylist zonePlaylist);

        /// <summary>
        /// Lets the interactive files compare the states and events they add.
        /// </summary>
        partial void IsEqualInteractive(ZonePlaylist zonePlaylist, ref bool isEqual);

        public override bool IsEqual(object obj)
        {
            if (!base.IsEqual(obj))
                return false;

            ZonePlaylist zonePlaylist = (ZonePlaylist)obj;
            if (zonePlaylist.IsInteractive != IsInteractive)
                return false;

            bool isEqual = true;
            IsEqualInteractive(zonePlaylist, ref isEqual);
            return isEqual;
        }

        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
