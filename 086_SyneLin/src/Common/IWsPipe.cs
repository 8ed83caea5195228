using System;
using System.Windows.Threading;
using Unity;

namespace SyneLin.Common
{
    /// <summary>
    /// The client's pipe to a Ws service: calls a method of a service interface by its name with
    /// the parameters serialized, and hands the deserialized result to the callback.
    /// </summary>
    public interface IWsPipe
    {
        /// <summary>The container the pipe's clients resolve from (a dialog gives it one of its own while it is open).</summary>
        IUnityContainer Container { get; set; }

        /// <summary>The service object behind the pipe.</summary>
        object GetService();

        /// <summary>Calls an action of the interface's instance (null: the default one).</summary>
        void Invoke<I>(string instance, string method, object[] parameters, Action callback);

        /// <summary>Calls a function of the interface's instance and hands on its result (null when it failed).</summary>
        void Invoke<I, R>(string instance, string method, object[] parameters, Action<R> callback);

        /// <summary>Hands the instance registered in the service for the interface to the callback.</summary>
        void ResolveInterface<I>(Action<I> callback, string name = null) where I : class;

        /// <summary>
        /// Runs the work under a progress report of the title and message: the work gets the UI
        /// dispatcher and the close of the report, which it calls when it is done. With wait the call
        /// returns only after that close, the dispatcher running meanwhile (as under a modal dialog).
        /// </summary>
        void ProgressDialog(string title, string message, bool wait, Action<Dispatcher, Action> work);
    }
}
