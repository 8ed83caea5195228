using GALVENO.StructModel.Structure;

namespace SyneLin.Wizard
{
    /// <summary>
    /// A member of the BIM wizard's structural model, as the wizard lists it: the member, and how
    /// it joins the member paired with it (CloseMember) in a connection.
    /// </summary>
    public class BeamVM
    {
        /// <summary>
        /// How a member of a pair lies in the connection.
        /// </summary>
        public enum MemberTypeE
        {
            Standard,
            Falling,
            Sloping,
        }

        public BeamVM(IMember1D member)
        {
            this.Member = member;
        }

        public IMember1D Member { get; }

        public int Id => this.Member.Id;

        public MemberTypeE MemberType { get; set; }

        /// <summary>
        /// The member paired with this one (the falling member's sloping one and back).
        /// </summary>
        public BeamVM CloseMember { get; set; }
    }
}
