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

        void OpenProjectAsync(string projectId, Action<StorageActionResult> callback);

        void Close();
    }
}
