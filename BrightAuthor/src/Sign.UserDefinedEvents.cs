using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Xml;

namespace BrightAuthor
{
	/// <summary>
	/// The user-defined events of the sign, which its interactive playlists use by name, the presentations
	/// their commands switch to and the beacons they start; all are written with each interactive
	/// playlist.
	/// </summary>
	public partial class Sign
	{
		private ObservableCollection<UserDefinedEvent> _userDefinedEvents = new ObservableCollection<UserDefinedEvent>();

		/// <summary>
		/// The presentations the sign's commands switch to.
		/// </summary>
		public PresentationIdentifierSet PresentationIdentifierSet { get; set; } = new PresentationIdentifierSet();

		/// <summary>
		/// The beacons the sign's commands start and stop.
		/// </summary>
		public BeaconSet BeaconSet { get; set; } = new BeaconSet();

		private List<BoseProductInPresentation> _boseProducts = new List<BoseProductInPresentation>();

		/// <summary>
		/// The Bose products on the player's serial ports, offered as ports to send to.
		/// </summary>
		public List<BoseProductInPresentation> BoseProducts
		{
			get { return _boseProducts; }
		}

		public ObservableCollection<UserDefinedEvent> UserDefinedEvents
		{
			get { return _userDefinedEvents; }
			set { _userDefinedEvents = value; }
		}

		/// <summary>
		/// Adds the events; when the sign already has a different event of the same name, the
		/// user chooses whether the new one replaces it.
		/// </summary>
		public void AddUserDefinedEvents(List<UserDefinedEvent> userDefinedEvents)
		{
			List<UserDefinedEvent> conflicts = MergeUserDefinedEvents(userDefinedEvents);
			if (conflicts.Count > 0)
			{
				ResolveUserDefinedEventConflicts(conflicts);
			}
		}

		/// <summary>
		/// Adds the events whose name is new, leaves alone those equal to the sign's own, and
		/// returns the others: a different event under a name the sign already uses.
		/// </summary>
		public List<UserDefinedEvent> MergeUserDefinedEvents(List<UserDefinedEvent> userDefinedEvents)
		{
			List<UserDefinedEvent> conflicts = new List<UserDefinedEvent>();
			foreach (UserDefinedEvent userDefinedEvent in userDefinedEvents)
			{
				UserDefinedEvent existing = GetUserDefinedEvent(userDefinedEvent.Name);
				if (existing == null)
				{
					UserDefinedEvents.Add(userDefinedEvent);
				}
				else if (existing != userDefinedEvent && !existing.IsEqual(userDefinedEvent))
				{
					conflicts.Add(userDefinedEvent);
				}
			}
			return conflicts;
		}

		public UserDefinedEvent GetUserDefinedEvent(string name)
		{
			foreach (UserDefinedEvent userDefinedEvent in UserDefinedEvents)
			{
				if (userDefinedEvent.Name == name)
				{
					return userDefinedEvent;
				}
			}
			return null;
		}

		/// <summary>
		/// The user-defined events the states of the interactive playlists use, by name: those of
		/// their transitions and those their items use (an interactive menu's navigation).
		/// </summary>
		public Dictionary<string, UserDefinedEvent> GetUsedUserDefinedEvents()
		{
			Dictionary<string, UserDefinedEvent> usedUserDefinedEvents = new Dictionary<string, UserDefinedEvent>();
			foreach (MediaState mediaState in GetInteractiveMediaStates())
			{
				if (mediaState.MediaPlaylistItem != null)
				{
					mediaState.MediaPlaylistItem.GetUsedUserDefinedEvents(usedUserDefinedEvents);
				}
				foreach (Transition transition in mediaState.TransitionsOut)
				{
					UserDefinedEvent userDefinedEvent = transition.BSEvent as UserDefinedEvent;
					if (userDefinedEvent != null)
					{
						usedUserDefinedEvents[userDefinedEvent.Name] = userDefinedEvent;
					}
				}
			}
			return usedUserDefinedEvents;
		}

		/// <summary>
		/// Takes the list edited in ManageUserDefinedEventsDlg as the sign's events: a transition
		/// takes the entry its event became (UserDefinedEvent.FindEdited), and the items take its
		/// name and events.
		/// </summary>
		public void UpdateUserDefinedEvents(ObservableCollection<UserDefinedEvent> userDefinedEvents)
		{
			foreach (MediaState mediaState in GetInteractiveMediaStates())
			{
				if (mediaState.MediaPlaylistItem != null)
				{
					mediaState.MediaPlaylistItem.UpdateUserDefinedEvents(userDefinedEvents);
				}
				foreach (Transition transition in mediaState.TransitionsOut)
				{
					UserDefinedEvent userDefinedEvent = transition.BSEvent as UserDefinedEvent;
					UserDefinedEvent edited = userDefinedEvent == null ? null : UserDefinedEvent.FindEdited(userDefinedEvent.Name, userDefinedEvents);
					if (edited != null)
					{
						transition.BSEvent = edited;
					}
				}
			}
			// the renames are carried out: a later edit starts from the new names
			foreach (UserDefinedEvent edited in userDefinedEvents)
			{
				edited.OriginalName = null;
			}
			UserDefinedEvents = userDefinedEvents;
		}

		private List<MediaState> GetInteractiveMediaStates()
		{
			List<MediaState> mediaStates = new List<MediaState>();
			foreach (Zone zone in ZoneList)
			{
				if (zone.Playlist != null && zone.Playlist.IsInteractive)
				{
					mediaStates.AddRange(zone.Playlist.AllMediaStates);
				}
			}
			return mediaStates;
		}

		/// <summary>
		/// Asks, for each conflict (or once for all the remaining ones), whether the new event
		/// replaces the sign's; Cancel keeps the sign's for the rest.
		/// </summary>
		private void ResolveUserDefinedEventConflicts(List<UserDefinedEvent> conflicts)
		{
			bool? sameForRemaining = null;
			for (int i = 0; i < conflicts.Count; i++)
			{
				bool replace;
				if (sameForRemaining.HasValue)
				{
					replace = sameForRemaining.Value;
				}
				else
				{
					UserDefinedEventConflictDlg dlg = new UserDefinedEventConflictDlg(conflicts[i].Name, conflicts.Count - i - 1);
					dlg.Owner = Window1.GetInstance();
					bool? result = dlg.ShowDialog();
					if (result != true && !dlg.NoPressed)
					{
						return;
					}
					replace = result == true;
					if (dlg.UseSameOperationForRemainingFiles)
					{
						sameForRemaining = replace;
					}
				}

				if (replace)
				{
					int index = UserDefinedEvents.IndexOf(GetUserDefinedEvent(conflicts[i].Name));
					UserDefinedEvents[index] = conflicts[i];
				}
			}
		}
	}
}
