using GALVENO;
using CI.DataModel;
using CI.Geometry3D;
using CI.Loading;
using CI.ProjectData;
using GALVENO.Results;
using GALVENO.Services.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.LoadingTableParser;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.SteelStructure;
using SyneLin;
using SyneLin.ConnectionPresenter.ImportModelPresenter;
using SyneLin.ConnectionPresenter.Tools;
using SyneLin.Connections.Tools;
using SyneLin.OpenModel.Connection;
using SyneLin.StreamlinedAndAddAttribute;
using SyneLin.StucturalModelFromOpenModel;
using PrideZa.Diagnostics;
using PrideZa.Plugin;
using PrideZa.Store.Model;
using PrideZa.Store.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Serialization;

namespace PrideZa.Services
{
	/// <summary>
	/// Implementation of <see cref="IStructuralModelService"/>.
	/// </summary>
	public class StructuralModelService : IStructuralModelService
	{
		private readonly PrideZa.AppAutomation.IModuleService moduleService;
		private readonly IConnectionPointConfigurator connectionTool;

		/// <summary>
		/// Initializes a new instance of the <see cref="StructuralModelService"/> class.
		/// </summary>
		/// <param name="moduleService">Module service.</param>
		/// <param name="connectionTool">API object for configuring <see cref="IConnectionPoint"/> objects.</param>
		public StructuralModelService(
			AppAutomation.IModuleService moduleService,
			IConnectionPointConfigurator connectionTool)
		{
			this.moduleService = moduleService;
			this.connectionTool = connectionTool;
		}

		/// <summary>
		/// Value used for logging scoping.
		/// </summary>
		private static readonly IIdeaLogger Logger = CiLoggerFactory.Create(nameof(StructuralModelService), default(LoggerCreationOptions));

		/// <summary>
		/// Add a load for a loading <paramref name="connectionPoint"/> with a <paramref name="resultClass"/> to the <paramref name="currentStorage"/>.
		/// </summary>
		/// <param name="currentStorage">Model to add.</param>
		/// <param name="connectionPoint">Connection point to add.</param>
		/// <param name="resultClass">Load to add.</param>
		/// <returns>Updated container storage.</returns>
		public ContainerStorageImmutable AddResultClassToConnectionPoint(ContainerStorageImmutable currentStorage, IConnectionPoint connectionPoint, IResultClass resultClass)
		{
			Logger.LogInfo($"Update CP({connectionPoint?.Id}<= RC({resultClass?.Id}");
			// Adding a class that is already assigned returns the same storage instance, and no
			// state flag is set.
			if (!connectionPoint.GetResultClasses().Contains(resultClass))
			{
				ContainerStorageImmutable updatedStorage = currentStorage.Clone();

				IConnectionPoint editedCP = ModelItemHelper.CreateShallowCopy2(connectionPoint);
				editedCP.GetResultClasses().Add(resultClass);

				IContainer<IConnectionPoint> conectionPointContainer = updatedStorage.GetContainer<IConnectionPoint>();
				// LoadingsChanged marks the point for recalculation. UpdateLoad clears it again.
				editedCP.State |= ConnectionPointState.LoadingsChanged;
				conectionPointContainer.SetItem(editedCP, editedCP.Id);
				return updatedStorage;
			}
			else
			{
				return currentStorage;
			}
		}

		/// <summary>
		/// Add a load for a loading <paramref name="subStructure"/> with a <paramref name="resultClass"/> to the <paramref name="currentStorage"/>.
		/// </summary>
		/// <param name="currentStorage">Model to add.</param>
		/// <param name="subStructure">Substructure to add.</param>
		/// <param name="resultClass">Load to add.</param>
		/// <returns>Updated container storage.</returns>
		public ContainerStorageImmutable AddResultClassToSubStructure(ContainerStorageImmutable currentStorage, ISubStructure subStructure, IResultClass resultClass)
		{
			Logger.LogInfo($"Update SS({subStructure?.Id}<= RC({resultClass?.Id}");
			if (!subStructure.GetLoading().GetResultClasses().Contains(resultClass))
			{
				ContainerStorageImmutable updatedStorage = currentStorage.Clone();

				ISubStructure editedSS = ModelItemHelper.CreateShallowCopy2(subStructure);
				editedSS.GetLoading().GetResultClasses().Add(resultClass);

				IContainer<ISubStructure> subStructureContainer = updatedStorage.GetContainer<ISubStructure>();
				// LoadingChanged is cleared again by UpdateLoad.
				editedSS.State |= SubStructureState.LoadingChanged;
				subStructureContainer.SetItem(editedSS, editedSS.Id);
				return updatedStorage;
			}
			else
			{
				return currentStorage;
			}
		}

