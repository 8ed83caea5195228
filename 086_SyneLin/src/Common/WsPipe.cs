using System;
using System.Diagnostics;
using System.Linq;
using System.Threading;
using System.Windows;
using System.Windows.Threading;
using Unity;

namespace SyneLin.Common
{
    /// <summary>
    /// Client side of a Ws service (DP): gets the service (from the provider that
    /// <see cref="InitializeServiceProvider"/> sets, or the derived pipe's own way), opens and
    /// closes it, and calls its interfaces' methods through <see cref="IWsService"/> with the
    /// parameters written by <see cref="DataSerializer"/>. A derived pipe may call the service
    /// another way by overriding the Begin/End methods. Results come back through CallbackAsync,
    /// on the UI dispatcher when there is one; failures go to GoException.
    /// </summary>
    public abstract class WsPipe<DP> : IWsPipe, IDisposable where DP : class
    {
        protected DP myService;
        private Func<DP> myServiceProvider;

        protected WsPipe(IUnityContainer container)
        {
            Container = container;
        }

        public IUnityContainer Container { get; set; }

        protected void InitializeServiceProvider(Func<DP> provider)
        {
            myServiceProvider = provider;
        }

        /// <summary>Hands the service to the callback, creating it on first use.</summary>
        protected virtual void GetService(Action<DP> callback)
        {
            if (myService == null && myServiceProvider != null)
                myService = myServiceProvider();
            callback(myService);
        }

        public object GetService()
        {
            DP service = null;
            GetService(s => service = s);
            return service;
        }

        #region service calls
        protected virtual void BeginOpenService(DP service, byte[] initData, AsyncCallback callback) => Ws(service).BeginOpenService(initData, callback, null);

        protected virtual byte[] EndOpenService(DP service, IAsyncResult result) => Ws(service).EndOpenService(result);

        protected virtual void BeginCloseService(DP service, AsyncCallback callback) => Ws(service).BeginCloseService(callback, null);

        protected virtual bool EndCloseService(DP service, IAsyncResult result) => Ws(service).EndCloseService(result);

        protected virtual void BeginAction(DP service, Guid _interface, string name, string method, byte[][] _params, AsyncCallback callback) => Ws(service).BeginAction(_interface, name, method, _params, callback, null);

        protected virtual bool EndAction(DP service, IAsyncResult result) => Ws(service).EndAction(result);

        protected virtual void BeginFunction(DP service, Guid _interface, string name, string method, byte[][] _params, AsyncCallback callback) => Ws(service).BeginFunction(_interface, name, method, _params, callback, null);

        protected virtual byte[] EndFunction(DP service, IAsyncResult result) => Ws(service).EndFunction(result);

        protected virtual void BeginCancel(DP service, AsyncCallback callback) => Ws(service).BeginCancel(callback, null);

        protected virtual bool EndCancel(DP service, IAsyncResult result) => Ws(service).EndCancel(result);

        protected virtual I ResolveInterface<I>(DP service, string name) where I : class => Ws(service).ResolveInterface<I>(name);

        private static IWsService Ws(DP service) => (IWsService)service;
        #endregion

        #region open / close
        /// <summary>Opens the service with the init data; the callback gets the data it returns.</summary>
        protected void OpenService<T, R>(T initData, Action<R> callback)
        {
            GetService(service => BeginOpenService(service, DataSerializer<T>.WriteBIN(initData), result =>
            {
                R data = DataSerializer<R>.ReadBIN(EndOpenService(service, result));
                callback(data);
            }));
        }

        /// <summary>Opens the service and waits for the data it returns.</summary>
        protected R OpenService<T, R>(T initData)
        {
            R data = default(R);
            using (var done = new ManualResetEvent(false))
            {
                OpenService<T, R>(initData, r => { data = r; done.Set(); });
                done.WaitOne();
            }
            return data;
        }

