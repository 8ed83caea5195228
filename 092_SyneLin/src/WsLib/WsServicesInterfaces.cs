using System;

using SyneLin.WsLib;
using SyneLin.WsBasicTypes;
using CI.SceneDrw2D;
using System.ServiceModel;
using System.Windows.Media.Imaging;
using SyneLin;

namespace SyneLin.WsLib
{
  /// <summary>
  /// Interface to service processing lib item schema
  /// </summary>
  [ServiceContract(SessionMode = SessionMode.Required)]
  public interface IWsLibBase 
  {
    /**********************************************************/
    /* Open/Close */
    /**********************************************************/
    /// <summary>
    /// Open lib item instance
    /// </summary>
    [OperationContract(AsyncPattern=true)]
    IAsyncResult BeginOpenLibItem(byte[] initData, String culture, AsyncCallback callback, object asyncState);
    /// <summary>
    /// Returns the opened item as bytes. The Guid that later calls pass as idItem comes from this
    /// opened instance.
    /// </summary>
    byte[] EndOpenLibItem(IAsyncResult result);

    /// <summary>
    /// Close lib item instance
    /// </summary>
    [OperationContract(AsyncPattern=true)]
    IAsyncResult BeginCloseLibItem(Guid idItem, AsyncCallback callback, object asyncState);
    /// <summary>
    /// Ends use of the instance that idItem names. Later calls with the same idItem follow the
    /// session's rules for a closed item.
    /// </summary>
    bool EndCloseLibItem(IAsyncResult result);
    
    /**********************************************************/
    /* GetPictures */
    /**********************************************************/
    /// <summary>
    /// Gets the lib item picture for given data
    /// </summary>
    [OperationContract(AsyncPattern=true)]
    IAsyncResult BeginGetPicture(Guid idItem, double pictWidth, double pictHeight,
      AsyncCallback callback, object asyncState);
    /// <summary>
    /// Width and height are passed as doubles here, but the plugin-side IWsLib.GetPicture takes
    /// them as IntParam.
    /// </summary>
    byte[] EndGetPicture(IAsyncResult result);

    /// <summary>
    /// Validate data own for lib item
    /// </summary>
    [OperationContract(AsyncPattern=true)]
    IAsyncResult BeginValidate(Guid idItem, bool initial, byte[] data, String culture, AsyncCallback callback, object asyncState);
    /// <summary>
    /// The initial flag is passed through to the plugin's Validate, so the plugin can tell a first
    /// check apart from later ones.
    /// </summary>
    byte[] EndValidate(IAsyncResult result);
    
    /// <summary>
    /// Return connection
    /// </summary>
    [OperationContract(AsyncPattern=true)]
    IAsyncResult BeginAddLibItemIntoMprl(Guid idItem, byte[] data, String culture, AsyncCallback callback, object asyncState);
    /// <summary>
    /// Returns a plain object, so the caller has to know which runtime type to expect.
    /// </summary>
    object EndAddLibItemIntoMprl(IAsyncResult result);

    /// <summary>
    /// Gets the lib item help picture
    /// </summary>
    [OperationContract(AsyncPattern=true)]
    IAsyncResult BeginGetHelpPicture(Guid idItem, AsyncCallback callback, object asyncState);
    byte[] EndGetHelpPicture(IAsyncResult result);

    /**********************************************************/
    /* Service alive */
    /**********************************************************/
    /// <summary>
    /// Simple method to test that the service is alived with proper protocol
    /// </summary>
    /// <returns></returns>
    [OperationContract(AsyncPattern = true)]
    IAsyncResult BeginPing(AsyncCallback callback, object asyncState);
    /// <summary>
    /// Returns true once the service answers through this contract. A failure to connect shows up
    /// as an exception, not as false.
    /// </summary>
    bool EndPing(IAsyncResult result);
    
    /**********************************************************/
    /* Reports */
    /**********************************************************/
    /// <summary>
    /// Create information indentation report
    /// </summary>
    [OperationContract(AsyncPattern=true)]
    IAsyncResult BeginCreateInfoReport(Guid idItem, byte[] setup,
      AsyncCallback callback, object asyncState);
    /// <summary>
    /// The report comes back as a string built from idItem and the serialized setup bytes.
    /// </summary>
    string EndCreateInfoReport(IAsyncResult result);
  }

