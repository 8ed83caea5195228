using PlugIn.TendonService.Design.DataContract;
using SyneLin.Common;
using Unity;

namespace PlugIn.TendonClient.Main.Wrapper
{
    /// <summary>
    /// Wrapper over a design member of the read-only data (<see cref="DesignMemberData"/>), which the
    /// editor lists but does not write back.
    /// </summary>
    public class DesignMemberWrapper : DiWrapper<DesignMemberData>
    {
        [InjectionConstructor]
        public DesignMemberWrapper(IUnityContainer unity) : base(unity) { }

        public override int GetID(DesignMemberData from)
        {
            return from.ID;
        }

        public override void SetID(DesignMemberData to, int id)
        {
            to.ID = id;
        }

        /// <summary>A design member holds nothing but its id, which is not copied.</summary>
        public override void Copy(DesignMemberData from, DesignMemberData to)
        {
        }
    }
}
