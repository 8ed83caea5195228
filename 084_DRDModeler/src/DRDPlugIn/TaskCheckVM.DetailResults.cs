/*
 * Exposes the check results and the detail-result settings of the check task to the view. Each
 * result-list property hands out its cached view-model list only while that list's Model is still
 * the matching part of myResultsWr, and otherwise drops the cache. The detail-result and table
 * properties read and write the setup cargo in ActualItem, which CreateSetup builds with defaults
 * and registers through urService. Changing SelectedTable pushes the choice to myOwner and
 * refreshes its display, and OnIdle calls CheckSelectedResultTable so that a selected table whose
 * availability flag is false falls back to the static check.
 */
using System;
using System.Linq;
using System.Windows;
using System.Xml.Serialization;

using CI.GraphicModel;
using Unity;
using SyneLin.Common;
using SyneLin.WsBase;
using SyneLin.Common.PlugIn;
using SyneLin.DRDesign;
using SyneLin.WsBasicTypes;
using SyneLin.WsBase.CheckList;
using CI.Geometry2D;
using SyneLin.DRDModeler.DataProviderService;
using SyneLin.IdeaProject;
using SyneLin.DRDesignPresenter.Style;
using SyneLin.DRDesignPresenter;
using SyneLin.Models.Data.Shared;

using DRDModeler.DataProviderService;
using DRDModeler.ZalteRexProjecting.Calculations;
using static DRDModeler.ZalteRexProjecting.Calculations.CheckSetupData;
using CI.Common;
using SyneLin.Controls.Helpers;
using SyneLin.DRDModeler.Common.Print3d_DocumentTemplates.Description.TabIntensity;
using PrideZa.Plugin;

namespace DRDModeler.DRDPlugIn
{
    public partial class TaskCheckVM : VMControllerChild<DRDEditorVM, CheckSetupDataWr, IDRDEditorDAL>
    {

        #region Properties

        /// <summary>
        /// The cached list is kept only while its Model equals myResultsWr.CalcResults under !=. On
        /// a mismatch the cache is cleared and null is returned, so callers never get a list built
        /// for an earlier results object. When nothing is cached, myReaction?.Model is null, so
        /// null is returned unless CalcResults is null as well.
        /// </summary>
        public DiViewModelList<ReactionResDataVM> Reaction
        {
            get
            {
                // Without a results wrapper the getter returns null and leaves the cache as it is,
                // so a later wrapper can still match it.
                if (myResultsWr == null) return null;
                if (this.myResultsWr.CalcResults != myReaction?.Model)
                    myReaction = null;
                return myReaction;
            }
        }
        /// <summary>
        /// Follows the same pattern as Reaction, checked against myResultsWr.CalcForces.
        /// </summary>
        public DiViewModelList<ReactionResDataVM> CalcForces
        {
            get
            {
                if (myResultsWr == null) return null;
                if (this.myResultsWr.CalcForces != myCalcForces?.Model)
                    myCalcForces = null;
                return myCalcForces;
            }
        }
        /// <summary>
        /// Follows the same pattern as Reaction, checked against the load-equivalent results,
        /// CalcResultsLoadEqv.
        /// </summary>
        public DiViewModelList<ReactionResDataVM> ReactionCalcLoadEqv
        {
            get
            {
                if (myResultsWr == null) return null;
                if (this.myResultsWr.CalcResultsLoadEqv != myReactionCalcLoadEqv?.Model)
                    myReactionCalcLoadEqv = null;
                return myReactionCalcLoadEqv;
            }
        }
        /// <summary>
        /// Follows the same pattern, checked against myResultsWr.Stress, and
        /// CombiWarningStressLimitationVisible reads it.
        /// </summary>
        public DiViewModelList<StressCheckResDataVM> Stress
        {
            get
            {
                if (myResultsWr == null) return null;
                if (this.myResultsWr.Stress != myStress?.Model)
                    myStress = null;
                return myStress;
            }
        }
        /// <summary>
        /// Follows the same pattern, checked against myResultsWr.CrackWidth, and three crack-width
        /// warnings read it.
        /// </summary>
        public DiViewModelList<CrackWidthCheckResDataVM> CrackWidth
        {
            get
            {
                if (myResultsWr == null) return null;
                if (this.myResultsWr.CrackWidth != myCrackWidth?.Model)
                    myCrackWidth = null;
                return myCrackWidth;
            }
        }
        /// <summary>
        /// Follows the same pattern, checked against myResultsWr.CheckDeflection.
        /// </summary>
        public DiViewModelList<DeflectionCheckResDataVM> CheckDeflection
        {
            get
            {
                if (myResultsWr == null) return null;
                if (this.myResultsWr.CheckDeflection != myCheckDeflection?.Model)
                    myCheckDeflection = null;
                return myCheckDeflection;
            }
        }
        /// <summary>
        /// Follows the same pattern, checked against myResultsWr.Presumptions, and
        /// CheckDeflectionPresumption reads it.
        /// </summary>
        public DiViewModelList<CalculationPresumptionResDataVM> Presumptions
        {
            get
            {
                if (myResultsWr == null) return null;
                if (this.myResultsWr.Presumptions != myPresumptions?.Model)
                    myPresumptions = null;
                return myPresumptions;
            }
        }

