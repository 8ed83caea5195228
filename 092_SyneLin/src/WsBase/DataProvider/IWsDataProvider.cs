using CI.SceneDrw2D;
using CI.Common;
using SyneLin;
using SyneLin.Common;
using SyneLin.WsBasicTypes;
using SyneLin.WsCommon;
using SyneLin.WsLib;
using System.Linq;
using System.ServiceModel;

namespace SyneLin.WsBase.DataProvider
{
  /// <summary>
  /// interface to services for working with a project related to a data model
  /// </summary>
  [WsServiceInterface()]
  public interface IWsDataProvider<D, S> : IWsDataProviderBase<D>
    where D : class
  {
    /// <summary>
    /// Get picture from project
    /// </summary>
    /// <param name="width"></param>
    /// <param name="height"></param>
    /// <returns></returns>
    [WsServiceMethod()]
    byte[] GetPicture(D data, S drawingSetup, IntParam width, IntParam height);

    /// <summary>
    /// Get scene2D from data
    /// </summary>
    /// <param name="drawingSetup">clone of setup at a time of calling</param>
    /// <returns></returns>
    Scene2D[] GetScene2D(D data, S drawingSetup);

    /// <summary>
    /// Update model data from GWA
    /// Return updated file name
    /// </summary>
    /// <returns></returns>
    [WsServiceMethod()]
    StringParam UpdateModelerData(D data);

    /// <summary>
    /// Calculate from this thread!
    /// </summary>
    [WsServiceMethod()]
    CalculationEventData GoCalculate();

    /// <summary>
    /// Check if the project is synchronized
    /// </summary>
    /// <param name="synchronize"></param>
    /// <returns></returns>
    [WsServiceMethod()]
    SynchronizeEventData CheckProjectSynchronize(BoolParam synchronize);

    /// <summary>
    /// when the project synchronized after GWA receive, or check
    /// </summary>
    /// <returns>repared data</returns>
    [WsServiceMethod()]
    D SyncWithCheckProject();

    /// <summary>
    /// Registers a plugin with a project
    /// </summary>
    /// <param name="projectInfo">a project identification</param>
    /// <returns>success or failure</returns>
    [WsServiceMethod()]
    BoolParam RegistrePlugins(ProjectInfo projectInfo);
    /// <summary>
    /// Return an usefull stream for data
    /// </summary>
    /// <param name="data"></param>
    /// <param name="id"></param>
    /// <returns></returns>
    [WsServiceMethod()]
    byte[] GetStream(StringParam id, byte[] data);
  }
}
