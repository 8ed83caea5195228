using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// A node of the frame: its position, whether it is supported, and the axes its support is
  /// given in (the global ones, or ones rotated about x, y and z).
  /// </summary>
  [DataContract]
  public class NodeData {
    [DataMember]
    public int Id { get; set; }

    [DataMember]
    public string Name { get; set; }

    [DataMember]
    public double X { get; set; }

    [DataMember]
    public double Y { get; set; }

    [DataMember]
    public double Z { get; set; }

    [DataMember]
    public bool Support { get; set; }

    [DataMember]
    public SystemType SupportSystem { get; set; }

    [DataMember]
    public double RotationRx { get; set; }

    [DataMember]
    public double RotationRy { get; set; }

    [DataMember]
    public double RotationRz { get; set; }
  }
}
