/*
 * Compares strings for equality under the current culture, with case sensitivity fixed at
 * construction. Equals and GetHashCode branch on the same flag, so strings that compare equal also
 * hash alike, as dictionaries and sets require.
 */
using System;
using System.Collections.Generic;

namespace GeneralLib
{
    /// <summary>
    /// String comparer that compares strings using the current culture,
    /// either case sensitive or ignoring case.
    /// </summary>
    public class ExtendedStringComparer : IEqualityComparer<string>
    {
        private bool caseSensitive;

        public ExtendedStringComparer()
        {
            // The parameterless constructor ignores case.
            caseSensitive = false;
        }

        public ExtendedStringComparer(bool caseSensitive)
        {
            this.caseSensitive = caseSensitive;
        }

        public bool Equals(string x, string y)
        {
            return string.Equals(x, y, caseSensitive
                ? StringComparison.CurrentCulture
                : StringComparison.CurrentCultureIgnoreCase);
        }

        public int GetHashCode(string obj)
        {
            // Must use the same mode as Equals so that "Abc" and "abc" land in one bucket when
            // case is ignored.
            return caseSensitive
                ? StringComparer.CurrentCulture.GetHashCode(obj)
                : StringComparer.CurrentCultureIgnoreCase.GetHashCode(obj);
        }
    }
}
