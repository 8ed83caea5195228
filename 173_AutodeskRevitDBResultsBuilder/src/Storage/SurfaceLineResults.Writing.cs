using System.Collections.Generic;

namespace Autodesk.Revit.DB.ResultsBuilder.Storage
{
    /// <summary>
    /// The line node results.
    /// </summary>
    public class SurfaceLineNodeResults
    {
        /// <summary>
        /// Creates a line node results object with empty storage.
        /// </summary>
        /// <param name="x">The local x location.</param>
        /// <param name="y">The local y location.</param>
        /// <param name="z">The local z location.</param>
        public SurfaceLineNodeResults(double x, double y, double z)
        {
            this.x = x;
            this.y = y;
            this.z = z;
        }

        /// <summary>
        /// The local x location.
        /// </summary>
        public double X { get { return x; } }

        /// <summary>
        /// The local y location.
        /// </summary>
        public double Y { get { return y; } }

        /// <summary>
        /// The local z location.
        /// </summary>
        public double Z { get { return z; } }

        /// <summary>
        /// The load in the local x direction.
        /// </summary>
        public double? LoadX { get { return lx; } set { lx = value; } }
        /// <summary>
        /// The load in the local y direction.
        /// </summary>
        public double? LoadY { get { return ly; } set { ly = value; } }
        /// <summary>
        /// The load in the local z direction.
        /// </summary>
        public double? LoadZ { get { return lz; } set { lz = value; } }
        /// <summary>
        /// The reaction in the local x direction.
        /// </summary>
        public double? ReactionX { get { return rx; } set { rx = value; } }
        /// <summary>
        /// The reaction in the local y direction.
        /// </summary>
        public double? ReactionY { get { return ry; } set { ry = value; } }
        /// <summary>
        /// The reaction in the local z direction.
        /// </summary>
        public double? ReactionZ { get { return rz; } set { rz = value; } }

        /// <summary>
        /// Location is fixed at construction; only loads and reactions can change afterwards.
        /// </summary>
        private double x;
        private double y;
        private double z;

        /// <summary>
        /// The constructor leaves these null, so a missing value stays distinguishable from a
        /// recorded zero.
        /// </summary>
        private double? lx;
        private double? ly;
        private double? lz;

        private double? rx;
        private double? ry;
        private double? rz;
    }

    /// <summary>
    /// Stores one time instance of member line results.
    /// </summary>
    public class SurfaceLineResults
    {
        /// <summary>
        /// Nodes keep the order in which the input sequence yielded them.
        /// </summary>
        internal List<SurfaceLineNodeResults> lineNodeResults;

        /// <summary>
        /// Create a member line results storage object for a single instant in time.
        /// </summary>
        /// <param name="lineNodeResults">The line results.</param>
        public SurfaceLineResults(IEnumerable<SurfaceLineNodeResults> lineNodeResults)
        {
            // Copies the sequence into a new list, so later changes to the caller's collection do
            // not change this snapshot. The node objects are shared, not cloned, so edits to a
            // node still show here. A null argument throws ArgumentNullException.
            this.lineNodeResults = new List<SurfaceLineNodeResults>(lineNodeResults);
        }

    }
}
