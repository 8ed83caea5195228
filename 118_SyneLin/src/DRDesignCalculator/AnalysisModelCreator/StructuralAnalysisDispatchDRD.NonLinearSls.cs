/*
 * Builds a nonlinear serviceability analysis model for one calc case and returns it for a solver.
 * GenerateNonLinearSLS recreates the per-build caches, sets the solver options, then builds
 * members, nonconformities, supports, loads, load cases, combinations, restraints and concrete
 * materials in a fixed order before finalizing the model. Between steps ResetIfCancelled checks
 * the cancellation source, disposing the model and throwing when cancellation is requested. The
 * catch disposes the model on failure and rethrows only cancellation, so other errors yield a null
 * result. Two static helpers convert the three SLS subcase types to the indices 1 to 3 and back.
 */
using IAnalysisModel = AnalysisModel.IAnalysisModel;
using System.Collections.Generic;
using SyneLin.DRDesign;
using System.Linq;
using System;
using AnalysisModel;
using Singletons;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
	public partial class StructuralAnalysisDispatchDRD
	{
		/// <summary>
		/// generates <c>IAnalysisModel</c> to be computed by <c>ISolver</c>
		/// </summary>
		/// <param name="calcCase"></param>
		/// <param name="modelType"></param>
		/// <returns>the generated <c>IAnalysisModel</c>, or null when the generation failed</returns>
		public IAnalysisModel GenerateNonLinearSLS(DRCalcCase calcCase, SLSModelType modelType)
		{
			try
			{
				// Tension stiffening is off for this whole build, so the processLoads call below
				// receives false; the finally block restores it from analysisSetup on every exit
				// path, including exceptions.
				IncludeTensionStiffening = false;

				// Must run first, because every later step fills the dictionaries and counters it
				// recreates and it also clears analysisModel.
				InitializeCaches();

				analysisModel.AnalysisType = SolverAnalysisType.NonLinear;
				analysisModel.EnableStrainSoftening = false;
				analysisModel.ExportResultType = SolverExportResultType.AllResults;

				//stop to continue if cancellation is requested
				ResetIfCancelled();
				ApplyModelDefaults();

				//process Calc Case
				ComputeSlsNonlinearities(calcCase, modelType, null);

				IDictionary<SyneLin.DRDesign.MemberPart2D, double> horizRotationAxisRestraintValueAtMemberPartMap;
				IDictionary<SyneLin.DRDesign.MemberPart2D, int> memberPart_vs_extrusionIdMap;
				// The first argument is the reciprocal of the integration point count, e.g. 4
				// points give 0.25.
				BuildMemberElements(1d / analysisSetup.NumIntegrationPoints,
					out horizRotationAxisRestraintValueAtMemberPartMap,
					out memberPart_vs_extrusionIdMap,
					meshDensity,
					false, false);

				ProcessCalcCase(calcCase);
				processNonconformities(false);
				ResetIfCancelled();
				processSupports();
				ResetIfCancelled();
				processLoads(calcCase, IncludeTensionStiffening, false);
				setCrackWidthAndConcreteStressPerLoadCase(false);
				ResetIfCancelled();
				// The analysis is dispatched before the load cases and combinations are added, so
				// those later steps work on the dispatched model.
				DispatchStructuralAnalysis();

				IList<int> slsLoadCaseModelIdList;
				IDictionary<SyneLin.DRDesign.SubCaseType, SolverLoadCase> lc_by_SubCaseType_Map;
				// Yields the model ids of the SLS load cases and a map from subcase type to solver
				// load case; both feed the combinations, the horizontal restraints and the
				// concrete material step below.
				processLoadCases(calcCase, true, out slsLoadCaseModelIdList,
					out lc_by_SubCaseType_Map, null);

				addNonlinCombinations(calcCase, lc_by_SubCaseType_Map);
				ResetIfCancelled();
				restraintHorizontalMembers(slsLoadCaseModelIdList, false, false);
				ResetIfCancelled();

				// For each material pair, the SLS concrete diagram of the key material is removed
				// from the calc case and walls using the key material are switched to the value
				// material.
				foreach(var pair in materialPairs)
				{
					var concreteDiagram = calcCase.MaterialsDiagrams.OfType<SyneLin.DRDesign.MaterialDiagramConcreteSLS>().FirstOrDefault(d => d.MaterialId == pair.Key.Id);
					if(concreteDiagram != null)
					{
						calcCase.MaterialsDiagrams.Remove(concreteDiagram);
					}

					foreach (var wall in model2D.Geometry.Points.OfType<SyneLin.DRDesign.Wall2D>().Where(w => w.Material == pair.Key))
					{
						wall.Material = pair.Value;
					}
				}
				// Clearing the pairs keeps a later generation from applying the same swaps again.
				materialPairs.Clear();
				ResetIfCancelled();

				// Concrete materials are processed only for the subcase types that received a load
				// case.
				processConcreteMaterialsAndControls(lc_by_SubCaseType_Map.Keys.ToList(), false, analysisModel, analysisSetup);

				analysisModel.ReleaseUnusedData();
				analysisModel.UpdateModel();
			}
			catch (Exception)
			{
				if (analysisModel != null)
				{
					analysisModel.Dispose();
					analysisModel = null;
				}

				// Without a cancellation source the token is None and does not throw, so a
				// non-cancellation failure falls through and the method returns null.
				var tokenCopy = cancellationSource?.Token ?? System.Threading.CancellationToken.None;
				tokenCopy.ThrowIfCancellationRequested();
			}
			finally
			{
				IncludeTensionStiffening = analysisSetup.IPrimaryBushAsEccentricity;
			}

			return analysisModel;
		}

		/// <summary>
		/// Throws OperationCanceledException after disposing the model; the outer catch then sees a
		/// null model, skips disposal and throws cancellation again from the same source.
		/// </summary>
		private void ResetIfCancelled()
		{
			if (cancellationSource != null)
			{
				if (cancellationSource.IsCancellationRequested)
				{
					analysisModel.Dispose();
					analysisModel = null;

					var tokenCopy = cancellationSource.Token;
					tokenCopy.ThrowIfCancellationRequested();
				}
			}
		}

		/// <summary>
		/// Replaces every lookup and tracer with a fresh instance so nothing from a previous
		/// generation carries over; dictionaries keyed by composite types get their matching
		/// comparers so equal-valued keys share one entry.
		/// </summary>
		private void InitializeCaches()
		{
			ideaLogger.LogDebug(DebugMessages.InitTime(), null);

			var dispatch_StructuralModelPreProcessor = nonConformities;
			dispatch_StructuralModelPreProcessor?.PreProcessNonConformities();

			analysisModel.Clear();

			isoMaterials = new Dictionary<SyneLin.DRDesign.DRMaterial, MaterialIso>();
			materialIsoCopyMap = new Dictionary<SyneLin.DRDesign.DRMaterial, MaterialIso>();
			memberPartValues = new Dictionary<SyneLin.DRDesign.MemberPart2D, MeshInputModel>();

			supportNodes = new Dictionary<SyneLin.DRDesign.Support2D, IList<AnalysisModel.Node>>();
			segmentNodes = new Dictionary<SyneLin.DRDesign.SegmentLine2D, AnalysisModel.Node>();
			pointNodes = new Dictionary<SyneLin.DRDesign.Point2D, AnalysisModel.Node>();
			pointMembers = new Dictionary<SyneLin.DRDesign.Point2D, IList<SyneLin.DRDesign.MemberPart2D>>();
			pointValues = new Dictionary<SyneLin.DRDesign.Point2D, double>();
			pointMemberSegments = new Dictionary<SyneLin.DRDesign.Point2D, IDictionary<SyneLin.DRDesign.MemberPart2D, IList<CI.Geometry2D.ISegment2D>>>();
			pointRecords = new Dictionary<SyneLin.DRDesign.Point2D, PointData>();
			pointNodeLookup = new Dictionary<SyneLin.DRDesign.Point2D, AnalysisModel.Node>();
			pointMemberLists = new Dictionary<SyneLin.DRDesign.Point2D, IList<SyneLin.DRDesign.MemberPart2D>>();
			pointReinforcements = new Dictionary<SyneLin.DRDesign.Point2D, IList<SyneLin.DRDesign.IReinforcement2D>>();
			pointDoubleValues = new Dictionary<SyneLin.DRDesign.Point2D, double>();
			materialPairs = new Dictionary<SyneLin.DRDesign.DRMaterial, SyneLin.DRDesign.DRMaterial>();

			elementIndices = new Dictionary<ConcreteMaterialKey, int>(new ConcreteMaterialKey.ConcreteMaterialKeyComparer());
			nodeIndices = new Dictionary<ConcreteSteelKey, int>(new ConcreteSteelKey.ConcreteSteelKeyComparer());
			BushCache = new Dictionary<BarHookSettings, AnalysisModel.IPBush20>(new BarHookSettings.BarHookSettingsComparer());
			bushIndices = new Dictionary<AnalysisModel.IPBush20, int>(new PBush20Comparer());

			materialDiagrams = new Dictionary<SyneLin.DRDesign.DRMaterial, SyneLin.DRDesign.MaterialDiagram>();
			barIndicesPositive = new Dictionary<StiffeningParameters, int>(new StiffeningParameters.StiffeningParametersComparer(true));
			barIndicesNegative = new Dictionary<StiffeningParameters, int>(new StiffeningParameters.StiffeningParametersComparer(false));
			tensionStiffening = new Dictionary<int, TensionStiffeningParameters>();
			concreteReinforcementTuples = new List<Tuple<AnalysisModel.Node, AnalysisModel.IConcreteReinforcementBushElement, AnalysisModel.IConcreteReinforcementBondElement>>();

			pointLinkNodes = new Dictionary<System.Windows.Point, Tuple<AnalysisModel.Node, AnalysisModel.Node>>();
			// Double keys within Tolerance of each other count as equal, so nearly identical
			// values map to one index.
			GALVENO.DoubleEqualityComparer tolerance_comparer = new GALVENO.DoubleEqualityComparer();
			tolerance_comparer.Tolerance = Tolerance;
			doubleIndices = new Dictionary<double, int>(tolerance_comparer);
			linkVectors = new Dictionary<SyneLin.DRDesign.Point2DLink, Tuple<AnalysisModel.Node, System.Windows.Vector>>();
			netReinforcementById = new Dictionary<int, AnalysisModel.INetReinforcement>();

			concreteHelper = new CalculationTracer();
			barRegistry = new CalculationTracer();
			Tracer = new CalculationTracer();
			bondCalculator = new CalculationTracer();
			resultSettings = new CalculationTracer();
			displacementBuilder = new CalculationTracer();

			//setting initial value is important
			nodeCounter = 0;
			activeCaseIndex = 0;
			analysisModel.Clear();

			this.caseLoadCases = null;
			this.supportConstraints = null;
		}

		/// <summary>
		/// SLS_SHORT maps to 1, SLS_FREQUENT to 2 and SLS_PERMANENT to 3; any other subcase type
		/// throws.
		/// </summary>
		private static int SubCaseTypeToIndex(SyneLin.DRDesign.SubCaseType scheduleCaseType)
		{
			switch (scheduleCaseType)
			{
				case SyneLin.DRDesign.SubCaseType.SLS_SHORT: 
					return 1;
				case SyneLin.DRDesign.SubCaseType.SLS_FREQUENT: 
					return 2;
				case SyneLin.DRDesign.SubCaseType.SLS_PERMANENT:
					return 3;
				default: throw new System.Exception("Xsec not implemented");
			}
		}

		/// <summary>
		/// Inverse of SubCaseTypeToIndex, so SLS_FREQUENT gives 2 and 2 gives SLS_FREQUENT; values
		/// other than 1, 2 and 3 throw.
		/// </summary>
		internal static SyneLin.DRDesign.SubCaseType IndexToSubCaseType(int subCaseIntVal)
		{
            switch (subCaseIntVal)
            {
                case 1:
                    return SyneLin.DRDesign.SubCaseType.SLS_SHORT;
                case 2:
                    return SyneLin.DRDesign.SubCaseType.SLS_FREQUENT;
                case 3:
                    return SyneLin.DRDesign.SubCaseType.SLS_PERMANENT;
                default: throw new System.Exception("Xsec not implemented");
            }
        }

		/// <summary>
		/// Copies the iteration and load step counts from analysisSetup; the sub-iteration count
		/// also takes the NumberOfIterations value, and the relaxation factor is fixed at 0.5.
		/// </summary>
		private void ApplyModelDefaults()
		{
			analysisModel.SolverSettings.NumberOfIterations = analysisSetup.NumberOfIterations;
			analysisModel.SolverSettings.NumberOfLoadSteps = analysisSetup.NumberOfLoadSteps;
			analysisModel.SolverSettings.NumberOfSubIterations = analysisSetup.NumberOfIterations;
			analysisModel.SolverSettings.RelaxationFactor = 0.5;
		}
    }
}
