using System.Collections.Generic;

namespace BrightAuthor
{
    /// <summary>
    /// The custom field names of a live media feed of the network service, fetched once per
    /// session (CustomFieldsFetched) and kept for the template editor.
    /// </summary>
    public class MediaFeedCustomFields
    {
        private List<string> _customFields = new List<string>();

        public bool CustomFieldsFetched { get; set; }

        public List<string> CustomFields
        {
            get { return _customFields; }
        }
    }
}
