namespace BrightAuthor
{
    /// <summary>
    /// The values of VideoZone.ViewMode, in the order of BrightAuthorUtils' view mode names.
    /// </summary>
    public enum VideoZoneViewMode
    {
        Stretch = 0,    // Scale to Fill
        Normal = 1,     // Letterboxed and Centered
        Clipped = 2     // Fill Screen and Centered
    }
}
