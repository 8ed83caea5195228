/*
 * Bundles twenty cross-section values as public double fields with no validation or logic, so
 * callers fill and read them directly.
 */
namespace GALVENO.K2Solver
{
    /// <summary>
    /// As a struct it is copied on assignment, so changing a copy's field leaves the original
    /// unchanged, and a default instance has every field at zero.
    /// </summary>
    public struct CsChar
    {
        public double Area;
        public double MomentOfInertiaY;
        public double MomentOfInertiaZ;
        public double ProductOfInertiaYZ;
        public double ShearCenterY;
        public double ShearCenterZ;
        public double CentroidY;
        public double CentroidZ;
        public double TorsionConstant;
        public double ShearAreaY;
        public double ShearAreaZ;
        public double WarpingConstant;
        public double alfa;
        public double PrincipalInertiaMax;
        public double PrincipalInertiaMin;
        public double UpperFlangeArea;
        public double LowerFlangeArea;
        public double WebArea;
        public double WarpingTorsionConstant;
        public double TorsionalSectionModulus;
    }
}
