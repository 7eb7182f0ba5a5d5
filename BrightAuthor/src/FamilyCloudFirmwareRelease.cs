namespace BrightAuthor
{
    /// <summary>
    /// The firmware releases the firmware server offers for one player family.
    /// </summary>
    public class FamilyCloudFirmwareRelease
    {
        public FirmwareRelease ProductionRelease { get; set; } = new FirmwareRelease();
        public FirmwareRelease BetaRelease { get; set; } = new FirmwareRelease();
        public FirmwareRelease CompatibleRelease { get; set; } = new FirmwareRelease();
    }

    /// <summary>
    /// One firmware file on the firmware server.
    /// </summary>
    public class FirmwareRelease
    {
        public string Version { get; set; } = string.Empty;
        public string URL { get; set; } = string.Empty;
        public string SHA1 { get; set; } = string.Empty;
        public long Length { get; set; }
    }
}
