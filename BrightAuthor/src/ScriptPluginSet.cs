/*
 * Holds the script plug-ins a presentation declares, each a name and a file path, and moves them
 * to and from XML. ScriptPluginSet owns an ordered list of ScriptPlugin objects and passes its
 * Clone, IsEqual and WriteToXml calls down to them one by one. Its ReadXml starts on a
 * scriptPlugins element and hands the reader to ScriptPlugin.ReadXml at each scriptPlugin child,
 * which returns with the reader on that child's end tag for the outer loop to step past.
 */
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// A script the player runs beside the presentation; commands and events reach it by Name.
    /// </summary>
    public class ScriptPlugin
    {
        public ScriptPlugin()
        {
            // Both start as empty strings, so a plug-in read from an element lacking name or path
            // still holds strings.
            Name = string.Empty;
            Path = string.Empty;
        }

        public string Name { get; set; }
        public string Path { get; set; }

        public ScriptPlugin Clone()
        {
            // MemberwiseClone copies the two string references, and strings cannot change in
            // place, so the copy is independent.
            return (ScriptPlugin)MemberwiseClone();
        }

        public bool IsEqual(object obj)
        {
            ScriptPlugin scriptPlugin = obj as ScriptPlugin;
            // String == compares ordinally, and a null or another type gives false.
            return scriptPlugin != null && scriptPlugin.Name == Name && scriptPlugin.Path == Path;
        }

        /// <summary>
        /// Published output names the script file without its folder.
        /// </summary>
        public void WriteToXml(XmlTextWriter writer, bool publish)
        {
            writer.WriteStartElement("scriptPlugin");
            writer.WriteElementString("name", Name);
            // System.IO.Path is spelled out because the property Path hides the class; publishing
            // writes C:\scripts\clock.brs as clock.brs.
            writer.WriteElementString("path", publish ? System.IO.Path.GetFileName(Path) : Path);
            writer.WriteFullEndElement();
        }

        public static ScriptPlugin ReadXml(XmlReader reader)
        {
            ScriptPlugin scriptPlugin = new ScriptPlugin();
            // A self-closing element has no children and no end tag, so reading on would run into
            // the elements that follow it.
            if (reader.IsEmptyElement)
                return scriptPlugin;

            // Whitespace nodes have an empty LocalName and fall through the switch; the loop stops
            // at the first node of another kind, normally this element's end tag.
            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "name":
                        scriptPlugin.Name = reader.ReadString();
                        break;
                    case "path":
                        scriptPlugin.Path = reader.ReadString();
                        break;
                }
            }
            return scriptPlugin;
        }
    }

    /// <summary>
    /// The script plug-ins of a presentation, in the order they were added.
    /// </summary>
    public class ScriptPluginSet
    {
        private List<ScriptPlugin> _scriptPlugins = new List<ScriptPlugin>();

        public List<ScriptPlugin> ScriptPlugins
        {
            get { return _scriptPlugins; }
        }

        /// <summary>
        /// The first plug-in of that name, or null.
        /// </summary>
        public ScriptPlugin GetScriptPlugin(string scriptPluginName)
        {
            return _scriptPlugins.Find(scriptPlugin => scriptPlugin.Name == scriptPluginName);
        }

        public ScriptPluginSet Clone()
        {
            ScriptPluginSet scriptPluginSet = new ScriptPluginSet();
            foreach (ScriptPlugin scriptPlugin in _scriptPlugins)
            {
                scriptPluginSet._scriptPlugins.Add(scriptPlugin.Clone());
            }
            return scriptPluginSet;
        }

        public bool IsEqual(object obj)
        {
            ScriptPluginSet scriptPluginSet = obj as ScriptPluginSet;
            // Sets of different length differ; otherwise entries are compared position by
            // position, so the same plug-ins in another order count as different.
            if (scriptPluginSet == null || scriptPluginSet._scriptPlugins.Count != _scriptPlugins.Count)
                return false;

            for (int i = 0; i < _scriptPlugins.Count; i++)
            {
                if (!_scriptPlugins[i].IsEqual(scriptPluginSet._scriptPlugins[i]))
                    return false;
            }
            return true;
        }

        public void WriteToXml(XmlTextWriter writer, bool publish)
        {
            writer.WriteStartElement("scriptPlugins");
            foreach (ScriptPlugin scriptPlugin in _scriptPlugins)
            {
                scriptPlugin.WriteToXml(writer, publish);
            }
            // WriteFullEndElement writes an explicit end tag even with no plug-ins, and ReadXml
            // reads that back as an empty set.
            writer.WriteFullEndElement();
        }

        public static ScriptPluginSet ReadXml(XmlReader reader)
        {
            ScriptPluginSet scriptPluginSet = new ScriptPluginSet();
            if (reader.IsEmptyElement)
                return scriptPluginSet;

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                // Only scriptPlugin children become entries, in document order, which is the order
                // IsEqual compares.
                if (reader.LocalName == "scriptPlugin")
                    scriptPluginSet._scriptPlugins.Add(ScriptPlugin.ReadXml(reader));
            }
            return scriptPluginSet;
        }
    }
}
