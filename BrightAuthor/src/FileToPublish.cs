/*
 * Holds the path of a file to publish, a group name and a ForceContentTypeOther flag, while
 * SimpleFileToPublish is a subtype that adds no members of its own.
 */
namespace BrightAuthor
{
    /// <summary>
    /// Summary description for FileToPublish.
    /// </summary>
    public class FileToPublish
    {

        public string FilePath { get; set; }

        /// <summary>
        /// Starts as an empty string rather than null, so GroupName reads as empty until something
        /// sets it.
        /// </summary>
        private string _groupName = string.Empty;
        public string GroupName
        {
            set
            {
                _groupName = value;
            }

            get
            {
                 return _groupName;
            }
        }

        private bool _forceContentTypeOther = false;
        public bool ForceContentTypeOther 
        { 
            get
            {
                return _forceContentTypeOther;
            }

            set
            {
                _forceContentTypeOther = value;
            }
        }
    }

    public class SimpleFileToPublish : FileToPublish
    {
        public SimpleFileToPublish() : base()
        {
        }

    }
}
