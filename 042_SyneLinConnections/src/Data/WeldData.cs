using System.Runtime.Serialization;

namespace SyneLin.Connections.Data
{
  /// <summary>
  /// The weld an operation asks for: its size (throat thickness), its kind and the name of its
  /// material.
  /// </summary>
  [DataContract]
  public class WeldData
  {
    [DataMember]
    public double Size { get; set; }

    [DataMember]
    public WeldTypeCode WeldType { get; set; }

    [DataMember]
    public string Material { get; set; }

    /// <summary>The library commands' name for Material.</summary>
    public string WeldMaterialName { get => Material; set => Material = value; }
  }
}
