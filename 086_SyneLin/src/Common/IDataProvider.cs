using System;

namespace SyneLin.Common
{
    /// <summary>
    /// The client's access to the project data that a data service (D) holds: the data as the
    /// service opened it, closing the project, and saving it to the project storage.
    /// </summary>
    public interface IDataProvider<D> where D : class
    {
        D Data { get; }

        /// <summary>Takes the data the service returned when it opened.</summary>
        void Initialize(D data);

        void CloseProject(Action callback);

        /// <summary>Saves the project; the callback gets the id of the stored project.</summary>
        void SaveToStorage(Action<string> callback);

        /// <summary>Saves the project under the description; the callback gets the id of the stored project.</summary>
        void SaveAsToStorage(string description, Action<string> callback);
    }
}
