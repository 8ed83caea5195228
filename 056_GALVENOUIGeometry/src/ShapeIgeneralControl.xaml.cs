using GALVENO.UI.Common;

namespace GALVENO.UI.Geometry
{
    /// <summary>
    /// Interaction logic for ShapeIgeneralControl.xaml
    /// </summary>
    public partial class ShapeIgeneralControl : ObjectViewModelControlBase
    {
        public ShapeIgeneralControl()
        {
            InitializeComponent();
        }
    }
}
