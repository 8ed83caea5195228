/*
 * Draws one kind of tendon result into a 2D report scene, chosen by a scene type value: the
 * uncoiled library view, tendon profiles, short-term losses, load balancing or linear elastic
 * stress. Each branch first checks the inputs it needs and returns false when one is null. Most
 * branches hand drawing to static methods of TendonDesignerViewModel, while the losses branch
 * computes the losses itself, merges stage stresses into them and passes them to
 * TendonLossesPresenter. The load balancing and linear elastic branches report success only when
 * the scene ends up with non-empty bounds; the other branches, and any unmatched scene type,
 * return true.
 */
using System;
using GALVENO.Services.Setup.Prestress;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.StructModel.Structure;
using static GALVENO.Extension;
using GALVENO.Results.Checks;
using System.Windows;
using CI.Common.CheckMember;
using GALVENO.Services.Prestress;
using CI.SceneDrw2D;
using GALVENO.UI.Services.Prestress.Settings;
using System.Linq;
using System.Collections.Generic;
using CI.DataModel;
using CI.ProjectData;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.Ec2;
using GALVENO.Services.Prestress.CalculatorEc2;
using GALVENO.Services.Setup.Concrete;
using GALVENO.Services.Prestress.CalculatorEc2.ShorttermLosses;
using GALVENO.CheckStressLimitations;
using GALVENO.StructModel.Libraries.Concrete;
using GALVENO.ConcServicePresentation.Presenters;

