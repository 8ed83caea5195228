/*
 * Tab item whose data source is the owner's plate operation view-model list, read from Owner on
 * each access.
 */
using SyneLin.WsBase;

namespace ConModeler.PlateEditor.VM
{
    internal class ShapeEditorTabItemVM : TabItemVM
    {
        public ShapeEditorTabItemVM() : base() 
        {
            
        }

        public DiViewModelList<PlateOperationVM> DataSource => Owner.Operations;
    }
}
