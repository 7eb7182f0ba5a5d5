namespace BrightAuthor
{
    /// <summary>
    /// The firmware update chosen for one player family when publishing: where it comes from
    /// (FirmwareUpdateSource is "none", "existing", "production", "beta", "compatible" or
    /// "specific"), the cloud release details, and the file name the player looks for.
    /// </summary>
    public class PublishFirmware
    {
        /// <summary>
        /// Which update file name the player gets, and so when it applies the update: always
        /// (Standard), when the version differs, when it is newer, or when the file is saved only.
        /// </summary>
        public enum FirmwareUpdateType
        {
            Standard,
            Different,
            Newer,
            Save
        }

        public string FirmwareUpdateSource { get; set; }
        public string FirmwareUpdateSourceFilePath { get; set; }
        public string FirmwareUpdateVersion { get; set; }

        public string FirmwareUpdateStandardTargetFileName { get; set; }
        public string FirmwareUpdateDifferentTargetFileName { get; set; }
        public string FirmwareUpdateNewerTargetFileName { get; set; }
        public string FirmwareUpdateSaveTargetFileName { get; set; }

        public string ProductionVersion { get; set; }
        public string ProductionReleaseURL { get; set; }
        public string ProductionReleaseSHA1 { get; set; }
        public long ProductionReleaseFileLength { get; set; }

        public string BetaVersion { get; set; }
        public string BetaReleaseURL { get; set; }
        public string BetaReleaseSHA1 { get; set; }
        public long BetaReleaseFileLength { get; set; }

        public string CompatibleVersion { get; set; }
        public string CompatibleReleaseURL { get; set; }
        public string CompatibleReleaseSHA1 { get; set; }
        public long CompatibleReleaseFileLength { get; set; }

        public string ExistingVersion { get; set; }
        public int ExistingFWContentID { get; set; }

        /// <summary>
        /// A copy that the firmware dialog changes, so that its caller's objects change only on OK.
        /// </summary>
        public PublishFirmware Clone()
        {
            return (PublishFirmware)MemberwiseClone();
        }

        public string GetFirmwareUpdateTargetFileName(FirmwareUpdateType firmwareUpdateType)
        {
            switch (firmwareUpdateType)
            {
                case FirmwareUpdateType.Different:
                    return FirmwareUpdateDifferentTargetFileName;
                case FirmwareUpdateType.Newer:
                    return FirmwareUpdateNewerTargetFileName;
                case FirmwareUpdateType.Save:
                    return FirmwareUpdateSaveTargetFileName;
                default:
                    return FirmwareUpdateStandardTargetFileName;
            }
        }
    }
}
