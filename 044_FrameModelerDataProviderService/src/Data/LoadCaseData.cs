using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// A load case of the frame and the load group it belongs to (an id in FrameData's LoadGroup).
  /// </summary>
  [DataContract]
  public class LoadCaseData {
    [DataMember]
    public int Id { get; set; }

    [DataMember]
    public string Name { get; set; }

    [DataMember]
    public int LoadGroup { get; set; }
  }
}
