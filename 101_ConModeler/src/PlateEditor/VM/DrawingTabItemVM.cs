/*
 * Tab item for drawings that adds nothing to its TabItemVM base.
 */
namespace ConModeler.PlateEditor.VM
{
    internal class DrawingTabItemVM : TabItemVM
    {
        public DrawingTabItemVM() : base()
        {

        }
    }
}
