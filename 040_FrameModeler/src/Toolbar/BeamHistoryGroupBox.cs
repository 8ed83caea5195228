using Telerik.Windows.Controls;

namespace FrameModeler.Toolbar
{
    /// <summary>
    /// The ribbon's group of the beam's history of construction stages. Like the part's other groups, it holds no items of its own here.
    /// </summary>
    public class BeamHistoryGroupBox : RadRibbonGroup
    {
    }
}