namespace GALVENO.UI.Services.Prestress
    {
    /// <summary>
    /// Disapetcher for presentation of results of Tendon Designer module in 2d scene report
    /// </summary>
    public class TDPresentationDispatcher
        {
        /// <summary>
        /// Presents tendon desgner result in scene
        /// </summary>
        /// <param name="scene">Scene where should be printed</param>
        /// <param name="sceneType">Type of member to be presented</param>
        /// <param name="designMember">design member</param>
        /// <param name="tendon">Tendon</param>
        /// <param name="tendonResult">Design member result</param>
        /// <param name="project">Actual project</param>
        /// <param name="presentationSettings">Tendon designer presentation settings</param>
        /// <param name="tendonResultSetting">tendon result settings</param>
        /// <param name="tendonsStageResultProvider">Stage result provider</param>
        /// <param name="loadBalancingSett">Desired balancing load settings</param>
        /// <param name="sceneHeight">Scene Height</param>
        /// <param name="sceneWidth">Scene width</param>
        /// <param name="planeXY">Plane XY should be presented</param>
        /// <param name="planeXZ">plane XZ should be presented</param>
        /// <returns>True - presented correctly otherwise false</returns>
        public static bool PresentInScene(Scene2D scene, TendonDesignerScene2DPresenters sceneType, IDesignMember designMember, ITendon tendon, TendonResults tendonResult, TendonDesignerProject project, TendonDesignerPresentationSettings presentationSettings, ITendonResultSetting tendonResultSetting, TendonsStageResultProvider tendonsStageResultProvider, TendonDesignerViewModel.LoadBalancingSettings loadBalancingSett, double sceneHeight = 350, double sceneWidth = 500, bool planeXY = true, bool planeXZ = true, LinearElasticMemberStress linearElasticMemberStress = null)
            {
            // The library view needs only the design member; tendon and results are not used in
            // this branch.
            if (sceneType == TendonDesignerScene2DPresenters.TendonLibrary)
                {
                if (designMember == null)
                    {
                    return false;
                    }

                // Line position and line count start at 1 and are passed by reference so the
                // drawing call can advance them; their final values are not used afterwards.
                int heifhtLine = 1;
                int lineCount = 1;

                TendonDesignerViewModel.UncoiledViewReport(scene, designMember, project, presentationSettings, ref heifhtLine, ref lineCount);
                }
            else if (sceneType == TendonDesignerScene2DPresenters.TendonProfileMaximalTanAlpha
                     || sceneType == TendonDesignerScene2DPresenters.TendonProfileMaximalStress
                     || sceneType == TendonDesignerScene2DPresenters.TendonProfileMinimalRadius)
                {
                if (designMember == null || tendon == null)
                    {
                    return false;
                    }
                // All three profile scene types share this one call, which receives sceneType
                // together with the flags choosing the XY and XZ planes.
                TendonDesignerViewModel.DrawTendonInReport(scene, designMember, tendon, project, presentationSettings, sceneType, planeXY, planeXZ);
                }
            else if (sceneType == TendonDesignerScene2DPresenters.TendonLosses)
                {
                // Only the tendon and its result are checked. designMember may be null here, and project,
                // presentationSettings and tendonsStageResultProvider are dereferenced without a
                // check.
                if (tendon == null || tendonResult == null)
                    {
                    return false;
                    }
                // Losses are computed here from the tendon and project setup rather than read from
                // tendonResult, and are written into result through the ref argument.
                LossesCalculatorProvider calculator = new LossesCalculatorProvider();
                ITendonResult result = null;
                ILossesCalculationSetup setup = new LossesCalculationSetup();
                // Without project data the setup keeps its defaults for code, annex and code type;
                // the code type is set only when the first element of the concrete project data
                // container is the Ec2 variant.
                if (project.ProjectData != null)
                    {
                    setup.Code = project.ProjectData.Code;
                    if (project.ProjectData.CodeDependentData is IProjectDataEc)
                        {
                        setup.Annex = (project.ProjectData.CodeDependentData as IProjectDataEc).AnnexCode;
                        IProjectDataConcrete concreteProjectData = project.ContainerStorage.GetContainer<IProjectDataConcrete>().GetElements().Values.FirstOrDefault();
                        if (concreteProjectData is IProjectDataConcreteEc2)
                            setup.CodeType = (concreteProjectData as IProjectDataConcreteEc2).CodeType;
                        }
                    }
                IPrestressSetup prestressSetup = project.PrestressSetup;
                // The setup's angle step is taken from the prestress setup's maximum angle change.
                setup.DeltaAngle = prestressSetup.MaxAngleChange;

                // When the design member has no prestressed attribute, null is passed in place of
                // the pretensioning data.
                IPrestressedAttribute attr = PrestressedDesignMemberTools.GetPrestressedAttribute(null, designMember);
                ((ILossesCalculationProvider)calculator).CalculateShorttermLosses(tendon as ITendonCalculationData, attr != null ? attr.GetPretensionedCalculationData(tendon, project.ConcreteSetup, project.ProjectConcreteCalcData) : null, setup, ref result);

                // A copy of the incoming settings is made so LossesDisplayDistanceOnly can be
                // forced off for this report without changing the caller's settings object.
                TendonResultSetting resultSettingCorrected = new TendonResultSetting(tendonResultSetting as TendonResultSetting);
                resultSettingCorrected.LossesDisplayDistanceOnly = false;
                IList<double> charPoints;
                // calculate data
                IList<IShortTermLosses> data = result.GetPresentedShortTermLosses(resultSettingCorrected, out charPoints);

                // stress before transfer can be different than in STL table,
                // but it is desired to get 100 % of STL until LTL shall be computed
                ITendonStageResult stageResultBeforeTransfer = null, stageResult = null;

                // Stage stresses are merged only when short-term losses exist; otherwise the
                // presented losses go to the presenter unchanged.
                if (result.ListShortTermLosses.Any())
                    {
                    var prestressResults = tendonsStageResultProvider.GetTendonPrestressedStageResult(tendon, result);
                    stageResultBeforeTransfer = prestressResults != null && prestressResults.Any() ? prestressResults.FirstOrDefault() : null;
                    // The first prestressed stage stands for the state before transfer and the
                    // last one for the latest stage; with a single stage both refer to the same
                    // result.
                    stageResult = prestressResults != null && prestressResults.Any() ? prestressResults.LastOrDefault() : null;

                    if (stageResultBeforeTransfer != null)
                        {
                        // create shorterm losses with LTL stress - it is desired to
                        // present 100 % stl until LTL is to be presented
                        List<IShortTermLosses> stlCorrected = new List<IShortTermLosses>(data);
                        data = new List<IShortTermLosses>();
                        foreach (IShortTermLosses stl in stlCorrected)
                            {
                            // Item1 and Item2 are the two stresses the stage gives at this loss
                            // point; when both are NaN the stage has no value there and the
                            // original loss entry is kept.
                            Tuple<double, double> stress = stageResultBeforeTransfer.GetStress(stl.Point.Position);
                            if (Double.IsNaN(stress.Item2) && Double.IsNaN(stress.Item1))
                                data.Add(stl);
                            else
                                {
                                // Example: Item1 = 1300 and a loss SigmaTransfer of 100 give
                                // sigma0 = 1200 and sigmaTransfer = 1300; if Item2 is a number,
                                // say 1250, it becomes sigma0 and sigmaTransfer = 100 + 1250 =
                                // 1350.
                                double sigma0 = stress.Item1 - stl.SigmaTransfer;
                                double sigmaTransfer = stress.Item1;

                                if (!double.IsNaN(stress.Item2))
                                    {
                                    sigma0 = stress.Item2;
                                    sigmaTransfer = stl.SigmaTransfer + sigma0;
                                    }

                                // The stress after long-term losses stays NaN when there is no
                                // last stage result or it returns no tuple.
                                double sigmatL = Double.NaN;
                                if (stageResult != null)
                                    {
                                    stress = stageResult.GetStress(stl.Point.Position);
                                    sigmatL = stress != null ? stress.Item1 : Double.NaN;
                                    }

                                // A point whose transfer loss is zero gets all three stresses set
                                // to zero.
                                if (stl.SigmaTransfer.IsZero())
                                    {
                                    sigmaTransfer = 0;
                                    sigma0 = 0;
                                    sigmatL = 0;
                                    }

                                IShortTermLosses stlNew = null;

                                // Bonded tendons get the post-tensioned loss record and all others
                                // the pretensioned one; NaN sigma0 and sigmaTransfer become 0,
                                // while sigmatL is passed as it is and may be NaN.
                                if (tendon is IBondedTendon)
                                    stlNew = new ShortTermLossesPostten(stl, double.IsNaN(sigma0) ? 0 : sigma0, double.IsNaN(sigmaTransfer) ? 0 : sigmaTransfer, sigmatL);
                                else
                                    stlNew = new ShortTermLossesPreten(stl, double.IsNaN(sigma0) ? 0 : sigma0, double.IsNaN(sigmaTransfer) ? 0 : sigmaTransfer, sigmatL);

                                data.Add(stlNew);
                                }
                            }
                        }
                    }
                // Text heights and the legend are fixed for the report; pen, text rotation and
                // value depiction come from the presentation settings.
                ResultPresentationSettings settings = new ResultPresentationSettings();
                settings.PenAxis = presentationSettings.Results.PenAxis;
                settings.TxtHeightAxis = 2.5;
                settings.TxtHeightGraphValues = 3;
                settings.TxtRotationGraphValue = presentationSettings.Results.TxtRotationGraphValue;
                settings.TxtSizeByDevice = true;
                settings.DisplayLegend = true;

                settings.ValuesDepiction = presentationSettings.Results.ValuesDepiction;
                // For extreme-value depiction the labelled positions become the result's
                // characteristic points framed by the first and last presented positions:
                // presented [0, ..., 30] and characteristic [10, 20] give [0, 10, 20, 30].
                if (presentationSettings.Results.ValuesDepiction == TextDepiction.Extreme)
                    {
                    IList<double> charPoints1 = result.CharacteristicPointPositions;
                    if (charPoints1 != null && charPoints.Any())
                        {
                        charPoints1.Insert(0, charPoints.First());
                        charPoints1.Add(charPoints.Last());
                        charPoints = charPoints1;
                        }
                    }

                // The pretensioning data is built again in the same way as for the losses
                // calculation, to get this tendon's result from tendonResult.
                TendonLossesPresenter.Present2DReport(scene, sceneHeight, sceneWidth, tendonResultSetting, data, charPoints, settings, tendon, tendonResult.GetResult(tendon, attr != null ? attr.GetPretensionedCalculationData(tendon, project.ConcreteSetup, project.ProjectConcreteCalcData) : null));
                }
            else if (sceneType == TendonDesignerScene2DPresenters.LoadBalancing)
            {
                if (tendon == null || tendonResult == null || designMember == null)
                {
                    return false;
                }

                TendonDesignerViewModel.PresentEquivalentLoadInReport(scene, project, designMember, tendon, tendonResult, loadBalancingSett, presentationSettings, sceneHeight);

                // Success means the drawing left the scene with non-empty bounds.
                return scene != null && scene.Bounds != Rect.Empty;
            }
            else if (sceneType == TendonDesignerScene2DPresenters.LinearElasticStress)
                {
                if (tendonResult == null || designMember == null)
                {
                return false;
                }

                // The tendon is not checked in this branch and is passed on as it is, together
                // with the optional stress object that defaults to null.
                TendonDesignerViewModel.PresentLinearElasticStress(linearElasticMemberStress, scene, project, designMember, tendon, tendonResult, presentationSettings, sceneHeight);

                return scene != null && scene.Bounds != Rect.Empty;
                }
            // Reached after the library, profile and losses branches, and for any scene type that
            // matches no branch.
            return true;
            }

        }
    }
