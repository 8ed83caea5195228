namespace App.Actions
{
    using GALVENO.StructModel.Libraries.Material;
    using PrideZa.Store.Model;
    using PrideZa.SMemberStore.Actions;
    using PrideZa.SMemberStore.States;
    using PrideZa.SMemberStore.Tools;
    using Redux;

    /// <summary>
    /// Replaces the stored material with the UpdateMaterialAction's one under its id, logging the
    /// differences to the material stored before.
    /// </summary>
    internal sealed class UpdateMaterialReducer : IActionApplier
    {
        public void Apply(IAction action, object context, ChangeLogger changelog)
        {
            var materials = (context as ContainerStorageImmutable).GetContainer<IMaterial>();
            IMaterial material = (action as UpdateMaterialAction).UpdatedMaterial;
            if (materials.TryGetValue(material.Id, out IMaterial oldMaterial))
            {
                changelog.EvaluateChange(() => ObjectDiffTools.GetDifferences(oldMaterial, material));
            }

            materials.Set(material, material.Id);
        }
    }
}