		/// <summary>
		/// Delete all connections from the <paramref name="currentStorage"/>.
		/// </summary>
		/// <param name="currentStorage">Model to delete.</param>
		/// <param name="location">This parameter is ignored.</param>
		/// <returns>Updated container storage.</returns>
		public ContainerStorageImmutable DeleteAllConnections(ContainerStorageImmutable currentStorage, ProjectLocationInfo location)
		{
			Logger.LogInfo("Store.DeleteAllConnections");
			// When there is no connection point container, the same storage instance comes back,
			// and callers can detect that nothing changed.
			if (!currentStorage.IsContainer<IConnectionPoint>())
			{
				return currentStorage;
			}

			ContainerStorageImmutable updatedStorage = currentStorage.Clone();

			IContainer<IConnectionPoint> conectionPointContainer = updatedStorage.GetContainer<IConnectionPoint>();
			IContainer<ISubStructure> subStructuresContainer = updatedStorage.GetContainer<ISubStructure>();

			// Only connection points that belong to no substructure's geometry are removed. Points
			// owned by a substructure stay, so its geometry keeps referring to items that exist.
			// The list is materialised with ToArray first because the loop removes items from the
			// same container.
			foreach (IConnectionPoint connectionPoint in conectionPointContainer.Where(
				cp => !subStructuresContainer.Any(
					subStructure =>
						subStructure.GetGeometry().ConnectionPoints.Any(point => point.Id == cp.Id))).ToArray())
			{
				// Connection data held by the connection module is deleted before the point leaves
				// the store, while the point object is still available.
				this.DeleteConnectionMember(connectionPoint);
				conectionPointContainer.RemoveById(connectionPoint.Id);
			}

			return updatedStorage;
		}

		/// <summary>
		/// Delete all substructures from the <paramref name="currentStorage"/>.
		/// </summary>
		/// <param name="currentStorage">Model to delete.</param>
		/// <returns>Updated container storage.</returns>
		public ContainerStorageImmutable DeleteAllSubStructures(ContainerStorageImmutable currentStorage)
		{
			Logger.LogInfo("DeleteAllSubStructures");
			if (currentStorage.IsContainer<ISubStructure>())
			{
				ContainerStorageImmutable updatedStorage = currentStorage.Clone();

				IContainer<ISubStructure> substructureContainer = updatedStorage.GetContainer<ISubStructure>();
				IContainer<ISubStructureGeometry> geometryContainer = updatedStorage.GetContainer<ISubStructureGeometry>();
				IContainer<ISubStructureLoading> loadingContainer = updatedStorage.GetContainer<ISubStructureLoading>();
				IContainer<IDesignMemberInSubStructure> designMemberContainer = updatedStorage.GetContainer<IDesignMemberInSubStructure>();

				substructureContainer.Clear();
				geometryContainer.Clear();
				loadingContainer.Clear();
				designMemberContainer.Clear();
				return updatedStorage;
			}
			else
			{
				return currentStorage;
			}
		}

		/// <summary>
		/// Delete the <paramref name="connectionPoints"/> from the <paramref name="currentStorage"/>.
		/// </summary>
		/// <param name="currentStorage">Model to edit.</param>
		/// <param name="connectionPoints">Connection to delete.</param>
		/// <returns>Updated container storage.</returns>
		public ContainerStorageImmutable DeleteConnection(ContainerStorageImmutable currentStorage, IEnumerable<IConnectionPoint> connectionPoints)
		{
			Logger.LogInfo("Delete connection");
			ContainerStorageImmutable updatedStorage = currentStorage.Clone();

			IContainer<IConnectionPoint> conectionPointContainer = updatedStorage.GetContainer<IConnectionPoint>();
			foreach (IConnectionPoint cp in connectionPoints)
			{
				this.DeleteConnectionMember(cp);
				conectionPointContainer.RemoveById(cp.Id);
			}
			return updatedStorage;
		}

		/// <summary>
		/// Delete the <paramref name="substructures"/> from the <paramref name="currentStorage"/>.
		/// </summary>
		/// <param name="currentStorage">Model to edit.</param>
		/// <param name="substructures">SubStructure to delete.</param>
		/// <returns>Updated container storage.</returns>
		public ContainerStorageImmutable DeleteSubStructure(ContainerStorageImmutable currentStorage, IEnumerable<ISubStructure> substructures)
		{
			Logger.LogInfo("Delete substructure");
			ContainerStorageImmutable updatedStorage = currentStorage.Clone();

			IContainer<ISubStructure> substructureContainer = updatedStorage.GetContainer<ISubStructure>();
			IContainer<ISubStructureGeometry> geometryContainer = updatedStorage.GetContainer<ISubStructureGeometry>();
			IContainer<ISubStructureLoading> loadingContainer = updatedStorage.GetContainer<ISubStructureLoading>();
			IContainer<IDesignMemberInSubStructure> designMemberInSsContainer = updatedStorage.GetContainer<IDesignMemberInSubStructure>();
			// Each substructure owns separate items in four containers: itself, its geometry, its
			// loading and its design members. All of them are removed by id so that no orphan
			// items remain. The loading is keyed by ModelId, not Id.
			foreach (ISubStructure ss in substructures)
			{
				// delete ss
				substructureContainer.RemoveById(ss.Id);

				// delete geometry
				geometryContainer.RemoveById((ss.GetGeometry() as IModelItem).Id);

				// delete loading
				loadingContainer.RemoveById(ss.GetLoading().ModelId);

				// find and delete DesignMemberInSubStructure
				foreach (IDesignMemberInSubStructure dmInSs in ss.GetGeometry().GetMemberEditViews().Concat(ss.GetGeometry().GetAnalysisMemberViews()))
				{
					// The member view lists can contain null entries, and those are skipped.
					if (dmInSs != null)
					{
						designMemberInSsContainer.RemoveById(dmInSs.Id);
					}
				}

				(this.moduleService.GetModule(typeof(AppAutomation.IMemberModule)) as AppAutomation.IMemberModule).DeleteMemberData(ss);
			}

			return updatedStorage;
		}