        /// <summary>
        /// Returns the Presumption text of the first presumption whose Type is CheckDeflection. It
        /// returns null when the list is null or has no such entry. The Presumptions getter runs up
        /// to three times here, and each run repeats the stale-cache check.
        /// </summary>
        public string CheckDeflectionPresumption
        {
            get
            {
                if (Presumptions == null || !Presumptions.Any(c => c.Type == TypeTable.CheckDeflection))
                    return null;

                return Presumptions.FirstOrDefault(c => c.Type == TypeTable.CheckDeflection).Presumption;
            }
        }

        /// <summary>
        /// The deflection presumption is shown for every check except the static check.
        /// </summary>
        public bool CheckDeflectionPresumptionVisibility
        {
            get
            {
                return !this.IsStaticCheck;
            }
        }

        /// <summary>
        /// Each ActualDetailResult property forwards to the same-named field of the setup cargo and
        /// writes only when the value differs. The property raises no change notification itself.
        /// </summary>
        public int ActualDetailResultConcrete
        {
            get { return this.ActualItem.DetailResultConcrete; }
            set
            {
                if (value != this.ActualItem.DetailResultConcrete)
                {
                    this.ActualItem.DetailResultConcrete = value;
                }
            }
        }
        public int ActualDetailResultConcreteType
        {
            get { return this.ActualItem.DetailResultConcreteType; }
            set
			{
				if (value != this.ActualItem.DetailResultConcreteType)
				{
					this.ActualItem.DetailResultConcreteType = value;
				}
			}
		}
        public int ActualDetailResultReinforcement
        {
            get { return this.ActualItem.DetailResultReinforcement; }
            set
            {
                if (value != this.ActualItem.DetailResultReinforcement)
                {
                    this.ActualItem.DetailResultReinforcement = value;
                }
            }
        }

        public int ActualDetailResultTendon
        {
            get { return this.ActualItem.DetailResultTendon; }
            set
            {
                if (value != this.ActualItem.DetailResultTendon)
                {
                    this.ActualItem.DetailResultTendon = value;
                }
            }
        }

        public int ActualDetailResultULS
        {
            get { return this.ActualItem.DetailResultULS; }
            set
            {
                if (value != this.ActualItem.DetailResultULS)
                {
                    this.ActualItem.DetailResultULS = value;
                }
            }
        }

        public int ActualDetailResultSLS
        {
            get { return this.ActualItem.DetailResultSLS; }
            set
            {
                if (value != this.ActualItem.DetailResultSLS)
                {
                    this.ActualItem.DetailResultSLS = value;
                }
            }
        }

        public int ActualDetailResultReinforcementType
        {
            get { return this.ActualItem.DetailResultReinforcementType; }
            set
            {
                if (value != this.ActualItem.DetailResultReinforcementType)
                {
                    this.ActualItem.DetailResultReinforcementType = value;
                }
            }
        }

