/*
 * Tests the Sign model. A presentation with six zones of different kinds is saved as a .bpf file
 * and read back, checked against the XML it produces, and copied for undo and compared. It also
 * serves as the static current sign for state-name checks and the image buffer pool. Further tests
 * cover rejected files, audio fallback per player model, portrait layout size and a CRC-16
 * routine. MakeSign builds a fresh sign on each call, so edits in one test never reach another.
 */
using System;
using System.IO;
using BrightAuthor;
using Xunit;

namespace BrightAuthor.Tests
{
    public class ModelTests
    {
        /// <summary>
        /// Zones in order: video-or-images Main, images Side with an interactive playlist and zoom
        /// 0.5, enhanced audio Music, background image Back with no playlist, ticker News and clock
        /// Clock. The tests reach zones by these indices.
        /// </summary>
        private static Sign MakeSign()
        {
            Sign sign = new Sign("Lobby", "XT1144", "1920x1080x60p", "HDMI", MonitorOrientation.Landscape, "overscanActionSafe");
            sign.GraphicsZOrder = Sign.GraphicsZOrderPosition.Back;
            sign.CustomAutorun = @"C:\autorun\custom.brs";
            sign.AdditionalFilesToPublish.Add(@"C:\extra\data.txt");
            // Index 0 is an output and indices 1 and 2 are inputs, which the round-trip test reads
            // back as FirstGPIOInput 1 and NumberOfGPIOInputs 2.
            sign.GPIOConfiguration = new[] { "output", "input", "input" };

            AudioZone.AudioOutputType none = AudioZone.AudioOutputType.None;
            AudioZone.AudioOutputType pcm = AudioZone.AudioOutputType.PCM;
            VideoOrImagesZone video = new VideoOrImagesZone("Main", 0, 0, 1280, 720, "VideoOrImages", "1", 2,
                AudioZone.AudioOutputSelection.AnalogAudio, AudioZone.AudioModeSelection.MixedDownToStereo, AudioZone.AudioMappingSelection.Audio2,
                pcm, none, none, pcm, AudioZone.AudioOutputType.PassThrough, none, none, none, none, none, none, none, none, none, none, none, none, none, none,
                AudioZone.AudioMixMode.Left, 1, "80", "70", "0", "100", "HDMI", "NTSC", "50", "50", "50", "0", false, false,
                MosaicDecoder.MaxContentResolution._HD);
            video.AddNewPlaylist("Main playlist");
            sign.ZoneList.Add(video);

            ImageZone images = new ImageZone("Side", 1280, 0, 640, 1080, "Images", "2", 3);
            images.AddNewPlaylist("Side playlist").IsInteractive = true;
            images.ZoomValue = 0.5;
            sign.ZoneList.Add(images);

            sign.ZoneList.Add(new EnhancedAudioZone("Music", 0, 0, 1920, 1080, "EnhancedAudio", "3",
                AudioZone.AudioOutputSelection.USBAudio, AudioZone.AudioModeSelection.MultichannelSurround, AudioZone.AudioMappingSelection.Audio1,
                none, none, none, none, none, pcm, none, none, none, none, none, none, none, none, none, none, none, none, none,
                AudioZone.AudioMixMode.Stereo, "60", "0", "100", 4));
            sign.ZoneList.Add(new BackgroundImageZone("Back", 0, 0, 1920, 1080, "BackgroundImage", "4"));

            TickerZone ticker = new TickerZone("News", 0, 980, 1920, 100, "Ticker", "5", new Widget("FFFFFF00", "FF000080", "System")
            {
                BackgroundBitmapFile = @"C:\art\band.png", StretchBackgroundBitmap = 1, SafeTextRegionX = "10", SafeTextRegionHeight = "80"
            });
            // The last argument comes back as the text widget's ScrollingMethod after a save and
            // reload.
            ticker.TextWidget = new TextWidget("2", "4", "0", "center", "3");
            ticker.ScrollSpeed = 30000;
            sign.ZoneList.Add(ticker);
            sign.ZoneList.Add(new ClockZone("Clock", 1600, 0, 320, 100, "Clock", "6", false, new Widget("FFFFFFFF", "00000000", "System"), "90"));
            return sign;
        }

