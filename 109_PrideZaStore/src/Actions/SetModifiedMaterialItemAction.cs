/*
 * Action that puts a single edited library item into a new storage built from the current one. The
 * item's runtime type chooses the container.
 */
using PrideZa.Store.Model;


namespace PrideZa.Store.Actions
{
   using CI.DataModel;
   using GALVENO.StructModel.Libraries.CrossSection;
   using GALVENO.StructModel.Libraries.Material;

   public sealed class SetModifiedMaterialItemAction : SetStorageAction
   {
      public SetModifiedMaterialItemAction(IModelItem item, ContainerStorageImmutable currentStorage)
      {
         // The new storage instance is what gets stored, so the reducer receives a different
         // object from currentStorage.
         var storage = new ContainerStorageImmutable(currentStorage);
         switch (item)
         {
            case IMaterial m:
               storage.GetContainer<IMaterial>().AddWithId(m, m.Id);
               break;

            case ICrossSection crossSection:
               storage.GetContainer<ICrossSection>().AddWithId(crossSection, crossSection.Id);
               break;

            case IBoltAssembly boltAssembly:
               storage.GetContainer<IBoltAssembly>().AddWithId(boltAssembly, boltAssembly.Id);
               break;

            // Items of any other type leave the new storage without that item, but it is still
            // assigned.
            default:
               break;
         }

         this.Storage = storage; 
      }
   }
}
