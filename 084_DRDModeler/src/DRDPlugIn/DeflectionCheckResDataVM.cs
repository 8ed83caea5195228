namespace DRDModeler.DRDPlugIn
{
    using Unity;

    /// <summary>
    /// Deflection CbFEM result
    /// </summary>
    public class DeflectionCheckResDataVM : BaseCheckResDataVM<DeflectionCheckResDataWr>
    {
        /// <summary>
        /// Read-only wrapper over a deflection result; none of the values below are derived here
        /// except DeflectionCheckValue.
        /// </summary>
        public DeflectionCheckResDataVM(IUnityContainer container)
           : base(container)
        {
        }

        /// <inheritdoc/>
        public string CheckCheckReference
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
        /// Beton deformation in the plane 
        /// z=0 and the direction of the maximum total deformation
        /// </summary>
        public double Ust
        {
            get { return this.Data.Ust; }
        }

        /// <summary>
        /// Beton deformation in the plane z=0
        /// and the direction of the X axis in the CDFE model
        /// </summary>
        public double Uxst
        {
            get { return this.Data.Uxst; }
        }

        /// <summary>
        /// Beton deformation in the plane z=0
        /// and the direction of the Z axis in the CDFE model
        /// </summary>
        public double Uzst
        {
            get { return this.Data.Uzst; }
        }

        /// <summary>
        /// Beton total deformation in the plane
        /// z = 0 and the direction of the maximum total deformation
        /// </summary>
        public double Utot
        {
            get { return this.Data.Utot; }
        }

        /// <summary>
        /// Beton total deformation in the plane z = 0
        /// and the direction of the X axis in the CDFE model
        /// </summary>
        public double Uxtot
        {
            get { return this.Data.Uxtot; }
        }

        /// <summary>
        /// Beton total deformation in the plane z = 0
        /// and the direction of the Z axis in the CDFE model
        /// </summary>
        public double Uztot
        {
            get { return this.Data.Uztot; }
        }

        /// <summary>
        /// Longitudinal reinforcement deformation for the independently defined reinforcements
        /// in the plane z = 0 and the direction of the maximum
        /// total deformation
        /// </summary>
        public double Ult
        {
            get { return this.Data.Ult; }
        }

        /// <summary>
        /// Longitudinal reinforcement deformation for the independently defined reinforcements
        /// in the plane z = 0 and the direction of the X axis
        /// in the CDFE model
        /// </summary>
        public double Uxlt
        {
            get { return this.Data.Uxlt; }
        }

        /// <summary>
        /// Longitudinal reinforcement deformation for the independently defined reinforcements
        /// in the plane z = 0 and the direction of the Z axis
        /// in the CDFE model
        /// </summary>
        public double Uzlt
        {
            get { return this.Data.Uzlt; }
        }

        /// <summary>
        /// Total calculated deformation
        /// </summary>
        public double DeltaU
        {
            get { return this.Data.DeltaU; }
        }

        /// <summary>
        /// Total calculated deformation on the
        /// X axis in the CDFE model
        /// </summary>
        public double DeltaUx
        {
            get { return this.Data.DeltaUx; }
        }

        /// <summary>
        /// Th total calculated deformation on the
        /// Z axis in the CDFE model
        /// </summary>
        public double DeltaUz
        {
            get { return this.Data.DeltaUz; }

        }

        /// <summary>
        /// Total calculated deformation for considered CHECK
        /// </summary>
        public double DeltaUCheck
        {
            get { return this.Data.DeltaUCheck; }
        }

        /// <summary>
        /// X coordinate of the node with extreme DeflectionCheckValue
        /// </summary>
        public double PointX
        {
            // The critical point is a 2D point, so the model's Z coordinate is held in its Y
            // member.
            get { return this.Data.CriticalPointTot.X; }
        }

        /// <summary>
        /// Z coordinate of the node with extreme DeflectionCheckValue
        /// </summary>
        public double PointZ
        {
            // Reads Y because the stored point is two-dimensional and its Y holds the Z
            // coordinate.
            get { return this.Data.CriticalPointTot.Y; }
        }

        public System.Collections.Generic.IList<string> ExtremeValues
        {
            get { return this.Data.ExtremeValues; }
        }

        /// <summary>
        /// Deflection value evaluated in the check
        /// </summary>
        public double DeflectionCheckValue
        {
            get
            {
                // NaN marks that no increment check ratio exists, and Math.Max would return
                // NaN if given one, so the total ratio is used alone. Otherwise the larger ratio
                // governs, as in the editor's extreme (CheckValue 0.6 and DeltaUCheck 0.4 give
                // 0.6). DeltaU is a deflection, not a ratio, and had stood here by mistake.
                if (double.IsNaN(this.DeltaUCheck))
                    return this.CheckValue;
                else
                    return System.Math.Max(this.CheckValue, this.DeltaUCheck);
            }
        }
    }
}
