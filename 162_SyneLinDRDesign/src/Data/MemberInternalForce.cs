using CI.Common;
using DRDModeler.DRDPlugIn;

namespace SyneLin.DRDesign.Data
{
    /// <summary>
    /// An internal force on a member of the DR model, as a calculation case keeps it in its
    /// <see cref="ForcesMap"/>: the member's id, the position on it and how that position is
    /// given, and the force that holds the cut part in equilibrium (null until it is known).
    /// Its nonconformities name it as their data object.
    /// </summary>
    public class MemberInternalForce : Model2DBase
    {
        /// <summary>Gets or sets the id of the member that the force acts on.</summary>
        public int Member { get; set; }

        /// <summary>Gets or sets the position of the force on the member.</summary>
        public double Position { get; set; }

        /// <summary>Gets or sets how <see cref="Position"/> is given.</summary>
        public InternalForcesPosType PositionType { get; set; }

        /// <summary>Gets or sets the equilibrium force (N, Qz, My ...) at the position, or null.</summary>
        public InternalForce EquilibriumForce { get; set; }
    }
}
