using AnalysisModel;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;

using System.Windows;

using PrideZa.Diagnostics;
using CI.Geometry2D;
using Singletons;
using Point2D = SyneLin.DRDesign.Point2D;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    /// <summary>
    /// Define the SDispatcher related to the Structural Analysis Model
    /// </summary>
    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// Dictionary relates calculation cases of the AnalysisModel type to the calculation cases of the DRDesignModel.
        /// </summary>
        private IDictionary<DRCalcCase, IList<SolverLoadCase>> caseLoadCases;

        /// <summary>
        /// Lists of Support2D nodes of the BeamX element and the particualar SinglePointConstraint element.
        /// </summary>
        private IList<Tuple<Support2D, SinglePointConstraint>> supportConstraints;

        /// <summary>
        /// Defines the additional offset for the objects of the SPC representing support on the 2D model.
        /// </summary>
        const double Tolerance = 1E-3;

        /// <summary>
        /// Proper structural model corresponding to the 2D design one.
        /// </summary>
        private AnalysisModel.AnalysisModelK2 analysisModel;

        /// <summary>
        /// 2D model corresponding to the structural analysis model.
        /// </summary>
        readonly IDRModel2D model2D;

        /// <summary>
        /// structural analysis model setup
        /// </summary>
        private readonly DRDAnalysisModelSetup analysisSetup;

        /// <summary>
        /// Wall2D nonformities
        /// </summary>
        private readonly DRModel2DNonConformities nonConformities;

        /// <summary>
        /// Dictionary relates DRMaterial of the the DRDesignModel to the Isotropic material - for ULS
        /// </summary>
        private IDictionary<DRMaterial, MaterialIso> isoMaterials; 

        /// <summary>
        /// Dictionary relates DRMaterial of the the DRDesignModel to the Isotropic material - for SLS
        /// </summary>
        private IDictionary<DRMaterial, MaterialIso> materialIsoCopyMap;

        private IDictionary<MemberPart2D, MeshInputModel> memberPartValues;

        /// <summary>
        /// Dictionary relates Support2D of the the DRDesignModel to the list of Nodes of the ANalysisModel.
        /// </summary>
        private IDictionary<Support2D, IList<Node>> supportNodes;

        /// <summary>
        /// Dictionary relates SegmentLine2D of the the DRDesignModel to the Node of the AnalysisModel.
        /// </summary>
        private IDictionary<SegmentLine2D, Node> segmentNodes;

        /// <summary>
        /// Dictionary relates Point2D of the the DRDesignModel to the Node of the ANalysisModel.
        /// </summary>
        private IDictionary<Point2D, Node> pointNodes;

        private IDictionary<Point2D, PointData> pointRecords;

        /// <summary>
        /// Dictionary relates Point2D of the the DRDesignModel to the MemberPart2D of the DRDesign Model.
        /// </summary>
        private IDictionary<Point2D, IList<MemberPart2D>> pointMembers;

        /// <summary>
        /// Dictionary relates Point2D of the the DRDesignModel to the Max Point Offset.
        /// </summary>
        private IDictionary<Point2D, double> pointValues;

        private IDictionary<Point2D, IDictionary<MemberPart2D, IList<ISegment2D>>>
            pointMemberSegments;

        /// <summary>
        /// Dictinary relates Point2D of 2D Design model to the new Node of AnalysisModel.
        /// </summary>
        private IDictionary<Point2D, Node> pointNodeLookup;

        /// <summary>
        /// Dictinary relates Point2D of 2D Design model to the list of BendingEdges.
        /// </summary>
        private IDictionary<Point2D, IList<MemberPart2D>> pointMemberLists;

        /// <summary>
        /// Dictinary relates Point2D of 2D Design model to the list of IReinforcement2D
        /// </summary>
        private IDictionary<Point2D, IList<IReinforcement2D>> pointReinforcements;

        /// <summary>
        /// Dictinary relates Point2D of 2D Design model to the Thickness of adjacent Wall or BendingEdge at given Point.
        /// </summary>
        private IDictionary<Point2D, double> pointDoubleValues;

        /// <summary>
        /// Dictinary related Wall Material to Updated Wall Material
        /// </summary>
        private IDictionary<DRMaterial, DRMaterial> materialPairs;

        IDictionary<ConcreteMaterialKey, int> elementIndices;

        IDictionary<ConcreteSteelKey, int> nodeIndices;

        IDictionary<BarHookSettings, IPBush20> BushCache;

        IDictionary<IPBush20, int> bushIndices;

        IDictionary<DRMaterial, SyneLin.DRDesign.MaterialDiagram> materialDiagrams;

        IDictionary<StiffeningParameters, int> barIndicesPositive;

        IDictionary<StiffeningParameters, int> barIndicesNegative;

        /// <summary>
        /// contains neccessary nember for tension stiffening based on spacing of reinforcement and direction of crack, at Serviceability
        /// </summary>
        IDictionary<int, TensionStiffeningParameters> tensionStiffening;

        /// <summary>
        /// Nodes on path to targeted load state with relevant connections to reinforcement. Used in generation of
        /// non-linear solution for sls methods
        /// </summary>
        IList<Tuple<Node, IConcreteReinforcementBushElement, IConcreteReinforcementBondElement>> concreteReinforcementTuples;

        IDictionary<System.Windows.Point, Tuple<Node, Node>> pointLinkNodes;

        IDictionary<double, int> doubleIndices;

        IDictionary<Point2DLink, Tuple<Node, System.Windows.Vector>> linkVectors;

        CalculationTracer concreteHelper;
        CalculationTracer barRegistry;
        CalculationTracer Tracer;
        CalculationTracer bondCalculator;
        CalculationTracer resultSettings;
        CalculationTracer displacementBuilder;

        int nodeCounter;
        int activeCaseIndex;

        readonly int meshDensity;

        readonly System.Threading.CancellationTokenSource cancellationSource;

        private bool IncludeTensionStiffening;

        private System.Collections.Generic.IDictionary<int, AnalysisModel.INetReinforcement> netReinforcementById;

        private readonly PrideZa.Diagnostics.IIdeaLogger ideaLogger = PrideZa.Common.Diagnostics.LoggerFactory.GetLogger(LoggerCategories.StructuralAnalysisDispatchDRD);

        /// Initializes a new instance of the StructuralAnalysisDispatchDRD class.
        public StructuralAnalysisDispatchDRD(string workingDir, IDRModel2D modelDR2D, DRDAnalysisModelSetup analysisModelSetup, DRModel2DNonConformities nonconformities, CancellationTokenSource cancelToken, bool ethParam)
        {
            // ethParam selects the mesh density passed to BuildMemberElements: 15000 when set,
            // otherwise 5000. The same flag is not used for IncludeTensionStiffening, which is
            // derived from the setup instead.
            if (ethParam == true)
            {
                meshDensity = 15000;
            }
            else
            {
                meshDensity = 5000;
            }
            this.cancellationSource = cancelToken;
            // analysisModel is always null here because the constructor is the only writer before
            // this point, so every instance deletes the working directory recursively and creates
            // a fresh solver model in it. Any files already in workingDir are lost.
            if (analysisModel == null)
            {
                if (Directory.Exists(workingDir))
                    Directory.Delete(workingDir, true);

                analysisModel = AnalysisModel.AnalysisModelK2.GetInstance(workingDir);
            }

            this.model2D = modelDR2D;
            this.analysisSetup = analysisModelSetup;
            this.nonConformities = nonconformities;
            // This value only governs the ULS build; BuildSlsAnalysisModel forces it to false
            // before generating constructions.
            IncludeTensionStiffening = StructuralAnalysisDispatchDRDLogic.UseETH(analysisModelSetup);
        }

        internal AnalysisModelK2 SolverModel { get { return analysisModel; } }
        internal IDictionary<DRCalcCase, IList<SolverLoadCase>> LoadCaseMap { get { return caseLoadCases; } }

        internal IDRModel2D Model2D { get { return model2D; } }
        internal int ActiveCaseIndex { get { return activeCaseIndex; } }

        internal IList<Tuple<Support2D, SinglePointConstraint>> SupportConstraints { get { return supportConstraints; } }


        /// <summary>
        /// Caches and case maps are recreated on every build so that a second build on the same
        /// instance starts empty. Support constraints are exposed through SupportConstraints after
        /// a build.
        /// </summary>
        private void InitializeCollections()
        {
            InitializeCaches();
            caseLoadCases = new Dictionary<DRCalcCase, IList<SolverLoadCase>>();

            supportConstraints = new List<Tuple<Support2D, SinglePointConstraint>>();

        }

        /// <summary>
        /// create new AnalysisModel SLS for serviceability
        /// </summary>
        /// <param name="drdCalcCases"></param>
        /// <param name="slsNonlinearities"></param>
        /// <returns></returns>
        internal IAnalysisModel BuildSlsAnalysisModel(IList<DRCalcCase> drdCalcCases, IDictionary<int, IDictionary<SLSModelType, MaterialNonlinearityConcreteSLS>> slsNonlinearities)
        {
            try
            {
                // The serviceability model is always built without tension stiffening, regardless
                // of what the setup requested in the constructor.
                IncludeTensionStiffening = false;
                InitializeCollections();

                AnalysisModel.SolverAnalysisType analysisType = AnalysisModel.SolverAnalysisType.NonLinear;

                analysisModel.Analysis.SolutionStrategy.SolverAnalysisType = analysisType;
                analysisModel.Analysis.OutputResultType = AnalysisModel.SolverExportResultType.OuterIterations;
                analysisModel.Analysis.IsCrackBetweenElementsOn = false;

                // Cancellation is checked between build steps; an OperationCanceledException from
                // any of them is caught below, the model is closed and null is returned.
                ResetIfCancelled();
                ApplyModelDefaults();

                model2D.Primary.CheckNonConformities(nonConformities);

                // Only the first calc case drives the nonlinear material setup, so drdCalcCases
                // must contain at least one element; an empty list throws and ends in the generic
                // catch, which closes the model.
                ComputeSlsNonlinearities(drdCalcCases[0], SLSModelType.LongShort, slsNonlinearities);

                IDictionary<MemberPart2D, double> memberPartLengths;
                IDictionary<MemberPart2D, int> memberPartCounts;
                // The first argument is the inverse of the mesh size, e.g. MeshSize 0.25 gives 4.
                BuildMemberElements(1d / analysisSetup.MeshSize, out memberPartLengths, out memberPartCounts, meshDensity, false, false);

                ProcessCalcCase(drdCalcCases);

                GenerateReinforcementElements(false);
                ResetIfCancelled();

                GenerateSupports();
                ResetIfCancelled();

                // The final flag differs from the ULS build (false here, true there).
                GenerateDRDAnalysisModelConstructions(drdCalcCases[0], IncludeTensionStiffening, false);
                GenerateBondElements(false);
                ResetIfCancelled();

                // Loads and prestress are generated only after the structural analysis is
                // dispatched, so they are added to the model produced by the preceding steps.
                DispatchStructuralAnalysis();

                GenerateDrdLoads(drdCalcCases, true, caseLoadCases);
                ResetIfCancelled();

                GeneratePrestress(null, false, false);
                ResetIfCancelled();

                DRCalcCase calcCase = drdCalcCases[0];

                //reset the wall material to original
                foreach (KeyValuePair<DRMaterial, DRMaterial> matPair in materialPairs)
                {
                    DRMaterial updatedMat = matPair.Key;
                    MaterialDiagramConcreteSLS diagram = calcCase.MaterialDiagrams.OfType<MaterialDiagramConcreteSLS>().FirstOrDefault(d => d == updatedMat.MaterialDiagramServiceability);
                    if (diagram != null)
                        calcCase.MaterialDiagrams.Remove(diagram);

                    foreach (Wall2D ws in Model2D.Primary.Walls.OfType<Wall2D>().Where(w => w.WallSelectedMatFromMatCS == updatedMat))
                        ws.WallSelectedMatFromMatCS = matPair.Value;
                }

                // Clearing prevents a later build from restoring the same pairs again.
                materialPairs.Clear();
                ResetIfCancelled();

                // The temporary copy is made only after all generation succeeded; on any failure
                // no copy is created.
                analysisModel.CreateTemporaryCopy();
            }
            catch (System.OperationCanceledException e)
            {
                ideaLogger.LogInformation(SyneLin.DRDesignCalculator.Properties.Resources.m353, e);

                // The model is closed and dropped so the returned null is the only result; later
                // calls on this instance will find analysisModel null.
                if (analysisModel != null)
                {
                    analysisModel.Dispose();
                    analysisModel = null;
                }

                return null;
            }
            catch (Exception e)
            {
                ideaLogger.LogError("Structural Analyisis \r\n", e);

                if (analysisModel != null)
                {
                    analysisModel.Dispose();
                    analysisModel = null;
                }

                //break out
                var helpcan = cancellationSource?.Token ?? CancellationToken.None;
                helpcan.ThrowIfCancellationRequested();

                return null;
            }
            return analysisModel;
        }

        /// <summary>
        /// Create new AnalysisModel ULS for resistance
        /// </summary>
        /// <param name="drdCalcCases"></param>
        /// <returns></returns>
        internal IAnalysisModel BuildLinearAnalysisModel(IList<DRCalcCase> drdCalcCases)
        {
            try
            {
                InitializeCollections();

                // Despite the method name the solver is set to nonlinear analysis, matching the
                // serviceability build.
                AnalysisModel.SolverAnalysisType analysisType = AnalysisModel.SolverAnalysisType.NonLinear;

                analysisModel.Analysis.SolutionStrategy.SolverAnalysisType = analysisType;
                analysisModel.Analysis.OutputResultType = AnalysisModel.SolverExportResultType.OuterIterations;
                analysisModel.Analysis.IsCrackBetweenElementsOn = false;

                ResetIfCancelled();
                ApplyModelDefaults();

                model2D.Primary.CheckNonConformities(nonConformities);

                // Only the first calc case is used to generate the model, so an empty list fails
                // into the generic catch.
                GenerateAnalysisModel(drdCalcCases[0]);

                IDictionary<MemberPart2D, double> memberPartLengths;
                IDictionary<MemberPart2D, int> memberPartCounts;
                BuildMemberElements(1d / analysisSetup.MeshSize, out memberPartLengths, out memberPartCounts, meshDensity, false, false);

                // Concrete nonlinearity uses the member part lengths produced by the meshing step,
                // so it must run after BuildMemberElements.
                ApplyConcreteNonlinearity(memberPartLengths);

                ProcessCalcCase(drdCalcCases);

                // True here and false in the serviceability build selects the ULS variant of
                // reinforcement generation.
                GenerateReinforcementElements(true);
                ResetIfCancelled();

                GenerateSupports();
                ResetIfCancelled();

                GenerateDRDAnalysisModelConstructions(drdCalcCases[0], IncludeTensionStiffening, true);
                GenerateBondElements(false);
                ResetIfCancelled();

                DispatchStructuralAnalysis();

                GenerateDrdLoads(drdCalcCases, false, caseLoadCases);
                ResetIfCancelled();

                GeneratePrestress(null, false, false);
                ResetIfCancelled();

                DRCalcCase dRCalcCaseEvenAreaForceTemperature = drdCalcCases[0];

                //reset the wall material to original
                foreach (KeyValuePair<DRMaterial, DRMaterial> matPair in materialPairs)
                {
                    DRMaterial updatedMat = matPair.Key;
                    MaterialDiagramConcreteULS diagram = dRCalcCaseEvenAreaForceTemperature.MaterialDiagrams.OfType<MaterialDiagramConcreteULS>().FirstOrDefault(d => d == updatedMat.MaterialDiagramUltimate);
                    if (diagram != null)
                        dRCalcCaseEvenAreaForceTemperature.MaterialDiagrams.Remove(diagram);

                    foreach (Wall2D ws in Model2D.Primary.Walls.OfType<Wall2D>().Where(w => w.WallSelectedMatFromMatCS == updatedMat))
                        ws.WallSelectedMatFromMatCS = matPair.Value;
                }

                materialPairs.Clear();
                ResetIfCancelled();

                analysisModel.CreateTemporaryCopy();
            }
            catch (System.OperationCanceledException)
            {
                if (analysisModel != null)
                {
                    analysisModel.Dispose();
                    analysisModel = null;
                }

                return null;
            }
            catch (Exception e)
            {
                ideaLogger.LogError(SyneLin.DRDesignCalculator.Properties.Resources.m355, e);

                if (analysisModel != null)
                {
                    analysisModel.Dispose();
                    analysisModel = null;
                }

                //break out
                var helpcan = cancellationSource?.Token ?? CancellationToken.None;
                helpcan.ThrowIfCancellationRequested();

                return null;
            }
            return analysisModel;
        }
        
    }
       
}
