/*
 * Builds solver models for optimization runs from the calculation cases flagged IsOptimization,
 * and also writes back or releases per-case stress buffers. The area variant switches to physical
 * nonlinear analysis with tension stiffening off for the run. It constrains the mesh nodes of
 * meshed, non-universal walls that lie on the outline of the union of all walls, then solves and
 * calculates each case. The topology variant follows a similar order with doubled mesh density and
 * element factor, and applies member values. Both dispose the model and null it on any exception,
 * rethrowing only when cancellation was requested, so other failures return null.
 */
using AnalysisModel;
using GALVENO;
using CI.Geometry2D;
using SyneLin.DRDesign;
using SyneLin.DRDesign.Nonconformity;
using Singletons;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows;

namespace SyneLin.DRDesignCalculator.AnalysisModelCreator
{
    /// <summary>
    /// class that understand DRD and Analysis Model
    /// </summary>
    public partial class StructuralAnalysisDispatchDRD
    {
        /// <summary>
        /// For each case, fetches the combination's solver load cases through
        /// findLoadCasesForDrdCalcCaseRemovedBuffer, discarding the first output, and hands them to
        /// the single-case overload.
        /// </summary>
        private void PutStressBufferBackToNodes(IList<DRCalcCase> calccases, bool isResultsOnStress, IDictionary<DRCalcCase, IList<SolverLoadCase>> dirtyExpand)
        {
            foreach (DRCalcCase calcCase in calccases)
            {
                IDictionary<SubCaseType, SolverLoadCase> combCaseComb;
                findLoadCasesForDrdCalcCaseRemovedBuffer(calcCase, isResultsOnStress, out _, out combCaseComb, dirtyExpand);
                PutStressBufferBackToNodes(calcCase, combCaseComb);
            }
        }

        /// <summary>
        /// Releases the stress buffer of each case's combination case.
        /// </summary>
        private void DisposeStressBuffer(IList<DRCalcCase> calccases)
        {
            foreach (DRCalcCase calcCase in calccases)
            {
                disposeStressBuffer(calcCase.CombinationCase);
            }
        }

        /// <summary>
        /// return modified model for area optimization computation
        /// </summary>
        /// <returns>AnalysisModel</returns>
        public IAnalysisModel GenerateAreaOptimization()
        {
            MeshInputModel meshInput = null;
            Point pointCenter = default;
            double shortfallRatio = 0;
            var drdCalcCasesOptimization = model2D.CalculationCases.Where(m => m.IsOptimization).ToList();
            // With no optimization cases, the model is returned as it is, before any cache or
            // solver setting is changed.
            if (drdCalcCasesOptimization == null || drdCalcCasesOptimization.Count() <= 0)
            {
                return analysisModel;
            }
            // Saved so the finally block restores it on every exit path, including the early
            // return on nonconformity errors and caught exceptions.
            bool previousTensionStiffening = IncludeTensionStiffening;
            try
            {
                IncludeTensionStiffening = false;
                InitializeCaches();

                analysisModel.SetAnalysisType(SolverAnalysisType.PhysicalNonLinear);
                analysisModel.SetExportResultFemType(SolverExportResultType.LoadQuad4);
                analysisModel.CreateRigidNodeLinks(false);

                ResetIfCancelled();
                ApplyModelDefaults();
                LoadMemberInfo();

                // The element factor is the reciprocal of the safety factor: a safety factor of
                // 1.5 gives about 0.667.
                BuildMemberElements(1.0 / analysisSetup.SafetyFactor, out _, out _, meshDensity, false, false);

                var wallsList = model2D.Model.Members.OfType<Wall2D>().Select<Wall2D, IRegion2D>(m => m.GetAbsComposedArea());
                // The outline of this union is the boundary that constrained nodes must lie on.
                IRegion2D wallsRegion = Calc2DLib.Union(wallsList, true, null, null);
                var rect = wallsRegion.Outline.GetBoundingRect();
                // The displacement is a tenth of the bounding box diagonal: a 30 by 40 box has a
                // diagonal of 50, giving 5.
                var extendSize = new Vector(rect.Width, rect.Height).Length * 0.1;
                // A set, so a node matched by several segments or shared by several walls is added
                // only once.
                var nodesToAdd = new HashSet<int>();
                int edge = 0;

                while (edge < wallsRegion.Outline.Segments.Count)
                {
                    var tmpSegment = wallsRegion.Outline.Segments[edge];
                    // A segment's start is the outline start point for the first segment and
                    // otherwise the previous segment's end point.
                    Point tmpStartPoint = (Point)(edge == 0 ? wallsRegion.Outline.StartPoint : wallsRegion.Outline.Segments[edge - 1].EndPoint);

                    foreach (var member2d in model2D.Model.Members.OfType<Wall2D>())
                    {
                        if (member2d.IsUniversal())
                        {
                            continue;
                        }

                        // Walls without an entry in memberPartValues contribute no nodes; only
                        // nodes on the wall's own outline are tested.
                        if (memberPartValues.TryGetValue(member2d, out meshInput))
                        {
                            foreach (var node in meshInput.Mesh.GetNodesOnPolyline(member2d.Geometry.Outline))
                            {
                                if (nodesToAdd.Contains(node.Id))
                                {
                                    continue;
                                }

                                pointCenter = new Point(node.NX, node.NZ);
                                // A node is kept when it lies on the current union segment within
                                // a tolerance of 0.0001.
                                if (Geom2DOperation.CalculatePointBeingOnSegment(tmpSegment, ref tmpStartPoint,
                                    ref pointCenter, 0.0001, out shortfallRatio))
                                {
                                    nodesToAdd.Add(node.Id);
                                }
                            }
                        }
                    }

                    edge++;
                }

                // The grid list and its displacement constraint are created only when at least one
                // boundary node was found; the constraint refers to the list by its registered id.
                if (nodesToAdd.Count > 0)
                {
                    GridList nodesToAreaOptimization = new GridList();
                    nodesToAreaOptimization.Id = bondCalculator.NextId();
                    bondCalculator.Register(nodesToAreaOptimization, nodesToAreaOptimization.Id);
                    analysisModel.GridLists.Add(nodesToAreaOptimization);
                    nodesToAreaOptimization.Nodes.AddRange(nodesToAdd);

                    OptimizationDisplacementConstraint con = new OptimizationDisplacementConstraint();
                    con.Id = displacementBuilder.NextId();
                    displacementBuilder.Register(con, con.Id);
                    con.GridListId = nodesToAreaOptimization.Id;
                    con.Displacement = extendSize;
                    analysisModel.DisplacementConstraints.Add(con);
                }

                ProcessCalcCases(drdCalcCasesOptimization);
                CreateLoadGroups(false);
                DefineSupports();

                var idForMember = InitializeLocalReinforcement(out var memberRebarCount);
                setNodesToExcludeFromCheck(idForMember, memberRebarCount);

                // Recorded errors stop the run before the solver is configured, so the model comes
                // back unsolved.
                if (nonConformities.Items.Any(nc => nc.IsError))
                {
                    return analysisModel;
                }

                ConfigureSolver(true);
                ResetIfCancelled();
                DispatchStructuralAnalysis();
                ResetIfCancelled();
                DefineCombinations(drdCalcCasesOptimization, true);
                ResetIfCancelled();
                // Each case is identified to the solver by the ID of its first item, so ItemsList
                // must not be empty.
                List<int> casesToCalculate = drdCalcCasesOptimization.ConvertAll(m => m.ItemsList[0].ID);
                setCasesForCalculation(casesToCalculate, true, false);
                ResetIfCancelled();
                PrepareResults();
                // Results are prepared once, then each selected case is calculated in turn.
                foreach (int caseId in casesToCalculate)
                {
                    CalculateCase(caseId);
                }
                analysisModel.ReleaseModel();
                analysisModel.FinishCalculation();
            }
            catch (Exception)
            {
                if (analysisModel != null)
                {
                    analysisModel.Dispose();
                    analysisModel = null;
                }
                CancellationToken tk = cancellationSource?.Token ?? CancellationToken.None;
                tk.ThrowIfCancellationRequested();
            }
            finally
            {
                IncludeTensionStiffening = previousTensionStiffening;
            }
            return analysisModel;
        }

