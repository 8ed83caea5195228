/*
 * Binds the generic DalModel base to the IWsService contract for MainDataContract. Every Begin/End
 * override forwards its arguments unchanged to the same-named asynchronous pair on the service it
 * is handed, and always passes null as the async state, so the caller hears back only through the
 * AsyncCallback. The matching End override must then be given the IAsyncResult from that callback
 * to get the reply bytes or the success flag. CreateProviderDAL supplies the typed provider built
 * over a pipe.
 */
using DRDModeler.Data;
using System;
using SyneLin.Common;
using System.Windows;
using Unity;

namespace DRDModeler
{
  public class DalMainModel : DalModel<MainDataContract, IWsService
            , IDataProvider<MainDataContract>>,
        IDalModel<MainDataContract>, IWsServiceCallback
  {
    #region Constructors
    public DalMainModel(IUnityContainer container)
      : base(container)
    {
    }
    #endregion

    /// <summary>
    /// Each call returns a new MainDataProviderDAL over the given pipe, and nothing is cached here.
    /// </summary>
    protected override IDataProvider<MainDataContract> CreateProviderDAL(IWsPipe service)
    {
      return new MainDataProviderDAL(service);
    }

    #region Methods
    protected override void BeginOpenService(IWsService service,
            byte[] initData, AsyncCallback callback)
    {
      // The same IAsyncResult is handed to callback, which is where the paired EndOpenService
      // picks it up.
      var result = service.BeginOpenService(initData, callback, null);
    }

    protected override byte[] EndOpenService(IWsService service,
            IAsyncResult result)
    {
      return service.EndOpenService(result);
    }

    protected override void BeginCloseService(IWsService service,
            AsyncCallback callback)
    {
      var result = service.BeginCloseService(callback, null);
    }

    protected override bool EndCloseService(IWsService service,
            IAsyncResult result)
    {
      return service.EndCloseService(result);
    }

    protected override void BeginAction(IWsService service, Guid _interface,
            string name, string method, byte[][] _params,
            AsyncCallback callback)
    {
      var result = service.BeginAction(_interface,
                name, method, _params, callback, null);
    }

    protected override bool EndAction(IWsService service,
            IAsyncResult result)
    {
      return service.EndAction(result);
    }

    protected override void BeginFunction(IWsService service, Guid _interface,
            string name, string method, byte[][] _params,
            AsyncCallback callback)
    {
      var result = service.BeginFunction(_interface,
                name, method, _params, callback, null);
    }

    protected override byte[] EndFunction(IWsService service,
            IAsyncResult result)
    {
      return service.EndFunction(result);
    }

    protected override void BeginCancel(IWsService service,
            AsyncCallback callback)
    {
      var result = service.BeginCancel(callback, null);
    }

    protected override bool EndCancel(IWsService service,
            IAsyncResult result)
    {
      return service.EndCancel(result);
    }

    /// <summary>
    /// Resolution by name is left wholly to the service, and no lookup or caching happens at this
    /// layer.
    /// </summary>
    protected override I ResolveInterface<I>(IWsService service, string name)
    {
      return service.ResolveInterface<I>(name);
    }
    #endregion
  }
}
