using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// A table of results (or of the reinforcement) that the data service makes for a picture
  /// state (IFrameDataProviderDAL.ResultsTable, ReinforcementTable).
  /// </summary>
  [DataContract]
  public class ResultsTableClass {
  }
}
