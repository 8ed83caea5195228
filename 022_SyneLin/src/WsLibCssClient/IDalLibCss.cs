using System;
using System.Collections.Generic;

using CI.SceneDrw2D;

using SyneLin.WsLib;
using SyneLin.WsLibCssService;

namespace SyneLin.WsLibCssClient
{
  /// <summary>
  /// ICssUserLibrary render/callback data access interface
  /// </summary>
  public interface IDalLibCss : IDalLibModel, IDisposable
  {
    /// <summary>
    /// This is a low-level method for getting Scene2D mainly for debug and test purposes
    /// </summary>
    /// <param name="materialDb"></param>
    /// <param name="callBack"></param>
    void GetScene2D(IList<MaterialData> materialDb, Action<Scene2D> callBack);

    /// <summary>
    /// Get all cross section shape characteristics.
    /// </summary>
    /// <returns>ShapeChar</returns>
    CI.Geometry2D.ICssCharacteristics GetCssCharacteristics(IList<MaterialData> materialDb);

    /// <summary>
    /// The picture of the library item <paramref name="libItem"/> as it is open now.
    /// </summary>
    void GetPicture(Guid libItem, Action<Scene2D> callBack);
  }
}
