namespace Autodesk.Revit.DB.ResultsBuilder.Storage
{
    /// <summary>
    /// BarPointResults class
    /// </summary>
    public class BarPointResults :PointResults
    {
        /// <summary>
        /// Set only by the constructor. All strength cases of a bar should use the same X
        /// positions.
        /// </summary>
        double x;

        public double X
        {
            get { return x; }
        }

        /// <summary>
        /// Constructor of BarPointResults
        /// </summary>
        /// <param name="x">Distance between beginning of the beam and calculation point</param>
        public BarPointResults(double x)
        {
            this.x = x;
        }

        #region Strength Phase
        /// <summary>
        /// Nullable so a provider can leave a value out: null means not supplied, not zero.
        /// </summary>
        double? smax;
        double? smin;
        /// <summary>
        /// Property for Smax
        /// </summary>
        public double? Smax
        {
            get { return smax; }
            set { smax = value; }
        }
        /// <summary>
        /// Property for Smin
        /// </summary>
        public double? Smin
        {
            get { return smin; }
            set { smin = value; }
        }
        #endregion
        #region Stability Phase
        /// <summary>
        /// Stability-phase values are independent of the strength values, and any of them may be
        /// null.
        /// </summary>
        double? smaxmy;
        double? smaxmz;
        double? sminmy;
        double? sminmz;
        double? sfx;

        /// <summary>
        /// Property for SmaxMy
        /// </summary>
        public double? SmaxMy
        {
            get { return smaxmy; }
            set { smaxmy = value; }
        }
        /// <summary>
        /// Property for SmaxMz
        /// </summary>
        public double? SmaxMz
        {
            get { return smaxmz; }
            set { smaxmz = value; }
        }

        /// <summary>
        /// Property for SminMy
        /// </summary>
        public double? SminMy
        {
            get { return sminmy; }
            set { sminmy = value; }
        }
        /// <summary>
        /// Property for SminMz
        /// </summary>
        public double? SminMz
        {
            get { return sminmz; }
            set { sminmz = value; }
        }

        /// <summary>
        /// Property for SFx
        /// </summary>
        public double? SFx
        {
            get { return sfx; }
            set { sfx = value; }
        }
        #endregion
        #region Reactions
        /// <summary>
        /// Grouped with the reactions but separate from them. Like every result here, it is null
        /// when not supplied.
        /// </summary>
        double? red;
        /// <summary>
        /// Property for reduction coeffitient
        /// </summary>
        public double? ReductionCoefficient
        {
            get { return red; }
            set { red = value; }
        }

        double? reax;
        /// <summary>
        /// Property for ReactionX
        /// </summary>
        public double? ReactionX
        {
            get { return reax; }
            set { reax = value; }
        }

        double? reay;
        /// <summary>
        /// Property for ReactionY 
        /// </summary>
        public double? ReactionY
        {
            get { return reay; }
            set { reay = value; }
        }
        double? reaz;
        /// <summary>
        /// Property for ReactionZ
        /// </summary>
        public double? ReactionZ
        {
            get { return reaz; }
            set { reaz = value; }
        }
        #endregion
    }
}
