using GALVENO.StructModel;
using GALVENO.StructModel.Structure;
using SyneLin.OpenModel.Connection;
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using GALVENO.StructModel.Loading;
using CI.DataModel;
using SyneLin.OpenModel;
using GALVENO.StructModel.Material;
using GALVENO.StructModel.CrossSection;
using SyneLin.OpenModel.CrossSection;
using SyneLin.OpenModel.Loading;
using SyneLin.OpenModel.Geometry3D;
using SyneLin;
using PrideZa.Store.Extensions;
using SyneLin.SyneLinApiModel.Dummy;
using SyneLin.OpenModel.Node;
using CI.ProjectData;
using PrideZa.Store.Model;
using PrideZa.Store.SyneLinApiModel.Connection;
using CI.Geometry3D;
using PrideZa.Store.Services.SyneLinApiExtensions;
using PrideZa.Plugin.Utilities;
using CI.CrossSection;
using GALVENO.StructModel.Plugins;

namespace PrideZa.Store.Services
{
	/// <summary>
	/// Model edits that never change the storage passed in; each one returns a new immutable
	/// storage, and callers must keep that result.
	/// </summary>
	public interface IStructuralModelService
    {
        #region Connections

        /// <summary>
        /// Adds the result class to connection point.
        /// </summary>
        /// <param name="currentStorage">Current storage.</param>
        /// <param name="connectionPoint">Connection point.</param>
        /// <param name="resultClass">Result class.</param>
        /// <returns>Container storage immutable.</returns>
        ContainerStorageImmutable AddResultClassToConnectionPoint(ContainerStorageImmutable currentStorage, IConnectionPoint connectionPoint, IResultClass resultClass);

        /// <summary>
        /// Adds the result class to substructure
        /// </summary>
        /// <returns>New storage.</returns>
        ContainerStorageImmutable AddResultClassToSubStructure(ContainerStorageImmutable currentStorage, ISubStructure subStructure, IResultClass resultClass);

        /// <summary>
        /// Deletes all connections.
        /// </summary>
        /// <param name="currentStorage">Current storage.</param>
        /// <param name="location">Project location.</param>
        /// <returns>Container storage immutable.</returns>
        ContainerStorageImmutable DeleteAllConnections(ContainerStorageImmutable currentStorage, ProjectLocationInfo location);

		/// <summary>
		/// Deletes all substructures.
		/// </summary>
		/// <param name="currentStorage">Current storage.</param>
		/// <returns></returns>
		ContainerStorageImmutable DeleteAllSubStructures(ContainerStorageImmutable currentStorage);

        /// <summary>
        /// Deletes Connection.
        /// </summary>
        /// <param name="currentStorage">Current storage.</param>
        /// <param name="connectionPoints">ConnectionPoint.</param>
        /// <returns>Container storage immutable.</returns>
        ContainerStorageImmutable DeleteConnection(ContainerStorageImmutable currentStorage, IEnumerable<IConnectionPoint> connectionPoints);

		/// <summary>
		/// Deletes the sub structure.
		/// </summary>
		/// <param name="currentStorage">The current storage.</param>
		/// <param name="substructures">The substructures Id.</param>
		/// <returns></returns>
		ContainerStorageImmutable DeleteSubStructure(ContainerStorageImmutable currentStorage, IEnumerable<ISubStructure> substructures);

		/// <summary>
		/// Edits the project data.
		/// </summary>
		/// <param name="currentStorage">Current storage.</param>
		/// <param name="newProjectData">New project data.</param>
		/// <returns>Container storage immutable.</returns>
		ContainerStorageImmutable EditProjectData(ContainerStorageImmutable currentStorage, IProjectData newProjectData);


		/// <summary>
		/// Removes the result class from connection point.
		/// </summary>
		/// <param name="currentStorage">The current storage.</param>
		/// <param name="connectionPoint">The connection point.</param>
		/// <param name="resultClass">The result class.</param>
		/// <returns></returns>
		ContainerStorageImmutable RemoveResultClassFromConnectionPoint(ContainerStorageImmutable currentStorage,
			IConnectionPoint connectionPoint, IResultClass resultClass);

