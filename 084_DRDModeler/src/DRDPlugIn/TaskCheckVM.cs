/*
 * Presents reinforced-concrete check results as a set of bindable lists and derived header texts,
 * and links row selection to a shared results view. The constructor creates one results wrapper
 * over the owner's project data and binds every list to one of its collections; three lists share
 * the reactions collection and differ only by a reaction-type filter. When a row is selected in
 * most lists, its handler passes that row's data wrapper to ResultsView, and the stress and ULS
 * strength handlers also ask the owner to redraw. The owner's results-changed event triggers a
 * full refresh. The header properties build their text from the first matching items in the
 * summary, crack width and stress lists.
 */
using CI.ControlLibraryWpf.Ribbon;
using CI.Geometry2D;
using CI.SceneDrw2D;
using SyneLin.Common.PlugIn;
using SyneLin.Controls;
using SyneLin.DRDesign;
using SyneLin.PictureGallery;
using SyneLin.WpfApplication.Ribbon;
using SyneLin.WsBase;
using SyneLin.WsBaseCore;
using SyneLin.WsBasicTypes;
using SyneLin.WsCommon;
using SyneLin.WsLibCssClient;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Controls;


namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// RC sections check
    /// </summary>
    public partial class TaskCheckVM : VMControllerChild<DRDEditorVM, CheckSetupDataWr, IDRDEditorDAL>
    {
        #region Check tables

        /// <summary>
        /// Watermark in check DataView
        /// </summary>
        public string Watermark { get; set; }

        /// <summary>
        /// Each list wraps one collection of myResultsWr and is created once in the constructor, so
        /// the lists follow changes to those collections rather than being rebuilt when results
        /// change.
        /// </summary>
        DiViewModelList<SummaryCheckResDataVM> mySummary;
        DiViewModelList<SummaryCheckGroupResDataVM> mySummaryGroup;
        DiViewModelList<SummaryCheckResDataVM> myOverallCheck;
        DiViewModelList<UlsStrengthCheckResDataVM> myUlsStrength;
        DiViewModelList<BondModelCheckResDataVM> myBondModel;
        DiViewModelList<ConcreteULSCheckResDataVM> myConcreteUls;
        DiViewModelList<ReinforcementULSCheckResDataVM> myReinforcementUls;
        DiViewModelList<ReinforcementULSCheckResDataVM> myTendonUls;
        DiViewModelList<DeflectionResDataVM> myDeflection;
        DiViewModelList<TensileStrainResDataVM> myTensileStrain;
        DiViewModelList<SummaryCheckResDataVM> myAchievementSummary;
        DiViewModelList<ReinforcementRatioResDataVM> myReinforcementRatio;
        DiViewModelList<ReactionResDataVM> myReaction;
        /// <summary>
        /// myCalcForces and myReactionCalcLoadEqv read the same Reactions collection as myReaction;
        /// the constructor's AddingFilter on each decides which reaction type it shows.
        /// </summary>
        DiViewModelList<ReactionResDataVM> myCalcForces;
        DiViewModelList<ReactionResDataVM> myReactionCalcLoadEqv;
        DiViewModelList<StressCheckResDataVM> myStress;
        DiViewModelList<CrackWidthCheckResDataVM> myCrackWidth;
        DiViewModelList<DeflectionCheckResDataVM> myCheckDeflection;
        DiViewModelList<CalculationPresumptionResDataVM> myPresumptions;
        /// <summary>
        /// Built once from the owner's project data; every result list above is bound to one of its
        /// collections, so replacing this object would leave those lists on the old collections.
        /// </summary>
        CheckResultsDataWr myResultsWr;
        Drawing2DControl myDetailDrawing;
        Drawing2DControl myLegendDrawing;
        ContentControl myDetailView;
        ContentControl myLegendView;
        UlsStrengthCheckConcreteResData actualUlsStrengthConcrete;

        #endregion Check tables

        #region Views for check tables

        Control myDataView;
        Control myCheckView;

        // DetailView in RibbonViewTo for aux reinf. model
        /// <summary>
        /// Legend componets of the tN for special aux reinf. model
        /// </summary>
        private IList<Tuple<Scene2D, string>> saTStressLegendeComponents;
        /// <summary>
        /// Principal stress controls of the tN for special aux reinf. model
        /// </summary>
        private IList<Control> stressFlowLegendPrincipalStressControls;
        /// <summary>
        /// Auxiliary tension-stiffening reinforcement model legend
        /// </summary>
        private IList<Tuple<Scene2D, string>> auxReinfModelTensionStiffLegendeComponents;
        /// <summary>
        /// Auxiliary tension-stiffening reinforcement model controls
        /// </summary>
        private IList<Control> auxReinfModelTensionStiffLegendeControls;
        /// <summary>
        /// Auxiliary reinforcement model crack width legend
        /// </summary>
        private IList<Tuple<Scene2D, string>> auxReinfModelCrackWidthLegendeComponents;
        /// <summary>
        /// Auxiliary reinforcement model crack width
        /// </summary>
        private IList<Control> auxReinfModelCrackWidthLegendeControls;
        /// <summary>
        /// Unrenforced zone legend
        /// </summary>
        private IList<Tuple<Scene2D, string>> unrenforcedZonesLegendeComponents;
        /// <summary>
        /// UnrenforcedZone control
        /// </summary>
        private IList<Control> unrenforcedZonesLegendeControls;
        #endregion

        /// <summary>
        /// Constructor
        /// </summary>
        public TaskCheckVM(DRDEditorVM owner) : base(owner)
        {
            // capturing changes in check results
            owner.CheckResultsChanged += OnCheckResultsChanged;

            // create business objects to store calc results
            this.myResultsWr = new CheckResultsDataWr(myOwner.ProjectData);

            // text summary
            mySummary = new DiViewModelList<SummaryCheckResDataVM>(this.Context, myResultsWr.Summary, null);
            // Unlike mySummary, the group summary reacts to row selection, so picking a group row
            // updates ResultsView.
            mySummaryGroup = new DiViewModelList<SummaryCheckGroupResDataVM>(this.Context, myResultsWr.SummaryGroup, null);
            mySummaryGroup.OnChangedActualItem += Tables_OnChangedActualItem;

            // check tables
            myOverallCheck = new DiViewModelList<SummaryCheckResDataVM>(this.Context, myResultsWr.OverallCheck, null);
            // C# picks the Tables_OnChangedActualItem overload whose parameter types match the
            // list's item view model, so each subscription here reaches its type-specific handler.
            myUlsStrength = new DiViewModelList<UlsStrengthCheckResDataVM>(this.Context, myResultsWr.UlsStrength, null);
            myUlsStrength.OnChangedActualItem += Tables_OnChangedActualItem;

            myConcreteUls = new DiViewModelList<ConcreteULSCheckResDataVM>(this.Context, myResultsWr.ConcreteUls, null);
            myConcreteUls.OnChangedActualItem += Tables_OnChangedActualItem;

            myReinforcementUls = new DiViewModelList<ReinforcementULSCheckResDataVM>(this.Context, myResultsWr.ReinforcementUls, null);
            myReinforcementUls.OnChangedActualItem += Tables_OnChangedActualItem;

            myTendonUls = new DiViewModelList<ReinforcementULSCheckResDataVM>(this.Context, myResultsWr.TendonUls, null);
            myTendonUls.OnChangedActualItem += Tables_OnChangedActualItem;

            myBondModel = new DiViewModelList<BondModelCheckResDataVM>(this.Context, myResultsWr.BondModel, null);
            myBondModel.OnChangedActualItem += Tables_OnChangedActualItem;

            myDeflection = new DiViewModelList<DeflectionResDataVM>(this.Context, myResultsWr.Deflection, null);
            myDeflection.OnChangedActualItem += Tables_OnChangedActualItem;

            myTensileStrain = new DiViewModelList<TensileStrainResDataVM>(this.Context, myResultsWr.TensileStrain, null);
            myTensileStrain.OnChangedActualItem += Tables_OnChangedActualItem;

            // The achievement summary, like the overall check and presumptions lists, gets no
            // selection handler, so choosing a row there leaves ResultsView unchanged.
            myAchievementSummary = new DiViewModelList<SummaryCheckResDataVM>(this.Context, myResultsWr.AchievementSummary, null);

            myReinforcementRatio = new DiViewModelList<ReinforcementRatioResDataVM>(this.Context, myResultsWr.ReinforcementRatio, null);
            myReinforcementRatio.OnChangedActualItem += Tables_OnChangedActualItem;

            // ULS reactions are routed to SecondTables_OnChangedActualItem, which fills the second
            // item slot of ResultsView, so a ULS reaction and a connection force can be selected
            // side by side.
            myReaction = new DiViewModelList<ReactionResDataVM>(this.Context, myResultsWr.Reactions, null);
            myReaction.OnChangedActualItem += SecondTables_OnChangedActualItem;
            // The filter gets the source collection and an item key and admits only reactions
            // whose type is ULS; items of other types never enter this list.
            myReaction.AddingFilter = (c, id) => (c[id] as ReactionResDataWr).ReactionType
                                                                      == ReactionResData.ReactionType.ULS;
            // Connection forces use the ordinary handler and therefore the primary ResultsView
            // item, unlike the ULS reactions above.
            myCalcForces = new DiViewModelList<ReactionResDataVM>(this.Context, myResultsWr.Reactions, null);
            myCalcForces.OnChangedActualItem += Tables_OnChangedActualItem;
            myCalcForces.AddingFilter = (c, id) => (c[id] as ReactionResDataWr).ReactionType
                                                                      == ReactionResData.ReactionType.ConntectionForce;

            // SLS reactions are listed without a selection handler, so selecting one does not
            // change ResultsView.
            myReactionCalcLoadEqv = new DiViewModelList<ReactionResDataVM>(this.Context, myResultsWr.Reactions, null);
            myReactionCalcLoadEqv.AddingFilter = (c, id) => (c[id] as ReactionResDataWr).ReactionType
                                                                      == ReactionResData.ReactionType.SLS;

            // These two lists are bound to the project data itself, not to myResultsWr, so they
            // hold the result sections and check settings the user has set up.
            this.ResultSections = new DiViewModelList<SectionResultSettingsVM>(this.Context, myOwner.ProjectData.ResultSections, null);
            this.CheckSettings = new DiViewModelList<CheckSettingVM>(this.Context, myOwner.ProjectData.CheckSettings, null);

            myStress = new DiViewModelList<StressCheckResDataVM>(this.Context, myResultsWr.Stress, null);
            myStress.OnChangedActualItem += Tables_OnChangedActualItem;

            myCrackWidth = new DiViewModelList<CrackWidthCheckResDataVM>(this.Context, myResultsWr.CrackWidth, null);
            myCrackWidth.OnChangedActualItem += Tables_OnChangedActualItem;

            myCheckDeflection = new DiViewModelList<DeflectionCheckResDataVM>(this.Context, myResultsWr.CheckDeflection, null);
            myCheckDeflection.OnChangedActualItem += Tables_OnChangedActualItem;

            myPresumptions = new DiViewModelList<CalculationPresumptionResDataVM>(this.Context, myResultsWr.Presumptions, null);
        }

        /// <summary>
        /// Handles the local check ribbon command by opening the picture gallery with the project
        /// file name and the current ResultsView scene as a detail scene; base.OnAction is then
        /// called for every command, including this one.
        /// </summary>
        protected override void OnAction(string arg)
        {
            if (arg == SyneLin.OM.RibbonCommands.MILocalCheck)
            {
                myService.ShowPictureGallery(null, this.DataWr.Project.FileName, null, null, null,
                    this.ResultsView.Scene, null, eGallerySceneType.Detail);
            }

            base.OnAction(arg);
        }

        /// <summary>
        /// The local check command is always enabled here; any other command is decided by the base
        /// class.
        /// </summary>
        protected override bool CanAction(string arg)
        {
            if (arg == SyneLin.OM.RibbonCommands.MILocalCheck)
            {
                return true;
            }
            return base.CanAction(arg);
        }

        public DiViewModelList<SectionResultSettingsVM> ResultSections { get; private set; }

        public DiViewModelList<CheckSettingVM> CheckSettings { get; private set; }

        #region On Changed Check Results

        /// <summary>
        /// The changed property name is ignored; any notification refreshes all results.
        /// </summary>
        private void OnCheckResultsChanged(object sender, PropertyChangedEventArgs e)
        {

            this.RefreshResults();
        }

        /// <summary>
        /// A null new item, as when the selection is cleared, leaves the item already shown in
        /// ResultsView in place rather than clearing it.
        /// </summary>
        private void Tables_OnChangedActualItem(SummaryCheckResDataVM old_, SummaryCheckResDataVM new_)
        {
            if (new_ != null)
            {
                this.ResultsView.SetActualItem(new_.DataWr);
            }
        }

        private void Tables_OnChangedActualItem(SummaryCheckGroupResDataVM old_, SummaryCheckGroupResDataVM new_)
        {
            if (new_ != null)
            {
                this.ResultsView.SetActualItem(new_.DataWr);
            }
        }

        private void Tables_OnChangedActualItem(DeflectionResDataVM old_, DeflectionResDataVM new_)
        {
            if (new_ != null)
            {
                this.ResultsView.SetActualItem(new_.DataWr);
            }
        }

        private void Tables_OnChangedActualItem(TensileStrainResDataVM old_, TensileStrainResDataVM new_)
        {
            if (new_ != null)
            {
                this.ResultsView.SetActualItem(new_.DataWr);
            }
        }

        private void Tables_OnChangedActualItem(StressCheckResDataVM old_, StressCheckResDataVM new_)
        {
            if (new_ != null)
            {
                this.ResultsView.SetActualItem(new_.DataWr);
                // Stress selection also asks the owner to redraw, so the drawing shows the newly
                // selected stress result and not the previous one.
                myOwner.RefreshDrawing();
            }
        }

        private void Tables_OnChangedActualItem(CrackWidthCheckResDataVM old_, CrackWidthCheckResDataVM new_)
        {
            if (new_ != null)
            {
                this.ResultsView.SetActualItem(new_.DataWr);
            }
        }

        private void Tables_OnChangedActualItem(DeflectionCheckResDataVM old_, DeflectionCheckResDataVM new_)
        {
            if (new_ != null)
            {
                this.ResultsView.SetActualItem(new_.DataWr);
            }
        }

        private void Tables_OnChangedActualItem(ReinforcementRatioResDataVM old_, ReinforcementRatioResDataVM new_)
        {
            if (new_ != null)
            {
                this.ResultsView.SetActualItem(new_.DataWr);
            }
        }

        private void Tables_OnChangedActualItem(UlsStrengthCheckResDataVM old_, UlsStrengthCheckResDataVM new_)
        {
            if (new_ != null)
            {
                // Instead of the row's data wrapper, ResultsView gets the detail object that
                // GetUlsStrengthDetail builds from the row, and the owner then redraws to show it.
                this.ResultsView.SetActualItem(this.GetUlsStrengthDetail(new_));
                myOwner.RefreshDrawing();
            }
        }

        private void Tables_OnChangedActualItem(ConcreteULSCheckResDataVM old_, ConcreteULSCheckResDataVM new_)
        {
            if (new_ != null)
            {
                this.ResultsView.SetActualItem(new_.DataWr);
            }
        }

        private void Tables_OnChangedActualItem(ReinforcementULSCheckResDataVM old_, ReinforcementULSCheckResDataVM new_)
        {
            if (new_ != null)
            {
                this.ResultsView.SetActualItem(new_.DataWr);
            }
        }

        private void Tables_OnChangedActualItem(BondModelCheckResDataVM old_, BondModelCheckResDataVM new_)
        {
            if (new_ != null)
            {
                this.ResultsView.SetActualItem(new_.DataWr);
            }
        }

        /// <summary>
        /// This overload serves myCalcForces and sets the primary ResultsView item.
        /// </summary>
        private void Tables_OnChangedActualItem(ReactionResDataVM old_, ReactionResDataVM new_)
        {
            if (new_ != null)
            {
                this.ResultsView.SetActualItem(new_.DataWr);
            }
        }
        /// <summary>
        /// Used by the ULS reaction list only; it fills the second ResultsView item so the primary
        /// selection from other tables stays in place.
        /// </summary>
        private void SecondTables_OnChangedActualItem(ReactionResDataVM old_, ReactionResDataVM new_)
        {
            if (new_ != null)
            {
                this.ResultsView.SetSecondActualItem(new_.DataWr);
            }
        }
        #endregion On Changed Check Results

        #region Properties

        /// <summary>
        /// Returns an empty string unless the first summary item exists and has a calc case index
        /// above zero; that case's type then selects the fire text for Fire and the standard text
        /// for any other type before formatting. For example, a first item with CalcCaseIndex 0
        /// gives "", and one with index 2 and a Fire case gives the formatted fire text.
        /// </summary>
        public string CalcCaseName
        {
            get
            {
                // check calc case name
                if (this.Summary != null)
                {
                    if (this.Summary.Items.Any())
                    {
                        // The null check still matters after Any(), because the list may hold a
                        // null entry first.
                        SummaryCheckResDataVM sum = this.Summary.Items.FirstOrDefault();

                        if (sum != null)
                        {
                            if (sum.CalcCaseIndex > 0)
                            {
                                // selected section to result
                                return this.FormatCalcCaseName(
                                        sum.CalcCase.Type
                                        != CalcCaseType.Fire
                                            ? Properties.Resources.CalcCase_Standard
                                            : Properties.Resources.CalcCase_Fire);
                            }
                        }
                    }
                }

                return "";
            }
        }

        /// <summary>
        /// Uses only the first crack width item: its calc case name, load duration and combination
        /// name are formatted together, and an empty or missing list yields an empty string.
        /// </summary>
        public string CalcCaseCrackWidthName
        {
            get
            {
                CrackWidthCheckResDataVM item = (this.CrackWidth != null && this.CrackWidth.Items.Any())
                    ? this.CrackWidth.Items.FirstOrDefault()
                    : null;

                if (item == null)
                {
                    return "";
                }

                return this.FormatCrackWidthCalcCaseName(
                    item.CalcCase.Name,
                    item.LoadDuration,
                    item.CombinationName);
            }
        }

        /// <summary>
        /// Always returns an empty string, whatever the results hold.
        /// </summary>
        public string StressLimitationNoResults
        {
            get
            {
                return "";
            }
        }

        /// <summary>
        /// True only when there are neither stress results nor crack width results, so results of
        /// one kind alone are enough to hide the no-results text.
        /// </summary>
        public bool StressLimitationNoResultsVisibility
        {
            get
            {
                return this.HasStressResults == false
                    && this.HasCrackWidthResults == false;
            }
        }

        /// <summary>
        /// True as soon as any stress item is a concrete check; a null or empty stress list gives
        /// false.
        /// </summary>
        public bool StressLimitationCheckConcreteHeaderVisibility
        {
            get
            {
                if (this.Stress != null
                    && this.Stress.Items.Any(o => o.CheckType == StressCheckResData.CheckType.Concrete))
                {
                    return true;
                }

                return false;
            }
        }

        /// <summary>
        /// Returns null when the stress list is null or empty or has no concrete check item;
        /// otherwise the found item only decides that a header is shown, and the text is always the
        /// result-for format filled with the characteristic effect description.
        /// </summary>
        public string StressLimitationCheckConcreteHeaderResultFor
        {
            get
            {
                if (this.Stress != null
                    && this.Stress.Items.Any())
                {

                    StressCheckResDataVM stressCheckResItem = this.Stress.Items
                        .FirstOrDefault(o => o.CheckType == StressCheckResData.CheckType.Concrete);
                    if (stressCheckResItem == null)
                    {
                        return null;
                    }

                    string effectValue = Properties.Resources.EffectDesc_Characteristic;
                    return string.Format(Properties.Resources.StressLimitation_ResultFor, effectValue);
                }

                return null;
            }
        }

        /// <summary>
        /// Compares the model type to one exact, case-sensitive string; every other value, null
        /// included, gets the description with added own weight, and only that one string gets the
        /// description without it.
        /// </summary>
        private string GetModelTypeEffect(string modelType)
        {
            if (modelType != "RZ_EC2_1_AC")
            {
                return OMRR.MultilingualResource_OM.EffectDesc_ConcreteLCType_SLSCharNoOwnWeightAddOwnWeight;
            }
            return OMRR.MultilingualResource_OM.EffectDesc_ConcreteLCType_SLSCharNoOwnWeight;
        }

        /// <summary>
        /// Uses the first stress item whose check mode is ULS and returns null when there is none
        /// or its combination id is not above zero. Otherwise the combination name goes through
        /// GetCombinationName, its description is appended when present, and the result is
        /// formatted with the stress limitation component name and the combination's effect
        /// description. For example, a combination with id 3, a name and an empty description gives
        /// the formatted text with the converted name alone.
        /// </summary>
        public string StressLimitationCheckConcreteHeaderCombiName
        {
            get
            {
                StressCheckResDataVM stressCheckResItem = (this.Stress != null && this.Stress.Items.Any())
                    ? this.Stress.Items.FirstOrDefault(o => o.CheckMode == CheckSetup.StressCheckMode.Uls)
                    : null;

                if (stressCheckResItem != null)
                {
                    if (stressCheckResItem.CheckResults.Combination.Id > 0)
                    {
                        string lc = this.GetCombinationName(stressCheckResItem.CheckResults.Combination.Name);

                        // An empty or null description leaves the converted combination name as it
                        // is, so no empty description part is added.
                        if (string.IsNullOrEmpty(stressCheckResItem.CheckResults.Combination.Description) == false)
                        {
                            lc = string.Format(Properties.Resources.CombinationNameWithDescription, lc, stressCheckResItem.CheckResults.Combination.Description);
                        }

                        return string.Format(OMRR.MultilingualResource_OM.Com_NameTcomponentNameTconcreteEffectDesc,
                            Properties.Resources.StressLimitation_ComponentName,
                            stressCheckResItem.CheckResults.Combination.EffectDescription,
                            lc);
                    }
                }

                return null;
            }
        }

        #endregion Properties
    }
}
