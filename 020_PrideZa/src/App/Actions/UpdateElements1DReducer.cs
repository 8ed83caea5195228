namespace App.Actions
{
    using GALVENO.StructModel.Structure;
    using PrideZa.Store.Model;
    using PrideZa.SMemberStore.Actions;
    using PrideZa.SMemberStore.States;
    using PrideZa.SMemberStore.Tools;
    using Redux;

    /// <summary>
    /// Replaces the stored 1D elements with the UpdateElements1DAction's ones under their ids,
    /// logging each element's differences first.
    /// </summary>
    internal sealed class UpdateElements1DReducer : IActionApplier
    {
        public void Apply(IAction action, object context, ChangeLogger changelog)
        {
            var elements = (context as ContainerStorageImmutable).GetContainer<IElement1D>();
            foreach (var current in (action as UpdateElements1DAction).ModifiedElements)
            {
                var element = current;
                if (elements.TryGetValue(element.Id, out IElement1D oldElement))
                {
                    changelog.EvaluateChange(() => ObjectDiffTools.GetDifferences(oldElement, element));
                }

                elements.Set(element, element.Id);
            }
        }
    }
}
