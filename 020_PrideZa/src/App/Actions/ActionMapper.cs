using GALVENO.StructModel;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.Services;
using PrideZa.SMemberStore.States;
using PrideZa.Store.Model;
using Redux;
using PrideZa;
using SyneLin;

namespace App.Actions
{
    /// <summary>
    /// Reduces the input model of the member store. A project action brings the input of its project
    /// (with the project's id and the settings it was opened with), and another substructure becomes
    /// the current one; any other action goes to the applier that ReducerRegistry holds for it, which
    /// changes a copy of the model's storage: a changed storage gives a new input model over it, and a
    /// change of its library items is written to the project's check library.
    /// </summary>
    internal class ActionMapper
    {
        private readonly ReducerRegistry _registry = new ReducerRegistry();

        internal InputModel Reduce(InputModel inputModel, IAction action, ChangeLogger changelog, ILibEntityReposFactory libEntityReposFactory, IIdeaProject project)
        {
            InputModel projectInput = action switch
            {
                OpenProjectAction open => WithProject(open.Data, project, open.SharedAppSettings),
                CreateProjectAction create => WithProject(create.Data, project, create.SharedAppSettings),
                AssignProjectAction assign => WithProject(assign.Data, project, assign.SharedAppSettings),
                _ => null,
            };
            if (projectInput != null)
            {
                return projectInput;
            }

            if (action is SetCurrentSubStructureId subStructureAction && inputModel != null)
            {
                InputModel current = inputModel.GetShallowCopy(inputModel.StructuralModel);
                current.CurrentSubStructureId = subStructureAction.Id;
                return current;
            }

            ContainerStorageImmutable storage = inputModel?.Storage;
            if (storage == null)
            {
                return inputModel;
            }

            ContainerStorageImmutable newStorage = _registry.Reduce(storage, action, changelog);
            if (newStorage == storage)
            {
                return inputModel;
            }

            if (project?.Library != null && libEntityReposFactory != null && LibraryChangeDetector.HasLibraryChanges(storage, newStorage))
            {
                using (ILibEntityRepository repository = libEntityReposFactory.CreateRepository(string.Empty, inputModel.ProjectId, project.Library.Id))
                {
                    repository.UpdateLibraryObject(project.ProjectLocation.LibraryObject);
                }
            }

            return inputModel.GetShallowCopy(structModel: new StructuralModel(newStorage));
        }

        private static InputModel WithProject(InputModel data, IIdeaProject project, CI.ProjectData.IAppSettings appSettings)
        {
            if (data != null)
            {
                data.ProjectId = project?.ProjectInfo?.ProjectId.ToString();
                data.AppSettings = appSettings;
            }

            return data;
        }
    }
}
