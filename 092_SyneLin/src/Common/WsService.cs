/*
 * Hosts one client's service session. The client opens it with serialized init data, then calls
 * interface methods by interface GUID, registration name and method name, passing each argument as
 * a byte blob, and finally closes it. Opening runs the subclass's Initialize, then builds a
 * WsServiceContainer from the registered modules, then runs OpenService, in that order. Each later
 * call is resolved through that container and invoked by reflection. Each Begin operation does its
 * work synchronously, wraps the outcome in a CompletedAsyncResult, hands it to the callback if one
 * is given and returns it. Most errors are logged and sent to the client through the callback
 * channel rather than thrown.
 */
using SyneLin.WsBase.DataProvider;
using Unity;
using Unity.Lifetime;
using SyneLin.WsLib;
using System;
using System.Reflection;
using System.Globalization;
using System.Threading;
using System.ServiceModel;
using PrideZa.Diagnostics;
using System.Collections.Generic;
using System.Diagnostics;

namespace SyneLin.Common
{
	/// <summary> 
	/// WsService contant general functions for service and callback
	/// </summary>
	public abstract class WsService : IWsService, IWsCallback, IDisposable
	{
		/// <summary>
		/// WS service logger.
		/// </summary>
		protected IIdeaLogger wsServiceLogger = IdeaDiagnostics.GetLogger("prideza.app");

		/// <summary>
		/// Static and shared by every instance, and used for call-level logging. The instance field
		/// wsServiceLogger takes open and close errors.
		/// </summary>
		static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("ws.common.wsservice");

		public static string TemporaryDirectory = null;

		/// <summary>
		/// True only between a successful open and a successful close.
		/// </summary>
		protected bool IsServiceOpen { get; set; }

		/// <summary>
		/// Returns null before the service is opened and after it is closed, because myContainer is
		/// null then.
		/// </summary>
		public IUnityContainer GetContainer()
		{
			if (myContainer != null)
				return myContainer.Container;
			else
				return null;
		}

		private string rootProjDir;

		protected string RootProjDir
		{
			get
			{
				return rootProjDir;
			}
			set
			{
				rootProjDir = value;
			}
		}

		#region Constructors

		/// <summary>
		/// Works only when WCF creates the instance for an incoming session, since outside an
		/// operation OperationContext.Current is null. The UI culture of the constructing thread is
		/// kept so that SetCulture can restore it on whatever thread later calls run.
		/// </summary>
		public WsService()
		{
			OperationContext oc = OperationContext.Current;
			myCallback = oc.GetCallbackChannel<IWsServiceCallback>();
			ClientsCulture = Thread.CurrentThread.CurrentUICulture;
		}

		/// <summary>
		/// Takes the callback channel directly, so no WCF operation context is needed.
		/// </summary>
		public WsService(IWsServiceCallback callback)
		{
			this.myCallback = callback;
			ClientsCulture = Thread.CurrentThread.CurrentUICulture;
		}
		#endregion


		/// <summary>
		/// Inicializace sluzby - do metody je predana persistentni data, ktere je nutny v sluzbe inicializovat 
		/// </summary>
		/// <param name="initData"></param>
		protected abstract void Initialize(byte[] initData);


		/// <summary>
		/// Inicializace kontejneru - registrace modulu
		/// </summary>
		/// <returns></returns>
		protected virtual WsServiceContainer InitializeContainer()
		{
			wsServiceLogger.LogDebug($"{nameof(WsService)}.{nameof(InitializeContainer)}");
			WsServiceContainer container = new WsServiceContainer();
			// myModules is null in this base class unless a subclass sets it. RegistreModules then
			// returns at once, leaving the container empty.
			RegistreModules(container, myModules);
			
			return container;
		}


		/// <summary>
		/// Otevreni adresace - vraci persistentni data pro ulozeni na strane klienta 
		/// </summary>
		/// <returns></returns>
		protected abstract byte[] OpenService();

