using System;
using System.Linq;
using System.ServiceModel;

namespace SyneLin.WsBase.DataProvider
{
  /// <summary>
  /// interface to services to get and save projects to cloud storages
  /// </summary>
  [ServiceContract(SessionMode = SessionMode.Required)]
  public interface IProjFromCloudStorage<D>
  {
    /// <summary>
    /// Saving project to project storage
    /// </summary>
    /// <param name="projDescription">project description</param>
    /// <param name="callback"></param>
    /// <param name="asyncState"></param>
    /// <returns></returns>
    [OperationContract(AsyncPattern = true)]
    [FaultContract(typeof(ServiceException))]
    IAsyncResult BeginSaveAsToStorage(string projDescription,
      AsyncCallback callback, object asyncState);
    /// <summary>
    /// Pairs with BeginSaveAsToStorage and receives the IAsyncResult that the begin call returned.
    /// A ServiceException fault declared on the operation reaches the caller here.
    /// </summary>
    string EndSaveAsToStorage(IAsyncResult result);

    /// <summary>
    /// Saving project to storage
    /// </summary>
    /// <param name="callback"></param>
    /// <param name="asyncState"></param>
    /// <returns></returns>
    [OperationContract(AsyncPattern = true)]
    [FaultContract(typeof(ServiceException))]
    IAsyncResult BeginSaveToStorage(AsyncCallback callback, object asyncState);
    /// <summary>
    /// Pairs with BeginSaveToStorage. Unlike the save-as call, it takes no description, so it works
    /// on the project already held by the session.
    /// </summary>
    string EndSaveToStorage(IAsyncResult result);

    /// <summary>
    /// open project data from storage and create project
    /// </summary>
    /// <param name="token"></param>
    /// <param name="projId"></param>
    /// <param name="callback"></param>
    /// <param name="asyncState"></param>
    /// <returns></returns>
    [OperationContract(AsyncPattern = true)]
    [FaultContract(typeof(ServiceException))]
    IAsyncResult BeginOpenFormStorage(byte[] token, string projId,
      AsyncCallback callback, object asyncState);
    /// <summary>
    /// Returns the project data created from storage. The contract requires a session, so this call
    /// and later saves go to the same service instance.
    /// </summary>
    D EndOpenFormStorage(IAsyncResult result);

    /// <summary>
    /// start new project
    /// </summary>
    /// <param name="token"></param>
    /// <param name="defaultProjData"></param>
    /// <param name="callback"></param>
    /// <param name="asyncState"></param>
    /// <returns></returns>
    [OperationContract(AsyncPattern = true)]
    [FaultContract(typeof(ServiceException))]
    IAsyncResult BeginCreateInStorage(byte[] token, D defaultProjData,
      AsyncCallback callback, object asyncState);
    /// <summary>
    /// Receives the default data passed to BeginCreateInStorage and returns the data of the project
    /// it created.
    /// </summary>
    D EndCreateInStorage(IAsyncResult result);
  }
}
