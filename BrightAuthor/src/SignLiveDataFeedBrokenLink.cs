/*
 * Broken-link fixer for plugin files that the current sign's live data feeds refer to. Setting
 * ItemFilePath moves each feed's plugin path from FilePath to the new value, and checks the UV
 * plugin path separately in the same way. FilePath is left unchanged.
 */
using System;
using System.Collections.Generic;

namespace BrightAuthor
{
    public class SignLiveDataFeedBrokenLink : IBrokenLinkFixer
    {
        public string FilePath { get; set; }
        public string ItemFilePath
        {
            get
            {
                return FilePath;
            }
            set
            {
                foreach (KeyValuePair<string, LiveDataFeed> keyValuePair in Sign.CurrentSign.LiveDataFeedSet.LiveDataFeeds)
                {
                    LiveDataFeed liveDataFeed = keyValuePair.Value;
                    // A path is moved only when it and its parser function name are both
                    // non-empty. A feed with a matching path but no parser function name keeps its
                    // old path.
                    if (!String.IsNullOrEmpty(liveDataFeed.PluginFilePath) && !String.IsNullOrEmpty(liveDataFeed.ParserFunctionName)  &&  liveDataFeed.PluginFilePath == FilePath)
                    {
                        liveDataFeed.PluginFilePath = value;
                    }

                    if (!String.IsNullOrEmpty(liveDataFeed.UVPluginFilePath) && !String.IsNullOrEmpty(liveDataFeed.UVParserFunctionName)  &&  liveDataFeed.UVPluginFilePath == FilePath)
                    {
                        liveDataFeed.UVPluginFilePath = value;
                    }
                }
            }
        }
    }
}
