namespace BrightAuthor
{
    /// <summary>
    /// The network service account a player set up for the network signs in with.
    /// </summary>
    public class Account
    {
        public string Name { get; set; }
        public string BSUserName { get; set; }
        public string BSPassword { get; set; }
    }
}
