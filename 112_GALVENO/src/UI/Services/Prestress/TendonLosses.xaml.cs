using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

using Prism.Modularity;
using Prism.Regions;

using CI.Common;
using CI.Common.CheckMember;
using GALVENO.ConcreteResults;
using GALVENO.ConcreteResults.Prestressed;
using GALVENO.ConcreteResults.Services;
using GALVENO.GMC.Model;
using GALVENO.Services.Prestress;
using GALVENO.Services.Concrete;
using GALVENO.StructModel;
using CI.Units;
using GALVENO.UI.Common.UnitsExtensions;
using GALVENO.UI.Common;
using GALVENO.UI.Services.Prestress.Settings;
using GALVENO.StructModel.Structure;
using GALVENO.Prestress.TendonDesignerProject;
using CI.ControlLibraryWpf;
using GALVENO.ControlLibraryWpf.Extensions;
using CI.SceneDrw2D;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Prestress;
using GALVENO.Loading;
using System.CodeDom.Compiler;
using System.Windows.Controls;
using System.Windows.Markup;
using CI.ProjectData;
using CI.ControlLibraryWpf.Controls;

namespace GALVENO.UI.Services.Prestress
{
    public class TendonLosses : UserControl, IComponentConnector
    {
        internal Scene2DAutoZoom sceneControl2D;
        private bool _contentLoaded;

