using PlugIn.TendonService.Design.DataContract;
using SyneLin.Common;
using Unity;

namespace PlugIn.TendonClient.Design.Wrapper
{
    /// <summary>
    /// Wrapper over a member's tendon data (<see cref="TendonMemberData"/>): the member it belongs to
    /// and that member's length.
    /// </summary>
    public class SteelMemberDataWrapper : DiWrapper<TendonMemberData>
    {
        [InjectionConstructor]
        public SteelMemberDataWrapper(IUnityContainer unity) : base(unity) { }

        public override int GetID(TendonMemberData from)
        {
            return from.ID;
        }

        public override void SetID(TendonMemberData to, int id)
        {
            to.ID = id;
        }

        /// <summary>The id is not copied; it is handled through GetID and SetID.</summary>
        public override void Copy(TendonMemberData from, TendonMemberData to)
        {
            to.TendonMemberID = from.TendonMemberID;
            to.Length = from.Length;
        }
    }
}
