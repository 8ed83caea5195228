/*
 * Action whose constructor has the structural model service remove all substructures and stores
 * the returned storage.
 */
using PrideZa.Store.Model;
using PrideZa.Store.Services;


namespace PrideZa.Store.Actions
{
   public sealed  class DeleteAllSubstructuresAction : SetStorageAction
   {
      public DeleteAllSubstructuresAction(IStructuralModelService service, ContainerStorageImmutable currentStorage)
      {
         this.Storage = service.DeleteAllSubStructures(currentStorage);
      }
   }
}
