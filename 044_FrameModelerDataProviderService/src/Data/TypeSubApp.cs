using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// Which program of the frame modeler runs (SharedAppData.SubApp: frame, frame3D, beam, column, bridge; pilo is a column).
  /// </summary>
  [DataContract]
  public enum TypeSubApp {
    [EnumMember]
    Frame,
    [EnumMember]
    Frame3D,
    [EnumMember]
    Beam,
    [EnumMember]
    Column,
    [EnumMember]
    Bridge,
    [EnumMember]
    CrossSection,
  }
}
