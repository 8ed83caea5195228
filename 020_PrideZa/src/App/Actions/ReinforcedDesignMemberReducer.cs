/*
 * Applies reinforced design member actions to the member container of the storage passed as
 * context. Add and update cases store a newly created member. The rebar group, stirrup group and
 * pattern cases clone the stored member, edit the clone and write it back with AddOrUpdate under
 * the clone's own id. The two group deletions also copy the first reinforced section through
 * CopyFirstSection and remove the matching layer group or stirrup from that copy. After the
 * switch, a change under the member tag is logged only when a clone was produced.
 */
using Redux;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.Tools;
using PrideZa.Store.Model;
using CI.DataModel;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.StructModel.Structure;
using System.Linq;

namespace App.Actions
{
    internal sealed class ReinforcedDesignMemberReducer : IActionApplier
    {
        /// <summary>
        /// Holds the single reducer, created on the first read of Instance and reused after that.
        /// </summary>
        private static ReinforcedDesignMemberReducer instance;

        private ReinforcedDesignMemberReducer()
        {
        }

        internal static ReinforcedDesignMemberReducer Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ReinforcedDesignMemberReducer();
                }
                return instance;
            }
        }

        /// <inheritdoc />
        public void Apply(IAction action, object context, ChangeLogger changelog)
        {
            // The context must be a ContainerStorageImmutable; any other object makes the as-cast
            // yield null and GetContainer then throws a NullReferenceException.
            var memberStorage = (context as ContainerStorageImmutable).GetContainer<IReinforcedDesignMember>();
            var act = action as ReinforcedDesignMemberAction;
            // The lookup result is ignored, so an unknown id leaves reinfMbr null, and every case
            // that calls reinfMbr.Clone() would then throw.
            memberStorage.TryGetValue(act.Id, out IReinforcedDesignMember reinfMbr);
            // Passed by reference to each GetCssId call and restarted at zero for every Apply.
            int idOffset = 0;

            IReinforcedDesignMember clone = null;
            switch (action)
            {
                case AddReinforcedDesignMemberAction add:
                    clone = add.Create();
                    // Keyed by the created member's own id rather than act.Id.
                    memberStorage.AddOrUpdate(clone, clone.GetId());
                    break;
                case UpdateReinforcedDesignMemberAction update:
                    // The stored object is the copy returned by CreateShallowCopy, not the
                    // instance update.Create() returned.
                    clone = ModelItemHelper.CreateShallowCopy(update.Create());
                    memberStorage.AddOrUpdate(clone, clone.GetId());
                    break;
                // Nothing is removed from storage here, so clone stays null and no change is
                // logged after the switch.
                case DeleteReinforcedDesignMemberAction _:
                    break;

                case DeleteRebarSingleGroupAction delSg:
                    {
                        clone = reinfMbr.Clone() as IReinforcedDesignMember;
                        clone.RemoveRebarSingleGroup(delSg.DeletedEntity.GetId());
                        // The section is copied before anything is removed, so the removal below
                        // changes the copy held by the clone.
                        var sect = CopyFirstSection(clone, context as ContainerStorageImmutable);
                        var layers = sect.LongitudinalReinforcementLayers;
                        // The deleted entity's id is turned into a section id before it is
                        // compared with layer group ids.
                        int groupId = CssIdHelper.GetCssId(delSg.DeletedEntity.GetId(), ref idOffset);

                        foreach (var gr in layers.TimesLayerGroups)
                        {
                            if (gr.GetId() == groupId)
                            {
                                layers.TimesLayerGroups.Remove(gr);
                                // Removing during foreach invalidates the enumerator of standard
                                // collections, so the loop ends at once and at most the first
                                // match is removed.
                                break;
                            }
                        }

                        memberStorage.AddOrUpdate(clone, clone.GetId());
                    }
                    break;
                case UpdateRebarSingleGroupAction updateSgAction:
                    clone = reinfMbr.Clone() as IReinforcedDesignMember;
                    clone.UpdateRebarSingleGroup(updateSgAction.UpdatedEntity.GetId(), updateSgAction.UpdatedEntity, true);
                    memberStorage.AddOrUpdate(clone, clone.GetId());
                    break;

                case DeleteRebarStirrupGroupAction deleteStGrAction:
                    {
                        clone = reinfMbr.Clone() as IReinforcedDesignMember;
                        clone.RemoveRebarStirrupGroup(deleteStGrAction.DeletedEntity.GetId());
                        var stirrups = CopyFirstSection(clone, context as ContainerStorageImmutable).Stirrups.OneStirrups;
                        // The stirrup id is derived the same way as the layer group id above, with
                        // the same offset variable.
                        int stirrupId = CssIdHelper.GetCssId(deleteStGrAction.DeletedEntity.GetId(), ref idOffset);

                        foreach (var remSt in stirrups)
                        {
                            if (remSt.GetId() == stirrupId)
                            {
                                stirrups.Remove(remSt);
                                // As with layer groups, leaving right after Remove keeps the
                                // enumeration from continuing over a changed list.
                                break;
                            }
                        }

                        memberStorage.AddOrUpdate(clone, clone.GetId());
                    }
                    break;

                case UpdateRebarStirrupGroupAction updateActStGroup:
                    {
                        clone = reinfMbr.Clone() as IReinforcedDesignMember;
                        clone.UpdateRebarStirrupGroup(updateActStGroup.UpdatedEntity.GetId(), updateActStGroup.UpdatedEntity, true);
                        memberStorage.AddOrUpdate(clone, clone.GetId());
                    }
                    break;

                case AddRebarPatternBaseAction addRbpbAction:
                    {
                        clone = reinfMbr.Clone() as IReinforcedDesignMember;
                        // A GroupId that matches no group is skipped by the null-conditional call,
                        // yet the unchanged clone is still stored and logged.
                        clone.Reinforcement.RebarsSingleGroups.FirstOrDefault(g => g.GetId() == addRbpbAction.GroupId)?.AddPattern(addRbpbAction.AddedGroup as IRebarSingleGroupPattern);
                        memberStorage.AddOrUpdate(clone, clone.GetId());
                    }
                    break;

                case UpdateRebarPatternBaseAction updateRbpbAction:
                    {
                        clone = reinfMbr.Clone() as IReinforcedDesignMember;
                        clone.Reinforcement.RebarsSingleGroups.FirstOrDefault(g => g.GetId() == updateRbpbAction.GroupId)?.UpdatePattern(updateRbpbAction.Pattern as IRebarSingleGroupPattern);
                        memberStorage.AddOrUpdate(clone, clone.GetId());
                    }
                    break;

                case DeleteRebarPatternBaseAction deleteRbpbAction:
                    {
                        clone = reinfMbr.Clone() as IReinforcedDesignMember;
                        clone.Reinforcement.RebarsSingleGroups.FirstOrDefault(g => g.GetId() == deleteRbpbAction.GroupId)?.RemovePattern(deleteRbpbAction.ChangeChildId as IRebarSingleGroupPattern);
                        memberStorage.AddOrUpdate(clone, clone.GetId());
                    }
                    break;

                case UpdateRebarStirrupPatternsAction stgroupad:
                    clone = reinfMbr.Clone() as IReinforcedDesignMember;
                    // A missing key or a null stored group leaves the clone unchanged, but it is
                    // still written back and logged.
                    if (clone.RebarStirrupGroups.ContainsKey(stgroupad.GroupId))
                    {
                        IRebarStirrupGroup grOUp = clone.RebarStirrupGroups[stgroupad.GroupId];
                        if (grOUp != null)
                        {
                            grOUp.CopyFrom(stgroupad.UpdatedEntity);
                            // Clearing before AddRange makes the group's patterns exactly the
                            // action's list, replacing whatever CopyFrom brought in.
                            grOUp.RebarStirrupGroupPattern.Patterns.Clear();
                            grOUp.RebarStirrupGroupPattern.Patterns.AddRange(stgroupad.Patterns);
                        }
                    }
                    memberStorage.AddOrUpdate(clone, clone.GetId());
                    break;
            }
            if (clone != null)
            {
                // The lambda captures the clone, so the diff is built from it only when the logger
                // invokes the delegate.
                changelog.LogChange(() => ObjectDiff.Create(clone.GetId(), clone.Name, SMemberChangeTracking.c_MemberChangeTag));
            }
        }

        /// <summary>
        /// The clone's first section is a copy of the stored one, in the storage's sections too,
        /// so a layer or stirrup taken out of it leaves the state before the action whole.
        /// </summary>
        private static IReinforcedSection CopyFirstSection(IReinforcedDesignMember clone, ContainerStorageImmutable storage)
        {
            // First() throws InvalidOperationException when the member has no reinforced sections,
            // and any sections after the first are not copied.
            var sect = clone.ReinforcedSections.First().ReinforcedSection.Clone();
            clone.ReinforcedSections.First().ReinforcedSection = sect;
            var sections = storage.GetContainer<IReinforcedSection>();
            // The copy replaces a storage entry only when one with the same id already exists;
            // otherwise it is held by the clone alone.
            if (sections.TryGetValue(sect.Id, out _))
            {
                sections.AddOrUpdate(sect, sect.Id);
            }

            return sect;
        }
    }
}
