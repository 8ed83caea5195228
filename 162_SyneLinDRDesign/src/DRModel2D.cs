using System.Collections.Generic;
using GALVENO.Services.NonConformity;
using SyneLin.DRDesign.Nonconformity;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// The DR 2D model: one member, its calculation cases and physical parameters, and the
    /// nonconformities that validating it records.
    /// </summary>
    public class DRModel2D : IDRModel2D
    {
        private readonly DRMember2D member = new DRMember2D();
        private readonly List<DRCalcCase> cases = new List<DRCalcCase>();
        private readonly List<PhysicalParameter> physicalParameters = new List<PhysicalParameter>();
        private readonly DRModel2DNonConformities nonconformities;

        /// <summary>
        /// Creates an empty model whose nonconformities are filtered by the given setup.
        /// </summary>
        public DRModel2D(INonConformitySetup nonconformitySetup)
        {
            nonconformities = new DRModel2DNonConformities(nonconformitySetup);
        }

        public DRMember2D Member => member;

        public Model2DGroup MainModelGroup => member;

        public IList<DRCalcCase> Cases => cases;

        public IList<PhysicalParameter> PhysicalParameters => physicalParameters;

        public DRModel2DNonConformities Nonconformities => nonconformities;
    }
}