        public int ActualDetailResultTendonType
        {
            get { return this.ActualItem.DetailResultTendonType; }
            set
            {
                if (value != this.ActualItem.DetailResultTendonType)
                {
                    this.ActualItem.DetailResultTendonType = value;
                }
            }
        }

        /// <summary>
        /// The Deflection collection must be non-null when StaticResult exists, because Any()
        /// throws on a null source.
        /// </summary>
        public bool AuxiliaryDeflectionVisible
        {
            get
            {
                // Returns false unless the static check is active and a results wrapper exists;
                // the same holds for the two properties below with their own conditions.
                if (this.IsStaticCheck)
                    if (this.myResultsWr?.StaticResult != null)
                        return this.myResultsWr.StaticResult.Deflection.Any();
                return false;
            }
        }
        /// <summary>
        /// This is true only in fatigue mode with fatigue results that hold at least one tensile
        /// strain entry.
        /// </summary>
        public bool AuxiliaryTensileStrainVisible
        {
            get
            {
                if (this.IsFatigue)
                    if (this.myResultsWr?.FatigueResult != null)
                        return this.myResultsWr.FatigueResult.TensileStrain.Any();
                return false;
            }
        }
        /// <summary>
        /// This is true only for the load-equivalent static check when Combi has at least one
        /// reinforcement ratio entry.
        /// </summary>
        public bool AuxiliaryReinforcementRatioVisible
        {
            get
            {
                if (this.IsStaticCheck_LoadEqv)
                    if (this.myResultsWr?.Combi != null)
                        return this.myResultsWr.Combi.ReinforcementRatio.Any();
                return false;
            }
        }
        /// <summary>
        /// This mirrors AreaWithoutReinforcement directly, with no check-type condition.
        /// </summary>
        public bool AuxiliaryTensorConcreteVisible
        {
            get
            {
                return this.AreaWithoutReinforcement;
            }
        }
        /// <summary>
        /// It requires the crack width check, the reinforcement model as the selected detail result
        /// and the TR model type. Whenever this is true, AuxiliaryReinforcementModelVisible is true
        /// as well.
        /// </summary>
        public bool AuxiliaryReinforcementModelCrackWidthVisible
        {
            get
            {
                if (IsCrackWidthCheck)
                    return this.ParamCrackWidth.SelectedDetailResult == AuxiliaryResultType.ReinforcementModel && this.ParamCrackWidth.TypeReinforcementModel == ReinforcementModelType.TR;
                return false;
            }
        }

        /// <summary>
        /// This is the same as the property above without the TR restriction, so it also covers the
        /// other reinforcement model types.
        /// </summary>
        public bool AuxiliaryReinforcementModelVisible
        {
            get
            {
                return IsCrackWidthCheck && this.ParamCrackWidth.SelectedDetailResult == AuxiliaryResultType.ReinforcementModel;
            }
        }

        #endregion

        #region Constructor

        /// <summary>
        /// Revalidating on every idle pass means a table whose availability flag becomes false is
        /// switched away on the next idle cycle.
        /// </summary>
        public override void OnIdle()
        {
            this.CheckSelectedResultTable();
        }

