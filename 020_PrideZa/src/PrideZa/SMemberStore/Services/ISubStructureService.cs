using System;
using System.Collections.Generic;
using GALVENO.StructModel.Structure;
using PrideZa.SMemberStore.Actions;
using PrideZa.Store.Model;
using PrideZa.SMemberStore.States;

namespace PrideZa.SMemberStore.Services;

/// <summary>
/// Handles all user actions in a particular substructure. Eg creating a new connection point
/// </summary>
public interface ISubStructureService
{
    /// <summary>
    /// Rotates the contour of the design member in the XY KCS to fit the point in the global X-axis
    /// </summary>
    Tuple<ContainerStorageImmutable, ChangeLogger?> SetDesignMemberRotationX(
        SetDesignMemberRotationXParams param,
        ContainerStorageImmutable currentStorage);

    /// <summary>
    /// Associates given point with given design member and resets other points
    /// This will also update the connection point
    /// </summary>
    Tuple<ContainerStorageImmutable, ChangeLogger?> UpdateRelatedMemberPoint(
        UpdateRelatedMemberPointParameters param,
        ContainerStorageImmutable currentStorage);
    
    /// <summary>
    /// Forces the details of the connection to be redesigned for given connection point
    /// </summary>
    (ContainerStorageImmutable, ChangeLogger?) ResetMasterConnection(IConnectionPoint connectionPoint, ContainerStorageImmutable currentStorage);
        
    /// <summary>
    /// Updates all reinforcements in given substructure if they have not been updated yet
    /// Used to set the sidecar and connections 
    /// </summary>
    Tuple<ContainerStorageImmutable, ChangeLogger?> UpdateStorageFromRcs(ContainerStorageImmutable currentStorage, ContainerStorageImmutable storageFromRcs);

    /// <summary>
    /// Used for updating specific reinforced design member used outside of project
    /// </summary>
    Tuple<ContainerStorageImmutable, ChangeLogger?> Update3DReinforcement(IReinforcedDesignMember reinforcedDesignMember, ContainerStorageImmutable storage, ContainerStorageImmutable currentStorage, bool forceUpdate);

    /// <summary>
    /// Overload taking member ids instead of a member instance; the storage and forceUpdate
    /// arguments are the same as in the overload above.
    /// </summary>
    Tuple<ContainerStorageImmutable, ChangeLogger?> Update3DReinforcement(IList<int> reinforcedDesignMemberIds, ContainerStorageImmutable storage, ContainerStorageImmutable currentStorage, bool forceUpdate);

    /// <summary>
    /// Creates a new non-directly assigned connection point in given substructure at the given points
    /// </summary>
    Tuple<int, ContainerStorageImmutable, ChangeLogger?> CreateConnectionPointRel(
        CreateConnectionPointParameters add,
        ContainerStorageImmutable currentStorage);

    /// <summary>
    /// Replaces current stirrup pattern for another in the given stirrup
    /// Also updates all rebars in the connection contour
    /// </summary>
    Tuple<ContainerStorageImmutable, ChangeLogger?> UpdateStirrupPattern(
        int stirrupId,
        IRebarStirrupPatternCollection patterns,
        ContainerStorageImmutable currentStorage);
    
    /// <summary>
    /// Updates points in storage
    /// </summary>
    /// <returns>New storage containing updated points</returns>
    (ContainerStorageImmutable, ChangeLogger?) UpdatePoints(IEnumerable<CI.Geometry3D.IPoint3D> points, ContainerStorageImmutable currentStorage);

    /// <summary>
    /// Returns the id of the new design member with the new storage; the passed storage is not
    /// modified, callers keep the returned one.
    /// </summary>
    Tuple<int, ContainerStorageImmutable, ChangeLogger?> CreateDesignMemberInSubStructure(
        CreateDesignMemberInSubstructureParameters add,
        ContainerStorageImmutable currentStorage);

    /// <summary>
    /// Returns a new storage; the change logger is nullable, so callers cannot assume a change was
    /// recorded.
    /// </summary>
    Tuple<ContainerStorageImmutable, ChangeLogger?> DeleteDesignMemberInSubStructure(
        DeleteDesignMemberInSubstructureParameters del,
        ContainerStorageImmutable currentStorage);

    (int lastLoadingId, ContainerStorageImmutable storage, ChangeLogger? changeLogger) DeleteLoadCase(
        int loadingId,
        int loadCaseId,
        ContainerStorageImmutable currentStorage);

    /// <summary>
    /// A null sourceLoadCaseId creates a load case without a source; otherwise the given case is
    /// the source. Returns the new load case id.
    /// </summary>
    Tuple<int, ContainerStorageImmutable, ChangeLogger?> CreateLoadCase(
        int loadingId,
        int? sourceLoadCaseId,
        ContainerStorageImmutable currentStorage);

}
