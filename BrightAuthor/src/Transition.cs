using System;
using System.Collections.Generic;
using System.Xml;
using System.Xml.Linq;

namespace BrightAuthor
{
	/// <summary>
	/// What a transition does when its target is the state itself: nothing, stop the media, or
	/// stop it and clear the zone.
	/// </summary>
	public enum TransitionRemainOnCurrentStateActions
	{
		None,
		Stop,
		StopClear
	}

	/// <summary>
	/// A move from SourceMediaState to TargetMediaState (null: stay; or back to the previous state)
	/// on BSEvent, running FenmeTecCmds on the way. DisplayMode is "displayLabel" or
	/// "displayConnectingLine"; a label stands at LabelLocation ("right" or "bottom") of the source.
	/// The drawing is in Transition.Graphics.cs.
	/// </summary>
	public partial class Transition
	{
		private List<FenmeTecCmd> _fenmeTecCmds = new List<FenmeTecCmd>();
		private List<ConditionalTarget> _conditionalTargets = new List<ConditionalTarget>();
		private string _sourceMediaStateName;
		private string _targetMediaStateName;

		public Transition(MediaState sourceMediaState, BSEvent bsEvent, MediaState targetMediaState, List<FenmeTecCmd> fenmeTecCmds,
			string displayMode, string labelLocation)
		{
			SourceMediaState = sourceMediaState;
			BSEvent = bsEvent;
			TargetMediaState = targetMediaState;
			if (fenmeTecCmds != null)
			{
				_fenmeTecCmds = fenmeTecCmds;
			}
			DisplayMode = displayMode;
			LabelLocation = labelLocation;
			VariableToAssign = string.Empty;
			VariableToAssignFromWildcard = string.Empty;
		}

		public MediaState SourceMediaState { get; set; }

		public MediaState TargetMediaState { get; set; }

		public BSEvent BSEvent { get; set; }

		public List<FenmeTecCmd> FenmeTecCmds
		{
			get { return _fenmeTecCmds; }
			set { _fenmeTecCmds = value; }
		}

		public List<ConditionalTarget> ConditionalTargets
		{
			get { return _conditionalTargets; }
			set { _conditionalTargets = value; }
		}

		public string DisplayMode { get; set; }

		public string LabelLocation { get; set; }

		public bool TargetMediaStateIsPreviousState { get; set; }

		public TransitionRemainOnCurrentStateActions RemainOnCurrentStateActions { get; set; }

		public bool AssignInputToVariable { get; set; }

		public string VariableToAssign { get; set; }

		public bool AssignWildcardToVariable { get; set; }

		public string VariableToAssignFromWildcard { get; set; }

		/// <summary>
		/// Names of the ends; the states' own names once they are set, the names read from a file
		/// until the states are matched.
		/// </summary>
		public string SourceMediaStateName
		{
			get { return SourceMediaState != null ? SourceMediaState.Name : (_sourceMediaStateName ?? string.Empty); }
			set { _sourceMediaStateName = value; }
		}

		public string TargetMediaStateName
		{
			get { return TargetMediaState != null ? TargetMediaState.Name : (_targetMediaStateName ?? string.Empty); }
			set { _targetMediaStateName = value; }
		}

		/// <summary>
		/// True when the event is a user event of that name.
		/// </summary>
		public bool IsEventType(string userEventName)
		{
			UserEvent userEvent = BSEvent as UserEvent;
			return userEvent != null && userEvent.UserEventName == userEventName;
		}

		/// <summary>
		/// True when the transition already leaves on the event of that name and those values;
		/// a user-defined event checks each of its events. Kinds that have no values (media
		/// end...) are duplicates by name alone.
		/// </summary>
		public bool IsDuplicateEvent(string userEventName, string parameter, string parameter2)
		{
			if (BSEvent is UserDefinedEvent)
			{
				foreach (UserEvent userEvent in (BSEvent as UserDefinedEvent).UserEvents)
				{
					if (IsDuplicateUserEvent(userEvent, userEventName, parameter, parameter2))
					{
						return true;
					}
				}
				return false;
			}
			return IsDuplicateUserEvent(BSEvent as UserEvent, userEventName, parameter, parameter2);
		}