        /// <summary>
        /// The defaults select the static check table, no quasi-permanent crack width combination
        /// (-1), a crack width limit of 0.2, all scales at 1 and second-order effects on.
        /// Setup_OnChanged is attached only after the object initializer has run, so setting these
        /// defaults never triggers it.
        /// </summary>
        protected override CheckSetupDataWr CreateSetup(IUnityContainer unityContainer, IUrService urService)
        {
            // Create TaskSetupData
            CheckSetupDataWr newCargo = new CheckSetupDataWr()
            {
                SelectedTable = TypeTable.StaticCheck,
                SelectedCheckType = 0,
                SelectedTab = 0,
                SelectedQuasiPermanentReinforcedConcreteCrackWidth = CaseCaseSelectType.QuasiPermanent,

                SelectedSitCrackWidthCalcCombi = 0,
                SelectedQpCrackWidthCalcCombi = -1,
                CrackWidthLimit = 0.2,
                DetailResultConcrete = 0,
                DetailResultConcreteType = 0,
                DetailResultReinforcement = 0,
                DetailResultTendon = 0,
                OffsetX = 0d,
                OffsetY = 0d,
                DesignPresentation = ReinforSetupData.DesignPresentationType.Diagram,
                ScaleConcrete = 1d,
                ScaleReinforcement = 1d,
                ScaleTendon = 1d,
                ScaleStress = 1d,
                ScaleStrain = 1d,
                SCRezimGeometryImperfections = false,
                SCRobustnessCriteria = false,
                ScaleDeflection = 1d,
                LabelType = TypeLabel.Value,
                DetailResultULS = 0,
                DetailResultSLS = 0,
                LabelValueConcrete = LabelValueType.Extremes,
                LabelValueReinforcement = LabelValueType.Maximum,
                LimitationOfTensionZoneInSLS = SLSModelType.creep,
                LoadBearingReserveSettingsType = ArcLengthIncremetType.LogarithmicalIncrement,
                CalculateSecondOrderEffects = true,
                ClearInitialsExist = true
            };

            urService.CreateCargo(newCargo);

            newCargo.OnChanged = Setup_OnChanged;

            return newCargo;
        }

        #endregion

        #region Implement Properties variables

        /// <summary>
        /// Assigning the current value does nothing. Otherwise the value is stored and copied to
        /// the owner, SolutionMinimized is reset to its default, the member is shown again and the
        /// change is raised. Only StressLimitation and CrackWidthCheck also show an owner envelope.
        /// </summary>
        public CheckSetupData.TypeTable SelectedTable
        {
            get
            {
                return this.ActualItem.SelectedTable;
            }
            set
            {
                if (this.ActualItem.SelectedTable != value)
                {
                    this.ActualItem.SelectedTable = value;
                    this.myOwner.SelectedCheckTable = value;
                    this.SolutionMinimized = this.DefaultSolutionMinimized;
                    this.myOwner.ShowMember();
                    this.RaisePropertyChanged("SelectedTable");

                    if (this.ActualItem.SelectedTable == CheckSetupData.TypeTable.StressLimitation)
                    {
                        this.myOwner.ShowEnvelope(ConcreteUlsResultType.StressLimitation);
                    }
                    if (this.ActualItem.SelectedTable == CheckSetupData.TypeTable.CrackWidthCheck)
                    {
                        this.myOwner.ShowEnvelope(ConcreteUlsResultType.CrackWidth);
                    }
                }
            }
        }


        /// <summary>
        /// This property is write-only and calls WhenSelectedTableChanged on every assignment, even
        /// when the value is the same.
        /// </summary>
        public int ActualItemTable
        {
            set
            {
                this.ActualItem.SelectedCheckType = value;
                this.WhenSelectedTableChanged();
            }
        }


        #endregion

        #region CheckSelectedResultTable

        /// <summary>
        /// Each listed table falls back to StaticCheck through the SelectedTable setter, so all of
        /// the setter's side effects run. For example, with Fatigue selected and
        /// FatigueAvailability false, the table becomes StaticCheck and the owner shows the member
        /// again. StaticCheck and any table not listed are left as they are.
        /// </summary>
        internal void CheckSelectedResultTable()
        {
            switch (this.SelectedTable)
            {
                case CheckSetupData.TypeTable.StressLimitation:
                    if (!this.StressLimitationAvailable)
                        this.SelectedTable = CheckSetupData.TypeTable.StaticCheck;
                    break;
                case CheckSetupData.TypeTable.BondCheckResults:
                    if (!this.BondModelAvailable)
                        this.SelectedTable = CheckSetupData.TypeTable.StaticCheck;
                    break;
                case CheckSetupData.TypeTable.Stress:
                    if (!this.UlsStrengthAvailable)
                        this.SelectedTable = CheckSetupData.TypeTable.StaticCheck;
                    break;
                case CheckSetupData.TypeTable.Fatigue:
                    if (!this.FatigueAvailability)
                        this.SelectedTable = CheckSetupData.TypeTable.StaticCheck;
                    break;
                case CheckSetupData.TypeTable.CheckDeflection:
                    if (!this.CheckDeflectionAvailable)
                        this.SelectedTable = CheckSetupData.TypeTable.StaticCheck;
                    break;
                case CheckSetupData.TypeTable.CrackWidthCheck:
                    if (!this.CrackWidthAvailable)
                        this.SelectedTable = CheckSetupData.TypeTable.StaticCheck;
                    break;
                default:
                    break;
            }
        }

