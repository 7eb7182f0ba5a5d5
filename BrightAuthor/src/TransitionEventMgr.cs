using System.Collections.Generic;

namespace BrightAuthor
{
	/// <summary>
	/// The simple event kinds, one template each, found by their user event name.
	/// </summary>
	public static class TransitionEventMgr
	{
		private static Dictionary<string, SimpleUserEvent> _simpleUserEvents;

		/// <summary>
		/// The shared template of the kind; callers clone it before changing it. Null for a name
		/// that is not a simple event.
		/// </summary>
		public static SimpleUserEvent GetSimpleUserEvent(string userEventName)
		{
			if (_simpleUserEvents == null)
			{
				_simpleUserEvents = new Dictionary<string, SimpleUserEvent>();
				Add(new SimpleUserEvent(), "timeout", "Timeout", "TimeoutEventPrompt", true, SimpleUserEvent.ValueRequired | SimpleUserEvent.PositiveInteger);
				Add(new SimpleUserEvent(), "mediaEnd", "MediaEndEvent", null, false, 0);
				Add(new SimpleUserEvent(), "mediaListEnd", "MediaListEndEvent", null, false, 0);
				Add(new SimpleUserEvent(), "keyboard", "KeyboardEvent", "KeyboardEventPrompt", false, 0);
				Add(new SimpleUserEvent(), "remote", "RemoteEvent", "RemoteEventPrompt", false, 0);
				Add(new TwoParameterUserEvent(), "serial", "SerialEvent", "SerialEventPrompt", true, SimpleUserEvent.ValueRequired);
				Add(new SimpleUserEvent(), "usb", "USBEvent", "USBEventPrompt", false, 0);
				Add(new SimpleUserEvent(), "synchronize", "SynchronizeEvent", "SynchronizeEventPrompt", false, 0);
				Add(new SimpleUserEvent(), "internalSynchronize", "InternalSynchronizeEvent", "SynchronizeEventPrompt", false, 0);
				Add(new SimpleUserEvent(), "zoneMessage", "ZoneMessageEvent", "ZoneMessageEventPrompt", false, 0);
				// the partner build's XModem events; elsewhere a saved one reads as a plain event
				if (NorvivexMgr.IsNorvivexBuild)
				{
					Add(new SimpleUserEvent(), "success", "SuccessEvent", null, false, 0);
					Add(new SimpleUserEvent(), "fail", "FailEvent", null, false, 0);
				}
				Add(new SimpleUserEvent(), "quietUserEvent", "QuietEvent", null, false, 0);
				Add(new SimpleUserEvent(), "loudUserEvent", "LoudEvent", null, false, 0);
			}

			SimpleUserEvent simpleUserEvent;
			_simpleUserEvents.TryGetValue(userEventName ?? string.Empty, out simpleUserEvent);
			return simpleUserEvent;
		}

		private static void Add(SimpleUserEvent simpleUserEvent, string name, string valueResource, string promptResource, bool parameterRequired, int validationRules)
		{
			simpleUserEvent.UserEventName = name;
			simpleUserEvent.SetValueI18NResource(valueResource);
			simpleUserEvent.PromptI18NResource = promptResource ?? string.Empty;
			simpleUserEvent.DialogTitleI18NResource = valueResource;
			simpleUserEvent.ParameterRequired = parameterRequired;
			simpleUserEvent.ValidationRules = validationRules;
			_simpleUserEvents.Add(name, simpleUserEvent);
		}
	}
}
