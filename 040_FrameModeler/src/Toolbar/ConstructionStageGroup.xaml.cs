/*
 * Telerik ribbon group whose content and behaviour are defined entirely by its paired XAML markup.
 */
using Telerik.Windows.Controls;
namespace FrameModeler.Toolbar
{
    /// <summary>
    /// Interaction logic for ConstructionStageGroup.xaml
    /// </summary>
    public partial class ConstructionStageGroup : RadRibbonGroup
    {
        public ConstructionStageGroup()
        {
            // Without this call the group shows nothing.
            InitializeComponent();
        }
    }
}
