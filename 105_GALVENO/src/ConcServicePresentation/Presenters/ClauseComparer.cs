namespace GALVENO.ConcServicePresentation.Presenters
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Linq;
    using GALVENO.UI.Services.CodeValuesPresenter;

    /// <summary>
    /// Comparer for group of clause for sorting clauses
    /// </summary>
    class ClauseComparer : IComparer<ItemConcreteSetupVM>, IComparer
    {


        /// <summary>
        /// Initializes a new instance of the ClauseComparer class.
        /// </summary>
        public ClauseComparer()
        {

        }

        /// <summary>
        /// Compare x to y
        /// </summary>
        /// <param name="x">First objest to compare.</param>
        /// <param name="y">Second object to compre.</param>
        /// <returns>Return value lesser than zero x is less than second, value equal to zero x is equal to the y and value greater than zero x is greater than y</returns>
        public int Compare(object x, object y)
        {
            // An argument that is not an ItemConcreteSetupVM becomes null here and is then ordered
            // like an item without a clause.
            return this.Compare(x as ItemConcreteSetupVM, y as ItemConcreteSetupVM);
        }

        /// <summary>
        /// Compare x to y
        /// </summary>
        /// <param name="x">First objest to compare.</param>
        /// <param name="y">Second object to compre.</param>
        /// <returns>Return value lesser than zero x is less than second, value equal to zero x is equal to the y and value greater than zero x is greater than y</returns>
        public int Compare(ItemConcreteSetupVM x, ItemConcreteSetupVM y)
        {
            // A null item is treated the same as an item with a null clause.
            string s1 = x?.Clause;
            string s2 = y?.Clause;
            // When either clause is null or empty the plain ordinal-culture comparison is negated,
            // so an empty or missing clause sorts after a non-empty one; two empty clauses compare
            // equal.
            if (string.IsNullOrEmpty(s1) || string.IsNullOrEmpty(s2))
            {
                return -string.Compare(s1, s2);
            }

            // e.g. A, B
            if (s1.Length > 1 && s2.Length > 1 && s1[0] != s2[0] && s1[1] == s2[1])
            {
                return (s1[0] < s2[0]) ? -1 : 1;
            }

            if (s1 == s2)
            {
                return 0;
            }

            // the nuber | char like
            char[] delimiters = { '.', ' ', '(', ')', '<' };
            var part1 = s1.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
            var part2 = s2.Split(delimiters, StringSplitOptions.RemoveEmptyEntries);
            int result = 0;
            // Only the common number of parts is compared; if all shared parts match, the result
            // stays 0, so "5.2" and "5.2.1" compare equal.
            for (int i = 0, loopTo = Math.Min(part1.Length, part2.Length) - 1; i <= loopTo; i++)
            {
                // Parts of equal length compare correctly as strings, for example "09" against
                // "10" or "A" against "B".
                if (part1[i].Length == part2[i].Length)
                {
                    result = string.Compare(part1[i], part2[i]);
                }
                else if (int.TryParse(part1[i], out int partNumber1) && int.TryParse(part2[i], out int partNumber2))
                {
                    // This never returns 0; equal-length parts were handled above, and differing
                    // lengths with equal values only occur with leading zeros, such as "01"
                    // against "1".
                    result = partNumber1 < partNumber2 ? -1 : 1;
                }
                else
                {
                    // Mixed parts such as "2a" against "10" fall back to a culture-sensitive
                    // string comparison.
                    result = string.Compare(part1[i], part2[i]);
                }

                if (result != 0)
                {
                    break;
                }
            }

            return result;
        }
    }
}
