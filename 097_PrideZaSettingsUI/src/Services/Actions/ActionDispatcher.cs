/*
 * Sends UI edits to the settings store: Dispatch wraps the item and action type in an
 * UpdateSettingsAction for the store given to the constructor.
 */
using PrideZa.SettingsStore.Actions;
using PrideZa.SettingsStore.BasicTypes;
using PrideZa.SettingsStore.States;

namespace PrideZa.SettingsUI.Services.Actions
{
    public class ActionDispatcher : IActionDispatcher
    {
        private readonly PrideZa.SettingsStore.ISettingsStore<ISettingsState> settingsStore;

        public ActionDispatcher(PrideZa.SettingsStore.ISettingsStore<ISettingsState> settingsStore)
        {
            this.settingsStore = settingsStore;
        }

        public void Dispatch(object obj, ActionType actionType)
        {
            // An argument that is not an IHierarchicalItem becomes a null item here, with no
            // exception.
            var item = obj as IHierarchicalItem;
            settingsStore.Dispatch(new UpdateSettingsAction(item, actionType));
        }
    }
}