		/// <summary>
		/// Updated <paramref name="newProjectData"/> in the <paramref name="currentStorage"/>.
		/// </summary>
		/// <param name="currentStorage">Model to edit.</param>
		/// <param name="newProjectData">New <see cref="IProjectData"/>.</param>
		/// <returns>Updated container storage.</returns>
		public ContainerStorageImmutable EditProjectData(ContainerStorageImmutable currentStorage, IProjectData newProjectData)
		{
			Logger.LogInfo("EditProjectData");
			ContainerStorageImmutable updatedStorage = currentStorage.Clone();
			// The project data is replaced only if a project data container exists and is not
			// empty. Otherwise the original storage comes back unchanged.
			if (updatedStorage.TryGetContainer(out IContainer<IProjectData> projectDataContainer) && projectDataContainer.Count > 0)
			{
				projectDataContainer.SetItem(newProjectData, newProjectData.Id);
				return updatedStorage;
			}

			return currentStorage;
		}

		/// <summary>
		/// Remove the load from a loading <paramref name="connectionPoint"/> with a <paramref name="resultClass"/> in the <paramref name="currentStorage"/>.
		/// </summary>
		/// <param name="currentStorage">Model to edit.</param>
		/// <param name="connectionPoint">Connection point to edit.</param>
		/// <param name="resultClass">Load to remove.</param>
		/// <returns>Updated container storage.</returns>
		public ContainerStorageImmutable RemoveResultClassFromConnectionPoint(ContainerStorageImmutable currentStorage, IConnectionPoint connectionPoint, IResultClass resultClass)
		{
			Logger.LogInfo($"Update CP({connectionPoint?.Id}<= RC({resultClass?.Id}");
			if (connectionPoint.GetResultClasses().Contains(resultClass))
			{
				ContainerStorageImmutable updatedStorage = currentStorage.Clone();

				IConnectionPoint editedCP = ModelItemHelper.CreateShallowCopy2(connectionPoint);
				editedCP.GetResultClasses().Remove(resultClass);

				IContainer<IConnectionPoint> conectionPointContainer = updatedStorage.GetContainer<IConnectionPoint>();
				editedCP.State |= ConnectionPointState.LoadingsChanged;
				conectionPointContainer.SetItem(editedCP, editedCP.Id);
				return updatedStorage;
			}
			else
			{
				return currentStorage;
			}
		}

		/// <summary>
		/// Update model to reseted state.
		/// </summary>
		/// <param name="currentStructuralModel">Structural model to store and project.</param>
		/// <param name="items">Items to reset.</param>
		/// <param name="project">Project to reset.</param>
		/// <returns>Updated storage.</returns>
		public ContainerStorageImmutable ResetItems(IStructuralModel currentStructuralModel, IEnumerable<IModelItem> items, IIdeaProject project)
		{
			Logger.LogInfo("Reset items");
			// A fresh storage is built from the live model instead of cloning an immutable
			// storage, so the reset starts from the model's current contents.
			ContainerStorageImmutable updatedStorage = new ContainerStorageImmutable(currentStructuralModel.GetContainerStorage());
			IIdeaProject fixedProject = FixProject(project, updatedStorage);
			try
			{
				IContainer<IConnectionPoint> conectionPointContainer = updatedStorage.GetContainer<IConnectionPoint>();
				foreach (IConnectionPoint editedCP in items.OfType<IConnectionPoint>())
				{
					// The point is stored unconfigured and then configured again, in two separate
					// SetItem calls. This sequence of states is what the reset relies on. Storing
					// only the final state would write the same value the point already had.
					IConnectionPoint editedShallow = ModelItemHelper.CreateShallowCopy(editedCP);
					editedShallow.SetConfigured(false);

					conectionPointContainer.SetItem(editedShallow, editedShallow.Id);

					editedShallow.SetConfigured(true);
					conectionPointContainer.SetItem(editedShallow, editedShallow.Id);

					this.DeleteConnectionMember(editedShallow);
				}

				ProjectLocationInfo projectLocation = project?.GetProjectLocationInfo();
				IContainer<ISubStructure> substructureContainer = updatedStorage.GetContainer<ISubStructure>();
				foreach (ISubStructure editedSS in items.OfType<ISubStructure>())
				{
					ISubStructure editedSSMembersShallow = ModelItemHelper.CreateShallowCopy(editedSS);
					editedSSMembersShallow.SetConfigured(false);
					substructureContainer.SetItem(editedSSMembersShallow, editedSSMembersShallow.Id);

					// projectLocation comes from project?., so a null project gets past that line
					// and fails here on the first substructure.
					string id = projectLocation.GetMemberId(editedSS.Id);

					// The XML file id is marked not dirty before the member is rewritten from the
					// current geometry and loading. Creation marks it dirty.
					fixedProject.GetOptions().SetXmlFileIdDirty(editedSS, false);
					fixedProject.GetOptions().UpdateMember(editedSS.GetGeometry(), editedSS.GetLoading(), id);

					editedSSMembersShallow.SetConfigured(true);
					substructureContainer.SetItem(editedSSMembersShallow, editedSSMembersShallow.Id);
				}
			}
			finally
			{
				// The project returned by FixProject is disposed on every path, including
				// exceptions. Its storage is not returned, because the changes go into
				// updatedStorage.
				fixedProject.Dispose();
			}

			return updatedStorage;
		}

