/*
 * Static helpers that edit the construction-stage sequence and the load cases that go with it
 * before analysis. AddFirstStage and AddPostTensionedTendonStages each insert new stages into the
 * caller's list. Each new stage receives a fresh load case of the rheological-action subtype, and
 * its stage and load-case IDs are found by adding one to the current maxima.
 * ConvertSelfWeighToContLoad turns a self-weight case into distributed line loads, one per member
 * element. The last two helpers split a stage's load cases by whether they have the rheological
 * subtype.
 */
using GALVENO;
using CI.CheckResultStorage;
using CI.CheckResultStorage.SingleCheck;
using CI.ConcCalculations;
using GALVENO.ConcServicePresentation;
using CI.DataModel;
using CI.SingleCheckProject;
using GALVENO.StructModel;
using GALVENO.StructModel.Geometry2D;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Services.Concrete.ServiceOne
{
    public abstract partial class CssTda
    {
        /// <summary>
        /// Requires a non-empty stage list and a non-empty load-case container, because indexing
        /// stages[0] and calling Max on an empty sequence both throw.
        /// </summary>
        private static void AddFirstStage(IInputParamCssTda param,
                                              IList<SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage> stages)
        {
            SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage stage = stages[0];

            // The extra stage is added only when the first stage is connected to at least one line
            // support segment.
            bool shoringExists = stage.GetConnectedItems().Any(i => i is GALVENO.StructModel.Structure.ILineSupportSegment);

            if (shoringExists)
            {
                // Exact comparison: a first stage whose time is not exactly zero gets no removal
                // stage.
                if (stage.Time == 0)
                {
                    int stageNumber = stages.Max(s => s.GetID()) + 1;
                    // The free load-case ID here comes from the container only, not from load
                    // cases already stored in stages.
                    int newLoadCaseNumber = param.GetStructuralModel().GetOneStructure().GetContainerStorage().GetContainer<ILoadCase>().Max(lc => lc.GetID()) + 1;

                    MyConstructionStage shoringRemovalStage = new MyConstructionStage();
                    shoringRemovalStage.Time = 8640.000000000002;
                    shoringRemovalStage.SetID(stageNumber);
                    shoringRemovalStage.RelativeStrEdgeB = stage.RelativeStrEdgeB;
                    shoringRemovalStage.RelativeStrEdgeE = stage.RelativeStrEdgeE;

                    shoringRemovalStage.Name = "ShoringRemoval_LoadCase_automaticaly_generated";
                    // The new stage is used through the construction-stage interface so that it
                    // can be cast to IStoreItemInStage and inserted into the list.
                    SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage stageLink = shoringRemovalStage;

                    //LoadCase stages
                    ILoadCase newLoadCase = param.GetStructuralModel().GetLoadingItemFactory().AddLoadCase();
                    newLoadCase.SetID(newLoadCaseNumber);
                    newLoadCase.SetSubTypeId(LoadCaseSubType.eSetLoadCasesSubTypeAceRheologicalActionLc);
                    newLoadCase.SetTypeId(LoadCaseType.eSetDeadLcs);

                    ((SyneLin.StructModel.Libraries.ConstructionStage.IStoreItemInStage)stageLink).Add(newLoadCase);
                    // Inserting at index 1 puts the removal stage directly after the first stage,
                    // whatever its time value.
                    stages.Insert(1, stageLink); 
                }
            }
        }

        /// <summary>
        /// Adds construction stages for post-tensioned tendons after the construction stages
        /// are created for those loading cases, where self-weights are applied.
        /// </summary>
        private static void AddPostTensionedTendonStages(IInputParamCssTda param,
                                                         IList<SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage> stages)
        {
            IContainerStorage cs = param.GetStructuralModel().GetOneStructure().GetContainerStorage();

            // When the model has no bonded-tendon container, the stage list is left unchanged.
            if (cs.TryGetContainer(out IContainer<IBondedTendon> tendons))
            {
                // Distinct ensures that tendons sharing a load case produce only one post-tension
                // stage.
                IEnumerable<ILoadCase> loadCasesWithTendonStressing = tendons.Select(tend => tend.GetLoadCase()).Distinct(); //all loading cases for post-tensioned tendons

                int maxStageNumber = stages.Max(s => s.GetID()) + 1; //max. stage number (+1 to get a free number)
                int maxLcNumber = cs.GetContainer<ILoadCase>().Max(lc => lc.GetID());

                // The next free load-case ID is one above the highest ID found in either the
                // container or any stage. For example, a container maximum of 12 and a stage
                // maximum of 15 give a first new ID of 16.
                maxLcNumber = System.Math.Max(maxLcNumber,
                    stages.SelectMany(s => IterateLoadCasesInStage(s))
                    .Max(lc => lc.GetID())) + 1; //maximal utilized loading case index (+1 to obtain a first free number)

                foreach (ILoadCase lc in loadCasesWithTendonStressing) // For each loading case with post-tensioned tendons a new construction stage should be created
                {
                    // Only the first stage that contains the load case is used, and len is read
                    // once. This stays consistent because an insert is always followed by break.
                    for (int i = 0, len = stages.Count; i < len; i++) // Loop to find an existing stages with this loading case - post-tensioning stage should be created afterwards
                    {
                        SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage s = stages[i];
                        if (IterateLoadCasesInStage(s).Contains(lc))
                        {
                            if (i < len - 1) //Is not the last
                            {
                                // When the next stage starts 0.5 or less after this one, no stage
                                // is created and the load case is skipped. For example, stages at
                                // times 10 and 10.5 get nothing between them, while stages at 10
                                // and 20 get a new stage. The last stage in the list always gets a
                                // stage after it.
                                if (stages[i + 1].Time - s.Time <= 0.5) //The time difference is not enough to create a new stage
                                {
                                    break;
                                }
                            }

                            // The new stage starts 0.5 after the matching stage, so with the gap
                            // check above it falls strictly before the next stage.
                            double time = s.Time + 0.5; //Stage time - to be between stresses
                            // Create post-tensioning stage
                            PostTensionStage stage = new PostTensionStage();
                            stage.Time = time;
                            stage.SetID(maxStageNumber++); //Max stage number +1 to get a free number
                            stage.RelativeStrEdgeB = s.RelativeStrEdgeB;
                            stage.RelativeStrEdgeE = s.RelativeStrEdgeE;
                            stage.Name = "PostTension_automaticaly_generated";

                            SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage stageLink = stage;

                            ILoadCase postTensionLoadCase = param.GetStructuralModel().GetLoadingItemFactory().AddLoadCase();
                            postTensionLoadCase.SetID(maxLcNumber++);
                            postTensionLoadCase.SetSubTypeId(LoadCaseSubType.eSetLoadCasesSubTypeAceRheologicalActionLc);
                            postTensionLoadCase.SetTypeId(LoadCaseType.eSetDeadLcs);
                            ((SyneLin.StructModel.Libraries.ConstructionStage.IStoreItemInStage)stageLink).Add(postTensionLoadCase);

                            // Inserting at i + 1 keeps the list ordered by time, with the
                            // post-tension stage between its source stage and the next stage.
                            stages.Insert(i + 1, stageLink);

                            break;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Inputs a load case with self-weights and transforms it to uniform loads on members
        /// </summary>
        /// <returns></returns>
        private static ILoadCase ConvertSelfWeighToContLoad(ILoadCase selfWeight, SyneLin.StructModel.Libraries.ConstructionStage.IConstructionStage stage, IStructuralModel structModel, ILoadingItemFactory lif)
        {
            ILoadCase selfContLC = lif.AddLoadCase();
            selfContLC.SetLongDescription(selfWeight.GetLongDescription() + " (cont.)");
            selfContLC.SetSubTypeId(LoadCaseSubType.eSetLoadCasesSubTypeStandard);
            selfContLC.SetTypeId(LoadCaseType.eSetDeadLcs);
            selfContLC.SetName("SelfWeight_automaticaly_generated");
            // The continuous-load case reuses the self-weight case's ID, so both carry the same
            // number.
            selfContLC.SetID(selfWeight.GetID());

            foreach (IMember1D mem in structModel.GetContainerStorage().GetContainer<IMember1D>())
            {
                double memLength = mem.GetMemberCurve().GetCurveLength();
                // dist is the running length from the member start to the current element and is
                // used to give each load relative start and end positions.
                double dist = 0d;
                foreach (IElement1D el in mem.GetElements())
                {
                    double elementLen = el.GetElementCurve().GetCurveLength();
                    // Elements with no mass data get no load, but their length is still added to
                    // dist so that later elements stay correctly positioned.
                    if (GetMassForMemberAreas(mem, el, stage, structModel, out double[] gamma, out double[] locations))
                    {
                        ILoadOnLine lol = lif.AddLoadOnLine();
                        selfContLC.GetLoadItems().Add(lol);
                        lol.SetLoadType(LoadType.eSetLoadTypeDistributed);
                        lol.SetMemberCurve(mem.GetMemberCurve());
                        // Self-weight subtype cases load in global negative Z. Any other subtype
                        // loads along the member's local negative Z.
                        lol.SetDirection(selfWeight.GetSubTypeId() == LoadCaseSubType.eSetLoadCasesSubTypeAceSelfWeightLc ? LoadDirection.eDirectionNegativeZ : LoadDirection.eDirectionNegativeZLCS);
                        // Positions are fractions of the member length. For example, a 10 m member
                        // with elements of 4 m and 6 m gives a second load running from 0.4 to
                        // 1.0.
                        lol.SetStartLocation(dist / memLength);
                        lol.SetEndLocation((dist + elementLen) / memLength);
                        // The start and end intensities are negated and placed in the Z component,
                        // so the load can vary linearly along the element.
                        lol.SetStartLoadImpulse(new LoadImpulse(0, 0, -gamma[0]));
                        lol.SetEndLoadImpulse(new LoadImpulse(0, 0, -gamma[1]));
                        lol.SetOrginalStartPosition(locations[0]);
                        lol.SetOrginalEndPosition(locations[1]);
                    }
                    dist += elementLen;
                }
            }

            return selfContLC;
        }

        /// <summary>
        /// The filter is lazy and runs again each time the result is enumerated.
        /// </summary>
        private static IEnumerable<ILoadCase> GetLoadCasesWithoutRheological(Stage stage)
        {
            return stage.LoadCases.Where(lc => lc.GetSubTypeId() != LoadCaseSubType.eSetLoadCasesSubTypeAceRheologicalActionLc);
        }

        /// <summary>
        /// Returns null when the stage has no rheological-action load case, and returns only the
        /// first one when it has several.
        /// </summary>
        private static ILoadCase GetRheologicalLoadCase(Stage stage)
        {
            return stage.LoadCases.FirstOrDefault(lc => lc.GetSubTypeId() == LoadCaseSubType.eSetLoadCasesSubTypeAceRheologicalActionLc);
        }
    }
}
