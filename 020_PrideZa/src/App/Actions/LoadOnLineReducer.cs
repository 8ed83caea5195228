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
    /// Adds, copies, deletes or updates a load on a line of a load case. The load case is replaced
    /// by a copy with a new list of loads, so the earlier storage keeps its own; a load is found by
    /// its id, and a new one gets the next id of the load case's loads.
    /// </summary>
    internal sealed class LoadOnLineReducer : IActionApplier
    {
        private static LoadOnLineReducer instance;

        private LoadOnLineReducer()
        {
        }

        internal static LoadOnLineReducer Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new LoadOnLineReducer();
                }

                return instance;
            }
        }

        public void Apply(IAction action, object context, ChangeLogger changelog)
        {
            var storage = context as ContainerStorageImmutable;
            var loadAction = action as LoadOnLineAction;
            if (!storage.GetContainer<IStructureLoadCase>().TryGetValue(loadAction.LoadCaseId, out IStructureLoadCase loadCase))
            {
                return;
            }

            var loads = new List<ILoadOnLine>(loadCase.LoadsOnLine ?? Enumerable.Empty<ILoadOnLine>());
            int nextId = loads.Count == 0 ? 1 : loads.Max(l => l.Id) + 1;
            switch (action)
            {
                case AddLoadOnLineAction add:
                    var newLoad = add.LoadingFactory.CreateLoadOnLine();
                    newLoad.GeometryPolyLine = add.LoadingGeometry;
                    newLoad.Id = nextId;
                    loads.Add(newLoad);
                    break;

                case CopyLoadOnLineAction copy:
                    var source = loads.FirstOrDefault(l => l.Id == copy.SourceLoadId);
                    if (source == null)
                    {
                        return;
                    }

                    var copied = ModelItemHelper.CreateShallowCopy(source);
                    copied.Id = nextId;
                    loads.Add(copied);
                    break;

                case DeleteLoadOnLineAction delete:
                    if (loads.RemoveAll(l => l.Id == delete.SourceLoadId) == 0)
                    {
                        return;
                    }

                    break;

                case UpdateLoadOnLineAction update:
                    int index = loads.FindIndex(l => l.Id == update.Load.Id);
                    if (index < 0)
                    {
                        return;
                    }

                    loads[index] = update.Load;
                    break;

                default:
                    return;
            }

            var changed = ModelItemHelper.CreateShallowCopy2(loadCase);
            changed.LoadsOnLine = loads;
            LoadCaseReplacer.Replace(storage, changed, null, changelog);
        }
    }
}
