using System.Collections.Generic;
using SyneLin.DRDesign.Nonconformity;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// The DR 2D model: its member (parts, reinforcements, tendons, supports in groups), its
    /// calculation cases, the physical parameters (material diagrams...) and the nonconformities
    /// found in it.
    /// </summary>
    public interface IDRModel2D
    {
        /// <summary>Gets the member of the model, its root group.</summary>
        DRMember2D Member { get; }

        /// <summary>Gets the root group, into which commands create their groups.</summary>
        Model2DGroup MainModelGroup { get; }

        /// <summary>Gets the calculation cases.</summary>
        IList<DRCalcCase> Cases { get; }

        /// <summary>Gets the physical parameters of the model (material diagrams...).</summary>
        IList<PhysicalParameter> PhysicalParameters { get; }

        /// <summary>Gets the nonconformities found in the model.</summary>
        DRModel2DNonConformities Nonconformities { get; }
    }
}
