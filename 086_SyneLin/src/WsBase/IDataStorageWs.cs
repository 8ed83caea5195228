using System;

namespace SyneLin.WsBase
{
    /// <summary>
    /// The project storage a program may have registered: opening and describing projects in it,
    /// the opened project, and the token a service gets to reach the storage.
    /// </summary>
    public interface IDataStorageWs
    {
        string SecurityToken { get; }

        bool IsWaitingForService { get; }

        bool IsProjOpen { get; }

        string OpenedProjectId { get; set; }

        void GetIsEnableAsync(Action<bool> callback);

        void GetNewProjDescriptionAsync(string applicationCode, string description, Action<StorageActionResult> callback);

        /// <summary>Lets the user pick one of the application's projects in the storage and opens it.</summary>
        void OpenProjectAsync(string applicationCode, Action<StorageActionResult> callback);

        /// <summary>Opens the storage's project of the id.</summary>
        void OpenProjectAsync(long projectId, Action<StorageActionResult> callback);

        void Close();
    }
}
