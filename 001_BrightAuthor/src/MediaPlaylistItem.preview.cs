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
	}
}
