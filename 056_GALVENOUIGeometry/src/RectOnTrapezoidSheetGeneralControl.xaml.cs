/*
 * A WPF view whose code-behind only calls InitializeComponent, so its content and bindings come
 * from its XAML markup.
 */
using GALVENO.UI.Common;

namespace GALVENO.UI.Geometry
{
    /// <summary>
    /// Interaction logic for RectOnTrapezoidSheetGeneralControl.xaml
    /// </summary>
    public partial class RectOnTrapezoidSheetGeneralControl : ObjectViewModelControlBase
    {
        public RectOnTrapezoidSheetGeneralControl()
        {
            InitializeComponent();
        }
    }
}
