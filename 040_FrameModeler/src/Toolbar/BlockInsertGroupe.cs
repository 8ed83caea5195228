using Telerik.Windows.Controls;

namespace FrameModeler.Toolbar
{
    /// <summary>
    /// The ribbon's group of the 2D blocks that insert a frame (roof, grid, DXF); its keys go to the controller's OnAction. Like the part's other groups, it holds no items of its own here.
    /// </summary>
    public class BlockInsertGroupe : RadRibbonGroup
    {
    }
}