        #endregion

        #region Implement Properties Visibility

        /// <summary>
        /// This and the other Available properties wrap the availability flags that
        /// CheckSelectedResultTable tests.
        /// </summary>
        public bool BondModelAvailable
        {
            get
            {
                return this.BondModelAvailability;
            }
        }

        public bool UlsStrengthAvailable
        {
            get
            {
                return this.UlsStrengthAvailability;
            }
        }

        public bool StressLimitationAvailable
        {
            get
            {
                return this.StressLimitationAvailability;
            }
        }

        /// <summary>
        /// This is true when at least one stress row has isCritical false. It is false when Stress
        /// is null, which includes a stale cache.
        /// </summary>
        public bool CombiWarningStressLimitationVisible
        {
            get
            {
                if (this.Stress != null) return this.Stress.Any(s => s.isCritical == false);
                return false;
            }
        }

        /// <summary>
        /// Crack width results are hidden while a calculation runs or while WComb is set.
        /// </summary>
        public bool ResultsCrackWidthVisible
        {
            get { return !this.IsCalculating && !this.WComb; }
        }

        /// <summary>
        /// The warning shows only for a present but empty crack width list while WComb is false.
        /// </summary>
        public bool CombiWarningCrackWidthVisible
        {
            get
            {
                if (this.CrackWidth != null)
                    return !this.CrackWidth.Any() && !this.WComb;
                return false;
            }
        }

        /// <summary>
        /// The warning shows for an empty crack width list when the member has no rebar marked
        /// IsReinforcement. MemberVM.Rebar must be non-null here.
        /// </summary>
        public bool ReinforcementWarningCrackWidthVisible
        {
            get
            {
                if (this.CrackWidth != null)
                    return !this.CrackWidth.Any() && this.MemberVM.Rebar.Count(c => c.IsReinforcement) == 0;
                return false;
            }
        }

        /// <summary>
        /// The detail table is never shown, because this getter always returns false.
        /// </summary>
        public bool CrackWidthDetailTableVisible
        {
            get
            {
                return false;
            }
        }

        /// <summary>
        /// The warning shows when any crack width row reports an area without reinforcement.
        /// </summary>
        public bool CombiWarningAreaWithoutReinforcementVisible
        {
            get
            {
                if (this.CrackWidth != null)
                    return this.CrackWidth.Any(c => c.AreaWithoutReinforcement);
                return false;
            }
        }

        /// <summary>
        /// The warning shows for a present but empty deflection list, and a null list gives false.
        /// </summary>
        public bool CombiWarningCheckDeflectionVisible
        {
            get
            {
                if (this.CheckDeflection != null)
                    return !this.CheckDeflection.Any();
                return false;
            }
        }

        /// <summary>
        /// CheckSelectedResultTable uses this flag to move away from CrackWidthCheck when it is
        /// false.
        /// </summary>
        public bool CrackWidthAvailable
        {
            get
            {
                return this.CrackWidthAvailability;
            }
        }

        /// <summary>
        /// CheckSelectedResultTable uses this flag to move away from CheckDeflection when it is
        /// false.
        /// </summary>
        public bool CheckDeflectionAvailable
        {
            get
            {
                return this.CheckDeflectionAvailability;
            }
        }

        public bool AuxiliaryAvailable
        {
            get
            {
                return this.AuxiliaryAvailability;
            }
        }

        #endregion
    }
}
