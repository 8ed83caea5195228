/*
 * Turns a store action into the next ContainerStorageImmutable. Reduce first handles a few actions
 * that carry or compute a whole storage and returns that storage directly. Other actions are
 * looked up by exact runtime type in a table of IActionApplier instances. Each applier mutates a
 * shallow copy of the storage and records its changes in the shared ChangeLogger. An
 * AggregatedAction applies each of its known inner actions in sequence to one shared copy, and
 * actions with no entry leave the storage as it was.
 */
using System;
using System.Collections.Generic;
using Redux;
using PrideZa.Store.Model;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.Reducers.Structure.ActionHandler;
using PrideZa.SMemberStore.States;
using ReloadLibItemsAction = PrideZa.Store.Actions.ReloadLibItemsAction;

namespace App.Actions
{
    /// <summary>
    /// Holds the reducer table plus the special-case dispatch that sits in front of it.
    /// </summary>
    internal class ReducerRegistry
    {
        /// <summary>
        /// Keys are exact action types: lookup uses GetType, so an action subclass does not match
        /// the entry for its base class.
        /// </summary>
        private readonly Dictionary<Type, IActionApplier> _appliers;

        public ReducerRegistry()
        {
            // Several action types map to the same singleton Instance, so that applier receives
            // every one of them and must tell them apart itself; the other entries are created
            // once here and reused for every call.
            _appliers = new Dictionary<Type, IActionApplier>
            {
                { typeof(AddCrossSectionAction), new AddCrossSectionReducer() },
                { typeof(AddMaterialsAction), new AddMaterialsReducer() },
                { typeof(AssignCrossSectionAction), new AssignCrossSectionReducer() },
                { typeof(UpdateDesignMemberInSubstructureAction), new UpdateDesignMemberInSubstructureReducer() },
                { typeof(UpdateCrossSectionAction), new UpdateCrossSectionReducer() },
                { typeof(UpdateMaterialAction), new UpdateMaterialReducer() },
                { typeof(UpdateMasterOfConnectionPointsAction), new UpdateConnectionPoints() },
                { typeof(UpdateElements1DAction), new UpdateElements1DReducer() },
                { typeof(UpdateMembers1DAction), new Members1DUpdater() },
                { typeof(UpdateLoadCaseAction), UpdateLoadCaseReducer.Instance },
                { typeof(AddLoadOnLineAction), LoadOnLineReducer.Instance },
                { typeof(CopyLoadOnLineAction), LoadOnLineReducer.Instance },
                { typeof(DeleteLoadOnLineAction), LoadOnLineReducer.Instance },
                { typeof(UpdateLoadOnLineAction), LoadOnLineReducer.Instance },
                { typeof(UpdatePointLoadOnLineAction), UpdatePointLoadOnLineReducer.Instance },
                { typeof(AddMemberDataAction), MemberDataReducer.Instance },
                { typeof(UpdateMemberDataAction), MemberDataReducer.Instance },
                { typeof(AddReinforcedDesignMemberAction), ReinforcedDesignMemberReducer.Instance },
                { typeof(UpdateReinforcedDesignMemberAction), ReinforcedDesignMemberReducer.Instance },
                { typeof(DeleteReinforcedDesignMemberAction), ReinforcedDesignMemberReducer.Instance },
                { typeof(UpdateRebarSingleGroupAction), ReinforcedDesignMemberReducer.Instance },
                { typeof(DeleteRebarStirrupGroupAction), ReinforcedDesignMemberReducer.Instance },
                { typeof(UpdateRebarStirrupGroupAction), ReinforcedDesignMemberReducer.Instance },
                { typeof(DeleteRebarSingleGroupAction), ReinforcedDesignMemberReducer.Instance },
                { typeof(AddRebarPatternBaseAction), ReinforcedDesignMemberReducer.Instance },
                { typeof(UpdateRebarPatternBaseAction), ReinforcedDesignMemberReducer.Instance },
                { typeof(DeleteRebarPatternBaseAction), ReinforcedDesignMemberReducer.Instance },
                { typeof(UpdateRebarStirrupPatternsAction), ReinforcedDesignMemberReducer.Instance },
                { typeof(AddReinforcedSectionAction), ReinforcedSectionReducer.Instance },
                { typeof(AddMemberOperationAction), MemberOperationReducer.Instance },
                { typeof(DeleteMemberOperationAction), MemberOperationReducer.Instance },
                { typeof(UpdateMemberOperationAction), MemberOperationReducer.Instance },
                { typeof(UpdatePointSupportsNodeAction), PointSupportNodeReducer.Instance },
                { typeof(UpdateImperfectionAction), ImperfectionReducer.Instance },
                { typeof(SetLbaResultsAction), ImperfectionReducer.Instance },
                { typeof(ReloadLibItemsAction), LibItemsReducer.Instance },
            };
        }

