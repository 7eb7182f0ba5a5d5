/*
 * Holds a file name and a path list that starts empty and can be edited but not replaced.
 */
using System.Collections.Generic;

namespace BrightAuthor
{
    public class DuplicateFileList
    {
        public string FileName { get; set; }
        public List<string> FilePaths { get { return _filePaths; } }
        private List<string> _filePaths = new List<string>();
    }
}
