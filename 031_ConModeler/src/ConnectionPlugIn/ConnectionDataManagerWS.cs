/*
 * Holds one ConnectionDataManagerData on the server side and exposes it through IConnectionIO.
 * ReadData returns the current contract, and CommitData replaces both the contract and its
 * recorder info. IsChanged is set when the manager is constructed and cleared by CommitData or by
 * the provider's InitializeWS when it is called with null.
 */
using System;
using SyneLin.WsLib;
using SyneLin.WsLibCssService;
using SyneLin.Common;
using SyneLin.WsBasicTypes;
using SyneLin.Paths;
using SyneLin.Connections.Data;
using SyneLin.Connections.Controls;
using SyneLin.Connections.Exceptions;
using SyneLin.Connections.Model;
using SyneLin.Connections.Data.Helpers;
using SyneLin.Connections;
using Unity;
using KappaControl.Connection.ConnectionData;
using SyneLin.OpenModel.Connection;
using CI.ApplicationSettings.PreDesign;
using SyneLin.ConnectionBuilder;
using KappaControl.ConnectionConHelper;
using SyneLin.WsPerformCode;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// Server side
  /// </summary>
  public class ConnectionDataManagerWS : IConnectionIO
  {
    private ConnectionDataManagerData myData;
    public ConnectionDataManagerWS(IUnityContainer container, ConnectionDataManagerData data)
    {
      myData = data;
      IsChanged = true;
    }

    public ConnectionDataManagerData ResultData
    {
      get => myData;
    }

    public ConnectionDataContract ReadData()
    {
      return myData.Data;
    }

    /// <summary>
    /// Always returns true. The objects passed in are stored by reference, so ResultData afterwards
    /// returns exactly these objects.
    /// </summary>
    public bool CommitData(ConnectionDataContract newData, WsDataRecorderInfo changeInfo)
    {
      myData.Data = newData;
      myData.RecorderInfo = changeInfo;
      IsChanged = false;
      return true;
    }

    /// <summary>
    /// Read through the stored header on every access, so it follows the most recently committed
    /// data.
    /// </summary>
    public Guid ConnectionID { get => myData.Data.HeaderData.ConnectionID; }
    public bool IsChanged { get; set; }
  }
}
