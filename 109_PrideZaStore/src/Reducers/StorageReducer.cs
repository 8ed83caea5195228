/*
 * Static reducer for the container storage. Create, open, set-storage and BIM actions replace the
 * storage with the one the action already holds. A library reload derives a new storage from the
 * current one. Any other action keeps the storage as it is.
 */
namespace PrideZa.Store.Reducers
{
   using System.Collections.Immutable;

   using PrideZa.Store.States;
   using PrideZa.Store.Actions;
   using PrideZa.Store.Model;

   using Redux;

   using CI.Common;
   using CI.DataModel;
   using GALVENO.StructModel.Libraries.Material;
   using GALVENO.StructModel.StructuralMember;

   internal static class StorageReducer
   {
      public static ContainerStorageImmutable Invoke(ContainerStorageImmutable storage, IAction action)
      {
         // The checks run in order, and the first action type that matches decides the result.
         if(action is CreateProjectAction createProject)
         {
            return createProject.Storage;
         }

         if (action is OpenProjectAction openProject)
         {
            return openProject.Storage;
         }

         if (action is SetStorageAction setStorage)
         {
            return setStorage.Storage;
         }

         if (action is BimAction bimAction)
         {
            return bimAction.Storage;
         }

         // This is the only branch that reads the incoming storage instead of replacing it
         // outright.
         if (action is ReloadLibItemsAction reloadLibItems)
         {
            return reloadLibItems.ReloadLibraryItems(storage);
         }

         return storage;
      }
   }
}
