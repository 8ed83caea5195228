/*
 * Builds a single check project from the tendon designer model for the controller's design
 * members. When pretensioned tendons exist, it first fills a begin and an end result for each
 * tendon, then clears the reinforced sections that pass created. For beam-like calculation these
 * results are long-term losses from a temporary project, sometimes rebuilt after a
 * state-of-cross-section check. For finite element calculation they are elastic tendon strains
 * from stored history. It then creates the real project, validates each design member and its
 * combinations against construction stages and result classes, and records non-conformities. Each
 * check position is exported through SetStagedSectionData with the tendon maps, and the method
 * ends by computing long-term losses, committing the model and removing deleted reinforced
 * sections.
 */
namespace GALVENO.UI.Services.Prestress
{
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using CI.Common;
    using CI.Common.CheckMember;
    using CI.Common.CalculationControl;
    using CI.Common.ExceptionWrappers;
    using GALVENO.Concrete.Calculations;
    using GALVENO.Concrete.SingleCheckProject;
    using GALVENO.Concrete.SingleCheckProject.Builder;
    using GALVENO.Concrete.SingleCheckProject.Results;
    using CI.DataModel;
    using GALVENO.PresenterSetup;
    using GALVENO.Prestress;
    using GALVENO.Prestress.TendonDesignerProject;
    using CI.ProjectData;
    using GALVENO.Results;
    using GALVENO.Results.Checks;
    using GALVENO.ServiceTypes;
    using GALVENO.Services;
    using GALVENO.Services.Common;
    using GALVENO.Services.Concrete;
    using GALVENO.Services.Concrete.BarSectionSizes;
    using GALVENO.Services.Concrete.InternalForce;
    using GALVENO.Services.Concrete.ReinforcedSection;
    using GALVENO.Services.Concrete.SectionModel;
    using GALVENO.Services.Concrete.SectionPoint;
    using GALVENO.Services.Concrete.ServicePoint;
    using GALVENO.Services.Concrete.ServicePoint.Calculations;
    using GALVENO.Services.Concrete.ServicePoint.Results;
    using GALVENO.Services.MemberData.Concrete;
    using GALVENO.Services.Messaging2;
    using GALVENO.Services.NonConformity;
    using GALVENO.Services.Prestress;
    using GALVENO.Services.Setup;
    using GALVENO.StructModel;
    using GALVENO.StructModel.Common;
    using GALVENO.StructModel.Libraries.CrossSection;
    using GALVENO.StructModel.Libraries.Material;
    using GALVENO.StructModel.Loading;
    using GALVENO.StructModel.Structure;
    using SyneLin.ConcreteBuilder;
    using SyneLin.ConcreteBuilder.Builder;
    using SyneLin.MPRL;
    using SyneLin.StructModel.Libraries.ConstructionStage;
    using SyneLin.StructModel.Structure;
    using PrideZa.Diagnostics;
    using StructuralModelTools;
    using ConsistencyCheckPassedHandler = GALVENO.Concrete.SingleCheckProject.ConsistencyCheckPassedHandler;

