/*
 * Action whose constructor asks the structural model service to delete every connection at the
 * given project location and keeps the resulting storage.
 */
using PrideZa.Store.Model;
using PrideZa.Store.Services;


namespace PrideZa.Store.Actions
{
   public sealed  class DeleteAllConnectionsAction : SetStorageAction
   {
      public DeleteAllConnectionsAction(IStructuralModelService service, ContainerStorageImmutable currentStorage, ProjectLocationInfo location)
      {
         this.Storage = service.DeleteAllConnections(currentStorage, location);
      }
   }
}
