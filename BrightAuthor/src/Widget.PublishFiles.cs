/*
 * Adds the widget's font file and background bitmap to a publish list as local files, and checks
 * the font file's name against the other media for duplicates.
 */
using System.Collections.Generic;
using System.IO;

namespace BrightAuthor
{
    /// <summary>
    /// Widget's part in publishing: a font file and a background bitmap go with the presentation.
    /// </summary>
    public partial class Widget
    {
        public void Publish(List<PublishFile> publishFiles)
        {
            // The font only counts when FontIsFile is true, so the system font gives "" and is
            // skipped along with an empty bitmap. For example, font "System" with bitmap
            // "C:\bg\clock.png" adds one entry named "clock.png".
            foreach (string filePath in new[] { FontIsFile ? _font : "", BackgroundBitmapFile })
            {
                if (filePath == "")
                    continue;

                publishFiles.Add(new PublishFile
                {
                    FileName = Path.GetFileName(filePath),
                    FileNameWithoutSuffix = Path.GetFileName(filePath),
                    FilePath = filePath,
                    FileIsLocal = true
                });
            }
        }

        public void FindDuplicateMediaFiles(Dictionary<string, string> fileSpecs, DuplicateFileList duplicateFileList)
        {
            // Only the font file is checked here; the background bitmap is not passed.
            if (FontIsFile)
                BrightAuthorUtils.FindDuplicateMediaFiles(Path.GetFileName(_font), _font, fileSpecs, duplicateFileList);
        }
    }
}
