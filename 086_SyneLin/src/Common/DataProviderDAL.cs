using System;
using SyneLin.WsLib;

namespace SyneLin.Common
{
    /// <summary>
    /// Client side of a project data service (I, an IWsDataProviderBase of D): keeps the data the
    /// service opened with and calls the service's storage methods through the pipe.
    /// </summary>
    public class DataProviderDAL<D, I> : IDataProvider<D> where D : class where I : class
    {
        protected IWsPipe myService;

        public DataProviderDAL(IWsPipe service)
        {
            myService = service;
        }

        public D Data { get; private set; }

        public virtual void Initialize(D data)
        {
            Data = data;
        }

        /// <summary>Drops the project's data; the service itself is closed by its model.</summary>
        public virtual void CloseProject(Action callback)
        {
            Data = null;
            callback?.Invoke();
        }

        public void SaveToStorage(Action<string> callback)
        {
            myService.Invoke<I, StringParam>(null, "SaveToStorage", new object[] { Data }, ret => callback?.Invoke(ret?.Value));
        }

        public void SaveAsToStorage(string description, Action<string> callback)
        {
            myService.Invoke<I, StringParam>(null, "SaveAsToStorage", new object[] { new StringParam { Value = description }, Data }, ret => callback?.Invoke(ret?.Value));
        }
    }
}