		IAsyncResult IWsService.BeginOpenService(byte[] initData, AsyncCallback callback, Object asyncState)
        {                   
			byte[] result = null;

			// A non-null container means the session is already open. A second open is reported to
			// the client and completes with null data.
			if (myContainer == null)
			{
				try
				{
					wsServiceLogger.LogDebug(nameof(IWsService.BeginOpenService));

					// Initialize runs first because it may set myModules, which
					// InitializeContainer reads. WsServiceConfigurable does exactly that.
					Initialize(initData);
					// Assigned before OpenService runs, so if OpenService fails the container
					// stays set and a later open takes the already-opened branch.
					myContainer = InitializeContainer();
					result = OpenService();

					IsServiceOpen = true;
				}
                catch (AccessValidationException avEx)
                {
                    wsServiceLogger.LogError("Open service access validation error", avEx);
                    // Access errors go to the client through NotifyUser, with an empty function
                    // name, instead of through RaiseException.
                    NotifyUser(avEx.Message);
                }
                catch (UnauthorizedAccessException uaEx)
                {
                    wsServiceLogger.LogError("Open service unauth access error", uaEx);
                    NotifyUser(uaEx.Message);
                }
                catch (Exception ex)
				{
					// Only one level of wrapping is unwrapped here, for example a
					// TargetInvocationException from a module constructor whose direct inner
					// exception is an access error.
					if (ex.InnerException != null && (ex.InnerException is AccessValidationException || ex.InnerException is UnauthorizedAccessException))
                    {
                        // log error
                        wsServiceLogger.LogError("Open service error", ex.InnerException);
                        // notify user
                        NotifyUser(ex.InnerException.Message);
                    }
                    else
                    {
                        LogException(ex);
				        // Passes "<TypeName>.BeginOpenService", and RaiseException adds the type
				        // name once more before the message reaches the client.
				        RaiseException(GetType().Name + ".BeginOpenService", ex);
                    }
				}
			}
			else
				RaiseException("BeginOpenService", "Service has already been opened");
			
			// The data is null on any failure, so the client learns about the failure only through
			// the callback messages.
			var opResult = new CompletedAsyncResult<byte[]>(result);
			if (callback != null) callback.Invoke(opResult);
			return opResult;
		}

		byte[] IWsService.EndOpenService(IAsyncResult result)
		{
			// Expects the object returned by BeginOpenService and yields the subclass's open data,
			// or null.
			return (result as CompletedAsyncResult<byte[]>).Data;
		}
		
		/// <summary>
		/// Uzavreni sluzby 
		/// </summary>
		bool IWsService.EndCloseService(IAsyncResult result)
		{
			var opResult = result as CompletedAsyncResult<bool>;
			// The container is cleared even when closing failed, which lets the session be opened
			// again.
			myContainer = null;
			return opResult.Data;
		}

		/// <summary>
		/// Asynchronni uzavreni sluzby. 
		/// </summary>
		/// <param name="callback"></param>
		/// <param name="asyncState"></param>
		/// <returns></returns>
		IAsyncResult IWsService.BeginCloseService(AsyncCallback callback, Object asyncState)
		{
			// Stays false and IsServiceOpen stays unchanged when CloseService throws.
			bool result = false;
			try
			{
				CloseService();
				result = true;
				IsServiceOpen = false;    
			}
			catch (Exception ex)
			{	
				LogException(ex);
				RaiseException(GetType().Name + ".BeginCloseService", ex);
			}

			var opResult = new CompletedAsyncResult<bool>(result);
			if (callback != null) callback.Invoke(opResult);
			return opResult;
		}

		/// <summary>
		/// Ukonceni asynchronni funkce 
		/// </summary>
		/// <param name="result"></param>
		/// <returns></returns>

		byte[] IWsService.EndFunction(IAsyncResult result)
		{
			return (result as CompletedAsyncResult<byte[]>).Data;
		}

