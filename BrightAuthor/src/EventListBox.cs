namespace BrightAuthor
{
	/// <summary>
	/// Values of the lists of events in the event dialogs.
	/// </summary>
	public static class EventListBox
	{
		/// <summary>
		/// The index of no item, when none is chosen.
		/// </summary>
		public const int NO_ITEM_SELECTED = -1;
	}
}
