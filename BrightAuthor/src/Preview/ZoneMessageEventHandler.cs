namespace BrightAuthor.Preview
{
    /// <summary>
    /// Handler of PlaybackEventMgr's ZoneMessage routed event; the message is in e.Data.
    /// </summary>
    public delegate void ZoneMessageEventHandler(object sender, PlaybackEventArgs e);
}