		/// <summary>
		/// Remove a load for a loading <paramref name="subStructure"/> with a <paramref name="resultClass"/> from the <paramref name="currentStorage"/>.
		/// </summary>
		/// <param name="currentStorage">Model to edit.</param>
		/// <param name="subStructure">Substructure to edit.</param>
		/// <param name="resultClass">Load to remove.</param>
		/// <returns>Updated container storage.</returns>
		public ContainerStorageImmutable RemoveResultClassFromSubStructure(ContainerStorageImmutable currentStorage, ISubStructure subStructure, IResultClass resultClass)
		{
			Logger.LogInfo($"Update SS({subStructure?.Id}<= RC({resultClass?.Id}");
			if (subStructure.GetLoading().GetResultClasses().Contains(resultClass))
			{
				ContainerStorageImmutable updatedStorage = currentStorage.Clone();

				// The loading item has its own container keyed by ModelId, so the loading is
				// replaced there as well as inside the substructure copy.
				ISubStructureLoading editedSSLShallow = ModelItemHelper.CreateShallowCopy(subStructure.GetLoading());
				editedSSLShallow.GetResultClasses().Remove(resultClass);
				updatedStorage.GetContainer<ISubStructureLoading>().SetItem(editedSSLShallow, editedSSLShallow.ModelId);

				ISubStructure editedSS = ModelItemHelper.CreateShallowCopy2(subStructure);
				editedSS.GetLoading().GetResultClasses().Remove(resultClass);

				IContainer<ISubStructure> subStructureContainer = updatedStorage.GetContainer<ISubStructure>();
				editedSS.State |= SubStructureState.LoadingChanged;
				subStructureContainer.SetItem(editedSS, editedSS.Id);
				return updatedStorage;
			}
			else
			{
				return currentStorage;
			}
		}

		/// <summary>
		/// Set the <paramref name="isConfigured"/> status of all <paramref name="items"/> in <paramref name="currentStorage"/>.
		/// </summary>
		/// <param name="currentStorage">Model to edit.</param>
		/// <param name="items">Items to edit.</param>
		/// <param name="isConfigured">Value to set.</param>
		/// <param name="location">This parameter is ignored.</param>
		/// <returns>Updated container storage.</returns>
		public ContainerStorageImmutable SetIsConfigured(ContainerStorageImmutable currentStorage, IEnumerable<IModelItem> items, bool isConfigured, ProjectLocationInfo location)
		{
			Logger.LogInfo("SetIsConfigured");
			ContainerStorageImmutable updatedStorage = currentStorage.Clone();
			foreach (IModelItem item in items)
			{
				IModelItem modelItem = ModelItemHelper.CreateShallowCopy2(item);

				if (modelItem is IConnectionPoint connectionPoint)
				{
					connectionPoint.SetConfigured(isConfigured);

					IContainer<IConnectionPoint> conectionPointContainer = updatedStorage.GetContainer<IConnectionPoint>();
					_ = conectionPointContainer.SetItem(connectionPoint, connectionPoint.Id);
					// Connection data is deleted only when a point is unconfigured. Configuring a
					// point keeps its data.
					if (!isConfigured)
					{
						this.DeleteConnectionMember(connectionPoint);
					}
				}
				else if (modelItem is ISubStructure subStructure)
				{
					subStructure.SetConfigured(isConfigured);
					IContainer<ISubStructure> substructureContainer = updatedStorage.GetContainer<ISubStructure>();
					// The result of SetItem is not checked.
					bool ok = substructureContainer.SetItem(subStructure, subStructure.Id);
				}
			}

			return updatedStorage;
		}

		/// <summary>
		/// Sets the result class to connection point action.
		/// </summary>
		/// <param name="currentStorage">The current storage.</param>
		/// <param name="connectionPoint">The connection point.</param>
		/// <param name="resultClass">The result class.</param>
		/// <returns>ContainerStorageImmutable.</returns>
		public ContainerStorageImmutable SetResultClassToConnectionPointAction(ContainerStorageImmutable currentStorage, IConnectionPoint connectionPoint, IResultClass resultClass)
		{
			Logger.LogInfo("SetResultClassToConnectionPointAction");
			if (!connectionPoint.GetResultClasses().Contains(resultClass))
			{
				ContainerStorageImmutable updatedStorage = currentStorage.Clone();

				IConnectionPoint editedCP = ModelItemHelper.CreateShallowCopy2(connectionPoint);
				// The copy gets its own list before it is cleared. Clearing the shared list from
				// the shallow copy would also empty the original point's result classes.
				List<IResultClass> list = connectionPoint.GetResultClasses().ToList();
				editedCP.SetResultClasses(list);
				// Set means the given class replaces every assigned class, leaving exactly one.
				// When the class is already assigned, nothing changes and any other classes stay.
				editedCP.GetResultClasses().Clear();
				editedCP.GetResultClasses().Add(resultClass);

				IContainer<IConnectionPoint> conectionPointContainer = updatedStorage.GetContainer<IConnectionPoint>();
				editedCP.State |= ConnectionPointState.LoadingsChanged;
				conectionPointContainer.SetItem(editedCP, editedCP.Id);
				return updatedStorage;
			}
			else
			{
				return currentStorage;
			}
		}

