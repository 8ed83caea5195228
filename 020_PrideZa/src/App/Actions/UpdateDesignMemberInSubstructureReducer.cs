namespace App.Actions
{
    using GALVENO.StructModel.Structure;
    using PrideZa.Store.Model;
    using PrideZa.SMemberStore.Actions;
    using PrideZa.SMemberStore.States;
    using PrideZa.SMemberStore.Tools;
    using Redux;

    /// <summary>
    /// Replaces the stored design member of the substructure with the action's one under its id,
    /// logging the differences first.
    /// </summary>
    internal sealed class UpdateDesignMemberInSubstructureReducer : IActionApplier
    {
        public void Apply(IAction action, object context, ChangeLogger changelog)
        {
            var members = (context as ContainerStorageImmutable).GetContainer<IDesignMemberInSubStructure>();
            IDesignMemberInSubStructure member = (action as UpdateDesignMemberInSubstructureAction).DesignMember;
            if (members.TryGetValue(member.Id, out IDesignMemberInSubStructure oldMember))
            {
                changelog.EvaluateChange(() => ObjectDiffTools.GetDifferences(oldMember, member));
            }

            members.Set(member, member.Id);
        }
    }
}
