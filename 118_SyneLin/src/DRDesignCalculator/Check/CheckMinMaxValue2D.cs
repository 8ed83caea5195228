using System;
using System.Windows;
using SyneLin.DRDesign;
using SyneLin.DRDesignCalculator.Result;

namespace SyneLin.DRDesignCalculator.Check
{
    /// <summary>
    /// An extreme of a check value on a 2D member part: where it occurs and whether it is the
    /// minimum, the maximum or both; extremes are compared by their absolute value.
    /// </summary>
    [Serializable]
    public class CheckMinMaxValue2D : MinMaxValue2DBase
    {
        public CheckMinMaxValue2D(MemberPart2D part, MinMax minmax, Point point, double value, int femElementId, int nodeId, bool isNode, int index)
            : base(part, minmax, point, value, femElementId, nodeId, isNode, index)
        {
        }

        public CheckMinMaxValue2D(CheckMinMaxValue2D obj)
            : base(obj)
        {
        }

        /// <summary>Gets the absolute value, by which extremes are compared.</summary>
        public double AbsoluteValue => Math.Abs(Value);

        public bool IsMax => IsMaximum;

        public bool IsMin => IsMinimum;

        /// <summary>Marks the extreme as the minimum, the maximum or both.</summary>
        public void SetMinMaxType(MinMax minmax)
        {
            SetMinMax(minmax);
        }

        /// <summary>Attaches the extreme to the part again (after the results were read back).</summary>
        public void RefreshWith(MemberPart2D part)
        {
            SetPart(part);
        }

        /// <summary>Creates a copy, so that one extreme can be marked apart from the other.</summary>
        public CheckMinMaxValue2D Clone()
        {
            return new CheckMinMaxValue2D(this);
        }
    }
}