		/// <summary>
		/// Set the load for a loading <paramref name="subStructure"/> with a <paramref name="resultClass"/> to the <paramref name="currentStorage"/>.
		/// </summary>
		/// <param name="currentStorage">Model to edit.</param>
		/// <param name="subStructure">Substructure to edit.</param>
		/// <param name="resultClass">Load to set.</param>
		/// <returns>Updated container storage.</returns>
		public ContainerStorageImmutable SetResultClassToSubStructure(ContainerStorageImmutable currentStorage, ISubStructure subStructure, IResultClass resultClass)
		{
			Logger.LogInfo($"SetResultClassToSubStructure(SS({subStructure?.Id}<= RC({resultClass?.Id}");
			if (!subStructure.GetLoading().GetResultClasses().Contains(resultClass))
			{
				ContainerStorageImmutable updatedStorage = currentStorage.Clone();

				ISubStructure editedSS = ModelItemHelper.CreateShallowCopy2(subStructure);
				// This gives the copy a separate list before the replace, for the same reason as
				// with connection points.
				editedSS.GetLoading().SetResultClasses(subStructure.GetLoading().GetResultClasses().ToList());
				editedSS.GetLoading().GetResultClasses().Clear();
				editedSS.GetLoading().GetResultClasses().Add(resultClass);

				IContainer<ISubStructure> subStructureContainer = updatedStorage.GetContainer<ISubStructure>();
				editedSS.State |= SubStructureState.LoadingChanged;
				subStructureContainer.SetItem(editedSS, editedSS.Id);
				return updatedStorage;
			}
			else
			{
				return currentStorage;
			}
		}

		/// <summary>
		/// Edit <paramref name="itemsToUpdate"/> in the <paramref name="currentStorage"/>.
		/// </summary>
		/// <param name="currentStorage">Model to edit.</param>
		/// <param name="itemsToUpdate">Items to update.</param>
		/// <param name="project">Project associated with model.</param>
		/// <returns>Updated container storage.</returns>
		public ContainerStorageImmutable UpdateLoad(ContainerStorageImmutable currentStorage, IEnumerable<IModelItem> itemsToUpdate, IIdeaProject project)
		{
			Logger.LogInfo("UpdateLoad");
			ContainerStorageImmutable updatedStorage = currentStorage.Clone();
			IIdeaProject fixedProject = FixProject(project, updatedStorage);

			try
			{
				foreach (IConnectionPoint editedCP in itemsToUpdate.OfType<IConnectionPoint>())
				{
					IConnectionPoint editedShallow = ModelItemHelper.CreateShallowCopy2(editedCP);
					IContainer<IConnectionPoint> conectionPointContainer = updatedStorage.GetContainer<IConnectionPoint>();

					// The loadings-changed flag is cleared because the loads are now being
					// recalculated. The point's connection data is deleted, so it is rebuilt with
					// the new loads.
					editedShallow.State &= ~ConnectionPointState.LoadingsChanged;
					_ = conectionPointContainer.SetItem(editedShallow, editedShallow.Id);
					this.DeleteConnectionMember(editedCP);
				}

				IContainer<ISubStructure> substructureContainer = updatedStorage.GetContainer<ISubStructure>();
				foreach (ISubStructure editedSS in itemsToUpdate.OfType<ISubStructure>())
				{
					ISubStructure editedSSShallow = ModelItemHelper.CreateShallowCopy2(editedSS);

					editedSSShallow.State &= ~SubStructureState.LoadingChanged;
					_ = substructureContainer.SetItem(editedSSShallow, editedSSShallow.Id);

					// A null project fails on GetMemberId.
					ProjectLocationInfo projectLocation = project?.GetProjectLocationInfo();
					string id = projectLocation.GetMemberId(editedSS.Id);
					string fileId = projectLocation.GetXmlFileId(editedSS.Id);
					// The member id and the XML file id are recorded as changed project entries
					// before the member data is deleted and rewritten.
					ProjectUpdates.Add(id);
					ProjectUpdates.Add(fileId);
					(this.moduleService.GetModule(typeof(AppAutomation.IMemberModule)) as AppAutomation.IMemberModule).DeleteMemberData(editedSS);
					fixedProject.GetOptions().UpdateMember(editedSS.GetGeometry(), editedSS.GetLoading(), id);
				}
			}
			finally
			{
				fixedProject.Dispose();
			}

			return updatedStorage;
		}

