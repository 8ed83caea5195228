namespace SyneLin.DRDesign
{
    /// <summary>
    /// A point of the DR 2D model's solver data, where the analysis model makes a node.
    /// </summary>
    public class Point2D : SolverData
    {
        public double X { get; set; }

        public double Y { get; set; }

        /// <summary>Gets the point's coordinates.</summary>
        public System.Windows.Point ToPoint()
        {
            return new System.Windows.Point(X, Y);
        }
    }
}
