using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows;
using System.Windows.Input;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// Shared helpers: localized strings, file-type checks, directories remembered per category,
    /// dialog placement and visual tree searches. The other BrightAuthorUtils
    /// files add members.
    /// </summary>
    public static partial class BrightAuthorUtils
    {
        public enum DirectoryCategories
        {
            AllFiles,
            Audio,
            CSV,
            Downloads,
            Firmware,
            Fonts,
            HTML,
            Image,
            ImportCommandFiles,
            LiveDataFeed,
            Media,
            PluginScriptsAutoruns,
            Presentations,
            PresentationsExport,
            PresentationsLocalStorage,
            PresentationsSFN,
            RFChannelScan,
            ReplacementMedia,
            Video,
            VideoWalls,
            VideoWallsLocalStorage,
            VideoWallsSFN,
            XModemFiles
        }

        #region Localized strings

        private const string StringTableResourceName = "BrightAuthor.Strings.xml";
        private static Dictionary<string, string> _localizedStrings;

        private static Dictionary<string, string> LocalizedStrings
        {
            get
            {
                if (_localizedStrings == null)
                {
                    Dictionary<string, string> strings = new Dictionary<string, string>();
                    using (Stream stream = typeof(BrightAuthorUtils).Assembly.GetManifestResourceStream(StringTableResourceName))
                    {
                        if (stream != null)
                        {
                            XmlDocument doc = new XmlDocument();
                            doc.Load(stream);
                            foreach (XmlElement element in doc.DocumentElement.ChildNodes.OfType<XmlElement>())
                            {
                                strings[element.GetAttribute("key")] = element.InnerText;
                            }
                        }
                    }
                    _localizedStrings = strings;
                }
                return _localizedStrings;
            }
        }

        /// <summary>
        /// The English text of key from the string table shipped in the program; the key itself when
        /// the table has no entry for it.
        /// </summary>
        public static string GetLocalizedString(string key)
        {
            string value;
            return TryGetLocalizedString(key, out value) ? value : key;
        }

        /// <summary>
        /// The text of key, or an empty string when the table has none.
        /// </summary>
        public static string TryGetLocalizedString(string key)
        {
            string value;
            return TryGetLocalizedString(key, out value) ? value : string.Empty;
        }

        private static bool TryGetLocalizedString(string key, out string value)
        {
            value = null;
            return key != null && LocalizedStrings.TryGetValue(key, out value);
        }

        /// <summary>
        /// For labels that arrive already worded (from a server): the table's text when the label is
        /// a key, else the label as it is.
        /// </summary>
        public static string GetExistingLocalizedString(string label)
        {
            string value;
            return TryGetLocalizedString(label, out value) ? value : label ?? string.Empty;
        }

        #endregion

        #region File types

        private static readonly string[] _imageExtensions = { ".bmp", ".jpg", ".jpeg", ".png", ".gif" };
        private static readonly string[] _videoExtensions = { ".mpg", ".mpeg", ".vob", ".ts", ".m2ts", ".mp4", ".mov", ".m4v", ".mkv", ".wmv" };
        private static readonly string[] _audioExtensions = { ".mp3", ".wav", ".m4a", ".aac", ".ac3", ".mp2", ".flac", ".ogg" };
        private static readonly string[] _textExtensions = { ".txt" };

        private static bool HasExtension(string path, string[] extensions)
        {
            if (string.IsNullOrEmpty(path)) return false;
            string candidate = path;
            // URLs may carry a query string after the file name
            int query = candidate.IndexOf('?');
            if (query >= 0 && candidate.Contains("://")) candidate = candidate.Substring(0, query);
            string extension;
            try
            {
                extension = Path.GetExtension(candidate);
            }
            catch (ArgumentException)
            {
                return false;
            }
            return Array.IndexOf(extensions, extension.ToLowerInvariant()) >= 0;
        }

        public static bool IsImageFile(string path)
        {
            return HasExtension(path, _imageExtensions);
        }

        public static bool IsVideoFile(string path)
        {
            return HasExtension(path, _videoExtensions);
        }

        public static bool IsAudioFile(string path)
        {
            return HasExtension(path, _audioExtensions);
        }

        public static bool IsTextFile(string path)
        {
            return HasExtension(path, _textExtensions);
        }

        /// <summary>
        /// A data feed read from the player's own storage rather than from a server.
        /// </summary>
        public static bool IsLocalDataFeed(string url)
        {
            if (string.IsNullOrEmpty(url)) return false;
            return url.StartsWith("file:", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// True when text holds a user variable reference, written $$name$$.
        /// </summary>
        public static bool StringIncludesUserVariable(string text)
        {
            return !string.IsNullOrEmpty(text) && Regex.IsMatch(text, @"\$\$[^$]+\$\$");
        }

        /// <summary>
        /// name.ext with suffix "_1" gives name_1.ext; an empty suffix leaves the name as it is.
        /// </summary>
        public static string AppendSuffixToFileName(string fileName, string suffix)
        {
            if (string.IsNullOrEmpty(suffix) || string.IsNullOrEmpty(fileName)) return fileName;
            string extension = Path.GetExtension(fileName);
            return fileName.Substring(0, fileName.Length - extension.Length) + suffix + extension;
        }

        /// <summary>
        /// Keeps the root and the end of a path within maxLength characters, dropping the middle
        /// folders: C:\...\folder\file.ext.
        /// </summary>
        public static string GetShortenedFileName(string path, int maxLength)
        {
            if (string.IsNullOrEmpty(path) || path.Length <= maxLength) return path;

            const string ellipsis = "...";
            string root = Path.GetPathRoot(path) ?? string.Empty;
            string rest = path.Substring(root.Length);
            string[] parts = rest.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);

            string tail = parts[parts.Length - 1];
            for (int i = parts.Length - 2; i >= 0; i--)
            {
                string candidate = parts[i] + Path.DirectorySeparatorChar + tail;
                if (root.Length + ellipsis.Length + 1 + candidate.Length > maxLength) break;
                tail = candidate;
            }

            string shortened = root + ellipsis + Path.DirectorySeparatorChar + tail;
            if (shortened.Length <= maxLength) return shortened;
            // the file name alone is too long: keep its end
            return ellipsis + path.Substring(path.Length - Math.Max(0, maxLength - ellipsis.Length));
        }

        public static string GetSHA1Hash(string pathName)
        {
            using (FileStream stream = new FileStream(pathName, FileMode.Open, FileAccess.Read, FileShare.Read))
            using (SHA1 sha1 = SHA1.Create())
            {
                byte[] hash = sha1.ComputeHash(stream);
                StringBuilder sb = new StringBuilder(hash.Length * 2);
                foreach (byte b in hash)
                {
                    sb.Append(b.ToString("x2"));
                }
                return sb.ToString();
            }
        }

        /// <summary>
        /// The RSS feed of a Twitter user's timeline.
        /// </summary>
        public static string GetRSSFeedURLFromTwitterUserName(string userName)
        {
            return "https://api.twitter.com/1/statuses/user_timeline.rss?screen_name=" + Uri.EscapeDataString((userName ?? string.Empty).Trim().TrimStart('@'));
        }

        /// <summary>
        /// "major.minor.build" as one number, major in the high bits: 6.8.33 gives 395297.
        /// </summary>
        public static int CalculateAutorunVersion(string version)
        {
            if (string.IsNullOrEmpty(version)) return 0;
            string[] parts = version.Split('.');
            int result = 0;
            for (int i = 0; i < 3; i++)
            {
                int value = 0;
                if (i < parts.Length)
                {
                    Match m = Regex.Match(parts[i], @"^\d+");
                    if (m.Success) value = int.Parse(m.Value, CultureInfo.InvariantCulture);
                }
                result = (result << 8) + (i == 0 ? value : Math.Min(value, 255));
            }
            return result;
        }

        /// <summary>
        /// The firmware version in an update file named for family (family-version-*.bsfw); empty
        /// when the file is not an update for that family.
        /// </summary>
        public static string ValidateUpgradeFile(string family, string filePath)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath)) return string.Empty;
            string fileName = Path.GetFileNameWithoutExtension(filePath);
            Match m = Regex.Match(fileName, "^" + Regex.Escape(family) + @"[-_ ]?(\d+\.\d+\.\d+(\.\d+)?)", RegexOptions.IgnoreCase);
            return m.Success ? m.Groups[1].Value : string.Empty;
        }

        #endregion

        #region Directories per category

        private static readonly Dictionary<DirectoryCategories, string> _directories = new Dictionary<DirectoryCategories, string>();

        public static void SetDirectory(DirectoryCategories category, string directory)
        {
            if (string.IsNullOrEmpty(directory)) return;
            _directories[category] = directory;
        }

        /// <summary>
        /// The directory last used for category; else the one last used for any media; else the
        /// user's documents folder.
        /// </summary>
        public static string RetrieveDirectory(DirectoryCategories category)
        {
            string directory;
            if (_directories.TryGetValue(category, out directory) && Directory.Exists(directory)) return directory;
            if (_directories.TryGetValue(DirectoryCategories.AllFiles, out directory) && Directory.Exists(directory)) return directory;
            return Environment.GetFolderPath(Environment.SpecialFolder.MyDocuments);
        }

        /// <summary>
        /// The folder of filePath when it exists, else defaultDirectory.
        /// </summary>
        public static string FindInitialDirectory(string filePath, string defaultDirectory)
        {
            if (!string.IsNullOrEmpty(filePath))
            {
                try
                {
                    string directory = Directory.Exists(filePath) ? filePath : Path.GetDirectoryName(filePath);
                    if (!string.IsNullOrEmpty(directory) && Directory.Exists(directory)) return directory;
                }
                catch (ArgumentException)
                {
                }
            }
            return defaultDirectory;
        }

        /// <summary>
        /// A new empty folder under the system temporary folder.
        /// </summary>
        public static string CreateTmpFolder()
        {
            string path = Path.Combine(Path.GetTempPath(), "BrightAuthor", Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(path);
            return path;
        }

        /// <summary>
        /// The path of fileName as an earlier installed version of the program kept it (a sibling
        /// version folder of the current local application data folder, newest first); empty when
        /// there is none.
        /// </summary>
        public static string GetPriorFileVersion(string fileName)
        {
            try
            {
                DirectoryInfo current = new DirectoryInfo(System.Windows.Forms.Application.LocalUserAppDataPath);
                if (current.Parent == null || !current.Parent.Exists) return string.Empty;

                DirectoryInfo[] versions = current.Parent.GetDirectories();
                Array.Sort(versions, (a, b) => CompareVersionNames(b.Name, a.Name));
                foreach (DirectoryInfo version in versions)
                {
                    if (version.FullName == current.FullName) continue;
                    string candidate = Path.Combine(version.FullName, fileName);
                    if (File.Exists(candidate)) return candidate;
                }
            }
            catch (Exception)
            {
            }
            return string.Empty;
        }

        private static int CompareVersionNames(string a, string b)
        {
            Version va, vb;
            if (Version.TryParse(a, out va) && Version.TryParse(b, out vb)) return va.CompareTo(vb);
            return string.CompareOrdinal(a, b);
        }

        #endregion

        #region Media checks

        /// <summary>
        /// Largest image the graphics plane shows without the video player.
        /// </summary>
        private const int MaxGraphicsWidth = 1920;
        private const int MaxGraphicsHeight = 1080;

        /// <summary>
        /// Size in bytes of the decoded image (width x height x 4), the unit the image buffer is
        /// counted in; 0 when the file can't be read.
        /// </summary>
        public static int GetImageFileSize(string filePath)
        {
            int width, height;
            if (!GetImageDimensions(filePath, out width, out height)) return 0;
            return width * height * 4;
        }

        private static bool GetImageDimensions(string filePath, out int width, out int height)
        {
            width = height = 0;
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath)) return false;
            try
            {
                using (FileStream stream = new FileStream(filePath, FileMode.Open, FileAccess.Read, FileShare.Read))
                {
                    BitmapDecoder decoder = BitmapDecoder.Create(stream, BitmapCreateOptions.DelayCreation, BitmapCacheOption.None);
                    width = decoder.Frames[0].PixelWidth;
                    height = decoder.Frames[0].PixelHeight;
                    return true;
                }
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// Checks an image for a playlist. A file that can't be read fails (errorFound set); one larger
        /// than the player decodes may be replaced by a resized copy (fileBestAlternative); an image
        /// larger than the graphics plane is taken only where the video player may show it
        /// (videoPlayerAllowed), which sets videoPlayerRequired.
        /// </summary>
        public static bool ImageLegal(string filePath, out bool errorFound, out string errorMessage, out bool replacedWithReconciledItem,
            out string fileBestAlternative, bool videoPlayerAllowed, out bool videoPlayerRequired)
        {
            errorFound = false;
            errorMessage = string.Empty;
            replacedWithReconciledItem = false;
            fileBestAlternative = filePath;
            videoPlayerRequired = false;

            if (!File.Exists(filePath))
            {
                errorFound = true;
                errorMessage = string.Format(GetLocalizedString("FileNotFound"), filePath);
                return false;
            }

            int width, height;
            if (!GetImageDimensions(filePath, out width, out height))
            {
                errorFound = true;
                errorMessage = string.Format(GetLocalizedString("ErrorReadingFile"), filePath);
                return false;
            }

            // with no presentation (a dynamic playlist) no player model limits the size
            if (FenmeTecModelMgr.CurrentFenmeTecModel != null && (long)width * height > FenmeTecModelMgr.CurrentFenmeTecModel.MaximumImageSize)
            {
                if (!ResizeImageIfWanted(filePath, width, height, videoPlayerAllowed, out fileBestAlternative))
                {
                    errorFound = true;
                    errorMessage = string.Format(GetLocalizedString("FileTooLarge"), Path.GetFileName(filePath), width, height, MaxGraphicsWidth, MaxGraphicsHeight);
                    return false;
                }
                replacedWithReconciledItem = true;
                GetImageDimensions(fileBestAlternative, out width, out height);
            }

            if (width > MaxGraphicsWidth || height > MaxGraphicsHeight)
            {
                if (!videoPlayerAllowed)
                {
                    errorFound = true;
                    errorMessage = string.Format(GetLocalizedString("FileTooLarge"), Path.GetFileName(filePath), width, height, MaxGraphicsWidth, MaxGraphicsHeight);
                    return false;
                }
                videoPlayerRequired = true;
            }
            return true;
        }

        /// <summary>
        /// Null when the image may be used as a background, else the reason.
        /// </summary>
        public static string ImageSizePermitted(string filePath)
        {
            int width, height;
            if (!GetImageDimensions(filePath, out width, out height)) return string.Format(GetLocalizedString("ErrorReadingFile"), filePath);
            if (width > MaxGraphicsWidth || height > MaxGraphicsHeight) return string.Format(GetLocalizedString("FileTooLarge"), Path.GetFileName(filePath), width, height, MaxGraphicsWidth, MaxGraphicsHeight);
            return null;
        }

        public static bool AudioLegal(string filePath, out bool showError, out string errorMessage)
        {
            showError = false;
            errorMessage = string.Empty;
            if (!File.Exists(filePath))
            {
                showError = true;
                errorMessage = string.Format(GetLocalizedString("FileNotFound"), filePath);
                return false;
            }
            if (!IsAudioFile(filePath))
            {
                showError = true;
                errorMessage = string.Format(GetLocalizedString("PlayFileInvalidFileType"), Path.GetFileName(filePath));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks a video for a zone (a zone of null is a video zone): the file must exist and be a
        /// video, and the zone must play video. mediaUnsupported warns of a legal file that some
        /// players can't play; no such file is known here.
        /// </summary>
        public static bool VideoLegal(Zone zone, string filePath, out bool mediaUnsupported, out string errorMessage)
        {
            mediaUnsupported = false;
            errorMessage = string.Empty;
            if (!File.Exists(filePath))
            {
                errorMessage = string.Format(GetLocalizedString("FileNotFound"), filePath);
                return false;
            }
            if (!IsVideoFile(filePath) || (zone != null && zone.ZoneType != "VideoOrImages" && zone.ZoneType != "VideoOnly"))
            {
                errorMessage = string.Format(GetLocalizedString("PlayFileInvalidFileType"), Path.GetFileName(filePath));
                return false;
            }
            return true;
        }

        /// <summary>
        /// Checks a media file of any kind for a zone, by the rules of its kind.
        /// </summary>
        public static bool MediaLegal(Zone zone, string filePath, out bool errorFound, out string errorMessage, out bool replacedWithReconciledItem,
            out string fileBestAlternative, bool videoPlayerAllowed, out bool videoPlayerRequired)
        {
            replacedWithReconciledItem = false;
            fileBestAlternative = filePath;
            videoPlayerRequired = false;

            if (IsImageFile(filePath))
            {
                return ImageLegal(filePath, out errorFound, out errorMessage, out replacedWithReconciledItem, out fileBestAlternative, videoPlayerAllowed, out videoPlayerRequired);
            }
            if (IsAudioFile(filePath))
            {
                return AudioLegal(filePath, out errorFound, out errorMessage);
            }
            bool mediaUnsupported;
            bool legal = VideoLegal(zone, filePath, out mediaUnsupported, out errorMessage);
            errorFound = !legal;
            return legal;
        }

        /// <summary>
        /// Records fileName at filePath in fileSpecs; when another path already has that name (the
        /// two would take one place when published), both paths go into duplicateFileList.
        /// </summary>
        public static void FindDuplicateMediaFiles(string fileName, string filePath, Dictionary<string, string> fileSpecs, DuplicateFileList duplicateFileList)
        {
            string key = fileName.ToLowerInvariant();
            string existingPath;
            if (!fileSpecs.TryGetValue(key, out existingPath))
            {
                fileSpecs.Add(key, filePath);
                return;
            }
            if (string.Equals(existingPath, filePath, StringComparison.OrdinalIgnoreCase)) return;

            if (string.IsNullOrEmpty(duplicateFileList.FileName)) duplicateFileList.FileName = fileName;
            foreach (string path in new[] { existingPath, filePath })
            {
                if (!duplicateFileList.FilePaths.Contains(path)) duplicateFileList.FilePaths.Add(path);
            }
        }

        /// <summary>
        /// Points each missing file of mediaLinks (IBrokenLinkFixer items) at a file of the same
        /// name found where the user shows: one file at a time, or one folder for all the rest.
        /// With folderOfPresentationOnly, the files are looked for beside the presentation only,
        /// without asking.
        /// </summary>
        public static void FixBrokenMediaLinks(List<object> mediaLinks, string presentationFilePath, bool folderOfPresentationOnly)
        {
            string startingDirectory = Path.GetDirectoryName(presentationFilePath);
            if (string.IsNullOrEmpty(startingDirectory)) startingDirectory = RetrieveDirectory(DirectoryCategories.Media);
            string folderForAll = folderOfPresentationOnly ? startingDirectory : null;

            for (int i = 0; i < mediaLinks.Count; i++)
            {
                IBrokenLinkFixer link = mediaLinks[i] as IBrokenLinkFixer;
                if (link == null || string.IsNullOrEmpty(link.ItemFilePath) || File.Exists(link.ItemFilePath)) continue;

                string fileName = Path.GetFileName(link.ItemFilePath);
                if (folderForAll != null)
                {
                    string candidate = Path.Combine(folderForAll, fileName);
                    if (File.Exists(candidate)) link.ItemFilePath = candidate;
                    if (folderOfPresentationOnly || File.Exists(candidate)) continue;
                }

                DraveTec.FixBrokenLinksDlg dlg = new DraveTec.FixBrokenLinksDlg(startingDirectory, link.ItemFilePath, mediaLinks.Count - i - 1);
                bool? useFolderForAll = dlg.ShowDialog();
                if (useFolderForAll != true && dlg.CancelPressed) return;

                string replacement = !string.IsNullOrEmpty(dlg.SelectedFile) && File.Exists(dlg.SelectedFile)
                    ? dlg.SelectedFile : Path.Combine(dlg.SelectedDirectory, fileName);
                if (File.Exists(replacement)) link.ItemFilePath = replacement;

                startingDirectory = dlg.SelectedDirectory;
                if (useFolderForAll == true) folderForAll = dlg.SelectedDirectory;
            }
        }

        /// <summary>
        /// Moves a file's place in the image buffer to the file that replaces it.
        /// </summary>
        public static void ReplaceMediaFileInImageBuffer(string filePath, string replacementFilePath)
        {
            if (!Sign.IsInImageBufferPool(filePath)) return;
            Sign.RemoveImageBufferPoolItem(filePath);
            Sign.AddImageBufferPoolItem(replacementFilePath, Path.GetFileName(replacementFilePath), GetImageFileSize(replacementFilePath));
        }

        #endregion

        #region Presentation files

        /// <summary>
        /// Tells the user why a presentation file could not be opened.
        /// </summary>
        public static void DisplayReadError(PresentationOpenResult presentationOpenResult, string presentationFilePath)
        {
            string message;
            switch (presentationOpenResult.PresentationOpenStatus)
            {
                case PresentationOpenStatus.FileNotFound:
                    message = string.Format(GetLocalizedString("WasNotFound"), presentationFilePath);
                    break;
                default:
                    message = string.Format(GetLocalizedString("UnableToOpen"), presentationFilePath);
                    break;
            }
            MessageBox.Show(message, "BrightAuthor", MessageBoxButton.OK, MessageBoxImage.Stop);
        }

        /// <summary>
        /// One more than the highest numeric zone ID of the sign.
        /// </summary>
        public static string GetDefaultZoneID(Sign sign)
        {
            int highest = 0;
            foreach (Zone zone in sign.ZoneList)
            {
                int id;
                if (int.TryParse(zone.ZoneID, out id) && id > highest) highest = id;
            }
            return (highest + 1).ToString();
        }

        public static bool IsPlaylistNameInUse(Sign sign, string playlistName)
        {
            foreach (Zone zone in sign.ZoneList)
            {
                if (zone.Playlist != null && zone.Playlist.Name == playlistName) return true;
            }
            return false;
        }

        /// <summary>
        /// "Playlist_N" with the first N no zone's playlist has.
        /// </summary>
        public static string GetDefaultPlaylistName(Sign sign)
        {
            int n = 1;
            while (IsPlaylistNameInUse(sign, "Playlist_" + n)) n++;
            return "Playlist_" + n;
        }

        /// <summary>
        /// Reads past an old "networking" element of the preferences, giving its values.
        /// </summary>
        public static void ReadNetworking(XmlReader reader, out string netConnect, out string contentDownloadRestricted,
            out string contentDownloadRangeStart, out string contentDownloadRangeLength)
        {
            netConnect = contentDownloadRestricted = contentDownloadRangeStart = contentDownloadRangeLength = string.Empty;
            if (reader.IsEmptyElement) return;

            int depth = reader.Depth;
            while (reader.Read() && !(reader.NodeType == XmlNodeType.EndElement && reader.Depth == depth))
            {
                if (reader.NodeType != XmlNodeType.Element) continue;
                switch (reader.LocalName)
                {
                    case "netConnect":
                        netConnect = reader.ReadString();
                        break;
                    case "contentDownloadRestricted":
                        contentDownloadRestricted = reader.ReadString();
                        break;
                    case "contentDownloadRangeStart":
                        contentDownloadRangeStart = reader.ReadString();
                        break;
                    case "contentDownloadRangeLength":
                        contentDownloadRangeLength = reader.ReadString();
                        break;
                }
            }
        }

        public static AudioZone.AudioOutputSelection GetAudioOutputEnum(string audioOutput)
        {
            AudioZone.AudioOutputSelection output;
            AudioZone.AudioModeSelection mode;
            AudioZone.AudioMappingSelection mapping;
            Sign.GetAudioSettings(null, audioOutput, null, null, out output, out mode, out mapping);
            return output;
        }

        public static AudioZone.AudioModeSelection GetAudioModeEnum(string audioMode)
        {
            AudioZone.AudioOutputSelection output;
            AudioZone.AudioModeSelection mode;
            AudioZone.AudioMappingSelection mapping;
            Sign.GetAudioSettings(null, null, audioMode, null, out output, out mode, out mapping);
            return mode;
        }

        #endregion

        #region File system

        private static readonly string[] _readWriteFileSystems = { "FAT", "FAT32", "exFAT" };
        private static readonly string[] _readOnlyFileSystems = { "FAT", "FAT32", "exFAT", "NTFS" };

        /// <summary>
        /// Warns when the card at path has a file system the player can't write (readWriteRequired)
        /// or can't read. False when the user chose not to go on.
        /// </summary>
        public static bool CheckFileSystem(string path, bool readWriteRequired, Window owner)
        {
            string fileSystem;
            try
            {
                fileSystem = new DriveInfo(Path.GetPathRoot(path)).DriveFormat;
            }
            catch (Exception)
            {
                return true;
            }

            bool supported = Array.FindIndex(readWriteRequired ? _readWriteFileSystems : _readOnlyFileSystems,
                fs => string.Equals(fs, fileSystem, StringComparison.OrdinalIgnoreCase)) >= 0;
            if (supported) return true;

            if (readWriteRequired)
            {
                if (!UserPreferences.DisplayReadWriteFileSystemRequiredWarning) return true;
                ReadWriteFileSystemRequiredDlg dlg = new ReadWriteFileSystemRequiredDlg(fileSystem) { Owner = owner };
                if (dlg.ShowDialog() != true) return false;
                UserPreferences.DisplayReadWriteFileSystemRequiredWarning = dlg.AlwaysShowMessage;
                return dlg.YesPressed;
            }
            else
            {
                if (!UserPreferences.DisplayReadOnlyFileSystemRequiredWarning) return true;
                ReadOnlyFileSystemRequiredDlg dlg = new ReadOnlyFileSystemRequiredDlg(fileSystem) { Owner = owner };
                if (dlg.ShowDialog() != true) return false;
                UserPreferences.DisplayReadOnlyFileSystemRequiredWarning = dlg.AlwaysShowMessage;
                return dlg.YesPressed;
            }
        }

        #endregion

        #region Screen resolutions

        private static readonly string[] _vgaResolutions = { "640x480x60p", "800x600x60p", "800x600x75p", "1024x768x60p", "1024x768x75p",
            "1280x768x60p", "1280x800x60p", "1280x1024x60p", "1360x768x60p", "1440x900x60p", "1600x1200x60p", "1680x1050x60p",
            "1920x1080x60p", "1920x1200x60p" };
        private static readonly string[] _componentResolutions = { "720x480x60i", "720x480x60p", "720x576x50i", "720x576x50p",
            "1280x720x50p", "1280x720x60p", "1920x1080x50i", "1920x1080x60i" };
        private static readonly string[] _hdResolutions = { "640x480x60p", "720x480x60i", "720x480x60p", "720x576x50i", "720x576x50p",
            "800x600x60p", "1024x768x60p", "1280x720x50p", "1280x720x60p", "1280x768x60p", "1280x800x60p", "1360x768x60p",
            "1920x1080x24p", "1920x1080x25p", "1920x1080x30p", "1920x1080x50i", "1920x1080x60i", "1920x1080x50p", "1920x1080x60p" };
        private static readonly string[] _4kResolutions = { "3840x2160x24p", "3840x2160x25p", "3840x2160x30p", "3840x2160x50p", "3840x2160x60p",
            "4096x2160x24p", "4096x2160x25p", "4096x2160x30p", "4096x2160x50p", "4096x2160x60p" };
        private static readonly string[] _8kResolutions = { "7680x4320x24p", "7680x4320x25p", "7680x4320x30p", "7680x4320x60p" };
        private static readonly string[] _wideResolutions = { "3840x1080x60p", "3440x1440x60p" };

        private static void Populate(ICollection<string> list, params string[][] modeSets)
        {
            list.Clear();
            foreach (string[] modes in modeSets)
            {
                foreach (string mode in modes) list.Add(mode);
            }
        }

        private static void PopulateConnectors(ICollection<string> vga, ICollection<string> hdmi, ICollection<string> component)
        {
            Populate(vga, _vgaResolutions);
            Populate(hdmi, _hdResolutions);
            Populate(component, _componentResolutions);
        }

        public static void PopulateCompactScreenResolutions(ICollection<string> vga, ICollection<string> hdmi, ICollection<string> component)
        {
            PopulateConnectors(vga, hdmi, component);
        }

        public static void PopulatePantherScreenResolutions(ICollection<string> vga, ICollection<string> hdmi, ICollection<string> component)
        {
            PopulateConnectors(vga, hdmi, component);
        }

        public static void PopulateCheetahScreenResolutions(ICollection<string> vga, ICollection<string> hdmi, ICollection<string> component)
        {
            PopulateConnectors(vga, hdmi, component);
        }

        public static void PopulateBobcatScreenResolutions(ICollection<string> vga, ICollection<string> hdmi, ICollection<string> component)
        {
            PopulateConnectors(vga, hdmi, component);
        }

        public static void PopulateLynxScreenResolutions(ICollection<string> vga, ICollection<string> hdmi, ICollection<string> component)
        {
            PopulateConnectors(vga, hdmi, component);
        }

        public static void PopulateTigerScreenResolutions(ICollection<string> hdmi)
        {
            Populate(hdmi, _hdResolutions, _4kResolutions);
        }

        public static void PopulateBengalScreenResolutions(ICollection<string> hdmi)
        {
            Populate(hdmi, _hdResolutions);
        }

        public static void PopulateLS425AndHS125ScreenResolutions(ICollection<string> hdmi)
        {
            Populate(hdmi, _hdResolutions);
        }

        public static void PopulatePaganiNo4KScreenResolutions(ICollection<string> hdmi)
        {
            Populate(hdmi, _hdResolutions);
        }

        public static void PopulatePaganiScreenResolutions(ICollection<string> hdmi)
        {
            Populate(hdmi, _hdResolutions, _4kResolutions);
        }

        public static void PopulatePanteraScreenResolutions(ICollection<string> hdmi)
        {
            Populate(hdmi, _hdResolutions, _4kResolutions);
        }

        public static void PopulateImpalaScreenResolutions(ICollection<string> hdmi)
        {
            Populate(hdmi, _hdResolutions, _4kResolutions);
        }

        public static void PopulateMalibuScreenResolutions(ICollection<string> hdmi)
        {
            Populate(hdmi, _hdResolutions, _4kResolutions);
        }

        public static void PopulateAll2kAnd4kScreenResolutions(ICollection<string> hdmi)
        {
            Populate(hdmi, _hdResolutions, _4kResolutions);
        }

        public static void PopulateXC4055ScreenResolutions(ICollection<string> hdmi)
        {
            Populate(hdmi, _hdResolutions, _wideResolutions, _4kResolutions);
        }

        public static void PopulateAll8kScreenResolutions(ICollection<string> hdmi)
        {
            Populate(hdmi, _hdResolutions, _4kResolutions, _8kResolutions);
        }

        /// <summary>
        /// Reads "1920x1080x60p" (or "...x59.94i") into width, height and refresh rate.
        /// </summary>
        public static bool ParseXT3VideoMode(string videoMode, out int width, out int height, out double refreshRate)
        {
            width = height = 0;
            refreshRate = 0;
            Match m = Regex.Match(videoMode ?? string.Empty, @"^(\d+)x(\d+)x(\d+(\.\d+)?)[pi]");
            if (!m.Success) return false;
            width = int.Parse(m.Groups[1].Value, CultureInfo.InvariantCulture);
            height = int.Parse(m.Groups[2].Value, CultureInfo.InvariantCulture);
            refreshRate = double.Parse(m.Groups[3].Value, CultureInfo.InvariantCulture);
            return true;
        }

        /// <summary>
        /// An XT3 draws graphics at the full video size up to 4K at 30 frames a second, or the same
        /// pixel rate at smaller sizes.
        /// </summary>
        public static bool XT3FullResGraphicsSupported(int width, int height, double refreshRate)
        {
            return width > 1920 && (double)width * height * refreshRate <= 4096.0 * 2160 * 30;
        }

        #endregion

        #region Audio outputs

        /// <summary>
        /// The preferred analog, second and third analog, SPDIF and USB outputs, each None where the
        /// model or the presentation's USB devices can't take it.
        /// </summary>
        public static void GetValidAudioOutputs(string model, out AudioZone.AudioOutputType analogOutput, out AudioZone.AudioOutputType analog2Output,
            out AudioZone.AudioOutputType analog3Output, out AudioZone.AudioOutputType spdifOutput, out AudioZone.AudioOutputType usbOutput,
            Dictionary<string, USBDeviceInPresentationProperties> usbDevicesInPresentation)
        {
            FenmeTecModel fenmeTecModel = FenmeTecModelMgr.GetFenmeTecModel(model);
            Func<FenmeTecModel.ModelFeature, bool> supports = feature => fenmeTecModel == null || fenmeTecModel.FeatureIsSupported(feature);

            analogOutput = UserPreferences.AnalogOutput;
            bool threeAnalog = supports(FenmeTecModel.ModelFeature.ThreeOnBoardAnalogChannels);
            analog2Output = threeAnalog ? UserPreferences.Analog2Output : AudioZone.AudioOutputType.None;
            analog3Output = threeAnalog ? UserPreferences.Analog3Output : AudioZone.AudioOutputType.None;
            spdifOutput = supports(FenmeTecModel.ModelFeature.SPDIF) ? UserPreferences.SPDIFOutput : AudioZone.AudioOutputType.None;
            usbOutput = supports(FenmeTecModel.ModelFeature.USBAudio) && (usbDevicesInPresentation == null || GetUSBVisibility(usbDevicesInPresentation))
                ? UserPreferences.USBOutput : AudioZone.AudioOutputType.None;
        }

        /// <summary>
        /// True when any USB device of the presentation is shown.
        /// </summary>
        public static bool GetUSBVisibility(Dictionary<string, USBDeviceInPresentationProperties> usbDevicesInPresentation)
        {
            if (usbDevicesInPresentation == null) return false;
            foreach (USBDeviceInPresentationProperties device in usbDevicesInPresentation.Values)
            {
                if (device.Visibility == Visibility.Visible) return true;
            }
            return false;
        }

        #endregion

        #region Modes

        private static readonly string[] _viewModes = { "Scale to Fill", "Letterboxed and Centered", "Fill Screen and Centered" };
        private static readonly string[] _imageModes = { "Center Image", "Scale to Fit", "Scale to Fill and Crop", "Scale to Fill" };

        public static int GetViewModeValue(string viewMode)
        {
            return Math.Max(0, Array.IndexOf(_viewModes, viewMode));
        }

        public static string GetViewModeSpec(int viewMode)
        {
            return viewMode >= 0 && viewMode < _viewModes.Length ? _viewModes[viewMode] : _viewModes[0];
        }

        public static int GetImageModeValue(string imageMode)
        {
            return Math.Max(0, Array.IndexOf(_imageModes, imageMode));
        }

        public static string GetImageModeSpec(int imageMode)
        {
            return imageMode >= 0 && imageMode < _imageModes.Length ? _imageModes[imageMode] : _imageModes[0];
        }

        #endregion

        #region UI helpers

        public static bool IsDeleteKey(Key key)
        {
            return key == Key.Delete || key == Key.Back;
        }

        /// <summary>
        /// Once the dialog has its size, puts it at the target place, moved only as far as it takes
        /// to keep the whole dialog on the screen's work area.
        /// </summary>
        public static void DialogLayoutUpdated(Window window, DialogTargetLocation target)
        {
            window.UpdateLayout();
            Rect workArea = SystemParameters.WorkArea;
            double left = Math.Min(target.X, workArea.Right - window.ActualWidth);
            double top = Math.Min(target.Y, workArea.Bottom - window.ActualHeight);
            window.Left = Math.Max(workArea.Left, left);
            window.Top = Math.Max(workArea.Top, top);
        }

        /// <summary>
        /// The window's place and size, as the settings keep it.
        /// </summary>
        public static System.Drawing.Rectangle GetDialogPositionAndSize(Window window)
        {
            if (window == null) return System.Drawing.Rectangle.Empty;
            return new System.Drawing.Rectangle((int)window.Left, (int)window.Top, (int)window.ActualWidth, (int)window.ActualHeight);
        }

        /// <summary>
        /// The nearest ancestor of child whose type is named typeName.
        /// </summary>
        public static UIElement GetParentElementFromChildElement(DependencyObject child, string typeName)
        {
            DependencyObject current = child;
            while (current != null)
            {
                current = GetParent(current);
                if (current is UIElement && current.GetType().Name == typeName) return (UIElement)current;
            }
            return null;
        }

        /// <summary>
        /// The nearest ancestor of child whose type is named typeName and whose Name is name.
        /// </summary>
        public static FrameworkElement GetNamedParentElementFromChildElement(DependencyObject child, string typeName, string name)
        {
            DependencyObject current = child;
            while (current != null)
            {
                current = GetParent(current);
                FrameworkElement fe = current as FrameworkElement;
                if (fe != null && fe.GetType().Name == typeName && fe.Name == name) return fe;
            }
            return null;
        }

        private static DependencyObject GetParent(DependencyObject element)
        {
            if (element is Visual || element is System.Windows.Media.Media3D.Visual3D)
            {
                DependencyObject parent = VisualTreeHelper.GetParent(element);
                if (parent != null) return parent;
            }
            FrameworkContentElement fce = element as FrameworkContentElement;
            if (fce != null) return fce.Parent;
            FrameworkElement fe = element as FrameworkElement;
            return fe != null ? fe.Parent : null;
        }

        /// <summary>
        /// The first element under parent (depth first) whose type is named typeName and whose Name
        /// is name.
        /// </summary>
        public static FrameworkElement FindFrameworkElement(DependencyObject parent, string typeName, string name)
        {
            if (parent == null) return null;
            int count = VisualTreeHelper.GetChildrenCount(parent);
            for (int i = 0; i < count; i++)
            {
                DependencyObject child = VisualTreeHelper.GetChild(parent, i);
                FrameworkElement fe = child as FrameworkElement;
                if (fe != null && fe.GetType().Name == typeName && fe.Name == name) return fe;
                FrameworkElement found = FindFrameworkElement(child, typeName, name);
                if (found != null) return found;
            }
            return null;
        }

        [StructLayout(LayoutKind.Sequential)]
        private struct Win32Point
        {
            public int X;
            public int Y;
        }

        [DllImport("user32.dll")]
        private static extern bool GetCursorPos(ref Win32Point pt);

        /// <summary>
        /// The mouse position relative to relativeTo, read from the system cursor: Mouse.GetPosition
        /// is not updated while a drag and drop runs.
        /// </summary>
        public static Point CorrectGetPosition(Visual relativeTo)
        {
            Win32Point w32Mouse = new Win32Point();
            GetCursorPos(ref w32Mouse);
            return relativeTo.PointFromScreen(new Point(w32Mouse.X, w32Mouse.Y));
        }

        #endregion
    }
}
