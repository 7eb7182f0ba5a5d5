namespace BrightAuthor
{
    /// <summary>
    /// What the main window is editing: a presentation for one player or a BrightWall.
    /// </summary>
    public enum BsDevice
    {
        Sign,
        VideoWall
    }
}
