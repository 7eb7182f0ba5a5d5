using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Xml;

namespace BrightAuthor
{
	/// <summary>
	/// The states and transitions of an interactive playlist, and how they are written to and read
	/// from the presentation file and from exported states.
	/// </summary>
	public partial class ZonePlaylist
	{
		private ObservableCollection<MediaState> _allTopLevelMediaStates = new ObservableCollection<MediaState>();

		/// <summary>
		/// The thumbnails of the states' items too.
		/// </summary>
		public override void RegenerateThumbs()
		{
			base.RegenerateThumbs();
			foreach (MediaState mediaState in AllMediaStates)
			{
				if (mediaState.MediaPlaylistItem != null) mediaState.MediaPlaylistItem.CreateThumbnail();
			}
		}

		/// <summary>
		/// The states at the top level; those inside super states are in their super state.
		/// </summary>
		public ObservableCollection<MediaState> AllTopLevelMediaStates
		{
			get { return _allTopLevelMediaStates; }
			set { _allTopLevelMediaStates = value; }
		}

		public MediaState InitialMediaState { get; set; }

		/// <summary>
		/// Every state, those inside super states following their super state; a new collection
		/// on each get.
		/// </summary>
		public ObservableCollection<MediaState> AllMediaStates
		{
			get
			{
				ObservableCollection<MediaState> allMediaStates = new ObservableCollection<MediaState>();
				foreach (MediaState mediaState in AllTopLevelMediaStates)
				{
					GetMediaStates(mediaState, allMediaStates);
				}
				return allMediaStates;
			}
		}

		/// <summary>
		/// Adds the state and, for a super state, all the states inside it.
		/// </summary>
		public void GetMediaStates(MediaState mediaState, ObservableCollection<MediaState> mediaStates)
		{
			CollectMediaStates(mediaState, mediaStates);
		}

		internal static void CollectMediaStates(MediaState mediaState, ObservableCollection<MediaState> mediaStates)
		{
			mediaStates.Add(mediaState);
			AddInnerMediaStates(mediaState, mediaStates);
		}

		/// <summary>
		/// Adds, with CollectMediaStates, the states inside a super state (StateItems.SuperStatesAndMenus.cs).
		/// </summary>
		static partial void AddInnerMediaStates(MediaState mediaState, ObservableCollection<MediaState> mediaStates);

		/// <summary>
		/// Points the menu items of an interactive menu state at the states they name
		/// (StateItems.SuperStatesAndMenus.cs).
		/// </summary>
		static partial void MatchMenuItemStates(MediaState mediaState, Dictionary<string, MediaState> allMediaStates);

		/// <summary>
		/// One more than the highest ID of the states; 0 when there are none.
		/// </summary>
		private static int NextMediaStateID(IEnumerable<MediaState> mediaStates)
		{
			int maxID = -1;
			foreach (MediaState mediaState in mediaStates)
			{
				if (mediaState.ID > maxID)
				{
					maxID = mediaState.ID;
				}
			}
			return maxID + 1;
		}

		public bool MediaStateNameExists(string name)
		{
			foreach (MediaState mediaState in AllMediaStates)
			{
				if (mediaState.Name == name)
				{
					return true;
				}
			}
			return false;
		}

		/// <summary>
		/// The name itself when no state has it, else the name with the first free " n" (n from 2).
		/// </summary>
		public string GetUniqueMediaStateName(string name)
		{
			Dictionary<string, MediaState> existing = new Dictionary<string, MediaState>();
			foreach (MediaState mediaState in AllMediaStates)
			{
				existing[mediaState.Name] = mediaState;
			}
			return GetUniqueMediaStateName(name, new Dictionary<string, MediaState>(), existing);
		}

