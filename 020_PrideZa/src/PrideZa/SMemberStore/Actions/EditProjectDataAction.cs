/*
 * Produces a storage action that writes newProjectData into the project data container of a new
 * storage built from currentStorage, under the data's own Id, and keeps that new storage as the
 * result.
 */
using CI.ProjectData;
using GALVENO.StructModel;
using PrideZa.Store.Model;

namespace PrideZa.SMemberStore.Actions
{
    public sealed class EditProjectDataAction : SetStorageAction
    {
        public EditProjectDataAction(
            ContainerStorageImmutable currentStorage,
            IProjectData newProjectData)
        {
            var newStorage = new ContainerStorageImmutable(currentStorage);
            if (newStorage.TryGetContainer(out CI.DataModel.IContainer<IProjectData> projectContainer))
            {
                // An empty container counts as absent, so no record is added there.
                if(projectContainer.Count > 0)
                {
                    projectContainer.Set(newProjectData, newProjectData.Id);
                    SetStorage(newStorage);
                    return;
                }
            }


            // Reached when the container is missing or empty; the action then carries the storage
            // it was given, unchanged.
            SetStorage(currentStorage);


        }
    }
}
