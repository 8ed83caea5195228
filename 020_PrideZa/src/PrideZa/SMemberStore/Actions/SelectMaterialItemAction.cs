using PrideZa.SMemberStore.States;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
    /// <summary>
    /// Class to <see cref="SelectMaterialItemAction"/> the state
    /// </summary>
    public class SelectMaterialItemAction : IAction
    {
        /// <summary>
        /// Fixed at construction; the action never changes the selection it carries.
        /// </summary>
        private readonly SelectedItemItem selectedItem;

        /// <summary>
        /// Initializes a new instance of the <see cref="SelectMaterialItemAction"/> class.
        /// </summary>
        public SelectMaterialItemAction(SelectedItemItem selectedItem)
        {
            this.selectedItem = selectedItem;
        }

        /// <summary>
        /// Gets the value updated by this action
        /// </summary>
        public SelectedItemItem SelectedItem => selectedItem;

        /// <summary>
        /// The selected material item; another name of <see cref="SelectedItem"/>.
        /// </summary>
        public SelectedItemItem SelectedContainerMaterialDO => selectedItem;

        /// <summary>
        /// Uses null-conditional access, so a null selection still prints the prefix with empty
        /// identifier and type.
        /// </summary>
        public override string ToString()
        {
            // Only the identifier and type are printed, not the whole selected item.
            return $"SelectMaterialItemAction {nameof(SelectedItem)}: {SelectedItem?.Id} {SelectedItem?.Type}";
        }
    }
}