		/// <summary>
		/// Removes the result class from substructure
		/// </summary>
		/// <returns>New storage.</returns>
		ContainerStorageImmutable RemoveResultClassFromSubStructure(ContainerStorageImmutable currentStorage, ISubStructure subStructure, IResultClass resultClass);

		/// <summary>
		/// Unlike the others, this starts from a structural model rather than a storage and returns
		/// the storage built after the reset.
		/// </summary>
		ContainerStorageImmutable ResetItems(IStructuralModel currentStructuralModel, IEnumerable<IModelItem> items, IIdeaProject project);

		/// <summary>
		/// Creates the connection points.
		/// </summary>
		/// <param name="containerStorage">The container storage.</param>
		/// <param name="node">The new CI node.</param>
		/// <param name="connectedItems">The connected items.</param>
		/// <param name="project">The project.</param>
		/// <returns></returns>
		ValueTuple<IConnectionPoint, ContainerStorageImmutable> CreateConnectionPoint(ContainerStorageImmutable containerStorage, IPoint3D node, List<IModelItem> connectedItems, IIdeaProject project);

		/// <summary>
		/// Creates the sub structures
		/// </summary>
		/// <param name="containerStorage">The container storage.</param>
		/// <param name="nodes">The nodes.</param>
		/// <param name="connectedItems">The connected items.</param>
		/// <param name="project">The project.</param>
		/// <returns></returns>
		ValueTuple<ISubStructure, ContainerStorageImmutable> CreateSubStructure(ContainerStorageImmutable containerStorage, List<IModelItem> nodes, List<IModelItem> connectedItems, IIdeaProject project);

		/// <summary>
		/// Sets is configured.
		/// </summary>
		/// <param name="currentStorage">Current storage.</param>
		/// <param name="items">The connections.</param>
		/// <param name="isConfigured">Is isConfigured flag.</param>
		/// <param name="location">Project location.</param>
		/// <returns>Container storage immutable.</returns>
		ContainerStorageImmutable SetIsConfigured(ContainerStorageImmutable currentStorage, IEnumerable<IModelItem> items, bool isConfigured, ProjectLocationInfo location);

		/// <summary>
		/// Sets the result class to connection point action.
		/// </summary>
		/// <param name="currentStorage">The current storage.</param>
		/// <param name="connectionPoint">The connection point.</param>
		/// <param name="resultClass">The result class.</param>
		/// <returns></returns>
		ContainerStorageImmutable SetResultClassToConnectionPointAction(ContainerStorageImmutable currentStorage,
			IConnectionPoint connectionPoint, IResultClass resultClass);

		/// <summary>
		/// Sets the result class to substructure
		/// </summary>
		/// <returns>New storage.</returns>
		ContainerStorageImmutable SetResultClassToSubStructure(ContainerStorageImmutable currentStorage, ISubStructure subStructure, IResultClass resultClass);
        #endregion
        #region Load
        /// <summary>
        /// Updates the loads
        /// </summary>
        /// <returns></returns>
        ContainerStorageImmutable UpdateLoad(ContainerStorageImmutable currentStorage, IEnumerable<IModelItem> itemsToUpdate, IIdeaProject project);

		/// <summary>
		/// The service is passed to itself so the implementation can call other service operations
		/// while applying the edits; deleted result classes are given by id.
		/// </summary>
		ContainerStorageImmutable UpdateResultClasses(IEnumerable<IResultClass> editedRC, IEnumerable<IResultClass> createdRC, List<int> deletedRC, ContainerStorageImmutable currentStorage, IStructuralModelService service);
		/// <summary>
		/// Applies all combination edits in one call and returns a single new storage.
		/// </summary>
		ContainerStorageImmutable UpdateCombinationClasses(IEnumerable<ICombiInput> editedCombinations, ContainerStorageImmutable currentStorage, IStructuralModelService service);
        #endregion Load
    }
}
