using System;
using System.Collections.Generic;
using System.Text;
using System.Xml;

namespace BrightAuthor
{
    /// <summary>
    /// A value that may mix literal text with user variables, written in text as $$name$$
    /// (for example "http://host/$$city$$.xml"). It is kept as a list of items: text pieces and
    /// variable references.
    /// </summary>
    public class BSParameterValue
    {
        private List<BSParameterValueItem> _bsParameterValueItems = new List<BSParameterValueItem>();

        public List<BSParameterValueItem> BSParameterValueItems
        {
            get { return _bsParameterValueItems; }
        }

        /// <summary>
        /// Parses text into items. A $$name$$ reference must name a user variable of the current
        /// sign (when there is one). Returns "" on success, otherwise the error message, and the
        /// value is then left as it was.
        /// </summary>
        public string SetValue(string value)
        {
            List<BSParameterValueItem> items = new List<BSParameterValueItem>();
            if (value == null)
                value = string.Empty;

            int position = 0;
            while (position < value.Length)
            {
                int start = value.IndexOf("$$", position, StringComparison.Ordinal);
                int end = start < 0 ? -1 : value.IndexOf("$$", start + 2, StringComparison.Ordinal);
                if (start < 0 || end < 0)
                {
                    AddText(items, value.Substring(position));
                    break;
                }

                AddText(items, value.Substring(position, start - position));

                string name = value.Substring(start + 2, end - start - 2);
                UserVariable userVariable = null;
                if (Sign.CurrentSign != null)
                {
                    Sign.CurrentSign.UserVariableSet.UserVariables.TryGetValue(name, out userVariable);
                    if (userVariable == null)
                        return string.Format(BrightAuthorUtils.GetLocalizedString("VariableNotFound"), name);
                }

                items.Add(new BSParameterValueItemUserVariable { UserVariable = userVariable ?? new UserVariable { Name = name } });
                position = end + 2;
            }

            _bsParameterValueItems = items;
            return string.Empty;
        }

        private static void AddText(List<BSParameterValueItem> items, string text)
        {
            if (text.Length > 0)
                items.Add(new BSParameterValueItemText { Value = text });
        }

        /// <summary>
        /// Sets the value to literal text, without looking for variables in it.
        /// </summary>
        public void SetTextValue(string value)
        {
            _bsParameterValueItems = new List<BSParameterValueItem>();
            AddText(_bsParameterValueItems, value ?? string.Empty);
        }

        /// <summary>
        /// The value as text, variables written $$name$$; SetValue reads it back.
        /// </summary>
        public string GetValue()
        {
            StringBuilder sb = new StringBuilder();
            foreach (BSParameterValueItem item in _bsParameterValueItems)
            {
                sb.Append(item.ToString());
            }
            return sb.ToString();
        }

        /// <summary>
        /// The value as it stands now: each user variable is replaced by its default value.
        /// </summary>
        public string GetCurrentValue()
        {
            StringBuilder sb = new StringBuilder();
            foreach (BSParameterValueItem item in _bsParameterValueItems)
            {
                BSParameterValueItemUserVariable variableItem = item as BSParameterValueItemUserVariable;
                if (variableItem != null)
                    sb.Append(variableItem.UserVariable.DefaultValue);
                else
                    sb.Append(item.ToString());
            }
            return sb.ToString();
        }

        public bool IsEmpty()
        {
            return GetValue().Length == 0;
        }

        /// <summary>
        /// True when the value holds no variables; text is then the literal value.
        /// </summary>
        public bool IsTextOnlyParameter(out string text)
        {
            text = string.Empty;
            foreach (BSParameterValueItem item in _bsParameterValueItems)
            {
                if (!(item is BSParameterValueItemText))
                    return false;
            }
            text = GetValue();
            return true;
        }

        /// <summary>
        /// True when the value is one variable and nothing else.
        /// </summary>
        public bool IsVariableOnlyParameter()
        {
            return _bsParameterValueItems.Count == 1 && _bsParameterValueItems[0] is BSParameterValueItemVariable;
        }

        public void GetUserVariablesInUse(List<UserVariable> userVariables)
        {
            foreach (BSParameterValueItem item in _bsParameterValueItems)
            {
                item.GetUserVariablesInUse(userVariables);
            }
        }

        public void UpdateUserVariables(UserVariableSet userVariableSet)
        {
            foreach (BSParameterValueItem item in _bsParameterValueItems)
            {
                item.UpdateUserVariables(userVariableSet);
            }
        }

        public BSParameterValue Clone()
        {
            BSParameterValue bsParameterValue = new BSParameterValue();
            foreach (BSParameterValueItem item in _bsParameterValueItems)
            {
                bsParameterValue._bsParameterValueItems.Add((BSParameterValueItem)item.Clone());
            }
            return bsParameterValue;
        }

        public bool IsEqual(object obj)
        {
            BSParameterValue bsParameterValue = obj as BSParameterValue;
            if (bsParameterValue == null || bsParameterValue._bsParameterValueItems.Count != _bsParameterValueItems.Count)
                return false;

            for (int i = 0; i < _bsParameterValueItems.Count; i++)
            {
                if (!_bsParameterValueItems[i].IsEqual(bsParameterValue._bsParameterValueItems[i]))
                    return false;
            }
            return true;
        }

        public override string ToString()
        {
            return GetValue();
        }

        /// <summary>
        /// Writes a parameterValue element; the caller writes the element that holds it.
        /// </summary>
        public void WriteToXml(XmlTextWriter writer)
        {
            writer.WriteStartElement("parameterValue");
            foreach (BSParameterValueItem item in _bsParameterValueItems)
            {
                item.WriteToXml(writer);
            }
            writer.WriteFullEndElement();
        }

        /// <summary>
        /// The reader is on the parameterValue start element; reads its items up to its end tag.
        /// </summary>
        public static BSParameterValue ReadXml(XmlReader reader)
        {
            BSParameterValue bsParameterValue = new BSParameterValue();
            if (reader.IsEmptyElement)
                return bsParameterValue;

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                switch (reader.LocalName)
                {
                    case "parameterValueItemText":
                        bsParameterValue._bsParameterValueItems.Add(BSParameterValueItemText.ReadXml(reader));
                        break;
                    case "parameterValueItemUserVariable":
                        bsParameterValue._bsParameterValueItems.Add(BSParameterValueItemUserVariable.ReadXml(reader));
                        break;
                    case "parameterValueItemMediaCounterVariable":
                        bsParameterValue._bsParameterValueItems.Add(BSParameterValueItemMediaCounterVariable.ReadXml(reader));
                        break;
                }
            }
            return bsParameterValue;
        }
    }
}
