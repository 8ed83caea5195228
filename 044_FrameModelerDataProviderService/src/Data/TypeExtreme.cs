using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// Which extremes of the results are listed: per member (the default of the report set-up).
  /// </summary>
  [DataContract]
  public enum TypeExtreme {
    [EnumMember]
    Member,
  }
}