		/// <summary>
		/// Update <see cref="IResultClass"/> in the <paramref name="currentStorage"/>.
		/// </summary>
		/// <param name="editedRC">Edited <see cref="IResultClass"/>.</param>
		/// <param name="createdRC">Created <see cref="IResultClass"/>.</param>
		/// <param name="deletedRC">Deleted <see cref="IResultClass"/>.</param>
		/// <param name="currentStorage">Model to edit.</param>
		/// <param name="service">Current service.</param>
		/// <returns>Updated container storage.</returns>
		public ContainerStorageImmutable UpdateResultClasses(IEnumerable<IResultClass> editedRC, IEnumerable<IResultClass> createdRC, List<int> deletedRC, ContainerStorageImmutable currentStorage, IStructuralModelService service)
		{
			Logger.LogInfo("UpdateResultClasses");
			ContainerStorageImmutable updatedStorage = currentStorage.Clone();

			IContainer<IResultClass> resultClassContainer = updatedStorage.GetContainer<IResultClass>();
			foreach (IResultClass resultClass in editedRC)
			{
				resultClassContainer.SetItem(resultClass, resultClass.Id);
			}

			// New result classes get consecutive ids above the current maximum, counted after the
			// edited classes are stored. With ids 1, 4 and 7 present and two classes created, they
			// get 8 and 9. An empty container starts the count at 0, so the first created class
			// gets 1. The ids each object already carries are not used as keys.
			int id = resultClassContainer.Select(item => item.Id).DefaultIfEmpty(0).Max();
			foreach (IResultClass resultClass in createdRC)
			{
				resultClassContainer.SetItem(resultClass, ++id);
			}

			foreach (int deletedId in deletedRC)
			{
				_ = resultClassContainer.Remove(deletedId);
			}

			// This runs after removal so that every connection point or substructure still
			// referring to a deleted or edited class gets marked as changed. The result classes
			// they list are not looked up again in the container.
			RemoveDeletedRCFromItems(editedRC, deletedRC, updatedStorage);
			return updatedStorage;
		}

		/// <summary>
		/// Update <see cref="ICombiInput"/> in the <paramref name="currentStorage"/>.
		/// </summary>
		/// <param name="editedCombinations">Edited <see cref="ICombiInput"/>.</param>
		/// <param name="currentStorage">Model to edit.</param>
		/// <param name="service">Current service.</param>
		/// <returns>Updated container storage.</returns>
		public ContainerStorageImmutable UpdateCombinationClasses(IEnumerable<ICombiInput> editedCombinations, ContainerStorageImmutable currentStorage, IStructuralModelService service)
		{
			Logger.LogInfo("UpdateCombinaationClasses");
			ContainerStorageImmutable updatedStorage = currentStorage.Clone();

			IContainer<ICombiInput> combinationContainer = updatedStorage.GetContainer<ICombiInput>();
			IContainer<IResultClass> resultClassContainer = updatedStorage.GetContainer<IResultClass>();
			List<IResultClass> loadingsForRemoveFromSelection = new List<IResultClass>();
			foreach (ICombiInput editedCombination in editedCombinations)
			{
				bool isItemUsed(ISelectionItemForResults selectionItem) => selectionItem.GetItem() is ICombiInput combination && combination.Id == editedCombination.Id;
				combinationContainer.SetItem(editedCombination, editedCombination.Id);
				// This collects every result class whose selection refers to the edited
				// combination. Those classes are then treated as edited below, so the points and
				// substructures that use them are flagged for recalculation.
				loadingsForRemoveFromSelection.AddRange(resultClassContainer.Where(item => item.GetSelectionRc().Any(isItemUsed)));
			}

			// A result class can refer to several edited combinations, so duplicates are dropped
			// before the flagging pass. No class is deleted here, which is why the deleted id list
			// is empty.
			loadingsForRemoveFromSelection = loadingsForRemoveFromSelection.Distinct().ToList();
			RemoveDeletedRCFromItems(loadingsForRemoveFromSelection, new List<int>(), updatedStorage);

			return updatedStorage;
		}

		/// <summary>
		/// Add a <see cref="IConnectionPoint"/> with a <paramref name="node"/> and <paramref name="connectedItems"/> to the <paramref name="containerStorage"/>.
		/// </summary>
		/// <param name="containerStorage">Model to edit.</param>
		/// <param name="node">Point to add.</param>
		/// <param name="connectedItems">Items to add.</param>
		/// <param name="project">Project associated with model.</param>
		/// <returns>Updated container storage.</returns>
		public (IConnectionPoint connectionPoint, ContainerStorageImmutable updatedContainerStorage) CreateConnectionPoint(ContainerStorageImmutable containerStorage, IPoint3D node, List<IModelItem> connectedItems, IIdeaProject project)
		{
			Logger.LogInfo("CreateConnectionPoint");
			ContainerStorageImmutable updatedStorage = containerStorage.Clone();

			StructureItemFactory structureItemFactory = updatedStorage.CreateStructureItemFactory();
			IConnectionPoint connectionPoint = null;
			// When the node is a model item, the connection point is created with the node's id,
			// which ties the two together. A bare geometric point gets an id from the factory.
			if (node is IModelItem item)
			{
				connectionPoint = structureItemFactory.CreateConnectionPoint(item.Id);
			}
			else
			{
				connectionPoint = structureItemFactory.CreateConnectionPoint();
			}

			connectionPoint.SetNode(node);
			foreach (IModelItem connectedItem in connectedItems)
			{
				// Each connected item becomes a connected member that carries the item's BIM type
				// and id.
				ConnectedMember connectedMember = connectionPoint.CreateConnectedMember();
				connectedMember.SetBimType(connectedItem);
				connectedMember.SetSubmember(connectedItem.Id);
				connectionPoint.GetConnectedMembers().Add(connectedMember);
			}

			// The point is configured first and its geometry updated afterwards, and both happen
			// before the point is returned. The point is not added to updatedStorage here.
			this.connectionTool.UpdateConnectionPoint(connectionPoint);
			this.connectionTool.UpdateConnectionPointGeometry(connectionPoint);

			return (connectionPoint, updatedStorage);
		}

