/*
 * Holds one settable text label, with no other state or behavior.
 */
namespace BrightAuthor
{
    public class USBDeviceConfiguration
    {
        /// <summary>
        /// Auto-property with no validation, so null or empty is accepted.
        /// </summary>
        public string Label { get; set; }
    }
}
