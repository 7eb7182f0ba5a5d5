using System.Collections.Generic;
using System.IO;

namespace BrightAuthor
{
    public partial class Sign
    {
        /// <summary>
        /// Lists what publishing the presentation takes: the media of every zone's playlist, the
        /// font and background bitmap of the ticker and clock zones, the additional files and the RF channel data, the local HTML sites, and the script, video mode
        /// and parser plugins (also the parser scripts the feeds name).
        /// </summary>
        public void Publish(List<PublishFile> publishFiles, List<HTMLPublishSite> htmlSites,
            List<string> scriptPluginFiles, List<string> videoModePluginFiles, List<string> parserPluginFiles)
        {
            GetMediaFiles(publishFiles);
            foreach (Widget widget in ZoneWidgets())
            {
                widget.Publish(publishFiles);
            }

            List<string> otherFiles = new List<string>(AdditionalFilesToPublish);
            if (!string.IsNullOrEmpty(RFChannelDataFilePath))
            {
                otherFiles.Add(RFChannelDataFilePath);
            }
            foreach (string filePath in otherFiles)
            {
                publishFiles.Add(new PublishFile
                {
                    FileName = Path.GetFileName(filePath),
                    FileNameWithoutSuffix = Path.GetFileNameWithoutExtension(filePath),
                    FilePath = filePath,
                    FileIsLocal = true,
                    ForceContentTypeOther = true
                });
            }

            GetLocalHTMLSites(htmlSites);

            foreach (ScriptPlugin scriptPlugin in ScriptPluginSet.ScriptPlugins)
            {
                AddPluginFile(scriptPluginFiles, scriptPlugin.Path);
            }
            foreach (VideoModePlugin videoModePlugin in VideoModePluginSet.VideoModePlugins)
            {
                AddPluginFile(videoModePluginFiles, videoModePlugin.Path);
            }
            foreach (DraveTec.ParserPlugin parserPlugin in ParserPluginSet.ParserPlugins.Values)
            {
                AddPluginFile(parserPluginFiles, parserPlugin.Path);
            }
            foreach (LiveDataFeed liveDataFeed in LiveDataFeedSet.LiveDataFeeds.Values)
            {
                if (!string.IsNullOrEmpty(liveDataFeed.ParserFunctionName)) AddPluginFile(parserPluginFiles, liveDataFeed.PluginFilePath);
                if (!string.IsNullOrEmpty(liveDataFeed.UVParserFunctionName)) AddPluginFile(parserPluginFiles, liveDataFeed.UVPluginFilePath);
            }
        }

        /// <summary>
        /// The mosaic decoders the player sets up for the video zones of a mosaic presentation; each
        /// zone is tied to its decoder by name before the zones are written.
        /// </summary>
        private void WriteMosaicDecoders(System.Xml.XmlTextWriter writer)
        {
            List<VideoZone> videoZones = new List<VideoZone>();
            foreach (Zone zone in _zoneList)
            {
                if (zone is VideoZone) videoZones.Add((VideoZone)zone);
            }
            foreach (PublishedMosaicDecoder decoder in MosaicDecoderMgr.GetMosaicDecoderConfiguration(FenmeTecModelMgr.GetFenmeTecModel(_model), videoZones))
            {
                writer.WriteStartElement("mosaicDecoder");
                writer.WriteElementString("decoderName", decoder.DecoderName);
                writer.WriteElementString("friendlyName", decoder.FriendlyName);
                writer.WriteElementString("timeSliceMode", decoder.TimeSliceMode);
                writer.WriteElementString("enableMosaicDeinterlacer", decoder.EnableMosaicDeinterlacer.ToString());
                writer.WriteElementString("zOrder", decoder.ZOrder.ToString());
                writer.WriteEndElement();
            }
        }

        private static void AddPluginFile(List<string> pluginFiles, string filePath)
        {
            if (!string.IsNullOrEmpty(filePath) && !pluginFiles.Contains(filePath))
            {
                pluginFiles.Add(filePath);
            }
        }

        /// <summary>
        /// Adds the presentation's HTML sites whose pages are local files, each once by name.
        /// </summary>
        public void GetLocalHTMLSites(List<HTMLPublishSite> htmlPublishSites)
        {
            foreach (HTMLSite htmlSite in HTMLSiteSet.HTMLSites.Values)
            {
                LocalHTMLSite localHTMLSite = htmlSite as LocalHTMLSite;
                if (localHTMLSite != null && !htmlPublishSites.Exists(s => s.SiteName == localHTMLSite.Name))
                {
                    htmlPublishSites.Add(new HTMLPublishSite { SiteName = localHTMLSite.Name, FilePath = localHTMLSite.FilePath });
                }
            }
        }
    }
}
