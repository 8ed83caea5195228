/*
 * Writes new and updated materials into the given storage's material container and points every
 * component of the changed cross-section at the first material of each list. Both the storage and
 * the cross-section are changed in place, and the action keeps no state of its own.
 */
using CI.DataModel;
using GALVENO.StructModel.Libraries.CrossSection;
using GALVENO.StructModel.Libraries.Material;
using PrideZa.Store.Model;
using Redux;
using System.Collections.Generic;

namespace PrideZa.Store.Actions
{
    /// <summary>
    /// Adds new and updated materials to the storage and assigns them to the cross-section components.
    /// </summary>
    public class UpdateStorageOfMaterialsAction : IAction
    {
        public UpdateStorageOfMaterialsAction(ICrossSection changedCss, IList<IMaterial> newMaterials, IList<IMaterial> updatedMaterials, ContainerStorageImmutable storage)
        {
            // Without a material container, neither list is stored and no component is changed.
            if (storage.TryGetContainer(out IContainer<IMaterial> materialContainer))
            {
                var components = changedCss.Components.Items;

                if (newMaterials != null && newMaterials.Count > 0)
                {
                    foreach (var material in newMaterials)
                    {
                        materialContainer.AddWithId(material, material.Id);
                    }

                    foreach (var component in components)
                    {
                        component.Material = newMaterials[0];
                    }
                }

                if (updatedMaterials != null && updatedMaterials.Count > 0)
                {
                    foreach (var material in updatedMaterials)
                    {
                        materialContainer.AddWithId(material, material.Id);
                    }

                    foreach (var component in components)
                    {
                        // When both lists are non-empty, updated materials are applied last, so
                        // components end with updatedMaterials[0].
                        component.Material = updatedMaterials[0];
                    }
                }
            }
        }
    }
}
