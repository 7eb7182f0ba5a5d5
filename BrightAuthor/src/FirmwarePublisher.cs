/*
 * Holds process-wide firmware release data as public static properties of a nested static class,
 * one per player family, which code reads or replaces without creating an instance.
 */
namespace BrightAuthor
{
    /// <summary>
    /// Firmware publishing data shared by the publishers and the firmware dialogs.
    /// </summary>
    public static class FirmwarePublisher
    {
        /// <summary>
        /// The firmware releases offered for each player family: production, beta and the
        /// release the presentations need at least (compatible).
        /// </summary>
        public static class FirmwarePublisherInfo
        {
            /// <summary>
            /// Each family starts with its own empty FamilyCloudFirmwareRelease, so reading one
            /// before anything assigns it gives an empty release instead of null; because the
            /// setters are public and static, a replacement is seen at once by every reader in the
            /// process.
            /// </summary>
            public static FamilyCloudFirmwareRelease RaptorCloudFirmwareRelease { get; set; } = new FamilyCloudFirmwareRelease();
            public static FamilyCloudFirmwareRelease CobraCloudFirmwareRelease { get; set; } = new FamilyCloudFirmwareRelease();
            public static FamilyCloudFirmwareRelease PumaCloudFirmwareRelease { get; set; } = new FamilyCloudFirmwareRelease();
            public static FamilyCloudFirmwareRelease PaganiCloudFirmwareRelease { get; set; } = new FamilyCloudFirmwareRelease();
            public static FamilyCloudFirmwareRelease PanteraCloudFirmwareRelease { get; set; } = new FamilyCloudFirmwareRelease();
            public static FamilyCloudFirmwareRelease ImpalaCloudFirmwareRelease { get; set; } = new FamilyCloudFirmwareRelease();
            public static FamilyCloudFirmwareRelease MalibuCloudFirmwareRelease { get; set; } = new FamilyCloudFirmwareRelease();
            public static FamilyCloudFirmwareRelease PantherCloudFirmwareRelease { get; set; } = new FamilyCloudFirmwareRelease();
            public static FamilyCloudFirmwareRelease CheetahCloudFirmwareRelease { get; set; } = new FamilyCloudFirmwareRelease();
            public static FamilyCloudFirmwareRelease TigerCloudFirmwareRelease { get; set; } = new FamilyCloudFirmwareRelease();
            public static FamilyCloudFirmwareRelease BobcatCloudFirmwareRelease { get; set; } = new FamilyCloudFirmwareRelease();
            public static FamilyCloudFirmwareRelease LynxCloudFirmwareRelease { get; set; } = new FamilyCloudFirmwareRelease();
        }
    }
}
