namespace Autodesk.Revit.DB.ResultsBuilder
{
    /// <summary>
    /// This class represents reaction results at the node of a finite element solution.
    /// </summary>
    public class NodeReactions : NodeResults
    {
        #region public properties
        /// <summary>
        /// Reaction force and moment in y axis in active coordinate system
        /// </summary>
        public double Ky
        {
            // Unlike the other result properties in these files, Ky and Kz have public setters, so
            // any holder of the object can overwrite them after it is built.
            get { return ky; }
            set { ky = value; }
        }

        /// <summary>
        /// Reaction force and moment in z axis in active coordinate system
        /// </summary>
        public double Kz
        {
            get { return kz; }
            set { kz = value; }
        }

        #endregion

        #region Private members

        double ky;
        double kz;

        #endregion
    }
}