		/// <summary>
		/// A name that is in neither dictionary except as the name of the state itself in the
		/// first (the states being added); the name itself when it clashes with none.
		/// </summary>
		public string GetUniqueMediaStateName(string name, Dictionary<string, MediaState> addedMediaStates, Dictionary<string, MediaState> existingMediaStates)
		{
			if (!existingMediaStates.ContainsKey(name))
			{
				return name;
			}
			for (int i = 2; ; i++)
			{
				string candidate = name + " " + i.ToString(CultureInfo.InvariantCulture);
				if (!existingMediaStates.ContainsKey(candidate) && !addedMediaStates.ContainsKey(candidate))
				{
					addedMediaStates[candidate] = null;
					return candidate;
				}
			}
		}

		/// <summary>
		/// Joins transitions read from a file to the states of their names (the playlist's states,
		/// pasted ones included); a transition whose source is not found is dropped.
		/// </summary>
		public void MatchTransitions(List<Transition> transitions)
		{
			Dictionary<string, MediaState> mediaStates = new Dictionary<string, MediaState>();
			foreach (MediaState mediaState in AllMediaStates)
			{
				mediaStates[mediaState.Name] = mediaState;
			}
			foreach (Transition transition in transitions)
			{
				transition.MatchMediaStates(mediaStates);
			}
		}

		/// <summary>
		/// Points the menu items of interactive menu states at the states they name.
		/// </summary>
		public void MatchInteractiveMenuStates(List<MediaState> mediaStates)
		{
			Dictionary<string, MediaState> allMediaStates = new Dictionary<string, MediaState>();
			foreach (MediaState mediaState in AllMediaStates)
			{
				allMediaStates[mediaState.Name] = mediaState;
			}
			ObservableCollection<MediaState> states = new ObservableCollection<MediaState>();
			foreach (MediaState mediaState in mediaStates)
			{
				GetMediaStates(mediaState, states);
			}
			foreach (MediaState mediaState in states)
			{
				MatchMenuItemStates(mediaState, allMediaStates);
			}
		}

		/// <summary>
		/// Reads the "states" element of exported or copied states: its "state" elements, then its
		/// transitions, whose ends stay names (for MatchTransitions after any renaming). False
		/// when a state has no name.
		/// </summary>
		public bool ImportStatesFromFile(XmlReader reader, out List<MediaState> mediaStates, out List<Transition> transitions, ObservableCollection<MediaState> existingMediaStates)
		{
			mediaStates = new List<MediaState>();
			transitions = new List<Transition>();
			bool success = true;

			if (reader.IsEmptyElement)
			{
				return true;
			}

			int id = NextMediaStateID(existingMediaStates);
			while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
			{
				switch (reader.LocalName)
				{
					case "state":
						MediaState mediaState = MediaState.ReadXml(reader, id++);
						if (string.IsNullOrEmpty(mediaState.Name))
						{
							success = false;
						}
						mediaStates.Add(mediaState);
						break;
					case "transition":
						transitions.Add(Transition.ReadXml(reader));
						break;
				}
			}
			return success;
		}

		/// <summary>
		/// Writes the states, the transitions and the initial state of an interactive playlist.
		/// The states inside super states are written by their super state, and their
		/// transitions here with the others.
		/// </summary>
		partial void WriteInteractiveXml(XmlTextWriter writer, bool publish, Sign sign)
		{
			if (!IsInteractive)
			{
				return;
			}
			writer.WriteStartElement("interactivePlaylist");
			if (sign != null)
			{
				writer.WriteStartElement("userDefinedEvents");
				foreach (UserDefinedEvent userDefinedEvent in sign.UserDefinedEvents)
				{
					userDefinedEvent.WriteDefinitionToXml(writer, publish);
				}
				writer.WriteEndElement();
				sign.PresentationIdentifierSet.WriteToXml(writer, publish);
				sign.BeaconSet.WriteToXml(writer, publish);
			}
			writer.WriteElementString("initialState", InitialMediaState != null ? InitialMediaState.Name : string.Empty);
			foreach (MediaState mediaState in AllTopLevelMediaStates)
			{
				writer.WriteStartElement("state");
				mediaState.WriteToXml(writer, publish, sign);
				writer.WriteEndElement();
			}
			foreach (MediaState mediaState in AllMediaStates)
			{
				foreach (Transition transition in mediaState.TransitionsOut)
				{
					transition.WriteToXml(writer, publish);
				}
			}
			writer.WriteEndElement();
		}

