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
