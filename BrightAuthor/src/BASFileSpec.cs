/*
 * Pairs a file path with a file name as two plain string properties.
 */
namespace BrightAuthor
{
    public class BASFileSpec
    {
        public string FilePath { get; set; }
        public string FileName { get; set; }
    }
}
