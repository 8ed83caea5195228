/*
 * Derives the per-substructure states from an action. Each state holds an edited flag, a
 * calculated flag and a result. Create and open build entries for every substructure in the
 * storage from scratch. BIM and create-substructure actions add entries only for new ids and keep
 * existing ones with their flags. Delete keeps every entry whose id is not listed. SetStorage
 * marks each substructure that has an edited connection point and clears its calculated result. A
 * calculation action stores the result for a known id. Entries are copied before they are changed.
 * SetStorage reads state.Connection, so it depends on the connection reducer having already run
 * for this action.
 */
using CI.DataModel;
using CI.ServicesCommon;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.ImmutableWrappers;
using PrideZa.AppAutomation;
using PrideZa.Store.Actions;
using PrideZa.Store.Model;
using PrideZa.Store.Services;
using PrideZa.Store.States;
using System.Linq;


namespace PrideZa.Store.Reducers
{
    public static class SubstructureReducer
    {
        public static SubStructureStates Invoke(State state, Redux.IAction action, IConnControlService connClientServic, State previousState, IModuleService moduleService)
        {
            switch (action)
            {
                case CreateProjectAction _:
                case OpenProjectAction _:
                    // An empty SubStructureStates is the starting point, so no entry from the
                    // previous project survives.
                    return GetNewSateModifiedByAction(state, state.Storage, new SubStructureStates());

                case BimAction bimAction:
                    // Entries are only added, never removed, so a substructure missing from
                    // bimAction.Storage keeps its old entry.
                    return GetNewSateModifiedByAction(state, bimAction.Storage, state.Substructures.Clone());

                case CreateSubstructureAction createSubstructure:
                    return GetNewSateModifiedByAction(state, createSubstructure.Storage, state.Substructures.Clone());

                case DeleteSubstructureAction deleteAction:
                    // A new collection is filled with the kept entries, which stay the same
                    // objects. For example, states {1, 2, 3} with ids [2] give {1, 3}.
                    var newStateDelete = new SubStructureStates();
                    foreach (var substructureState in state.Substructures.States)
                    {
                        if (!deleteAction.SubStructureId.Contains(substructureState.Key))
                            newStateDelete.States.Add(substructureState.Key, substructureState.Value);
                    }
                    return newStateDelete;

                case SetStorageAction setSubstructures:
                    var newState = state.Substructures.Clone();
                    // With no substructures in the new storage, the clone comes back unchanged.
                    if (setSubstructures.Storage.SubStructures == null)
                        return newState;
                    foreach (ISubStructure sub in setSubstructures.Storage.SubStructures.Values)
                    {

                        foreach (var cp in sub.Geometry.ConnectionPoints)
                        {
                            // The entry is created inside the connection-point loop, so a
                            // substructure with no connection points gets no new entry here.
                            if (!newState.States.ContainsKey(sub.Id))
                            {
                                newState.States.Add(sub.Id, new SubStructureReducerState());
                            }

                            if (state.Connection.States[cp.Id].IsEdited)
                            {
                                // The clone shares unchanged entries with the state before: the
                                // entry is copied before it is marked.
                                newState.States[sub.Id] = new SubStructureReducerState(newState.States[sub.Id]);
                                newState.States[sub.Id].SetEdited(true);
                                // The result is reset only for a calculated entry, and an
                                // uncalculated one keeps its result. For example, substructure 5
                                // with points 10 and 11, where 11 is edited and 5 is calculated,
                                // ends with edited true, IsCalculated false and Result
                                // NotCalcuated.
                                if (newState.States[sub.Id].IsCalculated)
                                {
                                    newState.States[sub.Id].IsCalculated = false;
                                    newState.States[sub.Id].Result = SubStructureResult.NotCalcuated;
                                }
                                // Leaving the loop at the first edited point means each
                                // substructure is copied and marked at most once per action.
                                break;
                            }
                        }
                    }

                    return newState;

                case SetCalculationSubStructureAction action2:
                    var newState2 = state.Substructures.Clone();
                    // An unknown id is ignored, and the clone is returned without changes.
                    if (newState2.States.ContainsKey(action2.SubstructureId))
                    {
                        newState2.States[action2.SubstructureId] = new SubStructureReducerState(newState2.States[action2.SubstructureId]);
                        newState2.States[action2.SubstructureId].IsCalculated = true;
                        newState2.States[action2.SubstructureId].Result = action2.Result;
                    }
                    return newState2;

                default:
                    // Any other action keeps the entries as they are through ShallowCopy.
                    return state.Substructures.ShallowCopy();
            }
        }

        /// <summary>
        /// Adds a default entry for each substructure in storage that has none and returns the same
        /// newState it was given, so the caller decides whether to start empty or from a clone.
        /// </summary>
        private static SubStructureStates GetNewSateModifiedByAction(State state, ContainerStorageImmutable storage, SubStructureStates newState)
        {
            foreach (var sub in storage.GetContainer<ISubStructure>())
            {
                if (!newState.States.ContainsKey(sub.Id))
                {
                    newState.States.Add(sub.Id, new SubStructureReducerState());
                }
            }
            return newState;
        }
    }
}
