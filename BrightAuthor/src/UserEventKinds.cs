/*
 * Defines the concrete user event kinds that UserEvent.Create builds by name. Each constructor
 * fixes UserEventName, which is written out and selects the class again on reading. Each kind's
 * WriteParameters and ReadParameters use the same child element names. The button kinds share an
 * InputControlConfiguration that writes pressContinuous and, for the continuous variant,
 * repeatInterval. CopyTo replaces the configuration reference that MemberwiseClone copied, so a
 * cloned event gets its own configuration.
 */
using System.Xml;
using System.Xml.Linq;

namespace BrightAuthor
{
	public enum BPType
	{
		BP200,
		BP900,
		GPIO
	}

	public enum BPIndex
	{
		A,
		B,
		C,
		D
	}

	/// <summary>
	/// How a button raises its event: once on press, or repeatedly while held.
	/// </summary>
	public abstract class InputControlConfiguration
	{
		/// <summary>
		/// Returns a new object, so a clone never shares its configuration with the original.
		/// </summary>
		public abstract InputControlConfiguration Clone();

		internal virtual void WriteToXml(XmlTextWriter writer)
		{
			// Only the continuous subclass overrides this to write "true" and its interval.
			writer.WriteElementString("pressContinuous", "false");
		}

		internal static InputControlConfiguration FromElement(XElement parameters)
		{
			// A true pressContinuous yields the continuous variant with its repeatInterval text;
			// otherwise the result is single-press.
			if (BSEvent.GetBool(parameters, "pressContinuous"))
			{
				return new InputControlPressContinuousConfiguration() { RepeatInterval = BSEvent.GetString(parameters, "repeatInterval") };
			}
			return new InputControlPressConfiguration();
		}
	}

	public class InputControlPressConfiguration : InputControlConfiguration
	{
		public override InputControlConfiguration Clone()
		{
			return new InputControlPressConfiguration();
		}
	}

	public class InputControlPressContinuousConfiguration : InputControlConfiguration
	{
		public string RepeatInterval { get; set; }

		public override InputControlConfiguration Clone()
		{
			return new InputControlPressContinuousConfiguration() { RepeatInterval = RepeatInterval };
		}

		internal override void WriteToXml(XmlTextWriter writer)
		{
			writer.WriteElementString("pressContinuous", "true");
			writer.WriteElementString("repeatInterval", RepeatInterval);
		}
	}

	/// <summary>
	/// A button of a BP200 or BP900 button panel (panel A to D).
	/// </summary>
	public partial class BPUserEvent : UserEvent
	{
		public BPUserEvent(BPType bpType, BPIndex bpIndex)
		{
			UserEventName = "bpUserEvent";
			BPType = bpType;
			BPIndex = bpIndex;
			// A new button event defaults to button "0" and fires once per press.
			ButtonNumber = "0";
			BPConfiguration = new InputControlPressConfiguration();
		}

		public BPType BPType { get; set; }

		public BPIndex BPIndex { get; set; }

		public string ButtonNumber { get; set; }

		public InputControlConfiguration BPConfiguration { get; set; }

		public override string Value
		{
			// For BP900 and panel A, this gives "bp900AUserEvent".
			get { return BPType.ToString().ToLower() + BPIndex.ToString() + "UserEvent"; }
		}

		public override string ValueI18NResource
		{
			// For BP900 and panel A, this gives "BP900AEventTT".
			get { return BPType.ToString() + BPIndex.ToString() + "EventTT"; }
		}

		protected override void CopyTo(UserEvent copy)
		{
			BPUserEvent bpUserEvent = (BPUserEvent)copy;
			// Without this, the clone and the original would share one configuration object, and
			// editing either would change both.
			bpUserEvent.BPConfiguration = BPConfiguration == null ? null : BPConfiguration.Clone();
		}

		protected override void WriteParameters(XmlTextWriter writer, bool publish)
		{
			writer.WriteElementString("bpType", BPType.ToString());
			writer.WriteElementString("bpIndex", BPIndex.ToString());
			writer.WriteElementString("buttonNumber", ButtonNumber);
			// A null configuration writes no press elements.
			if (BPConfiguration != null)
			{
				BPConfiguration.WriteToXml(writer);
			}
		}

		protected override void ReadParameters(XElement parameters)
		{
			// Enum.Parse is case-sensitive here, accepts a member's number ("1" gives BP900), and
			// throws ArgumentException for other text.
			BPType = (BPType)System.Enum.Parse(typeof(BPType), GetString(parameters, "bpType"));
			BPIndex = (BPIndex)System.Enum.Parse(typeof(BPIndex), GetString(parameters, "bpIndex"));
			ButtonNumber = GetString(parameters, "buttonNumber");
			// The press settings are read from the same parameters element as the button fields.
			BPConfiguration = InputControlConfiguration.FromElement(parameters);
		}
	}

	/// <summary>
	/// A GPIO input of the player, pressed ("down") or released ("up").
	/// </summary>
	public partial class GPIOUserEvent : UserEvent
	{
		public GPIOUserEvent()
		{
			UserEventName = "gpioUserEvent";
			ButtonNumber = "0";
			ButtonDirection = "down";
			InputConfiguration = new InputControlPressConfiguration();
		}

