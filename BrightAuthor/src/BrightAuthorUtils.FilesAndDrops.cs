using System;
using System.Collections.ObjectModel;
using System.IO;
using System.Windows;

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

        /// <summary>
        /// The playlist items for files dropped from Explorer, of the kinds the zone type plays (a
        /// dynamic playlist takes what a video or images zone takes); other files are left out.
        /// With checkMedia each file is checked as a drop from the media library is, and a
        /// refused file is reported and left out.
        /// </summary>
        public static ObservableCollection<PlaylistItem> GetPlaylistItemsFromFileDrop(Zone zone, string zoneType, IDataObject data, bool checkMedia)
        {
            ObservableCollection<PlaylistItem> playlistItems = new ObservableCollection<PlaylistItem>();
            string[] filePaths = data.GetData(DataFormats.FileDrop) as string[];
            if (filePaths == null)
                return playlistItems;

            bool allMedia = zoneType == "VideoOrImages" || zoneType == "DynamicPlaylist";
            bool audio = allMedia || zoneType == "AudioOnly" || zoneType == "EnhancedAudio";
            foreach (string filePath in filePaths)
            {
                string fileName = Path.GetFileName(filePath);
                PlaylistItem playlistItem = null;
                if (IsVideoFile(filePath) && (allMedia || zoneType == "VideoOnly"))
                    playlistItem = new VideoPlaylistItem(fileName, filePath, "", UserPreferences.VideoDisplayMode, true, true);
                else if (IsImageFile(filePath) && (allMedia || zoneType == "Images"))
                    playlistItem = new ImagePlaylistItem(fileName, filePath, "", "", "", true);
                else if (IsImageFile(filePath) && zoneType == "BackgroundImage")
                    playlistItem = new BackgroundImagePlaylistItem(fileName, filePath, true);
                else if (IsAudioFile(filePath) && audio)
                    playlistItem = new AudioPlaylistItem(fileName, filePath, "", true);
                else if (IsTextFile(filePath) && zoneType == "Ticker")
                    playlistItem = new TextPlaylistItem(fileName, filePath);

                if (playlistItem != null && (!checkMedia || CheckDroppedFile(zone, ref playlistItem)))
                    playlistItems.Add(playlistItem);
            }
            return playlistItems;
        }

        /// <summary>
        /// Checks a dropped file's item and gives it the user's defaults; false (after any message)
        /// when the file may not be played.
        /// </summary>
        private static bool CheckDroppedFile(Zone zone, ref PlaylistItem playlistItem)
        {
            bool failed;
            string errorMessage;
            bool replacedWithReconciledItem;
            string fileBestAlternative;
            bool videoPlayerRequired;
            string filePath = ((FilePlaylistItem)playlistItem).FilePath;

            if (playlistItem is ImagePlaylistItem || playlistItem is BackgroundImagePlaylistItem)
            {
                bool videoPlayerAllowed = playlistItem is BackgroundImagePlaylistItem || zone == null || zone.ZoneType == "VideoOrImages";
                if (!ImageLegal(filePath, out failed, out errorMessage, out replacedWithReconciledItem, out fileBestAlternative, videoPlayerAllowed, out videoPlayerRequired))
                {
                    if (failed)
                        MessageBox.Show(errorMessage, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;
                }
                ImagePlaylistItem imagePlaylistItem = playlistItem as ImagePlaylistItem;
                if (imagePlaylistItem == null && replacedWithReconciledItem)
                    playlistItem = new BackgroundImagePlaylistItem(Path.GetFileName(fileBestAlternative), fileBestAlternative, true);
                if (imagePlaylistItem != null)
                {
                    if (replacedWithReconciledItem)
                        imagePlaylistItem = new ImagePlaylistItem(Path.GetFileName(fileBestAlternative), fileBestAlternative, "", "", "", true);
                    imagePlaylistItem.VideoPlayerRequired = videoPlayerRequired;
                    imagePlaylistItem.SlideDelayInterval = UserPreferences.SlideDelayInterval;
                    imagePlaylistItem.SlideTransition = UserPreferences.SlideTransition;
                    imagePlaylistItem.TransitionDuration = UserPreferences.TransitionDuration;
                    playlistItem = imagePlaylistItem;
                }
            }
            else if (playlistItem is VideoPlaylistItem || playlistItem is AudioPlaylistItem)
            {
                if (!MediaLegal(zone, filePath, out failed, out errorMessage, out replacedWithReconciledItem, out fileBestAlternative, false, out videoPlayerRequired))
                {
                    MessageBox.Show(errorMessage, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Hand);
                    return false;
                }
                if (failed)
                    MessageBox.Show(errorMessage, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Exclamation);
                playlistItem.Volume = UserPreferences.Volume;
            }
            return true;
        }
    }
}
