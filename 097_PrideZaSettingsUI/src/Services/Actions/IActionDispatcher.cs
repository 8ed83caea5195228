using PrideZa.SettingsStore.Actions;

namespace PrideZa.SettingsUI.Services.Actions
{
    /// <summary>
    /// Hands an edit of a settings tree item (added, updated, removed) to its settings store.
    /// </summary>
    public interface IActionDispatcher
    {
        void Dispatch(object obj, ActionType actionType);
    }
}