		/// <summary>
		/// Reads the "interactivePlaylist" element of the presentation file. It is read from an
		/// indented copy, as the items' readers step over the white space between elements.
		/// User-defined events are found in the sign being read.
		/// </summary>
		partial void ReadInteractiveXml(XmlElement element, Zone zone, Sign sign)
		{
			if (element.Name != "interactivePlaylist")
			{
				return;
			}
			ReadInteractiveXml(IndentedReader(element), sign);
		}

		/// <summary>
		/// Reads the "interactivePlaylist" element the reader stands on into this playlist.
		/// </summary>
		private void ReadInteractiveXml(XmlReader reader, Sign sign)
		{
			IsInteractive = true;
			AllTopLevelMediaStates.Clear();
			InitialMediaState = null;
			string initialStateName = string.Empty;
			List<Transition> transitions = new List<Transition>();

			if (!reader.IsEmptyElement)
			{
				while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
				{
					switch (reader.LocalName)
					{
						case "userDefinedEvents":
							ReadUserDefinedEvents(reader, sign);
							break;
						case "presentationIdentifiers":
							PresentationIdentifierSet presentationIdentifierSet = PresentationIdentifierSet.ReadXml(reader);
							foreach (PresentationIdentifier presentationIdentifier in presentationIdentifierSet.PresentationIdentifiers.Values)
							{
								if (sign != null && !sign.PresentationIdentifierSet.PresentationIdentifiers.ContainsKey(presentationIdentifier.Name))
								{
									sign.PresentationIdentifierSet.PresentationIdentifiers.Add(presentationIdentifier.Name, presentationIdentifier);
								}
							}
							break;
						case "beacons":
							BeaconSet beaconSet = BeaconSet.ReadXml(reader);
							if (sign != null && sign.BeaconSet.Beacons.Count == 0)
							{
								sign.BeaconSet = beaconSet;
							}
							break;
						case "initialState":
							initialStateName = reader.ReadString();
							break;
						case "state":
							AllTopLevelMediaStates.Add(MediaState.ReadXml(reader, -1));
							break;
						case "transition":
							transitions.Add(Transition.ReadXml(reader));
							break;
					}
				}
			}

			MatchTransitions(transitions);
			MatchInteractiveMenuStates(new List<MediaState>(AllTopLevelMediaStates));
			foreach (Transition transition in transitions)
			{
				UserDefinedEvent userDefinedEvent = transition.BSEvent as UserDefinedEvent;
				if (userDefinedEvent != null && sign != null && sign.GetUserDefinedEvent(userDefinedEvent.Name) != null)
				{
					transition.BSEvent = sign.GetUserDefinedEvent(userDefinedEvent.Name);
				}
			}
			foreach (MediaState mediaState in AllTopLevelMediaStates)
			{
				if (mediaState.Name == initialStateName)
				{
					InitialMediaState = mediaState;
					mediaState.InitialState = true;
				}
			}
		}

		/// <summary>
		/// The sign's user-defined events are written with each interactive playlist, before the
		/// transitions that use them; reading adds those the sign does not have yet.
		/// </summary>
		private static void ReadUserDefinedEvents(XmlReader reader, Sign sign)
		{
			if (reader.IsEmptyElement)
			{
				return;
			}
			while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
			{
				if (reader.NodeType == XmlNodeType.Element && reader.LocalName == "userDefinedEventDefinition")
				{
					UserDefinedEvent userDefinedEvent = UserDefinedEvent.ReadDefinitionXml(reader);
					if (sign != null && sign.GetUserDefinedEvent(userDefinedEvent.Name) == null)
					{
						sign.UserDefinedEvents.Add(userDefinedEvent);
					}
				}
			}
		}

