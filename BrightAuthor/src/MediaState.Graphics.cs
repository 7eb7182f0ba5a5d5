/*
 * Draws a state as a box on a WPF canvas and keeps that box in step with the state's position,
 * selection, ID display and bound name and picture. MediaState creates one MediaStateGraphics on
 * the first AddGraphicsToCanvas and routes every later move, selection and show or hide call to
 * it. Until then those calls do nothing, apart from MoveGraphics storing the new position.
 */
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media;

namespace BrightAuthor
{
	public partial class MediaState
	{
		public const double StateWidth = 100;
		public const double StateHeight = 80;

		private MediaStateGraphics _graphics;
		private Rect _rect = Rect.Empty;

		/// <summary>
		/// The state's box on the canvas, kept until ClearRect.
		/// </summary>
		public Rect Rect
		{
			get
			{
				// The box is built from _position on the first read after ClearRect. It stays
				// cached even when MoveGraphics changes _position, so ClearRect must be called for
				// Rect to follow a move.
				if (_rect.IsEmpty)
				{
					_rect = new Rect(_position.X, _position.Y, StateWidth, StateHeight);
				}
				return _rect;
			}
		}

		public void ClearRect()
		{
			_rect = Rect.Empty;
		}

		public void AddGraphicsToCanvas(Canvas canvas)
		{
			if (_graphics == null)
			{
				_graphics = new MediaStateGraphics(this);
			}
			// Calling this again for a canvas that already holds the box only moves it to
			// _position.
			_graphics.AddTo(canvas, _position);
		}

		public void RemoveAllGraphics(Canvas canvas)
		{
			if (_graphics != null)
			{
				_graphics.RemoveFrom(canvas);
			}
		}

		/// <summary>
		/// Moves the state's box to (x, y).
		/// </summary>
		public void MoveGraphics(Canvas canvas, double x, double y)
		{
			_position = new Point(x, y);
			if (_graphics != null)
			{
				_graphics.Move(_position);
			}
		}

		public void ShowAsSelected(bool selected)
		{
			if (_graphics != null)
			{
				_graphics.ShowAsSelected(selected);
			}
		}

		/// <summary>
		/// Shows the state's ID, by which the labels of transitions into it name it.
		/// </summary>
		public void ShowIDGraphics()
		{
			if (_graphics != null)
			{
				_graphics.IDText.Visibility = Visibility.Visible;
			}
		}

		public void HideIDGraphics()
		{
			if (_graphics != null)
			{
				_graphics.IDText.Visibility = Visibility.Collapsed;
			}
		}

		/// <summary>
		/// Binds the shown name and picture again, after the state's item or name has changed.
		/// </summary>
		public void SetMediaStateGraphicsBinding()
		{
			if (_graphics != null)
			{
				_graphics.Bind();
			}
		}
	}

	/// <summary>
	/// The box of a state on the interactive canvas: its item's picture, its name, and its ID.
	/// </summary>
	internal class MediaStateGraphics
	{
		private readonly MediaState _mediaState;
		private readonly Border _border = new Border();
		private readonly Image _image = new Image();
		private readonly TextBlock _nameText = new TextBlock();

		public TextBlock IDText { get; private set; }

		public MediaStateGraphics(MediaState mediaState)
		{
			_mediaState = mediaState;
			// The ID stays hidden until ShowIDGraphics makes it visible.
			IDText = new TextBlock() { Visibility = Visibility.Collapsed, FontSize = 10, Foreground = Brushes.DimGray };

			// This leaves 80 - 24 = 56 for the picture, with the rest of the box height going to
			// the name and ID lines.
			_image.Height = MediaState.StateHeight - 24;
			_nameText.TextTrimming = TextTrimming.CharacterEllipsis;
			_nameText.HorizontalAlignment = HorizontalAlignment.Center;

			DockPanel panel = new DockPanel();
			DockPanel.SetDock(_nameText, Dock.Bottom);
			DockPanel.SetDock(IDText, Dock.Top);
			panel.Children.Add(IDText);
			panel.Children.Add(_nameText);
			// The image is added last, so the DockPanel lets it fill whatever space the name and
			// ID lines leave.
			panel.Children.Add(_image);

			_border.Width = MediaState.StateWidth;
			_border.Height = MediaState.StateHeight;
			_border.Background = Brushes.White;
			_border.BorderThickness = new Thickness(2);
			_border.Child = panel;
			ShowAsSelected(false);
			Bind();
		}

		public void Bind()
		{
			// The name is bound one-way, so a rename raised through PropertyChanged shows at once.
			// The ID is copied as text, so a changed ID only shows after Bind runs again.
			_nameText.SetBinding(TextBlock.TextProperty, new Binding("Name") { Source = _mediaState, Mode = BindingMode.OneWay });
			IDText.Text = _mediaState.ID.ToString();
			if (_mediaState.MediaPlaylistItem != null)
				_image.SetBinding(Image.SourceProperty, new Binding("Thumbnail") { Source = _mediaState.MediaPlaylistItem, Mode = BindingMode.OneWay });
			else
				_image.Source = null;
		}

		public void AddTo(Canvas canvas, Point position)
		{
			if (!canvas.Children.Contains(_border))
			{
				canvas.Children.Add(_border);
			}
			Move(position);
		}

		public void RemoveFrom(Canvas canvas)
		{
			canvas.Children.Remove(_border);
		}

		public void Move(Point position)
		{
			Canvas.SetLeft(_border, position.X);
			Canvas.SetTop(_border, position.Y);
		}

		public void ShowAsSelected(bool selected)
		{
			// A selected state is blue; otherwise the initial state is green and every other state
			// is gray.
			_border.BorderBrush = selected ? Brushes.DodgerBlue : (_mediaState.InitialState ? Brushes.ForestGreen : Brushes.Gray);
		}
	}
}
