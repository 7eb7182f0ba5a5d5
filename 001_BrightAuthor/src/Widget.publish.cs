using System.Collections.Generic;
using System.IO;

namespace BrightAuthor
{
    /// <summary>
    /// Widget's part in publishing: a font file goes with the presentation.
    /// </summary>
    public partial class Widget
    {
        public void Publish(List<PublishFile> publishFiles)
        {
            if (!FontIsFile)
                return;

            publishFiles.Add(new PublishFile
            {
                FileName = Path.GetFileName(_font),
                FileNameWithoutSuffix = Path.GetFileName(_font),
                FilePath = _font,
                FileIsLocal = true
            });
        }

        public void FindDuplicateMediaFiles(Dictionary<string, string> fileSpecs, DuplicateFileList duplicateFileList)
        {
            if (FontIsFile)
                BrightAuthorUtils.FindDuplicateMediaFiles(Path.GetFileName(_font), _font, fileSpecs, duplicateFileList);
        }
    }
}
