/*
 * Supplies the GFRP variant of the single-check section operations, so that the view model
 * fetches, draws and enables only the results that the GFRP calculation produces. The result
 * getters take the first result of a GFRP result type from the section's result provider and
 * narrow it to one combination through the check angle selected for the section. The
 * UpdateViewResult... methods call those getters, turn the result into one combination for the
 * scene, build a section model through the view model's factory and redraw the "concrResultView"
 * scene. CanCalculationBySetup maps each presentation state to flags of the member's GFRP
 * calculation setup, and CanCalculation adds that no calculation is running. InitializeCalculators
 * replaces the view model's model cache, model factory and calculator manager, which later calls
 * such as GetInteractionDiagramPointsCalculator and GetConcreteCalcManager read.
 */
using CI.Common;
using CI.CommonUI;
using GALVENO.Concrete.Calculations;
using GALVENO.Concrete.SDK.SetupState;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using CI.ConcreteResultsGFRP;
using GALVENO.ConcServicePresentation;
using GALVENO.ConcServicePresentation.ExportImport;
using GALVENO.ConcServicePresentation.MNKappaEnvelop;
using GALVENO.ConcServicePresentation.Presenters;
using CI.Construction;
using CI.Construction.View;
using CI.ControlLibraryWpf;
using CI.Mathematics;
using CI.ReinfSectPresenter;
using GALVENO.Results.Checks;
using GALVENO.Services.Concrete.ServicePoint.Results.GFRP;
using GALVENO.Services.MemberData.Concrete;
using CI.SingleCheckProject;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Wpf.Geo;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.AddData;
using GALVENO.UI.Concrete.ServicePoint.Presenters;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter;
using GALVENO.UI.Concrete.ServicePoint.Presenters.CodeValuesPresenter.CodeValuesPresenterEC2;
using GALVENO.UI.Concrete.ServicePoint.ViewModel.EC2;
using GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using GALVENO.UI.StructModel.Libraries.Material.Filter;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel.GFRP
{
    using Results = GALVENO.Results;
    /// <summary>
    /// Apart from one cached calculation setup view model, all state it reads belongs to the
    /// inherited view model, project and selected section, so every override works on whatever
    /// section is selected at the moment of the call.
    /// </summary>
    public class SingleCheckViewModelOperationsGFRP : SingleCheckViewModelOperations
    {
        /// <summary>
        /// Only hands the view model to the base; the one field of this class stays null until
        /// GetViewModelCalculationSetup first runs.
        /// </summary>
        public SingleCheckViewModelOperationsGFRP(SingleCheckViewModel singleCheckViewModel) : base(singleCheckViewModel)
		{
		}

		/// <summary>
		/// The body is empty, so a change triggers no second-order recalculation for GFRP sections.
		/// </summary>
		public override void RecalcSecondOrderEffectAfterChange()
		{
		}

		/// <summary>
		/// The body is empty, so when GetDimForcesTwoWaySlabResult calls this after finding
		/// nothing, its second lookup reads the same results as its first.
		/// </summary>
		public override void RecalculateDimForceTwoWaySlab()
		{
		}

		/// <summary>
		/// Takes the first ResULSCheckResponseGFRP in the provider, asks the inherited
		/// GetActSelectedResCheckAngle for the angle that goes with the section, that result and
		/// the requested combination choice, and returns the combination result that the response
		/// gives for that angle. A null provider, or a provider without such a result, gives null.
		/// UpdateViewResultStrain calls this with the project's ActualResultCombi setting.
		/// </summary>
		public override Results.Checks.IResultCheckBase GetULSResponseResult(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results, UI.Services.Concrete.ReinforcedSection.ActualResultCombi actualResultCombi)
		{
            if (results != null)
            {
                // OfType both filters and casts, so only the first response of the GFRP type
                // counts; any later ones in the provider are ignored.
                var multiplesResults = results.OfType<ResULSCheckResponseGFRP>().FirstOrDefault();

                if (multiplesResults != null)
                {
                    // The angle is nullable and is passed on unchanged, null included; the
                    // response's GetCombiResultAccAngle decides which combination that selects.
                    double? checkAngle = GetActSelectedResCheckAngle(section, multiplesResults, actualResultCombi);
                    return multiplesResults.GetCombiResultAccAngle(checkAngle);
                }
            }

            return null;
		}

		/// <summary>
		/// GFRP builds no interaction result here, so null is returned whatever the section,
		/// provider or combination choice.
		/// </summary>
		public override Results.Checks.IResultCheckBase GetULSInteractionResult(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results, UI.Services.Concrete.ReinforcedSection.ActualResultCombi actualResultCombi)
		{
            return null;		
		}

		/// <summary>
		/// Works like GetULSResponseResult but for the first ResULSDiagramCapacityGFRP;
		/// UpdateViewResultDiagram calls it with ActualResultCombi.ULSDiagramMaxUsage. A null
		/// provider or no capacity result gives null.
		/// </summary>
		public override Results.Checks.IResultCheckBase GetULSCapacityResult(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results, UI.Services.Concrete.ReinforcedSection.ActualResultCombi actualResultCombi)
		{
            if (results != null)
            {
                var multiplesResults = results.OfType<ResULSDiagramCapacityGFRP>().FirstOrDefault();

                if (multiplesResults != null)
                {
                    double? checkAngle = GetActSelectedResCheckAngle(section, multiplesResults, actualResultCombi);
                    return multiplesResults.GetCombiResultAccAngle(checkAngle);
                }
            }

            return null;
		}

		/// <summary>
		/// No shear result is built for GFRP; null is returned whatever the arguments.
		/// </summary>
		public override Results.Checks.IResultCheckBase GetULSShearResult(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results, UI.Services.Concrete.ReinforcedSection.ActualResultCombi actualResultCombi)
		{
            return null;
		}

		/// <summary>
		/// No torsion result is built for GFRP; null is returned whatever the arguments.
		/// </summary>
		public override Results.Checks.IResultCheckBase GetULSTorsionResult(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results, UI.Services.Concrete.ReinforcedSection.ActualResultCombi actualResultCombi)
		{
            return null;
		}

        /// <summary>
        /// No lateral shear result is built for GFRP; null is returned.
        /// </summary>
        public override Results.Checks.IResultCheckBase GetULSLateralShearResult(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, Results.Checks.IResultInSectionProvider results)
        {
            return null;
        }

		/// <summary>
		/// Returns null, so UpdateViewResultSLSStiffness stops at its first check and draws
		/// nothing.
		/// </summary>
		public override Results.Checks.IResultCheckBase GetSLSStiffnessResultForDrawing(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, Results.Checks.IResultInSectionProvider results)
		{
            return null;
		}

		/// <summary>
		/// No stiffness result goes into the document for GFRP; null is returned.
		/// </summary>
		public override Results.Checks.IResultCheckBase GetSLSStiffnessResultForDocument(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, Results.Checks.IResultInSectionProvider results)
		{
            return null;
		}

		/// <summary>
		/// No fatigue result goes into the document; null is returned whatever the arguments.
		/// </summary>
		public override Results.Checks.IResultCheckBase GetFatigueResultsForDocument(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, Results.Checks.IResultInSectionProvider results)
		{
            return null;
		}

		/// <summary>
		/// Finds the first ResMNKappaDiagramGFRP and asks it for the curve of one combination.
		/// Unlike the other getters, the angle is always looked up with
		/// ActualResultCombi.OnlySelectedUlsCombination, and calcType and direction are passed on
		/// to pick the curve kind and the bending direction. UpdateViewResultMNKappaDiagram chooses
		/// both from the presentation settings.
		/// </summary>
		public override Results.Checks.IResultCheckBase GetMNKappaDiagramResultForDrawing(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results, CalculationType calcType, GALVENO.Services.Concrete.ServicePoint.Results.CalculatedDirection direction)
		{
            if (results != null)
            {
                var multiplesResults = results.OfType<ResMNKappaDiagramGFRP>().FirstOrDefault();

                if (multiplesResults != null)
                {
                    double? checkAngle = GetActSelectedResCheckAngle(section, multiplesResults, ActualResultCombi.OnlySelectedUlsCombination);
                    return multiplesResults.GetCombiResultAccAngle(checkAngle, calcType, direction);
                }
            }

            return null;
		}

		/// <summary>
		/// The section argument is not read: the inherited GetResultsForDocument receives
		/// SelectedSingleCheckSection and the ResMNKappaDiagramGFRP type, so the result comes from
		/// the selected section.
		/// </summary>
		public override Results.Checks.IResultCheckBase GetMNKappaDiagramResultForDocument(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results)
		{
            return GetResultsForDocument<ResMNKappaDiagramGFRP>(SelectedSingleCheckSection, results);
		}

		/// <summary>
		/// No stress limitation result goes into the document for GFRP; null is returned.
		/// </summary>
		public override Results.Checks.IResultCheckBase GetSLSStressLimitationResultForDocument(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, Results.Checks.IResultInSectionProvider results)
		{
            return null;
		}

		/// <summary>
		/// No stress limitation result is drawn for GFRP; null is returned.
		/// </summary>
		public override Results.Checks.IResultCheckBase GetSLSStressLimitationResultForDrawing(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, Results.Checks.IResultInSectionProvider results)
		{
            return null;
		}

		/// <summary>
		/// No crack width result goes into the document for GFRP; null is returned.
		/// </summary>
		public override Results.Checks.IResultCheckBase GetSLSCrackWidthResultForDocument(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results)
		{
            return null;
		}

		/// <summary>
		/// No crack width result is drawn for GFRP; null is returned.
		/// </summary>
		public override Results.Checks.IResultCheckBase GetSLSCrackWidthResultForDrawing(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results)
		{
            return null;
		}

		/// <summary>
		/// No fatigue result is built for GFRP; null is returned whatever the combination choice.
		/// </summary>
		public override Results.Checks.IResultCheckBase GetFatigueResults(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results, UI.Services.Concrete.ReinforcedSection.ActualResultCombi actualResultCombi)
		{
            return null;
		}

		/// <summary>
		/// No section capacity results are built for GFRP; null is returned for any section.
		/// </summary>
		public override Results.Checks.IResultCheckBase GetULSSectionsCapacityResults(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection selectedCheckSection)
		{
            return null;
		}

		/// <summary>
		/// Null is returned for the state of cross-section result, whatever the arguments.
		/// </summary>
		public override Results.Checks.IResultCheckBase GetStateOfCrossSectionResults(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, Results.Checks.IResultInSectionProvider results)
		{
            return null;
		}

		/// <summary>
		/// Null is returned for the cross-section characteristics result.
		/// </summary>
		public override Results.Checks.IResultCheckBase GetCharacteristicsResult(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, Results.Checks.IResultInSectionProvider results)
		{
            return null;
		}

		/// <summary>
		/// Null is returned for the linear stress result.
		/// </summary>
		public override Results.Checks.IResultCheckBase GetLinearStressResult(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, Results.Checks.IResultInSectionProvider results)
		{
            return null;
		}

		/// <summary>
		/// Only "ConcreteStrengthReduction" gives Collapsed. Every other name gives Visible, the
		/// two listed cases included, and so does an unknown name or null, because a switch on a
		/// null string falls through to default.
		/// </summary>
		public override Visibility CheckCodeVisibility(string name)
		{
            switch (name)
            {
                case "ConcreteStrengthReduction": return Visibility.Collapsed;
                case "OnOffCracksInGround": return Visibility.Visible;
                case "RibbonGroupStiffness": return Visibility.Visible;
                default: return Visibility.Visible; ;
            }
		}

		/// <summary>
		/// True only when the reinforced section data implements IReinfSectionDataGFRP; null data
		/// fails the is test and gives false.
		/// </summary>
		internal override bool CheckCodeData(GALVENO.Services.MemberData.Concrete.IReinfSectionData reinfSectionData)
		{
            return reinfSectionData is GALVENO.Services.MemberData.Concrete.GFRP.IReinfSectionDataGFRP;
        }

		/// <summary>
		/// The same view model is passed to the control's constructor and set as its DataContext,
		/// so the control and its bindings share one instance; lcsRotation goes only into the view
		/// model.
		/// </summary>
		public override ObjectPresentationControl GetInputLoadBasicControl(double lcsRotation)
		{
            InputLoadBasicControlVM inputLoadBasicControlVM = new InputLoadBasicControlVM(SelectedSingleCheckSection, ViewModel, lcsRotation);
            InputLoadBasicControl inputLoadBasicControl = new InputLoadBasicControl(inputLoadBasicControlVM);
            inputLoadBasicControl.DataContext = inputLoadBasicControlVM;
            return inputLoadBasicControl;
        }

		/// <summary>
		/// Builds the two-way slab load input the same way as the basic one: one view model passed
		/// to the control and set as its DataContext.
		/// </summary>
		public override ObjectPresentationControl GetInputLoadTwoWaySlabControl()
		{
            InputLoadTwoWaySlabControlVM inputLoadTwoWaySlabControlVM = new InputLoadTwoWaySlabControlVM(SelectedSingleCheckSection, ViewModel);
            InputLoadTwoWaySlabControl inputLoadTwoWaySlabControl = new InputLoadTwoWaySlabControl(inputLoadTwoWaySlabControlVM);
            inputLoadTwoWaySlabControl.DataContext = inputLoadTwoWaySlabControlVM;
            return inputLoadTwoWaySlabControl;
        }

		/// <summary>
		/// Besides its own view model, the staged-section control gets the view model and the model
		/// factory for the selected section, taken when the control is created.
		/// </summary>
		public override ObjectPresentationControl GetInputLoadStagedControl(double lcsRotation)
		{
            InputLoadStagedSectionExtremeControlVM inputLoadStagedSectionExtremeControlVM = new InputLoadStagedSectionExtremeControlVM(SelectedSingleCheckSection, ViewModel, lcsRotation);
            InputLoadStagedSectionExtremeControl inputLoadStagedSectionExtremeControl = new InputLoadStagedSectionExtremeControl(inputLoadStagedSectionExtremeControlVM, ViewModel, ViewModel.GetModelFactory(SelectedSingleCheckSection));
            inputLoadStagedSectionExtremeControl.DataContext = inputLoadStagedSectionExtremeControlVM;
            return inputLoadStagedSectionExtremeControl;
        }

		/// <summary>
		/// Builds the list of concrete materials offered for the selected member. When the project
		/// code is not CCsCZgFRP the result is null and errMessage stays empty. Otherwise every
		/// material in the project's material container goes through a MaterialGFRPConcreteFilter,
		/// which, when filterExpClass is set and the member has concrete data, gets the member's
		/// highest exposure class. When both flags are set, the message for filterCode overwrites
		/// the exposure class message.
		/// </summary>
		public override List<IMatConcrete> GetConcreteMaterialSource(bool filterExpClass, bool filterCode, out string errMessage)
		{
            errMessage = string.Empty;
            CountryCode checkCode = Project.ProjectData.Code;
            if (checkCode != CountryCode.CCsCZgFRP)
            {
                return null;
            }
            MaterialGFRPConcreteFilter materialGFRPConcreteFilter = new MaterialGFRPConcreteFilter();
            if (filterExpClass)
            {
                // When the member has no concrete data the exposure class filter is not set and
                // errMessage stays empty, even though filterExpClass was requested.
                GALVENO.Services.MemberData.Concrete.IConcreteMemberData attribute = SelectedSingleCheckSection.CheckMember.GetAttribute<GALVENO.Services.MemberData.Concrete.IConcreteMemberData>();
                if (attribute != null)
                {
                    // The member data must implement IConcreteMemberDataGFRP: otherwise the
                    // as-cast gives null and reading ExposureClassesData throws a
                    // NullReferenceException.
                    materialGFRPConcreteFilter.ExposureClass = ((attribute as GALVENO.Services.MemberData.Concrete.GFRP.IConcreteMemberDataGFRP).ExposureClassesData).MaxExposureClass();
                    errMessage = GALVENO.UI.StructModel.Libraries.Properties.Resources.MaterialChangeExpClass;
                }
            }
            if (filterCode)
            {
                errMessage = GALVENO.UI.StructModel.Libraries.Properties.Resources.MaterialChangeCode;
            }
            // Convert is called with a value, a target type of IEnumerable and two null arguments,
            // in the form of a value converter call, and its result is cast to List<IMatConcrete>;
            // that explicit cast throws if the filter returns anything else.
            return (List<IMatConcrete>)materialGFRPConcreteFilter.Convert(Project.ContainerStorage.GetContainer<IMaterial>().GetElements().Values, typeof(System.Collections.IEnumerable), null, null);
        }

		/// <summary>
		/// No deflection result is built for GFRP; IsCheckDeflectionAvailable also returns false.
		/// </summary>
		public override Results.Checks.IResultCheckBase GetSLSDeflectionResult(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, Results.Checks.IResultInSectionProvider results)
		{
            return null;
        }

        /// <summary>
        /// No brittle failure result is built for GFRP; IsCheckBrittleFailureAvailable also returns
        /// false.
        /// </summary>
        public override Results.Checks.IResultCheckBase GetSLSBrittleFailureResult(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, Results.Checks.IResultInSectionProvider results)
        {
            return null;
        }

        /// <summary>
        /// Null is returned for the concrete cover result.
        /// </summary>
        public override Results.Checks.IResultCheckBase GetConcreteCover(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, Results.Checks.IResultInSectionProvider results)
        {
            return null;
        }

        /// <summary>
        /// Null is returned for the creep and shrinkage result.
        /// </summary>
        public override Results.Checks.IResultCheckBase GetCreepAndShrinkage(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, Results.Checks.IResultInSectionProvider results)
        {
            return null;
        }

        /// <summary>
        /// Null is returned for the redistribution result.
        /// </summary>
        public override Results.Checks.IResultCheckBase GetRedistribution(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, Results.Checks.IResultInSectionProvider results)
        {
            return null;
        }

        /// <summary>
        /// Null is returned for the column result.
        /// </summary>
        public override Results.Checks.IResultCheckBase GetColumnsResult(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, Results.Checks.IResultInSectionProvider results)
        {
            return null;
        }

		/// <summary>
		/// Looks for the first ResSlabDimForces in the provider, and when none is there calls
		/// RecalculateDimForceTwoWaySlab and looks once more. The provider must not be null,
		/// because LINQ's OfType throws ArgumentNullException on a null source. Null is returned
		/// when both lookups find nothing.
		/// </summary>
		public override Results.Checks.IResultCheckBase GetDimForcesTwoWaySlabResult(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, Results.Checks.IResultInSectionProvider results)
		{
            GALVENO.Services.Concrete.ServicePoint.Results.ResSlabDimForces resSlabDimForces = results.OfType<GALVENO.Services.Concrete.ServicePoint.Results.ResSlabDimForces>().FirstOrDefault();

            if (resSlabDimForces == null)
            {
                RecalculateDimForceTwoWaySlab();
                resSlabDimForces = results.OfType<GALVENO.Services.Concrete.ServicePoint.Results.ResSlabDimForces>().FirstOrDefault();
            }

            return resSlabDimForces;
		}

        public override Results.Checks.IResultCheckBase GetLongTermLossesResult(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, Results.Checks.IResultInSectionProvider results)
        {
            return null;
        }

        public override Results.Checks.IResultCheckBase GetInitialStateOfCrossSectionResults(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, Results.Checks.IResultInSectionProvider results)
        {
            return null;
        }

        public override Results.Checks.IResultCheckBase GetDesignReinforcementResults(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, Results.Checks.IResultInSectionProvider results)
        {
            return null;
        }

        public override Results.Checks.IResultCheckBase GetULSDetailingResult(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, Results.Checks.IResultInSectionProvider results)
        {
            return null;
        }

        public override Results.Checks.IResultCheckBase GetFireResistanceResults(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, Results.Checks.IResultInSectionProvider results)
        {
            return null;
        }

        /// <summary>
        /// Sets up the calculation objects for GFRP. Order matters: the old cache is emptied first,
        /// then a new cache is made, the factory is built on that new cache with a GFRP model
        /// creator from the concrete setup, and the calculator manager is built on that factory. A
        /// factory or manager made before this call would still hold the previous cache.
        /// </summary>
        public override void InitializeCalculators()
        {
            // On the first call there is no cache yet, so the clearing is skipped.
            if (ViewModel.ModelCache != null)
            {
                ViewModel.ModelCache.CalcModelCache.Clear();
                ViewModel.ModelCache.GeomModelCache.Clear();
            }

            ViewModel.ModelCache = new GALVENO.Services.Concrete.SectionModel.ReinforcedSectModelCache();
            ViewModel.ModelFactory = new GALVENO.Services.Concrete.SectionModel.ReinforcedSectModelFactory(new GALVENO.Services.Concrete.SectionModel.GFRP.ModelCreatorFactoryGFRP(Project.ConcreteSetup), ViewModel.ModelCache);
            ViewModel.CalculatorManager = new CalculatorManager(Project.ConcreteSetup, Project.ProjectDataConcrete, Project.ProjectData, ViewModel.ModelFactory);
        }

        /// <summary>
        /// No column loads are shown for GFRP, although CanCalculationBySetup returns true for the
        /// ColumnLoads state.
        /// </summary>
        public override void ShowColumnLoads()
        { }

        /// <summary>
        /// No beam loads are shown for GFRP; the container is not used.
        /// </summary>
        public override void ShowBeamLoads(Unity.IUnityContainer container)
        { }

		/// <summary>
		/// No slab-specific result is derived for GFRP; null is returned whatever the result and
		/// angle.
		/// </summary>
		public override Results.Checks.IResultCheckBase GetResultForSlab(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, Results.Checks.IResultCheckBase resultBase, double? checkAngle)
		{
            return null;
		}

		/// <summary>
		/// Draws the strain of the ULS response. The response is looked up with the project's
		/// ActualResultCombi setting, but the combination for the scene is picked with
		/// ULSDiagramMaxUsage; the inherited UpdateViewResultStrainBase then draws it. Nothing is
		/// drawn when there is no response or no reinforced section to present.
		/// </summary>
		public override void UpdateViewResultStrain(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, Results.Checks.IResultInSectionProvider results)
		{
            // The as-cast to IResOneCombiBase gives null when the response is of another type, and
            // the method then returns.
            var ulsResponse = GetULSResponseResult(section, results, Project.ResultPresentationSetting.ActualResultCombi) as GALVENO.Services.Concrete.ServicePoint.Results.IResOneCombiBase;

            //Nothing => return
            if (ulsResponse == null)
                return;

            GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
            if (reinfSection == null)
                return;

            GALVENO.Services.Concrete.ServicePoint.Results.IResOneCombiBase resOneCombiFoScene = GetResOneCombiBaseForScene(ulsResponse, section,
                ActualResultCombi.ULSDiagramMaxUsage, TypePresentResult.None);
            // The list of checks comes from the whole provider, so the strain view also gets the
            // other results of the section.
            UpdateViewResultStrainBase(section, resOneCombiFoScene, reinfSection, GetResListChecks(results));
        }

        public override void UpdateViewResultSLSStressLimit(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results)
        { }

        public override void UpdateViewResultCrackWidth(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results)
        { }

        /// <summary>
        /// Redraws the overall model of the section. It returns at once without a reinforced
        /// section to present or without results, and also when GetOverallCheckModel finds no model
        /// for the combinations.
        /// </summary>
        public override void UpdateViewResultOveral(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, Results.Checks.IResultInSectionProvider results)
        {
            if (ViewModel.GetReinfSectionToPresentOveral(section) == null || results == null)
                return;

            //Overall model from combinations
            GALVENO.Services.Concrete.SectionModel.IReinforcedSectModel model = GetOverallCheckModel(section, results);
            if (model == null)
                return;
            // The view is given the real reinforced section of the selected section, resolved
            // through the concrete setup, rather than the section argument, together with the
            // model.
            ViewModel.UpdateViewReinfSectionModel(SelectedSingleCheckSection.GetRealReinfSection(Project.ConcreteSetup), model, true, true);
        }

        public override void UpdateViewResultInteraction(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results)
        { }

        /// <summary>
        /// Draws the ULS capacity diagram for the combination with the highest usage. It stops when
        /// there is no capacity result, no reinforced section or no provider, then the inherited
        /// UpdateViewResultDiagramBase draws the scene combination with the list of checks.
        /// </summary>
        public override void UpdateViewResultDiagram(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results)
        {
            // GetULSCapacityResult already gives null for a null provider, so with no results the
            // method returns here.
            Results.Checks.IResultCheckBase checkBase = GetULSCapacityResult(section, results, ActualResultCombi.ULSDiagramMaxUsage);

            //Nothing => return
            if (checkBase == null)
                return;

            GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);

            if (reinfSection == null || results == null)
                return;

            GALVENO.Services.Concrete.ServicePoint.Results.IResOneCombiBase resOneCombiFoScene = GetResOneCombiBaseForScene(checkBase, section,
                ActualResultCombi.ULSDiagramMaxUsage, TypePresentResult.None);

            UpdateViewResultDiagramBase(section, resOneCombiFoScene, reinfSection, GetResListChecks(results));
        }

        /// <summary>
        /// Draws the M-N-kappa result of the selected section either as a whole graph or as the
        /// section state at one point of the curve, depending on the graph type setting. It returns
        /// without drawing when there is no result, no reinforced section, no provider, or when the
        /// scene combination is not an MNKappaDiagramOneCombiGFRP.
        /// </summary>
        public override void UpdateViewResultMNKappaDiagram(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results)
        {
            // The curve kind follows a fixed priority: ULS first, then short term, then long term.
            // With none of the three flags set, CalculationType.None is passed to the result.
            CalculationType calcType = CalculationType.None;
            if (Project.ResultPresentationSetting.DrawMNKappaTypeUls)
            {
                calcType = CalculationType.MNKappaUls;
            }
            else if (Project.ResultPresentationSetting.DrawMNKappaTypeShort)
            {
                calcType = CalculationType.MNKappaShortTerm;
            }
            else if (Project.ResultPresentationSetting.DrawMNKappaTypeLong)
            {
                calcType = CalculationType.MNKappaLongTerm;
            }

            // Negative is the default; only the Positive setting of DrawMNKappaDirection switches
            // to the positive direction.
            GALVENO.Services.Concrete.ServicePoint.Results.CalculatedDirection calculatedDirection
                = GALVENO.Services.Concrete.ServicePoint.Results.CalculatedDirection.Negative;

            if (Project.ResultPresentationSetting.DrawMNKappaDirection == CalculateDirection.Positive)
            {
                calculatedDirection = GALVENO.Services.Concrete.ServicePoint.Results.CalculatedDirection.Positive;
            }


            Results.Checks.IResultCheckBase MNKappaResult = GetMNKappaDiagramResultForDrawing(section, results, calcType, calculatedDirection);

            if (MNKappaResult == null)
                return;

            GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);

            if (reinfSection == null || results == null)
                return;

            GALVENO.Services.Concrete.ServicePoint.Results.IResOneCombiBase resOneCombiForScene
                = GetResOneCombiBaseForScene(MNKappaResult, section, ActualResultCombi.ULSDiagramMaxUsage, TypePresentResult.None);

            // Only the GFRP single-combination curve carries the Mr, Mc, Ms and Mu points read
            // below, so any other type ends the method.
            GALVENO.Services.Concrete.ServicePoint.Results.GFRP.MNKappaDiagramOneCombiGFRP mnKappaDiagramOneCombi = resOneCombiForScene as GALVENO.Services.Concrete.ServicePoint.Results.GFRP.MNKappaDiagramOneCombiGFRP;

            if (mnKappaDiagramOneCombi == null)
                return;

            GALVENO.Services.Concrete.SectionModel.IReinforcedSectModelFactory modelFactory = ViewModel.GetModelFactory(section);
            // The material diagram parameters are derived from this combination, so the section
            // model built below matches the curve being shown.
            GALVENO.Services.Concrete.SectionModel.IMatDiagramConcreteParam diagram = ViewModel.GetMatDiagramConcreteParam(section, modelFactory, mnKappaDiagramOneCombi);
            // The "concrResultView" view of "MainRegion" is expected to be a SceneControl2D:
            // otherwise the as-cast gives null and the two lines at the end dereference it.
            SceneControl2D preview = (ViewModel.RegionManager.Regions["MainRegion"].GetView("concrResultView") as SceneControl2D);

            // With the Envelope graph type a fresh scene gets the whole graph, drawn for the
            // M-N-kappa type of the settings and on the grid scale of the settings.
            if (Project.ResultPresentationSetting.TypeOfGraph == TypeOfPresentaionGraphs.Envelope)
            {
                SceneStrain = new CI.SceneDrw2D.Scene2D();
                MNKappaPresenterGFRP.GraphPresenter(Project.ResultPresentationSetting.GetMNKappaType(), mnKappaDiagramOneCombi,
                    SceneStrain, Project.ResultPresentationSetting.ScaleMNKappaGrid);
            }
            else
            {
                // In point mode one point of the curve is drawn, picked in the order Mr, Mc, Ms,
                // Mu; the first flag that is set wins, and only that point's model type is used to
                // build the section model.
                GALVENO.Services.Concrete.ServicePoint.Results.IResOneCombiExtended mnKappaResult = null;

                if (Project.ResultPresentationSetting.DrawMNKappaPointsMr)
                {
                    mnKappaResult = mnKappaDiagramOneCombi.Mr;
                }
                else if (Project.ResultPresentationSetting.DrawMNKappaPointsMc)
                {
                    mnKappaResult = mnKappaDiagramOneCombi.Mc;
                }
                else if (Project.ResultPresentationSetting.DrawMNKappaPointsMs)
                {
                    mnKappaResult = mnKappaDiagramOneCombi.Ms;
                }
                else if (Project.ResultPresentationSetting.DrawMNKappaPointsMu)
                {
                    mnKappaResult = mnKappaDiagramOneCombi.Mu;
                }

                // With no point flag set no model is built and SceneStrain is not replaced, so the
                // last lines redraw the scene that SceneStrain already holds.
                GALVENO.Services.Concrete.SectionModel.IReinforcedSectModel model = mnKappaResult != null ? modelFactory.GetModel(mnKappaResult.ModelTypeTot, reinfSection, diagram) : null;

                if (mnKappaResult != null && model != null)
                {
                    SceneStrain = new CI.SceneDrw2D.Scene2D();
                    double lcsRotation = ViewModel.SelectedSingleCheckSectionLcsRotation();
                    // The constant stress line colour is switched off only for the duration of
                    // PresentResult and then set back, so the user's setting is the same after the
                    // call as before it.
                    bool constantStressLineColor = Project.ResultPresentationSetting.ConstantColorStressLine;
                    Project.ResultPresentationSetting.ConstantColorStressLine = false;
                    MNKappaPresenterGFRP.PresentResult(reinfSection, model, null, mnKappaResult, SceneStrain,
                        Project.ResultPresentationSetting, lcsRotation, Project.ResultPresentationSetting.TypeOfGraph);
                    Project.ResultPresentationSetting.ConstantColorStressLine = constantStressLineColor;
                }
            }

            // The coordinate shape is switched off before the scene is rewritten, for both the
            // envelope and the point case.
            preview.PresenterScene.CoordShapeFlag = WpfPresenterScene2D.StatusCoordShape.CoordShapeOff;
            preview.PresenterScene.RewriteScene(SceneStrain, true);
        }

        /// <summary>
        /// Would draw the effective and the linear stiffness models of one combination, but
        /// GetSLSStiffnessResultForDrawing returns null here, so the method returns at its first
        /// check.
        /// </summary>
        public override void UpdateViewResultSLSStiffness(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results)
        {
            Results.Checks.IResultCheckBase MNKappaResult = GetSLSStiffnessResultForDrawing(section, results);

            if (MNKappaResult == null)
                return;

            GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);

            if (reinfSection == null || results == null)
                return;

            GALVENO.Services.Concrete.ServicePoint.Results.IResOneCombiBase resOneCombiForScene
                = GetResOneCombiBaseForScene(MNKappaResult, section, ActualResultCombi.ULSDiagramMaxUsage, TypePresentResult.None);
            if (resOneCombiForScene == null)
                return;

            GALVENO.Services.Concrete.SectionModel.IReinforcedSectModelFactory modelFactory = ViewModel.GetModelFactory(section);
            GALVENO.Services.Concrete.SectionModel.IMatDiagramConcreteParam diagram = ViewModel.GetMatDiagramConcreteParam(section, modelFactory, resOneCombiForScene);
            // The effective model is built from the total model type of the combination; without
            // it nothing is drawn.
            GALVENO.Services.Concrete.SectionModel.IReinforcedSectModel leffModel = modelFactory.GetModel(resOneCombiForScene.ModelTypeTot, reinfSection, diagram);

            if (leffModel == null)
                return;

            SceneControl2D preview = (ViewModel.RegionManager.Regions["MainRegion"].GetView("concrResultView") as SceneControl2D);

            // The linear model comes from the initial model type; it may be null and is passed on
            // to StiffnessesPresenter as it is.
            GALVENO.Services.Concrete.SectionModel.IReinforcedSectModel linearModel = modelFactory.GetModel(resOneCombiForScene.ModelTypeIni, reinfSection, diagram);

            // As in the M-N-kappa view, the constant stress line colour is switched off only
            // around PresentResult and then restored.
            bool constantStressLineColor = Project.ResultPresentationSetting.ConstantColorStressLine;
            Project.ResultPresentationSetting.ConstantColorStressLine = false;
            SceneStrain = new CI.SceneDrw2D.Scene2D();
            double lcsRotation = ViewModel.SelectedSingleCheckSectionLcsRotation();
            StiffnessesPresenter.PresentResult(reinfSection, leffModel, linearModel, resOneCombiForScene, SceneStrain,
                Project.ResultPresentationSetting, lcsRotation, Project.ResultPresentationSetting.TypeOfGraph);
            Project.ResultPresentationSetting.ConstantColorStressLine = constantStressLineColor;

            preview.PresenterScene.CoordShapeFlag = WpfPresenterScene2D.StatusCoordShape.CoordShapeOff;
            preview.PresenterScene.RewriteScene(SceneStrain, true);
        }

        /// <summary>
        /// No deflection view for GFRP; the body is empty.
        /// </summary>
        public override void UpdateViewResultDeflections(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results)
        { }

        /// <summary>
        /// No detailing view for GFRP; the body is empty.
        /// </summary>
        public override void UpdateViewResultDetailing(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results)
        { }

        /// <summary>
        /// No shear view; GetULSShearResult gives null as well.
        /// </summary>
        public override void UpdateViewResultShear(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results)
        { }

        /// <summary>
        /// No torsion view; GetULSTorsionResult gives null as well.
        /// </summary>
        public override void UpdateViewResultTorsion(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results)
        { }

        /// <summary>
        /// No creep and shrinkage view for GFRP.
        /// </summary>
        public override void UpdateViewResultCreepAndShrinkage(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results)
        { }

        /// <summary>
        /// No long-term losses view for GFRP.
        /// </summary>
        public override void UpdateViewResultLongTermLosses(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results)
        { }

        /// <summary>
        /// No linear stress view for GFRP.
        /// </summary>
        public override void UpdateViewResultLinearStress(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results)
        { }

        /// <summary>
        /// No concrete cover view for GFRP.
        /// </summary>
        public override void UpdateViewResultConcreteCover(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results)
        { }

        /// <summary>
        /// No state of cross-section view for GFRP.
        /// </summary>
        public override void UpdateViewResultStateOfCrossSection(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, Results.Checks.IResultInSectionProvider results)
        { }

        /// <summary>
        /// No fatigue view for GFRP.
        /// </summary>
        public override void UpdateViewResultFatigue(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results)
        { }

        /// <summary>
        /// No cross-section characteristics view for GFRP.
        /// </summary>
        public override void UpdateViewResultCrossSectionCharacteristics(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results)
        { }

        // GFRP calculates no redistribution, design reinforcement, initial state, fire
        // resistance or section capacity diagram (their Get... above give null): nothing to draw.
        public override void UpdateViewResultRedistribution(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results)
        { }

        public override void UpdateViewResultDesignReinforcement(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results)
        { }

        public override void UpdateViewResultInitialStateOfCrossSection(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results)
        { }

        public override void UpdateViewResultFireResistance(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            Results.Checks.IResultInSectionProvider results)
        { }

        /// <summary>
        /// No view of the section case results diagram for GFRP; the body is empty.
        /// </summary>
        public override void UpdateViewSectionsResultsDiagram(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section,
            GALVENO.Services.Concrete.ServicePoint.IResultInSectionCaseProvider results)
        { }

        /// <summary>
        /// Both the tag's type and the current controller state must match; a matching tag also
        /// becomes ActSelectedResULSCheckResponse. For example, a ResULSDiagramCapacityOneCombiGFRP
        /// tag while the state is UlsCheckResponse matches neither case, so the method returns
        /// false, result stays empty and the selection is unchanged.
        /// </summary>
        public override bool IsActiveViewConcreteResult(object tag, out object result)
        {
            ConcServicePresentStateEnum state = ViewModel.ResultsControlerState;
            // An empty string is the result when no tag matches the active state. As in
            // PresentSingleResultPreview, only the response and capacity-diagram results are shown.
            result = string.Empty;
            if (tag is GALVENO.Services.Concrete.ServicePoint.Results.ResULSCheckResponseOneCombi && state == ConcServicePresentStateEnum.UlsCheckResponse)
            {
                ActSelectedResULSCheckResponse = tag as Results.Checks.IResultCheckBase;
                result = "UlsCheckResponse";
                return true;
            }
            if (tag is GALVENO.Services.Concrete.ServicePoint.Results.GFRP.ResULSDiagramCapacityOneCombiGFRP && state == ConcServicePresentStateEnum.UlsCheckDiagram)
            {
                ActSelectedResULSCheckResponse = tag as Results.Checks.IResultCheckBase;
                result = "UlsCheckDiagram";
                return true;
            }
            return false;
        }

        /// <summary>
        /// Tendons cannot be imported for GFRP sections.
        /// </summary>
        public override bool IsImportTendonAvailable()
		{
            return false;
		}

		/// <summary>
		/// Maps the result type to the preview name that the view model shows. A null result, or
		/// any other type, does nothing. The response case tests the general
		/// ResULSCheckResponseOneCombi type, while the diagram case tests the GFRP capacity type.
		/// </summary>
		public override void PresentSingleResultPreview(Results.Checks.IResultCheckBase result)
		{
            if (result == null)
                return;

            if (result is GALVENO.Services.Concrete.ServicePoint.Results.ResULSCheckResponseOneCombi)
            {
                ViewModel.PresentSingleResultPreview("UlsCheckResponse");
            }
            else if (result is GALVENO.Services.Concrete.ServicePoint.Results.GFRP.ResULSDiagramCapacityOneCombiGFRP)
            {
                ViewModel.PresentSingleResultPreview("UlsCheckDiagram");
            }
        }

		/// <summary>
		/// Repeats the guards of CanCalculationBySetup on the selected section, then allows the
		/// state only when the setup allows it and no calculation is in progress. For example, with
		/// ULSdiagram set, UlsCheckDiagram gives true while the status is idle and false while it
		/// is InProgress.
		/// </summary>
		public override bool CanCalculation(ConcServicePresentStateEnum arg)
		{
            if (SelectedSingleCheckSection == null)
                return false;

            if (SelectedSingleCheckSection.CheckMember == null)
                return false;

            GALVENO.Services.MemberData.Concrete.IConcreteMemberData memberData;
            // A member without concrete data can never be calculated, whatever the state.
            if (!SelectedSingleCheckSection.CheckMember.GetAttribute<GALVENO.Services.MemberData.Concrete.IConcreteMemberData>(out memberData))
                return false;

            var isNotCalculation = this.ViewModel.CurrentCalculationStatus != GALVENO.ServiceTypes.CalculationControl.CalculationStatus.InProgress;
            if (CanCalculationBySetup(arg))
                return isNotCalculation;

            return false;
		}

		/// <summary>
		/// Decides from the member's GFRP calculation setup whether a presentation state has
		/// anything to calculate. SectionCheck, AllResults, ColumnLoads, BeamLoads and CheckAll
		/// give true without reading any flag; each other listed state gives the OR of its setup
		/// flags, and any state not listed gives false.
		/// </summary>
		public override bool CanCalculationBySetup(ConcServicePresentStateEnum arg)
		{
            if (SelectedSingleCheckSection == null)
                return false;

            if (SelectedSingleCheckSection.CheckMember == null)
                return false;

            GALVENO.Services.MemberData.Concrete.IConcreteMemberData memberData;
            if (!SelectedSingleCheckSection.CheckMember.GetAttribute<GALVENO.Services.MemberData.Concrete.IConcreteMemberData>(out memberData))
                return false;

            // The member data must implement IConcreteMemberDataGFRP: otherwise the as-cast gives
            // null and reading CalculationSetup throws here, before the switch, even for the
            // states that return true without flags.
            GALVENO.Services.MemberData.Concrete.GFRP.ICalculationSetupGFRP calculationSetupGFRP = ((memberData as GALVENO.Services.MemberData.Concrete.GFRP.IConcreteMemberDataGFRP)
                .CalculationSetup);

            switch (arg)
            {
                case ConcServicePresentStateEnum.SectionCheck:
                case ConcServicePresentStateEnum.AllResults:
                    {
                        return true;
                    }
                case ConcServicePresentStateEnum.UlsCheck:
                    {
                        // ULSresponse does not count for UlsCheck; it only enables
                        // UlsCheckResponse and AdvancedAnalysis.
                        return calculationSetupGFRP.ULSdiagram || calculationSetupGFRP.ULSShear || calculationSetupGFRP.ULSTorsion || calculationSetupGFRP.ULSInteraction ||
                        calculationSetupGFRP.ULSdiagramTwoWaySlab || calculationSetupGFRP.ULSInteractionTwoWaySlab;
                    }
                case ConcServicePresentStateEnum.SlsCheck:
                    {
                        // IsCheckDeflectionAvailable and IsCheckBrittleFailureAvailable both
                        // return false, so their two terms are false and SlsCheck comes down to
                        // the crack width and stress limitation flags, for beams or two-way slabs.
                        return calculationSetupGFRP.SLScrack || calculationSetupGFRP.SLSstressLimitation || (calculationSetupGFRP.SLSdeflections && IsCheckDeflectionAvailable(SelectedSingleCheckSection)) ||
                        (calculationSetupGFRP.SLSBrittleFailure && IsCheckBrittleFailureAvailable(SelectedSingleCheckSection, true)) || calculationSetupGFRP.SLScrackTwoWaySlab || calculationSetupGFRP.SLSstressLimitationTwoWaySlab;
                    }
                case ConcServicePresentStateEnum.UlsCheckDiagram:
                    {
                        // Either the beam or the two-way slab diagram flag enables the capacity
                        // diagram state.
                        return calculationSetupGFRP.ULSdiagram || calculationSetupGFRP.ULSdiagramTwoWaySlab;
                    }
                case ConcServicePresentStateEnum.UlsCheckResponse:
                    {
                        return calculationSetupGFRP.ULSresponse || calculationSetupGFRP.ULSresponseTwoWaySlab;
                    }
                case ConcServicePresentStateEnum.SlsCheckCrackWidth:
                    {
                        return calculationSetupGFRP.SLScrack || calculationSetupGFRP.SLScrackTwoWaySlab;
                    }
                case ConcServicePresentStateEnum.UlsCheckShear:
                    {
                        // Shear has no two-way slab flag; only ULSShear counts.
                        return calculationSetupGFRP.ULSShear;
                    }
                case ConcServicePresentStateEnum.UlsCheckTorsion:
                    {
                        return calculationSetupGFRP.ULSTorsion;
                    }
                case ConcServicePresentStateEnum.UlsCheckInteraction:
                    {
                        return calculationSetupGFRP.ULSInteraction || calculationSetupGFRP.ULSInteractionTwoWaySlab;
                    }
                case ConcServicePresentStateEnum.UlsCheckLateralShear:
                    {
                        return calculationSetupGFRP.ULSLateralShear;
                    }
                case ConcServicePresentStateEnum.SlsCheckStressLimitation:
                    {
                        return calculationSetupGFRP.SLSstressLimitation || calculationSetupGFRP.SLSstressLimitationTwoWaySlab;
                    }
                case ConcServicePresentStateEnum.SlsCheckStiffness:
                    {
                        return calculationSetupGFRP.SLSstiffnesses;
                    }
                case ConcServicePresentStateEnum.UlsDetailing:
                    {
                        return calculationSetupGFRP.Detailing || calculationSetupGFRP.DetailingTwoWaySlab;
                    }
                case ConcServicePresentStateEnum.ColumnLoads:
                case ConcServicePresentStateEnum.BeamLoads:
                    {
                        return true;
                    }
                case ConcServicePresentStateEnum.SlsCheckDeflections:
                    {
                        // IsCheckDeflectionAvailable returns false, so this state is false
                        // whatever SLSdeflections holds.
                        return calculationSetupGFRP.SLSdeflections && IsCheckDeflectionAvailable(SelectedSingleCheckSection);
                    }
                case ConcServicePresentStateEnum.SlsCheckBrittleFailure:
                    {
                        // IsCheckBrittleFailureAvailable returns false, so this state is false
                        // whatever SLSBrittleFailure holds.
                        return calculationSetupGFRP.SLSBrittleFailure && IsCheckBrittleFailureAvailable(SelectedSingleCheckSection, true);
                    }
                case ConcServicePresentStateEnum.CheckAll:
                    {
                        return true;
                    }
                case ConcServicePresentStateEnum.MNKappaDiagram:
                    {
                        // IsCheckMNKappadiagramAvailable returns true, so the MNKappaDiagram flag
                        // alone decides this state.
                        return calculationSetupGFRP.MNKappaDiagram && IsCheckMNKappadiagramAvailable(SelectedSingleCheckSection);
                    }
                case ConcServicePresentStateEnum.AdvancedAnalysis:
                    {
                        // Advanced analysis is enabled by any one of these flags; the M-N-kappa
                        // term reduces to the flag, because availability is true.
                        return calculationSetupGFRP.ULSresponse || calculationSetupGFRP.ULSresponseTwoWaySlab || calculationSetupGFRP.SLSstiffnesses ||
                            (calculationSetupGFRP.MNKappaDiagram && IsCheckMNKappadiagramAvailable(SelectedSingleCheckSection)) || calculationSetupGFRP.CrossSectionCharacteristics ||
                            calculationSetupGFRP.ConcreteCover || calculationSetupGFRP.CreepAndShrinkage || calculationSetupGFRP.LinearStress || calculationSetupGFRP.LongTermLosses ||
                            calculationSetupGFRP.StateOfCrossSection;
                    }
                case ConcServicePresentStateEnum.CrossSectionCharacteristics:
                    {
                        return calculationSetupGFRP.CrossSectionCharacteristics;
                    }
                case ConcServicePresentStateEnum.ConcreteCover:
                    {
                        return calculationSetupGFRP.ConcreteCover;
                    }
                case ConcServicePresentStateEnum.CreepAndShrinkage:
                    {
                        return calculationSetupGFRP.CreepAndShrinkage;
                    }
                case ConcServicePresentStateEnum.LinearStress:
                    {
                        return calculationSetupGFRP.LinearStress;
                    }
                case ConcServicePresentStateEnum.CheckFatigue:
                    {
                        return calculationSetupGFRP.Fatigue;
                    }
                case ConcServicePresentStateEnum.LongTermLosses:
                    {
                        return calculationSetupGFRP.LongTermLosses;
                    }
                case ConcServicePresentStateEnum.StateOfCrossSection:
                    {
                        return calculationSetupGFRP.StateOfCrossSection;
                    }
                case ConcServicePresentStateEnum.Redistribution:
                    {
                        return calculationSetupGFRP.Redistribution;
                    }
                case ConcServicePresentStateEnum.InitialStateOfCrossSection:
                    {
                        return calculationSetupGFRP.InitialStateOfCrossSection;
                    }
                case ConcServicePresentStateEnum.DesignReinforcement:
                    {
                        return calculationSetupGFRP.DesignReinforcement;
                    }
                case ConcServicePresentStateEnum.FireResistance:
                    {
                        return calculationSetupGFRP.FireResistance;
                    }
                // States missing from the switch, including any added to the enum later, are not
                // calculated.
                default: return false;
            }
		}

		/// <summary>
		/// A new GFRP calculation controller is made on each call; none is kept here.
		/// </summary>
		public override GALVENO.Services.Concrete.IConcSectionCalcService GetChecksController()
		{
            return new GALVENO.Services.Concrete.ServicePoint.Calculations.GFRP.CalculationControllerGFRP();
        }

		/// <summary>
		/// No design controller exists for GFRP, in line with IsDesignAvailable returning false.
		/// </summary>
		public override GALVENO.Services.Concrete.IConcSectionCalcService GetDesignController()
		{
            return null;
        }

		/// <summary>
		/// Design is never available for GFRP, so GetConcreteCalcManager passes false for it.
		/// </summary>
		public override bool IsDesignAvailable(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section)
		{
            return false;
        }

		/// <summary>
		/// Sections are not updated for GFRP; the body is empty.
		/// </summary>
		public override void UpdateSections(IEnumerable<GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection> sections)
		{ }

		/// <summary>
		/// Loads are not updated for GFRP; the body is empty.
		/// </summary>
		public override void UpdateLoads(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section)
		{ }

		/// <summary>
		/// Hands back the inherited project data view model unchanged.
		/// </summary>
		public override object GetProjectData()
		{
            return GetProjectDataViewModel();
        }

        /// <summary>
        /// The calculation setup view model, reused while the selected member keeps the same setup
        /// object; replaced in GetViewModelCalculationSetup.
        /// </summary>
        private CalculationSetupDataGFRPVM calculationSetupVM;

        /// <summary>
        /// The view model of the calculation setup of the selected section's member. It is kept while
        /// the member keeps its setup, so what the user chose in it (the annex ...) stays.
        /// </summary>
        public override object GetViewModelCalculationSetup()
        {
            // The setup must be a MemberDataCalculationSetup, otherwise the as-cast gives null.
            // The view model is rebuilt when its setup differs from this one by the != comparison.
            // For example, two sections whose members share one setup object share one view model,
            // and a section with another setup gets a new one.
            MemberDataCalculationSetup setup = SelectedSingleCheckSection.CheckMember.GetAttribute<GALVENO.Services.MemberData.Concrete.IConcreteMemberData>().GetCalculationSetup() as MemberDataCalculationSetup;
            if (this.calculationSetupVM == null || this.calculationSetupVM.MemberDataCalculationSetupVM != setup)
            {
                this.calculationSetupVM = new CalculationSetupDataGFRPVM(setup, Project.RcsModeler);
            }

            return this.calculationSetupVM;
        }

        /// <summary>Lets the action hear the changes of the selected section's calculation setup.</summary>
        public override void ConnectEventOnSetup(Action<object, System.ComponentModel.PropertyChangedEventArgs> action)
        {
            // Only a setup that implements INotifyPropertyChanged is subscribed; for any other
            // setup the call does nothing.
            if (SelectedSingleCheckSection.CheckMember.GetAttribute<GALVENO.Services.MemberData.Concrete.IConcreteMemberData>().GetCalculationSetup() is System.ComponentModel.INotifyPropertyChanged setup)
            {
                setup.PropertyChanged += new System.ComponentModel.PropertyChangedEventHandler(action);
            }
        }

        /// <summary>Stops the action hearing the changes of the selected section's calculation setup.</summary>
        public override void DisconnectEventOnSetup(Action<object, System.ComponentModel.PropertyChangedEventArgs> action)
        {
            if (SelectedSingleCheckSection.CheckMember.GetAttribute<GALVENO.Services.MemberData.Concrete.IConcreteMemberData>().GetCalculationSetup() is System.ComponentModel.INotifyPropertyChanged setup)
            {
                // The handler built here equals the one added earlier only when the same Action
                // instance is passed, and only while the same section is selected, because the
                // setup is looked up again from the current selection; otherwise nothing is
                // removed.
                setup.PropertyChanged -= new System.ComponentModel.PropertyChangedEventHandler(action);
            }
        }

		/// <summary>
		/// A new view model is made on each call, so two calls give two view models over the same
		/// member data.
		/// </summary>
		public override object GetViewModelMemberData()
		{
            return new ConcreteMemberDataBaseGFRPVM(SelectedSingleCheckSection.CheckMember.GetAttribute<GALVENO.Services.MemberData.Concrete.IConcreteMemberData>(), Project.RcsModeler);
        }

		/// <summary>
		/// The control gets its own new member data view model as DataContext, built by
		/// GetViewModelMemberData.
		/// </summary>
		public override object GetMemberDataControl()
		{
            ConcreteMemberDataGFRPControl concreteMemberDataGFRPControl = new ConcreteMemberDataGFRPControl();
            concreteMemberDataGFRPControl.DataContext = GetViewModelMemberData();
            return concreteMemberDataGFRPControl;
        }

		/// <summary>
		/// GFRP has no column data; null is returned, as for its control below.
		/// </summary>
		public override object GetColumnData()
		{
            return null;
        }

		public override object GetColumnDataControl()
		{
            return null;
        }

		/// <summary>
		/// GFRP has no beam data; null is returned, as for its control below.
		/// </summary>
		public override object GetBeamData()
		{
            return null;
        }

		public override object GetBeamDataControl()
		{
            return null;
        }

		/// <summary>
		/// GFRP has no wall data; null is returned, as for its control below.
		/// </summary>
		public override object GetWallData()
		{
            return null;
		}

		public override object GetWallDataControl()
		{
            return null;
        }

		/// <summary>
		/// GFRP has no slab data; null is returned, as for its control below.
		/// </summary>
		public override object GetSlabData()
		{
            return null;
        }

		public override object GetSlabDataControl()
		{
            return null;
        }

		/// <summary>
		/// The control edits the GFRP setup held by the cached calculation setup view model, so it
		/// shares that view model with the calculation setup view. Its name cannot be edited.
		/// </summary>
		public override object GetProtocolSettingsSectionControl(Unity.IUnityContainer container)
		{
            // If the cached view model is not a CalculationSetupDataVM, the first as-cast gives
            // null and reading MemberDataCalculationSetupVM throws; a setup that is not
            // ICalculationSetupGFRP leaves CalcSectSetup null.
            return new ProtocolSettingsSectionControlGFRP()
            {
                CalcSectSetup = (GetViewModelCalculationSetup() as CalculationSetupDataVM).MemberDataCalculationSetupVM as GALVENO.Services.MemberData.Concrete.GFRP.ICalculationSetupGFRP,
                Container = container,
                NameEditable = false
            };
        }

		/// <summary>
		/// A new GFRP document setting is made for each call.
		/// </summary>
		public override ISectionDocumentSetting CreateNewSectionDocumentSetting()
		{
            return new SectionDocumentSettingGFRP();
		}

		/// <summary>
		/// Prepares a member's concrete data for GFRP. Existing data is reused, otherwise a new
		/// ConcreteMemberDataGFRP is added to the member. In both cases the exposure classes, the
		/// time axis, the member type and the setup values tied to the member type are then
		/// overwritten. The ref member is not replaced here. Existing data must implement
		/// IConcreteMemberDataGFRP, or the as-casts give null and the assignments throw.
		/// </summary>
		public override object GetNewMemberData(ref GALVENO.StructModel.Structure.ICheckMember member, GALVENO.StructModel.Structure.MemberType memberType)
		{
            GALVENO.Services.MemberData.Concrete.IConcreteMemberData memberData = member.GetAttribute<GALVENO.Services.MemberData.Concrete.IConcreteMemberData>();
            if (memberData == null)
            {
                memberData = new GALVENO.Services.MemberData.Concrete.GFRP.ConcreteMemberDataGFRP();
                member.AddAttribute(memberData);
            }
            (memberData as GALVENO.Services.MemberData.Concrete.GFRP.IConcreteMemberDataGFRP).ExposureClassesData = ((ICloneable)((Project.ProjectDataConcrete as GALVENO.Services.Concrete.GFRP.IProjectDataConcreteGFRP).ExposureClassesData)).Clone() as GALVENO.Services.Concrete.GFRP.IExposureClassesDataGFRP;
            // The time axis is set from the project's design working life, converted from years to
            // system units by Conversions.YearsToSystem.
            memberData.TimeAxis = new GALVENO.Services.MemberData.Concrete.TimeAxis(Conversions.YearsToSystem(Project.ProjectDataConcrete.DesignWorkingLife));
            memberData.MemberType = memberType;
            (memberData as GALVENO.Services.MemberData.Concrete.GFRP.IConcreteMemberDataGFRP).CalculationSetup.UpdateSettingAccMember(memberType);
            return memberData;
        }

		/// <summary>
		/// Redistribution reduction is not offered for GFRP members, whatever the member data.
		/// </summary>
		internal override bool IsRedistributionReductionAvailable(GALVENO.Services.MemberData.Concrete.IConcreteMemberData memberData)
		{
            return false;
        }

		/// <summary>
		/// No effective shear cross-section is created for GFRP; the body is empty.
		/// </summary>
		public override void CreateEffShearCss(Unity.IUnityContainer container)
		{}

		/// <summary>
		/// No effective stirrup for torsion is created for GFRP; the body is empty.
		/// </summary>
		public override void CreateEffStirrupTorsion(Unity.IUnityContainer container)
		{}

		/// <summary>
		/// Reads the entry under key 1013. Only an entry that is present and equal to 0 gives
		/// false; a missing key leaves value null and gives true. The entry has to be a boxed uint,
		/// as unboxing any other type throws InvalidCastException.
		/// </summary>
		public override bool Protection1D()
		{
            CI.Common.DE.Instance.Data.TryGetValue(1013, out object value);
            if (value != null && (uint)value < 1u)
                return false;

            return true;
        }

		/// <summary>
		/// Returns false for any project.
		/// </summary>
		public override bool Protection2D()
		{
            return false;
        }

        /// <summary>
        /// Returns false for any project.
        /// </summary>
        public override bool ProtectionStage()
		{
            return false;
        }

		/// <summary>
		/// The minimum mandrel diameter comes from the GFRP setup for the given stirrup diameter; a
		/// setup of any other type gives null.
		/// </summary>
		public override double? MinStirrupDiameterOfMandrel(double stirrupDiameter)
		{
            GALVENO.Services.Setup.Concrete.GFRP.IConcSetupGFRP concSetupGFRP = ViewModel.Project.ConcreteSetup as GALVENO.Services.Setup.Concrete.GFRP.IConcSetupGFRP;
            if (concSetupGFRP != null)
                return concSetupGFRP.MinDiameterOfMandrel(stirrupDiameter);

            return null;
        }

		/// <summary>
		/// Only effHeight and stirrupAngle reach the GFRP setup, which uses its beam rule; the bar
		/// and stirrup diameters, the smallest cross-section dimension and the member type are not
		/// read. A setup of another type gives null.
		/// </summary>
		public override double? MaxShearReinfDist(double reinfDiameter, double stirrupDiameter, double minCssDimension, double effHeight,
            double stirrupAngle, GALVENO.StructModel.Structure.MemberType memberType)
		{
            GALVENO.Services.Setup.Concrete.GFRP.IConcSetupGFRP concSetupGFRP = ViewModel.Project.ConcreteSetup as GALVENO.Services.Setup.Concrete.GFRP.IConcSetupGFRP;
            if (concSetupGFRP != null)
            {
                return concSetupGFRP.MaxShearReinfDistBeam(effHeight, stirrupAngle);
            }

            return null;
        }

		internal override void CreateStandardSectionExtremesFromTable(Unity.IUnityContainer container)
		{
            // The project is checked for null only here; the lines below use Project without such
            // a check.
            bool fireResistance = Project?.ProjectData != null && Project.ProjectData.FireResistanceCheck;
            // The dialog view model gets fixed flags, the fire resistance flag of the project and
            // the description of the selected section as its title text.
            StandardSectionExtremesFromTableVM vm = new StandardSectionExtremesFromTableVM(false, false, false, true, false, fireResistance, SelectedCheckSection.Description);

            FillDataToExtremeTable(vm);
            PropEditDialog prop = new PropEditDialog(Project.ContainerStorage, container, vm, false, ViewModel.LimitValueProvider, Application.Current.MainWindow);
            bool? dialogResult = prop.ShowDialog();
            // Extremes are created only when the dialog returns true; Cancel gives false and a
            // closed dialog may give null, and both leave the section unchanged.
            if (dialogResult.HasValue && dialogResult.Value)
            {
                CreateStandardSectionExtremesFromTable(vm);
            }
		}

		internal override void CreateStandardSlabExtremesFromTable(Unity.IUnityContainer container)
		{
            bool fireResistance = Project?.ProjectData != null && Project.ProjectData.FireResistanceCheck;
            // The two-way slab table is made for the CCsCZgFRP code, with the same fire resistance
            // flag as the section table above.
            TwoWaySlabSectionExtremesFromTableVM vm = new TwoWaySlabSectionExtremesFromTableVM(CountryCode.CCsCZgFRP, false, false, fireResistance, SelectedCheckSection.Description);
            FillDataToExtremeTable(vm);
            PropEditDialog prop = new PropEditDialog(Project.ContainerStorage, container, vm, false, ViewModel.LimitValueProvider, Application.Current.MainWindow);

            bool? dialogResult = prop.ShowDialog();
            // As for the section table, only a true dialog result creates the two-way slab
            // extremes.
            if (dialogResult.HasValue && dialogResult.Value)
            {
                CreateTwoWaySlabSectionExtremesFromTable(vm);
            }
		}

		/// <summary>
		/// Copies the export settings of the presenter into the GFRP setup: the normal force step
		/// is multiplied by 1000, so a step of 2 is stored as 2000, and the Precise plane type maps
		/// to ConvexHull while any other type maps to Tangent. A setup of another type is left
		/// untouched.
		/// </summary>
		internal override void SetPropertiesForIDExport(SetupPresenter presentSetup)
		{
            GALVENO.Services.Setup.Concrete.GFRP.IConcSetupGFRP concSetupGFRP = ViewModel.Project.ConcreteSetup as GALVENO.Services.Setup.Concrete.GFRP.IConcSetupGFRP;
            if (concSetupGFRP != null)
            {
                concSetupGFRP.InteractionDiagramDivision = presentSetup.NormalForceExportStep * 1000;
                concSetupGFRP.InteractionDiagramExportType = presentSetup.TypeExportDiagram == DiagramPlaneType.Precise ?
                    GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethod.ConvexHull : GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethod.Tangent;
            }
		}

		/// <summary>
		/// The calculator receives the GFRP setup and GFRP project concrete data through as-casts,
		/// so data of another type arrives as null. It uses the model factory that
		/// InitializeCalculators last set on the view model.
		/// </summary>
		internal override GALVENO.Services.Concrete.ServicePoint.Calculations.ICheck GetInteractionDiagramPointsCalculator()
		{
            return new GALVENO.Services.Concrete.ServicePoint.Calculations.GFRP.CalculateDiagramPointsGFRP(Project.ConcreteSetup as GALVENO.Services.Setup.Concrete.GFRP.IConcSetupGFRP,
                Project.ProjectDataConcrete as GALVENO.Services.Concrete.GFRP.IProjectDataConcreteGFRP, Project.ProjectData, ViewModel.ModelFactory);
		}

		/// <summary>
		/// Opens the GFRP code values dialog on the project setup; a null dialog result is turned
		/// into false by GetValueOrDefault, so only OK gives true.
		/// </summary>
		internal override bool PresentConcreteSetup(Unity.IUnityContainer container)
		{
            CodeValuesPresenterGFRPVM vm = new CodeValuesPresenterGFRPVM(Project.ConcreteSetup, Project.RcsModeler);
            PropEditDialog prop = new PropEditDialog(Project.ContainerStorage, container, vm, false, ViewModel.LimitValueProvider, Application.Current.MainWindow);
            return prop.ShowDialog().GetValueOrDefault();
        }

		/// <summary>
		/// Lists one entry per elastic-loss time interval, the combination id paired with the start
		/// and end times in days. For example, times that convert to 28 and 365 days give "28 -
		/// 365". GetLongTermLossesResult returns null here, so the list comes back empty, never
		/// null.
		/// </summary>
		public override List<ValueDescriptionPair> LongTermLossesTimeInterval(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, Results.Checks.IResultInSectionProvider results)
		{
            List<ValueDescriptionPair> timeIntervals = new List<ValueDescriptionPair>();

            GALVENO.Services.Concrete.ServicePoint.Results.ResLongthermLosses resLongthermLosses = GetLongTermLossesResult(section, results) as GALVENO.Services.Concrete.ServicePoint.Results.ResLongthermLosses;
            if (resLongthermLosses != null)
            {
                foreach (GALVENO.Services.Concrete.ServicePoint.Results.IResOneCombiBase resOneCombiBase in resLongthermLosses.TimeIntervalsElasticLosses.CombiResults)
                {
                    string desc = ((Conversions.SystemToDays((resOneCombiBase as GALVENO.Services.Concrete.ServicePoint.Results.ResTimeIntervalElasticLosses).Time.BegTime)).ToString() + " - " +
                        (Conversions.SystemToDays((resOneCombiBase as GALVENO.Services.Concrete.ServicePoint.Results.ResTimeIntervalElasticLosses).Time.EndTime)).ToString());

                    ValueDescriptionPair item = new ValueDescriptionPair(resOneCombiBase.Id, desc);
                    timeIntervals.Add(item);
                }
            }
            return timeIntervals;
        }

		/// <summary>
		/// Pairs each combination id with its extreme name, in the order of the combination
		/// results. Input that is not a ResListChecks, or has null CombiResults, gives an empty
		/// list, never null.
		/// </summary>
		public override List<ValueDescriptionPair> CombinationList(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, Results.Checks.IResultCheckBase results)
		{
            List<ValueDescriptionPair> combinations = new List<ValueDescriptionPair>();

            GALVENO.Services.Concrete.ServicePoint.Results.ResListChecks resListChecks = results as GALVENO.Services.Concrete.ServicePoint.Results.ResListChecks;
            if (resListChecks != null && resListChecks.CombiResults != null)
            {
                foreach (GALVENO.Services.Concrete.ServicePoint.Results.IResOneCombiBase resOneCombiBase in resListChecks.CombiResults)
                {
                    ValueDescriptionPair item = new ValueDescriptionPair(resOneCombiBase.Id, resOneCombiBase.ExtremeName);
                    combinations.Add(item);
                }
            }

            return combinations;
        }

		/// <summary>
		/// Unlike the other load controls, this view is made without its view model, which reaches
		/// it only as DataContext; it reads SelectedCheckSection, not SelectedSingleCheckSection.
		/// </summary>
		public override ObjectPresentationControl GetInputLoadActionStagesControl()
		{
            InputLoadsActionStagesControlVM inputLoadsActionStagesControlVM = new InputLoadsActionStagesControlVM(SelectedCheckSection, ViewModel);
            InputLoadsActionStagesControl inputLoadsActionStagesControl = new InputLoadsActionStagesControl();
            inputLoadsActionStagesControl.DataContext = inputLoadsActionStagesControlVM;
            return inputLoadsActionStagesControl;
        }

		/// <summary>
		/// The minimum clear distance of longitudinal bars is the largest of three values from the
		/// GFRP setup: Value4 itself, the bar diameter times Value2 and the stone diameter of the
		/// concrete times Value3. For example, Value4 = 20, Value2 = 1, Value3 = 1.5, diameter 16
		/// and stone 16 give max(20, 16, 24) = 24. The bool Value1 and numLayers are not read. A
		/// setup or concrete that is not GFRP gives null.
		/// </summary>
		public override double? MinLongReinfDist(double diameter, IMaterial concrete, int numLayers)
		{
            GALVENO.Services.Setup.Concrete.GFRP.IConcSetupGFRP concSetupGFRP = ViewModel.Project.ConcreteSetup as GALVENO.Services.Setup.Concrete.GFRP.IConcSetupGFRP;
            if (concSetupGFRP != null)
            {
                GALVENO.StructModel.Libraries.Material.GFRP.IMatConcreteGFRP matConcreteGFRP = concrete as GALVENO.StructModel.Libraries.Material.GFRP.IMatConcreteGFRP;
                if (matConcreteGFRP != null)
                {
                    GALVENO.Services.Setup.Setup4Values<bool, double, double, double> value = concSetupGFRP.MinLongReinfDist;
                    return System.Math.Max(System.Math.Max(value.Value4, diameter * value.Value2), matConcreteGFRP.StoneDiameter * value.Value3);
                }
            }
            return null;
        }

		/// <summary>
		/// The minimum anchorage length of shear bars is the larger of Value2 times the diameter
		/// and Value3. For example, Value2 = 10 and Value3 = 50 give 60 for a diameter of 6 and 50
		/// for a diameter of 4. A setup of another type, or a missing setting, gives null.
		/// </summary>
		public override double? MinAnchorageLengthShearReinf(double diameter)
		{
            GALVENO.Services.Setup.Concrete.GFRP.IConcSetupGFRP concSetupGFRP = ViewModel.Project.ConcreteSetup as GALVENO.Services.Setup.Concrete.GFRP.IConcSetupGFRP;
            if (concSetupGFRP != null)
            {
                var anchLenShear = concSetupGFRP.MinAnchLenShear;
                if (anchLenShear != null)
                {
                    return System.Math.Max(anchLenShear.Value2 * diameter, anchLenShear.Value3);
                }
            }

            return null;
        }

		/// <summary>
		/// The bent-up distance is 1 for any reinforced section.
		/// </summary>
		internal override double GetDefaultBentUpDistance(GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSection)
		{
            return 1;
        }

		/// <summary>
		/// Setting design reinforcement has no effect for GFRP, and the getter below stays false.
		/// </summary>
		internal override void SetDesignReinforcement(bool design)
		{ }

		internal override bool GetDesignReinforcement()
		{
            return false;
        }

		/// <summary>
		/// Strut angle optimisation is off for GFRP; the setter below ignores its value and returns
		/// false.
		/// </summary>
		internal override bool GetCodeStrutAngleOptimalization()
		{
            return false;
        }

		internal override bool SetCodeStrutAngleOptimalization(bool value)
		{
            return false;
        }

		/// <summary>
		/// The code strut angle reads as 0, and the setter below ignores its value and returns
		/// false.
		/// </summary>
		internal override double GetCodeTheta()
		{
            return 0;
        }

		internal override bool SetCodeTheta(double value)
		{
            return false;
        }

		/// <summary>
		/// Builds the GFRP calculation manager from the selected section with its reinforced
		/// section, the model factory, the material diagram parameters, the result storage, the
		/// project data and the model cache. The material parameters are taken with a null
		/// combination, so they do not depend on any result. The result storage is cast explicitly
		/// to IServicePointResultStorage, which throws if the project results are of another type.
		/// </summary>
		internal override GALVENO.Services.Concrete.ServicePoint.Calculations.ConcreteCalcManager GetConcreteCalcManager()
		{

            var selectedSection = GetSectionWithReinfSection(SelectedSingleCheckSection.ReinfSection);
            var modelFactory = ViewModel.GetModelFactory(SelectedSingleCheckSection);
            var matDiagramFactory = ViewModel.GetMatDiagramConcreteParam(SelectedSingleCheckSection, modelFactory, null);

            // IsDesignAvailable returns false, so the && stops there, the staged-section test is
            // not evaluated and design is passed as false.
            var isDesignAvailable = IsDesignAvailable(SelectedSingleCheckSection) && !selectedSection.SelectedSections.Any(
                s => s is GALVENO.Services.Concrete.ServicePoint.IStagedSection);

            return new GALVENO.Services.Concrete.ServicePoint.Calculations.ConcreteCalcManagerGFRP(Project.ConcreteSetup, modelFactory, matDiagramFactory, selectedSection, (Results.Checks.IServicePointResultStorage)Project.ProjectResults,
                Project.ProjectData, Project.ProjectDataConcrete, ViewModel.ModelCache, isDesignAvailable, AreChecksInGrcsAvailable(selectedSection.SelectedSections), ViewModel.NecessaryRebuildProject(),
                ViewModel.RebuildRibbonButtonEnabled);
		}

		/// <summary>
		/// Limitation checks are disabled for GFRP.
		/// </summary>
		public override bool EnableLimitationCheck()
		{
            return false;
        }

		/// <summary>
		/// The M-N-kappa diagram is the only check reported as available for any section;
		/// CanCalculationBySetup then leaves the decision to the MNKappaDiagram flag.
		/// </summary>
		public override bool IsCheckMNKappadiagramAvailable(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section)
		{
            return true;
		}

		/// <summary>
		/// Reported as unavailable, so CanCalculationBySetup treats the deflection flag as off.
		/// </summary>
		public override bool IsCheckDeflectionAvailable(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section)
		{
            return false;
		}

		/// <summary>
		/// Fatigue checks are reported as unavailable.
		/// </summary>
		public override bool IsCheckFatigueAvailable()
		{
            return false;
		}

		/// <summary>
		/// Fire resistance checks are reported as unavailable.
		/// </summary>
		public override bool IsCheckFireResistanceAvailable()
		{
            return false;
		}

		/// <summary>
		/// Reported as unavailable whatever checkTendon is, so CanCalculationBySetup treats the
		/// brittle failure flag as off.
		/// </summary>
		public override bool IsCheckBrittleFailureAvailable(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section, bool checkTendon)
		{
            return false;
        }

		/// <summary>
		/// Reported as unavailable; CanCalculationBySetup does not consult this method.
		/// </summary>
		public override bool IsCheckShearAvailable(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section)
		{
            return false;
        }

		/// <summary>
		/// Reported as unavailable; CanCalculationBySetup does not consult this method.
		/// </summary>
		public override bool IsCheckTorsionAvailable(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section)
		{
            return false;
		}

		/// <summary>
		/// Reported as unavailable; CanCalculationBySetup does not consult this method.
		/// </summary>
		public override bool IsCheckInteractionAvailable(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section)
		{
            return false;
        }

		/// <summary>
		/// Reported as unavailable; CanCalculationBySetup does not consult this method.
		/// </summary>
		public override bool IsCheckStiffnessAvailable(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section)
		{
            return false;
		}

		/// <summary>
		/// Reported as unavailable; CanCalculationBySetup does not consult this method.
		/// </summary>
		public override bool IsCheckStressLimitationAvailable(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section)
		{
            return false;
        }

		/// <summary>
		/// Linear stress checks are reported as unavailable.
		/// </summary>
		public override bool IsCheckLinearStressAvailable(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section)
		{
            return false;
        }

		/// <summary>
		/// Crack width checks are reported as unavailable.
		/// </summary>
		public override bool IsCheckCrackWidthAvailable(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section)
		{
            return false;
		}

		/// <summary>
		/// Detailing checks are reported as unavailable.
		/// </summary>
		public override bool IsCheckDetailingAvailable(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section)
		{
            return false;
		}

		/// <summary>
		/// SLS checks as a group are reported as unavailable.
		/// </summary>
		public override bool IsCheckSLSAvailable(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section)
		{
            return false;
		}

		/// <summary>
		/// Redistribution and reduction are reported as unavailable, like
		/// IsRedistributionReductionAvailable.
		/// </summary>
		public override bool IsRedistAndReductAvailable(GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection section)
		{
            return false;
        }

        /// <summary>
        /// Tendons are not presented for GFRP sections.
        /// </summary>
        public override bool AreTendonsNecessaryToPresent()
        {
            return false;
        }
    }
}
