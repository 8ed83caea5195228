/*
 * Builds the staged loading that a prestressed concrete section check uses at one position.
 * PermamentAndPrestressLoad walks the construction stages in sorted order and adds permanent,
 * prestress and restraint input loads to the staged section's action stages. BuildExtremeSections
 * collects check combinations for six result classes and passes each list to
 * FillLoadsForExtremeSection. That method sends valid combinations to FillExtremeSection and
 * records invalid ones. FillExtremeSection picks or creates a section extreme for the
 * combination's stage, and FillInternalForces writes the summed forces into that extreme's loads.
 * A list of CombiVsSSE pairs, shared by these calls, ties each extreme to its stage and records
 * which combination types already fill it; afterwards unfilled extremes are dropped and the rest
 * are sorted by time and renumbered.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using GALVENO.ConcCalculations;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Services;
using SyneLin.ConcreteBuilder;
using SyneLin.ConcreteBuilder.Builder;
using SyneLin.ConcreteBuilder.Checking;
using GALVENO.StructModel.Loading;

namespace GALVENO.UI.Services.Prestress
{
    internal partial class RcsController
    {
        /// <summary>
        /// Goes through each construction stage in ConstructionStageComparer order and sums the
        /// internal forces of that stage's permanent load cases that have an entry in listResults.
        /// Permanent prestressing cases are summed apart from the other permanent cases. The plain
        /// sum becomes a PermanentLoad input load at the stage time. The prestress sum yields a
        /// PrestressLoad holding the primary force plus a PrestressRestraint load. stagedSection is
        /// cast to StagedSection and used without a check, so it must be that type whenever a sum
        /// is produced.
        /// </summary>
        public static void PermamentAndPrestressLoad(TendonDesignerProjectProxy tendonDesignerProject,
          CI.Common.CheckMember.IDesignMember designMember, IList<ResultCombiItem> listResults, GALVENO.Services.Concrete.ServicePoint.IStagedSection stagedSection, double position, GALVENO.Concrete.SingleCheckProject.Builder.ResultHelper1D resultHelper)
        {
            // The attribute is read only for its LocalStageTime offset; when it is null the offset
            // is zero.
            GALVENO.Services.Prestress.IPrestressedAttribute pa = GALVENO.Prestress.TendonDesignerProject.PrestressedDesignMemberTools.GetPrestressedAttribute(null, designMember);
            // Stages are processed in sorted order because the prestress sum and the action stages
            // built so far carry from one stage into the next.
            var sortedStages = tendonDesignerProject.StructuralModel.ContainerStorage.GetContainer<SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage>().GetElements().Values.OrderBy(cs => cs, new RcsController.ConstructionStageComparer()).ToList();
            // Declared outside the stage loop, so for calculation types other than Critical1 the
            // prestress sum keeps growing across stages. For example, prestress P1 in stage 1 and
            // P2 in stage 2 gives P1+P2 at stage 2. Once the sum is non-null, every later stage
            // also gets prestress loads, even if it has no prestressing case of its own.
            CI.Common.InternalForce permanentLoadPrestress = null;
            foreach (var constructionStage in sortedStages)
            {
                // For Critical1 the sum is reset at the start of each stage, so each stage only
                // sees its own prestressing cases.
                if (resultHelper.CalculationType == GALVENO.Concrete.SingleCheckProject.Builder.CalculationType.Critical1)
                    permanentLoadPrestress = null;
                // Realtime stages keep their own time; other stages are shifted back by the
                // attribute's offset, e.g. Time 100 with LocalStageTime 30 gives 70.
                double localStageTime = constructionStage.Type == SyneLin.StructModel.Libraries.ConstructionStage.StageType.Realtime ? constructionStage.Time : constructionStage.Time - (pa != null ? pa.LocalStageTime : 0);
                // Created only when a matching result is found, so a stage without permanent
                // results adds no PermanentLoad input.
                CI.Common.InternalForce permanentLoad = null;
                foreach (var lc in constructionStage.LoadCases)
                {
                    if (lc.LoadType == LoadCaseType.PermanentLoad)
                    {
                        // The first result whose LoadCase equals this case is taken; cases with no
                        // result are skipped.
                        ResultCombiItem resultCombiItem = listResults.FirstOrDefault(item => item.LoadCase == lc);
                        if (resultCombiItem != null)
                        {
                            if (permanentLoad == null)
                                permanentLoad = new CI.Common.InternalForce();
                            if (lc.IsPermanentPrestressing)
                            {
                                if (permanentLoadPrestress == null)
                                    permanentLoadPrestress = new CI.Common.InternalForce();
                                // Prestressing cases go only into the prestress sum, never into
                                // permanentLoad.
                                permanentLoadPrestress += resultCombiItem.InternalForce;
                            }
                            else
                                permanentLoad += resultCombiItem.InternalForce;
                        }
                    }
                }
                if (permanentLoad != null)
                {
                    var prsStage = stagedSection as GALVENO.Concrete.SingleCheckProject.StagedSection;
                    // The permanent input load is created at the stage's local time, with the
                    // stage's summed forces as its impulse.
                    GALVENO.Concrete.SingleCheckProject.InputLoad iLoad = GALVENO.Concrete.SingleCheckProject.InputLoad.CreateInputLoad(GALVENO.Analysis.LoadType.PermanentLoad, GALVENO.Analysis.CombinationType.CombinationInput, localStageTime);
                    iLoad.LoadImpulse = permanentLoad;
                    prsStage.ActionStages.PermanentLoad.Add(iLoad);
                }
                if (permanentLoadPrestress != null)
                {
                    var prsStage = stagedSection as GALVENO.Concrete.SingleCheckProject.StagedSection;
                    // Primary forces are computed from the action stages added so far and looked
                    // up by the stage's local time; a missing key falls back to a freshly
                    // constructed InternalForce.
                    var primaryForces = prsStage.ActionStages.CalculatePrimaryForces();
                    CI.Common.InternalForce primaryForce = null;
                    primaryForces.TryGetValue(localStageTime, out primaryForce);
                    if(primaryForce == null)
                        primaryForce = new CI.Common.InternalForce();

                    // The PrestressLoad entry carries the primary force at this stage time.
                    GALVENO.Concrete.SingleCheckProject.InputLoad iLoad = GALVENO.Concrete.SingleCheckProject.InputLoad.CreateInputLoad(GALVENO.Analysis.LoadType.PrestressLoad, GALVENO.Analysis.CombinationType.CombinationInput, localStageTime);
                    iLoad.LoadImpulse = primaryForce;
                    prsStage.ActionStages.PrestressLoad.Add(iLoad);

                    // For Critical1 and Critical3 the restraint is the prestress sum minus the
                    // primary force, e.g. 500 minus 420 gives 80. For any other calculation type
                    // the whole sum is used.
                    iLoad = GALVENO.Concrete.SingleCheckProject.InputLoad.CreateInputLoad(GALVENO.Analysis.LoadType.PrestressRestraint, GALVENO.Analysis.CombinationType.CombinationInput, localStageTime);
                    if (resultHelper.CalculationType == GALVENO.Concrete.SingleCheckProject.Builder.CalculationType.Critical1)
                        iLoad.LoadImpulse = (permanentLoadPrestress - primaryForce);
                    else if (resultHelper.CalculationType == GALVENO.Concrete.SingleCheckProject.Builder.CalculationType.Critical3)
                        iLoad.LoadImpulse = (permanentLoadPrestress - primaryForce);
                    else
                        iLoad.LoadImpulse = permanentLoadPrestress;
                    // Both prestress entries go into the same PrestressLoad list, at the same
                    // local time.
                    prsStage.ActionStages.PrestressLoad.Add(iLoad);
                }
            }
        }

        /// <summary>
        /// Rebuilds the section's extremes from scratch out of six combination lists: fundamental,
        /// accidental, fatigue, characteristic, frequent and quasi-permanent. Extremes that end up
        /// unfilled are removed, and the survivors are renumbered by time. Returns the section, or
        /// null after removing it from the model's single-check section container when no extreme
        /// survives.
        /// </summary>
        private static GALVENO.Services.Concrete.ServicePoint.ISectionBase BuildExtremeSections(TendonDesignerProjectProxy tendonDesignerProject,
          IDictionary<TypeResultsClass, IResultClass> resultClasses, DesignMemberPosition designMemberPosition, CheckPosition checkPosition,
          IList<ResultCombiItem> listResults,
          GALVENO.Services.Concrete.ServicePoint.ISectionBase section, GALVENO.Concrete.SingleCheckProject.Builder.ResultHelper1D resultHelper, GALVENO.Prestress.TendonDesignerProject.GenerationExtremeStrategy generationExtremeStrategy,
          IList<GALVENO.Services.NonConformity.INonConformityIssue> importIssues, GALVENO.Services.NonConformity.NonConformityImportItems nonConfImportItems,
          IList<GALVENO.Concrete.SingleCheckProject.Builder.CheckCombi> listNotExportedCombi,
          GALVENO.Concrete.SingleCheckProject.Builder.SingleCheckSectionPosition sectionPosition)
        {
            // getting all combinations
            var listCombiLoading = GetAllCombination(tendonDesignerProject, generationExtremeStrategy, checkPosition, listResults,
              resultClasses.ContainsKey(TypeResultsClass.CombiLoadingNelin) ? resultClasses[TypeResultsClass.CombiLoadingNelin] : null, resultHelper, importIssues, nonConfImportItems);
            // Each result class absent from resultClasses passes null on to GetAllCombination.
            var listCombiSpecialLoad = GetAllCombination(tendonDesignerProject, generationExtremeStrategy, checkPosition, listResults,
              resultClasses.ContainsKey(TypeResultsClass.CombiSpecialLoadNelin) ? resultClasses[TypeResultsClass.CombiSpecialLoadNelin] : null, resultHelper, importIssues, nonConfImportItems);
            var listCombiFatigue = GetAllCombination(tendonDesignerProject, generationExtremeStrategy, checkPosition, listResults,
              resultClasses.ContainsKey(TypeResultsClass.CombiFatigue) ? resultClasses[TypeResultsClass.CombiFatigue] : null, resultHelper, importIssues, nonConfImportItems);
            var listCombiCharSLS = GetAllCombination(tendonDesignerProject, generationExtremeStrategy, checkPosition, listResults,
              resultClasses.ContainsKey(TypeResultsClass.CombiCharSLS) ? resultClasses[TypeResultsClass.CombiCharSLS] : null, resultHelper, importIssues, nonConfImportItems);
            var listCombiFreqSLS = GetAllCombination(tendonDesignerProject, generationExtremeStrategy, checkPosition, listResults,
              resultClasses.ContainsKey(TypeResultsClass.CombiFreqSLS) ? resultClasses[TypeResultsClass.CombiFreqSLS] : null, resultHelper, importIssues, nonConfImportItems);
            var listCombiQuasiPermSLS = GetAllCombination(tendonDesignerProject, generationExtremeStrategy, checkPosition, listResults,
              resultClasses.ContainsKey(TypeResultsClass.CombiQuasiPermSLS) ? resultClasses[TypeResultsClass.CombiQuasiPermSLS] : null, resultHelper, importIssues, nonConfImportItems);

            //let's create all section extremes
            section.SectionExtremes.Clear();
            // Holds every extreme created during this call together with its fill flags. It is
            // shared by all six fill calls, so one extreme of a stage can collect combinations of
            // several types.
            IList<CombiVsSSE> listSSE = new List<CombiVsSSE>();

            // Each extreme holds at most one combination per type, so a second combination of the
            // same type in the same stage creates another extreme.
            FillLoadsForExtremeSection(listResults, section, listCombiLoading, listSSE, GALVENO.Analysis.CombinationType.Fundamental, listNotExportedCombi, sectionPosition);
            FillLoadsForExtremeSection(listResults, section, listCombiSpecialLoad, listSSE, GALVENO.Analysis.CombinationType.Accidental, listNotExportedCombi, sectionPosition);
            FillLoadsForExtremeSection(listResults, section, listCombiFatigue, listSSE, GALVENO.Analysis.CombinationType.Fatigue, listNotExportedCombi, sectionPosition);
            FillLoadsForExtremeSection(listResults, section, listCombiCharSLS, listSSE, GALVENO.Analysis.CombinationType.Characteristic, listNotExportedCombi, sectionPosition);
            FillLoadsForExtremeSection(listResults, section, listCombiFreqSLS, listSSE, GALVENO.Analysis.CombinationType.Frequent, listNotExportedCombi, sectionPosition);
            FillLoadsForExtremeSection(listResults, section, listCombiQuasiPermSLS, listSSE, GALVENO.Analysis.CombinationType.QuasiPermanent, listNotExportedCombi, sectionPosition);

            //let's drop all extremes that will not be valid
            foreach (var item in listSSE)
            {
                // Extremes reported as not filled are removed from the section; the rest get a
                // description built from the names stored through SetName.
                if (!item.IsFilled)
                    section.SectionExtremes.Remove(item.SSE);
                else
                {
                    item.SSE.Description = item.GetDescription();
                }
            }
            //let's order extremes and assign id
            if (section.SectionExtremes.Count > 1)
            {
                // Sorts by Time, clears, and re-adds with Ids counting from 1; e.g. times 30, 10,
                // 20 end up with Ids 1, 2, 3 for times 10, 20, 30. A lone extreme skips this block
                // and its Id is not set here.
                var orederedSSE = section.SectionExtremes.OrderBy(extr => extr.Time).ToList();
                section.SectionExtremes.Clear();
                int id = 0;
                foreach (var item in orederedSSE)
                {
                    id++;
                    item.Id = id;
                    section.SectionExtremes.Add(item);
                }
            }

            //let's return result
            if (!section.SectionExtremes.Any())
            {
                //in case that no extreme can be created we need to drop section
                tendonDesignerProject.StructuralModel.ContainerStorage.GetContainer<GALVENO.Services.Concrete.ServicePoint.ISingleCheckSection>().Remove(section.Id);

                // Null tells the caller that the section has already been removed from the
                // container.
                return null;
            }

            return section;
        }

        /// <summary>
        /// Sends valid combinations to FillExtremeSection under the given combination type. An
        /// invalid combination is added to listNotExportedCombi only when no entry there matches
        /// its Time, its Combi and its stage label in the form "Id: Name", e.g. "3: Tensioning".
        /// When that list is null, invalid combinations are simply passed over.
        /// </summary>
        private static void FillLoadsForExtremeSection(IList<ResultCombiItem> listResults,
            GALVENO.Services.Concrete.ServicePoint.ISectionBase section, IList<GALVENO.Concrete.SingleCheckProject.Builder.CheckCombi> combinations, IList<CombiVsSSE> listSSE,
            GALVENO.Analysis.CombinationType combinationType, IList<GALVENO.Concrete.SingleCheckProject.Builder.CheckCombi> listNotExportedCombi,
            GALVENO.Concrete.SingleCheckProject.Builder.SingleCheckSectionPosition sectionPosition)
        {
            foreach (var item in combinations)
            {
                if (item.IsValid)
                    FillExtremeSection(section, listSSE, item, combinationType, listResults, sectionPosition);
                else
                {
                    if (listNotExportedCombi != null &&
                      listNotExportedCombi.FirstOrDefault(it => it.Time == item.Time && it.Combi == item.Combi && string.Format("{0}: {1}", item.Stage.Id, item.Stage.Name) == it.StageName) == null)
                        listNotExportedCombi.Add(item);
                }
            }
        }

        /// <summary>
        /// Maps a combination type to its Use flag on the extreme's LoadingInSection. Fatigue and
        /// NonAttachedTendonFatigueUsedInDependentCombination both set UseFatigue. Any type other
        /// than the seven listed throws NotSupportedException.
        /// </summary>
        static void SetFillingCombinationType(GALVENO.Concrete.SingleCheckProject.StagedSectionExtreme sse, GALVENO.Analysis.CombinationType combiType, bool fill)
        {
            switch (combiType)
            {
                case GALVENO.Analysis.CombinationType.Fundamental:
                    sse.LoadingInSection.UseFundamental = fill;
                    break;
                case GALVENO.Analysis.CombinationType.Accidental:
                    sse.LoadingInSection.UseAccidental = fill;
                    break;
                case GALVENO.Analysis.CombinationType.Fatigue:
                    sse.LoadingInSection.UseFatigue = fill;
                    break;
                case GALVENO.Analysis.CombinationType.NonAttachedTendonFatigueUsedInDependentCombination:
                    sse.LoadingInSection.UseFatigue = fill;
                    break;
                case GALVENO.Analysis.CombinationType.Characteristic:
                    sse.LoadingInSection.UseCharacteristic = fill;
                    break;
                case GALVENO.Analysis.CombinationType.Frequent:
                    sse.LoadingInSection.UseFrequent = fill;
                    break;
                case GALVENO.Analysis.CombinationType.QuasiPermanent:
                    sse.LoadingInSection.UseQuasiPermanent = fill;
                    break;
                default:
                    throw new NotSupportedException();
            }
        }

        /// <summary>
        /// Places one valid combination into a section extreme of its stage, writes its forces and
        /// name, and records its combination descriptions on sectionPosition. For fatigue
        /// combinations that have a dependent combination, the same work is repeated for that
        /// dependent combination under NonAttachedTendonFatigueUsedInDependentCombination. Finally
        /// it attaches extreme attributes and calls Modify on the extreme.
        /// </summary>
        private static void FillExtremeSection(GALVENO.Services.Concrete.ServicePoint.ISectionBase stagedCase,
          IList<CombiVsSSE> listSSE, GALVENO.Concrete.SingleCheckProject.Builder.CheckCombi combination,
          GALVENO.Analysis.CombinationType combiType, IList<ResultCombiItem> listResults,
          GALVENO.Concrete.SingleCheckProject.Builder.SingleCheckSectionPosition sectionPosition)
        {
            // Invalid combinations add nothing to any extreme.
            if (!combination.IsValid)
                return;

            double time = combination.Time;

            var stage = combination.Stage;

            //we need control whether the each combination type has return correct result, otherwise the calculation can be unusable because some sections will have incorrect combination (the result can be no extreme % 100 or different than provided from R-Section)

            //SSE is defined for the stage - So for the same loads and different stages each gives different results
            //In each section there is defined extreme for each loading that contribute to the section - more loadings contribute to the one extreme.
            CombiVsSSE combiSSE = null;
            // Takes the first extreme of the same stage whose flag for this type is still false.
            // For example, two Fundamental combinations in stage S: the first fills extreme A, and
            // the second finds A taken and creates B.
            foreach (var item in listSSE.Where(combiItem => combiItem.Stage == stage))
            {
                if (!item[combiType])
                {
                    combiSSE = item;
                    break;
                }
            }
            // A new extreme starts with all seven Use flags cleared, so only the types filled
            // later are switched on, and it takes the combination's time.
            if (combiSSE == null)
            {
                //new SSE, first create it

                //for that we change the section to the time
                var sse = stagedCase.CreateSectionExtreme() as GALVENO.Concrete.SingleCheckProject.StagedSectionExtreme;
                SetFillingCombinationType(sse, GALVENO.Analysis.CombinationType.Fundamental, false);
                SetFillingCombinationType(sse, GALVENO.Analysis.CombinationType.Accidental, false);
                SetFillingCombinationType(sse, GALVENO.Analysis.CombinationType.Fatigue, false);
                SetFillingCombinationType(sse, GALVENO.Analysis.CombinationType.NonAttachedTendonFatigueUsedInDependentCombination, false);
                SetFillingCombinationType(sse, GALVENO.Analysis.CombinationType.Characteristic, false);
                SetFillingCombinationType(sse, GALVENO.Analysis.CombinationType.Frequent, false);
                SetFillingCombinationType(sse, GALVENO.Analysis.CombinationType.QuasiPermanent, false);
                sse.Time = time;
                combiSSE = new CombiVsSSE(sse, combination.Time, combination.Stage);
                listSSE.Add(combiSSE);
            }

            // CombiDescription combinations are named "InputName(Id)", e.g. input "ULS1" with Id 4
            // gives "ULS1(4)"; other combinations keep their own name.
            string strCombinationName = combination.Combi.Name;
            GALVENO.StructModel.Loading.CombiDescription cd = combination.Combi as GALVENO.StructModel.Loading.CombiDescription;
            if (cd != null)
            {
                strCombinationName = string.Format("{0}({1})", cd.CombinationInput.Name, cd.Id);
            }
            combiSSE.SetName(combiType, strCombinationName);
            //combi name in the SSE is set and we can copy the forces from the section
            //with name but it is added once (in all section extremes are only combinations with valid result)
            combiSSE[combiType] = true;
            // The forces are written into the extreme's loads under this combination type, and
            // only then is the matching Use flag switched on.
            FillInternalForces(combination, ((combiSSE.SSE as GALVENO.Concrete.SingleCheckProject.StagedSectionExtreme).LoadingInSection.Loads), combiType, listResults);
            SetFillingCombinationType(combiSSE.SSE as GALVENO.Concrete.SingleCheckProject.StagedSectionExtreme, combiType, true);

            // When a section position is given, CombiDescriptions keeps one entry per extreme,
            // found by comparing the extreme reference and created lazily. Each entry lists tuples
            // of combination type, stage Id (0 when the stage is null) and model item. The
            // combination itself comes first, followed by each item of CombinationAdd.
            if (sectionPosition != null && cd != null)
            {
                if (sectionPosition.CombiDescriptions == null)
                    sectionPosition.CombiDescriptions = new List<Tuple<GALVENO.Services.Concrete.ServicePoint.ISectionExtremeBase, IList<Tuple<GALVENO.Analysis.CombinationType, int, CI.DataModel.IModelItem>>>>();

                IList<Tuple<GALVENO.Analysis.CombinationType, int, CI.DataModel.IModelItem>> cdItem = null;
                var foundItem = sectionPosition.CombiDescriptions.FirstOrDefault(cdItemSet => cdItemSet.Item1 == (combiSSE.SSE as GALVENO.Concrete.SingleCheckProject.StagedSectionExtreme));
                if (foundItem != null)
                    cdItem = foundItem.Item2;
                if (cdItem == null)
                {
                    cdItem = new List<Tuple<GALVENO.Analysis.CombinationType, int, CI.DataModel.IModelItem>>();
                    foundItem = new Tuple<GALVENO.Services.Concrete.ServicePoint.ISectionExtremeBase, IList<Tuple<GALVENO.Analysis.CombinationType, int, CI.DataModel.IModelItem>>>(combiSSE.SSE as GALVENO.Concrete.SingleCheckProject.StagedSectionExtreme, cdItem);
                    sectionPosition.CombiDescriptions.Add(foundItem);
                }

                cdItem.Add(new Tuple<GALVENO.Analysis.CombinationType, int, CI.DataModel.IModelItem>(combiType, combiSSE.Stage != null ? combiSSE.Stage.Id : 0, cd));

                if (combination.CombinationAdd != null)
                {
                    foreach (var iCmbi in combination.CombinationAdd)
                    {
                        cdItem.Add(new Tuple<GALVENO.Analysis.CombinationType, int, CI.DataModel.IModelItem>(combiType, combiSSE.Stage != null ? combiSSE.Stage.Id : 0, iCmbi));
                    }
                }
            }

            // The dependent combination fills the same extreme under the dependent fatigue type.
            // Because that type also maps to UseFatigue, the fatigue flag stays true.
            if (combiType == GALVENO.Analysis.CombinationType.Fatigue && combination.DependCheckCombi != null)
            {
                // we fill the combiType NonAttachedTendonFatigueUsedInDependentCombination
                strCombinationName = combination.DependCheckCombi.Combi.Name;
                cd = combination.DependCheckCombi.Combi as GALVENO.StructModel.Loading.CombiDescription;
                if (cd != null && cd.CombinationInput != null)
                {
                    // The dependent name follows the same "InputName(Id)" form, but only when
                    // CombinationInput is present.
                    strCombinationName = string.Format("{0}({1})", cd.CombinationInput.Name, cd.Id);
                }

                combiSSE.SetName(GALVENO.Analysis.CombinationType.NonAttachedTendonFatigueUsedInDependentCombination, strCombinationName);
                combiSSE[GALVENO.Analysis.CombinationType.NonAttachedTendonFatigueUsedInDependentCombination] = true;
                FillInternalForces(combination.DependCheckCombi, ((combiSSE.SSE as GALVENO.Concrete.SingleCheckProject.StagedSectionExtreme).LoadingInSection.Loads), GALVENO.Analysis.CombinationType.NonAttachedTendonFatigueUsedInDependentCombination, listResults);
                SetFillingCombinationType(combiSSE.SSE as GALVENO.Concrete.SingleCheckProject.StagedSectionExtreme, GALVENO.Analysis.CombinationType.NonAttachedTendonFatigueUsedInDependentCombination, true);

                // The dependent combination's descriptions go into the same per-extreme entry as
                // the main ones, tagged with the dependent fatigue type.
                if (sectionPosition != null && cd != null)
                {
                    if (sectionPosition.CombiDescriptions == null)
                        sectionPosition.CombiDescriptions = new List<Tuple<GALVENO.Services.Concrete.ServicePoint.ISectionExtremeBase, IList<Tuple<GALVENO.Analysis.CombinationType, int, CI.DataModel.IModelItem>>>>();

                    IList<Tuple<GALVENO.Analysis.CombinationType, int, CI.DataModel.IModelItem>> cdItem = null;
                    var foundItem = sectionPosition.CombiDescriptions.FirstOrDefault(cdItemSet => cdItemSet.Item1 == (combiSSE.SSE as GALVENO.Concrete.SingleCheckProject.StagedSectionExtreme));
                    if (foundItem != null)
                        cdItem = foundItem.Item2;
                    if (cdItem == null)
                    {
                        cdItem = new List<Tuple<GALVENO.Analysis.CombinationType, int, CI.DataModel.IModelItem>>();
                        foundItem = new Tuple<GALVENO.Services.Concrete.ServicePoint.ISectionExtremeBase, IList<Tuple<GALVENO.Analysis.CombinationType, int, CI.DataModel.IModelItem>>>(combiSSE.SSE as GALVENO.Concrete.SingleCheckProject.StagedSectionExtreme, cdItem);
                        sectionPosition.CombiDescriptions.Add(foundItem);
                    }

                    cdItem.Add(new Tuple<GALVENO.Analysis.CombinationType, int, CI.DataModel.IModelItem>(GALVENO.Analysis.CombinationType.NonAttachedTendonFatigueUsedInDependentCombination, combiSSE.Stage != null ? combiSSE.Stage.Id : 0, cd));

                    if (combination.DependCheckCombi.CombinationAdd != null)
                    {
                        foreach (var iCmbi in combination.DependCheckCombi.CombinationAdd)
                        {
                            cdItem.Add(new Tuple<GALVENO.Analysis.CombinationType, int, CI.DataModel.IModelItem>(GALVENO.Analysis.CombinationType.NonAttachedTendonFatigueUsedInDependentCombination, combiSSE.Stage != null ? combiSSE.Stage.Id : 0, iCmbi));
                        }
                    }
                }
            }

            // create ExtremeAttribute
            GALVENO.Services.Concrete.ServicePoint.ISectionExtremeAttribute saExtrMemCurrMax = null;
            // An extreme keeps a single extreme attribute, reused if present or created and added
            // otherwise. Each combination then registers its own attribute combi on it under its
            // type.
            if (combiSSE.SSE.HasAttribute<GALVENO.Services.Concrete.ServicePoint.ISectionExtremeAttribute>())
            {
                saExtrMemCurrMax = combiSSE.SSE.GetAttribute<GALVENO.Services.Concrete.ServicePoint.ISectionExtremeAttribute>();
            }
            else
            {
                saExtrMemCurrMax = new GALVENO.Concrete.SingleCheckProject.SectionExtremeAttribute();
                combiSSE.SSE.AddAttribute(saExtrMemCurrMax);
            }
            GALVENO.Services.Concrete.ServicePoint.ISectionExtremeAttributeCombi sea = combination.CreateSectionExtremeAttribute();
            saExtrMemCurrMax.AddExtremeAttributeCombi(combiType, sea);

            // A fatigue combination with a dependent combination registers a second attribute
            // combi under the dependent type.
            if (combiType == GALVENO.Analysis.CombinationType.Fatigue && combination.DependCheckCombi != null)
            {
                sea = combination.DependCheckCombi.CreateSectionExtremeAttribute();
                saExtrMemCurrMax.AddExtremeAttributeCombi(GALVENO.Analysis.CombinationType.NonAttachedTendonFatigueUsedInDependentCombination, sea);
            }
            // Modify is called only after the extreme's loads, flags and attributes are all set.
            combiSSE.SSE.Modify();
        }

        /// <summary>
        /// Sums each item of combination.AllItems that has a result in listResults, scaled by the
        /// item's Coeff. Permanent prestressing cases are left out. PermanentLoad cases add to
        /// ifLoadPrestress, e.g. a force of 100 with coefficient 1.35 adds 135, and Prestress cases
        /// add to ifLoadRestraint. Other load types add nothing.
        /// </summary>
        private static void FillInternalForces(GALVENO.Concrete.SingleCheckProject.Builder.CheckCombi combination, IList<GALVENO.Concrete.SingleCheckProject.InputLoad> loads, GALVENO.Analysis.CombinationType combiType, IList<ResultCombiItem> listResults)
        {
            CI.Common.InternalForce ifLoad = new CI.Common.InternalForce();
            CI.Common.InternalForce ifLoadPrestress = new CI.Common.InternalForce();

            CI.Common.InternalForce ifLoadRestraint = new CI.Common.InternalForce();
            foreach (var combiItem in combination.AllItems())
            {
                ResultCombiItem resultCombiItem = listResults.FirstOrDefault(item => item.LoadCase == combiItem.LoadCase);
                if (resultCombiItem != null && !(combiItem.LoadCase.IsPermanentPrestressing))
                {
                    switch (combiItem.LoadCase.LoadType)
                    {
                        case LoadCaseType.PermanentLoad:
                            {
                                var currIF = resultCombiItem.InternalForce;
                                ifLoad.AddAssign(currIF.Multiply(combiItem.Coeff));
                                ifLoadPrestress.AddAssign(currIF.Multiply(combiItem.Coeff));
                            }
                            break;
                        case LoadCaseType.Prestress:
                            {
                                var currIF = resultCombiItem.InternalForce;
                                ifLoadRestraint.AddAssign(currIF.Multiply(combiItem.Coeff));
                            }
                            break;
                    }
                }
            }
            {
                // A PermanentLoad input for this combination type gets the permanent sum. An
                // existing entry has its impulse replaced rather than added to; otherwise a new
                // one is created at time 2419200.0.
                var prestressLoad = GALVENO.Analysis.LoadType.PermanentLoad;
                var csi = ifLoadPrestress;
                var loadStage = loads.FirstOrDefault(l => l.LoadType == prestressLoad && l.CombinationType == combiType);
                if (loadStage == null)
                {
                    loadStage = GALVENO.Concrete.SingleCheckProject.InputLoad.CreateInputLoad(prestressLoad, combiType, 2419200.0);
                    loadStage.LoadImpulse = csi;
                    loads.Add(loadStage);
                }
                else
                    loadStage.LoadImpulse = csi;
            }
            {
                // A PrestressFactor input for this combination type gets the sum from
                // Prestress-type cases, with the same replace-or-create rule and the same creation
                // time.
                var prestressFactor = GALVENO.Analysis.LoadType.PrestressFactor;
                var csi = ifLoadRestraint;
                var loadStage = loads.FirstOrDefault(l => l.LoadType == prestressFactor && l.CombinationType == combiType);
                if (loadStage == null)
                {
                    loadStage = GALVENO.Concrete.SingleCheckProject.InputLoad.CreateInputLoad(prestressFactor, combiType, 2419200.0);
                    loadStage.LoadImpulse = csi;
                    loads.Add(loadStage);
                }
                else
                    loadStage.LoadImpulse = csi;
            }
        }
    }
}
