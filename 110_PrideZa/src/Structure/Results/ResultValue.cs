/*
 * Holds result values keyed by check value type. It also defines a key that pairs an element index
 * with a node id, plus a comparer that treats two keys as equal when both ids match.
 */
using ResultsReader;
using System.Collections.Generic;

namespace PrideZa.Structure.Results
{
	public class ResultValue
	{
		public IDictionary<CheckValueType, float> Values { get; } = new Dictionary<CheckValueType, float>();
	}

    public class CssNodeKey
    {
        public CssNodeKey(int idElement, int idNode)
        {
            IdElement = idElement;
            IdNode = idNode;
        }

        public int IdElement { get; }
        public int IdNode { get; }

        internal class CssNodeKeyComparer : IEqualityComparer<CssNodeKey>
        {
            public CssNodeKeyComparer()
            {
            }

            /// <summary>
            /// Compares by value rather than by reference, so two separately created keys with
            /// equal ids match in a dictionary that uses this comparer.
            /// </summary>
            public bool Equals(CssNodeKey x, CssNodeKey y)
            {
                return x.IdElement == y.IdElement && x.IdNode == y.IdNode;
            }

            public int GetHashCode(CssNodeKey obj)
            {
                return obj.IdElement << 16 + obj.IdNode;
            }
        }
    }
}
