/*
 * Hosts a 2D scene control that shows the preview scene of its ReinfCreatorAllCssEdgesVM data
 * context. The constructor sets the coordinate shape flag, and on load the view model's scene is
 * written into the control and ZoomAll is called.
 */
using CI.ControlLibraryWpf;
using CI.Math;
using CI.SceneDrw2D;
using GALVENO.UI.Presentation2D.CrossSection;
using GALVENO.UI.Presentation2D.DrawingTools;
using System.Windows;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for ReinfCreatorAllCssEdgesPresenter.xaml
    /// </summary>
    public partial class ReinfCreatorAllCssEdgesPresenter : Common.ObjectPresentationControl
    {
        public ReinfCreatorAllCssEdgesPresenter()
        {
            InitializeComponent();

            sceneControl2D.PresenterScene.CoordShapeFlag = WpfPresenterScene2D.StatusCoordShape.EnableHide;
        }

        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The data context must already be set when Loaded fires. The view model's later
            // redraws clear and refill this same Scene2D object rather than creating a new one.
            this.sceneControl2D.PresenterScene.RewriteScene((this.DataContext as ReinfCreatorAllCssEdgesVM).Scene, true);
            this.sceneControl2D.PresenterScene.ZoomAll(3);
        }
    }
}
