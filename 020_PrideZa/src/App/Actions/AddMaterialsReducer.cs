namespace App.Actions
{
    using GALVENO.StructModel.Libraries.Material;
    using PrideZa.Store.Model;
    using PrideZa.SMemberStore.Actions;
    using PrideZa.SMemberStore.States;
    using PrideZa.SMemberStore.Tools;
    using Redux;

    /// <summary>
    /// Puts the materials of an AddMaterialsAction into the storage given as context: a material
    /// with an id is stored under it, one without (zero or less) gets the next free id.
    /// </summary>
    internal sealed class AddMaterialsReducer : IActionApplier
    {
        public void Apply(IAction action, object context, ChangeLogger changelog)
        {
            var materials = (context as ContainerStorageImmutable).GetContainer<IMaterial>();
            foreach (var material in (action as AddMaterialsAction).Materials)
            {
                if (material.Id > 0)
                {
                    materials.Set(material, material.Id);
                }
                else
                {
                    materials.Add(material);
                }

                changelog.EvaluateChange(() => new ObjectDiff(material.Id, typeof(IMaterial), nameof(material.Name)));
            }
        }
    }
}
