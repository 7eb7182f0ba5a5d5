/*
 * Holds one conditional target of a transition and moves it to and from XML. WriteToXml writes the
 * condition, its one or two values, the target's name and the attached commands, and FromElement
 * reads the same elements back. A target read from XML carries only TargetMediaStateName until
 * TargetMediaState is matched, and GetTargetMediaStateName lets writing work at either stage.
 * Equality compares the XML both objects write, so anything not written takes no part in it.
 */
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

namespace BrightAuthor
{
	/// <summary>
	/// A target taken instead of the transition's own when a variable (a user variable or a media
	/// counter, VariableType) compares with VariableValue (and VariableValue2 for ranges) by
	/// Operator.
	/// </summary>
	public partial class ConditionalTarget
	{
		private List<FenmeTecCmd> _fenmeTecCmds = new List<FenmeTecCmd>();

		public string VariableName { get; set; }

		public string VariableType { get; set; }

		public string Operator { get; set; }

		public BSParameterValue VariableValue { get; set; }

		public BSParameterValue VariableValue2 { get; set; }

		public MediaState TargetMediaState { get; set; }

		/// <summary>
		/// Name of the target as read from a file, until the states are matched.
		/// </summary>
		public string TargetMediaStateName { get; set; }

		public bool TargetMediaStateIsPreviousState { get; set; }

		public TransitionRemainOnCurrentStateActions RemainOnCurrentStateActions { get; set; }

		public List<FenmeTecCmd> FenmeTecCmds
		{
			get { return _fenmeTecCmds; }
			set { _fenmeTecCmds = value; }
		}

		public ConditionalTarget Clone()
		{
			// MemberwiseClone copies references, so the clone shares VariableValue, VariableValue2
			// and TargetMediaState with this object. Only the command list is rebuilt below, each
			// command cloned, so editing the clone's commands leaves the original's alone.
			ConditionalTarget conditionalTarget = (ConditionalTarget)MemberwiseClone();
			conditionalTarget.FenmeTecCmds = new List<FenmeTecCmd>();
			if (FenmeTecCmds != null)
			{
				foreach (FenmeTecCmd fenmeTecCmd in FenmeTecCmds)
				{
					conditionalTarget.FenmeTecCmds.Add(fenmeTecCmd.Clone());
				}
			}
			return conditionalTarget;
		}

		public bool IsEqual(ConditionalTarget conditionalTarget)
		{
			// A null argument gives false. Both sides are written with publish false, and the
			// target is written by name only, so two different states with the same name compare
			// equal.
			return conditionalTarget != null && FenmeTecCmd.XmlText(w => WriteToXml(w, false)) == FenmeTecCmd.XmlText(w => conditionalTarget.WriteToXml(w, false));
		}

		internal string GetTargetMediaStateName()
		{
			// A matched state wins. Before matching, the name read from the file is used, and with
			// neither an empty string is written.
			return TargetMediaState != null ? TargetMediaState.Name : (TargetMediaStateName ?? string.Empty);
		}

		public void WriteToXml(XmlTextWriter writer, bool publish)
		{
			writer.WriteStartElement("conditionalTarget");
			writer.WriteElementString("variableName", VariableName);
			writer.WriteElementString("variableType", VariableType);
			writer.WriteElementString("operator", Operator);
			WriteValue(writer, "variableValue", VariableValue);
			WriteValue(writer, "variableValue2", VariableValue2);
			writer.WriteElementString("targetMediaState", GetTargetMediaStateName());
			writer.WriteElementString("targetIsPreviousState", TargetMediaStateIsPreviousState.ToString());
			writer.WriteElementString("remainOnCurrentStateActions", RemainOnCurrentStateActions.ToString());
			FenmeTecCmd.WriteList(writer, "fenmeTecCmds", FenmeTecCmds, publish);
			writer.WriteEndElement();
		}

		private static void WriteValue(XmlTextWriter writer, string elementName, BSParameterValue value)
		{
			// A null value writes no element at all, and ReadValue returns null for a missing
			// element, so an absent second value survives the round trip.
			if (value != null)
			{
				writer.WriteStartElement(elementName);
				value.WriteToXml(writer);
				writer.WriteEndElement();
			}
		}

		private static BSParameterValue ReadValue(XElement element, string elementName)
		{
			XElement valueElement = element.Element(elementName);
			if (valueElement == null)
			{
				return null;
			}
			return BrightAuthorUtils.ReadBSParameterValue(BSEvent.ReaderOn(valueElement));
		}

		internal static ConditionalTarget FromElement(XElement element)
		{
			ConditionalTarget conditionalTarget = new ConditionalTarget();
			conditionalTarget.VariableName = BSEvent.GetString(element, "variableName");
			conditionalTarget.VariableType = BSEvent.GetString(element, "variableType");
			conditionalTarget.Operator = BSEvent.GetString(element, "operator");
			conditionalTarget.VariableValue = ReadValue(element, "variableValue");
			conditionalTarget.VariableValue2 = ReadValue(element, "variableValue2");
			// Only the name is read here; TargetMediaState stays null until the states are
			// matched.
			conditionalTarget.TargetMediaStateName = BSEvent.GetString(element, "targetMediaState");
			conditionalTarget.TargetMediaStateIsPreviousState = BSEvent.GetBool(element, "targetIsPreviousState");
			conditionalTarget.RemainOnCurrentStateActions = Transition.ParseRemainOnCurrentStateActions(BSEvent.GetString(element, "remainOnCurrentStateActions"));
			// ReadList always returns a new list, empty when the element is missing, so
			// FenmeTecCmds is not null after reading.
			conditionalTarget.FenmeTecCmds = FenmeTecCmd.ReadList(element.Element("fenmeTecCmds"));
			return conditionalTarget;
		}
	}
}
