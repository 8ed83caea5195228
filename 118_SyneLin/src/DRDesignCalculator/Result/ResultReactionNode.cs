using SyneLin.DRDesign;
using System;

namespace SyneLin.DRDesignCalculator.Result
{
    /// <summary>
    /// Support reaction at a node: three forces then three moments, kept in the order 0 to 5 used
    /// by SetValues, GetValue and SetValue.
    /// </summary>
    public class ResultReactionNode : ResultNode
    {
        private float __rx;
        private float __ry;
        private float __rz;
        private float __mx;
        private float __my;
        private float __mz;


        /// <summary>
        /// Initializes a new instance of the <see cref="ResultReactionNode"/> class.
        /// </summary>
        /// <param name="nodeId">The node identifier.</param>
        /// <param name="index">The index.</param>
        /// <param name="isNode">if set to <c>true</c> [is node].</param>
        public ResultReactionNode(int nodeId, int index, bool isNode) : base(nodeId, index, isNode)
        {

        }

        /// <summary>
        /// Sets the reaction values.
        /// </summary>
        /// <param name="values">The values.</param>
        public override void SetValues(float[] values)
        {
            // Throws unless exactly six values are given, so a short array never leaves some
            // components unset.
            CheckValuesCount(values);
            __rx = values[0];
            __ry = values[1];
            __rz = values[2];
            __mx = values[3];
            __my = values[4];
            __mz = values[5];
        }

        /// <summary>
        /// Gets the specified force value
        /// </summary>
        /// <param name="inx">The result index.</param>
        /// <returns></returns>
        public override float GetValue(int inx)
        {
            CheckIndexRange(inx);
            switch (inx)
            {
                case 0:
                    return __rx;
                case 1:
                    return __ry;
                case 2:
                    return __rz;
                case 3:
                    return __mx;
                case 4:
                    return __my;
                case 5:
                    return __mz;
                // This branch cannot be reached, because CheckIndexRange has already rejected any
                // index outside 0 to 5.
                default:
                    return float.NaN;
            }
        }

        /// <summary>
        /// Sets the specified force value.
        /// </summary>
        /// <param name="inx">The result index.</param>
        /// <param name="value">The new value.</param>
        public override void SetValue(int inx, float value)
        {
            CheckIndexRange(inx);
            switch (inx)
            {
                case 0:
                    __rx = value;
                    break;
                case 1:
                    __ry = value;
                    break;
                case 2:
                    __rz = value;
                    break;
                case 3:
                    __mx = value;
                    break;
                case 4:
                    __my = value;
                    break;
                case 5:
                    __mz = value;
                    break;
            }
        }

        /// <summary>
        /// Sets the index.
        /// </summary>
        /// <param name="index">The index.</param>
        internal void SetIndex(int index)
        {
            Index = index;
        }

        protected override int ValuesCount()
        {
            return 6;
        }
    }
}
