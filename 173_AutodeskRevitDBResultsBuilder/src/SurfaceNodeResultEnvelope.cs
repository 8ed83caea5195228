namespace Autodesk.Revit.DB.ResultsBuilder
{
    /// <summary>
    /// This class represents results at the node of a surface finite element solution for envelope.
    /// </summary>
    public class SurfaceNodeResultEnvelope : BaseGraph
    {
        #region private members
        private SurfaceResultType type;
        private double maxValue;
        private double minValue;
        private double x, y, z;
        #endregion

        #region Constructors
        /// <summary>
        /// maxValue comes before minValue here; AddComponenet only widens the range from these
        /// seeds, so a seed of 0 would keep zero inside the envelope.
        /// </summary>
        internal SurfaceNodeResultEnvelope(ElementId elementId, ElementId loadId, double x, double y, double z, double maxValue, double minValue, SurfaceResultType type)
            : base(elementId, loadId)
        {
            this.type = type;
            this.x = x;
            this.y = y;
            this.z = z;
            this.maxValue = maxValue;
            this.minValue = minValue;
        }
        #endregion

        /// <summary>
        /// Widens the envelope by one more component value; a value equal to a bound changes
        /// nothing, and NaN fails both comparisons and is ignored.
        /// </summary>
        internal void AddComponenet(double value)
        {
            if (value > maxValue)
                maxValue = value;
            if (value < minValue)
                minValue = value;
        }

        /// <summary>
        /// The max value at the point of the surface.
        /// </summary>
        public double MaxValue
        {
            get { return maxValue; }
        }

        /// <summary>
        /// The min value at the point of the surface.
        /// </summary>
        public double MinValue
        {
            get { return minValue; }
        }

        /// <summary>
        /// The requested result type.
        /// </summary>
        public SurfaceResultType ResultType
        {
            get { return type; }
        }

        /// <summary>
        /// X coordinate of node.
        /// </summary>
        public double X
        {
            get { return x; }
        }

        /// <summary>
        /// Y coordinate of node.
        /// </summary>
        public double Y
        {
            get { return y; }
        }

        /// <summary>
        /// Z coordinate of node.
        /// </summary>
        public double Z
        {
            get { return z; }
        }
    }
}
