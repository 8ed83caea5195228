/*
 * Adds result graphics for a structure to a 3D scene. For member models it draws internal-force
 * and displacement diagrams along members, and in the buckling wireframe view a scaled deformed
 * shape with deformed surface meshes. For steel and connection models it draws internal-force
 * diagrams. The diagram methods here share one order of steps: find the load case, look up its
 * stored results name, load those results into the analysis model, check solver status, open
 * solver files, read values per FEM element, then close the files. The largest absolute value is
 * kept in setup.ResultsScale.MaxValue and set as the range of every diagram when it is added to
 * the target and the cache.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AnalysisModel;
using GALVENO;
using CI.DataModel;
using CI.Geometry3D;
using CI.GraphicModel.Mesh;
using GALVENO.Results;
using GALVENO.StructModel.Loading;
using GALVENO.StructModel.Structure;
using ConModeler.ConnectionPlugIn;
using SyneLin.ConnectionPresenter.Structure;
using SyneLin.Connections.Structure;
using SyneLin.Presentation.Scene3D;
using SyneLin.ResultsConnectionPresenter;
using PrideZa.SMember.Services.Scene3D;
using PrideZa.SMemberStore.States;
using PrideZa.Structure;
using PrideZa.Structure.Presentation;
using PrideZa.Structure.Results;

namespace PrideZa.SMember
{
    /// <summary>
    /// Adds result diagrams and deformed shapes of the structure into the 3D scene.
    /// </summary>
    internal class ViewStream : ISceneBuilderTask<IPresentationData, SMemberSceneBuilderSetup>
    {
        /// <summary>
        /// Tolerance passed to every relative-position lookup along member lines and segments.
        /// </summary>
        private const double Tolerance = 0.0001;
        /// <summary>
        /// Added to the start of each zero span so that the span starts just after the previous
        /// diagram position instead of on it.
        /// </summary>
        private const double GapOffset = 0.0001;
        /// <summary>
        /// Used as both the name and the caption of the deformation results property.
        /// </summary>
        private const string DeformationResultName = "DEFORMATION_RESULT_NAME";

        public ViewStream()
        {
        }

        /// <summary>
        /// Entry point of the task. It returns without adding anything when the sub-structure or
        /// its geometry is null. It then dispatches on the model type, and any model type other
        /// than Member, Steel or Connection adds nothing.
        /// </summary>
        public void ExecuteTask(IPresentationData source, SMemberSceneBuilderSetup setup,
                                IDataModel target, List<IModelItem> cache)
        {
            ISubStructure subStructure = source.SubStructure;
            ISubStructureGeometry geometry = subStructure == null ? null : subStructure.Geometry;
            if (geometry == null)
            {
                return;
            }

            StructureModelType modelType = source.ModelType;
            if (modelType == StructureModelType.Member)
            {
                AddMemberResults(source, setup, target, cache);
            }
            else if (modelType == StructureModelType.Steel || modelType == StructureModelType.Connection)
            {
                AddSteelModelInternalForces(source, setup, target, cache);
            }
        }

        /// <summary>
        /// Draws one internal-force diagram for each 1D member of every substructure member whose
        /// type is not None. It uses only linear results, and it returns without adding anything if
        /// the steel model, analysis model, load case, linear results name or solver status is
        /// missing.
        /// </summary>
        private void AddSteelModelInternalForces(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            ISolverStatus solverStatus;
            // Filled through ref by GetElementResults for each FEM element in turn and read right
            // after each call.
            IList<Tuple<float, float[]>> elementResults = null;

            ISteelStructureModel steelModel = source.Model as ISteelStructureModel;
            IAnalysisModel analysisModel = source.Results.FemResults.AnalysisModel;
            if (steelModel == null || analysisModel == null)
            {
                return;
            }

            FemResults femResults = source.Results.FemResults;
            // The load case comes from the id in the settings; if no load case has that id, no
            // diagram is drawn.
            ILoadCase loadCase = steelModel.Loading.LoadCases.Find(lc => lc.Id == setup.Settings.LoadCaseId);
            if (loadCase == null)
            {
                return;
            }

            string resultsName = string.Empty;
            if (!femResults.LinearResults.TryGetValue(loadCase.Id, out resultsName))
            {
                return;
            }

            // The results must be loaded before the solver status is queried and before the solver
            // files are opened on the model.
            femResults.AnalysisModel.LoadResults(resultsName);
            if (!femResults.AnalysisModel.TryGetSolverStatus(out solverStatus))
            {
                return;
            }

            SolverK2Files solverFiles = new SolverK2Files();
            solverFiles.Open(femResults.AnalysisModel);
            List<ResultsBeamDrawData3D> drawData = new List<ResultsBeamDrawData3D>();
            // Default property used when internal forces are hidden or the selected force is not
            // handled by the switch below: it has an empty name and moment units.
            IResultsProperty resultsProperty = new ResultsProperty(string.Empty, string.Empty, 0, ResultUnits.Moment, -1f, GraphDirection.Z);

            if (source.ResultsOptions.ShowInternalForces)
            {
                InternalForces1D internalForce = source.ResultsOptions.InternalForce;
                string forceName = internalForce.ToString();
                // Each force gets its units, a sign factor and a graph direction. Mx, My and Mz
                // use moment units with factor -1, and N and Vz use force units with factor 1. Vy
                // uses force units with factor -1. Mz and Vy are drawn in the Y direction and the
                // rest in Z.
                switch (internalForce)
                {
                    case InternalForces1D.Mx:
                    case InternalForces1D.My:
                        resultsProperty = new ResultsProperty(forceName, forceName, 0, ResultUnits.Moment, -1f, GraphDirection.Z);
                        break;
                    case InternalForces1D.Mz:
                        resultsProperty = new ResultsProperty(forceName, forceName, 0, ResultUnits.Moment, -1f, GraphDirection.Y);
                        break;
                    case InternalForces1D.Vz:
                        resultsProperty = new ResultsProperty(forceName, forceName, 0, ResultUnits.Force, 1f, GraphDirection.Z);
                        break;
                    case InternalForces1D.N:
                        resultsProperty = new ResultsProperty(forceName, forceName, 0, ResultUnits.Force, 1f, GraphDirection.Z);
                        break;
                    case InternalForces1D.Vy:
                        resultsProperty = new ResultsProperty(forceName, forceName, 0, ResultUnits.Force, -1f, GraphDirection.Y);
                        break;
                    default:
                        break;
                }
            }

            // Members whose type is None are skipped, so each remaining member adds one draw data
            // object per 1D member.
            foreach (IMemberInSubstructureModel memberModel in steelModel.Substructure.Members)
            {
                IDesignMemberInSubStructure designMember = memberModel.DesignMember;
                if (designMember.MemberType == ConnectedMemberType.None)
                {
                    continue;
                }

                // Every 1D member becomes its own diagram, and its positions are measured along
                // that member's line.
                foreach (IModelItem item in designMember.Member.Member1Ds)
                {
                    IMember1D member1D = (IMember1D)item;
                    double memberLength = member1D.Line.Length;

                    ResultsBeamDrawData3D beamData = ResultsBeamDrawData3D.Create(member1D, analysisModel, femResults.Units, resultsProperty, false);
                    beamData.ForceDirection = InternalForceDirection.Local;
                    beamData.FillColor = DiagramColors.Default;
                    beamData.LineColor = DiagramColors.Default;
                    beamData.TextColor = DiagramColors.Default;
                    // No value limit is set here, while the deformation diagrams use a limit of
                    // zero.
                    beamData.ValueLimit = double.MaxValue;

                    // For each geometric element, position starts at the element's start along the
                    // member: the relative start times the member length. For example, a relative
                    // start of 0.25 on an 8.0 long member gives 2.0.
                    foreach (IElement1D element in member1D.Elements)
                    {
                        double relativeStart = 0.0;
                        GeomOperation.GetRelativePosition(member1D.Line, element.Segment.StartPoint, ref relativeStart, Tolerance);
                        double relativeEnd = 0.0;
                        GeomOperation.GetRelativePosition(member1D.Line, element.Segment.EndPoint, ref relativeEnd, Tolerance);
                        double position = relativeStart * memberLength;
                        double segmentLength = element.Segment.Length;
                        // The indexer needs the element id to be present in the FEM element map.
                        IList<IFemElement1D> femElements = analysisModel.Element1DMap[element.Id];

                        bool first = true;
                        double lengthFactor = 1.0;
                        foreach (IFemElement1D femElement in femElements)
                        {
                            // Only the first FEM element sets the length factor and the leading
                            // gap, and every later FEM element of the same geometric element
                            // reuses that factor.
                            if (first)
                            {
                                double relativeFrom;
                                double relativeTo;
                                GetProjectedRange(analysisModel, element.Segment, femElement, out relativeFrom, out relativeTo);
                                // Example: a projected range from 0.1 to 0.6 of a segment 4.0
                                // long gives 2.0, so a FEM element 2.5 long gets a factor of 0.8.
                                lengthFactor = Math.Abs(relativeTo - relativeFrom) * segmentLength / femElement.Length;
                                // Example: a relativeFrom of 0.1 on a 4.0 long segment gives a gap
                                // of 0.4. A zero span is added from position + 0.0001 to position
                                // + 0.4, and position then moves forward by 0.4.
                                double gap = relativeFrom * segmentLength;
                                if (gap > 0.0)
                                {
                                    AddZeroSpan(beamData, position + GapOffset, gap + position);
                                }

                                position += relativeFrom * segmentLength;
                                first = false;
                            }

                            // The FEM length is scaled so that the FEM elements laid end to end
                            // fit the geometric segment.
                            double elementLength = femElement.Length * lengthFactor;
                            solverFiles.GetElementResults(femElement, 0, ref elementResults);

                            // Only the first and last result entries are used. Item1 is multiplied
                            // by the scaled element length, so it acts as a fraction along the
                            // element, and it is offset by the running position.
                            Tuple<float, float[]> result = elementResults[0];
                            beamData.AddPosition(result.Item1 * elementLength + position);
                            // Each value is taken from the force component chosen in the results
                            // options, and the shared maximum grows with its absolute value.
                            double startValue = GetForceValue(result, source.ResultsOptions.InternalForce);
                            beamData.AddValues(0, new double[] { startValue });
                            UpdateMaximum(setup, startValue);

                            result = elementResults.Last();
                            beamData.AddPosition(result.Item1 * elementLength + position);
                            double endValue = GetForceValue(result, source.ResultsOptions.InternalForce);
                            beamData.AddValues(0, new double[] { endValue });
                            UpdateMaximum(setup, endValue);

                            // Moves the running position to the end of this FEM element so that
                            // the next one starts there.
                            position += elementLength;
                        }

                        // If the FEM elements end before the geometric element's end on the
                        // member, the rest is drawn as zero. For example, with a member end at 6.0
                        // and a position of 5.5, a zero span runs from 5.5001 to 6.0.
                        double memberEnd = relativeEnd * memberLength;
                        if (position < memberEnd)
                        {
                            AddZeroSpan(beamData, position + GapOffset, memberEnd);
                        }
                    }

                    drawData.Add(beamData);
                }
            }

            // The solver files are closed once, after all members have been read and before the
            // diagrams are added.
            solverFiles.Close();
            // All diagrams from this call get the range from 0 to the maximum built up during the
            // loop.
            AddDrawData(drawData, setup, target, cache);
        }

        /// <summary>
        /// Picks the analysis model and draws the requested member diagrams with it, then adds the
        /// buckling deformed shape when that case applies.
        /// </summary>
        private void AddMemberResults(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            if (setup.ResultsOptions.ShowInternalForces || setup.ResultsOptions.ShowDeformations)
            {
                IAnalysisModel analysisModel = source.Results.FemResults.AnalysisModel;
                // In any view other than Model, the MNA, LBA and GMNIA solver types switch to the
                // nonlinear analysis model. All other cases keep the linear model.
                if (source.SelectedView != SelectedViewEnum.Model)
                {
                    SolverAnalysisType solverType = setup.Settings.AnalysisType.SolverType;
                    if (solverType == SolverAnalysisType.MNA || solverType == SolverAnalysisType.LBA || solverType == SolverAnalysisType.GMNIA)
                    {
                        analysisModel = source.Results.FemResults.NonlinearAnalysisModel;
                    }
                }

                if (setup.ResultsOptions.ShowInternalForces)
                {
                    // Internal forces are drawn by AddInternalForces.Execute with the analysis
                    // model chosen above.
                    AddInternalForces.Execute(source, setup, target, cache, analysisModel);
                }

                if (setup.ResultsOptions.ShowDeformations)
                {
                    AddDeformations(source, setup, target, cache, analysisModel);
                }
            }

            // The deformed buckling shape depends only on the LBA solver type and wireframe
            // transparency, not on the show flags checked above.
            if (setup.Settings.AnalysisType.SolverType == SolverAnalysisType.LBA
                && setup.Settings.Transparency == eConnectionTransparency.Wireframe)
            {
                AddDeformedShape(source, setup, target, cache);
            }
        }

        /// <summary>
        /// Draws a displacement diagram for each 1D member of the design members and the connected
        /// members. It uses the results set that matches the solver type and the view, and it
        /// returns early when the sub-structure, its geometry, the analysis model or the load case
        /// is missing.
        /// </summary>
        private void AddDeformations(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache, IAnalysisModel analysisModel)
        {
            ISubStructure subStructure;
            // The sub-structure is looked up by id in the data model, not taken from
            // source.SubStructure as in ExecuteTask.
            source.DataModel.GetContainer<ISubStructure>().TryGetValue(source.SubStructureId, out subStructure);
            if (subStructure == null || subStructure.Geometry == null)
            {
                return;
            }

            if (analysisModel == null)
            {
                return;
            }

            FemResults femResults = source.Results.FemResults;
            ILoadCase loadCase = (source.Model as ISteelStructureModel).Loading.LoadCases.FirstOrDefault(lc => lc.Id == setup.Settings.LoadCaseId);
            if (loadCase == null)
            {
                return;
            }

            // The maximum is reset here, so the range of the deformation diagrams is built only
            // from the displacement values read below.
            setup.ResultsScale.MaxValue = 0.0;
            List<ResultsBeamDrawData3D> drawData = new List<ResultsBeamDrawData3D>();
            IResultsProperty resultsProperty = new ResultsProperty(DeformationResultName, DeformationResultName, 0, ResultUnits.Deformation, 1f, GraphDirection.Z);

            string resultsName = string.Empty;
            bool resultsFound;
            // Linear results are used for LNA or the Model view, imperfection results for GMNIA,
            // and nonlinear results for every other solver type, such as MNA or LBA outside the
            // Model view.
            if (setup.Settings.AnalysisType.SolverType == SolverAnalysisType.LNA || source.SelectedView == SelectedViewEnum.Model)
            {
                resultsFound = femResults.LinearResults.TryGetValue(loadCase.Id, out resultsName);
            }
            else if (setup.Settings.AnalysisType.SolverType == SolverAnalysisType.GMNIA)
            {
                resultsFound = femResults.ImperfectionResults.TryGetValue(loadCase.Id, out resultsName);
            }
            else
            {
                resultsFound = femResults.NonlinearResults.TryGetValue(loadCase.Id, out resultsName);
            }

            ISolverStatus solverStatus;
            // If no results name is found, the solver status fails or the FEM element map is
            // empty, drawData stays empty and AddDrawData adds nothing.
            if (resultsFound)
            {
                analysisModel.LoadResults(resultsName);
                if (analysisModel.TryGetSolverStatus(out solverStatus) && analysisModel.Element1DMap.Any())
                {
                    SolverK2Files solverFiles = new SolverK2Files();
                    solverFiles.Open(analysisModel);

                    // Design members and connected members are both drawn, in that order.
                    foreach (IDesignMemberInSubStructure designMember in subStructure.Geometry.DesignMembers.Concat(subStructure.Geometry.ConnectedMembers))
                    {
                        foreach (IModelItem item in designMember.Member.Member1Ds)
                        {
                            IMember1D member1D = (IMember1D)item;
                            double memberLength = member1D.Line.Length;

                            ResultsBeamDrawData3D beamData = ResultsBeamDrawData3D.Create(member1D, analysisModel, femResults.Units, resultsProperty, false);
                            beamData.ForceDirection = InternalForceDirection.Local;
                            beamData.FillColor = DiagramColors.Default;
                            beamData.LineColor = DiagramColors.Deformation;
                            beamData.Unit = ResultUnits.Deformation;
                            beamData.TextColor = DiagramColors.Default;
                            // The value limit is zero here, unlike the internal-force diagrams,
                            // which set double.MaxValue.
                            beamData.ValueLimit = 0.0;

                            foreach (IElement1D element in member1D.Elements)
                            {
                                double relativeStart = 0.0;
                                GeomOperation.GetRelativePosition(member1D.Line, element.Segment.StartPoint, ref relativeStart, Tolerance);
                                double relativeEnd = 0.0;
                                GeomOperation.GetRelativePosition(member1D.Line, element.Segment.EndPoint, ref relativeEnd, Tolerance);
                                double position = relativeStart * memberLength;
                                double segmentLength = element.Segment.Length;
                                IList<IFemElement1D> femElements = analysisModel.Element1DMap[element.Id];

                                bool first = true;
                                double lengthFactor = 1.0;
                                foreach (IFemElement1D femElement in femElements)
                                {
                                    if (first)
                                    {
                                        double relativeFrom;
                                        double relativeTo;
                                        GetProjectedRange(analysisModel, element.Segment, femElement, out relativeFrom, out relativeTo);
                                        lengthFactor = Math.Abs(relativeTo - relativeFrom) * segmentLength / femElement.Length;
                                        double gap = relativeFrom * segmentLength;
                                        if (gap > 0.0)
                                        {
                                            AddZeroSpan(beamData, position + GapOffset, gap + position);
                                        }

                                        position += relativeFrom * segmentLength;
                                        first = false;
                                    }

                                    double elementLength = femElement.Length * lengthFactor;

                                    // Unlike the steel path, values are read per node. The begin
                                    // node's displacement is placed at the running position and
                                    // the end node's at the scaled element length past it, so
                                    // solver position fractions are not used.
                                    double startValue = GetDisplacement(solverFiles, femElement.BeginNodeId, source.ResultsOptions.DisplacementComponent);
                                    beamData.AddPosition(position);
                                    beamData.AddValues(0, new double[] { startValue });
                                    UpdateMaximum(setup, startValue);

                                    // The end node of one FEM element is usually the begin node of
                                    // the next one, so the same value can be added twice at one
                                    // position.
                                    double endValue = GetDisplacement(solverFiles, femElement.EndNodeId, source.ResultsOptions.DisplacementComponent);
                                    beamData.AddPosition(elementLength + position);
                                    beamData.AddValues(0, new double[] { endValue });
                                    UpdateMaximum(setup, endValue);

                                    position += elementLength;
                                }

                                double memberEnd = relativeEnd * memberLength;
                                if (position < memberEnd)
                                {
                                    AddZeroSpan(beamData, position + GapOffset, memberEnd);
                                }
                            }

                            drawData.Add(beamData);
                        }
                    }

                    solverFiles.Close();
                }
            }

            AddDrawData(drawData, setup, target, cache);
        }

        /// <summary>
        /// Draws the buckling mode shape. It moves the FEM nodes by scaled mode displacements,
        /// joins them into one polyline per 1D member, and for connected members adds deformed
        /// surface meshes coloured by displacement size.
        /// </summary>
        private void AddDeformedShape(IPresentationData source, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            ISubStructure subStructure;
            source.DataModel.GetContainer<ISubStructure>().TryGetValue(source.SubStructureId, out subStructure);
            if (subStructure == null || subStructure.Geometry == null)
            {
                return;
            }

            IAnalysisModel analysisModel = source.Results.FemResults.AnalysisModel;
            if (analysisModel == null)
            {
                return;
            }

            FemResults femResults = source.Results.FemResults;
            // Stability results are needed for the member surfaces. Without them, or without the
            // load case, nothing is drawn.
            StabilityAnalysisResults stabilityResults = source.Results.Stability.Results;
            ILoadCase loadCase = (source.Model as ISteelStructureModel).Loading.LoadCases.Find(lc => lc.Id == setup.Settings.LoadCaseId);
            if (loadCase == null || stabilityResults == null)
            {
                return;
            }

            // The mode index selects the entry of each node's deformation list, so it must be
            // within the range of every list that is read.
            int modeIndex = setup.BucklingOptions.ModeIndex;
            string resultsName = string.Empty;
            // The stability results name for the load case decides which mode shapes are loaded.
            if (!femResults.StabilityResults.TryGetValue(loadCase.Id, out resultsName))
            {
                return;
            }

            analysisModel.LoadResults(resultsName);
            ISolverStatus solverStatus;
            if (!analysisModel.TryGetSolverStatus(out solverStatus))
            {
                return;
            }

            // With no 1D FEM elements there is nothing to draw, and the solver files are never
            // opened.
            if (analysisModel.Element1DMap.Count <= 0)
            {
                return;
            }

            SolverK2Files solverFiles = new SolverK2Files();
            solverFiles.Open(analysisModel);
            // The try/finally closes the solver files even if reading or drawing throws.
            try
            {

            // The first pass grows the bounding box over all nodes and finds the largest
            // translation magnitude in the selected mode.
            double maxDeformation = 0.0;
            BoundingBox3D boundingBox = new BoundingBox3D();
            foreach (IPoint3D node in analysisModel.Nodes)
            {
                boundingBox.Add(node);
                DeformationVector nodeDeformation = solverFiles.GetNodeDeformations((node as IModelItem).Id)[modeIndex];
                Vector3D deformationVector = new Vector3D(nodeDeformation.Dx, nodeDeformation.Dy, nodeDeformation.Dz);
                maxDeformation = Math.Max(maxDeformation, deformationVector.Magnitude);
            }

            // The largest displacement is drawn as 0.2 times one fifth of the box diagonal. For
            // example, a maximum of 0.002 and a diagonal of 10.0 give 0.2 / 0.002 × 10.0 / 5.0 =
            // 200, so the largest node moves 0.4.
            double scale = 0.2 / maxDeformation;
            double divisor = 5.0;
            Vector3D boxSize = new Vector3D(boundingBox.SizeX, boundingBox.SizeY, boundingBox.SizeZ);
            scale = scale * (boxSize.Magnitude / divisor);

            foreach (IDesignMemberInSubStructure designMember in subStructure.Geometry.DesignMembers.Concat(subStructure.Geometry.ConnectedMembers))
            {
                // One deformed polyline is built per 1D member. The sections list is passed along
                // empty.
                IList<IPolyLine3D> deformedLines = new List<IPolyLine3D>(designMember.Member.Member1Ds.Count);
                IList<DeformedMemberVM.Section> sections = new List<DeformedMemberVM.Section>();
                IList<ResultsOnSurfaceMeshVM> surfaceResults = new List<ResultsOnSurfaceMeshVM>();
                // Deformed surfaces are built only for connected members.
                bool hasSurfaces = subStructure.Geometry.ConnectedMembers.Contains(designMember);

                foreach (IModelItem item in designMember.Member.Member1Ds)
                {
                    IMember1D member1D = (IMember1D)item;
                    // Each FEM element adds one straight segment between its moved begin and end
                    // nodes, so the polyline follows the FEM mesh of the member.
                    IPolyLine3D deformedLine = new PolyLine3D();
                    IDictionary<int, DeformationVector> nodeDeformations = new Dictionary<int, DeformationVector>();

                    foreach (IElement1D element in member1D.Elements)
                    {
                        foreach (IFemElement1D femElement in analysisModel.Element1DMap[element.Id])
                        {
                            IPoint3D startPoint = analysisModel.NodeMap[femElement.BeginNodeId];
                            IPoint3D endPoint = analysisModel.NodeMap[femElement.EndNodeId];
                            IList<DeformationVector> startDeformations = solverFiles.GetNodeDeformations(femElement.BeginNodeId);
                            IList<DeformationVector> endDeformations = solverFiles.GetNodeDeformations(femElement.EndNodeId);
                            DeformationVector startDeformation = startDeformations[modeIndex];
                            DeformationVector endDeformation = endDeformations[modeIndex];

                            IPoint3D deformedStart = GeomOperation.Move(startPoint, new Vector3D(startDeformation.Dx * scale, startDeformation.Dy * scale, startDeformation.Dz * scale));
                            IPoint3D deformedEnd = GeomOperation.Move(endPoint, new Vector3D(endDeformation.Dx * scale, endDeformation.Dy * scale, endDeformation.Dz * scale));
                            ISegment3D deformedSegment = new LineSegment3D(deformedStart, deformedEnd);
                            deformedLine.Segments.Add(deformedSegment);

                            if (hasSurfaces)
                            {
                                // Each node's mode deformation is stored once per 1D member, and
                                // this map is later used to move the surface transformations.
                                if (!nodeDeformations.ContainsKey(femElement.BeginNodeId))
                                {
                                    nodeDeformations.Add(femElement.BeginNodeId, startDeformation);
                                }

                                if (!nodeDeformations.ContainsKey(femElement.EndNodeId))
                                {
                                    nodeDeformations.Add(femElement.EndNodeId, endDeformation);
                                }
                            }
                        }
                    }

                    if (hasSurfaces && stabilityResults != null)
                    {
                        // Surfaces are built only when the stability results hold a member surface
                        // under this 1D member's id.
                        if (stabilityResults.MemberSurfaces != null && stabilityResults.MemberSurfaces.ContainsKey(member1D.Id))
                        {
                            MemberSurface memberSurface = stabilityResults.MemberSurfaces[member1D.Id];
                            surfaceResults.AddRange(CreateDeformedSurfaces(memberSurface, nodeDeformations, scale));
                        }
                    }

                    deformedLines.Add(deformedLine);
                }

                // There is at least one line whenever the design member has at least one 1D
                // member.
                if (deformedLines.Count > 0)
                {
                    DeformedMemberVM deformedMember = new DeformedMemberVM(designMember.Member, deformedLines, sections, DiagramColors.DeformedMember);
                    target.AddModelItem(deformedMember);
                    cache.Add(deformedMember);

                    foreach (ResultsOnSurfaceMeshVM surface in surfaceResults)
                    {
                        // Each surface mesh is rebuilt with the range from 0 to maxDeformation, so
                        // all surfaces share one legend range for the mode. The range computed in
                        // CreateDeformedSurfaces is not used here.
                        ResultsOnSurfaceMeshVM resultsMeshModel = new ResultsOnSurfaceMeshVM(surface.Elements, surface.Nodes, surface.ElementValues, surface.Edges, 0.0, maxDeformation, ResultsOnSurfaceMeshVM.TypeOfLegend.Soft_Max, 0.0);
                        target.AddModelItem(resultsMeshModel);
                        cache.Add(resultsMeshModel);
                    }
                }
            }

            }
            finally
            {
                solverFiles.Close();
            }
        }

        /// <summary>
        /// Builds one result mesh per element surface of a member surface. Triangles become 2D FEM
        /// elements, and nodes and cross-section outlines are moved by deformed node frames. Node
        /// values are set to the unscaled translation magnitude.
        /// </summary>
        private static IList<ResultsOnSurfaceMeshVM> CreateDeformedSurfaces(MemberSurface memberSurface, IDictionary<int, DeformationVector> nodeDeformations, double scale)
        {
            Vector3D axisX = new Vector3D(1.0, 0.0, 0.0);
            Vector3D axisY = new Vector3D(0.0, 1.0, 0.0);
            Vector3D axisZ = new Vector3D(0.0, 0.0, 1.0);
            // Element ids start at 1 and keep counting across all surfaces of this call, so they
            // are unique within one member surface.
            int elementId = 1;
            // The minimum and maximum are not reset for each surface, so a later surface's range
            // also covers the values of earlier ones.
            double minValue = double.MaxValue;
            double maxValue = double.MinValue;
            IList<ResultsOnSurfaceMeshVM> resultsOnSurfaceList = new List<ResultsOnSurfaceMeshVM>();
            IList<CrossSection3D> crossSections = null;

            foreach (KeyValuePair<int, ElementSurface> surfacePair in memberSurface.ElementSurfaces)
            {
                ElementSurface surface = surfacePair.Value;
                IList<IAnalysisElemBase> elements = new List<IAnalysisElemBase>();
                IDictionary<int, IPoint3D> nodes = new Dictionary<int, IPoint3D>();
                IDictionary<int, ElementValuesBase> elementValues = new Dictionary<int, ElementValuesBase>();
                IDictionary<int, NodeValue> nodeValues = new Dictionary<int, NodeValue>();
                IList<ISegment3D> edges = new List<ISegment3D>();
                IList<IndexTriangle> triangles = surface.Mesh.Triangles;
                IList<IPoint3D> points = surface.Mesh.Points;

                // Each triangle's node ids come from the ids of its mesh points, so the points
                // must be model items with ids.
                foreach (IndexTriangle triangle in triangles)
                {
                    FemElement2D femElement = new FemElement2D();
                    femElement.FirstNodeId = (points[triangle.Index1] as IModelItem).Id;
                    femElement.SecondNodeId = (points[triangle.Index2] as IModelItem).Id;
                    femElement.ThirdNodeId = (points[triangle.Index3] as IModelItem).Id;
                    femElement.Id = elementId++;
                    femElement.IsQuadrilateral = false;
                    elements.Add(femElement);

                    ElementValues values = new ElementValues();
                    int valueIndex = 0;
                    // Each node id gets one NodeValue instance starting at 0.0, and the same
                    // instance is passed to every triangle that uses the node. Its Value is set
                    // later from the deformation.
                    foreach (int nodeId in femElement.NodeIds)
                    {
                        if (!nodeValues.ContainsKey(nodeId))
                        {
                            nodeValues.Add(nodeId, new NodeValue(nodeId, 0.0));
                        }

                        values.SetNodeValue(valueIndex++, nodeValues[nodeId]);
                    }

                    elementValues.Add(femElement.Id, values);
                }

                // Points are keyed by id. If ids repeat, the first point is kept.
                foreach (IPoint3D point in points)
                {
                    IModelItem pointItem = (IModelItem)point;
                    if (!nodes.ContainsKey(pointItem.Id))
                    {
                        nodes.Add(pointItem.Id, pointItem as IPoint3D);
                    }
                }

                // Each transformation is keyed by a FEM node id, and that id must be in
                // nodeDeformations, or the indexer throws.
                foreach (KeyValuePair<int, TransformationNodes> transformationPair in surface.Transformations)
                {
                    DeformationVector deformation = nodeDeformations[transformationPair.Key];
                    IMatrix44 sourceMatrix = transformationPair.Value.Matrix;
                    // The deformed frame is a copy of the source frame. Its origin is moved by the
                    // scaled displacement, and it is then rotated by the scaled rotations about
                    // the global X, Y and Z axes in that order.
                    Matrix44 transformation = new Matrix44(sourceMatrix);
                    transformation.SetOrigin(ToVector(GeomOperation.Move(sourceMatrix.Origin, new Vector3D(deformation.Dx * scale, deformation.Dy * scale, deformation.Dz * scale))));
                    transformation.Rotate(deformation.Rx * scale, axisX);
                    transformation.Rotate(deformation.Ry * scale, axisY);
                    transformation.Rotate(deformation.Rz * scale, axisZ);

                    // Node values use the unscaled displacement magnitude, while the node
                    // positions use the scaled movement.
                    foreach (int nodeId in transformationPair.Value.NodeIds)
                    {
                        Vector3D deformationVector = new Vector3D(deformation.Dx, deformation.Dy, deformation.Dz);
                        double magnitude = deformationVector.Magnitude;
                        nodeValues[nodeId].Value = magnitude;
                        minValue = Math.Min(minValue, magnitude);
                        maxValue = Math.Max(maxValue, magnitude);

                        IPoint3D point = nodes[nodeId];
                        // Each point goes into the local coordinates of the undeformed frame and
                        // back out through the deformed frame. Its id is copied so that elements
                        // and edges still find it by id.
                        IPoint3D movedPoint = transformation.TransformToGlobal(sourceMatrix.TransformToLocal(point));
                        (movedPoint as IModelItem).Id = (point as IModelItem).Id;
                        nodes[nodeId] = movedPoint;
                    }

                    // Cross sections stored for this transformation key are moved with the same
                    // frame. The movedPoints cache is new for each cross section, so points shared
                    // inside one cross section are moved only once.
                    if (surface.CrossSections.TryGetValue(transformationPair.Key, out crossSections))
                    {
                        foreach (CrossSection3D crossSection in crossSections)
                        {
                            IDictionary<IPoint3D, IPoint3D> movedPoints = new Dictionary<IPoint3D, IPoint3D>();
                            foreach (CrossSectionComponent3D component in crossSection.Components)
                            {
                                AddMovedSegments(component.Outline.Geometry, transformation, sourceMatrix, movedPoints, edges);
                                foreach (ComponentLine3D line in component.Lines)
                                {
                                    AddMovedSegments(line.Geometry, transformation, sourceMatrix, movedPoints, edges);
                                }
                            }
                        }
                    }
                }

                // Surface edges are built after all transformations, so they join the moved nodes.
                // Nodes that no transformation lists stay where they were.
                foreach (Tuple<int, int> edge in surface.Edges)
                {
                    edges.Add(new LineSegment3D(nodes[edge.Item1], nodes[edge.Item2]));
                }

                // Each mesh gets the running minimum and maximum built up so far in this call.
                ResultsOnSurfaceMeshVM resultsMeshModel = new ResultsOnSurfaceMeshVM(elements, nodes, elementValues, edges, minValue, maxValue, ResultsOnSurfaceMeshVM.TypeOfLegend.Soft_Max, 0.0);
                resultsOnSurfaceList.Add(resultsMeshModel);
            }

            return resultsOnSurfaceList;
        }

        /// <summary>
        /// Clones each segment of the polyline and moves its start and end points, and the
        /// intermediate point of an arc, through the cached point move. The moved segments are
        /// appended to edges.
        /// </summary>
        private static void AddMovedSegments(IPolyLine3D polyline, IMatrix44 transformation, IMatrix44 sourceMatrix, IDictionary<IPoint3D, IPoint3D> movedPoints, IList<ISegment3D> edges)
        {
            foreach (ISegment3D segment in polyline.Segments)
            {
                ISegment3D movedSegment = segment.CloneSegment(false);
                movedSegment.StartPoint = MovePoint(transformation, sourceMatrix, segment.StartPoint, movedPoints);
                movedSegment.EndPoint = MovePoint(transformation, sourceMatrix, segment.EndPoint, movedPoints);
                IArcSegment3D arc = segment as IArcSegment3D;
                if (arc != null)
                {
                    (movedSegment as IArcSegment3D).IntermediatePoint = MovePoint(transformation, sourceMatrix, arc.IntermediatePoint, movedPoints);
                }

                edges.Add(movedSegment);
            }
        }

        /// <summary>
        /// Returns the moved copy of a point. The point is transformed only the first time it is
        /// seen by the dictionary's key comparison, and later calls return the same moved object.
        /// </summary>
        private static IPoint3D MovePoint(IMatrix44 transformation, IMatrix44 sourceMatrix, IPoint3D point, IDictionary<IPoint3D, IPoint3D> movedPoints)
        {
            IPoint3D movedPoint;
            if (!movedPoints.TryGetValue(point, out movedPoint))
            {
                movedPoint = transformation.TransformToGlobal(sourceMatrix.TransformToLocal(point));
                movedPoints.Add(point, movedPoint);
            }

            return movedPoint;
        }

        /// <summary>
        /// Returns where the first FEM element of a geometric element starts and ends, as fractions
        /// of the segment length. The callers turn the difference into a factor that rescales every
        /// FEM element length onto the geometric segment.
        /// </summary>
        private static void GetProjectedRange(IAnalysisModel analysisModel, ISegment3D segment, IFemElement1D femElement, out double relativeStart, out double relativeEnd)
        {
            // A plane through the FEM start node, with its normal along the segment direction,
            // splits the segment, and the end of the first part gives the relative start. The
            // plane is then moved through the FEM end node to find the relative end.
            IPoint3D femStart = analysisModel.NodeMap[femElement.BeginNodeId];
            IPoint3D femEnd = analysisModel.NodeMap[femElement.EndNodeId];
            Plane3D plane = new Plane3D(ToVector(femStart), ToVector(segment.StartPoint) - ToVector(segment.EndPoint));

            PolyLine3D segmentLine = new PolyLine3D();
            segmentLine.Segments.Add(segment);
            Tuple<IPolyLine3D, IPolyLine3D> startSplit = GeomOperation.SplitByPlane(segmentLine, plane);
            plane.PointOnPlane = ToVector(femEnd);
            Tuple<IPolyLine3D, IPolyLine3D> endSplit = GeomOperation.SplitByPlane(segmentLine, plane);

            // If a split returns null, the default of 0.0 for the start or 1.0 for the end is
            // kept.
            relativeStart = 0.0;
            relativeEnd = 1.0;
            if (startSplit != null)
            {
                GeomOperation.GetRelativePosition(segment, startSplit.Item1.Segments.Last().EndPoint, ref relativeStart, Tolerance, Tolerance, false);
            }

            if (endSplit != null)
            {
                GeomOperation.GetRelativePosition(segment, endSplit.Item1.Segments.Last().EndPoint, ref relativeEnd, Tolerance, Tolerance, false);
            }
        }

        /// <summary>
        /// Adds two positions and two values. Each new double[1] holds a single 0.0, so the span is
        /// drawn at zero.
        /// </summary>
        private static void AddZeroSpan(ResultsBeamDrawData3D beamData, double from, double to)
        {
            beamData.AddPosition(from);
            beamData.AddPosition(to);
            beamData.AddValues(0, new double[1]);
            beamData.AddValues(0, new double[1]);
        }

        /// <summary>
        /// Only absolute values are compared, so a value of -5.0 raises a maximum of 3.0 to 5.0.
        /// </summary>
        private static void UpdateMaximum(SMemberSceneBuilderSetup setup, double value)
        {
            setup.ResultsScale.MaxValue = Math.Max(Math.Abs(value), setup.ResultsScale.MaxValue);
        }

        /// <summary>
        /// Sets the range of every diagram to 0 through the current shared maximum, then adds it to
        /// both the target model and the cache.
        /// </summary>
        private static void AddDrawData(List<ResultsBeamDrawData3D> drawData, SMemberSceneBuilderSetup setup, IDataModel target, List<IModelItem> cache)
        {
            foreach (ResultsBeamDrawData3D item in drawData)
            {
                item.SetMinMax(0.0, setup.ResultsScale.MaxValue);
                target.AddModelItem(item);
                cache.Add(item);
            }
        }

        private static Vector3D ToVector(IPoint3D point)
        {
            return new Vector3D(point.X, point.Y, point.Z);
        }

        #region Result dependent behaviours

        /// <summary>
        /// Maps the force type to an index of the solver's component array: N 0, Vy 1, Vz 2, Mx 3,
        /// My 4, Mz 5. My and Mz are negated, and any other type gives 0.
        /// </summary>
        private static float GetForceValue(Tuple<float, float[]> result, InternalForces1D resultType)
        {
            switch (resultType)
            {
                case InternalForces1D.My:
                    return -result.Item2[4];
                case InternalForces1D.Mx:
                    return result.Item2[3];
                case InternalForces1D.Mz:
                    return -result.Item2[5];
                case InternalForces1D.N:
                    return result.Item2[0];
                case InternalForces1D.Vz:
                    return result.Item2[2];
                case InternalForces1D.Vy:
                    return result.Item2[1];
                default:
                    return 0.0f;
            }
        }

        /// <summary>
        /// Only the first deformation entry of the node is used, and a node with no entries gives
        /// 0.0. X, Y and Z return that single translation, and any other component returns the
        /// length of the translation vector. For example, 3.0 and 4.0 with zero Dz give 5.0.
        /// </summary>
        private static double GetDisplacement(SolverK2Files solverFiles, int nodeId, DisplacementVectorSum1D typeOfResult)
        {
            IList<DeformationVector> deformations = solverFiles.GetNodeDeformations(nodeId);
            if (!deformations.Any())
            {
                return 0.0;
            }

            DeformationVector delta = deformations.First();

            double value = 0;
            switch (typeOfResult)
            {
                case DisplacementVectorSum1D.Y:
                    value = delta.Dy;
                    break;
                case DisplacementVectorSum1D.Z:
                    value = delta.Dz;
                    break;
                case DisplacementVectorSum1D.X:
                    value = delta.Dx;
                    break;
                default:
                    Vector3D vector3D = new Vector3D(delta.Dx, delta.Dy, delta.Dz);
                    value = vector3D.Magnitude;
                    break;
            }

            return value;
        }

        #endregion
    }
}
