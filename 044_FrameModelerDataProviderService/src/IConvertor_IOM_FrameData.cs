using FrameModeler.DataProviderService.Data;
using SyneLin.Common;
using SyneLin.WsLib;

namespace FrameModeler.DataProviderService {
  /// <summary>
  /// The data service's import of an open model (IOM, its XML) into frame data for one of the
  /// frame modeler's programs (SharedAppData.SubApp).
  /// </summary>
  [WsServiceInterface]
  public interface IConvertor_IOM_FrameData {
    [WsServiceMethod]
    IOMtoFrameDataResult IOMtoFrameData(byte[] data, StringParam subApp);
  }
}
