using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Windows;
using System.Xml;

namespace BrightAuthor
{
	/// <summary>
	/// A state of an interactive playlist: the item it plays (null for none), where it stands on
	/// the interactive canvas, the commands run on entry and exit, and the transitions in and out.
	/// Its drawing is in MediaState.Graphics.cs.
	/// </summary>
	public partial class MediaState : System.ComponentModel.INotifyPropertyChanged
	{
		private ObservableCollection<Transition> _transitionsOut = new ObservableCollection<Transition>();
		private ObservableCollection<Transition> _transitionsIn = new ObservableCollection<Transition>();
		private List<FenmeTecCmd> _fenmeTecEntryCmds = new List<FenmeTecCmd>();
		private List<FenmeTecCmd> _fenmeTecExitCmds = new List<FenmeTecCmd>();
		private Point _position;

		public MediaState(string name, MediaPlaylistItem mediaPlaylistItem, Point position, int id)
		{
			Name = name;
			MediaPlaylistItem = mediaPlaylistItem;
			_position = position;
			ID = id;
			Notes = string.Empty;
		}

		private string _name;

		/// <summary>
		/// The canvas shows the name through a binding, so a rename is announced.
		/// </summary>
		public string Name
		{
			get { return _name; }
			set
			{
				_name = value;
				if (PropertyChanged != null)
				{
					PropertyChanged(this, new System.ComponentModel.PropertyChangedEventArgs("Name"));
				}
			}
		}

		public event System.ComponentModel.PropertyChangedEventHandler PropertyChanged;

		public int ID { get; set; }

		public MediaPlaylistItem MediaPlaylistItem { get; set; }

		/// <summary>
		/// The item's file name; empty when the state has no item.
		/// </summary>
		public string FileName
		{
			get { return MediaPlaylistItem != null ? MediaPlaylistItem.FileName : string.Empty; }
		}

		public string Notes { get; set; }

		public bool InitialState { get; set; }

		/// <summary>
		/// Where the state stood when a drag began.
		/// </summary>
		public Point AnchorPosition { get; set; }

		public Point Position
		{
			get { return _position; }
		}

		public ObservableCollection<Transition> TransitionsOut
		{
			get { return _transitionsOut; }
		}

		public ObservableCollection<Transition> TransitionsIn
		{
			get { return _transitionsIn; }
		}

		public List<FenmeTecCmd> FenmeTecEntryCmds
		{
			get { return _fenmeTecEntryCmds; }
			set { _fenmeTecEntryCmds = value; }
		}

		public List<FenmeTecCmd> FenmeTecExitCmds
		{
			get { return _fenmeTecExitCmds; }
			set { _fenmeTecExitCmds = value; }
		}

		public void AddTransitionOut(Transition transition)
		{
			_transitionsOut.Add(transition);
		}

		public void AddTransitionIn(Transition transition)
		{
			_transitionsIn.Add(transition);
		}

		public void InsertTransitionOut(Transition transition, int index)
		{
			_transitionsOut.Insert(index, transition);
		}

		public void InsertTransitionIn(Transition transition, int index)
		{
			_transitionsIn.Insert(index, transition);
		}

		/// <summary>
		/// Removes a transition that leaves and enters this same state.
		/// </summary>
		public void DeleteInternalTransition(Transition transition)
		{
			_transitionsOut.Remove(transition);
			_transitionsIn.Remove(transition);
			// a menu's item that leads along the transition goes with it
			InteractiveMenuPlaylistItem menu = MediaPlaylistItem as InteractiveMenuPlaylistItem;
			if (menu != null && transition.BSEvent is InteractiveMenuEnterEvent && transition.TargetMediaState != null)
			{
				menu.RemoveInternalTransition(transition);
			}
		}

		/// <summary>
		/// A copy with its own item, commands and transitions out (whose ends are named only), for
		/// comparing and for copies of super states.
		/// </summary>
		public MediaState CloneForComparison()
		{
			MediaPlaylistItem mediaPlaylistItem = MediaPlaylistItem == null ? null : (MediaPlaylistItem)MediaPlaylistItem.Clone();
			MediaState mediaState = new MediaState(Name, mediaPlaylistItem, Rect.TopLeft, ID);
			mediaState.Notes = Notes;
			mediaState.InitialState = InitialState;
			foreach (FenmeTecCmd fenmeTecCmd in FenmeTecEntryCmds)
			{
				mediaState.FenmeTecEntryCmds.Add(fenmeTecCmd.Clone());
			}
			foreach (FenmeTecCmd fenmeTecCmd in FenmeTecExitCmds)
			{
				mediaState.FenmeTecExitCmds.Add(fenmeTecCmd.Clone());
			}
			foreach (Transition transition in TransitionsOut)
			{
				mediaState.TransitionsOut.Add(transition.CloneForComparison());
			}
			return mediaState;
		}

