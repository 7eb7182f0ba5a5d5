/*
 * Describes a file at a URL: its name, a Sha1 string, its length, a user name and password, and a
 * content id.
 */
namespace BrightAuthor
{
    /// <summary>
    /// Summary description for RemoteFile.
    /// </summary>
    public class RemoteFile
    {
        public string URL { get; set; }
        public string FileName { get; set; }
        public string Sha1 { get; set; }
        public int FileLength { get; set; }

        public string UserName { get; set; }
        public string Password { get; set; }

        public int ContentId { get; set; }
    }
}
