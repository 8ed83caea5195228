using System;
using SyneLin.Common;
using SyneLin.WsLib;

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

        /// <summary>
        /// Hands the project's data, as the view model edits it, to the service; the callback gets
        /// the service's error message (null: taken).
        /// </summary>
        void UpdateModelerData(object viewModel, Action<string> callback);

        /// <summary>Checks (and with synchronize, repairs) the project's design project.</summary>
        void CheckProjectSynchronize(bool synchronize, Action<SynchronizeEventData> callback);

        /// <summary>Has the service calculate the project.</summary>
        void GoCalculate(Action<CalculationEventData> callback);

        /// <summary>The project written as the stream that id names (null: none).</summary>
        void GetStream(string id, byte[] data, Action<byte[]> callback);
    }
}
