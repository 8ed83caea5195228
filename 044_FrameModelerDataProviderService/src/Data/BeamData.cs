using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// A member of the frame between two nodes, with its cross-section (ids in FrameData's Node and
  /// CrossSection).
  /// </summary>
  [DataContract]
  public class BeamData {
    [DataMember]
    public int Id { get; set; }

    [DataMember]
    public string Name { get; set; }

    [DataMember]
    public int BeginNode { get; set; }

    [DataMember]
    public int EndNode { get; set; }

    [DataMember]
    public int CrossSection { get; set; }
  }
}
