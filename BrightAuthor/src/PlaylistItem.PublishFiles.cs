using System.Collections.Generic;

namespace BrightAuthor
{
    public partial class PlaylistItem
    {
        /// <summary>
        /// Adds the files the item plays to publishFiles; an item that plays no file adds none.
        /// </summary>
        public virtual void Publish(List<PublishFile> publishFiles)
        {
        }
    }
}
