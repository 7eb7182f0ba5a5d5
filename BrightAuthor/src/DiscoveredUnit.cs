namespace BrightAuthor
{
    // The purpose of this class is to create a data structure that applies to the Local Network / AutoDiscovery options, but NOT
    // to the registered or active lists.
    internal class DiscoveredUnit
    {
        public bool Resolved { get; set; }
        public LocalFenmeTec LocalFenmeTec { get; set; }

        public DiscoveredUnit()
        {
        }
    }
}
