/*
 * Text template item that shows one value from a fixed set, chosen through the SystemVariableType
 * enum. The choice is written to XML as the enum member's name. ReadXml maps that name back to a
 * value, keeping a default when no name matches, and sends all other child elements to
 * TextTemplateItem.ReadXml. Copy and IsEqual handle the choice and then defer to the base chain.
 */
using System;
using System.Xml;

using BrightAuthor.Preview;

namespace BrightAuthor
{
    public class SystemVariableTextTemplateItem : TextTemplateItem
    {
        public enum SystemVariableType
        {
            SerialNumber,
			IPAddressWired,
			IPAddressWireless,
			FirmwareVersion,
			ScriptVersion,
			RFChannelCount,
			RFChannelName,
            RFVirtualChannel,
            TunerScanPercentageComplete,
            EdidMonitorSerialNumber,
            EdidYearOfManufacture,
            EdidMonitorName,
            EdidManufacturer,
            EdidUnspecifiedText,
            EdidSerialNumber,
            EdidManufacturerProductCode,
            EdidWeekOfManufacture,
            ActivePresentation,
            BrightAuthorVersion,
        }

        /// <summary>
        /// Defaults to SerialNumber, the member with value 0, until it is set or read.
        /// </summary>
        public SystemVariableType SystemVariable { get; set; }

        public override object Copy()
        {
            SystemVariableTextTemplateItem systemVariableTextTemplateItem = new SystemVariableTextTemplateItem();
			systemVariableTextTemplateItem.SystemVariable = SystemVariable;
            return base.Copy(systemVariableTextTemplateItem);
        }

        public override bool IsEqual(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            SystemVariableTextTemplateItem systemVariableTextTemplateItem = (SystemVariableTextTemplateItem)obj;
            if (systemVariableTextTemplateItem.SystemVariable != SystemVariable)
			{
				return false;
			}

            return base.IsEqual(obj);
        }

		public override PlaybackTemplateItem GetPlaybackTemplateItem(PlaybackZone playbackZone)
		{
			return new PlaybackSystemVariableTextTemplateItem(this, playbackZone);
		}

		public override void WriteToXml(XmlTextWriter writer, bool publish)
		{
			writer.WriteStartElement("systemVariableTextTemplateItem");
			// The name is stored rather than the number, so reading depends on member names, not
			// on their order in the enum.
			writer.WriteElementString("systemVariable", SystemVariable.ToString());
            base.WriteToXml(writer, publish);
            writer.WriteEndElement();
		}

		public static SystemVariableTextTemplateItem ReadXml(XmlReader reader)
		{
            string systemVariableName = string.Empty;
            // This is the fallback when the stored name matches no member. It also carries over a
            // value found in an earlier systemVariable element of the same item.
            SystemVariableType systemVariableType = SystemVariableType.SerialNumber;
			SystemVariableTextTemplateItem systemVariableTextTemplateItem = new SystemVariableTextTemplateItem();
			while (reader.Read())
			{
				if (reader.NodeType != XmlNodeType.Element  &&  reader.NodeType != XmlNodeType.Whitespace)
				{
					break;
				}

				switch (reader.LocalName)
				{
					case "systemVariable":
						systemVariableName = reader.ReadString();
                        int systemVariableTypeNameIndex = 0;
                        int systemVariableTypeIndex = -1;
                        // Matching is exact and case-sensitive, so serialnumber finds nothing.
                        // Member names are unique, so at most one index is recorded.
                        foreach (string systemVariableTypeName in Enum.GetNames(typeof(SystemVariableType)))
                        {
                            if (systemVariableName == systemVariableTypeName)
                            {
                                systemVariableTypeIndex = systemVariableTypeNameIndex;
                            }

                            systemVariableTypeNameIndex++;
                        }

                        if (systemVariableTypeIndex >= 0)
                        {
                            // Enum.GetNames and Enum.GetValues list members in the same order,
                            // sorted by value, so the name's index picks the matching value. For
                            // example, FirmwareVersion is at index 3 in both.
                            systemVariableType = (SystemVariableType)Enum.GetValues(typeof(SystemVariableType)).GetValue(systemVariableTypeIndex);
                        }

						systemVariableTextTemplateItem.SystemVariable = systemVariableType;
						break;

					default:
						TextTemplateItem.ReadXml(reader, systemVariableTextTemplateItem, reader.LocalName);
						break;
				}
			}

			return systemVariableTextTemplateItem;
		}
	}
}
