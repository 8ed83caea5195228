/*
 * Keeps a map of per-connection-point states, keyed by point id, in step with the structural
 * storage. Invoke picks a branch for each action: opening or creating a project rebuilds the map
 * with fresh entries, deleting connections filters ids out, and actions that change storage clone
 * the map and mark affected points as edited. StorageAction compares the new storage with the
 * previous state's storage. FindEditedConnPoint then walks from a changed element through members
 * and design members to the connection points that use it. After marking, AddNewConnectionPoints
 * adds entries the map lacks, and WriteEditedConPointToTemp hands edited points to the connection
 * service and deletes their results folders.
 */
using System;
using System.Linq;
using PrideZa.Store.Actions;
using PrideZa.Store.Model;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using Redux;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Libraries.CrossSection;
using CI.DataModel;
using GALVENO.StructModel;
using CI.Common.CheckMember;
using PrideZa.Plugin;
using System.IO;
using PrideZa.AppAutomation;
using PrideZa.Modules;

namespace PrideZa.Store.Reducers
{
	public class ConnectionReducer : IConnectionReducer
	{
		/// <summary>
		/// Both services are used only in WriteEditedConPointToTemp: one writes edited points to
		/// temp and the other resolves their project items and results folders.
		/// </summary>
		private readonly IConnControlService ConnClientService;
		private readonly IModuleService ModuleService;

		public ConnectionReducer(IConnControlService connClientService, IModuleService moduleService)
		{
			ConnClientService = connClientService;
			ModuleService = moduleService;
		}

		/// <summary>
		/// Only the storage branches read previousState, and they use it to compare old and new
		/// storage. The branches that clone keep unaffected entries as they were and mark only the
		/// points the action touches.
		/// </summary>
		public ReducerState Invoke(IAction action, State state, State previousState)
		{
			switch (action)
			{
				case CreateProjectAction _:
				case OpenProjectAction _:
					// Every point in the storage starts with a default RState, so edited flags
					// from before the open or create are dropped.
					var shallowState = new ReducerState();
                    foreach (var connectionPoint in state.Storage.GetContainer<IConnectionPoint>())
                    {
						shallowState.States.Add(connectionPoint.Id, new RState());
                    }

					return shallowState;
				case DeleteConnectionAction a:
					var newState = new ReducerState();

					// Entries whose id is in the action's list are left out; listed ids that have
					// no entry are simply ignored.
					foreach (var kv in state.Connection.States)
					{
						if (!a.ConnectionPointId.Contains(kv.Key))
						{
							newState.States.Add(kv.Key, kv.Value);
						}
					}

					return newState;
				case SynchronizeAction i:
					return StorageAction(state, ConnClientService, previousState, ModuleService, i.Storage);
				case CreateConnectionPointAction cra:
					var newctate = state.Connection.Clone();
					// New points get edited entries before the write step, so
					// WriteEditedConPointToTemp also visits them.
					AddNewConnectionPoints(state, cra.Storage, newctate);
					WriteEditedConPointToTemp(state, cra.Storage, newctate);
					return newctate;
				case CreateSubstructureAction _:
					return state.Connection.ShallowCopy();
				case SetStorageAction s:
					return StorageAction(state, ConnClientService, previousState, ModuleService, s.Storage);
				case EditConnectionPointAction a:
					{
						// This action carries only the point, so the write step uses the state's
						// own storage.
						var modifiedState = SetConnectionPointModified(a.ConnectionPoint, state.Connection);
						WriteEditedConPointToTemp(state, state.Storage, modifiedState);
						return modifiedState;
					}
				case ConnectionChangedAction cca:
					{
						var connStateChanged = state.Connection.Clone();
						foreach (var changedCon in cca.ChangedConnections)
						{
							// The indexer expects every listed id to already have an entry. A copy
							// of the old entry is edited and put back, so the shared old entry
							// stays as it was.
							var rstateOld = connStateChanged.States[changedCon];
							var rstateNew = new RState(rstateOld);
							rstateNew.SetEdited(true);

							connStateChanged.States[changedCon] = rstateNew;
						}
						return connStateChanged;
					}
				case BimAction a:
					var newScate = state.Connection.Clone();
					AddNewConnectionPoints(state, a.Storage, newScate);
					WriteEditedConPointToTemp(state, a.Storage, newScate);
					return newScate; 
				default:
					return state.Connection.ShallowCopy();
			}
		}

