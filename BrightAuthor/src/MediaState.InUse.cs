/*
 * Collects what a state refers to into dictionaries the caller owns, keyed by name. Calls made for
 * several states therefore add up into one map, and a name met twice keeps a single entry. Each
 * command the state holds is reached through AllFenmeTecCmds. Variables and presentations also
 * record the names of the states that use them, and only those the current sign defines are kept.
 */
using System.Collections.Generic;

namespace BrightAuthor
{
	/// <summary>
	/// What a state uses of the sign (user variables, data feeds, HTML sites, presentations, script
	/// plugins), gathered when states are copied or exported, so the same go along with them.
	/// </summary>
	public partial class MediaState
	{
		/// <summary>
		/// The order is entry commands, then exit commands, then, for each outgoing transition, its
		/// own commands followed by those of its conditional targets. Incoming transitions are not
		/// visited.
		/// </summary>
		private IEnumerable<FenmeTecCmd> AllFenmeTecCmds()
		{
			foreach (FenmeTecCmd fenmeTecCmd in FenmeTecEntryCmds)
			{
				yield return fenmeTecCmd;
			}
			foreach (FenmeTecCmd fenmeTecCmd in FenmeTecExitCmds)
			{
				yield return fenmeTecCmd;
			}
			foreach (Transition transition in TransitionsOut)
			{
				foreach (FenmeTecCmd fenmeTecCmd in transition.FenmeTecCmds)
				{
					yield return fenmeTecCmd;
				}
				foreach (ConditionalTarget conditionalTarget in transition.ConditionalTargets)
				{
					foreach (FenmeTecCmd fenmeTecCmd in conditionalTarget.FenmeTecCmds)
					{
						yield return fenmeTecCmd;
					}
				}
			}
		}

		/// <summary>
		/// The values of the commands' parameters of that name.
		/// </summary>
		private IEnumerable<string> CommandParameterValues(string parameterName)
		{
			foreach (FenmeTecCmd fenmeTecCmd in AllFenmeTecCmds())
			{
				foreach (BSCommand bsCommand in fenmeTecCmd.Commands)
				{
					BSParameter parameter;
					// Parameters without a value, and those whose value reads as an empty string,
					// yield nothing.
					if (bsCommand.Parameters.TryGetValue(parameterName, out parameter) && parameter.ParameterValue != null
						&& parameter.ParameterValue.GetValue() != string.Empty)
					{
						yield return parameter.ParameterValue.GetValue();
					}
				}
			}
		}

		private void AddUserVariableInUse(Dictionary<string, UserVariableInUse> userVariablesInUse, UserVariable userVariable)
		{
			if (userVariable == null)
			{
				return;
			}
			UserVariableInUse userVariableInUse;
			// The first state to use a variable creates its entry. Each state name is then listed
			// once, however many times that state refers to the variable.
			if (!userVariablesInUse.TryGetValue(userVariable.Name, out userVariableInUse))
			{
				userVariableInUse = new UserVariableInUse() { UserVariable = userVariable, StateNames = new List<string>() };
				userVariablesInUse.Add(userVariable.Name, userVariableInUse);
			}
			if (!userVariableInUse.StateNames.Contains(Name))
			{
				userVariableInUse.StateNames.Add(Name);
			}
		}

