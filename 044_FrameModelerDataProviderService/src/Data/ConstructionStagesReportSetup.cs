using System.Collections.Generic;
using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data {
  /// <summary>
  /// Report settings of one construction stage, kept by the stage's id in ReportSetupData.
  /// </summary>
  [DataContract]
  public class ConstructionStagesReportSetup {
    /// <summary>
    /// Copies the dictionary and each stage's settings, so that the copy may be changed without
    /// affecting the source.
    /// </summary>
    public static Dictionary<int, ConstructionStagesReportSetup> Copy(Dictionary<int, ConstructionStagesReportSetup> from) {
      var to = new Dictionary<int, ConstructionStagesReportSetup>();
      foreach (var item in from) {
        to.Add(item.Key, item.Value == null ? null : (ConstructionStagesReportSetup)item.Value.MemberwiseClone());
      }
      return to;
    }
  }
}