		/// <summary>
		/// Zavolani funkce sluzby 
		/// </summary>
		/// <param name="_interface"></param>
		/// <param name="method"></param>
		/// <param name="_params"></param>
		/// <returns></returns>
		private byte[] Function(Guid _interface, string name, string method, byte[][] _params)
		{
			byte[] result = null;

			// Before the service is opened, or after it is closed, nothing is invoked and null is
			// returned without an error.
			if (myContainer == null)
				return result;

			// interface
			Type interfaceType = myContainer.FindInterface(_interface);
			// Only interfaces registered by the loaded modules are known. An unknown GUID throws
			// TypeAccessException, which BeginFunction reports to the client.
			if (interfaceType == null)
				throw new TypeAccessException(String.Format("Neni registrovano interface '{0}' pro funkci '{1}'", _interface, method));

			// method
			MethodInfo methodInfo = WsServiceExtend.FindMethod(interfaceType, method);
			// FindMethod also searches inherited interfaces, so a name declared on a base
			// interface still resolves.
			if (methodInfo == null)
				throw new Exception(String.Format("Interface '{0}' neobsahuje metodu '{1}'", interfaceType.FullName, method));

			// object
			Object targetObject = myContainer.ResolveInstance(interfaceType, name);
			// The name selects a named registration, and null selects the default one.
			// ResolveInstance returns null rather than throwing when nothing is registered.
			if (targetObject == null)
				throw new TypeAccessException(String.Format("Neni registrovana instance pro interface '{0}' - na jmeno '{1}'", interfaceType.FullName, name));

			/// parametry
			Object[] pArray = null;
			ParameterInfo[] pinfos = methodInfo.GetParameters();
			// Surplus blobs are ignored, and too few is an error. A method with 2 parameters
			// called with 3 blobs uses the first two, while a call with 1 blob throws.
			if (pinfos.Length > _params.Length)
				throw new Exception(String.Format("Interface '{0}' metoda '{1}' - spatny pocet parametru'", interfaceType.FullName, method));

			pArray = new Object[pinfos.Length];

			for (int i = 0; i < pinfos.Length; i++)
			{
				// byte[] parameters pass through raw. Every other parameter is deserialized into
				// its declared parameter type.
				if (pinfos[i].ParameterType == typeof(byte[]))
					pArray[i] = _params[i];
				else
					pArray[i] = DataSerializer.ReadBIN(_params[i], pinfos[i].ParameterType);
			}

			/// vlastni vyvolani funkce
			object ret = methodInfo.Invoke(targetObject, pArray);
			// A void method yields null. A byte[] result is returned as it is, and any other
			// result is serialized using the declared return type.
			if (methodInfo.ReturnType != typeof(void))
			{
				if (methodInfo.ReturnType == typeof(byte[]))
					result = (byte[])ret;
				else
					result = DataSerializer.WriteBIN(ret, methodInfo.ReturnType);
			}

			return result;
		}


		/// <summary>
		/// Nalezeni interface - pouziti pro singleton v sluzbach
		/// </summary>
		public I ResolveInterface<I>(string name = null)
		  where I : class
		{
			// Call this only while the service is open, because myContainer is dereferenced
			// without a null check.
			return myContainer.ResolveInterface<I>(name);
		}

		/// <summary>
		/// Nastaveni jazyka sluzby podle klienta
		/// </summary>
		protected void SetCulture()
		{
			// Assigns only when the names differ. A null ClientsCulture leaves the thread
			// untouched.
			if (ClientsCulture != null && !Thread.CurrentThread.CurrentUICulture.Name.Equals(ClientsCulture.Name))
			{
				Thread.CurrentThread.CurrentUICulture = ClientsCulture;
			}


		}

		/// <summary>
		/// Handlers run synchronously inside BeginCancel through RaiseCancellationEvent.
		/// </summary>
		public event EventHandler CancellationEvent;

