using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// The group of steps the current one belongs to.
  /// </summary>
  [DataContract]
  public enum UI_StatusGroupe {
    [EnumMember]
    ContributionsGr,
  }
}