    /// <summary>
    ///  Controller for of RCS based projects.
    /// </summary>
    internal partial class RcsController
    {
        /// <summary>
        /// Starts import of RCS project.
        /// </summary>
        /// <returns>Created single check project from RCS model.</returns>
        internal GALVENO.Concrete.SingleCheckProject.SingleCheckProject CreateRcsProject(CheckPositionMap checkPositionMap)
        {
            // The map stays null when there are no pretensioned tendons or the calculation type is
            // neither beam-like nor finite element, and is then passed as null to every
            // SetStagedSectionData call.
            IDictionary<ITendon, TendonLptMap> tendonsLptMaps=null;

            // Reinforced sections left in the container from earlier work have their events
            // removed and are cleared before any project is built, so neither the temporary nor
            // the real project starts with them.
            if (tendonDesignerProject.StructuralModel.ContainerStorage.IsContainer<IReinforcedSection>())
            {
                var oldReinfSectCont = tendonDesignerProject.StructuralModel.ContainerStorage.GetContainer<IReinforcedSection>();
                foreach (var section in oldReinfSectCont.GetElements().Values)
                {
                    section.RemoveReinfSectionEvents();
                }
                oldReinfSectCont.Clear();
            }

            // The helper is created here only in the pretension branch; otherwise it is created
            // after that branch, and either way the same instance is reused for the real project
            // and closed at the end.
            ResultHelper1D helper = null;
            var hasPretensionedTendons = false;

            // The pretension pass runs only when the container exists and holds at least one
            // tendon; the flag set here also adds the HollowCore functionality to the modeler of
            // the real project.
            if (tendonDesignerProject.StructuralModel.ContainerStorage.IsContainer<IPretensionedTendon>() &&
                tendonDesignerProject.StructuralModel.ContainerStorage.GetContainer<IPretensionedTendon>().Any())
            {
                hasPretensionedTendons = true;

                //Create Project for update lpt
                helper = new ResultHelper1D(tendonDesignerProject.ServiceInputParam, InternalForceDirection.LocalCoordSys, InternalForcesSolverDimensional.D1);
                // The helper's calculation type decides how tendon end results are obtained:
                // beam-like reads long-term loss results of a temporary project, finite element
                // reads elastic tendon strains from stored history, and any other type leaves the
                // map entries without results.
                if (helper.CalculationType == CalculationType.BeamLikeCalc)
                {
                    IDictionary<ISingleCheckSection, IDictionary<ITendonBar, TendonPosition>> sectionTendonsMap;
                    // Passing null gives no earlier maps; the call returns the temporary project
                    // and fills both maps through out parameters.
                    var singleCheckProjForLpt = this.CreateRcsProjectForTransmissionLength(null, out tendonsLptMaps, out sectionTendonsMap);
                    // Long-term losses must be calculated before the loop below reads
                    // ResLongthermLosses results from the sections of this temporary project.
                    this.CalculationLongTermLosses(singleCheckProjForLpt);

                    // Each begin and end entry looks up the LongtermLosses calculator result in
                    // its own section and takes the loss whose ParentFormwork is that entry's
                    // tendon formwork. If the section result or the calculator result is missing,
                    // Result is left untouched; if no formwork matches, FirstOrDefault sets it to
                    // null.
                    foreach (var tnd in tendonsLptMaps)
                    {
                        var secResultBeg = singleCheckProjForLpt.ProjectResults.GetResultsInSection(tnd.Value.Begining.Section, false);
                        if (secResultBeg != null)
                        {
                            var resBeg = secResultBeg.GetResultByCalculatorId(typeof(LongtermLosses).GUID) as ResLongthermLosses;
                            if (resBeg != null)
                            {
                                var res = resBeg.LongTermLosses.FirstOrDefault(l => l.ParentFormwork == tnd.Value.Begining.TendonFormwork);
                                tnd.Value.Begining.Result = res;
                            }
                        }

                        var secResultEnd = singleCheckProjForLpt.ProjectResults.GetResultsInSection(tnd.Value.End.Section, false);
                        if (secResultEnd != null)
                        {
                            var resEnd = secResultEnd.GetResultByCalculatorId(typeof(LongtermLosses).GUID) as ResLongthermLosses;
                            if (resEnd != null)
                            {
                                var res = resEnd.LongTermLosses.FirstOrDefault(l => l.ParentFormwork == tnd.Value.End.TendonFormwork);
                                tnd.Value.End.Result = res;
                            }
                        }
                    }

                    // The extra transmission-length step runs only for the Abnt design code with
                    // EC-type project data whose annex is Dina1045_100; the assignment inside the
                    // condition keeps the cast value for the annex test.
                    CI.ProjectData.IProjectDataEc projDataEc;
                    if (tendonDesignerProject.StructuralModel.DesignCode == CountryCode.Abnt && 
                        (projDataEc = tendonDesignerProject.ProjectData.CodeDependentData as IProjectDataEc) != null && projDataEc.AnnexCode == NationalAnnexCode.Dina1045_100)
                    {
                        // The temporary project is updated with both maps, and the state of
                        // cross-section is then calculated only for the sections that are keys of
                        // sectionTendonsMap.
                        this.UpdateRcsProjectForTransmissionLength(singleCheckProjForLpt, tendonsLptMaps, sectionTendonsMap, helper);
                        var checkedSections = sectionTendonsMap.Select(it => it.Key).ToList();
                        // A new model cache and factory, built from the temporary project's code
                        // and concrete setup, feed the calculator manager, so this calculation
                        // uses the temporary project's settings.
                        var sectModelCache = new ReinforcedSectModelCache();
                        var sectModelFactory = new ReinforcedSectModelFactory(
                            RcsSectionBuilder.GetModelCreatorFactory(singleCheckProjForLpt.ProjectData.Code, singleCheckProjForLpt.ConcreteSetup),
                            sectModelCache);
                        var calculators = new CalculatorManager(
                            singleCheckProjForLpt.ConcreteSetup,
                            singleCheckProjForLpt.ProjectDataConcrete,
                            singleCheckProjForLpt.ProjectData,
                            sectModelFactory);
                        var sectionSelection = new SectionSelection(checkedSections, null);
                        var calculationStatus = new CalulationStatusImpl();

                        // Sections are updated before the calculation controller runs, and Run is
                        // waited on, so the state results exist when the loop below reads them.
                        SectionUpdater.UpdateSections(singleCheckProjForLpt, sectionSelection, null);
                        this.GetCalculationControllerStateOfCrossSection(tendonDesignerProject.ServiceInputParam).
                                Run(calculationStatus, calculators, sectionSelection, singleCheckProjForLpt.ProjectResults).WaitOnNonUiThread();
                        bool isTransmissionRecalc = false;
                        // For each checked section in state NoTension, every map flagged
                        // IsTransmissionLengthZoneDIN gets a TransmissionZoneDIN with the
                        // section's check value: on Begining when Section1Id is the section id, on
                        // End when Section2Id is. Example: a tendon with Section1Id 4 and
                        // Section2Id 9, where only section 9 has no tension, gets Result2 only on
                        // End.
                        foreach (var sect in sectionTendonsMap)
                        {
                            var sectRes = singleCheckProjForLpt.ProjectResults.GetResultsInSection(sect.Key, false).GetResultByCalculatorId(RcsSectionBuilder.GetCalculatorGuidStateOfCrossSection(tendonDesignerProject.ServiceInputParam)) as GALVENO.Services.Concrete.ServicePoint.Results.ResStateOfCrossSection;
                            if (sectRes.State == GALVENO.Services.Concrete.StateOfCrackCrossSection.NoTension)
                            {
                                isTransmissionRecalc = true;
                                foreach (var i in tendonsLptMaps.Values.Where(i => i.Section1Id == sect.Key.Id && i.IsTransmissionLengthZoneDIN))
                                {
                                    i.Begining.Result2 = new TransmissionZoneDIN(true, sectRes.CheckValue);
                                }
                                foreach (var i in tendonsLptMaps.Values.Where(i => i.Section2Id == sect.Key.Id && i.IsTransmissionLengthZoneDIN))
                                {
                                    i.End.Result2 = new TransmissionZoneDIN(true, sectRes.CheckValue);
                                }
                            }
                        }
                        // When at least one section set a Result2, the temporary project is
                        // rebuilt from the first maps and long-term losses are calculated and
                        // copied into the new maps again; otherwise the first maps are kept.
                        if (isTransmissionRecalc)
                        {
                            //Crate new rcs project
                            var oldLtpMaps = tendonsLptMaps;
                            // Both maps are replaced through the out parameters; oldLtpMaps keeps
                            // the first maps, including the Result2 values set above, as input for
                            // the rebuild.
                            tendonsLptMaps = null;
                            sectionTendonsMap = null;
                            singleCheckProjForLpt = this.CreateRcsProjectForTransmissionLength(oldLtpMaps, out tendonsLptMaps, out sectionTendonsMap);
                            CalculationLongTermLosses(singleCheckProjForLpt);

                            // The same begin and end copy as in the first pass, now over the
                            // rebuilt maps and the rebuilt project's results.
                            foreach (var tnd in tendonsLptMaps)
                            {
                                var secResultBeg = singleCheckProjForLpt.ProjectResults.GetResultsInSection(tnd.Value.Begining.Section, false);
                                if (secResultBeg != null)
                                {
                                    var resBeg = secResultBeg.GetResultByCalculatorId(typeof(LongtermLosses).GUID) as ResLongthermLosses;
                                    if (resBeg != null)
                                    {
                                        var res = resBeg.LongTermLosses.FirstOrDefault(l => l.ParentFormwork == tnd.Value.Begining.TendonFormwork);
                                        tnd.Value.Begining.Result = res;
                                    }
                                }

                                var secResultEnd = singleCheckProjForLpt.ProjectResults.GetResultsInSection(tnd.Value.End.Section, false);
                                if (secResultEnd != null)
                                {
                                    var resEnd = secResultEnd.GetResultByCalculatorId(typeof(LongtermLosses).GUID) as ResLongthermLosses;
                                    if (resEnd != null)
                                    {
                                        var res = resEnd.LongTermLosses.FirstOrDefault(l => l.ParentFormwork == tnd.Value.End.TendonFormwork);
                                        tnd.Value.End.Result = res;
                                    }
                                }
                            }
                        }
                    }
                }
                else if (helper.CalculationType == CalculationType.FiniteElement)
                {
                    // When these results are null, the loop below leaves every map entry without a
                    // result.
                    var csstda = helper.CssTdaResults;
                    // Stages are ordered by Time and the last one is the stage whose history is
                    // queried for every tendon.
                    var lastConstrStage = tendonDesignerProject.StructuralModel.ContainerStorage.GetContainer<IConstructionStage>().GetElements().Values.OrderBy(st => st.Time).LastOrDefault();
                    // tendonsLptMaps is filled here with a beginning and an end entry per tendon.
                    IDictionary<ISingleCheckSection, IDictionary<ITendonBar, TendonPosition>> sectionTendonsMap;
                    // Only the maps are used in this branch; the returned project is discarded and
                    // no long-term losses are calculated for it.
                    this.CreateRcsProjectForTransmissionLength(null, out tendonsLptMaps, out sectionTendonsMap);
                    foreach (var data in tendonsLptMaps)
                    {
                        ILoadingHistory history =null;
                        if (csstda != null)
                        {
                            // The history of the begin entry's member and position at the last
                            // stage is read, and the tendon's elastic plane of deformation, looked
                            // up by its unique id, is turned into a PlaneDeformation from its
                            // three strains; the same history variable is passed by ref again for
                            // the end entry.
                            csstda.TryGetMemberHistory((data.Value.Begining.Member).Id, data.Value.Begining.MemberPosition, true, lastConstrStage.Id, ref history);
                            PlaneOfDeformation result;
                            history.ElasticTendons.TryGetValue(data.Key.TendonUniqueId, out result);
                            PlaneDeformation planeResult = new PlaneDeformation(result.EpsX, result.EpsY, result.EpsZ);

                            data.Value.Begining.Result = planeResult;

                            csstda.TryGetMemberHistory((data.Value.End.Member).Id, data.Value.End.MemberPosition, true, lastConstrStage.Id, ref history);
                            history.ElasticTendons.TryGetValue(data.Key.TendonUniqueId, out result);
                            planeResult = new PlaneDeformation(result.EpsX, result.EpsY, result.EpsZ);
                            data.Value.End.Result = planeResult;
                        }
                    }
                }

                //if sections were created release all events in those sections
                if (tendonDesignerProject.StructuralModel.ContainerStorage.IsContainer<IReinforcedSection>())
                {
                    // This runs after either branch, so sections created by the temporary project
                    // or projects are detached and removed before the real project is built.
                    var reinfSectCont = tendonDesignerProject.StructuralModel.ContainerStorage.GetContainer<IReinforcedSection>();
                    foreach (var section in reinfSectCont.GetElements().Values)
                    {
                        section.RemoveReinfSectionEvents();
                    }
                    reinfSectCont.Clear();
                }
                //end of creation project for lpt
            }

            // Without pretensioned tendons no helper exists yet, so it is created here with the
            // same input parameters, direction and dimension as in the pretension branch.
            if (helper == null)
            {
                helper = new Concrete.SingleCheckProject.Builder.ResultHelper1D(tendonDesignerProject.ServiceInputParam, InternalForceDirection.LocalCoordSys, InternalForcesSolverDimensional.D1);
            }

            //Create real project
            var rcsModeler = new RcsTDModeler(tendonDesignerProject.Modeler, this.viewModel);

            // The map's keys depend on the design code: two keys for Abnt, two others for Aus and
            // none otherwise, each with value 0. It is handed to SetProtection before the project
            // is created and initialised and to SetBackProtection right after, so it applies only
            // around construction and Initialize.
            var funcParamMap = new Dictionary<int, int>();
            if (tendonDesignerProject.StructuralModel.DesignCode == CountryCode.Abnt)
            {
                funcParamMap.Add(1001, 0);
                funcParamMap.Add(1002, 0);
            }
            else if (tendonDesignerProject.StructuralModel.DesignCode == CountryCode.Aus)
            {
                funcParamMap.Add(1009, 0);
                funcParamMap.Add(1010, 0);
            }

            if (hasPretensionedTendons)
            {
                rcsModeler.Functionality.Add(RcsFuncion.HollowCore);
            }

            this.SetProtection(funcParamMap);
            // The real project is built on the tendon designer model's container storage with the
            // RCS modeler and the model's design code.
            var project = new GALVENO.Concrete.SingleCheckProject.SingleCheckProject(
                tendonDesignerProject.StructuralModel.ContainerStorage,
                rcsModeler, tendonDesignerProject.StructuralModel.DesignCode, true, null);
            project.Initialize(false, null, false, false);
            project.ProjectPathName = tendonDesignerProject.Name;
            SetBackProtection(funcParamMap);
            // Single check sections still present after Initialize are removed before the member
            // loop exports new ones.
            tendonDesignerProject.StructuralModel.ContainerStorage.GetContainer<ISingleCheckSection>().Clear();

            // The check member container is refreshed at the end, after all members have been
            // renamed and exported.
            var members = tendonDesignerProject.StructuralModel.ContainerStorage.GetContainer<ICheckMember>();
            // One combination list is shared by all design members and handed to every
            // SetStagedSectionData call.
            var listCombi = new List<CheckCombi>();
            // These import items are shared by all members, while each member found gets its own
            // NonConformityIssues added to project.ImportIssues.
            var nonConformityItems = new NonConformityImportItems();
            project.ImportIssues = new List<INonConformityIssues>();

            // Stages sorted by ConstructionStageComparer serve both the test of whether a
            // combination belongs to any stage and the selection of checked stages.
            var constructionStages = tendonDesignerProject.StructuralModel.ContainerStorage.GetContainer<IConstructionStage>().GetElements().Values
                .OrderBy(cs => cs, new ConstructionStageComparer()).ToList();

            // Null design members are skipped; for each other one, its old positions are removed
            // from the position map and its earlier results are cleared before it is checked
            // again.
            foreach (var designMember in designMembers)
            {
                if (designMember != null)
                {
                    if (checkPositionMap != null)
                    {
                        checkPositionMap.Remove(designMember);
                    }
                    this.tendonDesignerProject.DesignMembersResult[designMember].Clear();
                    // Design members without a prestressed attribute, or without a check member,
                    // are skipped with no issues entry.
                    var prestressedAttr = PrestressedDesignMemberTools.GetPrestressedAttribute(null, designMember, false);
                    if (prestressedAttr != null)
                    {
                        var member = MemberDesignGroupTools.GetCheckMember(this.tendonDesignerProject.StructuralModel, designMember);
                        if (member != null)
                        {
                            // The issues entry is added before validation, so a member that fails
                            // a check below still has its non-conformities reported in the
                            // project.
                            var issues = new NonConformityIssues(member);
                            project.ImportIssues.Add(issues);
                            // Checks run in order and the first failure decides the issue: not
                            // compound gives CheckMemberNotValid, no zones gives
                            // NoZonesOnCheckMember, no check position with ExecuteCheck gives
                            // NoCheckSectionsOnCheckMember, and an invalid design member or one
                            // not built from concrete 1D members gives CheckMemberNotValid under
                            // the design member's name; only a member passing all checks is
                            // exported.
                            var compoundMember = member as ICompoundCheckMember1D;
                            if (compoundMember == null)
                            {
                                this.AddImportNonconformity(
                                    issues.NonConformity,
                                    nonConformityItems,
                                    typeof(CheckMemberNotValid).GUID,
                                    member.Name);
                            }
                            else if (!compoundMember.Zones.Any())
                            {
                                this.AddImportNonconformity(
                                    issues.NonConformity,
                                    nonConformityItems,
                                    typeof(NoZonesOnCheckMember).GUID,
                                    member.Name);
                            }
                            else if (!compoundMember.CheckPositions.OfType<ICheckPositionOnDesignMember1D>().Any(cp => cp.ExecuteCheck))
                            {
                                this.AddImportNonconformity(
                                    issues.NonConformity,
                                    nonConformityItems,
                                    typeof(NoCheckSectionsOnCheckMember).GUID,
                                    member.Name);
                            }
                            else if (!PrestressedDesignMemberTools.IsValidDesignMember(tendonDesignerProject.StructuralModel, designMember) ||
                                     !BeamDecomposition.IsBeamFromMaterial(designMember.Members.OfType<IMember1D>(), typeof(IMatConcrete)))
                            {
                                this.AddImportNonconformity(
                                    issues.NonConformity,
                                    nonConformityItems,
                                    typeof(CheckMemberNotValid).GUID,
                                    designMember.Name);
                                // Like the other failed checks, this one skips only this member.
                                continue;
                            }
                            else
                            {
                                // The check member takes the design member's name before its
                                // concrete data is read.
                                member.Name = designMember.Name;
                                var concreteData = this.GetConcreteMemberData(member, project);

                                // The helper's selection is reset to this design member's 1D
                                // members, the load cases of all result classes are selected and
                                // results are read before GetDangerousListCombi uses the helper.
                                helper.ClearAllFromSelection();
                                foreach (var mem in designMember.Members.OfType<IMember1D>())
                                {
                                    helper.AddMemberIntoSeletion(mem);
                                }

                                helper.SelectLCs(resultClasses.Values);
                                helper.ReadResults(0);
                                var membersCalculateFatigue = new Dictionary<IMember1D, bool>();
                                var combinationNotInStages = new List<ICombiInput>();
                                var loadCasesWithoutResults = new List<ILoadCase>();
                                // For each non-null result class the dangerous combinations on the
                                // member's nodes are collected; a null or empty list skips that
                                // class, so it adds no issue and no fatigue flag.
                                foreach (var resultCase in this.resultClasses.Values)
                                {
                                    if (resultCase != null)
                                    {
                                        var combiList = GetDangerousListCombi(tendonDesignerProject.StructuralModel, designMember.Members.ToList(), TypeResults.Nodes, resultCase, helper);

                                        if (combiList == null || !combiList.Any())
                                        {
                                            continue;
                                        }

                                        // Distinct combination inputs are sorted into two lists,
                                        // each entry added once. Load cases go to
                                        // loadCasesWithoutResults and are never tested against
                                        // stages, because the load case test comes first.
                                        // Combinations found in no construction stage of the
                                        // member's prestressed attribute go to
                                        // combinationNotInStages. Example: C1 listed in stage S2's
                                        // Combinations is in a stage, while C3 listed in none is
                                        // added once.
                                        foreach (var comb in combiList.Select(dc => dc.CombinationInput).Distinct())
                                        {
                                            if (comb is ILoadCase)
                                            {
                                                if (!loadCasesWithoutResults.Contains(comb))
                                                {
                                                    loadCasesWithoutResults.Add(comb as ILoadCase);
                                                }
                                            }
                                            else if (comb is ICombiInput)
                                            {
                                                bool isInStage = false;
                                                foreach (var stage in constructionStages)
                                                {
                                                    var designMemberStage = prestressedAttr.ConstructionStages.FirstOrDefault(cs => cs.ConstructionStage == stage);
                                                    if (designMemberStage != null && designMemberStage.Combinations.Contains(comb))
                                                    {
                                                        isInStage = true;
                                                        break;
                                                    }
                                                }

                                                if (!isInStage && !combinationNotInStages.Contains(comb))
                                                {
                                                    combinationNotInStages.Add(comb as ICombiInput);
                                                }
                                            }
                                        }

                                        // Fatigue is requested only for result class SLSF6 and
                                        // only when the project data is of the EC type.
                                        var calculateFatigue = false;
                                        if (resultCase.TypeResultClass == TypeResultsClass.SLSF6)
                                        {
                                            var projectDataEc = project.ProjectOperations.GetProjectData().CodeDependentData as IProjectDataEc;
                                            if (projectDataEc != null)
                                            {
                                                calculateFatigue = true;
                                                // The whole project will calculate fatigue then. If at least one member has combination with fatigue result class.
                                                projectDataEc.FatigueCheck = true;
                                            }
                                        }

                                        if (calculateFatigue)
                                        {
                                            // Each 1D member of the design member is marked: a new
                                            // member is added with true and an existing false
                                            // entry is set to true. Because this runs only when
                                            // the flag is true, every entry in the dictionary is
                                            // true.
                                            foreach (var mem in designMember.Members.OfType<IMember1D>())
                                            {
                                                if (membersCalculateFatigue.ContainsKey(mem))
                                                {
                                                    if (!(membersCalculateFatigue[mem] == calculateFatigue) && calculateFatigue)
                                                    {
                                                        membersCalculateFatigue[mem] = calculateFatigue;
                                                    }
                                                }
                                                else
                                                {
                                                    membersCalculateFatigue.Add(mem, calculateFatigue);
                                                }
                                            }
                                        }
                                    }
                                }
                                // Each combination found in no stage and each load case found
                                // among the dangerous combinations becomes a separate
                                // non-conformity under its own name.
                                if (combinationNotInStages.Any())
                                {
                                    foreach (var comb in combinationNotInStages)
                                    {
                                        this.AddImportNonconformity(
                                            issues.NonConformity,
                                            nonConformityItems,
                                            typeof(CombinationNotInAnyStages).GUID,
                                            comb.Name);
                                    }
                                }
                                if (loadCasesWithoutResults.Any())
                                {
                                    foreach (var lc in loadCasesWithoutResults)
                                    {
                                        this.AddImportNonconformity(
                                            issues.NonConformity,
                                            nonConformityItems,
                                            typeof(OnlyLoadCaseNotChecked).GUID,
                                            lc.Name);
                                    }
                                }

                                // Combinations of checked stages that match no item ObjectId in
                                // any non-null result class are collected once each and reported
                                // as CombinationNotInAnyResultClass.
                                var combiNotChecked = new List<ICombiInput>();

                                foreach (var stage in constructionStages)
                                {
                                    var stageData = prestressedAttr.ConstructionStages.FirstOrDefault(cs => cs.ConstructionStage == stage);
                                    if (stageData != null)
                                    {
                                        var isStageChecked = false;
                                        // Without a selected check stage, each stage's own Check
                                        // flag decides; with one, only the stage data equal to the
                                        // selection is checked. Example: with S2 selected, S1 and
                                        // S3 are skipped even when their Check flag is true.
                                        if (prestressedAttr.SelectedCheckConstructionStage == null)
                                        {
                                            isStageChecked = stageData.Check;
                                        }
                                        else
                                        {
                                            isStageChecked = prestressedAttr.SelectedCheckConstructionStage == stageData;
                                        }

                                        if (isStageChecked)
                                        {
                                            foreach (var combi in stageData.Combinations)
                                            {
                                                var combiHasResults = false;
                                                foreach (var resultClass in resultClasses.Values)
                                                {
                                                    if (resultClass != null)
                                                    {
                                                        if (resultClass.Items.Any(i => i.ObjectId == combi.Id))
                                                        {
                                                            combiHasResults = true;
                                                            break;
                                                        }
                                                    }
                                                }
                                                if (!combiHasResults)
                                                {
                                                    if (!combiNotChecked.Contains(combi))
                                                    {
                                                        combiNotChecked.Add(combi);
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }

                                if (combiNotChecked.Any())
                                {
                                    foreach (var combi in combiNotChecked)
                                    {
                                        this.AddImportNonconformity(
                                            issues.NonConformity,
                                            nonConformityItems,
                                            typeof(CombinationNotInAnyResultClass).GUID,
                                            combi.Name);
                                    }
                                }

                                // The mapper links the design member to the compound check member
                                // and, with the helper, feeds CheckPositionBuilder, which gives
                                // the positions to export.
                                var cmMapper = DesignMemberCheckMemberMapper.CreateDesignMemberCheckMemberMapper(
                                    tendonDesignerProject.StructuralModel, designMember, member as ICompoundCheckMember1D);

                                var anySectionExported = false;
                                var checkPositions = new CheckPositionBuilder(compoundMember, designMember, cmMapper, helper).Build(true, false);
                                var sections = new List<Tuple<SingleCheckSectionPosition, CheckPosition>>();
                                foreach (var checkPosition in checkPositions)
                                {
                                    var designMemberPosition = checkPosition.Position;

                                    // calculateFatigue is false by default, when dictionary does not contain such member.
                                    var calculateFatigue = false;
                                    if (membersCalculateFatigue.ContainsKey(checkPosition.Position.Member))
                                    {
                                        calculateFatigue = membersCalculateFatigue[checkPosition.Position.Member];
                                    }

                                    // The call builds the staged section for one check position
                                    // and returns its section position through pos; a null result
                                    // means nothing was exported for this position. The tendon
                                    // maps carry the tendon end results, or null when there are no
                                    // pretensioned tendons.
                                    var section = this.SetStagedSectionData(
                                        this.tendonDesignerProject,
                                        this.resultClasses,
                                        helper,
                                        project,
                                        designMember,
                                        member,
                                        designMemberPosition,
                                        checkPosition,
                                        generationExtremeStrategy,
                                        concreteData,
                                        issues.NonConformity,
                                        nonConformityItems,
                                        listCombi,
                                        tendonsLptMaps,
                                        calculateFatigue,
                                        out var pos);
                                    if (section != null)
                                    {
                                        // The position map is updated only when the caller
                                        // supplied one and a section position was returned.
                                        if (checkPositionMap != null && pos != null)
                                        {
                                            checkPositionMap.Add(designMember, checkPosition.Data, pos);
                                        }
                                        anySectionExported = true;
                                        sections.Add(Tuple.Create(pos, checkPosition));
                                    }
                                }

                                if (!anySectionExported)
                                {
                                    this.AddImportNonconformity(
                                        issues.NonConformity,
                                        nonConformityItems,
                                        typeof(NoSectionExported)
                                            .GUID,
                                        designMember.Name);
                                }
                            }
                        }
                    }
                }
            }

            // The helper is closed only after all design members, since its selection is reset and
            // reused for each of them.
            helper.Close();

            // Long-term losses of the real project are calculated after every section is exported,
            // and the model is committed before the reinforced section cleanup.
            CalculationLongTermLosses(project);
            tendonDesignerProject.StructuralModel.Commit();
            var contRi = project.ContainerStorage.GetContainer<IReinforcedSection>();

            var contCss = project.ContainerStorage.GetContainer<ICrossSection>();

            // Reinforced sections in Deleted state are removed when their cross-section Id is 1 or
            // more; those below 1 stay. ToList copies the matches first, so the container is not
            // changed while it is enumerated.
            foreach(var rirem in contRi.GetElements().Values.Where(r => r.State == ElementState.Deleted).ToList())
                if (rirem.CrossSection.Id >= 1)
                    contRi.Remove(rirem.Id);

            // Both containers are refreshed and the model is committed again, so the removals are
            // kept before the project is returned.
            contRi.Refresh(false);
            members.Refresh(false);
            tendonDesignerProject.StructuralModel.Commit();

            return project;
        }
    }
}
