using System.Runtime.Serialization;
using SyneLin.WsLibCssService;

namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// The frame project's own data: its name, design code, the material of its members and the
  /// plane it is loaded in.
  /// </summary>
  [DataContract]
  public class ProjectData {
    [DataMember]
    public string Name { get; set; }

    [DataMember]
    public CodeType CountryCode { get; set; }

    [DataMember]
    public MaterialType MaterialType { get; set; }

    [DataMember]
    public LoadPlaneType LoadPlaneType { get; set; }

    /// <summary>The national annex of the design code.</summary>
    [DataMember]
    public AnnexType AnnexCode { get; set; }

    /// <summary>The kind of check the project is designed for (the check services' own numbering).</summary>
    [DataMember]
    public int TypeCheck { get; set; }
  }
}
