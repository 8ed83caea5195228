/*
 * Carries a connection data contract together with a record of the modification operations
 * performed on it, as one serializable object passed between service and caller. Default builds a
 * new instance from each part's own Default, so every read of it returns a separate object that
 * callers can fill in without affecting other reads.
 */
using System.Runtime.Serialization;
using SyneLin.Common;

namespace ConModeler.ConnectionPlugIn
{
  /// <summary>
  /// Transport object in SVC
  /// </summary>
  [DataContract]
  public class ConnectionDataManagerData
  {
    #region constructors

    public
    ConnectionDataManagerData()
    {
    }

    #endregion

    #region WS data and revision information

    [DataMember]
    public
    ConnectionDataContract
    Data
    {
      get;
      set;
    }

    /// <summary>
    /// Information about performed modification operations
    /// </summary>
    [DataMember]
    public
    WsDataRecorderInfo
    RecorderInfo
    {
      get;
      set;
    }

    #endregion

    public static
    ConnectionDataManagerData
    Default
    {
      get
      {
        ConnectionDataManagerData result = new ConnectionDataManagerData();
        result.Data = ConnectionDataContract.Default;
        result.RecorderInfo = WsDataRecorderInfo.Default;

        return result;
      }
    }
  }
}
