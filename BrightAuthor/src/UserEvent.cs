using System.Xml;
using System.Xml.Linq;

namespace BrightAuthor
{
	/// <summary>
	/// A single event kind, named by UserEventName. It is written as a "userEvent" element whose
	/// "name" picks the kind when the file is read again; each kind writes its own values under
	/// "parameters".
	/// </summary>
	public partial class UserEvent : BSEvent
	{
		public UserEvent()
		{
			UserEventName = string.Empty;
		}

		public string UserEventName { get; set; }

		public override string Value
		{
			get { return UserEventName; }
		}

		public override object Clone()
		{
			UserEvent userEvent = (UserEvent)MemberwiseClone();
			CopyTo(userEvent);
			return userEvent;
		}

		/// <summary>
		/// Gives a clone its own copies of the values that are objects.
		/// </summary>
		protected virtual void CopyTo(UserEvent copy)
		{
		}

		/// <summary>
		/// Two events are equal when they are of the same kind and write the same parameters.
		/// </summary>
		public override bool IsEqual(object obj)
		{
			if (obj == null || GetType() != obj.GetType())
			{
				return false;
			}

			UserEvent userEvent = (UserEvent)obj;
			return UserEventName == userEvent.UserEventName && ParametersText() == userEvent.ParametersText();
		}

		private string ParametersText()
		{
			System.IO.StringWriter sw = new System.IO.StringWriter();
			XmlTextWriter writer = new XmlTextWriter(sw);
			writer.WriteStartElement("parameters");
			WriteParameters(writer, false);
			writer.WriteEndElement();
			writer.Close();
			return sw.ToString();
		}

		public override void WriteToXml(XmlTextWriter writer, bool publish)
		{
			writer.WriteStartElement("userEvent");
			writer.WriteElementString("name", UserEventName);
			writer.WriteStartElement("parameters");
			WriteParameters(writer, publish);
			writer.WriteEndElement();
			writer.WriteEndElement();
		}

		protected virtual void WriteParameters(XmlTextWriter writer, bool publish)
		{
		}

		protected virtual void ReadParameters(XElement parameters)
		{
		}

		/// <summary>
		/// Reads a "userEvent" element and returns the event of the kind its name gives.
		/// </summary>
		public static UserEvent ReadXml(XmlReader reader)
		{
			return FromElement(LoadElement(reader));
		}

		internal static UserEvent FromElement(XElement element)
		{
			string name = GetString(element, "name");
			UserEvent userEvent = Create(name);
			userEvent.UserEventName = name;
			XElement parameters = element.Element("parameters");
			if (parameters != null)
			{
				userEvent.ReadParameters(parameters);
			}
			return userEvent;
		}

		private static UserEvent Create(string userEventName)
		{
			switch (userEventName)
			{
				case "bpUserEvent":
					return new BPUserEvent(BPType.BP900, BPIndex.A);
				case "gpioUserEvent":
					return new GPIOUserEvent();
				case "udp":
					return new UDPEvent();
				case "gpsEvent":
					return new GPSUserEvent();
				case "timeClockEvent":
					return new TimeClockEvent();
				case "audioTimeCodeEvent":
					return new AudioTimeCodeUserEvent();
				case "videoTimeCodeEvent":
					return new VideoTimeCodeUserEvent();
				case "pluginMessageEvent":
					return new PluginMessageEvent();
				case "auxConnectUserEvent":
					return new AuxConnectUserEvent();
				case "auxDisconnectUserEvent":
					return new AuxDisconnectUserEvent();
				case "rectangularTouchEvent":
					return new RectangularTouchUserEvent();
				case "interactiveMenuEnterEvent":
					return new InteractiveMenuEnterEvent();
			}

			SimpleUserEvent simpleUserEvent = TransitionEventMgr.GetSimpleUserEvent(userEventName);
			if (simpleUserEvent != null)
			{
				return (UserEvent)simpleUserEvent.Clone();
			}
			return new SimpleUserEvent(userEventName);
		}
	}
}
