/*
 * Records that one presentation name depends on another, and supplies a non-generic equality
 * comparer that treats two such records as equal when both names match.
 */
using System;
using System.Collections.Generic;

namespace BrightAuthor
{
    /// <summary>
    /// Summary description for PresentationDependency.
    /// </summary>
    class PresentationDependency
    {
        public String Presentation { get; set; }
        public String DependentPresentation { get; set; }

        public PresentationDependency()
        { 
        }
    }

    class PresentationDependencyComparer : System.Collections.IEqualityComparer
    {
        #region IEqualityComparer Members

        public bool Equals(object x, object y)
        {
            // Any other type never compares equal, not even to itself, and the check is on the
            // short type name, so neither x nor y may be null.
            if (x.GetType().Name != "PresentationDependency")
            {
                return false;
            }

            if (y.GetType().Name != "PresentationDependency")
            {
                return false;
            }

            PresentationDependency p1 = (x as PresentationDependency);
            PresentationDependency p2 = (y as PresentationDependency);

            // String == is ordinal and case-sensitive here, unlike the lower-casing done when
            // hashing.
            return (p1.Presentation == p2.Presentation &&
                    p1.DependentPresentation == p2.DependentPresentation);
        }

        /// <summary>
        /// PresentationDependency does not override ToString, so every instance hashes to the same
        /// lower-cased type name and lookups are decided by Equals.
        /// </summary>
        public int GetHashCode(object obj)
        {
            return obj.ToString().ToLower().GetHashCode();
        }

        #endregion
    }
}
