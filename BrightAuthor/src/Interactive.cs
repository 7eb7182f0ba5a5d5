using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;

namespace BrightAuthor
{
	/// <summary>
	/// The content editor's side for an interactive playlist: it holds the InteractivePlaylist
	/// that draws and edits the states on Window1's interactive canvas, and passes it the canvas'
	/// mouse, key and drop events and the drags started from the lists of events and tools.
	/// </summary>
	public class Interactive
	{
		private readonly ContentEditor _contentEditor;
		private readonly InteractivePlaylist _interactivePlaylist;
		private Canvas _canvas;

		public Interactive(ContentEditor contentEditor)
		{
			_contentEditor = contentEditor;
			_interactivePlaylist = new InteractivePlaylist(contentEditor);
		}

		public InteractivePlaylist InteractivePlaylist
		{
			get { return _interactivePlaylist; }
		}

		private bool IsActive
		{
			get { return _interactivePlaylist.Playlist != null && _interactivePlaylist.Playlist.IsInteractive; }
		}

		public void SetPlaylist(Zone zone, ZonePlaylist playlist)
		{
			// the toolbar shows the buttons the sign's model offers and the user chose
			if (FenmeTecModelMgr.CurrentFenmeTecModel != null)
			{
				_interactivePlaylist.SetAllTBVisibility();
			}
			HookCanvas();
			// a selection is of the states shown before
			_interactivePlaylist.DeselectAll();
			_interactivePlaylist.Playlist = playlist;
			_interactivePlaylist.DisplayPlaylist_ResetToTop();
			Window1.GetInstance().ShowSuperStatePath();
			UpdateUserDefinedEvents();
		}

		/// <summary>
		/// Lists the sign's user-defined events among the events and enables the user event button
		/// when there is one.
		/// </summary>
		public void UpdateUserDefinedEvents()
		{
			_contentEditor.BuildUserDefinedEventList(Sign.CurrentSign.UserDefinedEvents);
			_listedUserDefinedEvents = Sign.CurrentSign.UserDefinedEvents.Count;
			_interactivePlaylist.SetToolbarButtonsEnabled();
		}

		private int _listedUserDefinedEvents;

		/// <summary>
		/// A transition's dialog may save its event as a user-defined event: the list then shows it.
		/// </summary>
		private void ListNewUserDefinedEvents()
		{
			if (Sign.CurrentSign.UserDefinedEvents.Count != _listedUserDefinedEvents)
			{
				UpdateUserDefinedEvents();
			}
		}

		/// <summary>
		/// Joins the canvas' events once, when the window's canvas first exists.
		/// </summary>
		private void HookCanvas()
		{
			if (_canvas != null)
			{
				return;
			}
			_canvas = Window1.GetInstance().interactiveCanvas;
			_canvas.AllowDrop = true;
			_canvas.Drop += (sender, e) => { if (IsActive) { _interactivePlaylist.ExecuteDrop(sender, e); ListNewUserDefinedEvents(); } };
			_canvas.MouseLeftButtonDown += (sender, e) =>
			{
				if (!IsActive)
				{
					return;
				}
				_canvas.Focus();
				if (e.ClickCount == 2)
				{
					_interactivePlaylist.ExecuteDoubleClick(sender, e);
					ListNewUserDefinedEvents();
				}
				else
				{
					_interactivePlaylist.ExecuteMouseLeftButtonDown(sender, e);
				}
			};
			_canvas.MouseMove += (sender, e) => { if (IsActive) _interactivePlaylist.ExecuteMouseMove(sender, e); };
			_canvas.MouseLeftButtonUp += (sender, e) => { if (IsActive) { _interactivePlaylist.ExecuteMouseUp(e); ListNewUserDefinedEvents(); } };
			_canvas.KeyDown += interactiveCanvas_KeyDown;
			_canvas.MouseRightButtonDown += (sender, e) =>
			{
				MediaState mediaState = IsActive ? GetDisplayedMediaStateAt(e.GetPosition(_canvas)) : null;
				if (mediaState != null)
				{
					_interactivePlaylist.SelectMediaStateViaRightClick(mediaState);
				}
			};
			// Ctrl+C and Ctrl+V on the canvas copy the selected states and paste states.
			_canvas.CommandBindings.Add(new CommandBinding(System.Windows.Input.ApplicationCommands.Copy, (sender, e) => { if (IsActive) _interactivePlaylist.CopySelectedStates(); }));
			_canvas.CommandBindings.Add(new CommandBinding(System.Windows.Input.ApplicationCommands.Paste, (sender, e) => { if (IsActive) { _interactivePlaylist.Paste(); UpdateUserDefinedEvents(); } }));

			// The toolbar's check boxes show and hide its buttons when the user clicks them (not
			// when SetAllTBVisibility sets them from the preferences).
			foreach (CheckBox checkBox in ((Panel)Window1.GetInstance().cbTimeout.Parent).Children)
			{
				checkBox.Click += (sender, e) =>
				{
					if (((CheckBox)sender).IsChecked == true)
					{
						_interactivePlaylist.CBTBSelection_Checked(sender, e);
					}
					else
					{
						_interactivePlaylist.CBTBSelection_Unchecked(sender, e);
					}
				};
			}
		}

