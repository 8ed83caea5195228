using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// What an import of a model could not take into the frame data, and why.
  /// </summary>
  [DataContract]
  public class ImportNonconformity {
    [DataMember]
    public int Id { get; set; }

    [DataMember]
    public string Message { get; set; }
  }
}