        /// <summary>
        /// Builds a new map in which each entry is replaced by its GetNotDirtyState result; the
        /// input map is only read.
        /// </summary>
        public ReducerState SetAllNotDirtyState(ReducerState connections)
        {
            var newState = new ReducerState();

            foreach (var kv in connections.States)
            {
                newState.States.Add(kv.Key, kv.Value.GetNotDirtyState());
            }

            return newState;
        }

		/// <summary>
		/// Only one branch runs. When the 1D element container changed, changed connection points
		/// in the same update are not compared here, although AddNewConnectionPoints can still add
		/// entries for points that lack one.
		/// </summary>
		private ReducerState StorageAction(State state, IConnControlService connClientServic, State previousState, IModuleService moduleService, ContainerStorageImmutable storage)
        {
			var newState = state.Connection.Clone();

			// Holds the type GUIDs of containers that differ from the previous storage; the
			// branches below test it for element and connection-point types.
			var containsNew = storage.GetChangedContainers(previousState.Storage);
			var containsOld = previousState.Storage.GetChangedContainers(storage);

			if (containsNew.Contains(typeof(IElement1D).GUID))
            {
				// Every changed container is scanned. Each object is checked first as a 1D
				// element, then as a cross section, and other objects are skipped.
				foreach (var key in containsNew)
				{
					var editedContainer = storage.GetContainer(key);
					var oldContainer = previousState.Storage.GetContainer(key);

					foreach (var containerObject in editedContainer)
					{
						var editedElement = containerObject as IElement1D;
						if (editedElement != null)
						{
							// An element missing from the old container yields null, which does
							// not equal the edited element, so new elements also mark their
							// points.
							var oldElement = GetElementById(oldContainer, editedElement.Id);
							if (!editedElement.Equals(oldElement))
							{
								FindEditedConnPoint(storage, newState, editedElement);
							}
						}
                        else
                        {
							var editedCrossSection = containerObject as ICrossSection;
							if(editedCrossSection != null)
                            {
								var oldCrossSection = GetCrossSectionById(oldContainer, editedCrossSection.Id);
								if(!editedCrossSection.Equals(oldCrossSection))
                                {
									// A changed cross section affects every element that uses it
									// at either end, and each such element is compared with its
									// old version.
									var members = storage.Elements1D.Values.Where(x => x.CrossSectionBegin.Id == editedCrossSection.Id ||
																  x.CrossSectionEnd.Id == editedCrossSection.Id);

									foreach(var element in members)
                                    {
										previousState.Storage.TryGetContainer(out IContainer<IElement1D> elementsCont);
										var oldElement = elementsCont.SingleOrDefault(x => x.Id == element.Id);

										if (!element.Equals(oldElement))
										{
											FindEditedConnPoint(storage, newState, element);
										}
									}
								}
                            }
                        }
					}
				}
			}
            else if (containsNew.Contains(typeof(IConnectionPoint).GUID))
            {
				// The connection-point container, whichever changed container is listed first.
				var editedContainer = storage.GetContainer(typeof(IConnectionPoint).GUID);
				var oldContainer = previousState.Storage.GetContainer(typeof(IConnectionPoint).GUID);

				foreach (var containerObject in editedContainer)
				{
					var editedConnectionPoint = containerObject as IConnectionPoint;

					// A point found in the old container is marked only if it differs. A point
					// that is not found gets a fresh edited entry.
					if(oldContainer.TryGetValue(editedConnectionPoint.Id, out object oldConnectionPoint))
                    {
						if(!oldConnectionPoint.Equals(editedConnectionPoint))
                        {
							// The clone shares unedited entries with the state before, so the
							// entry is replaced by a copy before it is marked.
							newState.States[editedConnectionPoint.Id] = new RState(newState.States[editedConnectionPoint.Id]);
							newState.States[editedConnectionPoint.Id].SetEdited(true);
                        }
                    }
                    else
                    {
						var newRState = new RState();
						newRState.SetEdited(true);

						// The fresh entry replaces any existing one, so the flags of the earlier
						// entry are not carried over.
						if(newState.States.ContainsKey(editedConnectionPoint.Id))
                        {
							newState.States[editedConnectionPoint.Id] = newRState;
                        }
                        else
                        {
							newState.States.Add(editedConnectionPoint.Id, newRState);
						}
					}
				}
			}

			// Runs after either branch, and also when neither container type changed.
			AddNewConnectionPoints(state, storage, newState);
            WriteEditedConPointToTemp(state, storage, newState);
            return newState;
        }

