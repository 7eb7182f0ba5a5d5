/*
 * Plain data holder pairing a display name with a numeric Id.
 */
using Newtonsoft.Json;


namespace BrightAuthor
{
    public class EditGroup
    {
        public string Name { get; set; }
        public int Id { get; set; }
    }
}
