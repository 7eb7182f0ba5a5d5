using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace BrightAuthor
{
	/// <summary>
	/// The checks that states, transitions and commands pass before they are pasted or imported
	/// into a playlist.
	/// </summary>
	public static partial class RuleManager
	{
		/// <summary>
		/// A command that names a zone must name one of the sign's zones.
		/// </summary>
		public static bool IsBSCmdLegal(BSCommand bsCommand, Sign sign)
		{
			BSParameter zoneParameter;
			if (bsCommand.Parameters.TryGetValue("zone", out zoneParameter) && zoneParameter.ParameterValue != null)
			{
				string zoneId = zoneParameter.ParameterValue.GetValue();
				if (zoneId != string.Empty && sign.GetZoneByID(zoneId) == null)
				{
					return false;
				}
			}
			return true;
		}

		private static bool AreCmdsLegal(List<FenmeTecCmd> fenmeTecCmds, Sign sign)
		{
			if (fenmeTecCmds != null)
			{
				foreach (FenmeTecCmd fenmeTecCmd in fenmeTecCmds)
				{
					foreach (BSCommand bsCommand in fenmeTecCmd.Commands)
					{
						if (!IsBSCmdLegal(bsCommand, sign))
						{
							return false;
						}
					}
				}
			}
			return true;
		}

		/// <summary>
		/// The state's entry and exit commands, and those of the states inside it, must be legal on
		/// the sign; a live video or RF input state may not join one in another zone.
		/// </summary>
		public static bool IsMediaStatePasteLegal(MediaState mediaState, FenmeTecModel fenmeTecModel, Sign sign, Zone zone, ZonePlaylist playlist)
		{
			ObservableCollection<MediaState> mediaStates = new ObservableCollection<MediaState>();
			playlist.GetMediaStates(mediaState, mediaStates);
			foreach (MediaState state in mediaStates)
			{
				if ((state.MediaPlaylistItem is LiveVideoPlaylistItem && LiveVideoInOtherZone(sign, zone)) ||
					((state.MediaPlaylistItem is RFInputPlaylistItem || state.MediaPlaylistItem is RFScanPlaylistItem) && RFItemInOtherZone(sign, zone)))
				{
					return false;
				}
				if (!AreCmdsLegal(state.FenmeTecEntryCmds, sign) || !AreCmdsLegal(state.FenmeTecExitCmds, sign))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// A GPIO event needs GPIO inputs on the sign; the commands of the transition and of its
		/// conditional targets must be legal on it.
		/// </summary>
		public static bool IsTransitionPasteLegal(Transition transition, FenmeTecModel fenmeTecModel, Sign sign, Zone zone, ZonePlaylist playlist)
		{
			if (transition.IsEventType("gpioUserEvent") && sign.NumberOfGPIOInputs == 0)
			{
				return false;
			}
			if (!AreCmdsLegal(transition.FenmeTecCmds, sign))
			{
				return false;
			}
			foreach (ConditionalTarget conditionalTarget in transition.ConditionalTargets)
			{
				if (!AreCmdsLegal(conditionalTarget.FenmeTecCmds, sign))
				{
					return false;
				}
			}
			return true;
		}

		/// <summary>
		/// Every transition must leave one of the pasted states (or a state inside one), and no two
		/// pasted states may share a name.
		/// </summary>
		public static bool PerformAdditionalChecks(List<MediaState> mediaStates, List<Transition> transitions)
		{
			HashSet<string> names = new HashSet<string>();
			ObservableCollection<MediaState> allMediaStates = new ObservableCollection<MediaState>();
			foreach (MediaState mediaState in mediaStates)
			{
				ZonePlaylist.CollectMediaStates(mediaState, allMediaStates);
			}
			foreach (MediaState mediaState in allMediaStates)
			{
				if (!names.Add(mediaState.Name))
				{
					return false;
				}
			}
			foreach (Transition transition in transitions)
			{
				if (!names.Contains(transition.SourceMediaStateName))
				{
					return false;
				}
			}
			return true;
		}
	}
}
