using BrightAuthor.Preview;

namespace BrightAuthor
{
	public partial class MediaPlaylistItem
	{
		/// <summary>
		/// The preview playback of this item; items the preview cannot show give null.
		/// </summary>
		public virtual PlaybackMediaPlaylistItem GetPlaybackMediaPlaylistItem(PlaybackZone playbackZone)
		{
			return null;
		}

		/// <summary>
		/// The state the preview goes on into on entering this item's state: a super state's
		/// initial state; null for other items.
		/// </summary>
		public virtual MediaState InitialInnerMediaState
		{
			get { return null; }
		}
	}
}
