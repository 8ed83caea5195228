/*
 * Builds the staged load input for a reinforced cross-section check, plus a pair of methods that
 * mark and later restore keyed entries in DE.Instance.Data. CssComponentLoad branches on the
 * result helper's calculation type. For local-force analysis it temporarily narrows the helper's
 * selection to the design member, walks the analysis phases and the construction stages in time
 * order, and sums self-weight internal forces at the member position. It then adds those sums as
 * load impulses on the cross-section components of each phase. For deformation analysis it hands
 * the work to CssComponentDefInConstructionStage, and both paths first clear the staged section's
 * concrete forces; SetProtection records in the codes dictionary what it found per key, and
 * SetBackProtection expects that same dictionary to undo the changes.
 */
namespace GALVENO.UI.Services.Prestress
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using GALVENO.Analysis;
    using CI.Common;
    using GALVENO.Concrete.SingleCheckProject;
    using GALVENO.Concrete.SingleCheckProject.Builder;
    using CI.DataModel;
    using CI.Geometry2D;
    using CI.Geometry3D;
    using GALVENO.Results;
    using GALVENO.Services.Concrete.ReinforcedSection;
    using GALVENO.Services.Concrete.ServicePoint;
    using GALVENO.StructModel.Libraries.CrossSection;
    using GALVENO.StructModel.Libraries.Materials;
    using GALVENO.StructModel.Loading;
    using GALVENO.StructModel.Structure;

    using SyneLin.ConcreteBuilder;
    using SyneLin.StructModel.Libraries.ConstructionStage;

    internal partial class RcsController
    {
        /// <summary>
        /// Loads stages to check.
        /// </summary>
        /// <param name="tendonDesignerProject">The project that contains interest stage.</param>
        /// <param name="resultHelper">The result helper used for reading results.</param>
        /// <param name="listStageTimes">The list of pairs of stage and time of <see cref="Services.Concrete.ServicePoint.IStagedSection"/>.</param>
        /// <param name="tendonLayers">The collection of reinforcement layers which contents tendons.</param>
        /// <param name="mapTendons">The collection which map tendons on TDA bar and tendon position.</param>
        /// <param name="stagedCase">The loading stage to fill.</param>
        /// <param name="designMemberPosition">The member position in which the loads will be acting.</param>
        /// <param name="masterCss">The master cross-section.</param>
        /// <param name="advancedCss">Set true if <see cref="masterCss"/> had <see cref="StructModel.Libraries.ConstructionStage.ICrossSectionPartInfo"/>.</param>
        private static void CssComponentLoad(
            TendonDesignerProjectProxy tendonDesignerProject,
            ResultHelper1D resultHelper,
            IList<Tuple<IConstructionStage, double>> listStageTimes,
            IList<IReinfBarsGroupBase> tendonLayers,
            IDictionary<ITendonBar, TendonPosition> mapTendons,
            IStagedSection stagedCase,
            DesignMemberPosition designMemberPosition,
            GALVENO.StructModel.Libraries.CrossSection.ICrossSection masterCss,
            out bool advancedCss)
        {
            // Stays false unless a composite construction-stage cross-section is found on the
            // local-force path, or the deformation path reports one.
            advancedCss = false;

            // Fill resultHelper.Selection is necessary for <see cref="ResultHelper1D.ReadResults"/>.
            CalculationType calcType = resultHelper.CalculationType;
            // Only ElasticLocalForce and ElasticDef fill the staged section; the other calculation
            // types leave it and advancedCss untouched.
            switch (calcType)
            {
                case CalculationType.Elastic:
                    {
                        break;
                    }

                case CalculationType.ElasticGlobalForce:
                    {
                        break;
                    }

                // Existing concrete forces are cleared before any early exit, so a section without
                // reinforcement or master cross-section ends up with no component loads rather
                // than the previous ones.
                case CalculationType.ElasticLocalForce:
                    {
                        (stagedCase as GALVENO.Concrete.SingleCheckProject.StagedSection).ActionStages.ConcreteForces.Clear();

                        // Without a single-check section, its reinforced section or a master
                        // cross-section, no impulses are built, ConcreteForces stays empty and
                        // advancedCss stays false.
                        if (!(stagedCase is ISingleCheckSection stagedCaseSc))
                        {
                            break;
                        }

                        if (stagedCaseSc.ReinfSection == null)
                        {
                            break;
                        }

                        // append load impulses in MCS
                        var css = masterCss;

                        if (css == null)
                        {
                            break;
                        }

                        IConstructionStageCrossSection cssCon = null;
                        // When the model has no construction-stage cross-section container the
                        // lookup is skipped and cssCon stays null.
                        if (tendonDesignerProject.StructuralModel.ContainerStorage.IsContainer<IConstructionStageCrossSection>())
                        {
                            // Picks the first composite construction-stage cross-section whose
                            // SectionId matches the master's owner; when the master has no owner
                            // the right side is null, and the HasValue check keeps it from
                            // matching anything.
                            cssCon = tendonDesignerProject.StructuralModel.ContainerStorage.GetContainer<IConstructionStageCrossSection>().GetElements().Values.FirstOrDefault(
                                    x => x.IsComposite
                                        && x.SectionId.HasValue
                                        && x.SectionId == masterCss.OwnerCrossSection?.Id);
                        }

                        // The even number specifies the state before the arrival of the part.
                        // The odd number specifies the state after the arrival of the part.
                        int firstPhase = 0;
                        int lastPhase = 0;
                        if (cssCon != null)
                        {
                            // With cssCon found and three parts, phases run from 1 to 3; with zero
                            // parts both bounds are 0. Without cssCon only phase 0 is read.
                            firstPhase = Math.Min(1, cssCon.CrossSectionParts.Count);
                            lastPhase = Math.Max(cssCon.CrossSectionParts.Count, firstPhase);
                            advancedCss = true;
                        }

                        // The helper's selection and phase are saved because the loop below works
                        // with the design member alone; they are restored after all phases.
                        List<IModelItem> selectionBackup = new List<IModelItem>();
                        selectionBackup.AddRange(resultHelper.Selection);
                        int phaseBackup = resultHelper.Phase;
                        resultHelper.ClearAllFromSelection();
                        resultHelper.AddMemberIntoSeletion(designMemberPosition.Member);

                        for (int phase = firstPhase; phase <= lastPhase; ++phase)
                        {
                            // Reads this phase's results with the selection set just above, that
                            // is, for the design member only.
                            resultHelper.ReadResults(phase);

                            // internalForceSum is reset per phase but not per stage, so each
                            // stage's impulse carries the self-weight forces of all earlier stages
                            // of this phase as well as its own.
                            InternalForce internalForceSum = null;
                            bool cssAdded = false;

                            // Create impulse foreach construction stage
                            var sttOrdered = listStageTimes.OrderBy(st => st.Item2);
                            foreach (var stt in sttOrdered)
                            {
                                // stt.Item1 is ConstructionStage
                                // stt.Item2 is double - relative time
                                if (stt.Item1 != null)
                                {
                                    // For multistage only
                                    // CSS components appears in the choosen construction stage - from defined phase to end phase
                                    if (!cssAdded)
                                    {
                                        // Without a construction-stage cross-section, every stage
                                        // that has a stage object contributes, starting with the
                                        // first.
                                        if (cssCon == null)
                                        {
                                            cssAdded = true;
                                        }
                                        else
                                        {
                                            // Keeps parts whose key is at most the stage index:
                                            // for stage index 2 and part keys 0 to 3, keys 0, 1
                                            // and 2 remain. Each key is then used as an index into
                                            // css.Components.Items, so keys must be valid
                                            // component positions.
                                            var ph = cssCon.CrossSectionParts.Where(lp => lp.Key < stt.Item1.Index + 1);

                                            // Any item appear in stage list ?
                                            if (!ph.Any())
                                            {
                                                // Stages before any part has arrived add neither
                                                // forces nor impulses, and the test is repeated for
                                                // the next stage.
                                                continue;
                                            }

                                            foreach (int lpo in ph.Select(lp => lp.Key))
                                            {
                                                // Once a part present by this stage belongs to the
                                                // current phase, cssAdded stays true and all later
                                                // stages of this phase skip the test.
                                                if (css.Components.Items[lpo].Phase == phase)
                                                {
                                                    cssAdded = true;
                                                    break;
                                                }
                                            }

                                            if (!cssAdded)
                                            {
                                                continue;
                                            }
                                        }
                                    }

                                    foreach (ILoadCase loadCase in stt.Item1.LoadCases)
                                    {
                                        // Only self-weight cases count, excluding the pretension
                                        // subtype and both permanent prestressing flags, so those
                                        // effects are not summed into the impulse.
                                        if (loadCase.LoadType == LoadCaseType.SelfWeight && loadCase.Type != LoadCaseSubType.Pretension && !loadCase.IsPermanentPrestressingPretensioned && !loadCase.IsPermanentPrestressingPosttensioned)
                                        {
                                            IDictionary<int, IList<InternalForcePosition>> resInForcePos = null;
                                            // Results are requested for the design member alone
                                            // and then looked up by its id; a missing entry leaves
                                            // resultsInForcePositions null.
                                            tendonDesignerProject.Modeler.GetResult(loadCase, new List<IMember1D>() { designMemberPosition.Member }, out resInForcePos);

                                            IList<InternalForcePosition> resultsInForcePositions = null;
                                            if (resInForcePos != null)
                                            {
                                                resInForcePos.TryGetValue(designMemberPosition.Member.Id, out resultsInForcePositions);
                                            }

                                            // Edit internal force to absolute position for reinforced section.
                                            var iforce = TransformationForceByPosition(
                                                GetInternalForceByPosition(
                                                    resultsInForcePositions, designMemberPosition.MemberPositionAbsolute, designMemberPosition.Member.Geometry.GetLength()),
                                                designMemberPosition.MemberPositionAbsolute, designMemberPosition.Member);

                                            // The force is taken at the absolute member position
                                            // using the member length, then transformed for that
                                            // position; a null result is skipped, so a case
                                            // without results adds nothing.
                                            if (iforce != null)
                                            {
                                                // The sum is created only when a first force
                                                // arrives, so a phase with no usable self-weight
                                                // result keeps it null.
                                                if (internalForceSum == null)
                                                {
                                                    internalForceSum = new InternalForce();
                                                }

                                                internalForceSum += iforce;
                                            }
                                        }
                                    }

                                    // Impulses go only to components whose Phase equals the
                                    // current phase; each stage that passed the checks adds one
                                    // InputLoadInComponent covering all of them, stamped with the
                                    // stage's relative time.
                                    var compTime = css.Components.Items.Where(comp => comp.Phase == phase);
                                    if (compTime != null)
                                    {
                                        if (compTime.Any())
                                        {
                                            var loadInCompon = new InputLoadInComponent
                                            {
                                                Components = new ElementBase[compTime.Count()],
                                                LoadImpulse = new CI.Common.InternalForce(internalForceSum),
                                                CombiType = CombinationType.GeneralStaticCombination,
                                                LoadType = LoadType.McsLocation,
                                                LoadDistribution = LoadDistribution.Tlac,
                                                Time = stt.Item2,
                                            };
                                            // Components are copied in enumeration order; an item
                                            // that is not an ElementBase becomes a null slot
                                            // because of the as cast.
                                            int lyIndex = 0;
                                            foreach (var comp in compTime)
                                            {
                                                loadInCompon.Components[lyIndex] = comp as ElementBase;
                                                lyIndex++;
                                            }

                                            (stagedCase as GALVENO.Concrete.SingleCheckProject.StagedSection).ActionStages.ConcreteForces.Add(loadInCompon);
                                        }
                                    }
                                }
                            }
                        }

                        // Results read for the design member are dropped; the saved selection and
                        // phase are re-read only when something was selected before, otherwise
                        // nothing is read again.
                        resultHelper.ClearResult();
                        if (selectionBackup.Any())
                        {
                            resultHelper.AddItemsIntoSelection(selectionBackup);
                            resultHelper.ReadResults(phaseBackup);
                        }

                        break;
                    }

                case CalculationType.ElasticDef:
                    {
                        (stagedCase as GALVENO.Concrete.SingleCheckProject.StagedSection).ActionStages.ConcreteForces.Clear();
                        // The deformation path takes the cross-section results from the helper and
                        // lets CssComponentDefInConstructionStage fill stagedCase and decide
                        // advancedCss.
                        var resultsTda = resultHelper.CssTdaResults;

                        // append load impulses in MCS
                        advancedCss = CssComponentDefInConstructionStage(
                            tendonDesignerProject.StructuralModel,
                            masterCss,
                            resultsTda,
                            listStageTimes,
                            tendonLayers,
                            designMemberPosition.Member,
                            designMemberPosition.MemberPositionAbsolute,
                            ref stagedCase);

                        break;
                    }
            }
        }

        /// <summary>
        /// For each key, makes sure DE.Instance.Data ends up holding 1u and writes back into codes
        /// what was there before: -1 when no entry existed, 1 when a non-zero entry existed and was
        /// left as is, 0 when a zero entry existed. Pass the same dictionary to SetBackProtection
        /// afterwards to restore the previous state.
        /// </summary>
        internal void SetProtection(IDictionary<int, int> codes)
        { 
            // Enumerates a copy because codes is written inside the loop, and changing a
            // Dictionary while enumerating it makes the enumerator throw.
            foreach (KeyValuePair<int, int> item in codes.ToDictionary(it => it.Key, it => it.Value)) {
                int safe = -1; //nothing found
                object res;
                DE.Instance.Data.TryGetValue(item.Key, out res);
                if (res != null)
                {
                    // The cast unboxes, so a stored value must be a boxed uint or an
                    // InvalidCastException is thrown.
                    if ((uint)res > 0)           //we have found other protection and it was manual (2. trial)
                        safe = 1;
                    else                           //we have found other protection and it was automatic previous one(3++. trial)
                    {
                        safe = 0;                  //we must save protection in next step
                        DE.Instance.Data[item.Key]= 1u;  //setting protection manually - must stop if rerun is called
                    }
                }
                else
                { //1. trial
                    DE.Instance.Data[item.Key] = 1u;  //setting protection manually - must stop if rerun is called
                }
                codes[item.Key] = safe; //updated for backward setting
            }

        }
        /// <summary>
        /// Undoes SetProtection from the codes it wrote: a key marked 1 is left as found, -1
        /// removes the entry SetProtection added, and 0 resets the entry to 0u. Any other value is
        /// ignored. The loop does not modify codes, so no copy is needed here.
        /// </summary>
        internal void SetBackProtection(IDictionary<int, int> codes)
        {
            foreach (KeyValuePair<int, int> item in codes)
            {
                if (item.Value == 1)              //was already protected 
                    continue;
                if (item.Value == -1)             //was not protected before, remove from session
                    DE.Instance.Data.Remove(item.Key);
                else if (item.Value == 0)         //must set to automatic protection mode == 0
                    DE.Instance.Data[item.Key] = (uint) 0;

            }
        }
    }
}
