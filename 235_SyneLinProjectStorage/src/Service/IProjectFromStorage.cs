using System;

namespace SyneLin.ProjectStorage.Service
{
    /// <summary>
    /// A project opened from the project storage: its design project in the working folder, and
    /// saving it back under its id or as a new stored project.
    /// </summary>
    public interface IProjectFromStorage : IDisposable
    {
        /// <summary>The stored project's record.</summary>
        ProjectSimple ProjSimple { get; }

        /// <summary>The design project opened from the storage.</summary>
        IIdeaProject GetIdeaProject();

        /// <summary>Saves the project back; returns its id.</summary>
        string Save();

        /// <summary>Saves the project as a new stored project of the given model type; returns its id.</summary>
        string SaveAs(string modelTypeName, string description);
    }
}
