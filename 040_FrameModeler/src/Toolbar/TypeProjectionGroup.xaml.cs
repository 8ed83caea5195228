using Telerik.Windows.Controls;
namespace FrameModeler.Toolbar
{
    /// <summary>
    /// Interaction logic for TypeProjectionGroup.xaml
    /// </summary>
    public partial class TypeProjectionGroup : RadRibbonGroup
    {
        public TypeProjectionGroup()
        {
            // Builds the XAML-defined contents; named controls are null until this call completes.
            InitializeComponent();
        }

    }
}
