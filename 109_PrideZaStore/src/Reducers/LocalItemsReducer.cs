/*
 * Replaces the local connection items with those carried by an open-project action and returns the
 * state unchanged for any other action.
 */
using System.Collections.Immutable;
using Redux;
using PrideZa.Store.Actions;
using PrideZa.Store.States;

namespace PrideZa.Store.Reducers
{
    internal static class LocalItemsReducer
    {
        public static ImmutableList<NotContaineredItem> InvokeConnections(ImmutableList<NotContaineredItem> state, IAction action)
        {
            if (action is OpenProjectAction openProjectAction)
            {
                return ImmutableList.CreateRange<NotContaineredItem>(openProjectAction.LocalConnections);
            }
            else
            {
                return state;
            }
        }
    }
}
