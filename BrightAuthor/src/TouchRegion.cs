/*
 * Carries a region's transition and its optional user-event save settings.
 */
namespace BrightAuthor
{
    public class TouchRegion
    {
        public Transition Transition { get; set; }
        public bool SaveAsUserEvent { get; set; }
        public string UserEventName { get; set; }
    }
}
