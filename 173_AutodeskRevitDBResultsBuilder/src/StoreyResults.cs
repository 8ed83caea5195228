/*
 * Holds one storey's values (name, mass, vectors, displacements, drifts and reduced forces and
 * moments) and exposes each through a read-only property that returns its backing field unchanged.
 * The class has no constructor or setters, so within it every value stays at its initializer: an
 * empty string, 0.0, or a zero XYZ vector.
 */
using Autodesk.Revit.DB;

namespace Autodesk.Revit.DB.ResultsBuilder
{
    /// <summary>
    /// A plain data holder: no property computes or checks anything.
    /// </summary>
    public class StoreyResults
    {
        /// <summary>
        /// Starts as an empty string rather than null, so Name is non-null while this initializer
        /// holds.
        /// </summary>
        private string name = "";
        private double mass = 0.0;
        /// <summary>
        /// The parameterless XYZ constructor gives (0,0,0), so each vector property starts at the
        /// origin rather than null.
        /// </summary>
        private XYZ e0 = new XYZ();
        private XYZ e1 = new XYZ();
        private double ix = 0.0;
        private double iy = 0.0;
        private double iz = 0.0;
        /// <summary>
        /// R and G expose this rigidity field and the gravity field below under shorter property
        /// names.
        /// </summary>
        private XYZ rigidity = new XYZ();
        private XYZ gravity = new XYZ();
        private double level = 0.0;
        private double height = 0.0;
        private double ux = 0.0;
        private double uy = 0.0;
        /// <summary>
        /// DriftUx and DriftUy read these fields, a separate pair from ux and uy.
        /// </summary>
        private double drux = 0.0;
        private double druy = 0.0;
        private double maxux = 0.0;
        private double maxuy = 0.0;
        private double minux = 0.0;
        private double minuy = 0.0;
        /// <summary>
        /// The total and the ToColumns and ToWalls values are separate fields, and nothing here
        /// keeps the two parts summing to the total.
        /// </summary>
        private double fx = 0.0;
        private double fxToColumns = 0.0;
        private double fxToWalls = 0.0;
        private double fy = 0.0;
        private double fyToColumns = 0.0;
        private double fyToWalls = 0.0;
        private double fz = 0.0;
        private double fzToColumns = 0.0;
        private double fzToWalls = 0.0;
        private double mx = 0.0;
        private double my = 0.0;
        private double mz = 0.0;

        public double Mass { get { return this.mass; } }
        public string Name { get { return this.name; } }
        public XYZ E0 { get { return this.e0; } }
        public XYZ E1 { get { return this.e1; } }
        public double Ix { get { return this.ix; } }
        public double Iy { get { return this.iy; } }
        public double Iz { get { return this.iz; } }
        public XYZ R { get { return this.rigidity; } }
        public XYZ G { get { return this.gravity; } }
        public double Level { get { return this.level; } }
        public double Height { get { return this.height; } }
        public double Ux { get { return this.ux; } }
        public double Uy { get { return this.uy; } }
        public double DriftUx { get { return this.drux; } }
        public double DriftUy { get { return this.druy; } }
        public double MaxUx { get { return this.maxux; } }
        public double MaxUy { get { return this.maxuy; } }
        public double MinUx { get { return this.minux; } }
        public double MinUy { get { return this.minuy; } }
        /// <summary>
        /// Each Reduced property returns its field as stored and derives nothing from the others.
        /// </summary>
        public double ReducedFx { get { return this.fx; } }
        public double ReducedFxToColumns { get { return this.fxToColumns; } }
        public double ReducedFxToWalls { get { return this.fxToWalls; } }
        public double ReducedFy { get { return this.fy; } }
        public double ReducedFyToColumns { get { return this.fyToColumns; } }
        public double ReducedFyToWalls { get { return this.fyToWalls; } }
        public double ReducedFz { get { return this.fz; } }
        public double ReducedFzToColumns { get { return this.fzToColumns; } }
        public double ReducedFzToWalls { get { return this.fzToWalls; } }
        public double ReducedMx { get { return this.mx; } }
        public double ReducedMy { get { return this.my; } }
        public double ReducedMz { get { return this.mz; } }
    }
}