  /// <summary>
  /// Callback of lib item service
  /// </summary>
  public interface IWsLibCallback
  {
    /// <summary>
    /// Because the operation is one-way, the service does not wait for the client to handle the
    /// message, and a failure on the client side is not reported back to it.
    /// </summary>
    [OperationContract(IsOneWay = true)]
    void ExceptionMessage(string function, string message);
  }

  /// <summary>
  /// Type of data in define setup settion
  /// </summary>
  public enum SetupItemType
  {
    /// <summary>
    /// NoSet is the explicit zero value, so it is the default for an unset field. The other members
    /// continue from 1 in the order written.
    /// </summary>
    NoSet = 0, 
    /// <summary>Subgroup separator</summary>
    Groupe,
    /// <summary>
    /// Reordering or inserting members shifts their numeric values and breaks any value that has
    /// been stored.
    /// </summary>
    Bool, Int, Double, String,
    BoolDouble,
    ListDouble,
    Enum
  };
}
namespace SyneLin.WsLib.PlugIn
{
  using SyneLin.Common;

  /// <summary>
  /// Interface to lib processing for a concrete item
  /// Must be registered in ServiceConfigurationManager!!!
  /// </summary>
  [System.Runtime.InteropServices.Guid("FFD649BB-8560-4763-B858-9B0E3925AB04")]
  [WsServiceInterface()]
  public interface IWsLib 
  {
    /// <summary>
    /// Open lib item and load it's define from initData
    /// </summary>
    [WsServiceMethod()]
    LibItemDefine OpenLibItem(byte[] initData);
    
    /// <summary>
    /// Close lib item
    /// </summary>
    [WsServiceMethod()]
    void CloseLibItem(GuidParam idItem);

    /// <summary>
    /// Validate data for new lib item
    /// </summary>
    /// <param name="idItem"></param>
    /// <param name="initial"></param>
    /// <param name="data">item data</param>
    /// <returns>validate result data</returns>
    [WsServiceMethod()]
    ValidateResult Validate(GuidParam idItem, BoolParam initial, LibItemData data);
    
    /// <summary>
    /// Gets the lib item picture for given data
    /// </summary>
    [WsServiceMethod()]
    byte[] GetPicture(GuidParam idItem, LibItemData data, IntParam pictWidth, IntParam pictHeight);

    /// <summary>
    /// Gets the lib item help picture
    /// </summary>
    [WsServiceMethod()]
    byte[] GetHelpPicture(GuidParam idItem);

    /// <summary>
    /// Gets the lib item picture for given data
    /// </summary>
    Scene2D GetScene2D(Guid idItem, LibItemData data);

    /// <summary>
    /// Gets the lib item help picture
    /// </summary>
    BitmapImage GetHelpImage(Guid idItem);

    /// <summary>
    /// Create information indentation report
    /// </summary>
    /// <param name="idItem">lib item id</param>
    /// <param name="setup">setup</param>
    /// <returns></returns>
    [WsServiceMethod()]
    StringParam CreateInfoReport(GuidParam idItem, byte[] setup);
  }
}
namespace SyneLin.WsLib.PlugIn
{
  /// <summary>
  /// factory to instance a lib item
  /// </summary>
  public interface IWsLibFactory<T> 
    where T : IWsLibItem
  {
    /// <summary>
    /// Gives the item id from the same initData that is later used to open the item. Equal data is
    /// expected to give the same id.
    /// </summary>
    Guid IdFromInitData(byte[] initData);
    /// <summary>
    /// Builds the item for an id from IdFromInitData. The returned T is IDisposable, so whoever
    /// creates it disposes it.
    /// </summary>
    T CreateType(Guid idItem);
  }
  /// <summary>
  /// interface to processing of lib item extention
  /// </summary>
  public interface IWsLibItem : IDisposable
  {
    /// <summary>
    /// Create define
    /// </summary>
    LibItemDefine CreateDefine();

    /// <summary>
    /// Validate data
    /// </summary>
    /// <param name="data">item data</param>
    /// <returns>validate result</returns>
    ValidateResult Validate(bool initial, LibItemData data);

    /// <summary>
    /// Get picture for data
    /// </summary>
    /// <returns>picture for data</returns>
    Scene2D GetPicture(LibItemData data);
    
    /// <summary>
    /// Get help picture
    /// </summary>
    /// <returns>help picture</returns>
    BitmapImage GetHelpPicture();
  }
}
