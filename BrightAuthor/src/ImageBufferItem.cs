/*
 * Records a file name and size. IsEqual treats two items of exactly this type as equal when both
 * values match.
 */
namespace BrightAuthor
{
    public class ImageBufferItem
    {
        public string FileName { get; set; }
        public int FileSize { get; set; }

        public bool IsEqual(object obj)
        {
            if (obj == null || this.GetType() != obj.GetType())
            {
                return false;
            }

            ImageBufferItem imageBufferItem = (ImageBufferItem)obj;
            if (imageBufferItem.FileName != FileName ||
                imageBufferItem.FileSize != FileSize)
            {
                return false;
            }

            return true;
        }

        /// <summary>
        /// The hash is the default object hash and does not use FileName or FileSize.
        /// </summary>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }
    }
}
