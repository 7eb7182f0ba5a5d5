/*
 * Parameter value item that refers to a user variable. It writes the variable's own XML inside a
 * "parameterValueItemUserVariable" element. It also takes part in listing and renaming the
 * variables in use.
 */
using System.Xml;
using System.Collections.Generic;

namespace BrightAuthor
{
    public class BSParameterValueItemUserVariable : BSParameterValueItemVariable
    {
        /// <summary>
        /// Starts with a new UserVariable, so reading or writing before any assignment works on
        /// that default.
        /// </summary>
        private UserVariable _userVariable = new UserVariable();
        public UserVariable UserVariable
        {
            get { return _userVariable; }
            set { _userVariable = value; }
        }

        public override object Clone()
        {
            // Calls UserVariable.Clone instead of handing the same variable to the copy.
            var tv = new BSParameterValueItemUserVariable
            {
                UserVariable = UserVariable.Clone()
            };

            return tv;
        }

        public override bool IsEqual(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            // Equality is left to UserVariable.IsEqual once the exact types match.
            return ((BSParameterValueItemUserVariable)obj).UserVariable.IsEqual(UserVariable) == true;
        }

        public override string ToString()
        {
            // A variable named "x" gives "$$x$$".
            return string.Format("$${0}$$", _userVariable.Name);
        }

        public static BSParameterValueItemUserVariable ReadXml(XmlReader reader)
        {
            var paramValue = new BSParameterValueItemUserVariable();

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                if (reader.LocalName == "userVariable")
                {
                    // UserVariable.ReadXml reads the nested element; if none appears, the default
                    // variable is returned.
                    paramValue.UserVariable = UserVariable.ReadXml(reader);
                }
            }

            return paramValue;
        }

        public override void WriteToXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("parameterValueItemUserVariable");
            _userVariable.WriteToXml(writer);
            writer.WriteEndElement();
        }

        public override void GetUserVariablesInUse(List<UserVariable> userVariables)
        {
            // Adds the held variable object to the caller's list without filtering duplicates.
            userVariables.Add(_userVariable);
        }

        public override void UpdateUserVariables(UserVariableSet userVariableSet)
        {
            // Only the name changes; the set works out the new name from the current one.
            _userVariable.Name = userVariableSet.UpdateUserVariableName(_userVariable.Name);
        }
    }
}
