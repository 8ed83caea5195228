namespace App.Actions
{
    using System.Collections.Generic;
    using System.Linq;
    using CI.DataModel;
    using GALVENO.StructModel.Libraries.CrossSection;
    using GALVENO.StructModel.Structure;
    using PrideZa.Store.Model;
    using PrideZa.SMemberStore.Actions;
    using PrideZa.SMemberStore.States;
    using PrideZa.SMemberStore.Tools;
    using Redux;

    /// <summary>
    /// Gives the elements of an AssignCrossSectionAction the stored cross-section at both ends; each
    /// element is replaced by a changed copy, so the earlier storage keeps the element as it was.
    /// </summary>
    internal sealed class AssignCrossSectionReducer : IActionApplier
    {
        public void Apply(IAction action, object context, ChangeLogger changelog)
        {
            var storage = context as ContainerStorageImmutable;
            var assignAction = action as AssignCrossSectionAction;
            ICrossSection crossSection = storage.GetContainer<ICrossSection>()[assignAction.CrossSectionId];
            var elements = storage.GetContainer<IElement1D>();
            foreach (int elementId in assignAction.ElementIds)
            {
                Assign(elements, elements[elementId], crossSection, crossSection, changelog);
            }
        }

        /// <summary>
        /// Gives the changed cross-section to the ends of the stored elements that held the old one.
        /// </summary>
        internal static void Replace(ContainerStorageImmutable storage, ICrossSection oldCrossSection, ICrossSection crossSection, ChangeLogger changelog)
        {
            var elements = storage.GetContainer<IElement1D>();
            List<IElement1D> holders = elements.Where(e => e.CrossSectionBegin == oldCrossSection || e.CrossSectionEnd == oldCrossSection).ToList();
            foreach (IElement1D element in holders)
            {
                Assign(elements, element,
                    element.CrossSectionBegin == oldCrossSection ? crossSection : element.CrossSectionBegin,
                    element.CrossSectionEnd == oldCrossSection ? crossSection : element.CrossSectionEnd,
                    changelog);
            }
        }

        private static void Assign(IContainer<IElement1D> elements, IElement1D element, ICrossSection begin, ICrossSection end, ChangeLogger changelog)
        {
            IElement1D changed = ModelItemHelper.CreateShallowCopy(element);
            changed.CrossSectionBegin = begin;
            changed.CrossSectionEnd = end;
            changelog.EvaluateChange(() => ObjectDiffTools.GetDifferences(element, changed));
            elements.Set(changed, element.Id);
        }
    }
}