		/// <summary>
		/// Add a <see cref="ISubStructure"/> with <paramref name="nodes"/> and <paramref name="connectedItems"/> to the <paramref name="containerStorage"/>.
		/// </summary>
		/// <param name="containerStorage">Model to edit.</param>
		/// <param name="nodes">Nodes to add.</param>
		/// <param name="connectedItems">Items to add.</param>
		/// <param name="project">Project containing model.</param>
		/// <returns>Created substructure and updated container storage.</returns>
		public (ISubStructure substructure, ContainerStorageImmutable updatedContainerStorage) CreateSubStructure(ContainerStorageImmutable containerStorage, List<IModelItem> nodes, List<IModelItem> connectedItems, IIdeaProject project)
		{
			Logger.LogInfo("CreateSubStructure");
			IIdeaProject fixedProject = FixProject(project, containerStorage);

			IDEAOpenFormatModelGenerator modelGenerator = new IDEAOpenFormatModelGenerator();
			List<BIMItemId> items = new List<BIMItemId>();
			// Connected items are registered as BIM members and the nodes list as BIM nodes. The
			// generator gets both in that order.
			connectedItems.ForEach(item => items.Add(new BIMItemId
			{
				Id = item.Id,
				Type = BIMItemType.Member,
			}));
			Logger.LogInfo(string.Format("Connected items: {0}", connectedItems.Count));
			nodes.ForEach(node => items.Add(new BIMItemId
			{
				Id = node.Id,
				Type = BIMItemType.Node,
			}));
			Logger.LogInfo(string.Format("Nodes: {0}", nodes.Count));

			ISubStructure substructure = modelGenerator.CreateSubstructure(items, fixedProject.GetOptions());
			substructure.SetConfigured(true);
			ProjectLocationInfo projectLocation = project.GetProjectLocationInfo();

			string id = projectLocation.GetMemberId(substructure.Id);
			string fileId = projectLocation.GetXmlFileId(substructure.Id);
			ProjectUpdates.Add(id);
			ProjectUpdates.Add(fileId);
			fixedProject.GetOptions().SetXmlFileIdDirty(substructure, true);
			fixedProject.GetOptions().UpdateMember(substructure.GetGeometry(), substructure.GetLoading(), id);

			// The storage returned is the one from the rebuilt project's model, not the storage
			// that was passed in. The rebuilt project is not disposed here.
			return (substructure, fixedProject.GetOptions().GetStructuralModel().GetContainerStorage() as ContainerStorageImmutable);
		}

		/// <summary>
		/// Creates the import settings for the <paramref name="project"/>.
		/// </summary>
		/// <param name="project">The project.</param>
		/// <returns>IdeaConImportSettings.</returns>
		internal static IdeaConImportSettings GetImportSettings(IIdeaProject project)
		{
			// The project file comes from the project options. When the options give none, it is
			// derived from the project folder, and a null project passes null through.
			IdeaConImportSettings settings = StreamlinedAndAddAttributes.GetIdeaConImportSettings();
			string projectFile = project?.GetOptions()?.GetProjectFileName();
			if (projectFile == null)
			{
				projectFile = ProjectFileNames.GetProjectFile(project?.GetProjectLocationInfo()?.GetProjectFolder());
			}

			settings.projectFile = projectFile;
			settings.filename = string.Empty;
			return settings;
		}

		/// <summary>
		/// Fixes the project.
		/// </summary>
		/// <param name="project">The project.</param>
		/// <param name="containerStorage">The container storage of the model.</param>
		/// <returns>IIdeaProject.</returns>
		internal static IIdeaProject FixProject(IIdeaProject project, ContainerStorageImmutable containerStorage)
		{
			IStructuralModel currentModel = project.GetOptions().GetStructuralModel();

			// This builds an in-memory model over the given storage that copies the current
			// model's code registry, country and bounding shape. Then the project geometry is
			// rebuilt from scratch on top of it. The storage-bound loading factory and the default
			// factory, which has null storage, both use the same country rules.
			StructuralModelInMemory model = new StructuralModelInMemory(containerStorage)
			{
				IdeaCodeRegistry = currentModel.IdeaCodeRegistry,
				CountryCode = currentModel.CountryCode,
				BoundingUserShape = currentModel.BoundingUserShape,
				StructureItemFactory = containerStorage.CreateStructureItemFactory(),
				LoadingItemFactory = GetLoadingItemFactory(currentModel.CountryCode, containerStorage),
				DefaultLoadingItemFactory = GetLoadingItemFactory(currentModel.CountryCode, null),
			};

			ServiceInputData inputData = project.GetOptions().GetInputData();
			inputData.StructuralModel = model;

			// The first linear analysis model is used. If the registry has none, the descriptor is
			// null and the following calls fail.
			IAnalysisModelDescriptor descriptor = inputData.StructuralModel.IdeaCodeRegistry.GetAnalysisModelsOfGroup(AnalysisType.Linear).FirstOrDefault();
			string inputAnalysis = UtilityInput.GetFullPath(inputData.WorkingDirectory, CI.Common.DefaultFileNames.AnalysisModelDirectory, descriptor.GetAnalysisModelFile());
			ISolverResultManager resultManager = inputData.Results.GetSolverResultManager(descriptor);

			inputData.ReferenceFileName = StreamlinedAndAddAttributes.SetAnalysisSetting(inputAnalysis);
			IIdeaProject updatedProject = inputData.SetGeometryFromScratch(project.GetProjectLocationInfo(), project.GetRSLocationInfo());
			return updatedProject;
		}

