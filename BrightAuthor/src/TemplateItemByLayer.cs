/*
 * Wraps a template item with a layer number so that items sort by ascending layer. Comparing with
 * anything else, including null, throws ArgumentException.
 */
using System;

namespace BrightAuthor
{
	public class TemplateItemByLayer : IComparable
	{
		public int Layer { get; set; }
		public TemplateItem TemplateItem { get; set; }

		public int CompareTo(object obj)
		{
            if (obj is TemplateItemByLayer)
			{
				return Layer.CompareTo((obj as TemplateItemByLayer).Layer);
			}

            throw new ArgumentException("Object is not a TemplateItemByLayer");
        }
    }
}