		/// <summary>
		/// The image files of the states too, so the image buffer keeps the states' images.
		/// </summary>
		public override void GetImageFiles(Dictionary<string, object> imageFiles)
		{
			base.GetImageFiles(imageFiles);
			foreach (MediaState mediaState in AllMediaStates)
			{
				if (mediaState.MediaPlaylistItem != null)
				{
					mediaState.MediaPlaylistItem.GetImageFiles(imageFiles);
				}
			}
		}

		partial void IsEmptyInteractive(ref bool isEmpty)
		{
			if (IsInteractive && AllTopLevelMediaStates.Count > 0)
			{
				isEmpty = false;
			}
		}

		/// <summary>
		/// Makes a state of each media item, in a row, each going on to the next on the event the
		/// item ends with (none for one that stays on screen) and the last back to the first; the
		/// first is the initial state.
		/// </summary>
		partial void ConvertItemsToStates()
		{
			List<MediaState> mediaStates = new List<MediaState>();
			foreach (PlaylistItem playlistItem in Items)
			{
				MediaPlaylistItem mediaPlaylistItem = playlistItem as MediaPlaylistItem;
				if (mediaPlaylistItem == null)
				{
					continue;
				}
				System.Windows.Point position = new System.Windows.Point(20 + mediaStates.Count * (MediaState.StateWidth + 60), 20);
				MediaState mediaState = new MediaState(GetUniqueMediaStateName(mediaPlaylistItem.FileName), mediaPlaylistItem, position,
					NextMediaStateID(AllMediaStates));
				AllTopLevelMediaStates.Add(mediaState);
				mediaStates.Add(mediaState);
			}
			Items.Clear();

			for (int i = 0; i < mediaStates.Count; i++)
			{
				// an item that stays on screen (no default event) gets no transition
				SimpleUserEvent defaultEvent = mediaStates[i].MediaPlaylistItem.CreateDefaultTransitionEvent();
				if (defaultEvent == null)
				{
					continue;
				}
				MediaState target = mediaStates[(i + 1) % mediaStates.Count];
				Transition transition = new Transition(mediaStates[i], defaultEvent, target, null,
					"displayLabel", "right");
				mediaStates[i].AddTransitionOut(transition);
				target.AddTransitionIn(transition);
			}
			if (mediaStates.Count > 0)
			{
				InitialMediaState = mediaStates[0];
				mediaStates[0].InitialState = true;
			}
		}

		partial void ClearStates()
		{
			AllTopLevelMediaStates.Clear();
			InitialMediaState = null;
		}

		partial void CopyInteractive(ZonePlaylist zonePlaylist)
		{
			System.IO.StringWriter sw = new System.IO.StringWriter();
			XmlTextWriter writer = new XmlTextWriter(sw);
			writer.Formatting = Formatting.Indented;
			WriteInteractiveXml(writer, false, Sign.CurrentSign);
			writer.Close();
			if (sw.ToString().Length == 0)
			{
				return;
			}

			XmlTextReader reader = new XmlTextReader(new System.IO.StringReader(sw.ToString()));
			reader.MoveToContent();
			zonePlaylist.ReadInteractiveXml(reader, Sign.CurrentSign);
		}

		partial void IsEqualInteractive(ZonePlaylist zonePlaylist, ref bool isEqual)
		{
			if (AllTopLevelMediaStates.Count != zonePlaylist.AllTopLevelMediaStates.Count
				|| (InitialMediaState == null ? string.Empty : InitialMediaState.Name) != (zonePlaylist.InitialMediaState == null ? string.Empty : zonePlaylist.InitialMediaState.Name))
			{
				isEqual = false;
				return;
			}
			for (int i = 0; i < AllTopLevelMediaStates.Count; i++)
			{
				if (!AllTopLevelMediaStates[i].IsEqual(zonePlaylist.AllTopLevelMediaStates[i]))
				{
					isEqual = false;
					return;
				}
			}
		}
	}
}
