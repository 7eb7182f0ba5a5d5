/*
 * Text template item that adds a Name string to the widgets and geometry of its base classes.
 * Copy, IsEqual and WriteToXml handle Name first and then go up the base chain. ReadXml claims the
 * name element and sends every other child element to TextTemplateItem.ReadXml.
 * GetPlaybackTemplateItem builds a PlaybackUserVariableTemplateItem from this item and the given
 * zone.
 */
using System.Xml;

using BrightAuthor.Preview;

namespace BrightAuthor
{
	public class UserVariableTemplateItem : TextTemplateItem
	{
		public string Name { get; set; }

        public override object Copy()
        {
			UserVariableTemplateItem userVariableTemplateItem = new UserVariableTemplateItem();
			userVariableTemplateItem.Name = Name;
            // base.Copy fills in widgets and geometry on this same new instance and returns it.
            return base.Copy(userVariableTemplateItem);
        }

		public override bool IsEqual(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}

            UserVariableTemplateItem userVariableTemplateItem = (UserVariableTemplateItem)obj;
			if (userVariableTemplateItem.Name != Name)
			{
				return false;
			}

            return base.IsEqual(obj);
        }

		public override PlaybackTemplateItem GetPlaybackTemplateItem(PlaybackZone playbackZone)
		{
			return new PlaybackUserVariableTemplateItem(this, playbackZone);
		}

		public override void WriteToXml(XmlTextWriter writer, bool publish)
		{
			writer.WriteStartElement("userVariableTemplateItem");
			writer.WriteElementString("name", Name);
            base.WriteToXml(writer, publish);
            writer.WriteEndElement();
		}

		public static UserVariableTemplateItem ReadXml(XmlReader reader)
		{
			UserVariableTemplateItem userVariableTemplateItem = new UserVariableTemplateItem();
			while (reader.Read())
			{
				// The loop exits at the first node that is neither an element nor whitespace,
				// normally the item's closing tag.
				if (reader.NodeType != XmlNodeType.Element  &&  reader.NodeType != XmlNodeType.Whitespace)
				{
					break;
				}

				switch (reader.LocalName)
				{
					case "name":
						userVariableTemplateItem.Name = reader.ReadString();
						break;

					default:
						TextTemplateItem.ReadXml(reader, userVariableTemplateItem, reader.LocalName);
						break;
				}
			}

			return userVariableTemplateItem;
		}
    }
}
