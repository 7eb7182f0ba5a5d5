/*
 * Keeps an ordered list of video-mode plugins and copies, compares, looks up and serializes them
 * as a group, delegating each step per entry to VideoModePlugin. The list is handed out directly,
 * so callers add and remove entries on it in place. ReadXml expects the reader on the
 * videoModePlugins start tag and returns at the first node that is neither an element nor
 * whitespace, normally the matching end tag.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace BrightAuthor {
    public class VideoModePluginSet {

        private List<VideoModePlugin> _videoModePlugins = new List<VideoModePlugin>();

        public List<VideoModePlugin> VideoModePlugins {
            get {
                return _videoModePlugins;
            }
        }

        /// <summary>
        /// Linear search by exact name: with duplicate names the first in list order wins, and an
        /// unknown name returns null.
        /// </summary>
        public VideoModePlugin GetVideoModePlugin(string videoModePluginFunctionName) {
            foreach (VideoModePlugin videoModePlugin in VideoModePlugins) { 
                if (videoModePlugin.FunctionName == videoModePluginFunctionName) {
                    return videoModePlugin;
                }
            }
            return null;
        }


        /// <summary>
        /// Deep copy: each entry is cloned, so editing the copy's plugins leaves this set's plugins
        /// unchanged.
        /// </summary>
        public VideoModePluginSet Clone() {
            VideoModePluginSet videoModePluginSet = new VideoModePluginSet();

            foreach (VideoModePlugin videoModePlugin in VideoModePlugins) { 
                videoModePluginSet.VideoModePlugins.Add(videoModePlugin.Clone());
            }

            return videoModePluginSet;
        }


        public bool IsEqual(object obj) {

            //make sure not null & of right type 
            if (obj == null || GetType() != obj.GetType()) {
                return false;
            }

            VideoModePluginSet videoModePluginSet = (VideoModePluginSet)obj;
            if (videoModePluginSet.VideoModePlugins.Count != VideoModePlugins.Count) {
                return false;
            }

            // Order-sensitive: the same plugins in a different order compare unequal.
            for (int i = 0; i < videoModePluginSet.VideoModePlugins.Count; i++) {
                if (!videoModePluginSet.VideoModePlugins[i].IsEqual(VideoModePlugins[i])) {
                    return false;
                }
            }

            return true;
        }

        public void WriteToXml(XmlTextWriter writer, bool publish)  {

            writer.WriteStartElement("videoModePlugins");

            foreach (VideoModePlugin videoModePlugin in _videoModePlugins) {
                videoModePlugin.WriteToXml(writer, publish);
            }

            writer.WriteFullEndElement();
        }

        public static VideoModePluginSet ReadXml(System.Xml.XmlReader reader) {

            VideoModePluginSet videoModePluginSet = new VideoModePluginSet();

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace)) {
                
                string nodeName = reader.LocalName;

                // VideoModePlugin.ReadXml consumes this child's elements and stops on its end tag,
                // so the next Read here continues with the following sibling; elements with other
                // names are passed over.
                if (nodeName == "videoModePlugin") {
                    VideoModePlugin videoModePlugin = VideoModePlugin.ReadXml(reader);
                    videoModePluginSet.VideoModePlugins.Add(videoModePlugin);
                }
            }

            return videoModePluginSet;
        }

    }
}
