/*
 * Maintains the immutable list of non-conformity issues. Add actions append their items, clear
 * actions empty the list, and any other action returns the same instance.
 */
namespace App.Actions {
    using System.Collections.Immutable;
    using GALVENO.Services.NonConformity;
    using PrideZa.SMemberStore.Actions;
    using Redux;
    using System.Collections.Generic;

    internal static class NonConformityReducer
    {
        internal static ImmutableList<INonConformityIssue> Reduce(
            ImmutableList<INonConformityIssue> state,
            IAction action)
        {
            if (action is AddNonConformityAction addAction)
            {
                // AddRange returns a new list with the items after the existing ones, keeping
                // duplicates; the old list stays unchanged.
                return state.AddRange(addAction.NonConformityItems);
            }
            else if (action is ClearNonConformityAction)
            {
                return state.Clear();
            }

            return state;
        }
    }
}