        protected void CloseService(Action callback)
        {
            GetService(service =>
            {
                if (service == null)
                {
                    callback?.Invoke();
                    return;
                }
                BeginCloseService(service, result =>
                {
                    EndCloseService(service, result);
                    callback?.Invoke();
                });
            });
        }

        protected void CloseService()
        {
            using (var done = new ManualResetEvent(false))
            {
                CloseService(() => done.Set());
                done.WaitOne();
            }
        }

        public void Cancel()
        {
            GetService(service => BeginCancel(service, result => EndCancel(service, result)));
        }
        #endregion

        #region IWsPipe
        public void Invoke<I>(string instance, string method, object[] parameters, Action callback)
        {
            GetService(service =>
            {
                try
                {
                    BeginAction(service, WsServiceContainer.InterfaceId(typeof(I)), instance, method, Serialize(parameters), result =>
                    {
                        bool done = EndAction(service, result);
                        if (done && callback != null)
                            CallbackAsync(callback);
                    });
                }
                catch (Exception ex)
                {
                    GoException(method, ex);
                }
            });
        }

        public void Invoke<I, R>(string instance, string method, object[] parameters, Action<R> callback)
        {
            GetService(service =>
            {
                try
                {
                    BeginFunction(service, WsServiceContainer.InterfaceId(typeof(I)), instance, method, Serialize(parameters), result =>
                    {
                        byte[] data = EndFunction(service, result);
                        R ret = typeof(R) == typeof(byte[]) ? (R)(object)data : DataSerializer<R>.ReadBIN(data);
                        if (callback != null)
                            CallbackAsync(() => callback(ret));
                    });
                }
                catch (Exception ex)
                {
                    GoException(method, ex);
                }
            });
        }

        public void ResolveInterface<I>(Action<I> callback, string name = null) where I : class
        {
            GetService(service => callback(ResolveInterface<I>(service, name)));
        }

        public void ProgressDialog(string title, string message, bool wait, Action<Dispatcher, Action> work)
        {
            Dispatcher dispatcher = Application.Current?.Dispatcher ?? Dispatcher.CurrentDispatcher;
            DispatcherFrame frame = wait ? new DispatcherFrame() : null;
            bool closed = false;
            ProgressHeader(title);
            ProgressMessage(0, message);
            work(dispatcher, () =>
            {
                closed = true;
                ProgressMessage(100, message);
                if (frame != null)
                    frame.Continue = false;
            });
            if (frame != null && !closed)
                Dispatcher.PushFrame(frame);
        }

        private static byte[][] Serialize(object[] parameters)
        {
            return (parameters ?? new object[0]).Select(p => p as byte[] ?? DataSerializer.WriteBIN(p, p?.GetType())).ToArray();
        }
        #endregion

        /// <summary>Runs the action on the UI dispatcher when there is one, else at once.</summary>
        protected void CallbackAsync(Action action)
        {
            Application application = Application.Current;
            if (application != null && !application.Dispatcher.CheckAccess())
                application.Dispatcher.BeginInvoke(action);
            else
                action();
        }

        #region callback from the service
        public void ExceptionMessage(string function, string message)
        {
            GoException(string.IsNullOrEmpty(function) ? message : function + " : " + message);
        }

        public virtual void ProgressMessage(double percent, string message)
        {
            Trace.TraceInformation("{0} {1:0}%", message, percent);
        }

        public virtual void ProgressMessage(double percent, string message, string iteration)
        {
            Trace.TraceInformation("{0} {1:0}% {2}", message, percent, iteration);
        }

        public virtual void ProgressHeader(string header)
        {
            Trace.TraceInformation(header);
        }

        /// <summary>Tells the user of a failure.</summary>
        protected virtual void GoException(string msg)
        {
            Trace.TraceError(msg);
        }

        protected virtual void GoException(string function, Exception ex)
        {
            GoException(function + " : " + ex.Message);
        }
        #endregion

        public virtual void Dispose()
        {
            (myService as IDisposable)?.Dispose();
            myService = null;
        }
    }
}
