/*
 * Saves a project and captures its storage for the store. The project is first synchronised with
 * its own container storage and then saved with the given results. The given mprl manager is
 * attached to its structural model, and an immutable storage built under a write transaction
 * becomes the action's Storage.
 */
using App.Actions;
using SyneLin;
using SyneLin.MPRL;
using PrideZa.Store.Model;
using PrideZa.SMemberStore.Services;
using GALVENO.StructModel;

namespace PrideZa.SMemberStore.Actions
{
    public sealed class SaveProjectAction : ProjectAction
    {
        private readonly ContainerStorageImmutable container;
        private readonly IIdeaProject projectData;

        public SaveProjectAction(IProjectService projectService, IIdeaProject newProjectData, PrideZa.Structure.Results.Results results, IMprlManager  mprl)
        {
            // Must come before the next line, which reads the project back through ProjectData.
            projectData = newProjectData;

            ProjectSynchronizer.SaveProject(newProjectData, ProjectData.GetModelStore().StructuralModel.GetContainerStorage(), 0);
            projectService.Save(newProjectData, results);
            var structModel = newProjectData.GetModelStore().StructuralModel;
            structModel!.SetMprlManager(mprl);
            var storage = structModel.GetContainerStorage();
            try
            {
                storage.WriteTransaction();
                container = new ContainerStorageImmutable(storage);
            }
            finally
            {
                storage.Dispose();
            }
        }

        internal ContainerStorageImmutable Storage => container;

        internal IIdeaProject ProjectData => this.projectData;
    }
}
