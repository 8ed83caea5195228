using System;
using SyneLin;

namespace PrideZa.SMemberStore.Services;

/// <summary>
/// The names under which the member store writes the project's check library again (020's
/// SMemberReducers after undo or redo, ActionMapper after an edit of the library items): the
/// library is the project's own, known by the project's id; its object is the working copy of the
/// project's library entities, which the repository writes its items to.
/// </summary>
public static class CheckLibraryNames
{
    extension(IIdeaProject project)
    {
        public ProjectInfo Library => project.ProjectInfo;
    }

    extension(ProjectInfo info)
    {
        public string Id => info.ProjectId.ToString();
    }

    extension(ProjectLocationInfo location)
    {
        public string LibraryObject => location.CssFile;
    }

    extension(ILibEntityReposFactory factory)
    {
        /// <summary>The repository of the library in the folder (the ids name the project and its library).</summary>
        public ILibEntityRepository CreateRepository(string libraryPath, string projectId, string libraryId) => factory.Create(libraryPath, default);
    }

    extension(ILibEntityRepository repository)
    {
        public void UpdateLibraryObject(string libraryFile) => repository.ExportToFile(libraryFile);
    }
}
