using ConModeler.Data;
using SyneLin.Common;
using System;
using Unity;

namespace ConModeler
{
    /// <summary>
    /// A data and business logic provider model of the calculation services.
    /// </summary>
    public class DalMainModel : DalModel<ConDataContract, IWsService, IDataProvider<ConDataContract>>, IDalModel<ConDataContract>, IWsServiceCallback
    {
        /// <summary>
        /// Adapts the generic DAL model to IWsService by forwarding each Begin/End pair unchanged.
        /// </summary>
        public DalMainModel(IUnityContainer container) : base(container)
        {
        }

        /// <summary>
        /// Each opened service pipe gets its own ConDataProviderDAL.
        /// </summary>
        protected override IDataProvider<ConDataContract> CreateProviderDAL(IWsPipe service)
        {
            return new ConDataProviderDAL(service);
        }

        protected override void BeginOpenService(IWsService service, byte[] initData, AsyncCallback callback)
        {
            // State is passed as null, so completion data must come from the callback's result.
            service.BeginOpenService(initData, callback, null);
        }

        protected override byte[] EndOpenService(IWsService service, IAsyncResult result)
        {
            return service.EndOpenService(result);
        }

        protected override void BeginCloseService(IWsService service, AsyncCallback callback)
        {
            service.BeginCloseService(callback, null);
        }

        protected override bool EndCloseService(IWsService service, IAsyncResult result)
        {
            return service.EndCloseService(result);
        }

        /// <summary>
        /// The interface guid and method name pick the remote method; parameters are already
        /// serialized into byte arrays.
        /// </summary>
        protected override void BeginAction(IWsService service, Guid _interface, string name, string method, byte[][] _params, AsyncCallback callback)
        {
            service.BeginAction(_interface, name, method, _params, callback, null);
        }

        protected override bool EndAction(IWsService service, IAsyncResult result)
        {
            return service.EndAction(result);
        }

        protected override void BeginFunction(IWsService service, Guid _interface, string name, string method, byte[][] _params, AsyncCallback callback)
        {
            service.BeginFunction(_interface, name, method, _params, callback, null);
        }

        protected override byte[] EndFunction(IWsService service, IAsyncResult result)
        {
            return service.EndFunction(result);
        }

        protected override void BeginCancel(IWsService service, AsyncCallback callback)
        {
            service.BeginCancel(callback, null);
        }

        protected override bool EndCancel(IWsService service, IAsyncResult result)
        {
            return service.EndCancel(result);
        }

        /// <summary>
        /// Lookup is by name only, so the name must match what the service registered.
        /// </summary>
        protected override I ResolveInterface<I>(IWsService service, string name)
        {
            return service.ResolveInterface<I>(name);
        }
    }
}