		/// <summary>
		/// Adds an edited entry for each storage point missing from newState. The scan runs only
		/// when the storage count differs from the count of the current state's map, not
		/// newState's. For example, 5 points against 4 entries gives the new point an entry, but 4
		/// against 4 skips the scan even if the ids differ.
		/// </summary>
		private void AddNewConnectionPoints(State state, ContainerStorageImmutable storage, ReducerState newState)
        {
			if (storage.ConnectionPoints != null)
			{
				if (storage.ConnectionPoints.Count != state.Connection.States.Count)
				{
					foreach (var cp in storage.ConnectionPoints)
					{
						if (!newState.States.ContainsKey(cp.Key))
						{
							var newRState = new RState();
							newRState.SetEdited(true);

							newState.States.Add(cp.Value.Id, newRState);
						}
					}
				}
			}
		}

		/// <summary>
		/// Returns a clone in which the point's entry is a new edited RState, copied from the old
		/// entry when one exists, so the input map keeps its entries.
		/// </summary>
		private ReducerState SetConnectionPointModified(IConnectionPoint cp, ReducerState currentState)
		{
			var newState = currentState.Clone();

			if (!newState.States.ContainsKey(cp.Id))
			{
				var newRState = new RState();
				newRState.SetEdited(true);

				newState.States.Add(cp.Id, newRState);
			}
			else
			{
				var newRState = new RState(newState.States[cp.Id]);
				newRState.SetEdited(true);
				newState.States[cp.Id] = newRState;
			}

			return newState;
		}

		/// <summary>
		/// Sets the Not Saved and Not Valid states of every ConnectionPoint that contains changed object to True
		/// </summary>
		private void FindEditedConnPoint(ContainerStorageImmutable Storage, ReducerState newstate, IElement1D element)
        {
			// Each level keeps the items whose list contains the item before: members are matched
			// by element id, design members by member id, and connection points by design-member
			// reference.
			var members = Storage.Members1D.Values.Where(x => x.Elements1D.SingleOrDefault(y => y.Id == element.Id) != null);
			foreach (var member in members)
			{
				var designMembers = Storage.DesignMembers.Values.Where(x => x.Members.SingleOrDefault(y => y.Id == member.Id) != null);
				foreach (var designMember in designMembers)
				{
					var connectionPoints = Storage.ConnectionPoints.Values.Where(x => x.ConnectedMembers.SingleOrDefault(y => y.DesignMember == designMember) != null);
					foreach (var connectionPoint in connectionPoints)
                    {
						// Points without an entry are not added here; after StorageAction's
						// comparison, AddNewConnectionPoints may add them.
						if (newstate.States.Keys.Contains(connectionPoint.Id))
						{
							var newrState = new RState(newstate.States[connectionPoint.Id]);
							newrState.SetEdited(true);
							newstate.States[connectionPoint.Id] = newrState;
						}
					}
				}
			}
		}

        /// <summary>
        /// Linear scan that returns the first cross section with the id, or null when none matches.
        /// </summary>
        private static ICrossSection GetCrossSectionById(IContainer container, int id)
        {
			foreach (var item in container)
			{
				if (item is ICrossSection sec && sec.Id == id)
				{
					return sec;
				}
			}

			return null;
		}

		/// <summary>
		/// Linear scan that returns the first 1D element with the id, or null when none matches.
		/// </summary>
		private static IElement1D GetElementById(IContainer container, int id)
		{
			foreach (var item in container)
			{
				if (item is IElement1D el && el.Id == id)
				{
					return el;
				}
			}

			return null;
		}

		/// <summary>
		/// Handles only entries that are both edited and flagged as a project change. The point
		/// looked up in the state's storage goes to the connection service if found, while the
		/// project item is built from the passed storage, so the id must exist there.
		/// </summary>
		private void WriteEditedConPointToTemp(State state, ContainerStorageImmutable storage, ReducerState newState)
		{
			foreach (var cp in newState.States)
			{
				if (cp.Value.IsEdited && cp.Value.IsConProjectChange)
				{
					var projItem = state.Storage.ConnectionPoints.Values.SingleOrDefault(x => x.Id == cp.Key);

					if (projItem != null)
					{
						ConnClientService.WriteEditedConToTemp(state, projItem);
					}

					var connectionData = ModuleService.InitProjectItem(state.Project, storage.ConnectionPoints[cp.Key], false) as ProjItemConnectionData;
					// If the cast fails, the path is null, which Directory.Exists reports as
					// missing, so nothing is deleted.
					if (Directory.Exists(connectionData?.ResultsFileDir))
					{
						CI.Common.Tools.DiskOperations.DeleteDirectory(connectionData.ResultsFileDir);
					}
				}
			}
		}
	}
}
