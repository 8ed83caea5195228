/*
 * Carries one selected item; ToString prints its Id and Type, or blanks when the item is null.
 */
using PrideZa.Store.States;
using Redux;

namespace PrideZa.Store.Actions
{
    public class SelectMaterialItemAction : IAction
    {
        public SelectMaterialItemAction(SelectedItem selectedItem)
        {
            SelectedItem = selectedItem;
        }

        public SelectedItem SelectedItem { get; }

        public override string ToString() { return $"{SelectedItem?.Id} {SelectedItem?.Type}"; }
    }
}
