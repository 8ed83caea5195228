using GALVENO.StructModel;
using PrideZa.SMemberStore.States;
using PrideZa.Store.Model;
using Redux;
using PrideZa;
using SyneLin;

namespace App.Actions
{
    /// <summary>
    /// Reduces the input model of the member store: the action goes to the applier that
    /// ReducerRegistry holds for it, which changes a copy of the model's storage; a changed storage
    /// gives a new input model over it, and a change of its library items is written to the
    /// project's check library.
    /// </summary>
    internal class ActionMapper
    {
        private readonly ReducerRegistry _registry = new ReducerRegistry();

        internal InputModel Reduce(InputModel inputModel, IAction action, ChangeLogger changelog, ILibEntityReposFactory libEntityReposFactory, IIdeaProject project)
        {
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

            if (project?.Library != null && LibraryChangeDetector.HasLibraryChanges(storage, newStorage))
            {
                using (ILibEntityRepository repository = libEntityReposFactory.CreateRepository(string.Empty, inputModel.ProjectId, project.Library.Id))
                {
                    repository.UpdateLibraryObject(project.ProjectLocation.LibraryObject);
                }
            }

            return inputModel.GetShallowCopy(structModel: new StructuralModel(newStorage));
        }
    }
}
