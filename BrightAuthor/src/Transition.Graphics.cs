/*
 * Draws a transition on a WPF canvas as either a label joined to its source state or a line with
 * an arrow running down to its target. The Transition partial keeps one TransitionGraphics,
 * created lazily, and forwards layout, drag and selection calls to it; every forward does nothing
 * until CreateGraphics has run. TransitionGraphics owns a line, an arrow polygon and a bordered
 * label, and it shows one form or the other depending on DisplayMode and on whether a target
 * exists. Dragging takes two steps: the anchor calls record the current positions, and the Update
 * calls then move by offsets measured from those anchors. The offsets are therefore totals since
 * the drag began, not increments.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Shapes;

namespace BrightAuthor
{
	public partial class Transition
	{
		/// <summary>
		/// This is the label's height, used to center the label on the source's side. LabelGap is
		/// the distance left between the source and the label.
		/// </summary>
		private const double LabelSize = 24;
		private const double LabelGap = 16;

		/// <summary>
		/// This is null until CreateGraphics runs. RemoveGraphics keeps it, so a later
		/// CreateGraphics reuses the same elements.
		/// </summary>
		private TransitionGraphics _graphics;

		/// <summary>
		/// Set while the target is the initial state, for the label to show it.
		/// </summary>
		public bool InitialState { get; set; }

		public void CreateGraphics(Canvas canvas)
		{
			if (_graphics == null)
			{
				_graphics = new TransitionGraphics(this);
			}
			// AddTo skips elements that are already on the canvas, so calling this twice does not
			// duplicate them.
			_graphics.AddTo(canvas);
			Layout();
		}

		public void RemoveGraphics(Canvas canvas)
		{
			if (_graphics != null)
			{
				_graphics.RemoveFrom(canvas);
			}
		}

		/// <summary>
		/// Places the label or the line at the source's (and target's) box as they now stand.
		/// </summary>
		private void Layout()
		{
			// Without a source there is nothing to measure against, and nothing is placed.
			if (_graphics == null || SourceMediaState == null)
			{
				return;
			}
			Rect source = SourceMediaState.Rect;
			// Line mode needs a target. When the target is missing, the label is shown even in
			// line mode, which is the same choice IsLabel makes.
			if (DisplayMode == "displayConnectingLine" && TargetMediaState != null)
			{
				Rect target = TargetMediaState.Rect;
				// The line runs from the bottom middle of the source to the top middle of the
				// target.
				_graphics.SetLine(new Point(source.Left + source.Width / 2, source.Bottom), new Point(target.Left + target.Width / 2, target.Top));
			}
			else if (LabelLocation == "bottom")
			{
				// For example, a source with Left 100, Width 80 and Bottom 60 puts the label at
				// (128, 76), and its line starts at (140, 60).
				_graphics.SetLabel(new Point(source.Left + (source.Width - LabelSize) / 2, source.Bottom + LabelGap), new Point(source.Left + source.Width / 2, source.Bottom));
			}
			else
			{
				// For example, a source with Right 180, Top 0 and Height 60 puts the label at
				// (196, 18), and its line starts at (180, 30).
				_graphics.SetLabel(new Point(source.Right + LabelGap, source.Top + (source.Height - LabelSize) / 2), new Point(source.Right, source.Top + source.Height / 2));
			}
		}

		/// <summary>
		/// Puts a label at the right of the source at height y.
		/// </summary>
		public void MoveGraphicsVertically(double y)
		{
			if (_graphics != null)
			{
				// This expects SourceMediaState to be set, because it is read without a check.
				Rect source = SourceMediaState.Rect;
				_graphics.SetLabel(new Point(source.Right + LabelGap, y), new Point(source.Right, source.Top + source.Height / 2));
			}
		}

		/// <summary>
		/// Puts a label under the source at x.
		/// </summary>
		public void MoveGraphicsHorizontally(double x)
		{
			if (_graphics != null)
			{
				Rect source = SourceMediaState.Rect;
				_graphics.SetLabel(new Point(x, source.Bottom + LabelGap), new Point(source.Left + source.Width / 2, source.Bottom));
			}
		}

		public void SetConnectingLineSourceX(double x)
		{
			if (_graphics != null)
			{
				// The y stays at the source's bottom edge; only x changes.
				_graphics.SetLineStart(new Point(x, SourceMediaState.Rect.Bottom));
			}
		}

		public void SetConnectingLineDestinationX(double x)
		{
			if (_graphics != null && TargetMediaState != null)
			{
				// This does nothing when there is no target.
				_graphics.SetLineEnd(new Point(x, TargetMediaState.Rect.Top));
			}
		}

		/// <summary>
		/// Keeps where the parts at the source stand, before the source is dragged.
		/// </summary>
		public void SetSourceAnchors()
		{
			if (_graphics != null)
			{
				_graphics.SetSourceAnchors();
			}
		}

		public void SetDestinationAnchors()
		{
			if (_graphics != null)
			{
				_graphics.SetDestinationAnchors();
			}
		}

		/// <summary>
		/// Moves the label by (dx, dy) from where it stood when the drag began.
		/// </summary>
		public void UpdateSourcePositions(double dx, double dy)
		{
			if (_graphics != null)
			{
				_graphics.MoveLabelFromAnchor(dx, dy);
			}
		}

		public void UpdateConnectingLineOut(double dx, double dy)
		{
			if (_graphics != null)
			{
				_graphics.MoveLineStartFromAnchor(dx, dy);
			}
		}

		public void UpdateConnectingLineIn(double dx, double dy)
		{
			if (_graphics != null)
			{
				_graphics.MoveLineEndFromAnchor(dx, dy);
			}
		}

		public bool IsSelected(Point point)
		{
			// This is false before CreateGraphics has run.
			return _graphics != null && _graphics.HitTest(point);
		}

		public void ShowAsSelected(bool selected)
		{
			if (_graphics != null)
			{
				_graphics.ShowAsSelected(selected);
			}
		}
	}

	/// <summary>
	/// A transition on the canvas: a label (the event's icon, with the target's ID) joined to the
	/// source by a short line, or a line with an arrow from the source down to the target.
	/// </summary>
	internal class TransitionGraphics
	{
		private readonly Transition _transition;
		private readonly Border _label = new Border();
		private readonly TextBlock _targetText = new TextBlock();
		private readonly Line _line = new Line();
		private readonly Polygon _arrow = new Polygon();
		private Point _labelAnchor;
		private Point _lineStartAnchor;
		private Point _lineEndAnchor;

		public TransitionGraphics(Transition transition)
		{
			_transition = transition;

			StackPanel panel = new StackPanel() { Orientation = Orientation.Horizontal };
			// The icon is looked up from the application's resources by the event's image name.
			// With no application or no event there is no icon, and the label shows text only.
			Image icon = Application.Current == null || transition.BSEvent == null ? null
				: Application.Current.TryFindResource(transition.BSEvent.ImageResourceName) as Image;
			if (icon != null)
			{
				// A new Image is made that reuses only the Source, because a WPF element can have
				// just one parent.
				panel.Children.Add(new Image() { Source = icon.Source, Width = 24, Height = 24 });
			}
			_targetText.FontSize = 10;
			_targetText.VerticalAlignment = VerticalAlignment.Center;
			panel.Children.Add(_targetText);
			_label.Child = panel;
			// MinWidth keeps the label at least icon-sized when its text is empty, and HitTest
			// relies on this width.
			_label.MinWidth = 24;
			_label.Height = 24;
			_label.BorderThickness = new Thickness(1);
			_label.Background = Brushes.White;
			_label.ToolTip = transition.BSEvent != null ? transition.BSEvent.Value : null;

			_line.StrokeThickness = 1.5;
			// The arrow's tip sits at the origin and points along +Y, with its base 9 units above.
			// PlaceArrow rotates it and moves the tip to the line's end.
			_arrow.Points = new PointCollection(new[] { new Point(0, 0), new Point(-5, -9), new Point(5, -9) });
			ShowAsSelected(false);
		}

		public void AddTo(Canvas canvas)
		{
			// The label is added last, so it draws above the line and the arrow.
			foreach (UIElement element in new UIElement[] { _line, _arrow, _label })
			{
				if (!canvas.Children.Contains(element))
				{
					canvas.Children.Add(element);
				}
			}
		}

		public void RemoveFrom(Canvas canvas)
		{
			canvas.Children.Remove(_line);
			canvas.Children.Remove(_arrow);
			canvas.Children.Remove(_label);
		}

		private bool IsLabel
		{
			// This makes the same choice as Layout: line mode needs both the display mode and a
			// target.
			get { return _transition.DisplayMode != "displayConnectingLine" || _transition.TargetMediaState == null; }
		}

		/// <summary>
		/// Shows the label at topLeft, joined by the line to the source's edge at sourcePoint.
		/// </summary>
		public void SetLabel(Point topLeft, Point sourcePoint)
		{
			MediaState target = _transition.TargetMediaState;
			// The text is "<" for a move back to the previous state, otherwise the target's ID,
			// and empty when there is no target.
			_targetText.Text = _transition.TargetMediaStateIsPreviousState ? "<" : (target != null ? target.ID.ToString() : string.Empty);
			_targetText.FontWeight = _transition.InitialState ? FontWeights.Bold : FontWeights.Normal;
			_label.Visibility = Visibility.Visible;
			_arrow.Visibility = Visibility.Collapsed;
			Canvas.SetLeft(_label, topLeft.X);
			Canvas.SetTop(_label, topLeft.Y);
			_line.X1 = sourcePoint.X;
			_line.Y1 = sourcePoint.Y;
			// The 12 is half the label's height. With the label on the right, the line meets the
			// middle of its left edge, so a top left of (196, 18) ends the line at (196, 30). With
			// the label at the bottom, the line meets its top edge 12 in from the left.
			bool right = _transition.LabelLocation != "bottom";
			_line.X2 = right ? topLeft.X : topLeft.X + 12;
			_line.Y2 = right ? topLeft.Y + 12 : topLeft.Y;
		}

		public void SetLine(Point start, Point end)
		{
			_label.Visibility = Visibility.Collapsed;
			_arrow.Visibility = Visibility.Visible;
			SetLineStart(start);
			SetLineEnd(end);
		}

		public void SetLineStart(Point start)
		{
			_line.X1 = start.X;
			_line.Y1 = start.Y;
			PlaceArrow();
		}

		public void SetLineEnd(Point end)
		{
			_line.X2 = end.X;
			_line.Y2 = end.Y;
			PlaceArrow();
		}

		private void PlaceArrow()
		{
			// Atan2 gives the line's direction in degrees, and the 90 is taken off because the
			// arrow is drawn pointing down. A line running straight down gives 90 − 90 = 0, so no
			// rotation; a line running right gives −90. The rotation is applied before the
			// translation, so the tip lands on (X2, Y2).
			double angle = Math.Atan2(_line.Y2 - _line.Y1, _line.X2 - _line.X1) * 180 / Math.PI - 90;
			_arrow.RenderTransform = new TransformGroup()
			{
				Children = { new RotateTransform(angle), new TranslateTransform(_line.X2, _line.Y2) }
			};
		}

		public void SetSourceAnchors()
		{
			// Canvas.GetLeft returns NaN until SetLabel has placed the label, so this anchor is
			// only meaningful after layout.
			_labelAnchor = new Point(Canvas.GetLeft(_label), Canvas.GetTop(_label));
			_lineStartAnchor = new Point(_line.X1, _line.Y1);
		}

		public void SetDestinationAnchors()
		{
			_lineEndAnchor = new Point(_line.X2, _line.Y2);
		}

		/// <summary>
		/// This moves only in label mode. For example, an anchor of (196, 18) with dx 10 and dy 5
		/// puts the label at (206, 23) and the line's end at (206, 35).
		/// </summary>
		public void MoveLabelFromAnchor(double dx, double dy)
		{
			if (IsLabel)
			{
				Canvas.SetLeft(_label, _labelAnchor.X + dx);
				Canvas.SetTop(_label, _labelAnchor.Y + dy);
				_line.X2 = _labelAnchor.X + dx + (_transition.LabelLocation != "bottom" ? 0 : 12);
				_line.Y2 = _labelAnchor.Y + dy + (_transition.LabelLocation != "bottom" ? 12 : 0);
			}
		}

		public void MoveLineStartFromAnchor(double dx, double dy)
		{
			// The line's start follows the source in both modes, because in label mode the line
			// also starts at the source. The arrow is placed again only in line mode.
			_line.X1 = _lineStartAnchor.X + dx;
			_line.Y1 = _lineStartAnchor.Y + dy;
			if (!IsLabel)
			{
				PlaceArrow();
			}
		}

		public void MoveLineEndFromAnchor(double dx, double dy)
		{
			// In label mode there is no target end to drag, so this does nothing.
			if (!IsLabel)
			{
				SetLineEnd(new Point(_lineEndAnchor.X + dx, _lineEndAnchor.Y + dy));
			}
		}

		/// <summary>
		/// On the label, or within 4 pixels of the connecting line.
		/// </summary>
		public bool HitTest(Point point)
		{
			if (IsLabel)
			{
				// ActualWidth is zero before WPF lays out the label, so MinWidth is used instead.
				Rect rect = new Rect(Canvas.GetLeft(_label), Canvas.GetTop(_label), Math.Max(_label.ActualWidth, _label.MinWidth), _label.Height);
				return rect.Contains(point);
			}
			Vector line = new Vector(_line.X2 - _line.X1, _line.Y2 - _line.Y1);
			Vector toPoint = new Vector(point.X - _line.X1, point.Y - _line.Y1);
			// t projects the point onto the line and is clamped to 0..1, so the distance is
			// measured to the segment rather than to the endless line. A line of zero length
			// measures to its start point. For example, on (0,0)–(100,0) the point (50,3) gives t
			// 0.5 and a distance of 3, which is a hit; the point (120,0) gives t 1 and a distance
			// of 20, which is a miss.
			double t = line.LengthSquared == 0 ? 0 : Math.Max(0, Math.Min(1, (toPoint * line) / line.LengthSquared));
			return (toPoint - t * line).Length <= 4;
		}

		public void ShowAsSelected(bool selected)
		{
			// The same brush colors the line, the arrow and the label's border.
			Brush brush = selected ? Brushes.DodgerBlue : Brushes.DimGray;
			_line.Stroke = brush;
			_arrow.Fill = brush;
			_label.BorderBrush = brush;
		}
	}
}
