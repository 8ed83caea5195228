using PlugIn.TendonClient.Design.VM;
using PlugIn.TendonClient.Main.Wrapper;
using SyneLin.WsBase;
using SyneLin.WsBase.Controls;
using Unity;

namespace PlugIn.TendonClient.Main.VM
{
    /// <summary>
    /// View model of a design member of the opened group (<see cref="DesignMemberWrapper"/>) and
    /// the 1D members the editor holds for it.
    /// </summary>
    public class DesignMemberVM : DiViewModel<DesignMemberWrapper>
    {
        public DesignMemberVM(IUnityContainer container)
            : base(container)
        {
            ITendonEditorVM editor = container.Resolve<ITendonEditorVM>();
            Members = new DiViewModelList<Member1DVM>(container, editor.Wrapper.Members1D, null);
        }

        /// <summary>The design member's id.</summary>
        public int MID => Id;

        /// <summary>The 1D members of the opened design group.</summary>
        public DiViewModelList<Member1DVM> Members { get; }

        /// <summary>The row that stands for this design member in a list control.</summary>
        public RecListData<DesignMemberVM> GetItem()
        {
            return new RecListData<DesignMemberVM>(this);
        }
    }
}
