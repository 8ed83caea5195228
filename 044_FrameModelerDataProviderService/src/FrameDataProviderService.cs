using System.Collections.Generic;
using FrameModeler.DataProviderService.Data;
using SyneLin;
using SyneLin.Common;
using SyneLin.WsBase;
using SyneLin.WsBase.DataProvider;
using SyneLin.WsLib;

namespace FrameModeler.DataProviderService {
  /// <summary>
  /// The frame modeler's data provider service, run in the program's own process (the desktop
  /// service): the Ws data provider over the frame model, with the open model's import beside it.
  /// </summary>
  public class FrameDataProviderService : WsDataProvider<FrameData, FramePictureStatusData, FrameModel>, IFrameDataProvider {
    public FrameDataProviderService(IWsServiceCallback callback, IIdeaProject ideaProject = null)
      : base(callback, ideaProject) {
    }

    /// <summary>The service's model of the open project.</summary>
    public FrameModel Model => myModel;

    protected override FrameModel CreateNewModel() {
      return new FrameModel(() => ServiceInputParam);
    }

    protected override WsServiceContainer InitializeContainer() {
      WsServiceContainer container = base.InitializeContainer();
      container.RegisterWsServiceInstance<IFrameDataProvider>(this);
      container.RegisterWsServiceInstance<IConvertor_IOM_FrameData>(new Convertor_IOM_FrameData());
      return container;
    }

    /// <summary>The frame registers no plug-ins of its own; it answers whether a project is open.</summary>
    public override BoolParam RegistrePlugins(ProjectInfo projectInfo) {
      return new BoolParam { Value = myModel?.Data != null };
    }

    // The results tables are made from the analysis's results, which the solver's stand-in never
    // gives back (FrameModel.GoCalculate): there is no table to give.
    public ResultsTableClass ResultsTable(FramePictureStatusData status) {
      return null;
    }

    public ResultsTableClass ReinforcementTable(FramePictureStatusData status) {
      return null;
    }

    // What the service tells of the analysis and structural models and the ids it reserves are
    // made by the frame's analysis model (FrameModeler.GlobalSolution), which is in no file: the
    // assignments come back as they were given, the information and the ids are empty.
    public AnalysisModelInfoData AnalysisModelInfo(AnalysisModelInfoData assignments) {
      return assignments;
    }

    public StructuralModelInfoData StructuralModelInfo() {
      return new StructuralModelInfoData();
    }

    public List<int> GetReservedId(ReservedIdData request) {
      return new List<int>();
    }
  }
}
