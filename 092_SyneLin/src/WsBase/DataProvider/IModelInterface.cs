using CI.SceneDrw2D;
using CI.Common;
using SyneLin;
using GALVENO.Services.Common;
using System;
using System.Linq;
using System.ServiceModel;

namespace SyneLin.WsBase.DataProvider
{
  /// <summary>
  /// synchronize: Idea and outer app
  /// </summary>
  /// <typeparam name="D">model data</typeparam>
  /// <typeparam name="S">drawing setup</typeparam>
  public interface IModelSynchronizer<D, S>
    where D : class
  {
    /// <summary>
    /// synchronize for WS -> Idea
    /// </summary>
    /// <param name="wsModel"></param>
    /// <param name="ideaProject"></param>
    /// <param name="message"></param>
    /// <returns></returns>
    bool UpdateIdeaProject(IModelProvider<D, S> wsModel, IIdeaProject ideaProject, out string message);

    /// <summary>
    /// synchronize for Idea -> WS
    /// </summary>
    /// <param name="serviceInputParam"></param>
    /// <param name="wsModel"></param>
    /// <returns></returns>
    bool UpdateWsModelData(IServiceInputParam serviceInputParam, IModelProvider<D, S> wsModel);

    /// <summary>
    /// check possible connection from UI (Ws -> Idea)
    /// </summary>
    /// <param name="wsModel"></param>
    /// <param name="ideaProject"></param>
    /// <param name="message"></param>
    /// <param name="askContinue">true: continue for WS - > Idea</param>
    /// <returns>possible connection WS -> Idea</returns>
    bool CheckIdeaProject(IModelProvider<D, S> wsModel, IIdeaProject ideaProject, out string message, out bool askContinue);
  }

  /// <summary>
  /// Implementations own any resources held for the model, so callers dispose an IModel when they
  /// are finished with it.
  /// </summary>
  public interface IModel<D> : IDisposable
    where D : class
  {
    /// <summary>
    /// Restricted to reference types, so this property can hold null before a project is created or
    /// loaded.
    /// </summary>
    D Data { get; set; }

    /// <summary>
    /// to create model
    /// </summary>
    void CreateNewProject(string param, D data);

    /// <summary>
    /// class name of data model
    /// </summary>
    /// <returns></returns>
    string GetModelTypeName();
  }
}
