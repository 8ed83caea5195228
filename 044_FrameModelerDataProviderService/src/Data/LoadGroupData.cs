using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// A group of load cases; its load cases are permanent or variable together.
  /// </summary>
  [DataContract]
  public class LoadGroupData {
    [DataMember]
    public int Id { get; set; }

    [DataMember]
    public string Name { get; set; }

    [DataMember]
    public bool Permanent { get; set; }
  }
}
