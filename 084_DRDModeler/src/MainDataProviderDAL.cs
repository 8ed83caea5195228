/*
 * Exposes the remote IMainDataService operations as callback-style methods for MainDataContract.
 * Most methods call myService.Invoke with the service method name as a string, an argument array
 * in which string inputs travel wrapped in StringParam, and a continuation that unwraps the reply.
 * A null reply reaches the callback as null. A null callback means the call is still made but its
 * result is dropped. GetActualDataContract instead resolves the interface and calls it directly.
 */
using DRDModeler.Data;
using System;
using SyneLin.Common;
using SyneLin.WsLib;
using DRDModeler.DataProviderService;
using System.Windows;

namespace DRDModeler
{
  public class MainDataProviderDAL : DataProviderDAL<MainDataContract, IMainDataService>, IDataProvider<MainDataContract>
  {
    #region Constructors
    public MainDataProviderDAL(IWsPipe service)
      : base(service)
    {
    }
    #endregion
    #region Methods
    /// <summary>
    /// The reply reaches the callback as the CalculateAllResult object itself, not unwrapped like
    /// the replies of the string-returning methods.
    /// </summary>
    public void CalculateAll(
        Action<CalculateAllResult> callback)
    {
      myService.Invoke<
            DRDModeler.DataProviderService.IMainDataService
           ,DRDModeler.Data.CalculateAllResult>
                (null, "CalculateAll",
        new object[] { },
        ret => {
          if (callback != null)
            callback(ret != null ? ret : null);
        });
    }

    public void GetEasyProtocol(Action<string> callback)
    {
      myService.Invoke<
            DRDModeler.DataProviderService.IMainDataService
           ,StringParam>
                (null, "GetEasyProtocol",
        new object[] { },
        ret => {
          if (callback != null)
            callback(ret != null ? ret.Value : null);
        });
    }

    public void GetResultData(Action<string> callback)
    {
      myService.Invoke<
            DRDModeler.DataProviderService.IMainDataService
           ,StringParam>
                (null, "GetResultData",
        new object[] { },
        ret => {
          if (callback != null)
            callback(ret != null ? ret.Value : null);
        });
    }

    /// <summary>
    /// The template string is sent as the single argument, boxed in a StringParam, and the callback
    /// receives the reply's Value.
    /// </summary>
    public void ApplyJsonParams(string template, Action<string> callback)
    {
      myService.Invoke<
            DRDModeler.DataProviderService.IMainDataService
           , StringParam>
                (null, "ApplyJsonParams",
        new object[] {
                  new StringParam() { Value = template }
        },
        ret => {
          if (callback != null)
            callback(ret != null ? ret.Value : null);
        });
    }

    public void GetActualDataContract(Action<DRDModeler.DRDPlugIn.DRDDataContract> callback)
    {
      // Unlike the other methods, this one calls the resolved proxy inside the continuation, with
      // no method-name string.
      myService.ResolveInterface<DRDModeler.DataProviderService.IMainDataService>(i =>
      {
        var ret = i.GetActualDataContract();
        if (callback != null)
          callback(ret != null ? ret : null);
      }, null);
    }

    public void SaveXlsResults(string path, Action<string> callback)
    {
      myService.Invoke<
            DRDModeler.DataProviderService.IMainDataService
           , StringParam>
                (null, "SaveXlsResults",
        new object[] {
                  new StringParam() { Value = path }
        },
        ret => {
          if (callback != null)
            callback(ret != null ? ret.Value : null);
        });
    }
    #endregion
  }
}