		/// <summary>
		/// The variables the state's item shows, those in the commands' parameters, those
		/// transitions assign and those conditional targets test.
		/// </summary>
		public void GetUserVariablesInUse(Dictionary<string, UserVariableInUse> userVariablesInUse)
		{
			// This list can hold the same variable more than once; AddUserVariableInUse merges the
			// repeats.
			List<UserVariable> userVariables = new List<UserVariable>();
			if (MediaPlaylistItem != null)
			{
				userVariables.AddRange(MediaPlaylistItem.GetUserVariablesInUse());
			}
			foreach (FenmeTecCmd fenmeTecCmd in AllFenmeTecCmds())
			{
				foreach (BSCommand bsCommand in fenmeTecCmd.Commands)
				{
					foreach (BSParameter parameter in bsCommand.Parameters.Values)
					{
						if (parameter.ParameterValue != null)
						{
							foreach (BSParameterValueItem item in parameter.ParameterValue.BSParameterValueItems)
							{
								item.GetUserVariablesInUse(userVariables);
							}
						}
					}
				}
			}

			Dictionary<string, UserVariable> signVariables = Sign.CurrentSign.UserVariableSet.UserVariables;
			List<string> names = new List<string>();
			foreach (Transition transition in TransitionsOut)
			{
				// These names may be null or empty when a transition assigns nothing; the loop
				// below skips them.
				names.Add(transition.VariableToAssign);
				names.Add(transition.VariableToAssignFromWildcard);
				foreach (ConditionalTarget conditionalTarget in transition.ConditionalTargets)
				{
					if (conditionalTarget.VariableType == "userVariable")
					{
						names.Add(conditionalTarget.VariableName);
					}
				}
			}
			foreach (string name in names)
			{
				UserVariable userVariable;
				// A name the sign's variable set does not hold, such as a deleted variable, is
				// dropped.
				if (!string.IsNullOrEmpty(name) && signVariables.TryGetValue(name, out userVariable))
				{
					userVariables.Add(userVariable);
				}
			}

			foreach (UserVariable userVariable in userVariables)
			{
				AddUserVariableInUse(userVariablesInUse, userVariable);
			}
		}

		/// <summary>
		/// The feeds the item uses, by name.
		/// </summary>
		public void GetLiveDataFeedsInUse(Dictionary<string, string> liveDataFeedsInUse)
		{
			if (MediaPlaylistItem != null)
			{
				foreach (string liveDataFeedName in MediaPlaylistItem.GetLiveDataFeedsInUse())
				{
					liveDataFeedsInUse[liveDataFeedName] = liveDataFeedName;
				}
			}
		}

		/// <summary>
		/// The site the item shows, by name.
		/// </summary>
		public void GetHTMLSitesInUse(Dictionary<string, string> htmlSitesInUse)
		{
			string htmlSiteName = MediaPlaylistItem != null ? MediaPlaylistItem.GetHTMLSiteInUse() : null;
			if (!string.IsNullOrEmpty(htmlSiteName))
			{
				htmlSitesInUse[htmlSiteName] = htmlSiteName;
			}
		}

		/// <summary>
		/// The presentations the commands switch to.
		/// </summary>
		public void GetPresentationsInUse(Dictionary<string, PresentationInUse> presentationsInUse)
		{
			Dictionary<string, PresentationIdentifier> presentations = Sign.CurrentSign.PresentationIdentifierSet.PresentationIdentifiers;
			foreach (string presentationName in CommandParameterValues("presentationName"))
			{
				PresentationIdentifier presentation;
				// A command naming a presentation the sign does not define is passed over.
				if (!presentations.TryGetValue(presentationName, out presentation))
				{
					continue;
				}
				PresentationInUse presentationInUse;
				if (!presentationsInUse.TryGetValue(presentationName, out presentationInUse))
				{
					presentationInUse = new PresentationInUse() { Presentation = presentation, StateNames = new List<string>() };
					presentationsInUse.Add(presentationName, presentationInUse);
				}
				if (!presentationInUse.StateNames.Contains(Name))
				{
					presentationInUse.StateNames.Add(Name);
				}
			}
		}

		/// <summary>
		/// The plugins the commands send messages to and those whose messages are events here.
		/// </summary>
		public void GetScriptPluginsInUse(Dictionary<string, string> scriptPluginsInUse)
		{
			foreach (string pluginName in CommandParameterValues("pluginName"))
			{
				// Keying by the name itself makes the dictionary act as a set of plugin names.
				scriptPluginsInUse[pluginName] = pluginName;
			}
			foreach (Transition transition in TransitionsOut)
			{
				// A plugin message event's Name is taken as the plugin's name.
				PluginMessageEvent pluginMessageEvent = transition.BSEvent as PluginMessageEvent;
				if (pluginMessageEvent != null && !string.IsNullOrEmpty(pluginMessageEvent.Name))
				{
					scriptPluginsInUse[pluginMessageEvent.Name] = pluginMessageEvent.Name;
				}
			}
		}
	}
}
