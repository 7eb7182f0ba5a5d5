/*
 * Checks that media links pointing at missing files can be repointed through the broken-link
 * fixers, and that the new paths survive a save and reload. The test builds a sign whose custom
 * autorun and one extra publish file sit under a folder that is never created.
 * FindBrokenMediaLinks collects the fixers, the test moves each one into another folder, and then
 * it writes the presentation and reads it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using BrightAuthor;
using Xunit;

namespace BrightAuthor.Tests
{
    /// <summary>
    /// Tests in this collection run one after another, because they set the static
    /// Sign.CurrentSign.
    /// </summary>
    [Collection("Sign.CurrentSign")]
    public class LibraryTests
    {
        [Fact]
        public void MovedFilesAreRelinkedAndSavedWithTheNewPaths()
        {
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            string movedTo = Path.Combine(dir, "moved");
            Directory.CreateDirectory(movedTo);
            try
            {
                Sign sign = new Sign("Lobby", "XT1144", "1920x1080x60p", "HDMI", MonitorOrientation.Landscape, "overscanActionSafe");
                sign.CustomAutorun = Path.Combine(dir, "gone", "autorun.brs");
                sign.AdditionalFilesToPublish.Add(Path.Combine(dir, "gone", "data.txt"));
                string present = Path.Combine(dir, "present.txt");
                File.WriteAllText(present, "x");
                sign.AdditionalFilesToPublish.Add(present);
                Sign.CurrentSign = sign;

                List<object> links = new List<object>();
                sign.FindBrokenMediaLinks(links);

                // Only the two missing paths are reported; present.txt exists, so it yields no
                // link.
                Assert.Equal(2, links.Count);
                foreach (IBrokenLinkFixer link in links)
                {
                    link.ItemFilePath = Path.Combine(movedTo, Path.GetFileName(link.ItemFilePath));
                }

                string path = Path.Combine(dir, "Lobby.bpf");
                sign.WriteToFile(path);
                PresentationOpenResult result = new PresentationOpenResult();
                Sign read = BrightAuthorUtils.ReadBSPFile(path, ref result);

                Assert.Equal(Path.Combine(movedTo, "autorun.brs"), read.CustomAutorun);
                // The repointed file keeps its place in the list, ahead of the untouched
                // present.txt.
                Assert.Equal(new[] { Path.Combine(movedTo, "data.txt"), present }, read.AdditionalFilesToPublish);
            }
            finally
            {
                Sign.CurrentSign = null;
                Directory.Delete(dir, true);
            }
        }
    }
}
