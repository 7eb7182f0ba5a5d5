namespace BrightAuthor
{
    /// <summary>
    /// A presentation that another presentation links to (switch presentation commands), by name
    /// and the path of its file.
    /// </summary>
    public partial class PresentationIdentifier
    {
        public string Name { get; set; }
        public string Path { get; set; }
    }
}
