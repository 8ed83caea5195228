/*
 * Base class for the operations behind a single-section concrete check view model. It passes
 * project, selection, scene and current-combination state through to the SingleCheckViewModel it
 * wraps, and it declares the checks, availability tests, controls and calculators that derived
 * classes must supply. Its shared helpers copy a section's extreme loads into editable tables and
 * write edited tables back as extremes, draw results into the main result scene, step through
 * two-way slab combinations by check angle, and read or write concrete setup options. Many helpers
 * read ActSelectedResULSCheckResponse, the combination currently shown, and some of them overwrite
 * it. Drawing helpers follow one order: build a model from the section's model factory, fill a new
 * SceneStrain, add the two-way slab check directions, then rewrite the scene of the main result
 * view.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using GALVENO.Analysis;
using CI.Common;
using GALVENO.ConcServicePresentation;
using GALVENO.ConcServicePresentation.Presenters.ProjectDataPresentation;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Protocol;
using GALVENO.Concrete.ReinforcedSection.Proxy;
using CI.ControlLibraryWpf;
using CI.ControlLibraryWpf.WpfPresenterScene2D;
using CI.DataModel;
using GALVENO.Results.Checks;
using CI.SceneDrw2D;
using GALVENO.Services.Concrete;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Concrete.ServicePoint.Results;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.Setup.Concrete;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Structure;
using GALVENO.UI.Common;
using GALVENO.UI.Concrete.ServicePoint.Properties;
using GALVENO.UI.Services.Concrete.ReinfSectResultsPresenter;
using GALVENO.UI.Services.Concrete.ReinforcedSection;
using Unity;

namespace GALVENO.UI.Concrete.ServicePoint.ViewModel
{
    /// <summary>
    /// Every abstract member must be supplied by a derived class. The concrete members here work
    /// only through the wrapped view model, its project, its region manager and the presenters they
    /// call.
    /// </summary>
    public abstract class SingleCheckViewModelOperations
    {
        /// <summary>
        /// The only state the class owns, and every forwarding property below reads through it.
        /// After Release sets it to null, ViewModel returns null and the other forwarders throw
        /// NullReferenceException.
        /// </summary>
        private SingleCheckViewModel singleCheckViewModel = null;

        /// <summary>
        /// The view model is stored as given and not checked. A null argument only shows up when a
        /// forwarding member is first used.
        /// </summary>
        protected SingleCheckViewModelOperations(SingleCheckViewModel singleCheckViewModel)
        {
            this.singleCheckViewModel = singleCheckViewModel;
        }

        public SingleCheckViewModel ViewModel => singleCheckViewModel;

        public SingleCheckProject Project => ViewModel.Project;

        public ISingleCheckSection SelectedSingleCheckSection => ViewModel.SelectedSingleCheckSection;

        /// <summary>
        /// Two selections are passed through. The extreme-table code casts SelectedCheckSection to
        /// ISectionBase. The drawing, angle navigation and overall model code use
        /// SelectedSingleCheckSection.
        /// </summary>
        public ISingleCheckSection SelectedCheckSection => ViewModel.SelectedCheckSection;

        /// <summary>
        /// Scene and SceneStrain write through to the view model, so a scene assigned here is the
        /// one the view model holds. The drawing helpers assign a new Scene2D to SceneStrain before
        /// each picture.
        /// </summary>
        public Scene2D Scene { get => ViewModel.Scene; set => ViewModel.Scene = value; }

        public Scene2D SceneStrain { get => ViewModel.SceneStrain; set => ViewModel.SceneStrain = value; }

        /// <summary>
        /// The selected reinforced-section point is handed to the stress–strain diagram presenter
        /// in PresentResultStrain.
        /// </summary>
        public IResultCheckPoint ActSelectedReinfSectPoint { get => ViewModel.ActSelectedReinfSectPoint; set => ViewModel.ActSelectedReinfSectPoint = value; }

        /// <summary>
        /// The combination currently shown. GetResListChecks, the angle navigation and
        /// GetReinfSectionToPresentResult read it. GetActSelectedResCheckAngle and
        /// ExtremeCheckAngle overwrite it, so call order matters. A two-way slab needs a selection
        /// with a check angle before its rotated reinforced section can be drawn.
        /// </summary>
        public IResultCheckBase ActSelectedResULSCheckResponse { get => ViewModel.ActSelectedResULSCheckResponse; set => ViewModel.ActSelectedResULSCheckResponse = value; }

        /// <summary>
        /// Takes the first result list of type T and returns its combination for the selected check
        /// angle. The angle comes from GetActSelectedResCheckAngle over all combination types,
        /// which for a two-way slab may first reset the current selection to the combination with
        /// the highest CheckValue. For other sections the angle is null. Returns null when results
        /// is null or holds no list of type T.
        /// </summary>
        public IResultCheckBase GetResultsForDocument<T>(ISingleCheckSection section, IResultInSectionProvider results)
          where T : GALVENO.Services.Concrete.ServicePoint.Results.IResListChecks
        {
            if (results != null)
            {
                // OfType<T>() filters by runtime type, so when results holds several lists of that
                // kind the first one wins.
                T resList = results.OfType<T>().FirstOrDefault();
                if (resList != null)
                {
                    double? checkAngle = GetActSelectedResCheckAngle(section, resList, ActualResultCombi.All);
                    return resList.GetCombiAccAngle(checkAngle, null);
                }
            }
            return null;
        }

        /// <summary>
        /// Returns false unless ProtectionStage() holds and at least one project section is not a
        /// StandardSlab; an empty section list therefore gives false. Past that gate, three rules
        /// are tested in order and each can still give false. First: prestressed beam or wall
        /// functionality together with ExistOnlyNonStagedColumn. Second: slab functionality with
        /// every section a StandardSection. Third: no column functionality and no reinforced
        /// section with a tendon. Example: slab-only functionality with all sections
        /// StandardSection ends at the second rule with false. With column and no slab, prestressed
        /// beam or wall functionality, all three rules are passed and the result is true.
        /// </summary>
        public virtual bool AreTendonsNecessaryToPresent()
        {
            IEnumerable<ISingleCheckSection> selSections = Project.Sections;
            if (ProtectionStage() && selSections.Any(s => !(s is StandardSlab)))
            {
                if (Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.PrestressedBeam || c == RcsFuncion.Wall) && ExistOnlyNonStagedColumn())
                {
                    return false;
                }
                if (Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.Slab))
                {
                    if (selSections.All(s => s is StandardSection))
                    {                        
                        return false;
                    }
                }
                if (!Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.Column))
                {
                    if (!selSections.Any(c => c.ReinfSection.ExistTendon()))
                    {                                                
                        return false;
                    }
                }
                return true;
            }
            return false;
        }

        public abstract void InitializeCalculators();

        public abstract void RecalcSecondOrderEffectAfterChange();

        public abstract void RecalculateDimForceTwoWaySlab();

        #region Checks

        #region ULS Checks

        public abstract IResultCheckBase GetULSResponseResult(ISingleCheckSection section, IResultInSectionProvider results, ActualResultCombi actualResultCombi);

        public abstract IResultCheckBase GetULSCapacityResult(ISingleCheckSection section, IResultInSectionProvider results, ActualResultCombi actualResultCombi);

        public abstract IResultCheckBase GetULSShearResult(ISingleCheckSection section, IResultInSectionProvider results, ActualResultCombi actualResultCombi);

        public abstract IResultCheckBase GetULSTorsionResult(ISingleCheckSection section, IResultInSectionProvider results, ActualResultCombi actualResultCombi);

        public abstract IResultCheckBase GetULSInteractionResult(ISingleCheckSection section, IResultInSectionProvider results, ActualResultCombi actualResultCombi);

        public abstract IResultCheckBase GetULSLateralShearResult(ISingleCheckSection section, IResultInSectionProvider results);

        #endregion ULS Checks

        #region SLS Checks

        public abstract IResultCheckBase GetSLSStiffnessResultForDrawing(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract IResultCheckBase GetSLSStiffnessResultForDocument(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract IResultCheckBase GetMNKappaDiagramResultForDrawing(ISingleCheckSection section, IResultInSectionProvider results, CalculationType calcType, GALVENO.Services.Concrete.ServicePoint.Results.CalculatedDirection direction);

        public abstract IResultCheckBase GetMNKappaDiagramResultForDocument(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract IResultCheckBase GetSLSCrackWidthResultForDrawing(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract IResultCheckBase GetSLSCrackWidthResultForDocument(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract IResultCheckBase GetSLSStressLimitationResultForDrawing(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract IResultCheckBase GetSLSStressLimitationResultForDocument(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract IResultCheckBase GetSLSDeflectionResult(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract IResultCheckBase GetULSDetailingResult(ISingleCheckSection section, IResultInSectionProvider results);

        #endregion SLS Checks

        #region Other checks

        public abstract IResultCheckBase GetFireResistanceResults(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract IResultCheckBase GetColumnsResult(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract IResultCheckBase GetDimForcesTwoWaySlabResult(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract IResultCheckBase GetLongTermLossesResult(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract IResultCheckBase GetSLSBrittleFailureResult(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract IResultCheckBase GetCharacteristicsResult(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract IResultCheckBase GetLinearStressResult(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract IResultCheckBase GetConcreteCover(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract IResultCheckBase GetCreepAndShrinkage(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract IResultCheckBase GetRedistribution(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract IResultCheckBase GetFatigueResults(ISingleCheckSection section, IResultInSectionProvider results, ActualResultCombi actualResultCombi);

        public abstract IResultCheckBase GetFatigueResultsForDocument(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract IResultCheckBase GetStateOfCrossSectionResults(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract IResultCheckBase GetULSSectionsCapacityResults(ISingleCheckSection selectedCheckSection);

        public abstract IResultCheckBase GetInitialStateOfCrossSectionResults(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract IResultCheckBase GetDesignReinforcementResults(ISingleCheckSection section, IResultInSectionProvider results);
        #endregion Other checks

        internal abstract bool PresentConcreteSetup(IUnityContainer container);


        public abstract IResultCheckBase GetResultForSlab(ISingleCheckSection section, IResultCheckBase resultBase, double? checkAngle);

        /// <summary>
        /// Show result in preview
        /// - this method present all result types and present specific result not result types
        /// </summary>
        /// <param name="result">result</param>
        public abstract void PresentSingleResultPreview(IResultCheckBase result);

        /// <summary>
        /// The three strength hooks below do nothing by default, so a derived class overrides only
        /// the ones it needs.
        /// </summary>
        internal virtual void SetConcreteStrengthCssData(GALVENO.Services.NonConformity.NonConformityInSection nonconformities)
        {
        }

        internal virtual void PresentConcreteStrenghtReductionFactor(IUnityContainer container)
        {
        }

        internal virtual void ResetConcreteStrengthReductionFactor()
        {
        }

        /// <summary>
        /// Breaks the link to the view model. The object is not usable afterwards because every
        /// forwarding member dereferences the cleared field.
        /// </summary>
        public void Release()
        {
            singleCheckViewModel = null;
        }

        #region Result Presentation

        public abstract void UpdateViewResultOveral(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract void UpdateViewResultStrain(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract void UpdateViewResultDiagram(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract void UpdateViewResultCrackWidth(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract void UpdateViewResultShear(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract void UpdateViewResultTorsion(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract void UpdateViewResultInteraction(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract void UpdateViewResultSLSStressLimit(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract void UpdateViewResultSLSStiffness(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract void UpdateViewResultDetailing(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract void UpdateViewResultDeflections(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract void UpdateViewResultMNKappaDiagram(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract void UpdateViewResultCreepAndShrinkage(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract void UpdateViewResultLinearStress(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract void UpdateViewResultConcreteCover(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract void UpdateViewResultCrossSectionCharacteristics(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract void UpdateViewResultLongTermLosses(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract void UpdateViewResultFatigue(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract void UpdateViewResultStateOfCrossSection(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract void UpdateViewResultRedistribution(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract void UpdateViewResultInitialStateOfCrossSection(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract void UpdateViewResultDesignReinforcement(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract void UpdateViewResultFireResistance(ISingleCheckSection section, IResultInSectionProvider results);

        public abstract void UpdateViewSectionsResultsDiagram(ISingleCheckSection section, IResultInSectionCaseProvider results);

        #endregion Result Presentation

        #region Check availabilities

        public abstract bool IsCheckSLSAvailable(ISingleCheckSection section);

        public abstract bool IsCheckCrackWidthAvailable(ISingleCheckSection section);

        public abstract bool IsCheckDetailingAvailable(ISingleCheckSection section);

        public abstract bool IsCheckMNKappadiagramAvailable(ISingleCheckSection section);

        public abstract bool IsCheckDeflectionAvailable(ISingleCheckSection section);

        public abstract bool IsCheckFatigueAvailable();

        public abstract bool IsCheckFireResistanceAvailable();

        public abstract bool IsCheckBrittleFailureAvailable(ISingleCheckSection section, bool checkTendon);

        public abstract bool IsCheckShearAvailable(ISingleCheckSection section);

        public abstract bool IsCheckTorsionAvailable(ISingleCheckSection section);

        public abstract bool IsCheckInteractionAvailable(ISingleCheckSection section);

        public abstract bool IsCheckStiffnessAvailable(ISingleCheckSection section);

        public abstract bool IsCheckStressLimitationAvailable(ISingleCheckSection section);

        public abstract bool IsCheckLinearStressAvailable(ISingleCheckSection section);

        /// <summary>
        /// Check, if redistribution and reduction is available for current project and section
        /// </summary>
        /// <param name="section"></param>
        /// <returns></returns>
        public abstract bool IsRedistAndReductAvailable(ISingleCheckSection section);

        public abstract bool IsImportTendonAvailable();

        public abstract bool IsActiveViewConcreteResult(object tag, out object result);

        public abstract void ShowColumnLoads();

        public abstract void ShowBeamLoads(IUnityContainer container);

        public abstract bool CanCalculation(ConcServicePresentStateEnum arg);
        public abstract bool CanCalculationBySetup(ConcServicePresentStateEnum arg);

        #endregion Check availabilities

        #endregion Checks

        #region Checks Calculation

        public abstract IConcSectionCalcService GetChecksController();

        #endregion Checks Calculation

        #region Design Calculation

        public abstract IConcSectionCalcService GetDesignController();

        /// <summary>
        /// Check if calculate design is available
        /// </summary>
        /// <param name="section"></param>
        /// <returns></returns>
        public abstract bool IsDesignAvailable(ISingleCheckSection section);

        #endregion Design Calculation

        #region Update Methods

        public abstract void UpdateSections(IEnumerable<ISingleCheckSection> sections);

        public abstract void UpdateLoads(ISingleCheckSection section);

        #endregion Update Methods

        #region Controls

        public abstract object GetProjectData();

        public abstract object GetColumnData();

        public abstract object GetColumnDataControl();

        public abstract object GetBeamData();

        public abstract object GetBeamDataControl();

        public abstract object GetWallData();

        public abstract object GetWallDataControl();

        public abstract object GetSlabData();

        public abstract object GetSlabDataControl();

        public abstract object GetViewModelCalculationSetup();

        public abstract object GetViewModelMemberData();

        public abstract object GetMemberDataControl();

        public abstract object GetProtocolSettingsSectionControl(IUnityContainer container);

        public abstract ISectionDocumentSetting CreateNewSectionDocumentSetting();

        #endregion Controls

        #region Project

        public abstract object GetNewMemberData(ref GALVENO.StructModel.Structure.ICheckMember member, MemberType memberType);

        internal abstract bool IsRedistributionReductionAvailable(GALVENO.Services.MemberData.Concrete.IConcreteMemberData memberData);

        public abstract void ConnectEventOnSetup(Action<object, PropertyChangedEventArgs> action);
        public abstract void DisconnectEventOnSetup(Action<object, PropertyChangedEventArgs> action);

        public abstract void CreateEffShearCss(IUnityContainer container);
        public abstract void CreateEffStirrupTorsion(IUnityContainer container);

        public abstract Visibility CheckCodeVisibility(string name);


        internal abstract bool CheckCodeData(GALVENO.Services.MemberData.Concrete.IReinfSectionData reinfSectionData);

        #endregion Project

        #region Input Loads

        public abstract ObjectPresentationControl GetInputLoadBasicControl(double lcsRotation);

        public abstract ObjectPresentationControl GetInputLoadTwoWaySlabControl();

        public abstract ObjectPresentationControl GetInputLoadStagedControl(double lcsRotation);

        public abstract ObjectPresentationControl GetInputLoadActionStagesControl();

        #endregion Input Loads

        #region Materials for reinf. sections

        public abstract List<IMatConcrete> GetConcreteMaterialSource(bool filterExpClass, bool filterCode, out string errMessage);

        #endregion Materials for reinf. sections

        #region Concrete material editor

        internal abstract GALVENO.Services.Concrete.ServicePoint.Calculations.ConcreteCalcManager GetConcreteCalcManager();

        #endregion Concrete material editor

        #region Properties

        public abstract bool Protection1D();

        public abstract bool Protection2D();

        public abstract bool ProtectionStage();

        /// <summary>
        /// Minimal permitted diameter of mandrel for the shear reinforcement
        /// </summary>
        /// <param name="stirrupDiameter">stirrup diemeter</param>
        /// <returns>diameter in meter</returns>
        public abstract double? MinStirrupDiameterOfMandrel(double stirrupDiameter);

        /// <summary>
        /// Maximal distance of the shear reinforcement
        /// </summary>
        /// <param name="reinfDiameter">diameter of longitudial diameter in meter</param>
        /// <param name="stirrupDiameter">stirrup diameter in meter</param>
        /// <param name="minCssDimension">minimal dimension of concrete cross section in meter</param>
        /// <param name="effHeight">effective height in meter</param>
        /// <param name="stirrupAngle">angle of shear reinforcement in degree</param>
        /// <returns></returns>
        public abstract double? MaxShearReinfDist(double reinfDiameter, double stirrupDiameter, double minCssDimension, double effHeight, double stirrupAngle, MemberType memberType);

        /// <summary>
        /// Minimal permitted distance of the longitudial reinforcement
        /// </summary>
        /// <param name="diameter">longitudial diameter in meter</param>
        /// <param name="concrete">concrete material</param>
        /// <param name="numLayers">number of layers</param>
        /// <returns>distance in meter</returns>
        public abstract double? MinLongReinfDist(double diameter, IMaterial concrete, int numLayers);

        /// <summary>
        /// Minimal permitted anchorage length of the shear reinforcement
        /// </summary>
        /// <param name="diameter">stirrup diameter in meter</param>
        /// <returns>length in meter</returns>
        public abstract double? MinAnchorageLengthShearReinf(double diameter);

        #endregion Properties

        #region Standard Section Extremes

        internal abstract void CreateStandardSectionExtremesFromTable(IUnityContainer container);

        internal abstract void CreateStandardSlabExtremesFromTable(IUnityContainer container);

        internal abstract void SetPropertiesForIDExport(SetupPresenter presentSetup);

        #endregion Standard Section Extremes

        #region Interaction Diagram

        internal abstract GALVENO.Services.Concrete.ServicePoint.Calculations.ICheck GetInteractionDiagramPointsCalculator();

        #endregion Interaction Diagram

        #region Time long term losses

        /// <summary>
        /// List of time intervals for long term losses calculation
        /// </summary>
        /// <param name="section">selected section</param>
        /// <param name="results">results</param>
        /// <returns>time intervals</returns>
        public abstract List<ValueDescriptionPair> LongTermLossesTimeInterval(ISingleCheckSection section, IResultInSectionProvider results);

        #endregion Time long term losses

        #region Combination list

        /// <summary>
        /// List of combinations for fatigue, crack width and stiffness calculation
        /// </summary>
        /// <param name="section">selected section</param>
        /// <param name="results">results</param>
        /// <returns>list of combinations</returns>
        public abstract List<ValueDescriptionPair> CombinationList(ISingleCheckSection section, IResultCheckBase results);

        #endregion Combination list

        /// <summary>
        /// Distance between longitudinal reinforcement and region measured for bent up bars
        /// </summary>
        /// <param name="reinfSection">reinforced section</param>
        /// <returns>distance</returns>
        internal abstract double GetDefaultBentUpDistance(IReinforcedSection reinfSection);

        internal abstract void SetDesignReinforcement(bool design);

        internal abstract bool GetDesignReinforcement();

        internal abstract bool GetCodeStrutAngleOptimalization();

        internal abstract bool SetCodeStrutAngleOptimalization(bool value);

        internal abstract double GetCodeTheta();

        internal abstract bool SetCodeTheta(double value);

        public abstract bool EnableLimitationCheck();

        /// <summary>
        /// Loads the editable extremes table from the selected section. The table is cleared first.
        /// Then each StandardSectionExtreme contributes one row per combination type and one name
        /// row; null items and other extreme kinds are skipped. The selected check section must be
        /// an ISectionBase, or member is null and reading SectionExtremes throws.
        /// </summary>
        protected void FillDataToExtremeTable(StandardSectionExtremesFromTableVM extremesVM)
        {
            extremesVM.ClearCombiList();
            ISectionBase member = ViewModel.SelectedCheckSection as ISectionBase;
            foreach (ISectionExtremeBase extreme in member.SectionExtremes)
            {
                if (extreme != null && extreme is StandardSectionExtreme)
                {
                    // A combination type whose load is missing, or whose impulse is not an
                    // InternalForce, adds no row to its table. The eight force tables and the
                    // names table can therefore end up with different lengths, while
                    // CreateStandardSectionExtremesFromTable later pairs rows only by position.
                    InputLoads memberLoads = (extreme as StandardSectionExtreme).LoadingInSection;
                    // ULS
                    FillExtremeForce(memberLoads, CombinationType.Fundamental, LoadType.GravityY /* not used */,  extremesVM.UlsLoads.Loads);
                    // Accidental
                    FillExtremeForce(memberLoads, CombinationType.Accidental, LoadType.GravityY, extremesVM.AccidentalLoads.Loads);
                    // Fatigue
                    FillExtremeForce(memberLoads, CombinationType.Fatigue, LoadType.GravityY, extremesVM.FatigueLoads.Loads);
                    FillExtremeForce(memberLoads, CombinationType.FatigueCyclic, LoadType.GravityY, extremesVM.FatigueCyclicLoads.Loads);
                    // SLS char
                    FillExtremeForce(memberLoads, CombinationType.Characteristic, LoadType.GravityY, extremesVM.SlsCharLoads.Loads);
                    // SLS qp
                    FillExtremeForce(memberLoads, CombinationType.QuasiPermanent, LoadType.GravityY, extremesVM.SlsQPLoads.Loads);
                    // SLS frequen
                    FillExtremeForce(memberLoads, CombinationType.Frequent, LoadType.GravityY, extremesVM.SlsFreqLoads.Loads);
                    // Fire
                    FillExtremeForce(memberLoads, CombinationType.FireResistance, LoadType.GravityY, extremesVM.FireResistanceLoads.Loads);
                    // A name row is added for every standard extreme, even one that added no force
                    // rows.
                    extremesVM.ExtremeNames.Names.Add(new ExtremeCombinationExtremeNameVM() { Name = extreme.Description });
                }
            }
            // The table is notified once, after all extremes have been read.
            extremesVM.SetNotification();
        }

        /// <summary>
        /// Same filling as the overload above, for StandardSlabExtreme items whose LoadingInSlab
        /// carries InternalForceMember2D impulses. The FillExtremeForce overload is chosen by the
        /// row type of each table.
        /// </summary>
        protected void FillDataToExtremeTable(TwoWaySlabSectionExtremesFromTableVM extremesVM)
        {
            extremesVM.ClearCombiList();
            ISectionBase member = ViewModel.SelectedCheckSection as ISectionBase;
            foreach (ISectionExtremeBase extreme in member.SectionExtremes)
            {
                if (extreme != null && extreme is StandardSlabExtreme)
                {
                    InputLoadsSlab memberLoads = (extreme as StandardSlabExtreme).LoadingInSlab;
                    // ULS
                    FillExtremeForce(memberLoads, CombinationType.Fundamental, LoadType.GravityY /* not used */, extremesVM.UlsLoads.Loads);
                    // Accidental
                    FillExtremeForce(memberLoads, CombinationType.Accidental, LoadType.GravityY, extremesVM.AccidentalLoads.Loads);
                    // Fatigue
                    FillExtremeForce(memberLoads, CombinationType.Fatigue, LoadType.GravityY, extremesVM.FatigueLoads.Loads);
                    FillExtremeForce(memberLoads, CombinationType.FatigueCyclic, LoadType.GravityY, extremesVM.FatigueCyclicLoads.Loads);
                    // SLS char
                    FillExtremeForce(memberLoads, CombinationType.Characteristic, LoadType.GravityY, extremesVM.SlsCharLoads.Loads);
                    // SLS qp
                    FillExtremeForce(memberLoads, CombinationType.QuasiPermanent, LoadType.GravityY, extremesVM.SlsQPLoads.Loads);
                    // SLS frequen
                    FillExtremeForce(memberLoads, CombinationType.Frequent, LoadType.GravityY, extremesVM.SlsFreqLoads.Loads);
                    // Fire
                    FillExtremeForce(memberLoads, CombinationType.FireResistance, LoadType.GravityY, extremesVM.FireResistanceLoads.Loads);
                    extremesVM.ExtremeNames.Names.Add(new ExtremeCombinationExtremeNameVM() { Name = extreme.Description });
                }
            }
            extremesVM.SetNotification();
        }

        private void CheckExtremeList(IList<InternalForce> forces)
        {
            if (forces.Count == 0)
            {
                forces.Add(new InternalForce());
                return;
            }
            for (int i = forces.Count - 1; i > 0; i--)
            {
                InternalForce force = forces[i];
                if (Extension.IsZero(force.N, 0.1) &&
                    Extension.IsZero(force.Qy, 0.1) &&
                    Extension.IsZero(force.Qz, 0.1) &&
                    Extension.IsZero(force.Mx, 0.1) &&
                    Extension.IsZero(force.My, 0.1) &&
                    Extension.IsZero(force.Mz, 0.1))
                {
                     forces.RemoveAt(i);
                    continue;
                }
                break;
            }
        }

        private void CheckExtremeList(IList<InternalForceMember2D> forces)
        {
            if (forces.Count == 0)
            {
                forces.Add(new InternalForceMember2D());
                return;
            }
            for (int i = forces.Count - 1; i > 0; i--)
            {
                InternalForceMember2D force = forces[i];
                if (Extension.IsZero(force.Mx, 0.1) &&
                    Extension.IsZero(force.My, 0.1) &&
                    Extension.IsZero(force.Mxy, 0.1) &&
                    Extension.IsZero(force.Qx, 0.1) &&
                    Extension.IsZero(force.Qy, 0.1) &&
                    Extension.IsZero(force.Nx, 0.1) &&
                    Extension.IsZero(force.Ny, 0.1) &&
                    Extension.IsZero(force.Nxy, 0.1))
                {
                    forces.RemoveAt(i);
                    continue;
                }
                break;
            }
        }

        /// <summary>
        /// Appends a row for the first load of the given combination type, found with List.Find,
        /// when its impulse is an InternalForce. Returns true when a row was added and false when
        /// the load is missing or carries another impulse type.
        /// </summary>
        private bool FillExtremeForce(InputLoads loading, CombinationType combiType, LoadType loadType, IList<InternalForceExtremeVM> tableLoads)
        {
            InputLoad load = loading.Loads.Find(l => l.CombiType == combiType);
            if (load != null)
            {
                InternalForce force = load.LoadImpulse as InternalForce;
                if (force != null)
                {
                    tableLoads.Add(new InternalForceExtremeVM(force));
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Slab counterpart: the row is added only when the impulse is an InternalForceMember2D.
        /// </summary>
        private bool FillExtremeForce(InputLoadsSlab loading, CombinationType combiType, LoadType loadType, IList<InternalForce2DExtremeVM> tableLoads)
        {
            InputLoadSlab load = loading.Loads.Find(l => l.CombiType == combiType);
            if (load != null)
            {
                InternalForceMember2D force = load.LoadImpulse as InternalForceMember2D;
                if (force != null)
                {
                    tableLoads.Add(new InternalForce2DExtremeVM(force));
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the edited tables back to the selected section's extremes, pairing row n of every
        /// table with extreme n. Existing standard extremes are updated in order, extremes left
        /// over once all eight force tables are used up are removed, and missing ones are created.
        /// Nothing happens when extremesVM is null or CreateExtremes() returns false. Only the
        /// force tables decide how many extremes remain; the names table does not.
        /// </summary>
        protected void CreateStandardSectionExtremesFromTable(StandardSectionExtremesFromTableVM extremesVM)
        {
            if (extremesVM == null || !extremesVM.CreateExtremes())
            {
                return;
            }
            IList<InternalForceExtremeVM> uls = extremesVM.UlsLoadsList;
            IList<InternalForceExtremeVM> accidental = extremesVM.AccidentalLoadsList;
            IList<InternalForceExtremeVM> fatigue = extremesVM.FatigueLoadsList;
            IList<InternalForceExtremeVM> fatigueCyclic = extremesVM.FatigueCyclicLoadsList;
            IList<InternalForceExtremeVM> slsChar = extremesVM.SlsCharLoadsList;
            IList<InternalForceExtremeVM> slsQP = extremesVM.SlsQPLoadsList;
            IList<InternalForceExtremeVM> slsFreq = extremesVM.SlsFreqLoadsList;
            IList<InternalForceExtremeVM> fireResistance = extremesVM.FireResistanceLoadsList;
            IList<ExtremeCombinationExtremeNameVM> names = extremesVM.ExtremeNamesList;
            
            // One cursor per table: 0 when the table has rows, -1 when it is null or empty. Each
            // SetExtremeForce call moves every cursor on by one and sets it to -1 past the last
            // row, so a -1 cursor never indexes its list.
            int inxUls = (uls != null && uls.Count > 0) ? 0 : -1;
            int inxAccidental = (accidental != null && accidental.Count > 0) ? 0 : -1;
            int inxFatigue = (fatigue != null && fatigue.Count > 0) ? 0 : -1;
            int inxFatigueCyclic = (fatigueCyclic != null && fatigueCyclic.Count > 0) ? 0 : -1;
            int inxSlsChar = (slsChar != null && slsChar.Count > 0) ? 0 : -1;
            int inxSlsQP = (slsQP != null && slsQP.Count > 0) ? 0 : -1;
            int inxSlsFreq = (slsFreq != null && slsFreq.Count > 0) ? 0 : -1;
            int inxFireResistance = (fireResistance != null && fireResistance.Count > 0) ? 0 : -1;
            int inxNames = (names != null && names.Count > 0) ? 0 : -1;
            ISectionBase member = ViewModel.SelectedCheckSection as ISectionBase;
            int countExtremes = member.SectionExtremes.Count;

            // update existing extremes
            bool cont = inxUls >= 0 || inxAccidental >= 0 || inxFatigue >= 0 || inxFatigueCyclic >= 0 || inxSlsChar >= 0 || inxSlsQP >= 0 || inxSlsFreq >= 0 || inxFireResistance >= 0;
            // cont stays true while any force cursor still points at a row, and it is recomputed
            // after every extreme.
            int i = 0;
            // Each pass consumes one row from every table. Extremes that are not
            // StandardSectionExtreme consume no rows but still advance i. Example: three existing
            // extremes, five ULS rows and two characteristic rows. Extremes 0 and 1 get both
            // kinds. Extreme 2 gets ULS row 2 and an emptied characteristic load, which leaves the
            // ULS cursor at 3.
            while (i < countExtremes && cont)
            {
                ISectionExtremeBase extreme = member.SectionExtremes.ElementAt(i);
                if (extreme != null && extreme is StandardSectionExtreme)
                {
                    SetExtremeForce(ref inxUls, ref inxAccidental, ref inxFatigue, ref inxFatigueCyclic, ref inxSlsChar, ref inxSlsQP, ref inxSlsFreq, ref inxFireResistance, ref inxNames,
                        uls, accidental, fatigue, fatigueCyclic, slsChar, slsQP, slsFreq, fireResistance, names, extreme as StandardSectionExtreme);
                }
                cont = inxUls >= 0 || inxAccidental >= 0 || inxFatigue >= 0 || inxFatigueCyclic >= 0 || inxSlsChar >= 0 || inxSlsQP >= 0 || inxSlsFreq >= 0 || inxFireResistance >= 0;
                i++;
            }
            // Once every force table is used up, extremes from i to the end are removed from the
            // back so lower indices stay valid; non-standard extremes in that range go too. If all
            // tables were empty from the start, i is 0 and every extreme is removed. Example: four
            // extremes and two rows per table leave i at 2, so extremes 3 and then 2 are removed.
            if (!cont && i < countExtremes)
            {
                for (int j = countExtremes - 1; j >= i; j--)
                {
                    member.SectionExtremes.RemoveAt(j);
                }
            }

            // create rest
            cont = inxUls >= 0 || inxAccidental >= 0 || inxFatigue >= 0 || inxFatigueCyclic >= 0 || inxSlsChar >= 0 || inxSlsQP >= 0 || inxSlsFreq >= 0 || inxFireResistance >= 0;
            // Rows that are still left go to new extremes. Passing null makes SetExtremeForce ask
            // the section for a new one, once per remaining row index; in the example above that
            // is ULS rows 3 and 4. The loop ends because every call moves each live cursor
            // forward.
            while (cont)
            {
                SetExtremeForce(ref inxUls, ref inxAccidental, ref inxFatigue, ref inxFatigueCyclic, ref inxSlsChar, ref inxSlsQP, ref inxSlsFreq, ref inxFireResistance, ref inxNames,
                        uls, accidental, fatigue, fatigueCyclic, slsChar, slsQP, slsFreq, fireResistance, names, null);
                cont = inxUls >= 0 || inxAccidental >= 0 || inxFatigue >= 0 || inxFatigueCyclic >= 0 || inxSlsChar >= 0 || inxSlsQP >= 0 || inxSlsFreq >= 0 || inxFireResistance >= 0;
            }

            // The count is read again because removals and creations changed it, and a list
            // selection outside the new range is reset to the first item. The view is looked up in
            // DataRegion under SectionExtremePresenter, and its Content must be a
            // SectionExtremeListView, or the cast gives null and the index access throws.
            countExtremes = member.SectionExtremes.Count;
            SectionExtremeListView view = ((ViewModel.RegionManager.Regions["DataRegion"].GetView("SectionExtremePresenter") as UserControl).Content as SectionExtremeListView);
            if (view.SelectedIndex >= countExtremes || view.SelectedIndex < 0)
            {
                view.SelectedIndex = 0;
            }

            // The changed loads invalidate the section: it is marked modified and its results
            // deleted before the calculation command re-evaluates whether it can run and the view
            // refreshes.
            member.Modify();
            ViewModel.DeleteResultsActSection(ViewModel.SelectedCheckSection as ISectionBase);
            ViewModel.CalculationCommand.RaiseCanExecuteChanged();
            ViewModel.UpdateView();
        }

        /// <summary>
        /// Applies the current row of each table to one extreme, then advances every cursor. An
        /// exhausted table (cursor -1) contributes null, which clears that combination's load. When
        /// all eight force rows are null, the extreme is left untouched but the cursors still move.
        /// When extr is null, a new extreme is requested from the selected section; if that is not
        /// a StandardSectionExtreme, the as-cast gives null and nothing is written.
        /// </summary>
        private void SetExtremeForce(ref int inxUls, ref int inxAccidental, ref int inxFatigue, ref int inxFatigueCyclic, ref int inxSlsChar, ref int inxSlsQP, ref int inxSlsFreq, ref int inxFireResistance, ref int inxNames,
            IList<InternalForceExtremeVM> uls, IList<InternalForceExtremeVM> accidental, IList<InternalForceExtremeVM> fatigue, IList<InternalForceExtremeVM> fatigueCyclic, IList<InternalForceExtremeVM> slsChar, IList<InternalForceExtremeVM> slsQP, IList<InternalForceExtremeVM> slsFreq, IList<InternalForceExtremeVM> fireResistance,
            IList<ExtremeCombinationExtremeNameVM> extrNames, StandardSectionExtreme extr)
        {
            InternalForceExtremeVM fUls = inxUls >= 0 ? uls[inxUls] : null;
            InternalForceExtremeVM fAccidental = inxAccidental >= 0 ? accidental[inxAccidental] : null;
            InternalForceExtremeVM fFatigue = inxFatigue >= 0 ? fatigue[inxFatigue] : null;
            InternalForceExtremeVM fFatigueCyclic = inxFatigueCyclic >= 0 ? fatigueCyclic[inxFatigueCyclic] : null;
            InternalForceExtremeVM fSlsChar = inxSlsChar >= 0 ? slsChar[inxSlsChar] : null;
            InternalForceExtremeVM fSlsQP = inxSlsQP >= 0 ? slsQP[inxSlsQP] : null;
            InternalForceExtremeVM fSlsFreq = inxSlsFreq >= 0 ? slsFreq[inxSlsFreq] : null;
            InternalForceExtremeVM fFireResistance = inxFireResistance >= 0 ? fireResistance[inxFireResistance] : null;
            // Names are paired by the same position. An empty name keeps the extreme's current
            // description.
            string extrName = inxNames >= 0 ? extrNames[inxNames].Name : string.Empty;

            if (fUls != null || fAccidental != null || fFatigue != null || fFatigueCyclic != null || fSlsChar != null || fSlsQP != null || fSlsFreq != null || fFireResistance != null)
            {
                if (extr == null)
                {
                    extr = (ViewModel.SelectedCheckSection as ISectionBase).CreateSectionExtreme() as StandardSectionExtreme;
                }
                // SectionExtremes.Count can be zero, if extremeData are not present
                if (extr != null && extr != null)
                {
                    InputLoads loading = extr.LoadingInSection;
                    // Each Use flag records whether a non-negligible force was stored for that
                    // combination, so an emptied or near-zero row switches the combination off.
                    loading.UseFundamental = SetExtremeForce(loading, CombinationType.Fundamental, LoadType.GravityY, fUls);
                    loading.UseAccidental = SetExtremeForce(loading, CombinationType.Accidental, LoadType.GravityY, fAccidental);
                    bool fatigueFatigue = SetExtremeForce(loading, CombinationType.Fatigue, LoadType.GravityY, fFatigue);
                    bool fatigueFatigueCyclic = SetExtremeForce(loading, CombinationType.FatigueCyclic, LoadType.GravityY, fFatigueCyclic);
                    // Fatigue has one flag for two combination types. It is on when either the
                    // fatigue or the cyclic fatigue load is non-negligible.
                    loading.UseFatigue = fatigueFatigue || fatigueFatigueCyclic;
                    loading.UseCharacteristic = SetExtremeForce(loading, CombinationType.Characteristic, LoadType.GravityY, fSlsChar);
                    loading.UseQuasiPermanent = SetExtremeForce(loading, CombinationType.QuasiPermanent, LoadType.GravityY, fSlsQP);
                    loading.UseFrequent = SetExtremeForce(loading, CombinationType.Frequent, LoadType.GravityY, fSlsFreq);
                    loading.UseFireResistance = SetExtremeForce(loading, CombinationType.FireResistance, LoadType.GravityY, fFireResistance);
                    if (!string.IsNullOrEmpty(extrName))
                    {
                        extr.Description = extrName;
                    }
                    extr.Modify();
                }
            }
            // The cursor moves to the next row while one exists, otherwise it becomes -1 and stays
            // there. Example: with three rows the cursor goes 0, 1, 2, then -1. The inxUls >= 0
            // test comes first, so the list behind a -1 cursor, which may be null, is never
            // touched.
            inxUls = inxUls >= 0 && inxUls < uls.Count - 1 ? inxUls + 1 : -1;
            inxAccidental = inxAccidental >= 0 && inxAccidental < accidental.Count - 1 ? inxAccidental + 1 : -1;
            inxFatigue = inxFatigue >= 0 && inxFatigue < fatigue.Count - 1 ? inxFatigue + 1 : -1;
            inxFatigueCyclic = inxFatigueCyclic >= 0 && inxFatigueCyclic < fatigueCyclic.Count - 1 ? inxFatigueCyclic + 1 : -1;
            inxSlsChar = inxSlsChar >= 0 && inxSlsChar < slsChar.Count - 1 ? inxSlsChar + 1 : -1;
            inxSlsQP = inxSlsQP >= 0 && inxSlsQP < slsQP.Count - 1 ? inxSlsQP + 1 : -1;
            inxSlsFreq = inxSlsFreq >= 0 && inxSlsFreq < slsFreq.Count - 1 ? inxSlsFreq + 1 : -1;
            inxFireResistance = inxFireResistance >= 0 && inxFireResistance < fireResistance.Count - 1 ? inxFireResistance + 1 : -1;
            inxNames = inxNames >= 0 && inxNames < extrNames.Count - 1 ? inxNames + 1 : -1;
        }

        /// <summary>
        /// Finds the load of the combination type and replaces its impulse with a new InternalForce
        /// copied from the row. Returns true unless all six components then read back within 0.1 of
        /// zero. With no row, the impulse is reset to a zero InternalForce and false is returned.
        /// With no loading, or no load of that type, nothing is written and false is returned.
        /// Example: a row with N = 0.05 and every other component 0 is stored, but the result is
        /// false, so that combination is switched off.
        /// </summary>
        private bool SetExtremeForce(InputLoads loading, CombinationType combiType, LoadType loadType, InternalForceExtremeVM force)
        {
            if (loading != null)
            {
                InputLoad load = loading.Loads.Find(l => l.CombiType == combiType);
                if (load != null)
                {
                    if (force != null)
                    {
                        load.LoadImpulse = new InternalForce(force.N, force.Qy, force.Qz, force.Mx, force.My, force.Mz);
                        return !NullExtremeForce(loading, combiType, loadType);
                    }
                    else
                    {
                        load.LoadImpulse = new InternalForce();
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Reads back the stored load and returns true only when N, Qy, Qz, Mx, My and Mz each pass
        /// IsZero with tolerance 0.1. A missing loading or load gives false. The impulse must be an
        /// InternalForce, which SetExtremeForce has just written.
        /// </summary>
        private bool NullExtremeForce(InputLoads loading, CombinationType combiType, LoadType loadType)
        {
            if (loading != null)
            {
                InputLoad load = loading.Loads.Find(l => l.CombiType == combiType);
                if (load != null)
                {
                    InternalForce force = load.LoadImpulse as InternalForce;
                    return Extension.IsZero(force.N, 0.1) &&
                        Extension.IsZero(force.Qy, 0.1) &&
                        Extension.IsZero(force.Qz, 0.1) &&
                        Extension.IsZero(force.Mx, 0.1) &&
                        Extension.IsZero(force.My, 0.1) &&
                        Extension.IsZero(force.Mz, 0.1);
                }
            }
            return false;
        }

        /// <summary>
        /// Same update, remove and create sequence as CreateStandardSectionExtremesFromTable,
        /// applied to StandardSlabExtreme items with eight-component slab forces. The
        /// SetExtremeForce overloads are chosen by the row type of the tables, so the beam and slab
        /// flows never mix.
        /// </summary>
        protected void CreateTwoWaySlabSectionExtremesFromTable(TwoWaySlabSectionExtremesFromTableVM extremesVM)
        {
            if (extremesVM == null || !extremesVM.CreateExtremes())
            {
                return;
            }
            IList<InternalForce2DExtremeVM> uls = extremesVM.UlsLoadsList;
            IList<InternalForce2DExtremeVM> accidental = extremesVM.AccidentalLoadsList;
            IList<InternalForce2DExtremeVM> fatigue = extremesVM.FatigueLoadsList;
            IList<InternalForce2DExtremeVM> fatigueCyclic = extremesVM.FatigueCyclicLoadsList;
            IList<InternalForce2DExtremeVM> slsChar = extremesVM.SlsCharLoadsList;
            IList<InternalForce2DExtremeVM> slsQP = extremesVM.SlsQPLoadsList;
            IList<InternalForce2DExtremeVM> slsFreq = extremesVM.SlsFreqLoadsList;
            IList<InternalForce2DExtremeVM> fireResistance = extremesVM.FireResistanceLoadsList;
            IList<ExtremeCombinationExtremeNameVM> names = extremesVM.ExtremeNamesList;

            int inxUls = (uls != null && uls.Count > 0) ? 0 : -1;
            int inxAccidental = (accidental != null && accidental.Count > 0) ? 0 : -1;
            int inxFatigue = (fatigue != null && fatigue.Count > 0) ? 0 : -1;
            int inxFatigueCyclic = (fatigueCyclic != null && fatigueCyclic.Count > 0) ? 0 : -1;
            int inxSlsChar = (slsChar != null && slsChar.Count > 0) ? 0 : -1;
            int inxSlsQP = (slsQP != null && slsQP.Count > 0) ? 0 : -1;
            int inxSlsFreq = (slsFreq != null && slsFreq.Count > 0) ? 0 : -1;
            int inxFireResistance = (fireResistance != null && fireResistance.Count > 0) ? 0 : -1;
            int inxNames = (names != null && names.Count > 0) ? 0 : -1;
            ISectionBase member = ViewModel.SelectedCheckSection as ISectionBase;
            int countExtremes = member.SectionExtremes.Count;

            // update existing extremes
            bool cont = inxUls >= 0 || inxAccidental >= 0 || inxFatigue >= 0 || inxFatigueCyclic >= 0 || inxSlsChar >= 0 || inxSlsQP >= 0 || inxSlsFreq >= 0 || inxFireResistance >= 0;
            int i = 0;
            while (i < countExtremes && cont)
            {
                ISectionExtremeBase extreme = member.SectionExtremes.ElementAt(i);
                // Only StandardSlabExtreme items consume rows here; any other extreme is stepped
                // over but still counts toward i.
                if (extreme != null && extreme is StandardSlabExtreme)
                {
                    SetExtremeForce(ref inxUls, ref inxAccidental, ref inxFatigue, ref inxFatigueCyclic, ref inxSlsChar, ref inxSlsQP, ref inxSlsFreq, ref inxFireResistance, ref inxNames,
                        uls, accidental, fatigue, fatigueCyclic, slsChar, slsQP, slsFreq, fireResistance, names, extreme as StandardSlabExtreme);
                }
                cont = inxUls >= 0 || inxAccidental >= 0 || inxFatigue >= 0 || inxFatigueCyclic >= 0 || inxSlsChar >= 0 || inxSlsQP >= 0 || inxSlsFreq >= 0 || inxFireResistance >= 0;
                i++;
            }
            // As for sections: once the tables are used up, the extremes from i onward are removed
            // from the back, and all of them go when every table started empty.
            if (!cont && i < countExtremes)
            {
                for (int j = countExtremes - 1; j >= i; j--)
                {
                    member.SectionExtremes.RemoveAt(j);
                }
            }

            // create rest
            cont = inxUls >= 0 || inxAccidental >= 0 || inxFatigue >= 0 || inxFatigueCyclic >= 0 || inxSlsChar >= 0 || inxSlsQP >= 0 || inxSlsFreq >= 0 || inxFireResistance >= 0;
            while (cont)
            {
                SetExtremeForce(ref inxUls, ref inxAccidental, ref inxFatigue, ref inxFatigueCyclic, ref inxSlsChar, ref inxSlsQP, ref inxSlsFreq, ref inxFireResistance, ref inxNames,
                        uls, accidental, fatigue, fatigueCyclic, slsChar, slsQP, slsFreq, fireResistance, names, null);
                cont = inxUls >= 0 || inxAccidental >= 0 || inxFatigue >= 0 || inxFatigueCyclic >= 0 || inxSlsChar >= 0 || inxSlsQP >= 0 || inxSlsFreq >= 0 || inxFireResistance >= 0;
            }

            countExtremes = member.SectionExtremes.Count;
            SectionExtremeListView view = ((ViewModel.RegionManager.Regions["DataRegion"].GetView("SectionExtremePresenter") as UserControl).Content as SectionExtremeListView);
            if (view.SelectedIndex >= countExtremes || view.SelectedIndex < 0)
            {
                view.SelectedIndex = 0;
            }

            member.Modify();
            ViewModel.DeleteResultsActSection(ViewModel.SelectedCheckSection as ISectionBase);
            ViewModel.CalculationCommand.RaiseCanExecuteChanged();
            ViewModel.UpdateView();
        }

        /// <summary>
        /// Same row application and cursor advance as the section overload. When no extreme is
        /// given, it creates a StandardSlabExtreme and writes to its LoadingInSlab.
        /// </summary>
        private void SetExtremeForce(ref int inxUls, ref int inxAccidental, ref int inxFatigue, ref int inxFatigueCyclic, ref int inxSlsChar, ref int inxSlsQP, ref int inxSlsFreq, ref int inxFireResistance, ref int inxNames,
            IList<InternalForce2DExtremeVM> uls, IList<InternalForce2DExtremeVM> accidental, IList<InternalForce2DExtremeVM> fatigue, IList<InternalForce2DExtremeVM> fatigueCyclic, IList<InternalForce2DExtremeVM> slsChar, IList<InternalForce2DExtremeVM> slsQP, IList<InternalForce2DExtremeVM> slsFreq, IList<InternalForce2DExtremeVM> fireResistance,
            IList<ExtremeCombinationExtremeNameVM> extrNames, StandardSlabExtreme extr)
        {
            InternalForce2DExtremeVM fUls = inxUls >= 0 ? uls[inxUls] : null;
            InternalForce2DExtremeVM fAccidental = inxAccidental >= 0 ? accidental[inxAccidental] : null;
            InternalForce2DExtremeVM fFatigue = inxFatigue >= 0 ? fatigue[inxFatigue] : null;
            InternalForce2DExtremeVM fFatigueCyclic = inxFatigueCyclic >= 0 ? fatigueCyclic[inxFatigueCyclic] : null;
            InternalForce2DExtremeVM fSlsChar = inxSlsChar >= 0 ? slsChar[inxSlsChar] : null;
            InternalForce2DExtremeVM fSlsQP = inxSlsQP >= 0 ? slsQP[inxSlsQP] : null;
            InternalForce2DExtremeVM fSlsFreq = inxSlsFreq >= 0 ? slsFreq[inxSlsFreq] : null;
            InternalForce2DExtremeVM fFireResistance = inxFireResistance >= 0 ? fireResistance[inxFireResistance] : null;
            string extrName = inxNames >= 0 ? extrNames[inxNames].Name : string.Empty;

            if (fUls != null || fAccidental != null || fFatigue != null || fFatigueCyclic != null || fSlsChar != null || fSlsQP != null || fSlsFreq != null || fFireResistance != null)
            {
                if (extr == null)
                {
                    extr = (ViewModel.SelectedCheckSection as ISectionBase).CreateSectionExtreme() as StandardSlabExtreme;
                }
                // SectionExtremes.Count can be zero, if extremeData are not present
                if (extr != null && extr != null)
                {
                    InputLoadsSlab loading = extr.LoadingInSlab;
                    loading.UseFundamental = SetExtremeForce(loading, CombinationType.Fundamental, LoadType.GravityY, fUls);
                    loading.UseAccidental = SetExtremeForce(loading, CombinationType.Accidental, LoadType.GravityY, fAccidental);
                    bool fatigueFatigue = SetExtremeForce(loading, CombinationType.Fatigue, LoadType.GravityY, fFatigue);
                    bool fatigueFatigueCyclic = SetExtremeForce(loading, CombinationType.FatigueCyclic, LoadType.GravityY, fFatigueCyclic);
                    loading.UseFatigue = fatigueFatigue || fatigueFatigueCyclic;
                    loading.UseCharacteristic = SetExtremeForce(loading, CombinationType.Characteristic, LoadType.GravityY, fSlsChar);
                    loading.UseQuasiPermanent = SetExtremeForce(loading, CombinationType.QuasiPermanent, LoadType.GravityY, fSlsQP);
                    loading.UseFrequent = SetExtremeForce(loading, CombinationType.Frequent, LoadType.GravityY, fSlsFreq);
                    loading.UseFireResistance = SetExtremeForce(loading, CombinationType.FireResistance, LoadType.GravityY, fFireResistance);
                    if (!string.IsNullOrEmpty(extrName))
                    {
                        extr.Description = extrName;
                    }
                    extr.Modify();
                }
            }
            inxUls = inxUls >= 0 && inxUls < uls.Count - 1 ? inxUls + 1 : -1;
            inxAccidental = inxAccidental >= 0 && inxAccidental < accidental.Count - 1 ? inxAccidental + 1 : -1;
            inxFatigue = inxFatigue >= 0 && inxFatigue < fatigue.Count - 1 ? inxFatigue + 1 : -1;
            inxFatigueCyclic = inxFatigueCyclic >= 0 && inxFatigueCyclic < fatigueCyclic.Count - 1 ? inxFatigueCyclic + 1 : -1;
            inxSlsChar = inxSlsChar >= 0 && inxSlsChar < slsChar.Count - 1 ? inxSlsChar + 1 : -1;
            inxSlsQP = inxSlsQP >= 0 && inxSlsQP < slsQP.Count - 1 ? inxSlsQP + 1 : -1;
            inxSlsFreq = inxSlsFreq >= 0 && inxSlsFreq < slsFreq.Count - 1 ? inxSlsFreq + 1 : -1;
            inxFireResistance = inxFireResistance >= 0 && inxFireResistance < fireResistance.Count - 1 ? inxFireResistance + 1 : -1;
            inxNames = inxNames >= 0 && inxNames < extrNames.Count - 1 ? inxNames + 1 : -1;
        }

        /// <summary>
        /// Stores an InternalForceMember2D built from the row. The combination counts as used only
        /// when at least one of its eight components is more than 0.1 from zero, and a missing row
        /// resets the impulse to a zero force.
        /// </summary>
        private bool SetExtremeForce(InputLoadsSlab loading, CombinationType combiType, LoadType loadType, InternalForce2DExtremeVM force)
        {
            if (loading != null)
            {
                InputLoadSlab load = loading.Loads.Find(l => l.CombiType == combiType);

                if (load != null)
                {
                    if (force != null)
                    {
                        load.LoadImpulse = new InternalForceMember2D(force.Mx, force.My, force.Mxy,
                            force.Nx, force.Ny, force.Nxy, force.Qx, force.Qy);
                        return !NullExtremeForce(loading, combiType, loadType);
                    }
                    else
                    {
                        load.LoadImpulse = new InternalForceMember2D();
                        return false;
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Tests all eight slab components against the 0.1 tolerance. The impulse must be an
        /// InternalForceMember2D, which SetExtremeForce has just stored.
        /// </summary>
        private bool NullExtremeForce(InputLoadsSlab loading, CombinationType combiType, LoadType loadType)
        {
            if (loading != null)
            {
                InputLoadSlab load = loading.Loads.Find(l => l.CombiType == combiType);
                if (load != null)
                {
                    InternalForceMember2D force = load.LoadImpulse as InternalForceMember2D;
                    return Extension.IsZero(force.Mx, 0.1) &&
                        Extension.IsZero(force.My, 0.1) &&
                        Extension.IsZero(force.Mxy, 0.1) &&
                        Extension.IsZero(force.Qx, 0.1) &&
                        Extension.IsZero(force.Qy, 0.1) &&
                        Extension.IsZero(force.Nx, 0.1) &&
                        Extension.IsZero(force.Ny, 0.1) &&
                        Extension.IsZero(force.Nxy, 0.1);
                }
            }
            return false;
        }

        #region Strain

        /// <summary>
        /// Update view result strain base
        /// </summary>
        /// <param name="section">section</param>
        /// <param name="result">result</param>
        /// <param name="reinfSection">reinf section to present</param>
        /// <param name="resultList">result list</param>
        protected void UpdateViewResultStrainBase(ISingleCheckSection section, IResOneCombiBase result, IReinforcedSection reinfSection, GALVENO.Services.Concrete.ServicePoint.Results.IResListChecks resultList)
        {
            // Any null input leaves the view as it was. If PresentResultStrain cannot build a
            // model, SceneStrain is reset to an empty scene but the main view is not rewritten, so
            // it keeps showing its previous content.
            if (reinfSection == null || result == null || section == null)
            {
                return;
            }
            // The view is looked up by name in MainRegion and must be a SceneControl2D. It is
            // fetched before drawing but used only when drawing succeeds.
            SceneControl2D mainView = ViewModel.RegionManager.Regions["MainRegion"].GetView("concrResultView") as SceneControl2D;
            SceneStrain = new Scene2D();
            if (!PresentResultStrain(section, result, reinfSection))
            {
                SceneStrain = new Scene2D();
                return;
            }

            // 2-way
            IList<IResOneCombiBase> combiResults = FilterCombiResultAccActualCombi(section, resultList, Project.ResultPresentationSetting.ActualResultCombi);
            // For a two-way slab, the combinations are filtered by the presentation setting's
            // ActualResultCombi and their check directions are drawn over the strain picture in
            // the same scene. For other sections the filter returns null.
            StressStrainCutPresenter.DrawTwoWaySlabCheckDirection(section.ReinfSection, combiResults, result, SceneStrain, Project.ResultPresentationSetting);

            // Every drawing helper here sets Translation before calling RewriteScene with the new
            // scene and true.
            mainView.PresenterScene.CoordShapeFlag = StatusCoordShape.Translation;
            mainView.PresenterScene.RewriteScene(SceneStrain, true);
        }

        #endregion Strain

        #region Interaction diagram

        /// <summary>
        /// Update view result interaction base
        /// </summary>
        /// <param name="section">section</param>
        /// <param name="result">result</param>
        /// <param name="resultStrain">strain result</param>
        /// <param name="reinfSection">reinf section to present</param>
        /// <param name="resultList">result list</param>
        protected void UpdateViewResultInteractionBase(ISingleCheckSection section, IResOneCombiBase result, IResOneCombiBase resultStrain, IReinforcedSection reinfSection, GALVENO.Services.Concrete.ServicePoint.Results.IResListChecks resultList)
        {
            // Needs two results: the strain picture is drawn from resultStrain, while the two-way
            // slab check direction highlights result. A null in any of the four inputs returns
            // before anything changes.
            if (reinfSection == null || result == null || resultStrain == null || section == null)
            {
                return;
            }
            SceneControl2D mainView = ViewModel.RegionManager.Regions["MainRegion"].GetView("concrResultView") as SceneControl2D;
            // As in the strain helper, SceneStrain is replaced before drawing. A failed model
            // therefore leaves an empty scene in the view model while the main view keeps its old
            // picture.
            SceneStrain = new Scene2D();
            if (!PresentResultStrain(section, resultStrain, reinfSection))
            {
                SceneStrain = new Scene2D();
                return;
            }

            // 2-way
            IList<IResOneCombiBase> combiResults = FilterCombiResultAccActualCombi(section, resultList, Project.ResultPresentationSetting.ActualResultCombi);
            StressStrainCutPresenter.DrawTwoWaySlabCheckDirection(section.ReinfSection, combiResults, result, SceneStrain, Project.ResultPresentationSetting);

            mainView.PresenterScene.CoordShapeFlag = StatusCoordShape.Translation;
            mainView.PresenterScene.RewriteScene(SceneStrain, true);
        }

        /// <summary>
        /// Builds the total-state model for ModelTypeTot and the initial-state model for
        /// ModelTypeIni from the section's model factory, then draws into SceneStrain. Returns
        /// false only when the total model cannot be built; the initial model is passed on as
        /// obtained. TypeOfGraph picks the picture: StressDiagram draws the stress–strain diagram
        /// for the selected reinforced-section point, and any other value draws the stress/strain
        /// distribution.
        /// </summary>
        private bool PresentResultStrain(ISingleCheckSection section, IResOneCombiBase result, IReinforcedSection reinfSection)
        {
            IReinforcedSectModelFactory loopManager = ViewModel.GetModelFactory(section);
            IMatDiagramConcreteParam matDiagramConcreteParam = ViewModel.GetMatDiagramConcreteParam(section, loopManager, result);
            IReinforcedSectModel model = loopManager.GetModel(result.ModelTypeTot, reinfSection, matDiagramConcreteParam, false);
            if (model == null)
            {
                return false;
            }

            IReinforcedSectModel modelIni = loopManager.GetModel(result.ModelTypeIni, reinfSection, matDiagramConcreteParam, false);
            // The LCS rotation comes from the view model's selected single-check section, not from
            // the section argument.
            double lcsRotation = ViewModel.SelectedSingleCheckSectionLcsRotation();
            if (Project.ResultPresentationSetting.TypeOfGraph != TypeOfPresentaionGraphs.StressDiagram)
            {
                StressStrainPresenter.PresentResultStressStrain(reinfSection, model, modelIni, result, SceneStrain, Project.ResultPresentationSetting, lcsRotation, Project.ResultPresentationSetting.TypeOfGraph);
            }
            else
            {
                StressStrainDiagramtPresenter.PresentStressStrainDiagram(reinfSection, model, result, lcsRotation, SceneStrain, Project.ResultPresentationSetting, ActSelectedReinfSectPoint);
            }

            return true;
        }

        #endregion Interaction diagram

        #region Diagram

        /// <summary>
        /// Update view result diagram base
        /// </summary>
        /// <param name="section">section</param>
        /// <param name="result">result</param>
        /// <param name="reinfSection">reinf section to present</param>
        /// <param name="resultList">result list</param>
        protected void UpdateViewResultDiagramBase(ISingleCheckSection section, IResOneCombiBase result, IReinforcedSection reinfSection, GALVENO.Services.Concrete.ServicePoint.Results.IResListChecks resultList)
        {
            // Draws the check diagram of result with interaction diagram settings loaded from the
            // project's concrete setup, then the two-way slab check directions. A null input or a
            // missing total model returns before SceneStrain is replaced, so the previous scene
            // stays in place.
            if (reinfSection == null || result == null || section == null)
            {
                return;
            }

            IReinforcedSectModelFactory loopManager = ViewModel.GetModelFactory(section);
            IMatDiagramConcreteParam matDiagramConcreteParam = ViewModel.GetMatDiagramConcreteParam(section, loopManager, result);
            IReinforcedSectModel model = loopManager.GetModel(result.ModelTypeTot, reinfSection, matDiagramConcreteParam, false);
            if (model == null)
            {
                return;
            }

            SceneControl2D mainView = ViewModel.RegionManager.Regions["MainRegion"].GetView("concrResultView") as SceneControl2D;
            SceneStrain = new Scene2D();
            double lcsRotation = ViewModel.SelectedSingleCheckSectionLcsRotation();
            GALVENO.Services.Concrete.IntDiagram.IntDiagramSetting setting = DrawingWrapper.LoadDrawnWrapperSettings(Project.ConcreteSetup);
            CheckDiagramPresenter.PresentCheckDiagram(reinfSection, model, result, setting, SceneStrain, Project.ResultPresentationSetting, lcsRotation);
            // 2-way
            IList<IResOneCombiBase> combiResults = FilterCombiResultAccActualCombi(section, resultList, Project.ResultPresentationSetting.ActualResultCombi);
            StressStrainCutPresenter.DrawTwoWaySlabCheckDirection(section.ReinfSection, combiResults, result, SceneStrain, Project.ResultPresentationSetting);

            mainView.PresenterScene.CoordShapeFlag = StatusCoordShape.Translation;
            mainView.PresenterScene.RewriteScene(SceneStrain, true);
        }

        /// <summary>
        /// Draws the check diagrams of all combinations in one scene. results must be an
        /// IResListChecks, otherwise nothing happens. An uncalculated result shows only the
        /// CalculationNotDone text at the origin with height 0.004.
        /// </summary>
        protected void UpdateViewSectionsResultsDiagramBase(ISingleCheckSection section, IResultCheckBase results)
        {
            GALVENO.Services.Concrete.ServicePoint.Results.IResListChecks resultsFails = results as GALVENO.Services.Concrete.ServicePoint.Results.IResListChecks;
            if (section == null || results == null || resultsFails == null)
            {
                return;
            }

            SceneControl2D mainView = ViewModel.RegionManager.Regions["MainRegion"].GetView("concrResultView") as SceneControl2D;

            // there is not calculated results
            if (results.Result == CheckResult.Uncalculated)
            {
                SceneStrain = new Scene2D();
                SceneStrain.AddText(Resources.CalculationNotDone, 0.004, new System.Windows.Point(), 0, Scene2D.TextAlign.TopLeft);

                mainView.PresenterScene.CoordShapeFlag = StatusCoordShape.Translation;
                mainView.PresenterScene.RewriteScene(SceneStrain, true);
                return;
            }

            // For a two-way slab this needs a selected combination with a check angle. Without
            // one, reinfSection is null and the method returns with the view unchanged.
            IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
            if (reinfSection == null || results == null)
            {
                return;
            }

            IReinforcedSectModelFactory loopManager = ViewModel.GetModelFactory(section);
            IMatDiagramConcreteParam matDiagramConcreteParam = ViewModel.GetMatDiagramConcreteParam(section, loopManager, results);
            // The model is always the ULS one, whatever the combinations' own model types. The
            // material parameters are derived from the whole result list.
            IReinforcedSectModel model = loopManager.GetModel(Analysis.ReinfSectModelType.ULS, reinfSection, matDiagramConcreteParam, false);
            if (model == null)
            {
                return;
            }
            double lcsRotation = ViewModel.SelectedSingleCheckSectionLcsRotation();
            // The presenter returns a new scene, which replaces SceneStrain instead of being drawn
            // into it.
            SceneStrain = CheckDiagramAllInOnePresenter.DrawSectionCheckDiagrams(reinfSection, model, resultsFails.CombiResults, Project.ResultPresentationSetting, lcsRotation, false, true);

            mainView.PresenterScene.CoordShapeFlag = StatusCoordShape.Translation;
            mainView.PresenterScene.RewriteScene(SceneStrain, true);
        }

        #endregion Diagram

        #region SLS Stress limitation

        /// <summary>
        /// Update view result sls stress limit base
        /// </summary>
        /// <param name="section">section</param>
        /// <param name="result">result</param>
        /// <param name="reinfSection">reinf section to present</param>
        /// <param name="resultList">result list</param>
        protected void UpdateViewResultSLSStressLimitBase(ISingleCheckSection section, IResOneCombiBase result, IReinforcedSection reinfSection, GALVENO.Services.Concrete.ServicePoint.Results.IResListChecks resultList)
        {
            // Draws SLS stress limitation results from the total and initial models, then the
            // two-way slab check directions. A null input or a missing total model leaves
            // SceneStrain and the view as they were.
            if (reinfSection == null || result == null || section == null)
            {
                return;
            }

            IReinforcedSectModelFactory loopManager = ViewModel.GetModelFactory(section);
            IMatDiagramConcreteParam matDiagramConcreteParam = ViewModel.GetMatDiagramConcreteParam(section, loopManager, result);
            IReinforcedSectModel model = loopManager.GetModel(result.ModelTypeTot, reinfSection, matDiagramConcreteParam, false);
            if (model == null)
            {
                return;
            }

            IReinforcedSectModel modelIni = loopManager.GetModel(result.ModelTypeIni, reinfSection, matDiagramConcreteParam, false);
            SceneControl2D mainView = ViewModel.RegionManager.Regions["MainRegion"].GetView("concrResultView") as SceneControl2D;
            // ConstantColorStressLine is saved, forced off for this drawing, and restored after
            // the two-way layer, so the setting reads the same afterwards for other views.
            bool colorLine = Project.ResultPresentationSetting.ConstantColorStressLine;
            Project.ResultPresentationSetting.ConstantColorStressLine = false;
            SceneStrain = new Scene2D();
            double lcsRotation = ViewModel.SelectedSingleCheckSectionLcsRotation();
            SLSStressLimitationPresenter.PresentResultsNew(reinfSection, model, modelIni, result, SceneStrain, Project.ResultPresentationSetting, lcsRotation, Project.ResultPresentationSetting.TypeOfGraph);
            // 2-way
            IList<IResOneCombiBase> combiResults = FilterCombiResultAccActualCombi(section, resultList, Project.ResultPresentationSetting.ActualResultCombi);
            StressStrainCutPresenter.DrawTwoWaySlabCheckDirection(section.ReinfSection, combiResults, result, SceneStrain, Project.ResultPresentationSetting);
            Project.ResultPresentationSetting.ConstantColorStressLine = colorLine;
            mainView.PresenterScene.CoordShapeFlag = StatusCoordShape.Translation;
            mainView.PresenterScene.RewriteScene(SceneStrain, true);
        }

        #endregion SLS Stress limitation

        #region SLS crack width

        /// <summary>
        /// Update view result crack width base
        /// </summary>
        /// <param name="section">section</param>
        /// <param name="result">result</param>
        /// <param name="reinfSection">reinf section to present</param>
        /// <param name="resultList">result list</param>
        protected void UpdateViewResultCrackWidthBase(ISingleCheckSection section, IResOneCombiBase result, IReinforcedSection reinfSection, GALVENO.Services.Concrete.ServicePoint.Results.IResListChecks resultList)
        {
            // Same flow as the stress limitation helper. The crack width presenter also receives
            // section.ReinfSection, the section's own reinforced section, in addition to
            // reinfSection. reinfSection is the one drawn and may be a different object, such as
            // the rotated copy that GetReinfSectionToPresentResult returns for a two-way slab.
            if (reinfSection == null || result == null || section == null)
            {
                return;
            }

            IReinforcedSectModelFactory loopManager = ViewModel.GetModelFactory(section);
            IMatDiagramConcreteParam matDiagramConcreteParam = ViewModel.GetMatDiagramConcreteParam(section, loopManager, result);
            IReinforcedSectModel model = loopManager.GetModel(result.ModelTypeTot, reinfSection, matDiagramConcreteParam, false);
            if (model == null)
            {
                return;
            }
            IReinforcedSectModel modelIni = loopManager.GetModel(result.ModelTypeIni, reinfSection, matDiagramConcreteParam, false);
            SceneControl2D mainView = ViewModel.RegionManager.Regions["MainRegion"].GetView("concrResultView") as SceneControl2D;
            bool colorLine = Project.ResultPresentationSetting.ConstantColorStressLine;
            Project.ResultPresentationSetting.ConstantColorStressLine = false;
            SceneStrain = new Scene2D();
            double lcsRotation = ViewModel.SelectedSingleCheckSectionLcsRotation();
            CrackWidthPresenter.PresentCrackWidthResult(reinfSection, model, modelIni, result, SceneStrain, Project.ResultPresentationSetting, lcsRotation, Project.ResultPresentationSetting.TypeOfGraph, section.ReinfSection);
            // 2-way
            IList<IResOneCombiBase> combiResults = FilterCombiResultAccActualCombi(section, resultList, Project.ResultPresentationSetting.ActualResultCombi);
            StressStrainCutPresenter.DrawTwoWaySlabCheckDirection(section.ReinfSection, combiResults, result, SceneStrain, Project.ResultPresentationSetting);
            Project.ResultPresentationSetting.ConstantColorStressLine = colorLine;
            mainView.PresenterScene.CoordShapeFlag = StatusCoordShape.Translation;
            mainView.PresenterScene.RewriteScene(SceneStrain, true);
        }

        #endregion SLS crack width

        /// <summary>
        /// Shows a text message in place of results, and the composite message takes precedence. It
        /// is built when the cross-section has a component with Phase above 1 and
        /// CI.Common.DE.Instance.Data holds, under key 1018, a uint value of zero. Otherwise the
        /// plain CalculationNotDone text is shown only when addNotCalcMess is true; when it is
        /// false, nothing is drawn.
        /// </summary>
        protected void UpdateViewNullResults(ISingleCheckSection section, bool addNotCalcMess = false)
        {
            string mess = string.Empty;
            // For a two-way slab without a selected angle this is null, and the composite test is
            // skipped.
            IReinforcedSection reinfSection = GetReinfSectionToPresentResult(section);
            if (reinfSection != null && reinfSection.CrossSection != null)
            {
                if (reinfSection.CrossSection.Components.Items.Any(comp => comp.Phase > 1))
                {
                    object tdaValue;
                    CI.Common.DE.Instance.Data.TryGetValue(1018, out tdaValue);
                    if (tdaValue != null && (uint)tdaValue < 1u)
                    {
                        mess = string.Format("{0}\n{1}", Resources.CalculationNotDone, Resources.SectionCheckCompositeTDAProtectNonc);
                    }
                }
            }
            if (!(mess.Equals(string.Empty)))
            {
                SceneControl2D mainView = ViewModel.RegionManager.Regions["MainRegion"].GetView("concrResultView") as SceneControl2D;
                Scene2D scene = new Scene2D();
                scene.AddText(mess, 0.004, new System.Windows.Point(), 0, Scene2D.TextAlign.TopLeft);

                mainView.PresenterScene.CoordShapeFlag = StatusCoordShape.Translation;
                mainView.PresenterScene.RewriteScene(scene, true);
                return;
            }
            if (addNotCalcMess)
            {
                SceneControl2D mainView = ViewModel.RegionManager.Regions["MainRegion"].GetView("concrResultView") as SceneControl2D;
                Scene2D scene = new Scene2D();
                scene.AddText(Resources.CalculationNotDone, 0.004, new System.Windows.Point(), 0, Scene2D.TextAlign.TopLeft);

                mainView.PresenterScene.CoordShapeFlag = StatusCoordShape.Translation;
                mainView.PresenterScene.RewriteScene(scene, true);
            }
        }

        #region Update Results In Mode

        /// <summary>
        /// Shows result on the section itself. Non-two-way sections go through the view model's
        /// reinforced-section view, using the real reinforced section of SelectedSingleCheckSection
        /// and the flags for section info and stirrups. Two-way slabs instead get a detailing
        /// drawing in SceneStrain. The model is built first in both cases, so a missing model draws
        /// nothing.
        /// </summary>
        protected void UpdateViewResultInMode(ISingleCheckSection section, IResOneCombiBase result, IReinforcedSection reinfSection, GALVENO.Services.Concrete.ServicePoint.Results.IResListChecks resultList, bool showReinfSectionInfo, bool showStirrups)
        {
            if (reinfSection == null || result == null || section == null)
            {
                return;
            }

            IReinforcedSectModelFactory loopManager = ViewModel.GetModelFactory(section);
            IMatDiagramConcreteParam matDiagramConcreteParam = ViewModel.GetMatDiagramConcreteParam(section, loopManager, result);
            IReinforcedSectModel model = loopManager.GetModel(result.ModelTypeTot, reinfSection, matDiagramConcreteParam, false);
            if (model == null)
            {
                return;
            }
            // The two-way slab test is made on section.ReinfSection, not on the reinfSection
            // argument.
            if (!(section.ReinfSection.TwoWaySlabSection()))
            {
                IReinforcedSection realReinfSection = SelectedSingleCheckSection.GetRealReinfSection(Project.ConcreteSetup);
                ViewModel.UpdateViewReinfSectionModel(realReinfSection, model, showReinfSectionInfo, showStirrups, result, null);
            }
            else
            {
                SceneControl2D mainView = ViewModel.RegionManager.Regions["MainRegion"].GetView("concrResultView") as SceneControl2D;
                SceneStrain = new Scene2D();
                DetailingPresenter.Present(section.ReinfSection, SceneStrain, Project.ResultPresentationSetting, result, resultList);
                mainView.PresenterScene.CoordShapeFlag = StatusCoordShape.Translation;
                mainView.PresenterScene.RewriteScene(SceneStrain, true);
            }
        }

        #endregion Update Results In Mode

        #region Update Result In Torsion

        /// <summary>
        /// The model is built from the reinfSection argument. The torsion drawing itself uses the
        /// real reinforced section of SelectedSingleCheckSection and the project's concrete setup.
        /// </summary>
        protected void UpdateViewResultTorsionBase(ISingleCheckSection section, IResOneCombiBase result, IReinforcedSection reinfSection)
        {
            if (reinfSection == null || result == null || section == null)
            {
                return;
            }

            IReinforcedSectModelFactory loopManager = ViewModel.GetModelFactory(section);
            IMatDiagramConcreteParam matDiagramConcreteParam = ViewModel.GetMatDiagramConcreteParam(section, loopManager, result);
            IReinforcedSectModel model = loopManager.GetModel(result.ModelTypeTot, reinfSection, matDiagramConcreteParam, false);
            if (model == null)
            {
                return;
            }

            SceneControl2D mainView = ViewModel.RegionManager.Regions["MainRegion"].GetView("concrResultView") as SceneControl2D;
            SceneStrain = new Scene2D();
            double lcsRotation = ViewModel.SelectedSingleCheckSectionLcsRotation();
            TorsionCheckPresenter.PresentTorsionCheckResult(SelectedSingleCheckSection.GetRealReinfSection(Project.ConcreteSetup), model, result, Project.ConcreteSetup, SceneStrain, Project.ResultPresentationSetting, lcsRotation, true);
            mainView.PresenterScene.CoordShapeFlag = StatusCoordShape.Translation;
            mainView.PresenterScene.RewriteScene(SceneStrain, true);
        }

        #endregion Update Result In Torsion

        #region Get Results

        /// <summary>
        /// Selects the extreme combination of the result list that contains the current selection.
        /// Without a current selection, or when no list contains it, the selection stays as it is.
        /// </summary>
        public void ExtremeCheckAngle(IResultInSectionProvider results)
        {
            GALVENO.Services.Concrete.ServicePoint.Results.IResListChecks resList = GetResListChecks(results);
            if (resList != null)
            {
                ActSelectedResULSCheckResponse = resList.ExtremeCombi;
            }
        }

        /// <summary>
        /// Get prev combination for check angle - relavent to check direction in XYZ lcs
        /// </summary>
        /// <param name="results">resulst</param>
        /// <returns>result</returns>
        public IResultCheckBase GetULSResponseResultPrev(IResultInSectionProvider results, ActualResultCombi actualResultCombi)
        {
            // Needs a current selection that is a single combination, whose check angle is the
            // starting point. Returns null without one.
            GALVENO.Services.Concrete.ServicePoint.Results.IResListChecks resList = GetResListChecks(results);
            if (resList != null && ActSelectedResULSCheckResponse != null && ActSelectedResULSCheckResponse is IResOneCombiBase)
            {
                double? angle = (ActSelectedResULSCheckResponse as IResOneCombiBase).CheckAngle;
                return this.GetCombiForPrevAngle(resList, actualResultCombi, angle);
            }

            return null;
        }

        /// <summary>
        /// Get next combination for check angle - relavent to check direction in XYZ lcs
        /// </summary>
        /// <param name="results">resulst</param>
        /// <returns>result</returns>
        public IResultCheckBase GetULSResponseResultNext(IResultInSectionProvider results, ActualResultCombi actualResultCombi)
        {
            // Mirror of GetULSResponseResultPrev, moving toward larger check angles.
            GALVENO.Services.Concrete.ServicePoint.Results.IResListChecks resList = GetResListChecks(results);
            if (resList != null && ActSelectedResULSCheckResponse != null && ActSelectedResULSCheckResponse is IResOneCombiBase)
            {
                double? angle = (ActSelectedResULSCheckResponse as IResOneCombiBase).CheckAngle;
                return this.GetCombiForNextAngle(resList, actualResultCombi, angle);
            }

            return null;
        }

        /// <summary>
        /// Property ActSelectedResResponse is last displayed resutl, this method returns result from results contains ActSelectedResResponse
        /// </summary>
        /// <returns>result list</returns>
        protected GALVENO.Services.Concrete.ServicePoint.Results.IResListChecks GetResListChecks(IResultInSectionProvider results)
        {
            // Searches only the IResListChecks entries and returns the first whose CombiResults
            // contains the selected combination. Returns null when results or the selection is
            // null, or when no list contains it.
            if (results != null && ActSelectedResULSCheckResponse != null)
            {
                // ActSelectedResULSCheckResponse is one combination
                return results.OfType<GALVENO.Services.Concrete.ServicePoint.Results.IResListChecks>().FirstOrDefault(r => r.CombiResults.Contains(ActSelectedResULSCheckResponse));
            }
            return null;
        }

        /// <summary>
        /// Get selected check angle
        /// </summary>
        /// <param name="section">selected check section</param>
        /// <param name="resultBase">result base</param>
        /// <param name="actualResultCombi">actual combi result</param>
        /// <returns>check angle</returns>
        protected double? GetActSelectedResCheckAngle(ISingleCheckSection section, GALVENO.Services.Concrete.ServicePoint.Results.IResListChecks resultBase, ActualResultCombi actualResultCombi)
        {
            // section must not be null, since its reinforced section is read here. Only a two-way
            // slab with a ResListChecks result yields an angle; every other case returns null. If
            // the current selection is missing or not among the filtered combinations, the
            // combination with the highest CheckValue becomes the selection, so this call changes
            // shared state. Example: an accidental selection while Fundametal is requested is
            // replaced by the fundamental combination with the highest CheckValue, and that
            // combination's angle is returned.
            if (resultBase != null && resultBase != null && section.ReinfSection.TwoWaySlabSection() && resultBase as GALVENO.Services.Concrete.ServicePoint.Results.ResListChecks != null)
            {
                IList<IResOneCombiBase> combiResult = this.FilterCombiResultAccActualCombi(section, resultBase, actualResultCombi);
                if (combiResult != null && combiResult.Count > 0)
                {
                    if (ActSelectedResULSCheckResponse == null || !combiResult.Contains(ActSelectedResULSCheckResponse))
                    {
                        ActSelectedResULSCheckResponse = combiResult.MaxByOrDefault(c => c.CheckValue);
                    }
                    if (ActSelectedResULSCheckResponse == null)
                    {
                        return null;
                    }
                    return (ActSelectedResULSCheckResponse as IResOneCombiBase).CheckAngle;
                }
            }
            return null;
        }

        /// <summary>
        /// Filter combi result according to actual combi result
        /// </summary>
        /// <param name="section">selected check section</param>
        /// <param name="resultBase">result base</param>
        /// <param name="actualResultCombi">actual combi result</param>
        /// <returns>result</returns>
        protected IList<IResOneCombiBase> FilterCombiResultAccActualCombi(ISingleCheckSection section, GALVENO.Services.Concrete.ServicePoint.Results.IResListChecks resultBase, ActualResultCombi actualResultCombi)
        {
            // Returns null unless the section is a two-way slab and resultBase is a ResListChecks.
            // All returns the list's own CombiResults, so changes to it change the result.
            // Fundametal and Accidental return new lists holding only that combination type. Any
            // other ActualResultCombi value throws NotImplementedException.
            if (resultBase != null && resultBase != null && section.ReinfSection.TwoWaySlabSection())
            {
                GALVENO.Services.Concrete.ServicePoint.Results.ResListChecks resPointAngle = resultBase as GALVENO.Services.Concrete.ServicePoint.Results.ResListChecks;
                if (resPointAngle != null)
                {
                    switch (actualResultCombi)
                    {
                        case ActualResultCombi.All:
                            return resPointAngle.CombiResults;

                        case ActualResultCombi.Fundametal:
                            return new List<IResOneCombiBase>(resPointAngle.CombiResults.Where(r => r.CombiType == Analysis.CombinationType.Fundamental));

                        case ActualResultCombi.Accidental:
                            return new List<IResOneCombiBase>(resPointAngle.CombiResults.Where(r => r.CombiType == Analysis.CombinationType.Accidental));

                        default:
                            throw new NotImplementedException("FilterCombiResultAccActualCombi");
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Return reinf section to present result
        /// - relavent to 2-way slab
        /// </summary>
        /// <param name="section">section</param>
        /// <returns>reinf section</returns>
        protected IReinforcedSection GetReinfSectionToPresentResult(ISingleCheckSection section)
        {
            // For a two-way slab with a current selection, returns a copy of the reinforced
            // section turned to the selection's check angle. Overlap is included unless the slab
            // type is Direction1 or Direction2. Returns null when the selection is not a single
            // combination or has no angle. Without a selection, and for every other section, it
            // returns the real reinforced section for the project's concrete setup.
            if (section.ReinfSection.TwoWaySlabSection() && ActSelectedResULSCheckResponse != null)
            {
                // The check member must carry IConcreteMemberData, which is read here without a
                // null test.
                IConcreteMemberData memData = section.CheckMember.GetAttribute<IConcreteMemberData>();
                bool includeOverlap = true;
                if (memData.TwoWaySlabType == TwoWaySlabType.Direction1 || memData.TwoWaySlabType == TwoWaySlabType.Direction2)
                {
                    includeOverlap = false;
                }
                if (ActSelectedResULSCheckResponse is IResOneCombiBase)
                {
                    if ((ActSelectedResULSCheckResponse as IResOneCombiBase).CheckAngle.HasValue)
                    {
                        return section.ReinfSection.CloneReinfSectionInAngle((ActSelectedResULSCheckResponse as IResOneCombiBase).CheckAngle.Value, includeOverlap, false);
                    }
                }
                return null;
            }
            else
            {
                return section.GetRealReinfSection(Project.ConcreteSetup);
            }
        }

        /// <summary>
        /// Get combination for previous angle
        /// </summary>
        /// <param name="resultBase">resul base</param>
        /// <param name="actualResultCombi">actual result combi</param>
        /// <param name="angle">angle</param>
        /// <returns>result</returns>
        public IResOneCombiBase GetCombiForPrevAngle(GALVENO.Services.Concrete.ServicePoint.Results.IResListChecks resultBase, ActualResultCombi actualResultCombi, double? angle)
        {
            // Moves to the combination with the nearest smaller check angle, wrapping to the
            // largest angle when none is smaller. Among combinations with that same angle (IsEqual
            // at 1e-10), the one with the highest CheckValue wins. Example: with angles 0, 45 and
            // 90, starting at 45 picks 0; starting at 0 nothing is smaller, so 90 is picked. The
            // filter always uses the view model's SelectedSingleCheckSection. Without filtered
            // combinations or a starting angle, ExtremeCombi is returned.
            IList<IResOneCombiBase> combiResult = this.FilterCombiResultAccActualCombi(this.ViewModel.SelectedSingleCheckSection, resultBase, actualResultCombi);
            if (combiResult != null && combiResult.Count > 0 && angle.HasValue)
            {
                // to prev angle
                IResOneCombiBase res = combiResult.Where(r => r.CheckAngle.HasValue && r.CheckAngle.Value.IsLesser(angle.Value, 1e-10)).MaxByOrDefault(r => r.CheckAngle, 1e-06);
                // first or last
                if (res == null)
                {
                    res = combiResult.MaxByOrDefault(r => r.CheckAngle, 1e-06);
                }

                if (res != null)
                {
                    // the same angle
                    IEnumerable<IResOneCombiBase> resEqual = combiResult.Where(r => r.CheckAngle.HasValue && r.CheckAngle.Value.IsEqual(res.CheckAngle.Value, 1e-10));
                    if (resEqual != null && resEqual.Any())
                    {
                        return resEqual.MaxByOrDefault(c => c.CheckValue);
                    }
                    return res;
                }

                // Reached when no combination could be picked by angle, and returns the one with
                // the highest CheckValue.
                return combiResult.MaxByOrDefault(c => c.CheckValue);
            }

            return resultBase.ExtremeCombi;
        }

        /// <summary>
        /// Get combination for next angle
        /// </summary>
        /// <param name="resultBase">resul base</param>
        /// <param name="actualResultCombi">actual result combi</param>
        /// <param name="angle">angle</param>
        /// <returns>result</returns>
        private IResOneCombiBase GetCombiForNextAngle(GALVENO.Services.Concrete.ServicePoint.Results.IResListChecks resultBase, ActualResultCombi actualResultCombi, double? angle)
        {
            // Mirror of GetCombiForPrevAngle: it picks the nearest larger angle and wraps to the
            // smallest. Example: with angles 0, 45 and 90, starting at 90 wraps to 0, and
            // equal-angle ties are again settled by the highest CheckValue.
            IList<IResOneCombiBase> combiResult = this.FilterCombiResultAccActualCombi(this.ViewModel.SelectedSingleCheckSection, resultBase, actualResultCombi);
            if (combiResult != null && combiResult.Count > 0 && angle.HasValue)
            {
                // to next angle
                IResOneCombiBase res = combiResult.Where(r => r.CheckAngle.HasValue && r.CheckAngle.Value.IsGreater(angle.Value, 1e-10)).MinByOrDefault(r => r.CheckAngle, 1e-06);
                // first or last
                if (res == null)
                {
                    res = combiResult.MinByOrDefault(r => r.CheckAngle, 1e-06);
                }

                if (res != null)
                {
                    // the same angle
                    IEnumerable<IResOneCombiBase> resEqual = combiResult.Where(r => r.CheckAngle.HasValue && r.CheckAngle.Value.IsEqual(res.CheckAngle.Value, 1e-10));
                    if (resEqual != null && resEqual.Any())
                    {
                        return resEqual.MaxByOrDefault(c => c.CheckValue);
                    }
                    return res;
                }

                return combiResult.MaxByOrDefault(c => c.CheckValue);
            }

            return resultBase.ExtremeCombi;
        }

        #endregion Get Results

        #region Get Results For Document

        /// <summary>
        /// Get result for scene
        /// </summary>
        /// <param name="resultBase">result</param>
        /// <param name="selectedCheckSection">section</param>
        /// <param name="actualResultCombi"></param>
        /// <param name="typePresentResult"></param>
        /// <returns>result</returns>
        public virtual GALVENO.Services.Concrete.ServicePoint.Results.IResOneCombiBase GetResOneCombiBaseForScene(IResultCheckBase resultBase, ISingleCheckSection selectedCheckSection, ActualResultCombi actualResultCombi = ActualResultCombi.All, TypePresentResult typePresentResult = TypePresentResult.CheckResult)
        {
            // For CheckResult with a ResListChecks, Fundametal and Accidental pick the first
            // combination of that type and fall back to ExtremeCombi when there is none; All
            // returns ExtremeCombi directly. For Diagram, only a ResULSDiagramCapacity is handled:
            // GetULSSectionsCapacityResults is asked for the section and its result is cast.
            // Anything else, including a null result, returns null.
            if (resultBase != null)
            {
                if (typePresentResult == TypePresentResult.CheckResult)
                {
                    GALVENO.Services.Concrete.ServicePoint.Results.ResListChecks res = resultBase as GALVENO.Services.Concrete.ServicePoint.Results.ResListChecks;
                    if (res != null)
                    {
                        if (actualResultCombi == ActualResultCombi.Fundametal && res.CombiResults != null)
                        {
                            GALVENO.Services.Concrete.ServicePoint.Results.IResOneCombiBase result = res.CombiResults.Find(r => r.CombiType == Analysis.CombinationType.Fundamental);
                            if (result != null)
                            {
                                return result;
                            }
                        }
                        else if (actualResultCombi == ActualResultCombi.Accidental && res.CombiResults != null)
                        {
                            GALVENO.Services.Concrete.ServicePoint.Results.IResOneCombiBase result = res.CombiResults.Find(r => r.CombiType == Analysis.CombinationType.Accidental);
                            if (result != null)
                            {
                                return result;
                            }
                        }

                        return res.ExtremeCombi;
                    }
                }
                else if (typePresentResult == TypePresentResult.Diagram)
                {
                    if (resultBase is GALVENO.Services.Concrete.ServicePoint.Results.ResULSDiagramCapacity)
                    {
                        return GetULSSectionsCapacityResults(selectedCheckSection) as GALVENO.Services.Concrete.ServicePoint.Results.IResOneCombiBase;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Get tree project data view model
        /// </summary>
        /// <returns>view model</returns>
        protected object GetProjectDataViewModel()
        {
            // Builds the project data panel from the project's data, storage, modeler and the view
            // model's material control. The flags follow the modeler's functionality. Column
            // enables the environment set, the default concrete and the project name. Column or
            // beam enables the project properties. The default tendon follows
            // GetPresentDefaultTendon, and the country code is always disabled. Returns null
            // without a project.
            if (Project != null)
            {
                return new ProjectDataViewModel(Project.ProjectDataConcrete, Project.ProjectData, Project.ContainerStorage, Project.RcsModeler, ViewModel.GetMatMprlToProjectControl())
                {
                    PresentEviromentalSet = Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.Column),
                    PresentDefaultConcrete = Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.Column),
                    PresentDefaultTendon = GetPresentDefaultTendon(),
                    EnableProjectName = Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.Column),
                    EnableProjectProperties = Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.Column || c == RcsFuncion.Beam),
                    EnableCountryCode = false
                };
            }
            return null;
        }

        #endregion Get Results For Document

        #region Controls preparation

        /// <summary>
        /// True when at least one project section is not staged and every section with concrete
        /// member data, staged ones included, is a column member; sections without that data are
        /// skipped. False when every section is staged, which covers an empty list, or when any
        /// member with data is not a column.
        /// </summary>
        private bool ExistOnlyNonStagedColumn()
        {
            IEnumerable<ISingleCheckSection> selSections = Project.Sections;
            if (selSections.Any(s => !(s is IStagedSection)))
            {
                foreach (ISingleCheckSection sect in selSections)
                {
                    IConcreteMemberData memData;
                    if (((IMemberAttributes)sect.CheckMember).GetAttribute<IConcreteMemberData>(out memData) && memData != null)
                    {
                        if (memData.MemberType != MemberType.Column)
                        {
                            return false;
                        }
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Hidden under the same rule as the first test in AreTendonsNecessaryToPresent. Otherwise
        /// it is shown when the modeler has column, prestressed beam or wall functionality.
        /// </summary>
        private bool GetPresentDefaultTendon()
        {
            if (Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.PrestressedBeam || c == RcsFuncion.Wall) && ExistOnlyNonStagedColumn())
            {
                return false;
            }
            return Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.Column || c == RcsFuncion.PrestressedBeam || c == RcsFuncion.Wall);
        }
        #endregion

        #region codeCheckBox operations

        /// <summary>
        /// The short-term and long-term check boxes share one enum. Short-term reads as on for
        /// ShortAndLongTerm or OnlyShortTerm, and as off when the setup is not an IConcSetup.
        /// </summary>
        internal bool GetCodeShortTermCalculation()
        {
            IConcSetup setup = this.ViewModel.Project.ConcreteSetup as IConcSetup;
            if (setup != null)
            {
                if (setup.TypeSLSCalculation == TypeOfSLSCalculation.ShortAndLongTerm || setup.TypeSLSCalculation == TypeOfSLSCalculation.OnlyShortTerm)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Both setters pass the state of both boxes, because the enum value can only be chosen
        /// from the pair.
        /// </summary>
        internal bool SetCodeShortTermCalculation(bool shortTerm, bool longTerm)
        {
            return SetTypeOfSLSCalculation(shortTerm, longTerm);
        }

        internal bool GetCodeLongTermCalculation()
        {
            IConcSetup setup = this.ViewModel.Project.ConcreteSetup as IConcSetup;
            if (setup != null)
            {
                if (setup.TypeSLSCalculation == TypeOfSLSCalculation.ShortAndLongTerm || setup.TypeSLSCalculation == TypeOfSLSCalculation.OnlyLongTerm)
                {
                    return true;
                }
            }
            return false;
        }

        internal bool SetCodeLongTermCalculation(bool shortTerm, bool longTerm)
        {
            return SetTypeOfSLSCalculation(shortTerm, longTerm);
        }

        /// <summary>
        /// Maps the pair of boxes to one value: both on gives ShortAndLongTerm, long only gives
        /// OnlyLongTerm, short only gives OnlyShortTerm. Both off is refused with a message box and
        /// false, and the setup is left unchanged, so at least one kind of SLS calculation stays
        /// selected.
        /// </summary>
        private bool SetTypeOfSLSCalculation(bool shortTerm, bool longTerm)
        {
            IConcSetup setup = this.ViewModel.Project.ConcreteSetup as IConcSetup;
            if (setup != null)
            {
                if (shortTerm & longTerm)
                {
                    setup.TypeSLSCalculation = TypeOfSLSCalculation.ShortAndLongTerm;
                }
                else if (!shortTerm & longTerm)
                {
                    setup.TypeSLSCalculation = TypeOfSLSCalculation.OnlyLongTerm;
                }
                else if (shortTerm && !longTerm)
                {
                    setup.TypeSLSCalculation = TypeOfSLSCalculation.OnlyShortTerm;
                }
                else
                {
                    System.Windows.MessageBox.Show(Resources.MessageTypeOfSLSCalculation);
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Without an IConcSetup the getter reports ParametrizedCoeficientBeta.
        /// </summary>
        internal GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethod GetCodeEvaluationOfInteractionDiagram()
        {
            IConcSetup setup = this.ViewModel.Project.ConcreteSetup as IConcSetup;
            if (setup != null)
            {
                return setup.InteractionDiagramCheckType;
            }
            return GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethod.ParametrizedCoeficientBeta;
        }

        /// <summary>
        /// The setters in this region return true only when the value actually changed. An equal
        /// value, or a setup that is not an IConcSetup, gives false.
        /// </summary>
        internal bool SetCodeEvaluationOfInteractionDiagram(GALVENO.Services.Concrete.IntDiagram.IntDiagCheckMethod value)
        {
            IConcSetup setup = this.ViewModel.Project.ConcreteSetup as IConcSetup;
            if (setup != null && value != setup.InteractionDiagramCheckType)
            {
                setup.InteractionDiagramCheckType = value;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Reads as off when the setup is not an IConcSetup.
        /// </summary>
        internal bool GetCodeOnOffVestigialResistanceCalculation()
        {
            IConcSetup setup = this.ViewModel.Project.ConcreteSetup as IConcSetup;
            return setup != null && setup.VestigalResistance;
        }

        internal bool SetCodeOnOffVestigialResistanceCalculation(bool value)
        {
            IConcSetup setup = this.ViewModel.Project.ConcreteSetup as IConcSetup;
            if (setup != null && value != setup.VestigalResistance)
            {
                setup.VestigalResistance = value;
                return true;
            }
            return false;
        }

        internal GALVENO.Services.Setup.TypeOfNoResistanceOfConcreteInTension1D GetCodeNoResistanceOfConcreteInTension1D()
        {
            IConcSetup setup = this.ViewModel.Project.ConcreteSetup as IConcSetup;
            if (setup != null)
            {
                return setup.NoResistanceOfConcreteInTension1D;
            }
            return GALVENO.Services.Setup.TypeOfNoResistanceOfConcreteInTension1D.InSectionCheck;
        }

        internal bool SetCodeNoResistanceOfConcreteInTension1D(GALVENO.Services.Setup.TypeOfNoResistanceOfConcreteInTension1D value)
        {
            IConcSetup setup = this.ViewModel.Project.ConcreteSetup as IConcSetup;
            if (setup != null && value != setup.NoResistanceOfConcreteInTension1D)
            {
                setup.NoResistanceOfConcreteInTension1D = value;
                return true;
            }
            return false;
        }

        /// <summary>
        /// The 2D option uses the same 1D enum type and the same InSectionCheck default as the 1D
        /// one.
        /// </summary>
        internal GALVENO.Services.Setup.TypeOfNoResistanceOfConcreteInTension1D GetCodeNoResistanceOfConcreteInTension2D()
        {
            IConcSetup setup = this.ViewModel.Project.ConcreteSetup as IConcSetup;
            if (setup != null)
            {
                return setup.NoResistanceOfConcreteInTension2D;
            }
            return GALVENO.Services.Setup.TypeOfNoResistanceOfConcreteInTension1D.InSectionCheck;
        }

        internal bool SetCodeNoResistanceOfConcreteInTension2D(GALVENO.Services.Setup.TypeOfNoResistanceOfConcreteInTension1D value)
        {
            IConcSetup setup = this.ViewModel.Project.ConcreteSetup as IConcSetup;
            if (setup != null && value != setup.NoResistanceOfConcreteInTension2D)
            {
                setup.NoResistanceOfConcreteInTension2D = value;
                return true;
            }
            return false;
        }

        /// <summary>
        /// Collects the sections that share a reinforced section with reinfSection. Proxies are
        /// unwrapped to their RealSubject on both sides, so sections are matched by reference to
        /// the real section. Standard sections are searched first, and staged sections only when
        /// none match.
        /// </summary>
        internal ISectionSelection GetSectionWithReinfSection(GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSection)
        {
            IReinforcedSection reinfSectionSelect = (reinfSection as IReinfSectionProxy) == null ? reinfSection : (reinfSection as IReinfSectionProxy).RealSubject;

            List<ISingleCheckSection> sections = Project.SectionProvider.OfType<IStandardSection>().ToList<ISingleCheckSection>().Cast<ISingleCheckSection>().ToList().Where(c =>
            {
                IReinforcedSection reinfSectionC = (c.ReinfSection as IReinfSectionProxy) == null ? c.ReinfSection : (c.ReinfSection as IReinfSectionProxy).RealSubject;
                return reinfSectionC == reinfSectionSelect;
            }).ToList();
            if (sections.Count < 1)
            {
                sections = Project.SectionProvider.OfType<IStagedSection>().ToList<ISingleCheckSection>().Cast<ISingleCheckSection>().ToList().Where(c =>
                {
                    IReinforcedSection reinfSectionC = (c.ReinfSection as IReinfSectionProxy) == null ? c.ReinfSection : (c.ReinfSection as IReinfSectionProxy).RealSubject;
                    return reinfSectionC == reinfSectionSelect;
                }).ToList();
            }
            // With column functionality, staged matches are narrowed. If the selected section is
            // staged, the list is replaced by it alone, or by its parent Section for a
            // StagedSectionExtreme, whether or not it matched. Otherwise the list becomes empty,
            // because staged matches are only searched when no standard section matched.
            if (Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.Column))
            {
                if (sections.Any(s => s is IStagedSection))
                {
                    if (this.ViewModel.SelectedSingleCheckSection is IStagedSection)
                    {
                        if (this.ViewModel.SelectedSingleCheckSection is StagedSectionExtreme)
                        {
                            sections = new List<ISingleCheckSection>() { (this.ViewModel.SelectedSingleCheckSection as StagedSectionExtreme).Section };
                        }
                        else
                        {
                            sections = new List<ISingleCheckSection>() { this.ViewModel.SelectedSingleCheckSection };
                        }
                    }
                    else
                    {
                        sections = new List<ISingleCheckSection>(sections.Where(s => !(s is IStagedSection)));
                    }
                }
            }
            // SelectedSections must be a List<ISingleCheckSection>, or the as-cast gives null
            // before AddRange.
            SectionSelection sectionSelection = new SectionSelection();
            (sectionSelection.SelectedSections as List<ISingleCheckSection>).AddRange(sections);
            return sectionSelection;
        }

        /// <summary>
        /// Deletes the generated reinforced sections of the selected section. When its reinforced
        /// section is a ReinfSectionProxy, it also deletes those of every section sharing the same
        /// real section, as found by GetSectionWithReinfSection; that list can include the selected
        /// section again.
        /// </summary>
        internal void DeleteAllGeneratedReinfSection()
        {
            IReinforcedSection reinfSectionSelect = SelectedSingleCheckSection.ReinfSection;
            reinfSectionSelect.DeleteAllGeneratedReinfSection();
            if (reinfSectionSelect is GALVENO.Concrete.ReinforcedSection.Proxy.ReinfSectionProxy)
            {
                ISectionSelection sectionSelection = GetSectionWithReinfSection(reinfSectionSelect);
                foreach (var s in sectionSelection.SelectedSections)
                {
                    s.ReinfSection.DeleteAllGeneratedReinfSection();
                }
            }
        }

        #endregion codeCheckBox operations

        #region Checks In GRCS

        /// <summary>
        /// With column functionality, a selection containing staged sections is refused while the
        /// controller state is CssTendon. Sections in a tapered zone are always refused, and an
        /// empty selection gives true.
        /// </summary>
        internal bool AreChecksInGrcsAvailable(IEnumerable<ISingleCheckSection> sectionSelection)
        {
            if (this.ViewModel.Project.RcsModeler.GetFunctionality().Any(c => c == RcsFuncion.Column))
            {
                // GRCS can't be executed for Staged column
                if (sectionSelection.Any(s => s is IStagedSection) && this.ViewModel.ControlerState == ConcServicePresentStateEnum.CssTendon)
                {
                    return false;                                        
                }
            }

            if (sectionSelection.Any(s => s is StagedSectionInTaperedZone || s is StandardSectionInTaperedZone))
            {
                // calculation can't be performed
                return false;
            }

            return true;
        }

        /// <summary>
        /// Returns a model for the overall check view. When the overall result has an extreme
        /// check, the factory is first asked for that check's total model type. If that gives no
        /// model, it tries SLSCollCracked, SLSCharacteristic, SLSQUasiPerl and SLSFrequent in that
        /// order, and returns null when none can be built. The material parameters are built
        /// without a result, and results must not be null.
        /// </summary>
        internal GALVENO.Services.Concrete.SectionModel.IReinforcedSectModel GetOverallCheckModel(ISingleCheckSection section, IResultInSectionProvider results)
        {
            IReinforcedSectModelFactory loopManager = this.ViewModel.GetModelFactory(section);
            GALVENO.Services.Concrete.SectionModel.IMatDiagramConcreteParam matParams = this.ViewModel.GetMatDiagramConcreteParam(section, loopManager, null);

            GALVENO.Services.Concrete.SectionModel.IReinforcedSectModel model = null;
            GALVENO.Services.Concrete.ReinforcedSection.IReinforcedSection reinfSection = this.ViewModel.GetReinfSectionToPresentOveral(section);
            // Member data, the staged flag and tendon presence come from the view model's
            // SelectedSingleCheckSection. The model factory and the reinforced section come from
            // the section argument.
            IConcreteMemberData memData = SelectedSingleCheckSection.CheckMember.GetAttribute<IConcreteMemberData>();
            ResultProviderSettings settings = new ResultProviderSettings(memData.GetCalculationSetup(), Project.ProjectData, Project.ProjectDataConcrete, memData.MemberType, (SelectedSingleCheckSection is GALVENO.Services.Concrete.ServicePoint.IStagedSection), SelectedSingleCheckSection.ReinfSection.ExistTendon(), false, false);
            GALVENO.Services.Concrete.ServicePoint.Results.ResOverallCheck resOverall = results.GetOverallResult(settings, true) as GALVENO.Services.Concrete.ServicePoint.Results.ResOverallCheck;
            bool usePrevModel = false;
            
            if (resOverall != null && resOverall.ExtremeCheck != null)
            {
                model = loopManager.GetModel(resOverall.ExtremeCheck.ModelTypeTot, reinfSection, matParams, usePrevModel);
            }
            if (model == null)
            {
                model = loopManager.GetModel(GALVENO.Analysis.ReinfSectModelType.SLSCollCracked, reinfSection, matParams, usePrevModel);
            }
            if (model == null)
            {
                model = loopManager.GetModel(GALVENO.Analysis.ReinfSectModelType.SLSCharacteristic, reinfSection, matParams, usePrevModel);
            }
            if (model == null)
            {
                model = loopManager.GetModel(GALVENO.Analysis.ReinfSectModelType.SLSQUasiPerl, reinfSection, matParams, usePrevModel);
            }
            if (model == null)
            {
                model = loopManager.GetModel(GALVENO.Analysis.ReinfSectModelType.SLSFrequent, reinfSection, matParams, usePrevModel);
            }

            return model;
        }

        #endregion Checks In GRCS
    }
  }
