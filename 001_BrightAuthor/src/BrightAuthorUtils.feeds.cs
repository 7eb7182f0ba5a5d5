using System.Xml;

namespace BrightAuthor
{
    public static partial class BrightAuthorUtils
    {
        /// <summary>
        /// The reader is on an element that holds a parameterValue (such as url); reads up to that
        /// element's end tag. Null when it holds none.
        /// </summary>
        public static BSParameterValue ReadBSParameterValue(XmlReader reader)
        {
            BSParameterValue bsParameterValue = null;
            if (reader.IsEmptyElement)
                return null;

            while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
            {
                if (reader.LocalName == "parameterValue")
                    bsParameterValue = BSParameterValue.ReadXml(reader);
            }
            return bsParameterValue;
        }
    }
}
