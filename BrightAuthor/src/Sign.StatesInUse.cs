/*
 * Gathers what the states of interactive playlists use, for the caller's sets: the name of every
 * live data feed any such state uses goes into liveDataFeedNames, and, when a list is given, the
 * user variables each state uses go into userVariables.
 */
using System.Collections.Generic;

namespace BrightAuthor
{
    public partial class Sign
    {
        partial void AddStatesInUse(HashSet<string> liveDataFeedNames, List<UserVariable> userVariables)
        {
            foreach (Zone zone in _zoneList)
            {
                // Zones without a playlist, or whose playlist is not interactive, add nothing.
                if (zone.Playlist == null || !zone.Playlist.IsInteractive)
                    continue;

                foreach (MediaState mediaState in zone.Playlist.AllMediaStates)
                {
                    Dictionary<string, string> liveDataFeedsInUse = new Dictionary<string, string>();
                    mediaState.GetLiveDataFeedsInUse(liveDataFeedsInUse);
                    // UnionWith keeps each feed name once however many states use it; only the
                    // keys of the per-state dictionary matter here.
                    liveDataFeedNames.UnionWith(liveDataFeedsInUse.Keys);

                    // A null list means the caller wants only feed names, so variables are not
                    // looked up at all.
                    if (userVariables != null)
                    {
                        Dictionary<string, UserVariableInUse> userVariablesInUse = new Dictionary<string, UserVariableInUse>();
                        mediaState.GetUserVariablesInUse(userVariablesInUse);
                        foreach (UserVariableInUse userVariableInUse in userVariablesInUse.Values)
                        {
                            // The per-state dictionary removes repeats within one state only, so a
                            // variable used by two states is added to the list twice.
                            userVariables.Add(userVariableInUse.UserVariable);
                        }
                    }
                }
            }
        }
    }
}
