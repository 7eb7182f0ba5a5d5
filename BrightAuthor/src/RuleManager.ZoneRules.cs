using System;

namespace BrightAuthor
{
	/// <summary>
	/// The checks that an item passes before it is dropped into a zone: the player has one tuner
	/// and one live video input, so only one zone of the sign may use each.
	/// </summary>
	public static partial class RuleManager
	{
		/// <summary>
		/// Whether a zone of the sign other than zone holds an RF input or an RF scan item.
		/// </summary>
		public static bool RFItemInOtherZone(Sign sign, Zone zone)
		{
			return ItemInOtherZone(sign, zone, playlistItem => playlistItem is RFInputPlaylistItem || playlistItem is RFScanPlaylistItem);
		}

		/// <summary>
		/// Whether a zone of the sign other than zone holds a live video item.
		/// </summary>
		public static bool LiveVideoInOtherZone(Sign sign, Zone zone)
		{
			return ItemInOtherZone(sign, zone, playlistItem => playlistItem is LiveVideoPlaylistItem);
		}

		private static bool ItemInOtherZone(Sign sign, Zone zone, Predicate<PlaylistItem> match)
		{
			if (sign == null)
			{
				return false;
			}
			foreach (Zone otherZone in sign.ZoneList)
			{
				if (otherZone == zone || otherZone.Playlist == null)
				{
					continue;
				}
				foreach (PlaylistItem playlistItem in otherZone.Playlist.Items)
				{
					if (match(playlistItem))
					{
						return true;
					}
				}
				foreach (MediaState mediaState in otherZone.Playlist.AllMediaStates)
				{
					if (match(mediaState.MediaPlaylistItem))
					{
						return true;
					}
				}
			}
			return false;
		}
	}
}
