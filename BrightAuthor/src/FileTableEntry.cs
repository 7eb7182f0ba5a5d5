namespace BrightAuthor
{
    /// <summary>
    /// One row of a play-file table: the key that selects the file, the file and its kind
    /// ("video", "image" or "audio"), the video display mode ("2D", "3DTOB", "3DSBS") and, in an
    /// interactive playlist, the UDP event that selects it.
    /// </summary>
    public partial class FileTableEntry
    {
        public string Key { get; set; }
        public string FileName { get; set; }
        public string FilePath { get; set; }
        public string FileType { get; set; }
        public string VideoDisplayMode { get; set; }
        public UDPEvent UDPEvent { get; set; }
    }
}
