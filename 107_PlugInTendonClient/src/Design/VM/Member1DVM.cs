using PlugIn.TendonClient.Design.Wrapper;
using SyneLin.WsBase;
using Unity;

namespace PlugIn.TendonClient.Design.VM
{
    /// <summary>
    /// View model of a 1D member of the opened design group (<see cref="Member1DWrapper"/>).
    /// </summary>
    public class Member1DVM : DiViewModel<Member1DWrapper>
    {
        public Member1DVM(IUnityContainer container)
            : base(container)
        {
        }

        /// <summary>The member's id.</summary>
        public int MID => Id;
    }
}
