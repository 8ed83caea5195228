/*
 * A WPF view whose code-behind only calls InitializeComponent, leaving its content and bindings to
 * the XAML markup.
 */
using GALVENO.UI.Common;

namespace GALVENO.UI.Geometry
{
    /// <summary>
    /// Interaction logic for ShapeDoubleTGeneralControl.xaml
    /// </summary>
    public partial class ShapeDoubleTGeneralControl : ObjectViewModelControlBase
    {
        public ShapeDoubleTGeneralControl()
        {
            InitializeComponent();
        }
    }
}
