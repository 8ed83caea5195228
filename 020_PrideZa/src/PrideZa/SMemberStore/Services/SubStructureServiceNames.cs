using System;
using CI.DataModel;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberStore.Tools;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using PrideZa.Store.Model;

namespace PrideZa.SMemberStore.Services;

/// <summary>
/// The names the member store's actions use for members of the substructure service.
/// </summary>
public static class SubStructureServiceNames
{
    /// <summary>
    /// Adds a design member to the substructure: the new member's id, the new storage and its change log.
    /// </summary>
    public static Tuple<int, ContainerStorageImmutable, ChangeLogger?> AddDesignMemberInSubstructure(this ISubStructureService service, CreateDesignMemberInSubstructureParameters param, ContainerStorageImmutable currentStorage)
    {
        return service.CreateDesignMemberInSubStructure(param, currentStorage);
    }

    /// <summary>
    /// Deletes a design member from the substructure: the new storage and its change log.
    /// </summary>
    public static Tuple<ContainerStorageImmutable, ChangeLogger?> DeleteDesignMemberInSubstructure(this ISubStructureService service, DeleteDesignMemberInSubstructureParameters param, ContainerStorageImmutable currentStorage)
    {
        return service.DeleteDesignMemberInSubStructure(param, currentStorage);
    }

    /// <summary>
    /// Adds a connection point: the new point's id, the new storage and its change log.
    /// </summary>
    public static Tuple<int, ContainerStorageImmutable, ChangeLogger?> AddConnectionPoint(this ISubStructureService service, CreateConnectionPointParameters param, ContainerStorageImmutable currentStorage)
    {
        return service.CreateConnectionPointRel(param, currentStorage);
    }

    /// <summary>
    /// Puts the edited connection point into a copy of the storage in place of the one stored
    /// under its id: the new storage and the record of what changed.
    /// </summary>
    public static (ContainerStorageImmutable, ChangeLogger) EditConnectionPoint(this ISubStructureService service, IConnectionPoint model, ContainerStorageImmutable currentStorage)
    {
        ContainerStorageImmutable storage = currentStorage.ShallowCopy();
        IContainer<IConnectionPoint> connectionPoints = storage.GetContainer<IConnectionPoint>();
        ChangeLogger log = new ChangeLogger();
        if (connectionPoints.TryGetValue(model.Id, out IConnectionPoint old))
        {
            log.EvaluateChange(() => ObjectDiffTools.GetDifferences(old, model));
        }

        connectionPoints.Set(model, model.Id);
        return (storage, log);
    }
}
