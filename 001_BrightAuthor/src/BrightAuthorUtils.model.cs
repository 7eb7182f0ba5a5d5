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
        /// What is wrong with an image file for the player, or "" when nothing is; a file that is
        /// not an image has nothing of an image to check.
        /// </summary>
        public static string ImageLegal(string filePath)
        {
            if (!IsImageFile(filePath))
                return String.Empty;

            bool errorFound;
            string errorMessage;
            bool replacedWithReconciledItem;
            string fileBestAlternative;
            bool videoPlayerRequired;
            ImageLegal(filePath, out errorFound, out errorMessage, out replacedWithReconciledItem, out fileBestAlternative, false, out videoPlayerRequired);
            return errorFound ? errorMessage : String.Empty;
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
