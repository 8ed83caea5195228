/*
 * Holds bar results tied to an element and a load at a position x along the bar. BarNodeResult
 * keeps one value of a given LinearResultType. BarNodeResultEnvelope keeps a maximum and minimum
 * that AddComponenet widens as more values for the same position arrive.
 */
namespace Autodesk.Revit.DB.ResultsBuilder
{
    public class BarNodeResult : BaseGraph
    {
        private LinearResultType type;
        private double value;
        private double x;
        /// <summary>
        /// The x position comes before the value in the argument list. Swapping them would silently
        /// store the position as the value.
        /// </summary>
        internal BarNodeResult(ElementId elementId, ElementId loadId, double x, double v, LinearResultType type)
            : base(elementId, loadId)
        {

            this.type = type;
            this.x = x;
            this.value = v;
        }

        /// <summary>
        /// The value
        /// </summary>
        public double Value
        {
            get
            {
                return value;
            }
        }

        /// <summary>
        /// The result type
        /// </summary>
        public LinearResultType ResultType
        {
            get
            {
                return type;
            }
        }

        /// <summary>
        /// The x coordinate
        /// </summary>
        public double X
        {
            get
            {
                return x;
            }
        }
    }

    public class BarNodeResultEnvelope : BaseGraph
    {
        private LinearResultType type;
        private double maxValue;
        private double minValue;
        private double x;

        /// <summary>
        /// Maximum comes before minimum in the arguments. Seeding both with the first value makes
        /// the range start as that single point, and later additions widen it.
        /// </summary>
        internal BarNodeResultEnvelope(ElementId elementId, ElementId loadId, double x, double maxValue, double minValue, LinearResultType type)
            : base(elementId, loadId)
        {
            this.type = type;
            this.x = x;
            this.maxValue = maxValue;
            this.minValue = minValue;
        }
        /// <summary>
        /// The range only grows. For example, with max 5 and min 2, adding 7 gives max 7, adding -1
        /// gives min -1, and adding 3 changes nothing. A NaN fails both comparisons, so it never
        /// alters the range.
        /// </summary>
        internal void AddComponenet(double value)
        {
            if (value > this.maxValue) this.maxValue = value;
            if (value < this.minValue) this.minValue = value;
        }

        /// <summary>
        /// The maximum Values
        /// </summary>
        public double MaxValue
        {
            get
            {
                return maxValue;
            }
        }

        /// <summary>
        /// The minimum values
        /// </summary>
        public double MinValue
        {
            get
            {
                return minValue;
            }
        }

        /// <summary>
        /// The Linear Result type
        /// </summary>
        public LinearResultType ResultType
        {
            get
            {
                return type;
            }
        }

        /// <summary>
        /// The X coordinate
        /// </summary>
        public double X
        {
            get
            {
                return x;
            }
        }
    }
}