		/// <summary>
		/// Gets the loading item factory for the <paramref name="countryCode"/>.
		/// </summary>
		/// <param name="countryCode">The country code of the model.</param>
		/// <param name="containerStorage">The container storage.</param>
		/// <returns>ILoadingItemFactory.</returns>
		private static ILoadingItemFactory GetLoadingItemFactory(CountryCode countryCode, IContainerStorage containerStorage)
		{
			// Australian models need their own loading item factory, and every other country code
			// uses the general one.
			if (countryCode == CountryCode.Australia)
			{
				return new AustralianLoadingItemFactory(containerStorage);
			}

			return new LoadingItemFactory(containerStorage);
		}

		/// <summary>
		/// Deletes the deleted ids in RCs from selection and components.
		/// </summary>
		/// <param name="editedRC">The edited result class.</param>
		/// <param name="deletedRC">The deleted result class.</param>
		/// <param name="outputStorage">The storage.</param>
		private static void RemoveDeletedRCFromItems(IEnumerable<IResultClass> editedRC, List<int> deletedRC, ContainerStorageImmutable outputStorage)
		{
			int[] editedRcIds = editedRC.Select(rc => rc.Id).ToArray();
			if (outputStorage.TryGetContainer(out IContainer<IConnectionPoint> connectionPointContainer))
			{
				foreach (IConnectionPoint connectionPoint in connectionPointContainer)
				{
					IConnectionPoint connectionPointClon = null;
					// Both queries are lazy and read the original point's list. The removal loop
					// below iterates them while it changes the clone's list, so it depends on the
					// shallow copy holding a separate result-class list.
					IEnumerable<IResultClass> selectionResultClassesForRemove = connectionPoint.GetResultClasses().Where(rc => deletedRC.Contains(rc.Id));
					IEnumerable<IResultClass> selectionResultClassesForUpdate = connectionPoint.GetResultClasses().Where(rc => editedRcIds.Contains(rc.Id));
					// A point that only refers to an edited class keeps that class but is still
					// cloned and flagged LoadingsChanged, so calculation data built on the old
					// definition gets rebuilt. Points that refer to neither kind of class are left
					// untouched.
					if (selectionResultClassesForRemove.Any() || selectionResultClassesForUpdate.Any())
					{
						if (connectionPointClon == null)
						{
							connectionPointClon = ModelItemHelper.CreateShallowCopy2(connectionPoint);
						}

						foreach (IResultClass resultClass in selectionResultClassesForRemove)
						{
							_ = connectionPointClon.GetResultClasses().Remove(resultClass);
						}
					}

					if (connectionPointClon != null)
					{
						connectionPointClon.State = connectionPointClon.State | ConnectionPointState.LoadingsChanged;
						outputStorage.GetContainer<IConnectionPoint>().SetItem(connectionPointClon, connectionPointClon.Id);
					}
				}
			}

			if (outputStorage.TryGetContainer(out IContainer<ISubStructure> subStructureContainer))
			{
				foreach (ISubStructure substructure in subStructureContainer)
				{
					// Substructures follow the same rule as connection points. Removal and the
					// LoadingChanged flag apply only when a deleted or edited class is referenced.
					IEnumerable<IResultClass> selectionResultClassesForRemove = substructure.GetLoading().GetResultClasses().Where(rc => deletedRC.Contains(rc.Id));
					IEnumerable<IResultClass> selectionResultClassesForUpdate = substructure.GetLoading().GetResultClasses().Where(rc => editedRcIds.Contains(rc.Id));
					if (selectionResultClassesForRemove.Any() || selectionResultClassesForUpdate.Any())
					{
						ISubStructure clonSS = ModelItemHelper.CreateShallowCopy2(substructure);
						foreach (IResultClass resultClass in selectionResultClassesForRemove)
						{
							clonSS.GetLoading().GetResultClasses().Remove(resultClass);
						}

						clonSS.State = clonSS.State | SubStructureState.LoadingChanged;
						// This replaces items in the same container the enclosing foreach is
						// enumerating. It relies on SetItem allowing that during enumeration.
						subStructureContainer.SetItem(clonSS, clonSS.Id);
					}
				}
			}
		}

		/// <summary>
		/// Deletes the connection data of the <paramref name="connectionPoint"/>.
		/// </summary>
		/// <param name="connectionPoint">The connection point.</param>
		private void DeleteConnectionMember(IConnectionPoint connectionPoint)
		{
			(this.moduleService.GetModule(typeof(AppAutomation.IConnectionModule)) as AppAutomation.IConnectionModule).DeleteConnectionData(connectionPoint);
		}
	}
}
