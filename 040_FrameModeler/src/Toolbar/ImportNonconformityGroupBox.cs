using Telerik.Windows.Controls;

namespace FrameModeler.Toolbar
{
    /// <summary>
    /// The ribbon's group of the nonconformities of an imported open model; the controller shows them. Like the part's other groups, it holds no items of its own here.
    /// </summary>
    public class ImportNonconformityGroupBox : RadRibbonGroup
    {
    }
}
