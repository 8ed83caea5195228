using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// What the data service tells of the project's analysis model (IFrameDataProviderDAL.AnalysisModelInfo).
  /// </summary>
  [DataContract]
  public class AnalysisModelInfoData {
  }
}
