/*
 * Holds two static lookup tables of value identifiers, filled once by the static constructor. One
 * maps an identifier to a result type and an integer, the other maps an identifier to the
 * identifiers it depends on. The accessors return the live dictionaries, so any caller's change is
 * seen by all.
 */
using SyneLin.DRDesignCalculator.Result;
using PrideZa.Plugin;
using System;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignCalculator.Check
{
    /// <summary>
    /// Static registry of result value readers and dependent values.
    /// </summary>
    public static class CheckValuesNode
    {
        static IDictionary<string, Tuple<ResultNodeReader.ResultType, int>> readerMap = new Dictionary<string, Tuple<ResultNodeReader.ResultType, int>>();

        /// <summary>
        /// Depenent values repository
        /// </summary>
        static IDictionary<string, IList<string>> dependentValuesMap = new Dictionary<string, IList<string>>();

        static CheckValuesNode()
        {
            // A static constructor runs before any member is first used, so both tables are filled
            // before the first read.
            initialize();
        } 

      /// <summary>
      /// Returns a collection of all defined value identifiers
      /// </summary>
        public static IEnumerable<string> Identifiers()
        {
            // Reader keys come first. An identifier present in both maps would be listed twice.
            return readerMap.Select(p => p.Key)
                .Concat(dependentValuesMap.Select(p => p.Key));
        }

        /// <summary>
        /// All result values.
        /// </summary>
        public static IDictionary<string, Tuple<ResultNodeReader.ResultType, int>> ResultValues()
        {
            return readerMap;
        }

        /// <summary>
        /// All dependent values.
        /// </summary>
        public static IDictionary<string, IList<string>> DependetValues()
        {
            return dependentValuesMap;
        }


        private static void initialize()
        {           
            // If two lookups return the same text, Add throws, which makes the type's
            // initialization fail.
            readerMap.Add(Strings.GetResourceString(-37), Tuple.Create(ResultNodeReader.ResultType.Deformation, 0));

            readerMap.Add(Strings.GetResourceString(-38), Tuple.Create(ResultNodeReader.ResultType.Deformation, 1));

            readerMap.Add(Strings.GetResourceString(-39), Tuple.Create(ResultNodeReader.ResultType.Deformation, 5));

            // dependent values
            var depValues = dependentValuesMap;

            string rv = Strings.GetResourceString(-173);
            var dep = new List<string>();
            // These use the same lookups as the first two reader entries, so each dependency is a
            // key of readerMap.
            dep.Add(Strings.GetResourceString(-37));
            dep.Add(Strings.GetResourceString(-38));

            depValues.Add(rv, dep);

        }

    }
}
