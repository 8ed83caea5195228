using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// A request for ids that the data service reserves (IFrameDataProviderDAL.GetReservedId).
  /// </summary>
  [DataContract]
  public class ReservedIdData {
  }
}