		private static bool IsDuplicateUserEvent(UserEvent userEvent, string userEventName, string parameter, string parameter2)
		{
			if (userEvent == null || userEvent.UserEventName != userEventName)
			{
				return false;
			}

			string eventParameter = null;
			string eventParameter2 = null;
			if (userEvent is BPUserEvent)
			{
				eventParameter = (userEvent as BPUserEvent).ButtonNumber;
				eventParameter2 = ((int)(userEvent as BPUserEvent).BPIndex).ToString();
			}
			else if (userEvent is GPIOUserEvent)
			{
				eventParameter = (userEvent as GPIOUserEvent).ButtonNumber;
				eventParameter2 = (userEvent as GPIOUserEvent).ButtonDirection;
			}
			else if (userEvent is TwoParameterUserEvent)
			{
				eventParameter = (userEvent as TwoParameterUserEvent).Parameter;
				eventParameter2 = (userEvent as TwoParameterUserEvent).Parameter2;
			}
			else if (userEvent is SimpleUserEvent)
			{
				eventParameter = (userEvent as SimpleUserEvent).Parameter;
			}
			else if (userEvent is UDPEvent)
			{
				eventParameter = (userEvent as UDPEvent).Parameter;
			}
			else if (userEvent is AuxConnectDisconnectUserEvent)
			{
				eventParameter = (userEvent as AuxConnectDisconnectUserEvent).AudioConnector.ToString();
			}

			return SameValue(eventParameter, parameter) && SameValue(eventParameter2, parameter2);
		}

		/// <summary>
		/// Null and empty count as the same (no value).
		/// </summary>
		private static bool SameValue(string eventValue, string value)
		{
			return (eventValue ?? string.Empty) == (value ?? string.Empty);
		}

		/// <summary>
		/// A copy with the same ends, event and settings, and its own lists.
		/// </summary>
		public Transition CloneSetSourceAndTarget()
		{
			Transition transition = new Transition(SourceMediaState, BSEvent == null ? null : (BSEvent)BSEvent.Clone(), TargetMediaState, null, DisplayMode, LabelLocation);
			CopySettingsTo(transition);
			return transition;
		}

		private void CopySettingsTo(Transition transition)
		{
			foreach (FenmeTecCmd fenmeTecCmd in FenmeTecCmds)
			{
				transition.FenmeTecCmds.Add(fenmeTecCmd.Clone());
			}
			foreach (ConditionalTarget conditionalTarget in ConditionalTargets)
			{
				transition.ConditionalTargets.Add(conditionalTarget.Clone());
			}
			transition.TargetMediaStateIsPreviousState = TargetMediaStateIsPreviousState;
			transition.RemainOnCurrentStateActions = RemainOnCurrentStateActions;
			transition.AssignInputToVariable = AssignInputToVariable;
			transition.VariableToAssign = VariableToAssign;
			transition.AssignWildcardToVariable = AssignWildcardToVariable;
			transition.VariableToAssignFromWildcard = VariableToAssignFromWildcard;
		}

		/// <summary>
		/// A copy whose ends are named only, for a copy of the states that holds them.
		/// </summary>
		internal Transition CloneForComparison()
		{
			Transition transition = new Transition(null, BSEvent == null ? null : (BSEvent)BSEvent.Clone(), null, null, DisplayMode, LabelLocation);
			transition.SourceMediaStateName = SourceMediaStateName;
			transition.TargetMediaStateName = TargetMediaStateName;
			CopySettingsTo(transition);
			return transition;
		}

		/// <summary>
		/// Equal when both ends (by name), the event and every setting are the same.
		/// </summary>
		public bool IsEqual(Transition transition)
		{
			return transition != null && FenmeTecCmd.XmlText(w => WriteToXml(w, false)) == FenmeTecCmd.XmlText(w => transition.WriteToXml(w, false));
		}

