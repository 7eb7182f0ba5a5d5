using System;
using System.Collections.Generic;
using System.IO;
using BrightAuthor;
using Xunit;

namespace BrightAuthor.Tests
{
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
                Assert.Equal(new[] { Path.Combine(movedTo, "data.txt"), present }, read.AdditionalFilesToPublish);
            }
            finally
            {
                Sign.CurrentSign = null;
                Directory.Delete(dir, true);
            }
        }

        [Fact]
        public void ReplacedFileIsSwappedInEveryItemThatUsesItAndOnlyThere()
        {
            string a = Path.Combine("old", "a.jpg"), b = Path.Combine("old", "b.jpg"), c = Path.Combine("old", "c.jpg");
            string a2 = Path.Combine("new", "a2.jpg"), c2 = Path.Combine("new", "c2.jpg");
            Sign sign = new Sign("Lobby", "XT1144", "1920x1080x60p", "HDMI", MonitorOrientation.Landscape, "noOverscan");
            FilePlaylistItem[] items = new FilePlaylistItem[4];
            string[] paths = { a, b, a, c };
            for (int i = 0; i < items.Length; i++)
            {
                items[i] = new FilePlaylistItem { FilePath = paths[i], FileName = Path.GetFileName(paths[i]) };
                if (i % 2 == 0)
                {
                    Zone zone = new Zone("Zone" + i, 0, 0, 100, 100, "Images", (i + 1).ToString());
                    zone.AddNewPlaylist("Playlist_" + i);
                    sign.ZoneList.Add(zone);
                }
                sign.ZoneList[sign.ZoneList.Count - 1].Playlist.Items.Add(items[i]);
            }

            // b.jpg was listed but given no replacement; c.jpg was not listed
            sign.ReplaceMediaFiles(new Dictionary<string, string> { { a, a2 }, { b, "" } }, false, "_v2");

            Assert.Equal(new[] { a2, b, a2, c }, Array.ConvertAll(items, it => it.FilePath));
            Assert.Equal(new[] { "a2.jpg", "b.jpg", "a2.jpg", "c.jpg" }, Array.ConvertAll(items, it => it.FileName));
            Assert.Equal(new[] { "_v2", "_v2", "_v2", "" }, Array.ConvertAll(items, it => it.FileNameSuffix));

            // with state names preserved the item keeps its name, only the file changes
            sign.ReplaceMediaFiles(new Dictionary<string, string> { { c, c2 } }, true, "");
            Assert.Equal(new[] { c2, "c.jpg" }, new[] { items[3].FilePath, items[3].FileName });
        }
    }
}
