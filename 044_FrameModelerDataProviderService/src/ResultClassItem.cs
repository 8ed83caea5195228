using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService {
  /// <summary>
  /// One item of a result class (ResultClassData.ListItem).
  /// </summary>
  [DataContract]
  public class ResultClassItem {
  }
}
