using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// Output form of the report (protocol).
  /// </summary>
  [DataContract]
  public enum ProtocolStyle {
    [EnumMember]
    Html,
  }
}
