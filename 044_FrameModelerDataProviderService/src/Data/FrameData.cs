using System.Collections.Generic;
using System.Runtime.Serialization;
using SyneLin.WsLibCssService;

namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// The frame modeler's project data, as the modeler and its data provider service hand it to
  /// each other: the program it belongs to, the project's data, and the frame's materials,
  /// cross-sections, nodes, members and loading, each kind by its id.
  /// </summary>
  [DataContract]
  public class FrameData {
    public FrameData() {
      ProjectData = new ProjectData();
      Material = new Dictionary<int, MaterialData>();
      CrossSection = new Dictionary<int, CrossSectionData>();
      Node = new Dictionary<int, NodeData>();
      Beam = new Dictionary<int, BeamData>();
      LoadGroup = new Dictionary<int, LoadGroupData>();
      LoadCase = new Dictionary<int, LoadCaseData>();
      Combination = new Dictionary<int, CombinationData>();
      ImportNonconformity = new Dictionary<int, ImportNonconformity>();
    }

    [DataMember]
    public TypeSubApp SubApp { get; set; }

    [DataMember]
    public ProjectData ProjectData { get; set; }

    [DataMember]
    public bool IsStudent { get; set; }

    [DataMember]
    public bool Calculated { get; set; }

    [DataMember]
    public Dictionary<int, MaterialData> Material { get; set; }

    [DataMember]
    public Dictionary<int, CrossSectionData> CrossSection { get; set; }

    [DataMember]
    public Dictionary<int, NodeData> Node { get; set; }

    [DataMember]
    public Dictionary<int, BeamData> Beam { get; set; }

    [DataMember]
    public Dictionary<int, LoadGroupData> LoadGroup { get; set; }

    [DataMember]
    public Dictionary<int, LoadCaseData> LoadCase { get; set; }

    [DataMember]
    public Dictionary<int, CombinationData> Combination { get; set; }

    /// <summary>
    /// What the import of a model could not take over, shown to the user after the import.
    /// </summary>
    [DataMember]
    public Dictionary<int, ImportNonconformity> ImportNonconformity { get; set; }

    /// <summary>
    /// The plane the project is loaded in (its ProjectData's).
    /// </summary>
    public LoadPlaneType LoadPlaneType => ProjectData.LoadPlaneType;

    /// <summary>
    /// Whether the project is of prestressed members: its material holds prestressing (strict:
    /// it is of prestressing only).
    /// </summary>
    public bool IsPrestressModel(bool strict) {
      if (ProjectData == null)
        return false;
      return strict ? ProjectData.MaterialType == MaterialType.Prestress : (ProjectData.MaterialType & MaterialType.Prestress) != 0;
    }

    /// <summary>
    /// Whether the project is calculated by the time-dependent analysis: a prestressed beam or
    /// bridge, whose prestress losses run over time.
    /// </summary>
    public bool IsTDAAnalysis(bool strict) {
      return (SubApp == TypeSubApp.Beam || SubApp == TypeSubApp.Bridge) && IsPrestressModel(strict);
    }

    /// <summary>
    /// Whether the licence holds the time-dependent analysis. The licence's key of that module is
    /// in no file; the check stays in force and refuses.
    /// </summary>
    public bool CheckTDAProtection() {
      return false;
    }

    /// <summary>
    /// Whether the wizard is to go on after an open model's import: the model brought no load
    /// cases or no combinations, which the wizard then adds.
    /// </summary>
    public bool OpenWizardAfterImportIOM() {
      return LoadCase.Count == 0 || Combination.Count == 0;
    }

    /// <summary>
    /// Takes every member of from into to; the collections are shared, not copied, so objects
    /// that hold to see the new data.
    /// </summary>
    public static void ShallowCopy(FrameData from, FrameData to) {
      to.SubApp = from.SubApp;
      to.ProjectData = from.ProjectData;
      to.IsStudent = from.IsStudent;
      to.Calculated = from.Calculated;
      to.Material = from.Material;
      to.CrossSection = from.CrossSection;
      to.Node = from.Node;
      to.Beam = from.Beam;
      to.LoadGroup = from.LoadGroup;
      to.LoadCase = from.LoadCase;
      to.Combination = from.Combination;
      to.ImportNonconformity = from.ImportNonconformity;
    }
  }
}
