using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// A data feed of the presentation, known to its items by Name. Its source is a URL (which may
    /// hold user variables) or a feed of the network service: a live text feed, a live media
    /// feed, a dynamic playlist or a tagged playlist. Exactly one source is set.
    /// </summary>
    public class LiveDataFeed
    {
        /// <summary>
        /// What the feed's content is used for. LiveText, LiveDataFeed and RSS are the older names
        /// of Text.
        /// </summary>
        public enum DataFeedUsage
        {
            Text,
            MRSS,
            Content,
            MRSSWith4K,
            LiveText = Text,
            LiveDataFeed = Text,
            RSS = Text
        }

        private static readonly string[] _dataFeedUsageNames = { "text", "mrss", "content", "mrssWith4K" };

        public LiveDataFeed()
        {
            Name = string.Empty;
            OriginalName = string.Empty;
            ParserPluginName = string.Empty;
            UVParserPluginName = string.Empty;
            PluginFilePath = string.Empty;
            ParserFunctionName = string.Empty;
            UVPluginFilePath = string.Empty;
            UVParserFunctionName = string.Empty;
            UpdateInterval = "300";
            UserVariableAccess = UserVariable.UserVariableAccess.Private;
        }

        public string Name { get; set; }

        /// <summary>
        /// The name the feed had when created or read (LiveDataFeedSet.UpdateLiveDataFeedName).
        /// Not written.
        /// </summary>
        public string OriginalName { get; set; }

        public BSParameterValue Url { get; set; }
        public LiveALROVIKFeed LiveALROVIKDataFeed { get; set; }
        public LiveALROVIKFeed LiveALROVIKMediaFeed { get; set; }
        public LiveDynamicPlaylistFeed LiveDynamicPlaylist { get; set; }
        public LiveTaggedPlaylistFeed LiveALROVIKTaggedPlaylist { get; set; }

        public DataFeedUsage DataFeedUse { get; set; }

        /// <summary>
        /// The parser plug-in (of the sign's ParserPluginSet) that parses the feed, and the one
        /// that parses it into user variables; empty for none.
        /// </summary>
        public string ParserPluginName { get; set; }
        public string UVParserPluginName { get; set; }

        /// <summary>
        /// A parser script named directly by file and function, as files made before parser
        /// plug-ins name it.
        /// </summary>
        public string PluginFilePath { get; set; }
        public string ParserFunctionName { get; set; }
        public string UVPluginFilePath { get; set; }
        public string UVParserFunctionName { get; set; }

        /// <summary>
        /// Seconds between downloads, as text.
        /// </summary>
        public string UpdateInterval { get; set; }

        /// <summary>
        /// The player asks with a HEAD request whether the feed changed before downloading it.
        /// </summary>
        public bool UseHeadRequest { get; set; }

        /// <summary>
        /// The player makes a user variable of each item of the feed, with this access.
        /// </summary>
        public bool AutoGenerateUserVariables { get; set; }
        public UserVariable.UserVariableAccess UserVariableAccess { get; set; }

        /// <summary>
        /// True when a parser is named, as a plug-in or as a script file and function.
        /// </summary>
        public bool IncludesPlugin
        {
            get
            {
                return !String.IsNullOrEmpty(ParserPluginName) ||
                    (!String.IsNullOrEmpty(PluginFilePath) && !String.IsNullOrEmpty(ParserFunctionName));
            }
        }

        /// <summary>
        /// The address the feed is read from, each user variable at its default value.
        /// </summary>
        public string GetUrlValue()
        {
            if (Url != null)
                return Url.GetCurrentValue();
            if (LiveALROVIKDataFeed != null)
                return LiveALROVIKDataFeed.Url;
            if (LiveALROVIKMediaFeed != null)
                return LiveALROVIKMediaFeed.Url;
            if (LiveDynamicPlaylist != null)
                return LiveDynamicPlaylist.Url;
            if (LiveALROVIKTaggedPlaylist != null)
                return LiveALROVIKTaggedPlaylist.Url;
            return string.Empty;
        }

        /// <summary>
        /// "" when name can name a new feed, else why not: it is blank or one of
        /// existingNames already.
        /// </summary>
        public static string NameValid(string name, Dictionary<string, string> existingNames)
        {
            if (String.IsNullOrWhiteSpace(name))
                return BrightAuthorUtils.GetLocalizedString("LiveDataFeedNameRequired");

            if (existingNames.ContainsKey(name))
                return BrightAuthorUtils.GetLocalizedString("LiveDataFeedNameInUse");

            return string.Empty;
        }

        /// <summary>
        /// True when the address answers a request with success.
        /// </summary>
        public static bool ValidateLiveDataFeedUrl(string url)
        {
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(url);
                request.Timeout = 15000;
                using (HttpWebResponse response = (HttpWebResponse)request.GetResponse())
                {
                    return response.StatusCode == HttpStatusCode.OK;
                }
            }
            catch (Exception exception) when (exception is WebException || exception is UriFormatException ||
                exception is NotSupportedException || exception is IOException || exception is InvalidCastException)
            {
                Trace.WriteLine("ValidateLiveDataFeedUrl: " + exception.Message);
                return false;
            }
        }

        /// <summary>
        /// The name, which lists of feeds show.
        /// </summary>
        public override string ToString()
        {
            return Name;
        }

        public LiveDataFeed Clone()
        {
            LiveDataFeed liveDataFeed = (LiveDataFeed)MemberwiseClone();
            liveDataFeed.Url = Url == null ? null : Url.Clone();
            liveDataFeed.LiveALROVIKDataFeed = LiveALROVIKDataFeed == null ? null : LiveALROVIKDataFeed.Clone();
            liveDataFeed.LiveALROVIKMediaFeed = LiveALROVIKMediaFeed == null ? null : LiveALROVIKMediaFeed.Clone();
            liveDataFeed.LiveDynamicPlaylist = LiveDynamicPlaylist == null ? null : (LiveDynamicPlaylistFeed)LiveDynamicPlaylist.Clone();
            liveDataFeed.LiveALROVIKTaggedPlaylist = LiveALROVIKTaggedPlaylist == null ? null : (LiveTaggedPlaylistFeed)LiveALROVIKTaggedPlaylist.Clone();
            return liveDataFeed;
        }

        private static bool PartsEqual(object a, object b, Func<bool> equal)
        {
            return (a == null) == (b == null) && (a == null || equal());
        }

        public bool IsEqual(object obj)
        {
            LiveDataFeed feed = obj as LiveDataFeed;
            if (feed == null)
                return false;

            return feed.Name == Name && feed.DataFeedUse == DataFeedUse &&
                feed.ParserPluginName == ParserPluginName && feed.UVParserPluginName == UVParserPluginName &&
                feed.PluginFilePath == PluginFilePath && feed.ParserFunctionName == ParserFunctionName &&
                feed.UVPluginFilePath == UVPluginFilePath && feed.UVParserFunctionName == UVParserFunctionName &&
                feed.UpdateInterval == UpdateInterval && feed.UseHeadRequest == UseHeadRequest &&
                feed.AutoGenerateUserVariables == AutoGenerateUserVariables && feed.UserVariableAccess == UserVariableAccess &&
                PartsEqual(feed.Url, Url, () => feed.Url.IsEqual(Url)) &&
                PartsEqual(feed.LiveALROVIKDataFeed, LiveALROVIKDataFeed, () => feed.LiveALROVIKDataFeed.IsEqual(LiveALROVIKDataFeed)) &&
                PartsEqual(feed.LiveALROVIKMediaFeed, LiveALROVIKMediaFeed, () => feed.LiveALROVIKMediaFeed.IsEqual(LiveALROVIKMediaFeed)) &&
                PartsEqual(feed.LiveDynamicPlaylist, LiveDynamicPlaylist, () => feed.LiveDynamicPlaylist.IsEqual(LiveDynamicPlaylist)) &&
                PartsEqual(feed.LiveALROVIKTaggedPlaylist, LiveALROVIKTaggedPlaylist, () => feed.LiveALROVIKTaggedPlaylist.IsEqual(LiveALROVIKTaggedPlaylist));
        }

        /// <summary>
        /// Published output names script files without their folders.
        /// </summary>
        public void WriteToXml(XmlTextWriter writer, bool publish)
        {
            writer.WriteStartElement("liveDataFeed");
            writer.WriteElementString("name", Name);

            if (Url != null)
            {
                writer.WriteStartElement("url");
                Url.WriteToXml(writer);
                writer.WriteFullEndElement();
            }
            if (LiveALROVIKDataFeed != null)
                LiveALROVIKDataFeed.WriteToXml(writer, "liveALROVIKDataFeed");
            if (LiveALROVIKMediaFeed != null)
                LiveALROVIKMediaFeed.WriteToXml(writer, "liveALROVIKMediaFeed");
            if (LiveDynamicPlaylist != null)
                LiveDynamicPlaylist.WriteToXml(writer, "liveDynamicPlaylist");
            if (LiveALROVIKTaggedPlaylist != null)
                LiveALROVIKTaggedPlaylist.WriteToXml(writer, "liveTaggedPlaylist");

            writer.WriteElementString("dataFeedUse", _dataFeedUsageNames[(int)DataFeedUse]);
            writer.WriteElementString("parserPluginName", ParserPluginName);
            writer.WriteElementString("uvParserPluginName", UVParserPluginName);
            writer.WriteElementString("pluginFilePath", publish ? Path.GetFileName(PluginFilePath) : PluginFilePath);
            writer.WriteElementString("parserFunctionName", ParserFunctionName);
            writer.WriteElementString("uvPluginFilePath", publish ? Path.GetFileName(UVPluginFilePath) : UVPluginFilePath);
            writer.WriteElementString("uvParserFunctionName", UVParserFunctionName);
            writer.WriteElementString("updateInterval", UpdateInterval);
            writer.WriteElementString("useHeadRequest", UseHeadRequest.ToString());
            writer.WriteElementString("autoGenerateUserVariables", AutoGenerateUserVariables.ToString());
            writer.WriteElementString("userVariableAccess", UserVariableAccess.ToString());
            writer.WriteFullEndElement();
        }

        /// <summary>
        /// The reader is on the liveDataFeed start element; reads up to its end tag.
        /// </summary>
        public static LiveDataFeed ReadXml(XmlReader reader)
        {
            LiveDataFeed liveDataFeed = new LiveDataFeed();
            if (reader.IsEmptyElement)
                return liveDataFeed;

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "name": liveDataFeed.Name = reader.ReadString(); break;
                    case "url": liveDataFeed.Url = BrightAuthorUtils.ReadBSParameterValue(reader); break;
                    case "liveALROVIKDataFeed": liveDataFeed.LiveALROVIKDataFeed = LiveALROVIKFeed.ReadXml(reader, new LiveALROVIKFeed()); break;
                    case "liveALROVIKMediaFeed": liveDataFeed.LiveALROVIKMediaFeed = LiveALROVIKFeed.ReadXml(reader, new LiveALROVIKFeed()); break;
                    case "liveDynamicPlaylist": liveDataFeed.LiveDynamicPlaylist = LiveALROVIKFeed.ReadXml(reader, new LiveDynamicPlaylistFeed()); break;
                    case "liveTaggedPlaylist": liveDataFeed.LiveALROVIKTaggedPlaylist = LiveALROVIKFeed.ReadXml(reader, new LiveTaggedPlaylistFeed()); break;
                    case "dataFeedUse":
                        int usage = Array.IndexOf(_dataFeedUsageNames, reader.ReadString());
                        liveDataFeed.DataFeedUse = usage < 0 ? DataFeedUsage.Text : (DataFeedUsage)usage;
                        break;
                    case "parserPluginName": liveDataFeed.ParserPluginName = reader.ReadString(); break;
                    case "uvParserPluginName": liveDataFeed.UVParserPluginName = reader.ReadString(); break;
                    case "pluginFilePath": liveDataFeed.PluginFilePath = reader.ReadString(); break;
                    case "parserFunctionName": liveDataFeed.ParserFunctionName = reader.ReadString(); break;
                    case "uvPluginFilePath": liveDataFeed.UVPluginFilePath = reader.ReadString(); break;
                    case "uvParserFunctionName": liveDataFeed.UVParserFunctionName = reader.ReadString(); break;
                    case "updateInterval": liveDataFeed.UpdateInterval = reader.ReadString(); break;
                    case "useHeadRequest": liveDataFeed.UseHeadRequest = Boolean.Parse(reader.ReadString()); break;
                    case "autoGenerateUserVariables": liveDataFeed.AutoGenerateUserVariables = Boolean.Parse(reader.ReadString()); break;
                    case "userVariableAccess":
                        liveDataFeed.UserVariableAccess = reader.ReadString() == "Shared" ?
                            UserVariable.UserVariableAccess.Shared : UserVariable.UserVariableAccess.Private;
                        break;
                }
            }

            liveDataFeed.OriginalName = liveDataFeed.Name;
            return liveDataFeed;
        }
    }
}
