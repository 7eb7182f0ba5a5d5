/*
 * Models the commands attached to events and their XML form. A FenmeTecCmd holds a name, label and
 * flags plus a list of BSCommand, each mapping parameter names to values; TimedFenmeTecCmd adds a
 * time code. WriteContents and ReadContents let the plain and timed elements share one body, and
 * WriteList and ReadList wrap a list in a named element. Equality compares the XML text that
 * XmlText produces for each side.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Linq;

namespace BrightAuthor
{
	/// <summary>
	/// A command as the user picks it (Name, with Label as shown), made of the player commands
	/// that carry out it and their parameters. CustomUI marks the commands edited by their own
	/// panel; DataEntered that the user has given the parameters.
	/// </summary>
	public partial class FenmeTecCmd
	{
		private List<BSCommand> _commands = new List<BSCommand>();

		public string Name { get; set; }

		public string Label { get; set; }

		public bool CustomUI { get; set; }

		public bool DataEntered { get; set; }

		public List<BSCommand> Commands
		{
			get { return _commands; }
			set { _commands = value; }
		}

		public FenmeTecCmd Clone()
		{
			FenmeTecCmd fenmeTecCmd = new FenmeTecCmd();
			CopyTo(fenmeTecCmd);
			return fenmeTecCmd;
		}

		internal void CopyTo(FenmeTecCmd fenmeTecCmd)
		{
			// Adds to the target's command list without clearing it, so a target that already has
			// commands keeps them. The copied commands are clones, not shared.
			fenmeTecCmd.Name = Name;
			fenmeTecCmd.Label = Label;
			fenmeTecCmd.CustomUI = CustomUI;
			fenmeTecCmd.DataEntered = DataEntered;
			foreach (BSCommand command in Commands)
			{
				fenmeTecCmd.Commands.Add(command.Clone());
			}
		}

		/// <summary>
		/// Equal when both write the same XML.
		/// </summary>
		public bool IsEqual(FenmeTecCmd fenmeTecCmd)
		{
			// A timed command and a plain one are never equal, even with the same contents.
			// Otherwise both are written with publish false and the texts are compared.
			return fenmeTecCmd != null && GetType() == fenmeTecCmd.GetType() && XmlText(w => WriteToXml(w, false)) == XmlText(w => fenmeTecCmd.WriteToXml(w, false));
		}

		public static bool AreEqual(List<FenmeTecCmd> list1, List<FenmeTecCmd> list2)
		{
			// A null list counts as empty, so null and an empty list are equal; items are compared
			// by position, so order matters.
			int count1 = list1 == null ? 0 : list1.Count;
			int count2 = list2 == null ? 0 : list2.Count;
			if (count1 != count2)
			{
				return false;
			}
			for (int i = 0; i < count1; i++)
			{
				if (!list1[i].IsEqual(list2[i]))
				{
					return false;
				}
			}
			return true;
		}

		internal static string XmlText(Action<XmlTextWriter> write)
		{
			StringWriter sw = new StringWriter();
			XmlTextWriter writer = new XmlTextWriter(sw);
			// The wrapper gives the writer one root even when the callback writes several sibling
			// elements or none.
			writer.WriteStartElement("x");
			write(writer);
			writer.WriteEndElement();
			// Close flushes the writer into the StringWriter before its text is read.
			writer.Close();
			return sw.ToString();
		}

		/// <summary>
		/// The value of the "zoneId" parameter (the zone volume and audio output commands') of the
		/// first command that has one; empty when none.
		/// </summary>
		public string GetZoneId()
		{
			// Commands are searched in order, and a zoneId whose value is null is passed over. For
			// example, commands A (no zoneId) then B (zoneId "2") give "2".
			foreach (BSCommand command in Commands)
			{
				BSParameter parameter;
				if (command.Parameters.TryGetValue("zoneId", out parameter) && parameter.ParameterValue != null)
				{
					return parameter.ParameterValue.GetValue();
				}
			}
			return string.Empty;
		}

		public virtual void WriteToXml(XmlTextWriter writer, bool publish)
		{
			writer.WriteStartElement("fenmeTecCmd");
			WriteContents(writer, publish);
			writer.WriteEndElement();
		}

		protected void WriteContents(XmlTextWriter writer, bool publish)
		{
			// Elements are written in this order: name, label, customUI, dataEntered, then each
			// command. The flags come from bool.ToString as "True" or "False".
			writer.WriteElementString("name", Name);
			writer.WriteElementString("label", Label);
			writer.WriteElementString("customUI", CustomUI.ToString());
			writer.WriteElementString("dataEntered", DataEntered.ToString());
			foreach (BSCommand command in Commands)
			{
				command.WriteToXml(writer);
			}
		}

		/// <summary>
		/// Reads the "fenmeTecCmd" element the reader stands on.
		/// </summary>
		public static FenmeTecCmd ReadXml(XmlReader reader)
		{
			FenmeTecCmd fenmeTecCmd = new FenmeTecCmd();
			// The reader must stand on the element itself; its contents go through the same
			// ReadContents that FromElement uses.
			fenmeTecCmd.ReadContents(BSEvent.LoadElement(reader));
			return fenmeTecCmd;
		}

		internal static FenmeTecCmd FromElement(XElement element)
		{
			FenmeTecCmd fenmeTecCmd = new FenmeTecCmd();
			fenmeTecCmd.ReadContents(element);
			return fenmeTecCmd;
		}

		protected void ReadContents(XElement element)
		{
			Name = BSEvent.GetString(element, "name");
			Label = BSEvent.GetString(element, "label");
			CustomUI = BSEvent.GetBool(element, "customUI");
			DataEntered = BSEvent.GetBool(element, "dataEntered");
			// Only direct "command" children are taken, and they are appended to the existing
			// list; both callers pass a new object.
			foreach (XElement commandElement in element.Elements("command"))
			{
				Commands.Add(BSCommand.FromElement(commandElement));
			}
		}

		internal static void WriteList(XmlTextWriter writer, string elementName, List<FenmeTecCmd> fenmeTecCmds, bool publish)
		{
			// The wrapper is written even for a null or empty list; ReadList turns it, or its
			// absence, into an empty list.
			writer.WriteStartElement(elementName);
			if (fenmeTecCmds != null)
			{
				foreach (FenmeTecCmd fenmeTecCmd in fenmeTecCmds)
				{
					fenmeTecCmd.WriteToXml(writer, publish);
				}
			}
			writer.WriteEndElement();
		}

		internal static List<FenmeTecCmd> ReadList(XElement element)
		{
			List<FenmeTecCmd> fenmeTecCmds = new List<FenmeTecCmd>();
			if (element != null)
			{
				foreach (XElement cmdElement in element.Elements("fenmeTecCmd"))
				{
					fenmeTecCmds.Add(FromElement(cmdElement));
				}
			}
			return fenmeTecCmds;
		}
	}

	/// <summary>
	/// A command run after Timeout (a time code) has passed in the media.
	/// </summary>
	public partial class TimedFenmeTecCmd : FenmeTecCmd
	{
		public TimedFenmeTecCmd(FenmeTecCmd fenmeTecCmd, string timeout)
		{
			// A null command leaves only the time code, which FromTimedElement relies on before
			// reading the rest.
			if (fenmeTecCmd != null)
			{
				fenmeTecCmd.CopyTo(this);
			}
			Timeout = timeout;
		}

		public string Timeout { get; set; }

		public override void WriteToXml(XmlTextWriter writer, bool publish)
		{
			writer.WriteStartElement("timedFenmeTecCmd");
			// The time code comes before the shared contents, inside "timedFenmeTecCmd" instead of
			// "fenmeTecCmd".
			writer.WriteElementString("timeout", Timeout);
			WriteContents(writer, publish);
			writer.WriteEndElement();
		}

		internal static TimedFenmeTecCmd FromTimedElement(XElement element)
		{
			TimedFenmeTecCmd timedFenmeTecCmd = new TimedFenmeTecCmd(null, BSEvent.GetString(element, "timeout"));
			timedFenmeTecCmd.ReadContents(element);
			return timedFenmeTecCmd;
		}
	}

	/// <summary>
	/// One player command and its parameters by name.
	/// </summary>
	public partial class BSCommand
	{
		private Dictionary<string, BSParameter> _parameters = new Dictionary<string, BSParameter>();

		public string Name { get; set; }

		public Dictionary<string, BSParameter> Parameters
		{
			get { return _parameters; }
			set { _parameters = value; }
		}

		public BSCommand Clone()
		{
			BSCommand command = new BSCommand();
			command.Name = Name;
			foreach (KeyValuePair<string, BSParameter> kvp in Parameters)
			{
				BSParameter parameter = new BSParameter();
				parameter.ParameterName = kvp.Value.ParameterName;
				parameter.ValidationRule = kvp.Value.ValidationRule;
				// Names and rules are copied, values are cloned, and each parameter keeps its
				// original dictionary key.
				parameter.ParameterValue = kvp.Value.ParameterValue.Clone();
				command.Parameters.Add(kvp.Key, parameter);
			}
			return command;
		}

		internal void WriteToXml(XmlTextWriter writer)
		{
			writer.WriteStartElement("command");
			writer.WriteElementString("name", Name);
			// The dictionary key is written as the name, not ParameterName. Parameters follow the
			// dictionary's enumeration order, and the XML-based IsEqual comparisons see that order
			// too.
			foreach (KeyValuePair<string, BSParameter> kvp in Parameters)
			{
				writer.WriteStartElement("parameter");
				writer.WriteElementString("name", kvp.Key);
				writer.WriteStartElement("value");
				kvp.Value.ParameterValue.WriteToXml(writer);
				writer.WriteEndElement();
				writer.WriteEndElement();
			}
			writer.WriteEndElement();
		}

		internal static BSCommand FromElement(XElement element)
		{
			BSCommand command = new BSCommand();
			command.Name = BSEvent.GetString(element, "name");
			foreach (XElement parameterElement in element.Elements("parameter"))
			{
				BSParameter parameter = new BSParameter();
				parameter.ParameterName = BSEvent.GetString(parameterElement, "name");
				XElement valueElement = parameterElement.Element("value");
				if (valueElement != null)
				{
					parameter.ParameterValue = BrightAuthorUtils.ReadBSParameterValue(BSEvent.ReaderOn(valueElement));
				}
				// The name read from the element becomes the key, so two parameters with the same
				// name make Dictionary.Add throw ArgumentException. A missing value element leaves
				// ParameterValue unset.
				command.Parameters.Add(parameter.ParameterName, parameter);
			}
			return command;
		}
	}
}
