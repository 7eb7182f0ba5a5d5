namespace BrightAuthor
{
    /// <summary>
    /// How the monitor is mounted; the portrait kinds name which side the bottom of the picture is on.
    /// </summary>
    public enum MonitorOrientation
    {
        Landscape,
        Portrait,
        PortraitBottomOnRight
    }
}
