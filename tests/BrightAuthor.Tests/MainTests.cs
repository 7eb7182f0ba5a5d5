/*
 * Unit tests for the static helpers in BrightAuthorUtils and FilterUtils, the registry-backed
 * RecentFileList, copying and comparing of localization resources, default zone and playlist
 * naming, text search in the presentation tree, reading preference blocks from XML, and the time
 * zone data bound in App.xaml. Each test builds its own input. The zone tests share SignWithZones,
 * and the App.xaml test finds the source tree through SourceFile. The recent-file test works in a
 * registry key of its own and deletes it afterwards.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BrightAuthor;
using Xunit;

namespace BrightAuthor.Tests
{
    public class MainTests
    {
        [Fact]
        public void LocalizedStringComesFromTheShippedTableAndFallsBackToTheKey()
        {
            // The delete prompts join two strings: "these N items?" or a name with its "?".
            Assert.Equal("Are you sure you want to delete these 2 items?", string.Format(BrightAuthorUtils.GetLocalizedString("ConfirmDeleteFile"),
                string.Format(BrightAuthorUtils.GetLocalizedString("TheseItems"), 2)));
            // GetLocalizedString returns the key itself when the table has no entry for it.
            Assert.Equal("NoSuchKeyAnywhere", BrightAuthorUtils.GetLocalizedString("NoSuchKeyAnywhere"));
            // ZoneTemplate keeps a template name whose text is empty (not found)
            Assert.Equal(string.Empty, BrightAuthorUtils.TryGetLocalizedString("NoSuchKeyAnywhere"));
        }

        [Fact]
        public void EveryFormattedStringTakesItsArguments()
        {
            // VideoWallScreen takes one argument and PlayFileDuplicateKeyFound takes three, filled
            // into the text in the order they are passed.
            Assert.Equal("Screen 3", string.Format(BrightAuthorUtils.GetLocalizedString("VideoWallScreen"), 3));
            Assert.Equal("The key k is used by a and b. Continue?",
                string.Format(BrightAuthorUtils.GetLocalizedString("PlayFileDuplicateKeyFound"), "k", "a", "b"));
        }

        [Fact]
        public void FileTypesAreToldByExtensionAlsoInUrls()
        {
            // Extension matching ignores case, so .JPG counts as an image, and a URL's query
            // string is not treated as part of the extension.
            Assert.True(BrightAuthorUtils.IsImageFile(@"C:\media\Photo.JPG"));
            Assert.True(BrightAuthorUtils.IsVideoFile("http://host/clip.mp4?token=1"));
            Assert.True(BrightAuthorUtils.IsAudioFile("song.mp3"));
            // An audio extension is not also a video one, and an empty path matches no type.
            Assert.False(BrightAuthorUtils.IsVideoFile("song.mp3"));
            Assert.False(BrightAuthorUtils.IsImageFile(""));
        }

        [Fact]
        public void SuffixGoesBeforeTheExtensionAndLongPathsKeepRootAndEnd()
        {
            // The suffix is inserted before the extension, and an empty suffix returns the name
            // unchanged.
            Assert.Equal("name_1.jpg", BrightAuthorUtils.AppendSuffixToFileName("name.jpg", "_1"));
            Assert.Equal("name.jpg", BrightAuthorUtils.AppendSuffixToFileName("name.jpg", ""));

            string path = "/media/a/very/long/folder/name/file.mp4";
            // With a 24-character limit the 39-character path must be cut, yet the result still
            // ends with the file name; a limit of 100 leaves the path as it is.
            string shortened = BrightAuthorUtils.GetShortenedFileName(path, 24);
            Assert.True(shortened.Length <= 24);
            Assert.EndsWith("file.mp4", shortened);
            Assert.Equal(path, BrightAuthorUtils.GetShortenedFileName(path, 100));
        }

        [Fact]
        public void AutorunVersionPacksMajorMinorBuild()
        {
            // 395297 equals 6 × 65536 + 8 × 256 + 33. In the same way 6.10.1 gives 395777 and
            // 6.9.200 gives 395720, so a higher minor part outranks any build; an empty string
            // gives 0.
            Assert.Equal(395297, BrightAuthorUtils.CalculateAutorunVersion("6.8.33"));
            Assert.True(BrightAuthorUtils.CalculateAutorunVersion("6.10.1") > BrightAuthorUtils.CalculateAutorunVersion("6.9.200"));
            Assert.Equal(0, BrightAuthorUtils.CalculateAutorunVersion(""));
        }

        [Fact]
        public void DirectoryIsRememberedPerCategory()
        {
            string dir = System.IO.Path.GetTempPath();
            BrightAuthorUtils.SetDirectory(BrightAuthorUtils.DirectoryCategories.Fonts, dir);
            Assert.Equal(dir, BrightAuthorUtils.RetrieveDirectory(BrightAuthorUtils.DirectoryCategories.Fonts));
            string file = System.IO.Path.Combine(dir, "missing.ttf");
            // For a file that does not exist, FindInitialDirectory still returns the file's
            // folder; with an empty path it falls back to the default passed as the second
            // argument.
            Assert.Equal(System.IO.Path.GetDirectoryName(file), BrightAuthorUtils.FindInitialDirectory(file, "other"));
            Assert.Equal("other", BrightAuthorUtils.FindInitialDirectory("", "other"));
        }

        [Fact]
        public void RecentFilesKeepTheLastOpenedFirstWithoutRepeats()
        {
            // A fresh GUID-named key under HKEY_CURRENT_USER keeps this list apart from any other,
            // and the key is deleted at the end.
            string key = @"Software\BrightAuthorTests\" + Guid.NewGuid().ToString("N");
            RecentFileList list = new RecentFileList(key, "p");
            list.InsertFile(@"C:\a.bpf", 3);
            list.InsertFile(@"C:\b.bpf", 3);
            list.InsertFile(@"C:\c.bpf", 3);
            // This path differs from C:\a.bpf only in case, so it counts as the same file. The
            // earlier entry is dropped and this spelling moves to the top, instead of a fourth
            // entry being added.
            list.InsertFile(@"c:\A.BPF", 3);
            // With a limit of 3 the list is A, c, b before this call, so inserting d pushes out b,
            // the oldest entry.
            list.InsertFile(@"C:\d.bpf", 3);
            Assert.Equal(new[] { @"C:\d.bpf", @"c:\A.BPF", @"C:\c.bpf" }, list.RecentFiles(3));

            // Removal also ignores case, so C:\D.bpf removes C:\d.bpf and the remaining entries
            // keep their order.
            list.RemoveFile(@"C:\D.bpf", 3);
            Assert.Equal(new[] { @"c:\A.BPF", @"C:\c.bpf" }, list.RecentFiles(3));
            Microsoft.Win32.Registry.CurrentUser.DeleteSubKeyTree(key, false);
        }

        [Fact]
        public void FilterIsSplitIntoTagOperatorAndQuotedValue()
        {
            // A quoted value stays one token, spaces included, and the tag keeps its angle
            // brackets; parentheses and a two-character operator such as >= become tokens of their
            // own.
            Assert.Equal(new[] { "<Region>", "IS", "'North America'" }, FilterUtils.SplitFilter("<Region> IS 'North America'"));
            Assert.Equal(new[] { "(", "<Size>", ">=", "10", ")" }, FilterUtils.SplitFilter("(<Size> >= 10)"));
        }

        [Fact]
        public void PrefixedLiteralAfterASpaceOrBracketAddsNoEmptyToken()
        {
            // The N prefix stays attached to its quoted literal whether a space or an opening
            // parenthesis comes before it, and commas become separate tokens.
            Assert.Equal(new[] { "<Region>", "IS", "N'North America'" }, FilterUtils.SplitFilter("<Region> IS N'North America'"));
            Assert.Equal(new[] { "<Region>", "IS", "IN", "(", "N'a'", ",", "N'b'", ")" }, FilterUtils.SplitFilter("<Region> IS IN (N'a', N'b')"));
        }

        [Fact]
        public void LongerOperatorsWinOverTheirPrefixes()
        {
            Func<string, FilterExpressionType> type = f => FilterUtils.GetExpressionType(FilterUtils.SplitFilter(f).ToList());
            // IS NOT IN THE RANGE, IS NOT IN and IS NOT share a prefix, so each filter must be
            // classed by the longest operator it holds. An operator outside the set, such as LIKE,
            // gives None, whose offset is -1.
            Assert.Equal(FilterExpressionType.IsNotInTheRange, type("<Size> IS NOT IN THE RANGE 1 AND 5"));
            Assert.Equal(FilterExpressionType.IsNotIn, type("<Size> IS NOT IN (1, 2)"));
            Assert.Equal(FilterExpressionType.IsNot, type("<Size> IS NOT 1"));
            Assert.Equal(FilterExpressionType.ContainsAll, type("<Tags> CONTAINS ALL ('a')"));
            Assert.Equal(FilterExpressionType.None, type("<Size> LIKE 1"));
            Assert.Equal(-1, FilterUtils.GetOffset(FilterExpressionType.None));
        }

        /// <summary>
        /// English formats and long month names used as the fixture for the copy test; fields not
        /// set here keep the type's defaults.
        /// </summary>
        private static LocalizationResources English()
        {
            return new LocalizationResources
            {
                LanguageKey = "eng", DateFormat = "%A %e %B %Y", TimeFormat = "%l:%M", AMFormat = "AM", PMFormat = "PM",
                JanLong = "January", FebLong = "February", MarLong = "March", AprLong = "April", MayLong = "May", JunLong = "June",
                JulLong = "July", AugLong = "August", SepLong = "September", OctLong = "October", NovLong = "November", DecLong = "December"
            };
        }

        [Fact]
        public void LocalizationResourcesCopyIsEqualUntilOneFieldDiffers()
        {
            LocalizationResourcesDictionary d = new LocalizationResourcesDictionary();
            d.Add("eng", English());
            // Copy must produce separate LocalizationResources objects: changing MarLong in the
            // copy makes the dictionaries unequal and leaves the original at March.
            LocalizationResourcesDictionary copy = d.Copy();
            Assert.True(d.IsEqual(copy));

            copy["eng"].MarLong = "Mars";
            Assert.False(d.IsEqual(copy));
            Assert.Equal("March", d["eng"].MarLong);
        }

        /// <summary>
        /// Builds a Lobby sign with one zone per name. Zone i gets the id 2i+1 (1, 3, 5, …) and a
        /// playlist named Playlist_ followed by i+1.
        /// </summary>
        private static Sign SignWithZones(params string[] zoneNames)
        {
            Sign sign = new Sign("Lobby", "XT1144", "1920x1080x60p", "HDMI", MonitorOrientation.Landscape, "noOverscan");
            for (int i = 0; i < zoneNames.Length; i++)
            {
                Zone zone = new Zone(zoneNames[i], 0, 0, 100, 100, "Images", (i * 2 + 1).ToString());
                zone.AddNewPlaylist("Playlist_" + (i + 1));
                sign.ZoneList.Add(zone);
            }
            return sign;
        }

        [Fact]
        public void NewZoneAndPlaylistTakeTheFirstFreeIdAndName()
        {
            // The zones hold ids 1 and 3 and the expected new id is 4, not the unused 2.
            // Playlist_1 and Playlist_2 exist, so the next name is Playlist_3.
            Sign sign = SignWithZones("A", "B");
            Assert.Equal("4", BrightAuthorUtils.GetDefaultZoneID(sign));
            Assert.Equal("Playlist_3", BrightAuthorUtils.GetDefaultPlaylistName(sign));
            Assert.True(BrightAuthorUtils.IsPlaylistNameInUse(sign, "Playlist_2"));
        }

        [Fact]
        public void PresentationTreeSearchGoesBothWaysWrapsAndOpensTheFoundNode()
        {
            // SearchText matches zone names regardless of case, so VIDEO finds Video Main and
            // video side but not Ticker.
            BrightAuthor.TreeView.SignViewModel tree = new BrightAuthor.TreeView.SignViewModel(SignWithZones("Video Main", "Ticker", "video side"));
            tree.SearchText = "VIDEO";

            // Forward searches step from one match to the next and wrap from video side back to
            // Video Main; the backward search from Video Main wraps round to video side.
            Assert.True(tree.DoSearchText(false));
            Assert.Equal("Video Main", tree.selectedItem.BreadcrumbLabel);
            Assert.True(tree.DoSearchText(false));
            Assert.Equal("video side", tree.selectedItem.BreadcrumbLabel);
            Assert.True(tree.DoSearchText(false));
            Assert.Equal("Video Main", tree.selectedItem.BreadcrumbLabel);
            Assert.True(tree.DoSearchText(true));
            Assert.Equal("video side", tree.selectedItem.BreadcrumbLabel);
            // The found node is selected and the tree expanded, and its breadcrumb runs from the
            // sign down to the zone.
            Assert.True(tree.selectedItem.IsSelected && tree.IsExpanded);
            Assert.Equal(new[] { "Lobby", "video side" }, tree.GetBreadcrumbList(tree.selectedItem).Select(n => n.BreadcrumbLabel));

            tree.SearchText = "nowhere";
            // With no match anywhere the search returns false.
            Assert.False(tree.DoSearchText(false));
        }

        [Fact]
        public void PreferenceBlocksReadBackAndLeaveTheNextElementToTheParser()
        {
            // Writes a preferences document holding a serial port block for port 1, then a
            // networking block with its own Volume element, then a top-level Volume of 42.
            System.IO.StringWriter text = new System.IO.StringWriter();
            using (System.Xml.XmlWriter writer = System.Xml.XmlWriter.Create(text))
            {
                writer.WriteStartElement("BrightAuthorUserPreferences");
                new SerialPortConfiguration { BaudRate = "9600", DataBits = "7", Parity = "E", StopBits = "2", Protocol = "Binary",
                    SendEol = "LF", ReceiveEol = "CRLF", InvertSignals = true }.WriteToXml(writer, 1);
                writer.WriteStartElement("networking");
                writer.WriteElementString("netConnect", "yes");
                writer.WriteElementString("Volume", "5");
                writer.WriteEndElement();
                writer.WriteElementString("Volume", "42");
                writer.WriteEndElement();
            }

            SerialPortConfiguration port = null;
            int portNumber = -1;
            // s1, s2 and s3 receive ReadNetworking's other outputs, which this test does not
            // check.
            string netConnect = null, volume = null, s1, s2, s3;
            System.Xml.XmlReader reader = System.Xml.XmlReader.Create(new System.IO.StringReader(text.ToString()));
            // Each block reader must stop at its own end element. If ReadXml or ReadNetworking
            // read past it, the next Read would skip the top-level Volume, leaving volume null or
            // the networking block's 5.
            while (reader.Read())
            {
                if (reader.NodeType != System.Xml.XmlNodeType.Element) continue;
                if (reader.LocalName == "SerialPortConfiguration") port = SerialPortConfiguration.ReadXml(reader, out portNumber);
                else if (reader.LocalName == "networking") BrightAuthorUtils.ReadNetworking(reader, out netConnect, out s1, out s2, out s3);
                else if (reader.LocalName == "Volume") volume = reader.ReadString();
            }

            Assert.Equal(1, portNumber);
            Assert.Equal(new object[] { "9600", "7", "E", "2", "Binary", "LF", "CRLF", true },
                new object[] { port.BaudRate, port.DataBits, port.Parity, port.StopBits, port.Protocol, port.SendEol, port.ReceiveEol, port.InvertSignals });
            Assert.Equal("yes", netConnect);
            Assert.Equal("42", volume);
        }

        [Fact]
        public void TimeZoneListsBindUnderTheProvidersTimezonesNodeInTheOrderTheDialogsIndex()
        {
            // App.xaml's xmlTimezoneData, read with its XPath and then with the combo boxes' XPath
            string appXaml = System.IO.Path.Combine(System.IO.Path.GetDirectoryName(SourceFile()), "..", "..", "BrightAuthor", "src", "App.xaml");
            // The path is built from this source file's compile-time location, so the test needs
            // the source tree in that place.
            System.Xml.XmlDocument doc = new System.Xml.XmlDocument();
            doc.Load(appXaml);
            System.Xml.XmlNamespaceManager ns = new System.Xml.XmlNamespaceManager(doc.NameTable);
            ns.AddNamespace("p", "http://schemas.microsoft.com/winfx/2006/xaml/presentation");
            ns.AddNamespace("x", "http://schemas.microsoft.com/winfx/2006/xaml");
            System.Xml.XmlElement provider = (System.Xml.XmlElement)doc.SelectSingleNode("//p:XmlDataProvider[@x:Key='xmlTimezoneData']", ns);
            System.Xml.XmlDocument data = new System.Xml.XmlDocument();
            // The provider's inline XData is loaded as a document of its own so that the
            // provider's XPath can run against it.
            data.LoadXml(provider.SelectSingleNode("x:XData", ns).InnerXml);

            // The provider's own XPath must select the timezones element.
            System.Xml.XmlNode timezones = data.SelectSingleNode(provider.GetAttribute("XPath"));
            Assert.Equal("timezones", timezones.Name);
            foreach (string dialog in new[] { "EditUnitDlg.xaml", "unitsetupdlg.xaml" })
            {
                string xaml = System.IO.File.ReadAllText(System.IO.Path.Combine(System.IO.Path.GetDirectoryName(appXaml), dialog));
                // The XPath is taken from the dialog's binding to xmlTimezoneData, up to the
                // closing brace.
                string xpath = System.Text.RegularExpressions.Regex.Match(xaml, @"StaticResource xmlTimezoneData\}, XPath=([^}]*)\}").Groups[1].Value;
                System.Xml.XmlNodeList listed = timezones.SelectNodes(xpath);
                Assert.True(listed.Count > 0, dialog);
                // Evaluated from the timezones node, each dialog's XPath must select every child
                // of it in document order, so the combo boxes' indices line up with the data.
                Assert.Equal(timezones.ChildNodes.Cast<System.Xml.XmlNode>(), listed.Cast<System.Xml.XmlNode>());
            }
        }

        /// <summary>
        /// CallerFilePath fills in this source file's path at compile time when no argument is
        /// passed.
        /// </summary>
        private static string SourceFile([System.Runtime.CompilerServices.CallerFilePath] string path = "")
        {
            return path;
        }
    }
}
