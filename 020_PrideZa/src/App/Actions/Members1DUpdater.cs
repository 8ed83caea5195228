/*
 * Applies a members update action to an immutable container storage: each member in the action has
 * its difference from the stored version handed to the change log and then replaces that version
 * under its id.
 */
namespace App.Actions
{
    using System.Collections.Immutable;
    using GALVENO.StructModel.Structure;
    using PrideZa.Store.Model;
    using PrideZa.SMemberStore.Tools;

    internal sealed class Members1DUpdater : IActionApplier
    {
        public void Apply(Redux.IAction action, object context, PrideZa.SMemberStore.States.ChangeLogger changelog)
        {
            var storage = context as PrideZa.Store.Model.ContainerStorageImmutable;
            // Taken before the loop, so diffs compare against the values held before this update.
            ImmutableDictionary<int, IMember1D> oldValues = storage.GetDictionary<IMember1D>();
            var members1D = storage.GetContainer<IMember1D>();
            var updateMembers1DAction = action as global::PrideZa.SMemberStore.Actions.UpdateMembers1DAction;
            foreach (var current in updateMembers1DAction.Members)
            {
                var member = current;
                // The lambda defers the diff to the change logger; an id absent from oldValues
                // throws KeyNotFoundException when it runs.
                changelog.LogObj(() => ObjectDiffTools.GetDifferences(oldValues[member.Id], member));
                members1D.SetItem(member, member.Id);
            }
        }
    }
}