		/// <summary>
		/// Equal when name, notes, place, commands, item and transitions out are the same.
		/// </summary>
		public bool IsEqual(MediaState mediaState)
		{
			if (mediaState == null || Name != mediaState.Name || Notes != mediaState.Notes || Rect.TopLeft != mediaState.Rect.TopLeft)
			{
				return false;
			}
			if (!FenmeTecCmd.AreEqual(FenmeTecEntryCmds, mediaState.FenmeTecEntryCmds) || !FenmeTecCmd.AreEqual(FenmeTecExitCmds, mediaState.FenmeTecExitCmds))
			{
				return false;
			}
			if ((MediaPlaylistItem == null) != (mediaState.MediaPlaylistItem == null)
				|| (MediaPlaylistItem != null && !MediaPlaylistItem.IsEqual(mediaState.MediaPlaylistItem)))
			{
				return false;
			}
			if (TransitionsOut.Count != mediaState.TransitionsOut.Count)
			{
				return false;
			}
			for (int i = 0; i < TransitionsOut.Count; i++)
			{
				if (!TransitionsOut[i].IsEqual(mediaState.TransitionsOut[i]))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Writes the state's contents into the "state" element the caller opened. Transitions
		/// are written by the caller after all the states.
		/// </summary>
		public void WriteToXml(XmlTextWriter writer, bool publish, Sign sign)
		{
			writer.WriteElementString("name", Name);
			writer.WriteElementString("id", ID.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("x", Rect.X.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("y", Rect.Y.ToString(CultureInfo.InvariantCulture));
			writer.WriteElementString("notes", Notes);
			FenmeTecCmd.WriteList(writer, "fenmeTecEntryCmds", FenmeTecEntryCmds, publish);
			FenmeTecCmd.WriteList(writer, "fenmeTecExitCmds", FenmeTecExitCmds, publish);
			if (MediaPlaylistItem != null)
			{
				MediaPlaylistItem.WriteToXml(writer, publish, sign, this);
			}
		}

		/// <summary>
		/// Reads the "state" element the reader stands on. An id of -1 takes the state's ID from
		/// the file; another value replaces it.
		/// </summary>
		public static MediaState ReadXml(XmlReader reader, int id)
		{
			string name = string.Empty;
			string notes = string.Empty;
			int fileID = 0;
			double x = 0;
			double y = 0;
			List<FenmeTecCmd> entryCmds = new List<FenmeTecCmd>();
			List<FenmeTecCmd> exitCmds = new List<FenmeTecCmd>();
			MediaPlaylistItem mediaPlaylistItem = null;

			if (reader.IsEmptyElement)
			{
				return new MediaState(name, null, new Point(), id == -1 ? 0 : id);
			}

			while (reader.Read() && (reader.NodeType == XmlNodeType.Element || reader.NodeType == XmlNodeType.Whitespace))
			{
				if (reader.NodeType != XmlNodeType.Element)
				{
					continue;
				}

				switch (reader.LocalName)
				{
					case "name":
						name = reader.ReadString();
						break;
					case "id":
						fileID = int.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
						break;
					case "x":
						x = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
						break;
					case "y":
						y = double.Parse(reader.ReadString(), CultureInfo.InvariantCulture);
						break;
					case "notes":
						notes = reader.ReadString();
						break;
					case "fenmeTecEntryCmds":
						entryCmds = FenmeTecCmd.ReadList(BSEvent.LoadElement(reader));
						break;
					case "fenmeTecExitCmds":
						exitCmds = FenmeTecCmd.ReadList(BSEvent.LoadElement(reader));
						break;
					default:
						mediaPlaylistItem = ReadMediaPlaylistItem(reader);
						break;
				}
			}

			MediaState mediaState = new MediaState(name, mediaPlaylistItem, new Point(x, y), id == -1 ? fileID : id);
			mediaState.Notes = notes;
			mediaState.FenmeTecEntryCmds = entryCmds;
			mediaState.FenmeTecExitCmds = exitCmds;
			return mediaState;
		}

		/// <summary>
		/// Reads the item element the reader stands on: the kinds that only states hold
		/// (StateItems.SuperStatesAndMenus.cs), the others by PlaylistItem. An element of no known kind is
		/// stepped over.
		/// </summary>
		private static MediaPlaylistItem ReadMediaPlaylistItem(XmlReader reader)
		{
			MediaPlaylistItem mediaPlaylistItem = null;
			ReadStateItem(reader, ref mediaPlaylistItem);
			if (mediaPlaylistItem != null)
			{
				return mediaPlaylistItem;
			}

			mediaPlaylistItem = PlaylistItem.ReadXml(reader, null) as MediaPlaylistItem;
			if (mediaPlaylistItem == null && reader.NodeType == XmlNodeType.Element && !reader.IsEmptyElement)
			{
				reader.Skip();
			}
			return mediaPlaylistItem;
		}

		static partial void ReadStateItem(XmlReader reader, ref MediaPlaylistItem mediaPlaylistItem);
	}
}
