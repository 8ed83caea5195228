using System.Collections.Generic;
using FrameModeler.DataProviderService.Data;
using SyneLin.Common;
using SyneLin.WsBase.DataProvider;

namespace FrameModeler.DataProviderService {
  /// <summary>
  /// The frame modeler's data provider service, as its data model reaches it.
  /// </summary>
  [WsServiceInterface]
  public interface IFrameDataProvider : IWsDataProvider<FrameData, FramePictureStatusData> {
    /// <summary>The results table of the status (null: the project holds no results).</summary>
    [WsServiceMethod]
    ResultsTableClass ResultsTable(FramePictureStatusData status);

    /// <summary>The reinforcement table of the status (null: the project holds no results).</summary>
    [WsServiceMethod]
    ResultsTableClass ReinforcementTable(FramePictureStatusData status);

    /// <summary>What the service tells of the project's analysis model for the assignments.</summary>
    [WsServiceMethod]
    AnalysisModelInfoData AnalysisModelInfo(AnalysisModelInfoData assignments);

    /// <summary>What the service tells of the project's structural model.</summary>
    [WsServiceMethod]
    StructuralModelInfoData StructuralModelInfo();

    /// <summary>The ids that the service reserves for the request.</summary>
    [WsServiceMethod]
    List<int> GetReservedId(ReservedIdData request);
  }
}
