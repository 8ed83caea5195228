using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The weld an operation asks for: its size (throat thickness), its kind and the name of its
  /// material.
  /// </summary>
  [DataContract]
  public class WeldData : IWeldDataParam
  {
    [DataMember]
    public double Size { get; set; }

    [DataMember]
    public WeldTypeCode WeldType { get; set; }

    [DataMember]
    public string Material { get; set; }

    /// <summary>Where the weld starts and ends short of its line's ends.</summary>
    [DataMember]
    public double BeginOffset { get; set; }

    [DataMember]
    public double EndOffset { get; set; }

    /// <summary>An intermittent weld's segment length and the gap between its segments.</summary>
    [DataMember]
    public double IntermittentLength { get; set; }

    [DataMember]
    public double IntermittentGap { get; set; }

    /// <summary>The library commands' name for Material.</summary>
    public string WeldMaterialName { get => Material; set => Material = value; }

    public void SetWeldType(WeldTypeCode weldTypeCode) => WeldType = weldTypeCode;
  }
}