		/// <summary>
		/// Asynchronni zavolani funkce
		/// </summary>
		/// <param name="_interface"></param>
		/// <param name="name"></param>
		/// <param name="method"></param>
		/// <param name="_params"></param>
		/// <param name="callback"></param>
		/// <param name="asyncState"></param>
		/// <returns></returns>
		IAsyncResult IWsService.BeginFunction(Guid _interface, string name, string method, byte[][] _params, AsyncCallback callback, Object asyncState)
		{
			byte[] result = null;
			
			try
			{
				// Applied before the call so that culture-dependent formatting and resources in
				// the invoked method follow the client's culture.
				SetCulture();
				result = Function(_interface, name, method, _params);
			}
			catch (AccessValidationException avEx)
			{
				ideaLogger.LogError("BeginFunction access validation error", avEx);
				NotifyUser(avEx.Message);
			}
			catch (OperationCanceledException ociEx)
			{
				// operation canceled exceptions are handled in the client
				// do nothing
				ideaLogger.LogDebug("BeginFunction operation canceled error", ociEx);
			}
			catch (TargetInvocationException tieEx)
			{
				// MethodInfo.Invoke wraps whatever the target throws in TargetInvocationException,
				// so one level is unwrapped here. Cancellation, either direct or as the first
				// inner exception of an AggregateException, is only logged at debug level, and
				// access errors are sent to the user. Any other error is rethrown out of
				// BeginFunction with no callback and no result, because a rethrow inside one catch
				// clause is not caught by the later catch clauses of the same try.
				if (tieEx.InnerException != null && tieEx.InnerException is OperationCanceledException)
					ideaLogger.LogDebug("BeginFunction operation canceled error", tieEx.InnerException);
				else if (tieEx.InnerException != null &&  tieEx.InnerException is AccessValidationException)
                {
                    ideaLogger.LogError("BeginFunction access validation error", tieEx.InnerException);
                    NotifyUser(tieEx.InnerException.Message);
				}
				else if (tieEx.InnerException != null && tieEx.InnerException is AggregateException && (tieEx.InnerException as AggregateException).InnerException is OperationCanceledException)
					ideaLogger.LogDebug("BeginFunction operation canceled error", (tieEx.InnerException as AggregateException).InnerException);
                else
					throw;

			}
			catch (Exception ex)
			{
				// Direct failures land here, such as the lookup errors thrown by Function. Without
				// a container the error is only logged locally and is not sent to the client.
				if (ex.InnerException != null && ex.InnerException is AccessValidationException)
                {
                    ideaLogger.LogError("BeginFunction access validation error", ex.InnerException);
                    NotifyUser(ex.InnerException.Message);
				}
                else if (myContainer != null)
                {
                    // FindInterface returns null for an unknown GUID, so the interface name is
                    // then left empty in the log.
                    string log = string.Format("{4}.BeginFunction _interface = {0}, instance = {1}, method = {2}, Exception : {3}", myContainer.FindInterface(_interface)?.Name, name, method, ex.Message, GetType().Name);
	                ideaLogger.LogDebug(log);
                    RaiseException(GetType().Name + ".BeginFunction", ex);
                }
                else
                    LogException(ex);
			}

			// A void method and a failed call both complete with null data.
			var opResult = new CompletedAsyncResult<byte[]>(result);
			if (callback != null) callback.Invoke(opResult);
			return opResult;
		}

		#region IWsCallback
        /// <summary>
        /// Ukonceni asynchronni akce
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        bool IWsService.EndAction(IAsyncResult result)
		{
			return (result as CompletedAsyncResult<bool>).Data;
		}

		/// <summary>
		/// Zavolani akce sluzby 
		/// </summary>
		/// <param name="_interface"></param>
		/// <param name="method"></param>
		/// <param name="_params"></param>
		/// <returns></returns>
		IAsyncResult IWsService.BeginAction(Guid _interface, string name, string method, byte[][] _params, AsyncCallback callback, Object asyncState)
	    {
            bool result = false;
		    try
		    {
				SetCulture();
				Function(_interface, name, method, _params);
				// True whenever Function returned without throwing. This includes the case where
				// the service is not open, since Function then returns early without invoking
				// anything.
				result = true;
		    }
			catch (AccessValidationException avEx)
			{
				ideaLogger.LogError("BeginAction access validation error", avEx);
				NotifyUser(avEx.Message);
			}
			catch (OperationCanceledException ociEx)
		    {
                // operation canceled exceptions are handled in the client
                // do nothing
                ideaLogger.LogDebug("BeginAction operation canceled", ociEx);
			}
			catch (TargetInvocationException tieEx)
		    {
				// Same unwrapping of reflection errors as in BeginFunction. Anything else escapes
				// BeginAction uncompleted.
				if (tieEx.InnerException != null && tieEx.InnerException is OperationCanceledException)
					ideaLogger.LogDebug("BeginAction operation canceled", tieEx.InnerException);
				else if (tieEx.InnerException != null && tieEx.InnerException is AccessValidationException)
                {
                    ideaLogger.LogError("BeginAction access validation error", tieEx.InnerException);
                    NotifyUser(tieEx.InnerException.Message);
				}
				else if (tieEx.InnerException != null && tieEx.InnerException is AggregateException && 
                    (tieEx.InnerException as AggregateException).InnerException is OperationCanceledException)
					ideaLogger.LogDebug("BeginAction operation canceled", (tieEx.InnerException as AggregateException).InnerException);
                else
					throw;

			}
			catch (Exception ex)
			{
				if (ex.InnerException != null && ex.InnerException is AccessValidationException)
				{
					ideaLogger.LogError("BeginAction access validation error", ex.InnerException);
					NotifyUser(ex.InnerException.Message);
                }
                else if (myContainer != null)
                {
                    string log = string.Format("{4}.BeginAction _interface = {0}, instance = {1}, method = {2}, Exception : {3}",
						myContainer.FindInterface(_interface)?.Name, name, method, ex.Message, GetType().Name);
                    ideaLogger.LogDebug(log);
                    RaiseException(GetType().Name + ".BeginAction", ex);
                }
                else
                    LogException(ex);
			}
            var opResult = new CompletedAsyncResult<bool>(result);
	        if (callback != null) callback.Invoke(opResult);
	        return opResult;
        }
		#endregion

