/*
 * Redux action carrying one edited hierarchical item and whether it is being added, updated or
 * removed. Of the helper overloads shown, only the cost one takes the action type.
 */
using PrideZa.SettingsStore.BasicTypes;
using Redux;

namespace PrideZa.SettingsStore.Actions
{
    public enum ActionType
    {
        Add,
        Update,
        Remove
    }
    public class UpdateSettingsAction : IAction
    {
        public IHierarchicalItem Item { get; set; }
        public ActionType ActionType { get; set; }

        public UpdateSettingsAction(IHierarchicalItem item, ActionType actionType)
        {
            Item = item;
            ActionType = actionType;
        }
    }
}
