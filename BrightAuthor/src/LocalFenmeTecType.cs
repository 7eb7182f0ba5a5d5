namespace BrightAuthor
{
    /// <summary>
    /// How a player came into the local list: found by the DNS-SD browse, or added by hand by
    /// its address.
    /// </summary>
    public enum LocalFenmeTecType
    {
        DiscoveredUnit,
        AddedUnit
    }
}
