/*
 * Gives implementers one read-only property that returns the member store's selected item.
 */
namespace App.Actions
{
    internal interface ISelectedItemProvider
    {
        PrideZa.SMemberStore.States.SelectedItem SelectedItem { get; }
    }
}
