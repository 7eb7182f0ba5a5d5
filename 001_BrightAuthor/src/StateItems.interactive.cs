using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;

namespace BrightAuthor
{
	/// <summary>
	/// The item kinds that only states hold (super states and interactive menus here, media lists
	/// and event handlers in StateItems.lists.interactive.cs): how states read them and reach what
	/// is inside them.
	/// </summary>
	public partial class MediaState
	{
		static partial void ReadStateItem(XmlReader reader, ref MediaPlaylistItem mediaPlaylistItem)
		{
			switch (reader.LocalName)
			{
				case "superStateItem":
					mediaPlaylistItem = SuperStatePlaylistItem.ReadXml(reader);
					break;
				case "interactiveMenuItem":
					mediaPlaylistItem = InteractiveMenuPlaylistItem.ReadXml(reader);
					break;
				default:
					ReadListOrHandlerItem(reader, ref mediaPlaylistItem);
					break;
			}
		}

		/// <summary>
		/// Media lists and event handlers (StateItems.lists.interactive.cs).
		/// </summary>
		static partial void ReadListOrHandlerItem(XmlReader reader, ref MediaPlaylistItem mediaPlaylistItem);
	}

	public partial class ZonePlaylist
	{
		static partial void AddInnerMediaStates(MediaState mediaState, ObservableCollection<MediaState> mediaStates)
		{
			SuperStatePlaylistItem superStatePlaylistItem = mediaState.MediaPlaylistItem as SuperStatePlaylistItem;
			if (superStatePlaylistItem != null)
			{
				foreach (MediaState innerMediaState in superStatePlaylistItem.MediaStates)
				{
					CollectMediaStates(innerMediaState, mediaStates);
				}
			}
		}

		static partial void MatchMenuItemStates(MediaState mediaState, Dictionary<string, MediaState> allMediaStates)
		{
			InteractiveMenuPlaylistItem interactiveMenuPlaylistItem = mediaState.MediaPlaylistItem as InteractiveMenuPlaylistItem;
			if (interactiveMenuPlaylistItem == null || interactiveMenuPlaylistItem.InteractiveMenuItems == null)
			{
				return;
			}
			foreach (InteractiveMenuItem interactiveMenuItem in interactiveMenuPlaylistItem.InteractiveMenuItems)
			{
				MediaState target;
				if (interactiveMenuItem.TargetMediaStateName != null && allMediaStates.TryGetValue(interactiveMenuItem.TargetMediaStateName, out target))
				{
					interactiveMenuItem.TargetMediaState = target;
				}
			}
		}
	}
}
