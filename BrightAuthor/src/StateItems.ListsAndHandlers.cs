/*
 * Picks by element name which class reads a state's media-list or event-handler item; any other
 * name leaves the passed item unchanged.
 */
using System.Xml;

namespace BrightAuthor
{
	public partial class MediaState
	{
		static partial void ReadListOrHandlerItem(XmlReader reader, ref MediaPlaylistItem mediaPlaylistItem)
		{
			switch (reader.LocalName)
			{
				case "mediaListItem":
					mediaPlaylistItem = MediaListPlaylistItem.ReadXml(reader);
					break;
				case "eventHandler2Item":
					mediaPlaylistItem = EventHandlerPlaylistItem.ReadParameterizedXml(reader);
					break;
			}
		}
	}
}