		#region Ping
		/// <summary>
		/// Asynchrone ping. 
		/// </summary>
		/// <param name="callback"></param>
		/// <param name="asyncState"></param>
		/// <returns></returns>
		IAsyncResult IWsService.BeginPing(AsyncCallback callback, Object asyncState)
		{
			// Reports only that the channel answers. It ignores IsServiceOpen and the container.
			var result = new CompletedAsyncResult<bool>(true);
			if (callback != null) callback.Invoke(result);
			return result;
		}

		/// <summary>
		/// Ukonceni asynchronni funkce 
		/// </summary>
		/// <param name="result"></param>
		/// <returns></returns>
		bool IWsService.EndPing(IAsyncResult result)
		{
			return (result as CompletedAsyncResult<bool>).Data;
		}

		/// <summary>
		/// Cancel
		/// </summary>
		/// <param name="callback"></param>
		/// <param name="asyncState"></param>
		/// <returns></returns>
		IAsyncResult IWsService.BeginCancel(AsyncCallback callback, Object asyncState)
		{
			// Completes with true even if a handler fails, because RaiseCancellationEvent swallows
			// handler errors.
			RaiseCancellationEvent();
			var result = new CompletedAsyncResult<bool>(true);
			if (callback != null) callback.Invoke(result);
			return result;
		}

		/// <summary>
		/// Ukonceni asynchronni funkce 
		/// </summary>
		/// <param name="result"></param>
		/// <returns></returns>
		bool IWsService.EndCancel(IAsyncResult result)
		{
			return (result as CompletedAsyncResult<bool>).Data;
		}
		#endregion

		#region Exceptions 
		/// <summary> Odeslani zpravy do GUI </summary>
		protected void NotifyUser(String infoMessage)
		{
			// Without a callback channel the message is dropped and not even logged.
			if (myCallback != null)
			{
				ideaLogger.LogDebug("Notify user error " + infoMessage);
				myCallback.ExceptionMessage(String.Empty, infoMessage);
			}
		}


		public void RaiseException(string function, Exception e)
		{
			ideaLogger.LogDebug(string.Format("{0} : {1}", string.IsNullOrEmpty(function) ? string.Empty : function, GALVENO.Extension.GetDescription(e)));
			// Trace for a WsServiceConfigurable open failure: BeginOpenService passes
			// "WsServiceConfigurable.BeginOpenService", this turns it into
			// "WsServiceConfigurable.WsServiceConfigurable.BeginOpenService", and the client
			// receives "WsServiceConfigurable ->
			// WsServiceConfigurable.WsServiceConfigurable.BeginOpenService" together with the
			// exception message.
			RaiseException(GetType().Name + "." + (string.IsNullOrEmpty(function) ? string.Empty : function), e.Message);
		}

		public void RaiseException(string function, string message)
		{
			// Always logged at debug level. The error log and the client message follow only when
			// a callback channel exists.
			ideaLogger.LogDebug(string.Format("{0} - Server exception Method : {1}, Details : {2}",
				GetType().Name, function == null ? string.Empty : function, message != null ? message : string.Empty));

			if (myCallback != null)
			{
				ideaLogger.LogDebug("Function " + GetType().Name + " -> " + function + " failed with error message '" + message + "'.");
				ideaLogger.LogError("Function " + GetType().Name + " -> " + function + " failed.");

				myCallback.ExceptionMessage(GetType().Name + " -> " + function, message);
			}
		}
		#endregion


		#region Progress 
		/// <summary>
		/// Progress and header messages are silently dropped when there is no callback channel.
		/// </summary>
		public void RaiseProgress(double percent, string message)
		{
			if (myCallback != null)
				myCallback.ProgressMessage(percent, message);
		}

		public void RaiseProgress(double percent, string message, String iteration)
		{
			if (myCallback != null)
				myCallback.ProgressMessage(percent, message, iteration);
		}

