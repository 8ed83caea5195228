/*
 * Works out the minimum and maximum values that bound the colour palette for 2D element results,
 * and defines equality for node entries. ComputePaletteRange asks the nonlinear result object for
 * min/max entries. For Global it asks without a case index, and for CaseGlobal it asks for case
 * CaseCount - 1. The two comparers treat entries as equal only when both Id and IsNode match.
 */
using SyneLin.DRDesignCalculator.Result;
using SyneLin.DRDesign;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.DRDesignPresenter
{
    public static partial class DRResult2DPresenter
    {
		private static void ComputePaletteRange(PaletteType paletteType, IDRDResultNonLinear disca, Element2DValue eVal, Element2DValueType v2Type, IEnumerable<MemberPart2D> parts, out double minValue, out double maxValue)
		{
			// The range starts inverted, so a missing IsMax or IsMin entry, or any other palette
			// type, leaves that bound infinite.
			maxValue = double.NegativeInfinity;
			minValue = double.PositiveInfinity;
			if (paletteType == PaletteType.Global)
			{
				IEnumerable<MinMaxValue2D> minMaxValue2DCollection = disca.CalculateMinMaxValue2D(eVal, v2Type, parts);
				if (minMaxValue2DCollection.Any((MinMaxValue2D w) => w.IsMax))
				{
					// If several entries are flagged IsMax, the first one wins.
					maxValue = minMaxValue2DCollection.First((MinMaxValue2D w) => w.IsMax).Value;
				}
				if (minMaxValue2DCollection.Any((MinMaxValue2D w) => w.IsMin))
				{
					minValue = minMaxValue2DCollection.First((MinMaxValue2D w) => w.IsMin).Value;
				}
			}
			else if (paletteType == PaletteType.CaseGlobal)
			{
				// CaseCount - 1 is the last case index, and it becomes -1 when CaseCount is 0.
				IEnumerable<MinMaxValue2D> caseMinMaxValue2DCollection = disca.CalculateMinMaxValue2D(eVal, v2Type, parts, disca.CaseCount - 1);
				if (caseMinMaxValue2DCollection.Any((MinMaxValue2D w) => w.IsMax))
				{
					maxValue = caseMinMaxValue2DCollection.First((MinMaxValue2D w) => w.IsMax).Value;
				}
				if (caseMinMaxValue2DCollection.Any((MinMaxValue2D w) => w.IsMin))
				{
					minValue = caseMinMaxValue2DCollection.First((MinMaxValue2D w) => w.IsMin).Value;
				}
			}
		}
		private class NodeInfo
		{
			private int id;

			private bool isNode;

			public NodeInfo(int id, bool isNode)
			{
				Id = id;
				IsNode = isNode;
			}

			public int Id
			{
				get
				{
					return id;
				}
				set
				{
					id = value;
				}
			}

			public bool IsNode
			{
				get
				{
					return isNode;
				}
				set
				{
					isNode = value;
				}
			}
		}

		private class NodeInfoComparer : IEqualityComparer<NodeInfo>
		{
			public bool Equals(NodeInfo x, NodeInfo y)
			{
				if (!(x.Id == y.Id))
				{
					return false;
				}
				bool num = x.IsNode;
				bool isNodeY = y.IsNode;
				return num == isNodeY;
			}

			public int GetHashCode(NodeInfo obj)
			{
				// The hash uses only Id, so entries that differ only in IsNode collide, but Equals
				// still keeps them apart.
				return obj.Id;
			}
		}

		private class ResultElement2DNodeComparer : IEqualityComparer<ResultElement2DNode>
		{
			public bool Equals(ResultElement2DNode x, ResultElement2DNode y)
			{
				if (x.Id == y.Id)
				{
					return x.IsNode == y.IsNode;
				}
				return false;
			}

			public int GetHashCode(ResultElement2DNode obj)
			{
				// Non-node entries add 2^30, so Id 5 hashes to 5 as a node and to 1073741829
				// otherwise.
				return obj.Id + ((!obj.IsNode) ? 1073741824 : 0);
			}
		}
    }
}
