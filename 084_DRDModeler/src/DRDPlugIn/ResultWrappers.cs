/*
 * Wraps the check results of a calculation and each of its result records, so their values can be
 * read through wrapper objects. CheckResultsDataWr keeps one wrapper dictionary for each result
 * member of a CheckResultsData. UpdateSource stores the data and passes each non-null member to
 * its dictionary, and Clean drops the data and cleans every dictionary. Each record wrapper
 * derives from BaseCheckResDataWr, which exposes the record's common fields read-only. When a
 * wrapper is constructed, the base asks the subclass to build its unit property table.
 */
using System.Collections.Generic;
using System.Linq;
using SyneLin.WsLibCss;
using SyneLin.DRDesign;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Holds twenty wrapper dictionaries and the last data passed in. Only the constructor assigns
    /// the dictionaries and their setters are private, so later calls refill or clean them but
    /// never replace them.
    /// </summary>
    public class CheckResultsDataWr
    {
        /// <summary>
        /// The last object given to UpdateSource. It is null before the first call, after
        /// UpdateSource(null) and after Clean, and GetData and IsCheckResults read it.
        /// </summary>
        private CheckResultsData myData;

        /// <summary>
        /// owner is dereferenced once for each dictionary, so a null owner throws before any
        /// property is set.
        /// </summary>
        public CheckResultsDataWr(IDRDEditorWr owner)
        {
            myData = null;
            // Every dictionary gets the same arguments and differs only in its record and wrapper
            // types. Summary, OverallCheck and AchievementSummary share one pair of types,
            // ReinforcementUls and TendonUls share another, and so do the three nonconformity
            // dictionaries.
            Summary = new SyneLin.Common.DiWrapperDictionary<SummaryCheckResData, SummaryCheckResDataWr>(owner.GetResourceContext(), null, null, true);
            SummaryGroup = new SyneLin.Common.DiWrapperDictionary<SummaryCheckGroupResData, SummaryCheckGroupResDataWr>(owner.GetResourceContext(), null, null, true);
            OverallCheck = new SyneLin.Common.DiWrapperDictionary<SummaryCheckResData, SummaryCheckResDataWr>(owner.GetResourceContext(), null, null, true);
            UlsStrength = new SyneLin.Common.DiWrapperDictionary<UlsStrengthCheckResData, UlsStrengthCheckResDataWr>(owner.GetResourceContext(), null, null, true);
            BondModel = new SyneLin.Common.DiWrapperDictionary<BondModelCheckResData, BondModelCheckResDataWr>(owner.GetResourceContext(), null, null, true);
            ConcreteUls = new SyneLin.Common.DiWrapperDictionary<ConcreteULSCheckResData, ConcreteULSCheckResDataWr>(owner.GetResourceContext(), null, null, true);
            ReinforcementUls = new SyneLin.Common.DiWrapperDictionary<ReinforcementULSCheckResData, ReinforcementULSCheckResDataWr>(owner.GetResourceContext(), null, null, true);
            TendonUls = new SyneLin.Common.DiWrapperDictionary<ReinforcementULSCheckResData, ReinforcementULSCheckResDataWr>(owner.GetResourceContext(), null, null, true);
            Deflection = new SyneLin.Common.DiWrapperDictionary<DeflectionResData, DeflectionResDataWr>(owner.GetResourceContext(), null, null, true);
            TensileStrain = new SyneLin.Common.DiWrapperDictionary<TensileStrainResData, TensileStrainResDataWr>(owner.GetResourceContext(), null, null, true);
            AchievementSummary = new SyneLin.Common.DiWrapperDictionary<SummaryCheckResData, SummaryCheckResDataWr>(owner.GetResourceContext(), null, null, true);
            ReinforcementRatio = new SyneLin.Common.DiWrapperDictionary<ReinforcementRatioResData, ReinforcementRatioResDataWr>(owner.GetResourceContext(), null, null, true);
            Reaction = new SyneLin.Common.DiWrapperDictionary<ReactionResData, ReactionResDataWr>(owner.GetResourceContext(), null, null, true);
            Nonconformities = new SyneLin.Common.DiWrapperDictionary<NonconformityResData, NonconformityResDataWr>(owner.GetResourceContext(), null, null, true);
            ModelNonconformities = new SyneLin.Common.DiWrapperDictionary<NonconformityResData, NonconformityResDataWr>(owner.GetResourceContext(), null, null, true);
            OptimizationNonconformities = new SyneLin.Common.DiWrapperDictionary<NonconformityResData, NonconformityResDataWr>(owner.GetResourceContext(), null, null, true);
            Stress = new SyneLin.Common.DiWrapperDictionary<StressCheckResData, StressCheckResDataWr>(owner.GetResourceContext(), null, null, true);
            CrackWidth = new SyneLin.Common.DiWrapperDictionary<CrackWidthCheckResData, CrackWidthCheckResDataWr>(owner.GetResourceContext(), null, null, true);
            CheckDeflection = new SyneLin.Common.DiWrapperDictionary<DeflectionCheckResData, DeflectionCheckResDataWr>(owner.GetResourceContext(), null, null, true);
            Presumptions = new SyneLin.Common.DiWrapperDictionary<CalculationPresumptionResData, CalculationPresumptionResDataWr>(owner.GetResourceContext(), null, null, true);
        }

        public SyneLin.Common.DiWrapperDictionary<SummaryCheckResData, SummaryCheckResDataWr> Summary { get; private set; }
        public SyneLin.Common.DiWrapperDictionary<SummaryCheckGroupResData, SummaryCheckGroupResDataWr> SummaryGroup { get; private set; }
        public SyneLin.Common.DiWrapperDictionary<SummaryCheckResData, SummaryCheckResDataWr> OverallCheck { get; private set; }
        public SyneLin.Common.DiWrapperDictionary<UlsStrengthCheckResData, UlsStrengthCheckResDataWr> UlsStrength { get; private set; }
        public SyneLin.Common.DiWrapperDictionary<BondModelCheckResData, BondModelCheckResDataWr> BondModel { get; private set; }
        public SyneLin.Common.DiWrapperDictionary<ConcreteULSCheckResData, ConcreteULSCheckResDataWr> ConcreteUls { get; private set; }
        public SyneLin.Common.DiWrapperDictionary<ReinforcementULSCheckResData, ReinforcementULSCheckResDataWr> ReinforcementUls { get; private set; }
        public SyneLin.Common.DiWrapperDictionary<ReinforcementULSCheckResData, ReinforcementULSCheckResDataWr> TendonUls { get; private set; }
        public SyneLin.Common.DiWrapperDictionary<DeflectionResData, DeflectionResDataWr> Deflection { get; private set; }
        public SyneLin.Common.DiWrapperDictionary<TensileStrainResData, TensileStrainResDataWr> TensileStrain { get; private set; }
        public SyneLin.Common.DiWrapperDictionary<SummaryCheckResData, SummaryCheckResDataWr> AchievementSummary { get; private set; }
        public SyneLin.Common.DiWrapperDictionary<ReinforcementRatioResData, ReinforcementRatioResDataWr> ReinforcementRatio { get; private set; }
        public SyneLin.Common.DiWrapperDictionary<ReactionResData, ReactionResDataWr> Reaction { get; private set; }
        public SyneLin.Common.DiWrapperDictionary<NonconformityResData, NonconformityResDataWr> Nonconformities { get; private set; }
        public SyneLin.Common.DiWrapperDictionary<NonconformityResData, NonconformityResDataWr> ModelNonconformities { get; private set; }
        public SyneLin.Common.DiWrapperDictionary<NonconformityResData, NonconformityResDataWr> OptimizationNonconformities { get; private set; }
        public SyneLin.Common.DiWrapperDictionary<StressCheckResData, StressCheckResDataWr> Stress { get; private set; }
        public SyneLin.Common.DiWrapperDictionary<CrackWidthCheckResData, CrackWidthCheckResDataWr> CrackWidth { get; private set; }
        public SyneLin.Common.DiWrapperDictionary<DeflectionCheckResData, DeflectionCheckResDataWr> CheckDeflection { get; private set; }
        public SyneLin.Common.DiWrapperDictionary<CalculationPresumptionResData, CalculationPresumptionResDataWr> Presumptions { get; private set; }

        /// <summary>
        /// Each step reads only its own member of data, so the order of the steps doesn't tie one
        /// dictionary to another.
        /// </summary>
        public void UpdateSource(CheckResultsData data)
        {
            // This is set before the null test, so UpdateSource(null) makes IsCheckResults false
            // but leaves every dictionary holding what it had.
            myData = data;
            if (data == null)
            {
                return;
            }

            // A null member is skipped, so its dictionary keeps its contents from the previous
            // call. For example, if a second data has Stress null, Stress still holds the first
            // data's results while GetData returns the second data.
            if (data.Reaction != null)
            {
                Reaction.UpdateSource(data.Reaction);
            }
            if (data.Summary != null)
            {
                Summary.UpdateSource(data.Summary);
            }
            if (data.SummaryGroup != null)
            {
                SummaryGroup.UpdateSource(data.SummaryGroup);
            }
            if (data.OverallCheck != null)
            {
                OverallCheck.UpdateSource(data.OverallCheck);
            }
            if (data.UlsStrength != null)
            {
                UlsStrength.UpdateSource(data.UlsStrength);
            }
            if (data.BondModel != null)
            {
                BondModel.UpdateSource(data.BondModel);
            }
            if (data.ConcreteUls != null)
            {
                ConcreteUls.UpdateSource(data.ConcreteUls);
            }
            if (data.ReinforcementUls != null)
            {
                ReinforcementUls.UpdateSource(data.ReinforcementUls);
            }
            if (data.TendonUls != null)
            {
                TendonUls.UpdateSource(data.TendonUls);
            }
            if (data.Deflection != null)
            {
                Deflection.UpdateSource(data.Deflection);
            }
            if (data.AchievementSummary != null)
            {
                AchievementSummary.UpdateSource(data.AchievementSummary);
            }
            if (data.TensileStrain != null)
            {
                TensileStrain.UpdateSource(data.TensileStrain);
            }
            if (data.ReinforcementRatio != null)
            {
                ReinforcementRatio.UpdateSource(data.ReinforcementRatio);
            }
            if (data.Nonconformities != null)
            {
                Nonconformities.UpdateSource(data.Nonconformities);
            }
            if (data.ModelNonconformities != null)
            {
                ModelNonconformities.UpdateSource(data.ModelNonconformities);
            }
            if (data.OptimizationNonconformities != null)
            {
                OptimizationNonconformities.UpdateSource(data.OptimizationNonconformities);
            }
            if (data.Stress != null)
            {
                Stress.UpdateSource(data.Stress);
            }
            if (data.CrackWidth != null)
            {
                CrackWidth.UpdateSource(data.CrackWidth);
            }
            if (data.CheckDeflection != null)
            {
                CheckDeflection.UpdateSource(data.CheckDeflection);
            }
            if (data.Presumptions != null)
            {
                Presumptions.UpdateSource(data.Presumptions);
            }
        }

        /// <summary>
        /// Returns the object last passed to UpdateSource, or null after Clean or when no data was
        /// given.
        /// </summary>
        public CheckResultsData GetData() { return myData; }
        public bool IsCheckResults { get { return myData != null; } }

        /// <summary>
        /// Guarded by myData: when it is already null, from the start or after UpdateSource(null),
        /// the dictionaries are left as they are even if an earlier call filled them.
        /// </summary>
        public void Clean()
        {
            if (myData != null)
            {
                // The stored data is dropped first and then all twenty dictionaries are cleaned,
                // so a second Clean in a row does nothing.
                myData = null;
                Summary.Clean();
                SummaryGroup.Clean();
                OverallCheck.Clean();
                UlsStrength.Clean();
                BondModel.Clean();
                Reaction.Clean();
                Deflection.Clean();
                AchievementSummary.Clean();
                TensileStrain.Clean();
                ConcreteUls.Clean();
                ReinforcementUls.Clean();
                TendonUls.Clean();
                ReinforcementRatio.Clean();
                Nonconformities.Clean();
                ModelNonconformities.Clean();
                OptimizationNonconformities.Clean();
                CrackWidth.Clean();
                Stress.Clean();
                CheckDeflection.Clean();
                Presumptions.Clean();
            }
        }
    }

    /// <summary>
    /// Base for each record wrapper. T must be a class with a parameterless constructor that
    /// implements IBaseCheckResData, and the wrapper itself implements that interface by reading
    /// the wrapped value myValue.
    /// </summary>
    public abstract class BaseCheckResDataWr<T> : SyneLin.Common.DiWrapper<T>, IBaseCheckResData where T : class, IBaseCheckResData, new()
    {
        /// <summary>
        /// Each subclass sets myUnitPropertyTable here and may add entries keyed by property name.
        /// It is called from the base constructor, before the subclass constructor body runs, so it
        /// must not rely on the subclass's own fields.
        /// </summary>
        protected abstract void InitializeUnits();

        public BaseCheckResDataWr(Unity.IUnityContainer unity) : base(unity)
        {
            // Builds the table only when the base has none yet; a table that is already present is
            // kept as it is.
            if (myUnitPropertyTable == null)
            {
                InitializeUnits();
            }
        }

        public string Name { get { return myValue.Name; } }
        /// <summary>
        /// The base's id maps straight to the record's Id in both directions: GetID reads it and
        /// SetID writes it.
        /// </summary>
        public override int GetID(T from) { return from.Id; }
        public override void SetID(T to, int id) { to.Id = id; }

        /// <summary>
        /// These getters read myValue on every call and store nothing, so they always show the
        /// record that is currently wrapped.
        /// </summary>
        public double CheckValue { get { return myValue.CheckValue; } }
        public double LimitCheckValue { get { return myValue.LimitCheckValue; } }
        public bool IsCalculated { get { return myValue.IsCalculated; } }
        public bool NotAppliedAllLoad { get { return myValue.NotAppliedAllLoad; } }
        public int CalcCaseId { get { return myValue.CalcCaseId; } }
        public string CalcCaseName { get { return myValue.CalcCaseName; } }
        public CalcCaseType CalcCaseType { get { return myValue.CalcCaseType; } }
        public SubCaseType SubCaseType { get { return myValue.SubCaseType; } }
        public bool IncludePrestressing { get { return myValue.IncludePrestressing; } }
        /// <summary>The same as <see cref="IncludePrestressing"/>, the name the summary view model reads.</summary>
        public bool Includeprestressing { get { return IncludePrestressing; } }
        /// <summary>The id of the calculation case (the load case) of the result.</summary>
        public int LoadCaseId { get { return myValue.LoadCaseId; } }
        public double Increment { get { return myValue.Increment; } }
        public string IncrementString { get { return myValue.IncrementString; } }
        public string ItemName { get { return myValue.ItemName; } }

        /// <summary>
        /// Explicit implementation: code that sees this object as IBaseCheckResData reads and
        /// writes the base wrapper's Id, which GetID and SetID map to the record.
        /// </summary>
        int IBaseCheckResData.Id { get { return base.Id; } set { base.Id = value; } }
    }

    public class SummaryCheckResDataWr : BaseCheckResDataWr<SummaryCheckResData>
    {
        [Unity.InjectionConstructor]
        public SummaryCheckResDataWr(Unity.IUnityContainer unity) : base(unity)
        {
        }

        /// <summary>
        /// Fills the existing target from the source through CopyFrom instead of replacing the
        /// reference. Each of the other wrappers below does the same with its own record type.
        /// </summary>
        public override void Copy(SummaryCheckResData from, SummaryCheckResData to)
        {
            to.CopyFrom(from);
        }

        protected override void InitializeUnits()
        {
            // Starts from the table that ModelUnitsResource returns and then adds the entries for
            // this record's properties.
            myUnitPropertyTable = ModelUnitsResource.GetUnitPropertyTable();

            // nameof gives the property's name at compile time without reading myValue, so these
            // entries can be made before any record is wrapped. CheckValueSigma and CheckValueEps
            // get no unit, while CheckValue and LimitCheckValue get Percentage.
            myUnitPropertyTable.AddEntry(nameof(myValue.CheckValueSigma), UnitType.None);
            myUnitPropertyTable.AddEntry(nameof(myValue.CheckValueEps), UnitType.None);
            myUnitPropertyTable.AddEntry(nameof(myValue.CheckValue), UnitType.Percentage);
            myUnitPropertyTable.AddEntry(nameof(myValue.LimitCheckValue), UnitType.Percentage);
        }

        public string CheckMessage { get { return myValue.CheckMessage; } }
        public string LongCheckMessage { get { return myValue.LongCheckMessage; } }
        public double CheckValueLastIncrement { get { return myValue.CheckValueLastIncrement; } }
        public bool NotAppliedAllLoadLastIncrement { get { return myValue.NotAppliedAllLoadLastIncrement; } }

        public double CheckValueSigma { get { return myValue.CheckValueSigma; } }
        public double CheckValueEps { get { return myValue.CheckValueEps; } }
        public SummaryCheckResData.SummaryCheckType CheckType { get { return myValue.CheckType; } }
    }

    /// <summary>
    /// Wraps a group record made of one combined GroupResult and the list of member results. It
    /// adds no unit entries of its own.
    /// </summary>
    public class SummaryCheckGroupResDataWr : BaseCheckResDataWr<SummaryCheckGroupResData>
    {
        [Unity.InjectionConstructor]
        public SummaryCheckGroupResDataWr(Unity.IUnityContainer unity) : base(unity)
        {
        }

        public override void Copy(SummaryCheckGroupResData from, SummaryCheckGroupResData to)
        {
            to.CopyFrom(from);
        }

        protected override void InitializeUnits()
        {
            myUnitPropertyTable = ModelUnitsResource.GetUnitPropertyTable();
        }

        public SummaryCheckResData GroupResult { get { return myValue.GroupResult; } }
        /// <summary>
        /// Returns the record's own list reference, so its items are raw SummaryCheckResData
        /// records, not wrappers.
        /// </summary>
        public List<SummaryCheckResData> Results { get { return myValue.Results; } }
    }

    public class UlsStrengthCheckResDataWr : BaseCheckResDataWr<UlsStrengthCheckResData>
    {
        [Unity.InjectionConstructor]
        public UlsStrengthCheckResDataWr(Unity.IUnityContainer unity) : base(unity)
        {
        }

        public override void Copy(UlsStrengthCheckResData from, UlsStrengthCheckResData to)
        {
            to.CopyFrom(from);
        }

        protected override void InitializeUnits()
        {
            myUnitPropertyTable = ModelUnitsResource.GetUnitPropertyTable();
            // Only CheckValueStress is added, so the inherited CheckValue has no entry from this
            // method.
            myUnitPropertyTable.AddEntry(nameof(myValue.CheckValueStress), UnitType.Percentage);
        }

        public double CheckValueStress { get { return myValue.CheckValueStress; } }
        /// <summary>
        /// Concrete, Reinforcement and Tendon return the nested raw records, not wrappers.
        /// Reinforcement and Tendon share the same record type.
        /// </summary>
        public ConcreteULSCheckResData Concrete { get { return myValue.Concrete; } }
        public ReinforcementULSCheckResData Reinforcement { get { return myValue.Reinforcement; } }
        public ReinforcementULSCheckResData Tendon { get { return myValue.Tendon; } }

        // The view model's names of the three parts (its concrete, reinforcement and tendon rows).
        public ConcreteULSCheckResData RoleSlab => Concrete;
        /// <summary>
        /// These aliases return the same references as Concrete, Reinforcement and Tendon, so each
        /// is null whenever the property it reads is null.
        /// </summary>
        public ReinforcementULSCheckResData ModelMemberULS => Reinforcement;
        public ReinforcementULSCheckResData Code => Tendon;
    }

    /// <summary>
    /// Adds nothing beyond the base members; its table holds only what ModelUnitsResource returns.
    /// </summary>
    public class ConcreteULSCheckResDataWr : BaseCheckResDataWr<ConcreteULSCheckResData>
    {
        [Unity.InjectionConstructor]
        public ConcreteULSCheckResDataWr(Unity.IUnityContainer unity) : base(unity)
        {
        }

        public override void Copy(ConcreteULSCheckResData from, ConcreteULSCheckResData to)
        {
            to.CopyFrom(from);
        }

        protected override void InitializeUnits()
        {
            myUnitPropertyTable = ModelUnitsResource.GetUnitPropertyTable();
        }
    }

    public class StressCheckResDataWr : BaseCheckResDataWr<StressCheckResData>
    {
        [Unity.InjectionConstructor]
        public StressCheckResDataWr(Unity.IUnityContainer unity) : base(unity)
        {
        }

        public override void Copy(StressCheckResData from, StressCheckResData to)
        {
            to.CopyFrom(from);
        }

        protected override void InitializeUnits()
        {
            myUnitPropertyTable = ModelUnitsResource.GetUnitPropertyTable();
        }

        /// <summary>
        /// Extreme is typed as the common BaseCheckResData, while Concrete and Reinforcement carry
        /// their own stress record types.
        /// </summary>
        public BaseCheckResData Extreme { get { return myValue.Extreme; } }
        public ConcreteStressCheckResData Concrete { get { return myValue.Concrete; } }
        public ReinforcementStressCheckResData Reinforcement { get { return myValue.Reinforcement; } }
        public bool AnyCheckCombination { get { return myValue.AnyCheckCombination; } }

        // The view model's names of the two parts (its concrete and reinforcement rows).
        public ConcreteStressCheckResData RoleElement => Concrete;
        /// <summary>
        /// Like RoleElement, this reads through the property it aliases and keeps no state of its
        /// own.
        /// </summary>
        public ReinforcementStressCheckResData ModelMemberSLS => Reinforcement;
    }
}
