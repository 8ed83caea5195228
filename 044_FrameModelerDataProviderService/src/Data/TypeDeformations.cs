using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// How deformations are drawn.
  /// </summary>
  [DataContract]
  public enum TypeDeformations {
    [EnumMember]
    FromCenter,
  }
}
