/*
 * Playlist described by media rules joined by an expression operator, with an optional sort spec.
 * The constructor sets the operator to AND, an empty rule list and an empty sort spec. Copy
 * rebuilds the playlist from Name and copies each rule. IsEqual compares name, operator, rules and
 * sort spec, and does not call the base IsEqual.
 */
using System;
using System.Collections.ObjectModel;
using System.Linq;

namespace BrightAuthor
{
	public class TaggedPlaylist : Playlist
	{
		public string ExpressionOperator { get; set; }
		public ObservableCollection<BAMediaRule> BAMediaRules { get; set; }
		public string SortOrderSpec { get; set; }

		public TaggedPlaylist(string name)
			: base(name)
		{
			ExpressionOperator = "AND";
			BAMediaRules = new ObservableCollection<BAMediaRule>();
			SortOrderSpec = String.Empty;
		}

		public TaggedPlaylist Copy()
		{
			TaggedPlaylist playlist = new TaggedPlaylist(Name);
			playlist.ExpressionOperator = ExpressionOperator;
			foreach (BAMediaRule bAMediaRule in BAMediaRules)
			{
				playlist.BAMediaRules.Add(bAMediaRule.Copy());
			}
			playlist.SortOrderSpec = SortOrderSpec;
			return playlist;
		}

        public override bool IsEqual(object obj)
        {
            if (obj == null || GetType() != obj.GetType())
            {
                return false;
            }

            TaggedPlaylist taggedPlaylist = (TaggedPlaylist)obj;
            if (taggedPlaylist.Name != Name ||
                taggedPlaylist.ExpressionOperator != ExpressionOperator)
            {
                return false;
            }

            if (taggedPlaylist.BAMediaRules.Count != BAMediaRules.Count)
            {
                return false;
            }

            // Rules are compared pairwise in order, so the same rules in another order count as
            // unequal.
            for (int i = 0; i < BAMediaRules.Count; i++)
            {
                if (!BAMediaRules[i].IsEqual(taggedPlaylist.BAMediaRules[i]))
                {
                    return false;
                }
            }

            // Sort specs count as different only when both are non-empty. An empty spec on one
            // side and "name" on the other still compare equal.
            if (taggedPlaylist.SortOrderSpec != String.Empty  &&  SortOrderSpec != String.Empty  &&  
                taggedPlaylist.SortOrderSpec != SortOrderSpec)
            {
                return false;
            }

            return true;
        }
	}
}
