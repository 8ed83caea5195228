/*
 * Defines serializable data-contract records for the DRD plug-in: small command-property and
 * drawing-setup holders, crack-width and deflection check settings, and the result records of the
 * checks. The simple holders take their defaults from parameterless constructors. The settings
 * types also offer a static Default that returns a fresh instance, and a static Copy that
 * overwrites a target field by field. CheckResultsData gathers the result records into Int32-keyed
 * dictionaries, which Default creates empty. Every result record derives from BaseCheckResData;
 * each subclass Copy first calls the base Copy for the shared members and then copies its own,
 * making new objects for nested records and new lists for collections.
 */
using System;
using System.Linq;
using System.Windows;
using System.ServiceModel;
using CI.Common.UnitConverters;
using CI.ServicesPresentTypes;
using CI.ServiceTypes;
using SyneLin.Common;
using SyneLin.DRDesign;
using System.Collections.Generic;
using System.Runtime.Serialization;
using CI.ControlLibrary;
using CI.WpfApp.BasicUtilities;
using SyneLin.WsBase.UI;
using System.Diagnostics.CodeAnalysis;
using CI.Common;
using DRDModeler.DRDPlugIn;
using GALVENO.Services.PlugIn;
using SyneLin.Common.Translation;
using AnalysisModel;

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Holds how a bar end is extended; a new instance starts as Constant with a Distance of 0. A
    /// DataContractSerializer does not run this constructor when reading, so members missing from
    /// the stream come back as their type defaults rather than these values.
    /// </summary>
    [DataContract]
    public class BarEndExtendTypeDataCmdProp
    {
        public BarEndExtendTypeDataCmdProp( )
        {
            Type = BarEndExtendType.Constant;
            Distance = 0;
        }

        [DataMember]
        public BarEndExtendType Type
        {
            get;
            set;
        }

        /// <summary>
        /// in m
        /// </summary>
        [DataMember]
        public Double Distance
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Drawing options for a general bar shape; by default both 3D angles are 45, and the 2D model
    /// is drawn with its points labelled.
    /// </summary>
    [DataContract]
    public class BarGeneralShapeDrwSetup
    {
        public BarGeneralShapeDrwSetup( )
        {
            Angle3DX = 45;
            Angle3DY = 45;
            DrawModel2D = true;
            LabelPoints = true;
        }

        [DataMember]
        public Double Angle3DX
        {
            get;
            set;
        }
        [DataMember]
        public Double Angle3DY
        {
            get;
            set;
        }
        [DataMember]
        public Boolean DrawModel2D
        {
            get;
            set;
        }
        [DataMember]
        public Boolean LabelPoints
        {
            get;
            set;
        }


    }

    /// <summary>
    /// Holds where a bar sits on an edge, Center unless set otherwise.
    /// </summary>
    [DataContract]
    public class BarOnEdgeTypeDataCmdProp
    {
        public BarOnEdgeTypeDataCmdProp( )
        {
            Type = TypeEdgePosition.Center;
        }
        
        [DataMember]
        public TypeEdgePosition Type
        {
            get;
            set;
        }
    }

    [DataContract]
    public class BoolAsRadioCmdProp
    {
        /// <summary>
        /// Sets the flag to true and Type to an empty string, so Type is not null unless it is
        /// assigned later.
        /// </summary>
        public BoolAsRadioCmdProp( )
        {
            BoolAsRadio = true;
            Type = string.Empty;
        }
        /// <summary>
        /// Stores both arguments as given, so a null type stays null here.
        /// </summary>
        public BoolAsRadioCmdProp( Boolean boolAsRadio, String type )
        {
            BoolAsRadio = boolAsRadio;
            Type = type;
        }

        [DataMember]
        public Boolean BoolAsRadio
        {
            get;
            set;
        }

        [DataMember]
        public String Type
        {
            get;
            set;
        }
    }
    
    /// <summary>
    /// Crack-width check settings with two independent checks, each a flag plus a limit. By default
    /// the Wst check is on with limit 0.0003 and the Wlt check is off with limit 0.0002, so the Wlt
    /// limit is already filled in when that check is switched on.
    /// </summary>
    [DataContract]
    [WsDataRecord]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "By design")]
    [SuppressMessage( "Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "By design" )]
    public class CheckCrackWidthSetting
    {
        public CheckCrackWidthSetting()
        {
            WstCheck = true;
            WstLimit = 0.0003;
            WltCheck = false;
            WltLimit = 0.0002;
        }

        [DataMember]
        public bool WstCheck
        {
            get; set;
        }

        [DataMember]
        public double WstLimit
        {
            get; set;
        }

        [DataMember]
        public bool WltCheck
        {
            get; set;
        }

        [DataMember]
        public double WltLimit
        {
            get; set;
        }

        /// <summary>
        /// Overwrites all four values of to with those of from; both must be non-null, and to keeps
        /// its identity, so every reference to it sees the new values.
        /// </summary>
        public static void Copy(CheckCrackWidthSetting from, CheckCrackWidthSetting to)
        {
            to.WstCheck = from.WstCheck;
            to.WstLimit = from.WstLimit;
            to.WltCheck = from.WltCheck;
            to.WltLimit = from.WltLimit;
        }

        /// <summary>
        /// Returns a new instance on each read, so a caller may change it without affecting others;
        /// the empty initializer adds nothing to the constructor defaults.
        /// </summary>
        public static CheckCrackWidthSetting Default
        {
            get
            {
                return new CheckCrackWidthSetting
                {
                           
                };
            }
        }

        /// <summary>
        /// Gives the limit only when its check is enabled and NaN otherwise, so one double carries
        /// both the flag and the value; for example, with WltCheck false and WltLimit 0.0002 it
        /// returns NaN. Callers must test the result with Double.IsNaN, since NaN compares unequal
        /// to everything, itself included.
        /// </summary>
        public double GetWltLimit()
        {
            if (!WltCheck)
            {
                return Double.NaN;
            }

            return WltLimit;
        }
        
        /// <summary>
        /// Same rule for the Wst check: with the constructor defaults (check on, limit 0.0003) it
        /// returns 0.0003.
        /// </summary>
        public double GetWstLimit()
        {
            if (!WstCheck)
            {
                return Double.NaN;
            }

            return WstLimit;
        }
    }

    /// <summary>
    /// Deflection check settings: a total check and an increment check, both off by default, with
    /// preset limits of 0.02 and 0.01. Unlike the crack-width settings there is no getter that
    /// turns a disabled check into NaN, so callers read the flag and the limit separately.
    /// </summary>
    [WsDataRecord]
    [DataContract]
    [SuppressMessage("Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "By design")]
    [SuppressMessage("Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "By design")]
    public class CheckDeflectionSetting
    {
        public CheckDeflectionSetting()
        {
            TotalDeflectionCheck = false;
            TotalDeflectionLimit = 0.02;
            IncrementDeflectionCheck = false;
            IncrementDeflectionLimit = 0.01;
        }

        [DataMember]
        public bool TotalDeflectionCheck
        {
            get; set;
        }

        [DataMember]
        public double TotalDeflectionLimit
        {
            get; set;
        }

        [DataMember]
        public bool IncrementDeflectionCheck
        {
            get; set;
        }

        [DataMember]
        public double IncrementDeflectionLimit
        {
            get; set;
        }

        /// <summary>
        /// Copies all four values onto an existing target; from and to must both be non-null.
        /// </summary>
        public static void Copy(CheckDeflectionSetting from, CheckDeflectionSetting to)
        {
            to.TotalDeflectionCheck = from.TotalDeflectionCheck;
            to.TotalDeflectionLimit = from.TotalDeflectionLimit;
            to.IncrementDeflectionCheck = from.IncrementDeflectionCheck;
            to.IncrementDeflectionLimit = from.IncrementDeflectionLimit;
        }

        /// <summary>
        /// Each read builds a new instance holding the constructor defaults.
        /// </summary>
        public static CheckDeflectionSetting Default
        {
            get
            {
                return new CheckDeflectionSetting
                {                  
                };
            }
        }
    }
}

namespace DRDModeler.DRDPlugIn
{
    /// <summary>
    /// Aggregates the check results of a run, with each kind in its own dictionary keyed by Int32.
    /// A plain new instance leaves every dictionary null; use Default to get them all created
    /// empty. Several dictionaries share a value type (three hold SummaryCheckResData, two
    /// ReinforcementULSCheckResData and three NonconformityResData), so the property name, not the
    /// value type, tells the result kinds apart.
    /// </summary>
    [DataContract]
    [SuppressMessage( "Microsoft.Maintainability", "CA1506:AvoidExcessiveClassCoupling", Justification = "By design" )]
    [SuppressMessage( "Microsoft.Maintainability", "CA1502:AvoidExcessiveComplexity", Justification = "By design" )]
    public class CheckResultsData
    {
        [DataMember]
        public Dictionary<Int32, SummaryCheckResData> Summary
        {
            get;
            set;
        }

        [DataMember]
        public Dictionary<Int32, SummaryCheckGroupResData> SummaryGroup
        {
            get;
            set;
        }

        [DataMember]
        public Dictionary<Int32, SummaryCheckResData> OverallCheck
        {
            get;
            set;
        }

        [DataMember]
        public Dictionary<Int32, UlsStrengthCheckResData> UlsStrength
        {
            get;
            set;
        }

        [DataMember]
        public Dictionary<Int32, BondModelCheckResData> BondModel
        {
            get;
            set;
        }

        [DataMember]
        public Dictionary<Int32, ConcreteULSCheckResData> ConcreteUls
        {
            get;
            set;
        }

        [DataMember]
        public Dictionary<Int32, ReinforcementULSCheckResData> ReinforcementUls
        {
            get;
            set;
        }

        /// <summary>
        /// Tendon results reuse the reinforcement result type, so their entries have the same shape
        /// as those in ReinforcementUls.
        /// </summary>
        [DataMember]
        public Dictionary<Int32, ReinforcementULSCheckResData> TendonUls
        {
            get;
            set;
        }

        [DataMember]
        public Dictionary<Int32, DeflectionResData> Deflection
        {
            get;
            set;
        }

        [DataMember]
        public Dictionary<Int32, TensileStrainResData> TensileStrain
        {
            get;
            set;
        }

        [DataMember]
        public Dictionary<Int32, SummaryCheckResData> AchievementSummary
        {
            get;
            set;
        }

        [DataMember]
        public Dictionary<Int32, ReinforcementRatioResData> ReinforcementRatio
        {
            get;
            set;
        }

        [DataMember]
        public Dictionary<Int32, ReactionResData> Reaction
        {
            get;
            set;
        }

        [DataMember]
        public Dictionary<Int32, NonconformityResData> Nonconformity
        {
            get;
            set;
        }

        [DataMember]
        public Dictionary<Int32, NonconformityResData> ModelNonconformity
        {
            get;
            set;
        }

        [DataMember]
        public Dictionary<Int32, NonconformityResData> OptimizationNonconformity
        {
            get;
            set;
        }

        /// <summary>The same as <see cref="Nonconformity"/>, the name the result wrappers read.</summary>
        public Dictionary<Int32, NonconformityResData> Nonconformities
        {
            // Not a data member, so it is not serialized on its own; setting it replaces the
            // Nonconformity dictionary itself, and that dictionary is what gets serialized.
            get { return Nonconformity; }
            set { Nonconformity = value; }
        }

        /// <summary>The same as <see cref="ModelNonconformity"/>.</summary>
        public Dictionary<Int32, NonconformityResData> ModelNonconformities
        {
            // Only forwards, like Nonconformities, so both names always refer to one dictionary
            // object.
            get { return ModelNonconformity; }
            set { ModelNonconformity = value; }
        }

        /// <summary>The same as <see cref="OptimizationNonconformity"/>.</summary>
        public Dictionary<Int32, NonconformityResData> OptimizationNonconformities
        {
            // Forwards to OptimizationNonconformity, so it is non-null whenever that dictionary
            // is, as on instances made by Default.
            get { return OptimizationNonconformity; }
            set { OptimizationNonconformity = value; }
        }

        [DataMember]
        public Dictionary<Int32, DesignResData> LinearDesign
        {
            get;
            set;
        }

        [DataMember]
        public Dictionary<Int32, DesignResData> TopologyDesign
        {
            get;
            set;
        }

        [DataMember]
        public Dictionary<Int32, AreaOptimizationResData> AreaOptimization
        {
            get;
            set;
        }


        [DataMember]
        public Dictionary<Int32, StressCheckResData> Stress
        {
            get;
            set;
        }

        [DataMember]
        public Dictionary<Int32, CrackWidthCheckResData> CrackWidth
        {
            get;
            set;
        }

        [DataMember]
        public Dictionary<Int32, DeflectionCheckResData> CheckDeflection
        {
            get;
            set;
        }


        [DataMember]
        public Dictionary<Int32, CalculationPresumptionResData> Presumptions
        {
            get;
            set;
        }

        /// <summary>
        /// Public and const, so its value is compiled into every assembly that reads it; changing
        /// the value takes a rebuild of those callers.
        /// </summary>
        public const String IDPresumptionCheckDeflectionBoundCondition  = "F7AC28BC-63AA-4E75-A98F-87B025F4A5C3";


        /// <summary>
        /// Each read returns a new instance with every dictionary created empty, so callers can add
        /// entries without null checks. A result dictionary added to the class must also be added
        /// here, or it will be null on instances made through Default.
        /// </summary>
        public static CheckResultsData Default
        {
            get
            {
                return new CheckResultsData
                {
                    Summary = new Dictionary<int, SummaryCheckResData>(),
                    SummaryGroup = new Dictionary<int, SummaryCheckGroupResData>(),
                    OverallCheck = new Dictionary<Int32, SummaryCheckResData>(),
                    UlsStrength = new Dictionary<Int32, UlsStrengthCheckResData>(),
                    BondModel = new Dictionary<Int32, BondModelCheckResData>(),
                    ConcreteUls = new Dictionary<Int32, ConcreteULSCheckResData>(),                    
                    ReinforcementUls = new Dictionary<Int32, ReinforcementULSCheckResData>(),
                    TendonUls = new Dictionary<Int32, ReinforcementULSCheckResData>(),
                    Deflection = new Dictionary<Int32, DeflectionResData>(),
                    Reaction = new Dictionary<Int32, ReactionResData>(),
                    TensileStrain = new Dictionary<Int32, TensileStrainResData>(),
                    AchievementSummary = new Dictionary<Int32, SummaryCheckResData>(),
                    ReinforcementRatio = new Dictionary<Int32, ReinforcementRatioResData>(),
                    Nonconformity = new Dictionary<int, NonconformityResData>(),
                    ModelNonconformity = new Dictionary<int, NonconformityResData>(),
                    OptimizationNonconformity = new Dictionary<int, NonconformityResData>(),
                    LinearDesign = new Dictionary<int, DesignResData>(),
                    TopologyDesign = new Dictionary<int, DesignResData>(),
                    AreaOptimization = new Dictionary<int, AreaOptimizationResData>(),
                    CrackWidth = new Dictionary<Int32, CrackWidthCheckResData>(),
                    Stress = new Dictionary<Int32, StressCheckResData>(),
                    CheckDeflection = new Dictionary<Int32, DeflectionCheckResData>(),
                    Presumptions = new Dictionary<Int32, CalculationPresumptionResData>()
                };
            }
        }
    }

    /// <summary>
    /// Members shared by every check result record: item type and names, the calculation case the
    /// result came from, the checked value with its limit, and the load increment. Subclasses add
    /// their own data and chain their Copy to the static Copy here.
    /// </summary>
    [DataContract]
    public abstract class BaseCheckResData : IBaseCheckResData
    {
        protected BaseCheckResData()
        {
        }

        /// <summary>The id of the calculation case (the load case) that the result was found in: <see cref="CalcCaseId"/>.</summary>
        public Int32 LoadCaseId
        {
            // Read-only and not a data member, so it is never serialized; it always mirrors
            // CalcCaseId.
            get { return CalcCaseId; }
        }

        [DataMember]
        public Int32 Id
        {
            get;
            set;
        }

        [DataMember]
        public CheckSetupData.ItemTableType ActualItemType
        {
            get;
            set;
        }

        [DataMember]
        public string Name
        {
            get; set;
        }

        [DataMember]
        public Double CheckValue
        {
            get; set;
        }

        /// <summary>
        /// When false, IncrementString is null whatever Increment holds.
        /// </summary>
        [DataMember]
        public Boolean IsCalculated
        {
            get; set;
        }

        [DataMember]
        public Double LimitCheckValue
        {
            get; set;
        }

        [DataMember]
        public Boolean NotAppliedAllLoad
        {
            get; set;
        }

        [DataMember]
        public Int32 CalcCaseId
        {
            get;
            set;
        }

        [DataMember]
        public String CalcCaseName
        {
            get;
            set;
        }


        [DataMember]
        public CalcCaseType CalcCaseType
        {
            get;
            set;
        }


        [DataMember]
        public SubCaseType SubCaseType
        {
            get;
            set;
        }

        [DataMember]
        public Boolean IncludePrestressing
        {
            get;
            set;
        }

        /// <summary>
        /// A NaN Increment makes IncrementString null, so NaN can be stored to mean that no
        /// increment text is shown.
        /// </summary>
        [DataMember]
        public Double Increment
        {
            get;
            set;
        }


        /// <summary>
        /// Computed on each read from Increment, IsCalculated, CalcCaseType, SubCaseType and
        /// IncludePrestressing. It is not a data member, so it is rebuilt after deserialization
        /// rather than stored.
        /// </summary>
        public String IncrementString
        {
            get
            {
                return this.GetIncremetString();
            }
        }


        [DataMember]
        public String ItemName
        {
            get;
            set;
        }

        /// <summary>
        /// Copies every data member declared here, fourteen in all, from one record to another.
        /// Subclasses call it as Copy(from, to as BaseCheckResData): the cast makes overload
        /// resolution pick this method rather than the subclass's own Copy, which would otherwise
        /// call itself without end. Members added to this class must be added here too.
        /// </summary>
        public static void Copy(BaseCheckResData from, BaseCheckResData to)
        {
            to.Id = from.Id;
            to.ActualItemType = from.ActualItemType;
            to.Name = from.Name;
            to.CalcCaseId = from.CalcCaseId;
            to.CalcCaseName = from.CalcCaseName;
            to.IncludePrestressing = from.IncludePrestressing;
            to.Increment = from.Increment;
            to.CalcCaseType = from.CalcCaseType;
            to.SubCaseType = from.SubCaseType;
            to.CheckValue = from.CheckValue;
            to.IsCalculated = from.IsCalculated;
            to.LimitCheckValue = from.LimitCheckValue;
            to.NotAppliedAllLoad = from.NotAppliedAllLoad;
            to.ItemName = from.ItemName;
        }

        private string GetIncremetString()
        {
            if (!Double.IsNaN(Increment) && IsCalculated)
            {
                var converter = new CheckValueConverter();
                var incString = String.Format("{0}{1}", converter.Convert(Increment, typeof(String), null, null), converter.Convert(1.0, typeof(String), "signOnly", null));

                // Only Lim cases get a load prefix; every other case type returns I+S unchanged.
                if (CalcCaseType == CalcCaseType.Lim)
                {
                    var includePrestressing = IncludePrestressing;
                    switch (SubCaseType)
                    {
                        // P case: the text becomes 'P'+I+S.
                        case SubCaseType.P:
                            incString = String.Format("P{0}", incString);
                            break;
                        // G case: 'G'+I+S, or with prestressing 'P'+one+S+', G'+I+S, so P is
                        // listed at one ahead of the incremented G.
                        case SubCaseType.G:
                            if (includePrestressing)
                            {
                                incString = string.Format("P{0}{1}, G{2}", converter.Convert(1.0, typeof(String), null, null),
                                                                                converter.Convert(1.0, typeof(String), "signOnly", null), incString);
                            }
                            else
                            {
                                incString = String.Format("G{0}", incString);
                            }
                            break;
                        // GV_Chain case: 'G'+one+S+', V'+I+S, with 'P'+one+S+', ' in front when
                        // prestressing is included. Any SubCaseType not listed matches no case and
                        // keeps I+S.
                        case SubCaseType.GV_Chain:
                            if (includePrestressing)
                            {
                                incString = String.Format("P{0}{1}, G{2}{3}, V{4}", converter.Convert(1.0, typeof(String), null, null), converter.Convert(1.0, typeof(String), "signOnly", null),
                                                                                         converter.Convert(1.0, typeof(String), null, null), converter.Convert(1.0, typeof(String), "signOnly", null), incString);
                            }
                            else
                            {
                                incString = String.Format("G{0}{1}, V{2}", converter.Convert(1.0, typeof(String), null, null), converter.Convert(1.0, typeof(String), "signOnly", null),  incString);
                            }
                            break;
                    }
                }

                return incString;
            }
            else
            {
                return null;
            }
        }
    }

    /// <summary>
    /// Summary record of one check. Besides the base members it carries messages, the check type, a
    /// check point, values taken at the last increment, and stress and strain check values.
    /// </summary>
    [DataContract]
    public class SummaryCheckResData : BaseCheckResData
    {
        public SummaryCheckResData()
        {
        }
        
        [DataMember]
        public string CheckMessage
        {
            get; set;
        }

        [DataMember]
        public string LongCheckMessage
        {
            get; set;
        }

        [DataMember]
        public SummaryCheckType CheckType
        {
            get;
            set;
        }

        [DataMember]
        public int OperationId
        {
            get;
            set;
        }

        [DataMember]
        public int UniqueId
        {
            get;
            set;
        }

        [DataMember]
        public Point CheckPoint
        {
            get; set;
        }

        /// <summary>
        /// Result Applied Load
        /// </summary>
        [DataMember]
        public double CheckValueLastIncrement
        {
            get; set;
        }

        /// <summary>
        /// Result Applied Load
        /// </summary>
        [DataMember]
        public Boolean NotAppliedAllLoadLastIncrement
        {
            get; set;
        }

        /// <summary>
        /// Strain Check
        /// </summary>
        [DataMember]
        public double CheckValueSigma
        {
            get; set;
        }

        /// <summary>
        /// Strain Check
        /// </summary>
        [DataMember]
        public Double CheckValueEps
        {
            get; set;
        }

        [DataMember]
        public string ExtremeCheckType
        {
            get; set;
        }

        [DataMember]
        public string ModelType
        {
            get; set;
        }

        /// <summary>
        /// Appends a model-type tag to the case name. Exactly 'LongShort' gives LT and any other
        /// non-empty value gives ST; for example, name 'LC1' with 'LongShort' yields 'LC1 (LT)'. A
        /// null or empty ModelType returns CalcCaseName alone.
        /// </summary>
        public string CalcCaseNameIncModelType
        {
            get
            {
                if (!String.IsNullOrEmpty(ModelType))
                {
                    string modelType = (ModelType == "LongShort") ? "LT" : "ST";                    
                    return String.Format("{0} ({1})", CalcCaseName, modelType);
                }
                return CalcCaseName;
            }
        }

        /// <summary>
        /// Nested inside SummaryCheckResData, so code outside the class names it
        /// SummaryCheckResData.SummaryCheckType.
        /// </summary>
        public enum SummaryCheckType
        {
            AppliedLoad,
            CriticalCheckType,
            Concrete,
            Reinforcement,
            Tendon,
            BondModel,
            ConcreteTension,
            SLSCheck,
            StressLimitation,
            CrackWidth,
            ULSCheck,
            DeflectionCheck,
            OverallCheck
        }

        /// <summary>
        /// Copies the base members first and then every member added here. CheckPoint is a struct,
        /// so it is copied by value; the strings are shared, which cannot leak changes since
        /// strings are immutable.
        /// </summary>
        public static void Copy(SummaryCheckResData from, SummaryCheckResData to)
        {
            Copy(from, to as BaseCheckResData);

            to.CheckMessage = from.CheckMessage;
            to.LongCheckMessage = from.LongCheckMessage;
            to.CheckType = from.CheckType;
            to.OperationId = from.OperationId;
            to.UniqueId = from.UniqueId;
            to.CheckPoint = from.CheckPoint;
            to.CheckValueLastIncrement = from.CheckValueLastIncrement;
            to.NotAppliedAllLoadLastIncrement = from.NotAppliedAllLoadLastIncrement;

            to.CheckValueSigma = from.CheckValueSigma;
            to.CheckValueEps = from.CheckValueEps;

            to.ExtremeCheckType = from.ExtremeCheckType;
            to.ModelType = from.ModelType;
        }
    }

    /// <summary>
    /// Groups one overall SummaryCheckResData with the list of detail results that belong to it.
    /// </summary>
    [DataContract]
    public class SummaryCheckGroupResData : BaseCheckResData
    {
        public SummaryCheckGroupResData()
        {
            
        }
               
        [DataMember]
        public SummaryCheckResData GroupResult
        {
            get; set;
        }

        [DataMember]
        public List<SummaryCheckResData> Results
        {
            get; set;
        }

        /// <summary>
        /// Deep-copies the group: GroupResult and each entry of Results become new
        /// SummaryCheckResData objects. Results is copied only inside the GroupResult branch, so
        /// when GroupResult is null the target keeps whatever GroupResult and Results it had. A
        /// null entry in Results throws NotImplementedException and leaves the target with a partly
        /// filled list.
        /// </summary>
        public static void Copy(SummaryCheckGroupResData from, SummaryCheckGroupResData to)
        {
            Copy(from, to as BaseCheckResData);

            if (from.GroupResult != null)
            {
                to.GroupResult = new SummaryCheckResData();
                SummaryCheckResData.Copy(from.GroupResult, to.GroupResult);

                if (from.Results != null)
                {
                    // A new list is made each time, replacing any list the target already had.
                    to.Results = new List<SummaryCheckResData>();
                    foreach (var details in from.Results)
                    {
                        if (details != null)
                        {
                            var detailAdd = new SummaryCheckResData();
                            SummaryCheckResData.Copy(details, detailAdd);
                            to.Results.Add(detailAdd);
                        }
                        else
                        {
                            throw new NotImplementedException("SummaryCheckGroupResData");
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// ULS strength result of one item, optionally split into concrete, reinforcement and tendon
    /// parts; any of the three may be null.
    /// </summary>
    [DataContract]
    public class UlsStrengthCheckResData : BaseCheckResData
    {
        public UlsStrengthCheckResData()
        {
            
        }

        [DataMember]
        public double CheckValueStress
        {
            get; set;
        }

        [DataMember]
        public ConcreteULSCheckResData Concrete
        {
            get; set;
        }

        [DataMember]
        public ReinforcementULSCheckResData Reinforcement
        {
            get; set;
        }

        [DataMember]
        public ReinforcementULSCheckResData Tendon
        {
            get; set;
        }

        /// <summary>
        /// Each non-null part is copied into a new object, so the copy shares no part objects with
        /// the source. A null part in from leaves the matching part of to as it was rather than
        /// clearing it. The part Copy methods copy their detail lists shallowly, so the detail
        /// entries are still shared.
        /// </summary>
        public static void Copy(UlsStrengthCheckResData from, UlsStrengthCheckResData to)
        {
            Copy(from, to as BaseCheckResData);

            to.CheckValueStress = from.CheckValueStress;

            if (from.Concrete != null)
            {
                to.Concrete = new ConcreteULSCheckResData();
                ConcreteULSCheckResData.Copy(from.Concrete, to.Concrete);
            }

            if (from.Reinforcement != null)
            {
                to.Reinforcement = new ReinforcementULSCheckResData();
                ReinforcementULSCheckResData.Copy(from.Reinforcement, to.Reinforcement);
            }

            if (from.Tendon != null)
            {
                to.Tendon = new ReinforcementULSCheckResData();
                ReinforcementULSCheckResData.Copy(from.Tendon, to.Tendon);
            }
        }
    }

    /// <summary>
    /// ULSStrenghCheckConcreteResData
    /// </summary>
    [DataContract]
    public class UlsStrengthCheckConcreteResData : BaseCheckResData
    {    
        public UlsStrengthCheckConcreteResData()
        {
        }

        [DataMember]
        public int WsGeomDataId
        {
            get; set;
        }

        [DataMember]
        public double Sigma1
        {
            get; set;
        }

        [DataMember]
        public double Sigma2
        {
            get; set;
        }

        [DataMember]
        public double SigmaEq
        {
            get; set;
        }

        [DataMember]
        public double Eps1
        {
            get; set;
        }

        [DataMember]
        public double Eps2
        {
            get; set;
        }

        [DataMember]
        public double EpsEq
        {
            get; set;
        }

        [DataMember]
        public double SigmaCheck
        {
            get; set;
        }

        [DataMember]
        public double EpsCheck
        {
            get; set;
        }

        [DataMember]
        public double Kc
        {
            get; set;
        }

        [DataMember]
        public int FemElementId
        {
            get; set;
        }

        [DataMember]
        public int NodeId
        {
            get; set;
        }

        [DataMember]
        public bool IsNode
        {
            get; set;
        }


        [DataMember]
        public Point Point
        {
            get; set;
        }

        [DataMember]
        public IList<int> Element2DValues
        {
            get;           
            set;            
        }

        [DataMember]
        public Double ElementSize
        {
            get; set;
        }

        /// <summary>
        /// Point is a struct, so PointX and PointY read 0 when Point was never set instead of
        /// throwing. Neither is a data member, so neither is serialized.
        /// </summary>
        public double PointX
        {
            get
            {
                return this.Point.X;
            }
        }


        public double PointY
        {
            get
            {
                return this.Point.Y;
            }
        }

        // max size of Element2DValues is determined
        [DataMember]
        public Double MeshMultiplier
        {
            get; set;
        }


        /// <summary>
        /// Copies every member. Point is rebuilt from its coordinates, and Element2DValues becomes
        /// a new list that is empty, not null, when the source list is null, so readers of a copy
        /// never see a null list.
        /// </summary>
        public static void Copy(UlsStrengthCheckConcreteResData from, UlsStrengthCheckConcreteResData to)
        {
            Copy(from, to as BaseCheckResData);

            to.WsGeomDataId = from.WsGeomDataId;
            to.Sigma1 = from.Sigma1;
            to.Sigma2 = from.Sigma2;
            to.SigmaEq = from.SigmaEq;
            to.Eps1 = from.Eps1;
            to.Eps2 = from.Eps2;
            to.EpsEq = from.EpsEq;
            to.SigmaCheck = from.SigmaCheck;
            to.EpsCheck = from.EpsCheck;
            to.Kc = from.Kc;
            to.FemElementId = from.FemElementId;
            to.NodeId = from.NodeId;
            to.IsNode = from.IsNode;
            to.Point = new Point(from.Point.X, from.Point.Y);
            to.Element2DValues = from.Element2DValues != null ? new List<Int32>(from.Element2DValues) : new List<Int32>();
            to.ElementSize = from.ElementSize;
            to.MeshMultiplier = from.MeshMultiplier;
        }
    }

    /// <summary>
    /// Concrete ULS result with two lists of point results. The lists are public fields, not
    /// properties, but as data members they are still serialized.
    /// </summary>
    [DataContract]
    public class ConcreteULSCheckResData : BaseCheckResData
    {
        [DataMember]
        public List<UlsStrengthCheckConcreteResData> DetailResults;

        [DataMember]
        public List<UlsStrengthCheckConcreteResData> DetailResultsNonAverage;

        public ConcreteULSCheckResData()
            : base()
        {
        }

        /// <summary>
        /// The lists are new but hold the same UlsStrengthCheckConcreteResData objects as the
        /// source, so changing an entry through the copy changes the source too. A null source list
        /// sets the target list to null, unlike the empty list that
        /// UlsStrengthCheckConcreteResData.Copy makes for its values.
        /// </summary>
        public static void Copy(ConcreteULSCheckResData from, ConcreteULSCheckResData to)
        {
            Copy(from, to as BaseCheckResData);
            to.DetailResults = from.DetailResults != null ? new List<UlsStrengthCheckConcreteResData>(from.DetailResults) : null;
            to.DetailResultsNonAverage = from.DetailResultsNonAverage != null ? new List<UlsStrengthCheckConcreteResData>(from.DetailResultsNonAverage) : null;
        }
    }


    /// <summary>
    /// Step data for max reinforcemeet stress according Fib Bulliten 66
    /// </summary>
    [DataContract]
    public class UlsStrengthCheckReinforcementResData : BaseCheckResData
    {        
        public UlsStrengthCheckReinforcementResData()
        {
        }

        [DataMember]
        public int WsReinfDataId
        {
            get; set;
        }

        [DataMember]
        public int WsReinfDataUniqueId
        {
            get; set;
        }

        [DataMember]
        public double SigmaCheck
        {
            get; set;
        }

        [DataMember]
        public double SigmaYieldCheck
        {
            get; set;
        }

        [DataMember]
        public double SigmaX
        {
            get; set;
        }

        [DataMember]
        public double EpsX
        {
            get; set;
        }

        [DataMember]
        public double Position
        {
            get; set;
        }

        [DataMember]
        public Point Point
        {
            get; set;
        }

        /// <summary>
        /// Reads the struct Point, as in the concrete record, so it gives 0 when Point was never
        /// set.
        /// </summary>
        public double PointX
        {
            get
            {
                return this.Point.X;
            }
        }


        public double PointY
        {
            get
            {
                return this.Point.Y;
            }
        }

        [DataMember]
        public int FemElementId
        {
            get; set;
        }

        [DataMember]
        public int SectionIndex
        {
            get; set;
        }

        /// <summary>
        /// Indicator of stresses of step
        /// </summary>
        [DataMember]
        public IList<int> Element1DValues
        {
            get; set;
        }

        /// <summary>
        /// Copies every member. Point is rebuilt, and Element1DValues becomes a new list, empty
        /// when the source list is null.
        /// </summary>
        public static void Copy(UlsStrengthCheckReinforcementResData from, UlsStrengthCheckReinforcementResData to)
        {
            Copy(from, to as BaseCheckResData);

            to.SigmaCheck = from.SigmaCheck;
            to.SigmaYieldCheck = from.SigmaYieldCheck;
            to.WsReinfDataId = from.WsReinfDataId;
            to.WsReinfDataUniqueId = from.WsReinfDataUniqueId;
            to.SigmaX = from.SigmaX;
            to.EpsX = from.EpsX;
            to.Position = from.Position;
            to.Point = new Point(from.Point.X, from.Point.Y);
            to.FemElementId = from.FemElementId;
            to.SectionIndex = from.SectionIndex;
            to.Element1DValues = from.Element1DValues != null ? new List<int>(from.Element1DValues) : new List<int>();
        }
    }
    
    /// <summary>
    /// Reinforcement ULS result, also used for tendons, holding its step detail results in a public
    /// field list.
    /// </summary>
    [DataContract]
    public class ReinforcementULSCheckResData : BaseCheckResData
    {
        [DataMember]
        public List<UlsStrengthCheckReinforcementResData> DetailResults;
        
        public ReinforcementULSCheckResData()
            : base()
        {
        }

        /// <summary>
        /// Same shallow list copy as for concrete results: a new list over the same detail objects,
        /// or null when the source has none.
        /// </summary>
        public static void Copy(ReinforcementULSCheckResData from, ReinforcementULSCheckResData to) 
        {
            Copy(from, to as BaseCheckResData);
            to.DetailResults = from.DetailResults != null ? new List<UlsStrengthCheckReinforcementResData>(from.DetailResults) : null;
        }
    }

}
