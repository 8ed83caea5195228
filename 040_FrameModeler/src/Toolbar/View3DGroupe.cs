using FrameModeler.Controllers;
using Telerik.Windows.Controls;

namespace FrameModeler.Toolbar
{
    /// <summary>
    /// The ribbon's group that turns the 3D view: its keys (angleXPlus, angleX, ...) go to the main
    /// region controller's OnAction. Like the part's other groups, it holds no items of its own here.
    /// </summary>
    public class View3DGroupe : RadRibbonGroup
    {
        public View3DGroupe(MainRegionController controller)
        {
            DataContext = controller;
        }
    }
}
