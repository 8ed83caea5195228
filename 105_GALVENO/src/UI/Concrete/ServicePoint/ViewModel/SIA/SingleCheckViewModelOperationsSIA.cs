/*
 * Supplies the SIA behaviour that SingleCheckViewModel reaches through its operations object:
 * finding SIA results, drawing them, deciding which checks and calculations are offered, building
 * input controls and editing code values. Result getters take the first result of an SIA type from
 * an IResultInSectionProvider and, for angle-dependent checks, pick one combination through
 * GetActSelectedResCheckAngle. The UpdateViewResult methods call a getter, fetch the reinforced
 * section to present and narrow the result with GetResOneCombiBaseForScene. They then hand it to a
 * base drawing method or draw a Scene2D into the "concrResultView" control. InitializeCalculators
 * sets the model cache, factory and calculator manager that later calculations use.
 */
using CI.Common.UnitConverters;
using GALVENO.Concrete.Calculations;
using GALVENO.Concrete.Calculations.CalculationControl;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using GALVENO.ConcServicePresentation;
using GALVENO.ConcServicePresentation.Presenters;
using CI.ControlLibraryWpf.WpfPresenterScene2D;
using CI.Geometry2D;
using CI.Mathematics;
using CI.ReinfSectPresenter;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.SectionModel.SIA;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.ServicePoint.Calculations.SIA;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA;
using GALVENO.UI.Concrete.ServicePoint.AddData;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CrossSection.Reinforcement;
using GALVENO.UI.Common;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Media;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete.StageSimulation;
using Unity;
using Brushes = System.Windows.Media.Brushes;
using System.Windows.Controls;
using System.Windows.Media.TextFormatting;
using GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter;
using GALVENO.ConcServicePresentation.ViewModel;
using GALVENO.UI.Common.HtmlProtocol;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.Concrete.CommonUI;
using PrideZa.WebBrowser.Html;
using GALVENO.Services.MemberData.Concrete;
using CI.ControlLibraryWpf;
using CI.Math;
using GALVENO.ServiceTypes.CalculationControl;
using CI.ServiceTypes.CalculationControl.UIPresenter;
using CI.Math.Linear;
using GALVENO.Services.Setup;
using GALVENO.Services.Setup.Concrete.SIA;
using CI.CommonUI;
using CI.Common;
using PrideZa.SceneDrw2D;
using PrideZa.WebBrowser.ProtocolExport;
using System.Windows.Threading;
using Prism.Regions;
using GALVENO.Concrete.StatusOfCrossSection;
using GALVENO.Services;
using GALVENO.UI.StructModel.Libraries.Material.Filter;
using CI.DataModel;
using GALVENO.StructModel.Structure;
using GALVENO.Services.Concrete.ServicePoint.Results.SIA.StagedSections;
using System.Windows.Controls.Primitives;
using CI.ServicesPresentTypes;
using GALVENO.Services.UI;
using GALVENO.Services.Setup.Concrete;
using GALVENO.Services.Concrete.ReinfSectResultsPresenter;
using ReinforcedSectModelFactory = GALVENO.Services.Concrete.SectionModel.ReinforcedSectModelFactory;
using ReinforcedSectModelCache = GALVENO.Services.Concrete.SectionModel.ReinforcedSectModelCache;
using IReinforcedSectModel = GALVENO.Services.Concrete.SectionModel.IReinforcedSectModel;
using IReinforcedSectModelFactory = GALVENO.Services.Concrete.SectionModel.IReinforcedSectModelFactory;
using GALVENO.Services.NonConformity;
using System.Linq.Expressions;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SIA;
using GALVENO.Services.MemberData.Concrete.SIA;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.SIA;
using GALVENO.Concrete.SingleCheckProject.Results;
using GALVENO.Analysis;

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.SIA
{
    /// <summary>
    /// Operations depends on code standard
    /// </summary>
    public class SingleCheckViewModelOperationsSIA : SingleCheckViewModelOperations
    {
        /// <summary>
        /// Passes the view model on to the base class and sets up nothing of its own;
        /// calculationSetupVM stays null until GetViewModelCalculationSetup is first called.
        /// </summary>
        public SingleCheckViewModelOperationsSIA(SingleCheckViewModel singleCheckViewModel):base(singleCheckViewModel)
        {

        }

        /// <summary>
        /// Delegates to the base GetResultsForDocument for the IResSLSCrackWidthSIA type, which
        /// builds the form of the crack width result that goes into the document. The section
        /// handed on is the view's SelectedSingleCheckSection.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetSLSCrackWidthResultForDocument(ISingleCheckSection section, IResultInSectionProvider results)
        {
            return GetResultsForDocument<IResSLSCrackWidthSIA>(this.SelectedSingleCheckSection, results);
        }

        /// <summary>
        /// Picks the one combination of the crack width result that the scene shows. It is chosen
        /// by the check angle for the presentation setting's combination choice and by a
        /// calculation type, the long-term or short-term quasi-permanent crack type depending on
        /// ShowStiffnessLong. Returns null when there is no provider or when the provider holds no
        /// IResSLSCrackWidthSIA.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetSLSCrackWidthResultForDrawing(ISingleCheckSection section, IResultInSectionProvider results)
        {
            if (results == null)
                return null;

            // We use element without time because crack width does not depend on time
            
            IResSLSCrackWidthSIA result = results.OfType<IResSLSCrackWidthSIA>().FirstOrDefault();

            if (result != null)
            {
                // The angle may be null, and it is handed to GetCombiResultAccAngle as it is,
                // together with the combination choice read from the shared presentation setting.
                double? checkAngle = GetActSelectedResCheckAngle(section, result, Project.ResultPresentationSetting.ActualResultCombi);
                var calcType = Project.ResultPresentationSetting.ShowStiffnessLong ? CalculationType.SLS_QPCrackLong : CalculationType.SLS_QPCrackShort;
                // A staged section overrides the ShowStiffnessLong choice, so staged sections
                // always get the staged long-term crack combination, whatever the long/short
                // switch says.
                if (section is IStagedSection)
                    calcType = CalculationType.StagedSLSCrackLong;
                return result.GetCombiResultAccAngle(checkAngle, calcType);
                
            }


            return null;
        }

        /// <summary>
        /// Chooses between drawing the section picture with its crack result and drawing a
        /// coefficient graph, according to the graph type in the presentation setting. A graph type
        /// that is not listed here leaves the view exactly as it was.
        /// </summary>
        public override void UpdateViewResultCrackWidth(ISingleCheckSection section, IResultInSectionProvider results)
        {
            var type = Project.ResultPresentationSetting.TypeOfGraph;
            switch (type)
            {
                case TypeOfPresentaionGraphs.None:
                case TypeOfPresentaionGraphs.SLS_CrackWidthCEB:
                case TypeOfPresentaionGraphs.SLS_XF3B:
                    {
                        // Each missing piece, the result or the reinforced section, ends the
                        // update silently; unlike most update methods here, the view is not
                        // cleared through UpdateViewNullResults.
                        IResultCheckBase resBase = GetSLSCrackWidthResultForDrawing(section, results);
                        if (resBase == null)
                            return;

                        IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
                        if (reinfSection == null)
                            return;

                        // The scene combination is always requested for ActualResultCombi.Actual
                        // and TypePresentResult.ActualCombi, while the angle inside
                        // GetSLSCrackWidthResultForDrawing follows the setting's own combination
                        // choice.
                        IResOneCombiBase resOneCombi = GetResOneCombiBaseForScene(resBase, section, ActualResultCombi.Actual, TypePresentResult.ActualCombi);
                        UpdateViewResultCrackWidthBase(section, resOneCombi, reinfSection, GetResListChecks(results));
                        break;
                    }
                // These graph types are not drawn as a section picture;
                // UpdateViewResultCrackWidthGraphs turns them into a creep, shrinkage or crack
                // width graph scene.
                case TypeOfPresentaionGraphs.SLS_CrackWidth:
                case TypeOfPresentaionGraphs.SLS_CreepCoeficientBetaT0:
                case TypeOfPresentaionGraphs.SLS_CreepCoeficientFiRH:
                case TypeOfPresentaionGraphs.SLS_CrackWidthCoeficientBetaTt0:
                case TypeOfPresentaionGraphs.SLS_CrackWidthCoeficientBetatTs:
                case TypeOfPresentaionGraphs.SLS_CrackWidthCoeficientEpscsInf:
                    UpdateViewResultCrackWidthGraphs(section, results);
                    break;
                default:
                    return;
            }
        }

        /// <summary>
        /// Draws the graph for the current graph type from the extreme combination of the crack
        /// width result and its creep coefficient, and writes the scene into the "concrResultView"
        /// control of the main region.
        /// </summary>
        private void UpdateViewResultCrackWidthGraphs(ISingleCheckSection section, IResultInSectionProvider results)
        {
            // The cast with as yields null when the view is missing or is not a SceneControl2D;
            // the scene control is only used at the end, after the graph scene is built.
            CI.ControlLibraryWpf.SceneControl2D sceneControl2D = this.ViewModel.RegionManager.Regions["MainRegion"].GetView("concrResultView") as CI.ControlLibraryWpf.SceneControl2D;

            IResSLSCrackWidthOneCombiSIA resSLSCrackWidthOneCombi = null;
            ResCreepSIA resCreepSIA = null;
            IResultCheckBase res = GetSLSCrackWidthResultForDrawing(section, results);
            // Without a crack width result both the combination and the creep result stay null and
            // are passed on to the graph drawing as null.
            if (res!=null && res is IResSLSCrackWidthSIA)
            {
                resSLSCrackWidthOneCombi = (res as IResSLSCrackWidthSIA).CrackWidthExtremeCombi;
                // The creep coefficient is used only when it is a ResCreepSIA; a coefficient of
                // another type leaves resCreepSIA null, as if none existed.
                resCreepSIA = resSLSCrackWidthOneCombi.CreepCoefficient as ResCreepSIA;
            }
                
            Scene2D sceneCrackWidthGraph = new Scene2D();
            // A creep result that is not Automatic replaces every graph except SLS_CrackWidth with
            // the two message lines from the resources. A missing creep result, or an Automatic
            // one, takes the normal graph path below.
            if (resCreepSIA != null && !resCreepSIA.Automatic && Project.ResultPresentationSetting.TypeOfGraph != TypeOfPresentaionGraphs.SLS_CrackWidth)
                         {
                             var message = new string[2]{GALVENO.UI.Concrete.ServicePoint.Properties.Resources.MessageSIAGraphCreepCoeffcientLine1, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.MessageSIAGraphCreepCoeffcientLine2};
							ReinfSectionPresenter.PresentOnyString(sceneCrackWidthGraph, message);
                         }
                else
                    sceneCrackWidthGraph = DrawCreepAndShrinkageGraphs(null, resCreepSIA, resSLSCrackWidthOneCombi);

            // The coordinate shape flag is switched off before the scene is rewritten; every scene
            // written to the control in these methods does the same.
            sceneControl2D.PresenterScene.CoordShapeFlag = StatusCoordShape.None;
            sceneControl2D.PresenterScene.RewriteScene(sceneCrackWidthGraph, true);
        }

        /// <summary>
        /// Makes sure the selected section has a column result. When none is stored,
        /// ColumnForcesSia is run on the section's reinforced section, its loads, its concrete
        /// member data and its design span index, time-axis index and time. The new result is then
        /// stored in the section's provider. An existing result is left as it is and nothing is
        /// recalculated.
        /// </summary>
        public override void RecalcSecondOrderEffectAfterChange()
        {
            ISingleCheckSection section = this.ViewModel.SelectedSingleCheckSection;
            // The provider comes from the project results for the view model's selected section,
            // passing true; the same provider object receives the new result through SetResult.
            IResultInSectionProvider resultsInSection = this.ViewModel.Project.ProjectResults.GetResultsInSection(section, true);
            IResultCheckBase results = resultsInSection.OfType<IResColumnsOverallSia>().FirstOrDefault();

            if (results == null)
            {
                // Column calculator
                ColumnForcesSia columnCalc = new ColumnForcesSia(this.ViewModel.Project.ConcreteSetup as IConcSetupSIA, this.ViewModel.Project.ProjectDataConcrete as IProjectDataConcreteSIA, this.ViewModel.Project.ProjectData, this.ViewModel.GetModelFactory(section));

                // Loads calculator input
                object pdLoadsObject = LoadsInSectionFactory.GetLoadsObject(section as ISectionExtremeBase);
                // The section is cast to ISectionExtremeBase again for the design span index, the
                // time-axis index and the time, so the selected section must implement that
                // interface for this call to succeed.
                CalculationInputParam p = new CalculationInputParam(
                    section.ReinfSection,
                    pdLoadsObject,
                    section.CheckMember.GetAttribute<IConcreteMemberData>(),
                    (section as ISectionExtremeBase).DesignMemberSpanIndex, (section as ISectionExtremeBase).DesignMemberTimeAxisIndex, (section as ISectionExtremeBase).Time
                );

                // Calculate
                results = columnCalc.Calculate(p);
                // Set results for current section
                resultsInSection.SetResult(results);
            }
        }
        /// <summary>
        /// Same pattern as RecalcSecondOrderEffectAfterChange for two-way slabs: when the selected
        /// section holds no ResSlabDimForces, SlabDimForcesSIA computes the dimensioning forces and
        /// the result is stored in that section's provider. A stored result is kept.
        /// </summary>
        public override void RecalculateDimForceTwoWaySlab()
        {
            ISingleCheckSection section = this.ViewModel.SelectedSingleCheckSection;
            IResultInSectionProvider resultsInSection = this.ViewModel.Project.ProjectResults.GetResultsInSection(section, true);
            IResultCheckBase results = resultsInSection.OfType<ResSlabDimForces>().FirstOrDefault();

            if (results == null)
            {
                // The calculator is set for the ULS fundamental combination and gets the setup and
                // project data as they are, without the SIA casts the column calculator uses.
                var calcDimForces = new SlabDimForcesSIA(this.ViewModel.Project.ConcreteSetup, this.ViewModel.Project.ProjectDataConcrete,this.ViewModel.Project.ProjectData, this.ViewModel.GetModelFactory(section), CombinationType.ULSFundamental);

                // Loads calculator input
                object pdLoadsObject = LoadsInSectionFactory.GetLoadsObject(section as ISectionExtremeBase);
                CalculationInputParam p = new CalculationInputParam
                                              (
                                                  section.ReinfSection,
                                                  pdLoadsObject,
                                                  section.CheckMember.GetAttribute<IConcreteMemberData>(),
                                                  (section as ISectionExtremeBase).DesignMemberSpanIndex,
                                                  (section as ISectionExtremeBase).DesignMemberTimeAxisIndex,
                                                  (section as ISectionExtremeBase).Time
                                              );

                // Calculate
                results = calcDimForces.Calculate(p);
                // Set results for current section
                resultsInSection.SetResult(results);
            }
        }

        /// <summary>
        /// Returns the combination of the ULS response result that the check angle for the given
        /// combination choice selects. Null comes back when there is no provider or no
        /// ResULSCheckResponseSIA in it. The interaction, capacity, shear and detailing getters
        /// below follow the same three steps with their own result types.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetULSResponseResult(ISingleCheckSection section, IResultInSectionProvider results, ActualResultCombi actualResultCombi)
        {
            if (results == null)
                return null;

            ResULSCheckResponseSIA result = results.OfType<ResULSCheckResponseSIA>().FirstOrDefault();

            if (result != null)
            {
                double? checkAngle = GetActSelectedResCheckAngle(section, result, actualResultCombi);
                return result.GetCombiResultAccAngle(checkAngle);
            }

            return null;
        }

        /// <summary>
        /// Works like the crack width drawing getter. The angle is always taken for the actual
        /// combination, and the calculation type is long-term or short-term quasi-permanent
        /// stiffness by ShowStiffnessLong, or staged long-term stiffness for staged sections. This
        /// result type is narrowed with GetCombiAccAngle instead of GetCombiResultAccAngle.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetSLSStiffnessResultForDrawing(ISingleCheckSection section, IResultInSectionProvider results)
        {
            
            if (results == null)
                return null;

            IResSLSStiffnessSIA result = results.OfType<IResSLSStiffnessSIA>().FirstOrDefault();

            if (result != null)
            {
                double? checkAngle = GetActSelectedResCheckAngle(section, result, ActualResultCombi.Actual);
                CalculationType calcType = Project.ResultPresentationSetting.ShowStiffnessLong? CalculationType.SLS_QPStiffnesLong : CalculationType.SLS_QPStiffnesShort;
                if (section is IStagedSection)
                    calcType = CalculationType.StagedSLSStiffnesLong;
                return result.GetCombiAccAngle(checkAngle, calcType);
            }

            return null;
        }

        /// <summary>
        /// Narrows the interaction result to the combination chosen by the check angle for the
        /// requested combination choice; null without a provider or without an interaction result.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetULSInteractionResult(ISingleCheckSection section, IResultInSectionProvider results, ActualResultCombi actualResultCombi)
        {
            if (results == null)
                return null;

            IResULSInteractionSIA result = results.OfType<IResULSInteractionSIA>().FirstOrDefault();

            if (result != null)
            {
                double? checkAngle = GetActSelectedResCheckAngle(section, result, actualResultCombi);
                return result.GetCombiResultAccAngle(checkAngle);
            }

            return null;
        }
        /// <summary>
        /// Narrows the capacity diagram result to one combination by check angle; null when the
        /// provider is missing or holds no ResULSDiagramCapacitySIA.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetULSCapacityResult(ISingleCheckSection section, IResultInSectionProvider results, ActualResultCombi actualResultCombi)
        {
            if (results == null)
                return null;
            ResULSDiagramCapacitySIA result = results.OfType<ResULSDiagramCapacitySIA>().FirstOrDefault();

            if (result != null)
            {
                double? checkAngle = GetActSelectedResCheckAngle(section, result, actualResultCombi);
                return result.GetCombiResultAccAngle(checkAngle);
            }

            return null;

        }
        /// <summary>
        /// Narrows the shear result to one combination by check angle for the requested combination
        /// choice; null without a provider or without a shear result.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetULSShearResult(ISingleCheckSection section, IResultInSectionProvider results, ActualResultCombi actualResultCombi)
        {
            if (results == null)
                return null;

            IResULSShearSIA result = results.OfType<IResULSShearSIA>().FirstOrDefault();

            if(result != null) 
            {
                double? checkAngle = GetActSelectedResCheckAngle(section, result, actualResultCombi);
                return result.GetCombiResultAccAngle(checkAngle);
                
            }

            return null;
        }
        /// <summary>
        /// Torsion is not narrowed by angle: the whole IResULSTorsionSIA result is returned, and
        /// the combination choice argument plays no part.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetULSTorsionResult(ISingleCheckSection section, IResultInSectionProvider results, ActualResultCombi actualResultCombi)
        {
            if (results == null)
                return null;


            return results.OfType<IResULSTorsionSIA>().FirstOrDefault();
                
        }

        public override GALVENO.Results.Checks.IResultCheckBase GetULSLateralShearResult(ISingleCheckSection section, IResultInSectionProvider results)
        {
            // For now not implemented in SIA
            return null;
        }

        /// <summary>
        /// Delegates to the base GetResultsForDocument for the IResSLSStiffnessSIA type, with the
        /// view's selected section.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetSLSStiffnessResultForDocument(ISingleCheckSection section, IResultInSectionProvider results)
        {
            return GetResultsForDocument<IResSLSStiffnessSIA>(this.SelectedSingleCheckSection, results);
        }

        /// <summary>
        /// Always null; IsCheckStressLimitationAvailable also returns false for SIA.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetSLSStressLimitationResultForDocument(ISingleCheckSection section, IResultInSectionProvider results)
        {
            return null;
        }

        /// <summary>
        /// Always null, like the other fatigue getter; IsCheckFatigueAvailable returns false for
        /// SIA.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetFatigueResultsForDocument(ISingleCheckSection section, IResultInSectionProvider results)
        {
            return null;
        }

        /// <summary>
        /// Always null, so UpdateViewResultSLSStressLimit never gets past its null branch and
        /// always clears the view.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetSLSStressLimitationResultForDrawing(ISingleCheckSection section, IResultInSectionProvider results)
        {
            return null;
        }

        /// <summary>
        /// Returns the cross-section characteristics result as a whole, without choosing a
        /// combination; null when there is no provider.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetCharacteristicsResult(ISingleCheckSection section, IResultInSectionProvider results)
        {
            if (results == null)
                return null;

            return results.OfType<ResCrossSectionCharacteristicsSIA>().FirstOrDefault();
        }

        /// <summary>
        /// ResLinearStress is looked up as is, not through an SIA type; the first one found is
        /// returned whole.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetLinearStressResult(ISingleCheckSection section, IResultInSectionProvider results)
        {
            if (results == null)
                return null;

            return results.OfType<ResLinearStress>().FirstOrDefault();
        }

        /// <summary>
        /// Tells the UI which code-dependent elements to show. Only "OnOffCracksInGround" is
        /// collapsed for SIA; every other name, listed or not, is visible.
        /// </summary>
        public override System.Windows.Visibility CheckCodeVisibility(string name)
        {
            switch (name)
            {
                case "ConcreteStrengthReduction":
                    return Visibility.Visible;
                case "OnOffCracksInGround":
                    return Visibility.Collapsed;
                case "RibbonGroupStiffness":
                    return Visibility.Visible;
                default:
                    return Visibility.Visible;
            }
        }

        /// <summary>
        /// Check code data
        /// </summary>
        /// <param name="reinfSectionData">Reinforced section data</param>
        /// <returns></returns>
        internal override bool CheckCodeData(IReinfSectionData reinfSectionData)
        {
            // Data belongs to SIA only when it implements IReinfSectionDataSIA; a null argument
            // gives false.
            return reinfSectionData is IReinfSectionDataSIA;
        }

        public override ObjectPresentationControl GetInputLoadBasicControl(double lcsRotation)
        {
            
            // The basic load input control is built around a new view model for the selected
            // section and the given LCS rotation; the view model goes both into the control's
            // constructor and into its DataContext, as in the other input controls here.
            InputLoadBasicControlVM vm = new InputLoadBasicControlVM(this.SelectedSingleCheckSection, this.ViewModel, lcsRotation);
            InputLoadBasicControl res = new ConcServicePresentation.InputLoadBasicControl(vm);
            res.DataContext = vm;
            return res;
        }
        /// <summary>
        /// Loads for two way slab
        /// </summary>
        /// <returns></returns>
        public override ObjectPresentationControl GetInputLoadTwoWaySlabControl()
        {
            // Two-way slab loads take no LCS rotation; otherwise the control is built the same way
            // as the basic one.
            InputLoadTwoWaySlabControlVM vm = new InputLoadTwoWaySlabControlVM(this.SelectedSingleCheckSection, this.ViewModel);
            InputLoadTwoWaySlabControl res = new InputLoadTwoWaySlabControl(vm);
            res.DataContext = vm;
            return res;
        }

        public override ObjectPresentationControl GetInputLoadStagedControl(double lcsRotation)
        {
            InputLoadStagedSectionExtremeControlVM vm = new InputLoadStagedSectionExtremeControlVM(this.SelectedSingleCheckSection, this.ViewModel, lcsRotation);
            // The staged control also receives the view model and the model factory of the
            // selected section, besides its own view model.
            GALVENO.ConcServicePresentation.Presenters.InputLoadStagedSectionExtremeControl res = new GALVENO.ConcServicePresentation.Presenters.InputLoadStagedSectionExtremeControl(vm, this.ViewModel, this.ViewModel.GetModelFactory(this.SelectedSingleCheckSection));
            res.DataContext = vm;
            return res;
        }

        public override ObjectPresentationControl GetInputLoadActionStagesControl()
        {
            // Uses SelectedCheckSection rather than SelectedSingleCheckSection, and the control is
            // created without arguments, so the view model reaches it only through DataContext.
            InputLoadsActionStagesControlVM vm = new InputLoadsActionStagesControlVM(this.SelectedCheckSection, this.ViewModel);
            GALVENO.ConcServicePresentation.Presenters.InputLoadsActionStagesControl res = new GALVENO.ConcServicePresentation.Presenters.InputLoadsActionStagesControl();
            res.DataContext = vm;
            return res;
        }

        /// <summary>
        /// Lists the concrete materials of the project's material container after SIA filtering, or
        /// returns null when the project code is not SIA. With filterExpClass and member data
        /// present, the filter gets the member's highest exposure class and errMessage gets the
        /// resource text about exposure classes. In every other case errMessage stays empty.
        /// </summary>
        public override List<IMatConcrete> GetConcreteMaterialSource(bool filterExpClass, bool filterCode, out string errMessage)
        {
            errMessage = string.Empty;
            if (Project.ProjectData.Code != CountryCode.SIA)
                return null;

            MaterialSIAConcreteFilter filterConv = new MaterialSIAConcreteFilter();

            if(filterExpClass)
            {
                IConcreteMemberData memCalcData = SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>();
                if (memCalcData != null)
                {
                    // MaxExposureClass reduces the member's exposure classes to the single class
                    // the filter uses.
                    filterConv.ExposureClass = (memCalcData as GALVENO.Services.MemberData.Concrete.SIA.IConcreteMemberDataSIA).ExposureClassesData.MaxExposureClass();
                    errMessage = GALVENO.UI.StructModel.Libraries.Properties.Resources.MaterialChangeExpClassSIA; 
                }
            }
            // The filter is called through its converter-style Convert with IEnumerable as target
            // type; the as cast turns anything other than a List<IMatConcrete> into null.
            return filterConv.Convert(Project.ContainerStorage.GetContainer<IMaterial>().GetElements().Values, typeof(System.Collections.IEnumerable), null, null) as List<IMatConcrete>;
        }

        /// <summary>
        /// Returns the deflection result as a whole; null without a provider.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetSLSDeflectionResult(ISingleCheckSection section, IResultInSectionProvider results)
        {
            if (results == null)
                return null;

            return results.OfType<IResSLSDeflectionSIA>().FirstOrDefault();
        }

        /// <summary>
        /// Returns the brittle failure result as a whole; null without a provider.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetSLSBrittleFailureResult(ISingleCheckSection section, IResultInSectionProvider results)
        {
            if (results == null)
                return null;
            
            return results.OfType<ResSLSBrittleFailureSIA>().FirstOrDefault();
        }

        /// <summary>
        /// Returns the creep and shrinkage coefficients as a whole;
        /// UpdateViewResultCreepAndShrinkage picks the time intervals out of it.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetCreepAndShrinkage(ISingleCheckSection section, IResultInSectionProvider results)
        {
            if (results == null)
                return null;

            return results.OfType<CreepAndShrinkageCoefficientsSIA>().FirstOrDefault();
        }

        /// <summary>
        /// Always null, so UpdateViewResultRedistribution always clears the view.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetRedistribution(ISingleCheckSection section, IResultInSectionProvider results)
        {
            return null;
        }

        public override GALVENO.Results.Checks.IResultCheckBase GetULSSectionsCapacityResults(ISingleCheckSection selectedCheckSection)
        {
            // Fill data 
            ViewModel.UpdateExtremeResultsForInteractionDiagram();
            
            // The extreme results used by the interaction diagram are refreshed first; only then
            // is the section's case provider fetched, with false, and merged by the static
            // overload.
            return GetULSSectionsCapacityResults(Project.ProjectResults.GetResultsInSectionCase(selectedCheckSection, false));
        }

        /// <summary>
        /// Builds one ResULSDiagramCapacitySIA from the capacity results of every extreme. The
        /// calculator id comes from the first extreme that has one, and the combination results of
        /// each extreme holding a capacity result are appended in the order of
        /// SectionExtremeResults.Values. Example: extremes E1 (none), E2 (combinations a, b) and E3
        /// (combination c) give a result with E2's calculator id and a, b, c.
        /// </summary>
        public static GALVENO.Results.Checks.IResultCheckBase GetULSSectionsCapacityResults(IResultInSectionCaseProvider results)
        {
            // The provider is cast to SectionResults to reach its extremes; an empty set of
            // extremes ends in null through the FirstOrDefault step that follows.
            var results2 = (results as SectionResults).SectionExtremeResults.Values.AsEnumerable();
            if (results2 == null)
                return null;

            // Null is returned when no extreme holds a capacity result, so a non-null result
            // always has at least one source of combinations.
            SectionExtremeResults res = results2.Where(x => x.Results.OfType<ResULSDiagramCapacitySIA>().Count() != 0).FirstOrDefault();
            if (res == null)
                return null;

            ResULSDiagramCapacitySIA newRes = new ResULSDiagramCapacitySIA(res.Results.OfType<ResULSDiagramCapacitySIA>().FirstOrDefault().CalculatorId);
                
            // The first extreme is visited again in this loop, so its combinations are added here,
            // not when the calculator id is taken.
            foreach (SectionExtremeResults sectionResult in results2)
            {
                ResULSDiagramCapacitySIA singleResults = sectionResult.Results.OfType<ResULSDiagramCapacitySIA>().FirstOrDefault();
                if (singleResults != null)
                    newRes.AddCombiResults(singleResults.CombiResults);
            }

            return newRes;
        }

        /// <summary>
        /// Returns the stored column result and calculates it on first request.
        /// RecalcSecondOrderEffectAfterChange works on the view model's selected section and its
        /// provider, so the second lookup finds the new result only when results is the provider of
        /// that same section. results must not be null, because OfType is called on it directly.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetColumnsResult(ISingleCheckSection section, IResultInSectionProvider results)
        {
            IResultCheckBase res = results.OfType<ResColumnsOverallSia>().FirstOrDefault();
            if (res == null)
            {
                RecalcSecondOrderEffectAfterChange();
                res = results.OfType<ResColumnsOverallSia>().FirstOrDefault();
            }

            return res;
        }

        /// <summary>
        /// Same as GetColumnsResult for two-way slab dimensioning forces: a missing
        /// ResSlabDimForces triggers RecalculateDimForceTwoWaySlab and a second lookup. results
        /// must not be null here either.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetDimForcesTwoWaySlabResult(ISingleCheckSection section, IResultInSectionProvider results)
        {
            IResultCheckBase res = results.OfType<ResSlabDimForces>().FirstOrDefault();
            if (res == null)
            {
                RecalculateDimForceTwoWaySlab();
                res = results.OfType<ResSlabDimForces>().FirstOrDefault();
            }
            return res; 
        }

        /// <summary>
        /// Returns the initial state of the cross-section as a whole; null without a provider.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetInitialStateOfCrossSectionResults(ISingleCheckSection section, IResultInSectionProvider results)
        {
            if(results != null)
                return results.OfType<IResInitialStateOfCrossSection>().FirstOrDefault();
            
            return null;
        }

        /// <summary>
        /// Always null, so UpdateViewResultDesignReinforcement always clears the view.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetDesignReinforcementResults(ISingleCheckSection section, IResultInSectionProvider results)
        {
            // Not implement yet
            return null;
        }

        /// <summary>
        /// Wraps the long-term losses result and the initial state result of the provider into a
        /// new ResActionStagesInSectionSIA, either of which may be null. The wrapper is made even
        /// when both are missing, so a non-null return does not show that results exist;
        /// LongTermLossesTimeInterval checks ResLongthermLosses itself.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetLongTermLossesResult(ISingleCheckSection section, IResultInSectionProvider results)
        {
            if (results != null)
            {
                ResActionStagesInSectionSIA allTimeResults = new ResActionStagesInSectionSIA();

                allTimeResults.ResLongthermLosses = results.OfType<IResLongthermLosses>().FirstOrDefault();
                allTimeResults.ResInitialStateOfCrossSection = results.OfType<IResInitialStateOfCrossSection>().FirstOrDefault();

                return allTimeResults;
            }

            return null;
        }

        /// <summary>
        /// Always null; IsCheckFireResistanceAvailable returns false for SIA.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetFireResistanceResults(ISingleCheckSection section, IResultInSectionProvider results)
        {
            return null;
        }

        /// <summary>
        /// Narrows the detailing result by check angle, always for the actual combination, whatever
        /// the presentation setting chooses; null without a provider or without a detailing result.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetULSDetailingResult(ISingleCheckSection section, GALVENO.Results.Checks.IResultInSectionProvider results)
        {
            if (results == null)
                return null;

            IResULSDetailingSIA result = results.OfType<IResULSDetailingSIA>().FirstOrDefault();

            if (result != null)
            {
                double? checkAngle = GetActSelectedResCheckAngle(section, result, ActualResultCombi.Actual);
                return result.GetCombiResultAccAngle(checkAngle);
            }

            return null;
        }

        /// <summary>
        /// Replaces the view model's calculation objects with fresh SIA ones. The old cache is
        /// emptied, a new cache is made, a ReinforcedSectModelFactory using ModelCreatorFactorySIA
        /// over the concrete setup is built on that cache, and a CalculatorManager is built on that
        /// factory. Each object is built from the one before, so the steps must stay in this order.
        /// </summary>
        public override void InitializeCalculators()
        { 
            // Clear cache
            if(this.ViewModel.ModelCache!=null) 
            {
                // Both parts of the old cache are emptied before the view model takes the new
                // cache; a null cache is skipped.
                this.ViewModel.ModelCache.CalcModelCache.Clear();
                this.ViewModel.ModelCache.GeomModelCache.Clear();
            }

            // Create new cache for calculators
            this.ViewModel.ModelCache = new ReinforcedSectModelCache();

            // Model factory
            this.ViewModel.ModelFactory = new ReinforcedSectModelFactory(new ModelCreatorFactorySIA(this.Project.ConcreteSetup), this.ViewModel.ModelCache);

            // Calculator manager
            this.ViewModel.CalculatorManager = new CalculatorManager(this.Project.ConcreteSetup, this.Project.ProjectDataConcrete, this.Project.ProjectData, this.ViewModel.ModelFactory);
        }

        /// <summary>
        /// For a column, shows the load input that fits the imperfection input mode of its design
        /// span. Basic fills the "LoadDataPresenter" content control with the basic load control,
        /// and Advanced fills "ColumnLoadDataPresenter" with the user-values control. Either
        /// presenter is then activated. Any other member type empties both presenters. Nothing
        /// happens without a selected section.
        /// </summary>
        public override void ShowColumnLoads()
        {
            if (SelectedSingleCheckSection == null)
                return;

            IRegion region = this.ViewModel.RegionManager.Regions["MainRegion"];

            // Both views are fetched with as casts; the column branch and the else branch write to
            // them without further checks, so the main region must hold both.
            ContentControl ccontrol = region.GetView("LoadDataPresenter") as ContentControl;
            UserControl ucontrol = region.GetView("ColumnLoadDataPresenter") as UserControl;

            // The member must carry IConcreteMemberData, because its MemberType is read right
            // away.
            IConcreteMemberData concProp = SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>();

            // Visualize loads
            if (concProp.MemberType == MemberType.Column)
            {
                // The column data of the design span is taken as IColumnDataSIA; an input mode
                // other than Basic or Advanced changes no presenter but still reaches the
                // recalculation below.
                IColumnDataSIA auxColumnData = concProp.GetColumnData(SelectedSingleCheckSection.DesignMemberSpanIndex) as IColumnDataSIA;

                if (auxColumnData.ImperfectionsInput == InputValue.Basic)
                {
                    // Basic input
                    ccontrol.Content = this.GetInputLoadBasicControl(this.ViewModel.SelectedSingleCheckSectionLcsRotation());
                    region.Activate(ccontrol);
                }
                else if (auxColumnData.ImperfectionsInput == InputValue.Advanced)
                {
                    var vm = new ColumnLoadUserValuesControlVM(SelectedSingleCheckSection, this.ViewModel);
                    ColumnLoadUserValuesControl res = new ColumnLoadUserValuesControl(vm);
                    res.DataContext = vm;

                    ucontrol.Content = res;
                    region.Activate(ucontrol);
                }

                // The view model's second-order recalculation is called with false after either
                // input mode is shown.
                this.ViewModel.RecalcSecondOrderEffectAfterChange(false);
            }
            else
            {
                ccontrol.Content = null;
                ucontrol.Content = null;
            }

        }

        /// <summary>
        /// For a beam or one-way slab, puts the redistribution and reduction control into
        /// "ColumnLoadDataPresenter" and writes an HTML document of the loads with reduction into
        /// the "ResultDocPreview" view of the data region. Any other member type empties the
        /// presenter. Nothing happens without a selected section.
        /// </summary>
        public override void ShowBeamLoads(Unity.IUnityContainer container)
        {
            if (SelectedSingleCheckSection == null)
                return;

            IRegion region = this.ViewModel.RegionManager.Regions["MainRegion"];

            UserControl ccontrol = region.GetView("ColumnLoadDataPresenter") as UserControl;
            // The presenter is activated before the member type is checked, so it is shown even
            // when it is emptied afterwards.
            region.Activate(ccontrol);

            IConcreteMemberData concProp = SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>();

            if (concProp.MemberType == MemberType.Beam || concProp.MemberType == MemberType.OneWaySlab)
            {
                var vm = new BeamLoadRedistReductControlVM(SelectedSingleCheckSection, this.ViewModel);
                BeamLoadRedistReductControl res = new BeamLoadRedistReductControl(vm);
                res.DataContext = vm;
                ccontrol.Content = res;

                IRegion dataRegion = this.ViewModel.RegionManager.Regions["DataRegion"];
                object objDocRight = dataRegion.GetView("ResultDocPreview");

                dataRegion.Activate(objDocRight);

                StringBuilder htmlCode = new StringBuilder();
                // The HTML is collected in the StringBuilder between StartGenerateHtmlDocument and
                // EndGenerateHtmlDocument; the end call gets the preview view and the project's
                // output HTML directory.
                SingleCheckViewModel.StartGenerateHtmlDocument(htmlCode, null);
                InputLoadWithReductionVM vmLoads = new InputLoadWithReductionVM(this.SelectedSingleCheckSection, concProp, this.Project.ProjectData);
               
                // The chapter with its heading and table is added only when there are loads; with
                // none, the document is generated without a chapter.
                if (vmLoads.Loads != null && vmLoads.Loads.Any())
                {
                    HtmlProtocolChapter docRedistReductChapter = new HtmlProtocolChapter();
                    docRedistReductChapter.AddChapterDestription(GALVENO.UI.Concrete.ServicePoint.Properties.Resources.LoadEffectsRedistReduct, 1);
                    HtmlProtocol.SimpleTable table = new GALVENO.ConcServicePresentation.Presenters.HtmlInputLoadWithReductionTable(vmLoads).Table();
                    // A null table leaves a chapter that has only its heading.
                    if (table != null)
                        docRedistReductChapter.AddTable(table);

                    docRedistReductChapter?.AddChapterToStringBuilder(htmlCode);
                }
                string outputDir = this.Project.GetOutputHtmlDirectory();
                SingleCheckViewModel.EndGenerateHtmlDocument(htmlCode, objDocRight as HtmlControl, outputDir);

            }
            else
            {
                ccontrol.Content = null;
            }
        }

        /// <summary>
        /// Narrows an SIA result to one combination by check angle, testing the known result types
        /// in turn. Crack width uses GetCombiAccAngle without a calculation type; the other types
        /// use GetCombiResultAccAngle. A null result or any other type gives null.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetResultForSlab(ISingleCheckSection section, IResultCheckBase resultBase, double? checkAngle)
        {
            if (resultBase != null)
            {
                if (resultBase is ResULSCheckResponseSIA)
                {
                    return (resultBase as ResULSCheckResponseSIA).GetCombiResultAccAngle(checkAngle);

                }
                else if (resultBase is IResSLSCrackWidthSIA)
                {
                    return (resultBase as IResSLSCrackWidthSIA).GetCombiAccAngle(checkAngle);

                }
                else if (resultBase is IResULSShearSIA)
                {
                    return (resultBase as IResULSShearSIA).GetCombiResultAccAngle(checkAngle);

                }
                else if (resultBase is ResULSDiagramCapacitySIA)
                {
                    return (resultBase as ResULSDiagramCapacitySIA).GetCombiResultAccAngle(checkAngle);

                }
                else if (resultBase is IResULSDetailingSIA)
                {
                    return (resultBase as IResULSDetailingSIA).GetCombiResultAccAngle(checkAngle);

                }
                else if (resultBase is IResULSInteractionSIA)
                {
                    return (resultBase as IResULSInteractionSIA).GetCombiResultAccAngle(checkAngle);

                }
            }
            return null;
        }

        /// <summary>
        /// Updeta view result strain 
        /// </summary>
        /// <param name="section"></param>
        /// <param name="results"></param>
        public override void UpdateViewResultStrain(ISingleCheckSection section, IResultInSectionProvider results)
        {
            // The response getter already returns one combination; the cast to IResOneCombiBase
            // turns anything else into null, which clears the view. Before drawing, the
            // combination passes through GetResOneCombiBaseForScene again with the setting's
            // combination choice.
            IResOneCombiBase result = GetULSResponseResult(section, results, Project.ResultPresentationSetting.ActualResultCombi) as IResOneCombiBase;

            if (result == null)
            {
                this.UpdateViewNullResults(section, false);
                return;
            }

            IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);

            if (reinfSection == null)
                return;

            result = GetResOneCombiBaseForScene(result, section, Project.ResultPresentationSetting.ActualResultCombi, TypePresentResult.ActualCombi);
            UpdateViewResultStrainBase(section, result, reinfSection, GetResListChecks(results));
        }

        public override void UpdateViewResultSLSStressLimit(ISingleCheckSection section, IResultInSectionProvider results)
        {
            // The getter always returns null for SIA, so this method always clears the view; there
            // is no drawing branch after it.
            IResultCheckBase result = GetSLSStressLimitationResultForDrawing(section, results);

            if (result == null)
            {
                this.UpdateViewNullResults(section, false);
                return;
            }
        }

        /// <summary>
        /// Draws a creep or shrinkage graph for the time intervals chosen in the presentation
        /// setting. The shrinkage and creep items whose Id equals the chosen interval ids are taken
        /// from the coefficients result and passed to DrawCreepAndShrinkageGraphs. Without a
        /// coefficients result the view is left unchanged.
        /// </summary>
        public override void UpdateViewResultCreepAndShrinkage(ISingleCheckSection section, IResultInSectionProvider results)
        {
            CI.ControlLibraryWpf.SceneControl2D sceneControl2D = ViewModel.RegionManager.Regions["MainRegion"].GetView("concrResultView") as CI.ControlLibraryWpf.SceneControl2D;

            var creepAndShrinkage = GetCreepAndShrinkage(section, results) as CreepAndShrinkageCoefficientsSIA;
            if (creepAndShrinkage != null)
            {
                var idShrinkageTimeInterval = Project.ResultPresentationSetting.IdOfShrinkageTimeItervalResult;
                var idCreepTimeInterval = Project.ResultPresentationSetting.IdOfCreepTimeItervalResult;


                // An id that matches no item gives null for that item, and the graph method
                // receives null.
                var resShrinkageSIA = creepAndShrinkage.CreepAndShrinkage.OfType<ResShrinkageSIA>().Where(x => x.Id == idShrinkageTimeInterval).FirstOrDefault();
                ResCreepSIA resCreepSIA = creepAndShrinkage.CreepAndShrinkage.OfType<ResCreepSIA>().Where(x => x.Id == idCreepTimeInterval).FirstOrDefault();

                // No crack width combination is passed, so the SLS_CrackWidth graph type yields an
                // empty scene here.
                Scene2D sceneCreepAndShrinkage = DrawCreepAndShrinkageGraphs(resShrinkageSIA, resCreepSIA, null);

                sceneControl2D.PresenterScene.CoordShapeFlag = StatusCoordShape.None;
                sceneControl2D.PresenterScene.RewriteScene(sceneCreepAndShrinkage, true);
            }
        }

        /// <summary>
        /// Chooses the graph method from the presentation setting's graph type and returns its
        /// scene; a graph type with no case returns the empty scene created first. Each method
        /// reads only the argument it needs, so callers pass null for the others.
        /// </summary>
        private Scene2D DrawCreepAndShrinkageGraphs(ResShrinkageSIA resShrinkageSIA, ResCreepSIA resCreepSIA, IResSLSCrackWidthOneCombiSIA resOneCombi)
        {
            Scene2D sceneCreepAndShrinkage = new Scene2D();
            switch (Project.ResultPresentationSetting.TypeOfGraph)
            {
                case TypeOfPresentaionGraphs.SLS_CreepCoeficientBetaT0:
                    sceneCreepAndShrinkage = DrawGraphBetaT0(resCreepSIA);
                    break;
                case TypeOfPresentaionGraphs.SLS_CreepCoeficientFiRH:
                    sceneCreepAndShrinkage = DrawGraphBetaTT0(resCreepSIA);
                    break;
                case TypeOfPresentaionGraphs.SLS_CrackWidthCoeficientBetaTt0:
                    sceneCreepAndShrinkage = DrawGraphBetaTTsRevision(resShrinkageSIA);
                    break;
                case TypeOfPresentaionGraphs.SLS_CrackWidthCoeficientBetatTs:
                    sceneCreepAndShrinkage = DrawGraphFiRH(resCreepSIA);
                    break;
                case TypeOfPresentaionGraphs.SLS_CrackWidthCoeficientEpscsInf:
                    sceneCreepAndShrinkage = DrawGraphEpscsInf(resShrinkageSIA);
                    break;
                case TypeOfPresentaionGraphs.SLS_CrackWidth:
                    sceneCreepAndShrinkage = DrawGraphFigure31StressLimitsAsAFunctionOfBarSpacing(resOneCombi);
                    break;
                case TypeOfPresentaionGraphs.SLS_CrackWidthCoeficientEpsca:
                    sceneCreepAndShrinkage = DrawGraphEpsca(resShrinkageSIA);
                    break;
                case TypeOfPresentaionGraphs.SLS_CrackWidthCoeficientEpscdInf:
                    sceneCreepAndShrinkage = DrawGraphEpscdInf(resShrinkageSIA);
                    break;
            }
            return sceneCreepAndShrinkage;
        }

        /// <summary>
        /// Update result of factor of utilitzation for all limit state
        /// </summary>
        /// <param name="section"></param>
        /// <param name="results"></param>
        public override void UpdateViewResultOveral(ISingleCheckSection section, IResultInSectionProvider results)
        {
            // Without a reinforced section to present the overall result on, or without a
            // provider, the view is cleared. A null model from GetOverallCheckModel afterwards
            // leaves the view as it was.
            if (this.ViewModel.GetReinfSectionToPresentOveral(section) == null || results == null)
            {
                this.UpdateViewNullResults(section, false);
                return;
            }

            IReinforcedSectModel model = GetOverallCheckModel(section, results);
            if (model == null)
                return;

            // The model is drawn on the real reinforced section that GetRealReinfSection gives for
            // the concrete setup.
            this.ViewModel.UpdateViewReinfSectionModel(SelectedSingleCheckSection.GetRealReinfSection(Project.ConcreteSetup), model);
        }

        /// <summary>
        /// Update view  Result Interaction
        /// </summary>
        /// <param name="section"></param>
        /// <param name="results"></param>
        public override void UpdateViewResultInteraction(ISingleCheckSection section, IResultInSectionProvider results)
        {
            // Draws the interaction of the chosen combination together with its response. When the
            // combination is not an IResULSInteractionOneCombiSIA or has no response, the overall
            // view is drawn instead. A missing interaction result clears the view, and a missing
            // reinforced section ends the method silently.
            IResultCheckBase interactionBase = GetULSInteractionResult(section, results, Project.ResultPresentationSetting.ActualResultCombi);
            if (interactionBase == null)
            {
                UpdateViewNullResults(section, false);
                return;
            }

            IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
            if (reinfSection == null)
               return;

            IResOneCombiBase interaction = GetResOneCombiBaseForScene(interactionBase, section, Project.ResultPresentationSetting.ActualResultCombi, TypePresentResult.ActualCombi);
            IResOneCombiBase resInteraction = null;
            if(interaction!=null && interaction is IResULSInteractionOneCombiSIA)
                resInteraction = (interaction as IResULSInteractionOneCombiSIA).response;

            if (interaction == null || resInteraction == null)
            {
                this.UpdateViewResultOveral(section, results);
                return;
            }
            
            UpdateViewResultInteractionBase(section, interaction, resInteraction, reinfSection, GetResListChecks(results));
        }

        public override void UpdateViewResultDiagram(ISingleCheckSection section, IResultInSectionProvider results)
        {
            // The extreme results of the interaction diagram are refreshed before the capacity
            // result is read.
            this.ViewModel.UpdateExtremeResultsForInteractionDiagram();

            IResultCheckBase resultBase = GetULSCapacityResult(section, results, Project.ResultPresentationSetting.ActualResultCombi);
            if (resultBase == null)
            {
                UpdateViewNullResults(section, false);
                return;
            }
            
            IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
            if (reinfSection == null || results == null)
                return;

            IResOneCombiBase result = GetResOneCombiBaseForScene(resultBase, section, Project.ResultPresentationSetting.ActualResultCombi, TypePresentResult.ActualCombi);
            UpdateViewResultDiagramBase(section, result, reinfSection, GetResListChecks(results));
        }

        /// <summary>
        /// Draws stiffness. A total and an initial section model are built from the combination's
        /// ModelTypeTot and ModelTypeIni, using the material diagram parameters for that
        /// combination, and StiffnessesPresenter draws both into SceneStrain with the LCS rotation
        /// and graph type. A missing stiffness result clears the view. A missing section,
        /// combination or total model ends the method silently.
        /// </summary>
        public override void UpdateViewResultSLSStiffness(ISingleCheckSection section, IResultInSectionProvider results)
        {
            IResultCheckBase stiffnessBase = GetSLSStiffnessResultForDrawing(section, results);
            if (stiffnessBase == null)
            {
                this.UpdateViewNullResults(section, false);
                return;
            }

            IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
            if (reinfSection == null || results == null)
                return;

            IResOneCombiBase stiffness = GetResOneCombiBaseForScene(stiffnessBase, section, ActualResultCombi.Actual, TypePresentResult.ActualCombi);
            if (stiffness == null)
                return;

            IReinforcedSectModelFactory modelFactory = this.ViewModel.GetModelFactory(section);

            IMatDiagramConcreteParam diagramConreteParam = ViewModel.GetMatDiagramConcreteParam(section, modelFactory, stiffness);

            IReinforcedSectModel concreteModel = modelFactory.GetModel(stiffness.ModelTypeTot, reinfSection, diagramConreteParam);
            if (concreteModel == null)
                return;

            CI.ControlLibraryWpf.SceneControl2D sceneControl = this.ViewModel.RegionManager.Regions["MainRegion"].GetView("concrResultView") as CI.ControlLibraryWpf.SceneControl2D;

            // The initial model is passed to the presenter without the null check made for the
            // total model.
            IReinforcedSectModel concreteModelIni = modelFactory.GetModel(stiffness.ModelTypeIni, reinfSection, diagramConreteParam);

            bool currentConstantColorStressLine = Project.ResultPresentationSetting.ConstantColorStressLine;

            // The presenter sees ConstantColorStressLine as false; the user's value saved just
            // before is put back right after drawing.
            Project.ResultPresentationSetting.ConstantColorStressLine = false;

            SceneStrain = new Scene2D();
            double lcsRotation = this.ViewModel.SelectedSingleCheckSectionLcsRotation();
            StiffnessesPresenter.PresentResult(reinfSection, concreteModel, concreteModelIni, stiffness, SceneStrain, Project.ResultPresentationSetting, lcsRotation, Project.ResultPresentationSetting.TypeOfGraph);

            Project.ResultPresentationSetting.ConstantColorStressLine = currentConstantColorStressLine;
            sceneControl.PresenterScene.CoordShapeFlag = StatusCoordShape.None;
            sceneControl.PresenterScene.RewriteScene(SceneStrain, true);
        }

        /// <summary>
        /// Draws deflection on a Normal section model built with the material parameters for the
        /// deflection result. DeflectionPresenter.PresentResultSIA also gets the member's SIA data,
        /// the design span and the project concrete data, and draws into a new Scene that then
        /// replaces the control's content.
        /// </summary>
        public override void UpdateViewResultDeflections(ISingleCheckSection section, IResultInSectionProvider results)
        {
            IResultCheckBase deflectionBase = GetSLSDeflectionResult(section, results);
            if (deflectionBase == null)
            {
                UpdateViewNullResults(section, false);
                return;
            }
    
            IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
            if (reinfSection == null || results == null)
                return;

            IReinforcedSectModelFactory modelFactory = this.ViewModel.GetModelFactory(section);
            
            IMatDiagramConcreteParam diagramConreteParam = ViewModel.GetMatDiagramConcreteParam(section, modelFactory, deflectionBase);

            IReinforcedSectModel model = modelFactory.GetModel(ReinfSectModelType.Normal, reinfSection, diagramConreteParam);
            if (model == null)
                return;

            CI.ControlLibraryWpf.SceneControl2D sceneControl2D = ViewModel.RegionManager.Regions["MainRegion"].GetView("concrResultView") as CI.ControlLibraryWpf.SceneControl2D;

            Scene = new Scene2D();
            DeflectionPresenter.PresentResultSIA(reinfSection, model, SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberDataSIA>(), section.DesignMemberSpanIndex, Project.ProjectDataConcrete, Scene, Project.ResultPresentationSetting);

            sceneControl2D.PresenterScene.CoordShapeFlag = StatusCoordShape.None;
            sceneControl2D.PresenterScene.RewriteScene(Scene, true);
        }

        /// <summary>
        /// Detailing is drawn through the shared UpdateViewResultInMode, always for the actual
        /// combination; a missing result clears the view.
        /// </summary>
        public override void UpdateViewResultDetailing(ISingleCheckSection section, IResultInSectionProvider results)
        {
            IResultCheckBase resultBase = GetULSDetailingResult(section, results);
            if (resultBase == null)
            {
                UpdateViewNullResults(section, false);
                return;
            }

            IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
            if (reinfSection == null || results == null)
                return;

            IResOneCombiBase result = GetResOneCombiBaseForScene(resultBase, section, ActualResultCombi.Actual, TypePresentResult.ActualCombi);

            
            UpdateViewResultInMode(section, result, reinfSection, GetResListChecks(results),true,true);
        }

        /// <summary>
        /// Two-way slab sections are drawn through UpdateViewResultInMode. Other sections get a
        /// Normal model built with the material parameters of the chosen combination, and
        /// ShearPresenter draws that combination on it with the LCS rotation. A missing model ends
        /// the method without drawing.
        /// </summary>
        public override void UpdateViewResultShear(ISingleCheckSection section, IResultInSectionProvider results)
        {
            IResultCheckBase resultBase = GetULSShearResult(section, results, Project.ResultPresentationSetting.ActualResultCombi);
            if (resultBase == null)
            {
                UpdateViewNullResults(section, false);
                return;
            }

            IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
            if (reinfSection == null || results == null)
                return;

            IResOneCombiBase result = GetResOneCombiBaseForScene(resultBase, section, Project.ResultPresentationSetting.ActualResultCombi, TypePresentResult.ActualCombi);
            if(reinfSection.TwoWaySlabSection())
            {
                
                UpdateViewResultInMode(section, result, reinfSection, GetResListChecks(results),true,true);
            }
            else
            {
                CI.ControlLibraryWpf.SceneControl2D sceneControl2D = this.ViewModel.RegionManager.Regions["MainRegion"].GetView("concrResultView") as CI.ControlLibraryWpf.SceneControl2D;

                IReinforcedSectModelFactory modelFactory = ViewModel.GetModelFactory(section);

                IMatDiagramConcreteParam diagramConreteParam = ViewModel.GetMatDiagramConcreteParam(section, modelFactory, result);

                IReinforcedSectModel modelTot = modelFactory.GetModel(ReinfSectModelType.Normal, reinfSection, diagramConreteParam);
                if (modelTot == null)
                    return;

                    Scene2D scne = new Scene2D();
                    double lcsRotation = this.ViewModel.SelectedSingleCheckSectionLcsRotation();
                    ShearPresenter.PresentResultShearBase(reinfSection, modelTot, result, scne, Project.ResultPresentationSetting, lcsRotation);

                    sceneControl2D.PresenterScene.CoordShapeFlag = StatusCoordShape.None;
                    sceneControl2D.PresenterScene.RewriteScene(scne, true);

            }
        }

        /// <summary>
        /// The whole torsion result is narrowed for the scene by GetResOneCombiBaseForScene; the
        /// base torsion drawing gets no list of checks, unlike the other base drawings.
        /// </summary>
        public override void UpdateViewResultTorsion(ISingleCheckSection section, IResultInSectionProvider results)
        {
            IResultCheckBase resultBase = GetULSTorsionResult(section, results, Project.ResultPresentationSetting.ActualResultCombi);
            if (resultBase == null)
            {
                UpdateViewNullResults(section, false);
                return;
            }

            IReinforcedSection reinfSection =GetReinfSectionToPresentResult(section);
            if (reinfSection == null || results == null)
                return;

            IResOneCombiBase result = GetResOneCombiBaseForScene(resultBase, section, Project.ResultPresentationSetting.ActualResultCombi, TypePresentResult.ActualCombi);
            UpdateViewResultTorsionBase(section, result, reinfSection);
        }

        /// <summary>
        /// Linear stress is drawn through UpdateViewResultInMode, always for the actual
        /// combination.
        /// </summary>
        public override void UpdateViewResultLinearStress(ISingleCheckSection section, IResultInSectionProvider results)
        {
            IResultCheckBase linearStressBase = GetLinearStressResult(section, results);
            if (linearStressBase == null)
            {
                UpdateViewNullResults(section, false);
                return;
            }

            IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
            if (reinfSection == null || results == null)
                return;

            IResOneCombiBase result = GetResOneCombiBaseForScene(linearStressBase, section, ActualResultCombi.Actual, TypePresentResult.ActualCombi);
            UpdateViewResultInMode(section, result, reinfSection, GetResListChecks(results),true,true);
        }

        /// <summary>
        /// Draws the capacity diagram of all extremes that GetULSSectionsCapacityResults merges for
        /// SelectedCheckSection; nothing is drawn when no extreme has a capacity result.
        /// </summary>
        public override void UpdateViewSectionsResultsDiagram(ISingleCheckSection section, IResultInSectionCaseProvider results)
        {
            ResULSDiagramCapacitySIA innerResults = GetULSSectionsCapacityResults(this.SelectedCheckSection) as ResULSDiagramCapacitySIA;
            if (innerResults == null)
                return;

            UpdateViewSectionsResultsDiagramBase(section, innerResults);
        }

        public override void UpdateViewResultCrossSectionCharacteristics(ISingleCheckSection section, IResultInSectionProvider results)
        {
            // A missing characteristics result returns without clearing the view, unlike most
            // update methods here.
            IResultCheckBase charBase = GetCharacteristicsResult(section, results);
            if (charBase == null)
            {
                return;
            }

            IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
            if (reinfSection == null || results == null)
                return;

            IResOneCombiBase charRes = GetResOneCombiBaseForScene(charBase, section, ActualResultCombi.Actual, TypePresentResult.ActualCombi);
            UpdateViewResultInMode(section, charRes, reinfSection, GetResListChecks(results), true, true);
        }

        /// <summary>
        /// Returns the concrete cover result as a whole; null without a provider.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetConcreteCover(ISingleCheckSection section, IResultInSectionProvider results)
        {
            if (results != null)
                return results.OfType<ResConcreteCover>().FirstOrDefault();

            return null;
        }

        /// <summary>
        /// Returns the state of the cross-section result as a whole; null without a provider.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetStateOfCrossSectionResults(ISingleCheckSection section, IResultInSectionProvider results)
        {
            if (results != null)
                return results.OfType<ResStateOfCrossSection>().FirstOrDefault();

            return null;
        }

        // Fatigue and the M-N-kappa diagram are not checked for SIA (IsCheckFatigueAvailable and
        // IsCheckMNKappadiagramAvailable say no), so no result of theirs is calculated.
        public override GALVENO.Results.Checks.IResultCheckBase GetFatigueResults(ISingleCheckSection section, IResultInSectionProvider results, ActualResultCombi actualResultCombi)
        {
            return null;
        }

        public override GALVENO.Results.Checks.IResultCheckBase GetMNKappaDiagramResultForDrawing(ISingleCheckSection section, IResultInSectionProvider results, CalculationType calcType, GALVENO.Services.Concrete.ServicePoint.Results.CalculatedDirection direction)
        {
            return null;
        }

        /// <summary>
        /// Always null, so UpdateViewResultMNKappaDiagram always clears the view.
        /// </summary>
        public override GALVENO.Results.Checks.IResultCheckBase GetMNKappaDiagramResultForDocument(ISingleCheckSection section, IResultInSectionProvider results)
        {
            return null;
        }

        /// <summary>
        /// Concrete cover, state of cross-section and initial state are each drawn whole through
        /// UpdateViewResultOneCombi.
        /// </summary>
        public override void UpdateViewResultConcreteCover(ISingleCheckSection section, IResultInSectionProvider results)
        {
            UpdateViewResultOneCombi(section, GetConcreteCover(section, results), results);
        }

        public override void UpdateViewResultStateOfCrossSection(ISingleCheckSection section, IResultInSectionProvider results)
        {
            UpdateViewResultOneCombi(section, GetStateOfCrossSectionResults(section, results), results);
        }

        public override void UpdateViewResultInitialStateOfCrossSection(ISingleCheckSection section, IResultInSectionProvider results)
        {
            UpdateViewResultOneCombi(section, GetInitialStateOfCrossSectionResults(section, results), results);
        }

        public override void UpdateViewResultLongTermLosses(ISingleCheckSection section, IResultInSectionProvider results)
        {
            // The losses are read straight from the provider, not through GetLongTermLossesResult,
            // whose wrapper also carries the initial state; a losses result that is not an
            // IResOneCombiBase clears the view.
            IResOneCombiBase losses = results?.OfType<IResLongthermLosses>().FirstOrDefault() as IResOneCombiBase;
            IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
            if (losses == null || reinfSection == null)
            {
                UpdateViewNullResults(section, false);
                return;
            }

            UpdateViewResultStrainBase(section, losses, reinfSection, GetResListChecks(results));
        }

        /// <summary>
        /// GetRedistribution returns null for SIA, so this clears the view; the design
        /// reinforcement, fire resistance, fatigue and M-N-kappa updates below do the same, because
        /// their getters also return null.
        /// </summary>
        public override void UpdateViewResultRedistribution(ISingleCheckSection section, IResultInSectionProvider results)
        {
            UpdateViewResultOneCombi(section, GetRedistribution(section, results), results);
        }

        public override void UpdateViewResultDesignReinforcement(ISingleCheckSection section, IResultInSectionProvider results)
        {
            UpdateViewResultOneCombi(section, GetDesignReinforcementResults(section, results), results);
        }

        public override void UpdateViewResultFireResistance(ISingleCheckSection section, IResultInSectionProvider results)
        {
            UpdateViewResultOneCombi(section, GetFireResistanceResults(section, results), results);
        }

        public override void UpdateViewResultFatigue(ISingleCheckSection section, IResultInSectionProvider results)
        {
            UpdateViewResultOneCombi(section, GetFatigueResults(section, results, Project.ResultPresentationSetting.ActualResultCombi), results);
        }

        public override void UpdateViewResultMNKappaDiagram(ISingleCheckSection section, IResultInSectionProvider results)
        {
            UpdateViewResultOneCombi(section, GetMNKappaDiagramResultForDocument(section, results), results);
        }

        /// <summary>
        /// Draws the combination of a result that is shown as a whole; a result that is not there
        /// (not calculated, or not checked for SIA) clears the view.
        /// </summary>
        private void UpdateViewResultOneCombi(ISingleCheckSection section, GALVENO.Results.Checks.IResultCheckBase result, IResultInSectionProvider results)
        {
            IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
            if (result == null || reinfSection == null || results == null)
            {
                UpdateViewNullResults(section, false);
                return;
            }

            // Here GetResOneCombiBaseForScene is called without a combination choice or
            // presentation type.
            IResOneCombiBase resultOneCombi = GetResOneCombiBaseForScene(result, section);
            UpdateViewResultInMode(section, resultOneCombi, reinfSection, GetResListChecks(results), true, true);
        }

        /// <summary>
        /// Always false for SIA, which also makes the M-N-kappa parts of CanCalculationBySetup
        /// false.
        /// </summary>
        public override bool IsCheckMNKappadiagramAvailable(ISingleCheckSection section)
        {
            return false;
        }

        /// <summary>
        /// Deflection is offered for beams and one-way slabs that are not staged. Without the
        /// GRCSmodul functionality it is also switched off when the member's deflection check type
        /// is Basic. Example: a non-staged beam with Basic type gives false without GRCSmodul and
        /// true with it.
        /// </summary>
        public override bool IsCheckDeflectionAvailable(ISingleCheckSection section)
        {
            IConcreteMemberData memberData = section.CheckMember.GetAttribute<IConcreteMemberData>();
            
            bool res = (memberData.MemberType == MemberType.Beam || memberData.MemberType == MemberType.OneWaySlab) && ! (section is IStagedSection);
            if (!Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.GRCSmodul) &&
                memberData.GetCalculationSetup().SLSBeamDeflectionCheck == DeflectionCheckType.Basic)
            {
                res = false;
            }
            return res;
        }

        public override bool IsCheckFatigueAvailable()
        {
            // Not implement
            return false;
        }

        public override bool IsCheckFireResistanceAvailable()
        {
            // Not implement
            return false;
        }

        /// <summary>
        /// Brittle failure is offered only for staged sections; with checkTendon it also needs a
        /// tendon in the reinforced section. Example: a staged section without tendons gives true
        /// for checkTendon false and false for true.
        /// </summary>
        public override bool IsCheckBrittleFailureAvailable(ISingleCheckSection section, bool checkTendon)
        {
            if (section is IStagedSection)
            {
                if (!checkTendon)
                return true;

                return (section.ReinfSection.ExistTendon());
            }
            return false;

        }

        public override bool IsCheckShearAvailable(ISingleCheckSection section)
        {
            return true;
        }

        /// <summary>
        /// Torsion is off for StandardSlab sections and for one-way slab members; every other
        /// section is offered.
        /// </summary>
        public override bool IsCheckTorsionAvailable(ISingleCheckSection section)
        {
            if (section is StandardSlab)
                return false;

            return section.CheckMember.GetAttribute<IConcreteMemberData>().MemberType != MemberType.OneWaySlab;
        }

        public override bool IsCheckInteractionAvailable(ISingleCheckSection section)
        {
            return true;
        }

        public override bool IsCheckStressLimitationAvailable(ISingleCheckSection section)
        {
            return false;
        }

        public override bool IsCheckCrackWidthAvailable(ISingleCheckSection section)
        {
            return true;
        }

        public override bool IsCheckStiffnessAvailable(ISingleCheckSection section)
        {
            // Stiffness is offered for every section except StandardSlab.
            return !(section is StandardSlab);
        }

        public override bool IsCheckDetailingAvailable(ISingleCheckSection section)
        {
            return true;
        }

        public override bool IsCheckSLSAvailable(ISingleCheckSection section)
        {
            return true;
        }

        /// <summary>
        /// Without concrete member data the answer is false; otherwise
        /// IsRedistributionReductionAvailable decides.
        /// </summary>
        public override bool IsRedistAndReductAvailable(ISingleCheckSection section)
        {
            IConcreteMemberData memberData = section.CheckMember.GetAttribute<IConcreteMemberData>();

            if (memberData != null)
                return IsRedistributionReductionAvailable(memberData);
            
            return false;
        }


        public override bool IsImportTendonAvailable()
        {
            return false;
        }

        /// <summary>
        /// Opens the preview that fits the type of a single-combination result, using the same
        /// names that IsActiveViewConcreteResult returns; a null result or any other type opens
        /// nothing. The response case tests IResULSCheckResponseOneCombi, the other cases the SIA
        /// types.
        /// </summary>
        public override void PresentSingleResultPreview(GALVENO.Results.Checks.IResultCheckBase result)
        {
            if (result == null)
                return;

            if (result is IResULSCheckResponseOneCombi)
            {
                this.ViewModel.PresentSingleResultPreview("UlsCheckResponse");
            }
            else if (result is ResULSDiagramCapacityOneCombiSIA)
            {
                this.ViewModel.PresentSingleResultPreview("UlsCheckDiagram");
            }
            else if (result is IResULSInteractionOneCombiSIA)
            {
                this.ViewModel.PresentSingleResultPreview("UlsCheckInteraction");
            }
            else if (result is IResSLSCrackWidthOneCombiSIA)
            {
                this.ViewModel.PresentSingleResultPreview("SlsCheckCrackWidth");
            }
            else if (result is IResULSDetailingOneCombiSIA)
            {
                this.ViewModel.PresentSingleResultPreview("UlsDetailing");
            }
            else if (result is IResULSShearOneCombiSIA)
            {
                this.ViewModel.PresentSingleResultPreview("UlsCheckShear");
            }

        }

        /// <summary>
        /// Retrun value - is run check available - check if exist member - and call other method approptiated with test setup
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        public override bool CanCalculation(ConcServicePresentStateEnum arg)
        {
            if (SelectedSingleCheckSection == null)
                return false;

            if (SelectedSingleCheckSection.CheckMember == null)
                return false;

            IConcreteMemberData memberData;

            // The member data is fetched only to require that the member has concrete member data;
            // CanCalculationBySetup repeats these section and member checks.
            if (!SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>(out memberData))
                return false;

            // Check - not nechanical calculate part
            bool canNotInCalculation = (ViewModel.CurrentCalculationStatus != GALVENO.ServiceTypes.CalculationControl.CalculationStatus.ProcessingCalculation);

            // Check setup
            if (CanCalculationBySetup(arg))
                return canNotInCalculation;

            // Reached when the setup does not allow the requested state; when it does, the answer
            // is true only while no calculation is being processed.
            return false;
        }

        /// <summary>
        /// Detection if calc. available according test of document settings
        /// </summary>
        /// <param name="arg"></param>
        /// <returns></returns>
        public override bool CanCalculationBySetup(ConcServicePresentStateEnum arg)
        {
            if (SelectedSingleCheckSection == null)
                return false;

            if (SelectedSingleCheckSection.CheckMember == null)
                return false;

            IConcreteMemberData memberData;

            if (!SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>(out memberData))
                return false;

            // The member data is taken as SIA member data, and the flags of its calculation setup
            // decide each state below.
            ICalculationSetupSIA calcCB = (memberData as IConcreteMemberDataSIA).CalculationSetup;

            switch (arg)
            {
                // All checks and results
                case ConcServicePresentStateEnum.SectionCheck:
                // The section check and all results are always allowed, whatever the flags say.
                case ConcServicePresentStateEnum.AllResults:
                    return true;
                case ConcServicePresentStateEnum.UlsCheck:
                    // The single | on bool values is a logical OR that evaluates every flag; any
                    // one ULS flag that is on enables the ULS check.
                    return calcCB.ULSdiagram | calcCB.ULSShear | calcCB.ULSTorsion | calcCB.ULSInteraction | calcCB.ULSdiagramTwoWaySlab | calcCB.ULSShearTwoWaySlab;
                case ConcServicePresentStateEnum.SlsCheck:
                    // Deflection and brittle failure count only when their flag is on and the
                    // section also allows that check; a staged beam with only SLSdeflections on
                    // gives false.
                    return calcCB.SLScrack | calcCB.SLSstressLimitation | (calcCB.SLSdeflections && IsCheckDeflectionAvailable(SelectedSingleCheckSection)) 
                        | calcCB.SLScrackTwoWaySlab | calcCB.SLSstressLimitationTwoWaySlab
                        | (calcCB.SLSBrittleFailure && IsCheckBrittleFailureAvailable(SelectedSingleCheckSection, true));
                case ConcServicePresentStateEnum.SectionCheckDiagram:
                    // The section check diagram reads only ULSdiagram, not the two-way slab flag
                    // that the ULS diagram state also accepts.
                    return calcCB.ULSdiagram;
                case ConcServicePresentStateEnum.UlsCheckDiagram:
                    return calcCB.ULSdiagram | calcCB.ULSdiagramTwoWaySlab;
                case ConcServicePresentStateEnum.UlsCheckResponse:
                    return calcCB.ULSresponse | calcCB.ULSresponseTwoWaySlab;
                case ConcServicePresentStateEnum.UlsCheckShear:
                    return calcCB.ULSShear | calcCB.ULSShearTwoWaySlab;
                case ConcServicePresentStateEnum.UlsCheckTorsion:
                    return calcCB.ULSTorsion;
                case ConcServicePresentStateEnum.UlsCheckInteraction:
                    return (calcCB.ULSInteraction | calcCB.ULSInteractionTwoWaySlab);
                case ConcServicePresentStateEnum.SlsCheckCrackWidth:
                    return calcCB.SLScrack | calcCB.SLScrackTwoWaySlab;
                case ConcServicePresentStateEnum.SlsCheckStiffness:
                    return calcCB.SLSstiffnesses;
                case ConcServicePresentStateEnum.SlsCheckDeflections:
                    return  calcCB.SLSdeflections && IsCheckDeflectionAvailable(SelectedSingleCheckSection);
                case ConcServicePresentStateEnum.SlsCheckBrittleFailure:
                    return calcCB.SLSBrittleFailure && IsCheckBrittleFailureAvailable(SelectedSingleCheckSection, true);
                case ConcServicePresentStateEnum.UlsDetailing:
                    return calcCB.Detailing | calcCB.DetailingTwoWaySlab;
                case ConcServicePresentStateEnum.ColumnLoads:
                case ConcServicePresentStateEnum.BeamLoads:
                    return true;
                case ConcServicePresentStateEnum.CheckAll:
                    return true;
                case ConcServicePresentStateEnum.AdvancedAnalysis:
                    // M-N-kappa never counts for SIA, because IsCheckMNKappadiagramAvailable
                    // returns false, so the response and stiffness flags decide.
                    return calcCB.ULSresponse | calcCB.ULSresponseTwoWaySlab | calcCB.SLSstiffnesses | (calcCB.MNKappaDiagram && IsCheckMNKappadiagramAvailable(SelectedSingleCheckSection));
                case ConcServicePresentStateEnum.CrossSectionCharacteristics:
                    return calcCB.CrossSectionCharacteristics;
                case ConcServicePresentStateEnum.ConcreteCover:
                    return calcCB.ConcreteCover;
                case ConcServicePresentStateEnum.CreepAndShrinkage:
                    return calcCB.CreepAndShrinkage;
                case ConcServicePresentStateEnum.LinearStress:
                    return calcCB.LinearStress;
                case ConcServicePresentStateEnum.CheckFatigue:
                    return calcCB.Fatigue;
                case ConcServicePresentStateEnum.LongTermLosses:
                    return calcCB.LongTermLosses;
                case ConcServicePresentStateEnum.DesignReinforcement:
                    return calcCB.DesignReinforcement;
                case ConcServicePresentStateEnum.InitialStateOfCrossSection:
                    return calcCB.InitialStateOfCrossSection;
                case ConcServicePresentStateEnum.Redistribution:
                    return calcCB.Redistribution;
                case ConcServicePresentStateEnum.StateOfCrossSection:
                    return calcCB.StateOfCrossSection;
                case ConcServicePresentStateEnum.SlsCheckStressLimitation:
                    return calcCB.SLSstressLimitation | calcCB.SLSstressLimitationTwoWaySlab;
                case ConcServicePresentStateEnum.MNKappaDiagram:
                    return calcCB.MNKappaDiagram && IsCheckMNKappadiagramAvailable(SelectedSingleCheckSection);
                case ConcServicePresentStateEnum.FireResistance:
                    return calcCB.FireResistance;
                default:
                    // Any state not listed cannot be calculated.
                    return false;
            }
        }

        /// <summary>
        /// Checks whether a tagged single-combination result belongs to the result state shown now.
        /// On a match the result is stored as ActSelectedResULSCheckResponse, for each of the six
        /// types and not only for the response, and result gets the preview name. With no match
        /// result is an empty string and the selection is unchanged.
        /// </summary>
        public override bool IsActiveViewConcreteResult(object tag, out object result)
        {
            ConcServicePresentStateEnum actualState = this.ViewModel.ResultsControlerState;
            result = string.Empty;
            if (tag is GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResULSCheckResponseOneCombiSIA && actualState == ConcServicePresentStateEnum.UlsCheckResponse)
            {
                ActSelectedResULSCheckResponse = tag as ResULSCheckResponseOneCombiSIA;
                result = "UlsCheckResponse";
                return true;
            }
            if (tag is GALVENO.Services.Concrete.ServicePoint.Results.SIA.ResULSDiagramCapacityOneCombiSIA && actualState == ConcServicePresentStateEnum.UlsCheckDiagram)
            {
                ActSelectedResULSCheckResponse = tag as ResULSDiagramCapacityOneCombiSIA;
                result = "UlsCheckDiagram";
                return true;
            }
            if (tag is GALVENO.Services.Concrete.ServicePoint.Results.SIA.IResULSShearOneCombiSIA && actualState == ConcServicePresentStateEnum.UlsCheckShear)
            {
                ActSelectedResULSCheckResponse = tag as IResULSShearOneCombiSIA;
                result = "UlsCheckShear";
                return true;
            }
            if (tag is GALVENO.Services.Concrete.ServicePoint.Results.SIA.IResULSInteractionOneCombiSIA && actualState == ConcServicePresentStateEnum.UlsCheckInteraction)
            {
                ActSelectedResULSCheckResponse = tag as IResULSInteractionOneCombiSIA;
                result = "UlsCheckInteraction";
                return true;
            }
            if (tag is GALVENO.Services.Concrete.ServicePoint.Results.SIA.IResSLSCrackWidthOneCombiSIA && actualState == ConcServicePresentStateEnum.SlsCheckCrackWidth)
            {
                ActSelectedResULSCheckResponse = tag as IResSLSCrackWidthOneCombiSIA;
                result = "SlsCheckCrackWidth";
                return true;
            }
            if (tag is GALVENO.Services.Concrete.ServicePoint.Results.SIA.IResULSDetailingOneCombiSIA && actualState == ConcServicePresentStateEnum.UlsDetailing)
            {
                ActSelectedResULSCheckResponse = tag as IResULSDetailingOneCombiSIA;
                result = "UlsDetailing";
                return true;
            }
            return false;
        }

        public override IConcSectionCalcService GetChecksController()
        {
            // A new SIA checks controller is created on every call.
            return new CalculationControllerSIA();
        }

        public override IConcSectionCalcService GetDesignController()
        {
            // A new SIA design controller is created on every call.
            return new DesignControllerSIA();
        }
        /// <summary>
        /// Design is offered only for IStandardSection sections whose member is a beam or one-way
        /// slab; GetConcreteCalcManager additionally excludes selections with staged sections.
        /// </summary>
        public override bool IsDesignAvailable(ISingleCheckSection section)
        {
            if (section is IStandardSection)
            {
                MemberType memberType = section.CheckMember.GetAttribute<IConcreteMemberData>().MemberType;
                if (memberType == MemberType.Beam || memberType == MemberType.OneWaySlab)
                    return true;
            }
            return false;
        }

        /// <summary>
        /// Builds the SIA long-term losses and initial-state calculators on the view model's
        /// ModelFactory as it stands at the call, and lets SectionUpdater update the sections with
        /// them. The losses calculator is passed both as a delegate to CalculateInAllTimes and as
        /// the object itself.
        /// </summary>
        public override void UpdateSections(IEnumerable<ISingleCheckSection> sections)
        {
            LongtermLossesSIA longtermLossesCalc = new LongtermLossesSIA(this.Project.ConcreteSetup as IConcSetupSIA, this.ViewModel.Project.ProjectDataConcrete as IProjectDataConcreteSIA, this.ViewModel.Project.ProjectData, this.ViewModel.ModelFactory);
            InitialStateOfCSSSIA initialStateOfCSSCalc = new InitialStateOfCSSSIA(this.Project.ConcreteSetup as IConcSetupSIA, this.ViewModel.Project.ProjectDataConcrete as IProjectDataConcreteSIA, ViewModel.Project.ProjectData, ViewModel.ModelFactory);
            GALVENO.Concrete.SingleCheckProject.SectionUpdater.UpdateSections(sections, this.Project.ProjectResults, Project.ProjectDataConcrete, ViewModel.Project.ProjectData, Project.ConcreteSetup, Project.RcsModeler, ViewModel.ModelFactory,
                                                    new Func<CalculationInputParam, IList<double>, IResultCheckBase>(longtermLossesCalc.CalculateInAllTimes), longtermLossesCalc,
                                                    new Func<CalculationInputParam, IList<double>, TypeOfInitialstateOfCSS, IResultCheckBase>(initialStateOfCSSCalc.CalculateInAllTimes));
        }


        /// <summary>
        /// Same as UpdateSections for one section, which is handed on as ISectionBase.
        /// </summary>
        public override void UpdateLoads(ISingleCheckSection section)
        {
            LongtermLossesSIA longtermLossesCalc = new LongtermLossesSIA(this.Project.ConcreteSetup as IConcSetupSIA, this.ViewModel.Project.ProjectDataConcrete as IProjectDataConcreteSIA, this.ViewModel.Project.ProjectData, this.ViewModel.ModelFactory);
            InitialStateOfCSSSIA initialStateOfCSSCalc = new InitialStateOfCSSSIA(this.Project.ConcreteSetup as IConcSetupSIA, this.ViewModel.Project.ProjectDataConcrete as IProjectDataConcreteSIA, ViewModel.Project.ProjectData, ViewModel.ModelFactory);
            SectionUpdater.UpdateLoads(section as ISectionBase, this.Project.ProjectResults, Project.ProjectDataConcrete, ViewModel.Project.ProjectData, Project.ConcreteSetup, ViewModel.Project.RcsModeler, ViewModel.ModelFactory,
                                                    new Func<CalculationInputParam, IList<double>, IResultCheckBase>(longtermLossesCalc.CalculateInAllTimes), longtermLossesCalc,
                                                    new Func<CalculationInputParam, IList<double>, TypeOfInitialstateOfCSS, IResultCheckBase>(initialStateOfCSSCalc.CalculateInAllTimes));
        }

        public override object GetProjectData()
        {
            return this.GetProjectDataViewModel();
        }

        /// <summary>
        /// Holds the view model returned by GetViewModelCalculationSetup; null until the first
        /// call.
        /// </summary>
        private CalculationSetupDataSIAVM calculationSetupVM;

        /// <summary>
        /// The view model of the calculation setup of the selected section's member. It is kept while
        /// the member keeps its setup, so what the user chose in it (the annex ...) stays.
        /// </summary>
        public override object GetViewModelCalculationSetup()
        {
            // The setup is compared by reference with the one the cached view model wraps, so
            // selecting another member, or a member whose setup object was replaced, makes a new
            // view model.
            MemberDataCalculationSetup setup = SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>().GetCalculationSetup() as MemberDataCalculationSetup;
            if (this.calculationSetupVM == null || this.calculationSetupVM.MemberDataCalculationSetupVM != setup)
            {
                this.calculationSetupVM = new CalculationSetupDataSIAVM(setup, Project.RcsModeler);
            }

            return this.calculationSetupVM;
        }

        /// <summary>Lets the action hear the changes of the selected section's calculation setup.</summary>
        public override void ConnectEventOnSetup(Action<object, System.ComponentModel.PropertyChangedEventArgs> action)
        {
            // Only a setup that raises PropertyChanged is connected; otherwise nothing happens.
            // The handler wraps the action, and DisconnectEventOnSetup removes it only when given
            // the same action while the same section is selected.
            if (SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>().GetCalculationSetup() is System.ComponentModel.INotifyPropertyChanged setup)
            {
                setup.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(action);
            }
        }

        /// <summary>Stops the action hearing the changes of the selected section's calculation setup.</summary>
        public override void DisconnectEventOnSetup(Action<object, System.ComponentModel.PropertyChangedEventArgs> action)
        {
            // A handler built from the same action instance compares equal to the one added, so
            // removal works; a setup of another section keeps its handler.
            if (SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>().GetCalculationSetup() is System.ComponentModel.INotifyPropertyChanged setup)
            {
                setup.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(action);
            }
        }

        public override object GetViewModelMemberData()
        {
            // A new member data view model is created on every call, so nothing is cached between
            // calls.
            return new ConcreteMemberDataBaseSIAVM(SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>(), Project.RcsModeler);
        }

        public override object GetMemberDataControl()
        {
            // The panel gets a fresh member data view model as its DataContext.
            var panel = new ConcreteMemberDataSIAControl();
            panel.DataContext = GetViewModelMemberData();
            return panel;
        }

        public override object GetColumnData()
        {
            // Returns a new advanced SIA column view model for column members and null for every
            // other member type.
            if (SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>().MemberType== MemberType.Column)
                return new ColumnDataSIAAdvancedVM(SelectedSingleCheckSection.ReinfSection, SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>() as IConcreteMemberDataSIA,SelectedSingleCheckSection.DesignMemberSpanIndex, Project.ResultPresentationSetting, this.Project.RcsModeler);

            return null;
        }

        public override object GetColumnDataControl()
        {
            var item = GetColumnData();
            if (item != null)
            {
                ColumnDataSIAAdvancedControl panel = new ColumnDataSIAAdvancedControl();
                panel.DataContext = item;
                // The scene control inside the embedded column data control is collapsed in this
                // panel.
                panel.columnDataSIAControl1.SceneControl2D.Visibility = System.Windows.Visibility.Collapsed;
                return panel;
            }
            return null;
        }

        /// <summary>
        /// Returns advanced SIA beam data only for standard sections of beam or one-way slab
        /// members; staged sections and other member types get null.
        /// </summary>
        public override object GetBeamData()
        {
            IConcreteMemberData concreteMemberData = SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>();
            if (concreteMemberData.MemberType == MemberType.Beam || concreteMemberData.MemberType == MemberType.OneWaySlab)
            {
                if (SelectedSingleCheckSection is IStandardSection)
                    return new BeamDataSIAAdvanced(SelectedSingleCheckSection.ReinfSection, SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>() as IConcreteMemberDataSIA, SelectedSingleCheckSection.DesignMemberSpanIndex, Project.ResultPresentationSetting, this.Project.RcsModeler);
            }
            return null;
        }

        public override object GetBeamDataControl()
        {
            var item = GetBeamData();
            if (item != null)
            {
                BeamDataSIAControlAdvanced panel = new BeamDataSIAControlAdvanced();
                panel.DataContext = item;
                // The scene control inside the embedded beam data control is collapsed in this
                // panel.
                panel.beamDataSIAControl1.SceneControl2D.Visibility = System.Windows.Visibility.Collapsed;
                return panel;
            }
            return null;
        }

        /// <summary>
        /// SIA offers no wall or slab data view models or controls, so these four methods return
        /// null.
        /// </summary>
        public override object GetWallData()
        {
            return null;
        }

        public override object GetWallDataControl()
        {
            return null;
        }

        public override object GetSlabData()
        {
            return null;
        }

        public override object GetSlabDataControl()
        {
            return null;
        }

        /// <summary>
        /// The calculation setup for the protocol settings comes from GetViewModelCalculationSetup,
        /// so it is the cached view model's setup; the name is not editable and 2D member results
        /// are shown for two-way slab sections.
        /// </summary>
        public override object GetProtocolSettingsSectionControl(Unity.IUnityContainer container)
        {
            return new GALVENO.UI.Concrete.ServicePoint.Presenters.ProtocolSettingsSectionControlSIA()
            {
                CalcSectSetup = (GetViewModelCalculationSetup() as CalculationSetupDataVM).MemberDataCalculationSetupVM as GALVENO.Services.MemberData.Concrete.SIA.ICalculationSetupSIA,
                Container = container,
                NameEditable = false,
                Show2DMemberResults = SelectedSingleCheckSection.ReinfSection.TwoWaySlabSection()
            };
        }

        public override GALVENO.Concrete.SingleCheckProject.Protocol.ISectionDocumentSetting CreateNewSectionDocumentSetting()
        {
            // A new SIA section document setting is created on every call.
            return new SectionDocumentSettingSIA();
        }

        /// <summary>
        /// Gives the member SIA concrete member data, adding a new ConcreteMemberDataSIA when it
        /// has none. Existing data is reset too: it gets a clone of the project's exposure classes,
        /// the member type, and setup settings updated for that type. The member type is set before
        /// the setup update runs.
        /// </summary>
        public override object GetNewMemberData(ref GALVENO.StructModel.Structure.ICheckMember member, GALVENO.StructModel.Structure.MemberType memberType)
        {
            IConcreteMemberData memData = member.GetAttribute<IConcreteMemberData>();
            if (memData == null)
            {
                memData = new ConcreteMemberDataSIA();
                member.AddAttribute(memData);
            }

            (memData as IConcreteMemberDataSIA).ExposureClassesData = (Project.ProjectDataConcrete as IProjectDataConcreteSIA).ExposureClassesData.Clone() as IExposureClassesDataSIA;
            memData.MemberType = memberType;
            (memData as IConcreteMemberDataSIA).CalculationSetup.UpdateSettingAccMember(memberType);

            return memData;
        }

        /// <summary>
        /// Test Redistribution and reduction for beam 
        /// </summary>
        /// <param name="memberData"></param>
        /// <returns></returns>
        internal override bool IsRedistributionReductionAvailable(IConcreteMemberData memberData)
        {
            // return if license are not available for Redistr. and reduction
            object obj;
            // Each of the five values starts at 0 and keeps 0 when its key is missing or holds
            // null, so one missing value makes the method return false.
            uint tmpMomentInc = 0;
            if (DE.Instance.Data.TryGetValue((int)eDataRScanner.momentRedist1019, out obj))
            {
                if (obj != null)
                    tmpMomentInc = ((uint)obj);
            }
            uint tmpMomentDec = 0;

            if (DE.Instance.Data.TryGetValue((int)eDataRScanner.momentRedist1033, out obj))
            {
                if (obj != null)
                    tmpMomentDec = ((uint)obj);
            }

            uint tmpShearUsl1 = 0;
            if (DE.Instance.Data.TryGetValue((int)eDataRScanner.shearForceRedist1037, out obj))
            {
                if (obj != null)
                    tmpShearUsl1 = (uint)obj;
            }

            uint tmpShearUsl2 = 0;
            if (DE.Instance.Data.TryGetValue((int)eDataRScanner.shearForceRedist1041, out obj))
            {
                if (obj != null)
                    tmpShearUsl2 = (uint)obj;
            }

            uint tmpShearUslMax = 0;
            if (DE.Instance.Data.TryGetValue((int)eDataRScanner.shearForceRedist1046, out obj))
            {
                if (obj != null)
                    tmpShearUslMax = (uint)obj;
            } 

            // Only when all five values are above zero is the member data looked at; it must be
            // SIA data that has ReductionData.
            if (tmpMomentInc > 0 && tmpMomentDec > 0 && tmpShearUsl1 > 0 && tmpShearUsl2 > 0 && tmpShearUslMax > 0)
            {
                IConcreteMemberDataSIA cmdata = memberData as IConcreteMemberDataSIA;
                if (cmdata != null && cmdata.ReductionData != null)
                {
                    // Redistribution and Reduction features are planned for beams only !!
                    if (cmdata.MemberType == MemberType.Beam || cmdata.MemberType == MemberType.OneWaySlab)
                    {
                        // Any one of the four reduction options turned on is enough; all four off
                        // gives false.
                        return cmdata.ReductionData.MomentRedistribution || cmdata.ReductionData.MomentReduction || cmdata.ReductionData.ShearForceReduction || cmdata.ReductionData.ShearCheckLimit;
                    }
                }
            }

            return false;
         }

         /// <summary>
         /// Create reinforced section with effective shear css
         /// </summary>
         /// <param name="container"></param>
        public override void CreateEffShearCss(IUnityContainer container)
        {
            // The creator is filled from the real reinforced section and edited in a modal
            // property dialog; changes are applied only when the dialog returns true, and
            // cancelling leaves everything unchanged.
            var tmp = new ReinfCreatorEffShearCssSIA();

            IReinforcedSection reinfSection = SelectedSingleCheckSection.GetRealReinfSection(Project.ConcreteSetup);
            tmp.SetReinfSection(reinfSection, Project.ConcreteSetup);

            PropEditDialog propEdit = new PropEditDialog(this.Project.ContainerStorage, container, tmp, false, ViewModel.LimitValueProvider, Application.Current.MainWindow);
            if (propEdit.ShowDialog() == true)
            {
                // A missing SIA data attribute is created and added to the real reinforced
                // section.
                var attribute = SelectedSingleCheckSection.ReinfSection.GetAttribute<IReinfSectionDataSIA>();
                if (attribute == null)
                {
                    attribute = new ReinfSectionDataSIA();
                    reinfSection.AddAttribute(attribute);
                }
                // The alternative shear section is stored with the section's position in its zone,
                // which may be null.
                double? horizontalPosition = SelectedSingleCheckSection.GetPositionSectionInZone();
                attribute.SetAlternativeShearCss(tmp.ShearCssData, horizontalPosition);

                // Generated reinforced sections and the results of identical reinforced sections
                // are deleted and the view updated, so nothing shown still rests on the old shear
                // section.
                this.SelectedSingleCheckSection.ReinfSection.DeleteAllGeneratedReinfSection();
                this.ViewModel.DeleteResultsIdenticalReinfSection(SelectedSingleCheckSection.ReinfSection);
                this.ViewModel.UpdateView();
            }
        }

        /// <summary>
        /// Create reinforced section with effective stirrup for torsion
        /// </summary>
        /// <param name="container"></param>
        public override void CreateEffStirrupTorsion(IUnityContainer container)
        {
            // The torsion creator gets the section's LCS rotation and, when filled, the project's
            // default reinforcement material.
            ReinfCreatorEffStirrupForTorsionSIA tmp = new ReinfCreatorEffStirrupForTorsionSIA(ViewModel.SelectedSingleCheckSectionLcsRotation());

            IReinforcedSection reinfSection = SelectedSingleCheckSection.GetRealReinfSection(Project.ConcreteSetup);
            tmp.SetReinfSection(reinfSection, Project.ConcreteSetup, Project.ProjectDataConcrete.DefaultReinforcementMaterial);

            PropEditDialog propEdit = new PropEditDialog(this.Project.ContainerStorage, container, tmp, false, ViewModel.LimitValueProvider, Application.Current.MainWindow);
            if (propEdit.ShowDialog() == true)
            {
                var attribute = SelectedSingleCheckSection.ReinfSection.GetAttribute<IReinfSectionDataSIA>();
                if (attribute == null)
                {
                    attribute = new ReinfSectionDataSIA();
                    reinfSection.AddAttribute(attribute);
                }
                double? horizontalPosition = SelectedSingleCheckSection.GetPositionSectionInZone();
                // The method, data, vertexes and bar id of the effective torsion section are
                // stored together with the zone position.
                attribute.SetAlternativeTorsionCss(tmp.TorsionCssMethos, tmp.TorsionCssData, tmp.Vertexes, tmp.ReinfBarId, horizontalPosition);

                this.SelectedSingleCheckSection.ReinfSection.DeleteAllGeneratedReinfSection();
                this.ViewModel.DeleteResultsIdenticalReinfSection(reinfSection);
                this.ViewModel.UpdateView();
            }
        }

        /// <summary>
        /// Returns false only when a value is stored under the key and it is 0; no value or a null
        /// value gives true. Protection2D and ProtectionStage follow the same rule with their own
        /// keys.
        /// </summary>
        public override bool Protection1D()
        {
            object val;
            DE.Instance.Data.TryGetValue((int)eDataRScanner.bar1D1009, out val);

            if (val !=null && (uint)val < 1)
                return false;

            return true;
        }

        public override bool Protection2D()
        {
            object val;
            DE.Instance.Data.TryGetValue((int)eDataRScanner.solid2D1010, out val);

            if (val != null && (uint)val < 1)
                return false;

            return true;
        }

        public override bool ProtectionStage()
        {
            object val;
            DE.Instance.Data.TryGetValue((int)eDataRScanner.stage1011, out val);

            if (val != null && (uint)val < 1)
                return false;

            return true;
        }

        /// <summary>
        /// Create concrete calculation manager for the selected section
        /// </summary>
        /// <returns></returns>
        internal override ConcreteCalcManager GetConcreteCalcManager()
        {
            // The selection holds the sections that share the selected section's reinforced
            // section.
            ISectionSelection SectSel = GetSectionWithReinfSection(SelectedSingleCheckSection.ReinfSection);

            IReinforcedSectModelFactory modelFactory = this.ViewModel.GetModelFactory(SelectedSingleCheckSection);

            // The material diagram parameters are taken without a specific result.
            IMatDiagramConcreteParam diagramConreteParam = ViewModel.GetMatDiagramConcreteParam(SelectedSingleCheckSection, modelFactory);

            // Desing only for beams and slabs and StandardSection not containing StageSections
            bool designPossible = IsDesignAvailable(SelectedSingleCheckSection) && !SectSel.SelectedSections.Any(s => s is IStagedSection);
            // The sections of the selection are updated before the manager is built with them.
            // Design is possible only when IsDesignAvailable holds and no selected section is
            // staged.
            SectionUpdater.UpdateSections(Project, SectSel, null);
            // The manager also receives the model cache, whether GRCS checks are available for the
            // selected sections, and the view model's rebuild state.
            return new ConcreteCalcManagerSIA(Project.ConcreteSetup, modelFactory,
                                                  diagramConreteParam,
                                                  SectSel, Project.ProjectResults, Project.ProjectData, Project.ProjectDataConcrete,
                                                  ViewModel.ModelCache, designPossible, AreChecksInGrcsAvailable(SectSel.SelectedSections),
                                                  ViewModel.NecessaryRebuildProject(),ViewModel.RebuildRibbonButtonEnabled);
        }

        /// <summary>
        /// Calculates the concrete strength reduction data of the real reinforced section once. It
        /// runs only when the section has SIA data, the member is a column and the data is not yet
        /// calculated; in every other case nonconformities stays untouched.
        /// </summary>
        internal override void SetConcreteStrengthCssData(NonConformityInSection nonconformities)
        {
            IReinforcedSection reinfSection = SelectedSingleCheckSection.GetRealReinfSection(Project.ConcreteSetup);
            IReinfSectionDataSIA reinfSectionData;
            reinfSection.GetAttribute<IReinfSectionDataSIA>(out reinfSectionData);

            if (reinfSectionData != null)
            {
                var memberData = SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>();
                if (memberData.MemberType == MemberType.Column && !reinfSectionData.ConcreteStrengthCssData.IsCalculated)
                {

                    IReinforcedSectModelFactory modelFactory = this.ViewModel.GetModelFactory(SelectedSingleCheckSection);

                    IMatDiagramConcreteParam diagramConreteParam = ViewModel.GetMatDiagramConcreteParam(SelectedSingleCheckSection, modelFactory);

                    new ConcreteCalcManagerSIA(Project.ConcreteSetup, modelFactory,
                                                      diagramConreteParam).SetConcreteStrengthCssData(reinfSection, nonconformities);
                }
            }

        }
        /// <summary>
        /// Shows the concrete strength reduction data for editing. The data is first calculated
        /// when needed, collecting nonconformities for the dialog. On confirmation it is stored
        /// with the zone position, generated sections and the results of identical sections are
        /// deleted, and the view is updated.
        /// </summary>
        internal override void PresentConcreteStrenghtReductionFactor(IUnityContainer container)
        {
            IReinforcedSection reinfSection = SelectedSingleCheckSection.GetRealReinfSection(Project.ConcreteSetup);
            IReinfSectionDataSIA reinfSectionData;
            reinfSection.GetAttribute<IReinfSectionDataSIA>(out reinfSectionData);

            if (reinfSectionData != null)
            {
                MemberType memberType = SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>().MemberType;
                var nonconformities = new NonConformityInSection();
                SetConcreteStrengthCssData(nonconformities);
                AlternativeConcreteStrengthViewModel concCssData = new AlternativeConcreteStrengthViewModel(reinfSectionData.ConcreteStrengthCssData, memberType, nonconformities);
                
                PropEditDialog propEdit = new PropEditDialog(this.Project.ContainerStorage, container, concCssData, false, ViewModel.LimitValueProvider, Application.Current.MainWindow);
                if (propEdit.ShowDialog() == true)
                {
                    var attribute = SelectedSingleCheckSection.ReinfSection.GetAttribute<IReinfSectionDataSIA>();

                    if (attribute != null)
                    {
                        double? horizontalPosition = SelectedSingleCheckSection.GetPositionSectionInZone();
                        // The edited data object from the real section's attribute is stored into
                        // the attribute of the section's ReinfSection.
                        attribute.SetConcreteStrengthCssData(reinfSectionData.ConcreteStrengthCssData, horizontalPosition);

                        this.SelectedSingleCheckSection.ReinfSection.DeleteAllGeneratedReinfSection();
                    }

                    // Results are deleted and the view updated on confirmation even when the
                    // section's ReinfSection has no SIA attribute.
                    this.ViewModel.DeleteResultsIdenticalReinfSection(reinfSection, true);
                    this.ViewModel.UpdateView();
                }
            }

        }


        /// <summary>
        /// Resets the reduction data of the selected section's ReinfSection; without SIA data
        /// nothing happens, and neither results nor the view are touched here.
        /// </summary>
        internal override void ResetConcreteStrengthReductionFactor()
        {
            IReinfSectionDataSIA reinfSectionData;
            SelectedSingleCheckSection.ReinfSection.GetAttribute<IReinfSectionDataSIA>(out reinfSectionData);

            if (reinfSectionData != null)
            {
                reinfSectionData.ConcreteStrengthCssData.Reset();
            }
        }


        /// <summary>
        /// Minimal stirrup diameter, when fe is activated
        /// </summary>
        /// <param name="stirrupDiameter">Diameter of cross-section reinforcement</param>
        /// <returns></returns>
        public override double? MinStirrupDiameterOfMandrel(double stirrupDiameter)
        {
            // Null when the setup is not SIA or its first value is off. Otherwise a diameter of at
            // most 0.016, as judged by IsLesserOrEqual, gets the second value and a larger one
            // gets the third. Example: 0.012 gives Value2 and 0.020 gives Value3.
            IConcSetupSIA concSetupSIA = this.ViewModel.Project.ConcreteSetup as IConcSetupSIA;
            if (concSetupSIA != null)
            {
                Setup3Values<bool, double, double> tmpSetup = concSetupSIA.MinDiameterOfMandrel;
                if (!tmpSetup.Value1)
                    return null;

                return stirrupDiameter.IsLesserOrEqual(0.016) ? tmpSetup.Value2 : tmpSetup.Value3;
            }

            return null;
        }

        /// <summary>
        /// Maximal longitudinal shear reinforcement distance 
        /// </summary>
        /// <param name="reinfDiameter"></param>
        /// <param name="stirrupDiameter"></param>
        /// <param name="minCssDimension"></param>
        /// <param name="effHeight"></param>
        /// <param name="stirrupAngle"></param>
        /// <param name="memberType"></param>
        /// <returns></returns>
        public override double? MaxShearReinfDist(double reinfDiameter, double stirrupDiameter, double minCssDimension, double effHeight, double stirrupAngle, GALVENO.StructModel.Structure.MemberType memberType)
        {           
            // Columns take their distance from the setup's column rule with bar diameter and
            // smallest section dimension, regardless of the beam switch. Other members get null
            // when the beam switch is off, else stirrup diameter times the beam factor; the Min
            // with positive infinity leaves that product unchanged. Example: stirrup diameter 0.01
            // and factor 15 give 0.15.
            IConcSetupSIA concSetupSIA = this.ViewModel.Project.ConcreteSetup as IConcSetupSIA;
            if (concSetupSIA != null)
            {
                if (memberType == MemberType.Column)
                {
                    return concSetupSIA.GetMaxShearReinfDistColumn(reinfDiameter, minCssDimension);
                }

                if (!concSetupSIA.MaxShearReinfDistBeam.Value1)
                    return null;

                return System.Math.Min(stirrupDiameter * concSetupSIA.MaxShearReinfDistBeam.Value2, double.PositiveInfinity);
            }

            return null;
        }

        /// <summary>
        /// Return minimal distance between longitudinal reinforcement
        /// If the project set up codes customized distance is to be use minimum is also checked
        /// </summary>
        /// <param name="diameter">Longitudinal reinforcement diameter</param>
        /// <param name="concrete">Concrete</param>
        /// <returns>Minimal distance</returns>
        public override double? MinLongReinfDist(double diameter, IMaterial concrete, int numLayers)
        {
            // Returns the largest of the fixed minimum, the diameter times the second value and
            // the concrete's stone diameter times the third. Example: Value4 0.02, diameter 0.016
            // with factor 1 giving 0.016, and stone 0.032 with factor 1 giving 0.032 yield 0.032.
            // Null when the setup or concrete is not SIA.
            IConcSetupSIA concSetupSIA = this.ViewModel.Project.ConcreteSetup as IConcSetupSIA;
            if (concSetupSIA != null)
            { 
                IMatConcreteSIA concreteSIA = concrete as IMatConcreteSIA;
                if (concreteSIA != null)
                {
                    Setup4Values<bool, double, double, double> tmpSetup = concSetupSIA.MinLongReinfDist;
                    return System.Math.Max(System.Math.Max(tmpSetup.Value4, diameter * tmpSetup.Value2), concreteSIA.StoneDiameter * tmpSetup.Value3);
                }
            }

            return null;
        }

        public override double? MinAnchorageLengthShearReinf(double diameter)
        {
            // No minimum anchorage length of shear reinforcement is given for SIA.
            return null;
        }

        internal override void CreateStandardSectionExtremesFromTable(IUnityContainer container)
        {
            // The fire resistance part of the table is included only when the project data exists
            // and checks fire resistance.
            bool bFireResistance = Project?.ProjectData != null && Project.ProjectData.FireResistanceCheck;
            StandardSectionExtremesFromTableVM standardTableData = new StandardSectionExtremesFromTableVM(true, true, true, true, false, bFireResistance, SelectedCheckSection.Description);

            FillDataToExtremeTable(standardTableData);

            // The table is pre-filled from the section by FillDataToExtremeTable; the extremes are
            // created only when the dialog is confirmed.
            PropEditDialog propEdit = new PropEditDialog(this.Project.ContainerStorage, container, standardTableData, false, ViewModel.LimitValueProvider, Application.Current.MainWindow);
            if (propEdit.ShowDialog() == true)
            {
                CreateStandardSectionExtremesFromTable(standardTableData);
            }
        }

        internal override void CreateStandardSlabExtremesFromTable(IUnityContainer container)
        {
            bool bFireResistance = Project?.ProjectData != null && Project.ProjectData.FireResistanceCheck;
            // Two-way slab extremes use the same dialog pattern with the SIA country code;
            // confirming creates two-way slab extremes.
            TwoWaySlabSectionExtremesFromTableVM standardTableData = new TwoWaySlabSectionExtremesFromTableVM(CountryCode.SIA, true, false, bFireResistance, SelectedCheckSection.Description);

            FillDataToExtremeTable(standardTableData);

            PropEditDialog propEdit = new PropEditDialog(this.Project.ContainerStorage, container, standardTableData, false, ViewModel.LimitValueProvider, Application.Current.MainWindow);
            if (propEdit.ShowDialog() == true)
            {
                CreateTwoWaySlabSectionExtremesFromTable(standardTableData);
            }
        }

        /// <summary>
        /// Copies the export options into the concrete setup. The division is the export step times
        /// 1000, so 0.5 gives 500, and the 3D export plane selects the NMxMy check method while any
        /// other selects NM. Nothing changes when the setup is not an IConcSetup.
        /// </summary>
        internal override void SetPropertiesForIDExport(SetupPresenter presentSetup)
        {
            IConcSetup setup = this.ViewModel.Project.ConcreteSetup as IConcSetup;
            if(setup != null)
            {
                setup.InteractionDiagramDivision = presentSetup.NormalForceExportStep * 1000;
                setup.InteractionDiagramExportType = presentSetup.TypeExportDiagram == GALVENO.UI.Services.Concrete.ReinforcedSection.DiagramPlaneType.Export3D ? GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethod.NMxMy : GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethod.NM;
            }
        }
        /// <summary>
        /// Method returns ICheck for iteraction diagram calculation
        /// </summary>
        /// <returns></returns>
        internal override ICheck GetInteractionDiagramPointsCalculator()
        {
            // A new points calculator is built on the view model's current model factory on each
            // call.
            return new CalculateDiagramPointsSIA(Project.ConcreteSetup as IConcSetupSIA, Project.ProjectDataConcrete as IProjectDataConcreteSIA, this.ViewModel.Project.ProjectData, this.ViewModel.ModelFactory);
        }

        /// <summary>
        /// Opens the SIA code values dialog; returns true only when it was confirmed, and a null
        /// dialog result counts as false.
        /// </summary>
        internal override bool PresentConcreteSetup(IUnityContainer container)
        {
            CodeValuesPresenterSIAVM codeValue = new CodeValuesPresenterSIAVM(Project.ConcreteSetup, Project.RcsModeler);

            PropEditDialog e = new PropEditDialog(Project.ContainerStorage, container, codeValue, false, ViewModel.LimitValueProvider, Application.Current.MainWindow);
            return e.ShowDialog().GetValueOrDefault();
        }

        /// <summary>
        /// Lists the elastic-loss time intervals of the long-term losses result as its id and a
        /// "begin - end" text in days; the list is empty when there is no such result. Example: an
        /// interval from 28 to 365 days gives "28 - 365". The intervals must be a ResListChecks of
        /// ResTimeIntervalElasticLosses.
        /// </summary>
        public override List<ValueDescriptionPair> LongTermLossesTimeInterval(ISingleCheckSection section, IResultInSectionProvider results)
        {
            List<ValueDescriptionPair> timeIntervals = new List<ValueDescriptionPair>();
            if ((GetLongTermLossesResult(section, results) as ResActionStagesInSectionSIA)?.ResLongthermLosses is ResLongthermLosses resALL)
            {
                foreach (ResTimeIntervalElasticLosses resTime in (resALL.TimeIntervalsElasticLosses as ResListChecks).CombiResults)
                {
                    string desc = Conversions.SystemToDays(resTime.Time.BegTime).ToString() + " - " + Conversions.SystemToDays(resTime.Time.EndTime).ToString();
                    ValueDescriptionPair tmpbc = new ValueDescriptionPair(resTime.Id, desc);
                    timeIntervals.Add(tmpbc);
                }
            }
            return timeIntervals;
        }

        /// <summary>
        /// Pairs each combination's Id with its ExtremeName; a result that is not a ResListChecks,
        /// or has no combinations, gives an empty list.
        /// </summary>
        public override List<ValueDescriptionPair> CombinationList(ISingleCheckSection section, IResultCheckBase results)
        {
            List<ValueDescriptionPair> lst = new List<ValueDescriptionPair>();
            if (results is ResListChecks resLstChecks && resLstChecks.CombiResults != null)
            {
                foreach (var item in resLstChecks.CombiResults)
                {
                    ValueDescriptionPair tmpbc = new ValueDescriptionPair(item.Id, item.ExtremeName);
                    lst.Add(tmpbc);
                }
            }
            return lst;
        }

        internal override double GetDefaultBentUpDistance(IReinforcedSection reinfSection)
        {
            // The strut angle starts as the setup's Alpha and is replaced by the section's own
            // strut angle when GetStrutAngle returns true.
            double theta = (ViewModel.Project.ConcreteSetup as IConcSetupSIA).Alpha;
            IReinfSectionDataSIA reinfSectionData = reinfSection.GetAttribute<IReinfSectionDataSIA>();
            if (reinfSectionData != null)
            {
                double tmptheta = 0;
                if (reinfSectionData.GetStrutAngle(out tmptheta))
                {
                    theta = tmptheta;
                }
            }

            // The result is 0.8 times the section height times the sum of the cotangents of the
            // strut angle and of a fixed 45 degrees, whose cotangent is 1. Example: height 0.5 and
            // a strut angle of 45 degrees give 0.8 × 0.5 × 2 = 0.8.
            double beta = System.Math.PI / 4;
            return 0.8 * reinfSection.CrossSection.Bounds.Height * (
                    1 / System.Math.Tan(theta) + 
                    1 / System.Math.Tan(beta));
        }

        /// <summary>
        /// The flag lives on the SIA project concrete data, so it is shared by all sections of the
        /// project.
        /// </summary>
        internal override void SetDesignReinforcement(bool design)
        {
            (Project.ProjectDataConcrete as IProjectDataConcreteSIA).DesignReinforcement = design;
        }

        internal override bool GetDesignReinforcement()
        {
            return (Project.ProjectDataConcrete as IProjectDataConcreteSIA).DesignReinforcement;
        }

        internal override bool GetCodeStrutAngleOptimalization()
        {
            // False when the setup is not SIA; otherwise the first value of the strut angle
            // optimisation setting.
            IConcSetupSIA concSetupSIA = Project.ConcreteSetup as IConcSetupSIA;
            if (concSetupSIA == null)
                return false;

            return concSetupSIA.StrutAngleOptimalization.Value1;
        }

        /// <summary>
        /// Returns true only when the stored value changed; an equal value or a non-SIA setup gives
        /// false.
        /// </summary>
        internal override bool SetCodeStrutAngleOptimalization(bool value)
        {
            IConcSetupSIA concSetupSIA = Project.ConcreteSetup as IConcSetupSIA;
            if (concSetupSIA != null)
            {
                if(concSetupSIA.StrutAngleOptimalization.Value1 != value)
                {
                    concSetupSIA.StrutAngleOptimalization.Value1 = value;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Gives the setup's Alpha in radians, or 40 degrees converted to radians, about 0.698,
        /// when the setup is not SIA.
        /// </summary>
        internal override double GetCodeTheta()
        {
            IConcSetupSIA concSetupSIA = Project.ConcreteSetup as IConcSetupSIA;
            if (concSetupSIA == null)
                return Conversions.DegreesToRadians(40);

            return concSetupSIA.Alpha;
        }

        /// <summary>
        /// The comparison uses IsEqual, so a value close enough to the stored one counts as
        /// unchanged and returns false.
        /// </summary>
        internal override bool SetCodeTheta(double value)
        {
            IConcSetupSIA concSetupSIA = Project.ConcreteSetup as IConcSetupSIA;
            if (concSetupSIA != null)
            {
                if (!concSetupSIA.Alpha.IsEqual(value))
                {
                    concSetupSIA.Alpha = value;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// True only when the selected member has SIA data whose reduction data has ShearCheckLimit
        /// on.
        /// </summary>
        public override bool EnableLimitationCheck()
        {
            IConcreteMemberDataSIA concreteMemberData = this.ViewModel.SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>() as IConcreteMemberDataSIA;

            return concreteMemberData != null && concreteMemberData.ReductionData != null && concreteMemberData.ReductionData.ShearCheckLimit;
        }

        public override bool IsCheckLinearStressAvailable(ISingleCheckSection section)
        {
            // Linear stress is offered for every section.
            return true;
        }

        /// <summary>
        /// Draws the Betatt0 graph with three labelled h0 curves and X values shown in days. When a
        /// creep result exists, its time T and its Betatt0 value, 0 when missing, are marked as the
        /// user point.
        /// </summary>
        private static Scene2D DrawGraphBetaTT0(IResCreepSIA creepCoefficient)
        {
            Scene2D scene = new Scene2D();
            CI.Mathematics.Graph graph = GraphsSIA.GetGraphBetatt0();
            GraphSetup setup = new GraphSetup();
            setup.Header = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.GraphHeaderShrinkageSIA + " " + char.ConvertFromUtf32(946) + "(t-t0)[-]";
            setup.ConvertXValuesToDay = true;
            setup.AxisXLabel = "t-t0[d]";
            setup.AxisYLabel = char.ConvertFromUtf32(946) + "(t-t0)[-]";
            setup.CurvesSetting.Add(new CurveSetting(0, 0, "h0 = 100 mm"));
            setup.CurvesSetting.Add(new CurveSetting(1, 0.004, "h0 = 300 mm"));
            setup.CurvesSetting.Add(new CurveSetting(2, 0.001, "h0 = 600 mm"));

            if (creepCoefficient != null)
            {
                double time = creepCoefficient.T;
                double betaValue = 0;
                if (creepCoefficient.Betatt0.HasValue)
                    betaValue = creepCoefficient.Betatt0.Value;

                System.Windows.Point pointX = graph.GetPoint_X_axis(time);
                System.Windows.Point pointY = graph.GetPoint_Y_axis(betaValue);
                setup.UserValues.Add(new UserValueInGraph(pointX, pointY));
            }

            PresentGraphs.PresentGraph(scene, graph, setup);
            return scene;
        }

        /// <summary>
        /// Marks the shrinkage result's relative humidity against its Epscsinf value times 1000, so
        /// 0.0003 is plotted as 0.3 on the per-mille axis; a missing value is plotted as 0.
        /// </summary>
        private static Scene2D DrawGraphEpscsInf(ResShrinkageSIA resShrinkageSIA)
        {
            Scene2D scene = new Scene2D();
            CI.Mathematics.Graph graph = GraphsSIA.GetGraphEpscsInf();
            GraphSetup setup = new GraphSetup();
            setup.Header = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.GraphHeaderShrinkageSIA;
            setup.ConvertorX = new RelativeHumidityConverter();
            setup.AxisYLabel = char.ConvertFromUtf32(949) + "cs[‰]";
            setup.AxisXLabel = "RH[%]";
            setup.CurvesSetting.Add(new CurveSetting(0, 0, "fck = 20 MPa"));
            setup.CurvesSetting.Add(new CurveSetting(1, 0, "fck = 35 MPa"));
            setup.CurvesSetting.Add(new CurveSetting(2, 0, "fck = 50 MPa"));

            if (resShrinkageSIA != null)
            {
                double relativeHumidity = resShrinkageSIA.Rh;
                double epsValue = 0;
                if (resShrinkageSIA.Epscsinf.HasValue)
                    epsValue = resShrinkageSIA.Epscsinf.Value;

                System.Windows.Point pointX = graph.GetPoint_X_axis(relativeHumidity);
                System.Windows.Point pointY = graph.GetPoint_Y_axis(epsValue * 1000);
                setup.UserValues.Add(new UserValueInGraph(pointX, pointY));
            }

            setup.AxisXLabel = "RH[%]";
            PresentGraphs.PresentGraph(scene, graph, setup);
            return scene;
        }

        /// <summary>
        /// The graph depends on the cement class, so it is fetched only when a creep result exists;
        /// without one the graph stays null and only the header, for class N, is set before
        /// PresentGraph.
        /// </summary>
        private static Scene2D DrawGraphBetaT0(IResCreepSIA creepCoefficient)
        {
            Scene2D scene = new Scene2D();
            ConcCementClassSIA cementClass = ConcCementClassSIA.ClassN;
            GraphSetup setup = new GraphSetup();
            CI.Mathematics.Graph graph = null;
            string cementDescription;

            if (creepCoefficient != null)
            {
                cementClass = creepCoefficient.CementClass;
                graph = GraphsSIA.GetGraphBetat0(cementClass);
                double timeT0 = creepCoefficient.T0;
                double betaValue = creepCoefficient.Betat0.HasValue ? creepCoefficient.Betat0.Value : 0;
                System.Windows.Point pointX = graph.GetPoint_X_axis(timeT0);
                System.Windows.Point pointY = graph.GetPoint_Y_axis(betaValue);
                setup.UserValues.Add(new UserValueInGraph(pointX, pointY));
            }

            // ClassN gives the normal text and ClassS the slow text; any other class gets the
            // rapid hardening text.
            cementDescription = cementClass == ConcCementClassSIA.ClassN ? GALVENO.UI.Concrete.ServicePoint.Properties.Resources.GraphSIANormal : GALVENO.UI.Concrete.ServicePoint.Properties.Resources.GraphSIARapidHardenind;
            cementDescription = cementClass == ConcCementClassSIA.ClassS ? GALVENO.UI.Concrete.ServicePoint.Properties.Resources.GraphSIASlow : cementDescription;
            setup.Header = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.GraphHeaderCreepSIA + " " + char.ConvertFromUtf32(946) + "(t0)[-]\r" + cementDescription;
            setup.ConvertXValuesToDay = true;
            setup.AxisXLabel = "k" + char.ConvertFromUtf32(964) + " t0[d]";
            setup.AxisYLabel = char.ConvertFromUtf32(946) + "(t0)[-]";

            PresentGraphs.PresentGraph(scene, graph, setup);
            return scene;
        }

        /// <summary>
        /// Draws the stress limit over bar spacing for the combination's crack width requirements.
        /// With no combination, or with user-defined requirements, which show two message lines
        /// instead, no graph is drawn.
        /// </summary>
        private static Scene2D DrawGraphFigure31StressLimitsAsAFunctionOfBarSpacing(IResSLSCrackWidthOneCombiSIA resOneCombi)
        {
            Scene2D scene = new Scene2D();
            CI.Mathematics.Graph graph = null;

            if (resOneCombi != null)
            {
                if (resOneCombi.RequirementsSIA == CrackWidthRequirementsSIA.UserDefined)
                {
                    var message = new string[2] { GALVENO.UI.Concrete.ServicePoint.Properties.Resources.MessageSIAGraphFsdLine1, GALVENO.UI.Concrete.ServicePoint.Properties.Resources.MessageSIAGraphFsdLine2 };
                    ReinfSectionPresenter.PresentOnyString(scene, message);
                }
                else
                    graph = GraphsSIA.GetGraphFigure31(resOneCombi.RequirementsSIA);
            }

            if (graph != null)
            {
                GraphSetup setup = new GraphSetup();
                // Letter A is the default; Increased gives B and High gives C.
                string requirement = "A";
                if (resOneCombi.RequirementsSIA == CrackWidthRequirementsSIA.Increased)
                    requirement = "B";
                else if (resOneCombi.RequirementsSIA == CrackWidthRequirementsSIA.High)
                    requirement = "C";

                setup.Header = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.GraphHeaderSIA_Sigma + " " + requirement;
                setup.ConvertorX = new PLConverter();
                setup.ConvertorY = new StressConverter();

                if (resOneCombi.Distance.HasValue)
                {
                    // The user point uses the bar spacing capped at 0.3 together with the limit
                    // stress, and a missing distance adds no point. Example: 0.45 is plotted at
                    // 0.3 and 0.2 at 0.2.
                    if (resOneCombi.Distance.Value > 0.3)
                        setup.UserValues.Add(new UserValueInGraph(new System.Windows.Point(0.3, 0.3), new System.Windows.Point(resOneCombi.LimitStress, resOneCombi.LimitStress)));
                    else
                        setup.UserValues.Add(new UserValueInGraph(new System.Windows.Point(resOneCombi.Distance.Value, resOneCombi.Distance.Value), new System.Windows.Point(resOneCombi.LimitStress, resOneCombi.LimitStress)));
                }

                // Converting 1.0 with the "signOnly" parameter yields just the unit text for the
                // axis label.
                string unit = (string)setup.ConvertorX.Convert(1.0, typeof(double), "signOnly", null);
                setup.AxisXLabel = "s [" + unit + "]";
                unit = (string)setup.ConvertorY.Convert(1.0, typeof(double), "signOnly", null);
                setup.AxisYLabel = char.ConvertFromUtf32(963) + "s,adm [" + unit + "]";

                PresentGraphs.PresentGraph(scene, graph, setup);
            }

            return scene;
        }

        /// <summary>
        /// Chooses one or two FiRH graphs from h0 through GraphsSIA.GetTypeOfGraphs. An h0 at or
        /// beyond a listed value gets one graph, and an h0 between two listed values gets both
        /// neighbouring graphs side by side, the first using value A and the second value B.
        /// Without a creep result h0 and RH are 0.
        /// </summary>
        private static Scene2D DrawGraphFiRH(IResCreepSIA creepCoefficient)
        {
            Scene2D scene = new Scene2D();
            double h0 = 0;
            double relativeHumidity = 0;
            double? phiRhA = null;
            double? phiRhB = null;
            RelativeHumidityConverter humidityConverter = new RelativeHumidityConverter();

            if (creepCoefficient != null)
            {
                h0 = creepCoefficient.H0;
                relativeHumidity = creepCoefficient.Rh;
                phiRhA = creepCoefficient.GraphPhiRH_A;
                phiRhB = creepCoefficient.GraphPhiRH_B;
            }

            CI.Mathematics.Graph firstGraph = null;
            CI.Mathematics.Graph secondGraph = null;
            GraphSetup setup = new GraphSetup();
            setup.ConvertorX = humidityConverter;
            string secondHeader = string.Empty;
            // Points start at (0,0), so a missing phi value leaves the Y point there while the X
            // point still follows the humidity.
            System.Windows.Point firstPointX = new System.Windows.Point();
            System.Windows.Point firstPointY = new System.Windows.Point();
            System.Windows.Point secondPointX = new System.Windows.Point();
            System.Windows.Point secondPointY = new System.Windows.Point();

            switch (GraphsSIA.GetTypeOfGraphs(h0))
            {
                case FiGraphSegments.H0_100:
                case FiGraphSegments.BelowH0_100:
                    firstGraph = GraphsSIA.GetGraphFigure2FiRH_h0_100();
                    setup.Header = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.GraphHeaderCreepSIA + " " + char.ConvertFromUtf32(966) + "RH, h0 = 100 mm";
                    firstPointX = firstGraph.GetPoint_X_axis(relativeHumidity);
                    if (phiRhA.HasValue)
                        firstPointY = firstGraph.GetPoint_Y_axis(phiRhA.Value);
                    break;
                case FiGraphSegments.H0_300:
                    firstGraph = GraphsSIA.GetGraphFigure2FiRH_h0_300();
                    setup.Header = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.GraphHeaderCreepSIA + " " + char.ConvertFromUtf32(966) + "RH, h0 = 300 mm";
                    firstPointX = firstGraph.GetPoint_X_axis(relativeHumidity);
                    if (phiRhA.HasValue)
                        firstPointY = firstGraph.GetPoint_Y_axis(phiRhA.Value);
                    break;
                case FiGraphSegments.H0_600:
                case FiGraphSegments.AboveH0_600:
                    firstGraph = GraphsSIA.GetGraphFigure2FiRH_h0_600();
                    setup.Header = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.GraphHeaderCreepSIA + " " + char.ConvertFromUtf32(966) + "RH, h0 = 600 mm";
                    firstPointX = firstGraph.GetPoint_X_axis(relativeHumidity);
                    if (phiRhA.HasValue)
                        firstPointY = firstGraph.GetPoint_Y_axis(phiRhA.Value);
                    break;
                case FiGraphSegments.BetweenH0_100And300:
                    firstGraph = GraphsSIA.GetGraphFigure2FiRH_h0_100();
                    secondGraph = GraphsSIA.GetGraphFigure2FiRH_h0_300();
                    setup.Header = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.GraphHeaderCreepSIA + " " + char.ConvertFromUtf32(966) + "RH, h0 = 100 mm";
                    secondHeader = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.GraphHeaderCreepSIA + " " + char.ConvertFromUtf32(966) + "RH, h0 = 300 mm";
                    firstPointX = firstGraph.GetPoint_X_axis(relativeHumidity);
                    if (phiRhA.HasValue)
                        firstPointY = firstGraph.GetPoint_Y_axis(phiRhA.Value);
                    secondPointX = secondGraph.GetPoint_X_axis(relativeHumidity);
                    if (phiRhB.HasValue)
                        secondPointY = secondGraph.GetPoint_Y_axis(phiRhB.Value);
                    break;
                case FiGraphSegments.BetweenH0_300And600:
                    firstGraph = GraphsSIA.GetGraphFigure2FiRH_h0_300();
                    secondGraph = GraphsSIA.GetGraphFigure2FiRH_h0_600();
                    setup.Header = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.GraphHeaderCreepSIA + " " + char.ConvertFromUtf32(966) + "RH, h0 = 300 mm";
                    secondHeader = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.GraphHeaderCreepSIA + " " + char.ConvertFromUtf32(966) + "RH, h0 = 600 mm";
                    firstPointX = firstGraph.GetPoint_X_axis(relativeHumidity);
                    if (phiRhA.HasValue)
                        firstPointY = firstGraph.GetPoint_Y_axis(phiRhA.Value);
                    // The second X point is taken from the second graph, as in the other two-graph
                    // case.
                    secondPointX = secondGraph.GetPoint_X_axis(relativeHumidity);
                    if (phiRhB.HasValue)
                        secondPointY = secondGraph.GetPoint_Y_axis(phiRhB.Value);
                    break;
            }

            // The first user point is added whatever case was chosen.
            setup.UserValues.Add(new UserValueInGraph(firstPointX, firstPointY));

            StressConverter stressConverter = new StressConverter();
            string stressUnit = (string)stressConverter.Convert(1.0, typeof(double), "signOnly", null);
            setup.CurvesSetting.Add(new CurveSetting(0, 0, "fck <= 25 " + stressUnit));
            setup.CurvesSetting.Add(new CurveSetting(1, 0.004, "fck = 35 " + stressUnit));
            setup.CurvesSetting.Add(new CurveSetting(2, 0.001, "fck = 50 " + stressUnit));

            string humidityUnit = (string)humidityConverter.Convert(1.0, typeof(double), "signOnly", null);
            setup.AxisXLabel = "RH[" + humidityUnit + "]";
            setup.AxisYLabel = char.ConvertFromUtf32(966) + "RH[-]";

            // Both graphs are set only in the two between cases; the second setup is built from
            // the first and then gets its own converter, header and user point.
            if (firstGraph != null && secondGraph != null)
            {
                GraphSetup secondSetup = new GraphSetup(setup);
                secondSetup.ConvertorX = humidityConverter;
                secondSetup.Header = secondHeader;
                secondSetup.UserValues.Add(new UserValueInGraph(secondPointX, secondPointY));
                PresentGraphs.Present2Graphs(scene, firstGraph, secondGraph, setup, secondSetup);
            }
            else
            {
                PresentGraphs.PresentGraph(scene, firstGraph, setup);
            }

            return scene;
        }

        /// <summary>
        /// Plots the shrinkage result's humidity against EpscdInf as it is, without the factor 1000
        /// used for Epscsinf; a missing value is plotted as 0.
        /// </summary>
        private static Scene2D DrawGraphEpscdInf(ResShrinkageSIA resShrinkageSIA)
        {
            Scene2D scene = new Scene2D();
            CI.Mathematics.Graph graph = GraphsSIA.GetGraphEpscdInf();
            GraphSetup setup = new GraphSetup();
            setup.Header = "add graph name";
            setup.ConvertorX = new RelativeHumidityConverter();
            setup.AxisYLabel = char.ConvertFromUtf32(949) + "cs,inf[‰]";
            setup.AxisXLabel = "RH[%]";
            setup.CurvesSetting.Add(new CurveSetting(0, 0, "C20/25"));
            setup.CurvesSetting.Add(new CurveSetting(1, 0, "C50/60"));

            if (resShrinkageSIA != null)
            {
                double relativeHumidity = resShrinkageSIA.Rh;
                double epsValue = 0;
                if (resShrinkageSIA.EpscdInf.HasValue)
                    epsValue = resShrinkageSIA.EpscdInf.Value;

                System.Windows.Point pointX = graph.GetPoint_X_axis(relativeHumidity);
                System.Windows.Point pointY = graph.GetPoint_Y_axis(epsValue);
                setup.UserValues.Add(new UserValueInGraph(pointX, pointY));
            }

            setup.AxisXLabel = "RH[%]";
            PresentGraphs.PresentGraph(scene, graph, setup);
            return scene;
        }

        private static Scene2D DrawGraphBetaTTsRevision(ResShrinkageSIA resShrinkageSIA)
        {
            Scene2D scene = new Scene2D();
            CI.Mathematics.Graph graph = GraphsSIA.GetGraphBetatts_Revision();
            GraphSetup setup = new GraphSetup();
            setup.Header = GALVENO.UI.Concrete.ServicePoint.Properties.Resources.GraphHeaderShrinkageSIA + " " + char.ConvertFromUtf32(946) + "(t-ts)[-]";
            setup.ConvertXValuesToDay = true;
            setup.AxisXLabel = "t-ts[d]";
            setup.AxisYLabel = char.ConvertFromUtf32(946) + "(t-ts)[-]";
            setup.CurvesSetting.Add(new CurveSetting(0, 0, "h0 = 100 mm"));
            setup.CurvesSetting.Add(new CurveSetting(1, 0.004, "h0 = 200 mm"));
            setup.CurvesSetting.Add(new CurveSetting(2, 0.002, "h0 = 300 mm"));
            setup.CurvesSetting.Add(new CurveSetting(3, 0.001, "h0 = 500 mm"));

            if (resShrinkageSIA != null)
            {
                // The X value is the drying time T minus Ts, clamped at 0. Example: T 90 and Ts 7
                // give 83, and Ts later than T gives 0.
                double dryingTime = resShrinkageSIA.T - resShrinkageSIA.Ts;
                if (dryingTime < 0)
                    dryingTime = 0;

                double betaValue = 0;
                if (resShrinkageSIA.Betatts.HasValue)
                    betaValue = resShrinkageSIA.Betatts.Value;

                System.Windows.Point pointX = graph.GetPoint_X_axis(dryingTime);
                System.Windows.Point pointY = graph.GetPoint_Y_axis(betaValue);
                setup.UserValues.Add(new UserValueInGraph(pointX, pointY));
            }

            setup.AxisXLabel = " t-ts[d]";
            PresentGraphs.PresentGraph(scene, graph, setup);
            return scene;
        }

        private static Scene2D DrawGraphEpsca(ResShrinkageSIA resShrinkageSIA)
        {
            Scene2D scene = new Scene2D();
            CI.Mathematics.Graph graph = GraphsSIA.GetGraphEpsca();
            GraphSetup setup = new GraphSetup();
            setup.Header = "add graph name";
            setup.ConvertXValuesToDay = true;
            setup.AxisXLabel = "[d]";
            setup.AxisYLabel = char.ConvertFromUtf32(949) + "ca(t)[‰]";
            setup.CurvesSetting.Add(new CurveSetting(0, 0, "C50/60"));
            setup.CurvesSetting.Add(new CurveSetting(1, 0.004, "C40/50"));
            setup.CurvesSetting.Add(new CurveSetting(2, 0.002, "C30/37"));
            setup.CurvesSetting.Add(new CurveSetting(3, 0.001, "C20/25"));

            // The time is the result's T clamped at 0, and 0 without a result; a missing Epsca is
            // plotted as 0.
            double time = resShrinkageSIA != null ? resShrinkageSIA.T : 0;
            if (time < 0)
                time = 0;

            if (resShrinkageSIA != null)
            {
                double epsValue = 0;
                if (resShrinkageSIA.Epsca.HasValue)
                    epsValue = resShrinkageSIA.Epsca.Value;

                System.Windows.Point pointX = graph.GetPoint_X_axis(time);
                System.Windows.Point pointY = graph.GetPoint_Y_axis(epsValue);
                setup.UserValues.Add(new UserValueInGraph(pointX, pointY));
            }

            setup.AxisXLabel = "[d]";
            PresentGraphs.PresentGraph(scene, graph, setup);
            return scene;
        }
    }
}
