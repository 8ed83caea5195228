using System;
using SyneLin.Common;

namespace SyneLin.WsBase
{
    /// <summary>
    /// The client's access to a Ws data service of model data D drawn with setup S: the project's
    /// data provider, and the service's calls answered through callbacks.
    /// </summary>
    public interface IWsDataProviderDAL<D, S> : IDataProvider<D> where D : class
    {
        /// <summary>
        /// Synchronizes the project after the outer program changed it; the callback gets the
        /// repaired data.
        /// </summary>
        void SyncWithCheckProject(Action<D> callback);
    }
}
