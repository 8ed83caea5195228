using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// What the data service tells of the project's structural model (IFrameDataProviderDAL.StructuralModelInfo).
  /// </summary>
  [DataContract]
  public class StructuralModelInfoData {
  }
}
