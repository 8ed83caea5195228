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
    /// Puts the point loads of an UpdatePointLoadOnLineAction in place of the load case's point
    /// loads of their ids, in a copy of the load case with a new list, so the earlier storage keeps
    /// its own.
    /// </summary>
    internal sealed class UpdatePointLoadOnLineReducer : IActionApplier
    {
        private static UpdatePointLoadOnLineReducer instance;

        private UpdatePointLoadOnLineReducer()
        {
        }

        internal static UpdatePointLoadOnLineReducer Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new UpdatePointLoadOnLineReducer();
                }

                return instance;
            }
        }

        public void Apply(IAction action, object context, ChangeLogger changelog)
        {
            var storage = context as ContainerStorageImmutable;
            var update = action as UpdatePointLoadOnLineAction;
            if (!storage.GetContainer<IStructureLoadCase>().TryGetValue(update.LoadCaseId, out IStructureLoadCase loadCase))
            {
                return;
            }

            var loads = new List<IPointLoadOnLine>(loadCase.PointLoadsOnLine ?? Enumerable.Empty<IPointLoadOnLine>());
            bool replaced = false;
            foreach (var load in update.Loads)
            {
                int index = loads.FindIndex(l => l.Id == load.Id);
                if (index >= 0)
                {
                    loads[index] = load;
                    replaced = true;
                }
            }

            if (!replaced)
            {
                return;
            }

            var changed = ModelItemHelper.CreateShallowCopy2(loadCase);
            changed.PointLoadsOnLine = loads;
            LoadCaseReplacer.Replace(storage, changed, null, changelog);
        }
    }
}