		public void WriteToXml(XmlTextWriter writer, bool publish)
		{
			writer.WriteStartElement("transition");
			writer.WriteElementString("sourceMediaState", SourceMediaStateName);
			if (BSEvent != null)
			{
				BSEvent.WriteToXml(writer, publish);
			}
			writer.WriteElementString("targetMediaState", TargetMediaStateName);
			writer.WriteElementString("targetIsPreviousState", TargetMediaStateIsPreviousState.ToString());
			writer.WriteElementString("remainOnCurrentStateActions", RemainOnCurrentStateActions.ToString());
			writer.WriteElementString("displayMode", DisplayMode);
			writer.WriteElementString("labelLocation", LabelLocation);
			writer.WriteElementString("assignInputToVariable", AssignInputToVariable.ToString());
			writer.WriteElementString("variableToAssign", VariableToAssign);
			writer.WriteElementString("assignWildcardToVariable", AssignWildcardToVariable.ToString());
			writer.WriteElementString("variableToAssignFromWildcard", VariableToAssignFromWildcard);
			foreach (ConditionalTarget conditionalTarget in ConditionalTargets)
			{
				conditionalTarget.WriteToXml(writer, publish);
			}
			FenmeTecCmd.WriteList(writer, "fenmeTecCmds", FenmeTecCmds, publish);
			writer.WriteEndElement();
		}

		/// <summary>
		/// Reads the "transition" element the reader stands on. Its ends (and those of its
		/// conditional targets) are names only until MatchMediaStates finds the states.
		/// </summary>
		public static Transition ReadXml(XmlReader reader)
		{
			XElement element = BSEvent.LoadElement(reader);

			BSEvent bsEvent = null;
			XElement eventElement = element.Element("userEvent");
			if (eventElement != null)
			{
				bsEvent = UserEvent.FromElement(eventElement);
			}
			eventElement = element.Element("userDefinedEvent");
			if (eventElement != null)
			{
				bsEvent = UserDefinedEvent.Match(BSEvent.GetString(eventElement, "name"));
			}

			Transition transition = new Transition(null, bsEvent, null, FenmeTecCmd.ReadList(element.Element("fenmeTecCmds")),
				BSEvent.GetString(element, "displayMode"), BSEvent.GetString(element, "labelLocation"));
			transition.SourceMediaStateName = BSEvent.GetString(element, "sourceMediaState");
			transition.TargetMediaStateName = BSEvent.GetString(element, "targetMediaState");
			transition.TargetMediaStateIsPreviousState = BSEvent.GetBool(element, "targetIsPreviousState");
			transition.RemainOnCurrentStateActions = ParseRemainOnCurrentStateActions(BSEvent.GetString(element, "remainOnCurrentStateActions"));
			transition.AssignInputToVariable = BSEvent.GetBool(element, "assignInputToVariable");
			transition.VariableToAssign = BSEvent.GetString(element, "variableToAssign");
			transition.AssignWildcardToVariable = BSEvent.GetBool(element, "assignWildcardToVariable");
			transition.VariableToAssignFromWildcard = BSEvent.GetString(element, "variableToAssignFromWildcard");
			foreach (XElement conditionalTargetElement in element.Elements("conditionalTarget"))
			{
				transition.ConditionalTargets.Add(ConditionalTarget.FromElement(conditionalTargetElement));
			}
			return transition;
		}

		internal static TransitionRemainOnCurrentStateActions ParseRemainOnCurrentStateActions(string value)
		{
			TransitionRemainOnCurrentStateActions actions;
			Enum.TryParse(value, out actions);
			return actions;
		}

		/// <summary>
		/// Finds the states of the names read from a file, joins the transition to them (its
		/// source's TransitionsOut, its target's TransitionsIn) and returns false when the source
		/// is not there. A target name that is not there leaves the transition without target.
		/// </summary>
		public bool MatchMediaStates(Dictionary<string, MediaState> mediaStates)
		{
			MediaState mediaState;
			if (!mediaStates.TryGetValue(SourceMediaStateName, out mediaState))
			{
				return false;
			}
			SourceMediaState = mediaState;
			mediaState.TransitionsOut.Add(this);

			if (mediaStates.TryGetValue(TargetMediaStateName, out mediaState))
			{
				TargetMediaState = mediaState;
				mediaState.TransitionsIn.Add(this);
			}

			foreach (ConditionalTarget conditionalTarget in ConditionalTargets)
			{
				if (conditionalTarget.TargetMediaState == null && conditionalTarget.TargetMediaStateName != null
					&& mediaStates.TryGetValue(conditionalTarget.TargetMediaStateName, out mediaState))
				{
					conditionalTarget.TargetMediaState = mediaState;
				}
			}
			return true;
		}
	}
}
