namespace DRDModeler.DRDPlugIn
{
    using Unity;

    /// <summary>
    /// CrackWidth CbFEM result
    /// </summary>
    public class CrackWidthCheckResDataVM : BaseCheckResDataVM<CrackWidthCheckResDataWr>
    {
        /// <summary>
        /// Each view model is built through the Unity container and only reads its wrapped result,
        /// so every property below reflects the current Data with no caching.
        /// </summary>
        public CrackWidthCheckResDataVM(IUnityContainer container)
           : base(container)
        {
        }

        /// <inheritdoc/>
        public string CheckReference
        {
            get { return this.Data.CheckReference; }
        }

        /// <inheritdoc/>
        public string CalcCaseName
        {
            get { return this.Data.CalcCaseName; }
        }

        public double CalculatedValue
        {
            get { return this.Data.CalculatedValue; }
        }

        /// <inheritdoc/>
        public double LimitationValue
        {
            get { return this.Data.LimitationValue; }
        }

        /// <summary>
        /// X coordinate of the critical cross-section in the plane of the set of crack spacings
        /// </summary>
        public double PointX
        {
            // The critical point is stored as a 2D point whose Y carries the model's Z coordinate,
            // so PointZ reads Y.
            get { return this.Data.CriticalPointSr.X; }
        }

        /// <summary>
        /// Z coordinate of the critical cross-section in the plane of the set of crack spacings
        /// </summary>
        public double PointZ
        {
            // Reads Y because the stored point is two-dimensional; the section plane's Z maps onto
            // its Y.
            get { return this.Data.CriticalPointSr.Y; }
        }

        public double Wst
        {
            get { return this.Data.Wst; }
        }

        public double Wsttot
        {
            get { return this.Data.Wsttot; }
        }

        public double Wtot
        {
            get { return this.Data.Wtot; }
        }

        public double WstCheckValue
        {
            get { return this.Data.WstCheckValue; }
        }

        public double Wlt
        {
            get { return this.Data.Wlt; }
        }

        public double WltCheckValue
        {
            get { return this.Data.WltCheckValue; }
        }

        /// <summary>
        /// Returns the wrapped list itself, so callers that change it change the stored result.
        /// </summary>
        public System.Collections.Generic.IList<string> ExtremeValues
        {
            get { return this.Data.ExtremeValues; }
        }

        public double Epscm
        {
            get { return this.Data.Epscm; }
        }

        public double Epsm
        {
            get { return this.Data.Epsm; }
        }

        /// <summary>
        /// Fctm of the particular concrete	[PascalPa]
        /// </summary>
        public double Fctm
        {
            get { return this.Data.Fctm; }
        }

        /// <summary>
        /// Ec of the particular concrete	[PascalPa]
        /// </summary>
        public double Ec
        {
            get { return this.Data.Ec; }
        }

        /// <summary>
        /// maximum crack spacing [m]
        /// </summary>
        public double Sr
        {
            get { return this.Data.Sr; }
        }

        /// <summary>
        /// diameter of the reinforcing bar [m]
        /// </summary>
        public double Fi
        {
            get { return this.Data.Fi; }
        }

        /// <summary>
        /// reinforcement ratio ρeff = As/Ac,eff
        /// </summary>
        public double Roeff
        {
            // Shown as stored; the ratio is not recomputed here from As and Ac,eff.
            get { return this.Data.Roeff; }
        }

        /// <summary>
        /// maximum width of the crack [m]
        /// </summary>
        public double Wb
        {
            get { return this.Data.Wb; }
        }

        /// <summary>
        /// sign of the effective reinforcement ratio: 
        /// ρr = +1, ρr = -1 with beams in which wide cracks occur
        /// on both sides (top and bottom)
        /// </summary>
        public double Thetar
        {
            get { return this.Data.Thetar; }
        }

        /// <summary>
        /// [-]
        /// Coefficient taking account of the impact of the bond properties of reinforcement
        /// on the spacing of the width of the cracks.Used with CSN EN 1992 - 2 ed.2
        /// </summary>
        public double Thetab
        {
            get { return this.Data.Thetab; }
        }
    }
}
