/*
 * Builds the list of combinations to check at one check position of a prestressed design member,
 * from combination descriptions for internal force results. Construction stages are walked in
 * order. Each non-envelope combination assigned to a checked stage becomes a CheckCombi, with its
 * stage and time, and is marked invalid unless its permanent load cases match those built up
 * through that stage. With the InternalForces strategy, valid combinations are then reduced to the
 * ones that give an extreme of some internal force component. If envelope descriptions exist, each
 * remaining combination is paired with its envelope variants, and the list is rebuilt from extreme
 * pairs that carry a dependent second combination. Problems found along the way are recorded as
 * import nonconformities.
 */
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Builder;
using CI.DataModel;
using CI.Geometry.D2;
using CI.Log;
using GALVENO.Prestress.Services.CrackWidthCalculator;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Results;
using GALVENO.Services.Concrete.NonConformity;
using GALVENO.Services.NonConformity;
using GALVENO.Services.NonConformity.PrestressedNonConformity.BlockOfAnchorages;
using GALVENO.Services.Prestress;
using GALVENO.Services.Prestress.ExchangeItems;
using GALVENO.Services.PrestressedDesign;
using GALVENO.StructModel;
using GALVENO.StructModel.Loading;
using SyneLin.StructModel.Libraries.ConstructionStage;
using log4net;
using System;
using System.Collections.Generic;
using System.Linq;
using GALVENO.Services.Common;
using SyneLin.ConcreteBuilder.Builder;
using GALVENO.Concrete.SingleCheckProject.Builder;
using GALVENO.Concrete.Services.Prestress.PsStatesService.JsonSerializer;
using PrideZa.WebBrowser;
using GALVENO.Prestress.TendonDesignerProject.Concrete;
using CI.DataModel.Container;
using GALVENO.Services.Concrete.NonConformity.PrestressedNonConformity;
using GALVENO.Prestress.TendonDesignerProject.Concrete.TendonContainer;
using GALVENO.Prestress.TendonDesignerProject.Concrete;
using SyneLin.StructModel;
using GALVENO.Prestress.TendonDesignerProject;
using CI.DataModel;
using CI.Geometry.D3;
using CI.Common;
using GALVENO.StructModel;
using GALVENO.StructModel.EntityRelationShip;
using GALVENO.StructModel.Loading;
using SyneLin.StructModel.Enums;
using SyneLin.StructModel.Libraries.ConstructionStage;
using GALVENO.Concrete.Codes;
using GALVENO.Concrete.CoreAdapters7.SingleCheck;
using GALVENO.Concrete.Detailing;
using GALVENO.Concrete.FEM;
using GALVENO.Concrete.FEM.Abstract;
using GALVENO.Concrete.FEM.ModelImporter;
using GALVENO.Concrete.SingleCheckProject;
using GALVENO.Concrete.SingleCheckProject.Builder;
using GALVENO.Concrete.SinglecheckProject;
using CI.Geometry.D3;
using CI.Log;
using GALVENO.Prestress.StressStrainDialog.ModelView;
using GALVENO.Prestress.TendonDesignerProject;
using GALVENO.Results;
using GALVENO.Services.Common;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Prestress;
using GALVENO.StructModel;
using GALVENO.StructModel.EntityRelationShip;
using GALVENO.StructModel.Loading;
using CI.Toolkit;
using SyneLin.ConcreteBuilder.Builder;
using SyneLin.ConcreteBuilder.General;
using SyneLin.StructModel;
using SyneLin.StructModel.Libraries.ConstructionStage;
using log4net;
using ResultForCombi.Services;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Controls;
using CI.Details.Code;
using CI.Detailing.Project;
using CI.Environment;
using CI.Geometry.D2;
using CI.Geometry.D3.Simple;
using CI.ServicesCommon;
using GALVENO.Services;
using CI.Details.Shapes;
using CI.Detailing.Project.Common;
using CI.Geometry.D3.Processing;
using GALVENO.Services.NonConformity;
using GALVENO.Services.Prestress.ExchangeItems;
using GALVENO.StructModel.Loading;
using SyneLin.ConcreteBuilder.Builder;
using SyneLin.StructModel;
using SyneLin.StructModel.Libraries.ConstructionStage;
using SyneLin.StructModel.Libraries.Materials;

