/*
 * Resolves a named result value for one element, once for node results and once in an identical
 * overload for point results. A reader maps a localized value name to a result type and an index.
 * The type picks a ResultNode from the element's results, and the index picks the value inside
 * that node. One extra name, matched case-insensitively, is not looked up: its value is the length
 * of two other named values. A name or result type that cannot be found yields NaN instead of an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Text;
using SyneLin.DRDesignCalculator.Result;

namespace SyneLin.DRDesignCalculator.Check
{
    /// <summary>
    /// Tools for the dictionary readers
    /// </summary>
    public static class CheckValueNodeTools
    {
        /// <summary>
        /// Calculate the value by the reader
        /// </summary>
        /// <param name="value">name of the value</param>
        /// <param name="resultElement">the element results</param>
        /// <param name="resultReaders">readers list</param>
        /// <returns>the value</returns>
        public static double GetValue(String value, IDictionary<ResultNodeReader.ResultType, ResultNode> resultElement, IDictionary<string, Tuple<ResultNodeReader.ResultType, int>> resultReaders)
        {
            if (value.Equals(Language.ResourceProvider.GetString("M00_090"), StringComparison.OrdinalIgnoreCase))
            {
                //total
                float xTrans = (float)GetValue(Language.ResourceProvider.GetString("M00_400"), resultElement, resultReaders);
                // Both components go through the lookup branch, so each becomes NaN when its
                // reader or result is missing.
                float yTrans = (float)GetValue(Language.ResourceProvider.GetString("M00_401"), resultElement, resultReaders);

                System.Windows.Vector vect = new System.Windows.Vector(xTrans, yTrans);
                // Euclidean length, so components 3 and 4 give 5; a NaN component makes the length
                // NaN.
                return vect.Length;
            }
            else
            {
                // The dictionary's own comparer matches names here, unlike the case-insensitive
                // match above.
                if (!resultReaders.ContainsKey(value))
                {
                    return double.NaN;
                }

                // Item1 selects the result node by type, and Item2 is the index passed to that
                // node's GetValue.
                Tuple<ResultNodeReader.ResultType, int> reader = resultReaders[value];
                ResultNode result;

                // A known reader still gives NaN when the element carries no result of its type.
                if (resultElement.TryGetValue(reader.Item1, out result))
                {
                    return result.GetValue(reader.Item2);
                }
                else
                {
                    return double.NaN;
                }
            }
        }

        /// <summary>
        /// Calculate the value by the reader for point results
        /// </summary>
        /// <param name="value">name of the value</param>
        /// <param name="resultElement">the element results</param>
        /// <param name="resultReaders">readers list</param>
        /// <returns>the value</returns>
        public static double GetValue(String value, IDictionary<ResultPointReader.ResultType, ResultNode> resultElement, IDictionary<string, Tuple<ResultPointReader.ResultType, int>> resultReaders)
        {
            // Same steps as the node overload, with point result types as the keys.
            if (value.Equals(Language.ResourceProvider.GetString("M00_090"), StringComparison.OrdinalIgnoreCase))
            {
                //total
                float xTrans = (float)GetValue(Language.ResourceProvider.GetString("M00_400"), resultElement, resultReaders);
                float yTrans = (float)GetValue(Language.ResourceProvider.GetString("M00_401"), resultElement, resultReaders);

                System.Windows.Vector vect = new System.Windows.Vector(xTrans, yTrans);
                return vect.Length;
            }
            else
            {
                if (!resultReaders.ContainsKey(value))
                {
                    return double.NaN;
                }

                Tuple<ResultPointReader.ResultType, int> reader = resultReaders[value];
                ResultNode result;

                if (resultElement.TryGetValue(reader.Item1, out result))
                {
                    return result.GetValue(reader.Item2);
                }
                else
                {
                    return double.NaN;
                }
            }
        }
    }
}
