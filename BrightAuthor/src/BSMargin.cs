using System;
using System.Windows;

namespace BrightAuthor
{
    public class BSMargin
    {
        public string Left { get; set; }
        public string Top { get; set; }
        public string Right { get; set; }
        public string Bottom { get; set; }

        /// <summary>
        /// Null sides become 0 and the argument order is left, top, right, bottom.
        /// </summary>
        public Thickness GetMarginValues()
        {
            double left = Convert.ToDouble(this.Left);
            double top = Convert.ToDouble(this.Top);
            double right = Convert.ToDouble(this.Right);
            double bottom = Convert.ToDouble(this.Bottom);

            return new Thickness(left, top, right, bottom);
        }
    }
}