        [Fact]
        public void PresentationFileReadsBackAnEqualSign()
        {
            Sign sign = MakeSign();
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bpf");
            try
            {
                // IsEqual compares the sign as a whole. The asserts below also check that zones
                // keep their concrete types and that values such as zoom and the GPIO counts
                // survive.
                sign.WriteToFile(path);

                PresentationOpenResult result = new PresentationOpenResult();
                Sign read = BrightAuthorUtils.ReadBSPFile(path, ref result);

                Assert.Equal(BrightAuthorUtils.PresentationOpenStatus.NoError, result.PresentationOpenStatus);
                Assert.True(sign.IsEqual(read));
                Assert.IsType<VideoOrImagesZone>(read.ZoneList[0]);
                Assert.IsType<BackgroundImageZone>(read.ZoneList[3]);
                Assert.Equal("3", ((TickerZone)read.ZoneList[4]).TextWidget.ScrollingMethod);
                Assert.False(((ClockZone)read.ZoneList[5]).DisplayTime);
                Assert.Equal(0.5, read.ZoneList[1].ZoomValue);
                Assert.Equal(1, read.FirstGPIOInput);
                Assert.Equal(2, read.NumberOfGPIOInputs);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void MosaicPresentationNamesTheDecoderOfEachVideoZone()
        {
            Sign sign = MakeSign();
            // With IsMosaic set, the file gains a mosaicDecoder block in meta, and the Main video
            // zone must name the same decoder.
            sign.IsMosaic = true;
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bpf");
            try
            {
                sign.WriteToFile(path);

                System.Xml.XmlDocument document = new System.Xml.XmlDocument();
                document.Load(path);
                string decoder = document.SelectSingleNode("/BrightAuthor/meta/mosaicDecoder/decoderName").InnerText;
                Assert.Equal(decoder, document.SelectSingleNode("//zone[name='Main']//mosaicDecoderName").InnerText);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void MissingAndMalformedFilesAreReportedAndGiveNoSign()
        {
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".bpf");
            PresentationOpenResult result = new PresentationOpenResult();
            // A path that does not exist gives null and FileNotFound, with the path itself as the
            // user data.
            Assert.Null(BrightAuthorUtils.ReadBSPFile(path, ref result));
            Assert.Equal(BrightAuthorUtils.PresentationOpenStatus.FileNotFound, result.PresentationOpenStatus);
            Assert.Equal(path, result.PresentationOpenUserData);

            try
            {
                // The same result object is reused, and each read sets its status anew. The three
                // files are XML cut off before its end, a document whose root is not BrightAuthor,
                // and an isMosaic value that is not a boolean; each one gives null and
                // InvalidFile.
                File.WriteAllText(path, "<BrightAuthor><meta><name>x</name>");
                Assert.Null(BrightAuthorUtils.ReadBSPFile(path, ref result));
                Assert.Equal(BrightAuthorUtils.PresentationOpenStatus.InvalidFile, result.PresentationOpenStatus);

                File.WriteAllText(path, "<schedule><meta/></schedule>");
                Assert.Null(BrightAuthorUtils.ReadBSPFile(path, ref result));
                Assert.Equal(BrightAuthorUtils.PresentationOpenStatus.InvalidFile, result.PresentationOpenStatus);

                File.WriteAllText(path, "<BrightAuthor><meta><isMosaic>perhaps</isMosaic></meta></BrightAuthor>");
                Assert.Null(BrightAuthorUtils.ReadBSPFile(path, ref result));
                Assert.Equal(BrightAuthorUtils.PresentationOpenStatus.InvalidFile, result.PresentationOpenStatus);
            }
            finally
            {
                File.Delete(path);
            }
        }

        [Fact]
        public void UndoSnapshotKeepsZonesAsTheyWereBeforeLaterEdits()
        {
            Sign sign = MakeSign();
            // Copy must reach into every zone. Renaming a zone or its playlist and removing a zone
            // from the original leave the snapshot with six zones and the old names, still equal
            // to a freshly built sign.
            Sign snapshot = sign.Copy();

            sign.ZoneList[1].Name = "Renamed";
            sign.ZoneList[0].Playlist.Name = "Changed";
            sign.ZoneList.RemoveAt(2);

            Assert.False(sign.IsEqual(snapshot));
            Assert.Equal(6, snapshot.ZoneList.Count);
            Assert.Equal("Side", snapshot.ZoneList[1].Name);
            Assert.Equal("Main playlist", snapshot.ZoneList[0].Playlist.Name);
            Assert.True(MakeSign().IsEqual(snapshot));

            // The presentation-wide sets are the snapshot's own too.
            sign = MakeSign();
            // Presentation identifiers and user-defined events are copied as well, so changing an
            // identifier's path or adding an event to the original leaves the snapshot as it was.
            sign.PresentationIdentifierSet.PresentationIdentifiers.Add("Menu", new PresentationIdentifier { Name = "Menu", Path = @"C:\shows\Menu.bpf" });
            snapshot = sign.Copy();
            sign.PresentationIdentifierSet.PresentationIdentifiers["Menu"].Path = @"D:\Menu.bpf";
            sign.UserDefinedEvents.Add(new UserDefinedEvent { Name = "Start" });
            Assert.False(sign.IsEqual(snapshot));
            Assert.Equal(@"C:\shows\Menu.bpf", snapshot.PresentationIdentifierSet.PresentationIdentifiers["Menu"].Path);
            Assert.Empty(snapshot.UserDefinedEvents);

            // Showing a zone gives it an empty playlist, which is no change.
            sign = MakeSign();
            // Zone 3, the background image zone, has no playlist in MakeSign. Giving it an empty
            // one must still compare equal to a sign without one.
            sign.ZoneList[3].AddNewPlaylist("Back playlist");
            Assert.True(sign.IsEqual(MakeSign()));
        }

        [Fact]
        public void StateNamesMustBeFilledAndUnusedInTheSign()
        {
            Sign sign = MakeSign();
            // Adds a state named Welcome to the Side playlist and makes this sign current before
            // the static name checks.
            sign.ZoneList[1].Playlist.AllTopLevelMediaStates.Add(new MediaState("Welcome", null, new System.Windows.Point(), 1));
            Sign.CurrentSign = sign;

            // Keeping a state's own name, or choosing a name no state uses, gives null. Taking
            // Welcome for another state, or a blank name, returns an error message.
            Assert.Null(Sign.GetMediaStateNameError("Welcome", "Welcome"));
            Assert.Null(Sign.GetMediaStateNameError("", "Goodbye"));
            Assert.NotNull(Sign.GetMediaStateNameError("Other", "Welcome"));
            Assert.NotNull(Sign.GetMediaStateNameError("Welcome", " "));
            Sign.CurrentSign = null;
        }

        [Fact]
        public void ImageBufferPoolCountsEachFileOnceAndDropsOrphans()
        {
            // The pool is static, so it is cleared first to keep entries from other tests out of
            // the counts.
            Sign.ClearImageBufferPool();
            Sign.CurrentSign = MakeSign();

            // Adding a.png twice counts its 1000 once, so used space is 1000 + 500 = 1500, and
            // free space is the total minus that.
            Sign.AddImageBufferPoolItem(@"C:\a.png", "a.png", 1000);
            Sign.AddImageBufferPoolItem(@"C:\a.png", "a.png", 1000);
            Sign.AddImageBufferPoolItem(@"C:\b.png", "b.png", 500);
            Assert.Equal(1500, Sign.GetImageBufferSpaceUsed());
            Assert.Equal(Sign.GetImageBufferSpaceTotal() - 1500, Sign.GetImageBufferSpaceFree());

            Sign.RemoveImageBufferPoolItem(@"C:\b.png");
            // Removing b.png a second time changes nothing, leaving 1000 used.
            Sign.RemoveImageBufferPoolItem(@"C:\b.png");
            Assert.Equal(1000, Sign.ImageBufferSpaceUsed);

            // no item of the sign shows a.png any more
            Sign.RemoveImageBufferOrphanedFiles();
            // After the orphan sweep the pool holds nothing and used space is 0.
            Assert.False(Sign.IsInImageBufferPool(@"C:\a.png"));
            Assert.Equal(0, Sign.ImageBufferSpaceUsed);
            Sign.CurrentSign = null;
        }

        [Fact]
        public void AudioPreferencesFallBackToWhatTheModelCanDo()
        {
            AudioZone.AudioOutputSelection output;
            AudioZone.AudioModeSelection mode;
            AudioZone.AudioMappingSelection mapping;

            // The XT1144 keeps all three preferences as given. For the LS423, the USB output and
            // the Audio-3 mapping fall back to analog output and Audio-1.
            Sign.GetAudioSettings("XT1144", "USB Audio", "No Audio", "Audio-3", out output, out mode, out mapping);
            Assert.Equal(AudioZone.AudioOutputSelection.USBAudio, output);
            Assert.Equal(AudioZone.AudioModeSelection.NoAudio, mode);
            Assert.Equal(AudioZone.AudioMappingSelection.Audio3, mapping);

            Sign.GetAudioSettings("LS423", "USB Audio", "Multichannel Surround", "Audio-3", out output, out mode, out mapping);
            Assert.Equal(AudioZone.AudioOutputSelection.AnalogAudio, output);
            Assert.Equal(AudioZone.AudioMappingSelection.Audio1, mapping);
        }

        [Fact]
        public void PortraitSignSwapsTheLayoutSize()
        {
            // A portrait orientation swaps the mode's dimensions: 1920x1080 becomes a layout 1080
            // wide and 1920 high.
            Sign sign = new Sign("P", "HD1024", "1920x1080x60p", "HDMI", MonitorOrientation.PortraitBottomOnRight, "noOverscan");
            Assert.Equal(1080, sign.VideoWidth);
            Assert.Equal(1920, sign.VideoHeight);
        }

        [Fact]
        public void XModemCrcOfKnownDataAndOnlyTheGivenLength()
        {
            // The ten bytes hold 123456789 followed by !. With a length of 9 only the digits count
            // and give 0x31C3, the standard CRC-16/XMODEM check value; a length of 0 gives 0.
            byte[] data = System.Text.Encoding.ASCII.GetBytes("123456789!");
            Assert.Equal(0x31C3, CRC16.ComputeCRC16(data, 9));
            Assert.Equal(0, CRC16.ComputeCRC16(data, 0));
        }
    }
}
