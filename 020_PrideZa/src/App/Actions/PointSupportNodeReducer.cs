/*
 * Applies an UpdatePointSupportsNodeAction by writing each point support node into the store's
 * node container, logging its difference from the node already stored there. Because the
 * constructor is private, callers share one lazily created instance through Instance.
 */
namespace App.Actions
{
    using GALVENO.StructModel.Structure;
    using PrideZa.Store.Model;
    using PrideZa.SMemberStore.Actions;
    using PrideZa.SMemberStore.States;
    using PrideZa.SMemberStore.Tools;
    using Redux;

    internal sealed class PointSupportNodeReducer : IActionApplier
    {
        private static PointSupportNodeReducer instance;

        private PointSupportNodeReducer()
        {
        }

        internal static PointSupportNodeReducer Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new PointSupportNodeReducer();
                }

                return instance;
            }
        }

        public void Apply(IAction action, object context, ChangeLogger changelog)
        {
            var capturedContext = context as ContainerStorageImmutable;
            var container = capturedContext.GetContainer<IStructurePointSupportNode>();

            // Each item carries its own Id, which serves as the key for reading the previous node
            // and as the key for storing the new one.
            foreach (var item in (action as UpdatePointSupportsNodeAction).Items)
            {
                changelog.EvaluateChange(() => ObjectDiffTools.GetDifferences(container[item.Id], item));
                container.Set(item, item.Id);
            }
        }
    }
}
