/*
 * Redux action that carries the selected item and, on construction, forwards the selection to the
 * BIM service; its text form combines the item id and type.
 */
using PrideZa.Store.Services;
using PrideZa.Store.States;

using System;

namespace PrideZa.Store.Actions
{
   using Redux;

   public class SelectItemAction : Redux.IAction
   {
      public SelectItemAction(SelectedItem selectedItem, IBimService? bimService, CI.DataModel.IContainerStorage storage)
      {
         SelectedItem = selectedItem;

         // The selection side effect runs once, when the action is built, and is skipped when no
         // BIM service is supplied.
         bimService?.Select(selectedItem, storage);
      }

      public SelectedItem SelectedItem { get; }

      public override string ToString()
      {
         return $"{SelectedItem.Id} {SelectedItem.Type}";
      }
   }
}