        /// <summary>
        /// The order of the checks matters: the first matching special case returns, so a type that
        /// matches two of them is handled by the earlier one. Changes made by appliers are written
        /// to changelog, which belongs to the caller.
        /// </summary>
        internal ContainerStorageImmutable Reduce(ContainerStorageImmutable storage, IAction action, ChangeLogger changelog)
        {
            var updateReinforcementAction = action as UpdateReinforcementAction;
            if (updateReinforcementAction != null)
            {
                // An update without reinforcement is a no-op and returns the same storage
                // instance.
                if (updateReinforcementAction.Reinforcement == null)
                {
                    return storage;
                }

                Tuple<ContainerStorageImmutable, ChangeLogger> result = ReinforcementReducer.Reduce(updateReinforcementAction.Target, updateReinforcementAction.Reinforcement, null, storage, false);
                // The reducer's own log is merged only when it is non-null and has entries.
                if (result.Item2?.Count > 0)
                {
                    changelog.Merge(result.Item2);
                }

                return result.Item1;
            }

            var setStorageAction = action as SetStorageAction;
            if (setStorageAction != null)
            {
                // The action may carry its own change log, which is merged into the caller's
                // before the carried storage replaces the current one.
                if (setStorageAction.ChangeLog?.Count > 0)
                {
                    changelog.Merge(setStorageAction.ChangeLog);
                }

                return setStorageAction.Storage;
            }

            var saveProjectAction = action as SaveProjectAction;
            if (saveProjectAction != null)
            {
                // The carried storage is returned as is, and no change-log entries are added.
                return saveProjectAction.Storage;
            }

            var updateStorageFromRcsAction = action as UpdateStorageFromRcsAction;
            if (updateStorageFromRcsAction != null)
            {
                // A null carried storage keeps the current one rather than clearing it.
                if (updateStorageFromRcsAction.Storage != null)
                {
                    return updateStorageFromRcsAction.Storage;
                }

                return storage;
            }

            var refreshAction = action as RefreshDataFromLibraryRepositoryAction;
            if (refreshAction != null)
            {
                // Unlike the cases above, this does not return: the refreshed storage continues
                // into the table lookup below. Since this type has no entry there, it is returned
                // unchanged unless the action is also an AggregatedAction.
                storage = refreshAction.Storage;
            }

            var aggregatedAction = action as AggregatedAction;
            IActionApplier applier;
            if (aggregatedAction != null)
            {
                // The copy is made lazily at the first inner action that has an applier, so each
                // later inner action sees the earlier ones' changes on that one copy; inner
                // actions without an entry are skipped silently.
                ContainerStorageImmutable copy = null;
                for (int i = 0; i < aggregatedAction.Count; i++)
                {
                    IAction innerAction = aggregatedAction[i];
                    if (_appliers.TryGetValue(innerAction.GetType(), out applier))
                    {
                        if (copy == null)
                        {
                            copy = storage.ShallowCopy();
                        }

                        applier.Apply(innerAction, copy, changelog);
                    }
                }

                // When no inner action matched, no copy exists and the incoming storage instance
                // is returned.
                if (copy != null)
                {
                    storage = copy;
                }
            }
            else if (_appliers.TryGetValue(action?.GetType(), out applier))
            {
                // The applier mutates this copy, not the instance the caller passed in.
                storage = storage.ShallowCopy();
                applier.Apply(action, storage, changelog);
            }

            return storage;
        }
    }
}
