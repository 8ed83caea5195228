using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// The plane the frame is loaded in: the members' YZ plane (a plane frame, a beam or a column)
  /// or the space.
  /// </summary>
  [DataContract]
  public enum LoadPlaneType {
    [EnumMember]
    YZ,
    [EnumMember]
    LoadPlane3D,
  }
}