namespace GALVENO.UI.Services.Prestress {
    internal partial class RcsController
    {
        private static IList<CheckCombi> GetAllCombination(TendonDesignerProjectProxy tendonDesignerProject, GenerationExtremeStrategy generationExtremeStrategy, CheckPosition checkPosition,
            IList<ResultCombiItem> listResults, IResultClass resultClass, GALVENO.Concrete.SingleCheckProject.Builder.ResultHelper1D resultHelper, IList<INonConformityIssue> importIssues, NonConformityImportItems nonConfImportItems)
        {
            // Stages are sorted with ConstructionStageComparer because the permanent load case
            // list built below grows in this order, so each stage sees the permanent cases of
            // every stage before it.
            IList<IConstructionStage> listCs = tendonDesignerProject.StructuralModel.ContainerStorage.GetContainer<IConstructionStage>().GetElements().Values
                .OrderBy(cs => cs, new ConstructionStageComparer()).ToList();

            IList<CheckCombi> listCi = new List<CheckCombi>();

            // With no result class or no result items there is nothing to combine, so an empty
            // list is returned before any other work.
            if (resultClass == null || !resultClass.Items.Any())
                return listCi;

            // The prestressed attribute of the design member at the check position gives the
            // per-beam stage settings used below; without it no combination can be tied to a
            // stage.
            IPrestressedAttribute bPsm = GALVENO.Prestress.TendonDesignerProject.PrestressedDesignMemberTools.GetPrestressedAttribute(null, checkPosition.Position.DesignMember, false);
            if (bPsm == null)
                return listCi;

            // Only the descriptions returned here are considered; the non-envelope ones become
            // check combinations and the envelope ones are used later for fatigue pairing.
            IList<CombiDescription> combiDescriptions = GetDangerousListCombi(tendonDesignerProject.StructuralModel, checkPosition, TypeResults.InternalForceResults, resultClass, resultHelper);

            if (combiDescriptions == null || !combiDescriptions.Any())
                return listCi;

            if (resultClass != null && resultClass.Items.Any())
            {
                // Envelope descriptions are excluded here and handled in the fatigue block near
                // the end.
                var psComb = combiDescriptions.Where(cd => cd.DescriptionType != CombiDescriptionType.Envelope).ToList();
                foreach (CombiDescription combinationsInput in psComb)
                {
                    // Plain load cases and inputs that are not ICombiInput are skipped, since
                    // stage membership below is tested against ICombiInput.
                    if ((combinationsInput.CombinationInput is ILoadCase) || (!(combinationsInput.CombinationInput is ICombiInput)))
                        continue;
                    // The list is rebuilt for each description, then filled stage by stage, so at
                    // stage k it holds the permanent load cases of stages 1 through k.
                    List<ILoadCase> listCombiLcPerm = new List<ILoadCase>();
                    foreach (var cs in listCs)
                    {
                        // Permanent cases are added before the stage checks, so they count toward
                        // later stages even when this stage is skipped or has no beam equivalent.
                        listCombiLcPerm.AddRange(cs.LoadCases.Where(lc => lc.LoadType == LoadCaseType.Permanent));

                        var stage = bPsm.ConstructionStages.FirstOrDefault(cp => cp.Stage.Id == cs.Id);
                        if (stage == null)
                        {
                            // A model stage with no matching stage on the beam is reported by name
                            // and skipped; this happens once for each combination description
                            // processed.
                            AddImportNonconformity(importIssues, nonConfImportItems, typeof(NoEquivalentStageDefinedOnBeam).GUID, cs.Name);
                            continue;
                        }

                        bool checkStage = false;
                        // A selected check stage on the attribute takes priority: only that stage
                        // is checked. Without a selection, each stage's own Check flag decides.
                        if (bPsm.SelectedCheckConstructionStage == null)
                            checkStage = stage.Check;
                        else
                            checkStage = bPsm.SelectedCheckConstructionStage == stage;

                        if (checkStage)
                        {
                            // A combination is generated for a stage only if that beam stage lists
                            // this combination input.
                            if (stage.Combinations.Contains(combinationsInput.CombinationInput as ICombiInput))
                            {
                                var listCombiLcPerm2 = new List<ILoadCase>();
                                var ci = new CheckCombi(combinationsInput);

                                // default time generation
                                ci.Time = cs.Type == StageType.Final ? cs.Time : cs.Time - bPsm.LocalStageTime;

                                ci.Stage = cs;
                                // The rule items become combination items. Their permanent load
                                // cases are collected so they can be compared with the cumulative
                                // list.
                                foreach (var item in combinationsInput.CombiRule)
                                {
                                    // Coefficients within 1e-9 of zero are dropped, so such a load
                                    // case is neither combined nor counted as a permanent case of
                                    // the combination.
                                    if (!item.LcCoeff.IsZero(0.000000001f))
                                    {
                                        var combiItem = tendonDesignerProject.StructuralModel.LoadingFactory.CreateCombiItem();
                                        combiItem.LoadCase = item.Lc;
                                        combiItem.Coeff = item.LcCoeff;
                                        ci.Items.Add(combiItem);


                                        if (item.Lc.LoadType == LoadCaseType.Permanent)
                                            listCombiLcPerm2.Add(item.Lc);
                                    }
                                }

                                // Validity needs equal counts and every cumulative permanent case
                                // present by Id. For example, if stage 1 holds G1 and stage 2
                                // holds G2, a stage 2 combination with only G1 gives 1 against 2
                                // and is invalid. A combination listing G1 twice and missing G2
                                // has equal counts but fails the Id lookup.
                                if (listCombiLcPerm2.Count != listCombiLcPerm.Count)
                                {
                                    ci.IsValid = false;
                                }
                                else
                                {
                                    ci.IsValid = listCombiLcPerm.FirstOrDefault(lc => listCombiLcPerm2.FirstOrDefault(lc2 => lc2.Id == lc.Id) == null) == null;
                                }
                                if (!ci.IsValid)
                                {
                                    // The message names the combination and the stage, so the same
                                    // combination can be reported once per stage where it fails.
                                    var stageName = $"{ci.Combi.Name} - {Properties.Resources.Stage}:{cs.Name} ";
                                    AddImportNonconformity(importIssues, nonConfImportItems, typeof(CombinationNotValidBeacuseOfPermLCs).GUID, stageName);
                                }
                                // Invalid combinations are still added; they are reported but kept
                                // in the result.
                                listCi.Add(ci);
                            }
                        }
                    }
                }
            }

            // With this strategy the combinations collected above are replaced by a smaller set:
            // the invalid ones plus those that are extreme for some internal force component.
            if (generationExtremeStrategy == GenerationExtremeStrategy.InternalForces)
            {
                IList<CheckCombi> pomCombi = listCi.ToList();
                listCi.Clear();

                Dictionary<ExtremeType, CheckCombiInternalForces1D> dicPomInternalForce = new Dictionary<ExtremeType, CheckCombiInternalForces1D>();
                bool first = true;
                foreach (CheckCombi preCombi in pomCombi)
                {
                    // Invalid combinations skip the extreme search and are kept as they are.
                    if (!preCombi.IsValid)
                    {
                        listCi.Add(preCombi);
                        continue;
                    }
                    // The zero arguments stand for the six values that the fatigue block below
                    // fills in for its own entries; the extreme search here reads only
                    // InternalForce.
                    var internalForce = GetInternalForce(preCombi, listResults);
                    var result = new CheckCombiInternalForces1D(preCombi, internalForce, 0, 0, 0, 0, 0, 0, checkPosition.Position);

                    // The first valid combination seeds all twelve minimum and maximum slots, so
                    // the comparisons below always have an entry to compare against.
                    if (first == true)
                    {
                        dicPomInternalForce.Add(ExtremeType.minN, result);
                        dicPomInternalForce.Add(ExtremeType.maxN, result);
                        dicPomInternalForce.Add(ExtremeType.minQy, result);
                        dicPomInternalForce.Add(ExtremeType.maxQy, result);
                        dicPomInternalForce.Add(ExtremeType.minQz, result);
                        dicPomInternalForce.Add(ExtremeType.maxQz, result);
                        dicPomInternalForce.Add(ExtremeType.minMx, result);
                        dicPomInternalForce.Add(ExtremeType.maxMx, result);
                        dicPomInternalForce.Add(ExtremeType.minMy, result);
                        dicPomInternalForce.Add(ExtremeType.maxMy, result);
                        dicPomInternalForce.Add(ExtremeType.minMz, result);
                        dicPomInternalForce.Add(ExtremeType.maxMz, result);
                        first = false;
                    }
                    else
                    {
                        // The comparisons are strict, so on a tie the combination found first
                        // keeps the slot.
                        if (dicPomInternalForce[ExtremeType.minN].InternalForce.N > result.InternalForce.N)
                            dicPomInternalForce[ExtremeType.minN] = result;
                        if (dicPomInternalForce[ExtremeType.maxN].InternalForce.N < result.InternalForce.N)
                            dicPomInternalForce[ExtremeType.maxN] = result;

                        if (dicPomInternalForce[ExtremeType.minQy].InternalForce.Qy > result.InternalForce.Qy)
                            dicPomInternalForce[ExtremeType.minQy] = result;
                        if (dicPomInternalForce[ExtremeType.maxQy].InternalForce.Qy < result.InternalForce.Qy)
                            dicPomInternalForce[ExtremeType.maxQy] = result;

                        if (dicPomInternalForce[ExtremeType.minQz].InternalForce.Qz > result.InternalForce.Qz)
                            dicPomInternalForce[ExtremeType.minQz] = result;
                        if (dicPomInternalForce[ExtremeType.maxQz].InternalForce.Qz < result.InternalForce.Qz)
                            dicPomInternalForce[ExtremeType.maxQz] = result;

                        if (dicPomInternalForce[ExtremeType.minMx].InternalForce.Mx > result.InternalForce.Mx)
                            dicPomInternalForce[ExtremeType.minMx] = result;
                        if (dicPomInternalForce[ExtremeType.maxMx].InternalForce.Mx < result.InternalForce.Mx)
                            dicPomInternalForce[ExtremeType.maxMx] = result;

                        if (dicPomInternalForce[ExtremeType.minMy].InternalForce.My > result.InternalForce.My)
                            dicPomInternalForce[ExtremeType.minMy] = result;
                        if (dicPomInternalForce[ExtremeType.maxMy].InternalForce.My < result.InternalForce.My)
                            dicPomInternalForce[ExtremeType.maxMy] = result;

                        if (dicPomInternalForce[ExtremeType.minMz].InternalForce.Mz > result.InternalForce.Mz)
                            dicPomInternalForce[ExtremeType.minMz] = result;
                        if (dicPomInternalForce[ExtremeType.maxMz].InternalForce.Mz < result.InternalForce.Mz)
                            dicPomInternalForce[ExtremeType.maxMz] = result;
                    }

                }
                // One combination can hold several slots, for example both minN and maxMy;
                // Distinct with the 1D comparer adds it only once.
                foreach (var item in dicPomInternalForce.Values.Distinct(new CheckCombiInternalForcesComparer1D()).ToList())
                {
                    listCi.Add(item.Combi);
                }

            }

            // Envelope descriptions trigger the fatigue pairing, which replaces the whole list
            // built so far, invalid combinations included.
            var fatigueCi = combiDescriptions.Where(cd => cd.DescriptionType == CombiDescriptionType.Envelope).ToList();
            /*  musi se udělat kombinace extrémů pro kombinace normović*/
            if (fatigueCi != null && fatigueCi.Any())
            {
                Dictionary<int, IList<CheckCombi>> listCiForRain = new Dictionary<int, IList<CheckCombi>>();
                // Check combinations are grouped by the Id of their combination input, so all
                // stage variants of one input share a key; GroupBy keys are distinct, so Add never
                // meets a duplicate.
                foreach (var ciGrp in listCi.GroupBy(ci => (ci.Combi as CombiDescription).CombinationInput.Id))
                {
                    int mainCdId = ciGrp.Key;
                    IList<CheckCombi> plCiFordRain = new List<CheckCombi>();
                    listCiForRain.Add(mainCdId, plCiFordRain);
                    foreach (CheckCombi item in ciGrp)
                    {
                        plCiFordRain.Add(item);
                    }

                }
                /*  po spuštění celého kodu máme list listCiForRain dvojic combici - jeden extrem normový hlavni load case ( varianty zatížení, které zatěžuj všechny úseky ze kterých je prut zkonstruován)
                 *  vedlejší kombice normové (kombinační součitelé dopravy pro ostatní možná zatížení)
                 *  group obsahuje slovík - jako klíč Id první kombinace a jako value - lits kombinací
                 *  pokud se jedná o zatížení bez dopravy, tak se listy kombinaci vytvořily takže kazde k combinaci je jedna combinace v listu
                 *  )
                 */

                List<CheckCombiInternalForces1D> CcCombiForRain = new List<CheckCombiInternalForces1D>();
                foreach (KeyValuePair<int, IList<CheckCombi>> ccs2 in listCiForRain)
                {
                    int mainCdId = ccs2.Key;
                    // These are the envelope descriptions that share the combination input of this
                    // group and will be paired with each of its check combinations.
                    var listCiRainDescriptions = fatigueCi.Where(cd => cd.CombinationInput.Id == mainCdId).ToList();
                    foreach (CheckCombi ci2 in ccs2.Value)
                    {
                        InternalForce internalForce = new InternalForce();
                        // The internal force is the sum of coefficient times load case result. A
                        // load case with no entry in listResults adds nothing.
                        foreach (var combiItem in ci2.Items)
                        {
                            var combiRes = listResults.FirstOrDefault(rci => rci.Lc.Id == combiItem.LoadCase.Id);
                            if (combiRes != null)
                            {
                                internalForce.AddAssign(combiRes.InternalForce.Multiply(combiItem.Coeff));
                            }
                        }

                        double N = 0, Qy = 0, Qz = 0, Mt = 0, My = 0, Mz = 0;
                        // The six ref values are filled from the summed force at the member
                        // position. They are passed to the constructor below before the envelope
                        // loop overwrites them.
                        ResultHelper1D.CalulateStressNM(internalForce, checkPosition.Position.Member, checkPosition.Position.MemberPositionAbsolute, false,
                            ref N, ref Qy, ref Qz, ref Mt, ref My, ref Mz);

                        // The CheckCombi wrapper created here is what fatigue entries later reach
                        // through BaseInternalForce.
                        CheckCombiInternalForces1D cc = new CheckCombiInternalForces1D(new CheckCombi(ci2), internalForce, N, Qy, Qz, Mt, My, Mz,
                            checkPosition.Position);

                        for (int j = 0; j < listCiRainDescriptions.Count; j++)
                        {
                            CombiDescription cdRain = listCiRainDescriptions[j];
                            // porovnám o jakou extrémní stinaci se jedná
                            if (cdRain.CombinationInput.Id == (cc.Combi.Combi as CombiDescription).CombinationInput.Id)
                            {
                                // The envelope force is summed the same way as the main one, again
                                // skipping near-zero coefficients and load cases without results.
                                InternalForce internalForceFatigue = new InternalForce();
                                foreach (var item in cdRain.CombiRule)
                                {
                                    if (!item.LcCoeff.IsZero(0.000000001f))
                                    {
                                        var res = listResults.FirstOrDefault(rci => rci.Lc.Id == item.Lc.Id);
                                        if (res != null)
                                        {
                                            internalForceFatigue.AddAssign(res.InternalForce
                                                .Multiply((double)item.LcCoeff));
                                        }
                                    }
                                }
                                ResultHelper1D.CalulateStressNM(internalForceFatigue, checkPosition.Position.Member, checkPosition.Position.MemberPositionAbsolute,
                                    false, ref N, ref Qy, ref Qz, ref Mt, ref My, ref Mz);

                                // The envelope entry receives the six values from the call just
                                // above, not those of the main combination.
                                var fatigueCombiExtreme = new SimpleCheckCombiInternalForces1D(new CheckCombi(cdRain), internalForceFatigue, N, Qy, Qz, Mt, My, Mz, checkPosition.Position.Member, checkPosition.Position.MemberPositionAbsolute);

                                var items = fatigueCombiExtreme.Combi.Items;
                                // Every rule item is copied into the combination items here,
                                // including those with near-zero coefficients that were left out
                                // of the force sum.
                                foreach (var item in cdRain.CombiRule)
                                {
                                    items.Add(tendonDesignerProject.StructuralModel.LoadingFactory.CreateCombiItem(item.Lc, (double)item.LcCoeff));
                                }
                                // The fatigue list is created on first use, so it stays null for a
                                // combination with no matching envelope description.
                                if(cc.InternalForceFatigue == null)
                                {
                                    cc.InternalForceFatigue = new List<SimpleCheckCombiInternalForces1D>();
                                }
                                cc.InternalForceFatigue.Add(fatigueCombiExtreme);
                                
                            }
                        }
                        CcCombiForRain.Add(cc);


                    }

                }

                // Twenty-four extreme types are requested, covering the component, stress,
                // top/bottom and stress range extremes for the fatigue entries.
                List<ExtremeTypeBuilder> extremTypeList = new List<ExtremeTypeBuilder>();
                extremTypeList.Add(new ExtremeTypeBuilder(ExtremeType1D.MaxAll, 0, 1));
                extremTypeList.Add(new ExtremeTypeBuilder(ExtremeType1D.MinAll, 0, 1));
                extremTypeList.Add(new ExtremeTypeBuilder(ExtremeType1D.MaxN, 0, 1));
                extremTypeList.Add(new ExtremeTypeBuilder(ExtremeType1D.MinN, 0, 1));
                extremTypeList.Add(new ExtremeTypeBuilder(ExtremeType1D.MaxQ, 0, 1));
                extremTypeList.Add(new ExtremeTypeBuilder(ExtremeType1D.MinQ, 0, 1));
                extremTypeList.Add(new ExtremeTypeBuilder(ExtremeType1D.MaxT, 0, 1));
                extremTypeList.Add(new ExtremeTypeBuilder(ExtremeType1D.MinT, 0, 1));
                extremTypeList.Add(new ExtremeTypeBuilder(ExtremeType1D.MaxM, 0, 1));
                extremTypeList.Add(new ExtremeTypeBuilder(ExtremeType1D.MinM, 0, 1));
                extremTypeList.Add(new ExtremeTypeBuilder(ExtremeType1D.MaxStress, 0, 1));
                extremTypeList.Add(new ExtremeTypeBuilder(ExtremeType1D.MinStress, 0, 1));

                extremTypeList.Add(new ExtremeTypeBuilder(ExtremeType1D.NTop, 0, 1));
                extremTypeList.Add(new ExtremeTypeBuilder(ExtremeType1D.NBot, 0, 1));
                extremTypeList.Add(new ExtremeTypeBuilder(ExtremeType1D.QTop, 0, 1));
                extremTypeList.Add(new ExtremeTypeBuilder(ExtremeType1D.QBot, 0, 1));
                extremTypeList.Add(new ExtremeTypeBuilder(ExtremeType1D.TTop, 0, 1));
                extremTypeList.Add(new ExtremeTypeBuilder(ExtremeType1D.TBot, 0, 1));
                extremTypeList.Add(new ExtremeTypeBuilder(ExtremeType1D.MTop, 0, 1));
                extremTypeList.Add(new ExtremeTypeBuilder(ExtremeType1D.MBot, 0, 1));
                extremTypeList.Add(new ExtremeTypeBuilder(ExtremeType1D.StressTop, 0, 1));
                extremTypeList.Add(new ExtremeTypeBuilder(ExtremeType1D.StressBot, 0, 1));
                extremTypeList.Add(new ExtremeTypeBuilder(ExtremeType1D.StressRangeTop, 0, 1));
                extremTypeList.Add(new ExtremeTypeBuilder(ExtremeType1D.StressRangeBot, 0, 1));

                // One fatigue entry is made for each pair of a main combination and one of its
                // envelope variants; main combinations without variants add nothing.
                var listForExtreme = new List<IInternalForce1DExtreme>();
                foreach (var comb in CcCombiForRain)
                {
                    if(comb.InternalForceFatigue != null)
                    {
                        foreach (var item in comb.InternalForceFatigue)
                        {
                            listForExtreme.Add(new FatigueCheckCombiInternalForces1D(comb, item));
                        }
                    }
                }
                InternalForces1DExtremeBuilder ifb = new InternalForces1DExtremeBuilder(extremTypeList, listForExtreme, true);
                ifb.Build();
                // Only fatigue entries are kept from the builder's extremes; each carries the
                // extreme types it was selected for.
                var ccFatigueExtrem = ifb.Extremes.OfType<FatigueCheckCombiInternalForces1D>().ToList();

                var count = ccFatigueExtrem.Count;
                var fatigueExtremes = new List<Tuple<FatigueCheckCombiInternalForces1D, FatigueCheckCombiInternalForces1D>>();
                // nejprve bez opacnych
                // bez opačních extrému
                for (int master = 0; master < count; master++)
                {
                    // pokud  byl nalezen extrem maxAll a minAll a jednalo se o jeden stejný case, tak je cinkamba pridana
                    bool masterFound = false;
                    // For each extreme entry, the opposite of each of its types is looked up. A
                    // type that is its own opposite marks the entry as standing alone, and the
                    // other types are searched for a partner.
                    var types = ccFatigueExtrem[master].ExtremeTypes;
                    IList<ExtremeTypeBuilder> opExtremTypeList = new List<ExtremeTypeBuilder>();
                    foreach (var type in types)
                    {
                        var opEt = ExtremeTypeBuilder.OpoziteTypeExtreme(type);
                        if (opEt == type)
                        {
                            masterFound = true;
                            continue;
                        }
                        // Opposite types are collected so one extra build can find the partner
                        // extremes for this entry.
                        opExtremTypeList.Add(new ExtremeTypeBuilder(opEt, 0d, 1));
                    }


                    List<FatigueCheckCombiInternalForces1D> findedOpExtrems = new List<FatigueCheckCombiInternalForces1D>();
                    if (opExtremTypeList.Any())
                    {
                        // The opposite search covers only fatigue entries whose BaseInternalForce
                        // equals that of the master, so a partner always comes from the same main
                        // combination.
                        var ietListDependOnMaster = listForExtreme.OfType<FatigueCheckCombiInternalForces1D>()
                            .Where(fci => fci.BaseInternalForce == ccFatigueExtrem[master].BaseInternalForce).ToList<IInternalForce1DExtreme>();
                        var ifb2 = new InternalForces1DExtremeBuilder(opExtremTypeList, ietListDependOnMaster, true);
                        ifb2.Build();
                        
                        var extr2 = ifb2.Extremes.OfType<FatigueCheckCombiInternalForces1D>().ToList();
                        foreach (var ext in extr2)
                        {
                            findedOpExtrems.Add(ext);
                        }
                    }
                    // A self-opposite entry is added as a self pair only if it does not already
                    // appear on either side of an existing pair.
                    if (masterFound == true)
                    {
                        // see if it is not covered by any master item
                        // it yes then do notadd
                        if (!fatigueExtremes.Any(fe => fe.Item1 == ccFatigueExtrem[master] || fe.Item2 == ccFatigueExtrem[master]))
                        {
                            fatigueExtremes.Add(Tuple.Create(ccFatigueExtrem[master], ccFatigueExtrem[master]));
                        }
                    }

                    // check oposite extremes with old extreme that were found earlier, if there is not a pair add them too
                    foreach (var ingo in findedOpExtrems)
                    {
                        // Each opposite extreme found becomes a pair with the master unless that
                        // exact ordered pair exists already.
                        if (!fatigueExtremes.Any(k => k.Item1 == ccFatigueExtrem[master] && k.Item2 == ingo))
                        {
                            fatigueExtremes.Add(Tuple.Create(ccFatigueExtrem[master], ingo));
                        }
                    }


                    // After this step every master extreme has a self pair in the list, even if
                    // partners were also added for it.
                    if (!fatigueExtremes.Any(k => k.Item1 == ccFatigueExtrem[master] && k.Item2 == ccFatigueExtrem[master]))
                    {
                        fatigueExtremes.Add(Tuple.Create(ccFatigueExtrem[master], ccFatigueExtrem[master]));
                    }
                }
                // The list built earlier is discarded; from here each pair yields one check
                // combination.
                listCi.Clear();
                foreach (var tuple in fatigueExtremes)
                {
                    // Both combinations start from the main combination of the first entry and
                    // have their added combinations cleared before new ones are attached.
                    CheckCombi combiCheck = new CheckCombi(tuple.Item1.BaseInternalForce.Combi);
                    combiCheck.ClearCombinationsAdd();
                    CheckCombi combiCheck2 = new CheckCombi(tuple.Item1.BaseInternalForce.Combi);
                    combiCheck2.ClearCombinationsAdd();

                    // The second combination is reachable only through DependCheckCombi, and it
                    // has no dependent of its own.
                    combiCheck.DependCheckCombi = combiCheck2;
                    combiCheck2.DependCheckCombi = null;

                    // The first combination gets the envelope combination of the first entry.
                    // ItemsAdd returns that combination's item collection, which receives its
                    // items.
                    combiCheck.AddCombi(tuple.Item1.FatigueInternalForce.Combi.Combi);

                    foreach (var item in tuple.Item1.FatigueInternalForce.Combi.Items)
                    {
                        combiCheck.ItemsAdd(tuple.Item1.FatigueInternalForce.Combi.Combi)
                            .Add(item);
                    }

                    // do druhe combi pokud jsem nasel druhe extremni zatizeni
                    if (tuple.Item1 != tuple.Item2)
                    {
                        // The second combination gets the partner's envelope combination only for
                        // a real pair; for a self pair it keeps just the main combination.
                        combiCheck2.AddCombi(tuple.Item2.FatigueInternalForce.Combi.Combi);
                        foreach (var item in tuple.Item2.FatigueInternalForce.Combi.Items)
                        {
                            combiCheck2.ItemsAdd(tuple.Item2.FatigueInternalForce.Combi.Combi)
                                .Add(item);
                        }
                    }

                    // Only the first combination of each pair goes into the result list; its
                    // partner comes along through DependCheckCombi.
                    listCi.Add(combiCheck);
                }
            }
            // The result holds the stage combinations, the extreme set under the InternalForces
            // strategy, or the fatigue pairs when envelope descriptions exist.
            return listCi;
        }

    }
}
