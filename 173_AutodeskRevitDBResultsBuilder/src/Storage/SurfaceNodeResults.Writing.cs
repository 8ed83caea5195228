namespace Autodesk.Revit.DB.ResultsBuilder.Storage
{
    /// <summary>
    /// Result storage for one surface point, holding force and moment reactions alongside loads.
    /// </summary>
    public class SurfaceNodeResults
    {
        /// <summary>
        /// Create a instance of a model node results with empty storage.
        /// </summary>
        /// <param name="x">The local x location.</param>
        /// <param name="y">The local y location.</param>
        /// <param name="z">The local z location.</param>
        public SurfaceNodeResults(double x, double y, double z)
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
        /// Force reactions stay null until set, so an absent result is distinguishable from zero.
        /// </summary>
        public double? ReactionFx { get { return fx; } set { fx = value; } }
        public double? ReactionFy { get { return fy; } set { fy = value; } }
        public double? ReactionFz { get { return fz; } set { fz = value; } }

        /// <summary>
        /// Moment reactions are kept apart from the force reactions and are also null until set.
        /// </summary>
        public double? ReactionMx { get { return mx; } set { mx = value; } }
        public double? ReactionMy { get { return my; } set { my = value; } }
        public double? ReactionMz { get { return mz; } set { mz = value; } }

        public double? LoadX { get { return lx; } set { lx = value; } }
        public double? LoadY { get { return ly; } set { ly = value; } }
        public double? LoadZ { get { return lz; } set { lz = value; } }


        /// <summary>
        /// Location is read-only once constructed; every result value below starts null.
        /// </summary>
        private double x;
        private double y;
        private double z;

        private double? fx;
        private double? fy;
        private double? fz;

        private double? mx;
        private double? my;
        private double? mz;

        private double? lx;
        private double? ly;
        private double? lz;
    }

}
