/*
 * Creates or updates a connection at a given connection point: it looks up the connection project
 * for the structural project and storage, reads import settings from the structural project, and
 * hands both to CreateConnection.
 */
using GALVENO.StructModel.Structure;
using SyneLin.OpenModel;
using SyneLin.OpenModel.Connection;
using PrideZa.Store.Model;
using PrideZa.Store.Services;
using SyneLin;

namespace PrideZa.Services
{
    public class ConnProjectCreator : IConnProjectCreator
    {
        public void CreateIdeaConInConnectionPoint(IIdeaProject project, ContainerStorageImmutable storage, IConnectionPoint connectionPoint, bool update)
        {
            IIdeaProject conProject = StructuralModelService.GetConnectionProject(project, storage);
            IdeaConImportSettings importSettings = StructuralModelService.GetImportSettings(project);

            // The update flag passes through unchanged, so choosing between create and update is
            // left to CreateConnection.
            conProject.CreateConnection(importSettings, connectionPoint, update);
        }
    }
}
