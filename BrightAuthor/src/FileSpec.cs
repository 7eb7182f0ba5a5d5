/*
 * Groups a file name, its FileToPublish entry, a hash string and a long size.
 */
namespace BrightAuthor
{
    public class FileSpec
    {
        public string FileName { get; set; }
        public FileToPublish FileToPublish { get; set; }
        public string HashValue { get; set; }
        public long FileSize { get; set; }
    }
}
