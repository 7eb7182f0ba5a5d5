namespace BrightAuthor
{
    /// <summary>
    /// The per-device playlist as AddLocalizedPlaylistDlg gives it: a dynamic playlist's name and URL.
    /// </summary>
    public partial class DevicePlaylist
    {
        public MediaRSSSpec DynamicPlaylistSpec { get; set; }
    }

    public partial class MediaRSSSpec
    {
        public MediaRSSSpec Clone()
        {
            return new MediaRSSSpec() { Name = Name, Url = Url };
        }
    }
}
