/*
 * Draws the beam data of a BeamDataSIAAdvanced data context as a 2D scene and redraws it whenever
 * a bound BeamDataSIA value changes. The constructor registers a handler for the
 * model-item-changed routed event. Both loading and that handler call RefreshScene, which clears
 * the single scene held in the field, has BeamDataPresenter fill it, pushes it to the scene
 * control and zooms. On load, the nested beamDataSIAControl1 is disabled when the modeler does not
 * report deflection functionality.
 */
using GALVENO.Concrete.SingleCheckProject;
using CI.ControlLibraryWpf;
using GALVENO.HelperClass;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.MemberData.Concrete.SIA;
using GALVENO.Services.MemberData.Concrete.SIA.Geometry;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using System.Linq;
using System.Windows;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    /// <summary>
    /// Interaction logic for BeamDataSIAControlAdvanced.xaml
    /// </summary>
    public partial class BeamDataSIAControlAdvanced : ObjectPresentationControl
    {
        /// <summary>
        /// The same scene object is reused for every redraw, so RefreshScene must clear it before
        /// refilling or old shapes would stay in the drawing.
        /// </summary>
        private CI.SceneDrw2D.Scene2D scene = new CI.SceneDrw2D.Scene2D();
        public BeamDataSIAControlAdvanced()
        {
            InitializeComponent();
            SceneControl2D.PresenterScene.CoordShapeFlag = WpfPresenterScene2D.StatusCoordShape.bez;
            // The handler is attached as a routed handler, so changes raised by bound controls
            // inside this control reach it too.
            this.AddHandler(WpfModelItemHelper.ModelItemChangedEvent, new ModelItemChangedEventHandler(OnModelItemChanged));
        }

        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
            RefreshScene();

            if (this.DataContext is BeamDataSIAAdvanced context)
            {
                if (!context.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.RcsDeflection))
                {
                    beamDataSIAControl1.IsEnabled = false;
                }
            }
        }

        private void OnModelItemChanged(object sender, ModelItemChangedEventArgs e)
        {
            // Only edits whose binding source is a BeamDataSIA trigger a redraw, and changes to
            // other bound objects are ignored.
            if (e.BindingExpression.DataItem is BeamDataSIA)
            {
                RefreshScene();
            }
        }

        private void RefreshScene()
        {
            // With any other data context nothing is drawn and the current picture stays.
            if (this.DataContext is BeamDataSIAAdvanced context)
            {
                scene.ClearItems();
                // Deflection dimensions are left out of this drawing.
                BeamDataPresenter.Present(context.BeamData, scene, context.SetupPresenter, UI.Services.Concrete.ReinforcedSection.BeamDataPresenter.DeflectionDimensions.no);
                SceneControl2D.PresenterScene.RewriteScene(scene, true);
                SceneControl2D.PresenterScene.ZoomAll(3);
            }
        }
    }
}
