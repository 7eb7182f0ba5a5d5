/*
 * Keeps a list of entries. On each text change the user makes, it fills a list box in a popup
 * under the box with the entries whose keywords start with the trimmed text. Down moves focus into
 * the list, and a click or Enter there runs Choose. Choose writes the entry's name into the box,
 * while _choosing keeps that write from reopening the popup.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Input;

namespace BrightAuthor
{
	/// <summary>
	/// A text box that, while the user types, lists below it the entries with a keyword that
	/// starts with the text; choosing one (click, or Down then Enter) puts it in the box.
	/// </summary>
	public class AutoCompleteTextBox : TextBox
	{
		private readonly List<AutoCompleteEntry> _entries = new List<AutoCompleteEntry>();
		private readonly ListBox _suggestions = new ListBox { MaxHeight = 150 };
		private readonly Popup _popup;
		private bool _choosing;

		public AutoCompleteTextBox()
		{
			_popup = new Popup { Child = _suggestions, PlacementTarget = this, Placement = PlacementMode.Bottom, StaysOpen = false };
			_suggestions.PreviewMouseLeftButtonUp += (s, e) => Choose();
			_suggestions.KeyDown += (s, e) =>
			{
				if (e.Key == Key.Enter) { Choose(); e.Handled = true; }
				else if (e.Key == Key.Escape) { _popup.IsOpen = false; Focus(); }
			};
		}

		public void AddItem(AutoCompleteEntry entry)
		{
			_entries.Add(entry);
		}

		protected override void OnTextChanged(TextChangedEventArgs e)
		{
			base.OnTextChanged(e);
			// Skips writes made by Choose and text set while focus is elsewhere.
			if (_choosing || !IsKeyboardFocusWithin)
				return;

			string text = Text.Trim();
			// Keywords equal to the untrimmed text are left out: with the keyword "Video", typing
			// "vid" lists it and typing "Video" does not.
			List<AutoCompleteEntry> matches = (text.Length == 0) ? new List<AutoCompleteEntry>() :
				_entries.Where(entry => entry.KeywordStrings.Any(k => k.StartsWith(text, StringComparison.CurrentCultureIgnoreCase) && k != Text)).ToList();

			_suggestions.ItemsSource = matches;
			_popup.MinWidth = ActualWidth;
			_popup.IsOpen = matches.Count > 0;
		}

		protected override void OnPreviewKeyDown(KeyEventArgs e)
		{
			base.OnPreviewKeyDown(e);
			if (e.Key == Key.Down && _popup.IsOpen)
			{
				// ContainerFromIndex can return null before the item is generated; focus is then
				// skipped.
				_suggestions.SelectedIndex = 0;
				((UIElement)_suggestions.ItemContainerGenerator.ContainerFromIndex(0))?.Focus();
				e.Handled = true;
			}
		}

		private void Choose()
		{
			AutoCompleteEntry entry = _suggestions.SelectedItem as AutoCompleteEntry;
			_popup.IsOpen = false;
			if (entry == null)
				return;

			_choosing = true;
			Text = entry.DisplayName;
			CaretIndex = Text.Length;
			_choosing = false;
			Focus();
		}
	}
}
