/*
 * Runs a staged concrete analysis across construction stages and returns whether it succeeded,
 * with a user message. Run checks for cancellation and needs at least two stages, then logs the
 * input. It builds project data, the stages to evaluate, tendon forces, a mesh with extra bound
 * points for tendons, local elastic load multipliers, member zones and stiffness zones, in that
 * order, and then calls Calculate. Derived classes supply code-specific setup, factories and
 * parameters through the abstract members. The analysis setup clone and the cancellation token are
 * shared in fields, and the result objects of every member zone are disposed when Run ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using CI.DataModel;
using CI.Geometry3D;
using CI.ProjectData;
using CI.ServiceTypes;
using GALVENO.ServiceTypes.CalculationControl;
using GALVENO.Services.Cmn;
using GALVENO.Services.Common;
using GALVENO.Services.Concrete.Memberdata;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint.Calculations;
using GALVENO.Services.Concrete.SectionModel;
using GALVENO.Services.MemberData.Concrete;
using GALVENO.Services.Setup;
using GALVENO.StructModel;
using GALVENO.StructModel.ExternalModuleSupport;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using SyneLin.OpenModel.ConcreteMemberData.ConcreteCalcSetup;
using Poz.Concrete.Configuration.Concrete.Calculations.FiniteElementMethod;
using StructureModule;
using StructureModule.ExternalData;
using SyneLin.OpenModel.ConcreteMemberData;
using SyneLin.StructModel.Libraries.ConstructionStage;
using SyneLin.TaskAssignment.TasksInput.FollowingSources;
using GALVENO.Services.Prestress;
using GALVENO.StructModel.BarElement;
using GALVENO.Services.ResultsCreator;
using GALVENO.Services.Concrete;
using GALVENO.Results;
using GALVENO.Services.Concrete.Results;
using K2SolverBridge;
using AnalysisModelCreator = GALVENO.StructModel.AnalysisModelCreator;
using IssueCode = GALVENO.Services.Common.IssueCode;
using AnalysisModel = GALVENO.StructModel.AnalysisModel;
using PrideZa.Diagnostics;
using System.Xml.Linq;
using GALVENO.StructModel.ExternalModuleSupport.SectionResults;
using GALVENO.Services.Concrete.ConcreteSetup;
using CI.Math;
using CI.ReinforcedSectionResults;
using GALVENO.Services.Calculations.Common;
using CI.ConcreteFem;

namespace SyneLin.Services.Concrete.ServiceOne
{
    public abstract partial class CssTda
    {
        const AnalysisType MyAnalysisType = AnalysisType.FEM;

        const int SolverProcessTimeLimit = 300000;

        private const string GeneratedSelfWeightId = "{96F60A30-B5EB-4642-9FE7-79D929D7F526}";

        /// <summary>
        /// Assigned in Run just before Calculate as a clone of the model's setup, so it is null
        /// until Run gets that far.
        /// </summary>
        IAnalysisModelSetup analysisModelSetupData;
        /// <summary>
        /// Taken once in the constructor, so later cancellation requests on the same token source
        /// are seen through this copy.
        /// </summary>
        CancellationToken cancellationToken;
        private Dictionary<ILoadCase, List<ISettlement>> generatedSettlements;
        Dictionary<ILoadCase, List<ILoadOnLine>> generatedLoadsOnLine;
        private string mainAmDirectory;
        private IResultsSettings internalForcesResultsSettings;
        private IResultsSettings reactionsResultsSettings;
        private IResultsSettings deformationsResultsSettings;
        IFemResultsProvider reader;

        /// <summary>
        /// Each derived class supplies its own code-specific calculator, setup, factories and
        /// limits through these hooks; PrepareMesh calls GetMaxZoneLength to cap the arc segment
        /// area.
        /// </summary>
        protected abstract CheckCssTda GetCalculator(ICalculationSetup setup, IProjectDataConcrete projectDataConcrete, IProjectData projectData, IReinforcedSectModelFactory modelFactory);

        protected abstract ICalculationSetup GetConcreteSetup(IContainerStorage containerStorage);

        protected abstract IReinforcedSectModelFactory GetModelFactory(IContainerStorage containerStorage);

        protected abstract IProjectDataConcrete GetProjectDataConcrete(IContainerStorage containerStorage);

        protected abstract bool UseHighStrengthConcreteParameters(ICalculationSetup setup);

        protected abstract double GetInnerPerimeter(ICalculationSetup setup);

        protected abstract int CheckProtectionCode();

        protected abstract bool AllowBarsOutside(IContainerStorage containerStorage);

        protected abstract IConcreteMemberData GetConcreteMemberData(IServiceInputParam serviceInputParam, IReinforcedSection reinforcedSection);

        protected abstract IMatConcreteDiagramCreator GetMatDiagramCreator(ICalculationSetup setup);

        /// <summary>
        /// Gets a maximal length of the zone.
        /// </summary>
        protected abstract double GetMaxZoneLength(IServiceInputParam serviceInputParam);

        /// <summary>
        /// Gets the number of subintervals per decade.
        /// </summary>
        /// <param name="serviceInputParam">The service input parameters.</param>
        /// <returns>The number of subintervals per decade.</returns>
        protected abstract int GetSubintervalsPerDecade(IServiceInputParam serviceInputParam);

        private float[] val = new float[6];

        static readonly IIdeaLogger ideaLogger = IdeaLogger.Create(typeof(CssOne));

        /// <summary>
        /// Needs a status whose CancellationTokenSource is set, because its token is read right
        /// away.
        /// </summary>
        protected CssTda(ICalculationStatus calculationStatus)
        {
            cancellationToken = calculationStatus.CancellationTokenSource.Token;
        }

        /// <summary>
        /// Returns true only when Calculate succeeds, and every path sets message: early validation
        /// failures, missing member zones and caught exceptions all return false with a specific
        /// text.
        /// </summary>
        public bool Run(IInputParamCssTda param, out string message, Action<double, string> progress)
        {
            // Declared outside the try block so the finally block can dispose the zones' results
            // even when a later step throws.
            CssTdaMemberZones mZones = null;
            try
            {
                ideaLogger.LogInformation("Start CssTda Run at " + DateTime.Now);

                // Checked before any model data is read, so a stop requested before the run starts
                // costs no work.
                if (!CanRunCalculation())
                {
                    ideaLogger.LogError("The calculation was stopped.");
                    message = UserMessages.UserStoppedCalculation;
                    return false;
                }

                IServiceInputParam serviceInputParam = param.GetServiceInputParam();
                IStructuralModel structuralModel = serviceInputParam.GetStructuralModel();

                // With no construction stage container in storage the staged analysis has nothing
                // to work on, so Run stops here.
                if (structuralModel.GetContainerStorage().TryGetContainer(out IContainer<IConstructionStage> container) == false)
                {
                    ideaLogger.LogError(CommonCheckMessages.MissingConstructionStage);
                    message = CommonCheckMessages.MissingConstructionStage;
                    return false;
                }

                IList<IConstructionStage> stages = container.ToList();

                // For example, a model with a single stage stops here, because the evaluation
                // needs at least two.
                if (stages.Count < 2)
                {
                    ideaLogger.LogError(ServiceOneMessages.AtLeastTwoStagesNeeded);
                    message = ServiceOneMessages.AtLeastTwoStagesNeeded;
                    return false;
                }

                LogInputData(param.GetServiceInputParam(), stages);

                // Project data are set up before the stages, tendon forces and mesh are prepared,
                // because those steps run after these two calls.
                CreateCurrentProjectDataConcrete(param, stages);
                SetCurrentProjectData(param, stages);

                // Get stages to account for the evaluation
                IList<Stage> stgs = CreateStagesToAccountForEvaluation(stages, param);

                // Prepare tendon forces
                IDictionary<ITendon, ITendonResult> tendonResults = PrepareTendonForces(param, stages, out string messageTendons);

                // Mesh settings
                IDictionary<ISegment3D, IList<BindedPointPosition>> bindedPointsMap = PrepareMesh(param.GetServiceInputParam(), tendonResults);

                IDictionary<int, IDictionary<double, double>> maxElasticLocalStress = CalculateLocalElasticLoadMultipliers(param, tendonResults, stgs, bindedPointsMap, progress);

                mZones = CreateMemberZones(param, stages, tendonResults, maxElasticLocalStress, bindedPointsMap, progress);
                // A null result ends the run with a validation message; no stiffness zones or
                // analysis setup are created.
                if (mZones == null)
                {
                    ideaLogger.LogError("Member zones undetermined");
                    message = ServiceOneMessages.Validation_MembersNotConsideredForCalculation;
                    return false;
                }

                MemberStiffnessZones stiffness = CreateMemberStiffnessZones(mZones, serviceInputParam, progress);
                // The calculation works on a clone of the model setup set to split type 1. The
                // shared setup is switched to split type 2 by PrepareMesh only while the mesh is
                // built.
                analysisModelSetupData = structuralModel.GetAnalysisModelSetup().Clone() as IAnalysisModelSetup;
                // The clone is changed to split type 1, so the model's own setup keeps its value.
                analysisModelSetupData.SetTessellationSplitType(1);

                // Perform calculation
                bool calcStatus = Calculate(stgs, mZones, stiffness, param, progress, out message);

                // Tendon notes are merged into the result message: with an empty message and
                // tendon text "X" the result is "X"; with message "A" it becomes "A\nNotes: X".
                if (!StringHelper.IsUndefOr_NullOrEmpty(messageTendons))
                {
                    if (StringHelper.IsUndefOr_NullOrEmpty(message))
                    {
                        message = messageTendons;
                    }
                    else
                    {
                        message = $"{message}\nNotes: {messageTendons}";
                    }
                }
                ideaLogger.LogInformation("Finish CssTda Run at " + DateTime.Now);

                return calcStatus;
            }
            catch (Exception ex)
            {
                // The cancellation prefix is mapped to CalculationCanceled, a different text from
                // the UserStoppedCalculation returned when the pre-check fails. Any exception
                // matching neither prefix is swallowed, and control falls through to the generic
                // failure after the finally block.
                if (ex.Message.StartsWith(UserMessages.UserStoppedCalculation))
                {
                    message = UserMessages.CalculationCanceled;
                    return false;
                }
                else if (ex.Message.StartsWith(UserMessages.ERR_K2_Failed))
                {
                    message = UserMessages.ERR_K2_Failed;
                    return false;
                }
            }
            finally
            {
                // Zones are disposed from last to first, and null entries are skipped; each zone
                // owns three result objects that must be released.
                if (mZones != null)
                {
                    for (int i = mZones.Count - 1; i >= 0; i--)
                    {
                        CssTdaMemberZone zone = mZones[i];
                        if (zone != null)
                        {
                            zone.AmNodeZone.Dispose();
                            zone.SectionAmResults.Dispose();
                            zone.MaterialAmResults.Dispose();
                        }
                    }
                }
            }
            // Reached only when a caught exception matched neither known message prefix.
            message = UserMessages.ERR_CalculationFailed;
            return false;
        }

        /// <summary>
        /// Writes the analysed members and, for each stage, its load cases and current and old
        /// concrete materials to the log. It does not change the model.
        /// </summary>
        private static void LogInputData(IServiceInputParam serviceInputParam, IList<IConstructionStage> stages)
        {
            // A null member list means the whole model is analysed, so "all" is logged instead of
            // names.
            if (serviceInputParam.GetMembers() != null)
            {
                ideaLogger.LogInformation("Analyzed members: " + String.Join(";", serviceInputParam.GetMembers().Select(i => i.GetName())));
            }
            else
            {
                ideaLogger.LogInformation("Analyzed members: all");
            }

            ideaLogger.LogInformation("Active stages:");
            // Stages are numbered from 1 in the log, so the first stage in the list appears as
            // "Stage 1".
            for (var i = 0; i < stages.Count; i++)
            {
                var stage = stages[i];
                ideaLogger.LogInformation(string.Format("Stage {0}. {1}, age {2} days, temperature {3} degC", i + 1, stage.GetName(), stage.GetId(), stage.GetCumulativeTemperature()));
                ideaLogger.LogInformation("Active load cases: " + string.Join(";", stage.GetLoadCases().Select(lc => lc.GetName())));
                ideaLogger.LogInformation("Active concrete material properties:");

                // An empty material list logs "- None" rather than an empty section.
                if (stage.GetMaterialSettings().GetCSSMaterials().Any())
                {
                    int j = 1;
                    foreach (IModelItem item in stage.GetMaterialSettings().GetCSSMaterials())
                    {
                        LogItem(j++, item, serviceInputParam);
                    }
                }
                else
                {
                    ideaLogger.LogInformation("- None");
                }

                ideaLogger.LogInformation("Active old concrete material properties:");

                if (stage.GetMaterialSettings().GetCSSOldMaterials().Any())
                {
                    int j = 1;
                    foreach (IModelItem item in stage.GetMaterialSettings().GetCSSOldMaterials())
                    {
                        LogItem(j++, item, serviceInputParam);
                    }
                }
                else
                {
                    ideaLogger.LogInformation("- None");
                }
            }
        }

        /// <summary>
        /// Chooses one of three log formats by the item's runtime type; c is the 1-based position
        /// within the current material list.
        /// </summary>
        private static void LogItem(int c, IModelItem item, IServiceInputParam serviceInputParam)
        {
            if (item is IPointSupportNode node)
            {
                // Point support nodes also log their spring material and its id.
                ideaLogger.LogInformation(string.Format("{0}. {1} {2}, Material: {3}, Material Block Type: {4}, Stiffness Ratio: {5}", c, item.GetName(), item.GetId(), item.GetMaterial().GetName(), Convert.ToString(node.GetSpringMaterial()), (node.GetSpringMaterial() as IModelItem).GetId()));
            }
            else if (item is ILineSupportSegment line)
            {
                // Line support segments also log the diagram and diagram type of their initial
                // strains.
                ideaLogger.LogInformation(string.Format("{0}. {1} {2}, Material: {3}, Diagram: {4}, {5}", c, item.GetName(), item.GetId(), item.GetMaterial().GetName(), Convert.ToString(line.GetinitialStrains().GetDiagram()), Convert.ToString(line.GetinitialStrains().GetDiagramType())));
            }
            else
            {
                ideaLogger.LogInformation(string.Format("{0}. {1} {2}, Material: {3}", c, item.GetName(), item.GetId(), item.GetMaterial().GetName()));
            }
        }

        private static string ToString(IPoint3D point) => $"point ({point.X}, {point.Y}, {point.Z})";


        /// <summary>
        /// Builds the mesh, with extra bound points where tendons cross 1D elements. This changes
        /// the shared analysis model setup: it sets a maximal arc segment area, and split type 2 while the mesh is built.
        /// </summary>
        private IDictionary<ISegment3D, IList<BindedPointPosition>> PrepareMesh(IServiceInputParam serviceInputParam, IDictionary<ITendon, ITendonResult> tendonResultMap)
        {
            // Works on the model's own setup object, not the clone used by Run, so the changes
            // below are seen by anything else that reads it.
            IStructuralModel structuralModel = serviceInputParam.GetStructuralModel();
            IAnalysisModelSetup analysisModelSetup = structuralModel.GetAnalysisModelSetup();

            // The split type read here is put back once the mesh is built.
            int step = analysisModelSetup.GetTessellationSplitType();
            double angle = analysisModelSetup.GetMaximumAngleBetweenSegments();

            analysisModelSetup.SetTessellationSplitType(2);
            // The area is capped at 0.1: a maximal zone length of 0.5 gives 0.1, while 0.05 stays
            // 0.05. This value is not restored afterwards.
            double maxSectionLength = Math.Min(0.1, GetMaxZoneLength(serviceInputParam));
            analysisModelSetup.SetMaximumArcSegmentArea(maxSectionLength);

            // All 1D members in storage are passed, not only those chosen for analysis, so tendons
            // crossing any member get bound points.
            List<IMember1D> members = structuralModel.GetContainerStorage().GetContainer<IMember1D>().ToList();

            // A null tendon map passes null keys; the mesher receives the map as given.
            IDictionary<IElement1D, IList<double>> additionalBindedPoints = Mesher.CreateBindedPointsFroTendons(tendonResultMap?.Keys, members, tendonResultMap);
            // The finally block puts back the split type even if mesh creation throws, so the
            // shared setup never stays at type 2.
            try
            {
                return Mesher.CreateMeshFor(serviceInputParam.GetStructuralModel(), additionalBindedPoints);
            }
            finally
            {
                analysisModelSetup.SetTessellationSplitType(step);
            }
        }

        /// <summary>
        /// Returns the first project data item, or null when the container is empty.
        /// </summary>
        private static CI.ProjectData.IProjectData GetProjectData(IContainerStorage containerStorage)
        {
            return containerStorage.GetContainer<IProjectData>().FirstOrDefault();
        }
    }
}
