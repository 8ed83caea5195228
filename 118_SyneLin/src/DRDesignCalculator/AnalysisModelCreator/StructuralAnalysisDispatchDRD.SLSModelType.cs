/*
 * Declares a two-member enum nested in the partial dispatch class, plus a separate internal holder
 * that pairs a 3D partially loaded area with a 2D polygon.
 */
namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        public enum SLSModelType
        {
            LongShort,
            ShortShort
        }
    }
}
namespace Singletons
{
    /// <summary>
    /// Both properties just store and return their fields with no checks, so each stays null until
    /// a caller sets it.
    /// </summary>
    internal class PointData
    {
        private SyneLin.DRDesign.PartiallyLoadedArea3D partiallyLoadedArea;
        private CI.Geometry2D.IPolygon2D area2D;

        /// <summary>
        /// Being internal, only code in the same assembly can create instances.
        /// </summary>
        internal PointData()
        {
        }

        public SyneLin.DRDesign.PartiallyLoadedArea3D PartiallyLoadedArea
        {
            get
            {
                return partiallyLoadedArea;
            }
            set
            {
                partiallyLoadedArea = value;
            }
        }

        public CI.Geometry2D.IPolygon2D Area2D
        {
            get
            {
                return area2D;
            }
            set
            {
                area2D = value;
            }
        }
    }
}
