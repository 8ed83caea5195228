namespace App.Actions
{
    using System.Collections.Generic;
    using System.Linq;
    using CI.DataModel;
    using GALVENO.StructModel.Loading;
    using PrideZa.Store.Model;
    using PrideZa.SMemberStore.Actions;
    using PrideZa.SMemberStore.States;
    using Redux;

    /// <summary>
    /// Puts an edited imperfection into its load case in the storage, in place of the one of its id
    /// (020's ReducerRegistry; ConnectionReducer2 does the same in the built model). What the
    /// stability results (SetLbaResultsAction) change in the storage no file shows: they leave it.
    /// </summary>
    internal sealed class ImperfectionReducer : IActionApplier
    {
        internal static ImperfectionReducer Instance { get; } = new ImperfectionReducer();

        public void Apply(IAction action, object context, ChangeLogger changelog)
        {
            var storage = context as ContainerStorageImmutable;
            if (!(action is UpdateImperfectionAction update)
                || !storage.GetContainer<IStructureLoadCase>().TryGetValue(update.ImperfectionId, out IStructureLoadCase loadCase))
            {
                return;
            }

            var changed = ModelItemHelper.CreateShallowCopy2(loadCase);
            changed.ImperfectionCases = loadCase.ImperfectionCases.Select(i => i.Id == update.ImperfectionCaseItem.Id ? update.ImperfectionCaseItem : i).ToList();
            LoadCaseReplacer.Replace(storage, changed, null, changelog);
        }
    }
}
