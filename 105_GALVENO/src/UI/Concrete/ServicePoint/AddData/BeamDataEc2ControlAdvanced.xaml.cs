/*
 * Shows the extended form of the beam-data editor for a BeamDataEc2Advanced DataContext. It uses
 * the same refresh path as the basic control, but draws the wrapped BeamData and passes the
 * wrapper's SetupPresenter to BeamDataPresenter. On Loaded, the nested beamDataEc2Control1 is
 * disabled when the wrapper's RcsModeler lacks CrackCalculation.
 */
using System.Linq;
using System.Windows;
using GALVENO.Services.MemberData.Concrete.Ec2;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Concrete.ReinforcedSection;

namespace GALVENO.UI.Concrete.ServicePoint.AddData
{
    /// <summary>
    ///     Interaction logic for BeamDataEc2ControlAdvanced.xaml
    /// </summary>
    public partial class BeamDataEc2ControlAdvanced
    {
        private readonly CI.SceneDrw2D.Scene2D _scene = new CI.SceneDrw2D.Scene2D();

        public BeamDataEc2ControlAdvanced()
        {
            InitializeComponent();

            SceneControl2D.PresenterScene.CoordShapeFlag = ControlLibraryWpf.WpfPresenterScene2D.StatusCoordShape.CoordShape;
            this.AddHandler(WpfModelItemHelper.ModelItemChangedEvent, new ModelItemChangedEventHandler(OnModelItemChanged));
        }

        private void ObjectPresentationControl_Loaded(object sender, RoutedEventArgs e)
        {
            // The sketch is drawn before the functionality check, so it still appears when the
            // inner editor is disabled.
            RefreshScene();
            if (DataContext is BeamDataEc2Advanced model && !model.RcsModeler.GetFunctionality().Any(c => c == Concrete.SingleCheckProject.RcsFuncion.CrackCalculation))
            {
                beamDataEc2Control1.IsEnabled = false;
            }
        }

        private void OnModelItemChanged(object sender, ModelItemChangedEventArgs e)
        {
            // This tests the concrete BeamData class, not the IBeamDataEc2 interface used by the
            // basic control.
            if (e.BindingExpression.DataItem is BeamDataEc2)
            {
                RefreshScene();
            }
        }

        private void RefreshScene()
        {
            if (!(DataContext is BeamDataEc2Advanced model))
            {
                return;
            }
            _scene.ClearItems();
            // The SetupPresenter argument is passed from the wrapper along with the beam data.
            BeamDataPresenter.Present(model.BeamData, _scene, model.SetupPresenter);
            SceneControl2D.PresenterScene.RewriteScene(_scene);
            SceneControl2D.PresenterScene.ZoomAll();
        }
    }
}