		/// <summary>
		/// The first state shown on the canvas whose box holds the point, else null.
		/// </summary>
		private MediaState GetDisplayedMediaStateAt(Point point)
		{
			SuperStatePlaylistItem superState = _interactivePlaylist.ExpandedSuperStatePlaylistItem;
			foreach (MediaState mediaState in superState != null ? superState.MediaStates : _interactivePlaylist.Playlist.AllTopLevelMediaStates)
			{
				if (mediaState.Rect.Contains(point))
				{
					return mediaState;
				}
			}
			return null;
		}

		public void Erase()
		{
			if (_interactivePlaylist.Playlist != null)
			{
				_interactivePlaylist.Erase();
			}
		}

		public void Display()
		{
			if (IsActive)
			{
				_interactivePlaylist.Display();
			}
		}

		/// <summary>
		/// Editing applies to one selected state or to the selected transition.
		/// </summary>
		public bool EditPlaylistItemCommand_CanExecute()
		{
			return IsActive && (_interactivePlaylist.SingleMediaStateIsSelected() || _interactivePlaylist.TransitionSelected());
		}

		public void EditPlaylistItemCommand_Executed()
		{
			if (_interactivePlaylist.TransitionSelected())
			{
				_interactivePlaylist.EditSelectedTransition(_interactivePlaylist.GetSelectedTransition());
			}
			else
			{
				_interactivePlaylist.EditSelectedMediaState();
			}
		}

		public void interactiveCanvas_KeyDown(object sender, KeyEventArgs e)
		{
			if (IsActive)
			{
				_interactivePlaylist.ExecuteKeyDown(sender, e);
			}
		}

		/// <summary>
		/// Drags the item under the mouse in a list of events or tools onto the canvas, once the
		/// mouse has left the box around where it was pressed.
		/// </summary>
		public void lbPlaylistItemInteractive_MouseMove(object sender, MouseEventArgs e)
		{
			ListBox listBox = sender as ListBox;
			Window1 mainWindow = Window1.GetInstance();
			if (listBox == null || e.LeftButton != MouseButtonState.Pressed || !IsActive)
			{
				return;
			}
			Rect dragBox = mainWindow.GetDragBoxFromMousePosition();
			if (dragBox == Rect.Empty || dragBox.Contains(e.GetPosition(listBox)))
			{
				return;
			}
			PlaylistItem playlistItem = listBox.SelectedItem as PlaylistItem;
			mainWindow.ClearDragBoxFromMousePosition();
			if (playlistItem != null)
			{
				DragDrop.DoDragDrop(listBox, new DataObject(typeof(PlaylistItem), playlistItem), DragDropEffects.Copy);
			}
		}
	}
}
