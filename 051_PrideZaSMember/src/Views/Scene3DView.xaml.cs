/*
 * Code-behind for the 3D scene view; it hands its eyshotHost element to the base view.
 */
namespace PrideZa.SMember.Views
{
    /// <summary>
    /// Interaction logic for Scene3DView.xaml
    /// </summary>
    public partial class Scene3DView : GALVENO.StructuralModelPresenterGUI.Controls.Scene3DViewBase
    {
        public Scene3DView()
        {
            this.InitializeComponent();
            // Must follow InitializeComponent, which assigns eyshotHost.
            this.InitializeHost(this.eyshotHost);
        }
    }
}
