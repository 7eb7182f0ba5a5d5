using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;

namespace BrightAuthor
{
	/// <summary>
	/// What an item that is a state's does for the interactive playlist: writing itself with its
	/// state, the event that ends it by default, and the user-defined events it uses.
	/// </summary>
	public partial class MediaPlaylistItem
	{
		/// <summary>
		/// The event that moves on from the item when it is a state: a timeout by default.
		/// </summary>
		public virtual SimpleUserEvent CreateDefaultTransitionEvent()
		{
			SimpleUserEvent timeout = (SimpleUserEvent)TransitionEventMgr.GetSimpleUserEvent("timeout").Clone();
			timeout.Parameter = "5";
			return timeout;
		}

		public virtual void GetUsedUserDefinedEvents(Dictionary<string, UserDefinedEvent> usedUserDefinedEvents)
		{
		}

		public virtual void GetMissingUserDefinedEvents(Dictionary<string, UserDefinedEvent> missingUserDefinedEvents)
		{
		}

		public virtual void UpdateUserDefinedEvents(ObservableCollection<UserDefinedEvent> userDefinedEvents)
		{
		}

		public virtual void ConvertAudioCommands(Sign sign, Zone zone, List<FenmeTecCmd> convertedFenmeTecCmds)
		{
		}

		protected static void AddUsedUserDefinedEvent(BSEvent bsEvent, Dictionary<string, UserDefinedEvent> usedUserDefinedEvents)
		{
			UserDefinedEvent userDefinedEvent = bsEvent as UserDefinedEvent;
			if (userDefinedEvent != null)
			{
				usedUserDefinedEvents[userDefinedEvent.Name] = userDefinedEvent;
			}
		}

		/// <summary>
		/// Adds a user-defined event that the sign no longer defines.
		/// </summary>
		protected static void AddInvalidUserDefinedEvent(BSEvent bsEvent, Dictionary<string, UserDefinedEvent> missingUserDefinedEvents)
		{
			UserDefinedEvent userDefinedEvent = bsEvent as UserDefinedEvent;
			if (userDefinedEvent != null && Sign.CurrentSign.GetUserDefinedEvent(userDefinedEvent.Name) == null)
			{
				missingUserDefinedEvents[userDefinedEvent.Name] = userDefinedEvent;
			}
		}

		/// <summary>
		/// Brings a user-defined event in line with the edited list: the entry of its name, or of
		/// its old name when it was renamed, gives its name and events.
		/// </summary>
		protected static void UpdateUserDefinedEvent(BSEvent bsEvent, ObservableCollection<UserDefinedEvent> userDefinedEvents)
		{
			UserDefinedEvent userDefinedEvent = bsEvent as UserDefinedEvent;
			UserDefinedEvent edited = userDefinedEvent == null ? null : UserDefinedEvent.FindEdited(userDefinedEvent.Name, userDefinedEvents);
			if (edited != null)
			{
				userDefinedEvent.Name = edited.Name;
				userDefinedEvent.UserEvents = new List<UserEvent>(edited.UserEvents);
			}
		}
	}
}
