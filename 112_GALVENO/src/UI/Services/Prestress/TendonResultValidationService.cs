/*
 * Collects invalidation requests for 1D members, design members and check members in three
 * dictionaries keyed by the item itself. On CommitChanges it deletes the stored tendon results of
 * every recorded item and resets the RCS project in the main view model. Repeated requests for the
 * same item merge by OR-ing ResultType flags, so each item is cleared once per commit however
 * often it was invalidated. Callers record invalidations first and call CommitChanges afterwards;
 * the dictionaries are emptied at the end of each commit, which starts a new batch.
 */
using System.Collections.Generic;
using System.Linq;
using CI.Common.CheckMember;
using GALVENO.Results;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.UI.Services.Prestress
{
    /// <summary>
    /// This class provide standard recalculation technique for CD where designmembers and checkmembers are changed.
    /// </summary>
    internal class TendonResultValidationService : IResultValidationService
    {
        private TendonDesignerViewModel mainViewModel;

        /// <summary>
        /// Pending invalidation of one item: State accumulates ResultType flags, and AffectOther
        /// holds the OR of the propagation flags passed in the requests for that item.
        /// </summary>
        protected class ResultsOfItemState
        {
            internal ResultsOfItemState()
            {
                State = ResultType.None;
                AffectOther = false;
            }

            internal ResultType State { get; set; }

            internal bool AffectOther { get; set; }
        }

        private Dictionary<IMember1D, ResultsOfItemState> stateResultsOnMembers1D;

        private Dictionary<IDesignMember, ResultsOfItemState> stateResultsOnDesignMembers;

        /// <summary>
        /// DeleteResultsCheckMembers uses only the keys of this dictionary; the states are read by
        /// IsInvalidateResCheckMember.
        /// </summary>
        private Dictionary<ICheckMember, ResultsOfItemState> stateResultsOnDesignGroups;
        /// <summary>
        /// Freshly created main view model.
        /// </summary>
        public TendonDesignerViewModel MainViewModel
        {
            get
            {
                return mainViewModel;
            }
        }

        /// <summary>
        /// Constructor
        /// </summary>
        public TendonResultValidationService(TendonDesignerViewModel mainViewModel)
        {
            this.mainViewModel = mainViewModel;


            stateResultsOnDesignGroups = new Dictionary<ICheckMember, ResultsOfItemState>();
            stateResultsOnDesignMembers = new Dictionary<IDesignMember, ResultsOfItemState>();
            stateResultsOnMembers1D = new Dictionary<IMember1D, ResultsOfItemState>();
        }
        /// <inheritdoc/>
        public void InvalidateResOnWholeStructure(GALVENO.Results.ResultType request)
        {
            // Only the two design result types are handled; any other request returns without
            // recording anything.
            if (request != ResultType.SteelDesign && request != ResultType.ConcreteDesign)
            {
                return;
            }

            foreach (var it in mainViewModel.Project.ContainerStorage.GetContainer<ICheckMember>())
            {
                // Each check member is cast to IDesignGroup for the steel test. 2D check members
                // and empty groups count as non-steel, so they are invalidated on a concrete
                // request.
                var isSteelGroup = IsSteelDesignGroup(it as IDesignGroup);

                if (isSteelGroup && request == ResultType.SteelDesign)
                {
                    InvalidateResCheckMember(it, request, true);
                }
                else if (!isSteelGroup && request == ResultType.ConcreteDesign)
                {
                    InvalidateResCheckMember(it, request, true);
                }
            }
        }

        /// <summary>
        /// Set validation state that results on designGroup of defined type are not current (need to be re-computed).
        /// </summary>
        /// <param name="checkMember">check member</param>
        /// <param name="resultType">result type</param>
        public void InvalidateResCheckMember(ICheckMember checkMember, ResultType resultType, bool affectDesignMembers)
        {
            ResultsOfItemState value = null;

            // An existing entry is widened rather than replaced. Requesting SteelDesign and then
            // ConcreteDesign leaves State with both flags, and AffectOther stays true once any
            // request passed true.
            if (stateResultsOnDesignGroups.TryGetValue(checkMember, out value))
            {
                value.State |= resultType;
                value.AffectOther |= affectDesignMembers;

                return;
            }

            stateResultsOnDesignGroups.Add(checkMember, new ResultsOfItemState { State = resultType, AffectOther = affectDesignMembers });
        }

        public bool IsInvalidateResCheckMember(ICheckMember checkMember, ResultType resultType)
        {
            ResultsOfItemState value = null;
            if (stateResultsOnDesignGroups.TryGetValue(checkMember, out value))
            {
                // True when any requested flag is still pending, so a combined resultType matches
                // if either of its flags is set; for example, SteelDesign|ConcreteDesign matches a
                // pending ConcreteDesign.
                return (value.State & resultType) > ResultType.None;
            }

            return false;
        }

        public void InvalidateResDesignMember(IDesignMember designMember, ResultType resultType, bool affectOwningCheckMember)
        {
            ResultsOfItemState value = null;

            if (stateResultsOnDesignMembers.TryGetValue(designMember, out value))
            {
                value.State |= resultType;
                value.AffectOther |= affectOwningCheckMember;

                return;
            }

            stateResultsOnDesignMembers.Add(designMember, new ResultsOfItemState { State = resultType, AffectOther = affectOwningCheckMember});
        }

        public void InvalidateResMember1D(IMember1D member, ResultType resultType)
        {
            ResultsOfItemState value = null;

            if (stateResultsOnMembers1D.TryGetValue(member, out value))
            {
                value.State |= resultType;

                return;
            }

            // 1D members carry no propagation flag, so AffectOther keeps its constructor default
            // of false.
            stateResultsOnMembers1D.Add(member, new ResultsOfItemState { State = resultType });
        }

        /// <summary> 
        /// Analyzes validation states attached to designMembers and designGroups and invalidates results in these items if necessary. 
        /// </summary>
        public void CommitChanges()
        {
            // Deletion runs for 1D members, then design members, then check members. Each step
            // returns early when its dictionary is empty, so ResetRcsProject is called only by the
            // steps that have work.
            DeleteResultsMembers1D();

            DeleteResultsDesignMembers();

            DeleteResultsCheckMembers();

            // Clearing after deletion ends the batch; an invalidation recorded after this point is
            // kept for the next commit.
            stateResultsOnDesignGroups.Clear();
            stateResultsOnDesignMembers.Clear();
            stateResultsOnMembers1D.Clear();
        }

        /// <summary>
        /// True if checkmember has steel design member
        /// </summary>
        /// <param name="dg"></param>
        /// <returns></returns>
        private static bool IsSteelDesignGroup(IDesignGroup dg)
        {
            // A group without members cannot be classified as steel and is treated as concrete.
            if (dg.MemberCount < 1)
            {
                return false;
            }

            if (dg is ICheckMember2D)
            {
                return false;
            }

            // The group is classified by its leading member alone.
            return IsSteelDesignMember(dg.Validator.LeadingMember as IDesignMember);
        }
        private static bool IsSteelDesignMember(IDesignMember designMember)
        {
            // Looks only at the material of the first component of the begin cross-section of the
            // first element of the first member. A design member with no members counts as
            // non-steel.
            return designMember.Members.Count > 0 ? ((designMember.Members[0] as IMember1D).Elements1D[0].CrossSectionBegin.Components.Items[0].Material as IMatSteel) != null : false;
        }

        /// <summary>
        /// Delete invalidated check members results
        /// </summary>
        private void DeleteResultsCheckMembers()
        {
            if (!stateResultsOnDesignGroups.Any())
            {
                return;
            }

            // Here the project is reset before the results are cleared, whereas
            // DeleteResultsDesignMembers resets after its loop.
            mainViewModel.ResetRcsProject();
            foreach (var checkMember in stateResultsOnDesignGroups.Select(v => v.Key))
            {
                mainViewModel.TendonsStageResultProvider.Clear(checkMember);
            }
        }

        /// <summary>
        /// Delete invalidated design members results
        /// </summary>
        private void DeleteResultsDesignMembers()
        {
            if (!stateResultsOnDesignMembers.Any())
            {
                return;
            }

            foreach (var dm in stateResultsOnDesignMembers)
            {
                // Design members with no view model in MainViewModel.DesignMembers are skipped.
                // For the rest, both the view model results and the tendon stage results are
                // deleted.
                var dmvm = MainViewModel.DesignMembers.FirstOrDefault(it => it.DesignMember == dm.Key);
                if (dmvm != null)
                {
                    mainViewModel.DeleteResultsOnDesignMember(dmvm);
                    mainViewModel.TendonsStageResultProvider.Clear(dmvm.DesignMember);
                }
            }
            mainViewModel.ResetRcsProject();
        }

        /// <summary>
        /// Delete invalidated members 1D results
        /// </summary>
        private void DeleteResultsMembers1D()
        {
            if (!stateResultsOnMembers1D.Any())
            {
                return;
            }

            mainViewModel.ResetRcsProject();
            foreach (var member1D in stateResultsOnMembers1D.Select(v => v.Key))
            {
                mainViewModel.TendonsStageResultProvider.Clear(member1D);
            }
        }
    }
}
