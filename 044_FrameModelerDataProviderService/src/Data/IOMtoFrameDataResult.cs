using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// The frame data that an import of an open model (IOM) made, or, when it made none, the message
  /// that tells why.
  /// </summary>
  [DataContract]
  public class IOMtoFrameDataResult {
    [DataMember]
    public FrameData Result { get; set; }

    [DataMember]
    public string Message { get; set; }
  }
}
