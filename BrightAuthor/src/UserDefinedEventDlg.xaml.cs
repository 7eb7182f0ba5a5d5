/*
 * Edits one user-defined event against the list it will join. The combo holds the simple event
 * templates from TransitionEventMgr. Add validates the typed parameter, clones the chosen
 * template, stores the parameter on the clone and appends it to the working list. Remove takes out
 * the selected entry. OK requires a name and at least one event, and rejects a name already used
 * by another event. The getter builds a new event from the name box and the working list.
 */
using System.Collections.ObjectModel;
using System.Windows;
using System.Windows.Controls;

namespace BrightAuthor
{
	/// <summary>
	/// Names a user-defined event and lists the simple events (with their values) that fire it.
	/// The name must differ from the other events of the list it goes into.
	/// </summary>
	public partial class UserDefinedEventDlg : Window
	{
		/// <summary>
		/// Sets the combo order. Each name must be one GetSimpleUserEvent knows, since the
		/// constructor reads ValueI18NResource from the result.
		/// </summary>
		private static readonly string[] EventKinds = { "keyboard", "remote", "serial", "usb", "synchronize", "zoneMessage", "timeout" };

		private ObservableCollection<UserDefinedEvent> _userDefinedEvents;
		private ObservableCollection<UserEvent> _userEvents = new ObservableCollection<UserEvent>();
		/// <summary>
		/// Null until the setter runs, so for a new event any existing name counts as a clash in
		/// OK.
		/// </summary>
		private string _originalName;

		public UserDefinedEventDlg(ObservableCollection<UserDefinedEvent> userDefinedEvents)
		{
			_userDefinedEvents = userDefinedEvents;
			InitializeComponent();

			lbUserEvents.ItemsSource = _userEvents;
			foreach (string eventKind in EventKinds)
			{
				SimpleUserEvent simpleUserEvent = TransitionEventMgr.GetSimpleUserEvent(eventKind);
				cbEventKind.Items.Add(new ComboBoxItem() { Content = BrightAuthorUtils.GetLocalizedString(simpleUserEvent.ValueI18NResource), Tag = simpleUserEvent });
			}
			cbEventKind.SelectedIndex = 0;
		}

		/// <summary>
		/// The event as edited; setting it shows a copy, so Cancel leaves it as it was.
		/// </summary>
		public UserDefinedEvent UserDefinedEvent
		{
			get
			{
				// Each read builds a new event; its user events are the same objects the list
				// shows, not copies.
				UserDefinedEvent userDefinedEvent = new UserDefinedEvent() { Name = txtBoxName.Text.Trim() };
				userDefinedEvent.UserEvents.AddRange(_userEvents);
				return userDefinedEvent;
			}
			set
			{
				_originalName = value.Name;
				txtBoxName.Text = value.Name;
				_userEvents.Clear();
				foreach (UserEvent userEvent in ((UserDefinedEvent)value.Clone()).UserEvents)
				{
					_userEvents.Add(userEvent);
				}
			}
		}

		private void btnAdd_Click(object sender, RoutedEventArgs e)
		{
			// The template is shared, so it is cloned before its Parameter is set.
			SimpleUserEvent simpleUserEvent = (SimpleUserEvent)((SimpleUserEvent)((ComboBoxItem)cbEventKind.SelectedItem).Tag).Clone();
			// A non-null result is a resource key for the message; the entry is then not added.
			string error = SimpleUserEvent.GetParameterError(txtBoxParameter.Text, simpleUserEvent.ValidationRules);
			if (error != null)
			{
				MessageBox.Show(BrightAuthorUtils.GetLocalizedString(error), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
				return;
			}
			simpleUserEvent.Parameter = txtBoxParameter.Text;
			_userEvents.Add(simpleUserEvent);
			txtBoxParameter.Text = string.Empty;
		}

		private void btnRemove_Click(object sender, RoutedEventArgs e)
		{
			if (lbUserEvents.SelectedItem != null)
			{
				_userEvents.Remove((UserEvent)lbUserEvents.SelectedItem);
			}
		}

		private void okButton_Click(object sender, RoutedEventArgs e)
		{
			string name = txtBoxName.Text.Trim();
			if (name == string.Empty || _userEvents.Count == 0)
			{
				MessageBox.Show(BrightAuthorUtils.GetLocalizedString("UserDefinedEventIncomplete"), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
				return;
			}
			foreach (UserDefinedEvent userDefinedEvent in _userDefinedEvents)
			{
				// Keeping the name loaded by the setter is allowed, so re-editing an event does
				// not clash with itself. The string comparison is case-sensitive, so "Go" and "go"
				// count as different names.
				if (userDefinedEvent.Name == name && name != _originalName)
				{
					MessageBox.Show(string.Format(BrightAuthorUtils.GetLocalizedString("EventAlreadyExists"), name), BrightAuthorUtils.GetLocalizedString("EntryError"), MessageBoxButton.OK, MessageBoxImage.Hand);
					return;
				}
			}
			DialogResult = true;
		}
	}
}
