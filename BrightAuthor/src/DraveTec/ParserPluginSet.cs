/*
 * Keeps parser plugins in a dictionary keyed by each plugin's lowercased Name, so lookup,
 * replacement and removal ignore letter case. The set deep-copies itself and compares itself entry
 * by entry. It serializes as a parserPlugins element whose children ParserPlugin reads and writes.
 * It also maps names from before a rename to current ones and checks a plugin for conflicts before
 * it is stored.
 */
using System.Collections.Generic;
using System.Xml;
using System;

namespace DraveTec
{
    public class ParserPluginSet
    {
        public SortedDictionary<string, ParserPlugin> ParserPlugins { get { return _parserPlugins; } }
        /// <summary>
        /// Sorted by the lowercased key, so enumeration, and with it the XML written, follows key
        /// order.
        /// </summary>
        SortedDictionary<string, ParserPlugin> _parserPlugins = new SortedDictionary<string, ParserPlugin>();

        public ParserPlugin GetParserPlugin(string parserPluginName)
        {
            ParserPlugin parserPlugin;
            // Returns null when no plugin has that name; a null argument throws.
            this._parserPlugins.TryGetValue(parserPluginName.ToLower(), out parserPlugin);
            return parserPlugin;
        }

        public void SetParserPlugin(ParserPlugin plugin)
        {
            // Stores the plugin under its current Name, replacing any entry with the same
            // lowercased key. An entry kept under the plugin's name from before a rename stays
            // until RemoveParserPlugin is called with that name.
            this._parserPlugins[plugin.Name.ToLower()] = plugin;
        }

        public void RemoveParserPlugin(string parserPluginName)
        {
            this._parserPlugins.Remove(parserPluginName.ToLower());
        }

        // clone and equals methods

        public ParserPluginSet Clone()
        {
            ParserPluginSet objectWithCopiedData = new ParserPluginSet();

            foreach (KeyValuePair<string, ParserPlugin> entry in this._parserPlugins)
            {
                // Each plugin is cloned, so edits to the copy do not reach this set.
                objectWithCopiedData._parserPlugins.Add(entry.Key, entry.Value.Clone());
            }

            return objectWithCopiedData;
        }

        public bool IsEqual(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }

            ParserPluginSet objectToCompareTo = (ParserPluginSet)obj;

            // two ParserPluginSets are equal only if they contain the same set of ParserPlugins
            if (objectToCompareTo._parserPlugins.Count != this._parserPlugins.Count)
            {
                return false;
            }

            // only have to traverse over this dictionary since we exited early if the number of entries doesn't match
            foreach (KeyValuePair<string, ParserPlugin> entry in this._parserPlugins)
            {
                ParserPlugin otherPlugin;
                // Equal counts, plus every key here being found in the other set with an equal
                // plugin, means both sets hold the same keys.
                if (!objectToCompareTo._parserPlugins.TryGetValue(entry.Key, out otherPlugin) || !entry.Value.IsEqual(otherPlugin))
                {
                    return false;
                }
            }

            return true;
        }

        // serialization methods

        public void WriteToXml(XmlTextWriter writer, bool publish)
        {
            writer.WriteStartElement("parserPlugins");

            foreach (KeyValuePair<string, ParserPlugin> entry in this._parserPlugins)
            {
                entry.Value.WriteToXml(writer, publish);
            }

            writer.WriteFullEndElement();
        }

        public static ParserPluginSet ReadXml(XmlReader reader)
        {
            ParserPluginSet parserPluginSet = new ParserPluginSet();

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                if (reader.LocalName == "parserPlugin")
                {
                    ParserPlugin parserPlugin = ParserPlugin.ReadXml(reader);
                    // Add throws ArgumentException when two stored plugins share a name after
                    // lowercasing.
                    parserPluginSet._parserPlugins.Add(parserPlugin.Name.ToLower(), parserPlugin);
                }
            }

            return parserPluginSet;
        }

        /// <summary>
        /// Maps a name used before renames to the plugin's current Name. For example, a plugin
        /// loaded as feedParser and renamed to rssParser turns feedParser into rssParser. The match
        /// is exact-case, the first match in key order wins, and with no match the name comes back
        /// unchanged.
        /// </summary>
        public string UpdateParserPluginName(string originalParserPluginName)
        {
            foreach (ParserPlugin ppi in this._parserPlugins.Values)
            {
                if (ppi.OriginalName == originalParserPluginName)
                {
                    return ppi.Name;
                }
            }

            return originalParserPluginName;
        }
        /// <summary>
        /// Returns an empty string when the plugin may be stored. Otherwise it returns the
        /// localized message for the first check that fails: a duplicate key for a new plugin, a
        /// missing path or function names, or a function name clashing with another plugin.
        /// </summary>
        public string ParserPluginIsValid(ParserPlugin plugin, bool isNew)
        {
            // Don't allow a new plugin with an existing plugin key (the plugin name is the unique key for the plugins)
            if (isNew && this._parserPlugins.ContainsKey(plugin.Name.ToLower()))
            {
                return DraveTecUtils.GetLocalizedString("LiveDataFeedPluginsSameFileName");
            }

            // Make sure the plugin has a path and at least one parser function name
            if (string.IsNullOrWhiteSpace(plugin.Path)
                || (string.IsNullOrWhiteSpace(plugin.ParseFeedFunctionName)
                    && string.IsNullOrWhiteSpace(plugin.ParseUVFunctionName)
                    && string.IsNullOrWhiteSpace(plugin.UserAgentFunctionName)))
            {
                return DraveTecUtils.GetLocalizedString("LiveDataFeedPlugInFileParserFunctionNameRequired");
            }

            // Don't allow duplicated parse function names because it makes it ambiguous as to which plugin is being used
            foreach (ParserPlugin ppi in this._parserPlugins.Values)
            {
                // Skipping the entry named by OriginalName lets an edited plugin keep its own
                // function names. Blank names are never compared, and matching ignores case, so a
                // ParseFeedFunctionName of parseFeed clashes with another plugin's ParseFeed.
                if (plugin.OriginalName != ppi.Name
                    && ((!string.IsNullOrWhiteSpace(plugin.ParseFeedFunctionName) &&
                        String.Equals(plugin.ParseFeedFunctionName, ppi.ParseFeedFunctionName, StringComparison.OrdinalIgnoreCase)) ||
                    (!string.IsNullOrWhiteSpace(plugin.ParseUVFunctionName) &&
                        String.Equals(plugin.ParseUVFunctionName, ppi.ParseUVFunctionName, StringComparison.OrdinalIgnoreCase)) ||
                    (!string.IsNullOrWhiteSpace(plugin.UserAgentFunctionName) &&
                        String.Equals(plugin.UserAgentFunctionName, ppi.UserAgentFunctionName, StringComparison.OrdinalIgnoreCase))))
                {
                    return DraveTecUtils.GetLocalizedString("LiveDataFeedDuplicateParserFunctionNames");
                }
            }

            // All seems well
            return string.Empty;
        }
    }
}
