namespace BrightAuthor
{
    /// <summary>
    /// How a player names itself: its unit name, its label and description, and the naming
    /// method that says how the two combine ("unitNameOnly"...).
    /// </summary>
    public class UnitInfo
    {
        public string UnitName { get; set; }
        public string Label { get; set; }
        public string UnitDescription { get; set; }
        public string UnitNamingMethod { get; set; }
    }
}
