/*
 * Tab item whose data source is the owner's bolt grid view-model list, read from Owner on each
 * access.
 */
using SyneLin.WsBase;

namespace ConModeler.PlateEditor.VM
{
    internal class BoltGridEditorTabItemVM : TabItemVM
    {
        public BoltGridEditorTabItemVM() : base() { }

        public DiViewModelList<BoltGridVM> DataSource => Owner.BoltGrids;
    }
}
