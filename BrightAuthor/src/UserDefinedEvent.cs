using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

namespace BrightAuthor
{
	/// <summary>
	/// Several user events under one name, defined once for the sign; any of them fires it.
	/// Transitions write only the name and find the sign's definition by it when read.
	/// </summary>
	public partial class UserDefinedEvent : BSEvent
	{
		private List<UserEvent> _userEvents = new List<UserEvent>();

		public UserDefinedEvent()
		{
			Name = string.Empty;
		}

		public string Name { get; set; }

		/// <summary>
		/// The name before the user's last rename, so that uses of the old name can be found.
		/// </summary>
		public string OriginalName { get; set; }

		public List<UserEvent> UserEvents
		{
			get { return _userEvents; }
			set { _userEvents = value; }
		}

		public override string Value
		{
			get { return Name; }
		}

		public override object Clone()
		{
			UserDefinedEvent userDefinedEvent = new UserDefinedEvent();
			userDefinedEvent.Name = Name;
			userDefinedEvent.OriginalName = OriginalName;
			foreach (UserEvent userEvent in UserEvents)
			{
				userDefinedEvent.UserEvents.Add((UserEvent)userEvent.Clone());
			}
			return userDefinedEvent;
		}

		public override bool IsEqual(object obj)
		{
			UserDefinedEvent userDefinedEvent = obj as UserDefinedEvent;
			if (userDefinedEvent == null || Name != userDefinedEvent.Name || UserEvents.Count != userDefinedEvent.UserEvents.Count)
			{
				return false;
			}
			for (int i = 0; i < UserEvents.Count; i++)
			{
				if (!UserEvents[i].IsEqual(userDefinedEvent.UserEvents[i]))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Writes the reference to the event (its name).
		/// </summary>
		public override void WriteToXml(XmlTextWriter writer, bool publish)
		{
			writer.WriteStartElement("userDefinedEvent");
			writer.WriteElementString("name", Name);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Writes the definition, with its user events, for the sign's list.
		/// </summary>
		public void WriteDefinitionToXml(XmlTextWriter writer, bool publish)
		{
			writer.WriteStartElement("userDefinedEventDefinition");
			writer.WriteElementString("name", Name);
			foreach (UserEvent userEvent in UserEvents)
			{
				userEvent.WriteToXml(writer, publish);
			}
			writer.WriteEndElement();
		}

		public static UserDefinedEvent ReadDefinitionXml(XmlReader reader)
		{
			XElement element = LoadElement(reader);
			UserDefinedEvent userDefinedEvent = new UserDefinedEvent();
			userDefinedEvent.Name = GetString(element, "name");
			foreach (XElement userEventElement in element.Elements("userEvent"))
			{
				userDefinedEvent.UserEvents.Add(UserEvent.FromElement(userEventElement));
			}
			return userDefinedEvent;
		}

		/// <summary>
		/// Reads a "userDefinedEvent" reference and returns the sign's event of that name; when
		/// the sign has none, an event with the name alone, which the checks for missing events
		/// then report.
		/// </summary>
		public static UserDefinedEvent MatchUserDefinedEvent(XmlReader reader)
		{
			return Match(GetString(LoadElement(reader), "name"));
		}

		internal static UserDefinedEvent Match(string name)
		{
			if (Sign.CurrentSign != null)
			{
				foreach (UserDefinedEvent userDefinedEvent in Sign.CurrentSign.UserDefinedEvents)
				{
					if (userDefinedEvent.Name == name)
					{
						return userDefinedEvent;
					}
				}
			}
			return new UserDefinedEvent() { Name = name };
		}

		/// <summary>
		/// The entry of a list edited in ManageUserDefinedEventsDlg that the event of this name
		/// becomes: the one renamed (or edited) from it, else the one of the name that was left
		/// alone; null when it was deleted.
		/// </summary>
		public static UserDefinedEvent FindEdited(string name, IEnumerable<UserDefinedEvent> editedEvents)
		{
			UserDefinedEvent sameName = null;
			foreach (UserDefinedEvent edited in editedEvents)
			{
				if (edited.OriginalName == name)
				{
					return edited;
				}
				if (edited.OriginalName == null && edited.Name == name)
				{
					sameName = edited;
				}
			}
			return sameName;
		}
	}
}