		public void RaiseHeader(String header)
		{
			if (myCallback != null)
				myCallback.ProgressHeader(header);
		}
		#endregion


		#region Registre modules
        /// <summary>
        /// Registrace modulu. Modul je reference na assembly moduly, kde je registrace v assembly (podle interfacu) na konkretni volani.
        /// </summary>
        /// <param name="container"></param>
        /// <param name="typeModule"></param>
		public static void RegistreModule(WsServiceContainer container, Type typeModule)
		{
			// The container returns false and does nothing for a module that is already
			// registered, so repeated registration is harmless.
			container.RegistreModule(typeModule);
		}

		public static void RegistreModules(WsServiceContainer container, IEnumerable<Type> modules)
		{
			if (modules == null)
				return;
			foreach (Type module in modules)
			{
				RegistreModule(container, module);
			}

		}

        public static void RegistreModules(WsServiceContainer container, IEnumerable<string> modules)
        {
            if (modules == null)
                return;
            foreach (string module in modules)
            {
                // Type.GetType returns null for a name it cannot resolve, and a name that is not
                // assembly-qualified resolves only within the calling assembly or the core
                // library. A null type reaches Activator.CreateInstance inside the container and
                // fails there with ArgumentNullException.
                RegistreModule(container, Type.GetType(module));
            }
        }

        public static void RegistreModule<T>(WsServiceContainer container) where T : IWsServiceModule
		{
			RegistreModule(container, typeof(T));
		}
		#endregion


		public void RaiseCancellationEvent()
		{
			// Handlers are called in order, and the first one that throws stops the rest. The
			// exception is only traced.
			try
			{
				if (CancellationEvent != null)
					CancellationEvent(this, EventArgs.Empty);
			}
			catch (Exception e)
			{
				Trace.TraceError(GALVENO.Extension.GetDescription(e));
			}
		}

        protected System.Globalization.CultureInfo ClientsCulture { get; set; }

        #region "Exceptions, logging"

        /// <summary>
        /// Null when the instance is constructed with a null callback. Every method that uses it
        /// checks for that first.
        /// </summary>
        protected IWsServiceCallback myCallback;

        /// <summary>
        /// Null means closed. It is set by BeginOpenService and cleared by CloseService and
        /// EndCloseService.
        /// </summary>
        protected WsServiceContainer myContainer;

        /// <summary>
        /// Module types registered by InitializeContainer. A subclass sets them during Initialize.
        /// </summary>
        protected IEnumerable<Type> myModules;

        private void LogException(Exception ex)
        {
	        
			wsServiceLogger.LogError("Error ", ex);
		}
		#endregion
        #region IDisposable
        /// <summary>
        /// Indicates if the WsService object has already been disposed.
        /// </summary>
        private bool _isDisposed;

        /// <inheritdoc cref="IDisposable.Dispose()"/>
        public void Dispose()
        {
            try
            {
                // Errors from closing are traced instead of thrown, and finalization is suppressed
                // either way.
                Dispose(true);
            }
            catch (Exception e)
            {
                Trace.TraceError(string.Format("WsService.Dispose(bool disposing) error : {0}", GALVENO.Extension.GetDescription(e)));
            }
            GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Contains instructions for the clean-up of services to release unmanaged resources.
		/// </summary>
		/// <param name="disposing">If true, both managed and unmanaged resources can be disposed. 
		/// If false, only unmanaged resources can be disposed.</param>
		protected virtual void Dispose(bool disposing)
		{
			// Runs CloseService at most once through Dispose. Calling it again after
			// BeginCloseService is harmless because CloseService checks for a null container.
			if (!_isDisposed)
			{
				// With disposing false nothing is released here.
				if (disposing)
				{
					// clean-up container
					CloseService();
				}
				_isDisposed = true;
			}
		}
        #endregion
		#region "Open/Colse services"

		protected virtual void CloseService()
		{
			if (myContainer != null)
			{
				try
				{
					// A disposal error is traced and swallowed. The finally block still clears the
					// reference, so the service counts as closed.
					myContainer.Dispose();
				}
				catch
				{
					System.Diagnostics.Trace.TraceError("Error WsService.CloseService - can not dispose myContainer");
				}
				finally
				{
					myContainer = null;
				}
			}
		}

		#endregion
	}//WsService
}
