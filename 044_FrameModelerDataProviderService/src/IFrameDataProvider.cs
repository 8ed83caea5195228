using FrameModeler.DataProviderService.Data;
using SyneLin.Common;
using SyneLin.WsBase.DataProvider;

namespace FrameModeler.DataProviderService {
  /// <summary>
  /// The frame modeler's data provider service, as its data model reaches it.
  /// </summary>
  [WsServiceInterface]
  public interface IFrameDataProvider : IWsDataProvider<FrameData, FramePictureStatusData> {
  }
}
