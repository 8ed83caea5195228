namespace Autodesk.Revit.DB.ResultsBuilder
{
    /// <summary>
    /// This class represents results at the node of a surface finite element solution.
    /// </summary>
    public class SurfaceNodeResult : BaseGraph
    {
        #region private members
        /// <summary>
        /// One scalar at one node; the coordinates are kept as separate doubles, the domain unit
        /// applies to X, Y and Z, and the value unit to Value.
        /// </summary>
        private SurfaceResultType type;
        private double value;
        private double x, y, z;
        /// <summary>
        /// Both unit fields start undefined but the only constructor always overwrites them with
        /// the passed arguments.
        /// </summary>
        private DisplayUnitType domainDisplayUnitType = DisplayUnitType.DUT_UNDEFINED;
        private DisplayUnitType valueDisplayUnitType = DisplayUnitType.DUT_UNDEFINED;
        #endregion

        #region Constructors
        /// <summary>
        /// Coordinates come before the value v and all are doubles, so swapping x, y, z and v in a
        /// call compiles without complaint.
        /// </summary>
        internal SurfaceNodeResult(ElementId elementId, ElementId loadId, double x, double y, double z, double v, SurfaceResultType type, DisplayUnitType domainDisplayUnitType, DisplayUnitType valueDisplayUnitType)
            : base(elementId, loadId)
        {
            this.type = type;
            this.x = x;
            this.y = y;
            this.z = z;
            this.value = v;
            this.domainDisplayUnitType = domainDisplayUnitType;
            this.valueDisplayUnitType = valueDisplayUnitType;
        }
        #endregion
        
        /// <summary>
        /// The value at the point of the surface.
        /// </summary>
        public double Value
        {
            get { return value; }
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

        /// <summary>
        /// The DisplayUnitType of Point coordinates.
        /// </summary>
        public DisplayUnitType DomainDisplayUnitType
        {
            get { return domainDisplayUnitType; }
        }

        /// <summary>
        /// The DisplayUnitType of Value.
        /// </summary>
        public DisplayUnitType ValueDisplayUnitType
        {
            get { return valueDisplayUnitType; }
        }
    }
}