        public TendonLosses()
        {
            InitializeComponent();
        }
        public void Init(
            IDesignMember designMember,
            ITendon tendon,
            IStructuralModel structModel,
            ITendonResultSetting setting,
            ref ITendonResult tendonResult,
            out IList<IShortTermLosses> losses,
            ResultPresentationSettings presentationSetting,
            IPrestressSetup prestressSetup,
            ICalculationSetup concreteSetup,
            IProjectDataConcrete projectDataConcrete,
            TendonsStageResultProvider stageResultProvider)
        {
            Scene2D scene = new Scene2D();

            double height = sceneControl2D.MainCanvas.ActualHeight;
            double width = sceneControl2D.MainCanvas.ActualWidth;

            sceneControl2D.CoordinateShapeFlags = WpfPresenterScene2D.StatusCoordShape.None;

            if (Extension.IsZero(height, 1E-9))
            {
                //always for the first time
                height = 400;
            }

            if (Extension.IsZero(width, 1E-9))
            {
                //always for the first time
                width = 600;
            }

            if (tendon != null)
            {
                ILossesCalculationProvider lossesProvider = new LossesCalculatorProvider();

                TendonResultSetting settingLocal;

                if (tendonResult == null || !tendonResult.IsShortTermLossesCalculated)
                {
                    ILossesCalculationSetup setupLocal = new LossesCalculationSetup();
                    setupLocal.DeltaAngle = prestressSetup.MaxAngleChange;
                    setupLocal.MaxLength = 0.3;

                    IProjectData projectData = structModel.ContainerStorage.GetContainer<IProjectData>().GetElements().Values.FirstOrDefault();
                    if (projectData != null)
                    {
                        setupLocal.Code = projectData.Code;
                        if(projectData.CodeDependentData is IProjectDataEc projectDataEC)
                        {
                            setupLocal.Annex = projectDataEC.AnnexCode;
                        }
                    }
             
                    IPrestressedAttribute prestressAttribute = PrestressedDesignMemberTools.GetPrestressedAttribute(null, designMember, false);

                    lossesProvider.CalculateShorttermLosses(
                        (tendon as ITendonCalculationData), prestressAttribute.GetPretensionedCalculationData(tendon, concreteSetup, projectDataConcrete),
                        setupLocal, ref tendonResult);
                }

                settingLocal = new TendonResultSetting(setting as TendonResultSetting);
                settingLocal.LossesDisplayDistanceOnly = false;
                losses = tendonResult.GetPresentedShortTermLosses(settingLocal, out IList<double> listLabel);

                ITendonStageResult tendonStageResult = null;
                ITendonStageResult tendonStageResultLast = null;
                if (tendonResult.ListShortTermLosses.Any())
                {
                    IList<ITendonStageResult> stages = stageResultProvider.GetTendonPrestressedStageResult(tendon, tendonResult);
                    tendonStageResult = stages != null && stages.Any() ? stages.FirstOrDefault() : null;
                    tendonStageResultLast = stages != null && stages.Any() ? stages.LastOrDefault() : null;
                }

                IList<IShortTermLosses> localLosses = losses;
                if (tendonStageResult != null)
                {
                    localLosses = new List<IShortTermLosses>();


                    foreach (IShortTermLosses loss in losses)
                    {
                        Tuple<double, double> stress = tendonStageResult.GetStress(loss.Point.Position);
                        if (double.IsNaN(stress.Item2) && double.IsNaN(stress.Item1))
                        {
                            localLosses.Add(loss);
                            continue;
                        }

                        double sig_c = stress.Item1 - loss.SigmaTransfer;
                        double sig_cp = stress.Item1;
                        if (!double.IsNaN(stress.Item2) && !(tendon is IBondedTendon))
                        {
                            //stress for unbonded tendon after prestress applied
                            sig_c = stress.Item2;
                            sig_cp = loss.SigmaTransfer + sig_c;
                        }

                        double sigma_cpa = double.NaN;
                        stress = tendonStageResultLast != null ? tendonStageResultLast.GetStress(loss.Point.Position) : null;
                        sigma_cpa = stress != null ? stress.Item1 : double.NaN;

                        if (loss.SigmaTransfer.IsZero(1E-9))
                        {
                            sig_cp = 0;
                            sig_c = 0;
                            sigma_cpa = 0;
                        }

                        IShortTermLosses losses_local = null;
                        if (tendon is IBondedTendon)
                        {
                            losses_local = new ShortTermLossesPostten(
                                loss,
                                double.IsNaN(sig_c) ? 0 : sig_c,
                                double.IsNaN(sig_cp) ? 0 : sig_cp,
                                sigma_cpa);
                        }
                        else
                        {
                            losses_local = new ShortTermLossesPreten(
                                loss,
                                double.IsNaN(sig_c) ? 0 : sig_c,
                                double.IsNaN(sig_cp) ? 0 : sig_cp,
                                sigma_cpa);
                        }
                        localLosses.Add(losses_local);
                    }
                }

                if (tendonResult.ListShortTermLosses.Any())
                {
                    //present the extreme forces on the tendon as text
                    if (presentationSetting.ValuesDepiction == TextDepiction.Extreme)
                    {
                        IList<double> characteristicPositions = tendonResult.CharacteristicPointPositions;
                        if (characteristicPositions != null && listLabel.Any())
                        {
                            characteristicPositions.Insert(0, listLabel.First());
                            characteristicPositions.Add(listLabel.Last());

                            listLabel = characteristicPositions;
                        }
                    }

                    TendonLossesPresenter presenter = new TendonLossesPresenter
                    {
                        Tendon = tendon,
                        TendonResult = tendonResult,
                        ListShortTermLosses = localLosses,
                        ListLabel = listLabel,
                        Setting = setting
                    };

                    presenter.Present2D(scene, height, width, presentationSetting);
                }
            }
            else
            {
                losses = null;
            }

            sceneControl2D.UpdateScene(scene, true);
        }


        #region Implementation of IComponentConnector

        /// <summary>
        /// InitializeComponent
        /// </summary>
        [System.Diagnostics.DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "10.0.6.0")]
        public void InitializeComponent() {
            if (_contentLoaded) {
                return;
            }
            _contentLoaded = true;
            System.Uri resourceLocater = new System.Uri("/GALVENO.PrestressUI;V23.1.5.1123;component/presenters/tendonlosses.xaml", System.UriKind.Relative);

            #line 1 "..\..\..\presenters\tendonlosses.xaml"
            System.Windows.Application.LoadComponent(this, resourceLocater);

            #line default
            #line hidden
        }

        [System.Diagnostics.DebuggerNonUserCode()]
        [GeneratedCode("PresentationBuildTasks", "10.0.6.0")]
        [System.ComponentModel.EditorBrowsableAttribute(System.ComponentModel.EditorBrowsableState.Never)]
        void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target) {
            if (connectionId == 1)
            {
                this.sceneControl2D = ((GALVENO.ControlLibraryWpf.Controls.Scene2DAutoZoom)(target));
                return;
            }
            this._contentLoaded = true;
        }

        #endregion
    }

}
