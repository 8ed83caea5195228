using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// The coordinate system of a node's support: the global axes, or axes rotated about x, y and z.
  /// </summary>
  [DataContract]
  public enum SystemType {
    [EnumMember]
    XYZ,
    [EnumMember]
    BX_BY_BZ,
  }
}
