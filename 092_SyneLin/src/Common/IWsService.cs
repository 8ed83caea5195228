using System;
using System.ServiceModel;

namespace SyneLin.Common
{
    /// <summary>
    /// A Ws service as its client calls it: open and close, a method of a registered interface
    /// called by the interface's GUID, the instance name and the method name with serialized
    /// parameters (a function returns serialized data, an action success), ping and cancel.
    /// </summary>
    [ServiceContract(SessionMode = SessionMode.Required, CallbackContract = typeof(IWsServiceCallback))]
    public interface IWsService
    {
        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginOpenService(byte[] initData, AsyncCallback callback, object asyncState);

        byte[] EndOpenService(IAsyncResult result);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginCloseService(AsyncCallback callback, object asyncState);

        bool EndCloseService(IAsyncResult result);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginFunction(Guid _interface, string name, string method, byte[][] _params, AsyncCallback callback, object asyncState);

        byte[] EndFunction(IAsyncResult result);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginAction(Guid _interface, string name, string method, byte[][] _params, AsyncCallback callback, object asyncState);

        bool EndAction(IAsyncResult result);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginPing(AsyncCallback callback, object asyncState);

        bool EndPing(IAsyncResult result);

        [OperationContract(AsyncPattern = true)]
        IAsyncResult BeginCancel(AsyncCallback callback, object asyncState);

        bool EndCancel(IAsyncResult result);

        /// <summary>The instance registered in the service under the interface and name.</summary>
        I ResolveInterface<I>(string name = null) where I : class;
    }
}
