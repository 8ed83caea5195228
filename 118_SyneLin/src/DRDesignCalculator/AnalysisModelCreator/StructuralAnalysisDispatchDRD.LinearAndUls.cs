/*
 * Builds a solver analysis model from the 2D structure model for three kinds of run: topology
 * optimization over ultimate calc cases, a linear run over linear calc cases, and a nonlinear ULS
 * run for one calc case. Each generator uses the same sequence. It initializes caches, sets the
 * solver type and export flags on the shared analysisModel, applies defaults and records
 * non-conformities. It then builds member elements, loads, solver load cases and combinations,
 * dispatches the analysis and stamps origin info and history. On an exception the model is
 * disposed and set to null, and null is returned unless cancellation was requested. The ULS run
 * also puts wall materials listed in materialPairs back and drops their ULS concrete diagrams.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// Returns null when no calc case is of ultimate type; otherwise returns the finished
        /// model, or null if any step throws without cancellation.
        /// </summary>
        public IAnalysisModel GenerateTopoNonlinearOptimization()
        {
            try
            {
                InitializeCaches();
                analysisModel.SolverAnalysisType = AnalysisModel.SolverAnalysisType.TopologyOptimization;
                analysisModel.ExportRebars = false;
                ApplyModelDefaults();
                model2D.Structure.CheckNonConformities(nonConformities);
                IList<DRCalcCase> originalCases = model2D.GetAllCalcCases();
                // Only ultimate cases take part, so an empty result ends the method before
                // materials are processed.
                List<DRCalcCase> calcCases = originalCases.Where(x => x.IsCalcCaseTypeUltimate(model2D)).ToList();
                if (calcCases == null || calcCases.Count() == 0)
                {
                    return null;
                }
                ProcessMaterials();
                // The count is read before elements and load groups are built, and it is passed to
                // the reduction-factor step at the end.
                int NotConvertedLoads = GetPermutationCount();
                IDictionary<MemberPart2D, double> elasticMaterialMap0;
                IDictionary<MemberPart2D, int> elasticMaterialMap;

                // The first argument is the inverse of the minimum crack width: a width of 0.2
                // gives 5.0. The double-valued map feeds the design load groups, and both maps
                // feed the reduction factors.
                BuildMemberElements(1.0 / analysisSetup.MinCrackWidth, out elasticMaterialMap0, out elasticMaterialMap, meshDensity, true, false);

                ProcessCalcCases(calcCases);
                // Passes false here, while the nonlinear ULS run passes true.
                CreateLoadGroups(false);
                CreateDesignLoadGroups(elasticMaterialMap0);
                CreateSolverLoadCases(true);
                CreateLoadCombinations();
                DispatchStructuralAnalysis();
                CreateNationalCodeSpecifics(calcCases, true);
                // Shear capacity is exported for the Id of every selected ultimate case.
                ExportShearCapacityResults(calcCases.ConvertAll(x => x.Id), true, true);
                CreateReductionFactorsForElasticBackgroundSolution(elasticMaterialMap, elasticMaterialMap0, NotConvertedLoads);

                // Origin info and history are written only when every earlier step has succeeded.
                AnalysisModel.OriginInfo.Set(analysisModel);
                AnalysisModel.LoggingModelKeeper.WriteHistory(analysisModel);
            }
            catch (Exception)
            {
                // Disposes the partly built model so that a failed run returns null instead of a
                // half-filled model.
                if (analysisModel != null)
                {
                    analysisModel.Dispose();
                    analysisModel = null;
                }

                // A null source falls back to CancellationToken.None, which never throws. The
                // exception is then swallowed and the method returns null. A requested
                // cancellation is rethrown as OperationCanceledException.
                var cancellationToken = cancellationSource?.Token ?? System.Threading.CancellationToken.None;
                cancellationToken.ThrowIfCancellationRequested();
            }

            return analysisModel;
        }

        /// <summary>
        /// Runs the same pipeline as the topology variant over linear calc cases, with the ELS
        /// solver type and no reduction-factor step.
        /// </summary>
        public IAnalysisModel GenerateLinear()
        {
            List<DRCalcCase> calcCases;

            IDictionary<MemberPart2D, double> elasticMaterialMap;
            IDictionary<MemberPart2D, int> elasticMaterialMapCCaseId;
            IList<int> calcCaeseWithShear;
            bool withAllPermutations = false;

            try
            {
                InitializeCaches();
                analysisModel.SolverAnalysisType = AnalysisModel.SolverAnalysisType.ELS;
                analysisModel.ExportRebars = false;
                ApplyModelDefaults();
                model2D.Structure.CheckNonConformities(nonConformities);
                IList<DRCalcCase> originalCases = model2D.GetAllCalcCases();

                calcCases = originalCases.Where(x => x.IsCalcCaseTypeLinear(model2D)).ToList();

                if (calcCases == null || calcCases.Count() == 0)
                {
                    return null;
                }
                ProcessMaterials();

                BuildMemberElements(1.0 / analysisSetup.MinCrackWidth, out elasticMaterialMap, out elasticMaterialMapCCaseId, meshDensity, true, false);
                ProcessCalcCases(calcCases);
                CreateLoadGroups(withAllPermutations);
                CreateDesignLoadGroups(elasticMaterialMap);
                CreateSolverLoadCases(true);
                CreateLoadCombinations();
                DispatchStructuralAnalysis();
                CreateNationalCodeSpecifics(calcCases, false);

                // Starts from the Ids of all linear cases, which are then extended for cyclic
                // ones.
                calcCaeseWithShear = calcCases.ConvertAll(x => x.Id);

                foreach (var ec in calcCases)
                {
                    // Each cyclic case contributes a second Id offset by 65536: case 7 adds 65543,
                    // so both 7 and 65543 reach the national-code step.
                    if (ec.CombinationType == CombinationType.Cyclic)
                    {
                        int cyclicId = ec.Id + 65536;
                        calcCaeseWithShear.Add(cyclicId);
                    }
                }

                CreateNationalCodeSpecificFull(calcCaeseWithShear, true, false);

                AnalysisModel.OriginInfo.Set(analysisModel);
                AnalysisModel.LoggingModelKeeper.WriteHistory(analysisModel);
            }
            catch (Exception)
            {
                if (analysisModel != null)
                {
                    analysisModel.Dispose();
                    analysisModel = null;
                }

                var cancellationToken = cancellationSource?.Token ?? System.Threading.CancellationToken.None;
                cancellationToken.ThrowIfCancellationRequested();
            }

            return analysisModel;
        }

        /// <summary>
        /// Builds a model for one calc case only; results are exported from nodes.
        /// </summary>
        public IAnalysisModel GenerateNonLinearULS(DRCalcCase calcCase)
        {
            try
            {
                InitializeCaches();
                analysisModel.SolverAnalysisType = AnalysisModel.SolverAnalysisType.NLN_ULS;
                analysisModel.ExportResultType = AnalysisModel.SolverExportResultType.FromNodes;
                analysisModel.ExportRebars = false;
                ResetIfCancelled();
                ApplyModelDefaults();

                model2D.Structure.CheckNonConformities(nonConformities);
                // Load cases for this calc case are created before any element exists.
                CreateLoadCases(calcCase);

                IDictionary<MemberPart2D, double> elasticMaterialMap;
                IDictionary<MemberPart2D, int> elasticMaterialMapCCaseId;

                // Passes false as the fifth argument, where the linear and topology runs pass
                // true.
                BuildMemberElements(1.0 / analysisSetup.MinCrackWidth, out elasticMaterialMap, out elasticMaterialMapCCaseId, meshDensity, false, false);
                // The double-valued material map from element building drives the concrete
                // nonlinearity.
                ApplyConcreteNonlinearity(elasticMaterialMap);
                ProcessCalcCase(calcCase);
                CreateLoadGroups(true);
                ResetIfCancelled();
                CreateLoadCombinations();
                ResetIfCancelled();

                // The case-specific solver load case is created before the general ones, with
                // tension stiffening as configured.
                CreateSolverLoadCase(calcCase, IncludeTensionStiffening, true);
                CreateSolverLoadCases(false);
                ResetIfCancelled();
                DispatchStructuralAnalysis();

                IList<int> calcCaseIds;
                IDictionary<SubCaseType, SolverLoadCase> subCaseLoadCases;
                // Fills the calc-case Ids used by the national-code step and the sub-case load
                // cases used for design groups, tendons and export.
                CreateSubCaseLoadCases(calcCase, false, out calcCaseIds, out subCaseLoadCases, null);
                CreateDesignLoadGroups2(calcCase, subCaseLoadCases);
                ResetIfCancelled();

                // Tendon elements are built only for nonlinear cases or cases that have tendons.
                if (calcCase.CalcCaseType == CalcCaseType.Nonlinear || HasTendons(calcCase))
                {
                    SolverLoadCase sc;
                    // Non-cyclic cases take the first dictionary entry, and First throws if there
                    // is none. Cyclic cases need a Full entry, and the indexer throws if it is
                    // absent; either throw leads to the catch path.
                    if (calcCase.CalcCaseType != CalcCaseType.Cyclic)
                    {
                        var scp = subCaseLoadCases.First();
                        sc = scp.Value;
                    }
                    else
                    {
                        sc = subCaseLoadCases[SubCaseType.Full];
                    }

                    BuildTendonElements(calcCase, IncludeTensionStiffening, true, sc);
                }

                CreateNationalCodeSpecificFull(calcCaseIds, false, false);
                ResetIfCancelled();

                // Each recorded wall material is put back: the ULS concrete diagram for the key
                // material is removed from the calc case, and walls with that material get the
                // paired value.
                foreach (var _mdWall in materialPairs)
                {
                    var material = _mdWall.Key;
                    var concreteDiagram = calcCase.MaterialDiagrams.OfType<MaterialDiagramConcreteULS>().FirstOrDefault(d => d.Material == material);
                    if (concreteDiagram != null)
                    {
                        calcCase.MaterialDiagrams.Remove(concreteDiagram);
                    }

                    foreach (var wall in model2D.Structure.GetWall2DsAll().OfType<Wall2D>().Where(w => w.Material == material))
                    {
                        wall.Material = _mdWall.Value;
                    }
                }
                // Clearing here leaves the finally loop nothing to do after a successful run.
                materialPairs.Clear();
                ResetIfCancelled();

                // Results are exported for every sub-case type that received a load case.
                ExportSubCaseResults(subCaseLoadCases.Keys.ToList(), true, analysisModel, analysisSetup);

                AnalysisModel.OriginInfo.Set(analysisModel);
                AnalysisModel.LoggingModelKeeper.WriteHistory(analysisModel);
            }
            catch (Exception)
            {
                if (analysisModel != null)
                {
                    analysisModel.Dispose();
                    analysisModel = null;
                }

                var cancellationToken = cancellationSource?.Token ?? System.Threading.CancellationToken.None;
                cancellationToken.ThrowIfCancellationRequested();
            }
            finally
            {
                // Pairs still recorded when a stage did not complete are undone the same way.
                foreach (var _mdWall in materialPairs)
                {
                    var material = _mdWall.Key;
                    var concreteDiagram = calcCase.MaterialDiagrams.OfType<MaterialDiagramConcreteULS>().FirstOrDefault(d => d.Material == material);
                    if (concreteDiagram != null)
                    {
                        calcCase.MaterialDiagrams.Remove(concreteDiagram);
                    }

                    foreach (var wall in model2D.Structure.GetWall2DsAll().OfType<Wall2D>().Where(w => w.Material == material))
                    {
                        wall.Material = _mdWall.Value;
                    }
                }
                // Clearing keeps pairs from one call from being applied again in the next.
                materialPairs.Clear();
            }

            return analysisModel;
        }

        /// <summary>
        /// Fills collapse rotation hinge variants, then returns either null with an empty map or
        /// the distinct reinforcement for the prepared shear zones.
        /// </summary>
        private IDictionary<int, IList<IReinforcement2D>> EnumReinforcement2Ds_CollapseRotationHinges(out IDictionary<int, int> map_SegmentationObject_ID_Ctr_2_memberID)
        {
            model2D.FillCollapseRotationHingesVariants(analysisModel, nonConformities);

            IList<Tuple<IShearZone, IShearZone>> dummyStuffActuallyJustRedundancy;
            // When the hinge Ids are filled, the variants are updated and all shear zones are
            // cleared. The method then returns null, leaving the map empty but non-null.
            if (analysisModel.FillCollapseRotationHingeIdsBySlaveShearZone(out dummyStuffActuallyJustRedundancy))
            {
                dummyStuffActuallyJustRedundancy.UpdateCollapseRotationHingesAnalysisVariants(model2D, nonConformities);

                analysisModel.ShearZones.Clear();

                map_SegmentationObject_ID_Ctr_2_memberID = new Dictionary<int, int>();
                return null;
            }

            // The segmentation builder precision is set before any reinforcement is exported, so
            // both exports use it.
            analysisModel.SetReinforcementSegmentationBuilderPrecision(1.0, Tolerance);

            var reinforcement2DOld = model2D.ExportReinforcement2DsDistinct(analysisModel.ShearZones, false);

            // Fills the map from segmentation object Ids to member Ids and returns the shear zones
            // used for the final export.
            IList<IShearZone> shearZones = model2D.PrepareForExportAllShearZones(analysisModel.ShearZones, nonConformities, out map_SegmentationObject_ID_Ctr_2_memberID);

            return model2D.ExportReinforcement2DsDistinct(shearZones, true);
        }
    }
}
