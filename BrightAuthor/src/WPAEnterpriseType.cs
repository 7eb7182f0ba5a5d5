namespace BrightAuthor
{
    /// <summary>
    /// The kind of WPA Enterprise authentication a player uses on a wired or wireless network.
    /// </summary>
    public enum WPAEnterpriseType
    {
        WPAEnterpriseEapTls,
        WPAEnterprisePeap
    }
}
