/*
 * Shows how a reinforced section responds along a family of limiting deformation planes at a
 * chosen angle: it draws the strain and stress cuts for one plane and can also integrate that
 * plane into internal forces. The constructor builds the limiting planes, draws the first scene
 * and opens an interaction-diagram dialog created through reflection. The slider, the radio
 * buttons and the slider animation all lead to CreateScene, which takes one plane from
 * limitingPlanes, redraws the scene and fills the text panels. Setting Angle rebuilds
 * limitingPlanes, but the scene only changes on the next CreateScene call.
 */
using System;
using System.Reflection;
using System.Text;
using System.Windows;
using System.Windows.Data;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Media.Animation;
using System.Threading.Tasks;
using System.Threading;


using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.Services.Concrete.IntDiagram;
using GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter;
using GALVENO.Services.Concrete.IntDiagram;
using CI.Common;
using GALVENO.Concrete.Results;
using CI.SceneDrw2D;

using GL = CI.Geometry.Line2D;
using GP = CI.Geometry.Point2D;
using GV = CI.Geometry.Vector2D;
using CI.ProjectData;

namespace GALVENO.UI.Concrete.ServicePoint
{
    /// <summary>
    /// Interaction logic for StrainVisualizerWindow.xaml
    /// </summary>
    public partial class StrainVisualizerWindow : Window
    {
        private IReinforcedSection reinfSection;
        private SetupPresenter setupPresent;
        private IReinforcedSectModel model;
        LimitingDeformationPlanes limitingPlanes;
        /// <summary>
        /// Plane diagram angle in degrees, bound to AngleTextBox and converted to radians in
        /// UpdateAngle.
        /// </summary>
        double angle;
        /// <summary>
        /// Animation length in seconds, read only when an animation starts.
        /// </summary>
        double animDuration = 5;
        bool isDecisiveTension;
        private PlaneDeformation currentPlane;
        private IIntDiagramSetting diagramSetting;
        /// <summary>
        /// Typed as object because the dialog type is loaded at runtime, so its members are reached
        /// through dynamic.
        /// </summary>
        private object intDiagramDlg;
        /// <summary>
        /// Incremented on every CreateScene call so that a background integration can tell when its
        /// result is out of date.
        /// </summary>
        private int integrationVersion;


        public StrainVisualizerWindow(IReinforcedSection reinfSection, IReinforcedSectModel model, IIntDiagramSetting intDiagSetting, SetupPresenter setupPresent)
        {
            this.reinfSection = reinfSection;
            this.model = model;
            this.setupPresent = setupPresent;
            // If Rb_Checked runs when rb1 is checked below, it returns early because this is
            // already true, so no scene is built before limitingPlanes exists.
            this.isDecisiveTension = true;
            diagramSetting = intDiagSetting;

            InitializeComponent();
            Loaded += OnLoaded;
            rb1.IsChecked = true;

            PlaneDiagramSlider.Minimum = 0;
            PlaneDiagramSlider.Maximum = diagramSetting.DivisionStrain;

            Binding bindAngle = new Binding("Angle");
            bindAngle.Source = this;
            AngleTextBox.SetBinding(TextBox.TextProperty, bindAngle);

            Binding bindTime = new Binding("AnimDuration");
            bindTime.Source = this;
            Duration.SetBinding(TextBox.TextProperty, bindTime);
            // Must come before CreateScene, which reads limitingPlanes.
            UpdateAngle();
            DebugInfo.Visibility = Visibility.Collapsed;
            CreateScene(reinfSection, setupPresent);

            // The as-cast yields null when the setting is not an IntDiagramSetting.
            InteractionDiagram interactionDiagram = IntDiagramCalculator.CreateIntDiagram3D((object)diagramSetting as IntDiagramSetting, Model);



            // Passing true to GetType makes a missing type throw here instead of returning null.
            // The instance is then created with Model and the diagram as constructor arguments.
            Type assemblyType = Assembly.Load("GALVENO.IntDiagramPresenter").GetType("GALVENO.UI.Services.Concrete.IntDiagram.IntDiagramDlg", true);
            intDiagramDlg = Activator.CreateInstance(assemblyType, Model, interactionDiagram);



            (intDiagramDlg as dynamic).Show();
        }

