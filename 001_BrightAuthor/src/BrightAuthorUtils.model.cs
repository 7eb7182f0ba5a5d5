using System;

namespace BrightAuthor
{
    public static partial class BrightAuthorUtils
    {
        /// <summary>
        /// Why a presentation file could not be opened.
        /// </summary>
        public enum PresentationOpenStatus
        {
            NoError,
            FileNotFound,
            InvalidFile
        }

        /// <summary>
        /// Reads a presentation file (.bpf). When it is missing or is not a presentation, the
        /// result tells which and the file path goes with it; the sign is then null.
        /// </summary>
        public static Sign ReadBSPFile(string filePath, ref PresentationOpenResult presentationOpenResult)
        {
            PresentationOpenStatus openStatus;
            Sign sign = Sign.ReadFromFile(filePath, out openStatus);
            presentationOpenResult.PresentationOpenStatus = openStatus;
            presentationOpenResult.PresentationOpenUserData = openStatus == PresentationOpenStatus.NoError ? String.Empty : filePath;
            return sign;
        }
    }
}
