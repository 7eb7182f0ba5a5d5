namespace BrightAuthor
{
    /// <summary>
    /// Something of the presentation that names a file which may be missing. ItemFilePath gives
    /// the file; setting it points the item (or every user of that file) at a replacement.
    /// </summary>
    public interface IBrokenLinkFixer
    {
        string ItemFilePath { get; set; }
    }
}
