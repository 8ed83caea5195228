namespace Autodesk.Revit.DB.ResultsBuilder
{
    /// <summary>
    /// Read-only holder of reduced values and element dimensions; every field starts at 0, so any
    /// field never assigned reports 0.
    /// </summary>
    public class SurfaceReducedResults
    {
        #region Private members

        // reduced values
        private double nrx = 0;
        private double mrz = 0;
        /// <summary>
        /// The trailing underscore is needed because try is a C# keyword; the value is exposed as
        /// TRy.
        /// </summary>
        private double try_ = 0;
        private double sro = 0;
        private double sre = 0;
        private double tr = 0;
        private double trz = 0;
        private double mry = 0;

        // element data
        private double len = 0;
        private double height = 0;

        #endregion

        #region Public Properties

        /// <summary>
        /// Reduced area force x
        /// </summary>
        public double NRx
        {
            get { return nrx; }
        }

        /// <summary>
        /// Reduced area moment Z
        /// </summary>
        public double MRz
        {
            get { return mrz; }
        }

        /// <summary>
        /// Reduced area shear y
        /// </summary>
        public double TRy
        {
            get { return try_; }
        }

        /// <summary>
        /// s Reduced Outer 
        /// </summary>
        public double sRo
        {
            // The mixed-case names sRo, sRe and tR are public members, so renaming them changes
            // the API seen by callers.
            get { return sro; }
        }

        /// <summary>
        /// s Reduced inner
        /// </summary>
        public double sRe
        {
            get { return sre; }
        }

        /// <summary>
        /// reduced area shear
        /// </summary>
        public double tR
        {
            get { return tr; }
        }

        /// <summary>
        /// Reduced area shear z
        /// </summary>
        public double TRz
        {
            get { return trz; }
        }

        /// <summary>
        /// Reduced area moment Y
        /// </summary>
        public double MRy
        {
            get { return mry; }
        }

        /// <summary>
        /// element length
        /// </summary>
        public double Length
        {
            get { return len; }
        }

        /// <summary>
        /// element height
        /// </summary>
        public double Height
        {
            get { return height; }
        }

        #endregion
    }
}
