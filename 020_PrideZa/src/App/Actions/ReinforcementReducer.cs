namespace App.Actions
{
    using System;
    using GALVENO.StructModel.Structure;
    using PrideZa.Store.Model;
    using PrideZa.SMemberStore.Services;
    using PrideZa.SMemberStore.States;

    /// <summary>
    /// Updates a reinforced design member's 3D reinforcement in the storage through the substructure
    /// service (020's ReducerRegistry): the changed storage and the change log.
    /// </summary>
    internal static class ReinforcementReducer
    {
        internal static Tuple<ContainerStorageImmutable, ChangeLogger> Reduce(ISubStructureService service, IReinforcedDesignMember reinforcement, ContainerStorageImmutable currentStorage, ContainerStorageImmutable storage, bool forceUpdate)
        {
            return service.Update3DReinforcement(reinforcement, storage, currentStorage, forceUpdate);
        }
    }
}