		public string ButtonNumber { get; set; }

		public string ButtonDirection { get; set; }

		public InputControlConfiguration InputConfiguration { get; set; }

		public override string Value
		{
			// the event's kind, as the dialogs' event lists match it (like BPUserEvent's)
			get { return "GPIO"; }
		}

		protected override void CopyTo(UserEvent copy)
		{
			GPIOUserEvent gpioUserEvent = (GPIOUserEvent)copy;
			// Gives the clone its own configuration, as BPUserEvent does.
			gpioUserEvent.InputConfiguration = InputConfiguration == null ? null : InputConfiguration.Clone();
		}

		protected override void WriteParameters(XmlTextWriter writer, bool publish)
		{
			writer.WriteElementString("buttonNumber", ButtonNumber);
			writer.WriteElementString("buttonDirection", ButtonDirection);
			if (InputConfiguration != null)
			{
				InputConfiguration.WriteToXml(writer);
			}
		}

		protected override void ReadParameters(XElement parameters)
		{
			ButtonNumber = GetString(parameters, "buttonNumber");
			ButtonDirection = GetString(parameters, "buttonDirection");
			InputConfiguration = InputControlConfiguration.FromElement(parameters);
		}
	}

	/// <summary>
	/// A UDP message; Label names it for the player's web page and Export offers it there.
	/// </summary>
	public partial class UDPEvent : UserEvent
	{
		public UDPEvent()
		{
			UserEventName = "udp";
			Parameter = string.Empty;
			Label = string.Empty;
		}

		public string Parameter { get; set; }

		public string Label { get; set; }

		public bool Export { get; set; }

		public override string Value
		{
			get { return "UDP"; }
		}

		protected override void WriteParameters(XmlTextWriter writer, bool publish)
		{
			writer.WriteElementString("parameter", Parameter);
			writer.WriteElementString("label", Label);
			// Written as "True" or "False", and GetBool reads it back.
			writer.WriteElementString("export", Export.ToString());
		}

		protected override void ReadParameters(XElement parameters)
		{
			Parameter = GetString(parameters, "parameter");
			Label = GetString(parameters, "label");
			Export = GetBool(parameters, "export");
		}
	}

	/// <summary>
	/// A message sent by a script plugin, Name being the plugin's.
	/// </summary>
	public partial class PluginMessageEvent : UserEvent
	{
		public PluginMessageEvent()
		{
			UserEventName = "pluginMessageEvent";
			Name = string.Empty;
			Message = string.Empty;
		}

		public string Name { get; set; }

		public string Message { get; set; }

		public override string Value
		{
			// A plugin "clock" with message "tick" shows as "clock: tick".
			get { return Name + ": " + Message; }
		}

		protected override void WriteParameters(XmlTextWriter writer, bool publish)
		{
			writer.WriteElementString("name", Name);
			writer.WriteElementString("message", Message);
		}

		protected override void ReadParameters(XElement parameters)
		{
			Name = GetString(parameters, "name");
			Message = GetString(parameters, "message");
		}
	}

	/// <summary>
	/// Audio plugged into (connect) or pulled out of (disconnect) an aux input.
	/// </summary>
	public partial class AuxConnectDisconnectUserEvent : UserEvent
	{
		public enum AudioConnectorType
		{
			FenmeTecAuxIn,
			Aux300Audio1,
			Aux300Audio2,
			Aux300Audio3
		}

		/// <summary>
		/// Defaults to FenmeTecAuxIn, the first member, until ReadParameters sets another value.
		/// </summary>
		public AudioConnectorType AudioConnector { get; set; }

		protected override void WriteParameters(XmlTextWriter writer, bool publish)
		{
			writer.WriteElementString("audioConnector", AudioConnector.ToString());
		}

		protected override void ReadParameters(XElement parameters)
		{
			AudioConnectorType audioConnector;
			// Text that names no member leaves the current value, so a new event read this way
			// keeps FenmeTecAuxIn.
			if (System.Enum.TryParse(GetString(parameters, "audioConnector"), out audioConnector))
			{
				AudioConnector = audioConnector;
			}
		}
	}

	public class AuxConnectUserEvent : AuxConnectDisconnectUserEvent
	{
		public AuxConnectUserEvent()
		{
			// Only the name differs from the disconnect kind; both write the same audioConnector
			// parameter.
			UserEventName = "auxConnectUserEvent";
		}
	}

	public class AuxDisconnectUserEvent : AuxConnectDisconnectUserEvent
	{
		public AuxDisconnectUserEvent()
		{
			UserEventName = "auxDisconnectUserEvent";
		}
	}

	/// <summary>
	/// Selection of the highlighted item of an interactive menu.
	/// </summary>
	public class InteractiveMenuEnterEvent : UserEvent
	{
		public InteractiveMenuEnterEvent()
		{
			// With no parameters, it writes an empty parameters element, so two of these are equal
			// by kind and name alone.
			UserEventName = "interactiveMenuEnterEvent";
		}
	}
}
