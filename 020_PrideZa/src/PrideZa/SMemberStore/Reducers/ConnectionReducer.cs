/*
 * Computes the connection part of the store state for each dispatched action: it builds a fresh
 * Connection, clones or returns the current one, or takes one loaded through the connection client
 * service and updates it. Creating or opening a project starts one empty ConnectionState per
 * connection point in the data model. Edits, storage changes and a set of model-update actions
 * mark entries as locally modified and ask the service to load the affected points. Changes of
 * masters load an RC model for each point whose master is found in the data model.
 */
namespace PrideZa.SMemberStore.Reducers
{
    using System.Linq;
    using Actions;
    using States;
    using Redux;
    using CI.DataModel;
    using GALVENO.StructModel.Structure;
    using PrideZa.SMemberStore.Common;
    using PrideZa.SMemberStore.Services;
    using System.Collections.Generic;

    /// <summary>
    /// Provides the connection from <see cref="Store"/> root.
    /// </summary>
    public static class ConnectionReducer
    {
        /// <summary>
        /// Invokes reducer.
        /// </summary>
        /// <param name="state"> State.</param>
        /// <param name="action"> Action.</param>
        /// <param name="connClientService"> Connection client service.</param>
        /// <returns> Connection part of <paramref name="state"/>.</returns>
        public static Connection Invoke(SMemberState state, IAction action, IConnControlServiceMember connClientService)
        {
            // Several action types share one branch through stacked case labels, and any action
            // not listed falls to default.
            switch (action)
            {
                case CreateProjectAction _:
                case OpenProjectAction _:
                    {
                        // Any previous connection is discarded; the new one is filled only from
                        // the data model's connection points.
                        Connection connection = new();

                        foreach (IConnectionPoint cp in state.InputModel.DataModel.GetContainer<IConnectionPoint>())
                        {
                            // Keys are connection point ids and each starts with a default
                            // ConnectionState, so an empty container gives an empty connection.
                            connection.ConnectionStates.Add(cp.Id, new ConnectionState());
                        }

                        return connection;
                    }

                case SaveProjectAction _:
                    if(state is null)
                    {
                        return null;
                    }

                    // A null from GetConnection passes through as null instead of reaching Clone.
                    return state.GetConnection()?.Clone();
                case EditConnectionAction ecAction:
                    {
                        Connection conn = connClientService.LoadFromClient(state);
                        // An id with no entry leaves the loaded connection unchanged and skips the
                        // service load.
                        if (conn.ConnectionStates.ContainsKey(ecAction.ConnectionPointId))
                        {
                            // The flag is set on a new ConnectionState built from the stored
                            // entry, which then replaces that entry under the same key.
                            ConnectionState c = new ConnectionState(conn.ConnectionStates[ecAction.ConnectionPointId]);
                            c.IsLocalModelModified = true;
                            conn.ConnectionStates[ecAction.ConnectionPointId] = c;
                            // First needs a point with this id in the geometry model, otherwise it
                            // throws; the service call here gets false, whereas the storage and
                            // update branches pass true.
                            IConnectionPoint cp = state?.InputModel?.Structure?.GeometryModel?.ConnectionPoints?.First(point => point.Id == ecAction.ConnectionPointId);
                            connClientService.Load(state, cp, false);
                        }

                        return conn;
                    }

                case SetStorageAction setStorageAction:
                    {
                        Connection x = connClientService.LoadFromClient(state);
                        // New states are added whenever a storage point has no entry yet, whether
                        // or not the point count has changed.
                        if (setStorageAction.Storage.ConnectionPoints.Any(p => !x.ConnectionStates.ContainsKey(p.Key)))
                        {
                            foreach (KeyValuePair<int, IConnectionPoint> item in setStorageAction.Storage.ConnectionPoints)
                            {
                                if (!x.ConnectionStates.ContainsKey(item.Key))
                                {
                                    ConnectionState connectionState = new ConnectionState();
                                    connectionState.IsLocalModelModified = true;

                                    x.ConnectionStates.Add(item.Value.Id, connectionState);
                                }
                            }
                        }

                        // After any additions, every entry that is both loaded and locally
                        // modified causes its point to be passed to the service with true.
                        foreach (KeyValuePair<int, ConnectionState> connectionState in x.ConnectionStates)
                        {
                            if (connectionState.Value.IsLoaded && connectionState.Value.IsLocalModelModified)
                            {
                                // As in the edit branch, a point with this key must exist in the
                                // geometry model or First throws.
                                IConnectionPoint cp = state?.InputModel?.Structure?.GeometryModel?.ConnectionPoints?.First(point => point.Id == connectionState.Key);
                                    connClientService.Load(state, cp, true);
                            }
                        }

                        return x;
                    }

                case ReinforcedSectionActions _:
                case SetFrameLinResultsAction _:
                case UpdateReinforcementAction _:
                case UpdateReinforcedDesignMemberAction _:
                case AddCrossSectionAction _:
                case UpdateCrossSectionAction _:
                case AssignProjectAction _:
                case UpdatePointSupportsNodeAction _:
                case UpdateElements1DAction _:
                case AssignCrossSectionAction _:
                    {
                        // Same load pass as the storage branch but without adding states; entries
                        // not both loaded and modified are returned as they came from the client.
                        Connection connection = connClientService.LoadFromClient(state);

                        foreach(KeyValuePair<int, ConnectionState> con in connection.ConnectionStates)
                        {
                            if(con.Value.IsLoaded && con.Value.IsLocalModelModified)
                            {
                                IConnectionPoint cp = state?.InputModel?.Structure?.GeometryModel?.ConnectionPoints?.First(point => point.Id == con.Key);
                                connClientService.Load(state, cp, true);
                            }
                        }

                        return connection;
                    }
                case UpdateMasterOfConnectionPointsAction upomap:
                    {
                        Connection conn = connClientService.LoadFromClient(state);
                        IContainer<IConnectionPoint> cps = state.DataModel.GetContainer<IConnectionPoint>();
                        foreach (IConnectionPoint cp in upomap.ConnectionPoints.Values)
                        {
                            // Points with no master id, or whose master id is not found in the
                            // data model container, are skipped entirely, with no load and no flag
                            // change.
                            if (cp.MasterId is not null && cps.TryGetById((int)cp.MasterId, out IConnectionPoint master))
                            {
                                // The RC model is loaded from the master for the dependent point
                                // before its state is flagged, so a point with no state entry
                                // still gets the load.
                                connClientService.LoadRCModel(state.Project, master, cp);
                                if (conn.ConnectionStates.TryGetValue(cp.Id, out ConnectionState state1))
                                {
                                    // As in the edit branch, the modified flag goes on a new
                                    // ConnectionState that replaces the stored one.
                                    ConnectionState newState = new ConnectionState(conn.ConnectionStates[cp.Id]);
                                    newState.IsLocalModelModified = true;
                                    conn.ConnectionStates[cp.Id] = newState;
                                }
                            }
                        }

                        return conn;
                    }

                default:
                    // Returns the current connection from state without building or loading
                    // anything.
                    return state.GetConnection();
            }
        }
    }
}
