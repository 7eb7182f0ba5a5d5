using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// A named value of the presentation that items, commands and URLs read ($$name$$) and
    /// commands set on the player; it starts at DefaultValue.
    /// </summary>
    public class UserVariable
    {
        public enum UserVariableAccess
        {
            Private,
            Shared
        }

        public UserVariable()
        {
            Name = string.Empty;
            OriginalName = string.Empty;
            DefaultValue = string.Empty;
            Access = UserVariableAccess.Private;
        }

        public string Name { get; set; }

        /// <summary>
        /// The name the variable had when created or read, so items can follow a rename
        /// (UserVariableSet.UpdateUserVariableName). Not written.
        /// </summary>
        public string OriginalName { get; set; }

        public string DefaultValue { get; set; }

        /// <summary>
        /// Shared variables can be read and set from outside the presentation (the player's web
        /// page and other players); private ones only by the presentation.
        /// </summary>
        public UserVariableAccess Access { get; set; }

        public UserVariable Clone()
        {
            return (UserVariable)MemberwiseClone();
        }

        public bool IsEqual(object obj)
        {
            UserVariable userVariable = obj as UserVariable;
            return userVariable != null && userVariable.Name == Name && userVariable.DefaultValue == DefaultValue &&
                userVariable.Access == Access;
        }

        public void WriteToXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("userVariable");
            writer.WriteElementString("name", Name);
            writer.WriteElementString("defaultValue", DefaultValue);
            writer.WriteElementString("access", Access.ToString());
            writer.WriteFullEndElement();
        }

        /// <summary>
        /// The reader is on the userVariable start element; reads up to its end tag.
        /// </summary>
        public static UserVariable ReadXml(XmlReader reader)
        {
            UserVariable userVariable = new UserVariable();
            if (reader.IsEmptyElement)
                return userVariable;

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "name":
                        userVariable.Name = reader.ReadString();
                        break;
                    case "defaultValue":
                        userVariable.DefaultValue = reader.ReadString();
                        break;
                    case "access":
                        userVariable.Access = reader.ReadString() == "Shared" ? UserVariableAccess.Shared : UserVariableAccess.Private;
                        break;
                }
            }

            userVariable.OriginalName = userVariable.Name;
            return userVariable;
        }
    }
}
