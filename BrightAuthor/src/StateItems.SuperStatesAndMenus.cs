using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Runtime.CompilerServices;
using System.Xml;

namespace BrightAuthor
{
	/// <summary>
	/// The item kinds that only states hold (super states and interactive menus here, media lists
	/// and event handlers in StateItems.ListsAndHandlers.cs): how states read them and reach what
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
		/// Media lists and event handlers (StateItems.ListsAndHandlers.cs).
		/// </summary>
		static partial void ReadListOrHandlerItem(XmlReader reader, ref MediaPlaylistItem mediaPlaylistItem);
	}

	public partial class ZonePlaylist
	{
		/// <summary>
		/// The kinds are told by name first, so that the classes of these kinds (which hold WPF
		/// pictures) load only when a state has one.
		/// </summary>
		static partial void AddInnerMediaStates(MediaState mediaState, ObservableCollection<MediaState> mediaStates)
		{
			if (mediaState.MediaPlaylistItem != null && mediaState.MediaPlaylistItem.GetType().Name == "SuperStatePlaylistItem")
			{
				AddSuperStateMediaStates(mediaState.MediaPlaylistItem, mediaStates);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void AddSuperStateMediaStates(MediaPlaylistItem superStatePlaylistItem, ObservableCollection<MediaState> mediaStates)
		{
			foreach (MediaState innerMediaState in ((SuperStatePlaylistItem)superStatePlaylistItem).MediaStates)
			{
				CollectMediaStates(innerMediaState, mediaStates);
			}
		}

		static partial void MatchMenuItemStates(MediaState mediaState, Dictionary<string, MediaState> allMediaStates)
		{
			if (mediaState.MediaPlaylistItem != null && mediaState.MediaPlaylistItem.GetType().Name == "InteractiveMenuPlaylistItem")
			{
				MatchMenuItems(mediaState.MediaPlaylistItem, allMediaStates);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private static void MatchMenuItems(MediaPlaylistItem mediaPlaylistItem, Dictionary<string, MediaState> allMediaStates)
		{
			InteractiveMenuPlaylistItem interactiveMenuPlaylistItem = (InteractiveMenuPlaylistItem)mediaPlaylistItem;
			if (interactiveMenuPlaylistItem.InteractiveMenuItems == null)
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
