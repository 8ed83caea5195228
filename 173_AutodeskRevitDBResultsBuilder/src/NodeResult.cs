/*
 * Holds node results tied to an element and a load as an XYZ vector of a given NodeResultType.
 * NodeResultEnvelope starts from a top and bottom vector and widens them with AddComponenet, one
 * axis at a time. The top and bottom therefore need not match any single input vector.
 */
namespace Autodesk.Revit.DB.ResultsBuilder
{
    /// <summary>
    /// NodeResult provides node results.
    /// </summary>
    public class NodeResult : BaseGraph
    {
        private NodeResultType type;
        private XYZ value; 

        internal NodeResult(ElementId elementId, ElementId loadId, 
            double x, double y, double z, NodeResultType type)
            : base(elementId, loadId)
		{
            this.type = type;
            // The three components are packed into one XYZ at construction, and the value is never
            // changed afterwards.
            this.value = new XYZ(x, y, z);
        }

        /// <summary>
        /// The Value
        /// </summary>
        public XYZ Value
        {
            get
            {
                return value;
            }
        }

        /// <summary>
        /// The Node Result type
        /// </summary>
        public NodeResultType ResultType
        {
            get
            {
                return type;
            }
        }
    }
    /// <summary>
    /// NodeResult provides node results. It is the envelope result for a specific node.
    /// </summary>
    public class NodeResultEnvelope : BaseGraph
    {
        private NodeResultType type;

        private XYZ topValue;
        private XYZ bottomValue;

        internal NodeResultEnvelope(ElementId elementId, ElementId loadId, XYZ topValue, XYZ bottomValue, NodeResultType type)
            : base(elementId, loadId)
		{
            this.type = type;
            // New XYZ instances are built from the passed coordinates, so the envelope does not
            // hold the caller's objects.
            this.topValue = new XYZ(topValue.X, topValue.Y, topValue.Z);
            this.bottomValue = new XYZ(bottomValue.X, bottomValue.Y, bottomValue.Z);

        }
        /// <summary>
        /// Each axis is compared on its own. For example, top (1,5,0) and bottom (1,5,0) with
        /// component (3,2,-1) become top (3,5,0) and bottom (1,2,-1). A NaN coordinate fails every
        /// comparison and leaves that axis unchanged.
        /// </summary>
        internal void AddComponenet(XYZ component)
        {
            bool updated = false;
            double X = this.topValue.X;
            if (component.X > X)
            {
                updated = true;
                X = component.X;
            }
            double Y = this.topValue.Y;
            if (component.Y > Y)
            {
                updated = true;
                Y = component.Y;
            }
            double Z = this.topValue.Z;
            if (component.Z > Z)
            {
                updated = true;
                Z = component.Z;
            }
            // A new top vector is built only when at least one axis grew; otherwise the existing
            // instance is kept.
            if (updated)
            {
                this.topValue = new XYZ(X, Y, Z);
            }

            // The flag is reset so that a change to the top vector does not force a rebuild of the
            // bottom vector.
            updated = false;
            X = this.bottomValue.X;
            if (component.X < X)
            {
                updated = true;
                X = component.X;
            }
            Y = this.bottomValue.Y;
            if (component.Y < Y)
            {
                updated = true;
                Y = component.Y;
            }
            Z = this.bottomValue.Z;
            if (component.Z < Z)
            {
                updated = true;
                Z = component.Z;
            }
            if (updated)
            {
                this.bottomValue = new XYZ(X, Y, Z);
            }

        }

        /// <summary>
        /// The Max Value
        /// </summary>
        public XYZ TopValue
        {
            get
            {
                return topValue;
            }
        }
        /// <summary>
        /// The Min Value
        /// </summary>
        public XYZ BottomValue
        {
            get
            {
                return bottomValue;
            }
        }
        /// <summary>
        /// The Node Result type
        /// </summary>
        public NodeResultType ResultType
        {
            get
            {
                return type;
            }
        }
    }
}
