/*
 * Wraps a service of type T reached through an IWsPipe and keeps the state of one opened library
 * item: its id and a local copy of its latest data. OpenLibItem stores the returned id and a clone
 * of the initial data. Validate replaces that copy when the result carries data. GetScene2D builds
 * from the stored id and copy, and CloseLibItem clears both. Most requests first check the id and,
 * when no item is open and a callback is given, answer null or false without calling the service.
 * Results reach the caller only through callbacks handed to the pipe's Invoke or ResolveInterface.
 */
using CI.BasicTypes;
using CI.Common;
using CI.SceneDrw2D;
using SyneLin.WsBase;
using SyneLin.WsCommon;
using System;
using System.Windows.Media.Imaging;
using SyneLin.Common;
using SyneLin.Controls;

namespace SyneLin.WsLib.PlugIn
{
  /// <summary>
  /// This class represent protocol to WsLib
  /// All classes containing WsLib should inherit this class
  /// </summary>
  public class DalWsLib<T>:
      SyneLin.WsLib.IDalLibModel, IDisposable
      where T:class, IWsLib
  {

    protected IWsPipe myService;
    protected string myInstance;
    /// <summary>
    /// Id of the opened item, where Guid.Empty means none is open; every request guard tests this
    /// value.
    /// </summary>
    protected Guid myLibID;
    /// <summary>
    /// Latest item data, set on open and after a validate that returns data; GetScene2D passes it
    /// to the service.
    /// </summary>
    protected LibItemData myActualData;

    public DalWsLib(IWsPipe service, string instance = null)
    {
      myService = service;
            myInstance = instance;
      myLibID = Guid.Empty;
      myActualData = null;
    }

    public void OpenLibItem(byte[] initData, Action<LibItemDefine> callback)
    {
      // State changes only inside the result callback, so myLibID stays empty until the open
      // result arrives.
      myService.Invoke<T, LibItemDefine>(myInstance, "OpenLibItem", new object[] { initData }, ret =>
      {
        if (ret != null)
        {
          myLibID = ret.ItemId;
          myActualData = ret.InitData.Clone();
        }

        if (callback != null)
        {
          callback.Invoke(ret);
        }
      });
    }

    public void CloseLibItem(Action<bool> callback)
    {
      // With no open item and a callback present, reports false without contacting the service.
      if (myLibID == Guid.Empty && callback != null)
      {
        callback.Invoke(false);
        return;
      }

      myService.Invoke<T>(myInstance, "CloseLibItem", new object[] { new GuidParam() { Value = myLibID } }, () =>
      {
        // Reset happens only after the close call returns, which puts later requests back into the
        // "nothing open" guard.
        myLibID = Guid.Empty;
        myActualData = null;
        if (callback != null)
        {
          callback.Invoke(true);
        }
      });
    }

    public void Validate(bool initial, LibItemData data, Action<ValidateResult> callback)
    {
      if (myLibID == Guid.Empty && callback != null) { callback.Invoke(null); return; }

      myService.Invoke<T, ValidateResult>(myInstance, "Validate", new object[] { new GuidParam() { Value = myLibID }, new BoolParam() { Value = initial }, data }, ret =>
      {
        // A result without ResData leaves the previously stored copy in place.
        if (ret != null && ret.ResData != null)
        {
          myActualData = ret.ResData.Clone();
        }

        if (callback != null) callback.Invoke(ret);
      });

    }

    public virtual void AddLibItemIntoMprl(LibItemData data, Action<object> callBack, object additionalData)
    {
      throw new NotImplementedException();
    }

    public void GetScene2D(Action<Scene2D> callback)
    {
      if (myLibID == Guid.Empty && callback != null) { callback.Invoke(null); return; }

      // ResolveInterface hands the T implementation to the lambda, which calls it directly rather
      // than through a named operation.
      myService.ResolveInterface<T>(i =>
      {
        Scene2D retVal = i.GetScene2D(myLibID, myActualData);

        if (callback != null) callback.Invoke(retVal);
      });
    }

    public void GetHelpPicture(Action<BitmapImage> callback)
    {
      if (myLibID == Guid.Empty && callback != null) { callback.Invoke(null); return; }

      myService.ResolveInterface<T>(i =>
      {
        BitmapImage retVal = i.GetHelpImage(myLibID);
        if (callback != null)
        {
          callback.Invoke(retVal);
        }
      });
    }

    #region IDisposable Members

    public void Dispose()
    {
      // Closes only an opened item and passes no callback.
      if (myLibID != Guid.Empty)
      {
        CloseLibItem(null);
      }
    }
    #endregion

    public void CreateInfoReport<S>(S setup, Action<Uri> callback) where S : class
    {
      if (myLibID == Guid.Empty && callback != null) { callback.Invoke(null); return; }

      // The setup is serialized to binary by DataSerializer, and nameof makes the operation name
      // "CreateInfoReport".
      myService.Invoke<T, DocumentIdentifierData>(myInstance, nameof(CreateInfoReport), new object[] { new GuidParam { Value = myLibID }, DataSerializer<S>.WriteBIN(setup) }, ret =>
      {
        Uri retVal = null;
        // A missing result or Url yields a null Uri; a malformed Url string makes the Uri
        // constructor throw.
        if (ret != null && ret.Url != null)
        {
          retVal = new Uri(ret.Url);
        }

        if (callback != null) callback.Invoke(retVal);
      });
    }
  }
}
