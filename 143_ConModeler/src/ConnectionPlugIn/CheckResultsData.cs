/*
 * Holds every check result of one connection as a serializable data contract: one dictionary per
 * kind of checked item, each keyed by an int id, plus a list of non-conformities, the code
 * settings and a cost estimate. The constructor, and Default through it, creates every collection
 * empty, so check code can add entries straight away without null tests. Nothing here computes
 * anything; the checks fill the collections, and the data contract serializer carries the whole
 * object as one graph.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.WsLibCssService;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// All check results of one connection: per kind of item, the results keyed by the item's id,
  /// with the summary, the analysis and buckling states, the stiffness and capacity curves and
  /// the non-conformities that stopped the check.
  /// </summary>
  [DataContract]
  public class CheckResultsData
  {
    /// <summary>
    /// Every collection is created here, so a fresh instance never holds a null collection;
    /// CodeType, AmericanSubcode and CostEstimationResults are left at their type defaults.
    /// DataContractSerializer does not run this constructor when it reads, so a member missing from
    /// the serialized data comes back null.
    /// </summary>
    public CheckResultsData()
    {
      // Keys across these dictionaries are item ids; Add with an id already present throws, while
      // the indexer silently replaces the earlier result.
      Summary = new Dictionary<int, SummaryCheckResData>();
      Analysis = new Dictionary<int, AnalysisCheckResData>();
      Bucklings = new Dictionary<int, BucklingCheckData>();
      Plates = new Dictionary<int, PlateCheckResData>();
      PlatesInfo = new Dictionary<int, PlateCheckResDataInfo>();
      PlatesDeformation = new Dictionary<int, PlateCheckLocalDeformation>();
      Welds = new Dictionary<int, WeldCheckResData>();
      WeldsInfo = new Dictionary<int, WeldCheckResDataInfo>();
      Bolts = new Dictionary<int, BoltCheckResData>();
      BoltsInfo = new Dictionary<int, BoltCheckResDataInfo>();
      PreBolts = new Dictionary<int, BoltCheckResData>();
      PreBoltsInfo = new Dictionary<int, BoltCheckResDataInfo>();
      // Anchor results are split by the sign of the axial force between this dictionary and
      // BoltsAnchorCompression, while BoltsAnchorInfo is the single info dictionary for anchors.
      BoltsAnchor = new Dictionary<int, BoltCheckResData>();
      BoltsAnchorCompression = new Dictionary<int, BoltCheckResData>();
      BoltsAnchorInfo = new Dictionary<int, BoltCheckResDataInfo>();
      BoltCheckResDataTimbers = new Dictionary<int, BoltCheckResDataTimber>();
      ConcreteBlocks = new Dictionary<int, ConcreteBlockCheckResData>();
      BasePlateShear = new Dictionary<int, BasePlateShearCheckResData>();
      Stiffnesess = new Dictionary<int, StiffnessChekData>();
      StiffnesessAxial = new Dictionary<int, StiffnessChekData>();
      TotalCapacity = new Dictionary<int, AnalysisCheckResData>();
      FatigueChecks = new Dictionary<int, FatigueCheckResData>();
      FatigueSectionsChecks = new Dictionary<int, FatigueCheckResData>();
      FatigueWelds = new Dictionary<int, WeldCheckResData>();
      FatigueBoltChecks = new Dictionary<int, FatigueBoltCheckResData>();
      FatigueAnchorChecks = new Dictionary<int, FatigueBoltCheckResData>();
      ProjectItem = new Dictionary<int, ProjectCheckResData>();
      // This is a list rather than a dictionary, so non-conformities keep their order and may
      // repeat, with no id key.
      Nonconformity = new List<SummaryCheckResData>();
    }

    /// <summary>
    /// A new, empty result set that the checks fill.
    /// </summary>
    public static CheckResultsData Default
    {
      // Each read builds a separate instance, so results filled into one never show up in another;
      // keeping and reusing the returned object would share it.
      get { return new CheckResultsData(); }
    }

    [DataMember]
    public CodeType CodeType { get; set; }

    [DataMember]
    public AmericanSubcode AmericanSubcode { get; set; }

    [DataMember]
    public Dictionary<int, SummaryCheckResData> Summary { get; set; }

    [DataMember]
    public Dictionary<int, AnalysisCheckResData> Analysis { get; set; }

    [DataMember]
    public Dictionary<int, BucklingCheckData> Bucklings { get; set; }

    [DataMember]
    public Dictionary<int, PlateCheckResData> Plates { get; set; }

    [DataMember]
    public Dictionary<int, PlateCheckResDataInfo> PlatesInfo { get; set; }

    [DataMember]
    public Dictionary<int, PlateCheckLocalDeformation> PlatesDeformation { get; set; }

    [DataMember]
    public Dictionary<int, WeldCheckResData> Welds { get; set; }

    [DataMember]
    public Dictionary<int, WeldCheckResDataInfo> WeldsInfo { get; set; }

    [DataMember]
    public Dictionary<int, BoltCheckResData> Bolts { get; set; }

    [DataMember]
    public Dictionary<int, BoltCheckResDataInfo> BoltsInfo { get; set; }

    [DataMember]
    public Dictionary<int, BoltCheckResData> PreBolts { get; set; }

    [DataMember]
    public Dictionary<int, BoltCheckResDataInfo> PreBoltsInfo { get; set; }

    /// <summary>
    /// Anchors with a tensile (or zero) axial force.
    /// </summary>
    [DataMember]
    public Dictionary<int, BoltCheckResData> BoltsAnchor { get; set; }

    /// <summary>
    /// Anchors with a compressive axial force.
    /// </summary>
    [DataMember]
    public Dictionary<int, BoltCheckResData> BoltsAnchorCompression { get; set; }

    [DataMember]
    public Dictionary<int, BoltCheckResDataInfo> BoltsAnchorInfo { get; set; }

    [DataMember]
    public Dictionary<int, BoltCheckResDataTimber> BoltCheckResDataTimbers { get; set; }

    [DataMember]
    public Dictionary<int, ConcreteBlockCheckResData> ConcreteBlocks { get; set; }

    [DataMember]
    public Dictionary<int, BasePlateShearCheckResData> BasePlateShear { get; set; }

    [DataMember]
    public Dictionary<int, StiffnessChekData> Stiffnesess { get; set; }

    [DataMember]
    public Dictionary<int, StiffnessChekData> StiffnesessAxial { get; set; }

    /// <summary>
    /// TotalCapacity reuses the analysis result type, so it holds data of the same shape as
    /// Analysis under its own keys.
    /// </summary>
    [DataMember]
    public Dictionary<int, AnalysisCheckResData> TotalCapacity { get; set; }

    [DataMember]
    public Dictionary<int, FatigueCheckResData> FatigueChecks { get; set; }

    [DataMember]
    public Dictionary<int, FatigueCheckResData> FatigueSectionsChecks { get; set; }

    /// <summary>
    /// Fatigue weld results reuse the weld result type but live apart from Welds, so a fatigue
    /// result and a static result for the same id never overwrite each other.
    /// </summary>
    [DataMember]
    public Dictionary<int, WeldCheckResData> FatigueWelds { get; set; }

    [DataMember]
    public Dictionary<int, FatigueBoltCheckResData> FatigueBoltChecks { get; set; }

    [DataMember]
    public Dictionary<int, FatigueBoltCheckResData> FatigueAnchorChecks { get; set; }

    [DataMember]
    public Dictionary<int, ProjectCheckResData> ProjectItem { get; set; }

    [DataMember]
    public List<SummaryCheckResData> Nonconformity { get; set; }

    /// <summary>
    /// The constructor does not set this member, so readers should expect its type default until a
    /// cost estimate is stored.
    /// </summary>
    [DataMember]
    public CostEstimationResults CostEstimationResults { get; set; }
  }
}
