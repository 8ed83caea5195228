using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// How the intensity of reactions is refined in pictures and reports.
  /// </summary>
  [DataContract]
  public enum TypeIntenzity {
    [EnumMember]
    Constant,
    [EnumMember]
    MsMax,
    [EnumMember]
    MsMin,
    [EnumMember]
    Deciles,
  }
}