        /// <summary>
        /// return modified model for topology computation
        /// </summary>
        /// <returns>AnalysisModel</returns>
        public IAnalysisModel GenerateTopologyOptimization()
        {
            try
            {
                InitializeCaches();
                analysisModel.SetAnalysisType(SolverAnalysisType.TopologyOptimization);
                analysisModel.CreateRigidNodeLinks(false);

                ApplyModelDefaults();

                var drdCalcCasesOptimization = model2D.CalculationCases.Where(m => m.IsOptimization).ToList();

                // Unlike the area variant, an empty selection returns null, and by this point the
                // analysis type and defaults have already been applied to the model.
                if (drdCalcCasesOptimization == null || drdCalcCasesOptimization.Count() == 0)
                {
                    return null;
                }

                LoadTopologyMemberInfo();
                // The element factor and mesh density are doubled here: a safety factor of 1.5
                // gives about 1.333. The returned values and counts are used further down.
                BuildMemberElements(1.0 / analysisSetup.SafetyFactor * 2, out var memberValues, out var memberCounts, 2 * meshDensity, true, false);

                ProcessCalcCases(drdCalcCasesOptimization);
                CreateLoadGroups(false);
                // Member values are applied only after the cases and load groups exist.
                ApplyMemberValues(memberValues);
                ConfigureSolver(true);
                DefineSupports();
                DispatchStructuralAnalysis();
                DefineCombinations(drdCalcCasesOptimization, true);
                List<int> casesToCalculate = drdCalcCasesOptimization.ConvertAll(m => m.ItemsList[0].ID);
                setCasesForCalculation(casesToCalculate, true, true);
                // Member elements are set only after the cases for calculation have been chosen.
                SetMemberElements(memberCounts, memberValues);
                analysisModel.ReleaseModel();
                analysisModel.FinishCalculation();
            }
            catch (Exception)
            {
                if (analysisModel != null)
                {
                    analysisModel.Dispose();
                    analysisModel = null;
                }
                CancellationToken tk = cancellationSource?.Token ?? CancellationToken.None;
                tk.ThrowIfCancellationRequested();
            }
            return analysisModel;
        }
    }
}