        void CreateScene(IReinforcedSection reinfSection, SetupPresenter setupPresent)
        {

            // Turns the slider position into a fraction of the division count. For example, with
            // DivisionStrain 20 and a corrected value of 5, planeStep is 0.25.
            double planeStep = Extension.Correct(PlaneDiagramSlider.Value, 1) / diagramSetting.DivisionStrain;

            if (IsDecisiveTension)
                currentPlane = limitingPlanes.GetTensionPlane(planeStep, true);
            else
                currentPlane = limitingPlanes.GetCompressionPlane(planeStep, true);
            // The counter is incremented even when integration is off, so a result that is still
            // pending is also dropped in that case.
            int version = ++integrationVersion;
            if(IntegrateStress.IsChecked==true)
            {
                // The task gets its own PlaneDeformation built from currentPlane, rather than the
                // field that later calls reassign.
                PlaneDeformation copyOfPlane = new PlaneDeformation(currentPlane);
                Task.Factory.StartNew(() =>
                {
                    var internalForce = GALVENO.Services.Concrete.ServicePoint.Calculations.CssModelCalculations.IntegrateForcesOnComponents(model.Items, copyOfPlane);
                    Dispatcher.BeginInvoke(System.Windows.Threading.DispatcherPriority.Normal,
                        new ThreadStart(() =>
                        {
                            // A newer CreateScene call has already started, so this result would
                            // overwrite newer data and is discarded.
                            if (version != integrationVersion)
                                return;
                            // Each force is multiplied by 0.001 and shown with three decimals, so
                            // N = 12345 is shown as 12.345.
                            Info.Text = string.Format("ULS force N = {0} kN, My = {1} kN, Mz ={2} kN", (internalForce.N * 0.001).ToString("F3") ,(internalForce.My * 0.001).ToString("F3"), (internalForce.Mz * 0.001).ToString("F3"));
                            (this.IntDiagramDlg as dynamic).DiagramVisual.Force = internalForce;
                        }));
                });
                
            }

                Scene2D scDeform = new Scene2D();
                ReinfSectionBaseObjectPresenter.PresentResultScenes(currentPlane, setupPresent,
                scDeform, null, null,
                null, StressStrainCutPresenter.CreateSceneCutStrain(reinfSection, Model, null, currentPlane, setupPresent, 0),
                StressStrainCutPresenter.CreateSceneCutStress(reinfSection, Model, null, currentPlane, setupPresent, 0, false, double.NaN, double.NaN),
                null, null, null,
                null,
                "",
                "");

            // The whole scene is replaced and then zoomed to fit, once for each plane shown.
            sceneControl2D.PresenterScene.RewriteScene(scDeform, true);
            sceneControl2D.PresenterScene.ZoomAll(ZoomAccuracy.Full);

            StringBuilder sb = new StringBuilder();
            sb.Append("Limiting compression points\n");
            foreach (System.Windows.Point p in limitingPlanes.CompressionPointsC)
                sb.AppendFormat("{0}\n", p);
            StringBuilder sb1 = new StringBuilder();
            sb1.AppendFormat("Limiting tension points\n");
            foreach (System.Windows.Point p in limitingPlanes.TensionPointsT)
                sb1.AppendFormat("{0}\n", p);
            StringBuilder sb2 = new StringBuilder();
            sb2.AppendFormat("Plane diagram angle {0}\n", Angle);
            sb2.AppendFormat("{0}\n", IsDecisiveTension ? "Tension" : "Compression");
            sb2.AppendFormat("Step {0}\n", Extension.Correct(PlaneDiagramSlider.Value, 1));
            sb2.AppendFormat("Plane of deformation\nEpsX = {0}\nEpsY = {1}\nEpsZ = {2}\n", currentPlane.EpsX, currentPlane.EpsY, currentPlane.EpsZ);
            sb2.AppendFormat("Max limiting slope = {0}\n", limitingPlanes.LimitingSlope.MaxStrainSlopeC);
            sb2.AppendFormat("Min limiting slope = {0}\n", limitingPlanes.LimitingSlope.MinStrainSlopeC);
            // The index is computed for the current DivisionStrain, the same value used as the
            // slider maximum.
            sb2.AppendFormat("Pure tension index = {0}\n", limitingPlanes.CalcPureTensionPointIndex(diagramSetting.DivisionStrain));
            CompressionPointsText.Text = sb.ToString();
            TensionPointsText.Text = sb1.ToString();
            LimitingPointsText.Text = sb2.ToString();
        }

        /// <summary>
        /// Exposes the reflected dialog so that callers can reach it dynamically.
        /// </summary>
        public object IntDiagramDlg
        {
            get
            {
                return this.intDiagramDlg;
            }
        }
        public bool IsDecisiveTension
        {
            get { return isDecisiveTension; }
            set { isDecisiveTension = value; }
        }

        public double Angle
        {
            get { return angle; }
            set
            {
                // Skips rebuilding the limiting planes when the bound text produces the same
                // value.
                if (angle == value)
                    return;
                angle = value;
                UpdateAngle();
            }
        }

        public double AnimDuration
        {
            get { return animDuration; }
            set { animDuration = value; }
        }

        private void UpdateAngle()
        {
            // Degrees are converted to radians, so 90 becomes π/2. The planes are rebuilt from
            // Model, so changing Model also needs a new Angle or another call here.
            limitingPlanes = new LimitingDeformationPlanes(Model, Angle * Math.PI / 180);
        }

        public IReinforcedSectModel Model
        {
            get { return model; }
            set { model = value; }
        }

        private void PlaneDiagramSlider_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // Every change in value redraws the scene. This includes each animation frame, and
            // each frame can start its own integration task.
            CreateScene(reinfSection, setupPresent);
        }

        private void Rb_Checked(object sender, RoutedEventArgs e)
        {
            // Only rb1 decides the mode, so checking any other button means compression. The early
            // return skips a redraw when the mode does not change.
            if (IsDecisiveTension == rb1.IsChecked.Value)
                return;
            IsDecisiveTension = rb1.IsChecked.Value;
            CreateScene(reinfSection, setupPresent);
        }

        private void OnLoaded(object sender, RoutedEventArgs e)
        {
            // Zooming again once the window has loaded fits the scene to the control's laid-out
            // size.
            sceneControl2D.PresenterScene.ZoomAll(ZoomAccuracy.Full);
        }

        private void StartAnimButton_Click(object sender, RoutedEventArgs e)
        {
            // AutoReverse runs the slider from 0 up to DivisionStrain and back, one pass each, for
            // a total of twice AnimDuration.
            DoubleAnimation animation = new DoubleAnimation
            {
                From = 0,
                To = diagramSetting.DivisionStrain,
                Duration = TimeSpan.FromSeconds(AnimDuration),
                AutoReverse = true
            };
            PlaneDiagramSlider.BeginAnimation(Slider.ValueProperty, animation);
        }

        private void StopAnimButton_Click(object sender, RoutedEventArgs e)
        {
            // Removing the animation returns the slider to its value from before the animation.
            PlaneDiagramSlider.BeginAnimation(Slider.ValueProperty, null);
        }
    }
}
