using PlugIn.TendonService.Design.DataContract;
using SyneLin.Common;
using Unity;

namespace PlugIn.TendonClient.Design.Wrapper
{
    /// <summary>
    /// Wrapper over a member of the structure (<see cref="Member1DData"/>): its id and length, which
    /// the editor gives to the restraints and member data it makes on it.
    /// </summary>
    public class Member1DWrapper : DiWrapper<Member1DData>
    {
        [InjectionConstructor]
        public Member1DWrapper(IUnityContainer unity) : base(unity) { }

        public override int GetID(Member1DData from)
        {
            return from.ID;
        }

        public override void SetID(Member1DData to, int id)
        {
            to.ID = id;
        }

        /// <summary>The id is not copied; it is handled through GetID and SetID.</summary>
        public override void Copy(Member1DData from, Member1DData to)
        {
            to.Length = from.Length;
        }
    }
}
