using System.Collections.Generic;

namespace BrightAuthor
{
    public partial class PlaylistItem
    {
        /// <summary>
        /// False when the item uses the feed and the usage would not suit it; an item that does not
        /// use the feed allows any usage.
        /// </summary>
        public virtual bool DataFeedDataUsageLegal(LiveDataFeed liveDataFeed, Zone zone, LiveDataFeed.DataFeedUsage dataFeedUsage)
        {
            return true;
        }

        /// <summary>
        /// The user variables the item reads.
        /// </summary>
        public virtual List<UserVariable> GetUserVariablesInUse()
        {
            return new List<UserVariable>();
        }

        /// <summary>
        /// Follows renames of the sign's feeds (LiveDataFeedSet.UpdateLiveDataFeedName).
        /// </summary>
        public virtual void UpdateLiveDataFeeds(LiveDataFeedSet liveDataFeedSet)
        {
        }

        /// <summary>
        /// Follows renames of the sign's user variables (UserVariableSet.UpdateUserVariableName).
        /// </summary>
        public virtual void UpdateUserVariables(UserVariableSet userVariableSet)
        {
        }

        /// <summary>
        /// Follows renames of the sign's HTML sites (HTMLSiteSet.UpdateHTMLSiteName).
        /// </summary>
        public virtual void UpdateHTMLSites(HTMLSiteSet htmlSiteSet)
        {
        }
    }
}
