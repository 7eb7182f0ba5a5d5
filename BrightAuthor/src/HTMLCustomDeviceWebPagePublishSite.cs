namespace BrightAuthor
{
    /// <summary>
    /// Summary description for HTMLCustomDeviceWebPagePublishSite.
    /// </summary>
    public class HTMLCustomDeviceWebPagePublishSite : HTMLPublishSite
    {
        /// <summary>
        /// Adds nothing to HTMLPublishSite; it exists as a distinct publish-site type.
        /// </summary>
        public HTMLCustomDeviceWebPagePublishSite() : base()
        {
        }
    }
}
