/*
 * Applies an UpdateConnectedMembersAction to a ContainerStorageImmutable context: each key/value
 * item is diffed against the connected member currently held under that key, then written over it.
 */
namespace App.Actions
{
    using GALVENO.StructModel.Structure;
    using PrideZa.Store.Model;
    using PrideZa.SMemberStore.Actions;
    using PrideZa.SMemberStore.States;
    using PrideZa.SMemberStore.Tools;
    using Redux;

    internal sealed class ConnectedMembersReducer : IActionApplier
    {
        public ConnectedMembersReducer()
        {
        }

        public void Apply(IAction action, object context, ChangeLogger changelog)
        {
            var capturedContext = context as ContainerStorageImmutable;
            var connectedMembers = capturedContext.ConnectedMembers;
            var container = capturedContext.GetContainer<IConnectedMember>();

            // The action must be an UpdateConnectedMembersAction and the context a
            // ContainerStorageImmutable, because both are cast with as and then used directly.
            foreach (var item in (action as UpdateConnectedMembersAction).Items)
            {
                // The diff is handed to the logger as a lambda, so ChangeLogger decides when it is
                // evaluated.
                changelog.EvaluateChange(() => ObjectDiffTools.GetDifferences(connectedMembers[item.Key], item.Value));
                container.Set(item.Value, item.Key);
            }
        }
    }
}
