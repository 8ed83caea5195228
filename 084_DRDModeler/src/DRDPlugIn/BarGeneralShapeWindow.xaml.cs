/*
 * A dialog window that takes its dialog rectangle from the view model before the XAML content is
 * built, then hands the view model's Points to the embedded polyline control as its DataContext.
 */
namespace DRDModeler.DRDPlugIn
{
    using SyneLin.Controls;
    using SyneLin.Controls.GridLib;
    using System.Windows.Controls;

    /// <summary>
    /// Interaction logic for BarGeneralShapeWindow.xaml
    /// </summary>
    public partial class BarGeneralShapeWindow : SimpleWindow
    {
        public BarGeneralShapeWindow(BarGeneralShapeVM vm)
        {
            this.SetDialogRect(vm);
            this.InitializeComponent();
            this.barPolyline3DControl.DataContext = vm.Points;
        }
    }
}
