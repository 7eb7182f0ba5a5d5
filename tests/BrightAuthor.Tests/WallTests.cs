/*
 * Round-trips video wall screens and whole wall presentations through XML files, and checks how
 * mosaic decoders are ranked and assigned to video zones. WriteScreens and ReadScreens are a
 * matched pair: the first wraps each screen's own XML in one screens element, and the second scans
 * that text for screen elements and hands each one to VideoWallScreen.ReadXml. The model XT1144 is
 * looked up through FenmeTecModelMgr for decoder capacity and is also used as the wall's model.
 * File tests write into a fresh temporary folder or file and remove it in finally.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;
using BrightAuthor;
using DraveTec;
using Xunit;

namespace BrightAuthor.Tests
{
    public class WallTests
    {
        private static string WriteScreens(IEnumerable<VideoWallScreen> screens)
        {
            StringWriter text = new StringWriter();
            XmlTextWriter writer = new XmlTextWriter(text) { Formatting = Formatting.Indented };
            // The screens root element makes several screen elements into one well-formed
            // document.
            writer.WriteStartElement("screens");
            foreach (VideoWallScreen screen in screens)
            {
                screen.WriteToXml(writer);
            }
            writer.WriteEndElement();
            // Flush pushes any buffered output into the StringWriter before its text is taken.
            writer.Flush();
            return text.ToString();
        }

        private static List<VideoWallScreen> ReadScreens(string xml)
        {
            List<VideoWallScreen> screens = new List<VideoWallScreen>();
            XmlReader reader = new XmlTextReader(new StringReader(xml));
            while (reader.Read())
            {
                // Every screen element start goes to ReadXml, and the result is added even when it
                // is null, which the missing-size test relies on.
                if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "screen")
                {
                    screens.Add(VideoWallScreen.ReadXml(reader));
                }
            }
            return screens;
        }

        [Fact]
        public void ScreensOfAWallAreWrittenAndReadBackEqual()
        {
            List<VideoWallScreen> grid = new List<VideoWallScreen>();
            for (int row = 0; row < 2; row++)
            {
                for (int column = 0; column < 3; column++)
                {
                    // Screens are numbered 1 to 6 row by row, so row 1, column 2 gives 1 * 3 + 2 +
                    // 1 = 6. Each screen is 640 by 540, placed at x 640 * column and y 540 * row,
                    // so three columns and two rows tile 1920 by 1080.
                    int number = row * 3 + column + 1;
                    grid.Add(new VideoWallScreen("Screen " + number, number.ToString(), row, column, 640 * column, 540 * row, 640, 540));
                }
            }

            List<VideoWallScreen> read = ReadScreens(WriteScreens(grid));

            Assert.Equal(grid.Count, read.Count);
            for (int i = 0; i < grid.Count; i++)
            {
                Assert.True(grid[i].IsEqual(read[i]));
            }
            // IsEqual must tell different screens apart, not just accept any pair.
            Assert.False(grid[0].IsEqual(read[1]));
        }

        [Fact]
        public void ScreenWithoutItsSizeIsRejected()
        {
            string xml = WriteScreens(new[] { new VideoWallScreen("Screen 1", "1", 0, 0, 0, 0, 960, 1080) });
            XmlDocument document = new XmlDocument();
            document.LoadXml(xml);
            XmlNode width = document.SelectSingleNode("//width");
            // Removing the width element leaves a screen that is otherwise valid.
            width.ParentNode.RemoveChild(width);

            // ReadXml returns null for the incomplete screen instead of throwing.
            Assert.Null(ReadScreens(document.OuterXml)[0]);
        }

        [Fact]
        public void DecodersAreOfferedHighestResolutionFirst()
        {
            MosaicDecoder hd = new MosaicDecoder { DecoderName = "hd" };
            // The hd decoder reports no 4K players and four HD players, while uhd reports one 4K
            // player. GetMaxResolution for hd therefore comes out as HD rather than 4K, as the
            // last two assertions pin down.
            hd.MaxVideoPlayersByResolution.Add(MosaicDecoder.MaxContentResolution._4K, 0);
            hd.MaxVideoPlayersByResolution.Add(MosaicDecoder.MaxContentResolution._HD, 4);
            MosaicDecoder uhd = new MosaicDecoder { DecoderName = "uhd" };
            uhd.MaxVideoPlayersByResolution.Add(MosaicDecoder.MaxContentResolution._4K, 1);

            List<MosaicDecoderStatus> decoders = new List<MosaicDecoderStatus>
            {
                new MosaicDecoderStatus { DecoderName = "hd", MosaicDecoder = hd },
                new MosaicDecoderStatus { DecoderName = "uhd", MosaicDecoder = uhd }
            };
            // The comparer orders decoders by highest supported resolution, highest first, so uhd
            // comes first.
            decoders.Sort(new MosaicDecoderMaxResolutionComparer());

            Assert.Equal("uhd", decoders[0].DecoderName);
            Assert.True(MosaicDecoderStatus.ResolutionGreatThanOrEqual(hd.GetMaxResolution(), MosaicDecoder.MaxContentResolution._HD));
            Assert.False(MosaicDecoderStatus.ResolutionGreaterThan(hd.GetMaxResolution(), MosaicDecoder.MaxContentResolution._HD));
        }
            private static List<VideoZone> HDZones(int count)
        {
            List<VideoZone> zones = new List<VideoZone>();
            for (int i = 0; i < count; i++)
            {
                zones.Add(new VideoZone { MaxResolution = MosaicDecoder.MaxContentResolution._HD });
            }
            return zones;
        }

        [Fact]
        public void ZonesAreTiedToDecodersWithinTheirPlayerCount()
        {
            FenmeTecModel model = FenmeTecModelMgr.GetFenmeTecModel("XT1144");

            List<VideoZone> zones = HDZones(4);
            // Besides returning the decoders to publish, this call writes each decoder's name into
            // the zones passed in.
            List<PublishedMosaicDecoder> published = MosaicDecoderMgr.GetMosaicDecoderConfiguration(model, zones);

            Assert.Single(published);
            Assert.Equal("HD", published[0].TimeSliceMode);
            Assert.All(zones, zone => Assert.Equal(published[0].DecoderName, zone.MosaicDecoderName));
            // The capacity check uses fresh lists: four HD zones fit this model and a fifth does
            // not.
            Assert.True(MosaicDecoderMgr.VideoZoneConfigurationSupported(model, HDZones(4)));
            Assert.False(MosaicDecoderMgr.VideoZoneConfigurationSupported(model, HDZones(5)));
        }
    

        [Fact]
        public void WallIsWrittenToBvwAndBwcAndReadBackEqual()
        {
            string folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                // The 2 and the 3 are rows and columns, which yield the six screens read back; the
                // video mode supplies the 1920 by 1080 size.
                VideoWallConfiguration configuration = new VideoWallConfiguration(0, "Lobby", "XT1144", "HDMI", "1920x1080x60p", MonitorOrientation.Landscape,
                    "noOverscan", "0", 2, 3, true, 5, 5, 0, 0, 0, 0);
                VideoWallPresentation wall = new VideoWallPresentation("Lobby wall", string.Empty, configuration, VideoWallType.Stretched, false, "fill",
                    AudioZone.AudioOutputType.PCM, AudioZone.AudioOutputType.None, AudioZone.AudioOutputType.None, AudioZone.AudioOutputType.PassThrough,
                    AudioZone.AudioOutputType.None, AudioZone.AudioOutputType.None, AudioZone.AudioMixMode.Stereo, true);
                string bvw = Path.Combine(folder, "Lobby wall.bvw");

                // WriteToXml also writes the configuration to a .bwc file, named after the
                // configuration, beside the .bvw file.
                Assert.True(wall.WriteToXml(bvw));
                VideoWallPresentation read = VideoWallPresentation.ReadVideoWallPresentationFile(bvw);

                Assert.True(File.Exists(Path.Combine(folder, "Lobby.bwc")));
                Assert.Equal(6, read.Screens.Count);
                Assert.Equal(new[] { "Lobby", "XT1144", "1920x1080x60p" }, new[] { read.VideoWallConfiguration.Name, read.VideoWallConfiguration.Model, read.VideoWallConfiguration.VideoMode });
                Assert.Equal(new[] { 2, 3, 1920, 1080 }, new[] { read.VideoWallConfiguration.NumRows, read.VideoWallConfiguration.NumColumns, read.VideoWallConfiguration.VideoWidth, read.VideoWallConfiguration.VideoHeight });
                // The configuration read from the file is swapped for the original before IsEqual,
                // so the comparison covers the presentation's other fields.
                read.VideoWallConfiguration = configuration;
                Assert.True(wall.IsEqual(read));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    

        [Fact]
        public void EachScreenIsPublishedAsAFullScreenPresentationWithTheWallsSound()
        {
            VideoWallConfiguration configuration = new VideoWallConfiguration(0, "Lobby", "XT1144", "HDMI", "1920x1080x60p", MonitorOrientation.Landscape,
                "noOverscan", "0", 1, 2, true, 5, 5, 0, 0, 0, 0);
            VideoWallPresentation wall = new VideoWallPresentation("Lobby wall", string.Empty, configuration, VideoWallType.Regular, false, "Letterboxed and Centered",
                AudioZone.AudioOutputType.PCM, AudioZone.AudioOutputType.None, AudioZone.AudioOutputType.None, AudioZone.AudioOutputType.PassThrough,
                AudioZone.AudioOutputType.None, AudioZone.AudioOutputType.None, AudioZone.AudioMixMode.Stereo, true);
            string path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".bpf");
            try
            {
                // Screens[1] is the second screen of a one-row, two-column wall; its presentation
                // is written as a .bpf file and read back through ReadBSPFile.
                wall.CreateScreenPresentation(wall.Screens[1]).WriteToFile(path);
                PresentationOpenResult result = new PresentationOpenResult();
                Sign read = BrightAuthorUtils.ReadBSPFile(path, ref result);

                Assert.Equal(BrightAuthorUtils.PresentationOpenStatus.NoError, result.PresentationOpenStatus);
                // The screen presentation keeps the wall's model and video mode and is named from
                // the wall name and the screen name.
                Assert.Equal(new[] { "XT1144", "1920x1080x60p", "Lobby wall - " + wall.Screens[1].Name }, new[] { read.Model, read.VideoMode, read.Name });
                VideoOrImagesZone zone = Assert.IsType<VideoOrImagesZone>(Assert.Single(read.ZoneList));
                // The single zone fills the whole 1920 by 1080 frame.
                Assert.Equal(new[] { 0, 0, 1920, 1080, 1 }, new[] { zone.X, zone.Y, zone.Width, zone.Height, zone.ViewMode });
                // The analog and HDMI outputs take the wall's PCM and PassThrough settings.
                Assert.Equal(new[] { AudioZone.AudioOutputType.PCM, AudioZone.AudioOutputType.PassThrough }, new[] { zone.AnalogOutput, zone.HDMIOutput });
                Assert.False(zone.Playlist.IsInteractive);
            }
            finally
            {
                // File.Delete does not throw if the file was never written.
                File.Delete(path);
            }
        }
    }
}
