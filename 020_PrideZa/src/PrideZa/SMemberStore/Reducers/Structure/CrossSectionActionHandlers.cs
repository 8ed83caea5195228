/*
 * Adds a cross section to the storage passed as context, after first adding its materials and then
 * running each of them through the material update applier. Before the section is stored under its
 * own id, each of its public IMaterial properties is repointed to the stored material with the
 * same id, so the section shares the storage's material instances. A small helper also gives a
 * null-tolerant shallow copy of substructure geometry.
 */
using Redux;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.Reducers.Structure.ActionHandler;
using CI.Common;
using GALVENO.StructModel.Structure;
using PrideZa.Store.Model;
using System;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.CrossSection;
using PrideZa.SMemberStore.States;

namespace PrideZa.SMemberStore.Reducers.Structure
{
    public static class StructureReducersHelper
    {
        /// <summary>
        /// Returns null for a null source instead of throwing.
        /// </summary>
        public static GALVENO.StructModel.Structure.ISubStructureGeometry CreateShallowCopy(GALVENO.StructModel.Structure.ISubStructureGeometry source)
        {
            return source?.ShallowCopy();
        }
    }
}
namespace App.Actions
{
    internal sealed class AddCrossSectionReducer : IActionApplier
    {
        /// <summary>
        /// Context is expected to be a ContainerStorageImmutable; the same instance is passed to
        /// the nested appliers, so their changes are visible to the lookup below.
        /// </summary>
        public void Apply(IAction action, object context, ChangeLogger changelog)
        {
            var addCrossSectionAction = action as AddCrossSectionAction;

            // Materials
            if (addCrossSectionAction.Materials?.Count > 0)
            {
                var reducer = new AddMaterialsAction(addCrossSectionAction.Materials);
                new AddMaterialsReducer().Apply(reducer, context, changelog);
            }

            // Materials
            if (addCrossSectionAction.Materials?.Count > 0)
            {
                // Runs after the add step, so every material is already in the storage when its
                // update is applied.
                foreach (var material in addCrossSectionAction.Materials)
                {
                    new UpdateMaterialReducer().Apply(new UpdateMaterialAction(material), context, changelog);
                }
            }

            // CrossSections
            if (addCrossSectionAction.CrossSection != null)
            {
                // Each IMaterial property of the section is pointed at the stored material of the same
                // id; a material that the storage lacks stays as it is.
                var materials = (context as ContainerStorageImmutable).GetContainer<IMaterial>();
                // Each tuple pairs a property (Item1) with the object that owns it (Item2), which
                // is why reads and writes go through Item1 on Item2.
                foreach (var property in ReflectionTools.GetAllPublicPropertiesOfType<IMaterial>(addCrossSectionAction.CrossSection))
                {
                    if (property.Item1.GetValue(property.Item2) is IMaterial material && materials.TryGetValue(material.Id, out IMaterial storedMaterial))
                    {
                        property.Item1.SetValue(property.Item2, storedMaterial);
                    }
                }

                (context as ContainerStorageImmutable).GetContainer<ICrossSection>().AddWithId(addCrossSectionAction.CrossSection, addCrossSectionAction.CrossSection.Id);
            }
        }
    }
}
