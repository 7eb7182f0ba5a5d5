using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// The user variables of a presentation, by name.
    /// </summary>
    public class UserVariableSet
    {
        private Dictionary<string, UserVariable> _userVariables = new Dictionary<string, UserVariable>();

        public Dictionary<string, UserVariable> UserVariables
        {
            get { return _userVariables; }
        }

        /// <summary>
        /// Maps a name recorded before renames to the variable's current name; a name no variable
        /// had is returned as it is.
        /// </summary>
        public string UpdateUserVariableName(string originalUserVariableName)
        {
            foreach (UserVariable userVariable in _userVariables.Values)
            {
                if (userVariable.OriginalName == originalUserVariableName)
                    return userVariable.Name;
            }
            return originalUserVariableName;
        }

        public UserVariableSet Clone()
        {
            UserVariableSet userVariableSet = new UserVariableSet();
            foreach (KeyValuePair<string, UserVariable> entry in _userVariables)
            {
                userVariableSet._userVariables.Add(entry.Key, entry.Value.Clone());
            }
            return userVariableSet;
        }

        public bool IsEqual(object obj)
        {
            UserVariableSet userVariableSet = obj as UserVariableSet;
            if (userVariableSet == null || userVariableSet._userVariables.Count != _userVariables.Count)
                return false;

            foreach (KeyValuePair<string, UserVariable> entry in _userVariables)
            {
                UserVariable other;
                if (!userVariableSet._userVariables.TryGetValue(entry.Key, out other) || !entry.Value.IsEqual(other))
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Writes the userVariables element; sorted writes the variables in name order rather
        /// than in the order they were added.
        /// </summary>
        public void WriteToXml(XmlTextWriter writer, bool publish, bool sorted)
        {
            writer.WriteStartElement("userVariables");

            IEnumerable<UserVariable> userVariables = _userVariables.Values;
            if (sorted)
                userVariables = userVariables.OrderBy(userVariable => userVariable.Name, System.StringComparer.Ordinal);

            foreach (UserVariable userVariable in userVariables)
            {
                userVariable.WriteToXml(writer);
            }

            writer.WriteFullEndElement();
        }

        /// <summary>
        /// The reader is on the userVariables start element. A name read twice keeps the last.
        /// </summary>
        public static UserVariableSet ReadXml(XmlReader reader)
        {
            UserVariableSet userVariableSet = new UserVariableSet();
            if (reader.IsEmptyElement)
                return userVariableSet;

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                if (reader.LocalName == "userVariable")
                {
                    UserVariable userVariable = UserVariable.ReadXml(reader);
                    userVariableSet._userVariables[userVariable.Name] = userVariable;
                }
            }

            return userVariableSet;
        }

        /// <summary>
        /// Export User Variables: the set alone in a file, in name order.
        /// </summary>
        public void WriteToFile(string filePath)
        {
            using (XmlTextWriter writer = new XmlTextWriter(filePath, Encoding.UTF8))
            {
                writer.Formatting = Formatting.Indented;
                writer.WriteStartDocument();
                WriteToXml(writer, false, true);
                writer.WriteEndDocument();
            }
        }

        /// <summary>
        /// Import User Variables: reads a file that WriteToFile wrote. Throws XmlException when
        /// the file holds no user variables element.
        /// </summary>
        public static UserVariableSet ReadFromFile(string filePath)
        {
            using (XmlTextReader reader = new XmlTextReader(filePath))
            {
                reader.XmlResolver = null;
                while (reader.Read())
                {
                    if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "userVariables")
                        return ReadXml(reader);
                }
            }
            throw new XmlException("no user variables in the file");
        }

        /// <summary>
        /// Adds the variables of another set whose names this set lacks; a variable already here
        /// keeps its own value. Returns the names added.
        /// </summary>
        public List<string> Merge(UserVariableSet userVariableSet)
        {
            List<string> addedNames = new List<string>();
            foreach (KeyValuePair<string, UserVariable> entry in userVariableSet._userVariables)
            {
                if (!_userVariables.ContainsKey(entry.Key))
                {
                    _userVariables.Add(entry.Key, entry.Value);
                    addedNames.Add(entry.Key);
                }
            }
            return addedNames;
        }
    }
}
