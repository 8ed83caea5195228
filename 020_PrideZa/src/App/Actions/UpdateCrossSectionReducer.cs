namespace App.Actions
{
    using GALVENO.StructModel.Libraries.CrossSection;
    using PrideZa.Store.Model;
    using PrideZa.SMemberStore.Actions;
    using PrideZa.SMemberStore.States;
    using PrideZa.SMemberStore.Tools;
    using Redux;

    /// <summary>
    /// Replaces the stored cross-section with the UpdateCrossSectionAction's one under its id, and
    /// gives the 1D elements that held the old one the changed one.
    /// </summary>
    internal sealed class UpdateCrossSectionReducer : IActionApplier
    {
        public void Apply(IAction action, object context, ChangeLogger changelog)
        {
            var storage = context as ContainerStorageImmutable;
            var crossSections = storage.GetContainer<ICrossSection>();
            ICrossSection crossSection = (action as UpdateCrossSectionAction).UpdatedCrossSection;
            if (crossSections.TryGetValue(crossSection.Id, out ICrossSection oldCrossSection))
            {
                changelog.EvaluateChange(() => ObjectDiffTools.GetDifferences(oldCrossSection, crossSection));
                AssignCrossSectionReducer.Replace(storage, oldCrossSection, crossSection, changelog);
            }

            crossSections.Set(crossSection, crossSection.Id);
        }
    }
}
