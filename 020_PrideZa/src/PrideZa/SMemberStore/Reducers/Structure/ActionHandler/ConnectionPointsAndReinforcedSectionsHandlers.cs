/*
 * Two appliers update a ContainerStorageImmutable context. UpdateConnectionPoints writes keyed
 * connection points over the stored ones, logging a diff for each. ReinforcedSectionReducer
 * handles AddReinforcedSectionAction: it stores a copy of the section and assigns an Id if needed.
 * It then finds or creates the reinforced design member and attaches the section to the named
 * element, adding a new entry or replacing an existing one.
 */
using PrideZa.SMemberStore.Actions;

namespace PrideZa.SMemberStore.Reducers.Structure.ActionHandler
{
    using global::App.Actions;
    using GALVENO.StructModel.Structure;
    using PrideZa.Store.Model;
    using PrideZa.SMemberStore.Actions;
    using PrideZa.SMemberStore.States;
    using PrideZa.SMemberStore.Tools;
    using Redux;

    public sealed class UpdateConnectionPoints : IActionApplier
    {
        public UpdateConnectionPoints()
        {
            
        }

        public void Apply(IAction action, object context, ChangeLogger changelog)
        {
            var capturedContext = context as ContainerStorageImmutable;
            var connectionPoints = capturedContext.ConnectionPoints;
            var cp = capturedContext.GetContainer<IConnectionPoint>();
            // Every value replaces the connection point stored under its key, after the difference
            // against the old entry is logged.
            foreach (var item in (action as UpdateMasterOfConnectionPointsAction).Items)
            {
                changelog.EvaluateChange(() => ObjectDiffTools.GetDifferences(connectionPoints[item.Key], item.Value));
                cp.Set(item.Value, item.Key);
            }
        }
    }
}

namespace App.Actions
{
    using CI.Common.CheckMember;
    using GALVENO.Services.Concrete.ReinforcedSection;
    using GALVENO.StructModel.Structure;
    using PrideZa.Store.Model;
    using PrideZa.SMemberStore.Actions;
    using PrideZa.SMemberStore.States;
    using PrideZa.SMemberStore.Tools;
    using Redux;
    using System.Linq;

    /// <summary>
    /// Only AddReinforcedSectionAction is acted on; any other action passes through Apply without
    /// changing the context or the log.
    /// </summary>
    internal sealed class ReinforcedSectionReducer : IActionApplier
    {
        private static ReinforcedSectionReducer instance;

        private ReinforcedSectionReducer()
        {

        }

        internal static ReinforcedSectionReducer Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new ReinforcedSectionReducer();
                }

                return instance;
            }
        }

        public void Apply(IAction action, object context, ChangeLogger changelog)
        {
            var capturedContext = context as ContainerStorageImmutable;

            if (action is AddReinforcedSectionAction addReinforcedSectionAction)
            {
                // Id and Name are copied back onto the clone, so the stored section keeps the
                // action item's identity whatever Clone copies.
                var section = addReinforcedSectionAction.Item.Clone();
                section.Id = addReinforcedSectionAction.Item.Id;
                section.Name = addReinforcedSectionAction.Item.Name;
                // A negative Id asks for a new one: with stored keys 1, 4 and 7 the section gets
                // 8, and with an empty container it gets 1.
                if (section.Id < 0)
                {
                    var containerRS = capturedContext.GetContainer<IReinforcedSection>();

                    if (containerRS.Count > 0)
                    {
                        section.Id = containerRS.Keys.Max() + 1;
                    }
                    else
                    {
                        section.Id = 1;
                    }
                }

                bool isReinforced = capturedContext.GetContainer<IReinforcedSection>().Set(section, section.Id);

                var container1D = capturedContext.GetContainer<IElement1D>();
                // An unknown ElementId leaves e1d null, and that null is what AddSection receives
                // below.
                if (!container1D.TryGetValue(addReinforcedSectionAction.ElementId, out IElement1D e1d))
                {
                    e1d = null;
                }

                var containerRDM = capturedContext.GetContainer<IReinforcedDesignMember>();
                // get from container
                _ = containerRDM.TryGetValue(addReinforcedSectionAction.MemberId, out IReinforcedDesignMember currentRDM);
                IReinforcedDesignMember sectionRDM = null;
                // An existing member is cloned and the clone replaces it under the same Id, so the
                // section change below lands on the new object.
                if (currentRDM != null)
                {
                    sectionRDM = currentRDM.Clone() as IReinforcedDesignMember;
                    sectionRDM.Id = currentRDM.Id;
                    containerRDM.Set(sectionRDM, sectionRDM.Id);
                }
                else
                {
                    // With no reinforced member yet, a new one is created under MemberId and
                    // linked to the design member with that Id, which may be null if none is
                    // stored.
                    var containerDM = capturedContext.GetContainer<IDesignMember>();
                    _ = containerDM.TryGetValue(addReinforcedSectionAction.MemberId, out IDesignMember designMember);
                    sectionRDM = new ReinforcedDesignMember();
                    sectionRDM.Id = addReinforcedSectionAction.MemberId;
                    _ = containerRDM.Set(sectionRDM, sectionRDM.Id);
                    sectionRDM.DesignMember = designMember;
                }

                // At most one section entry per element is kept here: an existing entry gets the
                // new section, otherwise a new entry pairs the element with it.
                IDesignMemberReinforcedSection drs = sectionRDM.GetDMeRS(addReinforcedSectionAction.ElementId);

                if (drs == null)
                {
                    IDesignMemberReinforcedSection memberReinforcedSection = sectionRDM.AddSection(e1d, section);
                }
                else
                {
                    drs.ReinforcedSection = section;
                }

                // nameof(action) evaluates to the literal text "action", not the action's type
                // name.
                changelog.EvaluateChange(() => new ObjectDiff(section.Id, section.Name, nameof(action)));
            }
        }
    }
}
